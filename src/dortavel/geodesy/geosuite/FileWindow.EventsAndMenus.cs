/*
 * Handles the file window's own events, context menus and calculation tool bar, mostly by
 * forwarding to the main window (_parent) or to the grid. Activation rebuilds the main window's
 * shared line type box and menus, then offers to rerun a calculation or comparison whose input
 * file was written after _fileProcTime. Closing asks about unsaved changes, stops the file
 * watcher, stores the drawing display settings in the main window's archive under ToString() and
 * unbinds the grid from the drawing. Watcher events only report the change to the main window.
 * Context menu states are computed each time a menu opens, largely copied from the main window's
 * menu items.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using dortavel.geodesy.drawing;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.geosuite.transformer;
using Settings = dortavel.geodesy.geosuite.Properties.Settings;

namespace dortavel.geodesy.geosuite
{
	/// <summary>
	/// The window's own events and menus: the handlers its designer wires (context menus of the
	/// file, the grid or text and the HTML view, the calculation tool bar), the line types offered
	/// by the main window, the file check and the watching of the file on disk. They forward to
	/// what the main window, the grid and the other pieces of FileWindow do.
	/// </summary>
	public partial class FileWindow : DockContent
	{
		#region window events

		private void FileWindow_Load(object sender, EventArgs e)
		{
			// The status strip follows the main window's View > Status check, read once at load.
			MainForm.UpdateUI(this);
			help.HelpNamespace = Program.GetHelpFile();
			statusStrip.Visible = _parent.mnuViewStatus.Checked;
		}

		/// <summary>
		/// The window became the active one (or its focused cell changed): the main window offers
		/// its line types, and a calculation whose input changed since is offered to be run again.
		/// </summary>
		private void FileWindow_Activated(object sender, EventArgs e)
		{
			// Runs first, so the line type box reflects this window even when the input check
			// below returns early.
			UpdateLineTypes();
			string[] inputs = null;
			// A calculation has one input file, a comparison several; with neither, inputs stays
			// null and nothing is asked.
			if (_fileProc != null)
			{
				inputs = new string[] { _fileProc.Filename };
			}
			else if (_fileCompEvent != null)
			{
				inputs = _fileCompEvent.InputFiles;
			}
			// MaxValue marks a question already asked; no write time can be later than it.
			if (inputs == null || _fileProcTime == DateTime.MaxValue)
			{
				return;
			}
			foreach (string input in inputs)
			{
				// Null entries and files no longer on disk are skipped; the first input written
				// after _fileProcTime triggers the question.
				if (input != null && File.Exists(input) && File.GetLastWriteTime(input) > _fileProcTime)
				{
					// asked once: the answer holds until the window is bound again
					_fileProcTime = DateTime.MaxValue;
					string question = (_fileProc != null) ? "file_msgCalcInputChanged" : "file_msgCompInputChanged";
					// Resource texts carry a literal backslash-n, turned into a line break here;
					// the title is the calculation details label.
					if (MessageBox.Show(this, Program.LangResx.GetString(question, Program.Options.LangCulture).Replace("{FILE}", input).Replace("\\n", "\n"), lblCalcDetails.Text,
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// Yes reruns exactly as the tool bar's edit button does.
						btnCalcEdit_Click(sender, e);
					}
					// Only one question per activation, even when several inputs changed.
					return;
				}
			}
		}

		/// <summary>
		/// Unsaved changes are saved after asking: with the memory box of the main window when all
		/// files close together, else with a message box. Cancel keeps the window (and stops the
		/// closing of all files).
		/// </summary>
		private void FileWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (UnsavedChanges())
			{
				string title = Program.LangResx.GetString("main_msgSaveFile", Program.Options.LangCulture);
				bool save;
				// The main window marks a "close all" with this Tag; the memory box can then
				// return YesToAll for the remaining windows.
				if ("CloseAll".Equals(_parent.Tag))
				{
					MemoryBoxResult answer = _parent.closeAllMemBox.ShowMemoryDialog(Program.LangResx.GetString("memo_msgFileCloseSave", Program.Options.LangCulture).Replace("{FILE}", WindowName).Replace("\\n", "\n"),
						title, MemoryBoxIcon.Exclamation, true, MemoryBoxResult.Yes);
					// Only Cancel keeps the window; No closes it without saving.
					e.Cancel = (answer == MemoryBoxResult.Cancel);
					save = (answer == MemoryBoxResult.Yes || answer == MemoryBoxResult.YesToAll);
				}
				else
				{
					DialogResult answer = MessageBox.Show(this, Program.LangResx.GetString("file_msgWindowNotSaved", Program.Options.LangCulture).Replace("{FILE}", WindowName).Replace("\\n", "\n"),
						title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
					e.Cancel = (answer == DialogResult.Cancel);
					save = (answer == DialogResult.Yes);
				}
				// A save that fails also keeps the window open, even after Yes.
				if (save && !_parent.SaveFile(this))
				{
					e.Cancel = true;
				}
				if (e.Cancel)
				{
					// tells CloseAllFiles that a window stays
					_parent.Tag = null;
					return;
				}
			}
			// Reached when nothing was unsaved or the answer let the window close; from here on no
			// change of the file is reported.
			_fileWatcher.EnableRaisingEvents = false;
			// The settings are read from the grid while it is still bound to the drawing view; the
			// unbind follows.
			SaveFileDisplaySettings();
			gridEdit1.UnBindToCadView(true);
		}

		private void _fileWatcher_Changed(object sender, FileSystemEventArgs e)
		{
			// _file, not e.FullPath, is passed, so the main window gets the path this window
			// holds.
			_parent.AddExternalChange(_file, e.ChangeType);
		}

		private void _fileWatcher_Renamed(object sender, RenamedEventArgs e)
		{
			// For a rename this is still the path the window held before the change.
			_parent.AddExternalChange(_file, e.ChangeType);
		}

		private void _fileWatcher_Deleted(object sender, FileSystemEventArgs e)
		{
			_parent.AddExternalChange(_file, e.ChangeType);
		}

		/// <summary>
		/// Scrolls the other grids along when the main window synchronises scrolling.
		/// </summary>
		private void gridEdit1_VerticalScroll(object sender, ScrollEventArgs e)
		{
			// Only while the main window's sync scroll item is checked; every other grid window
			// gets the same scroll value.
			if (_parent.mnuWindowSyncScroll.Checked)
			{
				foreach (FileWindow fileWindow in _parent.GetOpenedGridFiles())
				{
					if (fileWindow != this)
					{
						fileWindow.SetVerticalScroll(e.NewValue);
					}
				}
			}
		}

		/// <summary>
		/// Shows the progress of loading or processing in the status bar (100: done).
		/// </summary>
		private void ShowProgress(int percent)
		{
			// 100 or more means done: the bar hides and the placeholder takes its place.
			bool running = percent < 100;
			sspbProgress.Visible = running;
			sslProgressPlaceHolder.Visible = !running;
			if (running)
			{
				// The value is clamped to 0..Maximum: -5 gives 0, and a value above Maximum gives
				// Maximum.
				sspbProgress.Value = Math.Max(0, Math.Min(percent, sspbProgress.Maximum));
			}
		}

		#endregion

		#region display settings of the drawing, links

		/// <summary>
		/// The display settings of the file's view in the drawing, kept by the main window per file.
		/// </summary>
		private DisplaySettings GetFileDisplaySettings()
		{
			// Keyed by ToString(); the "as" cast gives null for an entry of another type.
			return _parent.DisplaySettingsArchive[ToString()] as DisplaySettings;
		}

		private void SaveFileDisplaySettings()
		{
			DisplaySettings settings = gridEdit1.GetDisplaySettings();
			// A null result keeps any settings stored earlier under this key.
			if (settings != null)
			{
				_parent.DisplaySettingsArchive[ToString()] = settings;
			}
		}

		private void DeleteFileDisplaySettings()
		{
			_parent.DisplaySettingsArchive.Remove(ToString());
		}

		/// <summary>
		/// Links a window of the same calculation (the report of an output): the calculation
		/// tool bar shows it instead of opening it again.
		/// </summary>
		internal void LinkWindow(ref FileWindow window)
		{
			// Null, this window itself and a window already linked are ignored, so the list holds
			// no duplicates.
			if (window != null && window != this && !_linkedWindows.Contains(window))
			{
				_linkedWindows.Add(window);
			}
		}

		#endregion

		#region line types of the main window

		/// <summary>
		/// Fills the main window's line type box and menus with the line types of this grid that
		/// can be inserted.
		/// </summary>
		private void UpdateLineTypes()
		{
			// The box belongs to the main window and is shared by every file window; its Tag
			// records which window filled it last.
			ToolStripComboBox lineTypes = _parent.tsGridLineType;
			// A text or HTML view has no line types: the box is hidden and the menus are left as
			// they are.
			if (!gridEdit1.Visible)
			{
				lineTypes.Visible = false;
				return;
			}
			// Items and menus are rebuilt only when another window filled them last, so
			// re-activating the same window keeps the user's choice.
			if (lineTypes.Tag != this)
			{
				object selected = lineTypes.SelectedItem;
				lineTypes.Items.Clear();
				_parent.mnuEditInsertLineType.DropDownItems.Clear();
				mnuCtxtEditInsertType.DropDownItems.Clear();
				foreach (string description in gridEdit1.GetFileLineTypes(true).Values)
				{
					lineTypes.Items.Add(description);
					// Each description goes to the box, the main Edit menu and this window's
					// context menu; a click on either menu selects it in the box.
					_parent.mnuEditInsertLineType.DropDownItems.Add(description, null, LineType_Click);
					mnuCtxtEditInsertType.DropDownItems.Add(description, null, LineType_Click);
				}
				lineTypes.Tag = this;
				if (lineTypes.Items.Count > 0)
				{
					// With no earlier choice, the type of a line the user adds: the main one.
					string defaultType = gridEdit1.FileFormat.GetDefaultLineType().Description;
					// Order of choice: the earlier selection if this grid also offers it, else the
					// file format's default type, else the first item. Example: an earlier "X"
					// absent here but the default present gives the default.
					lineTypes.SelectedItem = (selected != null && lineTypes.Items.Contains(selected)) ? selected : lineTypes.Items.Contains(defaultType) ? defaultType : lineTypes.Items[0];
				}
			}
			// Visibility and enabled states are set on every call, since the lock state can change
			// without the line types changing.
			lineTypes.Visible = lineTypes.Items.Count > 0;
			lineTypes.Enabled = !_isLocked;
			_parent.mnuEditInsertLineType.Enabled = lineTypes.Items.Count > 0 && !_isLocked;
			mnuCtxtEditInsertType.Enabled = _parent.mnuEditInsertLineType.Enabled;
			UpdateTsInsert();
			UpdateTsTypeRemove();
		}

		private void LineType_Click(object sender, EventArgs e)
		{
			_parent.tsGridLineType.SelectedItem = ((ToolStripItem)sender).Text;
		}

		/// <summary>
		/// Insert above/below is offered when the line type chosen in the main window may be
		/// inserted at the selection.
		/// </summary>
		internal void UpdateTsInsert()
		{
			bool above = false;
			bool below = false;
			SelectionEventArgs selection = GetSelection();
			object lineType = _parent.tsGridLineType.SelectedItem;
			if (gridEdit1.Visible && !_isLocked && lineType != null && selection != null && selection.Rows.Length > 0)
			{
				// "Above" is tested at the first selected row, "below" at the last, each for the
				// type chosen in the main window's box.
				above = gridEdit1.LineInsertable(selection.Rows[0], lineType.ToString(), true);
				below = gridEdit1.LineInsertable(selection.Rows[selection.Rows.Length - 1], lineType.ToString(), false);
			}
			// Tool bar, main menu and context menu items always get the same state; all stay
			// disabled for a hidden grid, a locked file, no chosen type or an empty selection.
			_parent.tsGridInsertAbove.Enabled = above;
			_parent.mnuEditInsertAbove.Enabled = above;
			mnuCtxtEditInsertAbove.Enabled = above;
			_parent.tsGridInsertBelow.Enabled = below;
			_parent.mnuEditInsertBelow.Enabled = below;
			mnuCtxtEditInsertBelow.Enabled = below;
		}

		/// <summary>
		/// Remove rows is offered when every selected row may be removed.
		/// </summary>
		internal void UpdateTsTypeRemove()
		{
			bool removable = false;
			SelectionEventArgs selection = GetSelection();
			if (gridEdit1.Visible && !_isLocked && selection != null && selection.Rows.Length > 0)
			{
				removable = true;
				foreach (int row in selection.Rows)
				{
					// The && stops calling LineRemovable after the first row that cannot be
					// removed; any such row disables removal for the whole selection.
					removable = removable && gridEdit1.LineRemovable(row);
				}
			}
			_parent.tsGridRemove.Enabled = removable;
			_parent.mnuEditRemove.Enabled = removable;
			mnuCtxtEditRemove.Enabled = removable;
		}

		/// <summary>
		/// The main window's "remove all rows of type" menu lists the line types of this grid.
		/// </summary>
		internal void UpdateMnuRemoveRowType()
		{
			// Rebuilt on each call from the grid's current line types.
			_parent.mnuEditRemoveRowType.DropDownItems.Clear();
			foreach (string description in GetGridFileLineTypes().Values)
			{
				_parent.mnuEditRemoveRowType.DropDownItems.Add(description, null, RemoveRowType_Click);
			}
		}

		private void RemoveRowType_Click(object sender, EventArgs e)
		{
			string description = ((ToolStripItem)sender).Text;
			// The item's text is the line type description; the title is the menu text without "&"
			// and trailing colon, and No is the default button.
			if (MessageBox.Show(this, Program.LangResx.GetString("file_msgRemoveLinesByType", Program.Options.LangCulture).Replace("{TYPE}", description).Replace("\\n", "\n"),
				_parent.mnuEditRemoveRowType.Text.Replace("&", "").TrimEnd(':'), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				gridEdit1.RemoveRows(description);
			}
		}

		#endregion

		#region file check

		/// <summary>
		/// Checks the structure and content of a coordinate or measure file (planimetry and/or
		/// altimetry); the findings go to the warnings window and are summed up in a message.
		/// </summary>
		internal bool CheckFileContent(bool planimetry, bool altimetry)
		{
			List<WarningMessage> messages;
			// The non-silent form: a message box reports the result and the list is dropped.
			return CheckFileContent(planimetry, altimetry, false, out messages);
		}

		/// <summary>
		/// Checks the file; true when it has no findings. Silent: no message box.
		/// </summary>
		internal bool CheckFileContent(bool planimetry, bool altimetry, bool silent, out List<WarningMessage> messages)
		{
			// Always a non-null list, even when the early return skips the check.
			messages = new List<WarningMessage>();
			// A text or HTML view is not checked and counts as passed.
			if (!gridEdit1.Visible)
			{
				return true;
			}
			WarningMessage[] warnings;
			bool success = gridEdit1.CheckFileContent(planimetry, altimetry, out warnings);
			if (warnings != null)
			{
				messages.AddRange(warnings);
				// The findings also go to the warnings window, tagged with this window's
				// ToString().
				_parent.WarningsWindow.AddMessages(warnings, ToString());
			}
			if (!silent)
			{
				// Problems are findings above Information importance.
				int problems = messages.FindAll(delegate(WarningMessage m) { return m.Importance != MessageImportance.Information; }).Count;
				// Failure gives the error text, else any problem the warnings text, else any
				// finding the information text, else OK. {NUM} counts problems when there are
				// some, else all findings: 2 warnings and 3 infos give 2, 3 infos alone give 3.
				string key = !success ? "file_msgFileCheckError" : problems > 0 ? "file_msgFileCheckWarnings" : messages.Count > 0 ? "file_msgFileCheckInfos" : "file_msgFileCheckOk";
				MessageBox.Show(this, Program.LangResx.GetString(key, Program.Options.LangCulture).Replace("{FILE}", WindowName).Replace("{NUM}", (problems > 0 ? problems : messages.Count).ToString()).Replace("\\n", "\n"),
					mnuCtxtEditCheckFile.Text.Replace("&", ""), MessageBoxButtons.OK, success && problems == 0 ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
			}
			// Information findings also make the result false: only a passed check with an empty
			// list returns true.
			return success && messages.Count == 0;
		}

		#endregion

		#region context menu of the file

		private void ctxtMnuFileWindow_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool hasFile = _file != null;
			// A file is in the project only when a project is open and IsFileInProject accepts it.
			bool inProject = hasFile && _parent.ProjectWindow.ProjectFolder != null && _parent.ProjectWindow.ProjectFolder.IsFileInProject(_file, true, false);
			mnuCtxtFileReload.Enabled = hasFile;
			mnuCtxtFileRecalc.Visible = tsCalc.Visible;
			mnuCtxtFileRinexEdit.Visible = tsRinex.Visible;
			mnuCtxtFileCloseAllButThis.Enabled = _parent.GetOpenedFilesCount() > 1;
			mnuCtxtFileReadonly.Checked = _isLocked;
			mnuCtxtFileReadonly.Enabled = GetFormatReadonlyMode() < 2;
			mnuCtxtFileRename.Enabled = hasFile && !_isLocked;
			mnuCtxtFileExport.Enabled = gridEdit1.Visible;
			// A comparison needs at least two open grid files.
			mnuCtxtFileCompare.Enabled = gridEdit1.Visible && _parent.GetOpenedGridFiles().Length >= 2;
			mnuCtxtFileOpenAsPdf.Visible = _type == FileType.HtmlDocument && hasFile;
			mnuCtxtFileProjectAdd.Enabled = hasFile && _parent.ProjectWindow.ProjectFolder != null && !inProject;
			mnuCtxtFileProjectDel.Enabled = inProject;
			mnuCtxtFileExplorer.Enabled = hasFile;
			mnuCtxtFileCopyPath.Enabled = hasFile;
			mnuCtxtFileTabH.Enabled = _parent.dockPanel.DocumentsCount > 1;
			mnuCtxtFileTabV.Enabled = mnuCtxtFileTabH.Enabled;
			// IndexOf gives -1 when the pane is not a document pane and 0 for the first pane; only
			// a later pane can move left.
			mnuCtxtFileTabMove.Enabled = DocumentPanes().IndexOf(Pane) > 0;
		}

		private void mnuCtxtFileReload_Click(object sender, EventArgs e)
		{
			ReloadFile();
		}

		private void mnuCtxtFileRecalc_Click(object sender, EventArgs e)
		{
			btnCalcEdit_Click(sender, e);
		}

		private void mnuCtxtFileRinexEdit_Click(object sender, EventArgs e)
		{
			EditRinexObsDataHeader();
		}

		private void btnRinexEdit_Click(object sender, EventArgs e)
		{
			EditRinexObsDataHeader();
		}

		private void mnuCtxtFileEditLtop_Click(object sender, EventArgs e)
		{
			btnLtopDatEdit_Click(sender, e);
		}

		private void mnuCtxtFileEditLnaus_Click(object sender, EventArgs e)
		{
			btnLnausOptEdit_Click(sender, e);
		}

		private void mnuCtxtFileExecLtop_Click(object sender, EventArgs e)
		{
			btnLtopDatExec_Click(sender, e);
		}

		private void mnuCtxtFileExecLnaus_Click(object sender, EventArgs e)
		{
			btnLnausOptExec_Click(sender, e);
		}

		private void mnuCtxtFileClose_Click(object sender, EventArgs e)
		{
			DockHandler.Close();
		}

		private void mnuCtxtFileCloseAllButThis_Click(object sender, EventArgs e)
		{
			foreach (FileWindow fileWindow in _parent.GetOpenedFiles())
			{
				if (fileWindow != this)
				{
					fileWindow.DockHandler.Close();
				}
			}
		}

		private void mnuCtxtFileReadonly_Click(object sender, EventArgs e)
		{
			LockFile(!_isLocked);
		}

		private void mnuCtxtFileSave_Click(object sender, EventArgs e)
		{
			_parent.SaveFile(this);
		}

		private void mnuCtxtFileSaveAs_Click(object sender, EventArgs e)
		{
			_parent.SaveFile(this, null, false, true);
		}

		private void mnuCtxtFileRename_Click(object sender, EventArgs e)
		{
			// RenameFile and ExportFile take no window; Activate makes this window the active one
			// before they run.
			Activate();
			_parent.RenameFile();
		}

		private void mnuCtxtFileExport_Click(object sender, EventArgs e)
		{
			Activate();
			_parent.ExportFile();
		}

		private void mnuCtxtFileCompare_Click(object sender, EventArgs e)
		{
			_parent.CompareFiles(new string[] { ToString() });
		}

		private void mnuCtxtFilePrint_Click(object sender, EventArgs e)
		{
			PrintFile();
		}

		private void mnuCtxtFilePreview_Click(object sender, EventArgs e)
		{
			PrintPreview();
		}

		private void mnuCtxtFileProjectAdd_Click(object sender, EventArgs e)
		{
			string path = _parent.ProjectWindow.AddFile(_file, _template, _type, false);
			// AddFile can return another path for the file; the window then takes that path, and
			// null leaves it as it is.
			if (path != null && path != _file)
			{
				UpdatePath(path);
			}
		}

		private void mnuCtxtFileProjectDel_Click(object sender, EventArgs e)
		{
			_parent.ProjectWindow.RemoveFile(_file);
		}

		private void mnuCtxtFileExplorer_Click(object sender, EventArgs e)
		{
			try
			{
				// The "/select," argument opens Explorer with the file selected; any failure to
				// start it is ignored.
				Process.Start("explorer.exe", "/select,\"" + _file + "\"");
			}
			catch (Exception) { }
		}

		private void mnuCtxtFileCopyPath_Click(object sender, EventArgs e)
		{
			Clipboard.SetText(_file);
		}

		private void mnuCtxtFileTabH_Click(object sender, EventArgs e)
		{
			// Splits the current pane: this window moves to a new pane below, which takes half of
			// the space.
			Show(Pane, DockAlignment.Bottom, 0.5);
		}

		private void mnuCtxtFileTabV_Click(object sender, EventArgs e)
		{
			Show(Pane, DockAlignment.Right, 0.5);
		}

		private void mnuCtxtFileTabMove_Click(object sender, EventArgs e)
		{
			List<DockPane> panes = DocumentPanes();
			int index = panes.IndexOf(Pane);
			if (index > 0)
			{
				// DockStyle.Fill with index -1 adds the window as a tab of the pane to its left.
				DockHandler.DockTo(panes[index - 1], DockStyle.Fill, -1);
			}
		}

		/// <summary>
		/// The tab groups of the documents, in the order of the dock panel.
		/// </summary>
		private List<DockPane> DocumentPanes()
		{
			List<DockPane> panes = new List<DockPane>();
			foreach (DockPane pane in _parent.dockPanel.Panes)
			{
				// Only panes in Document state count, in the order of dockPanel.Panes, so floating
				// and tool panes are left out.
				if (pane.DockState == DockState.Document)
				{
					panes.Add(pane);
				}
			}
			return panes;
		}

		#endregion

		#region context menu of the grid or text

		private void ctxtMnuEdit_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool grid = gridEdit1.Visible;
			// Cut, copy, paste and clear follow the main window's items, which already reflect the
			// selection and lock state.
			mnuCtxtEditCut.Enabled = _parent.mnuEditCut.Enabled;
			mnuCtxtEditCopy.Enabled = _parent.mnuEditCopy.Enabled;
			mnuCtxtEditPaste.Enabled = _parent.mnuEditPaste.Enabled;
			mnuCtxtEditPasteInsert.Enabled = _parent.mnuEditPasteInsert.Enabled && grid;
			mnuCtxtEditClear.Enabled = _parent.mnuEditDel.Enabled;
			mnuCtxtEditLtopMeasDiscard.Visible = _parent.mnuEditLtopMeasDiscard.Visible;
			mnuCtxtEditLtopMeasDiscard.Enabled = _parent.mnuEditLtopMeasDiscard.Enabled;
			// Text and image are copied too, so the context item matches whatever the main item
			// currently shows.
			mnuCtxtEditLtopMeasDiscard.Text = _parent.mnuEditLtopMeasDiscard.Text;
			mnuCtxtEditLtopMeasDiscard.Image = _parent.mnuEditLtopMeasDiscard.Image;
			mnuCtxtEditSep0.Visible = mnuCtxtEditLtopMeasDiscard.Visible;
			foreach (ToolStripItem item in mnuCtxtEditInsertType.DropDownItems)
			{
				((ToolStripMenuItem)item).Checked = item.Text == _parent.tsGridLineType.Text;
			}
			mnuCtxtEditSort.Enabled = grid && _parent.mnuEditSort.Enabled;
			mnuCtxtEditGroupLtopMeasTypes.Visible = ContextualFunctionAvailable("mnuEditGroupLtopMeasTypes");
			mnuCtxtEditZoomSel.Enabled = grid && gridEdit1.IsCadViewBinded();
			mnuCtxtEditFindNext.Enabled = _parent.mnuEditFindNext.Enabled;
			mnuCtxtEditFindPrev.Enabled = _parent.mnuEditFindPrevious.Enabled;
			mnuCtxtEditFindReplace.Enabled = !_isLocked;
			mnuCtxtEditColUpdate.Enabled = grid && !_isLocked;
			mnuCtxtEditQuery.Enabled = grid && !_isLocked;
			// Only coordinate and measure files can be checked, and only in the grid.
			mnuCtxtEditCheckFile.Enabled = grid && (_type == FileType.Coordinates || _type == FileType.Measures);
			mnuCtxtEditAdjust.Enabled = _parent.mnuFormatAdjustSel.Enabled;
		}

		private void mnuCtxtEditCut_Click(object sender, EventArgs e)
		{
			_parent.mnuEditCut_Click(sender, e);
		}

		private void mnuCtxtEditCopy_Click(object sender, EventArgs e)
		{
			_parent.mnuEditCopy_Click(sender, e);
		}

		private void mnuCtxtEditPaste_Click(object sender, EventArgs e)
		{
			_parent.mnuEditPaste_Click(sender, e);
		}

		private void mnuCtxtEditPasteInsert_Click(object sender, EventArgs e)
		{
			_parent.mnuEditPasteInsert_Click(sender, e);
		}

		private void mnuCtxtEditClear_Click(object sender, EventArgs e)
		{
			DeleteSelection();
		}

		private void mnuCtxtEditLtopMeasDiscard_Click(object sender, EventArgs e)
		{
			_parent.mnuEditLtopMeasDiscard_Click(sender, e);
		}

		private void mnuCtxtEditInsertAbove_Click(object sender, EventArgs e)
		{
			_parent.mnuEditInsertAbove_Click(sender, e);
		}

		private void mnuCtxtEditInsertBelow_Click(object sender, EventArgs e)
		{
			_parent.mnuEditInsertBelow_Click(sender, e);
		}

		private void mnuCtxtEditRemove_Click(object sender, EventArgs e)
		{
			_parent.mnuEditRemove_Click(sender, e);
		}

		private void mnuCtxtEditSortAsc_Click(object sender, EventArgs e)
		{
			_parent.mnuEditSortAz_Click(sender, e);
		}

		private void mnuCtxtEditSortDesc_Click(object sender, EventArgs e)
		{
			_parent.mnuEditSortZa_Click(sender, e);
		}

		private void mnuCtxtEditGroupLtopMeasTypes_Click(object sender, EventArgs e)
		{
			_parent.mnuEditGroupLtopMeasTypes_Click(sender, e);
		}

		private void mnuCtxtEditZoomSel_Click(object sender, EventArgs e)
		{
			gridEdit1.ZoomCadToSelection(GetSelection().Rows);
		}

		private void mnuCtxtEditGoto_Click(object sender, EventArgs e)
		{
			_parent.mnuEditGoto_Click(sender, e);
		}

		private void mnuCtxtEditFindFind_Click(object sender, EventArgs e)
		{
			_parent.mnuEditFindFind_Click(sender, e);
		}

		private void mnuCtxtEditFindReplace_Click(object sender, EventArgs e)
		{
			_parent.mnuEditFindReplace_Click(sender, e);
		}

		private void mnuCtxtEditFindNext_Click(object sender, EventArgs e)
		{
			_parent.mnuEditFindNext_Click(sender, e);
		}

		private void mnuCtxtEditFindPrev_Click(object sender, EventArgs e)
		{
			_parent.mnuEditFindPrevious_Click(sender, e);
		}

		private void mnuCtxtEditColUpdate_Click(object sender, EventArgs e)
		{
			_parent.mnuEditColUpdate_Click(sender, e);
		}

		private void mnuCtxtEditQuery_Click(object sender, EventArgs e)
		{
			_parent.mnuEditQuery_Click(sender, e);
		}

		private void mnuCtxtEditCheckAll_Click(object sender, EventArgs e)
		{
			CheckFileContent(true, true);
		}

		private void mnuCtxtEditCheckPla_Click(object sender, EventArgs e)
		{
			CheckFileContent(true, false);
		}

		private void mnuCtxtEditCheckAlt_Click(object sender, EventArgs e)
		{
			CheckFileContent(false, true);
		}

		private void mnuCtxtEditFont_Click(object sender, EventArgs e)
		{
			_parent.mnuFormatFontMain_Click(sender, e);
		}

		private void mnuCtxtEditAdjust_Click(object sender, EventArgs e)
		{
			AutoSizeCells(true);
		}

		private void mnuCtxtEditPageSetup_Click(object sender, EventArgs e)
		{
			_parent.mnuFilePrintSetup_Click(sender, e);
		}

		#endregion

		#region context menu of the HTML view

		private void mnuCtxtHtmlReload_Click(object sender, EventArgs e)
		{
			ReloadFile();
		}

		private void mnuCtxtHtmlSaveAs_Click(object sender, EventArgs e)
		{
			_parent.SaveFile(this, null, false, true);
		}

		private void mnuCtxtHtmlCopy_Click(object sender, EventArgs e)
		{
			// Runs the browser's own command on the loaded page.
			webBrowser1.Document.ExecCommand("Copy", false, null);
		}

		private void mnuCtxtHtmlSelectAll_Click(object sender, EventArgs e)
		{
			webBrowser1.Document.ExecCommand("SelectAll", false, null);
		}

		/// <summary>
		/// Shows the HTML source of the page as text.
		/// </summary>
		private void mnuCtxtHtmlSource_Click(object sender, EventArgs e)
		{
			// The page source opens as a new text window, titled from a resource with the file
			// name.
			_parent.OpenText(webBrowser1.DocumentText, Program.LangResx.GetString("file_msgHtmlSource", Program.Options.LangCulture).Replace("{FILE}", WindowName), false, true);
		}

		private void mnuCtxtHtmlFindFind_Click(object sender, EventArgs e)
		{
			_parent.mnuEditFindFind_Click(sender, e);
		}

		private void mnuCtxtHtmlFindNext_Click(object sender, EventArgs e)
		{
			_parent.mnuEditFindNext_Click(sender, e);
		}

		private void mnuCtxtHtmlFindPrevious_Click(object sender, EventArgs e)
		{
			_parent.mnuEditFindPrevious_Click(sender, e);
		}

		private void mnuCtxtHtmlPageSetup_Click(object sender, EventArgs e)
		{
			ShowWebBrowserPageSetupDialog();
		}

		private void mnuCtxtHtmlPrintPreview_Click(object sender, EventArgs e)
		{
			PrintPreview();
		}

		private void mnuCtxtHtmlPrint_Click(object sender, EventArgs e)
		{
			PrintFile();
		}

		/// <summary>
		/// The KML map shows the difference vectors as arrows (at the last scale) or not.
		/// </summary>
		private void mnuCtxtHtmlDisplayArrows_Click(object sender, EventArgs e)
		{
			// The scale item is usable only while arrows are shown; reloading redraws the map.
			mnuCtxtHtmlDisplayScale.Enabled = mnuCtxtHtmlDisplayArrows.Checked;
			ReloadFile();
		}

		private void mnuCtxtHtmlDisplayScale_Click(object sender, EventArgs e)
		{
			InputBox input = new InputBox();
			string title = mnuCtxtHtmlDisplayScale.Text.Replace("&", "").TrimEnd('.');
			if (input.ShowDialog(Program.LangResx.GetString("file_msgKmlDisplayScaleInput", Program.Options.LangCulture).Replace("\\n", "\n"), title,
				Settings.Default.LastKmlVectorScale.ToString(Program.Options.LangCulture)) != DialogResult.OK)
			{
				return;
			}
			float scale;
			// Text that is not a number and any value of zero or less are refused, and the stored
			// scale stays as it was.
			if (!float.TryParse(input.InputText, System.Globalization.NumberStyles.Float, Program.Options.LangCulture, out scale) || scale <= 0)
			{
				MessageBox.Show(this, Program.LangResx.GetString("file_msgKmlDisplayScaleError", Program.Options.LangCulture).Replace("\\n", "\n"), title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// The new scale is kept in the application settings and applied by reloading.
			Settings.Default.LastKmlVectorScale = scale;
			ReloadFile();
		}

		#endregion

		#region calculation tool bar

		/// <summary>
		/// The input of the calculation (of a comparison: its first file).
		/// </summary>
		private void btnCalcInput_Click(object sender, EventArgs e)
		{
			if (_fileProc != null)
			{
				ShowFile(_fileProc.Filename);
			}
			else if (_fileCompEvent != null)
			{
				// A comparison's first input file: an open window is brought to front, else the
				// file is opened.
				ShowFile(_fileCompEvent.InputFiles[0]);
			}
		}

		/// <summary>
		/// The output of the calculation (of a comparison: its second file).
		/// </summary>
		private void btnCalcOutput_Click(object sender, EventArgs e)
		{
			if (_fileProc != null)
			{
				// A calculation's output window is opened by the main window; for a comparison the
				// second input is shown.
				_parent.OpenCalculationOutputWindow(_fileProc);
			}
			else if (_fileCompEvent != null)
			{
				ShowFile(_fileCompEvent.InputFiles[1]);
			}
		}

		private void ShowFile(string file)
		{
			FileWindow fileWindow = _parent.GetFileWindow(file);
			if (fileWindow != null)
			{
				fileWindow.Activate();
			}
			else
			{
				_parent.OpenFile(file);
			}
		}

		private void btnCalcReport_Click(object sender, EventArgs e)
		{
			// A linked report window is reused unless it has been disposed.
			FileWindow report = _linkedWindows.Find(delegate(FileWindow w) { return !w.IsDisposed && w.FileProcessorOutputType == FileProcessor.OutputFileType.Report; });
			if (report != null)
			{
				report.Activate();
			}
			else
			{
				// Otherwise the report opens, given the calculation's result window, which may be
				// null.
				_parent.OpenCalculationReportWindow(_fileProc, _parent.GetFileWindowByCalculation(_fileProc.Id, FileProcessor.OutputFileType.Result));
			}
		}

		private void btnCalcLog_Click(object sender, EventArgs e)
		{
			_parent.OpenCalculationLogWindow(_fileProc);
		}

		private void btnCalcDifferences_Click(object sender, EventArgs e)
		{
			_parent.OpenComparisonResultWindow(_fileProc);
		}

		/// <summary>
		/// Shows the file in the drawing.
		/// </summary>
		private void btnCalcCad_Click(object sender, EventArgs e)
		{
			if (_parent.DrawingWindow == null || _parent.DrawingWindow.IsDisposed)
			{
				// Creates the drawing window when it is missing or was closed, before the view is
				// shown in it.
				_parent.LoadCadWindow(true, true);
			}
			_parent.DrawingWindow.ShowView(this, true, false, true, true);
		}

		/// <summary>
		/// Edits and restarts the calculation; a comparison is done again.
		/// </summary>
		private void btnCalcEdit_Click(object sender, EventArgs e)
		{
			if (_fileProc != null)
			{
				_parent.EditCalculation(_fileProc, false);
			}
			else if (_fileCompEvent != null)
			{
				// The stored comparison is run again with its two input windows and settings, into
				// this window.
				Form[] inputs = _fileCompEvent.InputWindows;
				_parent.ExecuteFileComparison(new FileWindow[,] { { (FileWindow)inputs[0], (FileWindow)inputs[1] } }, _fileCompEvent.ComparisonMode, _fileCompEvent.ComputeMeans,
					_fileCompEvent.Translations, _fileCompEvent.OutputFile, this, _file == null);
			}
		}

		private void btnCalcSave_Click(object sender, EventArgs e)
		{
			_parent.SaveFile(this);
		}

		/// <summary>
		/// Saves every open window of the calculation.
		/// </summary>
		private void btnCalcSaveAll_Click(object sender, EventArgs e)
		{
			// Every output type is tried; only open windows of this calculation with unsaved
			// changes are saved.
			foreach (FileProcessor.OutputFileType type in Enum.GetValues(typeof(FileProcessor.OutputFileType)))
			{
				FileWindow fileWindow = _parent.GetFileWindowByCalculation(_fileProc.Id, type);
				if (fileWindow != null && fileWindow.UnsavedChanges())
				{
					_parent.SaveFile(fileWindow);
				}
			}
		}

		/// <summary>
		/// Unbinds the window from its calculation.
		/// </summary>
		private void btnCalcClose_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(this, Program.LangResx.GetString("file_msgCalcRemove", Program.Options.LangCulture).Replace("\\n", "\n"), lblCalcDetails.Text,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// With both bindings gone, the Activated check finds no inputs and asks nothing
				// more.
				_fileProc = null;
				_fileCompEvent = null;
				_fileProcOutType = FileProcessor.OutputFileType.Undefined;
				tsCalc.Visible = false;
				// The tab tooltip is rebuilt without the calculation.
				ToolTipText = GetTabToolTipText();
			}
		}

		#endregion
	}
}
