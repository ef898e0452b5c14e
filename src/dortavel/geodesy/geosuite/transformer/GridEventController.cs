/*
 * Mouse and keyboard controllers for SourceGrid grids that replace the default selection
 * behaviour: plain, Ctrl and Shift clicks on cells, column headers and row headers; checkbox
 * toggling; Delete, Home, End, Ctrl+A and Ctrl+C keys; and middle-click sorting on column headers.
 * All controllers work on the grid's shared Selection and SelectionMode. The header controllers
 * switch SelectionMode to Cell or Row, and a plain cell click switches it back to Cell. Before
 * changing a selection, the controllers call InitSelectionChangedEvent so that exactly one
 * selection-changed handler is attached. GridCellClickEvent carries the last clicked cell and a
 * selection snapshot from mouse-down into mouse-up and click handling.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Models;
using static dortavel.geodesy.geosuite.transformer.GridEventController;
using static dortavel.geodesy.geosuite.transformer.MainWindowBase;
using CheckBox = SourceGrid.Cells.CheckBox;
using ColumnHeader = SourceGrid.Cells.ColumnHeader;
using TextBox = SourceGrid.Cells.Editors.TextBox;
using DateTimePicker = SourceGrid.Cells.Editors.DateTimePicker;
using Control = System.Windows.Forms.Control;

namespace dortavel.geodesy.geosuite.transformer
{
    public class GridEventController
    {
        /// <summary>
        /// Static, so one value is shared by every grid in the process; it starts as true.
        /// </summary>
        private static bool _debug = true;

        public static bool Debug
        {
            get => _debug;
            set => _debug = value;
        }

        /// <summary>
        /// Looks the key up in the current language resources first and falls back to the other
        /// resource set only when the current one returns null. Both lookups use the form's
        /// culture. A whitespace-only value from the current set is not replaced by the fallback;
        /// it becomes the UNDEFINED marker. Only trailing whitespace is removed, so " Easting  "
        /// becomes " Easting".
        /// </summary>
        public static string TranslateGridColHeader(MainWindowBase _form, string paraName)
        {
            ResourceManager resx = _form.GetLangResx();
            ResourceManager resxOld = _form.GetLangResx(true);
            CultureInfo culture = _form.GetLanguage();
            // GetString is called twice on resx, once to test the result for null and once to use
            // it.
            string text = (resx.GetString(paraName, culture) != null) ? resx.GetString(paraName, culture) : resxOld.GetString(paraName, culture);
            if (text == null || text.Trim().Length == 0)
            {
                return TranslationState.UNDEFINED.ToString();
            }
            if (text.Trim().Length > 0)
            {
                return text.TrimEnd();
            }
            throw new GridBaseException("Invalid setting \"" + paraName + "\" in resource file \"" + resx.BaseName + "\"");
        }

        /// <summary>
        /// Column 0 is skipped, and keys are numbered from 1. With ColumnsCount 4, the keys
        /// paraName+"1" to paraName+"3" go into colHeader[1..3] and into header cells (0,1) to
        /// (0,3), so colHeader needs at least ColumnsCount entries.
        /// </summary>
        public static void SetGridColHeader(Grid grid, ref ColumnHeader[] colHeader, MainWindowBase _form, string paraName)
        {
            for (int i = 0; i < grid.ColumnsCount - 1; i++)
            {
                colHeader[i + 1].Value = TranslateGridColHeader(_form, paraName + (i + 1));
                grid[0, i + 1] = colHeader[i + 1];
            }
        }

        public static void InitSelectionChangedEvent(CellContext sender, Selection_SelectionChanged_Callback selection_SelectionChanged_Callback)
        {
            // Casts the cell's grid to GridBase, so the call throws InvalidCastException for any
            // other grid type.
            InitSelectionChangedEvent((GridBase)sender.Grid, selection_SelectionChanged_Callback);
        }

        /// <summary>
        /// The default handler comes from the template of the grid's context menu. The type test is
        /// an exact match on CtxtMnuPointsGridAdapter, and every other menu is cast to
        /// CtxtMnuGridAdapter. When the grid has no context menu, the method returns before
        /// subscribing anything, even if a callback was passed in.
        /// </summary>
        public static void InitSelectionChangedEvent(GridBase grid, Selection_SelectionChanged_Callback selection_SelectionChanged_Callback)
        {
            RangeRegionChangedEventHandler rangeRegionChangedEventHandler = null;
            if (grid.CtxtMnu?.GetType() == typeof(CtxtMnuPointsGridAdapter))
            {
                if (grid.CtxtMnu == null)
                {
                    return;
                }
                rangeRegionChangedEventHandler = ((CtxtMnuPointsGridAdapter)grid.CtxtMnu).GetTemplate().Selection_SelectionChanged;
            }
            else
            {
                if (grid.CtxtMnu == null)
                {
                    return;
                }
                rangeRegionChangedEventHandler = ((CtxtMnuGridAdapter)grid.CtxtMnu).GetTemplate().Selection_SelectionChanged;
            }

            // Removing the handler before adding it keeps at most one subscription per handler, so
            // repeated calls do not make it fire several times. Method-group delegates from Invoke
            // compare equal when their target and method match, so the removal finds the earlier
            // subscription.
            if (selection_SelectionChanged_Callback != null)
            {
                grid.Selection.SelectionChanged -= selection_SelectionChanged_Callback.Invoke;
                grid.Selection.SelectionChanged += selection_SelectionChanged_Callback.Invoke;
            }
            else
            {
                grid.Selection.SelectionChanged -= rangeRegionChangedEventHandler;
                grid.Selection.SelectionChanged += rangeRegionChangedEventHandler;
            }
        }

        /// <summary>
        /// Keyboard controller bound to one grid; the constructor casts the grid to GridBase, so it
        /// throws for any other grid type.
        /// </summary>
        public class GridKeyEvent : ControllerBase
        {
            private GridBase _gridControl;

            public GridKeyEvent(Grid gridControl)
            {
                _gridControl = (GridBase)gridControl;
            }

            public override void OnKeyDown(CellContext sender, KeyEventArgs e)
            {
                // The base handler runs first, so every branch below acts after SourceGrid's
                // default key handling.
                base.OnKeyDown(sender, e);
                // Only Ctrl alone counts; any other modifier held with it (Ctrl+Shift, Ctrl+Alt)
                // leaves ctrlPressed false, and the same holds for shiftPressed.
                bool ctrlPressed = Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.ControlKey;
                bool shiftPressed = Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == Keys.ShiftKey;
                // Delete clears every selected cell except those in row 0. It returns without
                // setting e.Handled.
                if (e.KeyCode == Keys.Delete)
                {
                    foreach (Position cellsPosition in _gridControl.Selection.GetSelectionRegion().GetCellsPositions())
                    {
                        if (cellsPosition.Row > 0)
                        {
                            GridBase.ClearCell(_gridControl, cellsPosition);
                        }
                    }

                    return;
                }

                if (e.KeyCode == Keys.Home)
                {
                    // Home focuses column 1 of the first non-fixed row and selects it.
                    _gridControl.Selection.Focus(new Position(_gridControl.FixedRows, 1), true);
                    e.Handled = true;
                    return;
                }

                if (e.KeyCode == Keys.End)
                {
                    // End focuses the bottom-right cell, using the last row and column indexes.
                    _gridControl.Selection.Focus(new Position(_gridControl.RowsCount - 1, _gridControl.ColumnsCount - 1), true);
                    e.Handled = true;
                    return;
                }

                // Ctrl+A replaces the current selection with a range starting at (0,0), so header
                // cells are included. Focus then goes to the first data row in the last fixed
                // column.
                if (ctrlPressed && e.KeyCode == Keys.A)
                {
                    _gridControl.Selection.ResetSelection(false);
                    _gridControl.Selection.SelectRange(new Range(0, 0, _gridControl.Rows.Count, _gridControl.Columns.Count), true);
                    _gridControl.Selection.Focus(new Position(_gridControl.FixedRows, _gridControl.FixedColumns - 1), false);
                    return;
                }

                // Ctrl+C is passed to the context menu's copy handler, so the key and the menu
                // item copy in the same way.
                if (ctrlPressed && e.KeyCode == Keys.C)
                {
                    ContextMnuGridEdit.CtxtMnuGridCopy_Click(sender, e);
                    return;
                }

                // Arrow keys are swallowed while Ctrl or Shift alone is held, so the keyboard
                // cannot extend the selection or jump with Ctrl.
                if (shiftPressed | ctrlPressed)
                {
                    if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                    {
                        e.Handled = true;
                        return;
                    }
                }

                // Blocks Left once the active cell is already inside the fixed columns, so focus
                // cannot move further left.
                if (e.KeyCode == Keys.Left && _gridControl.Selection.ActivePosition.Column < _gridControl.FixedColumns)
                {
                    e.Handled = true;
                    return;
                }

                // F2 on a checkbox cell ends the edit instead of opening an editor.
                if (e.KeyCode == Keys.F2 && sender.Cell.GetType() == typeof(CheckBox))
                {
                    sender.EndEdit(true);
                    return;
                }
            }

            /// <summary>
            /// Cursor.Position is read on every key release. When the pointer is not over any child
            /// of the grid's parent, the grid's mouse-leave routine runs before the base handler.
            /// </summary>
            public override void OnKeyUp(CellContext sender, KeyEventArgs e)
            {
                if (_gridControl.Parent.GetChildAtPoint(_gridControl.Parent.PointToClient(Cursor.Position)) == null)
                {
                    _gridControl.GridBase_MouseLeave(_gridControl, e);
                }

                base.OnKeyUp(sender, e);
            }

            public override void OnKeyPress(CellContext sender, KeyPressEventArgs e)
            {
                // The checks are ordered so that the cast to the TextBox editor runs only after
                // checkbox cells, cells without an editor and DateTimePicker editors have been
                // excluded. In all those cases, and for read-only text boxes, the edit ends and
                // the key is not passed on. TextBoxNumeric editors also never see the base
                // key-press handling.
                if (sender.Cell.GetType() == typeof(CheckBox) || sender.Cell.Editor == null || sender.Cell.Editor.GetType() == typeof(DateTimePicker) || ((TextBoxBase)((TextBox)sender.Cell.Editor).Control).ReadOnly)
                {
                    sender.EndEdit(true);
                }
                else if (sender.Cell.Editor.GetType() != typeof(TextBoxNumeric))
                {
                    base.OnKeyPress(sender, e);
                }
            }
        }

        /// <summary>
        /// Cell controller holding per-grid click state. _previousPosition is the anchor cell of
        /// the last plain click and stores the row in X and the column in Y. _previousRegion is the
        /// selection snapshot taken on mouse-down over a checkbox and restored on mouse-up.
        /// </summary>
        public abstract class GridCellClickEvent : ControllerBase
        {
            public delegate void UpdatePointsCountCallback();

            private Grid _gridControl;

            private Selection_SelectionChanged_Callback _selection_SelectionChanged_Callback;

            private UpdatePointsCountCallback _updatePointsCountCallback;

            private System.Drawing.Point _previousPosition = new System.Drawing.Point(0, 0);

            private RangeRegion _previousRegion = null;

            public GridCellClickEvent(Grid gridControl, Selection_SelectionChanged_Callback selection_SelectionChanged_Callback, UpdatePointsCountCallback updatePointsCountCallback)
            {
                _gridControl = gridControl;
                _selection_SelectionChanged_Callback = selection_SelectionChanged_Callback;
                _updatePointsCountCallback = updatePointsCountCallback;
            }

            /// <summary>
            /// Only the left button goes through the selection logic. The drag check at the end
            /// runs for every button.
            /// </summary>
            public override void OnMouseDown(CellContext sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left)
                {
                    bool ctrlPressed = Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.ControlKey;
                    bool shiftPressed = Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == Keys.ShiftKey;
                    // A plain left click while whole rows or columns are selected returns the grid
                    // to Cell mode. The handler is re-attached, the clicked cell is selected, and
                    // the first cell is focused.
                    if ((_gridControl.SelectionMode == GridSelectionMode.Row || _gridControl.SelectionMode == GridSelectionMode.Column) && !ctrlPressed && !shiftPressed)
                    {
                        _gridControl.SelectionMode = GridSelectionMode.Cell;
                        InitSelectionChangedEvent(sender, _selection_SelectionChanged_Callback);
                        _gridControl.Selection.SelectCell(sender.Position, true);
                        _gridControl.Selection.FocusFirstCell(false);
                    }
                    else if (ctrlPressed && ((GridBase)_gridControl).FullRowIsSelected())
                    {
                        // Ctrl-click inside a fully selected row keeps focus on the clicked cell
                        // when it is on the active row. The row is then set to the clicked cell's
                        // current selected state.
                        if (_gridControl.Selection.ActivePosition.Row == sender.Position.Row)
                        {
                            _gridControl.Selection.Focus(sender.Position, false);
                        }

                        _gridControl.Selection.SelectRow(sender.Position.Row, _gridControl.Selection.IsSelectedCell(sender.Position));
                        if (_gridControl[sender.Position.Row, sender.Position.Column].GetType() != typeof(CheckBox))
                        {
                            ((GridBase)_gridControl).AllCellsInRangeAreSelected();
                        }
                    }
                    else if (ctrlPressed && _gridControl[sender.Position.Row, sender.Position.Column].GetType() == typeof(CheckBox))
                    {
                        // Ctrl-click on a checkbox re-applies that cell's current selected state,
                        // so the checkbox click does not change the selection.
                        _gridControl.Selection.SelectCell(new Position(sender.Position.Row, sender.Position.Column), _gridControl.Selection.IsSelectedCell(sender.Position));
                    }

                    if (_gridControl.SelectionMode == GridSelectionMode.Cell)
                    {
                        // Shift clicks keep the old anchor, so OnMouseUp can extend a range from
                        // it.
                        if (!shiftPressed)
                        {
                            SetCurrentCellPosition(sender);
                            if (_gridControl[sender.Position.Row, sender.Position.Column].GetType() != typeof(CheckBox))
                            {
                                ((GridBase)_gridControl).AllCellsInRangeAreSelected();
                            }
                        }
                    }

                    // Checkbox clicks can reset the selection, so it is saved here and restored in
                    // OnMouseUp.
                    if (_gridControl[sender.Position.Row, sender.Position.Column].GetType() == typeof(CheckBox))
                    {
                        _previousRegion = _gridControl.Selection.GetSelectionRegion();
                    }

                    base.OnMouseDown(sender, e);
                }

                // Because && binds tighter than ||, this requires more than one selected cell and
                // one of two pointer conditions. Either a non-left button is over the active cell,
                // or nothing is active and the pointer is over the first cell of the first
                // unfocused range. A drag with DragDropEffects.None then starts, and the selection
                // is cleared.
                if (_gridControl.Selection.GetSelectionRegion().GetCellsPositions().Count() > 1 && (e.Button != MouseButtons.Left && _gridControl.PositionAtPoint(_gridControl.PointToClient(Cursor.Position)) == _gridControl.Selection.ActivePosition || _gridControl.Selection.ActivePosition == Position.Empty && _gridControl.PositionAtPoint(_gridControl.PointToClient(Cursor.Position)) == ((GridBase)_gridControl).GetFirstCellInRange(((GridBase)_gridControl).GetFirstRangeWithoutFocus())))
                {
                    _gridControl.DoDragDrop(_gridControl, DragDropEffects.None);
                    _gridControl.Selection.ResetSelection(false);
                }
            }

            public override void OnMouseUp(CellContext sender, MouseEventArgs e)
            {
                bool ctrlPressed = Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.ControlKey;
                bool shiftPressed = Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == Keys.ShiftKey;
                // A left release on a checkbox without Ctrl selects the rectangle from the stored
                // anchor to the released cell. For example, anchor row 2, column 1 and release at
                // (5,3) select rows 2 to 5 and columns 1 to 3. The anchor must be past row 0 and
                // column 0.
                if (sender.Cell.GetType() == typeof(CheckBox) && _previousPosition.X > 0 && _previousPosition.Y > 0 && !ctrlPressed && e.Button == MouseButtons.Left)
                {
                    _gridControl.Selection.SelectRange(new Range(_previousPosition.X, _previousPosition.Y, sender.Position.Row, sender.Position.Column), true);
                }
                else
                {
                    base.OnMouseUp(sender, e);
                }

                // Restores the snapshot taken on mouse-down. If the snapshot had any rows, the
                // released cell is deselected first.
                if (e.Button == MouseButtons.Left && _previousRegion != null && _gridControl[sender.Position.Row, sender.Position.Column].GetType() == typeof(CheckBox))
                {
                    if (_previousRegion.GetRowsIndex().Length != 0)
                    {
                        _gridControl.Selection.SelectCell(sender.Position, false);
                    }

                    ((GridBase)sender.Grid).SelectRangeRegion(_previousRegion);
                    // When a full row is restored, focus goes to column 1 of its first selected
                    // row.
                    if (((GridBase)_gridControl).FullRowIsSelected())
                    {
                        _gridControl.Selection.Focus(new Position(_gridControl.Selection.GetSelectionRegion().GetRowsIndex().First(), 1), false);
                    }
                    else
                    {
                        ((GridBase)_gridControl).FullColumnIsSelected();
                    }

                    // Focus is only adjusted while the active cell lies inside the restored
                    // selection.
                    if (_gridControl.Selection.GetSelectionRegion().Contains(_gridControl.Selection.ActivePosition))
                    {
                        if (((GridBase)_gridControl).FullColumnIsSelected())
                        {
                            _gridControl.Selection.FocusFirstCell(false);
                        }
                        else if (!((GridBase)_gridControl).FullColumnIsSelected() && !((GridBase)_gridControl).FullRowIsSelected())
                        {
                            // For a partial selection, focus moves to the first cell of the first
                            // unfocused range. This happens only when the clicked cell shares
                            // neither a row nor a column with that cell.
                            Position firstCellInRange = ((GridBase)_gridControl).GetFirstCellInRange(((GridBase)_gridControl).GetFirstRangeWithoutFocus());
                            if (sender.Position.Column != firstCellInRange.Column && sender.Position.Row != firstCellInRange.Row)
                            {
                                _gridControl.Selection.Focus(firstCellInRange, false);
                            }
                        }

                        ((GridBase)_gridControl).AllCellsInRangeAreSelected();
                    }
                }

                // A middle click released over the same cell acts like a plain click: Cell mode,
                // re-attached handler, focus on the cell, and a new anchor.
                if (e != null && e.Button == MouseButtons.Middle && !ctrlPressed && sender.Grid.PositionAtPoint(sender.Grid.PointToClient(Cursor.Position)) == sender.Position)
                {
                    sender.Grid.SelectionMode = GridSelectionMode.Cell;
                    InitSelectionChangedEvent(sender, _selection_SelectionChanged_Callback);
                    sender.Grid.Selection.Focus(sender.Position, true);
                    SetCurrentCellPosition(sender);
                }

                // After a left release, a column or row that is now fully selected is widened to a
                // whole-column or whole-row selection.
                if (e != null && e.Button == MouseButtons.Left)
                {
                    ExpandColHeader(sender, e);
                    ExpandRowHeader(sender, e);
                }
            }

            /// <summary>
            /// Does nothing while a full row is selected, so row selections are not turned into
            /// column selections.
            /// </summary>
            private void ExpandColHeader(CellContext sender, MouseEventArgs e)
            {
                if (((GridBase)_gridControl).FullRowIsSelected())
                {
                    return;
                }

                int column = sender.Position.Column;
                int selectedCount = 0;
                // Counts unbroken selected cells downward from the first data row in the clicked
                // column. With 10 rows and 1 fixed row, all of rows 1 to 9 must be selected.
                for (int i = _gridControl.FixedRows; i < _gridControl.Rows.Count; i++)
                {
                    if (!_gridControl.Selection.IsSelectedCell(new Position(i, column)))
                    {
                        break;
                    }

                    selectedCount++;
                }

                if (selectedCount == _gridControl.Rows.Count - _gridControl.FixedRows)
                {
                    // Every column that contains a selected cell is promoted to a whole-column
                    // selection, not only the clicked column.
                    foreach (Position cellsPosition in _gridControl.Selection.GetSelectionRegion().GetCellsPositions())
                    {
                        _gridControl.Selection.SelectColumn(cellsPosition.Column, select: true);
                    }

                    ((GridBase)_gridControl).AllCellsInRangeAreSelected();
                }
            }

            /// <summary>
            /// Mirrors ExpandColHeader across columns but has no full-column guard. With 5 columns
            /// and 1 fixed column, cells 1 to 4 of the clicked row must all be selected.
            /// </summary>
            private void ExpandRowHeader(CellContext sender, MouseEventArgs e)
            {
                int row = sender.Position.Row;
                int selectedCount = 0;
                for (int i = _gridControl.FixedColumns; i < _gridControl.Columns.Count; i++)
                {
                    if (!_gridControl.Selection.IsSelectedCell(new Position(row, i)))
                    {
                        break;
                    }

                    selectedCount++;
                }

                if (selectedCount == _gridControl.Columns.Count - _gridControl.FixedColumns)
                {
                    // Every row that contains a selected cell is promoted to a whole-row
                    // selection.
                    foreach (Position cellsPosition in _gridControl.Selection.GetSelectionRegion().GetCellsPositions())
                    {
                        _gridControl.Selection.SelectRow(cellsPosition.Row, select: true);
                    }

                    ((GridBase)_gridControl).AllCellsInRangeAreSelected();
                }
            }

            public override void OnEditStarting(CellContext sender, System.ComponentModel.CancelEventArgs e)
            {
                // Scrolls the cell into view before editing begins.
                _gridControl.ShowCell(sender.Position, true);
                base.OnEditStarting(sender, e);
            }

            public override void OnClick(CellContext sender, EventArgs e)
            {
                bool ctrlPressed = Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.ControlKey;
                bool shiftPressed = Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == Keys.ShiftKey;
                // In Row or Column mode, Ctrl-click on the active row selects that whole row
                // again.
                if ((_gridControl.SelectionMode == GridSelectionMode.Row || _gridControl.SelectionMode == GridSelectionMode.Column) && ctrlPressed && sender.Grid.Selection.ActivePosition.Row == sender.Position.Row)
                {
                    sender.Grid.Selection.SelectRow(sender.Position.Row, true);
                }

                if (ctrlPressed)
                {
                    // Ctrl-clicks end any edit, so they only change the selection and never leave
                    // an editor open.
                    sender.EndEdit(true);
                }

                // A plain left click on the anchor cell toggles a checkbox. This needs an editor
                // whose type is not exactly EditorBase, and the editor's text box must not be
                // read-only. e is cast to MouseEventArgs, so callers must pass mouse arguments.
                if (((MouseEventArgs)e).Button == MouseButtons.Left && !ctrlPressed && !shiftPressed && !RegionIsSelected(sender) && sender.Cell.GetType() == typeof(CheckBox) && sender.Cell.Editor.GetType() != typeof(EditorBase) && !((TextBoxBase)((TextBox)sender.Cell.Editor).Control).ReadOnly)
                {
                    CheckBox checkBox = (CheckBox)sender.Cell;
                    checkBox.Checked = !checkBox.Checked;
                }
                else if (((MouseEventArgs)e).Button == MouseButtons.Left && (ctrlPressed || shiftPressed || RegionIsSelected(sender)) && sender.Cell.GetType() == typeof(CheckBox) && sender.Cell.Editor.GetType() == typeof(EditorBase) && sender.Cell.Editor.EnableEdit)
                {
                    CheckBox checkBox = (CheckBox)sender.Cell;
                    checkBox.Checked = !checkBox.Checked;
                }
            }

            public override void OnDoubleClick(CellContext sender, EventArgs e)
            {
                // Double-clicking a checkbox ends the edit. Any other cell gets click handling,
                // which needs e to be MouseEventArgs.
                if (sender.Cell.GetType() == typeof(CheckBox))
                {
                    sender.EndEdit(true);
                }
                else
                {
                    OnClick(sender, e);
                }
            }

            public override void OnValueChanged(CellContext sender, EventArgs e)
            {
                // While the grid is suspended, value changes do not trigger the count callback, so
                // bulk updates avoid a recount per cell.
                if (!sender.Grid.IsSuspended())
                {
                    _updatePointsCountCallback?.Invoke();
                }

                base.OnValueChanged(sender, e);
            }

            /// <summary>
            /// Returns true when the clicked cell differs from the anchor in row or column. X holds
            /// the row and Y the column. With anchor (3,2), a click on (3,2) gives false and a
            /// click on (4,2) gives true.
            /// </summary>
            private bool RegionIsSelected(CellContext sender)
            {
                return Math.Abs(sender.Position.Column - _previousPosition.Y) >= 1 || !(Math.Abs(sender.Position.Row - _previousPosition.X) < 1);
            }

            /// <summary>
            /// Stores the row in X and the column in Y. RegionIsSelected and the range built in
            /// OnMouseUp read them back in that order.
            /// </summary>
            private void SetCurrentCellPosition(CellContext sender)
            {
                _previousPosition.X = sender.Position.Row;
                _previousPosition.Y = sender.Position.Column;
            }
        }

        /// <summary>
        /// Column header controller. _sortAsc is shared by every column this controller handles and
        /// is flipped on each sort, so the first sort is descending.
        /// </summary>
        public abstract class GridColumnHeaderClickEvent : ControllerBase
        {
            private Grid _gridControl;

            private Selection_SelectionChanged_Callback _selection_SelectionChanged_Callback;

            private bool _sortAsc = true;

            public GridColumnHeaderClickEvent(Grid gridControl, Selection_SelectionChanged_Callback selection_SelectionChanged_Callback)
            {
                _gridControl = gridControl;
                _selection_SelectionChanged_Callback = selection_SelectionChanged_Callback;
            }

            public override void OnClick(CellContext sender, EventArgs e)
            {
                // The base handler runs before the resize check, so it also sees clicks that end a
                // column resize.
                base.OnClick(sender, e);
                bool ctrlPressed = Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.ControlKey;
                bool shiftPressed = Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == Keys.ShiftKey;
                // A VSplit cursor means the click ended a column resize and must not change the
                // selection.
                if (sender.Grid.Cursor == Cursors.VSplit)
                {
                    return;
                }

                if (((MouseEventArgs)e).Button == MouseButtons.Left)
                {
                    // Layout is suspended for the whole block and resumed once at the end.
                    sender.Grid.SuspendLayout();
                    // A click on a header inside the fixed columns selects every cell and puts
                    // focus in the last fixed column of the first data row.
                    if (sender.Position.Column < sender.Grid.FixedColumns)
                    {
                        sender.Grid.Selection.ResetSelection(false);
                        sender.Grid.Selection.SelectRange(new Range(0, 0, sender.Grid.Rows.Count - 1, sender.Grid.Columns.Count - 1), true);
                        sender.Grid.Selection.Focus(new Position(sender.Grid.FixedRows, sender.Grid.FixedColumns - 1), false);
                    }
                    else
                    {
                        Range range = new Range(new Position(0, sender.Position.Column), new Position(sender.Grid.Rows.Count, sender.Position.Column));
                        int firstSelectedRow = ((sender.Grid.Selection.GetSelectionRegion().GetRowsIndex().Length != 0) ? sender.Grid.Selection.GetSelectionRegion().GetRowsIndex().First() : 0);
                        // The selection is cleared on a plain click. It is also cleared when it
                        // already touches this column and starts below the fixed rows.
                        if (!ctrlPressed && !shiftPressed || (sender.Grid.Selection.GetSelectionRegion().IntersectsWith(range) && firstSelectedRow >= sender.Grid.FixedRows))
                        {
                            sender.Grid.Selection.ResetSelection(false);
                        }

                        // The first and last selected column indexes become the anchors for
                        // Shift-extension.
                        int[] columnsIndex = _gridControl.Selection.GetSelectionRegion().GetColumnsIndex();
                        int firstSelectedColumn = 0;
                        int lastSelectedColumn = 0;
                        if (columnsIndex.Length != 0)
                        {
                            firstSelectedColumn = _gridControl.Selection.GetSelectionRegion().GetColumnsIndex()[0];
                            lastSelectedColumn = columnsIndex.Last();
                        }

                        // Shift rebuilds one range between the anchor column and the clicked
                        // column. If columns 2 to 3 are selected, Shift-clicking column 5 selects
                        // columns 2 to 5 with focus in column 2. Shift-clicking column 1 selects
                        // columns 1 to 3 with focus in column 3. Focus goes to the row below the
                        // header.
                        if (shiftPressed && columnsIndex.Length != 0)
                        {
                            sender.Grid.Selection.ResetSelection(false);
                            if (sender.Position.Column > firstSelectedColumn)
                            {
                                sender.Grid.Selection.SelectRange(new Range(0, firstSelectedColumn, sender.Grid.Rows.Count, sender.Position.Column), true);
                                sender.Grid.Selection.Focus(new Position(sender.Position.Row + 1, firstSelectedColumn), false);
                            }
                            else
                            {
                                sender.Grid.Selection.SelectRange(new Range(0, sender.Position.Column, sender.Grid.Rows.Count, lastSelectedColumn), true);
                                sender.Grid.Selection.Focus(new Position(sender.Position.Row + 1, lastSelectedColumn), false);
                            }
                        }

                        bool select = true;
                        bool focusFirstCellInRange = false;
                        // Ctrl-clicking a column whose first data cell is already selected
                        // deselects the column.
                        if (ctrlPressed && sender.Grid.Selection.IsSelectedCell(new Position(sender.Position.Row + 1, sender.Position.Column)))
                        {
                            select = false;
                            // If the column being removed holds focus, focus moves to the first
                            // selected column or, if that is this column, to the last one.
                            if (sender.Grid.Selection.ActivePosition.Column == sender.Position.Column)
                            {
                                int firstColumn = sender.Grid.Selection.GetSelectionRegion().GetCellsPositions().First().Column;
                                int lastColumn = sender.Grid.Selection.GetSelectionRegion().GetCellsPositions().Last().Column;
                                if (sender.Grid.Selection.ActivePosition.Column == sender.Position.Column && sender.Grid.Selection.ActivePosition.Row != sender.Grid.FixedRows)
                                {
                                    focusFirstCellInRange = true;
                                }

                                if (firstColumn != sender.Position.Column)
                                {
                                    sender.Grid.Selection.Focus(new Position(sender.Position.Row + 1, firstColumn), false);
                                }
                                else
                                {
                                    sender.Grid.Selection.Focus(new Position(sender.Position.Row + 1, lastColumn), false);
                                }
                            }
                        }

                        // The handler is attached before SelectColumn so that the selection change
                        // is reported.
                        InitSelectionChangedEvent(sender, _selection_SelectionChanged_Callback);
                        sender.Grid.Selection.SelectColumn(sender.Position.Column, select);
                        // After a deselect, the active cell is also deselected when its column
                        // header is not selected. Focus then goes to the first cell of the first
                        // unfocused range.
                        if (focusFirstCellInRange)
                        {
                            if (!sender.Grid.Selection.IsSelectedCell(new Position(0, sender.Grid.Selection.ActivePosition.Column)))
                            {
                                sender.Grid.Selection.SelectCell(sender.Grid.Selection.ActivePosition, select);
                            }

                            Position firstCellInRange = ((GridBase)sender.Grid).GetFirstCellInRange(((GridBase)sender.Grid).GetFirstRangeWithoutFocus());
                            sender.Grid.Selection.Focus(firstCellInRange, false);
                        }

                        // If no cell is active any more, the column is selected and the first cell
                        // focused, so the grid always has an active cell after a header click.
                        if (sender.Grid.Selection.ActivePosition == Position.Empty)
                        {
                            sender.Grid.Selection.SelectColumn(sender.Position.Column, true);
                            sender.Grid.Selection.FocusFirstCell(false);
                        }

                        ((GridBase)sender.Grid).AllCellsInRangeAreSelected(sender.Position);
                    }

                    sender.Grid.ResumeLayout();
                }
            }

            public override void OnDoubleClick(CellContext sender, EventArgs e)
            {
                OnClick(sender, e);
            }

            public override void OnMouseDown(CellContext sender, MouseEventArgs e)
            {
                // Only a left press with the default cursor, not a resize cursor, leaves Row mode
                // for Cell mode before the base handler runs.
                if (e.Button == MouseButtons.Left && sender.Grid.Cursor == Cursors.Default)
                {
                    if (sender.Grid.SelectionMode == GridSelectionMode.Row)
                    {
                        sender.Grid.SelectionMode = GridSelectionMode.Cell;
                    }

                    base.OnMouseDown(sender, e);
                }
            }

            public override void OnMouseUp(CellContext sender, MouseEventArgs e)
            {
                // Sorting happens on a middle-button release over the same header, with the
                // default cursor, on a non-empty grid whose header has automatic sorting off.
                if (e.Button == MouseButtons.Middle && sender.Cell.GetType() == typeof(ColumnHeader) && sender.Grid.Cursor == Cursors.Default && sender.Grid.PositionAtPoint(sender.Grid.PointToClient(Cursor.Position)) == sender.Position && (!((GridBase)sender.Grid).IsEmpty() && !((ColumnHeader)sender.Cell).AutomaticSortEnabled))
                {
                    Grid grid = (Grid)sender.Grid;
                    _sortAsc = !_sortAsc;
                    // Sorts rows 1 to RowsCount minus FixedRows across columns 1 to ColumnsCount
                    // minus 1. With 11 rows and 1 fixed row, that is rows 1 to 10.
                    sender.Grid.SortRangeRows(new Range(1, 1, grid.RowsCount - grid.FixedRows, grid.ColumnsCount - 1), sender.Position.Column, _sortAsc, new MultiColumnsComparer());
                    // The selection survives only if it is a full column and the active cell is in
                    // the sorted column.
                    if (!((GridBase)sender.Grid).FullColumnIsSelected() || sender.Grid.Selection.ActivePosition.Column != sender.Position.Column)
                    {
                        sender.Grid.Selection.ResetSelection(false);
                        sender.Grid.SelectionMode = GridSelectionMode.Cell;
                    }

                    // Clears the sort arrow on every header from column 1 onward, so only the
                    // sorted column shows one.
                    for (int j = 1; j < sender.Grid.Columns.Count; j++)
                    {
                        ((ColumnHeader)((GridBase)sender.Grid)[0, j]).SortStatus = new SortStatus(DevAge.Drawing.HeaderSortStyle.None);
                    }

                    DevAge.Drawing.HeaderSortStyle headerSortStyle = (_sortAsc ? DevAge.Drawing.HeaderSortStyle.Ascending : DevAge.Drawing.HeaderSortStyle.Descending);
                    ((ColumnHeader)sender.Cell).SortStatus = new SortStatus(headerSortStyle);
                    InitSelectionChangedEvent(sender, _selection_SelectionChanged_Callback);
                    sender.Grid.Selection.Focus(new Position(sender.Position.Row + 1, sender.Position.Column), false);
                    sender.Grid.Refresh();
                }

                // Custom scroll bars are recalculated on every mouse release, whatever the button.
                sender.Grid.RecalcCustomScrollBars();
            }

            /// <summary>
            /// Selects from firstRow down to the row before the first null or ColumnHeader cell
            /// below it, or to the last row. With firstRow 0 and a header at row 6, rows 0 to 5 are
            /// selected.
            /// </summary>
            private void SelectColumn(int column, int firstRow, bool select)
            {
                int lastRow = _gridControl.RowsCount - 1;
                for (int i = firstRow + 1; i < _gridControl.RowsCount; i++)
                {
                    if (_gridControl[i, column] == null || _gridControl[i, column].GetType() == typeof(ColumnHeader))
                    {
                        lastRow = i - 1;
                        break;
                    }
                }

                _gridControl.Selection.SelectRange(new Range(firstRow, column, lastRow, column), select);
            }
        }

        /// <summary>
        /// Row header controller. selRowsUp keeps the selected row indexes, sorted, as of the last
        /// mouse-up.
        /// </summary>
        public class GridRowHeaderClickEvent : ControllerBase
        {
            private Grid _gridControl;

            private Selection_SelectionChanged_Callback _selection_SelectionChanged_Callback;

            private Array selRowsUp = new int[0];

            public GridRowHeaderClickEvent(Grid gridControl, Selection_SelectionChanged_Callback selection_SelectionChanged_Callback)
            {
                _gridControl = gridControl;
                _selection_SelectionChanged_Callback = selection_SelectionChanged_Callback;
            }

            public override void OnClick(CellContext sender, EventArgs e)
            {
                // An HSplit cursor means the click ended a row resize, so it is ignored.
                if (sender.Grid.Cursor == Cursors.HSplit)
                {
                    return;
                }

                if (((MouseEventArgs)e).Button == MouseButtons.Left)
                {
                    base.OnClick(sender, e);
                    bool ctrlPressed = Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.ControlKey;
                    bool shiftPressed = Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == Keys.ShiftKey;
                    // The selection is cleared on a plain click. It is always cleared when a full
                    // column is selected, so rows and columns are never mixed.
                    if (!ctrlPressed && !shiftPressed || ((GridBase)sender.Grid).FullColumnIsSelected())
                    {
                        sender.Grid.Selection.ResetSelection(false);
                    }

                    int[] rowsIndex = _gridControl.Selection.GetSelectionRegion().GetRowsIndex();
                    int firstSelectedRow = 0;
                    int lastSelectedRow = 0;
                    if (rowsIndex.Length != 0)
                    {
                        firstSelectedRow = _gridControl.Selection.GetSelectionRegion().GetRowsIndex()[0];
                        lastSelectedRow = rowsIndex.Last();
                    }

                    // Shift rebuilds the range between the anchor row and the clicked row across
                    // columns 1 onward. With rows 3 to 4 selected, Shift-clicking row 7 selects
                    // rows 3 to 7 with focus on row 3. Shift-clicking row 1 selects rows 1 to 4
                    // with focus on row 4.
                    if (shiftPressed && rowsIndex.Length != 0)
                    {
                        sender.Grid.Selection.ResetSelection(false);
                        if (sender.Position.Row > firstSelectedRow)
                        {
                            sender.Grid.Selection.SelectRange(new Range(firstSelectedRow, 1, sender.Position.Row, sender.Grid.Columns.Count), true);
                            sender.Grid.Selection.Focus(new Position(firstSelectedRow, 1), false);
                        }
                        else
                        {
                            sender.Grid.Selection.SelectRange(new Range(sender.Position.Row, 1, lastSelectedRow, sender.Grid.Columns.Count), true);
                            sender.Grid.Selection.Focus(new Position(lastSelectedRow, 1), false);
                        }
                    }

                    bool select = true;
                    // Ctrl-click on a row other than the active row deselects it.
                    if (ctrlPressed && sender.Grid.Selection.ActivePosition.Row != sender.Position.Row)
                    {
                        select = false;
                    }

                    InitSelectionChangedEvent(sender, _selection_SelectionChanged_Callback);
                    sender.Grid.Selection.SelectCell(sender.Position, select);
                    if (ctrlPressed)
                    {
                        sender.EndEdit(true);
                    }

                    // If nothing is active after the click, the row is selected and the first cell
                    // focused.
                    if (sender.Grid.Selection.ActivePosition == Position.Empty)
                    {
                        sender.Grid.Selection.SelectRow(sender.Position.Row, true);
                        sender.Grid.Selection.FocusFirstCell(false);
                    }

                    sender.Grid.Refresh();
                }
            }

            public override void OnDoubleClick(CellContext sender, EventArgs e)
            {
                OnClick(sender, e);
            }

            public override void OnMouseDown(CellContext sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left && sender.Grid.Cursor == Cursors.Default)
                {
                    // Leaving Cell mode clears the active cell and saves the selection, and
                    // FullRowIsSelected is read before the switch to Row mode. If several full
                    // rows were selected, they are restored and focus goes to the clicked header.
                    if (sender.Grid.SelectionMode == GridSelectionMode.Cell)
                    {
                        sender.Grid.Selection.SelectCell(sender.Grid.Selection.ActivePosition, false);
                        RangeRegion selectionRegion = sender.Grid.Selection.GetSelectionRegion();
                        bool fullRowSelected = ((GridBase)sender.Grid).FullRowIsSelected();
                        sender.Grid.SelectionMode = GridSelectionMode.Row;
                        if (selectionRegion.GetRowsIndex().Length > 1 & fullRowSelected)
                        {
                            ((GridBase)sender.Grid).SelectRangeRegion(selectionRegion);
                            sender.Grid.Selection.Focus(new Position(sender.Position.Row, sender.Position.Column), false);
                        }
                    }

                    if (sender.Grid.Selection.ActivePosition == Position.Empty)
                    {
                        sender.Grid.Selection.Focus(new Position(sender.Position.Row, sender.Position.Column), true);
                    }

                    base.OnMouseDown(sender, e);
                }

                // Runs for every mouse button with null event args, so the callback must accept a
                // null e.
                _selection_SelectionChanged_Callback?.Invoke(sender.Grid, null);
            }

            public override void OnMouseUp(CellContext sender, MouseEventArgs e)
            {
                SortSelRows(sender, e);
                base.OnMouseUp(sender, e);
            }

            private void SortSelRows(CellContext sender, MouseEventArgs e)
            {
                // The row indexes are sorted ascending before being stored.
                int[] rowsIndex = sender.Grid.Selection.GetSelectionRegion().GetRowsIndex();
                Array.Sort(rowsIndex);
                selRowsUp = rowsIndex;
            }
        }

        /// <summary>
        /// GridSelectionChanged - Callback.
        /// </summary>
        public delegate void Selection_SelectionChanged_Callback(object sender, RangeRegionChangedEventArgs e);
    }
}
