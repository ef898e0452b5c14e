/*
 * Keeps a list of find results and shows them in a dockable, virtual-mode object list view, with a
 * toolbar and a context menu that share the same handlers. Results enter _results through
 * AddResult or AddResults. DisplayResults appends rows to the view, while RefreshDisplay clears
 * the view and rebuilds it from _results, so removals and renames edit _results first and then
 * refresh. Double-clicking a row, the previous/next commands and SelectResult all set the
 * selection and then reuse the double-click handler to activate the result's file window and
 * select the match there. Column widths are written to application settings whenever they change
 * and restored on Load, which also installs the aspect getters that turn each result into column
 * text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using BrightIdeasSoftware;

namespace dortavel.geodesy.geosuite
{
	public class ResultWindow : DockContent
	{
		/// <summary>
		/// Owner form, used to look up file windows by name and to reach the shared results window
		/// instance.
		/// </summary>
		private MainForm _parent;
		/// <summary>
		/// Master list of results; the list view only mirrors it, and the Id column numbers rows by
		/// position in this list.
		/// </summary>
		private List<FindResult> _results = new List<FindResult>();
		private IContainer components;
		private ContextMenuStrip mnuCtxt;
		private ToolStripMenuItem mnuCtxtClearAll;
		private ToolStripMenuItem mnuCtxtCopy;
		private ToolStripSeparator mnuSep0;
		private ToolStripMenuItem mnuCtxtClearSel;
		private ToolStripSeparator mnuSep1;
		private ToolStripMenuItem mnuCtxtPrev;
		private ToolStripMenuItem mnuCtxtNext;
		private FastObjectListView flvResults;
		private OLVColumn colResCat;
		private OLVColumn colResId;
		private OLVColumn colResValue;
		private OLVColumn colResLineType;
		private OLVColumn colResAttr;
		private OLVColumn colResFile;
		private OLVColumn colResLine;
		private ToolStripMenuItem mnuCtxtSort;
		private ToolStripMenuItem mnuCtxtSortDefault;
		private ToolStripSeparator mnuCtxtSep2;
		private ToolStripMenuItem mnuCtxtSortValue;
		private ToolStripMenuItem mnuCtxtSortLineType;
		private ToolStripMenuItem mnuCtxtSortAttr;
		private ToolStripMenuItem mnuCtxtSortFile;
		private ToolStripMenuItem mnuCtxtSortLine;
		private ToolStrip tsTools;
		private ToolStripButton tsClearAll;
		private ToolStripSeparator tsSep5;
		private ToolStripButton tsPrev;
		private ToolStripButton tsNext;
		private ToolStripButton tsCopy;
		private ToolStripSeparator tsSep1;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton tsSelect;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem mnuCtxtSelectInFile;
		private ToolStripMenuItem mnuCtxtSelectAll;
		private ToolStripButton tsSelectAll;
		/// <summary>
		/// Starts at 1, the Id column, matching the "Default order" sort menu item that the
		/// designer checks.
		/// </summary>
		private int sortColumn = 1;
		private SortOrder sortOrder = SortOrder.Ascending;

		public ResultWindow(MainForm parentForm)
		{
			InitializeComponent();
			_parent = parentForm;
		}

		/// <summary>
		/// Rebuilds the rows each time the window becomes visible, so results added with display
		/// turned off appear once it is shown.
		/// </summary>
		private void ResultWindow_VisibleChanged(object sender, EventArgs e)
		{
			if (!DockHandler.IsHidden)
				RefreshDisplay();
		}

		/// <summary>
		/// A user close is cancelled and turned into Hide, so this instance and its _results stay
		/// alive and can be shown again; other close reasons are not intercepted.
		/// </summary>
		private void ResultWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}

		/// <summary>
		/// Acts only when a file window is active and exactly one row is selected. If the result
		/// belongs to another file, that file's window is activated, or the handler returns when
		/// none is found. A FirstCharIndex above -1 selects by character offset; otherwise the line
		/// number and attribute name locate the match. Any exception, including a failed cast of
		/// the selected object, is swallowed.
		/// </summary>
		private void flvResults_DoubleClick(object sender, EventArgs e)
		{
			FileWindow fe = _parent.GetActiveFileWindow();
			if (fe != null && flvResults.SelectedIndices.Count == 1)
			{
				try
				{
					FindResult result = (FindResult)flvResults.SelectedObject;
					if (result.File != fe.ToString())
					{
						fe = _parent.GetFileWindow(result.File);
						if (fe != null)
							fe.Activate();
						else
							return;
					}

					if (result.FirstCharIndex > -1)
						fe.SetSelection(result.FirstCharIndex, result.SearchString);
					else
						fe.SetSelection(result.FileLineNumber, result.AttributeName, result.SearchString, true, true);
				}
				catch (Exception) { /* not a FindResult results -> do nothing */}
			}
		}

		/// <summary>
		/// Rebuilds the whole width collection on every change, one string per column in column
		/// order, which ResultWindow_Load parses back by index.
		/// </summary>
		private void flvResults_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			Properties.Settings.Default.ResultsColWidth = new StringCollection();
			for (int i = 0; i < flvResults.Columns.Count; i++)
				Properties.Settings.Default.ResultsColWidth.Add(flvResults.Columns[i].Width.ToString());
		}



		#region Results management

		/// <summary>
		/// Immutable value type: fields are set only by the constructor, so changing a field means
		/// building a new instance. List lookups such as Remove and IndexOf compare instances field
		/// by field, so two results with equal fields count as the same.
		/// </summary>
		internal struct FindResult
		{
			private string _searchString;
			internal string SearchString
			{
				get { return _searchString; }
			}

			private string _context;
			internal string Context
			{
				get { return _context; }
			}

			private string _file;
			internal string File
			{
				get { return _file; }
			}

			private int _lineId;
			internal int FileLineNumber
			{
				get { return _lineId; }
			}

			private int _firstCharIndex;
			internal int FirstCharIndex
			{
				get { return _firstCharIndex; }
			}

			private string _lineType;
			internal string LineType
			{
				get { return _lineType; }
			}

			private string _attr;
			internal string AttributeName
			{
				get { return _attr; }
			}


			internal FindResult(string searchString, string context, string file, int line, int firstCharIndex, string lineType, string attr)
			{
				this._searchString = searchString;
				this._context = context;
				this._file = file;
				this._lineId = line;
				this._firstCharIndex = firstCharIndex;
				this._lineType = lineType;
				this._attr = attr;
			}
		}

		internal void AddResult(FindResult result)
		{
			AddResult(result, true);
		}

		/// <summary>
		/// With updateDisplay, only the new result is appended to the view rather than the whole
		/// list being rebuilt.
		/// </summary>
		internal void AddResult(FindResult result, bool updateDisplay)
		{
			_results.Add(result);
			if (updateDisplay) DisplayResults(new FindResult[] { result });
		}

		internal void AddResults(FindResult[] results)
		{
			AddResults(results, true);
		}

		/// <summary>
		/// A null array is ignored. Results are added without per-item display, then the view is
		/// rebuilt once.
		/// </summary>
		internal void AddResults(FindResult[] results, bool display)
		{
			if (results != null)
			{
				foreach (FindResult result in results)
					AddResult(result, false);
				if(display) RefreshDisplay();
			}
		}

		internal void RefreshDisplay()
		{
			flvResults.ClearObjects();
			if (_results != null && _results.Count > 0)
				DisplayResults(_results.ToArray());
		}

		/// <summary>
		/// Removes only the first result equal to the given one, so a duplicate with identical
		/// fields stays in the list.
		/// </summary>
		private void RemoveResult(FindResult result)
		{
			List<FindResult> buffer = new List<FindResult>();
			buffer.AddRange(_results);
			buffer.Remove(result);
			_results = buffer;
		}

		/// <summary>
		/// Iterates the current list while removing from a copy, because removing from a List
		/// during its own foreach throws. Each match removes the first equal entry from the copy,
		/// so every result for the file is gone at the end.
		/// </summary>
		internal void RemoveResultsByFile(string file, bool updateDisplay)
		{
			List<FindResult> buffer = new List<FindResult>();
			buffer.AddRange(_results);
			foreach (FindResult r in _results)
			{
				if (r.File == file)
					buffer.Remove(r);
			}
			_results = buffer;
			if (updateDisplay) RefreshDisplay();
		}

		/// <summary>
		/// Because FindResult has no setters, each match is replaced by a copy that differs only in
		/// its file name.
		/// </summary>
		internal void ReplaceFilename(string oldname, string newname, bool updateDisplay)
		{
			for (int i = 0; i < _results.Count; i++)
			{
				if (_results[i].File == oldname)
					_results[i] = new FindResult(_results[i].SearchString, _results[i].Context, newname, _results[i].FileLineNumber, _results[i].FirstCharIndex, _results[i].LineType, _results[i].AttributeName);
			}
			if (updateDisplay)
				RefreshDisplay();
		}

		/// <summary>
		/// Appends the given results without clearing existing rows. Select-all is enabled only for
		/// two or more rows, and DoEvents lets the view repaint while a long search keeps adding
		/// results.
		/// </summary>
		internal void DisplayResults(FindResult[] results)
		{
			flvResults.BeginUpdate();
			ArrayList buffer = new ArrayList();
			foreach (FindResult result in results)
				buffer.Add(result);
			flvResults.AddObjects(buffer);
			flvResults.EndUpdate();
			if (_parent.ResultsWindow.DockHandler.IsHidden) { _parent.ResultsWindow.Show(); }
			tsSelectAll.Enabled = flvResults.Items.Count > 1;
			Application.DoEvents();
		}

		#endregion

		#region FastObjectListView methods

		/// <summary>
		/// Id shows 1 plus the position in _results, so the third result shows 3. Line converts the
		/// zero-based FileLineNumber to one-based, so 0 shows 1. File shows just the name when the
		/// path exists on disk, otherwise the stored text.
		/// </summary>
		private void InitializeFastListView()
		{
			colResCat.AspectGetter = delegate(object r) { return ""; };
			colResId.AspectGetter = delegate(object r) { return 1 + _results.IndexOf((FindResult)r); };
			colResValue.AspectGetter = delegate(object r) { return ((FindResult)r).Context; };
			colResLineType.AspectGetter = delegate(object r) { return ((FindResult)r).LineType; };
			colResAttr.AspectGetter = delegate(object r) { return ((FindResult)r).AttributeName; };
			colResFile.AspectGetter = delegate(object r) { return File.Exists(((FindResult)r).File) ? Path.GetFileName(((FindResult)r).File) : ((FindResult)r).File; };
			colResLine.AspectGetter = delegate(object r) { return ((FindResult)r).FileLineNumber + 1; };
		}




		#endregion

		/// <summary>
		/// Selects only the row at resultIndex and clears all others, then navigates. An index
		/// outside the rows leaves nothing selected, and the double-click handler then does
		/// nothing.
		/// </summary>
		internal void SelectResult(int resultIndex)
		{
			for (int i = 0; i < flvResults.Items.Count; i++)
				flvResults.Items[i].Selected = (i == resultIndex);
			flvResults_DoubleClick(this, null);
		}

		#region Context menu actions

		/// <summary>
		/// Previous needs a single selection not on the first row, and Next one not on the last,
		/// which keeps the index arithmetic in the click handlers within range.
		/// </summary>
		private void mnuCtxt_Opening(object sender, CancelEventArgs e)
		{
			mnuCtxtSelectAll.Enabled = flvResults.Items.Count > 0;
			mnuCtxtCopy.Enabled = flvResults.SelectedIndices.Count > 0;
			mnuCtxtClearSel.Enabled = flvResults.SelectedIndices.Count > 0;
			mnuCtxtPrev.Enabled = flvResults.SelectedIndices.Count == 1 && flvResults.SelectedIndices[0] > 0;
			mnuCtxtNext.Enabled = flvResults.SelectedIndices.Count == 1 && flvResults.SelectedIndices[0] < flvResults.Items.Count - 1;
			mnuCtxtSelectInFile.Enabled = tsSelect.Enabled;
		}

		private void mnuCtxtClearAll_Click(object sender, EventArgs e)
		{
			_parent.GetActiveFileWindow();
			_results = new List<FindResult>();
			RefreshDisplay();
		}

		/// <summary>
		/// Walks the selection from last to first and rechecks the count on each step; the try
		/// ignores entries that cannot be removed. The view is rebuilt only after all removals.
		/// </summary>
		private void mnuCtxtClearSel_Click(object sender, EventArgs e)
		{
			for (int i = flvResults.SelectedIndices.Count - 1; i >= 0; i--)
				if (i < flvResults.SelectedIndices.Count)
				{
					try
					{
						RemoveResult((FindResult)flvResults.SelectedObjects[i]);
					}
					catch { }
				}
			RefreshDisplay();
		}

		/// <summary>
		/// Builds one line per selected row, with subitem texts separated by tabs and rows ended by
		/// a newline, which pastes as a table.
		/// </summary>
		private void mnuCtxtCopy_Click(object sender, EventArgs e)
		{
			string s = null;
			foreach (int i in flvResults.SelectedIndices)
			{
				ListViewItem item = flvResults.Items[i];
				s += item.SubItems[0].Text;
				for (int n = 1; n < item.SubItems.Count; n++)
					s += "\t" + item.SubItems[n].Text;
				s += "\n";
			}
			Clipboard.SetText(s);
		}

		/// <summary>
		/// Moves the single selection up one row and opens that result; the caller's enable state
		/// guarantees the row above exists.
		/// </summary>
		private void mnuCtxtPrev_Click(object sender, EventArgs e)
		{
			if (flvResults.SelectedIndices.Count == 1)
			{
				int resultIndex = flvResults.SelectedIndices[0];
				flvResults.Items[resultIndex].Selected = false;
				flvResults.Items[resultIndex - 1].Selected = true;
				flvResults_DoubleClick(sender, e);
			}
		}

		/// <summary>
		/// Same as the previous command, moving down one row instead.
		/// </summary>
		private void mnuCtxtNext_Click(object sender, EventArgs e)
		{
			if (flvResults.SelectedIndices.Count == 1)
			{
				int resultIndex = flvResults.SelectedIndices[0];
				flvResults.Items[resultIndex].Selected = false;
				flvResults.Items[resultIndex + 1].Selected = true;
				flvResults_DoubleClick(sender, e);
			}
		}

		/// <summary>
		/// A click on the current sort column flips the order; any other column starts ascending.
		/// For example, clicking File twice sorts ascending, then descending. Sort menu item i is
		/// checked for column i + 1, skipping the first column.
		/// </summary>
		private void flvResults_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			if (e.Column == sortColumn)
			{
				// Reverse the current sort direction for this column.
				if (sortOrder == SortOrder.Ascending)
					sortOrder = SortOrder.Descending;
				else
					sortOrder = SortOrder.Ascending;
			}
			else
			{
				// Set the column number that is to be sorted; default to ascending.
				sortOrder = SortOrder.Ascending;
			}

			sortColumn = e.Column;
			// Sort the selected column.
			OLVColumn column = flvResults.ColumnsInDisplayOrder[e.Column];
			flvResults.Sort(column, sortOrder);
			// Check (or uncheck all other) sort column.
			for (int i = 0; i < mnuCtxtSort.DropDownItems.Count; i++)
				((ToolStripMenuItem)mnuCtxtSort.DropDownItems[i]).Checked = (i == (e.Column - 1));
		}

		/// <summary>
		/// Maps a sort menu item to a column by position plus one, so "Default order" sorts by Id
		/// and "Line" by the last column.
		/// </summary>
		private void mnuCtxtSortCol_Click(object sender, EventArgs e)
		{
			int index = mnuCtxtSort.DropDownItems.IndexOf((ToolStripMenuItem)sender);
			flvResults_ColumnClick(sender, new ColumnClickEventArgs(index + 1));
		}

		/// <summary>
		/// Restores only as many widths as were saved, parsing each stored string as an integer for
		/// the column at the same index.
		/// </summary>
		private void ResultWindow_Load(object sender, EventArgs e)
		{
			if (Properties.Settings.Default.ResultsColWidth != null)
				for (int i = 0; i < Properties.Settings.Default.ResultsColWidth.Count; i++)
					flvResults.Columns[i].Width = int.Parse(Properties.Settings.Default.ResultsColWidth[i]);
			InitializeFastListView();
		}

		private void flvResults_SelectedIndexChanged(object sender, EventArgs e)
		{
			tsCopy.Enabled = flvResults.SelectedIndices.Count > 0;
			tsPrev.Enabled = flvResults.SelectedIndices.Count == 1 && flvResults.SelectedIndices[0] > 0;
			tsNext.Enabled = flvResults.SelectedIndices.Count == 1 && flvResults.SelectedIndices[0] < flvResults.Items.Count - 1;
			tsSelect.Enabled = flvResults.SelectedIndices.Count > 0;
		}

		private void flvResults_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete && flvResults.SelectedIndices.Count > 0)
				mnuCtxtClearSel_Click(sender, e);
		}

		private void tsClearAll_Click(object sender, EventArgs e)
		{
			mnuCtxtClearAll_Click(sender, e);
		}

		private void tsPrev_Click(object sender, EventArgs e)
		{
			mnuCtxtPrev_Click(sender, e);
		}

		private void tsNext_Click(object sender, EventArgs e)
		{
			mnuCtxtNext_Click(sender, e);
		}

		private void tsCopy_Click(object sender, EventArgs e)
		{
			mnuCtxtCopy_Click(sender, e);
		}

		private void tsSelect_Click(object sender, EventArgs e)
		{
			mnuCtxtSelectInFile_Click(sender, e);
		}

		#endregion

		private void tsSelectAll_Click(object sender, EventArgs e)
		{
			mnuCtxtSelectAll_Click(sender, e);
		}

		private void mnuCtxtSelectAll_Click(object sender, EventArgs e)
		{
			flvResults.SelectAll();
		}

		/// <summary>
		/// Clears selections in every open file window first, then adds each selected result to the
		/// selection, switching and activating file windows as the results' files change. If a file
		/// has no window, the handler stops and skips the remaining results. The call passes false
		/// where the double-click handler passes true.
		/// </summary>
		private void mnuCtxtSelectInFile_Click(object sender, EventArgs e)
		{
			FileWindow fe = _parent.GetActiveFileWindow();
			if (fe != null && flvResults.SelectedIndices.Count > 0)
			{
				try
				{
					FileWindow[] windows = this._parent.GetOpenedFiles();
					if (windows != null) foreach (FileWindow w in windows) w.ResetSelection();
					for (int i = 0; i < flvResults.SelectedIndices.Count; i++)
					{					
						FindResult result = (FindResult)flvResults.SelectedObjects[i];
						if (result.File != fe.ToString())
						{
							fe = _parent.GetFileWindow(result.File);
							if (fe != null)
								fe.Activate();
							else
								return;
						}

						if (result.FirstCharIndex > -1)
							fe.SetSelection(result.FirstCharIndex, result.SearchString);
						else
							fe.SetSelection(result.FileLineNumber, result.AttributeName, result.SearchString, false, true);
					}
				}
				catch (Exception) { /* not a FindResult results -> do nothing */}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultWindow));
			this.mnuCtxt = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuCtxtSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtSelectInFile = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtSort = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtSortDefault = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtSortValue = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtSortLineType = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtSortAttr = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtSortFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtSortLine = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSep0 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtClearSel = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtClearAll = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtPrev = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtNext = new System.Windows.Forms.ToolStripMenuItem();
			this.flvResults = new BrightIdeasSoftware.FastObjectListView();
			this.colResCat = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.colResId = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.colResValue = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.colResLineType = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.colResAttr = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.colResFile = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.colResLine = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.tsTools = new System.Windows.Forms.ToolStrip();
			this.tsSelectAll = new System.Windows.Forms.ToolStripButton();
			this.tsSelect = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsCopy = new System.Windows.Forms.ToolStripButton();
			this.tsSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsClearAll = new System.Windows.Forms.ToolStripButton();
			this.tsSep5 = new System.Windows.Forms.ToolStripSeparator();
			this.tsPrev = new System.Windows.Forms.ToolStripButton();
			this.tsNext = new System.Windows.Forms.ToolStripButton();
			this.mnuCtxt.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flvResults)).BeginInit();
			this.tsTools.SuspendLayout();
			this.SuspendLayout();
			// 
			// mnuCtxt
			// 
			this.mnuCtxt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtSelectAll,
            this.mnuCtxtSelectInFile,
            this.toolStripMenuItem1,
            this.mnuCtxtSort,
            this.mnuCtxtSep2,
            this.mnuCtxtCopy,
            this.mnuSep0,
            this.mnuCtxtClearSel,
            this.mnuCtxtClearAll,
            this.mnuSep1,
            this.mnuCtxtPrev,
            this.mnuCtxtNext});
			this.mnuCtxt.Name = "mnuCtxt";
			this.mnuCtxt.Size = new System.Drawing.Size(153, 226);
			this.mnuCtxt.Opening += new System.ComponentModel.CancelEventHandler(this.mnuCtxt_Opening);
			// 
			// mnuCtxtSelectAll
			// 
			this.mnuCtxtSelectAll.Enabled = false;
			this.mnuCtxtSelectAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.select_table;
			this.mnuCtxtSelectAll.Name = "mnuCtxtSelectAll";
			this.mnuCtxtSelectAll.Size = new System.Drawing.Size(152, 22);
			this.mnuCtxtSelectAll.Text = "Select all";
			this.mnuCtxtSelectAll.Click += new System.EventHandler(this.mnuCtxtSelectAll_Click);
			// 
			// mnuCtxtSelectInFile
			// 
			this.mnuCtxtSelectInFile.Enabled = false;
			this.mnuCtxtSelectInFile.Image = global::dortavel.geodesy.geosuite.Properties.Resources.select_cells;
			this.mnuCtxtSelectInFile.Name = "mnuCtxtSelectInFile";
			this.mnuCtxtSelectInFile.Size = new System.Drawing.Size(152, 22);
			this.mnuCtxtSelectInFile.Text = "Select in file";
			this.mnuCtxtSelectInFile.Click += new System.EventHandler(this.mnuCtxtSelectInFile_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(149, 6);
			// 
			// mnuCtxtSort
			// 
			this.mnuCtxtSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtSortDefault,
            this.mnuCtxtSortValue,
            this.mnuCtxtSortLineType,
            this.mnuCtxtSortAttr,
            this.mnuCtxtSortFile,
            this.mnuCtxtSortLine});
			this.mnuCtxtSort.Image = global::dortavel.geodesy.geosuite.Properties.Resources.sort;
			this.mnuCtxtSort.Name = "mnuCtxtSort";
			this.mnuCtxtSort.Size = new System.Drawing.Size(152, 22);
			this.mnuCtxtSort.Text = "Sort By";
			// 
			// mnuCtxtSortDefault
			// 
			this.mnuCtxtSortDefault.Checked = true;
			this.mnuCtxtSortDefault.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnuCtxtSortDefault.Name = "mnuCtxtSortDefault";
			this.mnuCtxtSortDefault.Size = new System.Drawing.Size(153, 22);
			this.mnuCtxtSortDefault.Text = "Default order";
			this.mnuCtxtSortDefault.Click += new System.EventHandler(this.mnuCtxtSortCol_Click);
			// 
			// mnuCtxtSortValue
			// 
			this.mnuCtxtSortValue.Name = "mnuCtxtSortValue";
			this.mnuCtxtSortValue.Size = new System.Drawing.Size(153, 22);
			this.mnuCtxtSortValue.Text = "Value / context";
			this.mnuCtxtSortValue.Click += new System.EventHandler(this.mnuCtxtSortCol_Click);
			// 
			// mnuCtxtSortLineType
			// 
			this.mnuCtxtSortLineType.Name = "mnuCtxtSortLineType";
			this.mnuCtxtSortLineType.Size = new System.Drawing.Size(153, 22);
			this.mnuCtxtSortLineType.Text = "Line type";
			this.mnuCtxtSortLineType.Click += new System.EventHandler(this.mnuCtxtSortCol_Click);
			// 
			// mnuCtxtSortAttr
			// 
			this.mnuCtxtSortAttr.Name = "mnuCtxtSortAttr";
			this.mnuCtxtSortAttr.Size = new System.Drawing.Size(153, 22);
			this.mnuCtxtSortAttr.Text = "Attribute";
			this.mnuCtxtSortAttr.Click += new System.EventHandler(this.mnuCtxtSortCol_Click);
			// 
			// mnuCtxtSortFile
			// 
			this.mnuCtxtSortFile.Name = "mnuCtxtSortFile";
			this.mnuCtxtSortFile.Size = new System.Drawing.Size(153, 22);
			this.mnuCtxtSortFile.Text = "File";
			this.mnuCtxtSortFile.Click += new System.EventHandler(this.mnuCtxtSortCol_Click);
			// 
			// mnuCtxtSortLine
			// 
			this.mnuCtxtSortLine.Name = "mnuCtxtSortLine";
			this.mnuCtxtSortLine.Size = new System.Drawing.Size(153, 22);
			this.mnuCtxtSortLine.Text = "Line";
			this.mnuCtxtSortLine.Click += new System.EventHandler(this.mnuCtxtSortCol_Click);
			// 
			// mnuCtxtSep2
			// 
			this.mnuCtxtSep2.Name = "mnuCtxtSep2";
			this.mnuCtxtSep2.Size = new System.Drawing.Size(149, 6);
			// 
			// mnuCtxtCopy
			// 
			this.mnuCtxtCopy.Enabled = false;
			this.mnuCtxtCopy.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_copy;
			this.mnuCtxtCopy.Name = "mnuCtxtCopy";
			this.mnuCtxtCopy.Size = new System.Drawing.Size(152, 22);
			this.mnuCtxtCopy.Text = "Copy";
			this.mnuCtxtCopy.Click += new System.EventHandler(this.mnuCtxtCopy_Click);
			// 
			// mnuSep0
			// 
			this.mnuSep0.Name = "mnuSep0";
			this.mnuSep0.Size = new System.Drawing.Size(149, 6);
			// 
			// mnuCtxtClearSel
			// 
			this.mnuCtxtClearSel.Enabled = false;
			this.mnuCtxtClearSel.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_line_delete;
			this.mnuCtxtClearSel.Name = "mnuCtxtClearSel";
			this.mnuCtxtClearSel.Size = new System.Drawing.Size(152, 22);
			this.mnuCtxtClearSel.Text = "Clear selection";
			this.mnuCtxtClearSel.Click += new System.EventHandler(this.mnuCtxtClearSel_Click);
			// 
			// mnuCtxtClearAll
			// 
			this.mnuCtxtClearAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.bin_full;
			this.mnuCtxtClearAll.Name = "mnuCtxtClearAll";
			this.mnuCtxtClearAll.Size = new System.Drawing.Size(152, 22);
			this.mnuCtxtClearAll.Text = "Clear all";
			this.mnuCtxtClearAll.Click += new System.EventHandler(this.mnuCtxtClearAll_Click);
			// 
			// mnuSep1
			// 
			this.mnuSep1.Name = "mnuSep1";
			this.mnuSep1.Size = new System.Drawing.Size(149, 6);
			// 
			// mnuCtxtPrev
			// 
			this.mnuCtxtPrev.Enabled = false;
			this.mnuCtxtPrev.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_prev;
			this.mnuCtxtPrev.Name = "mnuCtxtPrev";
			this.mnuCtxtPrev.Size = new System.Drawing.Size(152, 22);
			this.mnuCtxtPrev.Text = "Previous result";
			this.mnuCtxtPrev.Click += new System.EventHandler(this.mnuCtxtPrev_Click);
			// 
			// mnuCtxtNext
			// 
			this.mnuCtxtNext.Enabled = false;
			this.mnuCtxtNext.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_next;
			this.mnuCtxtNext.Name = "mnuCtxtNext";
			this.mnuCtxtNext.Size = new System.Drawing.Size(152, 22);
			this.mnuCtxtNext.Text = "Next result";
			this.mnuCtxtNext.Click += new System.EventHandler(this.mnuCtxtNext_Click);
			// 
			// flvResults
			// 
			this.flvResults.AllColumns.Add(this.colResCat);
			this.flvResults.AllColumns.Add(this.colResId);
			this.flvResults.AllColumns.Add(this.colResValue);
			this.flvResults.AllColumns.Add(this.colResLineType);
			this.flvResults.AllColumns.Add(this.colResAttr);
			this.flvResults.AllColumns.Add(this.colResFile);
			this.flvResults.AllColumns.Add(this.colResLine);
			this.flvResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colResCat,
            this.colResId,
            this.colResValue,
            this.colResLineType,
            this.colResAttr,
            this.colResFile,
            this.colResLine});
			this.flvResults.ContextMenuStrip = this.mnuCtxt;
			this.flvResults.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flvResults.FullRowSelect = true;
			this.flvResults.GridLines = true;
			this.flvResults.HasCollapsibleGroups = false;
			this.flvResults.HideSelection = false;
			this.flvResults.IsSearchOnSortColumn = false;
			this.flvResults.Location = new System.Drawing.Point(0, 25);
			this.flvResults.Name = "flvResults";
			this.flvResults.SelectColumnsOnRightClick = false;
			this.flvResults.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
			this.flvResults.ShowGroups = false;
			this.flvResults.Size = new System.Drawing.Size(862, 473);
			this.flvResults.TabIndex = 30;
			this.flvResults.UseCompatibleStateImageBehavior = false;
			this.flvResults.View = System.Windows.Forms.View.Details;
			this.flvResults.VirtualMode = true;
			this.flvResults.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.flvResults_ColumnClick);
			this.flvResults.SelectedIndexChanged += new System.EventHandler(this.flvResults_SelectedIndexChanged);
			this.flvResults.DoubleClick += new System.EventHandler(this.flvResults_DoubleClick);
			this.flvResults.KeyDown += new System.Windows.Forms.KeyEventHandler(this.flvResults_KeyDown);
			// 
			// colResCat
			// 
			this.colResCat.IsEditable = false;
			this.colResCat.Tag = "colResCat";
			this.colResCat.Width = 30;
			// 
			// colResId
			// 
			this.colResId.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colResId.IsEditable = false;
			this.colResId.Tag = "colResId";
			this.colResId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colResId.Width = 40;
			// 
			// colResValue
			// 
			this.colResValue.IsEditable = false;
			this.colResValue.Tag = "colResValue";
			this.colResValue.Text = "Value / context";
			this.colResValue.Width = 400;
			// 
			// colResLineType
			// 
			this.colResLineType.IsEditable = false;
			this.colResLineType.Tag = "colResLineType";
			this.colResLineType.Text = "Line type";
			this.colResLineType.Width = 180;
			// 
			// colResAttr
			// 
			this.colResAttr.Tag = "colResAttr";
			this.colResAttr.Text = "Attribute";
			this.colResAttr.Width = 150;
			// 
			// colResFile
			// 
			this.colResFile.IsEditable = false;
			this.colResFile.Tag = "colResFile";
			this.colResFile.Text = "File";
			this.colResFile.Width = 150;
			// 
			// colResLine
			// 
			this.colResLine.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colResLine.IsEditable = false;
			this.colResLine.Tag = "colResLine";
			this.colResLine.Text = "Line";
			this.colResLine.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// tsTools
			// 
			this.tsTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsSelectAll,
            this.tsSelect,
            this.toolStripSeparator1,
            this.tsCopy,
            this.tsSep1,
            this.tsClearAll,
            this.tsSep5,
            this.tsPrev,
            this.tsNext});
			this.tsTools.Location = new System.Drawing.Point(0, 0);
			this.tsTools.Name = "tsTools";
			this.tsTools.Size = new System.Drawing.Size(862, 25);
			this.tsTools.TabIndex = 31;
			// 
			// tsSelectAll
			// 
			this.tsSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsSelectAll.Enabled = false;
			this.tsSelectAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.select_table;
			this.tsSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsSelectAll.Name = "tsSelectAll";
			this.tsSelectAll.Size = new System.Drawing.Size(23, 22);
			this.tsSelectAll.Text = "toolStripButton1";
			this.tsSelectAll.Click += new System.EventHandler(this.tsSelectAll_Click);
			// 
			// tsSelect
			// 
			this.tsSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsSelect.Enabled = false;
			this.tsSelect.Image = global::dortavel.geodesy.geosuite.Properties.Resources.select_cells;
			this.tsSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsSelect.Name = "tsSelect";
			this.tsSelect.Size = new System.Drawing.Size(23, 22);
			this.tsSelect.Text = "toolStripButton1";
			this.tsSelect.Click += new System.EventHandler(this.tsSelect_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// tsCopy
			// 
			this.tsCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsCopy.Enabled = false;
			this.tsCopy.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_copy;
			this.tsCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsCopy.Name = "tsCopy";
			this.tsCopy.Size = new System.Drawing.Size(23, 22);
			this.tsCopy.Text = "toolStripButton1";
			this.tsCopy.Click += new System.EventHandler(this.tsCopy_Click);
			// 
			// tsSep1
			// 
			this.tsSep1.Name = "tsSep1";
			this.tsSep1.Size = new System.Drawing.Size(6, 25);
			// 
			// tsClearAll
			// 
			this.tsClearAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsClearAll.Enabled = false;
			this.tsClearAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.bin_full;
			this.tsClearAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsClearAll.Name = "tsClearAll";
			this.tsClearAll.Size = new System.Drawing.Size(23, 22);
			this.tsClearAll.Text = "toolStripButton1";
			this.tsClearAll.Click += new System.EventHandler(this.tsClearAll_Click);
			// 
			// tsSep5
			// 
			this.tsSep5.Name = "tsSep5";
			this.tsSep5.Size = new System.Drawing.Size(6, 25);
			// 
			// tsPrev
			// 
			this.tsPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsPrev.Enabled = false;
			this.tsPrev.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_prev;
			this.tsPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsPrev.Name = "tsPrev";
			this.tsPrev.Size = new System.Drawing.Size(23, 22);
			this.tsPrev.Text = "toolStripButton1";
			this.tsPrev.Click += new System.EventHandler(this.tsPrev_Click);
			// 
			// tsNext
			// 
			this.tsNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsNext.Enabled = false;
			this.tsNext.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_next;
			this.tsNext.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsNext.Name = "tsNext";
			this.tsNext.Size = new System.Drawing.Size(23, 22);
			this.tsNext.Text = "toolStripButton2";
			this.tsNext.Click += new System.EventHandler(this.tsNext_Click);
			// 
			// ResultWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(862, 498);
			this.Controls.Add(this.flvResults);
			this.Controls.Add(this.tsTools);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ResultWindow";
			this.Text = "FindWindow";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ResultWindow_FormClosing);
			this.Load += new System.EventHandler(this.ResultWindow_Load);
			this.VisibleChanged += new System.EventHandler(this.ResultWindow_VisibleChanged);
			this.mnuCtxt.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.flvResults)).EndInit();
			this.tsTools.ResumeLayout(false);
			this.tsTools.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

	}
}
