using System;
namespace dortavel.geodesy.parsers.ltop {
    /// <summary>
    /// Klasse zum Verarbeiten von Standpunkt-Zeilen im LTOP-Format.
    /// </summary>
    public class LineME_ST : LTopLine {
        private string measType;
        private string pointName;
        private string pointType;
        private string weather;
        private object dirMS;
        private object distGroup;
        private object instrHeight;
        private string landNotebook;
        private string nameAndDate;
        private object centerMS;

        public LineME_ST(){
            measType = "ST";
        }
        //###########################################
        public override void ParseLine(string line){
            // Padding to 90 columns lets the fixed Substring calls succeed. The weather field is
            // kept as raw text, not a number.
            line = line.PadRight(90, ' ');
            // 2 characters for the line type, fixed 'ST'
            measType = line.Substring(0, 2);
            // 10 characters for the point's name
            pointName = line.Substring(2, 10);
            // 4 characters for the point's type
            pointType = line.Substring(12, 4);
            // 13 characters for the weather information
            weather = line.Substring(23, 13);
            // 6 characters for the mean square of the direction
            dirMS = ToDouble(line.Substring(36, 6));
            // 4 characters for the integer of obersavation group
            distGroup = ToInt(line.Substring(42, 4));
            // 6 characters for the instrument height
            instrHeight = ToDouble(line.Substring(46, 6));
            // 8 characters for the board and page of the lang notebook
            landNotebook = line.Substring(52, 8);
            // 18 characters for the name and date
            nameAndDate = line.Substring(60, 18);
            // 6 characters for the center mean square
            centerMS = ToDouble(line.Substring(84, 6));
        }
        //###########################################
        public override void SetPointAttributes(string pointName, string pointType){
            // Padding keeps fixed column widths; longer values are not truncated and shift later
            // columns.
            this.pointName = pointName.PadRight(10, ' ');
            this.pointType = pointType.PadRight(4, ' ');
        }
        public override void SetInstrumentHeight(object height){instrHeight = height;}
        //###########################################
        public override string PrintLine(int decPlaces) {
            // The weather text is padded right to 13 columns so the direction mean square starts
            // at column 36 again.
            string line = measType + pointName + pointType + new String(' ', 7) + ToString(weather).PadRight(13);
            line = line + ToString(dirMS).PadLeft(6) + ToString(distGroup, "0").PadLeft(4) + ToString(instrHeight).PadLeft(6);
            // Notebook and name/date are written unpadded; they stay 8 and 18 wide only because
            // ParseLine cut them that way. The 6 blanks fill columns 78 to 83.
            line = line + landNotebook + nameAndDate + new String(' ', 6) + ToString(centerMS).PadLeft(6); return line;
        }
        //###########################################
        /// <summary>
        /// Messgruppe setzen
        /// </summary>
        public override void SetMeasureGroup(object group){ distGroup = group;}
    }
}
