/*
 * Adds SourceGrid controllers that turn clicks on row headers, column headers and ordinary cells
 * into whole-row or column-block selections with Ctrl/Shift handling, a fixed cell that can be
 * edited, and the event-argument types the editor raises. The controllers share state on the
 * owning GridEdit: _firstRowSelected and _firstColumnSelected hold the anchor for Shift ranges,
 * and blockSelectionChangeEvent is held true while a selection is rebuilt in bulk. Plain mouse-ups
 * record the anchor row and later Shift-clicks read it. SelectionEventArgs reduces a grid's
 * selection to sorted rows, columns, cell points and flags that say whether sorting by the
 * selection applies.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Views;
using SourceGrid;
using SourceGrid.Cells;
using dortavel.geodesy.reframe;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.fileeditor.formats;
using Point = System.Drawing.Point;
using Cell = SourceGrid.Cells.Cell;
using ColumnHeader = SourceGrid.Cells.ColumnHeader;
using RowHeader = SourceGrid.Cells.RowHeader;

using System.Collections;



namespace dortavel.geodesy.fileeditor
{
    public partial class GridEdit : UserControl
    {
        #region custom editors & models

        #region custom editors (overwriting some existing editors)

        
        private partial class CellClickEvent : ControllerBase
        { 
            public override void OnMouseUp(CellContext sender, System.Windows.Forms.MouseEventArgs e)
            {
                // The modifier tests use exact equality, so holding Ctrl and Shift together sets
                // neither flag and the click counts as a plain one.
                bool ctrlPressed = ((Keys.Control == Control.ModifierKeys) || (Keys.ControlKey == Control.ModifierKeys));
                bool shiftPressed = ((Keys.Shift == Control.ModifierKeys) || (Keys.ShiftKey == Control.ModifierKeys));

                if (!ctrlPressed && !shiftPressed)
                {
                    // The cast expects the SourceGrid control to sit directly inside a GridEdit.
                    GridEdit grid = (GridEdit)sender.Grid.Parent;
                    grid._firstRowSelected = sender.Position.Row;        // to set the startRow for range select
                }

            }

            public override void OnFocusLeaving(CellContext sender, System.ComponentModel.CancelEventArgs e)
            {
            }
        }

        private class RowHeaderClickEvent : ControllerBase
        {
            private GridEdit _gridControl;

            public RowHeaderClickEvent(GridEdit gridControl)
            {
                _gridControl = gridControl;
            }

            public override void OnClick(CellContext sender, EventArgs e)
            {
                // The flag stays true for the whole rebuild below, through the reset and the row
                // loop, and is cleared only after the last row is selected.
                _gridControl.blockSelectionChangeEvent = true;
                sender.Grid.SuspendLayout();

                base.OnClick(sender, e);
           
                bool ctrlPressed = ((Keys.Control == Control.ModifierKeys) || (Keys.ControlKey == Control.ModifierKeys));
                bool shiftPressed = ((Keys.Shift == Control.ModifierKeys) || (Keys.ShiftKey == Control.ModifierKeys));

                // The selected rows are copied before any reset, so a Ctrl-click can still tell
                // whether the clicked row was selected beforehand.
                List<int> selectedRows = new List<int>(sender.Grid.Selection.GetSelectionRegion().GetRowsIndex());
                if (!ctrlPressed)
                {
                    sender.Grid.Selection.ResetSelection(false);
                }

                bool select = true;
                // Ctrl on a row that is already selected turns the loop below into a deselect,
                // which toggles the row off.
                if (ctrlPressed && selectedRows.IndexOf(sender.Position.Row) > -1)
                {
                    select = false;     // remove from selection
                }

                int startRow = sender.Position.Row;
                int endRow = sender.Position.Row;

                // With Shift and a recorded anchor the range runs between the two rows in either
                // direction: anchor 3 with a click on 7 selects 3..7, and a click on 1 selects
                // 1..3. An anchor of -1 selects only the clicked row.
                if (shiftPressed && ((GridEdit)sender.Grid.Parent)._firstRowSelected > -1)
                {
                    if (((GridEdit)sender.Grid.Parent)._firstRowSelected <= sender.Position.Row)
                    {
                        startRow = ((GridEdit)sender.Grid.Parent)._firstRowSelected;
                        endRow = sender.Position.Row;
                    }
                    else
                    { 
                        startRow = sender.Position.Row;
                        endRow = ((GridEdit)sender.Grid.Parent)._firstRowSelected;
                    
                    }
                }

                for (int i = startRow; i <= endRow; ++i)
                {
                    sender.Grid.Selection.SelectRow(i, select);
                }
              
                _gridControl.blockSelectionChangeEvent = false;

                Position activePos = sender.Grid.Selection.ActivePosition;
                // If no cell is active after the rebuild, the first cell gets focus so the grid
                // keeps a valid active position.
                if (sender.Grid.Selection.ActivePosition == Position.Empty)
                {
                    sender.Grid.Selection.FocusFirstCell(false);
                }
                // The grid is redrawn before layout resumes so the new row highlights show at
                // once.
                sender.Grid.Refresh();
                sender.Grid.ResumeLayout(); 
            }

            public override void OnMouseDown(CellContext sender, System.Windows.Forms.MouseEventArgs e)
            {

                base.OnMouseDown(sender, e);
            }

            /// <summary>
            /// A plain mouse-up on a row header stores its row as the anchor that a later
            /// Shift-click reads, the same as CellClickEvent does for ordinary cells.
            /// </summary>
            public override void OnMouseUp(CellContext sender, System.Windows.Forms.MouseEventArgs e)
            {
                bool ctrlPressed = ((Keys.Control == Control.ModifierKeys) || (Keys.ControlKey == Control.ModifierKeys));
                bool shiftPressed = ((Keys.Shift == Control.ModifierKeys) || (Keys.ShiftKey == Control.ModifierKeys));

                if (!ctrlPressed && !shiftPressed)
                {
                    GridEdit grid = (GridEdit)sender.Grid.Parent;
                    grid._firstRowSelected = sender.Position.Row;        // to set the startRow for range select
                }
              
                base.OnMouseUp(sender, e);
            }

        }
        
        private class ColumnHeaderClickEvent : ControllerBase
        {
            private GridEdit _gridControl;

            public ColumnHeaderClickEvent(GridEdit gridControl)
            {
                _gridControl = gridControl;
            }

            public override void OnClick(CellContext sender, EventArgs e)
            {
                base.OnClick(sender, e);

                sender.Grid.SuspendLayout();

                // Selection only changes under the default cursor. Any other cursor, such as the
                // VSplit shown over a column border, skips all of the selection logic, so resizing
                // a column does not alter the selection.
                if (Cursor.Current == Cursors.Default)
                {
                    bool ctrlPressed = ((Keys.Control == Control.ModifierKeys) || (Keys.ControlKey == Control.ModifierKeys));
                    bool shiftPressed = ((Keys.Shift == Control.ModifierKeys) || (Keys.ShiftKey == Control.ModifierKeys));

                    if (!ctrlPressed && !shiftPressed)
                    {
                        sender.Grid.Selection.ResetSelection(false);
                    }
                    else
                    {
                        // With Ctrl or Shift held, the current selection is scanned for header
                        // cells. It is kept for extending only if it holds a column header and no
                        // row header; otherwise it is cleared.
                        bool selContainsColumnHeader = false;
                        bool selContainsRowHeader = false;

                        foreach (Position pos in sender.Grid.Selection.GetSelectionRegion().GetCellsPositions())
                        {
                            if (_gridControl.grid[pos.Row, pos.Column] != null && _gridControl.grid[pos.Row, pos.Column].GetType() == typeof(ColumnHeader))
                            {
                                selContainsColumnHeader = true;
                                if (selContainsRowHeader)
                                    break;
                            }
                            else if (_gridControl.grid[pos.Row, pos.Column] != null && _gridControl.grid[pos.Row, pos.Column].GetType() == typeof(RowHeader))
                            {
                                selContainsRowHeader = true;
                                if (selContainsRowHeader)
                                    break;
                            }
                        }

                        if (!selContainsColumnHeader || selContainsRowHeader)
                        {
                            sender.Grid.Selection.ResetSelection(false);
                        }
                    }

                    // Shift clears the selection and selects every column from the anchor column
                    // to the clicked one, each starting at the clicked header's row: anchor 2 with
                    // a click on 5 selects columns 2..5. If Shift is not held, Ctrl on a header in
                    // the anchor row or column toggles that column, using the cell just below the
                    // header to decide whether the column counts as selected now.
                    if (shiftPressed)
                    {
                        sender.Grid.Selection.ResetSelection(false);
                        if (sender.Position.Column >= _gridControl._firstColumnSelected)
                        {
                            for (int i = _gridControl._firstColumnSelected; i <= sender.Position.Column; ++i)
                            {
                                SelectColumn(i, sender.Position.Row, true);
                            }
                        }
                        else
                        {
                            for (int i = sender.Position.Column; i <= _gridControl._firstColumnSelected; ++i)
                            {
                                SelectColumn(i, sender.Position.Row, true);
                            }
                        }
                    }
                    else if (ctrlPressed && ((sender.Position.Row == _gridControl._firstRowSelected) || (sender.Position.Column == _gridControl._firstColumnSelected)))
                    {
                        // ctrl pressed
                        SelectColumn(sender.Position.Column, sender.Position.Row, !sender.Grid.Selection.IsSelectedCell(new Position(sender.Position.Row + 1, sender.Position.Column)));
                    }
                    else
                    {
                        // This branch covers a plain click, whose selection was already cleared
                        // above, and a Ctrl-click away from the anchor, which clears the selection
                        // here. Both start a new anchor.
                        if (ctrlPressed)
                        {
                            sender.Grid.Selection.ResetSelection(false);
                        }

                        // Both coordinates are stored because the Ctrl branch above compares the
                        // next click against either of them.
                        _gridControl._firstColumnSelected = sender.Position.Column;
                        _gridControl._firstRowSelected = sender.Position.Row;
                        SelectColumn(sender.Position.Column, sender.Position.Row, true);
                    }

                    Position activePos = sender.Grid.Selection.ActivePosition;
                    if (sender.Grid.Selection.ActivePosition == Position.Empty)
                    {
                        sender.Grid.Selection.FocusFirstCell(false);
                    }

                }
                sender.Grid.ResumeLayout();
            }


            /// <summary>
            /// Selects from the header row down through the cells of one column block. The block
            /// ends at the row before the next null cell or ColumnHeader, or at the last grid row.
            /// Example: with a header at row 0 and another ColumnHeader at row 10, rows 0..9 are
            /// selected. The header row itself is included.
            /// </summary>
            private void SelectColumn(int column, int firstRow, bool select)
            {
                _gridControl.blockSelectionChangeEvent = true;
                _gridControl.SuspendLayout();

                int lastRow = _gridControl.grid.RowsCount-1;
                for(int i=(firstRow+1); i<_gridControl.grid.RowsCount; ++i)
                {
                    // already column header
                    if (_gridControl.grid[i, column] == null || _gridControl.grid[i, column].GetType() == typeof(ColumnHeader))
                    {
                        lastRow = i - 1;
                        break;
                    }
                }

                _gridControl.grid.Selection.SelectRange(new Range(firstRow, column, lastRow, column), select);

                _gridControl.ResumeLayout();
                _gridControl.blockSelectionChangeEvent = false;
            }

        }

        private class ColumnHeaderDoubleClickEvent : ControllerBase
        {
            private GridEdit _gridControl;

            public ColumnHeaderDoubleClickEvent(GridEdit gridControl)
            {
                _gridControl = gridControl;
            }

            public override void OnDoubleClick(CellContext sender, EventArgs e)
            {
                base.OnDoubleClick(sender, e);

                // A double-click under the VSplit cursor on the last fixed row auto-sizes that
                // column to fit only the non-fixed rows.
                if (sender.Grid.Cursor == Cursors.VSplit && sender.Position.Row == (sender.Grid.FixedRows - 1))
                {
                    sender.Grid.AutoSizeCells(new Range(sender.Grid.FixedRows, sender.Position.Column, sender.Grid.Rows.Count - 1, sender.Position.Column));
                }
            }
        }


        /// <summary>
        /// A cell that is placed among fixed cells but can be edited: it takes an editor and starts
        /// editing when the left mouse button goes down.
        /// </summary>
        private class EditableFixedCell : Cell
        {
            private FixedCellEditing _fixedCellEditing = new FixedCellEditing();	//Required to handle the editing event

            /// <summary>
            /// Kept private so that no instance can be created without an editor.
            /// </summary>
            private EditableFixedCell()
                : base()
            {
            }

            public EditableFixedCell(object value, EditorBase fcEditor)
                : base(value)
            {
                Editor = fcEditor;
                AddController(_fixedCellEditing);
                // Removes SourceGrid's shared Unselectable controller from this cell so that it
                // does not stop the cell from being selected.
                RemoveController(SourceGrid.Cells.Controllers.Unselectable.Default);
            }

            /// <summary>
            /// Perform the editing of the cell
            /// </summary>
            private class FixedCellEditing : ControllerBase
            {
                public override void OnMouseDown(CellContext sender, MouseEventArgs e)
                {
                    base.OnMouseDown(sender, e);

                    // Only the left button starts editing. Other buttons get just the base
                    // handling.
                    if (e.Button == MouseButtons.Left)
                        sender.StartEdit();
                }
            }
        }
       
        #endregion custom editors (overwriting some existing editors)

        #endregion custom editors & models
    }


    #region custom-created-event-args for classes GridEdit, Grid, GridSelection

    #region ProgressEventArgs class

    /// <summary>
    /// Carries a progress value as given; the value is not checked against a range.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        private int _percent;

        public int Percent
        {
            get
            {
                return _percent;
            }
        }

        public ProgressEventArgs(int percent)
        {
            _percent = percent;
        }
    }


    #endregion ProgressEventArgs class

    /// <summary>
    /// Identifies a grid row and the description of its line type for row-level events.
    /// </summary>
    public class GridRowEventArgs : EventArgs
    {
        private int _row;
        private string _lineTypeDescr;

        public int Row
        {
            get
            {
                return _row;
            }
        }
        public string LineTypeDescription
        {
            get
            {
                return _lineTypeDescr;
            }
        }

        public GridRowEventArgs(int row, string lineTypeDescr)
        {
            _row = row;
            _lineTypeDescr = lineTypeDescr;
        }
    }
    /// <summary>
    /// Read-only snapshot of one cell: its grid position, row and column names, line type, the line
    /// id in the file passed in as fileLine, and the cell's value.
    /// </summary>
    public class GridCellEventArgs : EventArgs
    {
        private int _row;
        private int _col;
        private string _rowName;
        private string _colName;
        private string _lineTypeDescr;
        private int _lineId;            
        private object _value;            

        #region properties

        public int Row
        {
            get
            {
                return _row;
            }
        }
        public int Col
        {
            get
            {
                return _col;
            }
        }
        public string RowName
        {
            get
            {
                return _rowName;
            }
        }
        public string ColName
        {
            get
            {
                return _colName;
            }
        }
        public string LineTypeDescription
        {
            get
            {
                return _lineTypeDescr;
            }
        }
        public int FileLineId
        {
            get
            {
                return _lineId;
            }
        }            
        public object Value
        {
            get
            {
                return _value;
            }
        }

        #endregion properties

        public GridCellEventArgs(int row, int col, string rowName, string colName, string lineTypeDescr, int fileLine, object value)
        {
            _row = row;
            _col = col;
            _rowName = rowName;
            _colName = colName;
            _lineTypeDescr = lineTypeDescr;
            _lineId = fileLine;                
            _value = value;
        }

        
    }
    public class SelectionEventArgs : EventArgs
    {
        private RangeRegion _selection;
        private int[] _rows;
        private int[] _cols;
        private Point[] _cells;
        private Point _activeCell;
        private bool _onlyFullRows;
        private bool _isMultiple;
        private bool _isSortable;

        /// <summary>
        /// Handles user selections on underlying Grid object
        /// </summary>
        /// <param name="grid">underlying Grid object</param>
        public SelectionEventArgs(Grid grid)
        {
            _selection = grid.Selection.GetSelectionRegion();

            // Cells covered by a cell with ColumnSpan greater than 1 are removed so that only the
            // cell where the span starts stays. Example: a cell at index i with span 3 has the
            // entries at i+2 and then i+1 removed, taking their column and the row of the cell at
            // i. This relies on the covered cells following directly in the list. An exception,
            // such as one from an index past the end of the list, is absorbed by the empty catch.
            PositionCollection positions = _selection.GetCellsPositions();
            for (int i = 0; i < positions.Count; ++i)
            {
                if (grid[positions[i].Row, positions[i].Column] != null)
                {
                    if (grid[positions[i].Row, positions[i].Column].ColumnSpan > 1)
                    {
                        for (int j = grid[positions[i].Row, positions[i].Column].ColumnSpan - 1; j >= 1; j--)
                        {
                            try
                            {
                                positions.Remove(new Position(positions[i].Row, positions[i + j].Column));
                            }
                            catch (System.Exception)
                            { 
                                //do nothing
                            }
                        }
                    }
                }

            }


            // X holds the column and Y holds the row.
            _cells = new Point[positions.Count];
            for (int i = 0; i < positions.Count; ++i)
            {
                _cells[i] = new Point(positions[i].Column, positions[i].Row);
            }
            // Here X holds the row and Y the column, the reverse of the points in Cells.
            _activeCell = new Point(grid.Selection.ActivePosition.Row, grid.Selection.ActivePosition.Column);

            _rows = _selection.GetRowsIndex();
            Array.Sort(_rows);

            // Columns are collected from the cells after the span removal, so a covered column
            // does not appear unless some other cell in it is selected.
            ArrayList cols = new ArrayList();
            for (int i = 0; i < _cells.Length; ++i)
            {
                if (!cols.Contains(_cells[i].X))
                {
                    cols.Add(_cells[i].X);
                }
            }
            _cols = cols.ToArray(typeof(int)) as int[];
            Array.Sort(_cols);

            // Each flag becomes true as soon as two neighbouring sorted indices differ by more
            // than 1; for example, rows {1,2,4} set it. IsMultiple is therefore true only when
            // both the rows and the columns have a gap.
            bool rowsSequential = false;
            bool colsSequential = false;
            for (int i = 1; i < _rows.Length; ++i)
            {
                if ((_rows[i - 1] + 1) != _rows[i])
                {
                    rowsSequential = true;
                    break;
                }
            }

            for (int i = 1; i < _cols.Length; ++i)
            {
                if ((_cols[i - 1] + 1) != _cols[i])
                {
                    colsSequential = true;
                    break;
                }
            }
            _isMultiple = colsSequential && rowsSequential;

            // Only visible columns are counted, so hidden columns do not stop a selection from
            // counting as full rows.
            int totalCols = 0;
            for (int c=0; c<grid.ColumnsCount; c++)
            {
                if (grid.Columns[c].Visible)
                    ++totalCols;
            }
            // Full rows means every visible column is selected, or all but one while column 0 is
            // not selected. Example: with 6 visible columns, selecting columns 1..5 counts as full
            // rows.
            if (Cols.Length >= totalCols || ((Cols.Length == totalCols-1) && Cols[0] > 0))
                _onlyFullRows = true;
            else
                _onlyFullRows = false;

            // both conditions need to be met to sort grid by selection(s)
            if (!_isMultiple && Rows.Length > 1 && (Cols.Length == 1 || _onlyFullRows))
            {
                // Sorting needs rows and columns that are not both gapped, more than one row, and
                // either a single column or full rows.
                _isSortable = true;
            }
            else
            {
                _isSortable = false;
            }
        }


        #region properties

        public int[] Rows
        {
            get
            {
                return _rows;
            }
        }

        public int[] Cols
        {
            get
            {
                return _cols;
            }
        }

        public RangeRegion RangeRegion
        {
            get
            {
                return _selection;
            }
        }

        public Point[] Cells
        {
            get
            {
                return _cells;
            }
        }

        public Point ActiveCell
        {
            get
            {
                return _activeCell;
            }
        }

        public bool OnlyFullRows
        {
            get
            {
                return _onlyFullRows;
            }
        }

        public bool IsMultiple
        {
            get
            {
                return _isMultiple;
            }
        }

        /// <summary>
        /// is applicable for sorting
        /// </summary>
        public bool IsSortable
        {
            get
            {
                return _isSortable;
            }
        }

        #endregion properties

    }


    /// <summary>
    /// EventArgs to handle cutstom events while comparing or merging files
    /// </summary>
    public class ComparisonEventArgs : EventArgs
    {
        #region fields

        private string _filename1;
        private string _filename2;
        private Form[] _inputWindows;
        private string _outputFile;
        private Form _outputWindow;
        private int _mode;
        private bool _computeMeans;
        private double[] _translations;
        private int _percent;
        private WarningMessage[] _warnings;

        #endregion fields
        
        /// <summary>
        /// Bundles the input files, their windows, the output target, the mode, the mean and
        /// translation options, progress and warnings for compare/merge events.
        /// </summary>
        public ComparisonEventArgs(
            string file1, 
            string file2,
            Form inwindow1, 
            Form inwindow2,
            string outfile,
            Form outwindow,
            int mode, 
            bool computeMeans, 
            double[] translations,
            int percent, 
            WarningMessage[] warnings)
        {
            _filename1 = file1;
            _filename2 = file2;
            // The two input windows are kept in a new array built for this instance, in the same
            // order as the file names.
            _inputWindows = new Form[2] { inwindow1, inwindow2 };
            _outputFile = outfile;
            _outputWindow = outwindow;
            _mode = mode;
            _computeMeans = computeMeans;
            _translations = translations;

            _percent = percent;
            _warnings = warnings;
        }
        public string[] InputFiles
        {
            // A new array is returned on every read, so changing it does not affect the event
            // args. The arrays from the other getters are the stored references.
            get { return new string[] { _filename1, _filename2 }; }
        }
        public Form[] InputWindows
        {
            get { return _inputWindows; }
        }
        public string OutputFile
        {
            get { return _outputFile; }
        }
        public Form OutputWindow
        {
            get { return _outputWindow; }
        }
        public int ComparisonMode
        {
            get { return _mode; }
        }
        public bool ComputeMeans
        {
            get { return _computeMeans; }
        }
        public double[] Translations
        {
            get { return _translations; }
        }
        public int ProgressPercent
        {
            get { return _percent; }
        }
        public WarningMessage[] WarningMessages
        {
            get { return _warnings; }
        }
       
    }

    /// <summary>
    /// Signals that a selection could not be copied; it carries only a message.
    /// </summary>
    public class SelectionCopyException : Exception
    {
        #region methods

        public SelectionCopyException(string message) 
            : base(message)
        {
        }
        #endregion methods
    }


    #endregion custom-created-event-args for classes GridEdit, Grid, GridSelection
}
