using System;
namespace dortavel.geodesy.parsers.ltop {
    /// <summary>
    /// Klasse zum Verarbeiten von Kommentar-Zeilen im LTOP-Format.
    /// </summary>
	public class LineME_SL : LTopLine {
        private string measType;
        private string comment;
        private object obsMS;
        private string serieName;

        public LineME_SL(){
            measType = "SL";
        }
        //###########################################
        public override void ParseLine(string line){
            // Only 10 characters of comment are kept, and columns 12 to 35 are never read; text
            // there is lost when the line is written back.
            line = line.PadRight(90, ' ');
            // 2 characters for the line type, fixed 'SL'
            measType = line.Substring(0, 2);
            // 10 characters for the comment
            comment = line.Substring(2, 10);
            // 6 characters for the mean square
            obsMS = ToDouble(line.Substring(36, 6));
            // 10 characters for the serie name
            serieName = line.Substring(42, 10);
        }
        //###########################################
        public override string PrintLine(int decPlaces) {
            // The 24 blanks fill columns 12 to 35, so the mean square prints at column 36 and the
            // series name at column 42.
            string line = measType + comment + new String(' ', 24) +  ToString(obsMS).PadLeft(6) + serieName;  return line;
        }
    }
}
