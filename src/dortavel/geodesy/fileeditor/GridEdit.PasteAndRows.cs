/*
 * Implements clipboard paste, cell clearing, cell lookup and focus, and line insertion and removal
 * for the SourceGrid editor that shows the file's lines. Paste reads SourceGrid clipboard data and
 * can insert new file lines first. It then writes each value through the cell's editor, so values
 * the editor rejects are counted instead of stored. The row insert and remove methods go through
 * InsertLine and RemoveLine, record each step in _history, and check each line type's minimum and
 * maximum occurrence with GetLinesCount. They then renumber rows and, when a CAD control is
 * attached, rebuild its layers and redraw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevAge.Drawing;
using SourceGrid.Conditions;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.geosuite;
using System.Resources;
using System.Windows.Forms.VisualStyles;


namespace dortavel.geodesy.fileeditor
{
    /// <summary>
    /// SourceGrid tabular editor for the files
    /// </summary>
    public partial class GridEdit : UserControl
    {
        /// <summary>
        /// The real count of cells in selection if pasting from clipboard
        /// </summary>
        /// <returns></returns>
        private int GetPasteCellsCount()
        {
            // The target is only the active cell when the grid pastes from the active position,
            // otherwise the whole selection.
            SourceGrid.RangeRegion reg = (grid.ClipboardUseOnlyActivePosition) ? new SourceGrid.RangeRegion(grid.Selection.ActivePosition) : grid.Selection.GetSelectionRegion();
            SourceGrid.RangeData rngData = SourceGrid.RangeData.ClipboardGetData();
            // Without SourceGrid data on the clipboard there is nothing to paste, so the count is
            // zero.
            if (rngData == null)
                return 0;
            int[] rows = reg.GetRowsIndex();
            int[] cols = reg.GetColumnsIndex();
            int selSize = rows.Length * cols.Length;
            SourceGrid.PositionCollection colection = reg.GetCellsPositions();
            int pasteCells = 0;
            // Mirrors the four shape cases of PasteFromClipboard. This first one covers a single
            // copied value spread over a multi-cell selection, counting each editable, non-header
            // cell.
            if (rngData.SourceRange.RowsCount == 1 && rngData.SourceRange.ColumnsCount == 1 && selSize > 1)
            {
                foreach (SourceGrid.Position pos in colection)
                {
                    if (grid[pos] != null && grid[pos].GetType() != typeof(SourceGrid.Cells.RowHeader) &&
                        grid[pos].Editor != null && grid[pos].Editor.EnableEdit)
                        pasteCells++;
                }
            }
            else if (rngData.SourceRange.RowsCount == 1 && rngData.SourceRange.ColumnsCount == cols.Length && rows.Length >= 1)
            {
                // A single copied row whose width equals the selection's column count is repeated
                // down every selected row, so each editable cell of the selection counts.
                foreach (int selRow in reg.GetRowsIndex())
                {
                    foreach (int selCol in reg.GetColumnsIndex())
                    {
                        if (grid[selRow, selCol] != null && grid[selRow, selCol].GetType() != typeof(SourceGrid.Cells.RowHeader) &&
                            grid[selRow, selCol].Editor != null && grid[selRow, selCol].Editor.EnableEdit)
                            pasteCells++;
                    }
                }
            }
            else if (rngData.SourceRange.ColumnsCount == 1 && rngData.SourceRange.RowsCount == rows.Length && cols.Length >= 1)
            {
                // A single copied column whose height equals the selected row count is repeated
                // across every selected column.
                foreach (int selCol in reg.GetColumnsIndex())
                {
                    foreach (int selRow in reg.GetRowsIndex())
                    {
                        if (grid[selRow, selCol] != null && grid[selRow, selCol].GetType() != typeof(SourceGrid.Cells.RowHeader) &&
                            grid[selRow, selCol].Editor != null && grid[selRow, selCol].Editor.EnableEdit)
                            pasteCells++;
                    }
                }
            }
            else
            {
                // Any other shape re-selects a block anchored at the first selected cell and sized
                // to the clipboard; e.g. 2x3 data with the first cell at (5,1) selects rows 5-6
                // and columns 1-3. This changes the grid's selection as a side effect.
                SourceGrid.Selection.IGridSelection sel = grid.Selection;
                sel.SelectRange(new SourceGrid.Range(reg.GetCellsPositions()[0].Row, reg.GetCellsPositions()[0].Column,
                    reg.GetCellsPositions()[0].Row + rngData.SourceRange.RowsCount - 1, reg.GetCellsPositions()[0].Column + rngData.SourceRange.ColumnsCount - 1), true);
                // The count is taken from the positions in reg, which was obtained before the new
                // range was selected.
                pasteCells = reg.GetCellsPositions().Count;
            }
            return pasteCells;
        }
        
        /// <summary>
        /// Pastes the clipboard data in grid
        /// </summary>
        /// <param name="insertionMode">Indicates how the paste operation behaves.
        /// True - if will insert new lines and paste the data
        /// False - it only paste the data in grid cells</param>
        public void PasteFromClipboard(bool insertionMode)
        {
            // Layout stays suspended to the end, so the early return after a cancelled dialog must
            // resume it and also close the history group.
            grid.SuspendLayout();
            try // Fixes bug #4578
            {
                // Hidden columns are taken out of the selection so they neither widen the column
                // count nor receive values; any error here is ignored and the paste goes on.
                for (int c = 0; c < grid.ColumnsCount; c++)
                    if (!grid.Columns[c].Visible && grid.Selection.GetSelectionRegion().ContainsColumn(c))
                        grid.Selection.SelectColumn(c, false);
            }
            catch (Exception) { }
            // reg, rows and cols are captured before any lines are inserted, so values are later
            // written to the same grid row indexes, which then hold the newly inserted lines.
            SourceGrid.RangeRegion reg = (grid.ClipboardUseOnlyActivePosition) ? new SourceGrid.RangeRegion(grid.Selection.ActivePosition) : grid.Selection.GetSelectionRegion();
            SourceGrid.RangeData rngData = SourceGrid.RangeData.ClipboardGetData();
            if (rngData == null)
                return;
            int[] rows = reg.GetRowsIndex();
            int[] cols = reg.GetColumnsIndex();
            int selSize = rows.Length * cols.Length;
            SourceGrid.PositionCollection colection = reg.GetCellsPositions();
            int pasteCells = 0;
            bool geosuiteData = false;
            // From here on, inserted lines and written values are recorded in one history group.
            _history.StartGroup();

            // In insertion mode new empty lines are created at the first selected row before any
            // value is pasted into them.
            if (insertionMode)
            {
                FileLineType type = null;
                IDataObject iData = Clipboard.GetDataObject();
                if (iData != null)
                {
                    // Check if the data is copied from a Geosuit's tool - Bug #4848
                    string[] formats = iData.GetFormats();
                    // A clipboard format whose name starts with the GeoSuite\ prefix marks data
                    // from a GeoSuite tool. The number of lines and their types then come from
                    // _copiedLines instead of the clipboard grid.
                    foreach (string f in formats)
                    {
                        if (f.StartsWith("GeoSuite\\"))
                        {
                            geosuiteData = true;
                            break;
                        }
                    }
                }
                if (!geosuiteData)
                {
                    // Set type to default value
                    pasteCells = rngData.SourceRange.RowsCount;

                    string descr = null;
                    int lineType = -1;

                    try
                    {
                        SourceGrid.Position pos = grid.Selection.ActivePosition;
                        int lineIdx = GetFileLineFromGridRow(pos.Row);
                        // The current line's type description preselects the matching entry in the
                        // dialog. If the lookup throws, descr stays null and IndexOf gives -1, so
                        // nothing is preselected.
                        descr = _fileMan.Lines[lineIdx].Type.Description;
                    }
                    catch { }

                    List<string> lstTypes = new List<string>();
                    // Only user-insertable types are offered, sorted alphabetically, so the list
                    // shown and the index passed to the dialog agree.
                    foreach (FileLineType fLt in _fileFmt.LineTypes)
                        if (fLt.InsertableByUser) lstTypes.Add(fLt.Description);
                    lstTypes.Sort();
                    lineType = lstTypes.IndexOf(descr);

                    // With more than one candidate the user picks the type; with exactly one it is
                    // used without asking.
                    if (lstTypes.Count > 1)
                    {
                        InputBox frmList = new InputBox(GridEdit.LangResx.GetString("inpu_btnOk", _culture), GridEdit.LangResx.GetString("inpu_btnCancel", _culture));
                        if (frmList.ShowDialog(GridEdit.LangResx.GetString("inpu_msgPasteInsertLineType", _culture),
                            GridEdit.LangResx.GetString("inpu_msgPasteInsert", _culture),
                            lstTypes.ToArray(), lstTypes.ToArray(), lineType, false) == DialogResult.OK)
                        {
                            type = _fileFmt.GetLineTypeByDescription(frmList.InputKey);
                        }
                        else
                        {
                            // Cancelling leaves the grid untouched, but layout must still be
                            // resumed and the group opened above closed.
                            grid.ResumeLayout();
                            _history.EndGroup();
                            return;
                        }
                    }
                    else
                        type = _fileFmt.GetLineTypeByDescription(lstTypes[0]);
                }
                else
                {
                    // GeoSuite data inserts one line per copied line. The type defaults to that of
                    // the line at the first selected row; if that lookup throws, type stays null.
                    pasteCells = _copiedLines.Count;
                    try
                    {
                        type = _fileFmt.GetLineTypeByDescription(GetFileLineTypeDescr(GetFileLineFromGridRow(rows[0])));
                    }
                    catch (Exception)
                    {

                    }                    
                }

                // Every new line is inserted at this same grid row.
                int firstRowIdx = rows[0];
                // Lines are inserted from last to first, each at firstRowIdx, so each insert
                // pushes the earlier ones down. With three lines, index 2 goes in first and ends
                // at firstRowIdx+2, while index 0 ends on top and is the only call passing true.
                for (int i = pasteCells - 1; i >= 0; i--)
                {
                    _history.AddOperation(new GridHistory.HistoryOperation(GridHistory.HistoryOperationType.InsertRow, null, GetFileLineFromGridRow(firstRowIdx), 0, grid.Selection.GetSelectionRegion(), selSize + i + 1));
                    // When the copied lines came from a format with the same name, each new line
                    // takes the type of its copied counterpart, which the reverse order keeps
                    // aligned by index.
                    if (geosuiteData && _fileFmt.Name.CompareTo(_copiedFormat.Name) == 0)
                        type = _copiedLines[i].Type;
                    InsertLine(firstRowIdx, new FileLine(ref type), (i == 0) ? true : false, false);
                }
            }
            // errs counts values that a cell's editor rejects; those cells keep their old value.
            int errs = 0;
            // Case one: a single copied value goes into every editable, visible, non-header cell
            // of a multi-cell selection.
            if (rngData.SourceRange.RowsCount == 1 && rngData.SourceRange.ColumnsCount == 1 && selSize > 1)
            {
                foreach (SourceGrid.Position pos in colection)
                {
                    if (grid[pos] != null && grid[pos].GetType() != typeof(SourceGrid.Cells.RowHeader) &&
                        grid[pos].Editor != null && grid[pos].Editor.EnableEdit && grid.Columns[pos.Column].Visible)
                    {
                        if (grid[pos].Editor.IsValidObject(rngData.SourceValues[0, 0]))
                            grid[pos].Value = grid[pos].Editor.ObjectToValue(rngData.SourceValues[0, 0]);
                        else
                            errs++;
                    }
                }
            }
            else if (rngData.SourceRange.RowsCount == 1 && rngData.SourceRange.ColumnsCount == cols.Length && rows.Length >= 1)
            {
                // Case two: the copied row is pasted into each selected row. valCol advances for
                // every selected column, so the selection's k-th column always gets value k.
                foreach (int selRow in reg.GetRowsIndex())
                {
                    int valCol = 0;
                    foreach (int selCol in reg.GetColumnsIndex())
                    {
                        if (grid[selRow, selCol] != null && grid[selRow, selCol].GetType() != typeof(SourceGrid.Cells.RowHeader) &&
                            grid[selRow, selCol].Editor != null && grid[selRow, selCol].Editor.EnableEdit && grid.Columns[selCol].Visible)
                        {
                            if (grid[selRow, selCol].Editor.IsValidObject(rngData.SourceValues[0, valCol]))
                                grid[selRow, selCol].Value = grid[selRow, selCol].Editor.ObjectToValue(rngData.SourceValues[0, valCol]);
                            else
                                errs++;
                        }
                        valCol++;
                    }
                }
            }
            else if (rngData.SourceRange.ColumnsCount == 1 && rngData.SourceRange.RowsCount == rows.Length && cols.Length >= 1)
            {
                // Case three: the copied column is pasted into each selected column, with valRow
                // stepping once per selected row.
                foreach (int selCol in reg.GetColumnsIndex())
                {
                    int valRow = 0;
                    foreach (int selRow in reg.GetRowsIndex())
                    {
                        if (grid[selRow, selCol] != null && grid[selRow, selCol].GetType() != typeof(SourceGrid.Cells.RowHeader) &&
                            grid[selRow, selCol].Editor != null && grid[selRow, selCol].Editor.EnableEdit && grid.Columns[selCol].Visible)
                        {
                            if (grid[selRow, selCol].Editor.IsValidObject(rngData.SourceValues[valRow, 0]))
                                grid[selRow, selCol].Value = grid[selRow, selCol].Editor.ObjectToValue(rngData.SourceValues[valRow, 0]);
                            else
                                errs++;
                        }
                        valRow++;
                    }
                }
            }
            else
            {
                // Any other shape: the selection is reset to a block the size of the clipboard
                // data, starting at the first selected cell.
                int firstCol = colection[0].Column;
                int lastCol = colection[0].Column + rngData.SourceRange.ColumnsCount - 1;
                try
                {
                    // Each hidden column inside the block widens it by one, and the loop bound
                    // moves with lastCol, so hidden columns in the added part count too. E.g. 3
                    // copied columns from column 2 give 2..4, and a hidden column 3 makes it 2..5.
                    // Running past the last column throws, which ends the widening.
                    for (int c = firstCol; c <= lastCol; c++)
                        if (!grid.Columns[c].Visible)
                            lastCol++;
                }
                catch (Exception) { }
                // For GeoSuite data inserted as new lines, a block whose width equals the copied
                // column count is moved to start at column 0; e.g. firstCol 1, lastCol 4 and 3
                // copied columns become 0..3.
                if (insertionMode && geosuiteData)
                {
                    if (rngData.SourceRange.ColumnsCount == lastCol - firstCol)
                    {
                        lastCol -= firstCol;
                        firstCol = 0;
                    }   
                }
                SourceGrid.Selection.IGridSelection sel = grid.Selection;
                sel.SelectRange(new SourceGrid.Range(colection[0].Row, firstCol, colection[0].Row + rngData.SourceRange.RowsCount - 1, lastCol), true);
                grid.Selection.FocusFirstCell(false);
                // PasteDataToSelection walks the new selection and sets errs itself.
                PasteDataToSelection(rngData,out errs);
            }
            grid.ResumeLayout();
            _history.EndGroup();
            if (_cadControl != null)
                _cadControl.Redraw();
            // Reports how many values were rejected, with the count put in place of {COUNT}.
            // Choosing Cancel calls History.Undo after the group has been closed.
            if (errs > 0)
            {
                if (MessageBox.Show(GridEdit.LangResx.GetString("grid_msgPasteTypeError", _culture).Replace("{COUNT}", errs.ToString()),
                    GridEdit.LangResx.GetString("grid_msgPaste", _culture),
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                    History.Undo();
            }
        }

        /// <summary>
        /// Pastes the clipboard data in grid selection
        /// </summary>
        /// <param name="errorsCount">Output: The number of errors encountered in pasting operation</param>
        /// <param name="rngData">Clipbpoard data to paste</param>
        private void PasteDataToSelection(SourceGrid.RangeData rngData, out int errorsCount)
        {
            errorsCount = 0;
            // Selected cells map to clipboard values by offset. valRow grows with every selected
            // row, but valCol only with visible columns, so hidden columns take no value; e.g.
            // columns 2..5 with column 3 hidden map 2, 4 and 5 to values 0, 1 and 2.
            SourceGrid.RangeRegion selRegion = grid.Selection.GetSelectionRegion();
            int valRow = 0;
            foreach (int selRow in selRegion.GetRowsIndex())
            {
                int valCol = 0;
                foreach (int selCol in selRegion.GetColumnsIndex())
                {
                    if (grid.Columns[selCol].Visible)
                    {
                        // Any failure, such as an index past the clipboard array when the
                        // selection is larger than the data, is swallowed and that cell is
                        // skipped.
                        try
                        {
                            if (grid[selRow, selCol] != null && grid[selRow, selCol].GetType() != typeof(SourceGrid.Cells.RowHeader) &&
                                grid[selRow, selCol].Editor != null && grid[selRow, selCol].Editor.EnableEdit)
                            {
                                // Values the editor rejects are counted, not written.
                                if (grid[selRow, selCol].Editor.IsValidObject(rngData.SourceValues[valRow, valCol]))
                                    grid[selRow, selCol].Value = grid[selRow, selCol].Editor.ObjectToValue(rngData.SourceValues[valRow, valCol]);
                                else
                                    errorsCount++;
                            }
                        }
                        catch (Exception)
                        {

                        }
                        valCol++;
                    }
                }
                valRow++;
            }
        }

        /// <summary>
        /// Gets the size of the data in clipboard that is compatible with the selection
        /// </summary>
        /// <param name="rngData">The data in clipboard</param>
        /// <returns>The number of compatible cells</returns>
        private int GetPasteDataSize(SourceGrid.RangeData rngData)
        {
            // Walks the selection with the same mapping as PasteDataToSelection, but only counts
            // cells whose editor would accept their mapped value. The result tells how many cells
            // such a paste would fill.
            int count = 0;
            SourceGrid.RangeRegion selRegion = grid.Selection.GetSelectionRegion();
            int valRow = 0;
            foreach (int selRow in selRegion.GetRowsIndex())
            {
                int valCol = 0;
                foreach (int selCol in selRegion.GetColumnsIndex())
                {
                    if (grid.Columns[selCol].Visible)
                    {
                        // Out-of-range clipboard indexes and any other error simply leave that
                        // cell uncounted.
                        try
                        {
                            if (grid[selRow, selCol] != null && grid[selRow, selCol].GetType() != typeof(SourceGrid.Cells.RowHeader) &&
                                grid[selRow, selCol].Editor != null && grid[selRow, selCol].Editor.EnableEdit &&
                                grid[selRow, selCol].Editor.IsValidObject(rngData.SourceValues[valRow, valCol]))
                                count++;
                        }
                        catch (Exception)
                        {

                        }
                        valCol++;
                    }
                }
                valRow++;
            }
            return count;
        }

        /// <summary>
        /// Deletes the data that is currently selected in grid
        /// </summary>
        public void DeleteSelection()
        {
            SourceGrid.RangeRegion reg = grid.Selection.GetSelectionRegion();
            SourceGrid.PositionCollection colection = reg.GetCellsPositions();
            // The group makes clearing many cells a single history step.
            _history.StartGroup();
            // Only editable cells whose editor allows null are cleared; row and column headers and
            // cells that may not be empty keep their values.
            foreach (SourceGrid.Position pos in colection)
                if (grid[pos.Row, pos.Column] != null && grid[pos.Row, pos.Column].GetType() != typeof(SourceGrid.Cells.RowHeader) &&
                    grid[pos.Row, pos.Column].GetType() != typeof(SourceGrid.Cells.ColumnHeader) && 
                    grid[pos.Row, pos.Column].Editor != null && grid[pos.Row, pos.Column].Editor.EnableEdit &&
                    grid[pos.Row, pos.Column].Editor.AllowNull)
                    grid[pos.Row, pos.Column].Value = null;
            _history.EndGroup();
        }

        /// <summary>
        /// Gets the currently selected grid cell
        /// </summary>
        /// <param name="row">target grid cell row</param>
        /// <param name="col">target grid cell colsumn</param>
        /// <returns>null if cell is not found otherwise a GridCellEventArgs object</returns>
        public GridCellEventArgs GetCell(int row, int col)
        {
            // Returns null when the position is past the grid, holds no cell, or its column maps
            // to no attribute of the line's type.
            if (row < grid.RowsCount && col < grid.ColumnsCount && grid[row, col] != null)
            {
                // Column 0 holds the 1-based line number, so a row showing 5 maps to
                // _fileMan.Lines[4].
                int lineIdx = (int)grid[row, 0].Value - 1;
                int attrIdx = GetFileAttrIndexFromGridColumn(row, col);
                FileLine line = _fileMan.Lines[lineIdx];
                if (attrIdx > -1 && attrIdx < line.Type.Attributes.Count)
                {
                    // The line's Ident attribute names the line when present; otherwise the shown
                    // line number text is used.
                    object ident = line.GetAttributeByKey(KeyAttribute.Ident, false);
                    if (ident == null)
                        ident = grid[row, 0].Value.ToString();
                    object col_name = line.Type.Attributes[attrIdx].Description;
                    return new GridCellEventArgs(row, col, ident.ToString(), 
                        col_name.ToString(), line.Type.Description,
                        lineIdx, grid[row, col].Value);
                }
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Gets the active cell properties from grid
        /// </summary>
        public GridCellEventArgs GetFocusedCell()
        {
            // Same lookup as GetCell, applied to the active position; with no active cell
            // (Position.Empty) the result is null.
            SourceGrid.Position pos = grid.Selection.ActivePosition;
            if (pos != SourceGrid.Position.Empty)
            {
                int lineIdx = (int)grid[pos.Row, 0].Value - 1;
                int attrIdx = GetFileAttrIndexFromGridColumn(pos.Row, pos.Column);
                FileLine line = _fileMan.Lines[lineIdx];
                if (attrIdx > -1 && attrIdx < line.Type.Attributes.Count)
                {
                    object ident = line.GetAttributeByKey(KeyAttribute.Ident, false);
                    if (ident == null)
                        ident = grid[pos.Row, 0].Value.ToString();
                    object col_name = line.Type.Attributes[attrIdx].Description;
                    return new GridCellEventArgs(pos.Row, pos.Column, ident.ToString(), 
                        col_name.ToString(), line.Type.Description,
                        lineIdx, grid[pos.Row, pos.Column].Value);
                }
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Sets a cell current (focused)
        /// </summary>
        /// <param name="row">target grid cell row</param>
        /// <param name="col">target grid cell column</param>
        public void SetFocusedCell(int row, int col)
        {
            try
            {
                // An out-of-range position throws on purpose so that it, like any failure of
                // Focus, falls back to focusing the first cell.
                if (row < 0 || row > grid.RowsCount - 1 || col < 0 || col > grid.ColumnsCount - 1)
                    throw new Exception();
                grid.Selection.Focus(new SourceGrid.Position(row, col), false);
            }
            catch (Exception)
            {
                grid.Selection.FocusFirstCell(false);
            }
        }

        /// <summary>
        /// For ReadOnly contained grid. Sets in read or write mode the fileEditor.
        /// </summary>
        /// <param name="readOnly">True if readOnly, False if not</param>
        public void SetReadOnly(bool readOnly)
        {
            // Editing is switched for the grid as a whole; cell editors keep their own EnableEdit
            // flags, which the paste and delete methods check.
            grid.EnableEdit = !readOnly;
        }

        /// <summary>
        /// Gets the number of lines (rows) in unfixed area of the grid
        /// </summary>
        /// <returns>The count</returns>
        public int GetNotFixedRowsCount()
        {
            // Fixed rows sit at the top of the grid, so this is the count of rows below them.
            return grid.RowsCount - grid.FixedRows;
        }

        /// <summary>
        /// Gets the number of lines (rows) in fixed area of the grid
        /// </summary>
        /// <returns>The count</returns>
        public int GetFixedRowsCount()
        {
            return grid.FixedRows;
        }

        void grid_GotFocus(object sender, EventArgs e)
        {
            // Passes the inner grid's focus change to this control's own OnGotFocus, so the
            // control's GotFocus event fires when the grid gains focus.
            base.OnGotFocus(e);
        }

        void grid_LostFocus(object sender, EventArgs e)
        {
            // Likewise raises this control's LostFocus event when the inner grid loses focus.
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Gets the count of file lines of the specified type (from the grid)
        /// </summary>
        /// <param name="lineType"></param>
        /// <param name="max">maximum iteration</param>
        /// <returns></returns>
        private int GetLinesCount(FileLineType lineType, int max)
        {
            // Counts lines whose type is lineType, compared with ==, and stops once max is
            // reached, so occurrence checks need not scan the whole file. E.g. max 3 stops at the
            // third match; with max Int32.MaxValue every line is scanned.
            int count = 0;
            for (int i = 0; i < _fileMan.Lines.Count; i++)
            {
                if (_fileMan.Lines[i].Type == lineType)
                    count++;
                if (count >= max)
                    break;
            }
            return count;
        }

        /// <summary>
        /// Inserts a row (line) in grid with an empty FileLine
        /// </summary>
        /// <param name="rows">the selected rows for which the method is called (from DataGridViewEx solution explorer)</param>
        /// <param name="insertBelow">Insert the new line below the selection</param>
        /// <param name="lineTypeDescr">The FileLineType</param>
        public void InsertRows(int[] rows, bool insertBelow, string lineTypeDescr)
        {
            if (rows.Length == 0)
                return;
            Cursor.Current = Cursors.WaitCursor;
            grid.SuspendLayout();

            bool removedOrInsertedOnlyOne = false;
            // If the rows are contiguous, every new line goes at rows[0] + rowOffset and the block grows
            // in place; otherwise one line goes at each selected row.
            for (int i = 1; i < rows.Length; i++)
            {
                if (rows[i - 1] + 1 != rows[i])
                {
                    removedOrInsertedOnlyOne = true;
                    break;
                }
            }
            // Inserting below moves each target one row down.
            int rowOffset = 0;
            if (insertBelow)
                rowOffset = 1;
            // A description that matches no type falls back to the format's main line type.
            FileLineType fType = _fileFmt.GetLineTypeByDescription(lineTypeDescr);
            if (fType == null)
                fType = _fileFmt.GetMainLineType();
            // currentIdx starts as the existing count of this type, capped at its maximum, and
            // grows by one per insert. E.g. with maximum 5 and 4 existing lines, the first insert
            // passes and the second is refused.
            int currentIdx = GetLinesCount(fType, fType.MaximumOccurence);
            int count = 0;
            // Rows are handled from last to first so that, for ascending indexes, inserting at a
            // later row does not shift the earlier targets.
            for (int i = rows.Length - 1; i >= 0; i--)
            {
                // Check if is possible to add a line of this type (check for MaximumOccurrence)
                if (fType.MaximumOccurence < Int32.MaxValue && currentIdx + 1 > fType.MaximumOccurence)
                {
                    MessageBox.Show(GridEdit.LangResx.GetString("grid_msgInsertOccurenceError", _culture).Replace("{NUMBER}", fType.MaximumOccurence.ToString()).Replace("{TYPE}", lineTypeDescr),
                        GridEdit.LangResx.GetString("grid_msgLineType", _culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // If some lines were already inserted, the loop only stops and the finishing
                    // steps below still run; if none were, layout is resumed and the method
                    // returns at once.
                    if (count != 0)
                        break;
                    grid.ResumeLayout();
                    grid.Refresh();
                    Cursor.Current = Cursors.Default;
                    return;
                }
                currentIdx++;
                count++;

                // Create history object
                FileLine nFl = null;
                if (fType != null)
                    nFl = new FileLine(ref fType);
                GridHistory.HistoryOperation operation = new GridHistory.HistoryOperation(GridHistory.HistoryOperationType.InsertRow, nFl.Copy(),
                    GetFileLineFromGridRow(rows[i] + rowOffset), 0, grid.Selection.GetSelectionRegion(), rows.Length - count);
                // Each insert is recorded before InsertLine runs, keyed by the file line index at
                // the target row.
                _history.AddOperation(operation);
                // With non-contiguous rows, each gets one line at its own position. A contiguous
                // block gets all new lines at rows[0] + rowOffset; e.g. rows 3, 4 and 5 inserting
                // above put three lines at row 3.
                if (removedOrInsertedOnlyOne)
                {
                    InsertLine(rows[i] + rowOffset, nFl, false, false);
                    OnRowInserted(new GridRowEventArgs(rows[i] + rowOffset, fType.Description));
                }
                else
                {
                    InsertLine(rows[0] + rowOffset, nFl, false, false);
                    OnRowInserted(new GridRowEventArgs(rows[0] + rowOffset, fType.Description));
                }
            }
            // Line numbers are renumbered from rows[0] - 1 + rowOffset, the row just before the
            // first insertion point.
            RenumberRows(rows[0] - 1 + rowOffset);
            grid.ResumeLayout();
            grid.Refresh();
            // After inserting one line below a single selected cell, focus moves down one row to
            // the new line, if that row exists.
            if (rows.Length == 1 && insertBelow && grid.Selection.GetSelectionRegion().GetCellsPositions().Count == 1)
            {
                if (grid.Selection.ActivePosition.Row + 1 < grid.RowsCount)
                    grid.Selection.Focus(new SourceGrid.Position(grid.Selection.ActivePosition.Row + 1, grid.Selection.ActivePosition.Column), true);
            }
            if (_cadControl != null)
            {
                // When a CAD view is attached, its layers are rebuilt from the file lines and
                // redrawn so the drawing matches the grid.
                drawing.Layer[] layers = GetCadLayers(false);
                AddFileLinesToCad(layers,true);
                _cadControl.Redraw();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Inserts rows in grid based on the specified values
        /// </summary>
        /// <param name="values">Types and values that must be inserted in grid</param>
        public void AddPointObjects(Dictionary<KeyAttribute, object>[] values)
        {
            if (values == null || values.Length == 0)
                return;
            Cursor.Current = Cursors.WaitCursor;
            grid.SuspendLayout();
            // Only types whose content is one of the listed coordinate kinds are candidates, and
            // one type is used for every point.
            FileLineType[] fType = _fileFmt.GetLineTypesByContent(true,
                new FileLineType.LineContentType[] { FileLineType.LineContentType.CoordPK,
                    FileLineType.LineContentType.CoordPE, FileLineType.LineContentType.CoordEN, 
                    FileLineType.LineContentType.CoordED, FileLineType.LineContentType.Coord3D });
            if (fType == null || fType.Length == 0)
                return;
            // Get the first insertable type that contains coordinates
            FileLineType flType = fType[0];
            // Same cap scheme as InsertRows: the existing count, capped at the maximum, plus one
            // per point added.
            int currentIdx = GetLinesCount(flType, flType.MaximumOccurence);

            // INSER FILE LINES IN DATAGRIDVIEW
            _history.StartGroup();
            int count = 0;
            for (int i = 0; i < values.Length; i++)
            {
                // Check if is possible to add a line of this type (check for MaximumOccurrence)
                if (flType.MaximumOccurence < Int32.MaxValue && currentIdx + 1 > flType.MaximumOccurence)
                {
                    MessageBox.Show(GridEdit.LangResx.GetString("grid_msgInsertOccurenceError", _culture).Replace("{NUMBER}", flType.MaximumOccurence.ToString()).Replace("{TYPE}", flType.Description),
                        GridEdit.LangResx.GetString("grid_msgLineType", _culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // As in InsertRows, once some points were added the loop only stops, and the
                    // group is closed normally below.
                    if (count != 0)
                        break;
                    _history.EndGroup();
                    grid.ResumeLayout();
                    grid.Refresh();
                    Cursor.Current = Cursors.Default;
                    return;
                }
                currentIdx++;
                count++;

                FileLine nFl = null;
                nFl = new FileLine(ref flType);
                // Each dictionary entry sets the attribute with that key on the new line.
                foreach (KeyValuePair<KeyAttribute, object> pair in values[i])
                {
                    FileAttribute fAttr = flType.GetAttributeByKey(pair.Key);
                    nFl.SetAttributeByKey(pair.Key, pair.Value);
                }
                GridHistory.HistoryOperation operation = new GridHistory.HistoryOperation(GridHistory.HistoryOperationType.InsertRow, nFl.Copy(),
                    GetFileLineFromGridRow(grid.RowsCount + 1), 0, grid.Selection.GetSelectionRegion(), values.Length - count);
                _history.AddOperation(operation);
                // Points are appended at the end of the grid in the order given.
                InsertLine(grid.RowsCount, nFl, false, false);
                OnRowInserted(new GridRowEventArgs(grid.RowsCount, flType.Description));
            }
            _history.EndGroup();
            // Renumbering starts from the current last row.
            RenumberRows(grid.RowsCount);
            grid.ResumeLayout();
            grid.Refresh();
            if (_cadControl != null)
            {
                drawing.Layer[] layers = GetCadLayers(false);
                AddFileLinesToCad(layers, true);
                _cadControl.Redraw();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Removes line from grid (delete operation)
        /// </summary>
        /// <param name="rows">The selected rows</param>
        public void RemoveRows(int[] rows)
        {
            if (rows.Length == 0)
                return;
            Cursor.Current = Cursors.WaitCursor;
            grid.SuspendLayout();

            // Remove the row witch is HEADER !!!!
            List<int> lstRows = new List<int>();
            // Rows whose first cell is a column header are dropped, so header rows are never
            // removed.
            for (int i = 0; i < rows.Length; i++)
            {
                if (grid[rows[i], 0] != null && grid[rows[i], 0].GetType() != typeof(SourceGrid.Cells.ColumnHeader))
                    lstRows.Add(rows[i]);
            }
            rows = lstRows.ToArray();

            _history.StartGroup();
            // Get the file lines
            int[] lineIdx = new int[rows.Length];

            // Working from the last entry means that, for ascending rows, each removal leaves the
            // indexes of the rows still to be removed unchanged.
            for (int i = rows.Length - 1; i >= 0; i--)
            {
                int linenr = GetFileLineFromGridRow(rows[i]);
                lineIdx[i] = linenr;
                FileLine fLine = _fileMan.Lines[linenr];
                // Removal is refused when it would leave fewer lines of the type than its minimum.
                // E.g. minimum 2 with 2 lines counts 2, and 2 - 1 < 2 refuses, while 3 lines give
                // 3 - 1 = 2 and allow it; counting stops at minimum + 1 because more is never
                // needed.
                if (fLine.Type.MinimumOccurence > 0 && GetLinesCount(fLine.Type, fLine.Type.MinimumOccurence + 1) - 1 < fLine.Type.MinimumOccurence)
                {
                    MessageBox.Show(GridEdit.LangResx.GetString("grid_msgRemoveOccurenceError", _culture).Replace("{NUMBER}", fLine.Type.MinimumOccurence.ToString()).Replace("{TYPE}", fLine.Type.Description),
                        GridEdit.LangResx.GetString("grid_msgLineType", _culture),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (i != rows.Length)
                        break;
                    _history.EndGroup();
                    grid.Refresh();
                    grid.ResumeLayout();
                    Cursor.Current = Cursors.Default;
                    return;
                }

                // Create the history object
                // save state to history
                GridHistory.HistoryOperation operation = new GridHistory.HistoryOperation(GridHistory.HistoryOperationType.RemoveRow, fLine.Copy(),
                    GetFileLineFromGridRow(rows[i]), 0, grid.Selection.GetSelectionRegion());
                _history.AddOperation(operation);
                // Listeners are told before RemoveLine runs, while the row still exists.
                OnRowRemoved(new GridRowEventArgs(rows[i], fLine.Type.Description));
                RemoveLine(rows[i], false);

            }
            _history.EndGroup();
            // Rows are renumbered from the one above the first removed row, and focus then returns
            // to the first cell.
            if (rows.Length > 0)
                RenumberRows(rows[0] - 1);
            grid.Refresh();
            grid.ResumeLayout();
            grid.Selection.FocusFirstCell(false);
            if (_cadControl != null)
            {
                drawing.Layer[] layers = GetCadLayers(false);
                AddFileLinesToCad(layers, true);
                _cadControl.Redraw();
            }
            Cursor.Current = Cursors.Default;
        }
    }
}
