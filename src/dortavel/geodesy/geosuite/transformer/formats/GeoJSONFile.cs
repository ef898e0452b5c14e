/*
 * Rewrites the positions in a GeoJSON text file through geodetic transformers and copies the rest
 * of the text unchanged, apart from its line terminators. The whole file is read into one string.
 * A regular expression finds each two- or three-number position inside the arrays of "coordinates"
 * members, and each match becomes a Point. PostProcess (one transformer, with results taken from
 * its report run) or ProcessOnTheFly (a chain applied point by point, with progress, suspend and
 * abort) produces the transformed points. WriteFile then puts them back over the matched spans and
 * can also write a table of coordinate differences.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace dortavel.geodesy.geosuite.transformer.formats
{
    public class GeoJSONFile : GenericFile
    {
        /// <summary>
        /// Serializes the Execute calls that this object makes on its transformers.
        /// </summary>
        private readonly object _threadLock = new object();
        /// <summary>
        /// ReadPositions sets this from the first line of the input and rejoins every later line
        /// with it, so mixed terminators all come out as the first one.
        /// </summary>
        protected string lineTerminator = "\r\n";

        public GeoJSONFile(string filename, FileFormatInfo format, object[] formatOptions) : base(filename, format, formatOptions)
        {
            _filename = filename;
            _format = format;
            _formatOptions = formatOptions;
        }

        /// <summary>
        /// Hands every position to the transformer and writes the results of its report run.
        /// </summary>
        internal override void PostProcess(ref Transformer transformer, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
        {
            base.PostProcess(ref transformer, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);
            string text;
            List<Match> positions = ReadPositions(out text);
            Point[] points = GetPoints(positions, maxObjectsProcessed);
            Point result;
            // Each point goes to the transformer with its index. The out value is discarded here,
            // and the transformed points come back from the report-run overload below.
            lock (_threadLock)
                for (int i = 0; i < points.Length; i++)
                    transformer.Execute(points[i], i, false, out result);
            Point[] results;
            // _currentTransformer refers to the transformer only while the report run lasts.
            _currentTransformer = transformer;
            transformer.Execute(reportfile, drawingfile, new string[] { _filename, outputfile }, false, out results);
            _currentTransformer = null;
            WriteFile(text, positions, points, results, outputfile, differencesfile);
        }

        /// <summary>
        /// Runs every position through the chain of transformers and writes the file.
        /// </summary>
        internal override void ProcessOnTheFly(ref List<Transformer> transformers, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
        {
            base.ProcessOnTheFly(ref transformers, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);
            string text;
            List<Match> positions = ReadPositions(out text);
            Point[] points = GetPoints(positions, maxObjectsProcessed);
            Point[] results = new Point[points.Length];
            // On abort the loop stops and the later results stay null, so WriteFile leaves those
            // positions as they were in the text.
            for (int i = 0; i < points.Length && !_doAbort; i++)
            {
                // A copy is transformed so that points keeps the originals for the differences
                // file. Each transformer's output is the input of the next.
                results[i] = points[i].Copy();
                lock (_threadLock)
                    foreach (Transformer t in transformers)
                        t.Execute(results[i], i, false, out results[i]);
                _procPoints++;
                // Example: with 4 points and a factor of 0.5, the second point (i = 1) reports 100
                // * 2 / 4 * 0.5 = 25.
                OnProgressing(Convert.ToInt32(100.0 * (i + 1) / points.Length * progressPercentFactor));
                // While suspended, this checks every two seconds until the run is resumed or
                // aborted.
                while (_doSuspend && !_doAbort)
                    System.Threading.Thread.Sleep(2000);
            }
            // Report and drawing runs happen only when one of those files was asked for, and they
            // receive the count of points actually processed.
            if (drawingfile != null || reportfile != null)
            {
                Point[] notRelevant;
                foreach (Transformer t in transformers)
                    t.Execute(reportfile, drawingfile, new object[] { _filename, outputfile, _procPoints }, false, out notRelevant);
            }
            WriteFile(text, positions, points, results, outputfile, differencesfile);
        }

        /// <summary>
        /// Reads the file (keeping its line terminator) and finds the positions, [x, y] or [x, y, z],
        /// in the values of its "coordinates" members, in file order.
        /// </summary>
        private List<Match> ReadPositions(out string text)
        {
            StringBuilder content = new StringBuilder();
            using (StreamReader sr = new StreamReader(_filename, Encoding.UTF8))
            {
                // The first line fixes the terminator, and the remaining lines are read one by one
                // and joined with it. A terminator at the very end of the file is not added back.
                content.Append(ReadLineAndDetectLineTerminator(sr, out lineTerminator));
                while (sr.Peek() >= 0)
                    content.Append(lineTerminator).Append(ReadLine(sr));
            }
            text = content.ToString();
            // Matches an optional minus, digits, an optional fraction and an optional exponent,
            // such as -12.5e3. A leading plus or a bare .5 does not match.
            const string number = @"(-?\d+(?:\.\d+)?(?:[eE][-+]?\d+)?)";
            // A position is two or three such numbers in brackets. An array of four numbers does
            // not match at all.
            Regex position = new Regex(@"\[\s*" + number + @"\s*,\s*" + number + @"\s*(?:,\s*" + number + @"\s*)?\]");
            List<Match> positions = new List<Match>();
            foreach (Match member in Regex.Matches(text, "\"coordinates\"\\s*:\\s*\\["))
            {
                // end starts on the opening bracket of the value, and bracket depth is counted
                // until it returns to zero, so end lands on the matching close bracket. Example:
                // for [[1, 2], [3, 4]] the depth goes 1, 2, 1, 2, 1, 0.
                int depth = 0, end = member.Index + member.Length - 1;
                do
                    depth += text[end] == '[' ? 1 : text[end] == ']' ? -1 : 0;
                while (depth > 0 && ++end < text.Length);
                // Searching from the member name up to that bracket keeps only this value's
                // positions, in file order. For a Point value the outer brackets are themselves
                // the position.
                foreach (Match m in position.Matches(text.Substring(0, end + 1), member.Index))
                    positions.Add(m);
            }
            return positions;
        }

        /// <summary>
        /// Turns the first maxObjectsProcessed matches into points, parsed with the invariant
        /// culture. Groups 1 and 2 give E and N, and group 3, when present, gives the height.
        /// </summary>
        private Point[] GetPoints(List<Match> positions, int maxObjectsProcessed)
        {
            List<Point> points = new List<Point>();
            for (int i = 0; i < positions.Count && i < maxObjectsProcessed; i++)
            {
                GroupCollection g = positions[i].Groups;
                Point p = new Point(double.Parse(g[1].Value, CultureInfo.InvariantCulture), double.Parse(g[2].Value, CultureInfo.InvariantCulture));
                if (g[3].Success)
                    p = new Point(p.E, p.N, double.Parse(g[3].Value, CultureInfo.InvariantCulture));
                points.Add(p);
            }
            return points.ToArray();
        }

        /// <summary>
        /// Writes the text with each transformed position put in place of the original.
        /// </summary>
        private void WriteFile(string text, List<Match> positions, Point[] points, Point[] results, string outputfile, string differencesfile)
        {
            StringBuilder output = new StringBuilder();
            int last = 0;
            // Copies the text between matches unchanged and puts each result in place of its
            // match. The loop ends at the first missing result, and everything after that point,
            // untransformed positions included, is copied as is.
            for (int i = 0; i < points.Length && results != null && results[i] != null; i++)
            {
                Point r = results[i];
                // Example: in {"coordinates": [1.5, 2]} the match starts at 16 with length 8, so
                // 16 characters are copied, the new position is written, last becomes 24, and the
                // closing brace follows.
                output.Append(text, last, positions[i].Index - last);
                // The invariant culture makes the decimal separator a point. A height is written
                // only where the original position had a third number.
                output.Append("[" + r.E.ToString(CultureInfo.InvariantCulture) + ", " + r.N.ToString(CultureInfo.InvariantCulture) +
                    (positions[i].Groups[3].Success ? ", " + r.H.ToString(CultureInfo.InvariantCulture) : "") + "]");
                last = positions[i].Index + positions[i].Length;
            }
            output.Append(text, last, text.Length - last);
            // UTF-8 without a byte order mark.
            File.WriteAllText(outputfile, output.ToString(), new UTF8Encoding(false));
            // The differences file is UTF-16 with one semicolon-separated row per point: index,
            // original E, N and H, then result minus original for each. These numbers use the
            // current culture.
            if (differencesfile != null)
                using (StreamWriter diff = new StreamWriter(differencesfile, false, Encoding.Unicode))
                    for (int i = 0; i < points.Length && results != null && results[i] != null; i++)
                        diff.WriteLine(i + ";" + points[i].E + ";" + points[i].N + ";" + points[i].H + ";" + (results[i].E - points[i].E) + ";" + (results[i].N - points[i].N) + ";" + (results[i].H - points[i].H));
        }
        /// <summary>
        /// Returns the next line without its terminator, accepting \n, \r\n or a lone \r. At end of
        /// stream it returns whatever was read, which may be an empty string.
        /// </summary>
        private static string ReadLine(StreamReader sr)
        {
            var thisChar = 0;
            var readBuffer = "";
            while (sr.Peek() >= 0)
            {
                thisChar = sr.Read();
                if (thisChar == '\n')
                    return readBuffer;
                if (thisChar == '\r')
                {
                    if (sr.Peek() == '\n')
                        thisChar = sr.Read();
                    return readBuffer;
                }
                readBuffer += ((char)thisChar);
            }
            return readBuffer;
        }
        /// <summary>
        /// Works like ReadLine but also reports which terminator ended the line. When the stream
        /// ends before any terminator, "\r\n" is reported.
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
