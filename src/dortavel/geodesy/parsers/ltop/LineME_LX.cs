using System;
namespace dortavel.geodesy.parsers.ltop {
    /// <summary>
    /// Klasse zum Verarbeiten von LX/LY/LH Messzeilen im LTOP-Format.
    /// </summary>
    public class LineME_LX : LTopLine{
        private string measType;
        private string pointName;
        private string pointType;
        private object coordMeasured;
        private object coordMS;

        public LineME_LX(){
            measType = "LX";
        }
        public override void ParseLine(string line){
            // Padding to 90 columns lets the fixed Substring calls succeed on short lines.
            line = line.PadRight(90, ' ');
            // 2 characters for the measurement type, fixed 'LX'
            measType = line.Substring(0, 2);
            // 10 characters for the point's name
            pointName = line.Substring(2, 10);
            // 4 characters for the point's type
            pointType = line.Substring(12, 4);
            // 13 characters for the measured coordinate (2-dimensional Gauss-X, Y unknown)
            coordMeasured = ToDouble(line.Substring(23, 13));
            // 6 characters for the mean square
            coordMS = ToDouble(line.Substring(36, 6));
        }
        /// <summary>
        /// The printed line is 42 columns long and uses decPlaces only for the coordinate.
        /// </summary>
        public override string PrintLine(int decPlaces) {
            string format = "0." + new String('0', decPlaces);
            string line = measType +
                pointName +
                pointType +
                new String(' ', 7) + 
                ToString(coordMeasured, format).PadLeft(13) +
                ToString(coordMS).PadLeft(6); return line;
        }
        //###########################################
        public override void SetPointAttributes(string pointName, string pointType){
            // Padding keeps the ID width that LY.GetCoordinates compares when it pairs an LY
            // record with the following LX record.
            this.pointName = pointName.PadRight(10, ' ');
            this.pointType = pointType.PadRight(4, ' ');
        }
        //###########################################
        public override string GetPointID(){return pointName + pointType;}
        //###########################################
        // Shared Operations
        public override object GetMeasure(){return coordMeasured;}
        public override void SetMeasure(object measure){coordMeasured = measure;}
    }
}
