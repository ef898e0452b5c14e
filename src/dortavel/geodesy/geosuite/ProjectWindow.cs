/*
 * Manages the pane that shows a project, meaning a folder of files and calculations, and carries
 * out the Project, file and calculation menus on it. Only one project is open at a time, held in
 * _projectFolder, and it is null when no project is open. Every command that changes the project
 * sets _unsavedChanges and rebuilds the tree through LoadProjectInTreeView. Opening, creating and
 * saving-as go through CloseProject first and end in OnProjectOpened, which refreshes the tree and
 * commands and raises ProjectOpened. Tree nodes carry a file path string or a Calculation in their
 * Tag, and the context menus read the selection back through SelectedPath and SelectedCalculation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.geosuite.project;
using dortavel.geodesy.geosuite.transformer;
using Settings = dortavel.geodesy.geosuite.Properties.Settings;
using File = System.IO.File;

namespace dortavel.geodesy.geosuite
{
    /// <summary>
    /// The project pane: the project folder (project/ProjectFolder.cs) shown as a tree of its files
    /// and calculations, and the commands of the Project menu. A new project lives in a temporary
    /// folder until it is saved at a place of the user's choice.
    /// </summary>
    public partial class ProjectWindow : DockContent
    {
        /// <summary>
        /// How the files opened in the main window join a new project.
        /// </summary>
        internal enum OpenedFilesAddMode
        {
            /// <summary>
            /// The user is asked whether the opened files should be added, unless the
            /// ProjectAutoAddFiles setting adds them without asking.
            /// </summary>
            Ask,
            /// <summary>
            /// The opened files are added without any question.
            /// </summary>
            Automatic
        }

        /// <summary>
        /// Main window that owns this pane. It supplies the open file windows, the history and
        /// warnings windows, the drawing window and the recent-project list.
        /// </summary>
        private MainForm _parent;
        /// <summary>
        /// The open project, or null when none is open. Nearly every command checks it or relies on
        /// its menu being disabled while it is null.
        /// </summary>
        private ProjectFolder _projectFolder;
        /// <summary>
        /// Set by every change to the project and cleared after a save, an open or a close. While
        /// it is set, the tree root shows a trailing "*" and CloseProject asks whether to save.
        /// </summary>
        private bool _unsavedChanges;

        /// <summary>
        /// Raised by OnProjectOpened after the tree and the command states have been refreshed.
        /// </summary>
        internal event EventHandler ProjectOpened;
        /// <summary>
        /// Raised at the end of CloseProject, once _projectFolder is already null.
        /// </summary>
        internal event EventHandler ProjectClosed;

        public ProjectWindow(MainForm parent)
        {
            _parent = parent;
            InitializeComponent();
            // With no project yet, this shows the single placeholder node and UpdateCommands
            // disables the project-only commands.
            LoadProjectInTreeView();
            UpdateCommands();
        }

        internal ProjectFolder ProjectFolder
        {
            get { return _projectFolder; }
        }

        #region project

        /// <summary>
        /// The project file (folder/folder name.gsp), null without a project.
        /// </summary>
        internal string GetCurrentProjectFilename()
        {
            // A missing folder path gives null here, so callers such as CloseProject can pass the
            // result on without checking it first.
            if (_projectFolder == null || _projectFolder.FolderPath == null)
            {
                return null;
            }
            // The project file is named after its own folder, so C:\work\Survey gives
            // C:\work\Survey\Survey.gsp.
            return Path.Combine(_projectFolder.FolderPath, new DirectoryInfo(_projectFolder.FolderPath).Name + ".gsp");
        }

        /// <summary>
        /// Closes the open project and starts a new one in a temporary folder. The files opened in
        /// the main window are added (after asking, in the Ask mode, unless the options add them).
        /// </summary>
        internal bool CreateProject(OpenedFilesAddMode mode)
        {
            // Closing comes first without a confirmation question. If the user cancels the save
            // prompt inside CloseProject, the new project is not created.
            if (!CloseProject(false, false))
            {
                return false;
            }
            try
            {
                // A random name with its extension dropped, such as "abcd1234.xyz", makes a folder
                // like project_abcd1234 under the program's temporary directory.
                string folder = Path.Combine(Program.GetTempDirectory(), "project_" + Path.GetFileNameWithoutExtension(Path.GetRandomFileName()));
                Directory.CreateDirectory(folder);
                // The folder is registered with the program's list of temporary directories.
                Program.TemporaryDirectories.Add(folder);
                _projectFolder = new ProjectFolder();
                _projectFolder.SetProjectFolder(folder);
            }
            catch (Exception)
            {
                MessageBox.Show(Program.LangResx.GetString("proj_msgCreateError", Program.Options.LangCulture).Replace("\\n", "\n"), Program.LangResx.GetString("proj_msgNew", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // On failure the field is reset so that no project is left half set up.
                _projectFolder = null;
                return false;
            }
            // A fresh project starts clean. A temporary project that gets no files or calculations
            // is also never asked about in CloseProject.
            _unsavedChanges = false;
            OnProjectOpened();
            // Thanks to short-circuiting, the question box is shown only when files are open and
            // neither the Automatic mode nor the setting already decides the answer.
            if (_parent.GetOpenedFilesCount() > 0 && (mode == OpenedFilesAddMode.Automatic || Settings.Default.ProjectAutoAddFiles ||
                MessageBox.Show(Program.LangResx.GetString("proj_msgAddOpenedFiles", Program.Options.LangCulture).Replace("\\n", "\n"), Program.LangResx.GetString("proj_msgNew", Program.Options.LangCulture), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
            {
                _parent.AddOpenedFilesToProject();
            }
            return true;
        }

        /// <summary>
        /// Asks for a project file and opens it.
        /// </summary>
        internal void OpenProject()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = Program.LangResx.GetString("proj_msgOpen", Program.Options.LangCulture);
            dlg.Filter = Program.LangResx.GetString("proj_msgFilter", Program.Options.LangCulture);
            // Cancelling the dialog leaves the current project open.
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                OpenProject(dlg.FileName);
            }
        }

        /// <summary>
        /// Opens the project of a project file (.gsp), closing the open one first; its history and
        /// warnings are shown, its drawing settings handed to the main window, and its windows
        /// reopened when the options ask so.
        /// </summary>
        internal bool OpenProject(string projectFile)
        {
            // The current project is closed before the new folder is read. If reading then fails,
            // the user is left with no project open.
            if (!CloseProject(false, false))
            {
                return false;
            }
            ProjectFolder folder;
            try
            {
                // GetFullPath makes a relative project file name absolute before its directory
                // becomes the project folder.
                folder = new ProjectFolder(Path.GetDirectoryName(Path.GetFullPath(projectFile)));
            }
            catch (Exception ex)
            {
                // The resource text gets {FILE} replaced, and its literal "\n" sequences become
                // real line breaks. The exception message is appended on a new line.
                MessageBox.Show(Program.LangResx.GetString("proj_msgFileOpenError", Program.Options.LangCulture).Replace("{FILE}", projectFile).Replace("\\n", "\n") + "\n" + ex.Message,
                    Program.LangResx.GetString("proj_msgOpen", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            _projectFolder = folder;
            _unsavedChanges = false;
            // files of the project that are gone
            List<string> missing = new List<string>();
            foreach (project.File file in folder.Files)
            {
                if (!File.Exists(file.Path))
                {
                    missing.Add(file.Path);
                }
            }
            if (missing.Count > 0)
            {
                MessageBox.Show(Program.LangResx.GetString("proj_msgFileNotFound", Program.Options.LangCulture).Replace("{FILE}", String.Join("\n", missing.ToArray())).Replace("\\n", "\n"),
                    Program.LangResx.GetString("proj_msgOpen", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // The saved history and warnings are handed to their windows.
            _parent.HistoryWindow.AddOperations(folder.HistoryOperations.ToArray(), false, true);
            _parent.WarningsWindow.AddMessages(folder.WarningMessages.ToArray(), false, true);
            // Drawing settings are read only when the project folder holds drawing.dat.
            string drawingFile = Path.Combine(folder.FolderPath, "drawing.dat");
            if (File.Exists(drawingFile))
            {
                _parent.ProjectDrawingSettings = drawing.Serialization.GetSettingFromFile<drawing.DisplaySettings>(drawingFile);
            }
            _parent.AddToRecentProjects(folder.FolderPath);
            OnProjectOpened();
            // Windows are reopened only after OnProjectOpened, so the tree and events already
            // reflect the new project.
            if (Settings.Default.ProjectAutoRestore)
            {
                RestoreWindows();
            }
            return true;
        }

        /// <summary>
        /// Reopens the windows that were open when the project was saved.
        /// </summary>
        private void RestoreWindows()
        {
            // If several saved windows are flagged active, the last one in the list wins. It is
            // activated only after all windows are open, so later openings do not take the focus
            // from it.
            FileWindow active = null;
            foreach (ProjectFolder.ProjectWindow window in _projectFolder.Windows)
            {
                // The handle "CAD" marks the drawing window, which has no file name.
                if (window.Handle == "CAD")
                {
                    _parent.LoadCadWindow(true, true);
                }
                else if (window.Filename != null && File.Exists(window.Filename))
                {
                    // An existing window for the file is reused. Otherwise the file opens with its
                    // saved read-only flag, and its format template is passed only when that
                    // template file still exists.
                    FileWindow fileWindow = _parent.GetFileWindow(window.Filename) ?? _parent.OpenFile(window.Filename, File.Exists(window.FormatTemplate) ? window.FormatTemplate : null, null, window.ReadOnly, false, null, false);
                    if (window.Active)
                    {
                        active = fileWindow;
                    }
                }
            }
            if (active != null)
            {
                active.Activate();
            }
        }

        /// <summary>
        /// Closes the project, after asking to save its changes (a temporary project is saved at a
        /// new place). Unless all files are being closed, the project's open files may be closed too.
        /// Returns false when the user cancels.
        /// </summary>
        internal bool CloseProject(bool confirm, bool isClosingAllFiles)
        {
            // Having nothing to close counts as success, so CreateProject and OpenProject can
            // always call this first.
            if (_projectFolder == null)
            {
                return true;
            }
            string title = Program.LangResx.GetString("proj_msgClose", Program.Options.LangCulture);
            if (confirm && MessageBox.Show(Program.LangResx.GetString("proj_msgCloseConfirm", Program.Options.LangCulture).Replace("\\n", "\n"), title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return false;
            }
            // A temporary project with no files and no calculations is closed without a save
            // question, even when changes are flagged.
            bool hasContent = _projectFolder.Files.Count > 0 || _projectFolder.Calculations.Count > 0;
            if (_unsavedChanges && (!_projectFolder.IsTemporary || hasContent))
            {
                // A temporary project gets its own question text, because saving it means choosing
                // a new place for it (SaveFileAs).
                string question = _projectFolder.IsTemporary ? "proj_msgSaveChangesTemp" : "proj_msgSaveChanges";
                switch (MessageBox.Show(Program.LangResx.GetString(question, Program.Options.LangCulture).Replace("\\n", "\n"), title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    // Yes saves. If saving fails or the save dialog is cancelled, the close is
                    // aborted. No falls through and drops the changes. Cancel aborts.
                    case DialogResult.Yes:
                        if (!SaveFile(isClosingAllFiles))
                        {
                            return false;
                        }
                        break;
                    case DialogResult.Cancel:
                        return false;
                }
            }
            // When all files are being closed anyway, the question about closing the project's
            // files is skipped.
            if (!isClosingAllFiles)
            {
                List<FileWindow> projectWindows = new List<FileWindow>();
                foreach (FileWindow fileWindow in _parent.GetOpenedFiles())
                {
                    // Windows without a file name can't belong to the project and are skipped.
                    if (fileWindow.Filename != null && _projectFolder.IsFileInProject(fileWindow.Filename, true, false))
                    {
                        projectWindows.Add(fileWindow);
                    }
                }
                if (projectWindows.Count > 0 && MessageBox.Show(Program.LangResx.GetString("proj_msgCloseOpenedFiles", Program.Options.LangCulture).Replace("\\n", "\n"), title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    foreach (FileWindow fileWindow in projectWindows)
                    {
                        fileWindow.Close();
                    }
                }
            }
            // This must run before _projectFolder is set to null, because
            // GetCurrentProjectFilename returns null once no project is open.
            _parent.HistoryWindow.RemoveOperationsByProject(GetCurrentProjectFilename(), true);
            _projectFolder.Close();
            _projectFolder = null;
            _unsavedChanges = false;
            LoadProjectInTreeView();
            UpdateCommands();
            // The event is raised only after the pane already shows "no project", so handlers see
            // the closed state.
            if (ProjectClosed != null)
            {
                ProjectClosed(this, EventArgs.Empty);
            }
            return true;
        }

        /// <summary>
        /// Saves the project in its folder; a temporary project is saved at a new place (SaveFileAs).
        /// While the main window closes its windows are already gone: their state was kept by the
        /// main window (isClosing).
        /// </summary>
        internal bool SaveFile(bool isClosing)
        {
            if (_projectFolder == null)
            {
                return false;
            }
            // A project that still lives in its temporary folder has no place of its own yet, so
            // it must go through the save-as path.
            if (_projectFolder.IsTemporary)
            {
                return SaveFileAs(isClosing);
            }
            return Save(isClosing);
        }

        private bool Save(bool isClosing)
        {
            string[] warnings;
            bool saved;
            // While the main window is closing, its windows are gone, so the history, messages,
            // window list and drawing state saved earlier by the main window are used instead of
            // the live windows.
            if (isClosing)
            {
                saved = _projectFolder.Save(_parent.ProjectHistory, _parent.ProjectMessages, _parent.ProjectWindows, _parent.ProjectDrawingVisible, _parent.ProjectDrawingSettings, out warnings);
            }
            else
            {
                CadWindow cad = _parent.DrawingWindow;
                // The drawing counts as open only when its window exists, isn't disposed and is
                // visible. Otherwise the stored project drawing settings are saved unchanged.
                bool drawingOpened = cad != null && !cad.IsDisposed && cad.Visible;
                saved = _projectFolder.Save(_parent.HistoryWindow.HistoryOperations, _parent.WarningsWindow.WarningMessages, _parent.GetOpenedWindowsProperties(), drawingOpened,
                    drawingOpened ? cad.GetDisplaySettings() : _parent.ProjectDrawingSettings, out warnings);
            }
            string title = Program.LangResx.GetString("proj_msgSave", Program.Options.LangCulture);
            // On failure the warnings explain why, and _unsavedChanges stays set so that the
            // project is still treated as changed.
            if (!saved)
            {
                MessageBox.Show(Program.LangResx.GetString("proj_msgWriteError", Program.Options.LangCulture).Replace("\\n", "\n") + "\n" + String.Join("\n", warnings), title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Warnings after a successful write are shown, but the save still counts as done.
            if (warnings.Length > 0)
            {
                MessageBox.Show(Program.LangResx.GetString("proj_msgWriteWarning", Program.Options.LangCulture).Replace("\\n", "\n") + "\n" + String.Join("\n", warnings), title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            _unsavedChanges = false;
            // Rebuilding the tree removes the "*" from the root node.
            LoadProjectInTreeView();
            return true;
        }

        /// <summary>
        /// Saves the project as a new project folder chosen by the user (the folder takes the name
        /// given to the project file), and goes on with it.
        /// </summary>
        internal bool SaveFileAs(bool isClosing)
        {
            if (_projectFolder == null)
            {
                return false;
            }
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = Program.LangResx.GetString("proj_msgSave", Program.Options.LangCulture);
            dlg.Filter = Program.LangResx.GetString("proj_msgFilter", Program.Options.LangCulture);
            // Overwrite prompting is off because the chosen name only names a folder.
            // SaveProjectAs refuses a folder that is not empty.
            dlg.OverwritePrompt = false;
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return false;
            }
            // The project file name becomes a folder beside it, so D:\work\Survey2.gsp gives the
            // folder D:\work\Survey2.
            string folder = Path.Combine(Path.GetDirectoryName(dlg.FileName), Path.GetFileNameWithoutExtension(dlg.FileName));
            if (!SaveProjectAs(folder, isClosing))
            {
                MessageBox.Show(Program.LangResx.GetString("proj_msgNewPathError", Program.Options.LangCulture).Replace("{DIR}", folder).Replace("\\n", "\n"), dlg.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the project into a new folder (which must not hold anything yet) and opens the
        /// project from there; the open windows of its files follow.
        /// </summary>
        internal bool SaveProjectAs(string folder, bool isClosing)
        {
            // An existing folder with any entry is refused. The current folder is saved before it
            // is copied, so the copy holds the latest state.
            if ((Directory.Exists(folder) && Directory.GetFileSystemEntries(folder).Length > 0) || !Save(isClosing))
            {
                return false;
            }
            string oldFolder = _projectFolder.FolderPath;
            string oldName = new DirectoryInfo(oldFolder).Name;
            string newName = new DirectoryInfo(folder).Name;
            try
            {
                Program.DirectoryCopy(oldFolder, folder, true);
                // The copied project file still has the old folder's name. It is renamed so that
                // GetCurrentProjectFilename finds it, for example project_abcd1234.gsp becoming
                // Survey2.gsp.
                File.Move(Path.Combine(folder, oldName + ".gsp"), Path.Combine(folder, newName + ".gsp"));
                // The project is reloaded from the new folder, so every later save goes there.
                _projectFolder = new ProjectFolder(folder);
            }
            catch (Exception)
            {
                return false;
            }
            foreach (FileWindow fileWindow in _parent.GetOpenedFiles())
            {
                // The separator in the prefix test keeps a sibling folder such as
                // C:\tmp\project_abc2 from matching C:\tmp\project_abc.
                if (fileWindow.Filename != null && fileWindow.Filename.StartsWith(oldFolder + Path.DirectorySeparatorChar))
                {
                    // The old folder prefix is swapped for the new one, so
                    // C:\tmp\project_abc\data\a.txt becomes D:\work\Survey2\data\a.txt.
                    fileWindow.UpdatePath(folder + fileWindow.Filename.Substring(oldFolder.Length));
                }
            }
            _unsavedChanges = false;
            _parent.AddToRecentProjects(folder);
            OnProjectOpened();
            return true;
        }

        private void OnProjectOpened()
        {
            LoadProjectInTreeView();
            UpdateCommands();
            if (ProjectOpened != null)
            {
                ProjectOpened(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Marks the project as changed (it is asked for saving when it closes).
        /// </summary>
        internal void AddUnsavedChange()
        {
            // The tree is rebuilt only when the flag first turns on. Repeated changes don't redraw
            // it again.
            if (_projectFolder != null && !_unsavedChanges)
            {
                _unsavedChanges = true;
                LoadProjectInTreeView();
            }
        }

        #endregion

        #region files and calculations

        /// <summary>
        /// Adds a file to the project (a copy in the project's data folder when it is outside);
        /// returns the path of the file in the project, null when it was not added.
        /// </summary>
        internal string AddFile(string path, string template, FileType type, bool forceReplaceIfExists)
        {
            // Nothing is added without an open project or an existing source file.
            if (_projectFolder == null || path == null || !File.Exists(path))
            {
                return null;
            }
            project.File file = _projectFolder.AddFile(path, template, type, forceReplaceIfExists);
            // A null result from the folder means the file was not added, and the project stays
            // unchanged.
            if (file == null)
            {
                return null;
            }
            _unsavedChanges = true;
            LoadProjectInTreeView();
            return file.Path;
        }

        internal void RemoveFile(string path)
        {
            if (_projectFolder != null && path != null)
            {
                _projectFolder.RemoveFile(path);
                _unsavedChanges = true;
                LoadProjectInTreeView();
            }
        }

        /// <summary>
        /// A file of the project got a new path (saved elsewhere, or moved): the project follows.
        /// </summary>
        internal void RenameFile(string oldPath, string newPath, string template, FileType type)
        {
            RenameFile(oldPath, newPath);
        }

        internal void RenameFile(string oldPath, string newPath)
        {
            // Only a path already in the project is passed on, and only a successful rename on the
            // folder's side marks the project as changed.
            if (_projectFolder != null && _projectFolder.IsFileInProject(oldPath, true, false) && _projectFolder.RenameFile(oldPath, ref newPath))
            {
                _unsavedChanges = true;
                LoadProjectInTreeView();
            }
        }

        internal string AddCalculation(string name, string type, DateTime lastExec, string settingsFolder, TransformerSettings settings)
        {
            // The folder creates the calculation and returns the id that later calls to
            // UpdateCalculation use.
            string id = _projectFolder.AddCalculation(name, type, lastExec, settingsFolder, settings);
            _unsavedChanges = true;
            LoadProjectInTreeView();
            return id;
        }

        internal void UpdateCalculation(string id, string name, string type, DateTime lastExec, string settingsFolder, string[] inputFiles, string[] outputFiles, string[] reportFiles,
            string[] commandFiles, List<KeyValuePair<string, string>> calcDependencies, string fileProcObjId)
        {
            // The calculation with this id is replaced as a whole by the given values.
            _projectFolder.ReplaceCalculation(id, name, type, lastExec, settingsFolder, inputFiles, outputFiles, reportFiles, commandFiles, calcDependencies, fileProcObjId);
            _unsavedChanges = true;
            LoadProjectInTreeView();
        }

        #endregion

        #region tree

        /// <summary>
        /// Shows the project in the tree: its files by kind, and its calculations with their files.
        /// </summary>
        internal void LoadProjectInTreeView()
        {
            // BeginUpdate and EndUpdate wrap the full rebuild so that the tree draws only once.
            // The early return for "no project" must end the update too.
            tvProject.BeginUpdate();
            tvProject.Nodes.Clear();
            if (_projectFolder == null)
            {
                tvProject.Nodes.Add(ProjText("tvProject_noProject"));
                tvProject.EndUpdate();
                return;
            }
            // A temporary project has no real name, so it shows a fixed text. Otherwise the folder
            // name is used.
            string name = _projectFolder.IsTemporary ? ProjText("tvProject_newProject") : new DirectoryInfo(_projectFolder.FolderPath).Name;
            // A trailing "*" marks unsaved changes, for example "Survey*".
            TreeNode root = tvProject.Nodes.Add(name + (_unsavedChanges ? "*" : ""));
            root.ContextMenuStrip = ctxtMnuProject;
            root.ToolTipText = _projectFolder.FolderPath;
            // The group nodes have a null Tag, so the file and calculation menus never treat them
            // as a selection. Only the calculation group gets no context menu.
            TreeNode nodeCoord = AddNode(root, ProjText("tvProject_nodeCoord"), null, ctxtMnuAdd);
            TreeNode nodeMeas = AddNode(root, ProjText("tvProject_nodeMeas"), null, ctxtMnuAdd);
            TreeNode nodeDiff = AddNode(root, ProjText("tvProject_nodeDiff"), null, ctxtMnuAdd);
            TreeNode nodeHtml = AddNode(root, ProjText("tvProject_nodeHtml"), null, ctxtMnuAdd);
            TreeNode nodeOther = AddNode(root, ProjText("tvProject_nodeOther"), null, ctxtMnuAdd);
            TreeNode nodeCalc = AddNode(root, ProjText("tvProject_nodeCalc"), null, null);
            foreach (project.File file in _projectFolder.Files)
            {
                // File types not listed below fall under the "other" group. HTML and KML documents
                // share a single group.
                TreeNode parent = nodeOther;
                switch (file.FileType)
                {
                    case FileType.Coordinates: parent = nodeCoord; break;
                    case FileType.Measures: parent = nodeMeas; break;
                    case FileType.CoordinateDifferences: parent = nodeDiff; break;
                    case FileType.HtmlDocument:
                    case FileType.KmlDocument: parent = nodeHtml; break;
                }
                AddNode(parent, Path.GetFileName(file.Path), file.Path, ctxtMnuFile);
            }
            foreach (Calculation calc in _projectFolder.Calculations)
            {
                // Calculation nodes carry the Calculation itself in their Tag, which
                // SelectedCalculation reads back. The label adds the last run date, formatted for
                // the UI culture.
                TreeNode calcNode = AddNode(nodeCalc, calc.Name + " (" + calc.LastExecution.ToString("g", Program.Options.LangCulture) + ")", calc, ctxtMnuCalc);
                foreach (string[] files in new string[][] { calc.InputFiles, calc.OutputFiles, calc.ReportFiles, calc.DifferencesFiles })
                {
                    // Any of the four lists may be null, and any entry may be null. Both cases are
                    // skipped.
                    for (int i = 0; files != null && i < files.Length; i++)
                    {
                        if (files[i] != null)
                        {
                            AddNode(calcNode, Path.GetFileName(files[i]), files[i], ctxtMnuFile);
                        }
                    }
                }
            }
            root.Expand();
            // Only the root and its direct groups are expanded. Calculation nodes stay collapsed.
            foreach (TreeNode node in root.Nodes)
            {
                node.Expand();
            }
            tvProject.EndUpdate();
        }

        private static TreeNode AddNode(TreeNode parent, string text, object tag, ContextMenuStrip menu)
        {
            TreeNode node = parent.Nodes.Add(text);
            node.Tag = tag;
            node.ContextMenuStrip = menu;
            // Only file nodes carry a string Tag, and their tooltip shows the full path.
            if (tag is string)
            {
                node.ToolTipText = (string)tag;
            }
            return node;
        }

        private static string ProjText(string key)
        {
            // Keys get the "proj_" prefix, so "tvProject_noProject" is looked up as
            // "proj_tvProject_noProject".
            return Program.LangResx.GetString("proj_" + key, Program.Options.LangCulture);
        }

        private void UpdateCommands()
        {
            // New and Open stay enabled. Every command listed here needs an open project.
            bool opened = _projectFolder != null;
            tsSave.Enabled = opened;
            tsSaveAs.Enabled = opened;
            tsClose.Enabled = opened;
            tsAdd.Enabled = opened;
            tsLocation.Enabled = opened;
            tsChangePath.Enabled = opened;
            tsExtractFiles.Enabled = opened;
        }

        private void tvProject_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A right click doesn't select a node by itself. Selecting it here makes SelectedPath
            // and SelectedCalculation refer to the node whose menu opens.
            tvProject.SelectedNode = e.Node;
        }

        private void tvProject_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only file nodes open on double click. Group and calculation nodes do nothing.
            if (e.Node.Tag is string)
            {
                mnuCtxtFileOpen_Click(sender, e);
            }
        }

        private string SelectedPath
        {
            // Null when nothing is selected or when the selected node is not a file node.
            get { return tvProject.SelectedNode != null ? tvProject.SelectedNode.Tag as string : null; }
        }

        private Calculation SelectedCalculation
        {
            get { return tvProject.SelectedNode != null ? tvProject.SelectedNode.Tag as Calculation : null; }
        }

        #endregion

        #region tool bar and project menu

        private void tsNew_Click(object sender, EventArgs e)
        {
            CreateProject(OpenedFilesAddMode.Ask);
        }

        private void tsOpen_ButtonClick(object sender, EventArgs e)
        {
            OpenProject();
        }

        private void tsSave_Click(object sender, EventArgs e)
        {
            SaveFile(false);
        }

        private void tsSaveAs_Click(object sender, EventArgs e)
        {
            SaveFileAs(false);
        }

        private void tsClose_Click(object sender, EventArgs e)
        {
            CloseProject(false, false);
        }

        private void tsAddFile_Click(object sender, EventArgs e)
        {
            _parent.AddFileToProject();
        }

        private void tsAddActive_Click(object sender, EventArgs e)
        {
            _parent.AddCurrentFileToProject();
        }

        private void tsAddOpened_Click(object sender, EventArgs e)
        {
            _parent.AddOpenedFilesToProject();
        }

        private void tsLocation_Click(object sender, EventArgs e)
        {
            // The button is disabled without a project, so _projectFolder is set here.
            OpenLocation(_projectFolder.FolderPath);
        }

        private void tsChangePath_Click(object sender, EventArgs e)
        {
            new PathWindow(this).ShowDialog(this);
        }

        /// <summary>
        /// Copies all files of the project into a folder chosen by the user.
        /// </summary>
        private void tsExtractFiles_Click(object sender, EventArgs e)
        {
            // The menu text is cleaned of its mnemonic "&" and any trailing dots, so "E&xtract
            // files..." becomes "Extract files".
            string title = Program.LangResx.GetString("proj_tsExtractFiles", Program.Options.LangCulture).Replace("&", "").TrimEnd('.');
            if (_projectFolder.Files.Count == 0)
            {
                MessageBox.Show(Program.LangResx.GetString("proj_msgExtractNoFile", Program.Options.LangCulture), title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Each open project file with unsaved edits is asked about, because only the saved
            // content is copied. Any No stops the whole extraction.
            foreach (FileWindow fileWindow in _parent.GetOpenedFiles())
            {
                if (fileWindow.UnsavedChanges() && fileWindow.Filename != null && _projectFolder.IsFileInProject(fileWindow.Filename, false, false) &&
                    MessageBox.Show(Program.LangResx.GetString("proj_msgExtractUnsaved", Program.Options.LangCulture).Replace("{FILE}", fileWindow.Filename).Replace("\\n", "\n"), title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = Program.LangResx.GetString("proj_msgExtractFiles", Program.Options.LangCulture).Replace("\\n", "\n");
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            int count = 0;
            foreach (project.File file in _projectFolder.Files)
            {
                // Files are placed flat under their bare names. Two project files with the same
                // name meet at a single destination, and the second one asks whether to replace
                // the first.
                if (ExtractFile(file.Path, Path.Combine(dlg.SelectedPath, Path.GetFileName(file.Path)), title))
                {
                    count++;
                }
            }
            // The count covers only files really copied. Refused replacements and failed copies
            // are left out.
            MessageBox.Show(Program.LangResx.GetString("proj_msgExtractSuccess", Program.Options.LangCulture).Replace("{NUM}", count.ToString()).Replace("{DIR}", dlg.SelectedPath).Replace("\\n", "\n"), title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Copies a file of the project out of it (asking before replacing a file).
        /// </summary>
        private bool ExtractFile(string path, string destination, string title)
        {
            // A copy over an existing file needs an explicit Yes.
            if (File.Exists(destination) && MessageBox.Show(Program.LangResx.GetString("proj_msgExtractReplace", Program.Options.LangCulture).Replace("{FILE}", destination).Replace("\\n", "\n"), title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return false;
            }
            try
            {
                File.Copy(path, destination, true);
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show(Program.LangResx.GetString("proj_msgExtractError", Program.Options.LangCulture).Replace("{FILE}", path).Replace("\\n", "\n"), title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Saves the project and writes it into a zip file.
        /// </summary>
        private void ctxtMnuProjBackup_Click(object sender, EventArgs e)
        {
            // The project is saved first so that the zip holds the current state. For a temporary
            // project this asks for a place, and cancelling skips the backup.
            if (!SaveFile(false))
            {
                return;
            }
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = Program.LangResx.GetString("proj_msgBackupFilter", Program.Options.LangCulture);
            // The default zip name is the folder name, so Survey gives Survey.zip.
            dlg.FileName = new DirectoryInfo(_projectFolder.FolderPath).Name + ".zip";
            if (dlg.ShowDialog(this) == DialogResult.OK && !_projectFolder.ZipFolder(dlg.FileName))
            {
                MessageBox.Show(Program.LangResx.GetString("proj_msgFileSaveError", Program.Options.LangCulture).Replace("{FILE}", dlg.FileName).Replace("\\n", "\n"),
                    ctxtMnuProjBackup.Text.Replace("&", "").TrimEnd('.'), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Unpacks a project from a zip file into a folder chosen by the user, and opens it.
        /// </summary>
        private void ctxtMnuProjRestore_Click(object sender, EventArgs e)
        {
            string title = Program.LangResx.GetString("proj_msgRestoreTitle", Program.Options.LangCulture);
            OpenFileDialog dlgZip = new OpenFileDialog();
            dlgZip.Title = title;
            dlgZip.Filter = Program.LangResx.GetString("proj_msgBackupFilter", Program.Options.LangCulture);
            FolderBrowserDialog dlgFolder = new FolderBrowserDialog();
            // Both dialogs must be confirmed. The folder is asked for only after a zip file is
            // chosen.
            if (dlgZip.ShowDialog(this) != DialogResult.OK || dlgFolder.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            string projectFile;
            if (!ProjectFolder.UnzipFolder(dlgZip.FileName, dlgFolder.SelectedPath, out projectFile))
            {
                MessageBox.Show(Program.LangResx.GetString("proj_msgRestoreError", Program.Options.LangCulture).Replace("{FILE}", dlgZip.FileName).Replace("\\n", "\n"), title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (projectFile != null && MessageBox.Show(Program.LangResx.GetString("proj_msgRestoreOpen", Program.Options.LangCulture).Replace("{FILE}", projectFile).Replace("\\n", "\n"), title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                OpenProject(projectFile);
            }
        }

        private static void OpenLocation(string path)
        {
            try
            {
                // The path is quoted so that folders with spaces reach explorer as a single
                // argument. Any start failure is ignored.
                Process.Start("explorer.exe", "\"" + path + "\"");
            }
            catch (Exception) { }
        }

        private void ctxtMnuProject_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Save, close and the other project entries depend on an open project. The other
            // entries of this menu stay enabled.
            bool opened = _projectFolder != null;
            ctxtMnuProjSave.Enabled = opened;
            ctxtMnuProjSaveAs.Enabled = opened;
            ctxtMnuProjClose.Enabled = opened;
            ctxtMnuProjLocation.Enabled = opened;
            ctxtMnuProjChangePath.Enabled = opened;
            ctxtMnuProjExtractFiles.Enabled = opened;
            ctxtMnuProjBackup.Enabled = opened;
        }

        private void ctxtMnuAdd_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            mnuCtxtAddActive.Enabled = _parent.GetActiveFileWindow() != null;
            mnuCtxtAddOpened.Enabled = _parent.GetOpenedFilesCount() > 0;
        }

        #endregion

        #region file menu

        private void ctxtMnuFile_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string path = SelectedPath;
            // Calculation file nodes have a path but no project.File entry, so file stays null for
            // them.
            project.File file = _projectFolder != null ? _projectFolder.GetFile(path) : null;
            bool exists = path != null && File.Exists(path);
            mnuCtxtFileOpen.Enabled = exists;
            mnuCtxtFileLocation.Enabled = exists;
            // only the files of the project (not those of a calculation) are renamed, removed or replaced
            mnuCtxtFileRename.Enabled = file != null && exists;
            mnuCtxtFileProjectDel.Enabled = file != null;
            mnuCtxtFileProjectReplace.Enabled = file != null;
            mnuCtxtFileProjectExtract.Enabled = exists;
            mnuCtxtFileVersions.Enabled = file != null && exists;
            // Version commands need an original that still exists and differs from the project's
            // copy. An added file that is kept in place has the same path for both.
            mnuCtxtVersionsCompare.Enabled = file != null && File.Exists(file.OriginalPath) && file.OriginalPath != file.Path;
            mnuCtxtVersionsReplace.Enabled = mnuCtxtVersionsCompare.Enabled;
            mnuCtxtVersionsRestore.Enabled = mnuCtxtVersionsCompare.Enabled;
            // The update entry is enabled only when the folder knows at least one calculation
            // version of this file. Its click handler relies on that to index the last entry.
            mnuCtxtVersionsUpdate.Enabled = exists && _projectFolder.GetCalcFileVersion(new string[] { path }).Length > 0;
        }

        private void mnuCtxtFileOpen_Click(object sender, EventArgs e)
        {
            string path = SelectedPath;
            // file is null for a calculation's file, and then the file opens without a format
            // template.
            project.File file = _projectFolder.GetFile(path);
            FileWindow fileWindow = _parent.GetFileWindow(path);
            if (fileWindow != null)
            {
                fileWindow.Activate();
            }
            else if (File.Exists(path))
            {
                _parent.OpenFile(path, file != null ? file.FormatTemplate : null, null, false, false, null, false);
            }
        }

        private void mnuCtxtFileLocation_Click(object sender, EventArgs e)
        {
            OpenLocation(Path.GetDirectoryName(SelectedPath));
        }

        /// <summary>
        /// Renames a file of the project (on disk too); its open window follows.
        /// </summary>
        private void mnuCtxtFileRename_Click(object sender, EventArgs e)
        {
            string path = SelectedPath;
            InputBox input = new InputBox();
            // The cleaned menu text serves as the dialog title and the prompt. The current file
            // name is the starting input.
            if (input.ShowDialog(mnuCtxtFileRename.Text.Replace("&", "").TrimEnd('.'), mnuCtxtFileRename.Text.Replace("&", "").TrimEnd('.'), Path.GetFileName(path)) != DialogResult.OK)
            {
                return;
            }
            // The new name stays in the same folder as the old one.
            string newPath = Path.Combine(Path.GetDirectoryName(path), input.InputText);
            FileWindow fileWindow = _parent.GetFileWindow(path);
            try
            {
                // The file is copied to the new name without overwriting an existing file. A
                // failure stops before the project or the window is touched.
                File.Copy(path, newPath);
            }
            catch (Exception)
            {
                MessageBox.Show(Program.LangResx.GetString("proj_msgFileError", Program.Options.LangCulture).Replace("{FILE}", newPath).Replace("\\n", "\n"), input.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The project is updated before the open window gets its new path.
            RenameFile(path, newPath);
            if (fileWindow != null)
            {
                fileWindow.UpdatePath(newPath);
            }
        }

        private void mnuCtxtFileProjectDel_Click(object sender, EventArgs e)
        {
            string path = SelectedPath;
            string title = mnuCtxtFileProjectDel.Text.Replace("&", "").TrimEnd('.');
            string[] calcIds;
            string outputCalcId;
            // When calcIds returns any id, the file is tied to calculations, and removal is
            // refused instead of being asked about.
            _projectFolder.GetProjectFileType(path, out calcIds, out outputCalcId);
            if (calcIds.Length > 0)
            {
                MessageBox.Show(Program.LangResx.GetString("proj_msgDelErrorDependency", Program.Options.LangCulture).Replace("{FILE}", path).Replace("\\n", "\n"), title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (MessageBox.Show(Program.LangResx.GetString("proj_msgFileDelete", Program.Options.LangCulture).Replace("{FILE}", path).Replace("\\n", "\n"), title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                RemoveFile(path);
            }
        }

        private void mnuCtxtFileProjectExtract_Click(object sender, EventArgs e)
        {
            string path = SelectedPath;
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = Program.LangResx.GetString("proj_msgExtractFileTitle", Program.Options.LangCulture);
            dlg.FileName = Path.GetFileName(path);
            // ExtractFile asks its own question before replacing a file, so the dialog's prompt is
            // turned off.
            dlg.OverwritePrompt = false;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                ExtractFile(path, dlg.FileName, dlg.Title);
            }
        }

        /// <summary>
        /// Replaces the content of a file of the project by another file.
        /// </summary>
        private void mnuCtxtFileProjectReplace_Click(object sender, EventArgs e)
        {
            string path = SelectedPath;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = Program.LangResx.GetString("proj_msgReplaceFileTitle", Program.Options.LangCulture);
            dlg.Filter = Program.LangResx.GetString("proj_msgReplaceFileFilter", Program.Options.LangCulture);
            // The replacement happens only after both the file choice and a Yes to the question.
            if (dlg.ShowDialog(this) == DialogResult.OK && MessageBox.Show(Program.LangResx.GetString("proj_msgReplace", Program.Options.LangCulture).Replace("{FILE}", path).Replace("\\n", "\n"), dlg.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                CopyOver(dlg.FileName, path, dlg.Title);
            }
        }

        private void mnuCtxtFileProperties_Click(object sender, EventArgs e)
        {
            string path = SelectedPath;
            project.File file = _projectFolder.GetFile(path);
            string text = path;
            // Entries from calculations show only their path and date. Project files add their
            // original path, template and type.
            if (file != null)
            {
                text += "\n\n" + file.OriginalPath + "\n" + file.FormatTemplate + "\n" + file.FileType;
            }
            if (File.Exists(path))
            {
                text += "\n" + File.GetLastWriteTime(path).ToString("g", Program.Options.LangCulture);
            }
            MessageBox.Show(text, mnuCtxtFileProperties.Text.Replace("&", "").TrimEnd('.'), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Compares the project's file with its original (the file it was added from).
        /// </summary>
        private void mnuCtxtVersionsCompare_Click(object sender, EventArgs e)
        {
            project.File file = _projectFolder.GetFile(SelectedPath);
            // Both files are compared as text, and identical content ends the command with a
            // message.
            if (File.ReadAllText(file.Path) == File.ReadAllText(file.OriginalPath))
            {
                MessageBox.Show(Program.LangResx.GetString("proj_msgVersionsCompareIdentical", Program.Options.LangCulture).Replace("{FILE}", file.OriginalPath).Replace("\\n", "\n"),
                    mnuCtxtVersionsCompare.Text.Replace("&", "").TrimEnd('.'), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            foreach (string path in new string[] { file.Path, file.OriginalPath })
            {
                if (_parent.GetFileWindow(path) == null)
                {
                    // Missing windows are opened, the original read-only so that the comparison
                    // can't change it.
                    _parent.OpenFile(path, file.FormatTemplate, null, path == file.OriginalPath, false, null, false);
                }
            }
            _parent.CompareFiles(new string[] { file.Path, file.OriginalPath });
        }

        /// <summary>
        /// The project's file takes the content of its original again.
        /// </summary>
        private void mnuCtxtVersionsReplace_Click(object sender, EventArgs e)
        {
            project.File file = _projectFolder.GetFile(SelectedPath);
            AskCopyOver(file.OriginalPath, file.Path, "proj_msgVersionsReplaceByOri", mnuCtxtVersionsReplace.Text);
        }

        /// <summary>
        /// The original file takes the content of the project's file.
        /// </summary>
        private void mnuCtxtVersionsRestore_Click(object sender, EventArgs e)
        {
            project.File file = _projectFolder.GetFile(SelectedPath);
            AskCopyOver(file.Path, file.OriginalPath, "proj_msgVersionsRestoreToOri", mnuCtxtVersionsRestore.Text);
        }

        /// <summary>
        /// The project's file takes the content it had as input of its last calculation.
        /// </summary>
        private void mnuCtxtVersionsUpdate_Click(object sender, EventArgs e)
        {
            string path = SelectedPath;
            KeyValuePair<Calculation, ProjectFolder.FileVersion[]>[] versions = _projectFolder.GetCalcFileVersion(new string[] { path });
            // The last array of the last pair is used, and its last version supplies the content
            // to copy back.
            ProjectFolder.FileVersion[] last = versions[versions.Length - 1].Value;
            AskCopyOver(last[last.Length - 1].Path, path, "proj_msgVersionsUpdateToInput", mnuCtxtVersionsUpdate.Text);
        }

        private void AskCopyOver(string source, string destination, string questionKey, string title)
        {
            // The menu text is cleaned, so "&Replace..." gives the title "Replace".
            title = title.Replace("&", "").TrimEnd('.');
            if (MessageBox.Show(Program.LangResx.GetString(questionKey, Program.Options.LangCulture).Replace("{FILE}", destination).Replace("\\n", "\n"), title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                CopyOver(source, destination, title);
            }
        }

        /// <summary>
        /// Copies a file over another one; its open window is reloaded.
        /// </summary>
        private void CopyOver(string source, string destination, string title)
        {
            try
            {
                // Overwriting is allowed, since the caller has already asked.
                File.Copy(source, destination, true);
                MessageBox.Show(Program.LangResx.GetString("proj_msgFileRestoreSuccess", Program.Options.LangCulture).Replace("{FILE}", destination).Replace("\\n", "\n"), title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception)
            {
                MessageBox.Show(Program.LangResx.GetString("proj_msgFileRestoreError", Program.Options.LangCulture).Replace("{FILE}", destination).Replace("\\n", "\n"), title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Only after a successful copy is an open window of the destination reloaded to show
            // the new content.
            FileWindow fileWindow = _parent.GetFileWindow(destination);
            if (fileWindow != null)
            {
                fileWindow.ReloadFile();
            }
        }

        #endregion

        #region calculation menu

        private void ctxtMnuCalc_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Calculation calc = SelectedCalculation;
            // Run and Settings both need the calculation's settings file on disk.
            bool hasSettings = calc != null && File.Exists(calc.SettingsPath);
            mnuCtxtCalcRun.Enabled = hasSettings;
            mnuCtxtCalcSettings.Enabled = hasSettings;
            mnuCtxtCalcInput.Enabled = calc != null && calc.InputFiles != null && calc.InputFiles.Length > 0;
            mnuCtxtCalcOutput.Enabled = calc != null && calc.OutputFiles != null && calc.OutputFiles.Length > 0;
            mnuCtxtCalcReport.Enabled = calc != null && calc.ReportFiles != null && calc.ReportFiles.Length > 0;
            mnuCtxtCalcLog.Enabled = calc != null && File.Exists(calc.LogPath);
        }

        private void mnuCtxtCalcRun_Click(object sender, EventArgs e)
        {
            // true starts the calculation at once. Settings opens the same editor without starting
            // it.
            EditCalculation(true);
        }

        private void mnuCtxtCalcSettings_Click(object sender, EventArgs e)
        {
            EditCalculation(false);
        }

        private void EditCalculation(bool autoStart)
        {
            Calculation calc = SelectedCalculation;
            // The calculation's stored input files and file processing object id are handed on to
            // the main window's editor.
            _parent.EditCalculation(_projectFolder.GetTransformer(calc), calc, calc.InputFiles, calc.FileProcessingObjectId, autoStart);
        }

        private void mnuCtxtCalcInput_Click(object sender, EventArgs e)
        {
            OpenFiles(SelectedCalculation.InputFiles);
        }

        private void mnuCtxtCalcOutput_Click(object sender, EventArgs e)
        {
            OpenFiles(SelectedCalculation.OutputFiles);
        }

        private void mnuCtxtCalcReport_Click(object sender, EventArgs e)
        {
            OpenFiles(SelectedCalculation.ReportFiles);
        }

        private void OpenFiles(string[] files)
        {
            // Null entries and files already open are skipped, so repeated clicks don't open
            // duplicate windows.
            foreach (string file in files)
            {
                if (file != null && _parent.GetFileWindow(file) == null)
                {
                    _parent.OpenFile(file);
                }
            }
        }

        private void mnuCtxtCalcLog_Click(object sender, EventArgs e)
        {
            Calculation calc = SelectedCalculation;
            // The log text is shown in a window titled with the calculation's name.
            _parent.OpenText(_projectFolder.GetLog(calc.Id), Program.LangResx.GetString("proj_msgCalcLog", Program.Options.LangCulture).Replace("{NAME}", calc.Name), false, true);
        }

        private void mnuCtxtCalcDel_Click(object sender, EventArgs e)
        {
            Calculation calc = SelectedCalculation;
            // The file-delete question is reused, with the calculation's name in place of {FILE}.
            if (MessageBox.Show(Program.LangResx.GetString("proj_msgFileDelete", Program.Options.LangCulture).Replace("{FILE}", calc.Name).Replace("\\n", "\n"),
                mnuCtxtCalcDel.Text.Replace("&", "").TrimEnd('.'), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Only the calculation entry is removed here. Its files stay as they are on disk.
                _projectFolder.RemoveCalculation(calc.Id);
                _unsavedChanges = true;
                LoadProjectInTreeView();
            }
        }

        #endregion
    }
}
