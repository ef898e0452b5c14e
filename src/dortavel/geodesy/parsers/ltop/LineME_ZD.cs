/*
 * Holds one observation record of type ZD in the same 90-column fixed layout as the YY record,
 * parsing blank numeric fields to null and printing them back as blanks. Unlike YY it does not
 * combine with neighbouring lines and overrides no coordinate or conversion members, so the base
 * defaults apply to those.
 */
using System;

namespace dortavel.geodesy.parsers.ltop {
    public class LineME_ZD : LTopLine {//TYP 2*char: "ZD"
        private string measType;
        //NAME 10*char
        private string pointName;
        //DIM 4*char
        private string pointType;
        //TRANSLATION 13*float - measured value when desired coordinate code is mi/zi
        private object valueMeasured;
        //ORIENTATION 6*float - NOT SUPPORTED YET
        private object valueMS;
        //GROUP 4*int
        private object obsGroup;
        //INSTR.HEIGHT 6*float
        private object instrHeight;
        //REFL.HEIGHT 6*float
        private object reflectHeight;
        //CENTERING 6*float - NOT SUPPORTED YET
        private object centerMS;

        public LineME_ZD() {
            this.measType = "ZD";
        }

        /// <summary>
        /// Columns match LineME_YY: padding to 90 keeps each Substring in range, and columns 16-22
        /// and 58-83 are not read.
        /// </summary>
        public override void ParseLine(string line) {
            line = line.PadRight(90, Convert.ToChar(" "));
            this.measType = line.Substring(0, 2);
            this.pointName = line.Substring(2, 10);
            this.pointType = line.Substring(12, 4);
            this.valueMeasured = ToDouble(line.Substring(23, 13));
            this.valueMS = ToDouble(line.Substring(36, 6));
            this.obsGroup = ToInt(line.Substring(42, 4));
            this.instrHeight = ToDouble(line.Substring(46, 6));
            this.reflectHeight = ToDouble(line.Substring(52, 6));
            this.centerMS = ToDouble(line.Substring(84, 6));
        }

        public override string PrintLine(int decPlaces) {
            
            // decPlaces is not used here: the measured value prints with default invariant
            // formatting, e.g. 1234.5 as "1234.5", right-aligned in 13 columns.
            string line = this.measType + this.pointName + this.pointType + new string(Convert.ToChar(" "), 7) +
                            ToString(this.valueMeasured).PadLeft(13, Convert.ToChar(" ")) +
                            ToString(this.valueMS).PadLeft(6, Convert.ToChar(" ")) +
                            ToString(this.obsGroup, "0").PadLeft(4, Convert.ToChar(" ")) +
                            ToString(this.instrHeight).PadLeft(6, Convert.ToChar(" ")) +
                            ToString(this.reflectHeight).PadLeft(6, Convert.ToChar(" ")) +
                            new string(Convert.ToChar(" "), 26) + ToString(this.centerMS).PadLeft(6, Convert.ToChar(" "));
            return line;
        }

        public override object GetMeasure() {
            return this.valueMeasured;
        }

        public override void SetMeasure(object measure) {
            this.valueMeasured = measure;
        }

        public override void SetMeasureGroup(object group) {
            this.obsGroup = group;
        }
        //Component pour la mise a jour des coordonnnnes des points dans l'interface
        public override void SetPointAttributes(string pointName, string pointType) {
            // Padding to 10 and 4 characters keeps the name at columns 2-11 and the type at 12-15
            // when printed; longer text is not cut.
            this.pointName = pointName.PadRight(10, Convert.ToChar(" "));
            this.pointType = pointType.PadRight(4, Convert.ToChar(" "));
        }

        public override void SetInstrumentHeight(object height) {
            this.instrHeight = height;
        }

        public override void SetReflectorHeight(object height) {
            this.reflectHeight = height;
        }
    }
}
