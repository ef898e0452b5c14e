/*
 * Supplies a context menu for SourceGrid grids with reload, copy, add/insert/remove rows, clear,
 * sort and edit items, and routes each click to a public static handler that works on the grid.
 * The control keeps a CtxtMnuGridAdapter, set through SetAdapter, which supplies the target grid,
 * the main form and the callbacks. Most instance handlers and Selection_SelectionChanged
 * dereference that adapter, so SetAdapter must run before the menu opens or a selection event
 * arrives. On every selection change the enabled state of the items is recomputed from the
 * selection and from which adapter callbacks exist. A click is mapped by its item index to a
 * private wrapper, which logs the call and passes the adapter's grid and callback on to the static
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using dortavel.geodesy.geosuite.transformer.Properties;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Models;
using SourceGrid.Selection;
using System.Text;
using DevAge.ComponentModel.Converter;
using DevAge.Drawing;
using System.ComponentModel;
using static dortavel.geodesy.geosuite.transformer.TransformerError;
using System.Linq;

namespace dortavel.geodesy.geosuite.transformer
{
    public partial class ContextMnuGridEdit : UserControl
    {
        #region Properties

        /// <summary>
        /// Static, so one flag governs the info and warning output of every instance; it is passed
        /// as the first argument to Output.WriteInfo and Output.WriteWarning and starts as true.
        /// </summary>
        public static bool Debug { get { return _debug; } set { _debug = value; } }
        private static bool _debug = true;

        #endregion

        #region Private Members

        /// <summary>
        /// Null until SetAdapter is called; the selection handler and every menu event handler read
        /// it without a null check.
        /// </summary>
        private CtxtMnuGridAdapter _adapter;

        #endregion

        #region Constructor

        public ContextMnuGridEdit()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Exposes the designer-built strip so a host can attach it to its grid.
        /// </summary>
        public ContextMenuStrip GetContextMnu() { return _ctxtMnuGrid; }
        public void SetAdapter(CtxtMnuGridAdapter adapter) { _adapter = adapter; }

        /// <summary>
        /// The grid an event comes from: the sender itself, or the grid of the selection that sent it.
        /// </summary>
        public static GridBase GetGridObject(object sender)
        {
            // Any sender that is neither a selection nor a GridBase makes the cast throw
            // InvalidCastException.
            if (sender is SelectionBase)
                return (GridBase)((SelectionBase)sender).Grid;
            return (GridBase)sender;
        }

        /// <summary>
        /// Accepts either a selection or a grid as sender and recomputes which menu items are
        /// enabled from the selection and from the adapter's callbacks.
        /// </summary>
        public void Selection_SelectionChanged(object sender, RangeRegionChangedEventArgs e)
        {
            GridBase grid = GetGridObject(sender);

            SelectionBase selection;
            // When the sender is the grid itself, the cast fails, a warning is logged, and the
            // grid's own selection is used instead.
            try
            {
                selection = (SelectionBase)sender;
            }
            catch(Exception ex)
            {
                Output.WriteWarning(_debug, "ContextMnuGridEdit, Selection_SelectionChanged: " + ex.Message, ex.StackTrace);
                selection = (SelectionBase)grid.Selection;
            }

            // Both index arrays are sorted so that First() is the lowest selected column or row.
            int[] cols = selection.GetSelectionRegion().GetColumnsIndex();
            Array.Sort(cols);

            int[] rows = selection.GetSelectionRegion().GetRowsIndex();
            Array.Sort(rows);

            if (!grid.Selection.IsEmpty())
            {
                // With a selection but no active cell, the method returns before any item state is
                // updated, so the items keep their previous state.
                if (grid.Selection.ActivePosition == Position.Empty)
                    return;

                // A selection that includes header row 0 is treated as starting at the first data
                // row; e.g. with FixedRows = 1, rows {0,1,2} become {1,1,2}.
                if (rows.First() == 0 && !grid.IsEmpty())
                    rows[0] = grid.FixedRows;

                if (grid[grid.Selection.ActivePosition.Row, grid.Selection.ActivePosition.Column] == null)
                {
                    /*Note: if the cells have not been edited, they do not exist and null
                      will be returned -> we cannot get the type. Therefore */
                    object cell = grid[rows.First(), cols.First()];
                    Type type = cell?.GetType();
                }
                else
                {
                    object cell = grid[grid.Selection.ActivePosition.Row, grid.Selection.ActivePosition.Column];
                    Type type = cell.GetType();
                }
            }
            else if (grid.Selection.ActivePosition != Position.Empty && grid[grid.Selection.ActivePosition.Row, grid.Selection.ActivePosition.Column] != null)
            {
                Type type = grid[grid.Selection.ActivePosition.Row, grid.Selection.ActivePosition.Column].GetType();
            }
            
            // This line can only turn Reload off: it stays enabled when a reload callback exists
            // and it was already enabled; otherwise it is disabled. The designer also starts it
            // disabled.
            ctxtMnuGridReload.Enabled = (_adapter.GetCallback_CtxtMnuGridReload_Click() != null && ctxtMnuGridReload.Enabled);
            ctxtMnuGridCopy.Enabled = !grid.IsEmpty();
            ctxtMnuGridRowAdd.Enabled = (!grid.IsEmpty() && _adapter.GetCallback_LoadGridLine() != null);
            // Insert requires whole rows or a single column, rejects a whole-column selection, and
            // needs the line-load callback; CtxtMnuGridRowInsert_Click applies the same row/column
            // rule.
            ctxtMnuGridRowInsert.Enabled = ((grid.FullRowIsSelected() || cols.Length == 1) && !grid.FullColumnIsSelected() && _adapter.GetCallback_LoadGridLine() != null);
            // Depends on the Insert result just computed, so this line must stay after it.
            ctxtMnuGridRowRemove.Enabled = (ctxtMnuGridRowInsert.Enabled && _adapter.GetCallback_CtxtMnuGridRowRemove_Click() != null);
            // Sorting needs more than one selected row; for a full-column selection the non-fixed
            // rows must also exceed one, e.g. 3 rows with FixedRows = 1 gives 3 - 1 = 2, so
            // sorting is enabled.
            ctxtMnuGridSort.Enabled = (rows.Length > 1 && (!grid.FullColumnIsSelected() || rows.Length - grid.FixedRows > 1));
            ctxtMnuGridClear.Enabled = grid.ActiveCellIsEditable() && _adapter.GetCallback_CtxtMnuGridClear_Click() != null && !grid.IsEmpty();
            ctxtMnuGridEdit.Enabled = (grid.ActiveCellIsEditable() && !grid.IsEmpty());
            // The edit item is hidden whenever it is disabled, not just greyed out.
            ctxtMnuGridEdit.Visible = ctxtMnuGridEdit.Enabled;
        }
        /// <summary>
        /// Runs the shared menu update first, then the adapter's optional selection callback with
        /// the resolved grid.
        /// </summary>
        public void SelectionChanged_ModuleSpecified(object sender, RangeRegionChangedEventArgs e)
        {
            GridBase grid = GetGridObject(sender);

            Selection_SelectionChanged(sender, e);

            _adapter.GetCallback_SelectionChanged()?.Invoke(grid, e);
        }

        /// <summary>
        /// Puts the grid object under a custom format and a tab-separated text copy of the selected
        /// cells, or of the whole grid, on the clipboard.
        /// </summary>
        public static void CtxtMnuGridCopy_Click(object sender, EventArgs e)
        {
            GridBase grid = GetGridObject(sender);

            DataObject dataObject = new DataObject();
            dataObject.SetData("GeoSuite\\LNAUS", grid);

            StringBuilder textToClipBoard = new StringBuilder();
            RangeRegion regions = grid.Selection.GetSelectionRegion();
            Position[] vertices = grid.GetVerticesOfCellCollection(grid.GetSelectedCells());
            int startRow;
            int firstColumn;
            int lastRow;
            int lastColumn;

            // The partial range is used only when more than one cell is selected and the selection
            // does not start at row 0 and column 0; any other case copies the whole grid.
            if (vertices != null && grid.GetSelectedCells().ToArray().Length > 1 &&
                (regions.GetColumnsIndex().First() > 0 || regions.GetRowsIndex().First() > 0))
            {
                // When every cell in the bounding range is selected, the region bounds are used;
                // otherwise the two corner positions from GetVerticesOfCellCollection are used.
                // Column 0 is always skipped by raising the first column to 1.
                if (grid.AllCellsInRangeAreSelected(false))
                {
                    startRow = regions.GetRowsIndex().First();
                    firstColumn = regions.GetColumnsIndex().First() > 0 ? regions.GetColumnsIndex().First() : 1;
                    lastRow = regions.GetRowsIndex().Last();
                    lastColumn = regions.GetColumnsIndex().Last();
                }
                else
                {
                    startRow = vertices[0].Row;
                    firstColumn = vertices[0].Column > 0 ? vertices[0].Column : 1;
                    lastRow = vertices[1].Row;
                    lastColumn = vertices[1].Column;
                }
            }
            else
            {
                // Whole-grid copy: row 0 is included, and column 0 is left out.
                startRow = 0;
                firstColumn = 1;
                lastRow = grid.Rows.Count - 1;
                lastColumn = grid.ColumnsCount - 1;
            }

            for (int i = startRow; i <= lastRow; i++)
            {
                for (int j = firstColumn; j <= lastColumn; j++)
                {
                    // StringBuilder.Append(object) writes the cell's ToString(); a null cell adds
                    // nothing but still keeps its tab, so the columns stay aligned.
                    textToClipBoard.Append(grid[i, j]);

                    // Separators go only between cells and between rows, e.g. rows 1–2 by columns
                    // 1–2 give "a\tb\r\nc\td" with no trailing tab or line break.
                    if (j <= lastColumn - 1)
                        textToClipBoard.Append("\t");
                }

                if (i <= lastRow - 1)
                    textToClipBoard.Append("\r\n");
            }

            dataObject.SetData(typeof(string), textToClipBoard.ToString());
            Clipboard.SetDataObject(dataObject);
        }
        /// <summary>
        /// Appends one row at the end, has the callback fill it with one empty string per column,
        /// then scrolls to the row, selects its first non-fixed cell and focuses the grid.
        /// </summary>
        public static void CtxtMnuGridRowAdd_Click(object sender, EventArgs e, CtxtMnuGridAdapter.LoadGridLine_Callback loadGridLine_Callback)
        {
            if (loadGridLine_Callback == null)
            {
                Output.WriteError(true, "CtxtMnuGridRowAdd_Click failure -> undefined delegate loadGridLine_Callback");
                return;
            }

            GridBase grid = GetGridObject(sender);

            // Insert row.
            grid.Rows.Insert(grid.Rows.Count);

            if (loadGridLine_Callback != null)
                loadGridLine_Callback(grid.Rows.Count - 1, GetEmptyDataRecord(grid));

            // Scroll to new inserted row and select it.
            grid.ShowCell(new Position(grid.Rows.Count - 1, grid.FixedColumns), false);
            // The old selection is cleared first, so only the new row's cell ends up selected.
            grid.Selection.ResetSelection(false);
            grid.Selection.SelectCell(new Position(grid.Rows.Count - 1, grid.FixedColumns), true);
            grid.Focus(true);
        }
        /// <summary>
        /// Inserts one new row above each selected row, has the callback fill each new row with
        /// empty strings, optionally renumbers column 0, and selects the first new row.
        /// </summary>
        public static void CtxtMnuGridRowInsert_Click(object sender, EventArgs e, CtxtMnuGridAdapter.LoadGridLine_Callback loadGridLine_Callback)
        {
            if (loadGridLine_Callback == null)
            {
                Output.WriteError(true, "CtxtMnuGridRowInsert_Click failure -> undefined delegate loadGridLine_Callback");
                return;
            }

            GridBase grid = GetGridObject(sender);
            int[] colsIndex = grid.Selection.GetSelectionRegion().GetColumnsIndex();

            if (colsIndex == null) return;
            // Same rule as the Insert enabling: whole rows, or exactly one column.
            if (!grid.FullRowIsSelected() && colsIndex.Length != 1) return;

            grid.SuspendLayout();

            // Walks the row indices from last to first. With ascending indices, each insert
            // therefore lands above rows that are still to be handled and does not move them; e.g.
            // rows {3,4} give new rows at 3 and 5.
            int[] indexAll = grid.Selection.GetSelectionRegion().GetRowsIndex();
            for (int i = indexAll.Length - 1; i >= 0; i--)
            {
                // Insert row.
                grid.Rows.Insert(indexAll[i]);

                if (loadGridLine_Callback != null)
                    loadGridLine_Callback(indexAll[i], GetEmptyDataRecord(grid));
            }

            // The check runs on the row now at the first selected index, after the inserts. When
            // it passes, column 0 is rewritten from that row to the end so each row holds its own
            // index.
            if (FirstColIsNumberSerially(grid, indexAll[0]))
                for (int i = indexAll[0]; i < grid.Rows.Count; i++)
                    grid[i, 0].Value = i.ToString(); // lists in swiss grid start at index 1

            // Pairs with SuspendLayout above so the grid lays out only once after all the inserts.
            grid.ResumeLayout();

            // Insert select new created row(s).
            grid.Selection.ResetSelection(false);
            grid.Selection.SelectCell(new Position(indexAll[0], colsIndex[0]), true);
        }
        /// <summary>
        /// Removes every selected row that is not a header row, lets the optional callback act on
        /// each row before it goes, and then renumbers column 0 when it held serial numbers.
        /// </summary>
        public static void CtxtMnuGridRowRemove_Click(object sender, EventArgs e, CtxtMnuGridAdapter.CtxtMnu_GridRowRemove_Callback ctxtMnuGridRowRemove_Click_Callback)
        {
            GridBase grid = GetGridObject(sender);
            int[] colsIndex = grid.Selection.GetSelectionRegion().GetColumnsIndex();

            if (colsIndex == null) return;
            // Proceeds for full rows (column 0 included) or for a single column; e.g. columns
            // {0,1,2} or {2} pass, while {1,2} returns.
            if (colsIndex.Length == 0 || colsIndex[0] != 0 && colsIndex.Length != 1) return;

            grid.SuspendLayout();

            int[] indexAll = grid.Selection.GetSelectionRegion().GetRowsIndex();
            // Checked before any removal, because removing rows changes what sits at the first
            // selected index.
            bool numberSerially = FirstColIsNumberSerially(grid, indexAll[0]);
            for (int i = indexAll.Length - 1; i >= 0; i--)
            {
                // A row whose column 1 cell is a ColumnHeader is a header row and is kept.
                if(grid[indexAll[i], 1].GetType() != typeof(SourceGrid.Cells.ColumnHeader))
                {
                    // The callback runs before the row is removed, so it still sees the row at
                    // that index.
                    if (ctxtMnuGridRowRemove_Click_Callback != null)
                        ctxtMnuGridRowRemove_Click_Callback(sender, e, indexAll[i]);

                    grid.Rows.Remove(indexAll[i]);
                }
            }

            if (numberSerially)
                for (int i = indexAll[0]; i < grid.Rows.Count; i++)
                    grid[i, 0].Value = i.ToString(); // lists in swiss grid start at index 1

            grid.ResumeLayout();
        }

        /// <summary>
        /// Prefills an input box from one editable cell, then writes the validated input into every
        /// selected editable cell that is not a header and not a checkbox.
        /// </summary>
        public static void CtxtMnuGridEdit_Click(object sender, EventArgs e, MainWindowBase parent, ToolStripMenuItem ctxtMnuCellEdit, CtxtMnuGridAdapter.Cells_OnValueChanged_Callback CellOnValueChanged_Callback)
        {
            GridBase grid = GetGridObject(sender);
            Position rowColIndex = grid.Selection.ActivePosition;

            // Finds the first selected cell that exists, is neither a header nor a checkbox, and
            // is editable; if none matches, the active position stays as the prefill source.
            foreach (Position gridPosition in grid.Selection.GetSelectionRegion().GetCellsPositions())
            {
                if (grid[gridPosition] == null ||
                    grid[gridPosition].GetType() == typeof(SourceGrid.Cells.ColumnHeader) ||
                    grid[gridPosition].GetType() == typeof(RowHeader) ||
                    grid[gridPosition].GetType() == typeof(SourceGrid.Cells.CheckBox))
                    continue;

                
                if (!GridBase.CellIsEditable(grid, gridPosition))
                    continue;

                rowColIndex = gridPosition;
                break;
            }
            if (rowColIndex == Position.Empty)
                return;

            InputBox inputBox = new InputBox(MainWindowBase.TranslateTextUI(parent, "inpu_btnOk"), MainWindowBase.TranslateTextUI(parent, "inpu_btnCancel"));

            string leftPartInputBoxText = grid[rowColIndex].Value.ToString();

            // For a date/time editor, a value whose seconds (characters 6–7 of the time part) are
            // 0 is shown without seconds, e.g. time "14:30:00" becomes "14:30".
            if (grid[rowColIndex].Editor.GetType() == typeof(SourceGrid.Cells.Editors.DateTimePicker))
            {
                string[] tmp = leftPartInputBoxText.Split();
                string date = tmp[0], time = tmp[1];
                if (Int32.Parse(time.Substring(6, 2)) == 0)
                    leftPartInputBoxText = ((DateTime)grid[rowColIndex].Value).ToString("dd.MM.yyyy HH:mm");
            }

            // The translated message has its literal "\n" sequences turned into real line breaks,
            // and the dialog title is the edit item's text with trailing dots removed.
            if (inputBox.ShowDialog(MainWindowBase.TranslateTextUI(parent, "para_msgCellsEdit").Replace("\\n", "\n"), ctxtMnuCellEdit.Text.TrimEnd('.'), leftPartInputBoxText, true, false) == DialogResult.OK)
            {
                object inputBoxText = inputBox.InputText;

                try
                {
                    // The second pass uses the same header, checkbox and editability filters as
                    // the search above.
                    foreach (Position gridPosition in grid.Selection.GetSelectionRegion().GetCellsPositions())
                    {
                        if (grid[gridPosition].GetType() == typeof(SourceGrid.Cells.ColumnHeader) ||
                            grid[gridPosition].GetType() == typeof(RowHeader) ||
                            grid[gridPosition].GetType() == typeof(SourceGrid.Cells.CheckBox))
                            continue;

                        if (!GridBase.CellIsEditable(grid, gridPosition))
                            continue;

                        try
                        {
                            // Numeric editors only validate the input by parsing it with the type
                            // that matches their converter; the stored value stays the raw text.
                            // An editor with any other converter skips the cell.
                            if (grid[gridPosition].Editor.GetType() == typeof(TextBoxNumeric))
                            {
                                if (grid[gridPosition].Editor.TypeConverter.GetType() == typeof(NumberTypeConverter))
                                    Double.Parse(inputBoxText.ToString());
                                else if (grid[gridPosition].Editor.TypeConverter.GetType() == typeof(DoubleConverter))
                                    Double.Parse(inputBoxText.ToString());
                                else if (grid[gridPosition].Editor.TypeConverter.GetType() == typeof(Int16Converter))
                                    Int16.Parse(inputBoxText.ToString());
                                else if (grid[gridPosition].Editor.TypeConverter.GetType() == typeof(Int32Converter))
                                    Int32.Parse(inputBoxText.ToString());
                                else if (grid[gridPosition].Editor.TypeConverter.GetType() == typeof(Int64Converter))
                                    Int64.Parse(inputBoxText.ToString());
                                else
                                    continue;
                            }
                            else if (grid[gridPosition].Editor.GetType() == typeof(SourceGrid.Cells.Editors.DateTimePicker))
                            {
                                // Date input must be exactly two whitespace-separated parts in
                                // fixed positions, "dd.MM.yyyy HH:mm" with optional ":ss"; missing
                                // seconds become 0.
                                string[] tmp = inputBoxText.ToString().Trim().Split();
                                if (tmp.Count() == 1 || tmp.Count() > 2)
                                    throw new Exception("invalid value for type DateTime found -> " + inputBoxText);

                                string date = tmp[0], time = tmp[1];
                                int cellEditDay = Int32.Parse(date.Substring(0, 2));
                                int cellEditMonth = Int32.Parse(date.Substring(3, 2));
                                int cellEditYear = Int32.Parse(date.Substring(6, 4));
                                int cellEditHour = Int32.Parse(time.Substring(0, 2));
                                int cellEditMinute = Int32.Parse(time.Substring(3, 2));
                                int cellEditSecond = (time.Length > 5 ? Int32.Parse(time.Substring(6, 2)) : 0);
                                inputBoxText = new DateTime(cellEditYear, cellEditMonth, cellEditDay, cellEditHour, cellEditMinute, cellEditSecond);
                            }
                            else if (grid[gridPosition].GetType() == typeof(SourceGrid.Cells.CheckBox))
                                continue;
                        }
                        catch (Exception ex)
                        {
                            Output.WriteError(true, ex.Message, ex.StackTrace);
                            continue;
                        }

                        // Non-date editors are treated as text-box editors, and input longer than
                        // their MaxLength skips the cell.
                        if (grid[gridPosition].Editor.GetType() != typeof(SourceGrid.Cells.Editors.DateTimePicker) &&
                            inputBoxText.ToString().Length > ((SourceGrid.Cells.Editors.TextBox)grid[gridPosition].Editor).Control.MaxLength)
                            continue;

                        // Empty input is written only where the editor allows null.
                        if (inputBoxText.ToString().Length > 0 || grid[gridPosition].Editor.AllowNull)
                        {
                            grid[gridPosition].Value = inputBoxText;

                            // A callback that returns false stops the edit for all remaining
                            // cells; earlier cells keep their new values.
                            if (CellOnValueChanged_Callback != null && !CellOnValueChanged_Callback(grid, gridPosition, false))
                                break;

                            // Redraws after each written cell.
                            grid.Refresh();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Output.WriteError(true, ex.Message, ex.StackTrace);
                }
            }
        }

        #region CtxtMnuGridSort

        public static void CtxtMnuGridSortAsc_Click(object sender, EventArgs e)
        {
            CtxtMnuGridSort(sender, e, true);
        }
        public static void CtxtMnuGridSortDesc_Click(object sender, EventArgs e)
        {
            CtxtMnuGridSort(sender, e, false);
        }
        /// <summary>
        /// Sorts the selected data rows across columns 1 to the last column by the first selected
        /// column, then shows the sort direction in that column's header.
        /// </summary>
        public static void CtxtMnuGridSort(object sender, EventArgs e, bool sortAscending)
        {
            try
            {
                GridBase grid = GetGridObject(sender);
                RangeRegion regions = grid.Selection.GetSelectionRegion();

                // With nothing selected, the column just left of the first non-fixed column is
                // selected and used as the sort key.
                if (regions.IsEmpty())
                {
                    grid.Selection.SelectColumn(grid.FixedColumns - 1, true);
                    regions = grid.Selection.GetSelectionRegion();
                }

                List<int> cols = new List<int>(regions.GetColumnsIndex());
                List<int> rows = new List<int>(regions.GetRowsIndex());

                // sort header not allowed -> remove them
                if (rows.First() < grid.FixedRows)
                    rows.Remove(0);

                // no sorting column 0 allowed (unless the grid has row selection only)
                if (grid.FullRowIsSelected() && !FirstColIsNumberSerially(grid, rows[0]))
                    cols[0] = 1;

                // The range starts at column 1, so column 0 never moves with the rows; the key is
                // the lowest selected column.
                grid.SortRangeRows(new Range(rows[0], 1, rows[rows.Count-1], grid.ColumnsCount-1), cols[0], sortAscending, new MultiColumnsComparer());
                
                // Row 0 is cast to ColumnHeader in every column from 1 on; a different cell type
                // there throws, and the catch below logs it.
                for (int i = 1; i < grid.Columns.Count; i++)
                    ((SourceGrid.Cells.ColumnHeader)grid[0, i]).SortStatus = new SortStatus(HeaderSortStyle.None); // remove all indicators

                HeaderSortStyle headerSortStyle;
                if (sortAscending) headerSortStyle = HeaderSortStyle.Ascending;
                else headerSortStyle = HeaderSortStyle.Descending;
                ((SourceGrid.Cells.ColumnHeader)grid[0, cols[0]]).SortStatus = new SortStatus(headerSortStyle); // indicator in sorted column
                grid.Refresh();
            }
            catch (Exception ex)
            {
                // Any failure during selection, sorting or header update is only logged.
                Output.WriteError(true, ex.Message, ex.StackTrace);
            }
        }
        
        #endregion

        /// <summary>
        /// Empties every cell outside the fixed rows and columns through GridBase.ClearCell; the
        /// row count stays the same.
        /// </summary>
        public static void CtxtMnuGridClear_Click(object sender, EventArgs e)
        {
            Grid grid = GetGridObject(sender);

            grid.SuspendLayout();

            for (int i = grid.FixedRows; i < grid.Rows.Count; i++)
            {
                for (int j = grid.FixedColumns; j < grid.ColumnsCount; j++) // skip checkbox column (first column) = grid.FixedColumns-1
                {
                    Position position = new Position(i, j);
                    GridBase.ClearCell(grid, position);
                }
            }

            grid.ResumeLayout();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// One empty string per column, handed to the line-load callback as the contents of a new
        /// row.
        /// </summary>
        private static object[] GetEmptyDataRecord(Grid grid)
        {
            object[] emptyDatatRecord = new object[grid.ColumnsCount];
            for (int i = 0; i < grid.ColumnsCount; i++)
                emptyDatatRecord[i] = "";
            return emptyDatatRecord;
        }
        /// <summary>
        /// True only when column 0 of row lineId holds that row index, as a number or as the text
        /// the renumbering writes, e.g. row 3 holding 3 or "3". Any failure (a null cell, an index
        /// out of range, a text that is no whole number) ends in the catch and yields false, so
        /// renumbering is skipped.
        /// </summary>
        private static bool FirstColIsNumberSerially(Grid grid, object lineId)
        {
            int id, nr;
            try
            {
                id = (int)lineId;
                nr = int.Parse(grid[id, 0].Value.ToString());
            }
            catch (Exception)
            {
                return false;
            }
            return nr == id;
        }

        #endregion

        #region Events

        /// <summary>
        /// Throws NullValueException when the adapter has no opening callback; otherwise that
        /// callback gets the CancelEventArgs and may cancel the opening.
        /// </summary>
        private void _ctxtMnuGrid_Opening(object sender, CancelEventArgs e)
        {
            if (_adapter.GetCallback_CtxtMnuGrid_Opening() == null)
                throw new NullValueException(this, "undefined delegate _ctxtMnuGrid_Opening_Callback in class CtxtMnuGridAdapter");

            _adapter.GetCallback_CtxtMnuGrid_Opening()(sender, e);
        }
        private void _ctxtMnuPointsGrid_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
        }
        /// <summary>
        /// Dispatches a top-level item by its position in _ctxtMnuGrid.Items, so the case numbers
        /// must follow the item order set in InitializeComponent.
        /// </summary>
        private void _ctxtMnuPointsGrid_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.GetType() == typeof(ToolStripSeparator))
                return;

            // Every action works on the adapter's grid, not on the menu that raised the event.
            if (_adapter.GetGrid() == null)
            {
                Output.WriteError(true, "undefined grid object in class ContextMnuGridEdit");
                return;
            }

            ToolStripMenuItem menu = e.ClickedItem as ToolStripMenuItem;
            if (menu != null)
            {
                // Index 10 is the sort item, whose choices arrive through
                // ctxtMnuPointsSort_DropDownItemClicked instead; a new unmatched index throws
                // TransformException.
                switch (_ctxtMnuGrid.Items.IndexOf(menu))
                {
                    case 0: // ctxtMnuGridReload
                        ctxtMnuGridReload_Click(_adapter.GetGrid(), e);
                        break;

                    case 2: // ctxtMnuGridCopy
                        ctxtMnuGridCopy_Click(_adapter.GetGrid(), e);
                        break;

                    case 4: // ctxtMnuGridRowAdd
                        ctxtMnuGridRowAdd_Click(_adapter.GetGrid(), e);
                        break;

                    case 5: // ctxtMnuGridRowInsert
                        ctxtMnuGridRowInsert_Click(_adapter.GetGrid(), e);
                        break;

                    case 6: // ctxtMnuGridRowRemove
                        ctxtMnuGridRowRemove_Click(_adapter.GetGrid(), e);
                        break;

                    case 8: // ctxtMnuGridClear
                        ctxtMnuGridClear_Click(_adapter.GetGrid(), e);
                        break;

                    case 11: // ctxtMnuGridEdit
                        ctxtMnuGridEdit_Click(_adapter.GetGrid(), e);
                        break;

                    case 1:
                    case 3:
                    case 7:
                    case 9:
                    case 10: // separators and sort submenu
                        break;

                    default:
                        throw new TransformException(this, "undefined action for ToolStripMenuItem");
                }
            }
            else
                throw new NullValueException(this, "undefined item in method _ctxtMnuPointsGrid_ItemClicked");
        }

        /// <summary>
        /// Index 0 of the sort submenu sorts ascending and index 1 descending; any other index
        /// throws.
        /// </summary>
        private void ctxtMnuPointsSort_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.GetType() == typeof(ToolStripSeparator))
                return;

            if (_adapter.GetGrid() == null)
            {
                Output.WriteError(true, "undefined grid object in class ContextMnuGridEdit");
                return;
            }

            ToolStripMenuItem menu = e.ClickedItem as ToolStripMenuItem;
            if (menu != null)
            {
                switch (ctxtMnuGridSort.DropDownItems.IndexOf(menu))
                {
                    case 0:
                        ctxtMnuGridSortAsc_Click(_adapter.GetGrid(), e);
                        break;

                    case 1:
                        ctxtMnuGridSortDesc_Click(_adapter.GetGrid(), e);
                        break;

                    default:
                        throw new TransformException(this, "undefined action for DropDownItem");
                }
            }
        }

        /// <summary>
        /// Throws when no reload callback exists; Selection_SelectionChanged disables this item in
        /// that case.
        /// </summary>
        private void ctxtMnuGridReload_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, "call ctxtMnuGridReload_Click(object sender, EventArgs e)");

            if (_adapter.GetCallback_CtxtMnuGridReload_Click() == null)
                throw new NullValueException(this, "undefined delegate _ctxtMnuGridReload_Click_Callback in class CtxtMnuGridAdapter");

            _adapter.GetCallback_CtxtMnuGridReload_Click()(sender, e);
        }
        private void ctxtMnuGridCopy_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, "call ctxtMnuGridCopy_Click(object sender, EventArgs e)");

            ContextMnuGridEdit.CtxtMnuGridCopy_Click(sender, e);
        }

        private void ctxtMnuGridRowAdd_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, "call ctxtMnuGridRowAdd_Click(object sender, EventArgs e)");

            // A null line-load callback makes the static handler log an error and add nothing.
            ContextMnuGridEdit.CtxtMnuGridRowAdd_Click(sender, e, _adapter.GetCallback_LoadGridLine());
        }
        private void ctxtMnuGridRowInsert_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, "call ctxtMnuGridRowInsert_Click(object sender, EventArgs e)");

            ContextMnuGridEdit.CtxtMnuGridRowInsert_Click(sender, e, _adapter.GetCallback_LoadGridLine());
        }
        private void ctxtMnuGridRowRemove_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, "call ctxtMnuGridRowRemove_Click(object sender, EventArgs e)");

            // A null remove callback still removes the rows, just without notifying anyone.
            ContextMnuGridEdit.CtxtMnuGridRowRemove_Click(sender, e, _adapter.GetCallback_CtxtMnuGridRowRemove_Click());
        }

        private void ctxtMnuGridClear_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, "call ctxtMnuGridClear_Click(object sender, EventArgs e)");

            // Unlike the static CtxtMnuGridClear_Click, this item delegates entirely to the
            // adapter's clear callback and throws if it is missing.
            if (_adapter.GetCallback_CtxtMnuGridClear_Click() == null)
                throw new NullValueException(this, "undefined delegate _ctxtMnuGridClear_Click_Callback in class CtxtMnuGridAdapter");

            _adapter.GetCallback_CtxtMnuGridClear_Click()(sender, e);
        }

        private void ctxtMnuGridEdit_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, "call ctxtMnuGridEdit_Click(object sender, EventArgs e)");

            // Passes this control's edit item so its text becomes the dialog title, and the main
            // form for translating the dialog texts.
            ContextMnuGridEdit.CtxtMnuGridEdit_Click(sender, e, _adapter.GetMainForm(), this.ctxtMnuGridEdit, _adapter.GetCallback_CellsOnValueChanged());
        }

        private void ctxtMnuGridSortAsc_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, "call ctxtMnuPointsSortAsc_Click(object sender, EventArgs e)");

            ContextMnuGridEdit.CtxtMnuGridSortAsc_Click(sender, e);
        }
        private void ctxtMnuGridSortDesc_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, "call ctxtMnuPointsSortDesc_Click(object sender, EventArgs e)");

            ContextMnuGridEdit.CtxtMnuGridSortDesc_Click(sender, e);
        }

        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        /// Disposes the designer container, which owns the context menu strip created in
        /// InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The order of AddRange below fixes the indices 0–11 used by
        /// _ctxtMnuPointsGrid_ItemClicked. Reload, Insert, Remove, Clear, Sort and Edit start
        /// disabled until the first selection change.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._ctxtMnuGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxtMnuGridReload = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuGridSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxtMnuGridCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuGridSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxtMnuGridRowAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuGridRowInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuGridRowRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuGridSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxtMnuGridClear = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuGridSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxtMnuGridSort = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuGridSortAsc = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuGridSortDesc = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuGridEdit = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxtMnuGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ctxtMnuGrid
            // 
            this._ctxtMnuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxtMnuGridReload,
            this.ctxtMnuGridSep1,
            this.ctxtMnuGridCopy,
            this.ctxtMnuGridSep2,
            this.ctxtMnuGridRowAdd,
            this.ctxtMnuGridRowInsert,
            this.ctxtMnuGridRowRemove,
            this.ctxtMnuGridSep3,
            this.ctxtMnuGridClear,
            this.ctxtMnuGridSep4,
            this.ctxtMnuGridSort,
            this.ctxtMnuGridEdit});
            this._ctxtMnuGrid.Name = "_ctxtMnuGrid";
            this._ctxtMnuGrid.Size = new System.Drawing.Size(275, 226);
            this._ctxtMnuGrid.Opening += new System.ComponentModel.CancelEventHandler(this._ctxtMnuGrid_Opening);
            this._ctxtMnuGrid.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this._ctxtMnuPointsGrid_Closed);
            this._ctxtMnuGrid.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this._ctxtMnuPointsGrid_ItemClicked);
            // 
            // ctxtMnuGridReload
            // 
            this.ctxtMnuGridReload.Enabled = false;
            this.ctxtMnuGridReload.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.doc_search;
            this.ctxtMnuGridReload.Name = "ctxtMnuGridReload";
            this.ctxtMnuGridReload.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5)));
            this.ctxtMnuGridReload.Size = new System.Drawing.Size(274, 22);
            this.ctxtMnuGridReload.Text = "(Re)load list from file";
            // 
            // ctxtMnuGridSep1
            // 
            this.ctxtMnuGridSep1.Name = "ctxtMnuGridSep1";
            this.ctxtMnuGridSep1.Size = new System.Drawing.Size(271, 6);
            // 
            // ctxtMnuGridCopy
            // 
            this.ctxtMnuGridCopy.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.clipboard_add;
            this.ctxtMnuGridCopy.Name = "ctxtMnuGridCopy";
            this.ctxtMnuGridCopy.Size = new System.Drawing.Size(274, 22);
            this.ctxtMnuGridCopy.Text = "Copy list to clipboard";
            // 
            // ctxtMnuGridSep2
            // 
            this.ctxtMnuGridSep2.Name = "ctxtMnuGridSep2";
            this.ctxtMnuGridSep2.Size = new System.Drawing.Size(271, 6);
            // 
            // ctxtMnuGridRowAdd
            // 
            this.ctxtMnuGridRowAdd.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.doc_line;
            this.ctxtMnuGridRowAdd.Name = "ctxtMnuGridRowAdd";
            this.ctxtMnuGridRowAdd.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.ctxtMnuGridRowAdd.Size = new System.Drawing.Size(274, 22);
            this.ctxtMnuGridRowAdd.Text = "Add new row at the end of the list";
            // 
            // ctxtMnuGridRowInsert
            // 
            this.ctxtMnuGridRowInsert.Enabled = false;
            this.ctxtMnuGridRowInsert.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.doc_line_insert_above;
            this.ctxtMnuGridRowInsert.Name = "ctxtMnuGridRowInsert";
            this.ctxtMnuGridRowInsert.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert)));
            this.ctxtMnuGridRowInsert.Size = new System.Drawing.Size(274, 22);
            this.ctxtMnuGridRowInsert.Text = "Insert row(s) above selection";
            // 
            // ctxtMnuGridRowRemove
            // 
            this.ctxtMnuGridRowRemove.Enabled = false;
            this.ctxtMnuGridRowRemove.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.doc_line_delete;
            this.ctxtMnuGridRowRemove.Name = "ctxtMnuGridRowRemove";
            this.ctxtMnuGridRowRemove.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete)));
            this.ctxtMnuGridRowRemove.Size = new System.Drawing.Size(274, 22);
            this.ctxtMnuGridRowRemove.Text = "Remove selected row(s)";
            // 
            // ctxtMnuGridSep3
            // 
            this.ctxtMnuGridSep3.Name = "ctxtMnuGridSep3";
            this.ctxtMnuGridSep3.Size = new System.Drawing.Size(271, 6);
            // 
            // ctxtMnuGridClear
            // 
            this.ctxtMnuGridClear.Enabled = false;
            this.ctxtMnuGridClear.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.bin_full;
            this.ctxtMnuGridClear.Name = "ctxtMnuGridClear";
            this.ctxtMnuGridClear.Size = new System.Drawing.Size(274, 22);
            this.ctxtMnuGridClear.Text = "Remove all rows (clear all)";
            // 
            // ctxtMnuGridSep4
            // 
            this.ctxtMnuGridSep4.Name = "ctxtMnuGridSep4";
            this.ctxtMnuGridSep4.Size = new System.Drawing.Size(271, 6);
            // 
            // ctxtMnuGridSort
            // 
            this.ctxtMnuGridSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxtMnuGridSortAsc,
            this.ctxtMnuGridSortDesc});
            this.ctxtMnuGridSort.Enabled = false;
            this.ctxtMnuGridSort.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.sort;
            this.ctxtMnuGridSort.Name = "ctxtMnuGridSort";
            this.ctxtMnuGridSort.Size = new System.Drawing.Size(274, 22);
            this.ctxtMnuGridSort.Text = "Sort selection";
            this.ctxtMnuGridSort.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ctxtMnuPointsSort_DropDownItemClicked);
            // 
            // ctxtMnuGridSortAsc
            // 
            this.ctxtMnuGridSortAsc.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.sort_asc;
            this.ctxtMnuGridSortAsc.Name = "ctxtMnuGridSortAsc";
            this.ctxtMnuGridSortAsc.Size = new System.Drawing.Size(136, 22);
            this.ctxtMnuGridSortAsc.Text = "Ascending";
            // 
            // ctxtMnuGridSortDesc
            // 
            this.ctxtMnuGridSortDesc.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.sort_desc;
            this.ctxtMnuGridSortDesc.Name = "ctxtMnuGridSortDesc";
            this.ctxtMnuGridSortDesc.Size = new System.Drawing.Size(136, 22);
            this.ctxtMnuGridSortDesc.Text = "Descending";
            // 
            // ctxtMnuGridEdit
            // 
            this.ctxtMnuGridEdit.Enabled = false;
            this.ctxtMnuGridEdit.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.table_edit;
            this.ctxtMnuGridEdit.Name = "ctxtMnuGridEdit";
            this.ctxtMnuGridEdit.Size = new System.Drawing.Size(274, 22);
            this.ctxtMnuGridEdit.Text = "Edit selected values...";
            // 
            // ContextMnuGridEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ContextMnuGridEdit";
            this._ctxtMnuGrid.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Designer Fields

        private IContainer components;
        /// <summary>
        /// Created with the components container, so disposing the control also disposes the menu.
        /// </summary>
        private ContextMenuStrip _ctxtMnuGrid;
        /// <summary>
        /// The menu items are public, so a host can read or change their state outside
        /// Selection_SelectionChanged.
        /// </summary>
        public ToolStripMenuItem ctxtMnuGridReload;
        public ToolStripSeparator ctxtMnuGridSep1;
        public ToolStripMenuItem ctxtMnuGridCopy;
        public ToolStripSeparator ctxtMnuGridSep2;
        public ToolStripMenuItem ctxtMnuGridRowAdd;
        public ToolStripMenuItem ctxtMnuGridRowInsert;
        public ToolStripMenuItem ctxtMnuGridRowRemove;
        public ToolStripSeparator ctxtMnuGridSep3;
        public ToolStripMenuItem ctxtMnuGridClear;
        public ToolStripSeparator ctxtMnuGridSep4;
        public ToolStripMenuItem ctxtMnuGridSort;
        public ToolStripMenuItem ctxtMnuGridSortAsc;
        public ToolStripMenuItem ctxtMnuGridSortDesc;
        public ToolStripMenuItem ctxtMnuGridEdit;
        
        #endregion
    }
}
