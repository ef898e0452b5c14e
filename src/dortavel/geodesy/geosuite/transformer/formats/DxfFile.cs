/*
 * Rewrites the coordinates of an ASCII DXF drawing through the geodesy Transformer classes, or
 * hands them to DataExtractor instances, while copying the remaining lines through. Each method
 * reads the file as group-code/value line pairs and buffers the pairs of one entity in a list. It
 * handles that buffer when the next code-0 pair starts a new entity, so an extrusion direction
 * (210/220/230) found anywhere in the entity still applies to all of its points through the OCS
 * helpers at the end. PostProcess works in two passes around one batch transformation, while the
 * ProcessOnTheFly overloads work in a single pass. Header extents, the format options read by the
 * constructor and maxObjectsProcessed decide which points are sent on and which pass through
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace dortavel.geodesy.geosuite.transformer.formats
{
    public class DxfFile : GenericFile
    {
        /// <summary>
        /// Holds the inverse of the second format option. When true, points skip the
        /// Transformer.CheckSwissCoordinates test. Without a matching option array it keeps its
        /// default of false, so the test is applied.
        /// </summary>
        private bool _ignoreNotSwiss;
        /// <summary>
        /// When true, points with an E or N of exactly zero are sent on like any other. When false,
        /// such points pass through unchanged; for example, (0, 1200000) is kept exactly as read.
        /// </summary>
        private bool _ignore0;
        /// <summary>
        /// When true, every pair from a code-0 UCS pair that directly follows a code-0 TABLE pair,
        /// up to and including the code-0 ENDTAB pair, stays out of the output. See the UCS region
        /// in each method.
        /// </summary>
        private bool _removeUcs;

        /// <summary>
        /// Serialises the Transformer and DataExtractor calls. Because it is an instance field, it
        /// only orders concurrent calls made on this same DxfFile object.
        /// </summary>
        private readonly Object _threadLock = new Object();
        /// <summary>
        /// Starts true, so the extent filter stays off unless a matching option array turns it on.
        /// While it is true, _xMin to _yMax are never consulted.
        /// </summary>
        private bool _ignoreOutsideExt = true;
        /// <summary>
        /// Format used for coordinates written by the one-pass writer and queued by PostProcess.
        /// With the default, 2600000.123456 becomes 2600000.1235.
        /// </summary>
        private string _numFormat = "0.0000";
        /// <summary>
        /// The extent bounds start fully open. They are overwritten by the first coordinate pair
        /// after a $EXTMIN/$EXTMAX header name, or after $LIMMIN/$LIMMAX. Because they are fields,
        /// bounds found in one call remain for later calls on the same instance.
        /// </summary>
        private double _xMin = Double.MinValue;
        private double _xMax = Double.MaxValue;
        private double _yMin = Double.MinValue;
        private double _yMax = Double.MaxValue;

        /// <summary>
        /// Reads the DXF-specific options only when the array has more than four entries and the
        /// text of its first entry is "AutoCAD DXF". Otherwise every filter flag keeps its field
        /// default and _numFormat stays "0.0000".
        /// </summary>
        public DxfFile(string filename, FileFormatInfo format, object[] formatOptions)
            : base(filename, format, formatOptions)
        {
            _filename = filename;
            _format = format;
            _formatOptions = formatOptions;
            if (formatOptions != null && formatOptions.Length > 4 && formatOptions[0].ToString() == "AutoCAD DXF")
            {
                // Options 1 to 3 are stored inverted. A true option means the check is applied, so
                // the matching _ignore flag becomes false.
                _ignoreNotSwiss = !((bool) formatOptions[1]);
                _ignoreOutsideExt = !((bool) formatOptions[2]);
                _ignore0 = !((bool) formatOptions[3]);
                _removeUcs = ((bool) formatOptions[4]);
                // Option 5 is the number of decimals for output coordinates. A value of 3 gives
                // "0.000", while 0 or a negative count leaves "0", which rounds to whole units.
                int nbDecimals = (int)formatOptions[5];
                _numFormat = "0";
                if (nbDecimals > 0)
                {
                    _numFormat = _numFormat + "." + new String('0', nbDecimals);
                }
            }
        }

        /// <summary>
        /// Runs a two-pass conversion. The first pass queues every output line in expLines and
        /// passes each accepted point to transformer.Execute. One batch Execute then returns the
        /// converted points, and the second pass writes expLines out, putting new coordinates at
        /// the line positions recorded in each point's Id.
        /// </summary>
        internal override void PostProcess(ref Transformer transformer, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
        {
            base.PostProcess(ref transformer, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);
            string outputReferenceSystemUnits;
            int outputReferenceSystemId = transformer.GetOutputReferenceSystemId(out outputReferenceSystemUnits);
            // An id of -1 means there is no output reference system. An error is raised and the
            // method returns before any file is opened.
            if (outputReferenceSystemId == -1)
            {
                OnWarning(new WarningMessage(MessageType.PlanimetryReferenceFrameMissing, FileProcessor.LangResx.GetString("proc_msgOutputRefSysError", FileProcessor.LangCulture), null, MessageSource.Processing, null, MessageImportance.Error, -1));
                return;
            }
            // For id 4258 a warning is raised unless the units text is the degree sign. Processing
            // continues either way.
            if (outputReferenceSystemId == 4258 && outputReferenceSystemUnits != "°")
            {
                // no message if units is °
                OnWarning(new WarningMessage(MessageType.PlanimetryReferenceFrameMissing, FileProcessor.LangResx.GetString("proc_msgOutputRefSysWarningDegrees", FileProcessor.LangCulture), null, MessageSource.Processing, null, MessageImportance.Warning, -1));
            }
            
            FileStream inStream = null;
            FileStream outStream = null;
            StreamReader reader = null;
            StreamWriter writer = null;
            FileStream diffStream = null;
            StreamWriter diffWriter = null;
            try
            {
                // The input is opened for shared reading. Latin-1 is tried first, and the platform
                // default encoding is the fallback if Latin-1 cannot be created. Any failure to
                // open the file is rethrown as an IOException that carries only the file name.
                inStream = new FileStream(_filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                try
                {
                    reader = new StreamReader(inStream, Encoding.GetEncoding("iso-8859-1"));
                }
                catch (Exception)
                {
                    reader = new StreamReader(inStream, Encoding.Default);
                }
            }
            catch (Exception)
            {
                throw new IOException(_filename);
            }

            try
            {
                // The output is created or truncated and locked for the whole run. It follows the
                // same Latin-1-then-default encoding choice as the reader.
                outStream = new FileStream(outputfile, FileMode.Create, FileAccess.Write, FileShare.None);
                try
                {
                    writer = new StreamWriter(outStream, Encoding.GetEncoding("iso-8859-1"));
                }
                catch (Exception)
                {
                    writer = new StreamWriter(outStream, Encoding.Default);
                }
            }
            catch (Exception)
            {
                throw new IOException(outputfile);
            }

            // A differences file that cannot be opened is not an error. differencesfile is set to
            // null, which turns off every later write to it.
            if (differencesfile != null)
            {
                try
                {
                    diffStream = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
                    diffWriter = new StreamWriter(diffStream, Encoding.Unicode);
                }
                catch (Exception)
                {
                    differencesfile = null;
                }
            }

            _currentObjectId = 0;
            _procPoints = 0;
            // currentByte counts the lines read so far, two per pair. Point ids and warning
            // positions are offsets from this count.
            int currentByte = 0;
            int procPointBytePos = 0;
            // False means stLine and nxLine already hold a pair that was read ahead while looking
            // for a Z value, so the next loop pass must reuse that pair instead of reading.
            bool readNewLines = true;
            // True while inside a UCS table that _removeUcs drops. Pairs read during that time are
            // never added to blocks.
            bool removeSection = false;
            int preProgressState = 0;
            int prevProgressStep = 0;

            // Holds every output line in order, with the coordinates of accepted points already
            // formatted. Its indices match the input line count in currentByte as long as each
            // line read is appended exactly once.
            List<string> expLines = new List<string>(65535);
            // Holds the accepted input points in the order they reached the transformer. The
            // differences file pairs entry i here with procPointsOut[i].
            List<Point> procPoints = new List<Point>(65535);
            Point procPoint = null;

            string stLine = "";
            string nxLine = "";
            string stLineTrim = "";
            string nxLineTrim = "";
            string hndle = "";
            string previousHndle = "";
            string previousCode = "";
            string section = "";
            bool extminFound = false;
            bool extmaxFound = false;
            bool extFound = false;
            // Buffers the current entity. Pass-through lines are plain strings. A point is stored
            // as a Point followed by a string[] of its group codes and a string[] of its value
            // lines, with three entries each when a Z pair was read and two otherwise.
            List<object> blocks = new List<object>();
            // aN is the extrusion direction of the current entity, and aX/aY are the OCS axes
            // built from it. A null aN means the points are already in world coordinates.
            double[] aN = null;
            double[] aX = null;
            double[] aY = null;
            // Stores the axes used for each point converted out of an OCS, keyed by point Id, so
            // the write pass can convert the result back.
            Dictionary<int, double[][]> saveAxes = new Dictionary<int, double[][]>();
            // Holds the value of the last 38 pair in the current entity. It becomes the height of
            // a point whose X/Y pairs are not followed by a Z pair.
            double thickness = 0;
            string[] code;
            string[] code2;

            // Peek only tells whether a line is left. Each pass reads a whole pair, and the point
            // branch reads up to two more pairs.
            while (reader.Peek() > -1)
            {
                #region read file
                // When a read-ahead pair is waiting, this pass uses it without reading, and normal
                // reading resumes on the next pass.
                if (readNewLines)
                {
                    stLine = reader.ReadLine();
                    nxLine = reader.ReadLine();
                    stLineTrim = stLine.Trim();
                    nxLineTrim = nxLine.Trim();
                    currentByte += 2;
                }
                else
                {
                    readNewLines = true; //condensed point values parameters
                }

                #region find extension
                // A header name only raises a flag; the coordinate pair that follows is what fills
                // the bounds. $LIMMIN/$LIMMAX count only until a $EXTMAX has been seen, and after
                // that limit names are ignored.
                if (nxLineTrim.CompareTo("$EXTMIN") == 0 ||(nxLineTrim.CompareTo("$LIMMIN") == 0 && !extFound))
                {
                    extminFound = true;
                }
                else if (nxLineTrim.CompareTo("$EXTMAX") == 0 || (nxLineTrim.CompareTo("$LIMMAX") == 0 && !extFound))
                {
                    extmaxFound = true;
                    if (nxLineTrim.CompareTo("$EXTMAX") == 0) extFound = true;
                }
                #endregion
                #endregion

                #region find new object & compute points
                // A code-0 pair, or the EOF value, closes the entity held in blocks. The buffer is
                // handled before this pair is added, so each entity's extrusion axes apply to
                // exactly its own points.
                if (stLineTrim.CompareTo("0") == 0 || nxLineTrim.CompareTo("EOF") == 0)
                {
                    #region enter/exit UCS tables 
                    // The table is entered at a code-0 UCS pair that directly follows a code-0
                    // TABLE pair. It is left at a code-0 ENDTAB pair when the previous code-0
                    // value was UCS.
                    if (_removeUcs && previousCode.CompareTo("TABLE") == 0 && nxLineTrim.CompareTo("UCS") == 0)
                    {
                        removeSection = true;
                    }
                    else if (_removeUcs & removeSection && previousCode.CompareTo("UCS") == 0 && nxLineTrim.CompareTo("ENDTAB") == 0)
                    {
                        // Setting the pair to null keeps the ENDTAB pair itself out of blocks,
                        // because the pass-through branch below skips null lines.
                        removeSection = false;
                        stLine = null;
                        nxLine = null;
                    }
                    #endregion

                    //new point
                    procPointBytePos = currentByte - 2;

                    #region Compute point
                    // previousCode holds the value of the last code-0 pair, which is what the UCS
                    // checks above compare against.
                    previousCode = nxLineTrim;
                    if (blocks.Count > 0)
                    {
// ReSharper disable LoopCanBeConvertedToQuery
                        for (int i = 0; i < blocks.Count; i++)
// ReSharper restore LoopCanBeConvertedToQuery
                        {
                            // A Point entry always has its two string[] entries directly after it.
                            // The i += 2 below skips them once they have been used.
                            if (blocks[i].GetType() == typeof(Point))
                            {
                                Point procPt = (Point) blocks[i];
                                // Points are converted from the entity's OCS into world
                                // coordinates before any filter runs, so the extent and coordinate
                                // checks see world values.
                                if (aN != null)
                                {
                                    // Compute DXF point from OCS - apply code proposed by Autodesk
                                    ConvertFromOCS(ref procPt, aX, aY, aN);
                                    // Dictionary.Add throws on a duplicate key, so this depends on
                                    // distinct Ids. Ids based on each point's X value line give
                                    // that.
                                    saveAxes.Add((int) procPt.Id, new double[][] {aX, aY, aN});
                                }

                                bool processed = false;
                                // The filters run in this order: extents, zero, coordinate check.
                                // A point that fails any of them falls through to the !processed
                                // branch and keeps its original lines. With no extents in the
                                // header, the bounds stay at the full double range and every point
                                // passes this test.
                                if ((procPt.E >= _xMin && procPt.E <= _xMax && procPt.N >= _yMin && procPt.N <= _yMax) || _ignoreOutsideExt)
                                {
                                    // A single coordinate equal to zero is enough to reject the
                                    // point unless _ignore0 is set.
                                    if ((procPt.E != 0 && procPt.N != 0) || _ignore0)
                                    {

                                        if ((Transformer.CheckSwissCoordinates(procPt.E, procPt.N) > -1) || _ignoreNotSwiss)
                                        {
                                            procPoints.Add(procPt);
                                            // Each accepted point goes to transformer.Execute with
                                            // its Id, which is the index of its X value line in
                                            // expLines.
                                            transformer.Execute(procPt, (int)procPt.Id, false, out procPoint);
                                            _procPoints++;
                                            if (procPt != null)
                                            {
                                                // The formatted input values are queued in the same
                                                // positions the original values had, so the line
                                                // count stays aligned with the point Ids. The write
                                                // pass replaces them with the converted values.
                                                code = (string[]) blocks[i + 1];
                                                expLines.Add(code[0]);
                                                expLines.Add(procPt.E.ToString(_numFormat));
                                                expLines.Add(code[1]);
                                                expLines.Add(procPt.N.ToString(_numFormat));
                                                // A height line is queued only for a 3D point whose
                                                // set included a Z pair. A height taken from a 38
                                                // pair has no Z code and is not written here.
                                                if ((procPt.GetDimension() == Dimension.PositionAndHeight_3D) && (code.Length == 3))
                                                {
                                                    expLines.Add(code[2]);
                                                    expLines.Add(procPt.H.ToString(_numFormat));
                                                }
                                            }
                                            else
                                            {
                                                code = (string[])blocks[i + 1];
                                                code2 = (string[])blocks[i + 2];
                                                expLines.Add(code[0]);
                                                expLines.Add(code2[0]);
                                                expLines.Add(code[1]);
                                                expLines.Add(code2[1]);
                                                if (code.Length == 3)
                                                {
                                                    expLines.Add(code[2]);
                                                    expLines.Add(code2[2]);
                                                }
                                            }

                                            _procPoints++;
                                            processed = true;
                                        }
                                    }
                                }

                                // A rejected point goes back out exactly as read. Codes and values
                                // are interleaved from the two arrays into code/value pairs.
                                if (!processed)
                                {
                                    //points ignored
                                    code = (string[]) blocks[i + 1];
                                    code2 = (string[]) blocks[i + 2];
                                    expLines.Add(code[0]);
                                    expLines.Add(code2[0]);
                                    expLines.Add(code[1]);
                                    expLines.Add(code2[1]);
                                    if (code.Length == 3)
                                    {
                                        expLines.Add(code[2]);
                                        expLines.Add(code2[2]);
                                    }
                                }
                                
                                // Skips the two string[] entries that belong to this point.
                                i += 2;
                                _currentObjectId++;
                            }
                            else
                            {
                                // Plain strings are queued unchanged.
                                expLines.Add((string)blocks[i]);
                            }
                            procPointBytePos += 1;
                        }
                        // Starts an empty buffer for the entity whose code-0 pair is being handled
                        // now.
                        blocks.Clear();
                    }

                    // The extrusion direction and the 38 value belong to one entity only, so both
                    // are reset at every entity boundary.
                    aN = null;
                    thickness = 0;
                    #endregion

                    // The EOF pair is queued directly and ends the read. Anything after it in the
                    // file is ignored.
                    if (nxLineTrim.CompareTo("EOF") == 0)
                    {
                        expLines.Add(stLine);
                        expLines.Add(nxLine);
                        break;
                    }
                }
                else if (stLineTrim.CompareTo("5") == 0)
                {
                    // save hndle
                    hndle = nxLine.Trim();
                }
                else if (stLineTrim.CompareTo("100") == 0)
                {
                    // check unsupported data storage
                    section = nxLineTrim;
                }
                else if (stLineTrim.CompareTo("1") == 0)
                {
                    //check hndle/data mismatch
                    if (section.CompareTo("AcDbModelerGeometry") == 0 && hndle.CompareTo(previousHndle) != 0)
                    {
                        // Raised once per handle for AcDbModelerGeometry data, because
                        // previousHndle stops repeats for further code-1 lines of the same entity.
                        // The position passed is the line of the value just read.
                        OnWarning(new WarningMessage(MessageType.FileContentError, FileProcessor.LangResx.GetString("proc_msgDxfProprietaryDataError", FileProcessor.LangCulture), null, MessageSource.Processing, "Handle '" + hndle + "'", MessageImportance.Warning, currentByte - 1)); //A3DSOLIDS
                        previousHndle = hndle;
                    }
                }
                else if (stLineTrim.CompareTo("38") == 0)
                {
                    //entity thickness
                    double.TryParse(nxLineTrim, out thickness);
                }
                #endregion

                #region check point code
                // The point group codes are the X codes 10 to 17, 43 only when the last 100
                // subclass marker was AcDbHatch, and 210 for an extrusion direction. Each is
                // expected to be followed by its Y pair: 20 to 27, 44 or 220.
                if (!removeSection)
                {
// ReSharper disable RedundantCheckBeforeAssignment
                    if (stLineTrim.CompareTo("10") == 0 || stLineTrim.CompareTo("11") == 0 ||
                        stLineTrim.CompareTo("12") == 0 || stLineTrim.CompareTo("13") == 0 ||
                        stLineTrim.CompareTo("14") == 0 || stLineTrim.CompareTo("15") == 0 ||
                        stLineTrim.CompareTo("16") == 0 || stLineTrim.CompareTo("17") == 0 ||
                        (stLineTrim.CompareTo("43") == 0 && section.CompareTo("AcDbHatch") == 0) || stLineTrim.CompareTo("210") == 0 //hatch point, viewport view direction
                        )
// ReSharper restore RedundantCheckBeforeAssignment
                    {
                        // Coordinate sets are parsed only while the count in _currentObjectId is
                        // below maxObjectsProcessed. Later sets go to the else branch and pass
                        // through unchanged.
                        if (_currentObjectId < maxObjectsProcessed)
                        {
                            double valueE;
                            double valueN;
                            double valueH = 0;
                            // The Y pair is read at once, whatever its code. If it is not a Y
                            // code, both pairs are buffered as plain text.
                            string line3 = reader.ReadLine();
                            string line4 = reader.ReadLine();
                            string line3Trim = line3.Trim();
                            string line4Trim = line4.Trim();
                            string line5 = "";
                            string line6 = "";
                            string line5Trim = "";
                            string line6Trim = "";
                            currentByte += 2;
                            if (line3Trim.CompareTo("20") == 0 || line3Trim.CompareTo("21") == 0 ||
                                line3Trim.CompareTo("22") == 0 || line3Trim.CompareTo("23") == 0 ||
                                line3Trim.CompareTo("24") == 0 || line3Trim.CompareTo("25") == 0 ||
                                line3Trim.CompareTo("26") == 0 || line3Trim.CompareTo("27") == 0 ||
                                line3Trim.CompareTo("44") == 0 || line3Trim.CompareTo("220") == 0 //hatch point, viewport view direction
                                )
                            {
                                // Values are parsed in the current culture's number format. If
                                // either value fails to parse, a ValueNotAllowed warning names the
                                // entity handle.
                                if (double.TryParse(nxLineTrim, out valueE))
                                {
                                    if (double.TryParse(line4Trim, out valueN))
                                    {
                                        // The first coordinate pair after a header extent name
                                        // becomes that corner. The flag is then cleared so later
                                        // pairs do not move it.
                                        if (extminFound)
                                        {
                                            _xMin = valueE;
                                            _yMin = valueN;
                                            extminFound = false;
                                        }
                                        if (extmaxFound)
                                        {
                                            _xMax = valueE;
                                            _yMax = valueN;
                                            extmaxFound = false;
                                        }

                                        #region Z Coordinate
                                        procPoint = new Point(currentByte - 3, valueE, valueN);
                                        // A third pair is always read to look for a Z value.
                                        line5 = reader.ReadLine();
                                        line6 = reader.ReadLine();
                                        line5Trim = line5.Trim();
                                        line6Trim = line6.Trim();
                                        currentByte += 2;
                                        //check Z format
                                        if (line5Trim.CompareTo("30") == 0 || line5Trim.CompareTo("31") == 0 ||
                                            line5Trim.CompareTo("32") == 0 || line5Trim.CompareTo("33") == 0 ||
                                            line5Trim.CompareTo("34") == 0 || line5Trim.CompareTo("35") == 0 ||
                                            line5Trim.CompareTo("36") == 0 || line5Trim.CompareTo("37") == 0 ||
                                            line5Trim.CompareTo("38") == 0 || line5Trim.CompareTo("230") == 0 //hatch point, viewport view direction
                                            )
                                        {
                                            // Z codes are 30 to 37, 38 and 230. Two more lines
                                            // have now been read, so currentByte - 5 still points
                                            // at the X value line. If the Z value fails to parse,
                                            // the point stays 2D but the code arrays still get
                                            // three entries.
                                            if (double.TryParse(line6Trim, out valueH))
                                            {
                                                procPoint = new Point(currentByte - 5, valueE, valueN, valueH);
                                            }
                                        }
                                        else
                                        {
                                            // This pair is not a Z pair, so it is kept for the
                                            // next loop pass. The point takes the entity's last 38
                                            // value as its height if one was seen; for example,
                                            // 38/12.5 before 10/20 with no Z pair gives a height
                                            // of 12.5.
                                            readNewLines = false;
                                            if (valueH == 0 && thickness != 0)
                                            {
                                                procPoint = new Point(currentByte - 5, valueE, valueN, thickness);
                                            }
                                        }
                                        #endregion

                                        //is geographic or not normalized axis system
                                        if (!(stLineTrim.CompareTo("210") == 0 && line3Trim.CompareTo("220") == 0) && procPoint != null)
                                        {
                                            // Points are buffered for the flush. The exception is
                                            // a 210/220 pair, which is an extrusion direction, not
                                            // a point.
                                            blocks.Add(procPoint);
                                            if (readNewLines)
                                            {
                                                // Code lines and value lines are kept in separate
                                                // arrays. With a read-ahead pair each array has only
                                                // two entries, because that pair belongs to the next
                                                // pass.
                                                blocks.Add(new[] {stLine, line3, line5});
                                                blocks.Add(new[] {nxLine, line4, line6});
                                            }
                                            else
                                            {
                                                blocks.Add(new[] { stLine, line3 });
                                                blocks.Add(new[] { nxLine, line4 });
                                            }
                                        }
                                        else
                                        {
                                            // OCS
                                            if ((aN == null && valueE != 0) || valueN != 0 || valueH != 1)
                                            {
                                                // For the direction (0,0,1) no axes are made and the
                                                // points stay in world coordinates. For (0,0,-1), aX
                                                // becomes (-1,0,0) and aY becomes (0,1,0).
                                                aN = new[] { valueE, valueN, valueH };
                                                MakeNewAxes(aN, ref aX, ref aY);
                                            }
                                            // The direction pairs are buffered as text. When no Z
                                            // pair followed, the read-ahead pair is not added here
                                            // because it is handled on the next pass.
                                            blocks.Add(stLine);
                                            blocks.Add(nxLine);
                                            blocks.Add(line3);
                                            blocks.Add(line4);
                                            if (readNewLines)
                                            {
                                                blocks.Add(line5);
                                                blocks.Add(line6);
                                            }
                                        }

                                        // Counts parsed coordinate sets toward
                                        // maxObjectsProcessed, with extrusion directions included.
                                        _currentObjectId++;
                                        if (!readNewLines)
                                        {
                                            // Hands the read-ahead pair to the next pass, which
                                            // skips reading because readNewLines is false.
                                            stLine = line5;
                                            nxLine = line6;
                                            stLineTrim = line5Trim;
                                            nxLineTrim = line6Trim;
                                        }
                                    }
                                    else
                                    {
                                        OnWarning(new WarningMessage(MessageType.ValueNotAllowed, null, null, MessageSource.Processing, "Handle '" + hndle + "'", MessageImportance.Warning, currentByte - 3));
                                    }
                                }
                                else
                                {
                                    OnWarning(new WarningMessage(MessageType.ValueNotAllowed, null, null, MessageSource.Processing, "Handle '" + hndle + "'", MessageImportance.Warning, currentByte - 1));
                                }
                            }
                            else
                            {
                                // An X pair that is not followed by a Y code: both pairs pass
                                // through as text without counting toward the limit.
                                blocks.Add(stLine);
                                blocks.Add(nxLine);
                                blocks.Add(line3);
                                blocks.Add(line4);
                            }
                        }
                        else
                        {
                            // A SoftwareLimitation warning is raised when the count equals the
                            // limit. The pair is buffered unchanged, and the lines that follow are
                            // read as ordinary pairs.
                            if (_currentObjectId == maxObjectsProcessed)
                            {
                                OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Processing, null, MessageImportance.Warning, currentByte));
                            }

                            blocks.Add(stLine);
                            blocks.Add(nxLine);
                        }
                    }
                    else if (stLine != null && nxLine != null)
                    {
                        // Every other pair is buffered as read. The null check drops the ENDTAB
                        // pair that was set to null above.
                        blocks.Add(stLine);
                        blocks.Add(nxLine);
                    }
                }
                #endregion

                // The first pass fills the lower half of the range: floor(100 * position / length)
                // * progressPercentFactor / 2. For example, 60% read with a factor of 1 reports
                // 30. StreamReader advances the underlying stream's position in buffered blocks,
                // so progress moves in steps.
                preProgressState = Convert.ToInt32(Convert.ToInt32(Math.Floor(100d * reader.BaseStream.Position / reader.BaseStream.Length)) * progressPercentFactor / 2);
                if (preProgressState > prevProgressStep)
                {
                    OnProgressing(preProgressState, -1L);
                    prevProgressStep = preProgressState;
                }

                // Suspension polls every two seconds until it is resumed or aborted. An abort
                // leaves the loop, but the method still goes on to transform and write what was
                // gathered.
                if (_doSuspend)
                {
                    while (_doSuspend && !_doAbort)
                    {
                        Thread.Sleep(2000);
                    }
                }

                if (_doAbort)
                {
                    break;
                }
            }

            #region create output file
            // The input is closed before the batch Execute, and errors on closing are ignored.
            try
            {
                reader.Close();
                if (inStream != null) inStream.Close();
            }
            catch
            {
                // ignored
            }
            reader = null;
            inStream = null;
            Point[] procPointsOut = null;

            _currentTransformer = transformer;
            // _currentTransformer is set only for the length of this call. The batch Execute
            // returns the converted points in procPointsOut; a null result means the queued lines
            // are written back unchanged.
            transformer.Execute(reportfile, drawingfile, new[] { _filename, outputfile }, false, out procPointsOut);
            _currentTransformer = null;
            int writeLine = 0;

            _currentObjectId = 0;
            prevProgressStep = 0;
            if (procPointsOut != null)
            {
                #region write modified points
// ReSharper disable LoopCanBeConvertedToQuery
                for (int i = 0; i < procPointsOut.Length; i++)
// ReSharper restore LoopCanBeConvertedToQuery
                {
                    // Id is the index of the point's X value line in expLines. Points must come
                    // back in ascending Id order, because writeLine only moves forward.
                    int pointId = (int)procPointsOut[i].Id;

                    // Copies lines up to the X value. It stops three lines early when that line is
                    // a 38 code, so the 38 pair and the X code can be rewritten below.
                    while (writeLine < pointId)
                    {
                        writer.WriteLine(expLines[writeLine]);
                        writeLine++;
                        if (writeLine == pointId - 3)
                        {
                            if (expLines[pointId - 3].Trim().CompareTo("38") == 0)
                            {
                                break; //thickness unsupported
                            }
                        }
                    }

                    // A point that was converted out of an OCS is converted back. The three arrays
                    // are the rows of the saved [aX, aY, aN] matrix, which is its transpose, and
                    // the transpose inverts the matrix when the axes are orthonormal.
                    if (saveAxes.ContainsKey(pointId))
                    {
                        ConvertFromOCS(ref procPointsOut[i],
                                       new[] {saveAxes[pointId][0][0], saveAxes[pointId][1][0], saveAxes[pointId][2][0]},
                                       new[] {saveAxes[pointId][0][1], saveAxes[pointId][1][1], saveAxes[pointId][2][1]},
                                       new[] {saveAxes[pointId][0][2], saveAxes[pointId][1][2], saveAxes[pointId][2][2]});
                    }
                    
                    // When a 38 pair sits directly before the X code, it takes the converted
                    // height. The point is then made 2D so the same height is not written again as
                    // a Z value.
                    if (expLines[pointId - 3].Trim().CompareTo("38") == 0) //thickness unsupported
                    {
                        writer.WriteLine(expLines[pointId - 3]);
                        if (procPointsOut[i].GetDimension() == Dimension.PositionAndHeight_3D)
                        {
                            writer.WriteLine(procPointsOut[i].H);
                            procPointsOut[i] = new Point(procPointsOut[i].Id, procPointsOut[i].E, procPointsOut[i].N);
                        }
                        else
                        {
                            writer.WriteLine(expLines[pointId - 2]);
                        }
                        writer.WriteLine(expLines[pointId - 1]);
                        writeLine += 3;
                    }
                    // E and N replace the queued values at pointId and pointId + 2, with the Y
                    // code line copied between them. Afterwards writeLine sits on the line after
                    // the Y value.
                    writer.WriteLine(procPointsOut[i].E);
                    writer.WriteLine(expLines[writeLine + 1]);
                    writer.WriteLine(procPointsOut[i].N);
                    writeLine += 3;

                    // A height is written only if the next queued code is a 3x or 23x code: two
                    // characters starting with 3, or three starting with 23. Otherwise that line
                    // is left for the next copy step.
                    if (procPointsOut[i].GetDimension() == Dimension.PositionAndHeight_3D)
                    {
                        string cd = expLines[writeLine].Trim();
                        if ((cd.Length == 2 && cd.StartsWith("3")) || (cd.Length == 3 && cd.StartsWith("23")))
                        {
                            writer.WriteLine(expLines[writeLine]);
                            writer.WriteLine(procPointsOut[i].H);
                            writeLine += 2;
                        }
                    }

                    // Writes one semicolon-separated line per point: sequence number, input E/N/H,
                    // then output minus input for each, in the current culture's format. For
                    // example, input (2600000, 1200000, 500) and output (2600000.5, 1200000.25,
                    // 500) give 1;2600000;1200000;500;0.5;0.25;0.
                    if (differencesfile != null)
                    {
                        diffWriter.WriteLine((i + 1) + ";" + procPoints[i].E + ";" + procPoints[i].N + ";" +
                                             procPoints[i].H + ";" + (procPointsOut[i].E - procPoints[i].E) + ";" +
                                             (procPointsOut[i].N - procPoints[i].N) + ";" + (procPointsOut[i].H - procPoints[i].H));
                    }

                    _currentObjectId++;
                    // The write pass fills the upper half of the range: 50 plus the share of
                    // points written, scaled by progressPercentFactor / 2.
                    preProgressState = 50 + Convert.ToInt32((i + 1) * 100d / procPointsOut.Length * progressPercentFactor / 2);
                    if (preProgressState > prevProgressStep)
                    {
                        OnProgressing(preProgressState, -1L);
                        prevProgressStep = preProgressState;
                    }

                    if (_doSuspend)
                    {
                        while (_doSuspend && !_doAbort)
                        {
                            Thread.Sleep(2000);
                        }
                    }

                    if (_doAbort)
                    {
                        break;
                    }
                }
                // Copies whatever follows the last point, including the EOF pair. After an abort
                // this also writes the rest of the queued lines.
                for (int i = writeLine; i < expLines.Count; i++)
                {
                    writer.WriteLine(expLines[i]);
                }
                #endregion
            }
            else
            {
                #region rewrite original data
                // Without converted points, every queued line is written as queued, and progress
                // is reported on each line.
                for (int i = 0; i < expLines.Count; i++)
                {
                    writer.WriteLine(expLines[i]);
                    _currentObjectId++;

                    preProgressState = 50 + Convert.ToInt32((i + 1) * 100d / expLines.Count * progressPercentFactor / 2);
                    OnProgressing(preProgressState, -1L);

                    if (_doSuspend)
                    {
                        while (_doSuspend && !_doAbort)
                        {
                            Thread.Sleep(2000);
                        }
                    }

                    if (_doAbort)
                    {
                        break;
                    }
                }
                #endregion
            }

            #region close files
            // Writers are closed before their streams so buffered text is flushed. Errors on
            // closing are ignored.
            try
            {
                writer.Close();
                if (diffWriter != null) diffWriter.Close();
                if (outStream != null) outStream.Close();
                if (diffStream != null) diffStream.Close();
            }
            catch
            {
                // ignored
            }
            writer = null;
            diffWriter = null;
            outStream = null;
            diffStream = null;
            #endregion
            #endregion

            #region clean memory
            expLines.Clear(); expLines = null;
            procPoints.Clear(); procPoints = null;
            procPointsOut = null;
            #endregion
        }

        /// <summary>
        /// Runs a single-pass conversion through a list of transformers. Entities are buffered as
        /// in PostProcess. At each closing code-0 pair the entity's lines go straight to the
        /// output, with each accepted point replaced by the result of running it through every
        /// transformer in turn. Reports and drawings are produced after the loop.
        /// </summary>
        internal override void ProcessOnTheFly(ref List<Transformer> transformers, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
        {
            base.ProcessOnTheFly(ref transformers, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);

            bool difflog = false;
            // Any transformer without an output reference system stops the method before files are
            // opened. The 4258 warning is raised at most once, as tracked by difflog.
            foreach (Transformer t in transformers)
            {
                string outputReferenceSystemUnits;
                int outputReferenceSystemId = t.GetOutputReferenceSystemId(out outputReferenceSystemUnits);
                if (outputReferenceSystemId == -1)
                {
                    OnWarning(new WarningMessage(MessageType.PlanimetryReferenceFrameMissing, FileProcessor.LangResx.GetString("proc_msgOutputRefSysError", FileProcessor.LangCulture), null, MessageSource.Processing, null, MessageImportance.Error, -1));
                    return;
                }
                if (outputReferenceSystemId == 4258 && outputReferenceSystemUnits != "°" && !difflog)
                {
                    // no message if units is °
                    OnWarning(new WarningMessage(MessageType.PlanimetryReferenceFrameMissing, FileProcessor.LangResx.GetString("proc_msgOutputRefSysWarningDegrees", FileProcessor.LangCulture), null, MessageSource.Processing, null, MessageImportance.Warning, -1));
                    difflog = true;
                }
            }

            FileStream inStream = null;
            FileStream outStream = null;
            StreamReader reader = null;
            StreamWriter writer = null;
            FileStream diffStream = null;
            StreamWriter diffWriter = null;

            try
            {
                inStream = new FileStream(_filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                try
                {
                    // Latin-1 is the first choice, as in PostProcess, but here the fallback is
                    // UTF-16.
                    reader = new StreamReader(inStream, Encoding.GetEncoding("iso-8859-1"));
                }
                catch (Exception)
                {
                    reader = new StreamReader(inStream, Encoding.Unicode);
                }
            }
            catch (Exception)
            {
                throw new IOException(_filename);
            }

            try
            {
                outStream = new FileStream(outputfile, FileMode.Create, FileAccess.Write, FileShare.None);
                try
                {
                    writer = new StreamWriter(outStream, Encoding.GetEncoding("iso-8859-1"));
                }
                catch (Exception)
                {
                    writer = new StreamWriter(outStream, Encoding.Unicode);
                }
            }
            catch (Exception)
            {
                throw new IOException(outputfile);
            }

            // A differences file that cannot be opened switches differences logging off instead of
            // failing the run.
            if (differencesfile != null)
            {
                try
                {
                    diffStream = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
                    diffWriter = new StreamWriter(diffStream, Encoding.Unicode);
                }
                catch (Exception)
                {
                    differencesfile = null;
                }
            }

            _currentObjectId = 0;
            _procPoints = 0;
            int currentByte = 0;
            // procPointBytePos is passed to Execute as the point id. It is set from the line count
            // at each code-0 pair and rises by one for each buffer entry visited.
            int procPointBytePos = 0;
            bool readNewLines = true;
            bool removeSection = false;
            int preProgressState = 0;
            int prevProgressStep = 0;

            string stLine = "";
            string nxLine = "";
            string stLineTrim = "";
            string nxLineTrim = "";
            string hndle = "";
            string previousHndle = "";
            string previousCode = "";
            string section = "";
            bool extminFound = false;
            bool extmaxFound = false;
            bool extFound = false;
            // Uses the same buffer layout as PostProcess, but here the buffer is written out
            // directly at each entity boundary.
            List<object> blocks = new List<object>();
            double[] aN = null;
            double[] aX = null;
            double[] aY = null;
            double thickness = 0;

            while (reader.Peek() > -1)
            {

                #region read file
                if (readNewLines)
                {
                    stLine = reader.ReadLine();
                    nxLine = reader.ReadLine();
                    stLineTrim = stLine.Trim();
                    nxLineTrim = nxLine.Trim();
                    currentByte += 2;
                }
                else
                {
                    readNewLines = true; //condensed point values parameters
                }

                #region find extension
                if (nxLineTrim.CompareTo("$EXTMIN") == 0 ||(nxLineTrim.CompareTo("$LIMMIN") == 0 && !extFound))
                {
                    extminFound = true;
                }
                else if (nxLineTrim.CompareTo("$EXTMAX") == 0 || (nxLineTrim.CompareTo("$LIMMAX") == 0 && !extFound))
                {
                    extmaxFound = true;
                    if (nxLineTrim.CompareTo("$EXTMAX") == 0) extFound = true;
                }
                #endregion
                #endregion

                #region find new object & write points
                // The previous entity is written out before the current code-0 pair is buffered.
                if (stLineTrim.CompareTo("0") == 0 || nxLineTrim.CompareTo("EOF") == 0)
                {
                    #region enter/exit UCS tables 
                    if (_removeUcs && previousCode.CompareTo("TABLE") == 0 && nxLineTrim.CompareTo("UCS") == 0)
                    {
                        removeSection = true;
                    }
                    else if (_removeUcs & removeSection && previousCode.CompareTo("UCS") == 0 && nxLineTrim.CompareTo("ENDTAB") == 0)
                    {
                        removeSection = false;
                        stLine = null;
                        nxLine = null;
                    }
                    #endregion

                    //new point
                    procPointBytePos = currentByte - 2;

                    #region Transform point
                    previousCode = nxLineTrim;
                    if (blocks.Count > 0)
                    {
                        for (int i = 0; i < blocks.Count; i++)
                        {
                            // procPoint is a new local for each point. The transformer chain
                            // replaces it with its result.
                            if (blocks[i].GetType() == typeof(Point))
                            {
                                Point procPoint = (Point) blocks[i];
                                if (aN != null)
                                {
                                    // Compute DXF point from OCS - apply code proposed by Autodesk
                                    ConvertFromOCS(ref procPoint, aX, aY, aN);
                                }
                                bool processed = false;
                                if ((procPoint.E >= _xMin && procPoint.E <= _xMax && procPoint.N >= _yMin && procPoint.N <= _yMax) || _ignoreOutsideExt)
                                {
                                    if ((procPoint.E != 0 && procPoint.N != 0) || _ignore0)
                                    {

                                        if ((Transformer.CheckSwissCoordinates(procPoint.E, procPoint.N) > -1) || _ignoreNotSwiss)
                                        {
                                            // The input values are kept, in world coordinates,
                                            // before the chain runs so the differences line can
                                            // use them.
                                            double inputE = procPoint.E;
                                            double inputN = procPoint.N;
                                            double inputH = procPoint.H;
                                            // Each transformer receives the point returned by the
                                            // one before it. The lock covers the whole chain for
                                            // this point.
                                            lock (_threadLock)
                                            {
                                                for (int t = 0; t < transformers.Count; t++)
                                                {
                                                    transformers[t].Execute(procPoint, procPointBytePos, false, out procPoint);
                                                }
                                            }

                                            // The result is converted back with the transposed
                                            // axis matrix, which undoes the earlier OCS conversion
                                            // when the axes are orthonormal, so the written values
                                            // are again in the entity's own frame.
                                            if (aN != null && procPoint != null)
                                            {
                                                // Compute OCS point - inverse from DXF - apply code proposed by Autodesk
                                                ConvertFromOCS(ref procPoint, new[] { aX[0], aY[0], aN[0] }, new[] { aX[1], aY[1], aN[1] }, new[] { aX[2], aY[2], aN[2] });
                                            }

                                            // Writes one line per point that has a result, in the
                                            // same layout as PostProcess's differences file,
                                            // numbered from _procPoints + 1.
                                            if (differencesfile != null && procPoint != null)
                                            {
                                                diffWriter.WriteLine((_procPoints + 1) + ";" + inputE + ";" + inputN + ";" +
                                                                     inputH + ";" + (procPoint.E - inputE) + ";" +
                                                                     (procPoint.N - inputN) + ";" +
                                                                     (procPoint.H - inputH));
                                            }

                                            // The value of a 38 pair directly before the X code
                                            // was held back by the plain-line branch below. It is
                                            // written here, using the new height, or the original
                                            // value when the chain returned null.
                                            if (i > 1 && blocks[i - 2].ToString().Trim().CompareTo("38") == 0) //thickness unsupported
                                            {
                                                if (procPoint == null)
                                                {
                                                    writer.WriteLine(blocks[i - 1]); //unmodified
                                                }
                                                else
                                                {
                                                    writer.WriteLine(procPoint.H.ToString(_numFormat));
                                                }
                                            }
                                            
                                            // Converted values are written with _numFormat in
                                            // place of the original value lines. A 3D result gets
                                            // a height only when the set included a Z pair.
                                            if (procPoint != null)
                                            {
                                                var code = (string[]) blocks[i + 1];
                                                writer.WriteLine(code[0]);
                                                writer.WriteLine(procPoint.E.ToString(_numFormat));
                                                writer.WriteLine(code[1]);
                                                writer.WriteLine(procPoint.N.ToString(_numFormat));
                                                if ((procPoint.GetDimension() == Dimension.PositionAndHeight_3D) && (code.Length == 3))
                                                {
                                                    writer.WriteLine(code[2]);
                                                    writer.WriteLine(procPoint.H.ToString(_numFormat));
                                                }
                                            }
                                            else
                                            {
                                                // A null result from the chain writes the original
                                                // codes and values unchanged.
                                                string[] code = (string[])blocks[i + 1];
                                                string[] code2 = (string[])blocks[i + 2];
                                                writer.WriteLine(code[0]);
                                                writer.WriteLine(code2[0]);
                                                writer.WriteLine(code[1]);
                                                writer.WriteLine(code2[1]);
                                                if (code.Length == 3)
                                                {
                                                    writer.WriteLine(code[2]);
                                                    writer.WriteLine(code2[2]);
                                                }
                                            }
                                            _procPoints++;
                                            processed = true;
                                        }
                                    }
                                }

                                // For a rejected point, the held-back 38 value is written first,
                                // followed by the original pairs.
                                if (!processed)
                                {
                                    if (i > 1 && blocks[i - 2].ToString().Trim().CompareTo("38") == 0) //thickness unsupported
                                    {
                                        writer.WriteLine(blocks[i - 1]);
                                    }

                                    //point ignored
                                    string[] ignoredCode = (string[])blocks[i + 1];
                                    string[] ignoredCode2 = (string[])blocks[i + 2];
                                    writer.WriteLine(ignoredCode[0]);
                                    writer.WriteLine(ignoredCode2[0]);
                                    writer.WriteLine(ignoredCode[1]);
                                    writer.WriteLine(ignoredCode2[1]);
                                    if (ignoredCode.Length == 3)
                                    {
                                        writer.WriteLine(ignoredCode[2]);
                                        writer.WriteLine(ignoredCode2[2]);
                                    }
                                }

                                i += 2;
                            }
                            else if (i <= 0 || blocks[i - 1].ToString().Trim().CompareTo("38") != 0 || blocks.Count <= i + 1 || blocks[i + 1].GetType() != typeof(Point)) //thickness unsupported
                            {
                                writer.WriteLine(blocks[i]);
                            }
                            procPointBytePos += 1;
                        }
                        blocks.Clear();
                    }

                    aN = null;
                    thickness = 0;
                    #endregion

                    // The EOF pair is written at once, and any lines after it are not read.
                    if (nxLineTrim.CompareTo("EOF") == 0)
                    {
                        writer.WriteLine(stLine);
                        writer.WriteLine(nxLine);
                        break;
                    }
                }
                else if (stLineTrim.CompareTo("5") == 0)
                {
                    // save hndle
                    hndle = nxLine.Trim();
                }
                else if (stLineTrim.CompareTo("100") == 0)
                {
                    // check unsupported data storage
                    section = nxLineTrim;
                }
                else if (stLineTrim.CompareTo("1") == 0)
                {
                    //check hndle/data mismatch
                    if (section.CompareTo("AcDbModelerGeometry") == 0 && hndle.CompareTo(previousHndle) != 0)
                    {
                        // Raised once per handle, because the handle is remembered in
                        // previousHndle.
                        OnWarning(new WarningMessage(MessageType.FileContentError, FileProcessor.LangResx.GetString("proc_msgDxfProprietaryDataError", FileProcessor.LangCulture), null, MessageSource.Processing, "Handle '" + hndle + "'", MessageImportance.Warning, currentByte - 1)); //A3DSOLIDS
                        previousHndle = hndle;
                    }
                }
                else if (stLineTrim.CompareTo("38") == 0)
                {
                    //entity thickness
                    double.TryParse(nxLineTrim, out thickness);
                }
                #endregion

                #region check point code
                if (!removeSection)
                {
                    // ReSharper disable RedundantCheckBeforeAssignment
                    if (stLineTrim.CompareTo("10") == 0 || stLineTrim.CompareTo("11") == 0 ||
                        stLineTrim.CompareTo("12") == 0 || stLineTrim.CompareTo("13") == 0 ||
                        stLineTrim.CompareTo("14") == 0 || stLineTrim.CompareTo("15") == 0 ||
                        stLineTrim.CompareTo("16") == 0 || stLineTrim.CompareTo("17") == 0 ||
                        (stLineTrim.CompareTo("43") == 0 && section.CompareTo("AcDbHatch") == 0) || stLineTrim.CompareTo("210") == 0 //hatch point, viewport view direction
                        )
                    // ReSharper restore RedundantCheckBeforeAssignment
                    {
                        // Parses the same way as PostProcess. Point ids again come from
                        // currentByte and give the X value line's position.
                        if (_currentObjectId < maxObjectsProcessed)
                        {
                            Point procPoint = null;
                            double valueE;
                            double valueN;
                            double valueH = 0;
                            string line3 = reader.ReadLine();
                            string line4 = reader.ReadLine();
                            string line3Trim = line3.Trim();
                            string line4Trim = line4.Trim();
                            string line5 = "";
                            string line6 = "";
                            string line5Trim = "";
                            string line6Trim = "";
                            currentByte += 2;
                            if (line3Trim.CompareTo("20") == 0 || line3Trim.CompareTo("21") == 0 ||
                                line3Trim.CompareTo("22") == 0 || line3Trim.CompareTo("23") == 0 ||
                                line3Trim.CompareTo("24") == 0 || line3Trim.CompareTo("25") == 0 ||
                                line3Trim.CompareTo("26") == 0 || line3Trim.CompareTo("27") == 0 ||
                                line3Trim.CompareTo("44") == 0 || line3Trim.CompareTo("220") == 0 //hatch point, viewport view direction
                                )
                            {
                                if (double.TryParse(nxLineTrim, out valueE))
                                {
                                    if (double.TryParse(line4Trim, out valueN))
                                    {
                                        if (extminFound)
                                        {
                                            _xMin = valueE;
                                            _yMin = valueN;
                                            extminFound = false;
                                        }
                                        if (extmaxFound)
                                        {
                                            _xMax = valueE;
                                            _yMax = valueN;
                                            extmaxFound = false;
                                        }

                                        #region Z Coordinate
                                        procPoint = new Point(currentByte - 3, valueE, valueN);
                                        line5 = reader.ReadLine();
                                        line6 = reader.ReadLine();
                                        line5Trim = line5.Trim();
                                        line6Trim = line6.Trim();
                                        currentByte += 2;

                                        //check Z format
                                        if (line5Trim.CompareTo("30") == 0 || line5Trim.CompareTo("31") == 0 ||
                                            line5Trim.CompareTo("32") == 0 || line5Trim.CompareTo("33") == 0 ||
                                            line5Trim.CompareTo("34") == 0 || line5Trim.CompareTo("35") == 0 ||
                                            line5Trim.CompareTo("36") == 0 || line5Trim.CompareTo("37") == 0 ||
                                            line5Trim.CompareTo("38") == 0 || line5Trim.CompareTo("230") == 0 //hatch point, viewport view direction
                                            )
                                        {
                                            if (double.TryParse(line6Trim, out valueH))
                                            {
                                                procPoint = new Point(currentByte - 5, valueE, valueN, valueH);
                                            }
                                        }
                                        else
                                        {
                                            readNewLines = false;
                                            if (valueH == 0 && thickness != 0)
                                            {
                                                procPoint = new Point(currentByte - 5, valueE, valueN, thickness);
                                            }
                                        }
                                        #endregion

                                        //is geographic or not normalized axis system
                                        if (!(stLineTrim.CompareTo("210") == 0 && line3Trim.CompareTo("220") == 0) && procPoint != null)
                                        {
                                            blocks.Add(procPoint);
                                            if (readNewLines)
                                            {
                                                blocks.Add(new[] { stLine, line3, line5 });
                                                blocks.Add(new[] { nxLine, line4, line6 });
                                            }
                                            else
                                            {
                                                blocks.Add(new[] { stLine, line3 });
                                                blocks.Add(new[] { nxLine, line4 });
                                            }
                                        }
                                        else
                                        {
                                            // OCS
                                            if ((aN == null && valueE != 0) || valueN != 0 || valueH != 1)
                                            {
                                                aN = new[] {valueE, valueN, valueH};
                                                MakeNewAxes(aN, ref aX, ref aY);
                                            }
                                            blocks.Add(stLine);
                                            blocks.Add(nxLine);
                                            blocks.Add(line3);
                                            blocks.Add(line4);
                                            if (readNewLines)
                                            {
                                                blocks.Add(line5);
                                                blocks.Add(line6);
                                            }
                                        }

                                        _currentObjectId++;
                                        if (!readNewLines)
                                        {
                                            stLine = line5;
                                            nxLine = line6;
                                            stLineTrim = line5Trim;
                                            nxLineTrim = line6Trim;
                                        }
                                    }
                                    else
                                    {
                                        OnWarning(new WarningMessage(MessageType.ValueNotAllowed, null, null, MessageSource.Processing, "Handle '" + hndle + "'", MessageImportance.Warning, currentByte - 3));
                                    }
                                }
                                else
                                {
                                    OnWarning(new WarningMessage(MessageType.ValueNotAllowed, null, null, MessageSource.Processing, "Handle '" + hndle + "'", MessageImportance.Warning, currentByte - 1));
                                }
                            }
                            else
                            {
                                blocks.Add(stLine);
                                blocks.Add(nxLine);
                                blocks.Add(line3);
                                blocks.Add(line4);
                            }
                        }
                        else
                        {
                            if (_currentObjectId == maxObjectsProcessed)
                            {
                                OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Processing, null, MessageImportance.Warning, currentByte));
                            }

                            blocks.Add(stLine);
                            blocks.Add(nxLine);
                        }
                    }
                    else if (stLine != null && nxLine != null)
                    {
                        blocks.Add(stLine);
                        blocks.Add(nxLine);
                    }
                }
                #endregion

                // Progress here is the plain percentage of the input read; progressPercentFactor
                // is not applied.
                preProgressState = Convert.ToInt32(Math.Floor(100d * reader.BaseStream.Position / reader.BaseStream.Length));
                if (preProgressState > prevProgressStep)
                {
                    OnProgressing(preProgressState, -1L);
                    prevProgressStep = preProgressState;
                }

                // An abort leaves the loop with the current entity still in blocks, and those
                // lines are not written.
                if (_doSuspend)
                {
                    while (_doSuspend && !_doAbort)
                    {
                        Thread.Sleep(2000);
                    }
                }

                if (_doAbort)
                {
                    break;
                }
            }

            // Every transformer produces its report and drawing, each given the file names and the
            // count of accepted points. The returned points are not used.
            if (drawingfile != null || reportfile != null)
            {
                Point[] procPointsOut = null;
                for (int t = 0; t < transformers.Count; t++)
                {
                    transformers[t].Execute(reportfile, drawingfile, new object[] { _filename, outputfile, _procPoints }, false, out procPointsOut);
                }
            }
            #region Close all files
            // The reader and writer are closed before their streams, which flushes buffered
            // output. Errors on closing are ignored.
            try
            {
                reader.Close();
                writer.Close();
                if (inStream != null) inStream.Close();
                if (outStream != null) outStream.Close();
                if (diffWriter != null) diffWriter.Close();
                if (diffStream != null) diffStream.Close();
            }
            catch
            {
                // ignored
            }
            reader = null;
            writer = null;
            inStream = null;
            outStream = null;
            diffWriter = null;
            diffStream = null;
            #endregion
        }

        /// <summary>
        /// Runs a read-only pass that hands every accepted point to each DataExtractor. It uses the
        /// same pair parsing, extent bounds, OCS conversion and filters as the converters but
        /// writes nothing.
        /// </summary>
        internal override void ProcessOnTheFly(ref List<DataExtractor> extractors, int maxObjectsProcessed)
        {
            base.ProcessOnTheFly(ref extractors, maxObjectsProcessed);

            FileStream inStream = null;
            StreamReader reader = null;

            try
            {
                inStream = new FileStream(_filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                try
                {
                    reader = new StreamReader(inStream, Encoding.GetEncoding("iso-8859-1"));
                }
                catch (Exception)
                {
                    reader = new StreamReader(inStream, Encoding.Unicode);
                }
            }
            catch (Exception)
            {
                throw new IOException(_filename);
            }

            _currentObjectId = 0;
            _procPoints = 0;
            int currentByte = 0;
            bool readNewLines = true;
            bool removeSection = false;
            int preProgressState = 0;
            int prevProgressStep = 0;

            string stLine = "";
            string nxLine = "";
            string stLineTrim = "";
            string nxLineTrim = "";
            string hndle = "";
            string previousHndle = "";
            string previousCode = "";
            string section = "";
            bool extminFound = false;
            bool extmaxFound = false;
            bool extFound = false;
            // Uses the same buffer layout as the converters, so the flush finds each point with
            // its two code arrays after it.
            List<object> blocks = new List<object>();
            double[] aN = null;
            double[] aX = null;
            double[] aY = null;
            double thickness = 0;

            while (reader.Peek() > -1)
            {
                #region read file
                if (readNewLines)
                {
                    stLine = reader.ReadLine();
                    nxLine = reader.ReadLine();
                    stLineTrim = stLine.Trim();
                    nxLineTrim = nxLine.Trim();
                    currentByte += 2;
                }
                else
                {
                    readNewLines = true; //condensed point values parameters
                }

                #region find extension
                if (nxLineTrim.CompareTo("$EXTMIN") == 0 || (nxLineTrim.CompareTo("$LIMMIN") == 0 && !extFound))
                {
                    extminFound = true;
                }
                else if (nxLineTrim.CompareTo("$EXTMAX") == 0 || (nxLineTrim.CompareTo("$LIMMAX") == 0 && !extFound))
                {
                    extmaxFound = true;
                    if (nxLineTrim.CompareTo("$EXTMAX") == 0) extFound = true;
                }
                #endregion
                #endregion

                #region find new object & transfom points
                if (stLineTrim.CompareTo("0") == 0 || nxLineTrim.CompareTo("EOF") == 0)
                {
                    #region enter/exit UCS tables
                    // Only the removeSection flag changes here, because there is no output that
                    // the ENDTAB pair could enter.
                    if (_removeUcs && previousCode.CompareTo("TABLE") == 0 && nxLineTrim.CompareTo("UCS") == 0)
                    {
                        removeSection = true;
                    }
                    else if (_removeUcs & removeSection && previousCode.CompareTo("UCS") == 0 && nxLineTrim.CompareTo("ENDTAB") == 0)
                    {
                        removeSection = false;
                    }
                    #endregion

                    #region Compute point
                    previousCode = nxLineTrim;
                    if (blocks.Count > 0)
                    {
// ReSharper disable LoopCanBeConvertedToQuery
                        for (int i = 0; i < blocks.Count; i++)
// ReSharper restore LoopCanBeConvertedToQuery
                        {
                            // Only Point entries are handled; string entries are passed over.
                            if (blocks[i].GetType() == typeof(Point))
                            {
                                Point procPoint = (Point)blocks[i];
                                if (aN != null)
                                {
                                    // Compute DXF point from OCS - apply code proposed by Autodesk
                                    ConvertFromOCS(ref procPoint, aX, aY, aN);
                                }
                                if ((procPoint.E >= _xMin && procPoint.E <= _xMax && procPoint.N >= _yMin && procPoint.N <= _yMax) || _ignoreOutsideExt)
                                {
                                    if ((procPoint.E != 0 && procPoint.N != 0) || _ignore0)
                                    {
                                        if ((Transformer.CheckSwissCoordinates(procPoint.E, procPoint.N) > -1) || _ignoreNotSwiss)
                                        {
                                            string txt = "";
                                            // Every extractor receives the same point by
                                            // reference, together with _currentObjectId and an
                                            // empty text, under the instance lock.
                                            lock(_threadLock)
                                            {
                                                foreach (DataExtractor e in extractors)
                                                {
                                                    e.Execute(ref procPoint, _currentObjectId, txt, this);
                                                }
                                            }

                                            if (i > 1 && blocks[i - 2].ToString().Trim().CompareTo("38") == 0) //thickness unsupported
                                            {
                                                blocks[i - 1] = procPoint.H.ToString();
                                            }

                                            // _procPoints counts only the points passed to the
                                            // extractors.
                                            _procPoints++;
                                        }
                                    }
                                }
                                i += 2;
                            }
                        }
                        blocks.Clear();
                    }

                    aN = null;
                    thickness = 0;
                    #endregion

                    if (nxLineTrim.CompareTo("EOF") == 0)
                    {
                        break;
                    }
                }
                else if (stLineTrim.CompareTo("5") == 0)
                {
                    // save hndle
                    hndle = nxLine.Trim();
                }
                else if (stLineTrim.CompareTo("100") == 0)
                {
                    // check unsupported data storage
                    section = nxLineTrim;
                }
                else if (stLineTrim.CompareTo("1") == 0)
                {
                    //check hndle/data mismatch
                    if (section.CompareTo("AcDbModelerGeometry") == 0 && hndle.CompareTo(previousHndle) != 0)
                    {
                        OnWarning(new WarningMessage(MessageType.FileContentError, FileProcessor.LangResx.GetString("proc_msgDxfProprietaryDataError", FileProcessor.LangCulture), null, MessageSource.Processing, "Handle '" + hndle + "'", MessageImportance.Warning, currentByte - 1)); //A3DSOLIDS
                        previousHndle = hndle;
                    }
                }
                else if (stLineTrim.CompareTo("38") == 0)
                {
                    //entity thickness
                    double.TryParse(nxLineTrim, out thickness);
                }
                #endregion

                #region check point code
                if (!removeSection)
                {
                    // ReSharper disable RedundantCheckBeforeAssignment
                    if (stLineTrim.CompareTo("10") == 0 || stLineTrim.CompareTo("11") == 0 ||
                        stLineTrim.CompareTo("12") == 0 || stLineTrim.CompareTo("13") == 0 ||
                        stLineTrim.CompareTo("14") == 0 || stLineTrim.CompareTo("15") == 0 ||
                        stLineTrim.CompareTo("16") == 0 || stLineTrim.CompareTo("17") == 0 ||
                        (stLineTrim.CompareTo("43") == 0 && section.CompareTo("AcDbHatch") == 0) || stLineTrim.CompareTo("210") == 0 //hatch point, viewport view direction
                        )
                    // ReSharper restore RedundantCheckBeforeAssignment
                    {
                        if (_currentObjectId < maxObjectsProcessed)
                        {
                            Point procPoint = null;
                            double valueE;
                            double valueN;
                            double valueH = 0;
                            string line3 = reader.ReadLine();
                            string line4 = reader.ReadLine();

                            string line3Trim = line3.Trim();
                            string line4Trim = line4.Trim();
                            string line5 = "";
                            string line6 = "";
                            string line5Trim = "";
                            string line6Trim = "";
                            currentByte += 2;
                            if (line3Trim.CompareTo("20") == 0 || line3Trim.CompareTo("21") == 0 ||
                                line3Trim.CompareTo("22") == 0 || line3Trim.CompareTo("23") == 0 ||
                                line3Trim.CompareTo("24") == 0 || line3Trim.CompareTo("25") == 0 ||
                                line3Trim.CompareTo("26") == 0 || line3Trim.CompareTo("27") == 0 ||
                                line3Trim.CompareTo("44") == 0 || line3Trim.CompareTo("220") == 0 //hatch point, viewport view direction
                                )
                            {
                                if (double.TryParse(nxLineTrim, out valueE))
                                {
                                    if (double.TryParse(line4Trim, out valueN))
                                    {
                                        if (extminFound)
                                        {
                                            _xMin = valueE;
                                            _yMin = valueN;
                                            extminFound = false;
                                        }
                                        if (extmaxFound)
                                        {
                                            _xMax = valueE;
                                            _yMax = valueN;
                                            extmaxFound = false;
                                        }

                                        #region Z Coordinate
                                        // Point ids here are the running object count, not a line
                                        // position.
                                        procPoint = new Point(_currentObjectId, valueE, valueN);
                                        line5 = reader.ReadLine();
                                        line6 = reader.ReadLine();
                                        line5Trim = line5.Trim();
                                        line6Trim = line6.Trim();
                                        currentByte += 2;

                                        //check Z format
                                        if (line5Trim.CompareTo("30") == 0 || line5Trim.CompareTo("31") == 0 ||
                                            line5Trim.CompareTo("32") == 0 || line5Trim.CompareTo("33") == 0 ||
                                            line5Trim.CompareTo("34") == 0 || line5Trim.CompareTo("35") == 0 ||
                                            line5Trim.CompareTo("36") == 0 || line5Trim.CompareTo("37") == 0 ||
                                            line5Trim.CompareTo("38") == 0 || line5Trim.CompareTo("230") == 0 //hatch point, viewport view direction
                                            )
                                        {
                                            if (double.TryParse(line6Trim, out valueH))
                                            {
                                                procPoint = new Point(_currentObjectId, valueE, valueN, valueH);
                                            }
                                        }
                                        else
                                        {
                                            readNewLines = false;
                                            if (valueH == 0 && thickness != 0) 
                                            {
                                                procPoint = new Point(_currentObjectId, valueE, valueN, thickness);
                                            }
                                        }
                                        #endregion

                                        //is geographic or not normalized axis system
                                        if (!(stLineTrim.CompareTo("210") == 0 && line3Trim.CompareTo("220") == 0) && procPoint != null)
                                        {
                                            blocks.Add(procPoint);
                                            if (readNewLines)
                                            {
                                                blocks.Add(new[] { stLine, line3, line5 });
                                                blocks.Add(new[] { nxLine, line4, line6 });
                                            }
                                            else
                                            {
                                                blocks.Add(new[] { stLine, line3 });
                                                blocks.Add(new[] { nxLine, line4 });
                                            }
                                        }
                                        else
                                        {
                                            // OCS
                                            if ((aN == null && valueE != 0) || valueN != 0 || valueH != 1)
                                            {
                                                aN = new[] { valueE, valueN, valueH };
                                                MakeNewAxes(aN, ref aX, ref aY);
                                            }
                                            blocks.Add(stLine);
                                            blocks.Add(nxLine);
                                            blocks.Add(line3);
                                            blocks.Add(line4);
                                            if (readNewLines)
                                            {
                                                blocks.Add(line5);
                                                blocks.Add(line6);
                                            }
                                        }

                                        _currentObjectId++;
                                        if (!readNewLines)
                                        {
                                            stLine = line5;
                                            nxLine = line6;
                                            stLineTrim = line5Trim;
                                            nxLineTrim = line6Trim;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                blocks.Add(stLine);
                                blocks.Add(nxLine);
                                blocks.Add(line3);
                                blocks.Add(line4);
                            }
                        }
                        else if (_currentObjectId == maxObjectsProcessed)
                        {
                            OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Processing, null, MessageImportance.Warning, currentByte));
                        }
                    }
                }
                #endregion

                preProgressState = Convert.ToInt32(Math.Floor(100d * reader.BaseStream.Position / reader.BaseStream.Length));
                if (preProgressState > prevProgressStep)
                {
                    OnProgressing(preProgressState, -1L);
                    prevProgressStep = preProgressState;
                }

                if (_doSuspend)
                {
                    while (_doSuspend && !_doAbort)
                    {
                        Thread.Sleep(2000);
                    }
                }

                if (_doAbort)
                {
                    break;
                }
            }

            #region Close all files
            // Errors on closing are ignored, and the fields are cleared afterward.
            try
            {
                reader.Close();
                if (inStream != null) inStream.Close();
            }
            catch
            {
                // ignored
            }
            reader = null;
            inStream = null;
            #endregion
        }

        #region compute OW

        /// <summary>
        /// Threshold for MakeNewAxes. A direction whose x and y parts are both below 1/64
        /// (0.015625) uses world Y as the helper axis.
        /// </summary>
        private const double ECC = 1.0 / 64.0;

        /// <summary>
        /// Builds the OCS X and Y axes from the extrusion direction N. aX is the helper axis
        /// crossed with N, and aY is N crossed with aX, both scaled to unit length; N itself is not
        /// normalised. For example, N = (0,0,-1) uses Wy and gives aX = (-1,0,0), then aY =
        /// (0,1,0).
        /// </summary>
        private static void MakeNewAxes(double[] N, ref double[] aX, ref double[] aY)
        {
            // Wx holds the world Z axis, and Wy holds the world Y axis.
            double[] Wx = { 0, 0, 1 };
            double[] Wy = { 0, 1, 0 };
            // Directions close to vertical use world Y and all others use world Z. This keeps the
            // helper axis from being parallel to N, which would give a zero-length cross product.
            if (Math.Abs(N[0]) < ECC && Math.Abs(N[1]) < ECC)
            {
                aX = CrossProduct(Wy, N);
            }
            else
            {
                aX = CrossProduct(Wx, N);
            }
            Scale2Unit(ref aX);
            aY = CrossProduct(N, aX);
            Scale2Unit(ref aY);
        }

        /// <summary>
        /// Scales v in place to length 1, so (3,0,4) becomes (0.6,0,0.8). A zero vector is left as
        /// it is.
        /// </summary>
        private static void Scale2Unit(ref double[] v)
        {
            double scale = Math.Sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2]);
            if (scale != 0)
            {
                v[0] /= scale;
                v[1] /= scale;
                v[2] /= scale;
            }
        }

        /// <summary>
        /// Returns the right-handed cross product a × b as a new array; for example, (0,1,0) ×
        /// (0,0,1) = (1,0,0).
        /// </summary>
        private static double[] CrossProduct(double[] a, double[] b)
        {
            return new[] { 
                a[1] * b[2] - a[2] * b[1],
                a[2] * b[0] - a[0] * b[2],
                a[0] * b[1] - a[1] * b[0]
            };
        }

        /// <summary>
        /// Maps a point given in the frame (aX, aY, N) to world coordinates as E·aX + N·aY + H·N,
        /// treating the three arrays as matrix columns. With aX = (-1,0,0), aY = (0,1,0) and N =
        /// (0,0,-1), the point (10, 5, 0) becomes (-10, 5, 0). Callers pass the rows instead to
        /// apply the transpose and convert back.
        /// </summary>
        private static void ConvertFromOCS(ref Point pt, double[] aX, double[] aY, double[] N)
        {
            double x = pt.E * aX[0] + pt.N * aY[0] + pt.H * N[0];
            double y = pt.E * aX[1] + pt.N * aY[1] + pt.H * N[1];
            double z = pt.E * aX[2] + pt.N * aY[2] + pt.H * N[2];
            pt.SetCoordinates(new[] { x, y, z });
        }
        #endregion
    }
}
