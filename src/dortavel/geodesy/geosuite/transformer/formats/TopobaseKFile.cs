/*
 * Reads a fixed-column text file line by line, transforms the coordinates on lines whose first
 * three characters mark them as points, and writes every line back with the new coordinates in the
 * same columns. PostProcess first reads and stores all lines, then runs the transformer once on
 * the whole set and rebuilds the output from the stored lines. The ProcessOnTheFly overload for
 * transformers transforms and writes each line as it is read, chaining several transformers; the
 * DataExtractor overload only reads points and hands them to extractors. All three share the
 * parsing rules, the object counters, the suspend and abort flags, and the lineTerminator field,
 * which the first line read sets for the output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Schema;
using System.IO;

namespace dortavel.geodesy.geosuite.transformer.formats
{
    public class TopobaseKFile : GenericFile
    {
        /// <summary>
        /// Per-instance lock object; it makes threads that share this object run the chained
        /// transformer calls in ProcessOnTheFly one at a time.
        /// </summary>
        private object _threadLock = new object();
        /// <summary>
        /// Coordinates are written with three decimals, e.g. 1234.5 becomes "1234.500", which is
        /// then left-padded to the column width.
        /// </summary>
        private string _numFormat = "0.000";
        /// <summary>
        /// Holds the line ending found on the first input line so output files keep the input's
        /// style; it stays "\r\n" until a line has been read.
        /// </summary>
        protected string lineTerminator = "\r\n";
        /// <summary>
        /// The fields are assigned again after the base constructor receives the same values.
        /// </summary>
        public TopobaseKFile(string filename, FileFormatInfo format, object[] formatOptions)
            : base(filename, format, formatOptions)
        {
            _filename = filename;
            _format = format;
            _formatOptions = formatOptions;
        }
        /// <summary>
        /// Two passes: first every line is read into stringtable and each point is handed to the
        /// transformer, then the transformer runs once on the collected points and the output is
        /// built from the stored lines. Progress runs 0-50 % in the first pass and 50-100 % in the
        /// second, both scaled by progressPercentFactor.
        /// </summary>
        internal override void PostProcess(ref Transformer transformer, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
        {
            base.PostProcess(ref transformer, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);
            string outputUnit;
            // -1 means no output reference system could be determined; the method then stops
            // before opening any file.
            int outputSrsId = transformer.GetOutputReferenceSystemId(out outputUnit);
            if (outputSrsId == -1)
            {
                OnWarning(new WarningMessage(MessageType.CalculationProblem, FileProcessor.LangResx.GetString("proc_msgOutputRefSysError", FileProcessor.LangCulture)));
                return;
            }
            // Only a warning: processing continues when the output system is 4258 and its unit is
            // not the degree sign.
            if(outputSrsId == 4258 && outputUnit != "°") 
            {
                OnWarning(new WarningMessage(MessageType.CalculationProblem, FileProcessor.LangResx.GetString("proc_msgOutputRefSysWarningDegrees", FileProcessor.LangCulture), null, MessageSource.Processing, null, MessageImportance.Warning));
            }
            FileStream fs = null;
            FileStream outstream = null;
            StreamReader sr = null;
            StreamWriter sw = null;
            FileStream difffs = null;
            StreamWriter diff_sw = null;
            // Input is read as ISO-8859-1; if that encoding can't be obtained, the platform
            // default is used instead. Any failure while opening is rethrown as an IOException
            // carrying the file name.
            try {fs = new FileStream(_filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                try {sr = new StreamReader(fs, Encoding.GetEncoding("iso-8859-1"));}        
                catch (System.Exception) {sr = new StreamReader(fs, Encoding.Default);}
            } catch (System.Exception) {throw new IOException(_filename);}
            try {
                // FileMode.Create replaces an existing output file; FileShare.None keeps other
                // writers and readers out while it is written.
                outstream = new FileStream(outputfile, FileMode.Create, FileAccess.Write, FileShare.None);
                try {sw = new StreamWriter(outstream, Encoding.GetEncoding("iso-8859-1"));}        
                catch (System.Exception) {sw = new StreamWriter(outstream, Encoding.Default);}
            } catch (System.Exception) {throw new IOException(outputfile);}
            if (differencesfile != null)
            {
                try {
                    // The differences file is optional: if it can't be created, differencesfile is
                    // set to null and no differences are written, without a warning. It is written
                    // as UTF-16.
                    difffs = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
                    diff_sw = new StreamWriter(difffs, Encoding.Unicode);
                } catch (System.Exception) {differencesfile = null;}
            }
            int line = 0;
            // stringtable keeps every input line, padded, so the second pass can copy untouched
            // lines verbatim; originalpoints keeps the parsed points for the differences file.
            List<string> stringtable = new List<string>();
            List<Point> originalpoints = new List<Point>();
            Point transformedpoint = null;
            _currentObjectId = 0;
            _procPoints = 0;
            int prevProgress = 0;
            string temp;
            while (sr.Peek() > -1)
            {
                temp = "";
                // Lines are padded to 72 characters so every fixed-column Substring below stays in
                // range even on short lines.
                if (line == 0) {temp = ReadLineAndDetectLineTerminator(sr, out lineTerminator).PadRight(72, ' ');}
                else {temp = ReadLine(sr).PadRight(72, ' ');}
                line++;
                stringtable.Add(temp);
                // _currentObjectId counts every line, not only point lines, so the limit applies
                // to lines read; later lines are still stored and copied unchanged.
                if (_currentObjectId < maxObjectsProcessed) {
                    string curkws = temp.PadRight(3).Substring(0, 3);
                    // Point lines are recognised by their first three characters; the trailing
                    // space in " K " is part of the match.
                    if (curkws == " K " || curkws == " LH" || curkws == " NL" || curkws == " NH") // "Feinpunkte"
                    {
                        try {
                            Point point = null;
                            // Columns: easting is read from characters 30-40 and northing from
                            // 42-52; a height is read from 63-70 only if that field is not blank,
                            // which yields a 2D or 3D point.
                            double x = Convert.ToDouble(temp.Substring(30, 11));
                            double y = Convert.ToDouble(temp.Substring(42, 11));
                            if (temp.Substring(63, 8).Trim() == "") {point = new Point(line, x, y);}
                            else {
                                double h = Convert.ToDouble(temp.Substring(63, 8));
                                point = new Point(line, x, y, h);
                            }
                            originalpoints.Add(point);
                            // The transformed result is not used here; this pass only feeds the
                            // point to the transformer, which later returns the results through
                            // the second Execute call.
                            transformer.Execute(point, line-5, false, out transformedpoint);
                            _procPoints++;
                        } catch (System.Exception) {
                            // A line that fails to parse or transform is reported as a content
                            // error and skipped; reading continues.
                            OnWarning(new WarningMessage(MessageType.FileContentError, null, null, MessageSource.Processing, null, MessageImportance.Warning, line - 1));
                        }
                    }
                }
                else if (_currentObjectId == maxObjectsProcessed) {
                    // Issued once, on the first line past the limit, because the counter only
                    // equals the limit on that line.
                    OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Processing, null, MessageImportance.Warning, line));
                }
                _currentObjectId++;
                // Half of the range for this pass: e.g. with factor 1 and the stream half read,
                // floor(50) = 50, times 1 / 2 gives 25 %.
                int prog = Convert.ToInt32(Convert.ToInt32(Math.Floor(100.0 * sr.BaseStream.Position / sr.BaseStream.Length)) * progressPercentFactor / 2.0);
                if (prog > prevProgress) {
                    OnProgressing(prog, -1);
                    prevProgress = prog;
                }
                if (_doSuspend)
                {
                    // Suspend polls every two seconds until it is lifted or an abort is requested.
                    while (_doSuspend && !_doAbort)
                    {
                        System.Threading.Thread.Sleep(2000);
                    }
                }
                if (_doAbort)
                {
                    // On abort, reading stops, but the lines read so far are still transformed and
                    // written below.
                    break;
                }
            }
            try
            {
                sr.Close();
                if (fs != null) {fs.Close();}
            } catch {}
            sr = null;
            fs = null;
            Point[] warnings = null;
            // _currentTransformer is only set while the batch Execute runs.
            _currentTransformer = transformer;
            // Runs the transformer on all collected points, writes the report and drawing, and
            // returns the transformed points in warnings.
            transformer.Execute(reportfile, drawingfile, new string[] { _filename, outputfile }, false, out warnings);
            _currentTransformer = null;
            int lastid = 0;
            _currentObjectId = 0;
            prevProgress = 0;
            if (warnings != null)
            {
                for (int i = 0; i < warnings.Length; i++)
                {
                    // The Id of each returned point is used as the index into stringtable; all
                    // stored lines from lastid up to that index are copied unchanged first. This
                    // copying relies on the returned ids increasing.
                    line = (int)warnings[i].Id;
                    for (int j = lastid; j < line; j++)
                    {
                        sw.Write(stringtable[j] + lineTerminator);
                    }
                    // Rebuilds the line: the first 30 characters, easting in 11 characters, a "!"
                    // in column 41, northing in 11 characters, then the 10 original characters
                    // from column 53. E.g. easting 1234.5 becomes "   1234.500".
                    string newstr = stringtable[line].Substring(0, 30) + warnings[i].E.ToString(_numFormat).PadLeft(11, ' ') + "!" + warnings[i].N.ToString(_numFormat).PadLeft(11, ' ') + stringtable[line].Substring(53, 10);
                    if (warnings[i].GetDimension() == Dimension.PositionAndHeight_3D)
                    {
                        newstr += warnings[i].H.ToString(_numFormat).PadLeft(8, ' ');
                    }
                    else
                    {
                        // A 2D result blanks the 8-character height field so the following columns
                        // keep their positions.
                        newstr += "        ";
                    }
                    // Everything from column 71 onward is appended unchanged.
                    newstr += stringtable[line].Substring(71, stringtable[line].Length - 71);
                    sw.Write(newstr + lineTerminator);
                    lastid = line + 1;
                    if (differencesfile != null)
                    {
                        // One differences row per returned point: sequence number, original E;N;H,
                        // then the differences between transformed and original values. The row
                        // uses originalpoints[i], so it assumes the i-th returned point matches
                        // the i-th collected point.
                        diff_sw.Write((i+1).ToString() + ";" +
                            originalpoints[i].E.ToString() + ";" +
                            originalpoints[i].N.ToString() + ";" +
                            originalpoints[i].H.ToString() + ";" +
                            (warnings[i].E - originalpoints[i].E).ToString() + ";" +
                            (warnings[i].N - originalpoints[i].N).ToString() + ";" +
                            (warnings[i].H - originalpoints[i].H).ToString() + lineTerminator);
                    }
                    _currentObjectId++;
                    // Second half of the progress: e.g. factor 1 and the last point gives 50 + 1 *
                    // 100 * 1 / 2 = 100 %.
                    int prog = 50 + Convert.ToInt32(((i + 1.0) / warnings.Length) * 100.0 * progressPercentFactor / 2.0);
                    if (prog > prevProgress)
                    {
                        OnProgressing(prog, -1);
                        prevProgress = prog;
                    }
                    if (_doSuspend)
                    {
                        while (_doSuspend && !_doAbort)
                        {
                            System.Threading.Thread.Sleep(2000);
                        }
                    }
                    if (_doAbort)
                    {
                        break;
                    }
                }
                // Copies the lines after the last transformed one, including any not reached when
                // an abort stopped the loop above.
                for (int i = lastid; i < stringtable.Count; i++)
                {
                    sw.Write(stringtable[i] + lineTerminator);
                }
            } else {
                // With no transformed points, the input is copied line by line unchanged.
                for (line = 0; line < stringtable.Count; line++)
                {
                    sw.Write(stringtable[line] + lineTerminator);
                    _currentObjectId++;
                    int prog = 50 + Convert.ToInt32(((line + 1.0) / stringtable.Count) * 100.0 * progressPercentFactor / 2.0);
                    if (prog > prevProgress)
                    {
                        OnProgressing(prog, -1);
                        prevProgress = prog;
                    }
                    if (_doSuspend)
                    {
                        while (_doSuspend && !_doAbort)
                        {
                            System.Threading.Thread.Sleep(2000);
                        }
                    }
                    if (_doAbort)
                    {
                        break;
                    }
                }
            }
            try
            {
                sw.Close();
                // All closes share one try, so an exception from one close skips the closes after
                // it.
                diff_sw.Close();
                if (outstream != null) {outstream.Close();}
                if (difffs != null) {difffs.Close();}
            } catch {}
            sw = null;
            diff_sw = null;
            outstream = null;
            difffs = null;
            stringtable.Clear();
            stringtable = null;
            originalpoints.Clear();
            originalpoints = null;
            warnings = null;
        }
        /// <summary>
        /// Single pass: each line is read, its point is passed through every transformer in order,
        /// and the line is written at once, so no line table is kept. The output system of every
        /// transformer is checked first; the degrees warning is printed at most once.
        /// </summary>
        internal override void ProcessOnTheFly(ref List<Transformer> transformers, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
        {
            base.ProcessOnTheFly(ref transformers, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);
            bool warningPrinted = false;
            foreach (var transformer in transformers)
            {
                string outputUnit;
                int outputSrsId = transformer.GetOutputReferenceSystemId(out outputUnit);
                if (outputSrsId == -1)
                {
                    OnWarning(new WarningMessage(MessageType.CalculationProblem, FileProcessor.LangResx.GetString("proc_msgOutputRefSysError", FileProcessor.LangCulture)));
                    // Stops the whole method as soon as any transformer has no output reference
                    // system, even after earlier transformers passed.
                    return;
                }
                else if (outputSrsId == 4258 && outputUnit != "°" && !warningPrinted)
                {
                    OnWarning(new WarningMessage(MessageType.CalculationProblem, FileProcessor.LangResx.GetString("proc_msgOutputRefSysWarningDegrees", FileProcessor.LangCulture), null, MessageSource.Processing, null, MessageImportance.Warning));
                    warningPrinted = true;
                }
            }
            FileStream fs = null;
            FileStream outstream = null;
            StreamReader sr = null;
            StreamWriter sw = null;
            FileStream difffs = null;
            StreamWriter diff_sw = null;

            try
            {
                fs = new FileStream(_filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                // Here the fallback encoding is UTF-16, not the platform default used in
                // PostProcess.
                try { sr = new StreamReader(fs, Encoding.GetEncoding("iso-8859-1")); }
                catch (System.Exception) { sr = new StreamReader(fs, Encoding.Unicode); }
            }
            catch (System.Exception)
            {
                throw new IOException(_filename);
            }
            try
            {
                outstream = new FileStream(outputfile, FileMode.Create, FileAccess.Write, FileShare.None);
                try { sw = new StreamWriter(outstream, Encoding.GetEncoding("iso-8859-1")); }
                catch (System.Exception) { sw = new StreamWriter(outstream, Encoding.Unicode); }
            }
            catch (System.Exception)
            {
                throw new IOException(outputfile);
            }
            if (differencesfile != null)
            {
                try
                {
                    difffs = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
                    diff_sw = new StreamWriter(difffs, Encoding.Unicode);
                }
                catch (System.Exception)
                {
                    differencesfile = null;
                }
            }
            int line = 0;
            _currentObjectId = 0;
            _procPoints = 0;
            int prevProgress = 0;
            while (sr.Peek() > -1)
            {
                string temp = "";
                if (line == 0)
                {
                    temp = ReadLineAndDetectLineTerminator(sr, out lineTerminator).PadRight(72, ' ');
                }
                else
                {
                    temp = ReadLine(sr).PadRight(72, ' ');
                }
                line++;
                Point point = null;
                if (_currentObjectId < maxObjectsProcessed)
                {
                    string curkws = temp.PadRight(3).Substring(0, 3);
                    if (curkws == " K " || curkws == " LH" || curkws == " NL" || curkws == " NH") // "Feinpunkte"
                    {
                        try
                        {
                            double x = Convert.ToDouble(temp.Substring(30, 11));
                            double y = Convert.ToDouble(temp.Substring(42, 11));
                            // Stays 0.0 for 2D points, so the differences row shows 0 as the
                            // original height.
                            double height = 0.0;
                            if (temp.Substring(63, 8).Trim() == "")
                            {
                                point = new Point(line, x, y);
                            }
                            else
                            {
                                height = Convert.ToDouble(temp.Substring(63, 8));
                                point = new Point(line, x, y, height);
                            }
                            lock (_threadLock)
                            {
                                for (int i = 0; i < transformers.Count; i++)
                                {
                                    // Each transformer's output point becomes the next one's
                                    // input; e.g. with two transformers the second works on the
                                    // first one's result.
                                    transformers[i].Execute(point, line - 6, false, out point);
                                }
                            }
                            if (differencesfile != null)
                            {
                                // Differences are written per point as it is transformed, numbered
                                // from 1 by _procPoints.
                                diff_sw.Write((_procPoints + 1).ToString() + ";" +
                                    x.ToString() + ";" + y.ToString() + ";" + height.ToString() + ";" +
                                    (point.E - x).ToString() + ";" + (point.N - y).ToString() + ";" + (point.H - height).ToString() + lineTerminator);
                            }
                            _procPoints++;
                        }
                        catch (System.Exception)
                        {
                            // On a parse or transform failure, point may still hold the parsed
                            // value, so the line is written through the rebuild below without
                            // being fully transformed.
                            OnWarning(new WarningMessage(MessageType.FileContentError, null, null, MessageSource.Processing, null, MessageImportance.Warning, line-1));
                        }
                    }
                }
                else if (_currentObjectId == maxObjectsProcessed)
                {
                    OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Processing, null, MessageImportance.Warning, line));
                }
                _currentObjectId++;
                // Non-point lines, lines past the limit and lines that failed before a point was
                // created are written unchanged.
                if (point != null)
                {
                    string newstr = temp.Substring(0, 30) + point.E.ToString(_numFormat).PadLeft(11, ' ') + "!" + point.N.ToString(_numFormat).PadLeft(11, ' ') + temp.Substring(53, 10);
                    if (point.GetDimension() == Dimension.PositionAndHeight_3D)
                    {
                        newstr += point.H.ToString(_numFormat).PadLeft(8, ' ');
                    }
                    else
                    {
                        newstr += "        ";
                    }
                    newstr += temp.Substring(71, temp.Length - 71);
                    sw.Write(newstr + lineTerminator);
                }
                else
                {
                    sw.Write(temp + lineTerminator);
                }
                // Progress here spans 0-100 % of the input and ignores progressPercentFactor.
                int prog = Convert.ToInt32(Math.Floor(100.0 * sr.BaseStream.Position / sr.BaseStream.Length));
                if (prog > prevProgress)
                {
                    OnProgressing(prog, -1);
                    prevProgress = prog;
                }
                if (_doSuspend)
                {
                    while (_doSuspend && !_doAbort)
                    {
                        System.Threading.Thread.Sleep(2000);
                    }
                }
                if (_doAbort)
                {
                    break;
                }
            }
            // Reports and drawings are produced only if at least one of the two files is
            // requested; each transformer is called in order with the processed point count.
            if (drawingfile != null || reportfile != null)
            {
                Point[] warnings = null;
                for (int i = 0; i < transformers.Count; i++)
                {
                    transformers[i].Execute(reportfile, drawingfile, new object[]{_filename, outputfile, _procPoints}, false, out warnings);
                }
            }
            try
            {
                sr.Close();
                sw.Close();
                fs.Close();
                outstream.Close();
                if (diff_sw != null) {diff_sw.Close();}
                if (difffs != null) {difffs.Close();}
            } catch {}
            sr = null;
            sw = null;
            fs = null;
            outstream = null;
            diff_sw = null;
            difffs = null;
        }
        /// <summary>
        /// Read-only pass: parses point lines the same way and gives each point to every extractor
        /// in order, passing this object along; nothing is written.
        /// </summary>
        internal override void ProcessOnTheFly(ref List<DataExtractor> extractors, int maxObjectsProcessed)
        {
            base.ProcessOnTheFly(ref extractors, maxObjectsProcessed);
            FileStream fs = null;
            StreamReader sr = null;
            try
            {
                fs = new FileStream(_filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                try { sr = new StreamReader(fs, Encoding.GetEncoding("iso-8859-1")); }
                catch (System.Exception) { sr = new StreamReader(fs, Encoding.Unicode); }
            }
            catch (System.Exception)
            {
                throw new IOException(_filename);
            }
            int line = 0;
            _currentObjectId = 0;
            _procPoints = 0;
            int prevProgress = 0;
            while (sr.Peek() > -1)
            {
                string temp = "";
                if (line == 0)
                {
                    temp = ReadLineAndDetectLineTerminator(sr, out lineTerminator).PadRight(72, ' ');
                }
                else
                {
                    temp = ReadLine(sr).PadRight(72, ' ');
                }
                line++;
                Point point = null;
                if (_currentObjectId < maxObjectsProcessed)
                {
                    string curkws = temp.PadRight(3).Substring(0, 3);
                    if (curkws == " K " || curkws == " LH" || curkws == " NL" || curkws == " NH") // "Feinpunkte"
                    {
                        try
                        {
                            double x = Convert.ToDouble(temp.Substring(30, 11));
                            double y = Convert.ToDouble(temp.Substring(42, 11));
                            double height;
                            if (temp.Substring(63, 8).Trim() == "")
                            {
                                point = new Point(line, x, y);
                            }
                            else
                            {
                                height = Convert.ToDouble(temp.Substring(63, 8));
                                point = new Point(line, x, y, height);
                            }
                            string lastSset = "";
                            foreach (var extractor in extractors)
                            {
                                // point is passed by ref, so an extractor can replace it before
                                // the next extractor sees it.
                                extractor.Execute(ref point, _currentObjectId, lastSset, this);
                            }
                            _procPoints++;
                        }
                        catch (System.Exception)
                        { }
                    }
                }
                else if (_currentObjectId == maxObjectsProcessed)
                {
                    OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Processing, null, MessageImportance.Warning, line));
                }
                _currentObjectId++;
                int prog = Convert.ToInt32(Math.Floor(100.0 * sr.BaseStream.Position / sr.BaseStream.Length));
                if (prog > prevProgress)
                {
                    OnProgressing(prog, -1);
                    prevProgress = prog;
                }
                if (_doSuspend)
                {
                    while (_doSuspend && !_doAbort)
                    {
                        System.Threading.Thread.Sleep(2000);
                    }
                }
                if (_doAbort)
                {
                    break;
                }
            }
            try
            {
                sr.Close();
                fs.Close();
            } catch {}
            sr = null;
            fs = null;
        }
        /// <summary>
        /// Reads one line and accepts "\n", "\r\n" or a lone "\r" as its end; the terminator is
        /// consumed but not returned. At end of stream the characters read so far are returned,
        /// e.g. an empty string after a final newline.
        /// </summary>
        private static string ReadLine(StreamReader sr)
        {
            int i;
            string s = "";
            while (sr.Peek() >= 0)
            {
                i = sr.Read();
                if (i == '\n')
                {
                    return s;
                }
                if (i == '\r')
                {
                    // Consumes the "\n" of a "\r\n" pair so it isn't read as an empty next line.
                    if (sr.Peek() == '\n')
                    {
                        i = sr.Read();
                    }
                    return s;
                }
                s += (char)i;
            }
            return s;
        }
        /// <summary>
        /// Same reading as ReadLine, but also reports which terminator ended the line: "\n", "\r\n"
        /// or "\r". If the stream ends before any terminator, "\r\n" is reported.
        /// </summary>
        private static string ReadLineAndDetectLineTerminator(StreamReader sr, out string lineTerminator)
        {
            int i;
            string s = "";
            lineTerminator = "\r\n";
            while (sr.Peek() >= 0)
            {
                i = sr.Read();
                if (i == '\n')
                {
                    lineTerminator = "\n";
                    return s;
                }
                if (i == '\r')
                {
                    if (sr.Peek() == '\n')
                    {
                        lineTerminator = "\r\n";
                        i = sr.Read();
                    }
                    else
                    {
                        lineTerminator = "\r";
                    }
                    return s;
                }
                s += (char)i;
            }
            return s;
        }
    }
}
