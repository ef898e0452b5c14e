/*
 * Handles the main window's lifecycle and its menu and toolbar clicks. Load creates the docked
 * tool windows, restores their sizes and visibility from Settings, then opens command-line files
 * or the last session and starts the backup timer and two helper threads. FormClosing writes the
 * same state back into Settings and closes files and the project, and it can cancel the close. The
 * backup and evaluation timers work on the open FileWindow documents. The View menu Checked flags
 * track which tool windows are shown: Load sets them, the toggle handlers flip them, and closing
 * saves them.
 */
#region Using
using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Threading;
using System.Resources;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.geosuite.Properties;
using dortavel.geodesy.magnetic;
using dortavel.geodesy.geosuite.transformer.transint;
using WeifenLuo.WinFormsUI.Docking;
using dortavel.geodesy.geosuite.topometric;
using DockState = WeifenLuo.WinFormsUI.Docking.DockState;
using Font = System.Drawing.Font;
using Point = System.Drawing.Point;
using Thread = System.Threading.Thread;
#endregion
namespace dortavel.geodesy.geosuite
{
	public partial class MainForm : Form
	{
        /// <summary>
        /// The order of steps matters here. Windows must exist before their saved layout is
        /// applied, settings must be reloaded before they are read, and tsPanel and dockPanel stay
        /// hidden until the toolbar layout and windows are in place.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Paired with the ResumeLayout call at the end of this handler, so the whole startup
            // is laid out once.
            SuspendLayout();

            // masque le panel
            dockPanel.Visible = false;
            tsPanel.Visible = false;

            // init dockpanel
            _projectWindow = new ProjectWindow(this);
            // The web map window is only created when not running on Mono. Otherwise _mapWindow
            // stays null and its menu and toolbar entries are hidden, which is why later uses
            // check it for null.
            if (!Program.RunningOnMono())
            {
                _mapWindow = new MapOnlineWindow(this);
            }
            else
            {
                mnuViewMap.Visible = false;
                tsViewWebmap.Visible = false;
            }
            _histWindow = new HistoryWindow(this);
            _warnWindow = new WarningWindow(this);
            _resultWindow = new ResultWindow(this);
            _projectWindow.Show(dockPanel, DockState.DockLeft);
            // The map is docked under the project window's pane and takes half (0.5) of that pane.
            if (_mapWindow != null) _mapWindow.Show(_projectWindow.Pane, DockAlignment.Bottom, 0.5);
            _histWindow.Show(dockPanel, DockState.DockBottom);
            _warnWindow.Show(dockPanel, DockState.DockBottom);
            _resultWindow.Show(dockPanel, DockState.DockBottom);

            // recharge les configs utilisateur
			fileeditor.Properties.Settings.Default.Reload();
			Settings.Default.Reload();

			// Lets pending window messages run so the windows shown above are created before the
			// dock panel's layout is frozen.
			Application.DoEvents();

			// bloque le dockpanel
			dockPanel.SuspendLayout();

            // init l'ouverture des windows
            dockPanel.DockBottomPortion = Settings.Default.DockWarningsSize;
            // The left column size comes from DockMapSize when a map exists and from
            // DockProjectSize otherwise. FormClosing saves the left portion under the matching
            // key.
            if (_mapWindow != null)
                dockPanel.DockLeftPortion = Settings.Default.DockMapSize;
            else
                dockPanel.DockLeftPortion = Settings.Default.DockProjectSize;
            dockPanel.DockRightPortion = Settings.Default.DockCadSize;
            // Each hidden window also has its menu item unchecked. The toggle handlers and
            // FormClosing read Checked as the visibility state, so both must agree.
            if (!Settings.Default.DockMapVisible && _mapWindow != null)
            {
                mnuViewMap.Checked = false;
                _mapWindow.Hide();
            }
            if (!Settings.Default.DockProjectVisible)
            {
                mnuViewProject.Checked = false;
                _projectWindow.Hide();
            }
            if (!Settings.Default.DockHistoryVisible)
            {
                mnuViewHistory.Checked = false;
                _histWindow.Hide();
            }
            if (!Settings.Default.DockWarningsVisible)
            {
                mnuViewWarnings.Checked = false;
                _warnWindow.Hide();
            }
            if (!Settings.Default.DockResultsVisible)
            {
                mnuViewResults.Checked = false;
                _resultWindow.Hide();
            }
            // The status bar has no window of its own. Unchecking and then calling the click
            // handler applies the hidden state to the status strip of every open file and CAD
            // document.
            if (!Settings.Default.DockStatusVisible)
            {
                mnuViewStatus.Checked = false;
                mnuViewStatus_Click(sender, e);
            }
            dockPanel.ResumeLayout();

            UpdateUI(this);

            // initialisations
            mnuCalcReframe.ToolTipText = Program.LangResx.GetString("main_tsCalcReframeFileDisabled", Program.Options.LangCulture);
            tsCalcReframeFile.ToolTipText = Program.LangResx.GetString("main_tsCalcReframeFile", Program.Options.LangCulture) + " " + Program.LangResx.GetString("main_tsCalcReframeFileDisabled", Program.Options.LangCulture);
            mnuCalcLtop.ToolTipText = Program.LangResx.GetString("main_tsCalcLtopDisabled", Program.Options.LangCulture);
            tsCalcLtop.ToolTipText = Program.LangResx.GetString("main_tsCalcLtop", Program.Options.LangCulture) + " " + Program.LangResx.GetString("main_tsCalcLtopDisabled", Program.Options.LangCulture);
            mnuCalcTransint.ToolTipText = Program.LangResx.GetString("main_tsCalcReframeFileDisabled", Program.Options.LangCulture);
            tsCalcTransint.ToolTipText = Program.LangResx.GetString("main_tsCalcTransint", Program.Options.LangCulture) + " " + Program.LangResx.GetString("main_tsCalcReframeFileDisabled", Program.Options.LangCulture);

            // projectopened event for warning
			_projectWindow.ProjectOpened += ProjectWindow_ProjectOpened;
            _projectWindow.ProjectClosed += ProjectWindow_ProjectClosed;

            // grid non visible
            tsGridLineType.Visible = false;
            mnuEditInsertLineType.Enabled = false;
            mnuEditRemoveRowType.Enabled = false;

            // restore de la toolbar
            RestoreTsLayout();

            // affiche les panels
            tsPanel.Visible = true;

            // check les modules
            CheckAvailableModules();

            // help
            mnuHelpHelp.Visible = (Program.GetHelpFile() != null);

            // print
            _pageSettings = new PageSettings(printDialog.PrinterSettings);

            // reset float windows pos
            if (mnuViewProject.Checked) _projectWindow.Activate();
            else if(mnuViewWarnings.Checked) _warnWindow.Activate();

            // update instrument database
            new Thread(Program.UpdateInstrumentsDb){Name = "dortavel GeoSuite Instruments DB Updater"}.Start();

            // check for updates
            if (Settings.Default.UpdateAutoCheck && DateTime.Now.Subtract(Settings.Default.UpdateLastCheck).TotalHours >= 24)
                new Thread(Program.CheckForUpdates){Name = "dortavel GeoSuite Updater"}.Start(true);

            Application.DoEvents();

			// ouvre les fichiers en arguments
			if (_startupFiles != null && _startupFiles.Length > 0)
			{
				foreach (string file in _startupFiles)
				{
					if (!File.Exists(file)) continue;
					OpenFile(file);
				}
			}
			else
			{
                // ouvre les fichiers de la dernière session
                if (Settings.Default.SaveSession && Settings.Default.LastSession != null)
                {
                    // A session entry that is not an existing file but is a well-formed absolute
                    // URI is reopened as a web page. Every other entry goes to OpenFile, including
                    // the project folder path that FormClosing may have stored.
                    foreach (string file in Settings.Default.LastSession)
                    {
                        if (!File.Exists(file) && Uri.IsWellFormedUriString(file, UriKind.Absolute))
                            OpenHtml(file, file, false, true, null);
                        else
                            OpenFile(file);
                    }
                }
			}

			// crée un projet si besoin
			if (Settings.Default.ProjectAutoNew && mnuProject.Visible && !_projectWindow.CreateProject(ProjectWindow.OpenedFilesAddMode.Ask))
                throw new Exception("No empty projet could be created!");

            // génère les menus
            if (mnuFileRecentFiles.DropDownItems.Count == 0)
                WriteRecentFilesToMenu();
            if (mnuFileRecentProj.DropDownItems.Count == 0 && mnuProject.Visible)
                WriteRecentProjectsToMenu();

            // démarre le backup
			if (Settings.Default.BackupAuto > 0)
			{
				tmrBackup.Interval = Settings.Default.BackupAuto * 1000 * 60;
				tmrBackup.Enabled = true;
			}

            // affiche la cad
            if (Settings.Default.GraphicalViewRestore)
                if (_cadWindow == null || !_cadWindow.Visible)
                    LoadCadWindow(true, true);

            // débloque le dockpanel
            ResumeLayout();
            dockPanel.Visible = true;
			Cursor.Current = Cursors.Default;
		}

        /// <summary>
        /// The timer is disabled first so it cannot tick again while the message box is open.
        /// </summary>
        private void tmrEval_Tick(object sender, EventArgs e)
        {
            ((System.Windows.Forms.Timer)sender).Enabled = false;

            // affiche le message
            MessageBox.Show(this, Program.LangResx.GetString("main_msgEvaluationEnd").Replace("\\n", "\n"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            
            // close files
            while (MdiChildren.Length > 0)
            {
                // Closing is retried, with the message shown again, as long as any child window
                // stays open (for example when the user cancels a save prompt). So the program
                // only exits once every file is closed.
                CloseAllFiles();
                if (MdiChildren.Length > 0) 
                    MessageBox.Show(this, Program.LangResx.GetString("main_msgEvaluationEnd").Replace("\\n", "\n"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // ferme le programme
            Application.Exit();
        }

        /// <summary>
        /// The toolbar layout is saved first, so it is kept even if the close is cancelled below.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SuspendLayout();
            SaveTsLayout();
            ResumeLayout();

			// en cours d'exécution??
			if (_processings.Count > 0)
			{
                // Yes aborts every running processing, walking from the end. The index is checked
                // again because the list can get shorter while aborting. Any other answer cancels
                // the close before anything else is saved.
                if (MessageBox.Show(this, Program.LangResx.GetString("main_msgAbortThread", Program.Options.LangCulture).Replace("\\n", "\n"), Program.LangResx.GetString("main_msgExit", Program.Options.LangCulture), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					for (int i = _processings.Count - 1; i >= 0; i--) 
						if (i < _processings.Count) _processings[i].Abort();
				}
				else
				{
					e.Cancel = true;
					return;
				}
			}

			// save session
			if (Settings.Default.SaveSession)
			{
				Cursor.Current = Cursors.WaitCursor;
				// The stored collection is reused and cleared, or created on first use.
				if (Settings.Default.LastSession == null) Settings.Default.LastSession = new StringCollection();
				else
				{
					Settings.Default.LastSession.Clear();
				}
                // With a project open, only the project folder is stored. Otherwise the session
                // holds the paths of open FileWindow documents, with unsaved ones (null Filename)
                // skipped. The exact type test also skips subclasses.
                if (ProjectWindow.ProjectFolder != null)
                {
                    Settings.Default.LastSession.Add(ProjectWindow.ProjectFolder.FolderPath);
                }
                else
                {
                    foreach (IDockContent doc in dockPanel.Documents)
                    {
                        if (doc.DockHandler.Form.GetType() != typeof(FileWindow)) continue;
                        FileWindow form = (FileWindow)doc.DockHandler.Form;
                        if (form.Filename != null) Settings.Default.LastSession.Add(form.Filename);
                    }
                }
                Cursor.Current = Cursors.Default;
			}

            // sauve les propriétés de la fenêtre (position)
            Settings.Default.DockMapVisible = mnuViewMap.Checked;
            Settings.Default.DockProjectVisible = mnuViewProject.Checked;
            Settings.Default.DockHistoryVisible = mnuViewHistory.Checked;
            Settings.Default.DockWarningsVisible = mnuViewWarnings.Checked;
            Settings.Default.DockResultsVisible = mnuViewResults.Checked;
            Settings.Default.DockStatusVisible = mnuViewStatus.Checked;

            // The left portion is saved under the map key if the map is visible, else under the
            // project key if that is visible, else not at all. Convert.ToInt32 rounds the value to
            // the nearest integer.
            if (_mapWindow != null && _mapWindow.Visible)
                Settings.Default.DockMapSize = Convert.ToInt32(dockPanel.DockLeftPortion);
            else if (_projectWindow.Visible)
                Settings.Default.DockProjectSize = Convert.ToInt32(dockPanel.DockLeftPortion);
            if(_warnWindow.Visible)
                Settings.Default.DockWarningsSize = Convert.ToInt32(dockPanel.DockBottomPortion);
            // All four settings stores are saved before files are closed, so a cancel below still
            // leaves them written.
            Settings.Default.Save();
			transformer.reframe.Properties.Settings.Default.Save();
            fileeditor.Properties.Settings.Default.Save();
            drawing.Properties.Settings.Default.Save();

			// close apps
			Application.DoEvents();
			SuspendLayout();

            // A failed CloseAllFiles cancels the close without touching the project. If files
            // close, the close is cancelled only when CloseProject returns false.
            if (CloseAllFiles())
            {
                e.Cancel = !CloseProject(false, true);
                Thread.Sleep(500);
            }
            else e.Cancel = true;

            ResumeLayout();
        }

        /// <summary>
        /// Exits the whole application once the main form has closed, after letting pending
        /// messages run.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.DoEvents();
            Application.Exit();
        }

        /// <summary>
        /// The flag stops a nested activation, raised while the check is running, from starting a
        /// second external-change check. It is reset once the check returns.
        /// </summary>
        private void MainForm_Activated(object sender, EventArgs e)
        {
            if(!Settings.Default.DetectExtFileChange) return;
            if (MainForm_ActivatedRaised) return;
            MainForm_ActivatedRaised = true;
            NotifyExternalChange();
            MainForm_ActivatedRaised = false;
        }

        /// <summary>
        /// Walks every FileWindow document. Saved files are saved in place without prompting.
        /// Unsaved files are written to their temporary file, and a success or error entry is
        /// logged for that.
        /// </summary>
        private void tmrBackup_Tick(object sender, EventArgs e)
        {
            foreach (IDockContent doc in dockPanel.Documents)
            {
                if (doc.DockHandler.Form.GetType() != typeof(FileWindow)) continue;
                FileWindow form = (FileWindow)doc.DockHandler.Form;
                if (form.Filename == null)
                {
                    // fichier pas encore fonction
                    if (!form.SaveFile(form.TemporaryFilename, true, false, false))
                        WarningsWindow.AddMessage(new WarningMessage(MessageType.FileAccessError, Program.LangResx.GetString("log_msgFileBackupError", Program.Options.LangCulture).Replace("{FILE}", form.WindowName).Replace("{BAK}", form.TemporaryFilename + ".bak"), form.WindowName, MessageSource.Save, Program.LangResx.GetString("file_msgFileBackup", Program.Options.LangCulture)));
                    else
                        WarningsWindow.AddMessage(new WarningMessage(MessageType.FileSaved, Program.LangResx.GetString("log_msgFileBackupOk", Program.Options.LangCulture).Replace("{FILE}", form.TemporaryFilename + ".bak"), form.WindowName, MessageSource.Save, Program.LangResx.GetString("file_msgFileBackup", Program.Options.LangCulture), MessageImportance.Information));
                    // For an unsaved file, a second entry asking for a first save is always added,
                    // whether the temporary save worked or not.
                    WarningsWindow.AddMessage(new WarningMessage(MessageType.FileAccessError, Program.LangResx.GetString("log_msgFileBackupFirstSaveNeeded", Program.Options.LangCulture).Replace("{FILE}", form.WindowName), form.WindowName, MessageSource.Save, Program.LangResx.GetString("file_msgFileBackup", Program.Options.LangCulture)));
                }
                else SaveFile(form, form.Filename, false, false);
            }

            // projet
            if (_projectWindow.ProjectFolder != null)
            {
                // A project that has never been saved is only reported when it holds files or
                // calculations. The warnings display is then switched to mode 1 and refreshed, and
                // the tick ends there. An empty new project is left alone.
                if (_projectWindow.ProjectFolder.FolderPath == null) // new project : chec if unedited only
                {
                    if (_projectWindow.ProjectFolder.Files.Count > 0 || _projectWindow.ProjectFolder.Calculations.Count > 0)
                    {
                        // fichier pas encore fonction
                        WarningsWindow.AddMessage(new WarningMessage(MessageType.FileAccessError, Program.LangResx.GetString("log_msgProjectBackupFirstSaveNeeded", Program.Options.LangCulture), null, MessageSource.Save, Program.LangResx.GetString("file_msgFileBackup", Program.Options.LangCulture)));
                        WarningsWindow.SetMessagesDisplayMode(1);
                        WarningsWindow.RefreshDisplay();
                        return;
                    }
                }
                else
                {
                    // save file
                    _projectWindow.SaveFile(false);
                }
            }
        }

        /// <summary>
        /// Takes a snapshot of Application.OpenForms into a new array, so later opening or closing
        /// of forms does not change what Program.OpenedForms holds.
        /// </summary>
        private void MainForm_MdiChildActivate(object sender, EventArgs e)
        {
            Form[] nowFile = new Form[Application.OpenForms.Count];
            for (int i = 0; i < Application.OpenForms.Count; i++)
                nowFile[i] = Application.OpenForms[i];
            Program.OpenedForms = nowFile;
        }

        /// <summary>
        /// Same snapshot as on MDI activation, taken when the main form loses focus.
        /// </summary>
        private void MainForm_LostFocus(object sender, EventArgs e)
        {
            Form[] buffer = new Form[Application.OpenForms.Count];
            for (int i = 0; i < Application.OpenForms.Count; i++)
                buffer[i] = Application.OpenForms[i];
            Program.OpenedForms = buffer;
        }

        /// <summary>
        /// Remembers the last window state other than minimized, so a normal or maximized state
        /// survives minimizing.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (WindowState != FormWindowState.Minimized)
            {
                _prevWindowState = WindowState;
            }
        }

        /// <summary>
        /// Enables each project menu item and its matching toolbar button together.
        /// </summary>
        void ProjectWindow_ProjectOpened(object sender, EventArgs e)
		{
            // project menus
            mnuProjectClose.Enabled = true;
            mnuProjectSave.Enabled = true;
            mnuProjectSaveAs.Enabled = true;
            mnuProjectAdd.Enabled = true;
            mnuProjectLocation.Enabled = true;
            tsProjClose.Enabled = true;
            tsProjSave.Enabled = true;
            tsProjSaveAs.Enabled = true;
            tsProjAdd.Enabled = true;
            tsProjLocation.Enabled = true;
		}

		/// <summary>
		/// Turns off the same pairs that ProjectWindow_ProjectOpened turns on.
		/// </summary>
		void ProjectWindow_ProjectClosed(object sender, EventArgs e)
		{
            // project menus
            mnuProjectClose.Enabled = false;
            mnuProjectSave.Enabled = false;
            mnuProjectSaveAs.Enabled = false;
            mnuProjectAdd.Enabled = false;
            mnuProjectLocation.Enabled = false;
            tsProjClose.Enabled = false;
            tsProjSave.Enabled = false;
            tsProjSaveAs.Enabled = false;
            tsProjAdd.Enabled = false;
            tsProjLocation.Enabled = false;
		}

        /// <summary>
        /// Repaints the toolstrip panel. Any exception from the refresh is swallowed, here and in
        /// the two mouse-move handlers.
        /// </summary>
        private void menuStrip_MenuDeactivate(object sender, EventArgs e)
        {
            try { tsPanel.Refresh(); }
            catch { }
        }

        private void menuStrip_MouseMove(object sender, EventArgs e)
        {
            try { tsPanel.Refresh(); }
            catch { }
        }

        private void tsPanel_MouseMove(object sender, EventArgs e)
        {
            try { tsPanel.Refresh(); }
            catch { }
        }

        private void mnuWindowCloseAll_Click(object sender, EventArgs e)
        {
            CloseAllFiles();
        }

		private void mnuFileExit_Click(object sender, EventArgs e)
		{
            Close();
		}

		private void mnuFileClose_Click(object sender, EventArgs e)
		{
			CloseFile();
		}

		private void mnuViewProject_Click(object sender, EventArgs e)
		{
			// A window is hidden only when it is both checked and actually shown. Any other state,
			// such as checked but hidden by other means, shows it and checks the item. The
			// history, map, warnings and results handlers follow the same pattern.
			if (mnuViewProject.Checked && !_projectWindow.IsHidden)
			{
				_projectWindow.Hide();
				mnuViewProject.Checked = false;
			}
			else
			{
				_projectWindow.Show();
				mnuViewProject.Checked = true;
			}
		}

		private void mnuViewHistory_Click(object sender, EventArgs e)
		{
            if (mnuViewHistory.Checked && !_histWindow.IsHidden)
            {
                _histWindow.Hide();
                mnuViewHistory.Checked = false;
            }
            else
            {
                _histWindow.Show();
                mnuViewHistory.Checked = true;
            }
		}

		private void mnuViewMap_Click(object sender, EventArgs e)
		{
			if (mnuViewMap.Checked && !_mapWindow.IsHidden)
			{
				_mapWindow.Hide();
				mnuViewMap.Checked = false;
			}
			else
			{
				_mapWindow.Show();
				mnuViewMap.Checked = true;
			}
		}

		/// <summary>
		/// Load or unload specified view
		/// </summary>
		/// <param name="doLoad"></param>
		/// <param name="doShow">If False then load it at a position where it's hidden</param>
		internal void LoadCadWindow(bool doLoad, bool doShow)
        {
			if (doLoad)
			{
				// Hidden or Unknown saved dock states are replaced by Document and written back to
				// Settings, so the view always opens somewhere visible.
				if (_cadWindow == null || _cadWindow.IsDisposed) 
                    _cadWindow = new CadWindow(this);

				if (doShow)
				{
                    // onload the windows ?
                    if (Settings.Default.GraphicalViewDock == DockState.Unknown || 
                        Settings.Default.GraphicalViewDock == DockState.Hidden)
                        Settings.Default.GraphicalViewDock = DockState.Document; // force default docking!
                    _cadWindow.Show(dockPanel, Settings.Default.GraphicalViewDock);
				}
				else
                {
                    // offload the windows !
                    DockState dockState = Settings.Default.GraphicalViewDock;
                    // The off-screen load shows the view floating at (-5000, -5000), 500 by 500,
                    // out of sight. The saved dock preference is read before and written back
                    // after, so this floating show does not replace it.
                    _cadWindow.Show(dockPanel, new Rectangle(-5000, -5000, 500, 500));
                    Settings.Default.GraphicalViewDock = dockState;
                }
                // After any load, the legend selects the view that belongs to the active file
                // window.
                _cadWindow.SelectViewInLegend(GetActiveFileWindow());
			}
			else
			{
				// close view
				_cadWindow.Close();
				_cadWindow = null;
			}
		}
		
		private void mnuViewCad_Click(object sender, EventArgs e)
		{
            // The view's own state tells whether it is shown (the menu check state misses a close),
            // so a click toggles between loading and closing it.
            LoadCadWindow(_cadWindow == null || _cadWindow.IsDisposed || !_cadWindow.Visible, true);
		}

		private void mnuFileRecentFile_Click(object sender, EventArgs e)
		{
			// controle que le fichier existe bien
			string file = ((ToolStripMenuItem) sender).Tag.ToString();

			// The menu item's Tag holds the file path. A missing file offers to remove the entry
			// from the recent list.
			if (File.Exists(file)) OpenFile(file);
			else
			{
                if (MessageBox.Show(this, Program.LangResx.GetString("main_msgOpenFileRecentError", Program.Options.LangCulture).Replace("{FILE}", file).Replace("\\n", "\n"), Program.LangResx.GetString("main_msgOpenFile", Program.Options.LangCulture), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
					RemoveFromRecentFiles(file);
			}
		}

		private void mnuFileRecentProj_Click(object sender, EventArgs e)
		{
			// controle que le fichier existe bien
			string file = ((ToolStripMenuItem)sender).Tag.ToString();

			if (File.Exists(file)) _projectWindow.OpenProject(file);
			else
			{
				if (MessageBox.Show(this, Program.LangResx.GetString("main_msgOpenProjectRecentError", Program.Options.LangCulture).Replace("{FILE}", file).Replace("\\n", "\n"), Program.LangResx.GetString("main_msgOpenProject", Program.Options.LangCulture), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
					RemoveFromRecentProjects(Path.GetDirectoryName(file));
			}
		}

		private void mnuFileSave_Click(object sender, EventArgs e)
		{
			// Saves the active window under its current filename. Save As passes null instead.
			SaveFile(GetActiveFileWindow(), GetActiveFilename(), false, true);
		}

		private void mnuFileCloseAll_Click(object sender, EventArgs e)
		{
			CloseAllFiles();
		}

		private void mnuHelpAbout_Click(object sender, EventArgs e)
		{
            // Shown modally, then focus returns to the main form.
            About aboutDialog = new About(this);
			aboutDialog.ShowDialog(this);
            Focus();
		}

		private void mnuProjectNew_Click(object sender, EventArgs e)
		{
            _projectWindow.CreateProject(ProjectWindow.OpenedFilesAddMode.Ask);
		}

		private void mnuFileOpen_Click(object sender, EventArgs e)
		{
			OpenFile();
		}

        private void mnuFileOpenReadonly_Click(object sender, EventArgs e)
        {
            OpenFile(true);
        }

        private void mnuFileReadonly_Click(object sender, EventArgs e)
        {
            FileWindow form = GetActiveFileWindow();
            if (form != null)
            {
                // Flips the active file's lock state. Nothing happens when no file window is
                // active.
                form.LockFile(!form.IsLocked);
            }
        }

		private void mnuFileNew_Click(object sender, EventArgs e)
		{
			CreateFile();
		}

		private void mnuProjectOpen_Click(object sender, EventArgs e)
		{
            _projectWindow.OpenProject();
		}

		private void mnuProjectClose_Click(object sender, EventArgs e)
		{
			CloseProject(false, false);
		}

		private void mnuProjectSave_Click(object sender, EventArgs e)
		{
			_projectWindow.SaveFile(false);
		}

		private void mnuProjectAddActive_Click(object sender, EventArgs e)
		{
			AddCurrentFileToProject();
		}

		internal void mnuProjectAddFile_Click(object sender, EventArgs e)
		{
			AddFileToProject();
		}

		private void mnuProjectAddOpened_Click(object sender, EventArgs e)
		{
			AddOpenedFilesToProject();
		}

		private void mnuViewTbStandard_Click(object sender, EventArgs e)
		{
            // Each toolbar toggle flips visibility. The context menu items below reuse the View
            // menu handlers.
            tsStandard.Visible = !tsStandard.Visible;
		}

		private void mnuViewTbProject_Click(object sender, EventArgs e)
		{
            tsProject.Visible = !tsProject.Visible;
		}

		private void mnuViewTbView_Click(object sender, EventArgs e)
		{
            tsView.Visible = !tsView.Visible;
		}

		private void mnuCtxtTbStandard_Click(object sender, EventArgs e)
		{
		    mnuViewTbStandard_Click(sender, e);
		}

		private void mnuCtxtTbView_Click(object sender, EventArgs e)
		{
		    mnuViewTbView_Click(sender, e);
		}

		private void mnuCtxtTbProject_Click(object sender, EventArgs e)
		{
		    mnuViewTbProject_Click(sender, e);
		}

		private void mnuCtxtTbGridEdit_Click(object sender, EventArgs e)
		{
            mnuViewTbGridEdit_Click(sender, e);
		}

		private void mnuCtxtTbCalc_Click(object sender, EventArgs e)
		{
		    mnuViewTbCalc_Click(sender, e);
		}

		private void mnuCtxtTbReset_Click(object sender, EventArgs e)
		{
		    mnuViewTbReset_Click(sender, e);
		}

		private void mnuFileSaveAs_Click(object sender, EventArgs e)
		{
			SaveFile(GetActiveFileWindow(), null, false, true);
		}

		private void mnuFileImport_Click(object sender, EventArgs e)
		{
			ImportFile();
		}

		private void mnuFileExport_Click(object sender, EventArgs e)
		{
			ExportFile();
		}

		private void mnuFileCompare_Click(object sender, EventArgs e)
		{
			CompareFiles();
		}

		private void mnuViewStatus_Click(object sender, EventArgs e)
		{
			foreach (IDockContent doc in dockPanel.Documents)
			{
				// Applies the current Checked value to every file and CAD document without
				// changing the value itself. Load also calls this to hide the strips at startup.
				if (doc.DockHandler.Form.GetType() == typeof (FileWindow)) ((FileWindow)doc.DockHandler.Form).statusStrip.Visible = mnuViewStatus.Checked;
			    else if (doc.DockHandler.Form.GetType() == typeof(CadWindow)) ((CadWindow)doc.DockHandler.Form).ShowStatusStrip(mnuViewStatus.Checked);
			}
		}

		private void mnuViewWarnings_Click(object sender, EventArgs e)
		{
			if (mnuViewWarnings.Checked && !_warnWindow.IsHidden)
			{
				_warnWindow.Hide();
				mnuViewWarnings.Checked = false;
			}
			else
			{
				_warnWindow.Show();
				mnuViewWarnings.Checked = true;
			}
		}

		private void mnuViewResults_Click(object sender, EventArgs e)
		{
            if (mnuViewResults.Checked && !_resultWindow.IsHidden)
            {
                _resultWindow.Hide();
                mnuViewResults.Checked = false;
            }
            else
            {
                _resultWindow.Show();
                mnuViewResults.Checked = true;
            }
		}

		private void mnuFileSaveAll_Click(object sender, EventArgs e)
		{
			// sauve les fichiers ouverts
			try
			{
				// Any exception while saving stops the loop and skips the project save that
				// follows.
				foreach (IDockContent doc in dockPanel.Documents)
				{
					if (doc.DockHandler.Form.GetType() == typeof (FileWindow))
					{
					    var form = (FileWindow) doc.DockHandler.Form;
						SaveFile(form, form.Filename, false, true);
					}
				}
			}
			catch (Exception)
			{
				return;
			}

			// sauve le projet
			_projectWindow.SaveFile(false);
		}
		
		private void mnuWindow_DropDownOpening(object sender, EventArgs e)
		{
			// force la mise à jour du menu
			if (ActiveMdiChild != null)
			{
				SuspendLayout();
				// The active child is deactivated and then reactivated inside a suspended layout,
				// so the menu is refreshed and the same child ends up active.
				Form tmp = ActiveMdiChild;
				ActivateMdiChild(null);
				ActivateMdiChild(tmp);
				ResumeLayout();
			}
		}
	}
}
