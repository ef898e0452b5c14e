using System.IO;

namespace dortavel.geodesy.geosuite.transformer.formats
{
    public class GeoJSONFile : GenericFile
    {
        private readonly object _threadLock = new object();
        protected string lineTerminator = "\r\n";

        public GeoJSONFile(string filename, FileFormatInfo format, object[] formatOptions) : base(filename, format, formatOptions)
        {
            _filename = filename;
            _format = format;
            _formatOptions = formatOptions;
        }
        private static string ReadLine(StreamReader sr)
        {
            var thisChar = 0;
            var readBuffer = "";
            while (sr.Peek() >= 0)
            {
                thisChar = sr.Read();
                if (thisChar == '\n')
                    return readBuffer;
                // "\r\n" counts as one terminator: the '\n' is consumed here so the next call does
                // not return an empty line.
                if (thisChar == '\r')
                {
                    if (sr.Peek() == '\n')
                        thisChar = sr.Read();
                    return readBuffer;
                }
                readBuffer += ((char)thisChar);
            }
            // A final line without a terminator is still returned; at end of stream this is "".
            return readBuffer;
        }
        /// <summary>
        /// Like ReadLine, but also reports the terminator that ended this line so output can reuse
        /// it; at end of stream without a terminator it reports "\r\n".
        /// </summary>
        private static string ReadLineAndDetectLineTerminator(StreamReader sr, out string lineTerminator)
        {
            var thisChar = 0;
            var readBuffer = "";
            lineTerminator = "\r\n";

            while (sr.Peek() >= 0)
            {
                thisChar = sr.Read();
                if (thisChar == '\n')
                {
                    lineTerminator = "\n";
                    return readBuffer;
                }
                if (thisChar == '\r')
                {
                    // A lone '\r' (old Mac style) ends the line too; peeking rather than reading
                    // keeps the next line's first character in the stream.
                    if (sr.Peek() == '\n')
                    {
                        lineTerminator = "\r\n";
                        thisChar = sr.Read();
                    }
                    else
                    {
                        lineTerminator = "\r";
                    }
                    return readBuffer;
                }
                readBuffer += ((char)thisChar);
            }
            return readBuffer;
        }
    }
}
