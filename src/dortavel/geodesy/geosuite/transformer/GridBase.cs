#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevAge.ComponentModel.Validator;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using Keys=System.Windows.Forms.Keys;

#endregion

namespace dortavel.geodesy.geosuite.transformer {
    public class GridBase : Grid {
        /**
         * @var int _previousScroll 
         *          The previous scroll position.
         */

        private int _previousScroll = -1;

        /**
         * @var IContainer components 
         *          The container for the control.
         */

        private IContainer components;

        /**
         * @var ContextMenuStrip ctxtMneu 
         *          The specific GridContextMenu object.
         */

        private ContextMenuStrip _ctxtMnu;

        /**
         * @var bool 
         *          Debug mode on/off.
         */

        private static bool _debug = true;

        /**
         * @var ColumnHeader[] _colHeaders 
         *          The column header of the GridBase object.
         */

        private SourceGrid.Cells.ColumnHeader[] _colHeaders;

        /** 
         * @var EditorBase[] _cellEditors
         *          The cell editors of the GridBase object.
         */ 
        
        private EditorBase[] _cellEditors;

        /** 
         * @var ViewBase[] _cellViews
         *          The cell views of the GridBase object.
         */ 

        private ViewBase[] _cellViews;

        /** 
         * @var Control _previousFocus
         *          The previous element which has focus.
         */ 

        private Control _previousFocus;

        /** 
         * @var Form _parametersWin
         *          The parameter window where the grid object is located.
         */ 

        private Form _parametersWin;

        /**
         * Gets the debug indicator.
         *
         * @return bool debug indicator
         */

        public static bool Debug
        {
            // Static, so it switches debug output for all grids at once.
            get { return _debug; }
            set { _debug = value; }
        }

        /**
         * Gets the parameters window.
         *
         * @return Form parameters window
         */

        internal Form ParametersWin {
            get { return _parametersWin;}
        }

        /**
         * Gets the grid context menu.
         *
         * @return ContextMenuStrip grid context menu.
         */ 

        internal ContextMenuStrip CtxtMnu { get { return _ctxtMnu;}}

        /**
         * Gets/Sets the headers of the columns.
         *
         * @return ColumnHeader[] headers of the columns.
         */ 

        protected internal SourceGrid.Cells.ColumnHeader[] ColHeaders { get { return _colHeaders;} set { _colHeaders = value;}}

        /**
         * Gets/Sets the editors of the different cells.
         *
         * @return EditorBase[] the editors of the different cells.
         */ 

        protected internal EditorBase[] CellEditors { get { return _cellEditors;} set { _cellEditors = value;}}

        /**
         * Gets/Sets the views of the different cells.
         *
         * @return ViewBase[] the views of the different cells.
         */ 

        protected internal ViewBase[] CellViews { get { return _cellViews;} set { _cellViews = value;}}

        /**
         * Gets/Sets the previous focussed control.
         *
         * @return Control previous focussed control.
         */ 

        internal Control PreviousFocus{ get { return _previousFocus;} set { _previousFocus = value;}}

        /**
         * Gets/Sets the previous scroll position.
         *
         * @return int previous scroll position.
         */ 

        public int PreviousScroll { get { return _previousScroll;} set { _previousScroll = value;}}
        
        /**
         * GridBase Constructor
         */ 

        public GridBase() {
            InitializeComponent();
        }

        /**
         * Gets the parameters window.
         *
         * @return Form the parameters window.
         */ 

        public virtual Form GetParamWindow() {
            // Subclasses override this when SetMembers is not called. The mouse and scroll
            // handlers throw while both give null.
            return null;
        }

        /**
         * Gets the file to reade during the next match of the input data file(s).
         *
         * @return string the name of the file to read 
         */ 

        public virtual String GetFileToReload() {
            return null;
        }

        /**
         * Gets the grid context menu.
         *
         * @return ContextMenuStrip the grid context menu.
         */ 

        public ContextMenuStrip GetContextMnu(){
            return _ctxtMnu;
        }

        /**
         * Gets the grid context menu adapter.
         * @see dortavel.geodesy.geosuite.transformer.GridBase.GetContextMnu()
         *
         * @return ContextMenuStrip the grid context menu adapter.
         */ 

        public ContextMenuStrip GetAdapter(){
            // The exact runtime type decides the cast, and a menu that was never set throws on
            // GetType.
            if (_ctxtMnu.GetType() == typeof(CtxtMnuPointsGridAdapter)) {
                return (CtxtMnuPointsGridAdapter) _ctxtMnu ?? null;
            }else {
                return (CtxtMnuGridAdapter) _ctxtMnu ?? null;
            }
        }

        /**
         * Sets members of the grid base instance. 
         *
         * @param paramWin parameters window
         */ 

        public virtual void SetMembers(Form paramWin){
            _parametersWin = paramWin;
        }

        /**
         * Sets members of the grid base instance. 
         *
         * @param paramWin parameters window
         * @param ctxtMnu grid context menu
         */ 

        public virtual void SetMembers(Form paramWin, ContextMenuStrip ctxtMnu){
            _parametersWin = paramWin;
            _ctxtMnu = ctxtMnu;         
        }

        /**
         * Event tracking grid click.
         *
         * @param sender object.
         * @param e event class.
         */ 

        public virtual void GridBase_Click(object sender, EventArgs e) {
            Output.WriteInfo(_debug, "call GridBase_Click(object sender, EventArgs e)");
           
            // The parent is remembered as the control to return focus to. A grid without a context
            // menu throws on every click.
            if (_ctxtMnu != null) {
                _previousFocus = Parent;
                OpenCtxtMenuGrid(_ctxtMnu, sender, e);
            }else {
                throw new GridBaseException(GetParamWindow(), "contextMenu is unknown in method GridBase_Click");
            }
            
        }
        
        /**
         * Event tracking grid mouse down.
         *
         * @param sender object.
         * @param e event class.
         */ 

        public virtual void GridBase_MouseDown(object sender, MouseEventArgs e) {
        }

        /**
         * Event tracking grid mouse up.
         *
         * @param sender object.
         * @param e event class.
         */ 

        public virtual void GridBase_MouseUp(object sender, MouseEventArgs e) {

        }
        
        /**
         * Event tracking grid mouse entering.
         *
         * @param sender object.
         * @param e event class.
         */ 

        public virtual void GridBase_MouseEnter(object sender, EventArgs e) {
            // The parameters window given to SetMembers wins, and a subclass override of
            // GetParamWindow is the fallback. Without either, every mouse-enter throws.
            var parameters = _parametersWin != null ? _parametersWin : GetParamWindow();
            if (parameters == null) {
                throw new GridBaseException(this, "GridBase.GetParamWindow() is not overridden in extended class of GridBase / unknown class member _parametersWin");
            }

            Output.WriteInfo(_debug, "call GridBase_MouseEnter(object sender, EventArgs e)");

            // The focus is taken only when all of these hold: the active control of the parameters
            // window does not sit inside a Grid subclass, the selection passes the range check,
            // the active cell counts as editable, and the grid has no active position. The range
            // check runs first and, with its default redraw, may reset and reselect cells even
            // when a later condition fails.
            if (!parameters.ActiveControl.Parent.GetType().IsSubclassOf(typeof(Grid)) && AllCellsInRangeAreSelected(Selection.ActivePosition) && ActiveCellIsEditable(sender) && Selection.ActivePosition == Position.Empty) {
                _previousFocus = parameters.ActiveControl;
                // Focus() can move the vertical scrollbar. The saved position (or the current one
                // when nothing is saved yet) is taken before Focus() and written back after it, so
                // entering the grid does not jump the view.
                int scrollPositionToRestore = _previousScroll;
                if (scrollPositionToRestore == -1) {
                    scrollPositionToRestore = VScrollBar.Value;
                }
                Focus();
                _previousScroll = scrollPositionToRestore;
                // Restoring only within 0..VScrollBar.Maximum keeps a stale value from a longer
                // grid from being assigned out of range.
                if (_previousScroll > -1 && _previousScroll <= VScrollBar.Maximum) {
                    VScrollBar.Value = _previousScroll;
                }
            }

        }

        /**
         * Event tracking grid mouse leaving.
         *
         * @param sender object.
         * @param e event class.
         */ 

        public virtual void GridBase_MouseLeave(object sender, EventArgs e) {
            var parameters = _parametersWin != null ? _parametersWin : GetParamWindow();
            if (parameters == null) {
                throw new GridBaseException(this, "GridBase.GetParamWindow() is not overridden in extended class of GridBase / unknown class member _parametersWin");
            }

            Output.WriteInfo(_debug, "call GridBase_MouseLeave(object sender, EventArgs e)");
            
            // The grid keeps its scroll position for the next MouseEnter and hands focus back.
            // _previousFocus is set by an earlier MouseEnter, Click or scroll event; without one,
            // focus is not handed back.
            if (!parameters.ActiveControl.Parent.GetType().IsSubclassOf(typeof(Grid)) && AllCellsInRangeAreSelected() && ActiveCellIsEditable(sender)) {
                _previousScroll = VScrollBar.Value;
                if (_previousFocus != null) {
                    _previousFocus.Focus();
                }
            }

        }

        /**
         * Event tracking grid scroll position changed.
         *
         * @param sender object.
         * @param e rscroll position change events.
         */ 
        
        public virtual void GridBase_VScrollPositionChanged(object sender, ScrollPositionChangedEventArgs e) {
            var parameters = _parametersWin != null ? _parametersWin : GetParamWindow();
            if (parameters == null) {
                throw new GridBaseException(this, "GridBase.GetParamWindow() is not overridden in extended class of GridBase / unknown class member _parametersWin");
            }

            // Unlike the mouse handlers, this tests ActiveControl itself rather than its parent.
            // Scrolling while a grid holds focus records this grid as the control to return to.
            if (parameters.ActiveControl.GetType().IsSubclassOf(typeof(Grid)) ) {
                _previousScroll = VScrollBar.Value;
                _previousFocus = this;
            }
        }
        
        /**
         * Event tracking grid drag and drop.
         *
         * @param sender object.
         * @param e event class.
         */ 
        
        public virtual void GridBase_DragDrop(object sender, DragEventArgs e) {
            Output.WriteInfo(_debug, "call GridBase_DragDrop(object sender, DragEventArgs e)");
        }

        /**
         * Gets all selected cells.
         *
         * @return List<Position>. 
         */ 
        
        public List<Position> GetSelectedCells() {
            if (Selection.GetSelectionRegion().IsEmpty()) {
                return null;
            }

            var allSelectedCells = Selection.GetSelectionRegion().GetCellsPositions();
            // This returns a copy of the full list of positions of the selection region, in region
            // order. It is null rather than empty when nothing is selected.
            return Selection.GetSelectionRegion().GetCellsPositions().GetRange(0, allSelectedCells.ToArray().Length);
        }

        /**
         * Redraws all selected cells.
         */ 

        public void RedrawSelectedCells() {
            List<Position> allSelectedCells = GetSelectedCells();
            if (allSelectedCells == null) {
                return;
            }

            foreach (Position cellPosition in allSelectedCells) {
                Selection.SelectCell(cellPosition, true);
            }
        }

        /**
         * Redraws all selected cells.
         *
         * @param cells all selected cells that are redrawn.
         */ 
        
        public void RedrawSelectedCells(List<Position> cells) {
            if (cells == null) {
               return;
            }

            foreach (Position cellPosition in cells) {
                Selection.SelectCell(cellPosition, true);
            }
        }

        /**
         * Gets all vertecies of the selection region.
         *
         * @return Position[] all vertecies of the selection region.
         */ 

        public Position[] GetVerticesOfSelectionRegion(){

            Position[] regionCorners = new Position[2];
            if (Selection.GetSelectionRegion().IsEmpty()) {
                return null;
            }

            int minRowsIndex = Selection.GetSelectionRegion().GetRowsIndex().First();
            int minColumnsIndex = Selection.GetSelectionRegion().GetColumnsIndex().First();
            int maxRowsIndex = Selection.GetSelectionRegion().GetRowsIndex().Last();
            int maxColumnsIndex = Selection.GetSelectionRegion().GetColumnsIndex().Last();

            // First() and Last() of the index arrays are not relied on to be ordered, so the pair
            // is swapped to keep the minimum in the first corner.
            if (minRowsIndex > maxRowsIndex) {
                TransformAdapter.swap(ref minRowsIndex, ref maxRowsIndex);
            }

            if (minColumnsIndex > maxColumnsIndex) {
                TransformAdapter.swap(ref minColumnsIndex, ref maxColumnsIndex);
            }

            regionCorners[0] = new Position(minRowsIndex, minColumnsIndex);
            regionCorners[1] = new Position(maxRowsIndex, maxColumnsIndex);

            return regionCorners;
        }

        /**
         * Gets all vertecies of the collection of single cells.
         *
         * @param collection collection of single cells position.
         *
         * @return Position[] all vertecies of the collection of single cells.
         */ 
        
        public Position[] GetVerticesOfCellCollection(List<Position> collection) {
            Position[] cornerPositions = new Position[2];
            // A null or empty collection yields null, so the Min and Max helpers below throw on it
            // when they index the result.
            if (collection == null || collection.Count == 0) {
                return null;
            }

            Position minPos = collection.First();
            Position maxPos = collection.First();

            int minRow = collection.First().Row;
            int minCol = collection.First().Column;
            int maxRow = collection.First().Row;
            int maxCol = collection.First().Column;

            foreach (Position pos in collection) {

                // The comparisons are inclusive, so ties do nothing harmful. For example, (3,5),
                // (1,7) and (2,2) give corners (1,2) and (3,7), which need not be cells of the
                // collection.
                if (pos.Row <= minRow) {
                    minRow = pos.Row;
                }

                if (pos.Column <= minCol) {
                    minCol = pos.Column;
                }

                if (pos.Row >= maxRow) {
                    maxRow = pos.Row;
                }

                if (pos.Column >= maxCol) {
                    maxCol = pos.Column;
                }
            }

            minPos = new Position(minRow, minCol);
            maxPos = new Position(maxRow, maxCol);

            cornerPositions[0] = minPos;
            cornerPositions[1] = maxPos;

            return cornerPositions;
        }

        /**
         * Gets min position of the collection of single cells.
         *
         * @param collection collection of single cells position.
         *
         * @return Position min position.
         */ 

        public Position GetMinPositionOfCellCollection(List<Position> collection) {
            return GetVerticesOfCellCollection(collection)[0];
        }

        /**
         * Gets max position of the collection of single cells.
         *
         * @param collection collection of single cells position.
         *
         * @return Position max position.
         */ 

        public Position GetMaxPositionOfCellCollection(List<Position> collection) {
            return GetVerticesOfCellCollection(collection)[1];
        }

        /**
         * Redraws cells of gridbase according to certain parameters.
         *
         * @see dortavel.geodesy.geosuite.transformer.GridBase.AllCellsInRangeAreSelected(SourceGrid.Position, bool)
         * 
         * @return bool all cells within a certain range are set.
         */ 

        public bool AllCellsInRangeAreSelected() {
            return AllCellsInRangeAreSelected(Position.Empty);
        }

        /**
         * Redraws cells of gridbase according to certain parameters.
         *
         * @see dortavel.geodesy.geosuite.transformer.GridBase.AllCellsInRangeAreSelected(SourceGrid.Position, bool)
         * 
         * @param redrawRange prompt if cells shall be renewed
         *
         * @return bool all cells within a certain range are set.
         */ 

        public bool AllCellsInRangeAreSelected(bool redrawRange) {
            return AllCellsInRangeAreSelected(Position.Empty, redrawRange);
        }

        /**
         * Redraws cells of gridbase according to certain parameters.
         *
         * @see dortavel.geodesy.geosuite.transformer.GridBase.AllCellsInRangeAreSelected(SourceGrid.Position, bool)
         *
         * @param position position of cell that is more tracked.
         * 
         * @return bool all cells within a certain range are set.
         */ 

        public bool AllCellsInRangeAreSelected(Position position) {
            return AllCellsInRangeAreSelected(position, true);
        }
        
        /**
         * Redraws cells of gridbase according to certain parameters.
         *
         * @param position position of cell that is more tracked.
         * @param redrawRange prompt if cells shall be renewed.
         *
         * @return bool all cells within a certain range are set.
         */ 

        public bool AllCellsInRangeAreSelected(Position position, bool redrawRange) {
            bool cellsRedrawn = true;

            // An active column of 0 (the header or fixed column) or -1 (no active cell) skips the
            // check and counts as fully selected.
            if (Selection.ActivePosition.Column <= 0) {
                return true;
            }

            Position[] vertices = GetVerticesOfCellCollection(GetSelectedCells());
            if (vertices == null) {
                return cellsRedrawn;
            }

            // Every cell of the bounding box of the selection is tested. The first unselected cell
            // clears the flag, and both loops stop.
            for (int row = vertices[0].Row; row <= vertices[1].Row; row++) {
                for (int col = vertices[0].Column; col <= vertices[1].Column; col++) {
                    if (!Selection.IsSelectedCell(new Position(row, col))) {
                        cellsRedrawn = false;
                        break;      
                    }
                }
                // outer loop is terminated
                if (!cellsRedrawn) {
                    break;      
                }       
            }

            if (!redrawRange) {
                return cellsRedrawn;
            }


            if (cellsRedrawn) {

                if (Selection.GetSelectionRegion().GetCellsPositions().Count > 1) {
                    Output.WriteInfo(_debug, "grid event controller => range with selected cells detected");
                }

                Position[] vertexPositions = GetVerticesOfCellCollection(GetSelectedCells());
                
                // Individually selected cells that fill their bounding box are merged into one
                // range. For example, cells (1,1), (1,2), (2,1) and (2,2) selected one by one
                // become Range(1,1,2,2).
                Selection.ResetSelection(true);
                Selection.SelectRange(new Range(vertexPositions[0].Row, vertexPositions[0].Column, vertexPositions[1].Row, vertexPositions[1].Column), true);
            }else {
                RedrawSelectedCells();
                // position.Column is below 0 only through the overloads that pass Position(-1,-1).
                // The caller at mouse-enter passes the active position instead.
                if (FullRowIsSelected() && position.Column < 0) {
                    //To focus a first cell set parameter FocusStyle.FocusBorder to false
                    Selection.FocusFirstCell(false);
                }
            }

            // Layout and repaint run whenever redrawRange is true, whichever branch was taken.
            ResumeLayout();
            Refresh();

            return cellsRedrawn;
        }

        /**
         * Tracks if the currently selected cell is editable.
         * 
         * @return bool true => active cell is editable.
         *          false => active cell is not editable.
         */ 

        public static bool ActiveCellIsEditable(Object sender) {
            var grid = (GridBase)sender;

            // With exactly one fixed column, an active cell in column 0 is never editable.
            if (grid.FixedColumns == 1) {
                if (grid.Selection.ActivePosition.Column >= 0) {
                    if (grid.Selection.ActivePosition.Column < grid.FixedColumns) {
                        return false;
                    }
                }
            }

            // No active cell, or an active header row or column, counts as editable here. The
            // sender must be a GridBase, or the cast throws.
            if (grid.Selection.ActivePosition.Row <= 0 || grid.Selection.ActivePosition.Column <= 0) {
                return true;
            }
            
            return grid.ActiveCellIsEditable();
        }

        /**
         * Tracks if the currently selected cell is editable.
         * 
         * @return bool true => active cell is editable.
         *          false => active cell is not editable.
         */ 

        public bool ActiveCellIsEditable() {
            var grid = this;
            if (grid.Selection.IsEmpty()) {
                return false;
            }

            var posToCheck = new Position();
            // Without an active data cell, the first selected cell decides. A header-row hit is
            // moved one row down to its first data cell.
            if (grid.Selection.ActivePosition.Row <= 0 || grid.Selection.ActivePosition.Column <= 0) {
                if (GetSelectedCells() == null) {
                    return true;
                }

                posToCheck = GetSelectedCells().First();

                // A position in a fixed column, or a grid with no data rows, is never editable.
                if (posToCheck.Column < FixedColumns || IsEmpty()) {
                    return false;
                }

                if (posToCheck.Row < FixedRows) {
                    posToCheck = new Position(posToCheck.Row + 1, posToCheck.Column); 
                }
            }else {
                posToCheck = new Position(grid.Selection.ActivePosition.Row, grid.Selection.ActivePosition.Column); 
            }
        
            return CellIsEditable(grid, posToCheck);

        }

        /**
         * Tracks if a certain cell is editable.
         *
         * @param grid tabular grid that is more tracked.
         * @param cellPos position of certain cell that is more tracked.
         * 
         * @return bool editable / non-editable state of certain cell.
         */ 

        public static bool CellIsEditable(Grid grid, Position cellPos) {
            
            // A cell with no editor is treated as not editable before any cast on the editor is
            // attempted.
            if (grid[cellPos].Editor == null) {
                return false;
            }

            // The result is true only when EnableEdit is set and the editor's type is exactly
            // EditorBase or DateTimePicker, or it is not a TextBox with a read-only control. In
            // every other case isEditable ends up true and the method returns false. The read-only
            // test applies only to TextBox editors.
            var isEditable = (Equals(grid[cellPos].Editor.GetType(), typeof(EditorBase))
                             || Equals(grid[cellPos].Editor.GetType(), typeof(SourceGrid.Cells.Editors.DateTimePicker))
                             || !(grid[cellPos].Editor is SourceGrid.Cells.Editors.TextBox)
                             || !((SourceGrid.Cells.Editors.TextBox) grid[cellPos].Editor).Control.ReadOnly)
                             && grid[cellPos].Editor.EnableEdit
                             ? Equals(grid[cellPos].Editor.GetType(), typeof(EditorBase)) &&
                               !grid[cellPos].Editor.EnableEdit
                             : true;

            return !isEditable;
        }

        /**
         * Tracks if the grid is empty
         *
         * @return bool true => grid is empty.
         *          false => grid is not empty.
         */ 

        public bool IsEmpty() {
            // Only the row count is used, so a grid with only fixed rows is empty whatever its
            // columns hold.
            return (Rows.Count - FixedRows) == 0;           
        }

        /**
         * Tracks if the currently selected cell has focus.
         * 
         * @return bool true => the currently selected cell has focus.
         *          false => the currently selected cell does not have focus.
         */ 

        public bool IsFocused() {
            return (Selection.ActivePosition != Position.Empty);
        }

        /**
         * Tracks if a full row is selected.
         * 
         * @return bool true => a full row is selected.
         *          false => a full row is not selected.
         */ 

        public bool FullRowIsSelected() {
            // A row counts as fully selected when the region spans more than one column and starts
            // in a fixed column, that is, at the row header.
            return (Selection.GetSelectionRegion() != null &&
                    Selection.GetSelectionRegion().GetColumnsIndex().Length > 1 &&
                    Selection.GetSelectionRegion().GetColumnsIndex().First() < FixedColumns);
        }

        /**
         * Tracks if a full column is selected.
         * 
         * @return bool true => a full column is selected.
         *          false => a full column is not selected.
         */ 

        public bool FullColumnIsSelected() {
            // A column counts as fully selected when the region spans more than one row and starts
            // at row 0, the header row.
            return (Selection.GetSelectionRegion() != null &&
                    Selection.GetSelectionRegion().GetRowsIndex().Length > 1 &&
                    Selection.GetSelectionRegion().GetRowsIndex().First() == 0);
        }

        /**
         * Sets the selected range within each cell.
         *
         * @param region range region of include cells
         */ 

        public void SelectRangeRegion(RangeRegion region) {
            foreach (Range range in region) {
                foreach (Position cellPosition in range.GetCellsPositions()) {
                    Selection.SelectCell(cellPosition, true);
                }
            }
        }

        /**
         * Sets the selected range within each selected range.
         */ 

        public void SelectAllRanges() {
            foreach (Range range in Selection.GetSelectionRegion()) {
                Selection.SelectRange(range, true);
            }
        }
      
        /**
         * Gets the range without focus.
         *
         * @return Range range which has no focus
         */ 
        
        public Range GetFirstRangeWithoutFocus() {
            RangeRegion ranges = Selection.GetSelectionRegion();
            ranges.IsEmpty();
            // ElementAt(0) throws on an empty region. When every range contains the active
            // position, the first range is returned.
            Range focusRange = ranges.ElementAt(0);
            foreach (Range range in ranges) {
                if (!range.Contains(Selection.ActivePosition)) {
                    focusRange = range;
                    break;
                }
            }

            return focusRange;
        }

        /**
         * Gets the first cell within the range.
         */ 

        public Position GetFirstCellInRange(Range range) {
            return GetMinPositionOfCellCollection(range.GetCellsPositions());
        }

        /**
         * Gets the last cell within the range.
         */ 

        public Position GetLastCellInRange(Range range) {
            return GetMaxPositionOfCellCollection(range.GetCellsPositions());
        }

        /**
         * Clears content of a cell.
         * 
         * @param grid the tabular grid.
         * @param cellPos the position of the cell.
         */ 

        public static void ClearCell(Grid grid, Position cellPos) {

            // Check boxes are reset to false instead of null. The other editable cells become null
            // only if their editor allows null, and column 0 is never cleared.
            if (grid[cellPos].View.GetType() == typeof(SourceGrid.Cells.Views.CheckBox)) {
                //uncheck boolean cells
                if ( cellPos.Column > 0 && 
                     grid[cellPos].Editor.AllowNull && 
                     grid[cellPos].Editor.EnableEdit && 
                     ( Equals(grid[cellPos].Editor.GetType() , typeof(EditorBase)) ||  //empty cell
                       !((SourceGrid.Cells.Editors.TextBox)grid[cellPos].Editor).Control.ReadOnly)) { //non readonly cell
                        
                        grid[cellPos.Row, cellPos.Column].Value = false;
               }
            }else if (cellPos.Column > 0 && grid[cellPos].Editor.GetType() == typeof(SourceGrid.Cells.Editors.DateTimePicker)) {
                //empty datetime cells
                if (grid[cellPos].Editor.AllowNull && grid[cellPos].Editor.EnableEdit) {
                     grid[cellPos].Value = null;
                } 
            }else if (cellPos.Column > 0 && grid[cellPos].Editor.AllowNull && !((SourceGrid.Cells.Editors.TextBox)grid[cellPos].Editor).Control.ReadOnly) {
                //empty cells
                grid[cellPos].Value = null;
            }
        }

        /**
         * The Grid context menu event.
         *
         * @param obj concerned redrawn object.
         * @param sender object.
         * @param e event driven when right-clicked.
         */ 
        
        private static void OpenCtxtMenuGrid(Object obj, object sender, EventArgs e) {
            // The EventArgs must really be MouseEventArgs, or the cast throws. Only right-clicks
            // open a menu.
            if (((MouseEventArgs) e).Button == MouseButtons.Right) { //right mouseclick

            // The types must match exactly, so a subclass of one of these menus is not shown.
            if (obj.GetType() == typeof(CtxtMnuPointsGridAdapter)) {
                    ((CtxtMnuPointsGridAdapter) obj).Show(Cursor.Position.X, Cursor.Position.Y);
                } else if (obj.GetType() == typeof(CtxtMnuGridAdapter)) {
                    ((CtxtMnuGridAdapter)obj).Show(Cursor.Position.X, Cursor.Position.Y); 
                } else if (obj.GetType() == typeof(ContextMenuStrip)) {
                    ((ContextMenuStrip)obj).Show(Cursor.Position.X, Cursor.Position.Y); 
                }
            }
        }

        /**
         * Dispose setup.
         *
         * @param disposing component parameter
         */ 

        protected override void Dispose(bool disposing) {
            // Only managed components are released, and only on an explicit Dispose.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /**
         * Initializes grid component.
         */ 

        private void InitializeComponent() {
            this.SuspendLayout();
            this.VScrollPositionChanged += new ScrollPositionChangedEventHandler(GridBase_VScrollPositionChanged);
            this.Click += new EventHandler(GridBase_Click);
            this.DragDrop += new DragEventHandler(GridBase_DragDrop);
            this.MouseDown += new MouseEventHandler(GridBase_MouseDown);
            this.MouseEnter += new EventHandler(GridBase_MouseEnter);
            this.MouseLeave += new EventHandler(GridBase_MouseLeave);
            this.MouseUp += new MouseEventHandler(GridBase_MouseUp);
            this.ResumeLayout(false);
        }
    }
}
