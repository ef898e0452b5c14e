/*
 * Builds the rows of the form's parameter grids and moves keyboard focus and scroll position as
 * the mouse crosses the grids. Each Load…GridLine method replaces every cell of one row with a new
 * SourceGrid cell. The cell takes its column's editor and view and a click controller, and then
 * gets its values from an object array. For each grid there is a MouseEnter, MouseLeave and
 * VScrollPositionChanged handler, and the three keep one scroll field for that grid. All of them
 * share a single _previousFocus field. MouseEnter saves the focused control and gives the grid
 * focus at its stored scroll position. MouseLeave stores the position and hands focus back, while
 * scrolling inside a focused grid refreshes the stored value.
 */
using System;
using System.Text;
using System.Windows.Forms;

using DevAge.ComponentModel;
using DevAge.ComponentModel.Validator;



using SourceGrid;
using DevAge.Drawing;
using DevAge.Drawing.VisualElements;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
    public partial class ParametersWindow : Form
    {

        /// <summary>
        /// Fills row lineId of gridGroupsDir: column 0 gets the row number, columns 1 and 2 get
        /// text from groupData[0] and groupData[1], and column 3 gets a number from groupData[2].
        /// groupData needs at least three elements, and its first two must be strings or null.
        /// </summary>
        private void LoadGroupsDirGridLine(System.Int32 lineId, object[] groupData) {
            Grid grid = gridGroupsDir;

            // One instance of each controller is made per call, and every cell of this row shares
            // it.
            RowHeaderClickEvent rowclickevent = new RowHeaderClickEvent(grid);
            CellClickEvent cellclickevent = new CellClickEvent(grid, this);
            ValueChangedEvent valueChangedEvent = new ValueChangedEvent(grid, this);

            // Each column gets a new Cell, which replaces anything already in that row, together
            // with the editor at the same index in cellEditorsGroupsDir.
            for (int x = 0; x < grid.ColumnsCount; x++) {
                grid[lineId, x] = new SourceGrid.Cells.Cell();
                grid[lineId, x].Editor = cellEditorsGroupsDir[x];
                // The column's view is cloned, so each cell has its own view object rather than
                // one shared with the other rows of that column.
                grid[lineId, x].View = (SourceGrid.Cells.Views.IView)cellViewsGroupsDir[x].Clone();
                // Column 0 acts as the row header and gets the row-header click controller; the
                // data columns get the cell click controller instead.
                if (x == 0) {
                    grid[lineId, x].AddController(rowclickevent);
                } else {
                    grid[lineId, x].AddController(cellclickevent);
                }
            }


            // The header cell shows the row index itself, so row 1 shows 1.
            grid[lineId, 0].Value = lineId;
            // A direct cast: null gives a null value, and any other non-string type throws
            // InvalidCastException.
            grid[lineId, 1].Value = (string)groupData[0];
            grid[lineId, 2].Value = (string)groupData[1];
            // A null leaves column 3 without a value. A boxed double is stored unchanged. Anything
            // else goes through ToString and Double.Parse under the current culture, so a boxed
            // int 3 becomes "3" and then 3.0, and text that is not a number throws
            // FormatException.
            if (groupData[2] != null) {
                if (groupData[2].GetType() == typeof(double)) {
                    grid[lineId, 3].Value = (double)groupData[2];
                } else {
                    grid[lineId, 3].Value = Double.Parse(groupData[2].ToString());
                }
            }


            // ValueChangedEvent is added only after the values are written, so loading the row
            // never reaches that controller and only later edits do.
            for (int i = 0; i < grid.ColumnsCount; i++) {
                grid[lineId, i].AddController(valueChangedEvent);
            }
        }

        /// <summary>
        /// Fills row lineId of gridGroupsAzi: column 0 holds the row number, column 1 text from
        /// groupData[0] and column 2 a number from groupData[1]. groupData needs at least two
        /// elements.
        /// </summary>
        private void LoadGroupsAziGridLine(System.Int32 lineId, object[] groupData) {
            Grid grid = gridGroupsAzi;

            RowHeaderClickEvent rowclickevent = new RowHeaderClickEvent(grid);
            CellClickEvent cellclickevent = new CellClickEvent(grid, this);
            ValueChangedEvent valueChangedEvent = new ValueChangedEvent(grid, this);

            for (int x = 0; x < grid.ColumnsCount; x++) {
                grid[lineId, x] = new SourceGrid.Cells.Cell();
                grid[lineId, x].Editor = cellEditorsGroupsAzi[x];
                grid[lineId, x].View = (SourceGrid.Cells.Views.IView)cellViewsGroupsAzi[x].Clone();
                if (x == 0) {
                    grid[lineId, x].AddController(rowclickevent);
                } else {
                    grid[lineId, x].AddController(cellclickevent);
                }
            }


            grid[lineId, 0].Value = lineId;
            // Here a null entry is skipped, so its cell stays without a value.
            if (groupData[0] != null)
                grid[lineId, 1].Value = (string)groupData[0];
            // A boxed double such as 1.5 is stored as it is, while a string "1.5" is parsed with
            // the current culture's number format.
            if (groupData[1] != null) {
                if (groupData[1].GetType() == typeof(double)) {
                    grid[lineId, 2].Value = (double)groupData[1];
                } else {
                    grid[lineId, 2].Value = Double.Parse(groupData[1].ToString());
                }
            }


            // Added after the initial values, so they do not reach the value-changed controller.
            for (int i = 0; i < grid.ColumnsCount; i++) {
                grid[lineId, i].AddController(valueChangedEvent);
            }
        }

        /// <summary>
        /// Fills row lineId of gridCorrAdd: column 0 holds the row number, column 1 text from
        /// corrData[0] and column 2 a number from corrData[1]. Column 1 also carries a tooltip.
        /// </summary>
        private void LoadCorrAddGridLine(System.Int32 lineId, object[] corrData) {
            Grid grid = gridCorrAdd;

            RowHeaderClickEvent rowclickevent = new RowHeaderClickEvent(grid);
            CellClickEvent cellclickevent = new CellClickEvent(grid, this);

            ValueChangedEvent valueChangedEvent = new ValueChangedEvent(grid, this);

            // A single ToolTipText controller serves every data cell of this row; it shows the
            // tooltip text that a cell carries.
            SourceGrid.Cells.Controllers.ToolTipText toolTipValue = new SourceGrid.Cells.Controllers.ToolTipText();

            for (int x = 0; x < grid.ColumnsCount; x++) {
                grid[lineId, x] = new SourceGrid.Cells.Cell();

                
                // Only column 1 gets tooltip text, taken from MainForm's language resources for
                // MainForm's current culture.
                if (x == 1) {
                    grid[lineId, x].ToolTipText = MainForm.LangResx.GetString("para_colCorrAdd2Tooltip", MainForm.LangCulture);
                }

                grid[lineId, x].Editor = cellEditorsCorrAdd[x];
                grid[lineId, x].View = (SourceGrid.Cells.Views.IView)cellViewsCorrAdd[x].Clone();
                if (x == 0) {
                    grid[lineId, x].AddController(rowclickevent);
                } else {
                    grid[lineId, x].AddController(cellclickevent);
                    // The data cells get the tooltip controller as well as the click controller;
                    // column 0 gets neither of them.
                    grid[lineId, x].AddController(toolTipValue);
                }
            }

            
            grid[lineId, 0].Value = lineId;
            // A null entry leaves the cell without a value.
            if (corrData[0] != null) {
                grid[lineId, 1].Value = (string)corrData[0];
            }

            // A non-double value goes through ToString and Double.Parse, so text that is not a
            // number throws FormatException and the remaining steps, including the value-changed
            // controllers, do not run.
            if (corrData[1] != null) {
                if (corrData[1].GetType() == typeof(double)) {
                    grid[lineId, 2].Value = (double)corrData[1];
                } else {
                    grid[lineId, 2].Value = Double.Parse(corrData[1].ToString());
                }
            }


            // Attached after the row is filled, so the initial values do not reach the controller.
            for (int i = 0; i < grid.ColumnsCount; i++) {
                grid[lineId, i].AddController(valueChangedEvent);
            }
        }
        /// <summary>
        /// Fills row lineId of gridCorrScale: column 0 holds the row number, column 1 text from
        /// corrData[0] and column 2 a number. The same tooltip setup as the additive grid is used,
        /// with its own resource key.
        /// </summary>
        private void LoadCorrScaleGridLine(System.Int32 lineId, object[] corrData) {
            Grid grid = gridCorrScale;

            RowHeaderClickEvent rowclickevent = new RowHeaderClickEvent(grid);
            CellClickEvent cellclickevent = new CellClickEvent(grid, this);

            ValueChangedEvent valueChangedEvent = new ValueChangedEvent(grid, this);

            SourceGrid.Cells.Controllers.ToolTipText toolTipValue = new SourceGrid.Cells.Controllers.ToolTipText();

            for (int x = 0; x < grid.ColumnsCount; x++) {
                grid[lineId, x] = new SourceGrid.Cells.Cell();

                // Only column 1 gets tooltip text, from the language resources.
                if (x == 1)
                {
                    grid[lineId, x].ToolTipText = MainForm.LangResx.GetString("para_colCorrScale2Tooltip", MainForm.LangCulture);
                }

                grid[lineId, x].Editor = cellEditorsCorrScale[x];
                grid[lineId, x].View = (SourceGrid.Cells.Views.IView)cellViewsCorrScale[x].Clone();
                if (x == 0) {
                    grid[lineId, x].AddController(rowclickevent);
                } else {
                    grid[lineId, x].AddController(cellclickevent);
                    grid[lineId, x].AddController(toolTipValue);
                }
            }


            // Row index in the header cell, as in the other grids.
            grid[lineId, 0].Value = lineId;
            if (corrData[0] != null) {
                grid[lineId, 1].Value = (string)corrData[0];
            }

            if (corrData[1] != null) {
                if (corrData[2].GetType() == typeof(double)) {
                    grid[lineId, 2].Value = (double)corrData[2];
                } else {
                    grid[lineId, 2].Value = Double.Parse(corrData[2].ToString());
                }
            }


            // Added last, so only edits made after loading reach this controller.
            for (int i = 0; i < grid.ColumnsCount; i++) {
                grid[lineId, i].AddController(valueChangedEvent);
            }
        }


        /// <summary>
        /// Fills row lineId of gridRelEll: column 0 holds the row number, and columns 1 and 2 get
        /// text from ellData[0] and ellData[1]. Unlike the group and correction grids, no
        /// ValueChangedEvent is attached here.
        /// </summary>
        private void LoadRelEllGridLine(System.Int32 lineId, object[] ellData) {
            Grid grid = gridRelEll;

            RowHeaderClickEvent rowclickevent = new RowHeaderClickEvent(grid);
            CellClickEvent cellclickevent = new CellClickEvent(grid, this);

            for (int x = 0; x < grid.ColumnsCount; x++) {

                grid[lineId, x] = new SourceGrid.Cells.Cell();

                grid[lineId, x].Editor = cellEditorsRelEll[x];
                // The view is assigned without Clone, so every row of a column refers to the same
                // view instance.
                grid[lineId, x].View = cellViewsRelEll[x];
                if (x == 0) {
                    grid[lineId, x].AddController(rowclickevent);
                } else {
                    grid[lineId, x].AddController(cellclickevent);
                }
            }


            // Set before the try block, so the row number stays even if the data cells fail.
            grid[lineId, 0].Value = lineId;

            // Cell i takes ellData[i - 1], so i = 1 reads index 0 and i = 2 reads index 1.
            try {
                for (int i = 1; i < 3; i++) {
                    grid[lineId, i].Value = (string)ellData[i - 1];
                }
            } catch (System.Exception) {
                // On any exception, such as an array that is too short or a non-string element,
                // the method stops there, and the cells not yet written stay without values.
                return;
            }
        }

        /// <summary>
        /// Fills row lineId of gridRelErrAlt in the same way as the ellipse grid: the row number in
        /// column 0 and text from errAltData[0] and errAltData[1] in columns 1 and 2, with views
        /// shared and no value-changed controller.
        /// </summary>
        private void LoadRelErrAltGridLine(System.Int32 lineId, object[] errAltData) {
            Grid grid = gridRelErrAlt;

            RowHeaderClickEvent rowclickevent = new RowHeaderClickEvent(grid);
            CellClickEvent cellclickevent = new CellClickEvent(grid, this);

            for (int x = 0; x < grid.ColumnsCount; x++) {

                grid[lineId, x] = new SourceGrid.Cells.Cell();

                grid[lineId, x].Editor = cellEditorsRelErrAlt[x];
                grid[lineId, x].View = cellViewsRelErrAlt[x];
                if (x == 0) {
                    grid[lineId, x].AddController(rowclickevent);
                } else {
                    grid[lineId, x].AddController(cellclickevent);
                }
            }


            // The row number is written first, so it survives a failure in the data loop.
            grid[lineId, 0].Value = lineId;

            try{
                for (int i = 1; i < 3; i++) {
                    grid[lineId, i].Value = (string)errAltData[i - 1];
                }
            } catch (System.Exception) {
                // An exception leaves the remaining data cells empty and exits without reporting
                // it.
                return;
            }
        }
        /// <summary>
        /// Fills row lineId of gridRelRect: the row number in column 0 and text from rectData[0]
        /// and rectData[1] in columns 1 and 2, with the same shared views and the same error
        /// handling.
        /// </summary>
        private void LoadRelRectGridLine(System.Int32 lineId, object[] rectData) {
            Grid grid = gridRelRect;

            RowHeaderClickEvent rowclickevent = new RowHeaderClickEvent(grid);
            CellClickEvent cellclickevent = new CellClickEvent(grid, this);

            for (int x = 0; x < grid.ColumnsCount; x++) {

                grid[lineId, x] = new SourceGrid.Cells.Cell();

                grid[lineId, x].Editor = cellEditorsRelRect[x];
                grid[lineId, x].View = cellViewsRelRect[x];
                if (x == 0) {
                    grid[lineId, x].AddController(rowclickevent);
                } else {
                    grid[lineId, x].AddController(cellclickevent);
                }
            }


            grid[lineId, 0].Value = lineId;

            try {
                for (int i = 1; i < 3; i++) {
                    grid[lineId, i].Value = (string)rectData[i - 1];
                }
            } catch (System.Exception) {
                // Any failure while copying the two strings ends the method quietly.
                return;
            }
        }
        /// <summary>
        /// Fills row lineId of gridRelReliabilityAlt with the same layout: the row number, then two
        /// strings from reliabilityData.
        /// </summary>
        private void LoadRelReliabilityAltGridLine(System.Int32 lineId, object[] reliabilityData) {
            Grid grid = gridRelReliabilityAlt;

            RowHeaderClickEvent rowclickevent = new RowHeaderClickEvent(grid);
            CellClickEvent cellclickevent = new CellClickEvent(grid, this);

            for (int x = 0; x < grid.ColumnsCount; x++) {

                grid[lineId, x] = new SourceGrid.Cells.Cell();

                grid[lineId, x].Editor = cellEditorsRelReliabilityAlt[x];
                grid[lineId, x].View = cellViewsRelReliabilityAlt[x];
                if (x == 0) {
                    grid[lineId, x].AddController(rowclickevent);
                } else {
                    grid[lineId, x].AddController(cellclickevent);
                }
            }


            grid[lineId, 0].Value = lineId;

            try {
                for (int i = 1; i < 3; i++) {
                    grid[lineId, i].Value = (string)reliabilityData[i - 1];
                }
            } catch (System.Exception) {
                // Any failure while copying the two strings ends the method quietly, leaving later
                // cells empty.
                return;
            }
        }

        /// <summary>
        /// On entering gridPoints, the mouse takes keyboard focus to the grid and returns the grid
        /// to the scroll position stored in _previousScrollPoints.
        /// </summary>
        private void gridPoints_MouseEnter(Object sender, EventArgs e) {
            // Skipped when the active control's parent is a SourceGrid.Grid; otherwise the current
            // focus holder is remembered so MouseLeave can give focus back to it.
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousFocus = ActiveControl;
                // The stored position is read before Focus(). Focusing can scroll the grid and
                // raise VScrollPositionChanged, which overwrites the field. savedScroll keeps the
                // earlier value so it can be restored afterwards.
                int savedScroll = _previousScrollPoints;
                // -1 means no position has been stored yet, so the grid's current scroll value is
                // kept.
                if (savedScroll == -1) {
                    savedScroll = gridPoints.VScrollBar.Value;
                }
                gridPoints.Focus();
                _previousScrollPoints = savedScroll;
                // Restored only when the value lies from 0 up to the scrollbar's Maximum. For
                // example, a stored 40 after the grid has shrunk to a Maximum of 25 is not
                // applied, and the grid stays where Focus left it.
                if (_previousScrollPoints > -1 && _previousScrollPoints <= gridPoints.VScrollBar.Maximum)
                    gridPoints.VScrollBar.Value = _previousScrollPoints;
            }
        }
        /// <summary>
        /// On leaving gridPoints, the current scroll position is stored and focus goes back to the
        /// control saved in MouseEnter, under the same parent check.
        /// </summary>
        private void gridPoints_MouseLeave(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                // Stored first, so the next MouseEnter can return to this position.
                _previousScrollPoints = gridPoints.VScrollBar.Value;
                // _previousFocus is shared by all grids and may also have been set to gridPoints
                // itself by the scroll handler.
                _previousFocus.Focus();
               
            }
        }

        /// <summary>
        /// Keeps _previousScrollPoints current while the user scrolls a focused grid, and records
        /// gridPoints as the control to focus next.
        /// </summary>
        private void gridPoints_VScrollPositionChanged(object sender, SourceGrid.ScrollPositionChangedEventArgs e) {
            // An exact type comparison: the test passes only when the active control's type is
            // SourceGrid.Grid itself and not a subclass.
            if (ActiveControl.GetType() == typeof(SourceGrid.Grid)) {
                _previousScrollPoints = gridPoints.VScrollBar.Value;
                _previousFocus = gridPoints;
            }

        }

        /// <summary>
        /// Same entry steps as for gridPoints, using _previousScrollGnss: focus is remembered, the
        /// stored position is read before Focus and restored only when it is in range.
        /// </summary>
        private void gridGnss_MouseEnter(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousFocus = ActiveControl;
                int savedScroll = _previousScrollGnss;
                if (savedScroll == -1) {
                    savedScroll = gridGnss.VScrollBar.Value;
                }
                gridGnss.Focus();
                _previousScrollGnss = savedScroll;
                // A value of -1 or one beyond Maximum is not applied.
                if (_previousScrollGnss > -1 && _previousScrollGnss <= gridGnss.VScrollBar.Maximum)
                    gridGnss.VScrollBar.Value = _previousScrollGnss;
            }
        }
        /// <summary>
        /// Stores the gridGnss position and returns focus, unless the active control's parent is a
        /// Grid.
        /// </summary>
        private void gridGnss_MouseLeave(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousScrollGnss = gridGnss.VScrollBar.Value;
                _previousFocus.Focus();
            }
        }

        /// <summary>
        /// While a grid control has focus, every scroll of gridGnss updates its stored position and
        /// makes it the control that MouseLeave will refocus.
        /// </summary>
        private void gridGnss_VScrollPositionChanged(object sender, SourceGrid.ScrollPositionChangedEventArgs e) {
            if (ActiveControl.GetType() == typeof(SourceGrid.Grid)) {
                _previousScrollGnss = gridGnss.VScrollBar.Value;
                _previousFocus = gridGnss;
            }

        }

        /// <summary>
        /// Entry handling for gridGroupsDist with its own field _previousScrollGroupsDist,
        /// following the same save, focus and restore order.
        /// </summary>
        private void gridGroupsDist_MouseEnter(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousFocus = ActiveControl;
                int savedScroll = _previousScrollGroupsDist;
                if (savedScroll == -1) {
                    savedScroll = gridGroupsDist.VScrollBar.Value;
                }
                gridGroupsDist.Focus();
                _previousScrollGroupsDist = savedScroll;
                // A stored value that no longer fits the scrollbar's range is ignored.
                if (_previousScrollGroupsDist > -1 && _previousScrollGroupsDist <= gridGroupsDist.VScrollBar.Maximum)
                    gridGroupsDist.VScrollBar.Value = _previousScrollGroupsDist;
            }
        }
        /// <summary>
        /// Saves the gridGroupsDist position for the next entry and gives focus back.
        /// </summary>
        private void gridGroupsDist_MouseLeave(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousScrollGroupsDist = gridGroupsDist.VScrollBar.Value;
                _previousFocus.Focus();

            }
        }

        /// <summary>
        /// Refreshes the gridGroupsDist position during scrolling while a Grid is the active
        /// control.
        /// </summary>
        private void gridGroupsDist_VScrollPositionChanged(object sender, SourceGrid.ScrollPositionChangedEventArgs e) {
            if (ActiveControl.GetType() == typeof(SourceGrid.Grid)) {
                _previousScrollGroupsDist = gridGroupsDist.VScrollBar.Value;
                _previousFocus = gridGroupsDist;
            }

        }

        /// <summary>
        /// Entry handling for gridGroupsDir, with its scroll position held in
        /// _previousScrollGroupsDir.
        /// </summary>
        private void gridGroupsDir_MouseEnter(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousFocus = ActiveControl;
                int savedScroll = _previousScrollGroupsDir;
                if (savedScroll == -1) {
                    savedScroll = gridGroupsDir.VScrollBar.Value;
                }
                gridGroupsDir.Focus();
                _previousScrollGroupsDir = savedScroll;
                // Restored only from 0 up to the current Maximum.
                if (_previousScrollGroupsDir > -1 && _previousScrollGroupsDir <= gridGroupsDir.VScrollBar.Maximum)
                    gridGroupsDir.VScrollBar.Value = _previousScrollGroupsDir;
            }
        }
        /// <summary>
        /// Stores the gridGroupsDir position, then moves focus back to the saved control.
        /// </summary>
        private void gridGroupsDir_MouseLeave(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousScrollGroupsDir = gridGroupsDir.VScrollBar.Value;
                _previousFocus.Focus();
            }
        }

        /// <summary>
        /// Keeps the gridGroupsDir position current while it is scrolled with a Grid active.
        /// </summary>
        private void gridGroupsDir_VScrollPositionChanged(object sender, SourceGrid.ScrollPositionChangedEventArgs e) {
            if (ActiveControl.GetType() == typeof(SourceGrid.Grid)) {
                _previousScrollGroupsDir = gridGroupsDir.VScrollBar.Value;
                _previousFocus = gridGroupsDir;
            }
        }

        /// <summary>
        /// Entry handling for gridGroupsAzi, with its scroll position held in
        /// _previousScrollGroupsAzi.
        /// </summary>
        private void gridGroupsAzi_MouseEnter(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousFocus = ActiveControl;
                int savedScroll = _previousScrollGroupsAzi;
                if (savedScroll == -1) {
                    savedScroll = gridGroupsAzi.VScrollBar.Value;
                }
                gridGroupsAzi.Focus();
                _previousScrollGroupsAzi = savedScroll;
                if (_previousScrollGroupsAzi > -1 && _previousScrollGroupsAzi <= gridGroupsAzi.VScrollBar.Maximum)
                    gridGroupsAzi.VScrollBar.Value = _previousScrollGroupsAzi;
            }
        }
        /// <summary>
        /// Stores the gridGroupsAzi position and returns focus.
        /// </summary>
        private void gridGroupsAzi_MouseLeave(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousScrollGroupsAzi = gridGroupsAzi.VScrollBar.Value;
                _previousFocus.Focus();
            }
        }

        /// <summary>
        /// Tracks the gridGroupsAzi scroll position while a Grid is the active control.
        /// </summary>
        private void gridGroupsAzi_VScrollPositionChanged(object sender, SourceGrid.ScrollPositionChangedEventArgs e) {
            if (ActiveControl.GetType() == typeof(SourceGrid.Grid)) {
                _previousScrollGroupsAzi = gridGroupsAzi.VScrollBar.Value;
                _previousFocus = gridGroupsAzi;
            }
        }


        /// <summary>
        /// Entry handling for gridCorrAdd: the stored position is read before Focus and reapplied
        /// after it.
        /// </summary>
        private void gridCorrAdd_MouseEnter(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousFocus = ActiveControl;
                int savedScroll = _previousScrollCorrAdd;
                if (savedScroll == -1) {
                    savedScroll = gridCorrAdd.VScrollBar.Value;
                }
                gridCorrAdd.Focus();
                _previousScrollCorrAdd = savedScroll;
                if (_previousScrollCorrAdd > -1 && _previousScrollCorrAdd <= gridCorrAdd.VScrollBar.Maximum)
                    gridCorrAdd.VScrollBar.Value = _previousScrollCorrAdd;
            }
        }
        /// <summary>
        /// Stores the gridCorrAdd position and hands focus back to the previous control.
        /// </summary>
        private void gridCorrAdd_MouseLeave(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousScrollCorrAdd = gridCorrAdd.VScrollBar.Value;
                _previousFocus.Focus();
            }
        }

        /// <summary>
        /// Tracks the gridCorrAdd scroll position and marks gridCorrAdd as the focus target.
        /// </summary>
        private void gridCorrAdd_VScrollPositionChanged(object sender, SourceGrid.ScrollPositionChangedEventArgs e) {
            if (ActiveControl.GetType() == typeof(SourceGrid.Grid)) {
                _previousScrollCorrAdd = gridCorrAdd.VScrollBar.Value;
                _previousFocus = gridCorrAdd;
            }
        }

        /// <summary>
        /// Entry handling for gridCorrScale, with its scroll position held in
        /// _previousScrollCorrScale.
        /// </summary>
        private void gridCorrScale_MouseEnter(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousFocus = ActiveControl;
                int savedScroll = _previousScrollCorrScale;
                if (savedScroll == -1) {
                    savedScroll = gridCorrScale.VScrollBar.Value;
                }
                gridCorrScale.Focus();
                _previousScrollCorrScale = savedScroll;
                if (_previousScrollCorrScale > -1 && _previousScrollCorrScale <= gridCorrScale.VScrollBar.Maximum)
                    gridCorrScale.VScrollBar.Value = _previousScrollCorrScale;
            }
        }
        /// <summary>
        /// Stores the gridCorrScale position, then restores the earlier focus.
        /// </summary>
        private void gridCorrScale_MouseLeave(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousScrollCorrScale = gridCorrScale.VScrollBar.Value;
                _previousFocus.Focus();
            }
        }

        /// <summary>
        /// Tracks the gridCorrScale scroll position while a Grid is active.
        /// </summary>
        private void gridCorrScale_VScrollPositionChanged(object sender, SourceGrid.ScrollPositionChangedEventArgs e) {
            if (ActiveControl.GetType() == typeof(SourceGrid.Grid)) {
                _previousScrollCorrScale = gridCorrScale.VScrollBar.Value;
                _previousFocus = gridCorrScale;
            }
        }

        /// <summary>
        /// Entry handling for gridRelEll, with its scroll position held in _previousScrollRelEll.
        /// </summary>
        private void gridRelEll_MouseEnter(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousFocus = ActiveControl;
                int savedScroll = _previousScrollRelEll;
                if (savedScroll == -1) {
                    savedScroll = gridRelEll.VScrollBar.Value;
                }
                gridRelEll.Focus();
                _previousScrollRelEll = savedScroll;
                if (_previousScrollRelEll > -1 && _previousScrollRelEll <= gridRelEll.VScrollBar.Maximum)
                    gridRelEll.VScrollBar.Value = _previousScrollRelEll;
            }
        }
        /// <summary>
        /// Stores the gridRelEll position and returns focus.
        /// </summary>
        private void gridRelEll_MouseLeave(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousScrollRelEll = gridRelEll.VScrollBar.Value;
                _previousFocus.Focus();
            }
        }

        /// <summary>
        /// Tracks the gridRelEll scroll position while a Grid is active.
        /// </summary>
        private void gridRelEll_VScrollPositionChanged(object sender, SourceGrid.ScrollPositionChangedEventArgs e) {
            if (ActiveControl.GetType() == typeof(SourceGrid.Grid)) {
                _previousScrollRelEll = gridRelEll.VScrollBar.Value;
                _previousFocus = gridRelEll;
            }
        }

        /// <summary>
        /// Entry handling for gridRelErrAlt, with its scroll position held in
        /// _previousScrollRelErrAlt.
        /// </summary>
        private void gridRelErrAlt_MouseEnter(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousFocus = ActiveControl;
                int savedScroll = _previousScrollRelErrAlt;
                if (savedScroll == -1) {
                    savedScroll = gridRelErrAlt.VScrollBar.Value;
                }
                gridRelErrAlt.Focus();
                _previousScrollRelErrAlt = savedScroll;
                if (_previousScrollRelErrAlt > -1 && _previousScrollRelErrAlt <= gridRelErrAlt.VScrollBar.Maximum)
                    gridRelErrAlt.VScrollBar.Value = _previousScrollRelErrAlt;
            }
        }
        /// <summary>
        /// Stores the gridRelErrAlt position and returns focus.
        /// </summary>
        private void gridRelErrAlt_MouseLeave(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousScrollRelErrAlt = gridRelErrAlt.VScrollBar.Value;
                _previousFocus.Focus();
            }
        }

        /// <summary>
        /// Tracks the gridRelErrAlt scroll position and sets it as the focus target.
        /// </summary>
        private void gridRelErrAlt_VScrollPositionChanged(object sender, SourceGrid.ScrollPositionChangedEventArgs e) {
            if (ActiveControl.GetType() == typeof(SourceGrid.Grid)) {
                _previousScrollRelErrAlt = gridRelErrAlt.VScrollBar.Value;
            _previousFocus = gridRelErrAlt;
            }
        }

        /// <summary>
        /// Entry handling for gridRelRect, with its scroll position held in _previousScrollRelRect.
        /// </summary>
        private void gridRelRect_MouseEnter(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousFocus = ActiveControl;
                int savedScroll = _previousScrollRelRect;
                if (savedScroll == -1) {
                    savedScroll = gridRelRect.VScrollBar.Value;
                }
                gridRelRect.Focus();
                _previousScrollRelRect = savedScroll;
                if (_previousScrollRelRect > -1 && _previousScrollRelRect <= gridRelRect.VScrollBar.Maximum)
                    gridRelRect.VScrollBar.Value = _previousScrollRelRect;
            }
        }
        /// <summary>
        /// Stores the gridRelRect position and returns focus.
        /// </summary>
        private void gridRelRect_MouseLeave(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousScrollRelRect = gridRelRect.VScrollBar.Value;
                _previousFocus.Focus();
            }
        }

        /// <summary>
        /// Tracks the gridRelRect scroll position while a Grid is active.
        /// </summary>
        private void gridRelRect_VScrollPositionChanged(object sender, SourceGrid.ScrollPositionChangedEventArgs e) {
            if (ActiveControl.GetType() == typeof(SourceGrid.Grid)) {
                _previousScrollRelRect = gridRelRect.VScrollBar.Value;
                _previousFocus = gridRelRect;
            }
        }
        /// <summary>
        /// Entry handling for gridRelReliabilityAlt, with its scroll position held in
        /// _previousScrollRelReliabilityAlt.
        /// </summary>
        private void gridRelReliabilityAlt_MouseEnter(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousFocus = ActiveControl;
                int savedScroll = _previousScrollRelReliabilityAlt;
                if (savedScroll == -1) {
                    savedScroll = gridRelReliabilityAlt.VScrollBar.Value;
                }
                gridRelReliabilityAlt.Focus();
                _previousScrollRelReliabilityAlt = savedScroll;
                if (_previousScrollRelReliabilityAlt > -1 && _previousScrollRelReliabilityAlt <= gridRelReliabilityAlt.VScrollBar.Maximum)
                    gridRelReliabilityAlt.VScrollBar.Value = _previousScrollRelReliabilityAlt;
            }
        }
        /// <summary>
        /// Stores the gridRelReliabilityAlt position and returns focus.
        /// </summary>
        private void gridRelReliabilityAlt_MouseLeave(Object sender, EventArgs e) {
            if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid)) {
                _previousScrollRelReliabilityAlt = gridRelReliabilityAlt.VScrollBar.Value;
                _previousFocus.Focus();
            }
        }

        /// <summary>
        /// Tracks the gridRelReliabilityAlt scroll position and makes this grid the control to
        /// refocus.
        /// </summary>
        private void gridRelReliabilityAlt_VScrollPositionChanged(object sender, SourceGrid.ScrollPositionChangedEventArgs e) {
            if (ActiveControl.GetType() == typeof(SourceGrid.Grid)) {
                _previousScrollRelReliabilityAlt = gridRelReliabilityAlt.VScrollBar.Value;
                _previousFocus = gridRelReliabilityAlt;
            }
        }
    }
}
