/*
 * Lets the main form find, list, close, save, import, export and compare the documents held by its
 * dock panel, and keeps the recent-projects list. Every lookup and listing goes through the
 * MdiChildren property below, which rebuilds an array from the dock panel's documents on each
 * read, so results always reflect the panel at that moment. Most listings only take windows whose
 * exact type is FileWindow. Import and export build file dialog filters from format entries
 * supplied by the active FileWindow and map the chosen filter index back to an entry.
 * CloseAllFiles first stores the project's history, warnings, window layout and drawing visibility
 * in fields, then closes the windows.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using dortavel.geodesy.drawing;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.fileeditor.formats;

namespace dortavel.geodesy.geosuite
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only rooted paths are stored. Removing the folder before adding it moves an existing
        /// entry to the end instead of listing it twice, so the most recent folder is always last;
        /// the menu is rebuilt after each change.
        /// </summary>
        internal void AddToRecentProjects(string foldername)
        {
            if (Path.IsPathRooted(foldername))
            {
                if (Properties.Settings.Default.RecentProjects == null)
                {
                    Properties.Settings.Default.RecentProjects = new StringCollection();
                }
                Properties.Settings.Default.RecentProjects.Remove(foldername);
                Properties.Settings.Default.RecentProjects.Add(foldername);
                WriteRecentProjectsToMenu();
            }
        }

        /// <summary>
        /// Tries the name as a saved file path first, without temporary files, and only if nothing
        /// matches treats it as a window name; null on no match.
        /// </summary>
        internal FileWindow GetFileWindow(string filenameOrWindowname)
        {
            FileWindow fileWin = GetFileWindowByFile(filenameOrWindowname);
            if (fileWin == null)
            {
                fileWin = GetFileWindowByName(filenameOrWindowname);
            }
            return fileWin;
        }

        /// <summary>
        /// Convenience overload that never matches temporary file names.
        /// </summary>
        private FileWindow GetFileWindowByFile(string filename)
        {
            return GetFileWindowByFile(filename, false);
        }

        /// <summary>
        /// Returns the first matching document in dock panel order. Paths are compared after
        /// ToLowerInvariant, so "C:\Data\A.TXT" matches "c:\data\a.txt". The exact type test skips
        /// any subclass of FileWindow. With includeTempFiles the window's temporary file name is
        /// checked after its real name. A null filename returns null at once.
        /// </summary>
        public FileWindow GetFileWindowByFile(string filename, bool includeTempFiles)
        {
            if (filename == null)
            {
                return null;
            }
            foreach (Form child in MdiChildren)
            {
                if (child.GetType() == typeof(FileWindow))
                {
                    FileWindow fileWin = (FileWindow)child;
                    if (fileWin.Filename != null && fileWin.Filename.ToLowerInvariant() == filename.ToLowerInvariant())
                    {
                        return fileWin;
                    }
                    if (includeTempFiles && fileWin.TemporaryFilename != null && fileWin.TemporaryFilename.ToLowerInvariant() == filename.ToLowerInvariant())
                    {
                        return fileWin;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike the path lookup, the window name must match exactly, case included.
        /// </summary>
        public FileWindow GetFileWindowByName(string windowName)
        {
            if (windowName == null)
            {
                return null;
            }
            foreach (Form child in MdiChildren)
            {
                if (child.GetType() == typeof(FileWindow))
                {
                    FileWindow fileWin = (FileWindow)child;
                    if (fileWin.WindowName == windowName)
                    {
                        return fileWin;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The handle is compared as the decimal text of the window's native handle, so callers
        /// pass that string form rather than a number.
        /// </summary>
        public FileWindow GetFileWindowByHandle(string windowHandle)
        {
            if (windowHandle == null)
            {
                return null;
            }
            foreach (Form child in MdiChildren)
            {
                if (child.GetType() == typeof(FileWindow))
                {
                    FileWindow fileWin = (FileWindow)child;
                    if (fileWin.Handle.ToString() == windowHandle)
                    {
                        return fileWin;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the output window of one file processor run: both the processor id and the output
        /// type must match, and disposed windows are skipped so a closed output window is never
        /// handed back.
        /// </summary>
        public FileWindow GetFileWindowByCalculation(string fileProcessorId, FileProcessor.OutputFileType fileType)
        {
            if (fileProcessorId == null)
            {
                return null;
            }
            foreach (Form child in MdiChildren)
            {
                if (child.GetType() == typeof(FileWindow) && !child.IsDisposed)
                {
                    FileWindow fileWin = (FileWindow)child;
                    if (fileWin.FileProcessorId == fileProcessorId && fileWin.FileProcessorOutputType == fileType)
                    {
                        return fileWin;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The open documents. The dock panel keeps them in its own panes (DockPanelSuite 3.x's
        /// DocumentStyle.DockingWindow; its MDI style shows no document on Mono), so they are not the
        /// form's MDI children.
        /// </summary>
        internal new Form[] MdiChildren
        {
            // A fresh array is built on each read, so code that closes windows can read Length
            // again afterwards to see how many documents remain.
            get
            {
                List<Form> documents = new List<Form>();
                foreach (IDockContent document in dockPanel.Documents)
                    documents.Add(document.DockHandler.Form);
                return documents.ToArray();
            }
        }

        /// <summary>
        /// Returns null when nothing is active or when the active document is another kind of
        /// window, such as the drawing window.
        /// </summary>
        public FileWindow GetActiveFileWindow()
        {
            if (dockPanel.ActiveDocument != null && dockPanel.ActiveDocument.DockHandler.Form.GetType() == typeof(FileWindow))
            {
                return (FileWindow)dockPanel.ActiveDocument.DockHandler.Form;
            }
            return null;
        }

        /// <summary>
        /// Returns the stored last edited window without checking it against the dock panel, so it
        /// may already be closed.
        /// </summary>
        public FileWindow GetLastFileWindow()
        {
            return _lastFileEdited;
        }

        /// <summary>
        /// The drawing window is created on first request through LoadCadWindow, so callers always
        /// get an instance back.
        /// </summary>
        public CadWindow GetDrawingWindow()
        {
            if (_cadWindow == null)
            {
                LoadCadWindow(true, true);
            }
            return _cadWindow;
        }

        /// <summary>
        /// Unlike the filtered overloads, this one also returns hidden windows and windows whose
        /// dock state is Unknown.
        /// </summary>
        public FileWindow[] GetOpenedFiles()
        {
            List<FileWindow> files = new List<FileWindow>();
            foreach (Form child in MdiChildren)
            {
                if (child.GetType() == typeof(FileWindow))
                {
                    files.Add((FileWindow)child);
                }
            }
            return files.ToArray();
        }

        /// <summary>
        /// Only windows of the given type that are actually shown count; Hidden and Unknown dock
        /// states are left out.
        /// </summary>
        public FileWindow[] GetOpenedFiles(dortavel.geodesy.fileeditor.FileType fileType)
        {
            List<FileWindow> files = new List<FileWindow>();
            foreach (Form child in MdiChildren)
            {
                if (child.GetType() == typeof(FileWindow))
                {
                    FileWindow fileWin = (FileWindow)child;
                    if (fileWin.FileType == fileType && fileWin.DockState != DockState.Hidden && fileWin.DockState != DockState.Unknown)
                    {
                        files.Add(fileWin);
                    }
                }
            }
            return files.ToArray();
        }

        /// <summary>
        /// Same visibility rule as the type overload, matched on the format name with an exact,
        /// case-sensitive comparison.
        /// </summary>
        public FileWindow[] GetOpenedFiles(string fileFormatName)
        {
            List<FileWindow> files = new List<FileWindow>();
            foreach (Form child in MdiChildren)
            {
                if (child.GetType() == typeof(FileWindow))
                {
                    FileWindow fileWin = (FileWindow)child;
                    if (fileWin.Format == fileFormatName && fileWin.DockState != DockState.Hidden && fileWin.DockState != DockState.Unknown)
                    {
                        files.Add(fileWin);
                    }
                }
            }
            return files.ToArray();
        }

        /// <summary>
        /// A window counts as a grid file when it has a format template; its visibility is not
        /// checked.
        /// </summary>
        public FileWindow[] GetOpenedGridFiles()
        {
            List<FileWindow> files = new List<FileWindow>();
            foreach (Form child in MdiChildren)
            {
                if (child.GetType() == typeof(FileWindow))
                {
                    FileWindow fileWin = (FileWindow)child;
                    if (fileWin.Template != null)
                    {
                        files.Add(fileWin);
                    }
                }
            }
            return files.ToArray();
        }

        /// <summary>
        /// A null template returns every project file of the type. Otherwise only the file name
        /// part of the template is compared, ignoring case, and directories are ignored.
        /// </summary>
        public string[] GetProjectFiles(dortavel.geodesy.fileeditor.FileType fileType, string template)
        {
            // Returns an empty array when no project folder is loaded.
            List<string> paths = new List<string>();
            if (this.ProjectWindow.ProjectFolder != null)
            {
                foreach (project.File file in this.ProjectWindow.ProjectFolder.Files)
                {
                    if (file.FileType == fileType)
                    {
                        if (template == null || string.Equals(Path.GetFileName(template), Path.GetFileName(file.FormatTemplate), StringComparison.OrdinalIgnoreCase))
                        {
                            paths.Add(file.Path);
                        }
                    }
                }
            }
            return paths.ToArray();
        }

        /// <summary>
        /// Takes a snapshot of each open file window's properties, in dock panel order.
        /// </summary>
        internal FileWindowProperties[] GetOpenedWindowsProperties()
        {
            List<FileWindowProperties> properties = new List<FileWindowProperties>();
            foreach (Form child in MdiChildren)
            {
                if (child.GetType() == typeof(FileWindow))
                {
                    properties.Add(new FileWindowProperties((FileWindow)child));
                }
            }
            return properties.ToArray();
        }

        /// <summary>
        /// Counts only windows whose exact type is FileWindow, so the drawing window and other
        /// documents are not included.
        /// </summary>
        public int GetOpenedFilesCount()
        {
            int count = 0;
            foreach (Form child in MdiChildren)
            {
                if (child.GetType() == typeof(FileWindow))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Matches the saved path, and the temporary path too when asked, using the same
        /// case-insensitive comparison as GetFileWindowByFile.
        /// </summary>
        public bool FileOpened(string path, bool includeTempFiles)
        {
            return GetFileWindowByFile(path, includeTempFiles) != null;
        }

        /// <summary>
        /// Closes the active document whatever its type, including non-file windows.
        /// </summary>
        public void CloseFile()
        {
            if (dockPanel.ActiveDocument != null)
            {
                dockPanel.ActiveDocument.DockHandler.Close();
            }
        }

        /// <summary>
        /// Only the saved path is matched, not temporary files; an unknown path does nothing.
        /// </summary>
        public void CloseFile(string path)
        {
            FileWindow fileWin = GetFileWindowByFile(path);
            if (fileWin != null)
            {
                fileWin.DockHandler.Close();
            }
        }

        /// <summary>
        /// The project state is captured before any window closes, because the windows that hold it
        /// are gone afterwards.
        /// </summary>
        public bool CloseAllFiles()
        {
            _projHistory = this.HistoryWindow.HistoryOperations;
            _projMessages = WarningsWindow.WarningMessages;
            _projWindows = GetOpenedWindowsProperties();
            _projDrawingVisible = DrawingWindow != null && !DrawingWindow.IsDisposed && DrawingWindow.Visible;
            // The count covers every document, not only file windows, so one file window next to
            // the drawing window already sets the close-all marker in Tag and creates the
            // MemoryBox.
            if (MdiChildren.Length > 1)
            {
                this.Tag = "CloseAll";
                closeAllMemBox = new MemoryBox();
            }
            // GetOpenedFiles returns a snapshot, so closing windows inside the loop does not
            // disturb the iteration.
            foreach (FileWindow fileWin in GetOpenedFiles())
            {
                fileWin.DockHandler.Close();
                // A null Tag with documents still open after a close is read as an aborted
                // close-all: the method returns false at once, leaving the remaining files and the
                // drawing window open and Tag unchanged.
                if (this.Tag == null && MdiChildren.Length != 0)
                {
                    return false;
                }
            }
            // The drawing window is closed only once every file window has closed.
            if (_cadWindow != null && !_cadWindow.IsDisposed)
            {
                _cadWindow.Close();
            }
            // Tag is cleared so later single closes are not treated as part of a close-all.
            this.Tag = null;
            return true;
        }

        /// <summary>
        /// Passes straight through to the project window, which decides whether to ask for
        /// confirmation.
        /// </summary>
        public bool CloseProject(bool confirm, bool isClosingAllFiles)
        {
            return _projectWindow.CloseProject(confirm, isClosingAllFiles);
        }

        /// <summary>
        /// Saves the active file window under its current name.
        /// </summary>
        private bool SaveFile()
        {
            return SaveFile(GetActiveFileWindow());
        }

        /// <summary>
        /// A null window passes an empty name, and the full overload then substitutes the active
        /// window; a window with no file name yet gets a null name, which opens the Save As dialog.
        /// </summary>
        public bool SaveFile(FileWindow fileWin)
        {
            string filename = "";
            if (fileWin != null)
            {
                filename = fileWin.Filename;
            }
            return SaveFile(fileWin, filename, false, true);
        }

        /// <summary>
        /// Returns true only when the window reports a successful save; a cancelled dialog or a
        /// missing window gives false. A locked window always goes through the dialog, so it cannot
        /// be written over in place.
        /// </summary>
        public bool SaveFile(FileWindow fileWin, string filename, bool deleteOldFile, bool showErrorMsg)
        {
            if (fileWin == null)
            {
                fileWin = GetActiveFileWindow();
            }
            if (fileWin == null)
            {
                return false;
            }
            string oldFilename = fileWin.Filename;
            if (fileWin.IsLocked)
            {
                filename = null;
            }
            if (filename == null)
            {
                string filter = "";
                int filterIndex = 1;
                // With a template, the filter lists one entry per extension of the format, with
                // underscores in the name shown as spaces. For a format "My_Fmt" with extensions
                // ".abc;.xyz" and an old file "data.xyz", the filter becomes "My Fmt
                // (*.abc)|*.abc|My Fmt (*.xyz)|*.xyz" and filterIndex becomes 2. A template that
                // cannot be read leaves the filter as far as it was built.
                if (fileWin.Format != null && fileWin.Template != null)
                {
                    try
                    {
                        FileFormat format = new FileFormat();
                        format.ReadFromTemplate(fileWin.Template, fileWin.Format, Program.Options.LangCulture);
                        string[] extensions = format.Extension.Split(';');
                        for (int i = 0; i < extensions.Length; i++)
                        {
                            filter = filter + format.Name.Replace("_", " ") + " (*" + extensions[i] + ")|*" + extensions[i] + "|";
                            if (oldFilename != null && Path.GetExtension(oldFilename).ToLower() == extensions[i].ToLower())
                            {
                                filterIndex = i + 1;
                            }
                        }
                        filter = filter.TrimEnd('|');
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (fileWin.FileType == dortavel.geodesy.fileeditor.FileType.HtmlDocument)
                {
                    filter = Program.LangResx.GetString("main_msgOpenFileFilterHtml", Program.Options.LangCulture);
                }
                else if (fileWin.FileType == dortavel.geodesy.fileeditor.FileType.KmlDocument)
                {
                    filter = Program.LangResx.GetString("main_msgExportFilterKml", Program.Options.LangCulture);
                }
                else
                {
                    filter = Program.LangResx.GetString("main_msgOpenFileFilterAll", Program.Options.LangCulture);
                }
                SaveFileDialog dialog = new SaveFileDialog();
                // The stored open/save directory wins; only when it is empty does the dialog start
                // in the old file's folder.
                if (Properties.Settings.Default.DirOpenSave != "")
                {
                    dialog.InitialDirectory = Properties.Settings.Default.DirOpenSave;
                }
                else
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(oldFilename);
                }
                dialog.Title = Program.LangResx.GetString("main_msgSaveFileAs", Program.Options.LangCulture);
                dialog.Filter = filter;
                // The suggested name and the preselected filter are only set when the window
                // already has a file name; otherwise the dialog starts on the first filter.
                if (oldFilename != null)
                {
                    try
                    {
                        dialog.FileName = Path.GetFileName(oldFilename);
                    }
                    catch (Exception)
                    {
                    }
                    dialog.FilterIndex = filterIndex;
                }
                dialog.RestoreDirectory = true;
                dialog.OverwritePrompt = true;
                // A cancelled dialog returns false before anything is written.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    filename = dialog.FileName;
                }
                else
                {
                    return false;
                }
                // Re-runs the dock panel's active-document handler once the modal dialog has
                // closed.
                dockPanel_ActiveDocumentChanged(this, null);
            }
            // deleteOldFile is passed through so the window itself decides whether to remove the
            // file under the previous name.
            if (fileWin.SaveFile(filename, false, deleteOldFile, true, showErrorMsg))
            {
                // The window can be disposed during the save; only a live window is checked
                // against other open copies, and the call may replace fileWin through the ref
                // argument.
                if (!fileWin.IsDisposed)
                {
                    CheckMultiOpenedFiles(true, ref fileWin);
                }
                // The caption shows only the file name, followed by the company and product names.
                this.Text = Path.GetFileName(filename) + " - " + Application.CompanyName + " " + Application.ProductName;
                return true;
            }
            return false;
        }

        internal void ImportFile()
        {
            // Import only applies to file windows, and to them only in grid mode; anything else
            // returns without a dialog.
            if (dockPanel.ActiveDocument.GetType() != typeof(FileWindow))
            {
                return;
            }
            FileWindow fileWin;
            string[] formats;
            OpenFileDialog dialog;
            // The loop repeats the whole dialog when "all supported files" was picked and the
            // chosen file's extension matches none of the listed formats; it re-reads the active
            // window on each pass.
            while (true)
            {
                fileWin = (FileWindow)dockPanel.ActiveDocument.DockHandler.Form;
                if (!fileWin.IsInGridMode())
                {
                    return;
                }
                string filter = "";
                formats = null;
                try
                {
                    // Each format entry has the form "template|formatName" with an optional third
                    // label. A template entry shows the format description and only its first
                    // extension. A label in braces is looked up as a resource key, any other label
                    // is used as written, and without either the resource "main_msgImportFilter"
                    // plus the format name is used. Every piece ends with "|", so the filter
                    // remains a run of description and pattern pairs.
                    formats = fileWin.GetImportFormats();
                    foreach (string formatEntry in formats)
                    {
                        string[] parts = formatEntry.Split('|');
                        string template = parts[0];
                        string formatName = parts[1];
                        if (template != "")
                        {
                            FileFormat format = new FileFormat();
                            format.ReadFromTemplate(Program.GetInstallDir() + "formats" + Path.DirectorySeparatorChar + template, formatName, Program.Options.LangCulture);
                            string[] extensions = format.Extension.Split(';');
                            filter = filter + format.Description.Replace("_", " ") + " (*" + extensions[0] + ")|*" + extensions[0] + "|";
                        }
                        else if (parts.Length >= 3 && parts[2] != "")
                        {
                            if (parts[2].StartsWith("{") && parts[2].EndsWith("}"))
                            {
                                filter = filter + Program.LangResx.GetString(parts[2].TrimStart('{').TrimEnd('}'), Program.Options.LangCulture) + "|";
                            }
                            else
                            {
                                filter = filter + parts[2] + "|";
                            }
                        }
                        else
                        {
                            filter = filter + Program.LangResx.GetString("main_msgImportFilter" + formatName, Program.Options.LangCulture) + "|";
                        }
                    }
                    // Patterns sit at the odd positions of the split filter. For "A
                    // (*.abc)|*.abc|B (*.xyz)|*.xyz|", positions 1 and 3 give "*.abc" and "*.xyz",
                    // built up as ";*.abc;*.xyz" and trimmed to "*.abc;*.xyz". This combined entry
                    // is appended last, so its 1-based filter index is formats.Length + 1.
                    string[] filterParts = filter.Split('|');
                    string allPatterns = "";
                    for (int i = 1; i < filterParts.Length; i += 2)
                    {
                        if (filterParts[i] != null && filterParts[i].Length > 0)
                        {
                            allPatterns = allPatterns.TrimEnd(';') + ";" + filterParts[i].TrimEnd(';');
                        }
                    }
                    filter = filter + Program.LangResx.GetString("main_msgFilterAllSupported", Program.Options.LangCulture) + "|" + allPatterns.Trim(';');
                }
                catch (Exception)
                {
                }
                dialog = new OpenFileDialog();
                if (Properties.Settings.Default.DirOpenSave != "")
                {
                    dialog.InitialDirectory = Properties.Settings.Default.DirOpenSave;
                }
                else if (fileWin.Filename != null)
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(fileWin.Filename);
                }
                dialog.Title = Program.LangResx.GetString("main_msgImportFile", Program.Options.LangCulture);
                dialog.Filter = filter;
                // The remembered index may no longer fit the current list of formats; any
                // exception from setting it is ignored and the dialog keeps its default.
                try
                {
                    dialog.FilterIndex = Properties.Settings.Default.LastImportFormat;
                }
                catch (Exception)
                {
                }
                dialog.FileName = "";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                Properties.Settings.Default.LastImportFormat = dialog.FilterIndex;
                // Any index up to formats.Length names one specific format, so the loop ends; only
                // the combined entry needs its format worked out from the file.
                if (dialog.FilterIndex <= formats.Length)
                {
                    break;
                }
                try
                {
                    string extension = Path.GetExtension(dialog.FileName).ToLowerInvariant();
                    string[] filterParts = dialog.Filter.Split('|');
                    // The file extension is compared, lowercased, with each pattern stripped of
                    // spaces and asterisks. A match at pattern position i gives filter index (i +
                    // 1) / 2, so position 3 gives index 2. The scan stops at the first format that
                    // matches.
                    for (int i = 1; i < filterParts.Length; i += 2)
                    {
                        if (filterParts[i] != null && filterParts[i].Length > 0)
                        {
                            string[] patterns = filterParts[i].Split(';');
                            for (int j = 0; j < patterns.Length; j++)
                            {
                                if (extension.CompareTo(patterns[j].Trim().Trim('*').ToLowerInvariant()) == 0)
                                {
                                    dialog.FilterIndex = (i + 1) / 2;
                                    break;
                                }
                            }
                        }
                        if (dialog.FilterIndex <= formats.Length)
                        {
                            break;
                        }
                    }
                    // No matching format is turned into an exception so that this case and any
                    // failure while matching both go to the same message.
                    if (dialog.FilterIndex > formats.Length)
                    {
                        throw new Exception();
                    }
                }
                catch (Exception)
                {
                    string title = Program.LangResx.GetString("file_msgFileFormatUnknown", Program.Options.LangCulture);
                    // The message turns the literal "\n" sequences in the resource into line
                    // breaks and puts the name of the combined entry in place of {ALL}; the title
                    // gets its first letter in upper case. The loop then shows the dialog again.
                    MessageBox.Show(this, Program.LangResx.GetString("main_msgImportFilterError", Program.Options.LangCulture).Replace("\\n", "\n").Replace("{ALL}", Program.LangResx.GetString("main_msgFilterAllSupported", Program.Options.LangCulture)), title.Substring(0, 1).ToUpper() + title.Substring(1), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    continue;
                }
                break;
            }
            // The index is 1-based while the format array is 0-based, hence the minus one; the
            // template is looked up in the "formats" folder of the install directory.
            string[] selectedFormat = formats[dialog.FilterIndex - 1].Split('|');
            fileWin.ImportFile(dialog.FileName, Program.GetInstallDir() + "formats" + Path.DirectorySeparatorChar + selectedFormat[0], selectedFormat[1], true);
            // The resolved format index is stored, replacing the raw index saved after the dialog,
            // so when "all supported" led to a format, the next import starts on that specific
            // format.
            Properties.Settings.Default.LastImportFormat = dialog.FilterIndex;
        }

        /// <summary>
        /// Imports without a dialog: no template path is passed and the last argument is false,
        /// unlike the interactive import. Nothing happens unless the active window is a file window
        /// in grid mode.
        /// </summary>
        public void ImportFile(string inputFile, string inputFormat)
        {
            if (dockPanel.ActiveDocument.GetType() == typeof(FileWindow))
            {
                FileWindow fileWin = (FileWindow)dockPanel.ActiveDocument.DockHandler.Form;
                if (fileWin.IsInGridMode())
                {
                    fileWin.ImportFile(inputFile, null, inputFormat, false);
                }
            }
        }

        /// <summary>
        /// File windows in grid mode export through a dialog built from their export formats; a
        /// drawing window exports through its own method.
        /// </summary>
        internal void ExportFile()
        {
            if (dockPanel.ActiveDocument.GetType() == typeof(FileWindow))
            {
                FileWindow fileWin = (FileWindow)dockPanel.ActiveDocument.DockHandler.Form;
                if (fileWin.IsInGridMode())
                {
                    string filter = "";
                    string[] formats = null;
                    try
                    {
                        formats = fileWin.GetExportFormats();
                        foreach (string formatEntry in formats)
                        {
                            string[] parts = formatEntry.Split('|');
                            string template = parts[0];
                            string formatName = parts[1];
                            // Unlike import, a template is only read when the entry has no label,
                            // so a label overrides the template's description. There is no
                            // combined entry here, so the filter index maps directly onto the
                            // formats array.
                            if (template != "" && (parts.Length < 3 || parts[2] == ""))
                            {
                                FileFormat format = new FileFormat();
                                format.ReadFromTemplate(Program.GetInstallDir() + "formats" + Path.DirectorySeparatorChar + template, formatName, Program.Options.LangCulture);
                                string[] extensions = format.Extension.Split(';');
                                filter = filter + format.Description.Replace("_", " ") + " (*" + extensions[0] + ")|*" + extensions[0] + "|";
                                continue;
                            }
                            if (parts.Length >= 3 && parts[2] != "")
                            {
                                if (parts[2].StartsWith("{") && parts[2].EndsWith("}"))
                                {
                                    filter = filter + Program.LangResx.GetString(parts[2].TrimStart('{').TrimEnd('}'), Program.Options.LangCulture) + "|";
                                }
                                else
                                {
                                    filter = filter + parts[2] + "|";
                                }
                            }
                            else
                            {
                                filter = filter + Program.LangResx.GetString("main_msgExportFilter" + formatName, Program.Options.LangCulture) + "|";
                            }
                        }
                        filter = filter.TrimEnd('|');
                    }
                    catch (Exception)
                    {
                    }
                    // An empty filter means no usable export format, so the user is told and no
                    // dialog opens.
                    if (filter == "")
                    {
                        MessageBox.Show(Program.LangResx.GetString("main_msgFileNoExport", Program.Options.LangCulture), Program.LangResx.GetString("main_msgExportFile", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    SaveFileDialog dialog = new SaveFileDialog();
                    if (Properties.Settings.Default.DirOpenSave != "")
                    {
                        dialog.InitialDirectory = Properties.Settings.Default.DirOpenSave;
                    }
                    else if (fileWin.Filename != null)
                    {
                        dialog.InitialDirectory = Path.GetDirectoryName(fileWin.Filename);
                    }
                    dialog.Title = Program.LangResx.GetString("main_msgExportFile", Program.Options.LangCulture);
                    // Assigning the filter sits inside the try as well, so a malformed filter or
                    // an out-of-range remembered index is ignored.
                    try
                    {
                        dialog.Filter = filter;
                        dialog.FilterIndex = Properties.Settings.Default.ExportFilter;
                    }
                    catch (Exception)
                    {
                    }
                    // The name is suggested without its extension so the extension comes from the
                    // filter chosen in the dialog.
                    if (fileWin.Filename != null)
                    {
                        dialog.FileName = Path.GetFileNameWithoutExtension(fileWin.Filename);
                    }
                    dialog.RestoreDirectory = true;
                    dialog.OverwritePrompt = true;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // The 1-based filter index picks the format entry; the chosen index is
                        // remembered for the next export only after the export call returns.
                        string[] selectedFormat = formats[dialog.FilterIndex - 1].Split('|');
                        fileWin.ExportFile(dialog.FileName, Program.GetInstallDir() + "formats" + Path.DirectorySeparatorChar + selectedFormat[0], selectedFormat[1], true);
                        Properties.Settings.Default.ExportFilter = dialog.FilterIndex;
                        return;
                    }
                }
            }
            else if (dockPanel.ActiveDocument.GetType() == typeof(CadWindow))
            {
                CadWindow cadWin = (CadWindow)dockPanel.ActiveDocument.DockHandler.Form;
                if (cadWin != null)
                {
                    cadWin.ExportToFile(null);
                }
            }
        }

        /// <summary>
        /// Opens two point files, copies each file's non-null draw entities into its own point
        /// collection, adds both collections to one drawing and saves it under the drawing's name.
        /// </summary>
        private void ExportToGsd()
        {
            FileWindow fileLv03 = OpenFile("D:\\TEMP\\AGNES_012013_LV03.koo");
            FileWindow fileLv95 = OpenFile("D:\\TEMP\\AGNES_012013_LV95.koo");
            DrawingFile drawing = new DrawingFile("D:\\PROJECTS\\VS2010\\GeoSuite\\VS.NET\\FileManager\\bin\\Debug\\datasets\\AGNES.gsd", "AGNES");
            DrawEntityCollection collection = new DrawEntityCollection("@dortavel_AGNES_LV03", "draw_msgTypeDrawPoint_AgnesLv03", typeof(DrawPoint), true, null);
            DrawEntity[] entities = fileLv03.GetDrawEntities();
            for (int i = 0; i < entities.Length; i++)
            {
                if (entities[i] != null)
                {
                    collection.Add(entities[i]);
                }
            }
            drawing.Add(collection);
            collection = new DrawEntityCollection("@dortavel_AGNES_LV95", "draw_msgTypeDrawPoint_AgnesLv95", typeof(DrawPoint), true, null);
            entities = fileLv95.GetDrawEntities();
            for (int i = 0; i < entities.Length; i++)
            {
                if (entities[i] != null)
                {
                    collection.Add(entities[i]);
                }
            }
            drawing.Add(collection);
            DrawingFile.SaveToFile(drawing.Name, ref drawing);
            drawing = null;
        }

        internal void CompareFiles()
        {
            CompareFiles(null);
        }

        /// <summary>
        /// Only one comparison window exists: it is created again only after it has been disposed,
        /// and otherwise hidden before it is set up again. Files are preselected only when a
        /// non-empty array is given, and the window is shown owned by this form.
        /// </summary>
        internal void CompareFiles(string[] preselectedFiles)
        {
            if (_compWindow == null || _compWindow.IsDisposed)
            {
                _compWindow = new ComparisonWindow(this);
            }
            else
            {
                _compWindow.Hide();
            }
            if (preselectedFiles != null && preselectedFiles.Length != 0)
            {
                _compWindow.SetSelectedFile(preselectedFiles);
            }
            _compWindow.Show(this);
        }

        /// <summary>
        /// Delegates to OpenFile with false.
        /// </summary>
        internal void AddFileToProject()
        {
            OpenFile(false);
        }

        /// <summary>
        /// Requires both an active document and a loaded project. If the project stores the file
        /// under a different path, the window is pointed at that new path so it keeps editing the
        /// file the project knows.
        /// </summary>
        internal void AddCurrentFileToProject()
        {
            if (dockPanel.ActiveDocument != null && _projectWindow.ProjectFolder != null)
            {
                FileWindow fileWin = GetActiveFileWindow();
                if (fileWin != null)
                {
                    string newPath = _projectWindow.AddFile(fileWin.Filename, fileWin.Template, fileWin.FileType, false);
                    if (newPath != null && fileWin.Filename != newPath)
                    {
                        fileWin.UpdatePath(newPath);
                    }
                }
            }
        }

        /// <summary>
        /// Windows with unsaved changes and an existing file name are saved first, so the file on
        /// disk matches the window before it is added. Each window is then added to the project,
        /// and any changed path is applied to the window the same way as for a single file.
        /// </summary>
        internal void AddOpenedFilesToProject()
        {
            if (_projectWindow.ProjectFolder != null)
            {
                foreach (FileWindow fileWin in GetOpenedFiles())
                {
                    if (fileWin.UnsavedChanges() && fileWin.Filename != null)
                    {
                        fileWin.SaveFile();
                    }
                    string newPath = _projectWindow.AddFile(fileWin.Filename, fileWin.Template, fileWin.FileType, false);
                    if (newPath != null && fileWin.Filename != newPath)
                    {
                        fileWin.UpdatePath(newPath);
                    }
                }
            }
        }
    }
}
