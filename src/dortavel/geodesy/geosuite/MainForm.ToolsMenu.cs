/*
 * Handles the Tools, Calc, Project, Help and toolbar commands of the main window, most of which
 * act on the active file window or on files picked in a dialog. Several handlers follow one
 * pattern: pick input files, prepare a transformer, then run it through OpenCalculation or a
 * FileProcessor on a background thread. The LTOP command uses the shared project window to create
 * a project, import the measurement and coordinates files into it and open them before the
 * calculation starts. Toolbar button handlers forward to the matching menu handlers, so both entry
 * points behave identically. Dialog titles and messages come from the LangResx resources for the
 * current culture.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;
using System.Diagnostics;

using dortavel.geodesy.drawing;
using dortavel.geodesy.geosuite.project;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.geosuite.transformer.transint;
using dortavel.geodesy.geosuite.topometric;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.geosuite.transformer.grid;
using dortavel.geodesy.geosuite.transformer.ltop;
using dortavel.geodesy.geosuite.transformer.lnaus;
using dortavel.geodesy.parsers.ili;
using dortavel.geodesy.geosuite.transformer.magnetic_declination;

namespace dortavel.geodesy.geosuite
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Merges several ITF files chosen by the user into one output file through
        /// ItfMergeSplit.Merge, then reports how many files were merged.
        /// </summary>
        private void mnuToolsItfMerge_Click(object sender, EventArgs e)
        {
            // Any exception during the dialogs or the merge ends up in the catch below, which
            // resets the cursor and shows a localized warning.
            try
            {
                // The loop exists only to reopen the open dialog when fewer than two files were
                // selected. Every other path reaches the break at the end after one pass.
                while (true)
                {
                    OpenFileDialog ofd = new OpenFileDialog();
                    // Errors while working out the initial directory are swallowed, so the dialog
                    // then opens with its default folder.
                    try
                    {
                        // A stored DirOpenSave folder takes priority. Otherwise the dialog starts
                        // in the folder of the active file.
                        if (Properties.Settings.Default.DirOpenSave != "")
                        {
                            ofd.InitialDirectory = Properties.Settings.Default.DirOpenSave;
                        }
                        else
                        {
                            ofd.InitialDirectory = Path.GetDirectoryName(GetActiveFilename());
                        }
                    }
                    catch { }
                    ofd.Title = Program.LangResx.GetString("main_msgToolsItfmergeOpenTitle", Program.Options.LangCulture);
                    ofd.Filter = Program.LangResx.GetString("main_msgToolsItfsplitFilter", Program.Options.LangCulture);
                    ofd.RestoreDirectory = true;
                    ofd.Multiselect = true;
                    ofd.ReadOnlyChecked = true;
                    if (ofd.ShowDialog(this) == DialogResult.OK)
                    {
                        // Merging needs at least two inputs. With one file selected, the loop
                        // shows the open dialog again instead of failing.
                        if (ofd.FileNames.Length < 2)
                        {
                            continue;
                        }
                        SaveFileDialog sfd = new SaveFileDialog();
                        try
                        {
                            if (Properties.Settings.Default.DirOpenSave != "")
                            {
                                sfd.InitialDirectory = Properties.Settings.Default.DirOpenSave;
                            }
                            else
                            {
                                // Without a stored folder, the save dialog starts next to the
                                // first selected input file.
                                sfd.InitialDirectory = Path.GetDirectoryName(ofd.FileNames[0]);
                            }
                        }
                        catch { }
                        sfd.Title = Program.LangResx.GetString("main_msgToolsItfmergeSaveTitle", Program.Options.LangCulture);
                        sfd.Filter = Program.LangResx.GetString("main_msgToolsItfsplitFilter", Program.Options.LangCulture);
                        sfd.RestoreDirectory = true;
                        if (sfd.ShowDialog(this) == DialogResult.OK)
                        {
                            this.Cursor = Cursors.WaitCursor;
                            // DoEvents lets the wait cursor appear before Merge runs synchronously
                            // on the UI thread and blocks it.
                            Application.DoEvents();
                            ItfMergeSplit.Merge(ofd.FileNames, sfd.FileName);
                            this.Cursor = Cursors.Default;
                            // The success text has its {FILE} placeholder replaced by the output
                            // file name and its {FILES} placeholder by the input count. Picking
                            // three files into "all.itf" gives a message naming all.itf and 3.
                            MessageBox.Show(Program.LangResx.GetString("main_msgToolsItfmergeOk", Program.Options.LangCulture).Replace("{FILE}", Path.GetFileName(sfd.FileName)).Replace("{FILES}", ofd.FileNames.Length.ToString()), mnuToolsItfMerge.Text.TrimEnd('.'), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    // Reached after a cancel in either dialog or after a finished merge, so the
                    // handler runs at most one merge per click.
                    break;
                }
            }
            catch (Exception err)
            {
                // The cursor is reset here because an exception from Merge skips the reset after
                // the merge call.
                this.Cursor = Cursors.Default;
                string msg = "";
                // Messages starting with "main_msg" are treated as resource keys and translated.
                // Any other message is replaced by a generic error text, so raw exception text is
                // never shown.
                if (err.Message.StartsWith("main_msg"))
                {
                    msg = Program.LangResx.GetString(err.Message, Program.Options.LangCulture) + "\n" + Program.LangResx.GetString("main_msgToolsItfmergeError", Program.Options.LangCulture);
                }
                else
                {
                    msg = Program.LangResx.GetString("warn_msgError", Program.Options.LangCulture) + ". " + Program.LangResx.GetString("main_msgToolsItfmergeError", Program.Options.LangCulture);
                }
                MessageBox.Show(msg, mnuToolsItfMerge.Text.TrimEnd('.'), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Refreshes the check marks of the toolbar context menu from the current visibility of
        /// each toolbar every time it opens. Toolbars hidden through the View menu therefore show
        /// up correctly here.
        /// </summary>
        private void ctxtMnuToolbars_Opening(object sender, CancelEventArgs e)
        {
            mnuCtxtTbGridEdit.Checked = tsGridEdit.Visible;
            mnuCtxtTbCalc.Checked = tsCalc.Visible;
            mnuCtxtTbProject.Checked = tsProject.Visible;
            mnuCtxtTbStandard.Checked = tsStandard.Visible;
            mnuCtxtTbView.Checked = tsView.Visible;
        }

        /// <summary>
        /// Same synchronisation as the context menu, for the View &gt; Toolbars drop-down, which
        /// has its own menu items.
        /// </summary>
        private void mnuViewToolbars_DropDownOpening(object sender, EventArgs e)
        {
            mnuViewTbGridEdit.Checked = tsGridEdit.Visible;
            mnuViewTbCalc.Checked = tsCalc.Visible;
            mnuViewTbProject.Checked = tsProject.Visible;
            mnuViewTbStandard.Checked = tsStandard.Visible;
            mnuViewTbView.Checked = tsView.Visible;
        }

        private void mnuCalcTransintExport_Click(object sender, EventArgs e)
        {
            ExportWindow exportWin = new ExportWindow();
            exportWin.ShowDialog(this);
        }

        private void mnuCalcMagnDeclination_Click(object sender, EventArgs e)
        {
            Main.InteractiveCalculation(Program.Options.LangId);
        }

        private void mnuHelpChangelog_Click(object sender, EventArgs e)
        {
            OpenHtml("http://files.example/updates/changelog.txt", mnuHelpChangelog.Text.TrimEnd('.'), true, true, null);
        }

        /// <summary>
        /// Edits the header of a RINEX observation file. It uses the active window when that is
        /// one, and otherwise lets the user open files one after another.
        /// </summary>
        private void mnuToolsRinexHeaderEdit_Click(object sender, EventArgs e)
        {
            //
            // test opened file
            //
            FileWindow fileWin = GetActiveFileWindow();
            // A window qualifies only if it holds measures and its format name both begins with
            // "RINEX_" and ends with "_Obs_Data". In that case the header is edited in place and
            // the user saves it like any other change.
            if (fileWin != null && fileWin.FileType == FileType.Measures && fileWin.Format.StartsWith("RINEX_") && fileWin.Format.EndsWith("_Obs_Data"))
            {
                fileWin.EditRinexObsDataHeader();
                return;
            }
            //
            // no opened file
            //
            while (true)
            {
                // Unlike the ITF merge, this dialog falls back to its default folder rather than
                // the active file's folder when DirOpenSave is empty.
                OpenFileDialog ofd = new OpenFileDialog();
                if (Properties.Settings.Default.DirOpenSave != "")
                {
                    ofd.InitialDirectory = Properties.Settings.Default.DirOpenSave;
                }
                ofd.Title = Program.LangResx.GetString("main_msgToolsRinexHeaderOpenTitle", Program.Options.LangCulture);
                ofd.Filter = Program.LangResx.GetString("main_msgToolsRinexHeaderFilter", Program.Options.LangCulture) + "|" + Program.LangResx.GetString("main_msgOpenFileFilterAll", Program.Options.LangCulture);
                ofd.RestoreDirectory = true;
                // Cancelling the open dialog is the only way out of the loop that does not depend
                // on the editor's answer.
                if (ofd.ShowDialog(this) != DialogResult.OK)
                {
                    break;
                }
                // The file is loaded into a window that is not shown, so it can be edited and
                // saved without appearing among the open documents.
                fileWin = OpenFileHidden(ofd.FileName);
                if (fileWin != null && fileWin.FileType == FileType.Measures && fileWin.Format.StartsWith("RINEX_") && fileWin.Format.EndsWith("_Obs_Data"))
                {
                    string backupFile = null;
                    bool editNextFile = false, linesNumberChanged = false;
                    // The file is saved only when the header editor reports a change. The success
                    // message names the full path of the picked file.
                    if (fileWin.EditRinexObsDataHeader(out backupFile, out editNextFile, out linesNumberChanged))
                    {
                        if (fileWin.SaveFile())
                        {
                            MessageBox.Show(Program.LangResx.GetString("main_msgToolsRinexHeaderSaveOk", Program.Options.LangCulture).Replace("{FILE}", ofd.FileName), mnuToolsRinexHeaderEdit.Text.TrimEnd('.'), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    // The hidden window is closed whether or not anything was saved, which
                    // releases it before the next pass.
                    fileWin.Close();
                    // When editNextFile comes back true, the loop asks for another file to edit.
                    if (!editNextFile)
                    {
                        break;
                    }
                }
                else
                {
                    // A wrong or unreadable file offers Retry or Cancel. Retry closes any hidden
                    // window that did load and shows the open dialog again.
                    if (MessageBox.Show(Program.LangResx.GetString("file_msgFormatError", Program.Options.LangCulture).Replace("{FILE}", ofd.FileName), mnuToolsRinexHeaderEdit.Text.TrimEnd('.'), MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) != DialogResult.Retry)
                    {
                        break;
                    }
                    else if (fileWin != null)
                    {
                        fileWin.Close();
                    }
                }
            }
        }

        private void tsGridRinexHeader_Click(object sender, EventArgs e)
        {
            mnuToolsRinexHeaderEdit_Click(sender, e);
        }

        /// <summary>
        /// Converts a file picked by the user to KML on a background thread, showing progress in a
        /// calculation result window.
        /// </summary>
        private void mnuToolsShapeToKml_Click(object sender, EventArgs e)
        {
            //
            // get filenames
            //
            OpenFileDialog ofd = new OpenFileDialog();
            if (Properties.Settings.Default.DirOpenSave != "")
            {
                ofd.InitialDirectory = Properties.Settings.Default.DirOpenSave;
            }
            ofd.Title = Program.LangResx.GetString("main_msgToolsShapeToKmlOpenTitle", Program.Options.LangCulture);
            ofd.Filter = Program.LangResx.GetString("main_msgToolsShapeToKmlOpenFilter", Program.Options.LangCulture);
            ofd.RestoreDirectory = true;
            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                // The output name defaults to the input name without extension, in the input's
                // folder. The save filter supplies the KML extension.
                sfd.FileName = Path.GetFileNameWithoutExtension(ofd.FileName);
                sfd.InitialDirectory = Path.GetDirectoryName(ofd.FileName);
                sfd.Title = Program.LangResx.GetString("main_msgToolsShapeToKmlSaveTitle", Program.Options.LangCulture);
                sfd.Filter = Program.LangResx.GetString("main_msgToolsShapeToKmlSaveFilter", Program.Options.LangCulture);
                sfd.RestoreDirectory = true;
                sfd.OverwritePrompt = true;
                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
	    			//
                    // change Reframe to transform to kml format
                    //                 
                    ReframeTransformer transformer = new ReframeTransformer(new ReframeSettings() { InputPlaFrame = ReframeSettings.PlanimetricFrame.LV95, OutputPlaFrame = ReframeSettings.PlanimetricFrame.WGS84_D, GenerateDifferencesFile = false });
                    List<Transformer> transformers = new List<Transformer>();
                    transformers.Add(transformer);
                    // The processor is registered in _processings with progress and termination
                    // handlers before its thread starts, so no event is raised before a handler
                    // exists. Its log is written next to the output file with ".log" appended.
                    FileProcessor fileprocessing = new FileProcessor("ReframeKML", ofd.FileName, null, sfd.FileName, false, transformers, sfd.FileName + ".log", null, null, Program.Options.LangCulture, false);
                    fileprocessing.Progressing += FileProcessor_Progressing;
                    fileprocessing.Terminated += FileProcessor_Terminated;
                    _processings.Add(fileprocessing);

                    CalculationResultWindow calcWindow = new CalculationResultWindow(this, transformer);
                    // Reading Handle creates the window handle now, before the worker thread
                    // starts raising events that reach this window.
                    IntPtr handle = calcWindow.Handle;
                    calcWindow.AttachFileProcessor(ref fileprocessing, true, false);
                    // IsBackground means the conversion thread does not keep the process alive
                    // after the main window exits. The thread name combines the input file name
                    // with "->KML".
                    Thread t = new Thread(new ThreadStart(fileprocessing.Run));
                    t.Name = Path.GetFileName(ofd.FileName) + "->KML";
                    t.IsBackground = true;
                    fileprocessing.Thread = t;
                    t.Start();
                    Application.DoEvents();
                }
            }
        }

        private void tsCalcLtop_Click(object sender, EventArgs e)
        {
            mnuCalcLtop_Click(sender, e);
        }

        private void tsCalcLnaus_Click(object sender, EventArgs e)
        {
            mnuCalcLnaus_Click(sender, e);
        }

        /// <summary>
        /// Starts an LTOP calculation. If the active file is an LTOP_DAT settings file, the
        /// calculation is built from it inside a new project. Otherwise it starts from project or
        /// open files with default settings.
        /// </summary>
        private void mnuCalcLtop_Click(object sender, EventArgs e)
        {
            //
            // load Ltop settings
            //
            FileWindow activeFileWin = GetActiveFileWindow();
            FileWindow measFileWin = null;
            FileWindow kooFileWin = null;
            if (activeFileWin != null && activeFileWin.Format != null && activeFileWin.Format.CompareTo("LTOP_DAT") == 0)
            {
                //
                // check unsaved changes
                // 
                if (activeFileWin.UnsavedChanges())
                {
                    // YesNoCancel: Cancel aborts, Yes saves first, and No continues with the
                    // version on disk, because FromDat reads the file and not the editor contents.
                    DialogResult result = MessageBox.Show(this, Program.LangResx.GetString("main_msgCalcUnsavedChanges", Program.Options.LangCulture).Replace("{FILE}", activeFileWin.ToString()).Replace("\\n", "\n"), Program.LangResx.GetString("file_btnLtopDatEdit", Program.Options.LangCulture).TrimEnd('.'), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Cancel)
                    {
                        return;
                    }
                    else if (result == DialogResult.Yes)
                    {
                        activeFileWin.SaveFile();
                    }
                }
                //
                // start calculation
                //
                LtopSettings settings = new LtopSettings();
                settings.FromDat(activeFileWin.Filename);
                LtopTransformer transformer = new LtopTransformer(settings);
                //
                // add files to a new project
                //
                while (!CreateProjectForCalculation(transformer, null))
                {
                    if (MessageBox.Show(Program.LangResx.GetString("main_msgCreateProjectError", Program.Options.LangCulture).Replace("\\n", "\n"), this.mnuCalcLtop.Text, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry)
                    {
                        continue;
                    }
                    return;
                }
                string measFilename = settings.MeasuresFile;
                string kooFilename = settings.Datum.CoordinatesFilePath;
                // Both files are added to the new project using the ltop.xml template. Either
                // result may be null, and every later step checks for that before using it.
                project.File measProjFile = _projectWindow.ProjectFolder.AddFile(measFilename, Path.Combine(Templates.GetTemplatesDir(), "ltop.xml"), FileType.Measures, false);
                project.File kooProjFile = _projectWindow.ProjectFolder.AddFile(kooFilename, Path.Combine(Templates.GetTemplatesDir(), "ltop.xml"), FileType.Coordinates, false);
                _projectWindow.LoadProjectInTreeView();
                //
                // open listed coordinates file
                //
                if (kooProjFile != null && !FileOpened(kooProjFile.Path, false))
                {
                    kooFileWin = OpenFile(kooProjFile.Path);
                    if (kooFileWin != null)
                    {
                        settings.Datum.SetCoordinatesFilePath(kooFileWin.Filename);
                    }
                    else
                    {
                        // A missing coordinates file only warns. OK goes on without it, and
                        // Cancel, which is the default button, aborts.
                        if (MessageBox.Show(Program.LangResx.GetString("main_msgCalcLtopKooFileMissing", Program.Options.LangCulture).Replace("{FILE}", kooProjFile.Path).Replace("\\n", "\n"), Program.LangResx.GetString("main_msgFileNotFound", Program.Options.LangCulture), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                }
                //
                // open measurement file
                //
                if (measProjFile != null && settings.MeasuresFile != null && !FileOpened(measProjFile.Path, false))
                {
                    measFileWin = OpenFile(measProjFile.Path);
                    if (measFileWin != null)
                    {
                        settings.MeasuresFile = measFileWin.Filename;
                    }
                    else
                    {
                        if (MessageBox.Show(Program.LangResx.GetString("main_msgCalcLtopMesFileMissing", Program.Options.LangCulture).Replace("{FILE}", measProjFile.Path).Replace("\\n", "\n"), Program.LangResx.GetString("main_msgFileNotFound", Program.Options.LangCulture), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                }
                //
                // inform user about moved files to project
                //
                if (Properties.Settings.Default.ProjectImportConfirm)
                {
                    // Each imported file is listed as a pair of file name and folder for the
                    // two-column confirmation list.
                    List<string[]> filesImported = new List<string[]>();
                    if (kooProjFile != null)
                    {
                        filesImported.Add(new string[2] { Path.GetFileName(kooProjFile.Path), Path.GetDirectoryName(kooProjFile.Path) });
                    }
                    if (measProjFile != null)
                    {
                        filesImported.Add(new string[2] { Path.GetFileName(measProjFile.Path), Path.GetDirectoryName(measProjFile.Path) });
                    }
                    // The cursor is set to normal while the confirmation dialog is shown, then
                    // switched back to the wait cursor for the calculation.
                    this.Cursor = Cursors.Default;
                    ListViewBox listViewBox = new ListViewBox();
                    listViewBox.ShowDialog(Program.LangResx.GetString("log_msgProjectCreated", Program.Options.LangCulture).TrimEnd('.'), Program.LangResx.GetString("main_msgProjectFilesImported", Program.Options.LangCulture).Replace("\\n", "\n"), new string[] { Program.LangResx.GetString("page_cboHeaderLeft1", Program.Options.LangCulture), Program.LangResx.GetString("page_cboHeaderLeft2", Program.Options.LangCulture) }, filesImported.ToArray());
                    this.Cursor = Cursors.WaitCursor;
                }
                //
                // calculation
                // 
                if (OpenCalculation(transformer, new string[] { settings.MeasuresFile }, true) == DialogResult.OK)
                {
                    _projectWindow.RemoveFile(activeFileWin.Filename);
                    activeFileWin.Close();
                }
            }
            //
            // open without settings
            //
            else
            {
                List<string> filenames = new List<string>();
                LtopTransformer transformer = new LtopTransformer();
                //
                // open within project
                //
                if (_projectWindow.ProjectFolder != null)                
                {
                    // Inside an existing project, every coordinates and measures file of the
                    // project is a candidate input.
                    for (int j = 0; j < _projectWindow.ProjectFolder.Files.Count; j++)
                    {
                        if (_projectWindow.ProjectFolder.Files[j].FileType == FileType.Coordinates || _projectWindow.ProjectFolder.Files[j].FileType == FileType.Measures)
                        {
                            filenames.Add(_projectWindow.ProjectFolder.Files[j].Path);
                        }
                    }
                }
                //
                // open without project
                //
                else
                {
                    //
                    // add files to a new project
                    //
                    while (!CreateProjectForCalculation(transformer, null))
                    {
                        if (MessageBox.Show(Program.LangResx.GetString("main_msgCreateProjectError", Program.Options.LangCulture).Replace("\\n", "\n"), this.mnuCalcLtop.Text, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry)
                        {
                            continue;
                        }
                        return;
                    }
                    FileWindow[] openFiles = GetOpenedGridFiles();
                    for (int j = 0; j < openFiles.Length; j++)
                    {
                        // Because && binds tighter than ||, this accepts any LTOP_ME window, or a
                        // coordinates window whose format starts with "LTOP_".
                        if (openFiles[j].Format == "LTOP_ME" || openFiles[j].FileType == FileType.Coordinates && openFiles[j].Format.StartsWith("LTOP_"))
                        {
                            filenames.Add(openFiles[j].Filename);
                        }
                    }
                }
                // With more than one candidate, the list is cut down to the active file when that
                // is an LTOP_ME window, and cleared otherwise. A list of zero or one candidate is
                // passed on as it is.
                if (filenames.Count > 1)
                {
                    if (GetActiveFileWindow() != null && GetActiveFileWindow().Format == "LTOP_ME")
                    {
                        filenames = new List<string>();
                        filenames.Add(GetActiveFilename());
                    }
                    else
                    {
                        filenames = new List<string>();
                    }
                }
                OpenCalculation(transformer, null, filenames.ToArray(), false);
            }
        }

        /// <summary>
        /// Opens the Lnaus options editor of the active file window.
        /// </summary>
        private void mnuCalcLnaus_Click(object sender, EventArgs e)
        {
            FileWindow activeFileWin = GetActiveFileWindow();
            try
            {
                // With no active window, or when the window's handler throws, the catch logs the
                // exception as a warning and opens the Lnaus calculation with a fresh transformer
                // and no input files.
                activeFileWin.btnLnausOptEdit_Click(sender, e);
            }
            catch (Exception ex)
            {
                dortavel.geodesy.geosuite.transformer.Output.WriteWarning(true, ex.Message, ex.StackTrace);
                OpenCalculation(new LnausTransformer(), null, null, false);
                return;
            }
        }

        private void tsToolsRinexHeader_Click(object sender, EventArgs e)
        {
            mnuToolsRinexHeaderEdit_Click(sender, e);
        }

        private void tsToolsOptions_Click(object sender, EventArgs e)
        {
            mnuToolsOptions_Click(sender, e);
        }

        private void tsToolsBatch_Click(object sender, EventArgs e)
        {
            mnuToolsBatch_Click(sender, e);
        }

        private void tsToolsCheckFile_ButtonClick(object sender, EventArgs e)
        {
            mnuToolsCheckFileAll_Click(sender, e);
        }

        private void tsToolsCheckFileAll_Click(object sender, EventArgs e)
        {
            mnuToolsCheckFileAll_Click(sender, e);
        }

        private void tsToolsCheckFilePla_Click(object sender, EventArgs e)
        {
            mnuToolsCheckFilePla_Click(sender, e);
        }

        private void tsToolsCheckFileAlt_Click(object sender, EventArgs e)
        {
            mnuToolsCheckFileAlt_Click(sender, e);
        }

        /// <summary>
        /// The two flags passed to CheckFileContent select the checks. The All command sets both,
        /// the Pla command only the first and the Alt command only the second. Nothing happens
        /// without an active file.
        /// </summary>
        internal void mnuToolsCheckFileAll_Click(object sender, EventArgs e)
        {
            FileWindow fileWin = GetActiveFileWindow();
            if (fileWin != null)
            {
                fileWin.CheckFileContent(true, true);
            }
        }

        private void mnuToolsCheckFilePla_Click(object sender, EventArgs e)
        {
            FileWindow fileWin = GetActiveFileWindow();
            if (fileWin != null)
            {
                fileWin.CheckFileContent(true, false);
            }
        }

        private void mnuToolsCheckFileAlt_Click(object sender, EventArgs e)
        {
            FileWindow fileWin = GetActiveFileWindow();
            if (fileWin != null)
            {
                fileWin.CheckFileContent(false, true);
            }
        }

        internal void mnuEditQuery_Click(object sender, EventArgs e)
        {
            FileWindow fileWin = GetActiveFileWindow();
            if (fileWin != null)
            {
                // The query window is shown modeless, owned by the main form, and bound to the
                // file that was active when it was opened.
                QueryWindow winQuery = new QueryWindow(this, fileWin);
                winQuery.Show(this);
            }
        }

        internal void mnuEditLtopMeasDiscard_Click(object sender, EventArgs e)
        {
            FileWindow fileWin = GetActiveFileWindow();
            if (fileWin != null)
            {
                // The flag is true only while the menu text equals the localized "discard" label.
                // The menu text therefore decides whether the selected measure is discarded or
                // restored.
                fileWin.DiscardLtopMeasure(mnuEditLtopMeasDiscard.Text.CompareTo(Program.LangResx.GetString("main_mnuEditLtopMeasDiscard", Program.Options.LangCulture)) == 0);
            }
        }

        /// <summary>
        /// Opens the point-on-line dialog for the active file. When a drawing window exists, it is
        /// activated and its drawing is passed to the dialog.
        /// </summary>
        private void mnuCalcTopoPointOnLine_Click(object sender, EventArgs e)
        {
            FileWindow activeFileWin = GetActiveFileWindow();
            if (activeFileWin == null)
            {
                return;
            }
            CadWindow activeDrawWin = GetDrawingWindow();
            Drawing2D drawing = null;
            if (activeDrawWin != null)
            {
                activeDrawWin.Activate();
                drawing = activeDrawWin.GetDrawingControl();
            }
            ProjPointOnLine dlg = new ProjPointOnLine(activeFileWin.Filename, drawing);
            dlg.Text = Program.LangResx.GetString("main_mnuCalcTopoPointOnLine", Program.Options.LangCulture);
            // The active file window becomes the owner, which CalcWin_FormClosing reads to know
            // where to add the computed points.
            dlg.FormClosing += new FormClosingEventHandler(CalcWin_FormClosing);
            dlg.Owner = activeFileWin;
            dlg.Show();
        }

        private void mnuProjectLocation_Click(object sender, EventArgs e)
        {
            if (_projectWindow != null && _projectWindow.ProjectFolder != null)
            {
                try
                {
                    // The folder path is wrapped in quotes so a path containing spaces reaches
                    // explorer as a single argument. Errors while starting the process are
                    // ignored.
                    string folder = "\"" + _projectWindow.ProjectFolder.FolderPath + "\"";
                    System.Diagnostics.Process.Start("explorer.exe", folder);
                }
                catch (Exception) { }
            }
        }

        private void tsProjLocation_Click(object sender, EventArgs e)
        {
            mnuProjectLocation_Click(sender, e);
        }

        /// <summary>
        /// On closing a calculation dialog, its owning file window is activated again. If the
        /// dialog ended with OK and its Tag holds a list of points, those points are added to that
        /// window and recorded in the history.
        /// </summary>
        private void CalcWin_FormClosing(object sender, FormClosingEventArgs e)
        {
            FileWindow winParent = null;
            try
            {
                winParent = (FileWindow)((Form)sender).Owner;
                winParent.Activate();
            }
            catch (Exception) { }
            // The Tag is expected to hold a List of transformer.Point. A different type fails the
            // cast and is silently ignored by the outer catch.
            if (((Form)sender).DialogResult == DialogResult.OK && ((Form)sender).Tag != null)
            {
                try
                {
                    List<transformer.Point> newPoints = (List<transformer.Point>)((Form)sender).Tag;
                    List<Dictionary<KeyAttribute, Object>> newPointsList = new List<Dictionary<KeyAttribute, Object>>();
                    // Each point becomes a dictionary with its Ident. A 2D point adds E and N, a
                    // 1D point adds H, and a 3D point adds all three. A point that throws is
                    // skipped without stopping the rest.
                    for (int i = 0; i < newPoints.Count; i++)
                    {
                        try
                        {
                            Dictionary<KeyAttribute, Object> dictNewPoint = new Dictionary<KeyAttribute, Object>();
                            dictNewPoint.Add(KeyAttribute.Ident, newPoints[i].Id);
                            Dimension dimension = newPoints[i].GetDimension();
                            if (dimension == Dimension.Position_2D || dimension == Dimension.PositionAndHeight_3D)
                            {
                                dictNewPoint.Add(KeyAttribute.CoordE_X_Lon, newPoints[i].E);
                                dictNewPoint.Add(KeyAttribute.CoordN_Y_Lat, newPoints[i].N);
                            }
                            if (dimension == Dimension.Height_1D || dimension == Dimension.PositionAndHeight_3D)
                            {
                                dictNewPoint.Add(KeyAttribute.CoordH_Z, newPoints[i].H);
                            }
                            newPointsList.Add(dictNewPoint);
                        }
                        catch (Exception) { }
                    }
                    // The history entry puts the dialog's caption into the {DESCR} placeholder and
                    // records the file and the current project.
                    winParent.AddPointObjects(newPointsList.ToArray());
                    _histWindow.AddOperation(new HistoryWindow.HistoryOperation(DateTime.Now, Program.LangResx.GetString("hist_msgCalculation", Program.Options.LangCulture).Replace("{DESCR}", ((Form)sender).Text), winParent.Filename, _projectWindow.GetCurrentProjectFilename()));
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Both the toolbar button and the menu call SaveFileAs with false.
        /// </summary>
        private void tsProjSaveAs_Click(object sender, EventArgs e)
        {
            _projectWindow.SaveFileAs(false);
        }

        private void mnuProjectSaveAs_Click(object sender, EventArgs e)
        {
            _projectWindow.SaveFileAs(false);
        }

        private void mnuHelpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the table of contents of the help file. Failures such as a missing help
                // file are ignored.
                Help.ShowHelp(this, Program.GetHelpFile(), HelpNavigator.TableOfContents, "0");
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Disposes the designer's components container before the base form cleans up. That
        /// container is only touched when disposing is true and it has been created.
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
