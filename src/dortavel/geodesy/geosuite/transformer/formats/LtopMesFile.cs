/*
 * Reads a template-defined observation file line by line, groups coordinate lines into points and
 * writes new coordinate values back into those same lines. A point comes from an LY/LX, YY/XX or
 * EE/NN pair in either order, optionally followed by an LH or HH height line. The three processing
 * methods use the same state machine. Each line is parsed at index _currentObjectId plus the
 * number of lines already buffered in the current group, and after the first line of a pair the
 * partner line is expected. The group is flushed, with _currentObjectId advanced and the buffers
 * cleared, once nothing more is expected or the input has ended. PostProcess reads the whole file,
 * runs one batch transformation and then writes a second pass; the transformer variant of
 * ProcessOnTheFly transforms and writes each group at once; the extractor variant only hands
 * points to extractors. Check rules raise warnings as lines are parsed, and replace rules edit
 * each line just before it is written.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using System.Web.Script.Serialization;

using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.geosuite.transformer.formats;

namespace dortavel.geodesy.geosuite.transformer.formats
{
    /// <summary>
    /// File handler whose processing methods each call the base method first and then make their
    /// own pass over _filename, using a FileManager built from the template path held in
    /// _format.AdditionalInfo[0].
    /// </summary>
    public class LtopMesFile : GenericFile
    {
        // locker object for extraction threading
        private object _threadLock = new object();

        /// <summary>
        /// Stores the file name, format and options in the fields that the processing methods read;
        /// no file is opened until one of those methods runs.
        /// </summary>
        public LtopMesFile(string filename, FileFormatInfo format, Object[] formatOptions)
            : base(filename, format, formatOptions)
        {
            _filename = filename;
            _format = format;
            _formatOptions = formatOptions;
        }
        /// <summary>
        /// Two-pass processing for one transformer. The first pass parses every line and collects
        /// the points, the batch Execute then transforms them together, and the second pass writes
        /// every line in file order with the transformed values. Progress goes from 0 to a third of
        /// the factor in the first pass, and from 66 times the factor upward in the second.
        /// </summary>
        internal override void PostProcess(ref Transformer transformer, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
        {
            base.PostProcess(ref transformer, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);

            FileStream inFile = null;
            FileStream outFile = null;
            StreamReader reader = null;
            StreamWriter writer = null;
            FileStream fileDifferences = null;
            StreamWriter streamDifferences = null;
            // Parallel to ltopNENUNHattrs: entry i of each list belongs to the same point, and the
            // second pass walks both lists with one index.
            List<Point> ltopPoints = new List<Point>();
            // Each entry holds six values in this order: E line id and its line index, N line id
            // and its line index, height line id and its line index. An id of "" and an index of
            // -1 mean that the group had no such line.
            List<object[]> ltopNENUNHattrs = new List<object[]>();
            Point pTransformed = null;
            // The template and the FileManager both use the current culture, and the
            // double.TryParse calls below also parse in the current culture, so decimal separators
            // in Measure values must match it.
            FileFormat ltopFormat = new FileFormat();
            ltopFormat.ReadFromTemplate((string)_format.AdditionalInfo[0], _format.Name, CultureInfo.CurrentCulture);
            FileManager fileMan = new FileManager(ref ltopFormat, CultureInfo.CurrentCulture.NumberFormat);
            // The file name becomes the exception message when the input can't be opened; at this
            // point no output or differences file has been created yet.
            if (!FileManager.OpenFile(_filename, ref inFile, FileMode.Open, FileAccess.Read, FileShare.Read, out reader))
            {
                throw new System.IO.IOException(_filename);
            }
            // When the transformer's string form is exactly LTOP, no output file is opened here
            // and writer stays null; outputfile is still passed to the batch Execute in its
            // argument array.
            if (transformer.ToString().CompareTo("LTOP") != 0)
            {
                if (!FileManager.OpenFile(outputfile, ref outFile, FileMode.Create, FileAccess.Write, FileShare.None, out writer))
                {
                    throw new System.IO.IOException(outputfile);
                }
            }

            // A differences file that can't be created is dropped by setting differencesfile to
            // null, so the rest of the method skips every difference write instead of failing.
            if (differencesfile != null)
            {
                try
                {
                    fileDifferences = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
                    // Difference rows are written as UTF-16 text, one semicolon-separated row per
                    // point.
                    streamDifferences = new StreamWriter(fileDifferences, Encoding.Unicode);
                }
                catch (Exception)
                {
                    differencesfile = null;
                }
            }
            List<ContentCheck.CheckRule> checkRule;
            List<ContentCheck.ReplaceRule> replaceRule;
            // The check and replace rules are chosen by the template's format name; either list
            // may come back null, and CheckValues and ReplaceValues then do nothing.
            transformer.GetLtopContentCheckReplace(fileMan.Format.Name, out checkRule, out replaceRule);
            // lastPercent is the latest computed progress, and lastDiffRecord is the last value
            // passed to OnProgressing, so progress is only reported when it rises.
            int lastPercent = 0;
            // Running row index for the differences file; it only counts points that got a row.
            int numOtherLines = 0;
            int lastDiffRecord = 0;
            // for transformations using Ly Lx or Yy-Xx pairs
            List<int> ltopLinesNENU = new List<int>();
            // for attributes order retrieval
            List<string> ltopF3NENUNHSeq = new List<string>();
            // False means the current line was not consumed, because it broke an expected pair,
            // and must be examined again without reading a new line.
            bool isTransformationFinished = true;
            // Upper-case LineId that the next coordinate line must have to continue the current
            // point, or null when no partner line is expected.
            string ltopF3NENU = null;
            // The raw Measure values collected for the point being built; they stay null until
            // their line is read.
            object ltopF3N = null;
            object ltopF3E = null;
            object ltopF3H = null;
            Point[] transPoints;
            // The loop continues after the end of input while a line is still waiting to be
            // examined again, so a mismatch on the last line is still handled.
            while (reader.Peek() >= 0 || !isTransformationFinished)
            {
                if (isTransformationFinished)
                {
                    // The line is parsed into slot _currentObjectId + buffered count, so the lines
                    // of a group get consecutive indices. For example, with the group starting at
                    // 10 and two lines buffered, the next line goes to 12. The value returned by
                    // the parse is scaled to a third of the factor.
                    lastPercent = Convert.ToInt32((fileMan.ReadAndParseLine(ref reader, _currentObjectId + ltopLinesNENU.Count) * progressPercentFactor / 3.0));
                }
                // Each failed check only adds an informational warning tied to this line index;
                // processing goes on.
                foreach (ContentCheck.CheckResult checkResult in CheckValues(ref fileMan, _currentObjectId + ltopLinesNENU.Count, checkRule))
                {
                    OnWarning(new WarningMessage(MessageType.ValueNotAllowed, checkResult.CheckMessage + " " + FileProcessor.LangResx.GetString("geos_msgInputMetadataError", FileProcessor.LangCulture).Replace("{CALC}", transformer.ToString()), _filename, MessageSource.Processing, null, MessageImportance.Information, _currentObjectId + ltopLinesNENU.Count));
                }
                string txtLine = fileMan.GetLineType(_currentObjectId + ltopLinesNENU.Count);
                // A line of another kind (e.g. a station) that comes while a partner line is expected
                // ends the pair here like a mismatch, so its 2D point is formed; comments stay inside.
                if (txtLine.CompareTo("GnssObservation") == 0 || txtLine.CompareTo("TerrestrialObservation") == 0 || (ltopF3NENU != null && txtLine.CompareTo("comment") != 0))
                {
                    // Name and LineId are read from the current line; the point takes its name
                    // from whichever line completes it.
                    object txtName = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Name");
                    object txtLineId = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "LineId");
                    // No partner line is expected, so this line starts a new group. The values are
                    // cleared first so that a previous point's coordinates can't join this one.
                    if (txtLineId != null && ltopF3NENU == null)
                    {
                        ltopF3N = null;
                        ltopF3E = null;
                        ltopF3H = null;
                        // The first line of a pair stores its coordinate and names the line that
                        // must follow. For example, an LY line stores E and expects LX, and an NN
                        // line stores N and expects EE.
                        switch (txtLineId.ToString().ToUpperInvariant())
                        {
                            case "LY":
                                ltopF3E = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                ltopF3NENU = "LX";
                                break;
                            case "LX":
                                ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                ltopF3NENU = "LY";
                                break;
                            case "YY":
                                ltopF3E = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                ltopF3NENU = "XX";
                                break;
                            case "XX":
                                ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                ltopF3NENU = "YY";
                                break;
                            case "EE":
                                ltopF3E = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                ltopF3NENU = "NN";
                                break;
                            case "NN":
                                ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                ltopF3NENU = "EE";
                                break;
                            // Any other LineId, including LH or HH at the start of a group, is
                            // buffered alone with nothing expected. Its group is then flushed
                            // below without forming a point, because E and N are still null.
                            default:
                                ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                ltopF3NENU = null;
                                break;
                        }
                        // The sequence list keeps the LineId at the same position as its line in
                        // ltopLinesNENU; the write-back loop uses it to map a line offset to E, N
                        // or H.
                        ltopF3NENUNHSeq.Add(txtLineId.ToString().ToUpperInvariant());
                        isTransformationFinished = true;
                    }
                    else if (txtLineId != null && ltopF3NENU != null)
                    {
                        // The partner line arrived. Trace for LY, LX, LH: LY stores E and expects
                        // LX; LX matches, stores N and expects LH; LH matches, stores H and clears
                        // the expectation, so a 3D point forms from three lines.
                        if (txtLineId.ToString().ToUpperInvariant().CompareTo(ltopF3NENU) == 0)
                        {
                            // After the second line of a pair, the L family expects LH and the
                            // YY/XX/EE/NN family expects HH. A height line ends the expectation.
                            switch (txtLineId.ToString().ToUpperInvariant())
                            {
                                case "LY":
                                    ltopF3E = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = "LH";
                                    break;
                                case "LX":
                                    ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = "LH";
                                    break;
                                case "YY":
                                case "EE":
                                    ltopF3E = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = "HH";
                                    break;
                                case "XX":
                                    ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = "HH";
                                    break;
                                case "NN":
                                    ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = "HH";
                                    break;
                                case "LH":
                                case "HH":
                                    ltopF3H = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = null;
                                    break;
                                default:
                                    break;
                            }
                            ltopF3NENUNHSeq.Add(txtLineId.ToString().ToUpperInvariant());
                            isTransformationFinished = true;
                        }
                        // case: LX LY or XX YY or NN EE
                        else
                        {
                            // The line is left out of the group, and the cleared expectation lets
                            // the pending values form a point below and the group flush. For
                            // example, YY followed by NN: NN is not XX, only E is set, so no point
                            // is formed. The YY group flushes, and the NN line, still at the same
                            // index, starts the next group.
                            ltopF3NENU = null;
                            isTransformationFinished = false;
                        }
                    }
                    else
                    {
                        // A line without a LineId is buffered and closes the group.
                        ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                        ltopF3NENUNHSeq.Add("");
                        // The collected values are cleared only when no pair was pending.
                        // Otherwise they are kept, so a pending E and N can still form a 2D point
                        // together with this line.
                        if (ltopF3NENU == null) ltopF3N = ltopF3E = ltopF3H = null;
                        ltopF3NENU = null;
                        isTransformationFinished = true;
                    }
                    // A point is built only when no line is expected, or the input has ended, and
                    // both E and N were read. A pair without a following height line ends at the
                    // next mismatch, or at the end of the file, which lets the 2D point be formed
                    // there.
                    if ((ltopF3NENU == null || reader.Peek() < 0) && ltopLinesNENU.Count > 0 && ltopF3E != null && ltopF3N != null)
                    {
                        // p1 is E and p2 is N. If either fails to parse, or the point limit is
                        // reached, no point is recorded and the group's lines keep their original
                        // text.
                        double p1 = 0.0, p2 = 0.0;
                        if (double.TryParse(ltopF3E.ToString(), out p1) && double.TryParse(ltopF3N.ToString(), out p2) && _procPoints < maxObjectsProcessed)
                        {
                            if (_procPoints == maxObjectsProcessed)
                                OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Processing, null, MessageImportance.Information, _currentObjectId));
                            Point p = null;
                            double z = 0.0;
                            // If the height is missing or doesn't parse, a 2D point is built; a 3D
                            // point needs a parsable H value.
                            if (ltopF3H != null && double.TryParse(ltopF3H.ToString(), out z))
                            {
                                p = new Point(txtName, p1, p2, z);
                            }
                            else
                            {
                                p = new Point(txtName, p1, p2);
                            }
                            // The pointwise result pTransformed is not used here. The values
                            // written back come from the batch Execute after the loop. An external
                            // calculation (LTOP) takes no points one by one, as in GeoSuiteFile.
                            if (!transformer.IsCalculationExternal())
                                transformer.Execute(p, _currentObjectId, false, out pTransformed);
                            // Counts every point built in the first pass; the second pass compares
                            // the same counter with maxObjectsProcessed before it writes values
                            // back.
                            _procPoints++;
                            string ltopF3N_NH, ltopF3NENU_NH, ltopF3L_H;
                            // These stay "" and -1 for a kind of line the group does not contain,
                            // so a 2D point keeps -1 as its height line index.
                            ltopF3N_NH = ltopF3NENU_NH = ltopF3L_H = "";
                            int ltopF3_ObjId_N_NH, ltopF3_ObjId_NENU_NH, ltopF3_ObjId_L_H;
                            ltopF3_ObjId_N_NH = ltopF3_ObjId_NENU_NH = ltopF3_ObjId_L_H = -1;
                            for (int i = 0; i < ltopLinesNENU.Count; i++)
                            {
                                switch (ltopF3NENUNHSeq[i])
                                {
                                    case "LY":
                                    case "YY":
                                    case "EE":
                                        fileMan.SetAttribute(_currentObjectId + i, "Measure", p.E);
                                        ltopF3N_NH = ltopF3NENUNHSeq[i];
                                        ltopF3_ObjId_N_NH = _currentObjectId + i;
                                        break;
                                    case "LX":
                                    case "XX":
                                    case "NN":
                                        fileMan.SetAttribute(_currentObjectId + i, "Measure", p.N);
                                        ltopF3NENU_NH = ltopF3NENUNHSeq[i];
                                        ltopF3_ObjId_NENU_NH = _currentObjectId + i;
                                        break;
                                    case "LH":
                                    case "HH":
                                        fileMan.SetAttribute(_currentObjectId + i, "Measure", p.H);
                                        ltopF3L_H = ltopF3NENUNHSeq[i];
                                        ltopF3_ObjId_L_H = _currentObjectId + i;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            // Appending the point and its attribute array together keeps the two
                            // lists aligned by index.
                            ltopPoints.Add(p);
                            
                            var attrArray = new object[] { ltopF3N_NH, ltopF3_ObjId_N_NH, ltopF3NENU_NH, ltopF3_ObjId_NENU_NH, ltopF3L_H, ltopF3_ObjId_L_H };
                            ltopNENUNHattrs.Add(attrArray);
                        }
                    }
                }
                else if (txtLine.CompareTo("comment") == 0)
                {
                    // A comment line joins the current group without changing the expectation, so
                    // comments between the lines of a pair stay inside that pair's group.
                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                    ltopF3NENUNHSeq.Add("");
                }
                else
                {
                    // Any other line type, such as a station, is buffered and ends any pending
                    // expectation. No point is formed on this path.
                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                    ltopF3NENUNHSeq.Add("");
                    ltopF3NENU = null;
                    isTransformationFinished = true;
                }
                if (ltopLinesNENU.Count > 0)
                {
                    // A group is flushed only when no line is expected or input has ended; while a
                    // partner is expected, lines keep accumulating.
                    if (ltopF3NENU == null || reader.Peek() < 0)
                    {
                        if (lastPercent > lastDiffRecord)
                        {
                            OnProgressing(lastPercent, -1);
                            lastDiffRecord = lastPercent;
                        }

                        // Nothing is written in this pass. _currentObjectId only advances by the
                        // group's size, so at the end it equals the total number of parsed lines.
                        _currentObjectId += ltopLinesNENU.Count;
                        // reset transformation lines
                        ltopLinesNENU.Clear();
                        ltopF3NENUNHSeq.Clear();
                    }
                }
                // While suspended, the thread polls every two seconds until it is resumed or
                // aborted.
                if (_doSuspend)
                {
                    while (_doSuspend && !_doAbort)
                    {
                        System.Threading.Thread.Sleep(2000);
                    }
                }
                // An abort stops the read loop; transPoints then stays null and the write pass
                // below is skipped, so no lines reach the output.
                if (_doAbort)
                    break;
            }
            transPoints = null;
            if (!_doAbort)
            {
                // These fields describe the batch run's share of the progress range and which
                // transformer is running; _currentTransformer is cleared again once Execute
                // returns.
                _transformerPercentStart = lastPercent;
                _transformerPercentFactor = progressPercentFactor / 3.0;
                _currentTransformer = transformer;
                // One call transforms all collected points together; the input file name and
                // output path go in the argument array, and the results come back in transPoints.
                transformer.Execute(reportfile, drawingfile, new object[] { _filename, outputfile }, false, out transPoints);
                _currentTransformer = null;
            }

            // The write pass starts at 66 times the factor; with a factor of 1 that is 66.
            lastPercent = Convert.ToInt32(progressPercentFactor * 66);
            OnProgressing(lastPercent, -1);
            lastDiffRecord = 0;
            if (!_doAbort && transPoints != null)
            {
                // Advances only for points with a defined dimension, so transPoints[k] is paired
                // with the k-th such point in ltopPoints.
                int ltopLinesMatchd = 0;
                // The first pass's line count sets the upper bound for the trailing lines written
                // after the last point.
                int ltopLinesTotal = _currentObjectId;
                // The write pass walks the parsed lines again from index 0, using the
                // FileManager's stored lines instead of re-reading the file.
                _currentObjectId = 0;
                for (int i = 0; i < ltopPoints.Count; i++)
                {
                    // Progress rises over the last third. With a factor of 1 and four points, i =
                    // 1 gives 66 + 2/4 × 100/3 ≈ 82.7, which is reported as 83.
                    lastPercent = Convert.ToInt32(66 + (double)(i + 1) / ltopPoints.Count * 100 * progressPercentFactor / 3.0);
                    Point pIn = ltopPoints[i];
                    // When the point limit is reached, this point's lines are still written below,
                    // but without transformed values.
                    if (_procPoints < maxObjectsProcessed)
                    {
                        if (pIn.GetDimension() != Dimension.Undefined)
                        {
                            if (differencesfile != null)
                            {
                                // Row layout: row index, input E, N and H, then the transformed
                                // minus input differences for E, N and H.
                                streamDifferences.WriteLine(numOtherLines.ToString() + ";" + pIn.E.ToString() + ";" + pIn.N.ToString() + ";" + pIn.H.ToString() + ";" + (transPoints[ltopLinesMatchd].E - pIn.E) + ";" + (transPoints[ltopLinesMatchd].N - pIn.N) + ";" + (transPoints[ltopLinesMatchd].H - pIn.H));
                                numOtherLines++;
                            }
                            // From here on pIn holds the transformed point, so the values written
                            // back are the transformed ones.
                            pIn = transPoints[ltopLinesMatchd];
                            ltopLinesMatchd++;
                        }


                        // The recorded line ids and indices from the first pass tell which lines
                        // get E, N and H; only the indices are used for writing.
                        string ltopF3N_NH = (string)ltopNENUNHattrs[i][0];
                        string ltopF3NENU_NH = (string)ltopNENUNHattrs[i][2];
                        string ltopF3L_H = (string)ltopNENUNHattrs[i][4];

                        int _ltopF3_ObjId_N_NH = (int)ltopNENUNHattrs[i][1];
                        int _ltopF3_ObjId_NENU_NH = (int)ltopNENUNHattrs[i][3];
                        int _ltopF3_ObjId_L_H = (int)ltopNENUNHattrs[i][5];

                        // A 2D point has no height line (object id -1), so only its E and N
                        // lines are set.
                        fileMan.SetAttribute(_ltopF3_ObjId_N_NH, "Measure", pIn.E);
                        fileMan.SetAttribute(_ltopF3_ObjId_NENU_NH, "Measure", pIn.N);
                        if (_ltopF3_ObjId_L_H >= 0)
                            fileMan.SetAttribute(_ltopF3_ObjId_L_H, "Measure", pIn.H);
                    }

                    // All file lines up to the last line of this point are written in file order,
                    // with replacement applied to each line.
                    int ltopLastLine = Math.Max((int)ltopNENUNHattrs[i][1], Math.Max((int)ltopNENUNHattrs[i][3], (int)ltopNENUNHattrs[i][5]));
                    // Writes every line from the last write position up to this point's highest
                    // line index, with replace rules applied. For indices 40, 41 and -1 the last
                    // line is 41, and stations or comments that come before 40 are written first.
                    for (; _currentObjectId <= ltopLastLine; _currentObjectId++)
                    {
                        ReplaceValues(ref fileMan, _currentObjectId, replaceRule);
                        fileMan.WriteLine(ref writer, _currentObjectId);
                    }
                    OnProgressing(lastPercent, -1);
                    if (lastPercent > lastDiffRecord)
                    {
                        OnProgressing(lastPercent, -1);
                        lastDiffRecord = lastPercent;
                    }
                }
                // Lines after the last point's final line, such as closing stations or comments,
                // are written up to the total counted in the first pass.
                for (; _currentObjectId < ltopLinesTotal; _currentObjectId++)
                {
                    ReplaceValues(ref fileMan, _currentObjectId, replaceRule);
                    fileMan.WriteLine(ref writer, _currentObjectId);
                }
            }
            // Closing errors are ignored. outFile is null in the LTOP case, so its close is
            // skipped.
            try
            {
                // Both fields are set to null after closing so the streams are no longer
                // referenced.
                FileManager.CloseFile(ref inFile, ref reader);
                if (outFile != null)
                    FileManager.CloseFile(ref outFile, ref writer);
                if (streamDifferences != null)
                    streamDifferences.Close();
                if (fileDifferences != null)
                    fileDifferences.Close();
            }
            catch { };
            streamDifferences = null;
            fileDifferences = null;
        }

        /// <summary>
        /// Single-pass processing. Each point goes through every transformer in list order, each
        /// one taking the previous one's result, and each group's lines are written as soon as the
        /// group is flushed. Rules and the warning text come from transformers[0], and progress
        /// uses the whole factor instead of a third.
        /// </summary>
        internal override void ProcessOnTheFly(ref List<Transformer> transformers, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
        {
            base.ProcessOnTheFly(ref transformers, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);

            FileStream inFile = null;
            FileStream outFile = null;
            StreamReader reader = null;
            StreamWriter writer = null;
            FileStream fileDifferences = null;
            StreamWriter streamDifferences = null;
            FileFormat ltopFormat = new FileFormat();
            ltopFormat.ReadFromTemplate((string)_format.AdditionalInfo[0], _format.Name, CultureInfo.CurrentCulture);
            FileManager fileMan = new FileManager(ref ltopFormat, CultureInfo.CurrentCulture.NumberFormat);
            if (!FileManager.OpenFile(_filename, ref inFile, FileMode.Open, FileAccess.Read, FileShare.Read, out reader))
            {
                throw new System.IO.IOException(_filename);
            }

            // An output file is always opened here, unlike in PostProcess.
            if (!FileManager.OpenFile(outputfile, ref outFile, FileMode.Create, FileAccess.Write, FileShare.None, out writer))
            {
                throw new System.IO.IOException(outputfile);
            }

            if (differencesfile != null)
            {
                try
                {
                    fileDifferences = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
                    streamDifferences = new StreamWriter(fileDifferences, Encoding.Unicode);
                }
                catch (Exception)
                {
                    differencesfile = null;
                }
            }
            List<ContentCheck.CheckRule> checkRule;
            List<ContentCheck.ReplaceRule> replaceRule;
            // Only the first transformer supplies the check and replace rules, even when several
            // are chained.
            transformers[0].GetLtopContentCheckReplace(fileMan.Format.Name, out checkRule, out replaceRule);
            int lastPercent = 0;
            int lastPercentRecorded = 0;
            // Counts the rows written to the differences file; _procPoints counts all transformed
            // points.
            int procPoints = 0;
            List<int> ltopLinesNENU = new List<int>();
            List<string> ltopF3NENUNHSeq = new List<string>();
            bool isTransformationFinished = true;
            string ltopF3NENU = null;
            object ltopF3N = null;
            object ltopF3E = null;
            object ltopF3H = null;
            // The state machine here matches PostProcess: the same reprocessing after a mismatch
            // and the same flush rule.
            while (reader.Peek() >= 0 || !isTransformationFinished)
            {
                if (isTransformationFinished)
                {
                    // The parse result is scaled by the whole factor, because this single pass
                    // covers the whole progress range.
                    lastPercent = Convert.ToInt32((fileMan.ReadAndParseLine(ref reader, _currentObjectId + ltopLinesNENU.Count) * progressPercentFactor));
                }
                foreach (ContentCheck.CheckResult checkResult in CheckValues(ref fileMan, _currentObjectId + ltopLinesNENU.Count, checkRule))
                {
                    OnWarning(new WarningMessage(MessageType.ValueNotAllowed, checkResult.CheckMessage + " " + FileProcessor.LangResx.GetString("geos_msgInputMetadataError", FileProcessor.LangCulture).Replace("{CALC}", transformers[0].ToString()), _filename, MessageSource.Processing, null, MessageImportance.Information, _currentObjectId + ltopLinesNENU.Count));
                }
                string txtLine = fileMan.GetLineType(_currentObjectId + ltopLinesNENU.Count);
                // A line of another kind (e.g. a station) that comes while a partner line is expected
                // ends the pair here like a mismatch, so its 2D point is formed; comments stay inside.
                if (txtLine.CompareTo("GnssObservation") == 0 || txtLine.CompareTo("TerrestrialObservation") == 0 || (ltopF3NENU != null && txtLine.CompareTo("comment") != 0))
                {
                    // The point takes its name from the line that completes it.
                    object txtName = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Name");
                    object txtLineId = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "LineId");
                    // Starts a new group with cleared values; the switches below give the same
                    // expected-partner transitions as in PostProcess.
                    if (txtLineId != null && ltopF3NENU == null)
                    {
                        ltopF3N = null;
                        ltopF3E = null;
                        ltopF3H = null;
                        switch (txtLineId.ToString().ToUpperInvariant())
                        {
                            case "LY":
                                ltopF3E = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                ltopF3NENU = "LX";
                                break;
                            case "LX":
                                ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                ltopF3NENU = "LY";
                                break;
                            case "YY":
                                ltopF3E = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                ltopF3NENU = "XX";
                                break;
                            case "XX":
                                ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                ltopF3NENU = "YY";
                                break;
                            case "EE":
                                ltopF3E = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                ltopF3NENU = "NN";
                                break;
                            case "NN":
                                ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                ltopF3NENU = "EE";
                                break;
                            default:
                                ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                ltopF3NENU = null;
                                break;
                        }
                        ltopF3NENUNHSeq.Add(txtLineId.ToString().ToUpperInvariant());
                        isTransformationFinished = true;
                    }
                    else if (txtLineId != null && ltopF3NENU != null)
                    {
                        if (txtLineId.ToString().ToUpperInvariant().CompareTo(ltopF3NENU) == 0)
                        {
                            switch (txtLineId.ToString().ToUpperInvariant())
                            {
                                case "LY":
                                    ltopF3E = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = "LH";
                                    break;
                                case "LX":
                                    ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = "LH";
                                    break;
                                case "YY":
                                case "EE":
                                    ltopF3E = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = "HH";
                                    break;
                                case "XX":
                                    ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = "HH";
                                    break;
                                case "NN":
                                    ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = "HH";
                                    break;
                                case "LH":
                                case "HH":
                                    ltopF3H = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = null;
                                    break;
                                default:
                                    break;
                            }
                            ltopF3NENUNHSeq.Add(txtLineId.ToString().ToUpperInvariant());
                            isTransformationFinished = true;
                        }
                        // case: LX LY or XX YY or NN EE
                        else
                        {
                            // The mismatching line stays unconsumed and is examined again as the
                            // start of the next group, after any pending pair has formed its 2D
                            // point.
                            ltopF3NENU = null;
                            isTransformationFinished = false;
                        }
                    }
                    else
                    {
                        // A line without a LineId closes the group; pending E and N values are
                        // kept so they can still form a 2D point.
                        ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                        ltopF3NENUNHSeq.Add("");
                        if (ltopF3NENU == null) ltopF3N = ltopF3E = ltopF3H = null;
                        ltopF3NENU = null;
                        isTransformationFinished = true;
                    }
                    // A pair still waiting for its height line at the end of the file is a 2D point.
                    if ((ltopF3NENU == null || reader.Peek() < 0) && ltopLinesNENU.Count > 0 && ltopF3N != null && ltopF3E != null)
                    {
                        // E and N must both parse in the current culture, and the point limit must
                        // not be reached, or the group is written unchanged.
                        double p1 = 0.0, p2 = 0.0;
                        if (double.TryParse(ltopF3E.ToString(), out p1) && double.TryParse(ltopF3N.ToString(), out p2) && _procPoints < maxObjectsProcessed)
                        {
                            if (_procPoints == maxObjectsProcessed)
                                OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Processing, null, MessageImportance.Information, _currentObjectId));
                            Point p = null;
                            double z = 0.0;
                            if (ltopF3H != null && double.TryParse(ltopF3H.ToString(), out z))
                            {
                                p = new Point(txtName, p1, p2, z);
                            }
                            else
                            {
                                p = new Point(txtName, p1, p2);
                            }

                            // The transformed point starts as the input point. Each Execute call
                            // replaces it, so the last transformer's output is what gets written.
                            Point pTransformed = p;
                            object currMatchedPoint = null;
                            foreach (Transformer transformer in transformers)
                            {
                                transformer.Execute(pTransformed, _currentObjectId, false, out pTransformed, out currMatchedPoint);
                            }
                            // Differences are taken against the parsed input; for a 2D point z
                            // stays 0, so the height difference is the transformed H itself.
                            if (differencesfile != null)
                            {
                                streamDifferences.WriteLine(procPoints.ToString() + ";" + p1.ToString() + ";" + p2.ToString() + ";" + (z).ToString() + ";" + (pTransformed.E - p1) + ";" + (pTransformed.N - p2) + ";" + (pTransformed.H - z));
                                procPoints++;
                            }
                            _procPoints++;
                            // Each buffered line gets the transformed coordinate matching its
                            // LineId; comments and lines without an id are left as they are.
                            for (int i = 0; i < ltopLinesNENU.Count; i++)
                            {
                                switch (ltopF3NENUNHSeq[i])
                                {
                                    case "LY":
                                    case "YY":
                                    case "EE":
                                        fileMan.SetAttribute(_currentObjectId + i, "Measure", pTransformed.E);
                                        break;
                                    case "LX":
                                    case "XX":
                                    case "NN":
                                        fileMan.SetAttribute(_currentObjectId + i, "Measure", pTransformed.N);
                                        break;
                                    case "LH":
                                    case "HH":
                                        fileMan.SetAttribute(_currentObjectId + i, "Measure", pTransformed.H);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
                else if (txtLine.CompareTo("comment") == 0)
                {
                    // Comments join the group without changing the expectation, so they are
                    // written in place between the lines of a pair.
                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                    ltopF3NENUNHSeq.Add("");
                }
                else
                {
                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                    ltopF3NENUNHSeq.Add("");
                    ltopF3NENU = null;
                    isTransformationFinished = true;
                }
                if (ltopLinesNENU.Count > 0)
                {
                    // The group is flushed and written only when nothing more is expected or input
                    // has ended.
                    if (ltopF3NENU == null || reader.Peek() < 0)
                    {
                        // Lines are written in file order with replace rules applied, including
                        // comments and lines that were not coordinates.
                        for (int i = 0; i < ltopLinesNENU.Count; i++)
                        {
                            ReplaceValues(ref fileMan, _currentObjectId + i, replaceRule);
                            fileMan.WriteLine(ref writer, _currentObjectId + i);
                        }

                        // Progress is reported only when it has risen since the last report.
                        if (lastPercent > lastPercentRecorded)
                        {
                            OnProgressing(lastPercent, -1);
                            lastPercentRecorded = lastPercent;
                        }
                        _currentObjectId += ltopLinesNENU.Count;
                        // reset transformation lines
                        ltopLinesNENU.Clear();
                        ltopF3NENUNHSeq.Clear();
                    }
                }
                if (_doSuspend)
                {
                    while (_doSuspend && !_doAbort)
                    {
                        System.Threading.Thread.Sleep(2000);
                    }
                }
                if (_doAbort)
                    break;
            }
            // Reports and drawings are produced only if a path was given; each transformer's batch
            // Execute gets the file names and the number of points processed.
            if (drawingfile != null || reportfile != null)
            {
                Point[] transPoints = null;
                for (int i = 0; i < transformers.Count; i++)
                {
                    transformers[i].Execute(reportfile, drawingfile, new object[] { _filename, outputfile, _procPoints }, false, out transPoints);
                }
            }

            try
            {
                // The final progress is the share of the input stream read so far, so a run that
                // reached the end of input reports 100.
                OnProgressing(Convert.ToInt32(100 * ((double)reader.BaseStream.Position / (double)reader.BaseStream.Length)), -1);
                FileManager.CloseFile(ref inFile, ref reader);
                FileManager.CloseFile(ref outFile, ref writer);
                if (streamDifferences != null)
                    streamDifferences.Close();
                if (fileDifferences != null)
                    fileDifferences.Close();
            }
            catch { };
            streamDifferences = null;
            fileDifferences = null;
        }

        /// <summary>
        /// Extraction pass: it writes no file and uses no check or replace rules. Each point goes
        /// to every extractor, and any change an extractor makes to the point is stored back into
        /// the FileManager's Measure values. The loop runs under _threadLock, so two calls on the
        /// same instance run one after the other.
        /// </summary>
        internal override void ProcessOnTheFly(ref List<DataExtractor> extractors, int maxObjectsProcessed)
        {
            base.ProcessOnTheFly(ref extractors, maxObjectsProcessed);
            FileStream inFile = null;
            StreamReader reader = null;
            FileFormat ltopFormat = new FileFormat();
            ltopFormat.ReadFromTemplate((string)_format.AdditionalInfo[0], _format.Name, CultureInfo.CurrentCulture);
            FileManager fileMan = new FileManager(ref ltopFormat, CultureInfo.CurrentCulture.NumberFormat);
            if (!FileManager.OpenFile(_filename, ref inFile, FileMode.Open, FileAccess.Read, FileShare.Read, out reader))
            {
                throw new System.IO.IOException(_filename);
            }

            int lastPercent = 0;
            int lastPercentRecorded = 0;

            List<int> ltopLinesNENU = new List<int>();
            List<string> ltopF3NENUNHSeq = new List<string>();
            bool isTransformationFinished = true;
            string ltopF3NENU = null;
            object ltopF3N = null;
            object ltopF3E = null;
            object ltopF3H = null;
            lock (_threadLock)
            {
                // Unlike the transform passes, this loop ends at the end of input even when a line
                // is waiting to be examined again.
                while (reader.Peek() >= 0)
                {
                    if (isTransformationFinished)
                    {
                        // The parse result is used as progress directly, without a factor.
                        lastPercent = Convert.ToInt32((fileMan.ReadAndParseLine(ref reader, _currentObjectId + ltopLinesNENU.Count)));
                    }
                    string txtLine = fileMan.GetLineType(_currentObjectId + ltopLinesNENU.Count);
                    // Only observation lines go through the pairing logic here. Any other
                    // non-comment line reaches the last branch, which ends a pending expectation
                    // without forming a point.
                    if (txtLine.CompareTo("GnssObservation") == 0 || txtLine.CompareTo("TerrestrialObservation") == 0)
                    {
                        object txtName = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Name");
                        object txtLineId = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "LineId");
                        // Starts a new group with cleared values, using the same partner
                        // transitions as the transform passes.
                        if (txtLineId != null && ltopF3NENU == null)
                        {
                            ltopF3N = null;
                            ltopF3E = null;
                            ltopF3H = null;
                            switch (txtLineId.ToString().ToUpperInvariant())
                            {
                                case "LY":
                                    ltopF3E = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = "LX";
                                    break;
                                case "LX":
                                    ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = "LY";
                                    break;
                                case "YY":
                                    ltopF3E = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = "XX";
                                    break;
                                case "XX":
                                    ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = "YY";
                                    break;
                                case "EE":
                                    ltopF3E = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = "NN";
                                    break;
                                case "NN":
                                    ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = "EE";
                                    break;
                                default:
                                    ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                    ltopF3NENU = null;
                                    break;
                            }
                            ltopF3NENUNHSeq.Add(txtLineId.ToString().ToUpperInvariant());
                            isTransformationFinished = true;
                        }
                        else if (txtLineId != null && ltopF3NENU != null)
                        {
                            if (txtLineId.ToString().ToUpperInvariant().CompareTo(ltopF3NENU) == 0)
                            {
                                switch (txtLineId.ToString().ToUpperInvariant())
                                {
                                    case "LY":
                                        ltopF3E = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                        ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                        ltopF3NENU = "LH";
                                        break;
                                    case "LX":
                                        ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                        ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                        ltopF3NENU = "LH";
                                        break;
                                    case "YY":
                                    case "EE":
                                        ltopF3E = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                        ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                        ltopF3NENU = "HH";
                                        break;
                                    case "XX":
                                        ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                        ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                        ltopF3NENU = "HH";
                                        break;
                                    case "NN":
                                        ltopF3N = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                        ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                        ltopF3NENU = "HH";
                                        break;
                                    case "LH":
                                    case "HH":
                                        ltopF3H = fileMan.GetAttribute(_currentObjectId + ltopLinesNENU.Count, "Measure");
                                        ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                                        ltopF3NENU = null;
                                        break;
                                    default:
                                        break;
                                }
                                ltopF3NENUNHSeq.Add(txtLineId.ToString().ToUpperInvariant());
                                isTransformationFinished = true;
                            }
                            // case: LX LY or XX YY or NN EE
                            else
                            {
                                // The mismatching line is examined again in the next iteration, as
                                // long as the input has not ended.
                                ltopF3NENU = null;
                                isTransformationFinished = false;
                            }
                        }
                        else
                        {
                            ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                            ltopF3NENUNHSeq.Add("");
                            // Pending E and N are kept after a line without a LineId, so the point
                            // can still form below.
                            if (ltopF3NENU == null) ltopF3N = ltopF3E = ltopF3H = null;
                            ltopF3NENU = null;
                            isTransformationFinished = true;
                        }
                        // There is no end-of-input case here: a pair still waiting for its height
                        // line when the input ends forms no point.
                        if (ltopF3NENU == null && ltopLinesNENU.Count > 0 && ltopF3E != null && ltopF3N != null)
                        {
                            double p1 = 0.0, p2 = 0.0;
                            // E and N must parse, and the point limit must not be reached, before
                            // a point is handed to the extractors.
                            if (double.TryParse(ltopF3E.ToString(), out p1) && double.TryParse(ltopF3N.ToString(), out p2) && _procPoints < maxObjectsProcessed)
                            {
                                if (_procPoints == maxObjectsProcessed)
                                    OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Processing, null, MessageImportance.Information, _currentObjectId));
                                Point p = null;
                                double z = 0.0;
                                if (ltopF3H != null && double.TryParse(ltopF3H.ToString(), out z))
                                {
                                    p = new Point(txtName, p1, p2, z);
                                }
                                else
                                {
                                    p = new Point(txtName, p1, p2);
                                }

                                // Extractors run in list order on the same point passed by
                                // reference, so each one sees whatever the previous ones changed.
                                foreach (DataExtractor extractor in extractors)
                                {
                                    // The name passed is the name of the line that completed the
                                    // point.
                                    extractor.Execute(ref p, _currentObjectId, txtName.ToString(), this);
                                }
                                _procPoints++;
                                // The point's possibly changed coordinates are written to the
                                // group's lines in the FileManager only; no file is written.
                                for (int i = 0; i < ltopLinesNENU.Count; i++)
                                {
                                    switch (ltopF3NENUNHSeq[i])
                                    {
                                        case "LY":
                                        case "YY":
                                        case "EE":
                                            fileMan.SetAttribute(_currentObjectId + i, "Measure", p.E);
                                            break;
                                        case "LX":
                                        case "XX":
                                        case "NN":
                                            fileMan.SetAttribute(_currentObjectId + i, "Measure", p.N);
                                            break;
                                        case "LH":
                                        case "HH":
                                            fileMan.SetAttribute(_currentObjectId + i, "Measure", p.H);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    else if (txtLine.CompareTo("comment") == 0)
                    {
                        ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                        ltopF3NENUNHSeq.Add("");
                    }
                    else
                    {
                        // A non-comment, non-observation line closes the group, and any E and N
                        // collected before it are left without a point.
                        ltopLinesNENU.Add(_currentObjectId + ltopLinesNENU.Count);
                        ltopF3NENUNHSeq.Add("");
                        ltopF3NENU = null;
                        isTransformationFinished = true;
                    }
                    if (ltopLinesNENU.Count > 0)
                    {
                        // The flush advances _currentObjectId by the group's size and clears the
                        // buffers; lines are counted but not written.
                        if (ltopF3NENU == null || reader.Peek() < 0)
                        {
                            if (lastPercent > lastPercentRecorded)
                            {
                                OnProgressing(lastPercent, -1);
                                lastPercentRecorded = lastPercent;
                            }

                            _currentObjectId += ltopLinesNENU.Count;
                            // reset transformation lines
                            ltopLinesNENU.Clear();
                            ltopF3NENUNHSeq.Clear();
                        }
                    }
                    // Suspension polls every two seconds while the lock is still held, so other
                    // extraction calls on this instance wait.
                    if (_doSuspend)
                    {
                        while (_doSuspend && !_doAbort)
                        {
                            System.Threading.Thread.Sleep(2000);
                        }
                    }
                    if (_doAbort)
                        break;
                }
            }

            try
            {
                // Only the input is closed here; any error while closing is ignored.
                FileManager.CloseFile(ref inFile, ref reader);
            }
            catch { };
        }

        /// <summary>
        /// Checks the parsed line against every rule for its line type and returns one result per
        /// failed rule; an empty list means the line passed or there were no rules.
        /// </summary>
        private List<ContentCheck.CheckResult> CheckValues(ref FileManager fileMan, int lineId, List<ContentCheck.CheckRule> checkRules)
        {
            List<ContentCheck.CheckResult> checkResult = new List<ContentCheck.CheckResult>();
            // Null rules mean nothing is checked.
            if (checkRules == null)
                return checkResult;
            string lineType = fileMan.GetLineType(lineId);
            for (int i = 0; i < checkRules.Count; i++)
            {
                // Any exception while evaluating one rule skips only that rule; the other rules
                // are still checked.
                try
                {
                    // Rules for other line types are skipped; the type names are compared with
                    // culture-sensitive string comparison.
                    if (checkRules[i].LineTypeName.CompareTo(lineType) == 0)
                    {
                        object value = fileMan.GetAttribute(lineId, checkRules[i].FieldName);
                        // A missing attribute is reported only when the rule compares null values,
                        // and the message names the expected value. Without that setting, a
                        // missing value passes.
                        if (value == null)
                        {
                            if (checkRules[i].CompareNullValue)
                            {
                                if (value != checkRules[i].FieldValue)
                                {
                                    string attrName = fileMan.GetAttributeDescr(lineId, checkRules[i].FieldName);
                                    string msg = FileProcessor.LangResx.GetString("geos_msgCheckValueError", FileProcessor.LangCulture).Replace("{VALUE}", checkRules[i].FieldValue.ToString()).Replace("{FIELD}", attrName);
                                    checkResult.Add(new ContentCheck.CheckResult(lineId, checkRules[i], value, msg));
                                }
                            }
                            continue;
                        }
                        // FieldValue may list alternatives separated by '|'. For example,
                        // "GPS|GNSS" accepts either value, and a failing value produces a message
                        // that shows "GPS/GNSS".
                        string[] possibleValues = checkRules[i].FieldValue.ToString().Split('|');
                        bool valueFound = false;
                        foreach (string possibleValue in possibleValues)
                        {
                            // An empty value passes any rule that does not compare null values,
                            // whatever the alternatives are.
                            if (value.ToString().CompareTo(possibleValue) == 0 || (value.ToString() == "" && !checkRules[i].CompareNullValue))
                            {
                                valueFound = true;
                                break;
                            }
                        }
                        // Reaching here means no alternative matched, so the line is reported with
                        // the rule's field description.
                        if (!valueFound)
                        {
                            string attrName = fileMan.GetAttributeDescr(lineId, checkRules[i].FieldName);
                            string msg = FileProcessor.LangResx.GetString("geos_msgCheckValueError", FileProcessor.LangCulture).Replace("{VALUE}", checkRules[i].FieldValue.ToString().Replace("|", "/")).Replace("{FIELD}", attrName);
                            checkResult.Add(new ContentCheck.CheckResult(lineId, checkRules[i], value, msg));
                        }
                    }
                }
                catch (Exception) { }
            }
            return checkResult;
        }

        /// <summary>
        /// Applies every matching replace rule to one line just before it is written and returns
        /// what was set; null rules leave the line as it is.
        /// </summary>
        private List<ContentCheck.ReplaceResult> ReplaceValues(ref FileManager fileMan, int lineId, List<ContentCheck.ReplaceRule> replaceRules)
        {
            List<ContentCheck.ReplaceResult> replaceResult = new List<ContentCheck.ReplaceResult>();
            if (replaceRules == null)
                return replaceResult;
            string lineType = fileMan.GetLineType(lineId);
            for (int i = 0; i < replaceRules.Count; i++)
            {
                try
                {
                    // Only rules for this line's type apply; as in CheckValues, the type names are
                    // compared with culture-sensitive string comparison.
                    if (replaceRules[i].LineTypeName.CompareTo(lineType) == 0)
                    {
                        object value = fileMan.GetAttribute(lineId, replaceRules[i].FieldName);
                        // A null FieldOldValue matches any value. Otherwise the old value must be
                        // the same object or have the same string form; for example, an old value
                        // of "0" matches a parsed "0".
                        if (replaceRules[i].FieldOldValue == null || replaceRules[i].FieldOldValue == value || (value != null && replaceRules[i].FieldOldValue.ToString().CompareTo(value.ToString()) == 0))
                        {
                            // An empty or missing value is replaced only when the rule allows
                            // replacing null values.
                            if ((value != null && value.ToString() != "") || replaceRules[i].ReplaceNullValue)
                            {

                                // Rules run in list order on the same line, so a later rule sees
                                // the value an earlier rule set.
                                fileMan.SetAttribute(lineId, replaceRules[i].FieldName, replaceRules[i].FieldNewValue);
                                // The result records the value read back after the set, which is
                                // the value the FileManager actually holds.
                                replaceResult.Add(new ContentCheck.ReplaceResult(lineId, replaceRules[i], fileMan.GetAttribute(lineId, replaceRules[i].FieldName)));
                            }
                        }
                    }
                }
                catch (Exception) { }
            }
            return replaceResult;
        }
    }
}
