/*
 * Runs a levelling adjustment through the external lnaus.exe. Execute first works out every input
 * and output file path, then copies the inputs into an output directory, writes an option file
 * there and starts the executable with that directory as its working directory. Afterwards it
 * converts the protocol and fascicle outputs to HTML. It reads defaults from LnausSettings and
 * from the main window's option grid, and writes the resolved paths back into the settings and
 * into a separate file list that feeds the option file, so both must be kept in step.
 * ParseResultFile turns the height result file into difference records, and WriteDifferencesFile
 * builds on it to write them as semicolon-separated lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Globalization;

using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.formats;
using SourceGrid;

namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    /// <summary>
    /// class to perform the levelling adjustment (LNAUS) transformation, inherits from TrasformAdapter
    /// </summary>
    public partial class LnausTransformer : TransformAdapter, TransformAbstract
    {
        #region methods
        /// <summary>
        /// method to execute the external levelling adjuster (program LNAUS)
        /// </summary>
        /// <param name="reportFile">file the html output files are copied to</param>
        /// <param name="drawingFile">not used here</param>
        /// <param name="reportExternalData">passed: array containing: input file name [0], destionation directory [1]</param>
        /// <param name="ignoreWarningEvents">if true no windows with warnings are displayed</param>
        /// <param name="newPointsObj">not used here</param>
        /// <param name="newAdditionalInfo">not used here</param>
        public override void Execute(string reportFile, string drawingFile, object reportExternalData, bool ignoreWarningEvents, out dortavel.geodesy.geosuite.transformer.Point[] newPointsObj,
            out object[] newAdditionalInfo)
        {
            // Path of the measurement file taken from reportExternalData[0]; it drives where
            // existing input files are looked for.
            string inputFile;
            // Each *Dest variable starts as the default path from the settings and is overwritten
            // with the path that was actually resolved, which may be in the input directory, the
            // output directory or the default location.
            string optionFileDest, topoFileDest, calZFileDest, levTestFileDest, measFileDest, gridMeasFileDest, measLnausFileDest, interpolFileDest, fascFileDest, processFileDest, measProtFileDest, plotFileDest, resultFileDest;
            // File list handed to WriteOptionFile; its entries, not those in optPar.Files, are
            // what end up in the option file read by lnaus.exe.
            LnausSettings.LnausFiles fileList;

            // This transformation produces no points or extra info, so both out parameters stay
            // null on every return path.
            newPointsObj = null;
            newAdditionalInfo = null;
            // Hole Default-Parameter-File-Daten
            LnausSettings optPar = this.LnausSettings;

            // Verzeichnis mit den LNAUS-Programmen
            string instDir = Transformer.GetInstallDir() + "bin" + System.IO.Path.DirectorySeparatorChar;
            // check existance of lnaus.exe
            string strExeFile = Transformer.GetInstallDir() + "bin" + System.IO.Path.DirectorySeparatorChar + "lnaus.exe";
            // ------------------------------------------------------
            // Handle export, Variablen initialisieren
            // ------------------------------------------------------
            SourceGrid.Grid optGrid = null;
            // Option file window of the main form; it stays null when no such window is open.
            GridEdit optFileWin = null;
            // Kept outside the try so the catch and every later warning can pass it to
            // TranslateTextUI.
            MainForm mainWin = null;
            try
            {
                // A failed cast or a null window ends up in the catch below and aborts the run
                // before any file is touched.
                mainWin = (MainForm)this.GetWindow();
                optFileWin = mainWin.GridOptionFileWindow;
                // Without an option window the grid stays null, and the grid lookups below fall
                // back to settings defaults whenever they return null.
                if (optFileWin != null)
                {
                    optGrid = optFileWin.Grid;
                }
                // Clears the _mainWin field; mainWin, the local copy, is what the rest of the
                // method uses.
                _mainWin = null;
            }
            catch (Exception ex)
            {
                // Error is written to the output log and raised as a warning even when
                // ignoreWarningEvents is set, because this point comes before that flag is first
                // checked.
                Output.WriteError(true, ex.Message, ex.StackTrace);
                // The warning text is a translated message with the exception message appended
                // after a newline.
                OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.CalculationNotPossible, MessageImportance.Error,
                    MainWindowBase.TranslateTextUI(mainWin, "para_msgLnausExeError") + "\n " + ex.Message, -1));
                // Nothing has been created yet, so returning here leaves no files behind.
                return;
            }
            // Hole Messdatei-Dateinamen aus Übergabeparameter
            inputFile = ((object[])reportExternalData)[0].ToString();
            // Optionen-File
            optionFileDest = optPar.Files.OptionFile;
            //Topology file
            topoFileDest = optPar.Files.TopologyFile;
            // calibr file
            calZFileDest = optPar.Files.CalibrLevelPoleFile;
            // levelling tests file
            levTestFileDest = optPar.Files.LevelTestsFile;
            // Mess-Auswahl-Datei
            measFileDest = optPar.Files.MeasSelFile;
            // Mess-Auswahl-Datei
            measLnausFileDest = optPar.Files.MeasSelFileLnaus;
            // local Top measurements file
            gridMeasFileDest = optPar.Files.LtopMeasFile;
            // interpolation file
            interpolFileDest = optPar.Files.InterpolFile;
            // Faszikel-Datei
            fascFileDest = optPar.Files.FascicleFile;
            // Log-Datei
            processFileDest = optPar.Files.ProcessFile;
            // Protokoll-Datei
            measProtFileDest = optPar.Files.MeasureProtFile;
            // Ausgleich-Datei
            plotFileDest = optPar.Files.PlotFile;
            // externer Daten-Ausgleich-Datei
            resultFileDest = optPar.Files.ResultFile;

            // Dateiliste anlegen
            fileList = new LnausSettings.LnausFiles();
            // directory pointing to the measurement file
            string destDir1 = System.IO.Path.GetDirectoryName(inputFile);
            // directory for output files
            string destDir2 = System.IO.Path.GetDirectoryName(((object[])reportExternalData)[1].ToString());
            // output Optionen-File
            string newOptionFileDest = System.IO.Path.Combine(destDir2, Path.GetFileName(optionFileDest));

            // ------------------------------------------------------
            // measurement file
            // ------------------------------------------------------
            fileList.InputFile = inputFile;
            // Stored in the shared settings as well as in the file list, so later steps can read
            // it from either.
            optPar.Files.InputFile = inputFile;
            // topology file from the measurement directory or default
            // ------------------------------------------------------
            topoFileDest = System.IO.Path.Combine(destDir1, Path.GetFileName(topoFileDest));
            // A topology file with the default name next to the measurement file takes precedence;
            // for example, input "D:\m\a.dat" and default "net.top" check "D:\m\net.top" first.
            if (!File.Exists(topoFileDest))
            {
                // to be defaulted
                topoFileDest = optPar.Files.TopologyFile; // default topo file
            }
            // Both the settings and the file list receive the same chosen topology path.
            optPar.Files.TopologyFile = topoFileDest;
            fileList.TopologyFile = topoFileDest;

            // calibration z-file from the measurement directory, default or to be created
            // ------------------------------------------------------
            calZFileDest = System.IO.Path.Combine(destDir1, Path.GetFileName(calZFileDest));
            // Calibration file chosen in three steps: the input directory, then the default path,
            // then a path in the output directory where the file is generated later.
            if (File.Exists(calZFileDest))
            {
                // Only in this branch is the settings entry updated; in the other two it keeps the
                // default path.
                fileList.CalibrLevelPoleFile = calZFileDest;
                optPar.Files.CalibrLevelPoleFile = calZFileDest;
            } 
            else if (File.Exists(optPar.Files.CalibrLevelPoleFile))
            {
                // calZFileDest becomes the default path, so the copy step below copies it from
                // there.
                calZFileDest = optPar.Files.CalibrLevelPoleFile; // default cal Z file
                // The file list gets the default path here; the copy step below places a copy of
                // this file in the output directory.
                fileList.CalibrLevelPoleFile = calZFileDest;
            }
            else { 
                // to be created
                fileList.CalibrLevelPoleFile = System.IO.Path.Combine(destDir2, Path.GetFileName(calZFileDest));
            }

            // levelling test file from the measurement directory or default
            // ------------------------------------------------------
            levTestFileDest = System.IO.Path.Combine(destDir1, Path.GetFileName(levTestFileDest));
            // Same rule as the topology file: a file next to the measurement file wins, otherwise
            // the default path is used.
            if (!File.Exists(levTestFileDest)) {
                // to be defaulted
                levTestFileDest = optPar.Files.LevelTestsFile; // default tst file
            }
            // Settings and file list both receive the level test path that was chosen.
            optPar.Files.LevelTestsFile = levTestFileDest;
            // The file list carries this path into the option file.
            fileList.LevelTestsFile = levTestFileDest;

            // compose mmis list file name (from VAT-file) - for measurement selection file
            // ------------------------------------------------------
            optPar.Files.MeasSelFile = System.IO.Path.Combine(destDir1, Path.GetFileName(measFileDest));
            // The extension test is case-sensitive and needs the option grid; when it holds, the
            // file name is replaced by the grid's ISEL value while the default's directory is
            // kept.
            if (Path.GetExtension(measFileDest) == ".fas" && optGrid != null)
            {
                // uses as measuerement selection the $$MMIS string in the fascicle file (parameter "ISEL")
                string isel = optPar.GetValueFromGrid(optGrid, "ISEL", 1, 2); 
                measFileDest = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(measFileDest), isel);
            }
            // The file list keeps the default or ISEL-derived path, whereas
            // optPar.Files.MeasSelFile above was set to the input directory.
            fileList.MeasSelFile = measFileDest;
            // When SelectionType is 0 or less, MeasSelFileLnaus keeps its default in the settings
            // and is not set on the file list here.
            if (optPar.AdjustmentSettings.SelectionType > 0) // file to be updated
            {
                // measurement selection file
                measLnausFileDest = System.IO.Path.Combine(destDir1, Path.GetFileName(measLnausFileDest));
                // Settings and file list both point to the selection file in the input directory.
                optPar.Files.MeasSelFileLnaus = measLnausFileDest;
                fileList.MeasSelFileLnaus = measLnausFileDest;
            }
            // local top measurements file
            string gridMeasFile = optPar.GetValueFromGrid(optGrid, "LTOPM", 1, 2);
            // A null result keeps the default's file name.
            if(gridMeasFile == null) {
                gridMeasFile = System.IO.Path.GetFileName(gridMeasFileDest);
            }
            // The measurement file always goes to the output directory, whichever name was chosen.
            gridMeasFileDest = System.IO.Path.Combine(destDir2, gridMeasFile);
            // Settings receive the output directory path of the measurement file.
            optPar.Files.LtopMeasFile = gridMeasFileDest;

            // interpolation file
            string interpolFile = optPar.GetValueFromGrid(optGrid, "DATF", 1, 2);
            // A null result keeps the default's file name.
            if(interpolFile == null) {
                interpolFile = System.IO.Path.GetFileName(interpolFileDest);
            }
            // InterpolAltType 1 places the interpolation file in the output directory; every other
            // value looks for it in the input directory.
            if (optPar.AdjustmentSettings.InterpolAltType == 1) // interpolation file to be entered by the user
            {
                // Output directory path for the interpolation file.
                interpolFileDest = System.IO.Path.Combine(destDir2, interpolFile);
            } 
            else  // interpolation file has been created ->
            {
                // Input directory path for the interpolation file.
                interpolFileDest = System.IO.Path.Combine(destDir1, interpolFile);
            }
            // The settings keep this location, while the file list later always points the
            // interpolation file into the output directory.
            optPar.Files.InterpolFile = interpolFileDest;

            // Ausgabedateien
            // Faszikel-File
            string faszFile = optPar.GetValueFromGrid(optGrid, "FASZ", 1, 2);
            // A null result keeps the default's file name.
            if(faszFile == null) {
                faszFile = System.IO.Path.GetFileName(fascFileDest);
            }
            // Fascicle output always goes to the output directory.
            fascFileDest = System.IO.Path.Combine(destDir2, faszFile);
            // Settings receive the fascicle output path.
            optPar.Files.FascicleFile = fascFileDest;

            // Process log name; its directory and name also set up the file watcher below.
            string procFile = optPar.GetValueFromGrid(optGrid, "LOG", 1, 2);
            // A null result keeps the default's file name.
            if(procFile == null) {
                procFile = System.IO.Path.GetFileName(processFileDest);
            }
            // The process log goes to the output directory.
            processFileDest = System.IO.Path.Combine(destDir2, procFile);
            // Settings receive the process log path.
            optPar.Files.ProcessFile = processFileDest;

            // measurement protocol file
            string protFile = optPar.GetValueFromGrid(optGrid, "MPROT", 1, 2);
            // A null result keeps the default's file name.
            if(protFile == null) {
                protFile = System.IO.Path.GetFileName(measProtFileDest);
            }
            // The protocol output goes to the output directory.
            measProtFileDest = System.IO.Path.Combine(destDir2, protFile);
            // Settings receive the protocol output path.
            optPar.Files.MeasureProtFile = measProtFileDest;

            // Ausgleich-Datei
            string plotFile = optPar.GetValueFromGrid(optGrid, "PLOTF", 1, 2);
            // A null result keeps the default's file name.
            if(plotFile == null) {
                plotFile = System.IO.Path.GetFileName(plotFileDest);
            }
            // Plot output goes to the output directory.
            plotFileDest = System.IO.Path.Combine(destDir2, plotFile);
            // Settings receive the plot output path.
            optPar.Files.PlotFile = plotFileDest;

            // externer Daten-Ausgleich-Datei
            string resFile = optPar.GetValueFromGrid(optGrid, "RESF", 1, 2);
            // A null result keeps the default's file name.
            if(resFile == null) {
                resFile = System.IO.Path.GetFileName(resultFileDest);
            }
            // Result output goes to the output directory.
            resultFileDest = System.IO.Path.Combine(destDir2, resFile);
            // Settings receive the result output path.
            optPar.Files.ResultFile = resultFileDest;
            // update Files properties
            LnausSettings.Files = optPar.Files;

            // create measurement selection file
            // ------------------------------------------------------
            if (optPar.AdjustmentSettings.AcceptedMeas != null && !optPar.UpdateMeasSelFile(Path.GetDirectoryName(((object[])reportExternalData)[0].ToString()), ref measLnausFileDest))
            {
                // show warning that file has not been created
                if (!ignoreWarningEvents)
                {
                    // The message names the file through its {FILE} placeholder, filled with the
                    // measurement selection file name.
                    OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.FileContentError, MessageImportance.Error,
                        MainWindowBase.TranslateTextUI(mainWin, "para_msgLnausSelError").Replace("{FILE}", Path.GetFileName(measFileDest)), -1));
                    return;
                }
            }

            // copy/create needed input files in the output directory
            // ------------------------------------------------------
            string optionTempDir = destDir2;
            // a file already in the output directory is neither deleted there nor copied onto itself
            Func<string, bool> inOutputDir = file => string.Equals(Path.GetFullPath(file), Path.GetFullPath(Path.Combine(optionTempDir, Path.GetFileName(file))), StringComparison.OrdinalIgnoreCase);
            // Any failure while deleting or copying below lands in one catch that removes the
            // whole output directory.
            try
            {
                // delete input files if existing

                // input file
                if (Path.IsPathRooted(inputFile) && !Directory.Exists(inputFile) && !inOutputDir(inputFile))
                {
                    // Stale copies in the output directory are removed before the copy.
                    // File.Delete does nothing when the file is absent, but throws if the output
                    // directory does not exist.
                    File.Delete(Path.Combine(optionTempDir, Path.GetFileName(inputFile)));
                }
                // topology file
                if (Path.IsPathRooted(topoFileDest) && !Directory.Exists(topoFileDest) && !inOutputDir(topoFileDest))
                {
                    // Stale topology copy removed under the same conditions.
                    File.Delete(Path.Combine(optionTempDir, Path.GetFileName(topoFileDest)));
                }
                // calibration z-file
                if (Path.IsPathRooted(calZFileDest) && !Directory.Exists(calZFileDest) && !inOutputDir(calZFileDest))
                {
                    // Stale calibration copy removed; when calZFileDest points to a file still to
                    // be created, this deletes a previous generated one.
                    File.Delete(Path.Combine(optionTempDir, Path.GetFileName(calZFileDest)));
                }
                // level test file
                if (Path.IsPathRooted(levTestFileDest) && !Directory.Exists(levTestFileDest) && !inOutputDir(levTestFileDest))
                {
                    // Stale level test copy removed.
                    File.Delete(Path.Combine(optionTempDir, Path.GetFileName(levTestFileDest)));
                }
                // measurement selection file
                if (Path.IsPathRooted(measLnausFileDest) && !Directory.Exists(measLnausFileDest) && !inOutputDir(measLnausFileDest))
                {
                    // Stale selection file copy removed.
                    File.Delete(Path.Combine(optionTempDir, Path.GetFileName(measLnausFileDest)));
                }
                // interpolation file
                if (Path.IsPathRooted(interpolFileDest) && !Directory.Exists(interpolFileDest) && !inOutputDir(interpolFileDest))
                {
                    // Stale interpolation copy removed, whatever the interpolation type.
                    File.Delete(Path.Combine(optionTempDir, Path.GetFileName(interpolFileDest)));
                }

                // copy input file
                if (!inOutputDir(inputFile))
                {
                    // The measurement file is copied without an existence check, so a missing
                    // input throws and ends in the catch.
                    File.Copy(inputFile, Path.Combine(optionTempDir, Path.GetFileName(inputFile)), true);
                }
                // check existence of topology file
                if (File.Exists(topoFileDest) && !inOutputDir(topoFileDest))
                {
                    // Topology is copied only if it exists; a missing one is reported after the
                    // process fails.
                    File.Copy(topoFileDest, Path.Combine(optionTempDir, Path.GetFileName(topoFileDest)), true);
                }
                // check existence of calibration z-file
                if (File.Exists(calZFileDest) && !inOutputDir(calZFileDest))
                {
                    // An existing calibration file outside the output directory is copied; one
                    // already inside it needs no action.
                    File.Copy(calZFileDest, Path.Combine(optionTempDir, Path.GetFileName(calZFileDest)), true);
                } 
                else if (!File.Exists(calZFileDest)) // to be created
                {
                    // A missing calibration file is generated: poles are parsed from the
                    // instruments XML, stored on the settings, and the instruments file path is
                    // recorded before UpdateCalibrFileLevelPoles writes
                    // fileList.CalibrLevelPoleFile.
                    ParametersWindow pWin = new ParametersWindow(new MainForm());
                    // List filled by ParseInstrFileXML through ref.
                    List<LnausSettings.LnausAdjustment.AdjSettings.CalibrLevelPole> calibrLevelPolesLst = new List<LnausSettings.LnausAdjustment.AdjSettings.CalibrLevelPole>();
                    // Fills the list from the instruments XML.
                    pWin.ParseInstrFileXML(ref calibrLevelPolesLst);
                    // The parsed poles become the settings' calibration poles, from which the
                    // calibration file is then written.
                    this.LnausSettings.AdjustmentSettings.CalibrLevelPoles = calibrLevelPolesLst;
                    // Records the instruments file path as the settings' calibration source.
                    LnausSettings.Files.CalibrLevelPoleFile = ParametersWindow.GetInstrumentsFilePath();
                    // When generation fails and warnings are shown, the run stops here; with
                    // warnings ignored it carries on without the file.
                    if (!optPar.UpdateCalibrFileLevelPoles(fileList) && !ignoreWarningEvents)
                    {
                        // show warning that file has not been created
                        OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.FileContentError, MessageImportance.Error,
                            MainWindowBase.TranslateTextUI(mainWin, "para_msgLnausLatError").Replace("{FILE}", Path.GetFileName(fileList.CalibrLevelPoleFile)), -1));
                        // Stops the run after the calibration warning.
                        return;
                    }
                }
                // check existence of level test file
                if (File.Exists(levTestFileDest) && !inOutputDir(levTestFileDest))
                {
                    // Level tests copied only if present.
                    File.Copy(levTestFileDest, Path.Combine(optionTempDir, Path.GetFileName(levTestFileDest)), true);
                }
                // measurement selection file
                if (File.Exists(measLnausFileDest) && !inOutputDir(measLnausFileDest))
                {
                    // Selection file copied only if present and not already in place.
                    File.Copy(measLnausFileDest, Path.Combine(optionTempDir, Path.GetFileName(measLnausFileDest)), true);
                }
                // check existence of interpolation file
                if (File.Exists(interpolFileDest) && optPar.AdjustmentSettings.InterpolAltType == 3 && !inOutputDir(interpolFileDest))
                {
                    // The interpolation file is copied only for InterpolAltType 3; for type 1 it
                    // already lives in the output directory.
                    File.Copy(interpolFileDest, Path.Combine(optionTempDir, Path.GetFileName(interpolFileDest)), true);
                }
                
                // option file is never copied: name directore is stored where the source has been
                // and also where the process.log file is to be written ->
                newOptionFileDest = Path.Combine(optionTempDir, Path.GetFileName(optionFileDest));

                // chage path in opttions parameters accordingly
                fileList.LtopMeasFile = Path.Combine(optionTempDir, Path.GetFileName(gridMeasFileDest));
                // The file list always points the interpolation file into the output directory,
                // even when the settings point to the input directory.
                fileList.InterpolFile = Path.Combine(optionTempDir, Path.GetFileName(interpolFileDest));
                // These output paths, all in the output directory, are what the option file tells
                // lnaus.exe to write.
                fileList.FascicleFile = Path.Combine(optionTempDir, Path.GetFileName(fascFileDest));
                // Process log path used by the existence check after the run.
                fileList.ProcessFile = Path.Combine(optionTempDir, Path.GetFileName(processFileDest));
                // Protocol path for the option file.
                fileList.MeasureProtFile = Path.Combine(optionTempDir, Path.GetFileName(measProtFileDest));
                // Plot path for the option file.
                fileList.PlotFile = Path.Combine(optionTempDir, Path.GetFileName(plotFileDest));
                // Result path for the option file.
                fileList.ResultFile = Path.Combine(optionTempDir, Path.GetFileName(resultFileDest));
            }
            catch (Exception ex)
            {
                // After a copy error the whole output directory is deleted recursively. Execution
                // then stops; a warning is shown unless warnings are ignored.
                Output.WriteError(true, ex.Message, ex.StackTrace);
                // Only tries the delete when the output directory still exists.
                if (Directory.Exists(optionTempDir))
                {
                    try
                    {
                        // Recursive delete removes everything in the output directory, including
                        // files that were there before this run.
                        Directory.Delete(optionTempDir, true);
                    }
                    catch (Exception ex2)
                    {
                        // If the cleanup itself fails and warnings are shown, the original copy
                        // error is reported and the run ends here.
                        if (!ignoreWarningEvents)
                        {
                            // Logs the cleanup failure.
                            Output.WriteError(true, ex2.Message, ex2.StackTrace);
                            // The warning carries the original copy exception's message, not the
                            // cleanup failure.
                            OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.CalculationNotPossible, MessageImportance.Error,
                                MainWindowBase.TranslateTextUI(mainWin, "para_msgLnausExeError") + "\n " + ex.Message, -1));
                            // Ends the run after reporting.
                            return;
                        }
                    }
                }
                // Reached after a successful cleanup, or after a failed one when warnings are
                // ignored.
                if (!ignoreWarningEvents)
                {
                    // Reports the original copy error.
                    OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.CalculationNotPossible, MessageImportance.Error,
                        MainWindowBase.TranslateTextUI(mainWin, "para_msgLnausExeError") + "\n " + ex.Message, -1));
                }
                // Stops in every case, with or without a warning.
                return;
            }
                // -----------------------------------------------------
                // write option file
                // ------------------------------------------------------
                if (optPar.WriteOptionFile(newOptionFileDest, fileList, false))
                {
                    // Only one thread holding _threadLock runs the executable block at a time.
                    lock (_threadLock)
                    {
                        // check existence of lnaus.exe, write error messages
                        if (!File.Exists(strExeFile) && !ignoreWarningEvents)
                        {
                            // Only checked when warnings are shown; with warnings ignored, a
                            // missing exe makes Process.Start throw and the catch below swallows
                            // it.
                            Output.WriteError(true, "file " + strExeFile + " not found");
                            // Warning that lnaus.exe was not found.
                            OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.CalculationNotPossible, MessageImportance.Error,
                                MainWindowBase.TranslateTextUI(mainWin, "para_msgLnausExeNotFound"), -1));
                            // Stops before any process is started.
                            return;
                        }
                        try
                        {
                            #region create process log file watcher
                            // Watches the process log in the output directory; the constructor
                            // throws if that directory does not exist.
                            FileSystemWatcher logFileWatcher = new System.IO.FileSystemWatcher(Path.GetDirectoryName(processFileDest), Path.GetFileName(processFileDest));
                            // Only last-write changes raise Changed, which calls
                            // logFileWatcher_Changed while the process runs.
                            logFileWatcher.NotifyFilter = NotifyFilters.LastWrite;

                            // Hooks the handler before events are enabled.
                            logFileWatcher.Changed += new FileSystemEventHandler(this.logFileWatcher_Changed);
                            // Events are enabled before the process starts, so log writes from the
                            // very start are seen.
                            logFileWatcher.EnableRaisingEvents = true;
                            #endregion

                            // start lnaus.exe process
                            ProcessStartInfo startInfo = new ProcessStartInfo();

                            // The option file's directory is the working directory, so passing
                            // only its file name with -f resolves there.
                            startInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(newOptionFileDest);
                            // The process runs without a console window.
                            startInfo.CreateNoWindow = true;
                            // The window is also hidden.
                            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            // Full path to lnaus.exe in the install bin folder.
                            startInfo.FileName = strExeFile;
                            // For example, with install bin "C:\app\bin\" and option file
                            // "run.opt", the arguments are: -f run.opt -e *C:\app\bin\*.
                            startInfo.Arguments =  "-f " + System.IO.Path.GetFileName(newOptionFileDest) + " -e *" + instDir + "*";

                            // Handle kept in the _lnausProc field while the process runs.
                            _lnausProc = Process.Start(startInfo);
                            // The process is waited for until it exits. If it has not produced
                            // the process log, this is treated as a failure and reported through
                            // the catch below.
                            _lnausProc.WaitForExit();

                            // WaitForExit without a timeout returns only after the exit, so in
                            // practice the run counts as failed when no process log was written.
                            if (!_lnausProc.HasExited || !File.Exists(fileList.ProcessFile))
                            {
                                // This exception goes to the catch below, which looks for missing
                                // input files.
                                throw new Exception("process lnaus.exe has not exited");
                            }
                            // Releases the process handle.
                            _lnausProc.Close();
                            // Stops watching only on the success path.
                            logFileWatcher.EnableRaisingEvents = false;
                            // Drops the watcher reference.
                            logFileWatcher = null;
                        }
                        catch (Exception ex)
                        {
                            // With warnings ignored, the exception is swallowed here and execution
                            // goes on to the HTML conversion below.
                            if (!ignoreWarningEvents)
                            {
                                // Logs the process failure.
                                Output.WriteError(true, ex.Message, ex.StackTrace);
                                // Missing files are checked in a fixed order and only the first
                                // one found is reported; optional files count only when their
                                // setting requires them.
                                if (!File.Exists(newOptionFileDest))
                                {
                                    // Reports the missing option file.
                                    OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.FileAccessError, MessageImportance.Error,
                                        MainWindowBase.TranslateTextUI(mainWin, "para_msgProcFileMissing").Replace("{FILE}", newOptionFileDest), -1));
                                    // Stops after reporting.
                                    return;
                                }
                                // This checks the original measurement file path, not the copy in
                                // the output directory.
                                if (!File.Exists(fileList.InputFile))
                                {
                                    // Reports the missing measurement file.
                                    OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.FileAccessError, MessageImportance.Error,
                                        MainWindowBase.TranslateTextUI(mainWin, "para_msgProcFileMissing").Replace("{FILE}", fileList.InputFile), -1));
                                    // Stops after reporting.
                                    return;
                                }
                                // Topology may be the default path or one in the input directory.
                                if (!File.Exists(fileList.TopologyFile))
                                {
                                    // Reports the missing topology file.
                                    OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.FileAccessError, MessageImportance.Error,
                                        MainWindowBase.TranslateTextUI(mainWin, "para_msgProcFileMissing").Replace("{FILE}", fileList.TopologyFile), -1));
                                    // Stops after reporting.
                                    return;
                                }
                                // Selection file counts only when SelectionType is greater than 0.
                                if (!File.Exists(fileList.MeasSelFileLnaus) && optPar.AdjustmentSettings.SelectionType > 0)
                                {
                                    // Reports the missing selection file.
                                    OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.FileAccessError, MessageImportance.Error,
                                        MainWindowBase.TranslateTextUI(mainWin, "para_msgProcFileMissing").Replace("{FILE}", fileList.MeasSelFileLnaus), -1));
                                    // Stops after reporting.
                                    return;
                                }
                                // Interpolation file counts only for InterpolAltType 1 or 3.
                                if (!File.Exists(fileList.InterpolFile))
                                {
                                    // Other interpolation types are not treated as missing input.
                                    if (optPar.AdjustmentSettings.InterpolAltType == 1 || optPar.AdjustmentSettings.InterpolAltType == 3)
                                    {
                                        // Reports the missing interpolation file.
                                        OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.FileAccessError, MessageImportance.Error,
                                            MainWindowBase.TranslateTextUI(mainWin, "para_msgProcFileMissing").Replace("{FILE}", fileList.InterpolFile), -1));
                                        // Stops after reporting.
                                        return;
                                    }
                                }
                                // Calibration file counts only when CorrLevelPoleType is greater
                                // than 0.
                                if (!File.Exists(fileList.CalibrLevelPoleFile) && optPar.AdjustmentSettings.CorrLevelPoleType > 0)
                                {
                                    // Reports the missing calibration file.
                                    OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.FileAccessError, MessageImportance.Error,
                                        MainWindowBase.TranslateTextUI(mainWin, "para_msgProcFileMissing").Replace("{FILE}", fileList.CalibrLevelPoleFile), -1));
                                    // Stops after reporting.
                                    return;
                                }
                                // Level tests count only when CorrInstrType is greater than 0.
                                if (!File.Exists(fileList.LevelTestsFile) && optPar.AdjustmentSettings.CorrInstrType > 0)
                                {
                                    // Reports the missing level test file.
                                    OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.FileAccessError, MessageImportance.Error,
                                        MainWindowBase.TranslateTextUI(mainWin, "para_msgProcFileMissing").Replace("{FILE}", fileList.LevelTestsFile), -1));
                                    // Stops after reporting.
                                    return;
                                }
                                // No missing input found, so a general error with the exception
                                // text is reported.
                                OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.CalculationNotPossible, MessageImportance.Error,
                                    MainWindowBase.TranslateTextUI(mainWin, "para_msgLnausExeError") + "\n " + ex.Message, -1));
                                // Stops after the general error.
                                return;
                            }
                        }
                    }

                    // AdjustmentType 8 skips the HTML conversion and leaves AcceptedMeas as it is.
                    if (optPar.AdjustmentSettings.AdjustmentType != 8) {
                        // True when the result file was produced.
                        bool resultOk = File.Exists(fileList.ResultFile);
                        // Warnings filled by the HTML writers.
                        TransformerWarningEventArgs[] warnEvents = null;
                        // --------------------------------------
                        // faszikle and protocol files have to be
                        // converted to html format
                        // --------------------------------------
                        // write fascicle and close html file
                        string faszFileHtml = Path.Combine(Path.GetDirectoryName(fascFileDest), Path.GetFileNameWithoutExtension(fascFileDest) + ExtFascHtml);
                        // write measurements protocol and close html file
                        string measProtFileHtml = Path.Combine(Path.GetDirectoryName(measProtFileDest), Path.GetFileNameWithoutExtension(measProtFileDest) + ExtProtHtml);
                        // Protocol converted only when enabled in the result settings.
                        if (optPar.Results.ProtFile)
                        {
                            // This warnEvents is overwritten if the fascicle is also written, so
                            // only the last writer's warnings reach the loop below.
                            WriteMeasProtocolFileHtml(measProtFileDest, measProtFileHtml, out warnEvents, mainWin);
                            // Overwrites reportFile; with both outputs enabled, reportFile ends up
                            // holding the fascicle HTML.
                            File.Copy(measProtFileHtml, reportFile, true);
                            // save name of copied protocol file
                            optPar.Files.MeasureProtFileHtml = measProtFileHtml;
                        }
                        else
                        {
                            // Cleared so an HTML path from an earlier run is not kept.
                            optPar.Files.MeasureProtFileHtml = null;
                        }
                        // Fascicle converted only when enabled.
                        if (optPar.Results.FascFile)
                        {
                            // Writes the fascicle HTML.
                            WriteFascicleFileHtml(fascFileDest, faszFileHtml, out warnEvents, mainWin);
                            // Copied over reportFile after the protocol.
                            File.Copy(faszFileHtml, reportFile, true);
                            // save name of copied fascicle file
                            optPar.Files.FascicleFileHtml = faszFileHtml;
                        }
                        else
                        {
                            // Cleared when the fascicle is not produced.
                            optPar.Files.FascicleFileHtml = null;
                        }
                        // Raised one by one through the usual warning event.
                        if (warnEvents != null)
                        {
                            // Raises each collected warning.
                            for (int i = 0; i < warnEvents.Length; i++)
                            {
                                // Passes the warning on unchanged.
                                OnExecutionWarning(warnEvents[i]);
                            }
                        }
                        // delete accepted measurements if not defined from a measurements selection file (reset as default)
                        if (optPar.AdjustmentSettings.AcceptedMeas != null)
                        {
                            // Cleared after the run so the next run does not repeat the
                            // UpdateMeasSelFile step unless accepted measurements are set again.
                            optPar.AdjustmentSettings.AcceptedMeas.Clear();
                        }
                    }
                }
                else if (!ignoreWarningEvents)
                {
                    // WriteOptionFile returned false, so lnaus.exe was never started.
                    OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.FileAccessError, MessageImportance.Error,
                        MainWindowBase.TranslateTextUI(mainWin, "para_msgLnausDatError"), -1));
                }
            // Reached on success and on every path where warnings were ignored.
            return;
        }

        /// <summary>
        /// parse accepted points in the Lnaus output .res file
        /// </summary>
        /// <param name="resultFile">Lnaus *.res file</param>
        /// <param name="differences">result parameters (all 0 for levelling)</param>
        /// <param name="warnings">warnings list</param>
        internal bool ParseResultFile(string resultFile, ref List<FileComparer.CoordinatesDifferences> differences, ref List<WarningMessage> warnings)
        {
            // Stream opened for shared read/write.
            FileStream fs = null;
            // Reader over that stream.
            StreamReader sr = null;
            // Current line of the result file.
            string lineRead;
            // Stays false on a missing file, so the method returns false; becomes true only on
            // exceptions.
            bool errorOccurred = false;


            // Missing file: returns false without adding a warning.
            if (!File.Exists(resultFile))
            {
                // errorOccurred is still false here, so the method returns false.
                return errorOccurred;
            }
            // Any read or parse error below ends the whole parse in the catch.
            try
            {
                // FileShare.ReadWrite lets the file be read while another handle still has it open
                // for writing.
                fs = new FileStream(resultFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // Reads with the system default encoding.
                sr = new StreamReader(fs, Encoding.Default);
                // Counts only data lines, so skipped header and comment lines do not advance it.
                int lineCounter = 0;
                // Reads until the end of the stream.
                while (sr.Peek() >= 0)
                {
                    // Padding to 124 keeps the Substring calls from failing on short lines; a
                    // 40-character line gives blank height columns, and double.Parse then throws.
                    lineRead = sr.ReadLine().PadRight(124);
                    // Lines starting with these three markers are skipped; every other line must
                    // hold heights in the fixed columns.
                    if (!lineRead.StartsWith(@".* STF") && !lineRead.StartsWith(@"#") && !lineRead.StartsWith(@"$$HH"))
                    {
                        // Data line index, used as the line number of the record.
                        lineCounter++;
                        // Columns 0–2, trimmed.
                        string sEnd = lineRead.Substring(0, 3).Trim();
                        // Columns 4–7, trimmed; joined with the first field by a space to form the
                        // record's identifier.
                        string sPkz = lineRead.Substring(4, 4).Trim();
                        // double.Parse uses the invariant culture. A malformed or blank height
                        // column throws and ends the whole parse through the catch below.
                        double hOld = double.Parse(lineRead.Substring(18, 10).Trim(), CultureInfo.InvariantCulture);
                        // Columns 51–60 hold the new height, columns 18–27 the old one.
                        double hNew = double.Parse(lineRead.Substring(51, 10).Trim(), CultureInfo.InvariantCulture);
                        // Source coordinates hold only the new height.
                        object[] srcCoord = new object[3];
                        // X is always 0.
                        srcCoord[0] = 0;
                        // Y is always 0.
                        srcCoord[1] = 0;
                        // Z holds the new height.
                        srcCoord[2] = hNew;
                        // Difference array for X, Y and height.
                        object[] difference = new object[3];
                        // X difference is always 0.
                        difference[0] = 0;
                        // Y difference is always 0.
                        difference[1] = 0;
                        // For example, an old height of 412.3456 and a new one of 412.3501 give a
                        // difference of about 0.0045; X and Y stay 0.
                        difference[2] = hNew - hOld;
                        // Records are appended to the caller's list, which is not cleared first.
                        differences.Add(new FileComparer.CoordinatesDifferences(lineCounter, FileLineType.LineContentType.PointNewChanged, sEnd + " " + sPkz, srcCoord, difference));
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the read or parse error.
                Output.WriteError(true, ex.Message, ex.StackTrace);
                // The error is also added to the caller's warnings with Warning importance.
                warnings.Add(new WarningMessage(MessageType.FileAccessError, ex.Message, resultFile, MessageSource.Processing, ex.StackTrace, MessageImportance.Warning));
                // Makes the method return false.
                errorOccurred = true;
            }
            finally
            {
                // Closes the reader before the stream, even after an exception.
                if (sr != null)
                {
                    // Closes the reader.
                    sr.Close();
                }
                // Closes the stream as well.
                if (fs != null)
                {
                    // Closes the stream.
                    fs.Close();
                }
            }
            // True only when the file existed and every data line parsed.
            return (!errorOccurred);
        }
        /// <summary>
        /// write differences file from Lnaus output .res file
        /// </summary>
        /// <param name="differencesFile">name of differe.ces file</param>
        /// <param name="resultFile">Lnaus result file</param>
        /// <param name="warnings">warnings list</param>
        public bool WriteDifferencesFile(string differencesFile, string resultFile, ref List<WarningMessage> warnings)
        {
            // Stream opened to overwrite the differences file.
            FileStream fs = null;
            // Writer over that stream.
            StreamWriter sw = null;
            // Stays false on early exits, so those return false.
            bool errorOccurred = false;
            // Filled by ParseResultFile.
            List<FileComparer.CoordinatesDifferences> diffs = new List<FileComparer.CoordinatesDifferences>();

            // The differences file must already exist; the method then rewrites it. If either file
            // is missing it returns false without a warning.
            if (!File.Exists(differencesFile) || !File.Exists(resultFile))
            {
                // Returns false.
                return errorOccurred;
            }
            // On a parse failure the file is left untouched; the warning was already added by
            // ParseResultFile.
            if (!ParseResultFile(resultFile, ref diffs, ref warnings))
            {
                // Returns false.
                return errorOccurred;
            }
            // Any write error ends in the catch.
            try
            {
                // FileMode.Create truncates the existing file before writing.
                fs = new FileStream(differencesFile, FileMode.Create, System.IO.FileAccess.ReadWrite, FileShare.None);
                // Writes with the system default encoding.
                sw = new StreamWriter(fs, Encoding.Default);
                // One line per parsed record.
                foreach (FileComparer.CoordinatesDifferences diff in diffs)
                {
                    // The first two characters after index 5 of the enum name: "PointNewChanged"
                    // gives "Ne".
                    string lineWrite = diff.LineContentType.ToString().Substring(5, 2) + ";";
                    // A null identifier leaves its field empty.
                    if (diff.Ident != null)
                    {
                        // Appends the identifier and separator.
                        lineWrite += diff.Ident + ";";
                    }
                    else
                    {
                        // Empty identifier field.
                        lineWrite += ";";
                    }
                    // Null fields are left empty but keep their separator.
                    if (((object[])diff.SourceCoordinates)[0] != null)
                    {
                        // Boxed 0 for X from ParseResultFile.
                        lineWrite += ((object[])diff.SourceCoordinates)[0].ToString();
                    }
                    // Separator after the X field.
                    lineWrite += ";";
                    // Y field.
                    if (((object[])diff.SourceCoordinates)[1] != null)
                    {
                        // Boxed 0 for Y.
                        lineWrite += ((object[])diff.SourceCoordinates)[1].ToString();
                    }
                    // Separator after the Y field.
                    lineWrite += ";";
                    // Height field.
                    if (((object[])diff.SourceCoordinates)[2] != null)
                    {
                        // Double.ToString uses the current culture, so the decimal separator can
                        // differ from the invariant format used when parsing.
                        lineWrite += ((object[])diff.SourceCoordinates)[2].ToString();
                    }
                    // Separator after the height field.
                    lineWrite += ";";
                    // Difference X field.
                    if (((object[])diff.Differences)[0] != null)
                    {
                        // Boxed 0.
                        lineWrite += ((object[])diff.Differences)[0].ToString();
                    }
                    // Separator after difference X.
                    lineWrite += ";";
                    // Difference Y field.
                    if (((object[])diff.Differences)[1] != null)
                    {
                        // Boxed 0.
                        lineWrite += ((object[])diff.Differences)[1].ToString();
                    }
                    // Separator after difference Y.
                    lineWrite += ";";
                    // Height difference field.
                    if (((object[])diff.Differences)[2] != null)
                    {
                        // Culture-dependent formatting, as for the height.
                        lineWrite += ((object[])diff.Differences)[2].ToString();
                    }
                    // Trailing separator: a record gives "Ne;A1 12;0;0;412.3501;0;0;0.0045;" in an
                    // invariant-like culture.
                    lineWrite += ";";
                    // Writes the finished line.
                    sw.WriteLine(lineWrite);
                }
            }
            catch (Exception ex)
            {
                // Logs the write error.
                Output.WriteError(true, ex.Message, ex.StackTrace);
                // Adds the write error to the caller's warnings.
                warnings.Add(new WarningMessage(MessageType.FileAccessError, ex.Message, differencesFile, MessageSource.Processing, ex.StackTrace, MessageImportance.Warning));
                // Makes the method return false.
                errorOccurred = true;
            }
            finally
            {
                // Closes the writer before the stream, even after an exception.
                if (sw != null)
                {
                    // Closes the writer.
                    sw.Close();
                }
                // Closes the stream as well.
                if (fs != null)
                {
                    // Closes the stream.
                    fs.Close();
                }
            }
            // True only when both files existed, parsing succeeded and every line was written.
            return (!errorOccurred);
        }
        #endregion
    }
}
