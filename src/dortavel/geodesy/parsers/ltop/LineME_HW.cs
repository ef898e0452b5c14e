using System;
namespace dortavel.geodesy.parsers.ltop {
    /// <summary>
    /// Klasse zum Verarbeiten von Lagehöhen-Messzeilen im LTOP-Format.
    /// </summary>
	public class LineME_HW : LTopLine {
        private string measType;
        private string pointName;
        private string pointType;
        private object valueMeasured;
        private object valueMS;
        private object obsGroup;
        private object instrHeight;
        private object reflectHeight;
        private object centerMS;

        public LineME_HW(){
            measType = "HW";
        }
        public override void ParseLine(string line){
            // Padding to 90 columns lets the fixed Substring calls succeed on short lines.
            line = line.PadRight(90, ' ');
            // 2 characters for the measurement type, fixed 'HW'
            measType = line.Substring(0, 2);
            // 10 characters for the point's name
            pointName = line.Substring(2, 10);
            // 4 characters for the point's type
            pointType = line.Substring(12, 4);
            // 13 characters for the measured value
            valueMeasured = ToDouble(line.Substring(23, 13));
            // 6 characters for the mean square
            valueMS = ToDouble(line.Substring(36, 6));
            // 4 characters for the observation group
            obsGroup = ToInt(line.Substring(42, 4));
            // 6 characters for the instrument height
            instrHeight = ToDouble(line.Substring(46, 6));
            // 6 characters for the reflector height
            reflectHeight = ToDouble(line.Substring(52, 6));
            // 6 characters for the center mean square
            centerMS = ToDouble(line.Substring(84, 6));
        }
        /// <summary>
        /// The measured value uses the default ToString, so decPlaces has no effect. The blank runs
        /// of 7 and 26 columns keep the parsed column positions.
        /// </summary>
        public override string PrintLine(int decPlaces) {
            string line = "";
            line = line +
                measType +
                pointName +
                pointType +
                new String(' ', 7) + 
                ToString(valueMeasured).PadLeft(13) +
                ToString(valueMS).PadLeft(6);
            line = line +
                ToString(obsGroup, "0").PadLeft(4) +
                ToString(instrHeight).PadLeft(6) +
                ToString(reflectHeight).PadLeft(6) +
                new String(' ', 26) + 
                ToString(centerMS).PadLeft(6); return line;
        }
        //###########################################
        // Shared Operations
        public override object GetMeasure(){return valueMeasured;}
        public override void SetMeasure(object measure){valueMeasured = measure;}

        /// <summary>
        /// Messgruppe setzen (bei NN/HH/RI/RA/PZ/PE/LX/LY/LH/EE/EN/ED/HA/HW/PK/PC/NI/NY/NH uninteressant)
        /// </summary>
        public override void SetMeasureGroup(object group){ obsGroup = group;}
        //###########################################
        public override void SetPointAttributes(string pointName, string pointType){
            // Padding keeps fixed column widths; longer values are not truncated and shift later
            // columns.
            this.pointName = pointName.PadRight(10, ' ');
            this.pointType = pointType.PadRight(4, ' ');
        }
        public override void SetInstrumentHeight(object height){ instrHeight = height;}
        public override void SetReflectorHeight(object height){ reflectHeight = height;}
    }
}
