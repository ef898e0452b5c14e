using System;
namespace dortavel.geodesy.parsers.ltop {
    /// <summary>
    /// Klasse zum Verarbeiten von LX/LY/LH Messzeilen im LTOP-Format.
    /// </summary>
    public class LineME_LH : LTopLine{
        private string measType;
        private string pointName;
        private string pointType;
        private object coordMeasured;
        private object coordMS;

        public LineME_LH(){
            measType = "LH";
        }
        public override void ParseLine(string line){
            // This record ends at column 41; padding only protects the Substring calls, and
            // nothing beyond the mean square is read or written.
            line = line.PadRight(90, ' ');
            // 2 characters for the measurement type, fixed 'LH'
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
        /// The printed line is 42 columns long, because nothing follows the mean square field.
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
            // Padding keeps the ID width that LY.GetCoordinates compares against when it pairs an
            // LY record with this LH record.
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
