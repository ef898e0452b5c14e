/*
 * Provides the context menu for a points grid as a user control, with items and their starting
 * states built by the designer code. SetAdapter must be called before the menu opens or a
 * selection event arrives, because every handler reads the grid, windows and callbacks from
 * _adapter. On each selection change the control enables items from the selection and the active
 * cell's type, then forwards the event. A click is routed by the item's position in the menu. It
 * then invokes an adapter callback (reload, delete all), delegates to ContextMnuGridEdit (copy,
 * edit, sort) or toggles checkbox cells directly.
 */
using System;
using System.Linq;
using System.Windows.Forms;

// How to create a context menu in usercontrol-class
// http://stackoverflow.com/questions/3080241/how-do-you-place-an-image-into-a-net-toolstripmenuitem


namespace dortavel.geodesy.geosuite.transformer
{

    public partial class ContextMnuPointEdit : UserControl
 
    {

        #region Private Trivial Fields

        /// <summary>
        /// Static, so one flag is shared by every instance; it is passed as the first argument to
        /// the Output calls below and starts as true.
        /// </summary>
        private static bool _debug = true;

        /// <summary>
        /// Stays null until SetAdapter is called.
        /// </summary>
        CtxtMnuPointsGridAdapter _adapter;

        #endregion


        #region Traits

        /// <summary>
        /// Setting this changes logging for all instances at once, since the backing field is
        /// static.
        /// </summary>
        public static bool Debug
        {
            get { return _debug; }
            set { _debug = value; }
        }

        #endregion


        #region Constructor(s)

        /// <summary>
        /// InitializeComponent creates the menu; most items start disabled until
        /// Selection_SelectionChanged recomputes them.
        /// </summary>
        public ContextMnuPointEdit()
        {
            InitializeComponent();
        }
        #endregion


        #region Public Members

        // ... GetContextMnu()
        public ContextMenuStrip GetContextMnu()
        {
            // The host attaches this strip to its grid; the Opening, Closed and ItemClicked
            // handlers wired in the designer travel with it.
            return _ctxtMnuPointsGrid;
        }

        /// <summary>
        /// Later handlers use whichever adapter was set last, so replacing it redirects grid access
        /// and callbacks.
        /// </summary>
        public void SetAdapter(CtxtMnuPointsGridAdapter adapter)
        {
            this._adapter = adapter;
        }

        //  SelectionChanged(...)
        public void SelectionChanged(object sender, SourceGrid.RangeRegionChangedEventArgs e)
        {
            // Menu states are updated before the adapter callback runs, so the callback sees the
            // new Enabled values; the callback is optional.
            GridBase grid           = ContextMnuGridEdit.GetGridObject(sender);
            Selection_SelectionChanged(sender, e);
            _adapter.GetCallback_SelectionChanged()?.Invoke(grid, e);
        }


        //  Method Selection_SelectionChanged(...)
        public void Selection_SelectionChanged(object sender, SourceGrid.RangeRegionChangedEventArgs e)
        {
            GridBase grid = ContextMnuGridEdit.GetGridObject(sender);

            // The event normally comes from a selection object; if the direct cast throws, a
            // warning is logged and the grid's own Selection is used instead.
            SourceGrid.Selection.SelectionBase selBase;
            try
            {
                selBase = (SourceGrid.Selection.SelectionBase) sender;
            }
            catch(Exception exc)
            {
                Output.WriteWarning(_debug, "ContextMnuPointEdit, Selection_SelectionChanged: " + exc.Message, exc.StackTrace);
                selBase = (SourceGrid.Selection.SelectionBase) grid.Selection;
            }

            // Sorted so First() gives the lowest column and row, i.e. the upper-left corner of the
            // selection.
            int[] selCols   = selBase.GetSelectionRegion().GetColumnsIndex();
            Array.Sort(selCols);
            // Helpers for rows of grid
            int[] selRows   = selBase.GetSelectionRegion().GetRowsIndex();
            Array.Sort(selRows);

            // get active cell type -> if there is no selection active cell == upperleft cell of selection
            Type activeCellType;

            // The active cell's type decides the checkbox and edit rules below.
            if (!grid.Selection.IsEmpty())
            {
                // No active cell: return early and leave every item's state as it was.
                if (grid.Selection.ActivePosition == new SourceGrid.Position(-1, -1)) return;

                // at least one row is selected
                if (selRows.First() == 0 && !grid.IsEmpty())
                {
                    // in case data rows were previously fixed, we can forget completely ;)
                    // NOTE: this happens only if fixed rows are used (subject to changes as we are trying to get along without)
                    selRows[0] = grid.FixedRows;
                }

                // If the first selected row is 0, it is first moved to FixedRows so the fallback
                // reads a data cell; e.g. FixedRows 1 and rows {0,1,2} fall back to row 1. The
                // fallback is used only when the active cell is null.
                activeCellType = (grid[grid.Selection.ActivePosition.Row, grid.Selection.ActivePosition.Column] != null) 
                    ? grid[grid.Selection.ActivePosition.Row, grid.Selection.ActivePosition.Column].GetType() 
                    : grid[selRows.First(), selCols.First()].GetType();
            }
            else
            {
                // With nothing selected, a missing active cell is treated as a column header,
                // which never matches the CheckBox type.
                activeCellType = (grid[grid.Selection.ActivePosition.Row, grid.Selection.ActivePosition.Column] != null) 
                    ? grid[grid.Selection.ActivePosition.Row, grid.Selection.ActivePosition.Column].GetType() 
                    : typeof(SourceGrid.Cells.ColumnHeader);
            }
            

            #region enable of menu items
            // reload points
            ctxtMnuPointsReload.Enabled             = _adapter.GetCallback_CtxtMnuPointsReload_Click() != null && ctxtMnuPointsReload.Enabled;
            // copy to clipboard
            ctxtMnuPointsCopy.Enabled               = !grid.IsEmpty();
            // (de)activate selected point(s)
            ctxtMnuPointsCheck.Enabled              = (((selCols.Length != 0 && grid.ActiveCellIsEditable()
                                                      &&    (activeCellType == typeof(SourceGrid.Cells.CheckBox))) 
                                                      ||    (grid.FullRowIsSelected() && CheckBoxCellIsEditable(grid))));
            // sort
            ctxtMnuPointsSort.Enabled               = (selRows.Length > 1
                                                      && !(grid.FullColumnIsSelected() && selRows.Length - grid.FixedRows <= 1)); // no single cell on data grid
            // (de)activate all points
            ctxtMnuPointsCheckAll.Enabled          =   ((grid.ActiveCellIsEditable() && !grid.IsEmpty()) 
                                                       || (grid.FullRowIsSelected() && CheckBoxCellIsEditable(grid)));
            // delete all points
            ctxtMnuPointsDelAll.Enabled             = grid.ActiveCellIsEditable()
                                                    && _adapter.GetCallback_CtxtMnuPointsDelAll_Click() != null
                                                    && !grid.IsEmpty();
            // edit selected point(s)
            ctxtMnuPointsEdit.Enabled               = (grid.ActiveCellIsEditable() && !grid.IsEmpty() 
                                                        && (activeCellType != typeof(SourceGrid.Cells.CheckBox)));

            // Edit is hidden whenever it is disabled, so it appears only for an editable,
            // non-checkbox active cell in a non-empty grid. Sort above needs more than one
            // selected row, and a full-column selection on a grid with FixedRows 1 needs at least
            // three rows, e.g. {0,1} is too few.
            ctxtMnuPointsEdit.Visible               = ctxtMnuPointsEdit.Enabled;
            #endregion

        }
        #endregion


        #region Private Members

        // Method SetInverseValueOfCheckbox(...)
        private static void SetInverseValueOfCheckbox(SourceGrid.Grid grid, SourceGrid.Position cellPos)
        {
            // Only editable CheckBox cells are inverted; every other cell type is skipped. The
            // cell's Value is cast to bool, so a toggled cell must hold one.
            if (     grid[cellPos].GetType() != typeof(SourceGrid.Cells.ColumnHeader) 
                &&   grid[cellPos].GetType() != typeof(SourceGrid.Cells.RowHeader) 
                &&   grid[cellPos].GetType() == typeof(SourceGrid.Cells.CheckBox)
                &&   GridBase.CellIsEditable(grid, cellPos))
            {
                grid[cellPos].Value = !(bool)grid[cellPos].Value;
            }
        }

        // Method CheckBoxCellIsEditable(...)
        private static bool CheckBoxCellIsEditable(GridBase grid)
        {
            // Tells whether the row of the active cell holds an editable checkbox; without an
            // active cell, the first selected cell's row is used.
            SourceGrid.Position curPos      = grid.Selection.ActivePosition;
            bool checkBoxIsEditable         = false;

            if (curPos == new SourceGrid.Position(-1, -1))
            {
                if (!grid.Selection.IsEmpty())
                {
                    curPos = grid.Selection.GetSelectionRegion().GetCellsPositions().First();
                }
                else
                {
                    // Neither an active cell nor a selection: there is no row to inspect.
                    return false;
                }
            }

            // Starts one column left of the first data column to include the last fixed column,
            // clamped at 0. E.g. FixedColumns 1 starts at column 0. The scan stops at the first
            // editable checkbox.
            for (int col = Math.Max(0, grid.FixedColumns - 1); col < grid.ColumnsCount; col++)
            {
                curPos = new SourceGrid.Position(curPos.Row, col);
                if (grid[curPos].GetType() == typeof(SourceGrid.Cells.CheckBox)
                    && GridBase.CellIsEditable(grid, curPos))
                {
                    checkBoxIsEditable = true;
                    break;
                }
            }
            return checkBoxIsEditable;
        }
        #endregion

        #region Private Events / Handlers

        //  _ctxtMnuGridPoints_Opening(...)
        private void _ctxtMnuPointsGrid_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Unlike the selection callback, this one is required. Sender and CancelEventArgs are
            // forwarded, so the callback can cancel the opening.
            if (_adapter.GetCallback_CtxtMnuPointsGrid_Opening() == null) 
                throw new TransformerError.NullValueException(this, "undefined delegate _ctxtMnuPointsGrid_Opening_Callback in class CtxtMnuPointsGridAdapter");
            _adapter.GetCallback_CtxtMnuPointsGrid_Opening().Invoke(sender, e);
        }

        // _ctxtMnuGrid_Closed(...)
        private void _ctxtMnuPointsGrid_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
        }

        // Events for ctxtMnuGrid_ItemClicked
        void _ctxtMnuPointsGrid_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Separators carry no action.
            if (e.ClickedItem.GetType() == typeof(ToolStripSeparator)) return;

            // Without a grid the click is logged and dropped rather than thrown.
            if (_adapter.GetGrid() == null)
            {
                Output.WriteError(true, "undefined grid object in class ContextMnuPointEdit");
                return;
            }

            ToolStripMenuItem tsmi = e.ClickedItem as ToolStripMenuItem;
            if (tsmi != null)
            {
                // Cases follow the item order in the designer's AddRange: 0 reload, 2 copy, 4
                // check all, 5 delete all, 8 check, 9 edit. Separators sit at 1, 3 and 6, and 7 is
                // the sort parent, handled by ctxtMnuPointsSort_DropDownItemClicked. Reordering
                // the menu requires renumbering these cases. Each handler receives the grid as
                // sender, not the clicked item.
                switch (_ctxtMnuPointsGrid.Items.IndexOf(tsmi))
                {
                    // indexes for toolstrip menu items to enable/disable the menu items by function name
                    // last number denotes the index!
                    case 0:
                        ctxtMnuPointsReload_Click(_adapter.GetGrid(), e);
                        break;

                    case 1: break;
                    case 2:
                        ctxtMnuPointsCopy_Click(_adapter.GetGrid(), e);
                        break;

                    case 3: break;
                    case 4:
                        ctxtMnuPointsCheckAll_Click(_adapter.GetGrid(), e);
                        break;

                    case 5:
                        ctxtMnuPointsDelAll_Click(_adapter.GetGrid(), e);
                        break;

                    case 6:
                    case 7: break;
                    case 8:
                        ctxtMnuPointsCheck_Click(_adapter.GetGrid(), e);
                        break;

                    case 9:
                        ctxtMnuPointsEdit_Click(_adapter.GetGrid(), e);
                        break;

                    default: 
                        throw new TransformerError.TransformException(this, "undefined action for ToolStripMenuItem");
                }
            }
            else
            {
                // Any clicked item that is neither a separator nor a ToolStripMenuItem ends here.
                throw new TransformerError.NullValueException(this, "undefined item in method _ctxtMnuPointsGrid_ItemClicked");
            }
        }

        // Method ctxtMnuPointsSort_DropDownItemClicked(...)
        private void ctxtMnuPointsSort_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Same guards as the main menu's click handler.
            if (e.ClickedItem.GetType() == typeof(ToolStripSeparator)) return;

            if (_adapter.GetGrid() == null)
            {
                Output.WriteError(true, "undefined grid object in class ContextMnuPointEdit");
                return;
            }

            ToolStripMenuItem tsmi = e.ClickedItem as ToolStripMenuItem;
            if (tsmi != null)
            {
                // 0 is Ascending and 1 Descending, in the order of the sort item's DropDownItems;
                // items that are not menu items are ignored.
                switch (ctxtMnuPointsSort.DropDownItems.IndexOf(tsmi))
                {
                    // indexes for toolstrip menu items to enable/disable the menu items by function name
                    // last number denotes the index!
                    case 0:
                        ctxtMnuPointsSortAsc_Click(_adapter.GetGrid(), e);
                        break;

                    case 1:
                        ctxtMnuPointsSortDesc_Click(_adapter.GetGrid(), e);
                        break;

                    default:
                        throw new TransformerError.TransformException(this, "undefined action for DropDownItem");
                }
            }
        }
        #endregion


        #region Private MenuClick-Events / Handlers


        // Method ctxtMnuPointsReload_Click(...)
        private void ctxtMnuPointsReload_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, "call ctxtMnuPointsReload_Click(object sender, EventArgs e)");

            // The reload callback is required; clicking without it throws.
            if (_adapter.GetCallback_CtxtMnuPointsReload_Click() == null)
                throw new TransformerError.NullValueException(this, 
                    "undefined delegate _ctxtMnupointsReload_Click_Callback in class CtxtMnuPointsGridAdapter");
            _adapter.GetCallback_CtxtMnuPointsReload_Click().Invoke(sender, e);
        }

        private void ctxtMnuPointsCopy_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, "call ctxtMnuPointsCopy_Click(object sender, EventArgs e)");

            // The grid is passed on as sender, as ContextMnuGridEdit expects.
            ContextMnuGridEdit.CtxtMnuGridCopy_Click(sender, e);
        }

        private void ctxtMnuPointsCheckAll_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, "call ctxtMnuPointsCheckAll_Click(object sender, EventArgs e)");

            // Inverts each editable checkbox in every data cell, from FixedRows and FixedColumns
            // onward. Each box flips on its own, so a checked and an unchecked point swap states
            // rather than all becoming equal.
            SourceGrid.Grid grid = ContextMnuGridEdit.GetGridObject(sender);
            Form paramWindow     = _adapter.GetParamWindow();

            grid.SuspendLayout();

            // DoEvents lets the wait cursor show before the loop blocks the UI thread.
            paramWindow.Cursor =  Cursors.WaitCursor;
            Application.DoEvents();
            for (int row = grid.FixedRows; row < grid.Rows.Count; row++)
            {
                for (int col = grid.FixedColumns; col < grid.ColumnsCount; col++)
                {
                    SourceGrid.Position curPos = new SourceGrid.Position(row, col);
                    SetInverseValueOfCheckbox(grid, curPos);
                }
            }

            grid.ResumeLayout();
            // Optional callback, so the host can refresh its count of points after the toggle.
            _adapter.GetCallback_UpdatePointsCount()?.Invoke(grid);
            paramWindow.Cursor =  Cursors.Default;
        }

        private void ctxtMnuPointsDelAll_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, "call ctxtMnuPointsDelAll_Click(object sender, EventArgs e)");

            // The delete-all callback is required; the menu enables this item only when it is set.
            if (_adapter.GetCallback_CtxtMnuPointsDelAll_Click() == null)
                throw new TransformerError.NullValueException(this, 
                    "undefined delegate _ctxtMnuPointsDelAll_Click_Callback in class CtxtMnuPointsGridAdapter");
            _adapter.GetCallback_CtxtMnuPointsDelAll_Click().Invoke(sender, e);
        }

        private void ctxtMnuPointsCheck_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, "call ctxtMnuPointsCheck_Click(object sender, EventArgs e)");

            SourceGrid.Grid grid = ContextMnuGridEdit.GetGridObject(sender);

            grid.SuspendLayout();

            // Only cells inside the selection are visited, so a full-row selection toggles that
            // row's checkbox and leaves other rows alone.
            foreach (SourceGrid.Position curPos in grid.Selection.GetSelectionRegion().GetCellsPositions())
            {
                SetInverseValueOfCheckbox(grid, curPos);
            }

            grid.ResumeLayout();
            _adapter.GetCallback_UpdatePointsCount()?.Invoke(grid);
        }

        private void ctxtMnuPointsEdit_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, "call ctxtMnuPointsEdit_Click(object sender, EventArgs e)");

            // The main form, this menu item and the value-changed callback are handed on, so the
            // edit can be shown and its changes reported.
            ContextMnuGridEdit.CtxtMnuGridEdit_Click(sender, e, _adapter.GetMainForm(), ctxtMnuPointsEdit, _adapter.GetCallback_CellsOnValueChanged());

        }

        private void ctxtMnuPointsSortAsc_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, "call ctxtMnuPointsSortAsc_Click(object sender, EventArgs e)");

            // Sorting is delegated with the grid as sender; the menu enables sort only for
            // multi-row selections.
            ContextMnuGridEdit.CtxtMnuGridSortAsc_Click(sender, e);
        }

        private void ctxtMnuPointsSortDesc_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, "call ctxtMnuPointsSortDesc_Click(object sender, EventArgs e)");

            ContextMnuGridEdit.CtxtMnuGridSortDesc_Click(sender, e);
        }
        #endregion

    }
}
