using System;
using System.IO;
using System.Collections.Generic;

namespace dortavel.geodesy.geosuite.transformer.formats
{
    /// <summary>
    /// GeoSuite binary formatted point list file
    /// </summary>
    public class GeoSuiteBinaryFile : GenericFile
    {
        public GeoSuiteBinaryFile(string filename, FileFormatInfo format, object[] formatOptions)
            : base(filename, format, formatOptions)
        {
            _filename = filename;
            _format = format;
            _formatOptions = formatOptions;
        }

        #region Overriden methods

        internal override void PostProcess(ref Transformer transformer, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
        {
            // Do standard initial actions
            base.PostProcess(ref transformer, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);

            FileStream fileStrmIn = null;
            FileStream fileStrmOut = null;
            BinaryReader binReader = null;
            BinaryWriter binWriter = null;
            FileStream fileStrmDifferences = null;
            StreamWriter diffWriter = null;

            // First pass: transform points
            string idStr;
            int lastProgressPercent = 0;

            // Open input file
            fileStrmIn = new FileStream(_filename, FileMode.Open, FileAccess.Read, FileShare.Read);
            // Open output file and assign binary writer
            fileStrmOut = new FileStream(outputfile, FileMode.Create, FileAccess.Write, FileShare.None);
            // Open a binary reader on input file stream
            binReader = new BinaryReader(fileStrmIn, System.Text.Encoding.Unicode);
            // Open a binary writer on output file stream
            binWriter = new BinaryWriter(fileStrmOut, System.Text.Encoding.Unicode);

            // If differences file output is required, open the differences output stream
            if (differencesfile != null) {
                try {
                    fileStrmDifferences = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
                    diffWriter = new StreamWriter(fileStrmDifferences, System.Text.Encoding.Unicode);
                }
                catch (Exception ex) {
                    // A differences file that cannot be opened does not stop the run. Clearing the
                    // name turns off every later differences step.
                    differencesfile = null;	// Avoid further actions
                }
            }

            // Get da Data
            //
            // Read header and cpy identifier
            string identifier = binReader.ReadString();
            // Read the file generation ID
            float fID = binReader.ReadSingle();
            // Write file headers
            binWriter.Write(identifier);
            // The identifier string and the float id are copied unchanged, so the output keeps the
            // input header layout.
            binWriter.Write(fID);
            // Counter of read entities
            int pointentities = 0;

            //
            // Iterate the whole data input file
            //
            Point oPt = null;
            double dx = 0.0;
            double dy = 0.0;
            double dz = 0.0;
            // Prepare an internal list of points for in-place results
            List<Point> origPoints = new List<Point>();
            // Loops while the reader can still peek a character; each record is read as a
            // length-prefixed Unicode id string followed by three doubles (E, N, H). A truncated
            // trailing record makes ReadString or ReadDouble throw rather than end the loop.
            while (binReader.PeekChar() > -1) {
                // Id
                idStr = binReader.ReadString();
                // Get next point
                dx = binReader.ReadDouble();
                dy = binReader.ReadDouble();
                dz = binReader.ReadDouble();
                // If differences file has assigned we need to copy original points
                Point tmpPt = new Point(idStr, dx, dy, dz);
                // Original points are kept only when differences are wanted, because the second
                // pass needs them to compute result minus original for each index.
                if (differencesfile != null) {
                    origPoints.Add(tmpPt);
                }

                // Execute transformation, if object number is less than max objects processed to show
                if (_currentObjectId < maxObjectsProcessed) {
                    transformer.Execute(tmpPt, _currentObjectId, false, out oPt);
                    _procPoints++;							// 1 point done
                }
                else {
                    // The warning is raised once, on the first point over the limit; later points
                    // are skipped without another message.
                    if (_currentObjectId == maxObjectsProcessed) {
                        // Indicate the warning message into the log window
                        OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Processing, null, MessageImportance.Error, _currentObjectId));
                    }
                }
                pointentities++;

                // Increase object info
                _currentObjectId++;

                // Progress messaging is done only when a multiple of 1% is calculated
                int newProgressPercent = Convert.ToInt32(Math.Floor((double)(100 * binReader.BaseStream.Position * progressPercentFactor / (2 * binReader.BaseStream.Length))));
                if (newProgressPercent > lastProgressPercent) {
                    OnProgressing(newProgressPercent);
                    lastProgressPercent = newProgressPercent;
                }
                // Check for possible suspended process
                if (_doSuspend) {
                    // Waits while suspended. Setting abort also ends the wait, so cancelling works
                    // on a paused run.
                    while (_doSuspend && !_doAbort) {
                        // Wait for 2 seconds
                        System.Threading.Thread.Sleep(2000);
                    }
                }
                // Check for possible abortion
                if (_doAbort) {
                    break;
                }
            }

            // Close files
            try {
                // Closing errors are swallowed so that the final transformation still runs.
                binReader.Close();
                fileStrmIn.Close();
            }
            catch { } // Do nothing
            // Reset objects
            binReader = null;
            fileStrmIn = null;

            // Invoke last transformation to get processed results
            Point[] results = null;
            // Exposed while the final run executes, then cleared as soon as it returns.
            _currentTransformer = transformer;
            // Called once after all points are queued, so results for the whole file come back
            // together along with the report and drawing. The input is already closed here, but
            // the output writer stays open for the second pass.
            transformer.Execute(reportfile, drawingfile, new string[] { _filename, outputfile }, 
                false, 
                out results);
            _currentTransformer = null;

            // Reset objectid variable to evaluate critical objects
            _currentObjectId = 0;

            // Second pass: Write points and possible report messages
            lastProgressPercent = 0;
            // Second pass writes in read order using the index i, so results must line up one to
            // one with the points read in the first pass. When results is null no point is
            // written, and the output file is deleted below.
            for (int i = 0; i < pointentities; i++) {
                Point recordedPt = new Point();

                if (results != null) {
                    if (_currentObjectId < maxObjectsProcessed) {
                        // Points at or past maxObjectsProcessed keep an empty Point, so they are
                        // still written to the output but get no line in the differences file.
                        recordedPt = results[i];
                        // Save differences, if required
                        if (differencesfile != null) {
                            diffWriter.WriteLine(i.ToString() + ";" +
                                                origPoints[i].E.ToString() + ";" +
                                                origPoints[i].N.ToString() + ";" +
                                                origPoints[i].H.ToString() + ";" +
                                                (results[i].E - origPoints[i].E).ToString() + ";" +
                                                (results[i].N - origPoints[i].N).ToString() + ";" +
                                                (results[i].H - origPoints[i].H).ToString());
                        }
                    }
                    // Write results
                    binWriter.Write(recordedPt.Id.ToString());
                    binWriter.Write(recordedPt.E);
                    binWriter.Write(recordedPt.N);
                    binWriter.Write(recordedPt.H);
                }
                
                // Increase object info
                _currentObjectId++;

                // Progress messaging: passes from 50% to 100%
                int newProgressPercent = 50 + Convert.ToInt32(Math.Floor((double)(((double)i+1)*50*progressPercentFactor / pointentities)));
                if (newProgressPercent > lastProgressPercent) {
                    OnProgressing(newProgressPercent);
                    lastProgressPercent = newProgressPercent;
                }
                // Check for possible suspended process
                if (_doSuspend) {
                    while (_doSuspend && !_doAbort) {
                        // Wait for 2 seconds
                        System.Threading.Thread.Sleep(2000);
                    }
                }
                // Check for possible abortion
                if (_doAbort) {
                    break;
                }
            }
            // Close files
            try {
                binWriter.Close();
                fileStrmOut.Close();            
                if (diffWriter != null) diffWriter.Close();
                if (fileStrmDifferences != null) fileStrmDifferences.Close();
            }
            catch { } // Do nothing
            // Reset objects
            fileStrmOut = null;
            binWriter = null;
            diffWriter = null;
            fileStrmDifferences = null;
            
            // Delete file if the process has been interrupted
            if (results == null) {
                if (File.Exists(outputfile)) {
                    try {
                        File.Delete(outputfile);
                    }
                    catch (Exception ex) { } // Do nothing
                }
            }
        }

        /// <summary>
        /// Single pass: each point goes through every transformer in list order and is written at
        /// once, so no points are held in memory.
        /// </summary>
        internal override void ProcessOnTheFly(ref List<Transformer> transformers, string outputfile, string reportfile, string differencesfile, string drawingfile, double progressPercentFactor, int maxObjectsProcessed)
        {
            // Do standard initial actions
            base.ProcessOnTheFly(ref transformers, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);

            FileStream fileStrmIn = null;
            FileStream fileStrmOut = null;
            BinaryReader binReader = null;
            BinaryWriter binWriter = null;
            FileStream fileStrmDifferences = null;
            StreamWriter diffWriter = null;

            string idStr;
            // Open input file
            fileStrmIn = new FileStream(_filename, FileMode.Open, FileAccess.Read, FileShare.Read);
            // Open output file and assign binary writer
            fileStrmOut = new FileStream(outputfile, FileMode.Create, FileAccess.Write, FileShare.None);
            // Open a binary reader on input file stream
            binReader = new BinaryReader(fileStrmIn, System.Text.Encoding.Unicode);
            // Open a binary writer on output file stream
            binWriter = new BinaryWriter(fileStrmOut, System.Text.Encoding.Unicode);

            // If differences file output is required, open the differences output stream
            if (differencesfile != null) {
                try {
                    fileStrmDifferences = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
                    diffWriter = new StreamWriter(fileStrmDifferences, System.Text.Encoding.Unicode);
                }
                catch (Exception ex) {
                    differencesfile = null;	// Avoid further actions
                }
            }

            // Get da Data
            //
            // Read header and cpy identifier
            string identifier = binReader.ReadString();
            // Read the file generation ID
            float fID = binReader.ReadSingle();
            // Write file headers
            binWriter.Write(identifier);
            binWriter.Write(fID);

            // Iterate the whole data input file
            //
            int lastProgressPercent = 0;
            // Read data
            double dx = 0.0;
            double dy = 0.0;
            double dz = 0.0;
            while (binReader.PeekChar() > -1) {
                // Id
                idStr = binReader.ReadString();
                // Get next point
                dx = binReader.ReadDouble();
                dy = binReader.ReadDouble();
                dz = binReader.ReadDouble();
                Point tmpPt = new Point(idStr, dx, dy, dz);

                if (_currentObjectId < maxObjectsProcessed) {
                    // Execute transformers
                    for (int i = 0; i < transformers.Count; i++) {
                        // Each transformer gets the previous transformer's output, so the list
                        // order sets the chain order.
                        transformers[i].Execute(tmpPt,
                                                _currentObjectId,
                                                false,
                                                out tmpPt);
                    }
                    // Save differences, if required
                    if (differencesfile != null) {
                        // Differences are taken against the raw values read from the file and
                        // after all transformers have run. Unlike the two-pass version, this line
                        // is keyed by the point id, not by the index.
                        diffWriter.WriteLine(idStr + ";" +
                                             dx.ToString() + ";" +
                                             dy.ToString() + ";" +
                                             dz.ToString() + ";" +
                                             (tmpPt.E - dx).ToString() + ";" +
                                             (tmpPt.N - dy).ToString() + ";" +
                                             (tmpPt.H - dz).ToString());
                    }

                    _procPoints++;							// 1 point done
                }
                else {
                    if (_currentObjectId == maxObjectsProcessed) {
                        // Indicate the warning message into the log window
                        OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Processing, null, MessageImportance.Error, _currentObjectId));
                    }
                }

                // Write results
                if (tmpPt != null) {
                    binWriter.Write(tmpPt.Id.ToString());
                    binWriter.Write(tmpPt.E);
                    binWriter.Write(tmpPt.N);
                    binWriter.Write(tmpPt.H);
                }

                // Increase object info
                _currentObjectId++;

                // Progress messaging is done only when a multiple of 1% is calculated
                int newProgressPercent = Convert.ToInt32(Math.Floor((double)(100 * binReader.BaseStream.Position * progressPercentFactor / binReader.BaseStream.Length)));
                if (newProgressPercent > lastProgressPercent) {
                    OnProgressing(newProgressPercent);
                    lastProgressPercent = newProgressPercent;
                }
                // Check for possible suspended process
                if (_doSuspend) {
                    while (_doSuspend && !_doAbort) {
                        // Wait for 2 seconds
                        System.Threading.Thread.Sleep(2000);
                    }
                }
                // Check for possible abortion
                if (_doAbort) {
                    break;
                }
            }

            // Execute last transformation to get processed data
            if (drawingfile != null || reportfile != null) {
                Point[] results = null;
                for (int i = 0; i < transformers.Count; i++) {
                    transformers[i].Execute(reportfile,
                                            drawingfile,
                                            new object[] { _filename, outputfile, _procPoints },
                                            false,
                                            out results);
                }
            }

            // Close files
            try {
                binReader.Close();
                binWriter.Close();
                fileStrmIn.Close();
                fileStrmOut.Close();
                if (diffWriter != null) diffWriter.Close();
                if (fileStrmDifferences != null) fileStrmDifferences.Close();
            }
            catch { } // Do nothing
            // Reset objects
            binReader = null;
            binWriter = null;
            fileStrmIn = null;
            fileStrmOut = null;
            diffWriter = null;
            fileStrmDifferences = null;
        }

        /// <summary>
        /// Read-only pass that hands each point to every extractor. There is no output file and no
        /// progress factor.
        /// </summary>
        internal override void ProcessOnTheFly(ref List<DataExtractor> extractors, int maxObjectsProcessed)
        {
            FileStream fileStrmIn = null;
            BinaryReader binReader = null;

            // Do standard initial actions
            base.ProcessOnTheFly(ref extractors, maxObjectsProcessed);

            // Open input file
            fileStrmIn = new FileStream(_filename, FileMode.Open, FileAccess.Read, FileShare.Read);
            // Open a binary reader on input file stream
            binReader = new BinaryReader(fileStrmIn, System.Text.Encoding.Unicode);

            // Get da Data
            //
            // Skip identifier and fileid
            binReader.ReadString();
            // The header is read only to move past it.
            binReader.ReadSingle();

            // Iterate the whole data input file
            //
            // Read data
            string idStr;
            int lastProgressPercent = 0;
            double dx = 0.0;
            double dy = 0.0;
            double dz = 0.0;
            while (binReader.PeekChar() > -1) {
                // Id
                idStr = binReader.ReadString();
                // Get next point
                dx = binReader.ReadDouble();
                dy = binReader.ReadDouble();
                dz = binReader.ReadDouble();
                Point tmpPt = new Point(idStr, dx, dy, dz);

                if (_currentObjectId < maxObjectsProcessed) {
                    // Execute extractors
                    string key = "";
                    foreach (DataExtractor extractor in extractors) {
                        // The extractors share one point by reference, so a change made by one is
                        // seen by the next.
                        extractor.Execute(ref tmpPt, _currentObjectId, key, this);
                    }
                    _procPoints++;							// 1 point done
                }
                else {
                    if (_currentObjectId == maxObjectsProcessed) {
                        // Indicate the warning message into the log window
                        OnWarning(new WarningMessage(MessageType.SoftwareLimitation, FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()), null, MessageSource.Processing, null, MessageImportance.Error, _currentObjectId));
                    }
                }
                
                // Increase object info
                _currentObjectId++;

                // Progress messaging is done only when a multiple of 1% is calculated
                int newProgressPercent = Convert.ToInt32(Math.Floor((double)(100 * binReader.BaseStream.Position) / binReader.BaseStream.Length));
                if (newProgressPercent > lastProgressPercent) {
                    OnProgressing(newProgressPercent);
                    lastProgressPercent = newProgressPercent;
                }
                // Check for possible suspended process
                if (_doSuspend) {
                    while (_doSuspend && !_doAbort) {
                        // Wait for 2 seconds
                        System.Threading.Thread.Sleep(2000);
                    }
                }
                // Check for possible abortion
                if (_doAbort) {
                    break;
                }
            }

            // Close files
            try {
                binReader.Close();
                fileStrmIn.Close();
            }
            catch { } // Do nothing
            // Reset objects
            binReader = null;
            fileStrmIn = null;
        }

        #endregion
    }
}
