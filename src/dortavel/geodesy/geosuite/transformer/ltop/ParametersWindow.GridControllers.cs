/*
 * These controllers give the window's SourceGrid grids their keyboard, header-click, cell-click
 * and value-change behaviour. Header controllers and the cell controller share the grid's
 * SelectionMode: a row-header mouse-down switches the grid to Row mode, and a plain column-header
 * click or plain cell click switches it back to Cell mode and attaches the window's
 * Selection_SelectionChanged handler again. Value-change handlers branch on the grid's Name and
 * call back into the window to recount support points, recolour GNSS rows or re-highlight used
 * groups. Both value-change paths skip work while the grid reports IsSuspended, so bulk fills do
 * not repeat it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.XPath;

using DevAge.Drawing;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using SourceGrid.BindingHelpers;
using SourceGrid.Conditions;
using DevAge.ComponentModel.Converter;
using DevAge.ComponentModel.Validator;

using dortavel.geodesy.fileeditor;
using static dortavel.geodesy.fileeditor.SpecialParsers.MeasuresFile;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
    public partial class ParametersWindow : Form
    {
        /// <summary>
        /// Clears the selected cells on Delete and moves focus on Home or End, using the grid
        /// passed to the constructor rather than sender.Grid.
        /// </summary>
        public class KeyEvent : ControllerBase
        {
            private Grid _gridControl;

            public KeyEvent(Grid gridControl)
            {
                _gridControl = gridControl;
            }

            public override void OnKeyDown(CellContext sender, KeyEventArgs e)
            {
                base.OnKeyDown(sender, e);

                // Delete clears each selected cell outside row 0; a cell that is not a checkbox
                // and whose editor is missing or disallows null keeps its value.
                if (e.KeyCode == Keys.Delete)
                {
                    foreach (Position pos in _gridControl.Selection.GetSelectionRegion().GetCellsPositions())
                    {
                        if (pos.Row > 0)
                        {
                            var type = _gridControl[pos.Row, pos.Column].View.GetType();
                            // Checkbox views are compared by exact type and get false instead of
                            // null, so a checkbox never ends up with no value.
                            if (type == typeof(SourceGrid.Cells.Views.CheckBox))
                            {
                                _gridControl[pos.Row, pos.Column].Value = false;
                            }
                            else if (_gridControl[pos.Row, pos.Column].Editor != null && _gridControl[pos.Row, pos.Column].Editor.AllowNull)
                            {
                                _gridControl[pos.Row, pos.Column].Value = null;
                            }
                        }
                    }
                }
                else if (e.KeyCode == Keys.Home)
                {
                    // Home focuses the first non-fixed row at column 1, not column 0; Handled
                    // stops the grid's own Home handling from running as well.
                    _gridControl.Selection.Focus(new Position(_gridControl.FixedRows, 1), true);
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.End)
                {
                    // End focuses the bottom-right cell, whatever the last row and column are,
                    // including when the grid has no data rows.
                    _gridControl.Selection.Focus(new Position(_gridControl.RowsCount - 1, _gridControl.ColumnsCount - 1), true);
                    e.Handled = true;
                }
            }

            /// <summary>
            /// Only forwards to the base controller; it adds no key-up behaviour.
            /// </summary>
            public override void OnKeyUp(CellContext sender, KeyEventArgs e)
            {
                base.OnKeyUp(sender, e);
            }
        }

        /// <summary>
        /// Selects whole column blocks from a clicked column header; the two anchor fields persist
        /// between clicks so Shift can extend a range and Ctrl can toggle from the last plain
        /// click.
        /// </summary>
        private class ColumnHeaderClickEvent : ControllerBase
        {
            private Grid _gridControl;
            private int _firstColumnSelected = 0;
            private int _firstRowSelected = 0;

            public ColumnHeaderClickEvent(Grid gridControl)
            {
                _gridControl = gridControl;
            }

            public override void OnClick(CellContext sender, EventArgs e)
            {
                base.OnClick(sender, e);

                // The modifiers are compared with ==, so pressing Ctrl and Shift together matches
                // neither flag and the click is handled as a plain one.
                bool isCtrlKey = ModifierKeys == Keys.Control || ModifierKeys == Keys.ControlKey;
                bool isShiftKey = ModifierKeys == Keys.Shift || ModifierKeys == Keys.ShiftKey;

                // Layout stays suspended until ResumeLayout at the end, so the many range
                // selections below repaint once.
                sender.Grid.SuspendLayout();

                if (sender.Position.Column == 0)
                {
                    // A click on the column 0 header selects the whole grid from (0,0) to the last
                    // row and column, and the anchors are left unchanged.
                    sender.Grid.Selection.SelectRange(new Range(0, 0, sender.Grid.Rows.Count - 1, sender.Grid.Columns.Count - 1), true);
                }
                else // Range starts in a column (not the first)
                {
                    if (isCtrlKey || isShiftKey)
                    {
                        // Scans the current selection for column-header and row-header cells,
                        // stopping once both kinds are found.
                        bool columHeaderPresent = false;
                        bool rowHeaderPresent = false;

                        foreach (Position pos in sender.Grid.Selection.GetSelectionRegion().GetCellsPositions())
                        {
                            if (_gridControl[pos.Row, pos.Column].GetType() == typeof(SourceGrid.Cells.ColumnHeader))
                            {
                                columHeaderPresent = true;
                                if (rowHeaderPresent)
                                    break;
                            }
                            else if (_gridControl[pos.Row, pos.Column].GetType() == typeof(SourceGrid.Cells.RowHeader))
                            {
                                rowHeaderPresent = true;
                                if (columHeaderPresent)
                                    break;
                            }
                        }

                        // don't allow incompatible selection mode
                        if (!columHeaderPresent | rowHeaderPresent)
                        {
                            // Ctrl or Shift only extends a selection that holds column headers and
                            // no row headers; any other selection is cleared before extending.
                            sender.Grid.Selection.ResetSelection(false);
                        }
                    }
                    else
                    {
                        // A plain click always starts a new selection; if a row-header click had
                        // left the grid in Row mode, Cell mode is restored here.
                        sender.Grid.Selection.ResetSelection(false);
                        if (_gridControl.SelectionMode == GridSelectionMode.Row)
                        {
                            _gridControl.SelectionMode = GridSelectionMode.Cell;
                            try
                            {
                                // Walks up the Parent chain to the owning ParametersWindow; if
                                // none is found, ctrl becomes null, the exception is swallowed and
                                // the grid stays in Cell mode with no handler attached.
                                Control ctrl = _gridControl.Parent;
                                Type type = ctrl.GetType();
                                while (type != typeof(ParametersWindow))
                                {
                                    ctrl = ctrl.Parent;
                                    type = ctrl.GetType();
                                }
                                ParametersWindow paramWin = (ParametersWindow)ctrl;

                                _gridControl.Selection.SelectionChanged += new RangeRegionChangedEventHandler(paramWin.Selection_SelectionChanged);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    int[] columns = _gridControl.Selection.GetSelectionRegion().GetColumnsIndex();
                    int[] rows = _gridControl.Selection.GetSelectionRegion().GetRowsIndex();

                    if (isShiftKey)
                    {
                        // Shift selects every column between the anchor and the clicked column,
                        // inclusive and in either direction: anchor 2 and click 5 gives columns 2
                        // to 5, and click 1 gives columns 1 and 2, each starting at the clicked
                        // header's row.
                        sender.Grid.Selection.ResetSelection(false);
                        if (sender.Position.Column >= _firstColumnSelected)
                        {
                            for (int i = _firstColumnSelected; i <= sender.Position.Column; i++)
                            {
                                SelectColumn(i, sender.Position.Row, true);
                            }
                        }
                        else
                        {
                            for (int i = sender.Position.Column; i <= _firstColumnSelected; i++)
                            {
                                SelectColumn(i, sender.Position.Row, true);
                            }
                        }
                    }
                    else if (isCtrlKey && (sender.Position.Row == _firstRowSelected || sender.Position.Column == _firstColumnSelected))
                    {
                        // A Ctrl click on a header in the anchor's row or column toggles that
                        // column: the cell just below the header decides, so a selected cell there
                        // means the column is deselected.
                        SelectColumn(sender.Position.Column, sender.Position.Row, !sender.Grid.Selection.IsSelectedCell(new Position(sender.Position.Row + 1, sender.Position.Column)));
                    }
                    else
                    {
                        if (isCtrlKey)
                        {
                            // Other Ctrl clicks and plain clicks make the clicked header the new
                            // anchor; Ctrl clears first, and a plain click was already cleared
                            // above.
                            sender.Grid.Selection.ResetSelection(false);
                        }
                        _firstColumnSelected = sender.Position.Column;
                        _firstRowSelected = sender.Position.Row;
                        SelectColumn(sender.Position.Column, sender.Position.Row, true);
                    }
                }

                // re-focus grid if first selected column/row and/or the focused cell header was removed
                if (sender.Grid.Selection.ActivePosition == Position.Empty)
                {
                    // A deselection can remove the active cell, so focus goes back to the first
                    // cell to keep the grid focusable.
                    sender.Grid.Selection.FocusFirstCell(false);
                }

                sender.Grid.ResumeLayout();
            }

            /// <summary>
            /// Selects or deselects one column block from the header row down to the row before the
            /// next null or ColumnHeader cell, or to the last row; for a header at row 0 with
            /// another header at row 5, rows 0 to 4 are selected, header included.
            /// </summary>
            private void SelectColumn(int column, int firstRow, bool select)
            {
                int lastRow = _gridControl.RowsCount - 1;
                for (int i = firstRow + 1; i < _gridControl.RowsCount; i++)
                {
                    if (_gridControl[i, column] == null || _gridControl[i, column].GetType() == typeof(SourceGrid.Cells.ColumnHeader))
                    {
                        lastRow = i - 1;
                        break;
                    }
                }
                _gridControl.Selection.SelectRange(new Range(firstRow, column, lastRow, column), select);
            }
        }

        /// <summary>
        /// Selects rows from row-header clicks, putting the grid in Row mode on mouse-down;
        /// selRowsUp holds the sorted row indexes recorded by the latest OnMouseUp.
        /// </summary>
        private class RowHeaderClickEvent : ControllerBase
        {
            private Grid _gridControl;
            private System.Array selRowsUp = new int[0];

            public RowHeaderClickEvent(Grid gridControl)
            {
                _gridControl = gridControl;
            }

            public override void OnClick(CellContext sender, EventArgs e)
            {
                base.OnClick(sender, e);

                bool isCtrlKey = ModifierKeys == Keys.Control || ModifierKeys == Keys.ControlKey;
                bool isShiftKey = ModifierKeys == Keys.Shift || ModifierKeys == Keys.ShiftKey;

                // Without Ctrl or Shift the old selection is dropped, so a plain click leaves only
                // the clicked row selected.
                if (!isCtrlKey && !isShiftKey)
                {
                    sender.Grid.Selection.ResetSelection(false);
                }

                bool selectCellInSelectedRow = true;
                // A Ctrl click on a row already in selRowsUp deselects it; any other click selects
                // it, so Ctrl toggles rows.
                if (isCtrlKey && Array.IndexOf(selRowsUp, sender.Position.Row) != -1)
                    selectCellInSelectedRow = false;

                sender.Grid.Selection.SelectCell(sender.Position, selectCellInSelectedRow);

                // re-focus grid if first selected column/row and/or the focused cell header was removed
                if (sender.Grid.Selection.ActivePosition == Position.Empty)
                {
                    sender.Grid.Selection.FocusFirstCell(false);
                }

                // Refresh repaints at once so the changed header and row highlighting shows right
                // away.
                sender.Grid.Refresh();
            }

            public override void OnMouseDown(CellContext sender, MouseEventArgs e)
            {
                // Row mode is set before the base handler runs so the mouse-down already selects
                // by row; column-header and cell clicks set Cell mode again.
                if (_gridControl.SelectionMode == GridSelectionMode.Cell)
                {
                    _gridControl.SelectionMode = GridSelectionMode.Row;
                }
                base.OnMouseDown(sender, e);
            }

            public override void OnMouseUp(CellContext sender, MouseEventArgs e)
            {
                // GetRowsIndex returns the rows of the whole selection; Array.Sort orders this
                // array in place before it is stored.
                int[] localSel = _gridControl.Selection.GetSelectionRegion().GetRowsIndex();
                System.Array.Sort(localSel);
                selRowsUp = localSel;
                base.OnMouseUp(sender, e);
            }
        }
        
        /// <summary>
        /// Restores Cell mode on plain cell clicks, scrolls edited cells into view and reacts to
        /// value changes in the points and GNSS grids.
        /// </summary>
        private class CellClickEvent : ControllerBase
        {
            private Grid _gridControl;
            private ParametersWindow _paramWin;

            public CellClickEvent(Grid gridControl, ParametersWindow paramWin)
            {
                _gridControl = gridControl;
                _paramWin = paramWin;
            }

            public override void OnMouseDown(CellContext sender, System.Windows.Forms.MouseEventArgs e)
            {
                bool isCtrlKey = ModifierKeys == Keys.Control || ModifierKeys == Keys.ControlKey;
                bool isShiftKey = ModifierKeys == Keys.Shift || ModifierKeys == Keys.ShiftKey;

                if (_gridControl.SelectionMode == GridSelectionMode.Row || _gridControl.SelectionMode == GridSelectionMode.Column)
                {
                    // Only a plain click leaves Row or Column mode, so Ctrl or Shift clicks can
                    // keep adding to a row or column selection.
                    if (!isCtrlKey && !isShiftKey)
                    {
                        _gridControl.SelectionMode = GridSelectionMode.Cell;
                        // The window's selection handler is attached again each time Cell mode is
                        // restored here, as the column-header controller also does.
                        _gridControl.Selection.SelectionChanged += new RangeRegionChangedEventHandler(_paramWin.Selection_SelectionChanged);

                        _gridControl.Selection.SelectCell(sender.Position, true);
                        _gridControl.Selection.FocusFirstCell(false);
                    }
                }

                base.OnMouseDown(sender, e);
            }

            public override void OnEditStarting(CellContext sender, CancelEventArgs e)
            {
                // Scrolls the cell into view before the editor opens, so the editor is not placed
                // off screen.
                _gridControl.ShowCell(sender.Position, true);

                base.OnEditStarting(sender, e);
            }

            public override void OnValueChanged(CellContext sender, EventArgs e)
            {
                // In gridPoints, changes to columns after column 1 recount support points; the
                // window is taken as exactly four Parent levels above the grid, and the cast
                // throws if it is not.
                if (sender.Grid.Name == "gridPoints")
                {
                    // calculate used points when grid value changes
                    // also: be sure grid is not suspended, because otherwise calculation is done several times
                    if (sender.Position.Column > 1 && !sender.Grid.IsSuspended())
                    {
                        ((ParametersWindow)(_gridControl.Parent.Parent.Parent.Parent)).UpdateSupportPointsCount();
                    }
                }
                else if (sender.Grid.Name == "gridGnss")
                {
                    // Set used time to white
                    if (sender.Position.Column == 1 && !sender.Grid.IsSuspended() && _gridControl.Tag != null)
                    {
                        // Time (sender.Value) is compared to measurement time steps,
                        // and highlighted if in use.
                        List<string> timesList = (List<string>)_gridControl.Tag;
                        // The grid's Tag must hold a List<string> of used time steps; a row whose
                        // column 1 value is in that list turns white from column 1 onward, and any
                        // other row turns gray.
                        Color color = Color.Gray;
                        // Contains is called with an object value, so it compares by object
                        // equality; a string equal to a list entry matches, and null or non-string
                        // values never do.
                        if (Enumerable.Contains(timesList, _gridControl[sender.Position.Row, 1].Value))
                            color = Color.White;
                        
                        for (int i = 1; i < _gridControl.ColumnsCount; i++)
                            _gridControl[sender.Position.Row, i].View.BackColor = color;

                        _gridControl.Refresh();
                    }
                }

                base.OnValueChanged(sender, e);
            }
        }
        
        /// <summary>
        /// Runs the window's highlighting for the distance, azimuth, direction and GNSS grids after
        /// a cell value changes, and only while the grid is enabled.
        /// </summary>
        private class ValueChangedEvent : ControllerBase
        {
            private Grid _gridControl;
            private ParametersWindow _paramWin;

            // fires after cell value has changed
            public ValueChangedEvent(Grid gridControl, ParametersWindow paramWin)
            {
                _gridControl = gridControl;
                _paramWin = paramWin;
            }

            public override void OnValueChanged(CellContext sender, System.EventArgs e)
            {
                base.OnValueChanged(sender, e);

                // Returns while the grid is suspended so bulk loading does not re-highlight on
                // every cell.
                if (_gridControl.IsSuspended()) { return; }

                // when value changed, check if point has been used for points check or not
                // and adjust color coding
                // used distance groups
                if (_gridControl.Enabled == true && _gridControl.Name == "gridGroupsDist")
                {
                    // In the distance-group grid, column 2 marks used additive constants and
                    // column 3 marks used scale corrections; the group highlighting at the end
                    // then runs for every column.
                    if (sender.Position.Column == 2)
                    {
                        // marking done by method
                        _paramWin.HighlightUsedAddConst();
                    }
                    else if (sender.Position.Column == 3)
                    {
                        // marking done by method
                        _paramWin.HighlightUsedScaleCorr();
                    }
                    else if (sender.Position.Column > 3 && sender.Value == null)
                    {
                        // check boxes should not have null value, check here if user deleted it and set value to false
                        sender.Value = 0.0;
                    }

                    // Uses the window's _measuresUsedDistGroups list, so the colouring always
                    // follows that list and not the single edited cell.
                    _paramWin.HightlightUsedDistGroups(_paramWin._measuresUsedDistGroups);
                }
                // used azimuth groups
                else if (_gridControl.Enabled == true && _gridControl.Name == "gridGroupsAzi")
                {
                    _paramWin.HightlightUsedAziGroups(_paramWin._measuresUsedAziGroups);
                }
                // used direction groups
                else if (_gridControl.Enabled == true && _gridControl.Name == "gridGroupsDir")
                {
                    _paramWin.HightlightUsedDirGroups(_paramWin._measuresUsedDirGroups);
                }
                // used gnss names
                else if (_gridControl.Enabled == true && _gridControl.Name == "gridGnss")
                {
                    // In the GNSS grid only column 1 edits matter; "AFFINE" with trailing spaces
                    // is trimmed and written back as "AFFIN".
                    if (sender.Position.Column == 1)
                    {
                        // abbreviate ambiguity parameter AFFINE (not possible to enter longer strings)
                        if (sender.Value != null && sender.Value.ToString().TrimEnd() == "AFFINE")
                        {
                            _gridControl[sender.Position.Row, sender.Position.Column].Value = "AFFIN";
                        }

                        bool affin;
                        if (sender.Value != null && sender.Value.ToString().TrimEnd() == "AFFIN")
                        {
                            // disable editing for some of the cells which correspond to ambiguity parameter FIX or FLOAT
                            affin = true;
                        }
                        else
                        {
                            affin = false;
                        }

                        // Every column from 2 onward that has an editor becomes read-only when the
                        // value is AFFIN and editable otherwise; columns without an editor are
                        // skipped.
                        for (int i = 2; i < _gridControl.ColumnsCount; i++)
                        {
                            // enable/disable necessary cells
                            if (_gridControl[sender.Position.Row, i].Editor != null)
                            {
                                _gridControl[sender.Position.Row, i].Editor.EnableEdit = !affin;
                                if (affin)
                                {
                                    // disable cells
                                    // set default values to make sure value is correct
                                    if (i == 2 || i == 3 || i == 5 || i == 7 || i == 8)
                                        _gridControl[sender.Position.Row, i].Value = "+";
                                    else if (i == 4 || i == 6 || i == 9)
                                        _gridControl[sender.Position.Row, i].Value = "0";

                                    if (i <= 9)
                                        _gridControl[sender.Position.Row, i].View.ForeColor = Color.LightGray;
                                }
                                else
                                {
                                    // other ambiguity parameter, enable cells
                                    if (_gridControl[sender.Position.Row, i].Editor.EnableEdit && _gridControl[sender.Position.Row, i].View.ForeColor == Color.LightGray)
                                        _gridControl[sender.Position.Row, i].View.ForeColor = Color.Black;
                                }
                            }
                        }

                        // Repaints once after the whole row has been updated.
                        _gridControl.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Delegate types whose signatures match window methods of similar names: int results for
        /// the adjustment-type getters, a List&lt;string&gt; for the highlight methods, a file
        /// index for parsing, and the usual event signature for the combo-box handler.
        /// </summary>
        private delegate int GetAdjustTypeAltCallback();
        private delegate int GetAdjustTypePlaCallback();
        private delegate void HightlightUsedAziGroupsCallback(List<string> listGroups);
        private delegate void HightlightUsedDirGroupsCallback(List<string> listGroups);
        private delegate void HightlightUsedDistGroupsCallback(List<string> listGroups);
        private delegate void HightlightUsedGnssNamesCallback(List<string> listNames);
        private delegate void ParseMeasureFileCallback(int fileIndex);
        private delegate void cboFreeFixedPtPla_SelectedIndexChangedCallback(object sender, EventArgs e);
    }
}
