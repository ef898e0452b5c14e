using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using DevAge.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Selection;
using ViewBase = SourceGrid.Cells.Views.ViewBase;
	
namespace dortavel.geodesy.geosuite.transformer.ltop
{
	public partial class ParametersWindow : Form
	{
		private void InitRelErrAltGrid() {
			// https://sourcegrid.codeplex.com/documentation

			Grid grid = this.gridRelErrAlt;
   			grid.SuspendLayout();
			grid.CustomScrollPosition = new System.Drawing.Point(0, 0);
   			grid.ResetText();
   			// Shrinking to a single cell drops the earlier rows and cells before the dimensions
   			// are set up again below.
   			grid.Redim(1, 1);

			grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
			grid.ClipboardMode = SourceGrid.ClipboardMode.Paste;
			grid.ClipboardUseOnlyActivePosition = false;
			grid.Selection.SelectionChanged += new RangeRegionChangedEventHandler(Selection_SelectionChanged);
   			grid.Controller.AddController(new KeyEvent(grid));

			// columnHeaderClickHandler is used by all column headers so that a mouse left-click causes row-sorting!       
			ColumnHeaderClickEvent columnHeaderClickHandler = new ColumnHeaderClickEvent(grid); 

			// Dimensions.
			grid.ColumnsCount = 3;
			// Column 0 holds the line numbers and row 0 the headers. Both stay fixed while
			// scrolling.
			grid.FixedColumns = 1;
			grid.FixedRows = 1;

			grid.Rows.Clear();
			grid.Rows.Insert(0);

			// Define Column Headers.    
			grid[0, 0] = new RowHeader(null);
			grid[0, 0].AddController(columnHeaderClickHandler);

			colHeadersRelErrAlt[0] = new SourceGrid.Cells.ColumnHeader("");                
			colHeadersRelErrAlt[0].AutomaticSortEnabled = false;
			grid.Columns[0].Width = 40;

			for (int col = 0; col < grid.ColumnsCount - 1; col++) {
				colHeadersRelErrAlt[col + 1] = new SourceGrid.Cells.ColumnHeader();
				colHeadersRelErrAlt[col + 1].AddController(columnHeaderClickHandler);

				// if the column cell content could be changed in DataGrid-Cell, create different DevAge editors
				EditorBase editor = null;
				ViewBase view = new SourceGrid.Cells.Views.Cell();
				switch (col) {
					case 0: // first point
						editor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), null, true);
						editor.AllowNull = false;
						// when the drop down is open, the available point names have to be looked up.
						((SourceGrid.Cells.Editors.ComboBox)editor).Control.DropDown += delegate (Object sender, EventArgs e) {
							string[] pointNames = GetPointNames(false, true, true, false);
							// The drop-down list is never left empty. With no matching points it
							// offers just the cell's current value, which fits AllowNull = false
							// on this editor.
							if(pointNames.Length == 0) pointNames = new string[] { Convert.ToString(((DevAge.Windows.Forms.DevAgeComboBox)sender).Value)};
							cellEditorsRelErrAlt[1].StandardValues = pointNames;
						};
						view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
						grid.Columns[col + 1].MinimalWidth = 60; // min width when reducing the table window
						grid.Columns[col + 1].Width = 100;
						break;
					case 1: // second point
						editor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), null, true);
						editor.AllowNull = false;
						// when the drop down is open, the available point names have to be looked up.
						((SourceGrid.Cells.Editors.ComboBox)editor).Control.DropDown += delegate (Object sender, EventArgs e) {
							string[] pointNames = GetPointNames(false, true, true, false);
							if(pointNames.Length == 0) pointNames = new string[] { Convert.ToString(((DevAge.Windows.Forms.DevAgeComboBox)sender).Value) };
							cellEditorsRelErrAlt[2].StandardValues = pointNames;
						};
						view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
						grid.Columns[col + 1].MinimalWidth = 60; // min width when reducing the table window
						grid.Columns[col + 1].Width = 100;
						break;
				}
				// The editor and view arrays are indexed by grid column, so the loop's col is
				// shifted by one. Slot 0 belongs to the row header column and is filled after the
				// loop.
				cellEditorsRelErrAlt[col + 1] = editor; // keep the editor for use by other cells in this column
				cellViewsRelErrAlt[col + 1] = view;

				// define and initialize column header
				ViewBase viewH = new SourceGrid.Cells.Views.ColumnHeader();
				viewH.TextAlignment = view.TextAlignment;
				colHeadersRelErrAlt[col + 1].View = viewH;
				// Header sorting is off so that clicks go only to columnHeaderClickHandler.
				colHeadersRelErrAlt[col + 1].AutomaticSortEnabled = false; // sorted only by grid line
				colHeadersRelErrAlt[col + 1].Value = MainForm.LangResx.GetString("para_colRelErrAlt" + (col + 1), MainForm.LangCulture);
				grid[0, col + 1] = (ICell)colHeadersRelErrAlt[col + 1];
			}

			// Define appearance for grid line headers
			ViewBase viewRh = new SourceGrid.Cells.Views.RowHeader();
			viewRh.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
			cellViewsRelErrAlt[0] = viewRh;

			grid.ResumeLayout();
			grid.Refresh();
			// DoEvents lets the grid repaint before the caller goes on loading rows.
			Application.DoEvents();
		}
		
		private void InitRelReliabilityAltGrid() {
			// https://sourcegrid.codeplex.com/documentation

			Grid grid = this.gridRelReliabilityAlt;
   			grid.SuspendLayout();
			grid.CustomScrollPosition = new System.Drawing.Point(0, 0);
   			grid.ResetText();
   			grid.Redim(1, 1);

			grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
			grid.ClipboardMode = SourceGrid.ClipboardMode.Paste;
			grid.ClipboardUseOnlyActivePosition = false;
			grid.Selection.SelectionChanged += new RangeRegionChangedEventHandler(Selection_SelectionChanged);
   			grid.Controller.AddController(new KeyEvent(grid));

			// columnHeaderClickHandler is used by all column headers so that a mouse left-click causes row-sorting!       
			ColumnHeaderClickEvent columnHeaderClickHandler = new ColumnHeaderClickEvent(grid); 

			// Dimensions.
			grid.ColumnsCount = 3;
			grid.FixedColumns = 1;
			grid.FixedRows = 1;

			grid.Rows.Clear();
			grid.Rows.Insert(0);

			// Define Column Headers.    
			grid[0, 0] = new RowHeader(null);
			grid[0, 0].AddController(columnHeaderClickHandler);

			colHeadersRelReliabilityAlt[0] = new SourceGrid.Cells.ColumnHeader("");                
			colHeadersRelReliabilityAlt[0].AutomaticSortEnabled = false;
			grid.Columns[0].Width = 40;

			for (int col = 0; col < grid.ColumnsCount - 1; col++) {
				colHeadersRelReliabilityAlt[col + 1] = new SourceGrid.Cells.ColumnHeader();
				colHeadersRelReliabilityAlt[col + 1].AddController(columnHeaderClickHandler);

				// if the column cell content could be changed in DataGrid-Cell, create different DevAge editors
				EditorBase editor = null;
				ViewBase view = new SourceGrid.Cells.Views.Cell();
				switch (col) {
					case 0: // first point
						editor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), null, true);
						editor.AllowNull = true;
						// when the drop down is open, the available point names have to be looked up.
						((SourceGrid.Cells.Editors.ComboBox)editor).Control.DropDown += delegate (Object sender, EventArgs e) {
							// Unlike the error grid, this editor allows null. An empty name list
							// is passed on as it is.
							string[] pointNames = GetPointNames(false, true, true, false);
							cellEditorsRelReliabilityAlt[1].StandardValues = pointNames;
						};
						view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
						grid.Columns[col + 1].MinimalWidth = 60; // min width when reducing the table window
						grid.Columns[col + 1].Width = 100;
						break;
					case 1: // second point
						editor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), null, true);
						editor.AllowNull = true;
						// when the drop down is open, the available point names have to be looked up.
						((SourceGrid.Cells.Editors.ComboBox)editor).Control.DropDown += delegate (Object sender, EventArgs e) {
							string[] pointNames = GetPointNames(false, true, true, false);
							cellEditorsRelReliabilityAlt[2].StandardValues = pointNames;
						};
						view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
						grid.Columns[col + 1].MinimalWidth = 60; // min width when reducing the table window
						grid.Columns[col + 1].Width = 100;
						break;
				}
				cellEditorsRelReliabilityAlt[col + 1] = editor; // keep the editor for use by other cells in this column
				cellViewsRelReliabilityAlt[col + 1] = view;

				// define and initialize column header
				ViewBase viewH = new SourceGrid.Cells.Views.ColumnHeader();
				viewH.TextAlignment = view.TextAlignment;
				colHeadersRelReliabilityAlt[col + 1].View = viewH;
				colHeadersRelReliabilityAlt[col + 1].AutomaticSortEnabled = false; // sorted only by grid line
				colHeadersRelReliabilityAlt[col + 1].Value = MainForm.LangResx.GetString("para_colRelReliabilityAlt" + (col + 1), MainForm.LangCulture);
				grid[0, col + 1] = (ICell)colHeadersRelReliabilityAlt[col + 1];
			}

			// Define appearance for grid line headers
			ViewBase viewRh = new SourceGrid.Cells.Views.RowHeader();
			viewRh.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
			cellViewsRelReliabilityAlt[0] = viewRh;

			grid.ResumeLayout();
			grid.Refresh();
			Application.DoEvents();
		}
		
		/// <summary>
		/// Retrieves a string list of all current point names availabe
		/// </summary>
		/// <returns>List of point names</returns>
		private string[] GetPointNames(bool control, bool variable, bool planimetry, bool altimetry) {
			List<String> pointNames = new List<string>();
			for(int row = 1; row < gridPoints.RowsCount; row++) {
				// Every row from 1 on must hold a bool in columns 2 and 3, or the cast throws. A
				// true flag marks a control point, a false one a variable point.
				bool isPlanimetry = (bool)gridPoints[row, 2].Value;
				bool isAltimetry = (bool)gridPoints[row, 3].Value;
				if(planimetry) {
					// A point is taken when its planimetry flag matches a requested kind. For
					// example, control=false and variable=true keep only the points whose column 2
					// is unchecked.
					if((isPlanimetry && control) || (!isPlanimetry && variable)) {
						pointNames.Add(gridPoints[row, 1].Value.ToString().TrimEnd());
					}
				}
				if(altimetry) {
					if((isAltimetry && control) || (!isAltimetry && variable)) {
						// The altimetry pass may meet a name that the planimetry pass already
						// added, so duplicates are checked here. The planimetry pass adds without
						// checking.
						if(!pointNames.Contains(gridPoints[row, 1].Value.ToString().TrimEnd()))
							pointNames.Add(gridPoints[row, 1].Value.ToString().TrimEnd());
					}
				}
			}
			// Entries named "$$MISSING" are never offered as point names. Only the first such
			// entry is removed.
			if(pointNames.Contains("$$MISSING")) {
				pointNames.Remove("$$MISSING");
			}
			return pointNames.ToArray();
		}

		/// <summary>
		/// SelectionChanged-Event tritt ein, wenn z.B. mit STRG die Selektion erweitert wird!
		/// </summary>
		void Selection_SelectionChanged(object sender, RangeRegionChangedEventArgs e) {
			SelectionBase selection = (SelectionBase)sender;

			// Both index lists are sorted, so element 0 is the lowest and the last element is the
			// highest selected index.
			int[] selColumns = selection.GetSelectionRegion().GetColumnsIndex();
			Array.Sort(selColumns);

			int[] selRows = selection.GetSelectionRegion().GetRowsIndex();
			Array.Sort(selRows);

			if(((SelectionBase)sender).Grid.Name == "gridPoints") {
				// Editing is enabled only when every selected column is 2 or higher, that is, the
				// checkbox columns. A selection reaching into the line number or name column
				// disables it.
				ctxtMnuSuppPtsEdit.Enabled = (selColumns.Length > 0) && (selColumns[0] >= 2) && !(selColumns[selColumns.Length - 1] < 2);
				// A checkbox value is required in both columns of every row.
				ctxtMnuSuppPtsCheck.Enabled = selColumns.Length > 0;
				// Sorting is offered only for a single contiguous selected range.
				ctxtMnuSuppPtsSort.Enabled = (selection.GetSelectionRegion().Count == 1);
				return;
			}
			if(((SelectionBase)sender).Grid.Name == "gridGnss") {
				// The same rule applies to GNSS, with the editable columns starting at 3.
				ctxtMnuGnssEdit.Enabled = (selColumns.Length > 0) && (selColumns[0] >= 3) && !(selColumns[selColumns.Length - 1] < 3);
				// Insert and remove need either a selection that starts at the row header column
				// or a single column. They also need a row other than the header: either several
				// rows, or one row whose index is above 0.
				ctxtMnuGnssRowInsert.Enabled = ((selColumns.Length > 0 && selColumns[0] == 0) || selColumns.Length == 1) &&
												((selRows.Length > 1) || (selRows.Length > 0 && selRows[0] > 0)); // head may not be changed!);
				ctxtMnuGnssRowRemove.Enabled = ctxtMnuGnssRowInsert.Enabled;
				ctxtMnuGnssSort.Enabled = (selection.GetSelectionRegion().Count == 1);
				btnGnssDel.Enabled = ctxtMnuGnssRowRemove.Enabled;
				return;
			}
			if(((SelectionBase)sender).Grid.Name == "gridRelEll") {
				ctxtMnuRelEllIns.Enabled = ((selColumns.Length > 0 && selColumns[0] == 0) || selColumns.Length == 1) &&
											((selRows.Length > 1) || (selRows.Length > 0 && selRows[0] > 0)); // head may not be changed!);
				ctxtMnuRelEllDel.Enabled = ctxtMnuRelEllIns.Enabled;
				ctxtMnuRelEllSort.Enabled = (selection.GetSelectionRegion().Count == 1);
				btnRelEllDel.Enabled = ctxtMnuRelEllDel.Enabled;
				return;
			}
			if(((SelectionBase)sender).Grid.Name == "gridRelRect") {
				ctxtMnuRelRectIns.Enabled = ((selColumns.Length > 0 && selColumns[0] == 0) || selColumns.Length == 1) &&
											((selRows.Length > 1) || (selRows.Length > 0 && selRows[0] > 0)); // head may not be changed!);
				ctxtMnuRelRectDel.Enabled = ctxtMnuRelRectIns.Enabled;
				ctxtMnuRelRectSort.Enabled = (selection.GetSelectionRegion().Count == 1);
				btnRelRectDel.Enabled = ctxtMnuRelRectDel.Enabled;
				return;
			}
			if(((SelectionBase)sender).Grid.Name == "gridRelErrAlt") {
				ctxtMnuRelErrAltIns.Enabled = ((selColumns.Length > 0 && selColumns[0] == 0) || selColumns.Length == 1) &&
												((selRows.Length > 1) || (selRows.Length > 0 && selRows[0] > 0)); // head may not be changed!);
				ctxtMnuRelErrAltDel.Enabled = ctxtMnuRelErrAltIns.Enabled;
				ctxtMnuRelErrAltSort.Enabled = (selection.GetSelectionRegion().Count == 1);
				btnRelErrAltDel.Enabled = ctxtMnuRelErrAltDel.Enabled;
				return;
			}
			if(((SelectionBase)sender).Grid.Name == "gridRelReliabilityAlt") {
				ctxtMnuRelReliabilityAltIns.Enabled = ((selColumns.Length > 0 && selColumns[0] == 0) || selColumns.Length == 1) &&
														((selRows.Length > 1) || (selRows.Length > 0 && selRows[0] > 0)); // head may not be changed!);
				ctxtMnuRelReliabilityAltDel.Enabled = ctxtMnuRelReliabilityAltIns.Enabled;
				ctxtMnuRelReliabilityAltSort.Enabled = (selection.GetSelectionRegion().Count == 1);
				btnRelReliabilityAltDel.Enabled = ctxtMnuRelReliabilityAltDel.Enabled;
				return;
			}
			// The five group and correction grids share one set of context menu items, so the last
			// grid selected decides their state.
			if(((SelectionBase)sender).Grid.Name == "gridGroupsAzi" ||
				((SelectionBase)sender).Grid.Name == "gridGroupsDir" ||
				((SelectionBase)sender).Grid.Name == "gridGroupsDist" ||
				((SelectionBase)sender).Grid.Name == "gridCorrAdd" ||
				((SelectionBase)sender).Grid.Name == "gridCorrScale") {
				ctxtMnuGroupIns.Enabled = ((selColumns.Length > 0 && selColumns[0] == 0) || selColumns.Length == 1) &&
											((selRows.Length > 1) || (selRows.Length > 0 && selRows[0] > 0)); // head may not be changed!);
				ctxtMnuGroupDel.Enabled = ctxtMnuGroupIns.Enabled;
				ctxtMnuGroupSort.Enabled = (selection.GetSelectionRegion().Count == 1);
				return;
			}
		}

		private void UpdateSupportPointsCount() {
			// While the points grid is suspended for bulk loading, no recount is started;
			// otherwise every loaded row would start its own counting thread. Nor while the window
			// has no handle (before ShowDialog; Mono destroys it when the dialog closes, while the
			// controls' InvokeRequired stays true and Invoke would throw): Load counts on showing.
			bool layoutBlocked = gridPoints.IsSuspended();
			if(!layoutBlocked && IsHandleCreated) {
				// The count runs on a new thread, which at once hands the work back to the UI
				// thread. This method returns before the label is updated.
				Thread thread = new Thread(this.AnalyzeSupportPointsCount);
				thread.Start();
			}
		}
		/// <summary>
		/// The worker thread cannot touch the grid directly, so AnalyzeSupportPointsCount re-enters
		/// itself through Invoke and does all reading and label updates on the UI thread.
		/// </summary>
		internal delegate void AnalyzeSupportPointsCountCallback(object param);
		internal void AnalyzeSupportPointsCount(Object param) {
			// check if call is thread save
			if(gridPoints.InvokeRequired) {
				AnalyzeSupportPointsCountCallback d = new AnalyzeSupportPointsCountCallback(AnalyzeSupportPointsCount);
				this.Invoke(d, new object[] { param });                
			} else {
				try {
					int countPla = 0;
					int countAlt = 0;
					int countSum = 0;
					for(int row = 1; row < gridPoints.RowsCount; row++) {
						// Only rows with a non-empty value in column 0 are counted. Null checkbox
						// values count as not selected rather than failing the cast.
						if(gridPoints[row, 0].Value != null && gridPoints[row, 0].Value.ToString() != "") {
							countSum++;
							if(gridPoints[row, 2].Value != null && (bool)gridPoints[row, 2].Value) countPla++;
							if(gridPoints[row, 3].Value != null && (bool)gridPoints[row, 3].Value) countAlt++;
						}
					}
					// set info text
					lblPointsCount.Text = MainForm.LangResx.GetString("para_lblPointsCount", MainForm.LangCulture)
						.Replace("\\n", "\n")
						.Replace("{SELECTED_PLA}", countPla.ToString())
						.Replace("{SELECTED_ALT}", countAlt.ToString())
						.Replace("{SUM}", countSum.ToString());
					// The find button stays disabled while the grid has no counted rows.
					btnPointsFind.Enabled = (countSum > 0);
				} catch(Exception) { }
			}            
		}

		private void LoadPointsGridLine(int lineId, object[] pointData) {
			Grid grid = this.gridPoints;
			RowHeaderClickEvent rowHeaderClickHandler = new RowHeaderClickEvent(grid);
			CellClickEvent cellClickHandler = new CellClickEvent(grid, this);

			// Index 0 and 1 of the adjustment type combos mean the dimension is not adjusted. Only
			// from index 2 on can the control flags be edited.
			bool pla = (cboAdjTypePla.SelectedIndex > 1);
			bool alt = (cboAdjTypeAlt.SelectedIndex > 1);
			cellEditorsPoints[2].EnableEdit = pla; // planimetrie
			cellEditorsPoints[3].EnableEdit = alt; // Altimetrie
			// The shared column views are changed here, so the colour applies to every row in that
			// column, not just this one.
			if(pla)
				cellViewsPoints[2].BackColor = Color.White; else
				cellViewsPoints[2].BackColor = Color.Gray;
			if(alt)
				cellViewsPoints[3].BackColor = Color.White; else
				cellViewsPoints[3].BackColor = Color.Gray;

			for(int col = 0; col < grid.ColumnsCount; col++) {
				// For column 2 and 3 (check) cell type chexbox for all cells in that column
				if(col > 1)
					grid[lineId, col] = new SourceGrid.Cells.CheckBox();
				else
					grid[lineId, col] = new Cell();
				grid[lineId, col].Editor = cellEditorsPoints[col];
				grid[lineId, col].View = cellViewsPoints[col];

				// initialize cell
				// For numeric cells add a handler to check numeric range (rowHeaderClickHandler runs the click/sorting, cellClickHandler is triggered by mouse left click for activation of checkbox)
				if(col == 0)
					grid[lineId, col].AddController(rowHeaderClickHandler); // handle click on row header
				else
					grid[lineId, col].AddController(cellClickHandler); // handle click on checkbox cells
			}
			// Column 0 shows the line number, which is the row index.
			grid[lineId, 0].Value = lineId;

			// parameters
			try {
				grid[lineId, 1].Value = (string)pointData[0]; // point name (0)
				if(!pla) {
					((SourceGrid.Cells.CheckBox)grid[lineId, 2]).Tag = (bool)pointData[1]; // only for onload inactive planimetry but selected control pnts -> onload not active -> reset back to selected control pnt
					pointData[1] = false;
				}
				((SourceGrid.Cells.CheckBox)grid[lineId, 2]).Value = (bool)pointData[1]; // Planimetry (1)
				if(!alt) {
					((SourceGrid.Cells.CheckBox)grid[lineId, 3]).Tag = (bool)pointData[2];
					pointData[2] = false;
				}
				((SourceGrid.Cells.CheckBox)grid[lineId, 3]).Value = (bool)pointData[2]; // Altimetrie (2)
			} catch(Exception) { }
		}

		private void LoadGnssGridLine(int lineId, object[] gnssData) {
			Grid grid = this.gridGnss;
			RowHeaderClickEvent rowHeaderClickHandler = new RowHeaderClickEvent(grid);
			CellClickEvent cellClickHandler = new CellClickEvent(grid, this);
			ValueChangedEvent valueChangedHandler = new ValueChangedEvent(grid, this);
			ToolTipText ttCellEditorGnssNumerical = new ToolTipText();

			for(int col = 0; col < grid.ColumnsCount; col++) {
				grid[lineId, col] = new Cell();
				grid[lineId, col].Editor = GetGnssParameterEditor(col);
				// A session is greyed when measurement files exist but none of them holds any
				// sessions, or when the used-session list is known and does not name this session.
				if((_measuresFiles != null && _measuresFiles.Length > 0 && _measuresSessions.Length == 0) || 
					(_measuresUsedGnssSessionNames != null && !_measuresUsedGnssSessionNames.Contains((string)gnssData[0]))) {
					cellViewsGnss[col].BackColor = Color.Gray;
				} else {
					cellViewsGnss[col].BackColor = Color.White;
				}
				// The prototype view's colour is set before cloning. Each cell gets its own copy,
				// so rows can keep different colours.
				grid[lineId, col].View = (ViewBase)cellViewsGnss[col].Clone();

				// initialize tooltips
				if(col == 6 || col == 9) { // Station hoch
					grid[lineId, col].ToolTipText = MainForm.LangResx.GetString("para_colGnss6ToolTip", MainForm.LangCulture).Replace("\\n", "\n");
				} else if(col > 1) { // sette sigmas
					grid[lineId, col].ToolTipText = MainForm.LangResx.GetString("para_colGnss2ToolTip", MainForm.LangCulture).Replace("\\n", "\n");
				}

				// initialize cell
				// For numeric cells add a handler to check numeric range (rowHeaderClickHandler runs the click/sorting, cellClickHandler is triggered by mouse left click for activation of checkbox)
				if(col == 0)
					grid[lineId, col].AddController(rowHeaderClickHandler); // turns into sort action mode with left mouse click
				else if(col > 1) {
					grid[lineId, col].AddController(ttCellEditorGnssNumerical);
				}
			}
			grid[lineId, 0].Value = lineId;

			// parameters
			try {
				// gnssData is zero-based and holds columns 1 to 10 in order, so it needs at least
				// 10 entries, all strings. Loading stops quietly at the first bad one.
				for(int i = 1; i < 11; i++) {
					grid[lineId, i].Value = (string)gnssData[i - 1];
					if(i > 0) {
						grid[lineId, i].AddController(valueChangedHandler); // checks for reference session is automatically done
					}
					grid[lineId, i].AddController(cellClickHandler); // points to the clicked row (event OnBehaviorChange)
				}
			} catch(Exception) { }
		}

		private void LoadGroupsDistGridLine(int lineId, object[] groupData) {
			Grid grid = this.gridGroupsDist;
			RowHeaderClickEvent rowHeaderClickHandler = new RowHeaderClickEvent(grid);
			CellClickEvent cellClickHandler = new CellClickEvent(grid, this);
			ValueChangedEvent valueChangedHandler = new ValueChangedEvent(grid, this);

			for(int col = 0; col < grid.ColumnsCount; col++) {
				grid[lineId, col] = new Cell();
				grid[lineId, col].Editor = cellEditorsGroupsDist[col];
				grid[lineId, col].View = (ViewBase)cellViewsGroupsDist[col].Clone();

				// initialize cell
				// For numeric cells add a handler to check numeric range (rowHeaderClickHandler runs the click/sorting, cellClickHandler is triggered by mouse left click for activation of checkbox)
				if(col == 0)
					grid[lineId, col].AddController(rowHeaderClickHandler); // handle click on row header
				else
					grid[lineId, col].AddController(cellClickHandler); // handle click on checkbox cells                
			}
			grid[lineId, 0].Value = lineId;

			// parameters
			try {
				grid[lineId, 1].Value = (string)groupData[0];
				// Null group entries leave the cell empty instead of storing a null string.
				if(groupData[1] != null) grid[lineId, 2].Value = (string)groupData[1];
				if(groupData[2] != null) grid[lineId, 3].Value = (string)groupData[2];
				if(groupData[3] != null) grid[lineId, 4].Value = (string)groupData[3];
				// Entries 4 to 6 must be boxed doubles. A failure here is reported through Output,
				// unlike the points and GNSS loaders.
				grid[lineId, 5].Value = (double)groupData[4];
				grid[lineId, 6].Value = (double)groupData[5];
				grid[lineId, 7].Value = (double)groupData[6];
			} catch(Exception ex) {
				Output.WriteError(true, ex.Message, ex.StackTrace);
			}
			// Value change handlers are added to every column only after all values have been
			// assigned.
			for(int col = 0; col < grid.ColumnsCount; col++) {
				grid[lineId, col].AddController(valueChangedHandler);
			}
		}

		/// <summary>
		/// Highlights cells in grid that are currently used
		/// </summary>
		private void HighlightUsedAddConst() {
			// A row count of 1 means only the header row exists.
			if(gridCorrAdd.RowsCount == 1) return;
			// get used Faktoren
			List<string> IdsUsed = new List<string>();
			for(int i = 1; i < gridGroupsDist.RowsCount; i++) {
				// Column 3 of the distance groups holds the addition constant ID. Each distinct ID
				// is collected once.
				if(gridGroupsDist[i, 3] != null && gridGroupsDist[i, 3].Value != null) {
					string id = gridGroupsDist[i, 3].Value.ToString();
					if(!IdsUsed.Contains(id)) IdsUsed.Add(id);
				}
			}
			for(int i = 1; i < gridCorrAdd.RowsCount; i++) {
				Color color = Color.Gray;
				// An addition constant used by any group is shown white and its value cell is
				// cleared. An unused one is greyed, and a blank value becomes 0.0.
				if(gridCorrAdd[i, 1].Value != null && IdsUsed.Contains(gridCorrAdd[i, 1].Value.ToString())) { // column ID
					color = Color.White;
					gridCorrAdd[i, 2].Value = null; // column value
				} else {
					// A value of only whitespace is also treated as blank here.
					if(gridCorrAdd[i, 2].Value == null || gridCorrAdd[i, 2].Value.ToString().Trim() == "") gridCorrAdd[i, 2].Value = 0.0;
				}
				// set color for used or unused
				for(int j = 1; j < gridCorrAdd.ColumnsCount; j++) {
					// The colour is set on each cell's own view, which holds only while those
					// views are not shared between rows.
					gridCorrAdd[i, j].View.BackColor = color;
				}
			}
			gridCorrAdd.Refresh();
		}
		
		/// <summary>
		/// Highlights cells in grid that are currently in use
		/// </summary>
		private void HighlightUsedScaleCorr() {
			if(gridCorrScale.RowsCount == 1) return;
			// get used Faktoren
			List<string> IdsUsed = new List<string>();
			for(int i = 1; i < gridGroupsDist.RowsCount; i++) {
				// Column 4 of the distance groups holds the scale correction ID.
				if(gridGroupsDist[i, 4] != null && gridGroupsDist[i, 4].Value != null) {
					string id = gridGroupsDist[i, 4].Value.ToString();
					if(!IdsUsed.Contains(id)) IdsUsed.Add(id);
				}
			}
			for(int i = 1; i < gridCorrScale.RowsCount; i++) {
				Color color = Color.Gray;
				if(gridCorrScale[i, 1].Value != null && IdsUsed.Contains(gridCorrScale[i, 1].Value.ToString())) { // column ID
					color = Color.White;
					gridCorrScale[i, 2].Value = null; // column value
				} else {
					// Only an empty string counts as blank here. A value of only whitespace is
					// kept.
					if(gridCorrScale[i, 2].Value == null || gridCorrScale[i, 2].Value.ToString().Length == 0) gridCorrScale[i, 2].Value = 0.0;
				}
				// set color for used or unused
				for(int j = 1; j < gridCorrScale.ColumnsCount; j++) {
					gridCorrScale[i, j].View.BackColor = color;
				}
			}
			gridCorrScale.Refresh();
		}
	}
}
