/*
 * Holds one observation record of type YY, read from and written back to a 90-column fixed-width
 * line, with blank numeric fields kept as null. ParseLine and PrintLine use the same column
 * layout, so a parsed line prints back with its fields in the same columns. A point's coordinates
 * span this line and the lines after it in the shared list: the YY measure is x, a directly
 * following XX line of the same point supplies y, and an HH line right after that supplies z.
 * GetCoordinates, SetCoordinates and GetNHLines walk that sequence, while ToPK and ToPE build
 * point lines that carry over only the name and type.
 */
using System;
using System.Collections;

namespace dortavel.geodesy.parsers.ltop {
    public class LineME_YY : LTopLine {
        //TYP 2*char: "YY"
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

        public LineME_YY() {
            this.measType = "YY";
        }

        public override void ParseLine(string line) {
            // Padding to 90 columns keeps every Substring in range on short lines; columns 16-22
            // and 58-83 are not read. Name and type keep their padding, so GetPointID compares a
            // 14-character string.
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
            // decPlaces fixes the format of the measured value only, e.g. 3 gives "0.000" and
            // 1234.5 prints as "1234.500", right-aligned in 13 columns.
            string zeros = "0." + new string('0', decPlaces);
            // The pieces rebuild the parse layout: 2 + 10 + 4 + 7 blank columns put the value at
            // column 23, and 26 blanks before the last field put it at column 84. PadLeft never
            // cuts, so a longer value widens the line and shifts the later columns.
            string line = this.measType + this.pointName + this.pointType + new string(Convert.ToChar(" "), 7) +
                            ToString(this.valueMeasured, zeros).PadLeft(13, Convert.ToChar(" ")) +
                            ToString(this.valueMS).PadLeft(6, Convert.ToChar(" ")) +
                            ToString(this.obsGroup, "0").PadLeft(4, Convert.ToChar(" ")) +
                            ToString(this.instrHeight).PadLeft(6, Convert.ToChar(" ")) +
                            ToString(this.reflectHeight).PadLeft(6, Convert.ToChar(" ")) +
                            new string(Convert.ToChar(" "), 26) + ToString(this.centerMS).PadLeft(6, Convert.ToChar(" "));
            return line;
        }

        public void SetMeasType(string measType) {
            this.measType = measType;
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

        public override void SetInstrumentHeight(object height) {
            this.instrHeight = height;
        }

        public override void SetReflectorHeight(object height) {
            this.reflectHeight = height;
        }

        public override string GetPointID() {
            return (this.pointName + this.pointType);
        }

        /// <summary>
        /// x is set as soon as a measure exists, even when false is returned later. True needs the
        /// next line to be an XX of the same point with a measure. If a line follows that XX, z
        /// comes from it when it is an HH of the same point with a measure, otherwise z is 0 and
        /// only2d true; when the XX is last in the list, z and only2d keep the caller's values.
        /// </summary>
        public override bool GetCoordinates(ref ArrayList lines, ref double x, ref double y, ref double z, ref bool only2d) {
            if (this.valueMeasured != null) {
                x = Convert.ToDouble(this.valueMeasured);
                LTopLine nextLine = this.NextLine(ref lines);
                if (nextLine != null) {
                    // The type test compares the full runtime type name, so a subclass of
                    // LineME_XX does not match.
                    if (nextLine.GetType().ToString() == "dortavel.geodesy.parsers.ltop.LineME_XX" && nextLine.GetPointID() == this.GetPointID()) {
                        if (nextLine.GetMeasure() != null) {
                            y = Convert.ToDouble(nextLine.GetMeasure());
                            LTopLine next1Line = nextLine.NextLine(ref lines);
                            if (next1Line != null) {
                                if (next1Line.GetType().ToString() == "dortavel.geodesy.parsers.ltop.LineME_HH" && this.GetPointID() == next1Line.GetPointID()) {
                                    if (next1Line.GetMeasure() != null) {
                                        z = Convert.ToDouble(next1Line.GetMeasure());
                                        only2d = false;
                                    }
                                    else {
                                        only2d = true;
                                        z = 0.0;
                                    }
                                }
                                else {
                                    only2d = true;
                                    z = 0.0;
                                }
                            }
                            return true;
                        }
                        else {
                            return false;
                        }
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// oLineN becomes null unless the next line is an XX of the same point. oLineH is assigned
        /// only when such an XX exists, and then becomes null unless the line after is an HH of the
        /// same point; otherwise it keeps the caller's value.
        /// </summary>
        public override void GetNHLines(ref ArrayList lines, ref LTopLine oLineN, ref LTopLine oLineH) {
            oLineN = this.NextLine(ref lines);
            if (oLineN != null) {
                if (oLineN.GetType().ToString() == "dortavel.geodesy.parsers.ltop.LineME_XX" && oLineN.GetPointID() == this.GetPointID()) {
                    oLineH = oLineN.NextLine(ref lines);
                    if (oLineH != null && !(oLineH.GetType().ToString() == "dortavel.geodesy.parsers.ltop.LineME_HH" && this.GetPointID() == oLineH.GetPointID())) {
                        oLineH = null;
                    }
                }
                else {
                    oLineN = null;
                }
            }
        }

        //Component pour la mise a jour des coordonnnnes des points dans l'interface
        public override void SetPointAttributes(string pointName, string pointType) {
            // Padding to 10 and 4 characters keeps PrintLine columns aligned; longer text is not
            // cut.
            this.pointName = pointName.PadRight(10, Convert.ToChar(" "));
            this.pointType = pointType.PadRight(4, Convert.ToChar(" "));
        }

        /// <summary>
        /// No point ID is compared here: y goes into a directly following XX line and z into an HH
        /// line directly after it, whatever point they belong to.
        /// </summary>
        public override void SetCoordinates(ref ArrayList lines, object x, object y, object z) {
            this.SetMeasure(x);
            LTopLine nextLine = this.NextLine(ref lines);
            if (nextLine != null)
                if (nextLine.GetType().ToString() == "dortavel.geodesy.parsers.ltop.LineME_XX") {
                    nextLine.SetMeasure(y);
                    LTopLine next1Line = nextLine.NextLine(ref lines);
                    if (next1Line != null)
                        if (next1Line.GetType().ToString() == "dortavel.geodesy.parsers.ltop.LineME_HH") {
                            next1Line.SetMeasure(z);
                        }
                }
        }

        /// <summary>
        /// The new line gets only the padded name and type; measured value, group and heights are
        /// not carried over, and the six-argument overloads are called with empty strings and
        /// nulls.
        /// </summary>
        public override LTopLine ToPK() {
            LinePK pkLine = new LinePK();
            pkLine.SetPointAttributes(this.pointName, this.pointType, "", "", "");
            pkLine.SetReferenceAttributes("", "", "", null, "", "");
            pkLine.SetPLDAttributes(null, null, "", null, null, "");
            pkLine.SetGPSVariousAttributes("", null, "", null, null, "");
            return pkLine;
        }
        /// <summary>
        /// Sets the same fields as ToPK, on a PE line instead.
        /// </summary>
        public override LTopLine ToPE() {
            LinePE peLine = new LinePE();
            peLine.SetPointAttributes(this.pointName, this.pointType, "", "", "");
            peLine.SetReferenceAttributes("", "", "", null, "", "");
            peLine.SetPLDAttributes(null, null, "", null, null, "");
            peLine.SetGPSVariousAttributes("", null, "", null, null, "");
            return peLine;
        }
    }
}
