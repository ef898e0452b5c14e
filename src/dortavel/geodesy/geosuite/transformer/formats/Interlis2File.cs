/*
 * Transforms or extracts the coordinates of INTERLIS 2 data through GeoPackage databases.
 * PostProcess copies the input to the output path, opens that copy as a GeoPackage and sends every
 * point of every geometry column to one transformer. It then runs the transformer's batch step and
 * writes the returned points back in the same order, so its two passes must visit geometries
 * identically. The transformer overload of ProcessOnTheFly imports the INTERLIS file into a
 * temporary GeoPackage with ili2gpkg under java, pushes each point through the transformer chain,
 * writes the geometries back table by table and exports the result to the output file. The
 * extractor overload opens the input path itself as a GeoPackage and hands each point to every
 * extractor; all loops share _currentObjectId, _procPoints, the suspend and abort flags and one
 * lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using dortavel.geodesy.parsers.geopackage;
using dortavel.geodesy.parsers.geopackage.Geometry;
using System.Diagnostics;
using System.Threading;

namespace dortavel.geodesy.geosuite.transformer.formats
{
    using Geometry = dortavel.geodesy.parsers.geopackage.Geometry;

    /// <summary>
    /// Interlis2File - represents a INTERLIS file that may contain one or many transformable geometries
    /// and attributes.
    /// </summary>
    public class Interlis2File : GenericFile
    {
        /// <summary>
        /// Per-instance lock held while one geometry's points are read, transformed and written
        /// back, in every processing loop below.
        /// </summary>
        private Object _threadLock = new Object();

        /// <summary>
        /// Defaults to CRLF, the same value ReadLineAndDetectLineTerminator starts from before it
        /// sees a terminator.
        /// </summary>
        protected String lineTerminator = "\r\n";

        /// <summary>
        /// Hands the arguments to the base constructor and also assigns _filename, _format and
        /// _formatOptions here; every processing method reads _filename as the input path.
        /// </summary>
        public Interlis2File(String filename, FileFormatInfo format, Object[] formatOptions)
            : base(filename, format, formatOptions)
        {
            _filename = filename;
            _format = format;
            _formatOptions = formatOptions;
        }

        /// <summary>
        /// Works in two passes over one dictionary of geometries: the first feeds points one at a
        /// time to the transformer, and the batch Execute then returns all results. The second pass
        /// reads those results by a running point offset and stores them in the geometries. The
        /// first pass fills the first half of the progress range and the second pass fills the
        /// other half, both scaled by progressPercentFactor. Geometries past maxObjectsProcessed
        /// are counted but their points are neither sent nor written.
        /// </summary>
        internal override void PostProcess(ref Transformer transformer, String outputfile, String reportfile, String differencesfile, String drawingfile, Double progressPercentFactor, int maxObjectsProcessed)
        {
            base.PostProcess(ref transformer, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);

            // check output reference system
            String unit;
            // -1 means the output reference system could not be determined; the method reports an
            // error and stops before any file is copied or written.
            int outRefId = transformer.GetOutputReferenceSystemId(out unit);
            if (outRefId == -1)
            {
                OnWarning(new WarningMessage(MessageType.MetadataError, FileProcessor.LangResx.GetString("proc_msgOutputRefSysError", FileProcessor.LangCulture), null,
                    MessageSource.Processing, null, MessageImportance.Error, -1));
                return;
            }
            else
            {
                // For reference system id 4258 a unit other than "°" only raises a warning, and
                // processing goes on.
                if ((outRefId == 4258) && (unit != "°"))
                {
                    OnWarning(new WarningMessage(MessageType.MetadataError, FileProcessor.LangResx.GetString("proc_msgOutputRefSysWarningDegrees", FileProcessor.LangCulture), null,
                        MessageSource.Processing, null, MessageImportance.Error, -1));
                }
            }

            // copy input file to output file
            try
            {
                // This File.Copy overload does not overwrite, so an existing output file throws,
                // is reported as a write error and ends the method.
                File.Copy(_filename, outputfile);
            }
            catch (Exception)
            {
                OnWarning(new WarningMessage(MessageType.FileAccessError, FileProcessor.LangResx.GetString("proc_msgFileWritingError", FileProcessor.LangCulture).Replace("{FILE}", Path.GetFileName(outputfile)), _filename,
                    MessageSource.Processing, null, MessageImportance.Error, -1));
                return;
            }

            // prepare reading of input file
            FileStream fsDiff = null;
            StreamWriter swDiff = null;
            if (differencesfile != null)
            {
                try
                {
                    // FileMode.Create truncates an existing difference file; FileShare.Read lets
                    // other readers open it while it is written as UTF-16 (Encoding.Unicode).
                    fsDiff = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
                    swDiff = new StreamWriter(fsDiff, Encoding.Unicode);
                }
                catch (Exception)
                {
                    // Every later difference write checks differencesfile for null, so clearing it
                    // here turns all of them off without further flags.
                    differencesfile = null; // cancel creation of difference file, since no write access is given
                }
            }

            // read input file
            int objCtr = 0;
            // Keys are fresh string arrays compared by reference, so Add never sees a duplicate
            // key; both passes enumerate this same unchanged dictionary.
            Dictionary<String[], Geometry.Geometry[]> geoms = new Dictionary<String[], Geometry.Geometry[]>();
            GpkgGeometryColumn[] geometryColumns = null;
            Point outpoint = null;
            _currentObjectId = 0;
            _procPoints = 0;
            int oldprogress = 0;
            GeoPackage gpkg = null;
            // The GeoPackage is opened on the copied output file, so every SetGeometries call
            // changes the copy and leaves the input untouched.
            try
            {
                // read GeoPackage database ==============================
                gpkg = new GeoPackage(outputfile);
                // Maps each table to its primary key column for the write-back; if two geometry
                // columns share a table, Add throws ArgumentException, and the outer catch ends
                // the run with a console message.
                Dictionary<string, GpkgPrimaryKey> colname = new Dictionary<string, GpkgPrimaryKey>();
                List<string> tablenames = new List<string>();
                geometryColumns = gpkg.GetGeometryColumns();
                for (int geom = 0; geom < geometryColumns.Length; geom++)
                {
                    // The primary key is fetched per table and passed to GetGeometries along with
                    // the table and column names.
                    GpkgPrimaryKey pkcol = gpkg.GetPrimaryKeyColumn(geometryColumns[geom].TableName);
                    colname.Add(geometryColumns[geom].TableName, pkcol);
                    tablenames.Add(geometryColumns[geom].TableName);
                    geoms.Add(new string[] { geometryColumns[geom].TableName, geometryColumns[geom].ColumnName },
                        gpkg.GetGeometries(geometryColumns[geom].TableName, geometryColumns[geom].ColumnName, pkcol));
                    Console.WriteLine("READ: " + geom + ": " + geometryColumns[geom].TableName + " / " + geometryColumns[geom].ColumnName);
                }

                foreach (KeyValuePair<string[], Geometry.Geometry[]> kvp in geoms)
                {
                    Geometry.Geometry[] currentGeoms = kvp.Value;
                    if (currentGeoms != null)
                    {
                        for (int geoid = 0; geoid < currentGeoms.Length; geoid++)
                        {
                            // With maxObjectsProcessed = 100, objects 0 to 99 are transformed,
                            // object 100 raises the one evaluation message, and later objects are
                            // only counted.
                            if (_currentObjectId < maxObjectsProcessed)
                            {
                                lock (_threadLock)
                                {
                                    Coordinate[] coords = currentGeoms[geoid].GetCoordinates();
                                    if (coords != null)
                                    {
                                        for (int _p = 0; _p < coords.Length; _p++)
                                        {
                                            Point outP = null;
                                            // A NaN height marks a 2D coordinate, so the point is
                                            // built without a height.
                                            if (double.IsNaN(coords[_p].Z))
                                            {
                                                outP = new Point(coords[_p].X, coords[_p].Y);
                                            }
                                            else
                                            {
                                                outP = new Point(coords[_p].X, coords[_p].Y, coords[_p].Z);
                                            }
                                            // The out value is not read in this pass; the second
                                            // pass takes results from the batch array at the same
                                            // running position, so the order of these calls fixes
                                            // where each point ends up.
                                            transformer.Execute(outP, _procPoints, false, out outpoint);
                                            _procPoints++;
                                        }
                                    }
                                    else
                                    {
                                        OnWarning(new WarningMessage(MessageType.FileAccessError, null, null,
                                            MessageSource.Processing, null, MessageImportance.Error, objCtr - 1));
                                    }
                                }
                            }
                            else if (_currentObjectId == maxObjectsProcessed)
                            {
                                OnWarning(new WarningMessage(MessageType.OperationSuccessfull,
                                    FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()),
                                    null, MessageSource.Processing, null, MessageImportance.Error, _currentObjectId));
                            }
                            // Counts skipped objects as well, so the limit check and the
                            // evaluation message use one numbering across all columns.
                            _currentObjectId++;

                            // increase progress bar
                            int progress = Convert.ToInt32((Convert.ToInt32(Math.Floor(100.0 * ((double)geoid / (double)currentGeoms.Length)) *
                                Math.Floor((((double)objCtr + 1.0) / (double)geoms.Count))) * progressPercentFactor / 2.0));
                            // The second factor is floor((objCtr+1)/count), which is 0 until the
                            // last column; e.g. with 2 columns, geoid 5 of 10 in the last column
                            // gives 50 * 1 * factor / 2 = 25 for factor 1. Only rises are
                            // reported.
                            if (progress > oldprogress)
                            {
                                OnProgressing(progress);
                                oldprogress = progress;
                            }

                            // suspend processing thread
                            if (_doSuspend)
                            {
                                // Polls every 2 seconds until the suspend flag clears or an abort
                                // is requested.
                                while ((_doSuspend) && (!_doAbort))
                                {
                                    System.Threading.Thread.Sleep(2000);
                                }
                            }

                            // abort processing
                            if (_doAbort)
                            {
                                // Leaves only the loop over this column's geometries; objCtr still
                                // increments and the foreach moves to the next column.
                                break;
                            }
                        }
                    }

                    // objCtr counts dictionary entries (geometry columns) and feeds the progress
                    // factor above.
                    objCtr++;
                }

                // prepare log files, etc. by running transformation, but do not use the output
                Point[] transformedPoints = null;
                // _currentTransformer is set only while the batch call runs and is cleared right
                // after it returns.
                _currentTransformer = transformer;
                // Produces the report and drawing files and returns transformedPoints, which the
                // second pass indexes by cumulative point count.
                transformer.Execute(reportfile, drawingfile, new String[] { _filename, outputfile }, false, out transformedPoints);
                _currentTransformer = null;

                // Reset so the second pass numbers objects and applies the limit exactly as the
                // first pass did.
                _currentObjectId = 0;

                // write output file
                try
                {
                    // Running offset into transformedPoints; it advances only for geometries
                    // within the limit, matching the points sent in the first pass.
                    double oCount = 0;
                    foreach (KeyValuePair<string[], Geometry.Geometry[]> kvp in geoms)
                    {
                        Geometry.Geometry[] _currGeoms = kvp.Value;
                        if (_currGeoms != null)
                        {
                            for (int geoid = 0; geoid < _currGeoms.Length; geoid++)
                            {
                                if (_currentObjectId < maxObjectsProcessed)
                                {
                                    lock (_threadLock)
                                    {
                                        Coordinate[] coords = null;
                                        // Original coordinates are needed only to write
                                        // differences, so they are read only when a difference
                                        // file is open.
                                        if (differencesfile != null)
                                        {
                                            coords = _currGeoms[geoid].GetCoordinates();
                                        }
                                        // NumPoints sets how many results this geometry takes from
                                        // transformedPoints starting at oCount.
                                        int numPoints = _currGeoms[geoid].NumPoints;
                                        List<Coordinate> tocor = new List<Coordinate>();
                                        for (int _p = 0; _p < numPoints; _p++)
                                        {
                                            Coordinate tc;
                                            // The dimension of each transformed point, not of the
                                            // source coordinate, decides whether the new
                                            // coordinate has a height.
                                            if (transformedPoints[(int)oCount + _p].GetDimension() == Dimension.PositionAndHeight_3D)
                                            {
                                                tc = new Coordinate(transformedPoints[(int)oCount + _p].E, transformedPoints[(int)oCount + _p].N, transformedPoints[(int)oCount + _p].H);
                                            }
                                            else
                                            {
                                                tc = new Coordinate(transformedPoints[(int)oCount + _p].E, transformedPoints[(int)oCount + _p].N);
                                            }
                                            tocor.Add(tc);
                                            // log difference file
                                            if (differencesfile != null)
                                            {
                                                // One line per point: 1-based number;X;Y;Z;dE;dN;dH,
                                                // with 0.0 for a missing height. E.g. X=100, Y=200,
                                                // no Z, transformed to E=101.5, N=199 gives
                                                // "1;100;200;0.0;1.5;-1;0.0". Numbers use the
                                                // current culture's format.
                                                swDiff.WriteLine(((int)oCount + _p + 1).ToString() + ";" +
                                                    coords[_p].X.ToString() + ";" + coords[_p].Y.ToString() + ";" +
                                                    (Double.IsNaN(coords[_p].Z) ? "0.0" : coords[_p].Z.ToString()) + ";" +
                                                    (transformedPoints[(int)oCount + _p].E - coords[_p].X).ToString() + ";" + (transformedPoints[(int)oCount + _p].N - coords[_p].Y).ToString() + ";" +
                                                    (Double.IsNaN(coords[_p].Z) ? "0.0" : (transformedPoints[(int)oCount + _p].H - coords[_p].Z).ToString()));
                                            }
                                        }
                                        // Moves the offset past this geometry's points, so the
                                        // next geometry reads its own block of results.
                                        oCount += numPoints;
                                        // A geometry with no points keeps its coordinates
                                        // unchanged.
                                        if (tocor.Count > 0)
                                        {
                                            _currGeoms[geoid].SetCoordinates(tocor.ToArray());
                                        }
                                    }
                                }
                                else if (_currentObjectId == maxObjectsProcessed)
                                {
                                    OnWarning(new WarningMessage(MessageType.OperationSuccessfull,
                                        FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()),
                                        null, MessageSource.Processing, null, MessageImportance.Error, _currentObjectId));
                                }
                                _currentObjectId++;

                                // increase progress bar
                                int percentDone = Convert.ToInt32(Math.Floor(100.0 * (double)oCount / transformedPoints.Length));
                                // Second half of the range: e.g. 300 of 1200 points done gives
                                // percentDone 25, and 50 + Convert.ToInt32(12.5) = 50 + 12 = 62
                                // for factor 1, because Convert rounds halves to even.
                                int progress = 50 + Convert.ToInt32(percentDone * progressPercentFactor / 2.0);
                                if (progress > oldprogress)
                                {
                                    OnProgressing(progress);
                                    oldprogress = progress;
                                }

                                // suspend processing thread
                                if (_doSuspend)
                                {
                                    while ((_doSuspend) && (!_doAbort))
                                    {
                                        System.Threading.Thread.Sleep(2000);
                                    }
                                }

                                // abort processing
                                if (_doAbort)
                                {
                                    break;
                                }
                            }
                            // Writes the whole column back by table, geometry column and primary
                            // key column name; this also runs after an abort break, so the
                            // geometries already changed in that column are saved.
                            gpkg.SetGeometries(kvp.Key[0], kvp.Key[1], colname[kvp.Key[0]].ColumnName, _currGeoms, true);
                        }

                        // Kept in step with the first pass; the second pass does not use objCtr in
                        // its progress.
                        objCtr++;
                    }
                }
                catch (Exception writeEx)
                {
                    // Any failure while writing is reported as a write error. The outer catch then
                    // ends the run, so the run skips the final 100% progress.
                    OnWarning(new WarningMessage(MessageType.FileAccessError, FileProcessor.LangResx.GetString("proc_msgFileWritingError", FileProcessor.LangCulture).Replace("{FILE}", Path.GetFileName(outputfile)), _filename,
                        MessageSource.Processing, null, MessageImportance.Error, -1));
                    throw new IOException(outputfile, writeEx);
                }

                // progress to 100 %
                OnProgressing(Convert.ToInt32(100.0 * progressPercentFactor));
            }
            catch (Exception ex)
            {
                // Failures while reading, transforming or writing end the run with only a console
                // message; the difference file is still closed below.
                Console.WriteLine(ex.Message);
            }
            finally
            {
                gpkg = null;
            }

            // catch errors when closing
            try
            {
                // Flush pushes buffered text into the stream before the FileStream is closed;
                // errors while closing are ignored.
                if (swDiff != null)
                {
                    swDiff.Flush();
                }
                if (fsDiff != null)
                {
                    fsDiff.Close();
                }
            }
            catch { }
            swDiff = null;
            fsDiff = null;
            // Releases the geometry arrays before the method returns.
            geoms.Clear();
            geoms = null;
        }

        /// <summary>
        /// Runs a chain of transformers over INTERLIS data in three steps: ili2gpkg imports the
        /// input into a temporary GeoPackage (0 to 20 %), each column's points are transformed and
        /// written back (20 to 80 % for factor 1), and ili2gpkg exports the GeoPackage to
        /// outputfile. Unlike PostProcess, each point's result is known at once, so one pass
        /// suffices.
        /// </summary>
        internal override void ProcessOnTheFly(ref List<Transformer> transformers, String outputfile, String reportfile, String differencesfile, String drawingfile, Double progressPercentFactor, int maxObjectsProcessed)
        {
            base.ProcessOnTheFly(ref transformers, outputfile, reportfile, differencesfile, drawingfile, progressPercentFactor, maxObjectsProcessed);

            // check output reference system of the transformers once
            bool info_already_flagged = false;
            String unit;
            // Every transformer is checked; any -1 stops the method before java is started, while
            // the degree warning is raised at most once.
            foreach (Transformer _transformer in transformers)
            {
                int outRefId = _transformer.GetOutputReferenceSystemId(out unit);
                if (outRefId == -1)
                {
                    OnWarning(new WarningMessage(MessageType.MetadataError, FileProcessor.LangResx.GetString("proc_msgOutputRefSysError", FileProcessor.LangCulture), null,
                        MessageSource.Processing, null, MessageImportance.Error, -1));
                    return;
                }
                else
                {
                    if ((outRefId == 4258) && (unit != "°") && !info_already_flagged)
                    {
                        OnWarning(new WarningMessage(MessageType.MetadataError, FileProcessor.LangResx.GetString("proc_msgOutputRefSysWarningDegrees", FileProcessor.LangCulture), null,
                            MessageSource.Processing, null, MessageImportance.Error, -1));
                        info_already_flagged = true;
                    }
                }
            }

            // Looking for Java version (major & minor) first
            // The transformer requires at least Java 1.6
            float minimum_java_version_required = (float)1.6;
            // FindJavaVersion is compared as a float against 1.6; a lower value reports the
            // required version and stops before anything is written.
            if (Transformer.FindJavaVersion() < minimum_java_version_required)
            {
                OnWarning(new WarningMessage(MessageType.FileAccessError, FileProcessor.LangResx.GetString("proc_msgJavaError", FileProcessor.LangCulture).Replace("\\n", "\n").Replace("{VERSION}", minimum_java_version_required.ToString()), _filename,
                    MessageSource.Processing, null, MessageImportance.Error, -1));
                return;
            }
            else
            {
                // the ili2gpkg library is required by the (fixed) second function (for the import and the export operations)
                string jarFile = Transformer.GetInstallDir() + @"bin" + Path.DirectorySeparatorChar + @"ili2gpkg.jar";
                // GetTempFileName creates an empty file and returns its path; ili2gpkg uses it as
                // the GeoPackage and writes its log next to it with ".log" appended.
                String tempfile = Path.GetTempFileName();
                /*
                    IMPORT: 'java.exe -jar ili2gpkg.jar --import --dbfile [your_geopackage_filename] [intrelis_filename]
                    EXPORT: 'java.exe -jar ili2gpkg.jar --export --models DM01AV --dbfile [your_geopackage_filename] [intrelis_filename]
                 */
                string arguments = "--import --dbfile \"" + tempfile + "\" --log \"" + tempfile + ".log\" \"" + _filename + "\"";
                // "java" is resolved by the operating system; the working directory is the input
                // file's folder.
                Process javaTool = new Process();
                javaTool.StartInfo.FileName = "java";
                javaTool.StartInfo.WorkingDirectory = Path.GetDirectoryName(_filename);
                javaTool.StartInfo.Arguments = "-jar \"" + jarFile + "\" " + arguments;
                // Only standard error is redirected, because its text is searched for error lines
                // below; UseShellExecute must be false for redirection.
                javaTool.StartInfo.RedirectStandardError = true;
                javaTool.StartInfo.UseShellExecute = false;
                javaTool.Start();
                string errorMessage = "";
                try
                {
                    // Standard error is read to its end before WaitForExit so the child cannot
                    // block on a full pipe while this thread waits for it to exit.
                    errorMessage = javaTool.StandardError.ReadToEnd();
                }
                catch (Exception e) { }
                javaTool.WaitForExit();
                // Failure is a non-zero exit code or a lowercased error text containing a line
                // that starts with "error: " after a CRLF.
                if ((javaTool.ExitCode != 0) || (errorMessage.ToLower().Contains("\r\nerror: ")))
                {
                    OnWarning(new WarningMessage(MessageType.CalculationNotPossible, FileProcessor.LangResx.GetString("proc_msgInterlisToolError", FileProcessor.LangCulture).Replace("\\n", "\n").Replace("{NAME}", "ili2gpkg").Replace("{FILE}", "GeoPackage"),
                        _filename, MessageSource.Processing, null, MessageImportance.Error, -1));
                    String[] messages = errorMessage.Split('\n');
                    for (int m = 0; m < messages.Length; m++)
                    {
                        // E.g. "Error: model not found\r" becomes "ili2gpkg error: model not
                        // found": the 7-character prefix is cut off and the trailing CR trimmed.
                        if (messages[m].ToLower().StartsWith("error: "))
                        {
                            OnWarning(new WarningMessage(MessageType.CalculationNotPossible, "ili2gpkg error: " + messages[m].Substring(7).TrimEnd('\r'),
                                _filename, MessageSource.Processing, null, MessageImportance.Error, -1));
                        }
                    }
                    return;
                }

                // The import is done; 20 is reported as a fixed value, not scaled by
                // progressPercentFactor.
                OnProgressing(20);

                // suspend processing thread
                if (_doSuspend)
                {
                    // Waits out a suspend; an abort requested meanwhile skips the transformation
                    // and export through the checks below.
                    while ((_doSuspend) && (!_doAbort))
                    {
                        System.Threading.Thread.Sleep(2000);
                    }
                }

                // prepare reading GeoPackage
                FileStream fsDiff = null;
                StreamWriter swDiff = null;
                if (differencesfile != null)
                {
                    try
                    {
                        fsDiff = new FileStream(differencesfile, FileMode.Create, FileAccess.Write, FileShare.Read);
                        swDiff = new StreamWriter(fsDiff, Encoding.Unicode);
                    }
                    catch (Exception)
                    {
                        differencesfile = null; // cancel creation of difference file, since no write access is given
                    }
                }
                // Set only when reading or writing the GeoPackage fails; it blocks the export and
                // the final 100 %.
                bool processingFailed = false;
                if (!_doAbort)
                {
                    int objCtr = 0;
                    _currentObjectId = 0;
                    _procPoints = 0;
                    int oldprogress = 0;
                    GeoPackage gpkg = null;
                    try
                    {
                        // read GeoPackage database ==============================
                        gpkg = new GeoPackage(tempfile);
                        Dictionary<string, GpkgPrimaryKey> colname = new Dictionary<string, GpkgPrimaryKey>();
                        List<string> tablenames = new List<string>();
                        GpkgGeometryColumn[] geometryColumns = gpkg.GetGeometryColumns();
                        for (int geom = 0; geom < geometryColumns.Length; geom++)
                        {
                            GpkgPrimaryKey pkcol = gpkg.GetPrimaryKeyColumn(geometryColumns[geom].TableName);
                            colname.Add(geometryColumns[geom].TableName, pkcol);
                            tablenames.Add(geometryColumns[geom].TableName);
                            // Each column is read, transformed and written back before the next
                            // one is read, so only one column's geometries are held at a time.
                            Geometry.Geometry[] currentGeoms =  gpkg.GetGeometries(geometryColumns[geom].TableName, geometryColumns[geom].ColumnName, pkcol);
                            Console.WriteLine("READ: " + geom + ": " + geometryColumns[geom].TableName + " / " + geometryColumns[geom].ColumnName);
                            if (currentGeoms != null)
                            {
                                for (int geoid = 0; geoid < currentGeoms.Length; geoid++)
                                {
                                    if (_currentObjectId < maxObjectsProcessed)
                                    {
                                        lock (_threadLock)
                                        {
                                            Coordinate[] coords = currentGeoms[geoid].GetCoordinates();
                                            if (coords != null)
                                            {
                                                int numPoints = currentGeoms[geoid].NumPoints;
                                                List<Coordinate> tocor = new List<Coordinate>();
                                                for (int _p = 0; _p < coords.Length; _p++)
                                                {
                                                    Point outP = null;
                                                    if (double.IsNaN(coords[_p].Z))
                                                    {
                                                        outP = new Point(coords[_p].X, coords[_p].Y);
                                                    }
                                                    else
                                                    {
                                                        outP = new Point(coords[_p].X, coords[_p].Y, coords[_p].Z);
                                                    }
                                                    // Each transformer's output becomes the next one's
                                                    // input through the same variable, so the point that
                                                    // is written is the result of the whole chain.
                                                    for (int i = 0; i < transformers.Count; i++)
                                                    {
                                                        transformers[i].Execute(outP, _procPoints, false, out outP);
                                                    }
                                                    // Incremented before the difference line, so
                                                    // difference numbers start at 1.
                                                    _procPoints++;
                                                    Coordinate tc = null;
                                                    if (outP.GetDimension() == Dimension.PositionAndHeight_3D)
                                                    {
                                                        tc = new Coordinate(outP.E, outP.N, outP.H);
                                                    }
                                                    else
                                                    {
                                                        tc = new Coordinate(outP.E, outP.N);
                                                    }
                                                    tocor.Add(tc);

                                                    if (differencesfile != null)
                                                    {
                                                        swDiff.WriteLine((_procPoints).ToString() + ";" +
                                                            coords[_p].X.ToString() + ";" + coords[_p].Y.ToString() + ";" +
                                                            (Double.IsNaN(coords[_p].Z) ? "0.0" : coords[_p].Z.ToString()) + ";" +
                                                            (outP.E - coords[_p].X).ToString() + ";" + (outP.N - coords[_p].Y).ToString() + ";" +
                                                            (Double.IsNaN(coords[_p].Z) ? "0.0" : (outP.H - coords[_p].Z).ToString()));
                                                    }
                                                }
                                                if (tocor.Count > 0)
                                                {
                                                    currentGeoms[geoid].SetCoordinates(tocor.ToArray());
                                                }
                                            }
                                            else
                                            {
                                                OnWarning(new WarningMessage(MessageType.FileAccessError, null, null,
                                                    MessageSource.Processing, null, MessageImportance.Error, objCtr - 1));
                                            }
                                        }
                                    }
                                    else if (_currentObjectId == maxObjectsProcessed)
                                    {
                                        OnWarning(new WarningMessage(MessageType.OperationSuccessfull,
                                            FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()),
                                            null, MessageSource.Processing, null, MessageImportance.Error, _currentObjectId));
                                    }
                                    _currentObjectId++;

                                    // increase progress bar
                                    int progr = Convert.ToInt32(Math.Floor(100.0 * ((double)geoid / (double)currentGeoms.Length)) *
                                        Math.Floor((((double)geom + 1.0) / (double)geometryColumns.Length)));
                                    // With geometryColumns.Length columns, floor((geom+1)/Length)
                                    // is 0 until the last column; there geoid 5 of 10 gives progr
                                    // 50 and progress 20 + 0.6*50 = 50 for factor 1, and the range
                                    // ends below 80.
                                    int progress = Convert.ToInt32(20.0 + 0.6 * progr * progressPercentFactor);
                                    if (progress > oldprogress)
                                    {
                                        OnProgressing(progress);
                                        oldprogress = progress;
                                    }

                                    // suspend processing thread
                                    if (_doSuspend)
                                    {
                                        while ((_doSuspend) && (!_doAbort))
                                        {
                                            System.Threading.Thread.Sleep(2000);
                                        }
                                    }

                                    // abort processing
                                    if (_doAbort)
                                    {
                                        break;
                                    }
                                }
                                // Saves this column right after its loop, including after an abort
                                // break, by table, geometry column and primary key column name.
                                gpkg.SetGeometries(geometryColumns[geom].TableName, geometryColumns[geom].ColumnName, colname[geometryColumns[geom].TableName].ColumnName, currentGeoms, true);
                            }

                            objCtr++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The message goes to the console and to the warning handler;
                        // processingFailed then stops the export.
                        Console.WriteLine(ex.Message);
                        OnWarning(new WarningMessage(MessageType.FileAccessError, ex.Message,
                            _filename, MessageSource.Processing, null, MessageImportance.Error, -1));
                        processingFailed = true;
                    }
                    finally
                    {
                        gpkg = null;
                    }

                    // try to create report and drawing files
                    if ((drawingfile != null) || (reportfile != null))
                    {
                        // Report and drawing files are made by each transformer in turn, given the
                        // input name, output name and point count; this runs even when processing
                        // failed, but not after an abort before this block.
                        Point[] unusedPoints = null;
                        for (int i = 0; i < transformers.Count; i++)
                        {
                            transformers[i].Execute(reportfile, drawingfile, new Object[] { _filename, outputfile, _procPoints }, false, out unusedPoints);
                        }
                    }
                }

                // don't do reverse transformation if the thread was aborted before
                if (!_doAbort && !processingFailed)
                {
                    // reverse transformation
                    arguments = "--export --models DM01AV --dbfile \"" + tempfile + "\" \"" + outputfile + "\"";
                    // Exports with the DM01AV model into outputfile; standard error is not
                    // redirected here, so only the exit code decides success.
                    javaTool = new Process();
                    javaTool.StartInfo.FileName = "java";
                    javaTool.StartInfo.WorkingDirectory = Path.GetDirectoryName(_filename);
                    javaTool.StartInfo.Arguments = "-jar \"" + jarFile + "\" " + arguments;
                    javaTool.Start();
                    javaTool.WaitForExit();
                    if (javaTool.ExitCode != 0)
                    {
                        OnWarning(new WarningMessage(MessageType.CalculationNotPossible, FileProcessor.LangResx.GetString("proc_msgInterlisToolError", FileProcessor.LangCulture).Replace("\\n", "\n").Replace("{NAME}", "ili2gpkg").Replace("{FILE}", "INTERLIS2"),
                            _filename, MessageSource.Import, null, MessageImportance.Error, -1));
                        return;
                    }
                }

                // An aborted run still reports 100 unless processing failed.
                if (!processingFailed)
                {
                    OnProgressing(100);
                }
                // catch errors when closing
                try
                {
                    if (swDiff != null)
                    {
                        swDiff.Flush();
                    }
                    if (fsDiff != null)
                    {
                        fsDiff.Close();
                    }
                }
                catch { }
                swDiff = null;
                fsDiff = null;
                try
                {
                    // The temporary GeoPackage is removed last; a failed delete is ignored.
                    File.Delete(tempfile);
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the input path itself as a GeoPackage and gives each point of each geometry column
        /// to every extractor, with the same object limit, suspend and abort handling as the
        /// transformer methods but without progress reports or write-back.
        /// </summary>
        internal override void ProcessOnTheFly(ref List<DataExtractor> extractors, int maxObjectsProcessed)
        {
            base.ProcessOnTheFly(ref extractors, maxObjectsProcessed);

            int objCtr = 0;
            // Keyed by table name, so two geometry columns in one table make colname.Add throw
            // first and end the run through the catch below.
            Dictionary<string, Geometry.Geometry[]> geoms = new Dictionary<string, Geometry.Geometry[]>();
            GpkgGeometryColumn[] geometryColumns = null;
            _currentObjectId = 0;
            _procPoints = 0;
            GeoPackage gpkg = null;
            try
            {
                // read GeoPackage database ==============================
                gpkg = new GeoPackage(_filename);
                Dictionary<string, GpkgPrimaryKey> colname = new Dictionary<string, GpkgPrimaryKey>();
                List<string> tablenames = new List<string>();
                geometryColumns = gpkg.GetGeometryColumns();
                for (int geom = 0; geom < geometryColumns.Length; geom++)
                {
                    GpkgPrimaryKey pkcol = gpkg.GetPrimaryKeyColumn(geometryColumns[geom].TableName);
                    colname.Add(geometryColumns[geom].TableName, pkcol);
                    tablenames.Add(geometryColumns[geom].TableName);
                    geoms.Add(geometryColumns[geom].TableName, gpkg.GetGeometries(geometryColumns[geom].TableName, geometryColumns[geom].ColumnName, pkcol));
                    Console.WriteLine("READ: " + geom + ": " + geometryColumns[geom].TableName + " / " + geometryColumns[geom].ColumnName);
                }

                foreach (KeyValuePair<string, Geometry.Geometry[]> kvp in geoms)
                {
                    Geometry.Geometry[] currentGeoms = kvp.Value;
                    if (currentGeoms != null)
                    {
                        for (int geoid = 0; geoid < currentGeoms.Length; geoid++)
                        {
                            if (_currentObjectId < maxObjectsProcessed)
                            {
                                lock (_threadLock)
                                {
                                    Coordinate[] coords = currentGeoms[geoid].GetCoordinates();
                                    if (coords != null)
                                    {
                                        int numPoints = currentGeoms[geoid].NumPoints;
                                        List<Coordinate> tocor = new List<Coordinate>();
                                        for (int _p = 0; _p < coords.Length; _p++)
                                        {
                                            Point outP = null;
                                            if (double.IsNaN(coords[_p].Z))
                                            {
                                                outP = new Point(coords[_p].X, coords[_p].Y);
                                            }
                                            else
                                            {
                                                outP = new Point(coords[_p].X, coords[_p].Y, coords[_p].Z);
                                            }
                                            foreach (DataExtractor extractor in extractors)
                                            {
                                                // Each extractor gets the point by reference, the
                                                // current object id, the 1-based point number as
                                                // text and this file; a point replaced by one
                                                // extractor is what the next one receives.
                                                extractor.Execute(ref outP, _currentObjectId, (_procPoints + 1).ToString(), this);
                                            }
                                            _procPoints++;
                                        }
                                    }
                                    else
                                    {
                                        OnWarning(new WarningMessage(MessageType.FileAccessError, null, null,
                                            MessageSource.Processing, null, MessageImportance.Error, objCtr - 1));
                                    }
                                }
                            }
                            else if (_currentObjectId == maxObjectsProcessed)
                            {
                                OnWarning(new WarningMessage(MessageType.OperationSuccessfull,
                                    FileProcessor.LangResx.GetString("proc_msgEvaluation", FileProcessor.LangCulture).Replace("{NUMBER}", maxObjectsProcessed.ToString()),
                                    null, MessageSource.Processing, null, MessageImportance.Error, _currentObjectId));
                            }
                            _currentObjectId++;

                            // suspend processing thread
                            if (_doSuspend)
                            {
                                while ((_doSuspend) && (!_doAbort))
                                {
                                    System.Threading.Thread.Sleep(2000);
                                }
                            }

                            // abort processing
                            if (_doAbort)
                            {
                                break;
                            }
                        }
                    }

                    objCtr++;
                }
            }
            catch (Exception ex)
            {
                // Failures are printed to the console only; the extractors keep whatever they had
                // received so far.
                Console.WriteLine(ex.Message);
            }
            finally
            {
                gpkg = null;
            }

            geoms.Clear();
            geoms = null;
        }

        /// <summary>
        /// Reads one character at a time and stops at LF, CR or CRLF, consuming the LF of a CRLF.
        /// For "ab\r\ncd" it returns "ab" and then "cd". At the end of the stream it returns "",
        /// the same as an empty line.
        /// </summary>
        private static String ReadLine(StreamReader sr)
        {
            int tokenValue;
            String lineString = "";
            while (sr.Peek() >= 0)
            {
                tokenValue = sr.Read();
                if (tokenValue == 10)
                {
                    // linefeed (UNIX LF)
                    return lineString;
                }
                else if (tokenValue == 13)
                {
                    // carriage return (MAC CR), eventually followed by linefeed (WIN CRLF)
                    if (sr.Peek() == 10)
                    {
                        tokenValue = sr.Read();
                    }
                    return lineString;
                }
                // Each character is appended to a new string, so long lines are rebuilt once per
                // character.
                lineString += ((char)tokenValue).ToString();
            }
            return lineString;
        }

        /// <summary>
        /// Works like ReadLine but also reports which terminator ended the line: "\n", "\r" or
        /// "\r\n". When the stream ends without a terminator, the out value stays "\r\n"; e.g.
        /// "ab\rcd" yields "ab" with "\r", then "cd" with "\r\n".
        /// </summary>
        private static String ReadLineAndDetectLineTerminator(StreamReader sr, out String lineTerminator)
        {
            int tokenValue;
            String lineString = "";
            lineTerminator = "\r\n";
            while (sr.Peek() >= 0)
            {
                tokenValue = sr.Read();
                if (tokenValue == 10)
                {
                    // linefeed (UNIX LF)
                    lineTerminator = "\n";
                    return lineString;
                }
                else if (tokenValue == 13)
                {
                    // carriage return (MAC CR), eventually followed by linefeed (WIN CRLF)
                    if (sr.Peek() == 10)
                    {
                        lineTerminator = "\r\n";
                        tokenValue = sr.Read();
                    }
                    else
                    {
                        lineTerminator = "\r";
                    }
                    return lineString;
                }
                lineString += ((char)tokenValue).ToString();
            }
            return lineString;
        }
    }
}
