/*
 * Runs the external LTOP adjustment program as a transformer step and turns its output into a
 * report. Execute picks the program folder, checks that the coordinates file and ltop.exe exist,
 * and writes a .dat input through LtopSettings.ToDat. It then runs ltop.exe under a lock and waits
 * for it to finish, while a FileSystemWatcher on the .log file passes its last line on as
 * progress. Afterwards it parses the measures file into the epoch, station and session lists,
 * optionally builds a drawing from the .ipl file, writes the report and its PDF, and raises the
 * collected warnings. The two dialog methods share one lazily created MainForm, and the private
 * helpers map observation or point ordinals to file line indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.IO;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.formats;
using SourceGrid.Cells.Views;
using dortavel.geodesy.fileeditor.SpecialParsers;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
    public partial class LtopTransformer : Transformer
    {
        /// <summary>
        /// Created on the first ShowEmbeddedDialog or ShowBatchDialog call and reused after that;
        /// later calls only update the static MainForm.LangId.
        /// </summary>
        private MainForm _form;

        /// <summary>
        /// Assigned when Execute starts ltop.exe and closed once the process has exited.
        /// </summary>
        private System.Diagnostics.Process _ltopProc;

        // --------------------------------------------------------------------
        // Get/Set the LTOP settings
        // --------------------------------------------------------------------
        internal LtopSettings LtopSettings
        {
            get
            {
                // Settings live in the base TransformerSettings. The explicit cast throws
                // InvalidCastException if the base holds another settings type, while a null value
                // passes through.
                return (LtopSettings)base.TransformerSettings;
            }

            set
            {
                base.TransformerSettings = (TransformerSettings)value;
            }
        }

        // To prevent two LTOP processes running at the same time
        private object _threadLock = new object();

        // --------------------------------------------------------------------
        // Summary of the measures file
        // --------------------------------------------------------------------
        private List<MeasuresFile.EpochDefinition> _measuresEpochs = new List<MeasuresFile.EpochDefinition>();
        /// <summary>
        /// Execute replaces these lists with the measures-file parse results, or with fresh empty
        /// lists if reading or parsing throws.
        /// </summary>
        private List<MeasuresFile.TerrestrialStation> _measuresStations = new List<MeasuresFile.TerrestrialStation>();
        private List<MeasuresFile.GnssSession> _measuresSessions = new List<MeasuresFile.GnssSession>();

        /// <summary>
        /// Settings start as null. DoTransformPlanimetry and DoTransformAltimetry tolerate that,
        /// but GetInputFiles, GetDependencies and Execute dereference LtopSettings, so settings
        /// must be assigned before those are called.
        /// </summary>
        public LtopTransformer()
        {
            this.LtopSettings = null;
            // Every construction reloads the "Favorites" hashtable from the serialized settings
            // file.
            base.Favorites = Serialization.GetSettingFromFile<System.Collections.Hashtable>("Favorites");
        }

        public LtopTransformer(LtopSettings settings)
        {
            this.LtopSettings = settings;
            base.Favorites = Serialization.GetSettingFromFile<System.Collections.Hashtable>("Favorites");
        }

        public LtopTransformer(TransformerSettings settings)
        {
            // The explicit cast throws if settings is a different TransformerSettings subtype.
            this.LtopSettings = (LtopSettings)settings;
            base.Favorites = Serialization.GetSettingFromFile<System.Collections.Hashtable>("Favorites");
        }

        public override Transformer Clone()
        {
            // The parameterless constructor reloads favorites from file, and the lines below then
            // overwrite settings and favorites with this instance's values. They also carry over
            // the forced post-processing state and the pre-processing warnings.
            LtopTransformer transformer = new LtopTransformer() ;
            transformer.LtopSettings = this.LtopSettings;
            transformer.Favorites = this.Favorites;
            if (this.OnTheFlyDisabled)
                transformer.ForcePostProcessing();

            transformer.SetPreProcessingWarnings(this.PreProcessingWarnings);

            return transformer;
        }

        public override string ToString()
        {
            return "LTOP";
        }

        public override bool IsOnTheFly()
        {
            // The calculation always runs in an external process started by Execute, never point
            // by point.
            return false;
        }

        public override bool IsCalculationExternal()
        {
            return true;
        }

        public override bool DoGenerateReport()
        {
            return true;
        }

        public override bool DoOpenResultInEditor()
        {
            return true;
        }

        public override bool DoComputeDifferencesInputOutput()
        {
            return LtopSettings.GenerateDifferencesFile;
        }

        public override bool DoTransformPlanimetry()
        {
            // AdjustType index 0 is read as planimetry here and index 1 as altimetry in
            // DoTransformAltimetry. Either method returns false when the settings or the
            // adjustment configuration is null.
            return this.LtopSettings != null && this.LtopSettings.AdjustmentConfiguration != null
                && this.LtopSettings.AdjustmentConfiguration.AdjustType[0] != LtopSettings.LtopAdjustment.AdjustmentType.None;
        }

        public override bool DoTransformAltimetry()
        {
            return this.LtopSettings != null && this.LtopSettings.AdjustmentConfiguration != null
                && this.LtopSettings.AdjustmentConfiguration.AdjustType[1] != LtopSettings.LtopAdjustment.AdjustmentType.None;
        }

        /// <summary>Sets the UI Language.</summary>
        /// <param name="langId">The lang id.</param>
        public override void SetUILanguage(string langId)
        {
            MainForm.LangId = langId;
        }

        public override System.Windows.Forms.DialogResult ShowEmbeddedDialog(string langId, TransformerSettings settings, string[] availableCoordFiles, string[] availableMeasFiles,
            string[] preselectedFiles, LtopMetadata[] availableFilesMetadata, bool defaultSetingsFromMetadata, bool openParametersWindow)
        {
            if (_form == null)
            {
                // The third constructor argument is false here and true in ShowBatchDialog; once
                // the form exists, that argument is not passed again.
                _form = new MainForm(this, langId, false);
            }
            else
            {
                MainForm.LangId = langId;
            }

            // The caller's settings are installed before the files are set and the form is shown,
            // so the dialog works on them.
            this.LtopSettings = (LtopSettings)settings;

            _form.SetFiles(availableCoordFiles, availableMeasFiles, preselectedFiles);
            _form.SetAutoOpenParameters(openParametersWindow);
            System.Windows.Forms.DialogResult result = _form.ShowDialog();

            return result;
        }

        public override System.Windows.Forms.DialogResult ShowBatchDialog(string langId)
        {
            if (_form == null)
            {
                _form = new MainForm(this, langId, true);

            }
            else
            {
                MainForm.LangId = langId;
            }

            // Batch mode passes no coordinate, measures or preselected files to the form.
            _form.SetFiles(null, null, null);
            System.Windows.Forms.DialogResult result = _form.ShowDialog();

            return result;
        }

        public override string[] GetSelectedFiles()
        {
            if (_form != null)
            {
                return _form.GetSelectedFiles();
            }

            return null;
        }

        public override string[] GetInputFiles()
        {
            // Selected files come first, and the datum coordinates file is appended unless it is
            // empty or already listed. For example, selected {a.me, b.koo} with coordinates file
            // b.koo gives {a.me, b.koo}. An empty result is returned as null.
            List<string> resultFiles = new List<string>();

            string[] selectedFiles = GetSelectedFiles();
            if (selectedFiles != null && selectedFiles.Length > 0)
            {
                resultFiles.AddRange(selectedFiles);
            }

            if (this.LtopSettings.Datum.CoordinatesFilePath != null && this.LtopSettings.Datum.CoordinatesFilePath != ""
                && !resultFiles.Contains(this.LtopSettings.Datum.CoordinatesFilePath))
            {
                resultFiles.Add(this.LtopSettings.Datum.CoordinatesFilePath);
            }

            if (resultFiles.Count > 0)
            {
                return resultFiles.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Gets the dependencies.
        /// </summary>
        /// <returns></returns>
        public override List<KeyValuePair<string, string>> GetDependencies()
        {
            // Exactly one dependency is reported: the datum coordinates file path under the key
            // "CoordinatesFilePath".
            return new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("CoordinatesFilePath", this.LtopSettings.Datum.CoordinatesFilePath)
            };
        }

        public override Favorite[] GetFavorites()
        {
            // Keeps only entries whose settings type is exactly LtopSettings, since GetType
            // equality excludes subclasses. It returns null both when there are no favorites and
            // when none match.
            if (_favorites != null)
            {
                List<Favorite> favorites = new List<Favorite>();

                foreach (System.Collections.DictionaryEntry entry in _favorites)
                {
                    if (((Favorite)entry.Value).TransformerSettings.GetType() == typeof(LtopSettings))
                    {
                        favorites.Add((Favorite)entry.Value);
                    }
                }

                if (favorites.Count > 0)
                {
                    return favorites.ToArray();
                }
                else
                {
                    return null;
                }
            }

            return null;
        }

        public override void Execute(string reportFile, string drawingFile, object reportExternalData, bool ignoreWarningEvents, out Point[] newPointsObj)
        {
            object[] newAdditionalInfo = null;
            Execute(reportFile, drawingFile, reportExternalData, ignoreWarningEvents, out newPointsObj, out newAdditionalInfo);
        }

        public override void Execute(string reportFile, string drawingFile, object reportExternalData, bool ignoreWarningEvents, out Point[] newPointsObj, out object[] newAdditionalInfo)
        {
            newPointsObj = null;
            newAdditionalInfo = null;

            // Starting the process
            string exeDir = Transformer.GetInstallDir() + "bin" + Path.DirectorySeparatorChar;
            // Before that, check if ~\bin contains newer text and def_files
            if (transformer.Properties.Settings.Default.DirCommonSettings != null && transformer.Properties.Settings.Default.DirCommonSettings != "")
            {
                string comPath = Path.Combine(transformer.Properties.Settings.Default.DirCommonSettings, "bin");
                // A trailing separator is added so the common folder has the same form as the
                // default before it is passed to ltop.exe.
                if (!comPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    comPath += Path.DirectorySeparatorChar;
                }
                // The common-settings bin folder is used only when both TEXT\TEXT0.11 and
                // DEF_OPT\ltop11.def exist there; otherwise the install bin folder stays.
                if (File.Exists(Path.Combine(comPath, "TEXT" + Path.DirectorySeparatorChar + "TEXT0.11"))
                    && File.Exists(Path.Combine(comPath, "DEF_OPT" + Path.DirectorySeparatorChar + "ltop11.def")))
                {
                    exeDir = comPath;
                }
            }

            string exePath = Path.Combine(exeDir, "ltop.exe");

            // The coordinates file is checked before the executable. Each failed check raises an
            // error warning, unless warnings are ignored, and returns with both out values null.
            if (!File.Exists(LtopSettings.Datum.CoordinatesFilePath))
            {
                if (!ignoreWarningEvents)
                    base.OnExecutionWarning(new Transformer.TransformerWarningEventArgs(this, null, MessageType.FileAccessError,
                        MessageImportance.Error, MainForm.LangResx.GetString("para_msgCoordFileNotFound", MainForm.LangCulture).Replace
                        ("{FILE}", LtopSettings.Datum.CoordinatesFilePath), -1));
                return;
            }

            if (!File.Exists(exePath))
            {
                if (!ignoreWarningEvents)
                    base.OnExecutionWarning(new Transformer.TransformerWarningEventArgs(this, null, MessageType.CalculationNotPossible, 
                        MessageImportance.Error, MainForm.LangResx.GetString("para_msgLtopExeNotFound", MainForm.LangCulture),
                        -1));
                return;
            }

            // -------------------- Generating LTOP input files -------------------
            // --------------------------------------------------------------------
            string measures = LtopSettings.MeasuresFile;
            string datums = LtopSettings.Datum.CoordinatesFilePath;
            // reportExternalData must be an object array with at least two elements. Element 1 is
            // the base path for the LTOP files: for example C:\out\job.html gives C:\out\job.dat,
            // job.log, job.prn and job.ipl.
            string reportFileCleaned = ((object[])reportExternalData)[1].ToString();
            
            string datFile = Path.Combine(Path.GetDirectoryName(reportFileCleaned), Path.GetFileNameWithoutExtension(reportFileCleaned) + ".dat");
            string logFile = Path.Combine(Path.GetDirectoryName(reportFileCleaned), Path.GetFileNameWithoutExtension(reportFileCleaned) + ".log");
            string prnFile = Path.Combine(Path.GetDirectoryName(reportFileCleaned), Path.GetFileNameWithoutExtension(reportFileCleaned) + ".prn");
            string iplFile = Path.Combine(Path.GetDirectoryName(reportFileCleaned), Path.GetFileNameWithoutExtension(reportFileCleaned) + ".ipl");

            // If ToDat returns false, LTOP is not run and the else branch raises
            // para_msgLtopDatError.
            if (LtopSettings.ToDat(datFile, measures, datums, reportFileCleaned, false))
            {
                // The lock object is an instance field, so only Execute calls on this same
                // transformer instance wait for each other.
                lock (_threadLock)
                {
                    // Start process
                    string startInfo = "";
                    try
                    {
                        // FileSystemWatcher ensures updates to the LTOP progress bar
                        FileSystemWatcher logFileWatcher = new FileSystemWatcher(Path.GetDirectoryName(logFile), Path.GetFileName(logFile));
                        logFileWatcher.NotifyFilter = NotifyFilters.LastWrite;
                        logFileWatcher.Changed += new FileSystemEventHandler(logFileWatcher_Changed);
                        logFileWatcher.EnableRaisingEvents = true;

                        System.Diagnostics.ProcessStartInfo procStartInfo = new System.Diagnostics.ProcessStartInfo();
                        procStartInfo.WorkingDirectory = Path.GetDirectoryName(datFile);
                        procStartInfo.CreateNoWindow = true;
                        procStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                        procStartInfo.FileName = exePath;
                        // Only file names are passed, which relies on WorkingDirectory being the
                        // .dat folder; the .log file is in that same folder because it shares the
                        // base path. Example: -f job.dat -l job.log -e *C:\app\bin\*.
                        procStartInfo.Arguments = "-f " + Path.GetFileName(datFile) + " -l " + Path.GetFileName(logFile)
                            + " -e *" + exeDir + "*";
                        startInfo = procStartInfo.FileName + " " + procStartInfo.Arguments;
                        _ltopProc = System.Diagnostics.Process.Start(procStartInfo);
                        // Blocks the calling thread until LTOP exits.
                        _ltopProc.WaitForExit();
                        _ltopProc.Close();

                        logFileWatcher.EnableRaisingEvents = false;
                        logFileWatcher = null;
                    }
                    catch (Exception exc)
                    {
                        try
                        {
                            // Collects the message, source, stack trace and the command line into
                            // ltop_geosuite.err in the temp folder. Any failure to write it is
                            // swallowed so that the warning below is still raised.
                            string msg = exc.Message;
                            if (exc.Source != null) msg += "\n" + exc.Source;
                            if (exc.StackTrace != null) msg += "\n" + exc.StackTrace;
                            msg += "\n" + startInfo;

                            File.WriteAllText(Path.Combine(Path.GetTempPath(), "ltop_geosuite.err"), msg);
                        }
                        catch (Exception)
                        {
                        }

                        // Might have failed because the process was running for a reason that does not concern this module
                        // Even if it failed, go on and try to read the result files
                        if (!ignoreWarningEvents)
                            base.OnExecutionWarning(new Transformer.TransformerWarningEventArgs(this, null, MessageType.CalculationNotPossible, MessageImportance.Error, MainForm.LangResx.GetString("para_msgLtopExeError", MainForm.LangCulture), -1));
                    }
                }

                // -------------------- Generating the report -------------------------
                // --------------------------------------------------------------------

                FileManager measuresFile = null;
                try
                {
                    // The measures file is read with the LTOP_ME format from the ltop.xml template
                    // and then split into epochs, stations and sessions.
                    FileFormat measuresFileFormat = new FileFormat();
                    measuresFileFormat.ReadFromTemplate(Templates.GetTemplatesDir() + Path.DirectorySeparatorChar + "ltop.xml", "LTOP_ME", MainForm.LangCulture);
                    measuresFile = new FileManager(ref measuresFileFormat, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
                    measuresFile.ReadFile(LtopSettings.MeasuresFile, MainForm.LangCulture);

                    new MeasuresFile().ParseFile(ref measuresFile, out _measuresEpochs, out _measuresStations, out _measuresSessions);
                }
                catch (Exception)
                {
                    // A null measuresFile is still passed to WriteReport below.
                    measuresFile = null;
                    _measuresEpochs = new List<MeasuresFile.EpochDefinition>();
                    _measuresStations = new List<MeasuresFile.TerrestrialStation>();
                    _measuresSessions = new List<MeasuresFile.GnssSession>();
                }

                // Reports 80 percent, which comes after the value 10 sent from each log change.
                base.OnExecutionProgress(new Transformer.TransformerProgressEventArgs(this, null, null, 80, -1));

                // ----------------------------- Drawing file ---------------------------
                if (drawingFile != null)
                {
                    // The drawing is titled with the dataset name and filled from the .ipl output.
                    // Any failure only raises a warning, and the report is still written.
                    dortavel.geodesy.drawing.DrawingFile drawFile = new dortavel.geodesy.drawing.DrawingFile(drawingFile, "LTOP: " + LtopSettings.DatasetName);
                    try
                    {
                        WriteToDrawingFile(iplFile, ref drawFile);
                        dortavel.geodesy.drawing.DrawingFile.SaveToFile(drawingFile, ref drawFile);
                    }
                    catch (Exception)
                    {
                        if (!ignoreWarningEvents)
                            base.OnExecutionWarning(new Transformer.TransformerWarningEventArgs(this, null, MessageType.FileContentError,
                                MessageImportance.Warning, MainForm.LangResx.GetString("draw_msgIplParseError", MainForm.LangCulture),
                                -1));
                    }
                }

                // --------------------------------------------------------------------
                // ------------------------------ REPORT ------------------------------
                // --------------------------------------------------------------------
                bool emptyReport = !File.Exists(reportFileCleaned);
                TransformerWarningEventArgs[] warns = null;
                string[] filesForPdfTransform = null; // Contains text source for transformation to pdf. Txt files from log output.
                // The extra report goes next to the .prn file with the extension .prnx.
                string reportFileWf = Path.Combine(Path.GetDirectoryName(prnFile), Path.GetFileNameWithoutExtension(prnFile) + ".prnx"); // Wf report
                WriteReport(reportFile, reportFileWf, ref measuresFile, reportExternalData, emptyReport, out warns, out filesForPdfTransform);

                // The PDF is written beside reportFile with the same base name and the extension
                // .pdf, along with the text files returned by WriteReport.
                Transformer.ConvertHtmlDocToPdf(reportFile, Path.Combine(Path.GetDirectoryName(reportFile), Path.GetFileNameWithoutExtension(reportFile) + ".pdf"), false, filesForPdfTransform);

                // Forcing warnings collected during the report creation to appear now
                for (int i = 0; i < warns.Length; i++)
                    OnExecutionWarning(warns[i]);

                // Gnss rotation warning
                LtopSettings.LtopFunctional.GnssSessionParameters[] gnssSessions = LtopSettings.FunctionalModel.GnssSessionParam;
                // A warning is raised for each session whose trimmed east or north rotation is
                // anything other than "", "0", "-" or "/". The test compares strings, so "0.5" and
                // also "0.0" trigger it. This warning is raised without checking
                // ignoreWarningEvents.
                if (gnssSessions != null)
                {
                    for (int i = 0; i < gnssSessions.Length; i++)
                    {
                        string r_east = gnssSessions[i].RotationE.Trim();
                        string r_north = gnssSessions[i].RotationN.Trim();
                        if ((r_east.CompareTo("") != 0 && r_east.CompareTo("0") != 0 && r_east.CompareTo("-") != 0 && r_east.CompareTo("/") != 0)
                            || (r_north.CompareTo("") != 0 && r_north.CompareTo("0") != 0 && r_north.CompareTo("-") != 0 && r_north.CompareTo("/") != 0))
                        {
                            OnExecutionWarning(new Transformer.TransformerWarningEventArgs(this, null, MessageType.CalculationParameter,
                                MessageImportance.Warning, MainForm.LangResx.GetString("main_msgGnssRotEN", MainForm.LangCulture).Replace
                                ("{NAME}", gnssSessions[i].Name) ,-1));

                        }
                    }
                }

                // The .prn output is deleted after the report is written when it is not requested,
                // and any deletion error is ignored.
                if (!LtopSettings.OutputSettings.WritePrnFile)
                {
                    try
                    {
                        if (File.Exists(prnFile))
                            File.Delete(prnFile);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else
            {
                if (!ignoreWarningEvents)
                    OnExecutionWarning(new Transformer.TransformerWarningEventArgs(this, null, MessageType.FileAccessError, MessageImportance.Error,
                        MainForm.LangResx.GetString("para_msgLtopDatError", MainForm.LangCulture), -1));
            }
        }

        /// <summary>
        /// Copy a full directory with its sub-directories
        /// </summary>
        /// <param name="sourceDirName"></param>
        /// <param name="destDirName"></param>
        /// <param name="copySubDirs"></param>
        private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Throws DirectoryNotFoundException when the source folder is missing and creates the
            // destination folder if needed.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirName);
            }

            // Get the subdirectories for the specified directory.
            DirectoryInfo[] dirs = dir.GetDirectories();

            // If the destination directory doesn't exist, create it.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                // Overwrite is false, so an existing file of the same name in the destination
                // makes CopyTo throw IOException.
                file.CopyTo(temppath, false);
            }

            // If copying subdirectories, copy them and their contents to new location. 
            if (copySubDirs)
            {
                // Each subfolder is copied by a recursive call with the same flag, so the whole
                // tree is copied.
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        /// <summary>
        /// Read log file and update progress bar
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void logFileWatcher_Changed(object source, FileSystemEventArgs e)
        {
            try
            {
                // The whole log is reread on each change and only its last line is sent, with the
                // value 10. FileSystemWatcher raises this event on a thread-pool thread. Any read
                // failure, including an empty log whose last-line index becomes -1, is written
                // through Output.WriteError and not rethrown.
                string[] fileContent = File.ReadAllLines(e.FullPath);
                OnExecutionProgress(new Transformer.TransformerProgressEventArgs(this, null, fileContent[fileContent.Length - 1], 10, -1));
            }
            catch (Exception ex)
            {
                Output.WriteError(true, ex.Message, ex.StackTrace);
            }
        }

        private int[] GetFileLinesFromContent(ref FileManager fileman, string lineTypeName, string lineContent)
        {
            // Thin wrapper that forwards to FileManager.FindLine with a line type and content.
            return fileman.FindLine(lineTypeName, lineContent);
        }

        private int[] GetFileLinesFromContent(ref FileManager fileman, string lineTypeName, string[] attrNames, object[] attrValues)
        {
            // Thin wrapper that forwards to FileManager.FindLine with parallel arrays of attribute
            // names and values.
            return fileman.FindLine(lineTypeName, attrNames, attrValues);
        }

        /// <summary>
        /// Returns the file line of a given type
        /// </summary>
        /// <param name="searchedObsNum">line of "TerrestrialObservation" or "GnssObservation"</param>
        /// <returns></returns>
        private int GetFileLineFromObsNum(ref FileManager fileman, int searchedObsNum)
        {
            // searchedObsNum is 1-based and counts only TerrestrialObservation and GnssObservation
            // lines. For example, with line types [Header, TerrestrialObservation, Comment,
            // GnssObservation] and a target of 2, the result is line index 3. It returns -1 for
            // values below 1, for values past the last observation, or on any exception.
            if (searchedObsNum < 1)
                return -1;

            try
            {
                int curObsNum = 0;
                for (int i = 0; i < fileman.GetLinesCount(); i++)
                {
                    string curType = fileman.GetLineType(i);
                    if (curType.CompareTo("TerrestrialObservation") == 0 || curType.CompareTo("GnssObservation") == 0)
                    {
                        curObsNum++;
                        if (curObsNum == searchedObsNum)
                        {
                            return i;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return -1;
        }

        private int GetFileLineFromKooNum(ref FileManager fileman, int searchedPtNum)
        {
            // Works the same way but counts only "coordinate" lines: a 1-based point ordinal gives
            // a line index, or -1.
            if (searchedPtNum < 1)
                return -1;

            try
            {
                int curPtNum = 0;
                for (int i = 0; i < fileman.GetLinesCount(); i++)
                {
                    string curType = fileman.GetLineType(i);
                    if (curType.CompareTo("coordinate") == 0)
                    {
                        curPtNum++;
                        if (curPtNum == searchedPtNum)
                        {
                            return i;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return -1;
        }

        /// <summary>
        /// Get the name of the point for each file row
        /// </summary>
        /// <param name="fileman"></param>
        /// <param name="lineId"></param>
        /// <returns></returns>
        private string GetName(ref FileManager fileman, int lineId)
        {
            try
            {
                fileman.GetLineType(lineId);

                string name = (string)fileman.GetAttribute(lineId, "Name");
                string pointType = (string)fileman.GetAttribute(lineId, "Type");

                // The name is padded to 10 characters before the type is appended, and trailing
                // spaces are trimmed. For example, "P12" with type "B" gives "P12       B", and
                // "P12" with a null type gives "P12". A null name throws, and the catch turns that
                // into "".
                if (pointType != null)
                    name = name.PadRight(10) + pointType;

                return name.TrimEnd();
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
