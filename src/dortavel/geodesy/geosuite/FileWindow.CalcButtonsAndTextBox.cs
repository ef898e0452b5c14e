/*
 * Runs the LTOP and LNAUS calculations from a file window's buttons, and drives the rich text
 * view's line numbers, drag-and-drop and context menu. The execute handlers first offer to save
 * unsaved edits. LTOP then runs as an external ltop.exe process. LNAUS builds an LnausTransformer
 * that the parent window uses to create a project and run it. The edit handlers read the parameter
 * file, open every file it refers to and show the calculation dialog. Result files are found by
 * key names in the grid and opened through OpenFile, which moves the call onto the UI thread. Line
 * numbers on panLinesNum are repainted after line-count changes and, through a timer, once
 * scrolling pauses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.Remoting;

using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.formats;


using dortavel.geodesy.geosuite.Properties;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.ltop;
using dortavel.geodesy.geosuite.transformer.lnaus;
using System.Linq.Expressions;


namespace dortavel.geodesy.geosuite
{
    public partial class FileWindow : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        #region LtopDat

        /// <summary>
        /// Ausführung von mnuExecLtop_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLtopDatExec_Click(object sender, EventArgs e)
        {
            // File.Exists is false for a null path as well, so nothing runs unless the window's
            // file is on disk.
            if (!File.Exists(_file)) return;

            // Änderung in der aktuellen datei -> rückfrage
            if (UnsavedChanges())
            {
                // Yes saves first and stops if saving fails, No runs on the version last saved to
                // disk, and Cancel stops. The caption is the LTOP toolbar button text.
                DialogResult drs = MessageBox.Show(Program.LangResx.GetString("main_msgCalcUnsavedChanges", Program.Options.LangCulture).Replace("\\n", "\n"),
                    tsLtopDat.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                if (drs == DialogResult.Yes)
                {
                    if (!SaveFile()) return;
                }
                else if (drs == DialogResult.Cancel)
                    return;
            }

            string fileToExec = _file;
            if (_file == null) fileToExec = _tmpFile;

            try
            {
                // Only the LTOP_DAT format starts a process; for any other format the handler does
                // nothing.
                if (_format.CompareTo("LTOP_DAT") == 0)
                {
                    // The install directory is joined straight to "bin" with no separator added,
                    // so it must already end in one; an install dir of C:\geo\ gives
                    // C:\geo\bin\ltop.exe.
                    string ltopExePath = Program.GetInstallDir() + @"bin" + Path.DirectorySeparatorChar + @"ltop.exe";
                    string pslsPath = Program.GetInstallDir() + @"bin" + Path.DirectorySeparatorChar;

                    ProcessStartInfo info = new ProcessStartInfo();
                    // The working directory is the data file's folder, so the bare file name
                    // passed with -f resolves there. For C:\p\a.dat the arguments become "-f a.dat
                    // -e *C:\geo\bin\*".
                    info.WorkingDirectory = Path.GetDirectoryName(fileToExec);
                    info.FileName = ltopExePath;
                    info.Arguments = "-f " + Path.GetFileName(fileToExec);
                    info.Arguments += " -e *" + pslsPath + "*";
                    Process pps = new Process();
                    // The Exited handler and EnableRaisingEvents are both set before Start, so the
                    // result file is opened once ltop.exe ends.
                    pps.Exited += new EventHandler(ProcessLtopExeExited);
                    pps.StartInfo = info;
                    pps.EnableRaisingEvents = true;
                    pps.Start();
                    // Blocks this click handler until ltop.exe has ended.
                    pps.WaitForExit();
                    if (pps.HasExited)
                        _ = pps.ExitCode;
                }
            }
            catch (Exception)
            {
                // Any exception in the block, including Start failing when ltop.exe is not in the
                // bin folder, shows the LTOP-not-found message.
                if (_format.CompareTo("LTOP_DAT") == 0)
                    MessageBox.Show(Program.LangResx.GetString("file_msgCalcLtopNotFound", Program.Options.LangCulture).Replace("\\n", "\n"));
            }

        }

        /// <summary>
        /// Opens the LNAUS input files named in the settings by file name only from the given
        /// folder, skipping any that are already open or whose configured path is not rooted.
        /// Returns at once if settings is null or path is not an existing rooted folder. The
        /// topology and input files are always considered. The level-test file needs CorrInstrType
        /// 2, the pole calibration file a nonzero CorrLevelPoleType, and the fascicle and selection
        /// files SelectionType 2. The interpolation file needs InterpolAltType 3, and the measure
        /// protocol file is always considered.
        /// </summary>
        private void OpenFilesLnaus(LnausSettings settings, string path)
        {
            if (settings == null || !Path.IsPathRooted(path) || !Directory.Exists(path)) return;

            // Only the file name of the configured path is kept; a configured C:\old\topo.txt with
            // path D:\calc opens D:\calc\topo.txt.
            if (!_parent.FileOpened(settings.Files.TopologyFile, false) && Path.IsPathRooted(settings.Files.TopologyFile))
                _parent.OpenFile(Path.Combine(path, Path.GetFileName(settings.Files.TopologyFile)));
            if (!_parent.FileOpened(settings.Files.InputFile, false) && Path.IsPathRooted(settings.Files.InputFile))
                _parent.OpenFile(Path.Combine(path, Path.GetFileName(settings.Files.InputFile)));

            if (settings.AdjustmentSettings.CorrInstrType == 2 && !_parent.FileOpened(settings.Files.LevelTestsFile, false) && Path.IsPathRooted(settings.Files.LevelTestsFile))
                _parent.OpenFile(Path.Combine(path, Path.GetFileName(settings.Files.LevelTestsFile)));
            if (settings.AdjustmentSettings.CorrLevelPoleType != 0 && !_parent.FileOpened(settings.Files.CalibrLevelPoleFile, false) && Path.IsPathRooted(settings.Files.CalibrLevelPoleFile))
                _parent.OpenFile(Path.Combine(path, Path.GetFileName(settings.Files.CalibrLevelPoleFile)));
            if (settings.AdjustmentSettings.SelectionType == 2)
            {
                if (!_parent.FileOpened(settings.Files.FascicleFile, false) && Path.IsPathRooted(settings.Files.FascicleFile))
                {
                    // This copy opens the file from the given folder and copies it over the
                    // configured location, overwriting what is there. It then registers the
                    // configured path in the project under the opened window's template and type,
                    // and closes the temporary window. The interpolation and protocol files below
                    // follow the same steps.
                    FileWindow fileWin = _parent.OpenFile(Path.Combine(path, Path.GetFileName(settings.Files.FascicleFile)));
                    File.Copy(fileWin.Filename, settings.Files.FascicleFile, true);
                    _parent.ProjectWindow.AddFile(settings.Files.FascicleFile, fileWin.Template, fileWin.FileType, false);
                    _parent.CloseFile(fileWin.ToString());
                }
                if (!_parent.FileOpened(settings.Files.MeasSelFileLnaus, false) && Path.IsPathRooted(settings.Files.MeasSelFileLnaus))
                {
                    FileWindow fileWin = _parent.OpenFile(Path.Combine(path, Path.GetFileName(settings.Files.MeasSelFileLnaus)));
                    File.Copy(fileWin.Filename, settings.Files.MeasSelFileLnaus, true);
                    _parent.ProjectWindow.AddFile(settings.Files.MeasSelFileLnaus, fileWin.Template, fileWin.FileType, false);
                    _parent.CloseFile(fileWin.ToString());
                }
            }
            if (settings.AdjustmentSettings.InterpolAltType == 3 && !_parent.FileOpened(settings.Files.InterpolFile, false) && Path.IsPathRooted(settings.Files.InterpolFile))
            {
                FileWindow fileWin = _parent.OpenFile(Path.Combine(path, Path.GetFileName(settings.Files.InterpolFile)));
                File.Copy(fileWin.Filename, settings.Files.InterpolFile, true);
                _parent.ProjectWindow.AddFile(settings.Files.InterpolFile, fileWin.Template, fileWin.FileType, false);
                _parent.CloseFile(fileWin.ToString());
            }
            if (!_parent.FileOpened(settings.Files.MeasureProtFile, false) && Path.IsPathRooted(settings.Files.MeasureProtFile))
            {
                FileWindow fileWin = _parent.OpenFile(Path.Combine(path, Path.GetFileName(settings.Files.MeasureProtFile)));
                File.Copy(fileWin.Filename, settings.Files.MeasureProtFile, true);
                _parent.ProjectWindow.AddFile(settings.Files.MeasureProtFile, fileWin.Template, fileWin.FileType, false);
                _parent.CloseFile(fileWin.ToString());
            }
        }

        /// <summary>
        /// Opens the same set of LNAUS files under the same type conditions, but from the
        /// configured paths themselves, with no copying or project registration. Unlike the
        /// overload above it does not check settings for null.
        /// </summary>
        private void OpenFilesLnaus(LnausSettings settings)
        {
            if (!_parent.FileOpened(settings.Files.TopologyFile, false) && Path.IsPathRooted(settings.Files.TopologyFile))
                _parent.OpenFile(settings.Files.TopologyFile);
            if (!_parent.FileOpened(settings.Files.InputFile, false) && Path.IsPathRooted(settings.Files.InputFile))
                _parent.OpenFile(settings.Files.InputFile);

            if (settings.AdjustmentSettings.CorrInstrType == 2 && !_parent.FileOpened(settings.Files.LevelTestsFile, false) && Path.IsPathRooted(settings.Files.LevelTestsFile))
                _parent.OpenFile(settings.Files.LevelTestsFile);
            if (settings.AdjustmentSettings.CorrLevelPoleType != 0 && !_parent.FileOpened(settings.Files.CalibrLevelPoleFile, false) && Path.IsPathRooted(settings.Files.CalibrLevelPoleFile))
                _parent.OpenFile(settings.Files.CalibrLevelPoleFile);
            if (settings.AdjustmentSettings.SelectionType == 2)
            {
                if (!_parent.FileOpened(settings.Files.FascicleFile, false) && Path.IsPathRooted(settings.Files.FascicleFile))
                    _parent.OpenFile(settings.Files.FascicleFile);
                if (!_parent.FileOpened(settings.Files.MeasSelFileLnaus, false) && Path.IsPathRooted(settings.Files.MeasSelFileLnaus))
                    _parent.OpenFile(settings.Files.MeasSelFileLnaus);
            }
            if (settings.AdjustmentSettings.InterpolAltType == 3 && !_parent.FileOpened(settings.Files.InterpolFile, false) && Path.IsPathRooted(settings.Files.InterpolFile))
                _parent.OpenFile(settings.Files.InterpolFile);
            if (!_parent.FileOpened(settings.Files.MeasureProtFile, false) && Path.IsPathRooted(settings.Files.MeasureProtFile))
                _parent.OpenFile(settings.Files.MeasureProtFile);
        }

        /// <summary>
        /// Reads the LTOP .dat file into settings, opens its coordinates and measures files if not
        /// yet open, then shows the calculation dialog for the measures file.
        /// </summary>
        internal void btnLtopDatEdit_Click(object sender, EventArgs e)
        {
            // try to read dat file
            if (_format.CompareTo("LTOP_DAT") == 0)
            {
                LtopSettings settings = new LtopSettings();
                settings.FromDat(_file);

                if (!_parent.FileOpened(settings.Datum.CoordinatesFilePath, false))
                    _parent.OpenFile(settings.Datum.CoordinatesFilePath);

                if (!_parent.FileOpened(settings.MeasuresFile, false))
                    _parent.OpenFile(settings.MeasuresFile);

                // Activates this window again after the OpenFile calls above.
                Activate();
                LtopTransformer ltop = new LtopTransformer(settings);
                if (_parent.OpenCalculation(ltop, new string[] { settings.MeasuresFile }, true) == DialogResult.OK)
                {
                    // The .dat file is reloaded only when the dialog ends with OK.
                    ReloadFile();
                }
            }
        }

        /// <summary>
        /// Handles three LNAUS formats. An option file opens all its referenced files and the
        /// calculation dialog. An instrument file adds correction-instrument rows to this grid. An
        /// input file looks for the project's default dataset before opening the dialog.
        /// </summary>
        internal void btnLnausOptEdit_Click(object sender, EventArgs e)
        {
            // LNAUS_OPT -> read option file
            if (_format.CompareTo("LNAUS_OPT") == 0)
            {
                LnausSettings settings = new LnausSettings();
                // A parse failure ends the handler before any file is opened.
                if (!settings.ParseOptionFile(_file)) return;

                if (!_parent.FileOpened(settings.Files.TopologyFile, false))
                    _parent.OpenFile(settings.Files.TopologyFile);
                if (!_parent.FileOpened(settings.Files.InputFile, false))
                    _parent.OpenFile(settings.Files.InputFile);
                if (!_parent.FileOpened(settings.Files.LevelTestsFile, false))
                    _parent.OpenFile(settings.Files.LevelTestsFile);
                if (!_parent.FileOpened(settings.Files.CalibrLevelPoleFile, false))
                    _parent.OpenFile(settings.Files.CalibrLevelPoleFile);
                // Only the fascicle file depends on SelectionType 2 here; every other referenced
                // file is opened whenever it is not already open.
                if (settings.AdjustmentSettings.SelectionType == 2 && !_parent.FileOpened(settings.Files.FascicleFile, false))
                    _parent.OpenFile(settings.Files.FascicleFile);
                if (!_parent.FileOpened(settings.Files.MeasSelFileLnaus, false))
                    _parent.OpenFile(settings.Files.MeasSelFileLnaus);
                if (!_parent.FileOpened(settings.Files.InterpolFile, false))
                    _parent.OpenFile(settings.Files.InterpolFile);
                if (!_parent.FileOpened(settings.Files.MeasureProtFile, false))
                    _parent.OpenFile(settings.Files.MeasureProtFile);

                Activate();
                LnausTransformer lnaus = new LnausTransformer(settings);
                _parent.OpenCalculation(lnaus, new string[] { settings.Files.InputFile }, true);
            }

            // LNAUS_INS -> read instrument file
            else if (_format.CompareTo("LNAUS_INS") == 0)
            {
                // The parameters window is built only to parse the instrument file and to supply
                // the transformer settings and the instrument rows.
                transformer.lnaus.ParametersWindow pw = new transformer.lnaus.ParametersWindow(new transformer.lnaus.MainForm());
                if (pw.ParseInstrumentFile(_file))
                {
                    // pathMeasProt starts as a relative calc folder. With a project it becomes the
                    // last calculation's settings folder, or this file's folder when the project
                    // has no calculations. Without a project the \input\ segment of this file's
                    // path is replaced by it: C:\p\input\a.ins becomes C:\p\calc\LNAUS\0001\a.ins,
                    // giving the folder C:\p\calc\LNAUS\0001.
                    string pathMeasProt = "\\calc\\LNAUS\\0001\\";
                    if (_parent.ProjectWindow.ProjectFolder != null)
                        if(_parent.ProjectWindow.ProjectFolder.Calculations.Count > 0)
                            pathMeasProt = _parent.ProjectWindow.ProjectFolder.Calculations[_parent.ProjectWindow.ProjectFolder.Calculations.Count - 1].SettingsFolder;
                        else
                            pathMeasProt = Path.GetDirectoryName(_file);
                    else
                        pathMeasProt = Path.GetDirectoryName(_file.Replace("\\input\\", pathMeasProt));

                    // The protocol file name comes from the IKONST property of the LNAUS option
                    // file. If that is null it is derived from this file's name, so a.ins gives
                    // a.pro.
                    string iKonst = _parent.GetPropertyFromOptFile("LNAUS_OPT", "IKONST", _file);

                    if (iKonst == null)
						iKonst = Path.GetFileName(_file).Replace(".ins", ".pro");
					((LnausTransformer)pw.UI.GetTransformer()).LnausSettings.Files.MeasureProtFile = Path.Combine(pathMeasProt, iKonst);

					foreach (var corrInstr in pw.GetListInstrToAdd())
                    {
                        object[] row = pw.GetObjectsCorrInstrToAddInFileeditor(gridEdit1, corrInstr);

                        try
                        {
                            FileLineType lineType = new FileLineType();
                            FileLine line = new FileLine(ref lineType, row);
                            line.Type = gridEdit1.FileFormat.LineTypes.Last();
                            int i = gridEdit1.Grid.Rows.Count;
                            gridEdit1.Grid.Rows.Insert(i);
                            gridEdit1.LoadLine(i, i - gridEdit1.FileFormat.FixedRows, line, false);
                            gridEdit1.FileManager.Lines.Add(line);
                            gridEdit1.Grid[i, 1].Value = corrInstr.InstrId;
                        }
                        catch (Exception ex)
                        {
                            // A failure on one instrument is logged and the loop goes on with the
                            // next.
                            Output.WriteError(true, ex.Message, ex.StackTrace);
                        }
                    }
                }
            }
            else if (_format.CompareTo("LNAUS_INP") == 0)
            {
                // For an input file the default dataset is used only with an open project and an
                // option file that exists on disk. In every other case the calculation dialog
                // opens with just this file and the last argument false.
                LnausTransformer ltf = new LnausTransformer();
                if (_parent.ProjectWindow.ProjectFolder != null)
                {
                    LnausSettings ts = (LnausSettings)ltf.GetDatasetById(ltf.GetDefaultProjectDataset(), _parent.ProjectWindow.ProjectFolder.FolderPath);
                    if (ts != null && File.Exists(ts.Files.OptionFile))
                    {
                        ltf.TransformerSettings = ts;
                        // Input file paths in the dataset are checked against this file's folder
                        // before the files are opened.
                        ts.CheckPathOfInputFiles(Path.GetDirectoryName(_file), ref ts, true);

                        if (!_parent.FileOpened(ts.Files.OptionFile, false))
                            _parent.OpenFile(ts.Files.OptionFile);
                        OpenFilesLnaus(ts);

                        _parent.OpenCalculation(ltf, new string[] { ts.Files.InputFile }, true);
                    }
                    else
                    {
                        _parent.OpenCalculation(ltf, null, new string[] { _file }, false);
                    }
                }
                else
                {
                    _parent.OpenCalculation(ltf, null, new string[] { _file }, false);
                }
            }
        }

        /// <summary>
        /// Runs an LNAUS calculation from an option file after the same save prompt as LTOP. The
        /// steps are: parse and check options, open referenced files, create a project and collect
        /// files. The instrument, pole and selection data are then refreshed from their files
        /// before the run, and the result files are opened afterwards.
        /// </summary>
        private void btnLnausOptExec_Click(object sender, EventArgs e)
        {
            if (!File.Exists(_file)) return;

            // Änderung in der aktuellen datei -> rückfrage
            if (UnsavedChanges())
            {
                DialogResult drs = MessageBox.Show(Program.LangResx.GetString("main_msgCalcUnsavedChanges", Program.Options.LangCulture).Replace("\\n", "\n"),
                    tsLtopDat.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                if (drs == DialogResult.Yes)
                {
                    if (!SaveFile()) return;
                }
                else if (drs == DialogResult.Cancel)
                    return;
            }

            string fileToExec = _file;
            if (_file == null) fileToExec = _tmpFile;

            try
            {
                // LNAUS_OPT -> read option file
                if (_format.CompareTo("LNAUS_OPT") == 0)
                {
                    LnausSettings settings = new LnausSettings();
                    // Either a parse failure or missing mandatory options ends the handler without
                    // a message here.
                    if (!settings.ParseOptionFile(_file, true)) return;
                    if (!settings.CheckMandatoryOptions()) return;

                    OpenFilesLnaus(settings);

                    Activate();
                    Transformer lnaus = new LnausTransformer(settings);

                    // Retries project creation while the user picks Retry; Cancel leaves the
                    // handler without running anything.
                    while (!_parent.CreateProjectForCalculation(lnaus, null))
                    {
                        if (MessageBox.Show(Program.LangResx.GetString("main_msgCreateProjectError", Program.Options.LangCulture).Replace("\\n", "\n"),
                                btnLnausOptExec.Text, MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation) == DialogResult.Retry)
                            continue;
                        else
                            return;
                    }

                    // The lists are filled by the parent through ref parameters. gridsToSave is
                    // handed to the transformer before the run.
                    List<string> measFiles = new List<string>();
                    List<string> filesToSave = new List<string>();
                    List<GridEdit> gridsToSave = new List<GridEdit>();

                    // use measure files of project or defined in option-file?
                    _parent.SetMeasFiles(settings, ref measFiles);

                    // only files in project should be saved
                    _parent.CleanProjectFilesForLnaus(settings, ref filesToSave, ref gridsToSave);

                    // set file path for report files
                    settings.CheckPathOfInputFiles(Path.GetDirectoryName(_file), ref settings, true);
                    // Both report outputs are switched off for this run, whatever the option file
                    // says.
                    settings.Results.ReportFascicleFile = false;
                    settings.Results.ReportProtocolFile = false;

                    // should instruments incl. poles/munster be read from file to be sure they are up to date
                    transformer.lnaus.ParametersWindow pw = new transformer.lnaus.ParametersWindow(new transformer.lnaus.MainForm());
                    // Each block replaces the option-file values only when its type is above zero
                    // and its file parses; otherwise the values parsed from the option file stay
                    // in place.
                    if (settings.AdjustmentSettings.CorrInstrType > 0 && pw.ParseInstrumentFile(settings.Files.LevelTestsFile))
                    {
                        settings.AdjustmentSettings.CorrInstruments = pw.AdjustmentSettings.CorrInstruments;
                    }

                    if (settings.AdjustmentSettings.CorrLevelPoleType > 0 && pw.ParseCalibrFile(settings.Files.CalibrLevelPoleFile))
                    {
                        settings.AdjustmentSettings.CalibrLevelPoles = pw.AdjustmentSettings.CalibrLevelPoles;
                    }

                    if (settings.AdjustmentSettings.SelectionType > 0 && pw.ParseFascicleOrSelFile(settings.Files.MeasSelFile))
                    {
                        settings.AdjustmentSettings.AcceptedMeas = pw.AdjustmentSettings.AcceptedMeas;
                    }

                    LnausTransformer lt = (LnausTransformer)lnaus;
                    lt.SetGridEdits(gridsToSave);
                    // lnaus is passed by ref, so the parent may replace the transformer; the
                    // checks after the run use whatever it holds then.
                    _parent.RunCalculation(ref lnaus, null, null);

                    // Result files are opened only when exactly one file is selected and the
                    // settings' runtime type is exactly LnausSettings, not a subclass.
                    if (lnaus.GetSelectedFiles().Length == 1 && lnaus.TransformerSettings != null && lnaus.TransformerSettings.GetType() == typeof(LnausSettings))
                    {
                        _parent.OpenLnausResultFiles(lnaus);
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception in the run is written to the output as an error with its stack
                // trace.
                Output.WriteError(true, exc.Message, exc.StackTrace);
            }
        }

        /// <summary>
        /// Finds the grid row whose column 1 holds OF and opens the file named in column 2 of that
        /// row.
        /// </summary>
        private void ProcessLtopExeExited(object sender, EventArgs e)
        {
            // If no row holds the key, reading past the grid ends in an exception. It is swallowed
            // here, so no file is opened and nothing is reported.
            try
            {
                // The counter is incremented after each read, so the match sits at iRow_Output -
                // 1. If OF is in row 3, rows 0 to 3 are read and iRow_Output ends at 4.
                int iRow_Output = 0;    // Ausgabedatei und Protokolldatei gemäss Feldbezeichnung aus der Gridtabelle holen
                string strNam = null;
                while (strNam != "OF")
                {
                    strNam = (gridEdit1.GetCellValue(iRow_Output, 1)).ToString();
                    iRow_Output++;
                }

                string fileToExec = _file;
                if (_file == null) fileToExec = _tmpFile;

                // A relative name is made absolute against the folder of the executed file.
                string resfile = (gridEdit1.GetCellValue(iRow_Output - 1, 2)).ToString();
                if (!Path.IsPathRooted(resfile)) resfile = Path.GetDirectoryName(fileToExec) + Path.DirectorySeparatorChar + resfile;
                string logfile = (gridEdit1.GetCellValue(iRow_Output - 1, 4)).ToString();
                if (!Path.IsPathRooted(logfile)) logfile = Path.GetDirectoryName(fileToExec) + Path.DirectorySeparatorChar + logfile;

                this.OpenFile(resfile);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Uses the same row search as the LTOP handler, three times over: MPROT, FASZ and LOG each
        /// name a file in column 2. Each name is made absolute against the executed file's folder,
        /// and all three files are opened in that order. Any failure, including a missing key, is
        /// swallowed.
        /// </summary>
        private void ProcessLnausExeExited(object sender, EventArgs e)
        {
            try
            {
                int iRow_Output = 0;
                string strNam = null;
                while (strNam != "MPROT")
                {
                    strNam = (gridEdit1.GetCellValue(iRow_Output, 1)).ToString();
                    iRow_Output++;
                }

                int iRow_Fasz = 0;
                strNam = null;
                while (strNam != "FASZ")
                {
                    strNam = (gridEdit1.GetCellValue(iRow_Fasz, 1)).ToString();
                    iRow_Fasz++;
                }

                int iRow_Log = 0;
                strNam = null;
                while (strNam != "LOG")
                {
                    strNam = (gridEdit1.GetCellValue(iRow_Log, 1)).ToString();
                    iRow_Log++;
                }

                string fileToExec = _file;
                if (_file == null) fileToExec = _tmpFile;

                string resfile = (gridEdit1.GetCellValue(iRow_Output - 1, 2)).ToString();
                if (!Path.IsPathRooted(resfile)) resfile = Path.GetDirectoryName(fileToExec) + Path.DirectorySeparatorChar + resfile;

                string fasfile = (gridEdit1.GetCellValue(iRow_Fasz - 1, 2)).ToString();
                if (!Path.IsPathRooted(fasfile)) fasfile = Path.GetDirectoryName(fileToExec) + Path.DirectorySeparatorChar + fasfile;

                string logfile = (gridEdit1.GetCellValue(iRow_Log - 1, 2)).ToString();
                if (!Path.IsPathRooted(logfile)) logfile = Path.GetDirectoryName(fileToExec) + Path.DirectorySeparatorChar + logfile;

                this.OpenFile(resfile);
                this.OpenFile(fasfile);
                this.OpenFile(logfile);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The delegate lets OpenFile re-invoke itself through Control.Invoke.
        /// </summary>
        private delegate void OpenFileCallback(string filename);

        /// <summary>
        /// Process.Exited can be raised on a thread-pool thread. When InvokeRequired, the call is
        /// marshalled to the thread that owns this window and waits for it to finish, so the parent
        /// only opens files on the UI thread.
        /// </summary>
        private void OpenFile(string filename)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new OpenFileCallback(OpenFile), new object[] { filename });
                return;
            }
            _parent.OpenFile(filename);
        }

        #endregion LtopDat

        #region RichTextBox

        /// <summary>
        /// Shows the caret position as 1-based line and column. A caret at character 12 on the
        /// second line, which starts at character 10, shows "2 : 3". On any exception the position
        /// text is cleared.
        /// </summary>
        private void RichTextBox_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                int row = richTextBox1.GetLineFromCharIndex(richTextBox1.SelectionStart) + 1;
                int column = richTextBox1.SelectionStart - richTextBox1.GetFirstCharIndexOfCurrentLine() + 1;
                sslPosition.Text = row.ToString() + " : " + column.ToString();
            }
            catch (Exception)
            {
                sslPosition.Text = "";
            }
        }

        /// <summary>
        /// Draws 1-based line numbers from the first visible line downwards onto the line-number
        /// panel.
        /// </summary>
        private void DrawLines(Graphics g, int firstLine)
        {
            panLinesNum.SuspendLayout();
            // A zoom other than 1 is turned into a font size change of two points in the zoom's
            // direction. For example, 10 pt with zoom 1.2 becomes 12 pt, and with zoom 0.8 becomes
            // 8 pt. The new font is saved to the editor settings and the zoom is reset to 1.
            if (richTextBox1.ZoomFactor != 1f)
            {
                fileeditor.Properties.Settings.Default.FormatFontMain = new Font(richTextBox1.Font.Name, (float)Math.Round(richTextBox1.Font.SizeInPoints + 2 * Math.Sign(richTextBox1.ZoomFactor - 1)), richTextBox1.Font.Style);
                richTextBox1.ZoomFactor = 1;
                richTextBox1.Font = fileeditor.Properties.Settings.Default.FormatFontMain;
            }
            int count = richTextBox1.Lines.Length;
            int last = richTextBox1.GetCharIndexFromPosition(new System.Drawing.Point(richTextBox1.ClientRectangle.Width, richTextBox1.ClientRectangle.Height));
            int lastLine = richTextBox1.GetLineFromCharIndex(last);
            int distance = 2, leftMargin = 5, topMargin = 0, bottomMargin = 15;
            // The panel width fits a run of zeros as long as the digit count of the last visible
            // line index, plus the margins. Index 120 measures "000" and adds 5 + 2 pixels.
            SizeF maxWid = g.MeasureString(new string('0', lastLine.ToString().Length), richTextBox1.Font);
            panLinesNum.Width = (int)maxWid.Width + leftMargin + distance;
            int cur = firstLine + 1;
            // The first number is drawn at the screen y of the first visible line's first
            // character.
            float pos = richTextBox1.GetPositionFromCharIndex(richTextBox1.GetFirstCharIndexFromLine(firstLine)).Y;
            float pos2 = topMargin + pos;
            g.Clear(panLinesNum.BackColor);
            while (true)
            {
                // Numbers are right-aligned by left-padding to that same digit count.
                string s = cur.ToString().PadLeft(lastLine.ToString().Length);
                try
                {
                    // A failed DrawString skips that number and drawing goes on.
                    g.DrawString(s, richTextBox1.Font, Brushes.Black, leftMargin, pos2);
                }
                catch (Exception)
                {
                }
                cur++;
                // Stop after the last line of the text (a line past it has no position), or at the
                // first line below the visible area less the bottom margin.
                if (cur > count) break;
                pos2 = richTextBox1.GetPositionFromCharIndex(richTextBox1.GetFirstCharIndexFromLine(cur - 1)).Y;
                if (pos2 > this.ClientRectangle.Height - bottomMargin) break;
                // Messages are processed between lines while the numbers are drawn.
                Application.DoEvents();
            }
            panLinesNum.ResumeLayout();
        }

        /// <summary>
        /// Cut, copy and delete on both toolbar and menu are enabled only while text is selected.
        /// The copy button's state is the source for the others.
        /// </summary>
        private void richTextBox1_SelectionChanged(object sender, EventArgs e)
        {
            _parent.tsGridCopy.Enabled = richTextBox1.SelectionLength > 0;
            _parent.tsGridCut.Enabled = _parent.tsGridCopy.Enabled;
            _parent.tsGridDel.Enabled = _parent.tsGridCopy.Enabled;
            _parent.mnuEditCut.Enabled = _parent.tsGridCopy.Enabled;
            _parent.mnuEditCopy.Enabled = _parent.tsGridCopy.Enabled;
            _parent.mnuEditDel.Enabled = _parent.tsGridCopy.Enabled;

            int row = richTextBox1.GetLineFromCharIndex(richTextBox1.SelectionStart) + 1;
            int column = richTextBox1.SelectionStart - richTextBox1.GetFirstCharIndexOfCurrentLine() + 1;
            sslPosition.Text = row.ToString() + " : " + column.ToString();
        }

        /// <summary>
        /// Turning the timer off and on restarts its interval. The line numbers are therefore
        /// repainted once, after scrolling has paused for one interval, rather than on each scroll
        /// event.
        /// </summary>
        private void richTextBox1_VScroll(object sender, EventArgs e)
        {
            if (tmrVScroll.Enabled) tmrVScroll.Enabled = false;
            tmrVScroll.Enabled = true;
        }

        private void richTextBox1_MouseWheel(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Stops the timer so each pause in scrolling causes one repaint.
        /// </summary>
        private void tmrVScroll_Tick(object sender, EventArgs e)
        {
            tmrVScroll.Enabled = false;
            panLinesNum.Invalidate();
        }

        /// <summary>
        /// Syncs undo and redo on toolbar and menu with the text box.
        /// </summary>
        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            _parent.tsGridRedo.Enabled = RedoAvailable();
            _parent.tsGridUndo.Enabled = UndoAvailable();
            _parent.mnuEditRedo.Enabled = _parent.tsGridRedo.Enabled;
            _parent.mnuEditUndo.Enabled = _parent.tsGridUndo.Enabled;

            // Available undo marks the file as changed. With no undo left, the trailing asterisks
            // are trimmed from the title, so returning to the loaded text clears the changed mark.
            if (UndoAvailable())
                SetUnsavedChangeToTrue();
            else if (!UndoAvailable() && this.Text.EndsWith("*"))
                this.Text = this.Text.TrimEnd(new char[] { '*' });

            // detect lines changes to redraw
            if (richTextLinesCount != richTextBox1.Lines.Length)
            {
                // The panel is repainted only when the line count differs from richTextLinesCount.
                panLinesNum.Invalidate();
            }
        }

        /// <summary>
        /// The effect is set only when drag-and-drop is on in the settings and the data holds
        /// dropped files; otherwise it is left as it came.
        /// </summary>
        private void gridEdit1_DragEnter(object sender, DragEventArgs e)
        {
            // Show the user that a drop is allowed.
            if (Settings.Default.DragDrop && e.Data.GetDataPresent(DataFormats.FileDrop, false))
                e.Effect = DragDropEffects.All;
        }

        private void richTextBox1_DragEnter(object sender, DragEventArgs e)
        {
            // The text box shares the grid's drag handling.
            this.gridEdit1_DragEnter(sender, e);
        }

        /// <summary>
        /// Each dropped file is opened in the parent when drag-and-drop is enabled in the settings.
        /// </summary>
        private void gridEdit1_DragDrop(object sender, DragEventArgs e)
        {
            if (Settings.Default.DragDrop)
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string file in files)
                    _parent.OpenFile(file);
            }
        }

        private void richTextBox1_DragDrop(object sender, DragEventArgs e)
        {
            this.gridEdit1_DragDrop(sender, e);
        }

        /// <summary>
        /// Line numbers are drawn only while the text view is visible. Files ending in .fas, .pro,
        /// .sel, .int or .log get none. The comparison is case-sensitive, so .FAS still gets
        /// numbers.
        /// </summary>
        private void panLinesNum_Paint(object sender, PaintEventArgs e)
        {
            if (richTextBox1.Visible &&
                Path.GetExtension(_file) != ".fas" &&
                Path.GetExtension(_file) != ".pro" &&
                Path.GetExtension(_file) != ".sel" &&
                Path.GetExtension(_file) != ".int" &&
                Path.GetExtension(_file) != ".log")
            {
                // line erkennung neu machen wegen problemen mit der erkennung bimme GKB/GBL
                int first = richTextBox1.GetCharIndexFromPosition(new System.Drawing.Point(0, 0));
                // The first visible line is taken from the character at the text box's top-left
                // corner.
                int firstLine = richTextBox1.GetLineFromCharIndex(first);
                DrawLines(e.Graphics, firstLine);
            }
        }


        #endregion RichTextBox

        #region WebBrowser

        /// <summary>
        /// The key string is exactly "C, Control" only for Ctrl+C with no other modifier, so
        /// Ctrl+Shift+C does not copy.
        /// </summary>
        private void webBrowser1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData.ToString().CompareTo("C, Control") == 0)
            {
                mnuCtxtHtmlCopy_Click(sender, e);
            }
        }

        #endregion WebBrowser

#region context menu strip

        /// <summary>
        /// Closes every file window of the parent.
        /// </summary>
        private void mnuCtxtFileCloseAll_Click(object sender, EventArgs e)
        {
            _parent.CloseAllFiles();
        }
        
        /// <summary>
        /// Only HTML documents are handled. The PDF is placed beside the HTML file with the same
        /// base name, so C:\r\out.html gives C:\r\out.pdf.
        /// </summary>
        private void mnuCtxtFileOpenAsPdf_Click(object sender, EventArgs e)
        {
            if (_type == FileType.HtmlDocument)
            {
                string pdffile = Path.Combine(Path.GetDirectoryName(_file), Path.GetFileNameWithoutExtension(_file) + ".pdf");

                // The PDF is converted only when it does not exist yet; an existing PDF is opened
                // as it is.
                if (!File.Exists(pdffile))
                {
                    Transformer.ConvertHtmlDocToPdf(_file, pdffile, true, null); 
                }

                try
                {
                    // Opens the PDF with the program registered for it in the shell; a failure to
                    // start it is ignored.
                    Process.Start(pdffile);
                }
                catch (Exception) { }
            }
        }

#endregion

        /// <summary>
        /// Disposes the designer component container when disposing, then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
