using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Security;
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.CompilerServices;
using dortavel.geodesy.geosuite.topometric;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;
using System.Security.Policy;
using System.Reflection;
using SourceGrid;
using System.Management;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.GZip;
using SourceGrid.Cells.Editors;
using dortavel.geodesy.geosuite;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.transint;
using dortavel.geodesy.geosuite.transformer.lnaus;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.geosuite.transformer.ltop;
using dortavel.geodesy.fileeditor;
using System.Diagnostics.Eventing;

namespace dortavel.geodesy.geosuite
{
	/// <summary>
	/// Represents a file in a window of the application.
	/// </summary>
	public partial class FileWindow : WeifenLuo.WinFormsUI.Docking.DockContent
	{
		#region call from main form

		/// <summary>
		/// Load text into RichTextBox
		/// </summary>
		internal void LoadText(string text, bool temporaryFile)
		{
			// Clearing the path, template and format first makes this window an unbound text
			// buffer. ReloadFile then goes through LoadNewFile instead of rereading a file from
			// disk.
			_file = null;
			_template = null;
			_format = null;
			LoadTextFile();
			richTextBox1.Text = text;
			sslFormat.Text = Program.LangResx.GetString("file_msgFileFormatText", Program.Options.LangCulture);
			_parent.mnuFormatAdjustAll.Enabled = false;
			if (text != null)
			{
				string newLine = null;
				// The first line-ending style found wins, in this order: CRLF, then CR, then LF.
				// Mixed text counts as DOS if it contains any CRLF. Text without line breaks
				// leaves newLine null, which enables all three conversion menus.
				if (text.IndexOf("\r\n") > -1)
				{
					newLine = "\r\n";
				}
				else if (text.IndexOf("\r") > -1)
				{
					newLine = "\r";
				}
				else if (text.IndexOf("\n") > -1)
				{
					newLine = "\n";
				}
				_parent.mnuFileConvertDos.Enabled = (newLine != "\r\n");
				_parent.mnuFileConvertUnix.Enabled = (newLine != "\n");
				_parent.mnuFileConvertMac.Enabled = (newLine != "\r");
				if (newLine == "\n")
				{
					sslFormat.Text += " [" + Program.LangResx.GetString("log_msgFileUnix", Program.Options.LangCulture) + "]";
				}
				else if (newLine == "\r")
				{
					sslFormat.Text += " [" + Program.LangResx.GetString("log_msgFileMac", Program.Options.LangCulture) + "]";
				}
			}
			ToolTipText = GetTabToolTipText();
			// Temporary content is marked as changed right away, so closing the window prompts for
			// a save.
			if (temporaryFile)
			{
				SetUnsavedChangeToTrue();
			}
		}

		/// <summary>
		/// Check if window has unsaved changes
		/// </summary>
		/// <returns>evaluation returned in true/false</returns>
		internal bool UnsavedChanges()
		{
			// The asterisk in the tab title is the only unsaved-changes flag. Any code that
			// rewrites Text must either keep or drop the "*" on purpose.
			return (Text.EndsWith("*"));
		}

		/// <summary>
		/// Set unsaved changes flag
		/// </summary>
		private void SetUnsavedChangeToTrue()
		{
			if (!Text.EndsWith("*"))
			{
				Text += "*";
			}
			_lastChange = DateTime.Now;
		}
		
		/// <summary>
		/// Reload file from disk.
		/// </summary>
		internal void ReloadFile()
		{
			if (_file != null)
			{
				LoadFile(_file, _template, _format, false, false);
			}
			else
			{
				LoadNewFile(_template, _format);
			}
		}

		/// <summary>
		/// Generate a sample grid for the active observation file.
		/// </summary>		
		/// <param name="extents">left, top, right, bottom</param>
		/// <param name="cellSize">columns, rows</param>
		/// <param name="autoNum">autonumbering</param>
		internal void GenerateRegulareSamplePoints(double[] extents, double[] cellSize, bool autoNum, string numPrefix, int numStart)
		{
			if (gridEdit1.Visible)
			{
				gridEdit1.GenerateRegularSamplePoints(extents, cellSize, autoNum, numPrefix, numStart);
			}
		}

		/// <summary>
		/// Bind the window to a transformation in the main window.
		/// </summary>
		/// <param name="fileProc">File Processor object bound to the output</param>
		/// <param name="fileType">type of the output</param>
		internal void BindWithCalculation(ref FileProcessor fileProc, FileProcessor.OutputFileType fileType)
		{
			BindWithCalculation(ref fileProc, null, fileType);
		}

		/// <summary>
		/// Bind the window to a transformation in the main window.
		/// </summary>
		/// <param name="fileProc">File Processor object bound to the output</param>
		/// <param name="fileType">type of the output</param>
		internal void BindWithCalculation(ref FileProcessor fileProc, ComparisonEventArgs fileCompEvent, FileProcessor.OutputFileType fileType)
		{
			// Only single-transformer processors are bound. The labels and tooltip read
			// Transformers[0] without checking again.
			if (fileProc != null && fileProc.Transformers.Length == 1)
			{
				_fileProc = fileProc;
				_fileProcOutType = fileType;
				_fileCompEvent = fileCompEvent;
				// DateTime.MaxValue works as a sentinel: once the time is set to it, binding
				// leaves it there. Any other value is reset to the time of this binding.
				if (_fileProcTime < DateTime.MaxValue)
				{
					_fileProcTime = DateTime.Now;
				}

				lblCalcInfo.Text = Program.LangResx.GetString("file_lblCalcInfo", Program.Options.LangCulture);
				lblCalcDetails.Text = fileProc.Transformers[0].ToString() + " - " + fileProc.Transformers[0].TransformerSettings.ToString();
				btnCalcOutput.Visible = (fileType != FileProcessor.OutputFileType.Result);
				btnCalcReport.Visible = (fileType != FileProcessor.OutputFileType.Report && System.IO.File.Exists(fileProc.ReportFile));
				btnCalcLog.Visible = (fileType != FileProcessor.OutputFileType.Log);
				btnCalcDifferences.Visible = ((fileType != FileProcessor.OutputFileType.Differences) && fileProc.GenerateDifferencesFile);
				tsCalc.Visible = true;
				if (fileProc != null && fileProc.Description == "LNAUS")
				{
					btnCalcCad.Enabled = false;
					if (fileProc.ReportFile.EndsWith(LnausTransformer.ExtProtHtml))
					{
						btnCalcOutput.Enabled = false;
					}
				}
				ToolTipText = GetTabToolTipText();
				if (fileType == FileProcessor.OutputFileType.Result)
				{
					_parent.AddProcessingSettingsToCad(fileProc, this);
				}
			}
		}

		/// <summary>
		/// Bind the window to a comparison in the main window.
		/// </summary>
		/// <param name="fileCompEvent">Comparison Event Arguments object bound to the output</param>
		internal void BindWithCalculation(ref ComparisonEventArgs fileCompEvent)
		{
			if (fileCompEvent != null)
			{
				_fileProc = null;
				_fileProcOutType = FileProcessor.OutputFileType.Differences;
				_fileCompEvent = fileCompEvent;
				if (_fileProcTime < DateTime.MaxValue)
				{
					_fileProcTime = DateTime.Now;
				}

				lblCalcInfo.Text = Program.LangResx.GetString("file_lblCalcInfo", Program.Options.LangCulture);
				lblCalcDetails.Text = Program.LangResx.GetString("comp_ComparisonWindow", Program.Options.LangCulture) + " (" + Program.LangResx.GetString("comp_msgMode" + fileCompEvent.ComparisonMode, Program.Options.LangCulture) + ")";
				// The translation is shown only when both components are non-zero. A shift that is
				// purely east or purely north is left out of the label.
				if (fileCompEvent.Translations != null && fileCompEvent.Translations[0] != 0d && fileCompEvent.Translations[1] != 0d)
				{
					lblCalcDetails.Text += " (" + Program.LangResx.GetString("comp_msgTranslation", Program.Options.LangCulture).Replace("{E}", fileCompEvent.Translations[0].ToString()).Replace("{N}", fileCompEvent.Translations[1].ToString()) + ")";
				}
				btnCalcOutput.Visible = true;
				btnCalcReport.Visible = false;
				btnCalcDifferences.Visible = true;
				btnCalcSaveAll.Visible = false;
				tsCalc.Visible = true;
				btnCalcInput.ToolTipText = Program.LangResx.GetString("file_btnCalcInput", Program.Options.LangCulture) + " (1)";
				btnCalcOutput.ToolTipText = Program.LangResx.GetString("file_btnCalcInput", Program.Options.LangCulture) + " (2)";
				btnCalcDifferences.Visible = false;
				btnCalcEdit.Text = Program.LangResx.GetString("file_btnCalcRefresh", Program.Options.LangCulture);
			}
		}

		/// <summary>
		/// Set new path/filename for this file (after saving the file elsewhere).
		/// </summary>
		/// <param name="newFilePath">The new name and file folder with which this file has been saved.</param>
		internal void UpdatePath(string newFilePath)
		{
			if (IsDisposed)
			{
				return;
			}
			if (_fileWatcher != null)
			{
				_fileWatcher.Changed -= _fileWatcher_Changed;
				_fileWatcher.Renamed -= _fileWatcher_Renamed;
				_fileWatcher.Deleted -= _fileWatcher_Deleted;
				// The watcher is rebuilt rather than retargeted. Handlers are detached from the
				// old instance first so that it stops calling into this window. If the window has
				// never had a watcher, none is created here.
				_fileWatcher = new System.IO.FileSystemWatcher(System.IO.Path.GetDirectoryName(newFilePath), System.IO.Path.GetFileName(newFilePath));
				_fileWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite;
				_fileWatcher.Changed += _fileWatcher_Changed;
				_fileWatcher.Renamed += _fileWatcher_Renamed;
				_fileWatcher.Deleted += _fileWatcher_Deleted;
				_fileWatcher.EnableRaisingEvents = true;
			}
			_file = newFilePath;
			Text = System.IO.Path.GetFileName(newFilePath);
			ToolTipText = GetTabToolTipText();
			sslPath.Text = newFilePath;
			gridEdit1.ReplaceFilepath(newFilePath);
		}

		/// <summary>
		/// Save file to the path currently bound to this window.
		/// </summary>
		/// <returns>evaluation returned in true/false</returns>
		internal bool SaveFile()
		{
			return (SaveFile(_file));
		}

		/// <summary>
		/// Save file to the path in the argument.
		/// </summary>
		/// <param name="filename">path to be saved.</param>
		/// <returns>evaluation returned in true/false</returns>
		internal bool SaveFile(string filename)
		{
			return SaveFile(filename, false, false, true, true);
		}

		/// <summary>
		/// Save file to the path in the argument.
		/// </summary>
		/// <param name="filename">Path to save to.</param>
		/// <param name="exportOnly">If true, save the exported file and don't set the path of this window to the new file and name. If false (= save) set the path of the window to the new file.</param>
		/// <param name="deleteOldFile">If true and the directory of the new file is the same as the directory of the old file, delete the old file.</param>
		/// <returns>evaluation returned in true/false</returns>
		internal bool SaveFile(string filename, bool exportOnly, bool deleteOldFile = false, bool logOperation = true, bool showErrorMsg = true)
		{
			// check if this is a project and the file should be moved to another project directory - not allowed
			if (_parent.ProjectWindow != null && _parent.ProjectWindow.ProjectFolder != null && mnuCtxtFileSaveAs.Text.CompareTo(Program.LangResx.GetString("main_mnuFileSaveCopyAs", Program.Options.LangCulture)) == 0)
			{
				if (deleteOldFile)
				{
					// file is saved; cannot save one file several times in different folders
					if (Path.GetDirectoryName(_file) != Path.GetDirectoryName(filename))
					{
						if (MessageBox.Show(Program.LangResx.GetString("file_msgFileRenameProjDirError"),
							mnuCtxtFileRename.Text.TrimStart('&').TrimEnd('.'), MessageBoxButtons.RetryCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
						{
							_parent.RenameFile();
						}
						return false;
					}
				}
				else
				{
					// file is a new unsaved file; can have its initial name in different directory than project
					if (filename != this.Filename)
					{
						exportOnly = true;
					}
				}
			}
			// create backup if enabled
			if (_file != null && !exportOnly && (filename.ToLower() == _file.ToLower())
				&& Properties.Settings.Default.BackupFiles && !BackupFile(filename, logOperation))
			{
				return false;
			}
			// Events stay off while this window writes the file, so its own save is not reported
			// back as a change on disk. Every return after this point must still reach the
			// re-enable at the end, or the file stops being watched.
			_fileWatcher.EnableRaisingEvents = false;
			try
			{
				if (gridEdit1.Visible || (_template != null && _type != FileType.OtherText))
				{
					gridEdit1.SaveFile(filename, Program.Options.LangCulture);
				}
				else if (_type == FileType.OtherText)
				{
					richTextBox1.SaveFile(filename, RichTextBoxStreamType.PlainText);
				}
				else if (webBrowser1.Visible)
				{
					string fileCurrent = null;
					if (_type == FileType.CalculationProtocol)
					{
						string transformInstallLocation = Program.GetInstallDir();
						string reportDir = "report";
						string reportExportFiles = transformInstallLocation + reportDir + System.IO.Path.DirectorySeparatorChar + "report.html";
						// When the report frameset page is shown, the file to copy is the one in
						// the second frame, not the frame wrapper itself.
						if (webBrowser1.Document.Url.LocalPath.ToLowerInvariant().IndexOf(reportExportFiles.ToLowerInvariant()) > -1)
						{
							fileCurrent = webBrowser1.Document.Window.Frames[1].Url.LocalPath;
						}
						else
						{
							fileCurrent = webBrowser1.Document.Url.LocalPath;
						}
					}
					else if (_type == FileType.CalculationLog)
					{
						fileCurrent = _file;
					}
					// Copying is skipped when the source and target are the same path, ignoring
					// case.
					if (fileCurrent.ToLowerInvariant().CompareTo(filename.ToLowerInvariant()) != 0)
					{
						System.IO.File.Copy(fileCurrent, filename, true);
					}
				}
			}
			catch (FileWritingException fwe)
			{
				if (logOperation)
				{
					_parent.WarningsWindow.AddMessage(new WarningMessage(MessageType.FileAccessError, Program.LangResx.GetString("log_msgFileWriteDataError", Program.Options.LangCulture).Replace("{FILE}", filename), filename, MessageSource.Save, null, MessageImportance.Error));
				}
				if (showErrorMsg)
				{
					MessageBox.Show(fwe.Message, Program.LangResx.GetString("main_msgSaveFile", Program.Options.LangCulture));
				}
				EnableFileNotifications(true);
				return false;
			}
			catch (Exception)
			{
				if (logOperation)
				{
					_parent.WarningsWindow.AddMessage(new WarningMessage(MessageType.FileAccessError, Program.LangResx.GetString("file_msgFileSaveError", Program.Options.LangCulture).Replace("{FILE}", filename), filename, MessageSource.Save, null, MessageImportance.Error));
				}
				if (showErrorMsg)
				{
					MessageBox.Show(Program.LangResx.GetString("file_msgFileSaveError", Program.Options.LangCulture).Replace("{FILE}", filename), Program.LangResx.GetString("main_msgSaveFile", Program.Options.LangCulture));
				}
				EnableFileNotifications(true);
				return false;
			}
			if (logOperation)
			{
				string msg = "";
				if (exportOnly)
				{
					msg = Program.LangResx.GetString("hist_msgExportFile", Program.Options.LangCulture).Replace("{FILE}", filename);
				}
				else if (_file != filename)
				{
					msg = Program.LangResx.GetString("hist_msgSaveFile", Program.Options.LangCulture);
				}
				else
				{
					msg = Program.LangResx.GetString("hist_msgSaveFile", Program.Options.LangCulture);
				}

				_parent.HistoryWindow.AddOperation(new HistoryWindow.HistoryOperation(DateTime.Now, msg, ToString(), _parent.ProjectWindow.GetCurrentProjectFilename()), true);
			}
			if (!exportOnly)
			{
				// remove the display settings stored for the old file
				DeleteFileDisplaySettings();
				// The old path is captured before _file changes. The history, warning, results and
				// project windows use it to look up entries under their previous name.
				string oldFilePath = ToString();
				// bind window to the new file
				if (_file != filename)
				{
					_parent.AddToRecentFiles(filename);
				}
				// reactive changed handler on the new file							
				_fileWatcher.Changed -= _fileWatcher_Changed;
				_fileWatcher.Renamed -= _fileWatcher_Renamed;
				_fileWatcher.Deleted -= _fileWatcher_Deleted;
				_fileWatcher = new System.IO.FileSystemWatcher(System.IO.Path.GetDirectoryName(filename), System.IO.Path.GetFileName(filename));
				_fileWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite;
				_fileWatcher.Changed += _fileWatcher_Changed;
				_fileWatcher.Renamed += _fileWatcher_Renamed;
				_fileWatcher.Deleted += _fileWatcher_Deleted;
				if (_parent.ProjectWindow.ProjectFolder != null)
				{
					// project folder is opened
					if (oldFilePath != filename)
					{
						// if new path is different than old path tell project window to update its project files
						if (_file != null)
						{
							_parent.ProjectWindow.RenameFile(_file, filename, _template, _type);
						}
						else if (_tmpFile != null)
						{
							_parent.ProjectWindow.RenameFile(_tmpFile, filename, _template, _type);
						}
						else
						{
							_parent.ProjectWindow.RenameFile(oldFilePath, filename, _template, _type);
						}
					}
					_parent.ProjectWindow.AddUnsavedChange();
				}
				// The old file is deleted only when its path differs from the new one, so a plain
				// save never deletes the file it just wrote. Deletion errors are ignored, so the
				// save still counts as successful.
				if (deleteOldFile && _file != null && _file.ToLowerInvariant().CompareTo(filename.ToLowerInvariant()) != 0)
				{
					// delete the old file if the new file is in a different folder and the old one exists
					try
					{
						if (System.IO.File.Exists(_file))
						{
							System.IO.File.Delete(_file);
						}
					}
					catch
					{
						// silently fail
					}
				}
				_file = filename;
				_tmpFile = null;
				Text = System.IO.Path.GetFileName(filename);
				ToolTipText = GetTabToolTipText();
				sslPath.Text = filename;
				// Locking is applied again because the lock belongs to the old path.
				if (_isLocked)
				{
					LockFile(true);
				}
				// update history and warning log
				_parent.HistoryWindow.ReplaceFilename(oldFilePath, filename, true);
				_parent.WarningsWindow.ReplaceFilename(oldFilePath, filename, true);
				// update file in results window
				_parent.ResultsWindow.ReplaceFilename(oldFilePath, filename, true);
				
				// save file display setting
				SaveFileDisplaySettings();
			}
			// The watcher was switched off before writing. It is switched back on from a
			// background thread, so the save returns before the delayed re-enable happens.
			System.Threading.Thread t = new System.Threading.Thread(EnableFileNotifications);
			t.Start(true);
			return true;
		}

		/// <summary>
		/// Get tool tip text for the document tab
		/// </summary>
		/// <returns>The text for the tool tip</returns>
		private string GetTabToolTipText()
		{
			string result = "";
			if (_file != null)
			{
				result = _file;
			}
			else
			{
				result = Text;
			}
			if (sslFormat.Text != null && sslFormat.Text != "")
			{
				result += "\r\n" + sslFormat.Text;
			}
			// The calculation part is wrapped in parentheses only when a format text comes before
			// it. Example: "C:\a.txt\r\nText (T - Output)".
			if (_fileProcOutType != FileProcessor.OutputFileType.Undefined)
			{
				if (sslFormat.Text != null && sslFormat.Text != "")
				{
					result += " (";
				}
				if (_fileProc != null)
				{
					result += _fileProc.Transformers[0].ToString();
				}
				else if(_fileCompEvent != null)
				{
					result += Program.LangResx.GetString("comp_ComparisonWindow", Program.Options.LangCulture);
				}
				result += " - " + Program.LangResx.GetString("main_msg" + _fileProcOutType, Program.Options.LangCulture);
				if (sslFormat.Text != null && sslFormat.Text != "")
				{
					result += ")";
				}
			}
			// File.Exists returns false for a null path, so unsaved windows get no date lines.
			if (System.IO.File.Exists(_file))
			{
				DateTime create = System.IO.File.GetCreationTime(_file);
				DateTime modified = System.IO.File.GetLastWriteTime(_file);
				result += "\r\n" + Program.LangResx.GetString("file_msgFileLastChange", Program.Options.LangCulture).Replace("\\n", "\r\n").Replace("{CREATED}", create.ToString("dd.MM.yyyy HH:mm")).Replace("{MODIFIED}", modified.ToString("dd.MM.yyyy HH:mm"));
			}
			return result;
		}

		/// <summary>
		/// Create a backup file copy of 'saveAsFilename'.
		/// </summary>
		/// <param name="saveAsFilename">path of the file to back up</param>
		/// <param name="logOperation">write the success or error of the operation to the warning window</param>
		internal bool BackupFile(string saveAsFilename, bool logOperation)
		{
			string backupFilename = null;
			try
			{
				string backupPath = Path.GetDirectoryName(saveAsFilename);
				// override the backup path with a custom directory if it is set in the options
				if (Properties.Settings.Default.BackupDir != "")
				{
					backupPath = Properties.Settings.Default.BackupDir;
				}
				// append path delimiter if it is not at the end
				if (!Properties.Settings.Default.BackupDir.EndsWith("" + Path.DirectorySeparatorChar))
				{
					backupPath += Path.DirectorySeparatorChar;
				}
				// add "bak" versioning by appending an incremental number to the name
				if (Properties.Settings.Default.BackupVersions)
				{
					// Versioning picks the lowest free number. Example: with a0.txt.bak and
					// a1.txt.bak present, saving a.txt creates a2.txt.bak. Gaps are filled first.
					int version = 0;
					while (System.IO.File.Exists(backupPath + Path.GetFileNameWithoutExtension(saveAsFilename)
						+ version + Path.GetExtension(saveAsFilename) + ".bak"))
					{
						++version;
					}
					backupFilename = backupPath + Path.GetFileNameWithoutExtension(saveAsFilename)
						+ version + Path.GetExtension(saveAsFilename) + ".bak";
				}
				else
				{
					backupFilename = backupPath + Path.GetFileName(saveAsFilename) + ".bak";
				}
				if (System.IO.File.Exists(backupFilename))
				{
					// if the .bak file exists delete it first. Without this precaution the .NET framework throws an IOException 
					// ("Cannot create a file when that file already exists")
					System.IO.File.Delete(backupFilename);
				}
				// create the copy of the original file
				System.IO.File.Copy(saveAsFilename, backupFilename);
				if (logOperation)
				{
					_parent.WarningsWindow.AddMessage(new WarningMessage(MessageType.FileSaved, Program.LangResx.GetString("log_msgFileBackupOk", Program.Options.LangCulture).Replace("{FILE}", backupFilename), saveAsFilename, MessageSource.Save, Program.LangResx.GetString("file_msgFileBackup", Program.Options.LangCulture), MessageImportance.Information));
				}
			}
			catch (Exception)
			{
				// If the backup folder cannot be written, a copy in a temp file still protects the
				// data. The save is refused only when this fallback also fails.
				try
				{
					// alternative: copy backup to temporary file
					string backupFilenameTmp = Program.GetTempFile();
					System.IO.File.Copy(saveAsFilename, backupFilenameTmp);
					if (logOperation)
					{
						_parent.WarningsWindow.AddMessage(new WarningMessage(MessageType.FileAccessError, Program.LangResx.GetString("log_msgFileBackupWarning", Program.Options.LangCulture).
							Replace("{BAK}", backupFilename).Replace("{TMP}", backupFilenameTmp), saveAsFilename, MessageSource.Save, 
							Program.LangResx.GetString("file_msgFileBackup", Program.Options.LangCulture), MessageImportance.Information));
					}
				}
				catch (Exception)
				{
					if (logOperation)
					{
						_parent.WarningsWindow.AddMessage(new WarningMessage(MessageType.FileAccessError, Program.LangResx.GetString("log_msgFileBackupError", Program.Options.LangCulture).
							Replace("{FILE}", saveAsFilename).Replace("{BAK}", backupFilename),
							saveAsFilename, MessageSource.Save, Program.LangResx.GetString("file_msgFileBackup", Program.Options.LangCulture), MessageImportance.Error));
					}					
					return false;
				}				
			}
			return true;
		}

		/// <summary>
		/// Enable or disable file notifications (for threading support: set invoke when needed).
		/// </summary>
		/// <param name="param">Flag to be set.</param>
		internal void EnableFileNotifications(object param)
		{
			if (InvokeRequired)
			{
				System.Threading.Thread.Sleep(500);
                try{
                    EnableFileNotificationsCallback callback = new EnableFileNotificationsCallback(EnableFileNotifications);
                    Invoke(callback, new object[] { param });
                }catch (Exception){
                   // ignore it.....
                } 
              
			}
			else
			{
                try { _fileWatcher.EnableRaisingEvents = (bool)param; } catch (Exception) { /*ignore; occurs when window has no more handle*/}
			}
		}

		/// <summary>
		/// Import a file.
		/// </summary>
		/// <param name="filename">file to import</param>
		/// <param name="formatTemplate">file template</param>
		/// <param name="formatName">format name</param>
		/// <param name="logOperation">add status message in the warning window</param>
		internal bool ImportFile(string filename, string formatTemplate, string formatName, bool logOperation)
		{
			WarningMessage[] wm = new WarningMessage[] { };
			if (gridEdit1.Visible)
			{
				// Without a template file, a method registered for the format is used when one
				// exists; otherwise the grid's own importer is called with a null or missing
				// template.
				if (formatTemplate == null || !System.IO.File.Exists(formatTemplate))
				{
					string objectName = null;
					string methodName = null;
					string[] arguments = null;
					gridEdit1.GetImportFormatFunction(formatName, ref objectName, ref methodName, ref arguments);
					// no template but method defined for import
					if (objectName != null && methodName != null)
					{
						List<string> transform = new List<string>();
						transform.Add(filename);
						if (arguments != null)
						{
							transform.AddRange(arguments);
						}
						object result = ExecuteObjectMethod(objectName, methodName, transform.ToArray());
						if (result != null && typeof(WarningMessage[]) == result.GetType())
						{
							wm = (WarningMessage[])result;
						}
					}
					else
					{
						gridEdit1.ImportFile(filename, formatTemplate, ref formatName, Program.Options.LangCulture, out wm);
					}
				}
				else
				{
					gridEdit1.ImportFile(filename, formatTemplate, ref formatName, Program.Options.LangCulture, out wm);
				}
			}
			else
			{
				return false;
			}
			// A single cancel message means the user aborted the import. The import reports
			// failure and logs nothing.
			if (wm.Length == 1 && wm[0].Type == MessageType.OperationCancelled)
			{
				return false;
			}
			if (logOperation)
			{
				if (wm.Length == 0)
				{
					_parent.WarningsWindow.AddMessage(new WarningMessage(MessageType.OperationSuccessfull, Program.LangResx.GetString("log_msgFileImportOk", Program.Options.LangCulture).Replace("{FILE}", filename).Replace("{FORMAT}", formatName.Replace("_", " ")), WindowName, MessageSource.Import, formatName.Replace("_", " "), MessageImportance.Information));
				}
				else
				{
					foreach (WarningMessage w in wm)
					{
						_parent.WarningsWindow.AddMessage(new WarningMessage(w.Type, w.Message, WindowName, MessageSource.Import, formatName.Replace("_", " "), w.Importance, w.FileObjectId));
					}
					// One message is shown in full, while several get a generic notice that points
					// to the warnings window.
					if (wm.Length == 1)
					{
						MessageBox.Show(Program.LangResx.GetString("warn_msgError", Program.Options.LangCulture) + ": " + wm[0].Message, Program.LangResx.GetString("main_msgImportFile", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						MessageBox.Show(Program.LangResx.GetString("file_msgFileImportError", Program.Options.LangCulture).Replace("\\n", "\n"), Program.LangResx.GetString("main_msgImportFile", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					Activate();
				}
				try
				{
					_parent.HistoryWindow.AddOperation(new HistoryWindow.HistoryOperation(DateTime.Now, Program.LangResx.GetString("hist_msgImportFile", Program.Options.LangCulture).Replace("{FILE}", System.IO.Path.GetFileName(filename)).Replace("{FORMAT}", formatName), ToString(), _parent.ProjectWindow.GetCurrentProjectFilename()), true);
				}
				catch(Exception)
				{
					// self healing: don't show anything if file can't be added for import (i.e. if it is deleted just in the moment it is to be imported)
				}
			}
			return true;
		}

		/// <summary>
		/// Export a file.
		/// </summary>
		/// <param name="filename">file to export</param>
		/// <param name="formatTemplate">file template</param>
		/// <param name="formatName">format name</param>
		/// <param name="logOperation">add status message in the warning window</param>
		internal bool ExportFile(string filename, string formatTemplate, string formatName, bool logOperation)
		{
			WarningMessage[] wm = new WarningMessage[] { };
			try
			{
				if (gridEdit1.Visible)
				{
					string objectName = null;
					string methodName = null;
					string[] arguments = null;
					gridEdit1.GetExportFormatFunction(formatName, ref objectName, ref methodName, ref arguments);
					// no template but method defined for export
					if (objectName != null && methodName != null)
					{
						List<string> transform = new List<string>();
						transform.Add(filename);
						if (arguments != null)
						{
							transform.AddRange(arguments);
						}
						object result = ExecuteObjectMethod(objectName, methodName, transform.ToArray());
						if (result != null && typeof(WarningMessage[]) == result.GetType())
						{
							wm = (WarningMessage[])result;
						}
					}
					else if (formatTemplate == null || !File.Exists(formatTemplate))
					{
						gridEdit1.ExportFile(filename, formatTemplate, formatName, Program.Options.LangCulture, out wm);
					}
					else
					{
						gridEdit1.ExportFile(filename, formatTemplate, formatName, Program.Options.LangCulture, out wm);
					}
				}
				else
				{
					return false;
				}
			}
			catch (OperationCanceledException)
			{
				//Nothing to do
				return false;
			}
			catch (Exception)
			{
				if (logOperation)
				{
					_parent.WarningsWindow.AddMessage(new WarningMessage(MessageType.FileAccessError, Program.LangResx.GetString("log_msgFileWriteDataError", Program.Options.LangCulture).Replace("{FILE}", filename), filename, MessageSource.Save, Program.LangResx.GetString("main_msgExportFile", Program.Options.LangCulture), MessageImportance.Error));
				}
				MessageBox.Show(Program.LangResx.GetString("file_msgFileSaveError", Program.Options.LangCulture).Replace("{FILE}", filename), Program.LangResx.GetString("main_msgExportFile", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// open the file that was exported
			_parent.OpenFile(filename, formatTemplate, formatName, false, false, null, false);
			// log operation
			if (logOperation && System.IO.File.Exists(filename))
			{
				if (wm.Length == 0)
				{
					_parent.WarningsWindow.AddMessage(new WarningMessage(MessageType.OperationSuccessfull, Program.LangResx.GetString("log_msgFileExportOk", Program.Options.LangCulture).Replace("{FILE}", filename).Replace("{FORMAT}", formatName.Replace("_", " ")), WindowName, MessageSource.Export, formatName.Replace("_", " "), MessageImportance.Information));
				}
				else
				{
					foreach (WarningMessage w in wm)
					{
						_parent.WarningsWindow.AddMessage(new WarningMessage(w.Type, w.Message, WindowName, MessageSource.Export, formatName.Replace("_", " "), w.Importance, w.FileObjectId));
					}
					if (wm.Length == 1)
					{
						MessageBox.Show(Program.LangResx.GetString("warn_msgError", Program.Options.LangCulture) + ": " + wm[0].Message, Program.LangResx.GetString("main_msgExportFile", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						MessageBox.Show(Program.LangResx.GetString("file_msgFileExportError", Program.Options.LangCulture).Replace("\\n", "\n"), Program.LangResx.GetString("main_msgExportFile", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					Activate();			
				}
			}
			return true;
		}

		/// <summary>
		/// Invoke methods from an object in this class
		/// </summary>
		/// <param name="objectName">full type name of the class</param>
		/// <param name="methodName">method name</param>
		/// <param name="arguments">Array with method parameters</param>
		/// <returns>the value returned by the method</returns>
		internal object ExecuteObjectMethod(string objectName, string methodName, string[] arguments)
		{
			bool cancel = false;
			object result = null;
			// execute method in assembly. Format: namespace.class.method
			try
			{
				// objectName must be a type name that Type.GetType can resolve. A null type or a
				// missing method throws here, and the catch below shows a message and returns
				// null.
				MethodInfo method = Type.GetType(objectName).GetMethod(methodName);
				// localize parameters
				List<string> parameters = new List<string>();
				for (int i = 0; i < arguments.Length; i++)
				{
					// Empty arguments are dropped, not passed as empty strings, so the method's
					// parameter count must match only the non-empty values. Arguments written as
					// "{id}" are replaced by the localized resource text.
					if (arguments[i] != "")
					{
						// translate into language resource from IDs that are defined in the resource file (text starts and ends with "{...}")
						if (arguments[i].StartsWith("{") && arguments[i].EndsWith("}"))
						{
							arguments[i] = Program.LangResx.GetString(arguments[i].TrimStart('{').TrimEnd('}'), Program.Options.LangCulture);
						}
						parameters.Add(arguments[i]);
					}
				}
				arguments = parameters.ToArray();
				// if namespace (file) is this object, then execute locally
				if (Type.GetType(objectName).ToString() == _parent.GetType().ToString())
				{
					result = method.Invoke(_parent, arguments);
				}
				else if (Type.GetType(objectName).ToString() == GetType().ToString())
				{
					result = method.Invoke(this, arguments);
				}
				else if (Type.GetType(objectName).ToString() == gridEdit1.GetType().ToString())
				{
					result = method.Invoke(gridEdit1, arguments);
				}
				else
				{
					// else create an instance of the other object
					object c = System.Activator.CreateInstance(Type.GetType(objectName));
					result = method.Invoke(c, arguments);
				}
			}
			catch (Exception e)
			{
				// Reflection wraps exceptions thrown by the invoked method. A cancel inside it is
				// rethrown as OperationCanceledException so that callers such as ExportFile can
				// return quietly.
				if (e.InnerException != null && e.InnerException.GetType() == typeof(OperationCanceledException))
				{
					// cancel
					cancel = true;
				}
				else
				{
					MessageBox.Show("Command '" + e.Message + "' could not be executed!");
				}
			}
			// cancel action
			if (cancel)
			{
				throw new OperationCanceledException();
			}
			return result;
		}

		#endregion
	}
}
