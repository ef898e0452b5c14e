/*
 * Splits line-based tagged transfer files into one file per table and merges such files back into
 * one. Both passes read each input's header up to the first TOPI line and then sort body lines by
 * their leading tag. The line terminator is detected from the first line of every input and stored
 * in a shared static field, which every later write appends. Split copies the header in front of
 * each TABL block and closes each output with ETOP, EMOD and ENDE. Merge writes the first header
 * once, drops the per-file closing tags, marks topic or model changes between files and appends
 * one closing sequence at the end.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Threading;

namespace dortavel.geodesy.parsers.ili
{
    public class ItfMergeSplit
    {
        /// <summary>
        /// FileModelTopicTable names an output after the input file plus the MODL, TOPI and TABL
        /// texts. FileNumber uses a four-digit table counter, so the third table of roads.itf
        /// becomes roads_0003.itf.
        /// </summary>
        public enum NamingRule
        {
            FileModelTopicTable,
            FileNumber
        }

        /// <summary>
        /// Reset from the first line of each input file, so all writes for a file, and Merge's
        /// final closing tags, use the terminator of the most recently opened input.
        /// </summary>
        private static string lineTerminator;

        /// <summary>
        /// Returns the paths of the created files in the order the tables were met across all
        /// inputs.
        /// </summary>
        public static string[] Split(string[] files, string outputDir, NamingRule outputNames, bool emptyOutputDir)
        {
            List<string> outfiles = new List<string>();

            // The trailing separator lets file names be concatenated directly onto the directory.
            if (!outputDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                outputDir += Path.DirectorySeparatorChar.ToString();
            }

            // Errors while deleting are swallowed, so old files can remain in the directory.
            if (emptyOutputDir)
            {
                if (Directory.Exists(outputDir))
                {
                    try
                    {
                        Directory.Delete(outputDir, true);
                    }
                    catch (Exception) { }
                }
            }
            Thread.Sleep(500);

            if (!Directory.Exists(outputDir))
            {
                Directory.CreateDirectory(outputDir);
            }

            for (int i = 0; i < files.Length; i++)
            {
                FileStream fsr = null;
                FileStream fsw = null;
                StreamReader sr = null;
                StreamWriter sw = null;

                // Counted per input file, so FileNumber names restart at 0001 for every input.
                int tablecounter = 0;

                try
                {
                    fsr = new FileStream(files[i], FileMode.Open, FileAccess.Read);
                    sr = new StreamReader(fsr, System.Text.Encoding.Default);

                    List<string> headlines = new List<string>();
                    string modltag = null;
                    string topitag = null;
                    string tabltag = null;

                    // Also sets the terminator used for every output written from this input.
                    string line = ItfMergeSplit.ReadLineAndDetectLineTerminator(ref sr, out lineTerminator);
                    headlines.Add(line);

                    // Everything up to and including the first TOPI line is kept as the header
                    // that every output file starts with. Reading stops at end of stream if the
                    // file has no TOPI line.
                    while (!line.StartsWith("TOPI") && sr.Peek() > -1)
                    {
                        line = ItfMergeSplit.ReadLine(ref sr);
                        headlines.Add(line);

                        // MTID lines stay in the header but are not remembered separately.
                        if (line.StartsWith("MTID")) { }
                        else if (line.StartsWith("MODL"))
                        {
                            modltag = line;
                        }
                        else if (line.StartsWith("TOPI"))
                        {
                            topitag = line;
                        }
                    }

                    while (sr.Peek() > -1)
                    {
                        line = ItfMergeSplit.ReadLine(ref sr);

                        // A TABL line starts a new output file that gets the current header, then
                        // the TABL line itself.
                        if (line.StartsWith("TABL"))
                        {
                            tabltag = line;
                            tablecounter++;

                            string outfile = "";
                            if (outputNames == NamingRule.FileModelTopicTable)
                            {
                                // Substring(5) drops the four-letter tag and the character after
                                // it, so "MODL Roads" contributes "Roads".
                                outfile = outputDir +
                                          Path.GetFileNameWithoutExtension(files[i]) + "_" +
                                          modltag.Substring(5).Trim() + "_" +
                                          topitag.Substring(5).Trim() + "_" +
                                          tabltag.Substring(5).Trim() + ".itf";
                            }
                            else
                            {
                                outfile = outputDir +
                                          Path.GetFileNameWithoutExtension(files[i]) + "_" +
                                          tablecounter.ToString("0000") + ".itf";
                            }
                            // Throws an IOException before anything is created if the built name
                            // resolves outside the output directory.
                            ItfMergeSplit.EnsureInsideDirectory(outputDir, outfile);
                            outfiles.Add(outfile);

                            fsw = new FileStream(outfile, FileMode.Create, FileAccess.Write);
                            sw = new StreamWriter(fsw, System.Text.Encoding.Default);

                            foreach (string headline in headlines)
                            {
                                sw.Write(headline + ItfMergeSplit.lineTerminator);
                            }
                            sw.Write(tabltag + ItfMergeSplit.lineTerminator);
                        }
                        else if (line.StartsWith("ETAB"))
                        {
                            // The input's own ETOP, EMOD and ENDE lines are skipped, so each
                            // output gets its closing sequence here, right after ETAB.
                            sw.Write(line + ItfMergeSplit.lineTerminator);
                            sw.Write("ETOP" + ItfMergeSplit.lineTerminator);
                            sw.Write("EMOD" + ItfMergeSplit.lineTerminator);
                            sw.Write("ENDE" + ItfMergeSplit.lineTerminator);

                            sw.Close();
                            fsw.Close();
                            // With the writer cleared, body lines before the next TABL are dropped
                            // by the null check below.
                            sw = null;
                            Thread.Sleep(200);
                        }
                        else if (line.StartsWith("TOPI"))
                        {
                            // Replacing the header's first TOPI line makes tables that follow a
                            // new topic carry that topic in their own header and in
                            // FileModelTopicTable names.
                            topitag = line;
                            for (int j = 0; j < headlines.Count; j++)
                            {
                                if (headlines[j].StartsWith("TOPI"))
                                {
                                    headlines[j] = line;
                                    break;
                                }
                            }
                        }
                        else if (line.StartsWith("ETOP") || line.StartsWith("EMOD") || line.StartsWith("ENDE")) { }
                        else
                        {
                            // Only lines inside a table reach a writer. Lines before any TABL,
                            // or after an ETAB that closed the writer, are skipped.
                            if (sw != null)
                            {
                                sw.Write(line + ItfMergeSplit.lineTerminator);
                            }
                        }
                    }
                }
                catch (Exception) { throw new Exception(); }
                finally
                {
                    if (sr != null) { sr.Close(); }
                    if (fsr != null) { fsr.Close(); }
                }
            }

            return outfiles.ToArray();
        }

        /// <summary>
        /// Concatenates the inputs in array order into outputfile. The first file's header opens
        /// the output and one closing sequence ends it.
        /// </summary>
        public static void Merge(string[] files, string outputfile)
        {
            FileStream fsr = null;
            FileStream fsw = null;
            StreamReader sr = null;
            StreamWriter sw = null;

            try
            {
                fsw = new FileStream(outputfile, FileMode.Create, FileAccess.Write);
                sw = new StreamWriter(fsw, System.Text.Encoding.Default);

                // MTID and MODL values are kept in pairs: each header line with that tag shifts
                // the current value into the previous one. TOPI0 holds the previous file's topic
                // line.
                string MTID0 = null;
                string MODL0 = null;
                string MTID1 = null;
                string MODL1 = null;
                string TOPI0 = null;

                for (int i = 0; i < files.Length; i++)
                {
                    fsr = new FileStream(files[i], FileMode.Open, FileAccess.Read);
                    sr = new StreamReader(fsr, System.Text.Encoding.Default);

                    List<string> headlines = new List<string>();
                    string topitag = null;
                    string tabltag = null;

                    string line = ItfMergeSplit.ReadLineAndDetectLineTerminator(ref sr, out lineTerminator);
                    headlines.Add(line);

                    while (!line.StartsWith("TOPI") && sr.Peek() > -1)
                    {
                        line = ItfMergeSplit.ReadLine(ref sr);
                        headlines.Add(line);

                        if (line.StartsWith("MTID"))
                        {
                            MTID0 = MTID1;
                            MTID1 = line;
                        }
                        else if (line.StartsWith("MODL"))
                        {
                            MODL0 = MODL1;
                            MODL1 = line;
                        }
                    }
                    // This is the TOPI line, or the last line of the file if it had no TOPI line.
                    topitag = line;

                    // Only the first file's header is copied; later headers serve just for the
                    // comparisons below.
                    if (i == 0)
                    {
                        foreach (string headline in headlines)
                        {
                            sw.Write(headline + ItfMergeSplit.lineTerminator);
                        }
                    }
                    else
                    {
                        // A different topic closes the open one and opens the new one. With file 1
                        // on TOPI A and file 2 on TOPI B, the output gets ETOP, then TOPI B.
                        if (TOPI0 != null && topitag != TOPI0)
                        {
                            sw.Write("ETOP" + ItfMergeSplit.lineTerminator);
                            sw.Write(topitag + ItfMergeSplit.lineTerminator);
                        }
                        // When the latest MODL differs from the one before it, the open model is
                        // closed and the new MODL line written.
                        if (MODL0 != null && MODL1 != MODL0)
                        {
                            sw.Write("EMOD" + ItfMergeSplit.lineTerminator);
                            sw.Write(MODL1 + ItfMergeSplit.lineTerminator);
                        }
                        // Differing MTID lines between inputs abort the merge; the output written
                        // so far stays on disk because the finally block closes it.
                        if (MTID0 != null && MTID1 != MTID0)
                        {
                            throw new Exception("main_msgToolsItfmergeMtidError");
                        }
                    }

                    // TABL, ETAB and data lines are copied unchanged; closing tags are dropped so
                    // the merged file has only the final closing sequence.
                    while (sr.Peek() > -1)
                    {
                        line = ItfMergeSplit.ReadLine(ref sr);

                        if (line.StartsWith("TABL"))
                        {
                            tabltag = line;
                            sw.Write(tabltag + ItfMergeSplit.lineTerminator);
                        }
                        else if (line.StartsWith("ETAB"))
                        {
                            sw.Write(line + ItfMergeSplit.lineTerminator);
                        }
                        else if (line.StartsWith("ETOP") || line.StartsWith("EMOD") || line.StartsWith("ENDE")) { }
                        else
                        {
                            sw.Write(line + ItfMergeSplit.lineTerminator);
                        }
                    }

                    // Kept for comparison with the next file's topic.
                    TOPI0 = topitag;

                    sr.Close();
                    fsr.Close();
                    Thread.Sleep(200);
                }

                // Written once after all inputs, using the terminator detected from the last
                // input.
                sw.Write("ETOP" + ItfMergeSplit.lineTerminator);
                sw.Write("EMOD" + ItfMergeSplit.lineTerminator);
                sw.Write("ENDE" + ItfMergeSplit.lineTerminator);
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                if (sw != null) { sw.Close(); }
                if (fsw != null) { fsw.Close(); }
            }
        }

        /// <summary>
        /// Resolves both arguments to absolute paths and requires the path to begin with the
        /// directory, ignoring case, and to be longer than it. For example "/out/../x.itf" resolves
        /// to "/x.itf" and is rejected.
        /// </summary>
        private static void EnsureInsideDirectory(string directory, string path)
        {
            string fullDir = Path.GetFullPath(directory);
            // Without the separator, a directory "/out" would also match "/outside/x.itf".
            if (!fullDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                fullDir += Path.DirectorySeparatorChar.ToString();
            }
            string fullPath = Path.GetFullPath(path);
            // The length test rejects a path that resolves to the directory itself.
            if (!fullPath.StartsWith(fullDir, StringComparison.OrdinalIgnoreCase) || fullPath.Length <= fullDir.Length)
            {
                throw new IOException("Output file lies outside the output directory.");
            }
        }

        /// <summary>
        /// Reads one character at a time and ends a line at "\n", "\r\n" or a lone "\r", without
        /// the terminator. At end of stream it returns the collected characters, which may be
        /// empty.
        /// </summary>
        private static string ReadLine(ref StreamReader sr)
        {
            int temp;
            string line = "";
            while (sr.Peek() >= 0)
            {
                temp = sr.Read();
                if (temp == '\n') { return line; }
                // Consuming the "\n" after "\r" keeps a "\r\n" pair from producing an extra empty
                // line.
                if (temp == '\r') { if (sr.Peek() == '\n') { temp = sr.Read(); }; return line; }
                else { line += ((char)temp).ToString(); }
            }
            return line;
        }

        /// <summary>
        /// Works like ReadLine but also reports which terminator ended the line. It falls back to
        /// "\r\n" when the stream ends before any terminator.
        /// </summary>
        private static string ReadLineAndDetectLineTerminator(ref StreamReader sr, out string lineTerminator)
        {
            int temp;
            string line = "";
            lineTerminator = "\r\n";
            while (sr.Peek() >= 0)
            {
                temp = sr.Read();
                if (temp == '\n')
                {
                    lineTerminator = "\n";
                    return line;
                }
                if (temp == '\r')
                {
                    if (sr.Peek() == '\n')
                    {
                        lineTerminator = "\r\n";
                        temp = sr.Read();
                    }
                    else
                    {
                        lineTerminator = "\r";
                    }

                    return line;
                }
                else { line += ((char)temp).ToString(); }
            }
            return line;
        }
    }
}
