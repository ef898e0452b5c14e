/*
 * Keeps a comment line as its marker ("**" or ";") plus the remaining text, so that PrintLine can
 * rebuild the line.
 */
namespace dortavel.geodesy.parsers.ltop
{
    public class LineComment: LTopLine
    {
        private string tag;
        private string comment;

        public LineComment(): base()
        {
        }

        public override void ParseLine(string line)
        {
            // A line shorter than two characters makes Substring throw. For any first character
            // other than "**", one character is dropped and ";" is printed in its place.
            if (line.Substring(0, 2) == "**") {
                tag = "**";
                comment = line.Substring(2, line.Length - 2);
            }
            else {
                tag = ";";
                comment = line.Substring(1, line.Length - 1);
            }
        }

        public override string PrintLine(int decPlaces)
        {
            return tag + comment;
        }

        public void SetComment(string comment)
        {
            this.comment = comment;
        }

        public void SetTag(string tag)
        {
            this.tag = tag;
        }
    }
}
