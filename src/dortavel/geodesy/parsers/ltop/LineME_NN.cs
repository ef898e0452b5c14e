using System;
namespace dortavel.geodesy.parsers.ltop {
    /// <summary>
    /// Klasse zum Verarbeiten von Koordinaten-Messzeilen im LTOP-Format.
    /// </summary>
    public class LineME_NN : LTopLine {
        private string measType;
        private string pointName;
        private string pointType;
        private object valueMeasured;
        private object valueMS;
        private object obsGroup;
        private object instrHeight;
        private object reflectHeight;
        private object centerMS;

        public LineME_NN(){
            measType = "NN";
        }
        //###########################################
        public override void ParseLine(string line){
            // Padding to 90 columns lets the fixed Substring calls succeed on short lines.
            line = line.PadRight(90, ' ');
            // 2 characters for the measurement type, fixed 'NN'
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
        //###########################################
        public override string PrintLine(int decPlaces) {
            // Only the measured value follows decPlaces; for example 2 gives "0.00". The blank
            // runs of 7 and 26 columns keep the parsed column positions.
            string format = "0." + new String('0', decPlaces);
            string line = measType +
                pointName +
                pointType +
                new String(' ', 7) + 
                ToString(valueMeasured, format).PadLeft(13) +
                ToString(valueMS).PadLeft(6);
            line = line +
                ToString(obsGroup, "0").PadLeft(4) +
                ToString(instrHeight).PadLeft(6) +
                ToString(reflectHeight).PadLeft(6) +
                new String(' ', 26) + 
                ToString(centerMS).PadLeft(6); return line;
        }
        //###########################################
        // Spezielle Set()-Methoden
        public override void SetPointAttributes(string pointName, string pointType){
            // Padding keeps the ID width that EE.GetCoordinates compares when it pairs an EE
            // record with the following NN record.
            this.pointName = pointName.PadRight(10, ' ');
            this.pointType = pointType.PadRight(4, ' ');
        }
        //###########################################
        public override string GetPointID(){return pointName + pointType;}
        //###########################################
        // Shared Operations
        public override object GetMeasure(){return valueMeasured;}
        /// <summary>
        /// EE.SetCoordinates writes the Y value of the preceding EE point here.
        /// </summary>
        public override void SetMeasure(object measure){valueMeasured = measure;}
        
        /// <summary>
        /// Messgruppe setzen
        /// </summary>
        public override void SetMeasureGroup(object group){ obsGroup = group;}
        //###########################################
        /// <summary>
        /// Installationshöhe des Instruments setzen
        /// </summary>
        public override void SetInstrumentHeight(object height){ instrHeight = height;}
        
        /// <summary>
        /// Prismenhöhe setzen
        /// </summary>
        public override void SetReflectorHeight(object height){ reflectHeight = height;}
    }
}
