/*
 * Sets up five SourceGrid tables on the parameters form: azimuth correction groups, additive
 * corrections, scale corrections, and point pairs on an ellipsoidal and on a rectangular basis.
 * Every Init method runs the same sequence: suspend layout, shrink the grid to one cell, wire the
 * selection, key and header-click controllers, freeze one header row and one header column, then
 * build a header cell, an editor and a view for each data column. The editors, views and headers
 * are stored in per-grid arrays kept on the form, where index 0 is the row-header slot and indices
 * 1 upward match grid column numbers. Header captions are looked up in MainForm.LangResx from a
 * key prefix plus the 1-based column number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
  public partial class ParametersWindow : System.Windows.Forms.Form
  {
    #region Grid Initialsations

    // ***********************************************************************************************************

    private void InitGroupsAziGrid()
    {
      // Local alias so the rest of the method reads the same as the other Init methods; only this
      // assignment differs in the setup code.
      SourceGrid.Grid grid = gridGroupsAzi;

      // Layout stays suspended until ResumeLayout near the end, so the many property changes below
      // do not each trigger a relayout.
      grid.SuspendLayout();
      grid.CustomScrollPosition = new System.Drawing.Point(0, 0);
      grid.ResetText();
      // Redim(1, 1) drops all earlier rows and columns, so the grid is rebuilt from a single cell
      // regardless of its previous contents.
      grid.Redim(1, 1);

      grid.SelectionMode = SourceGrid.GridSelectionMode.Cell;
      // Paste is the only clipboard operation enabled on this grid.
      grid.ClipboardMode = SourceGrid.ClipboardMode.Paste;
      grid.ClipboardUseOnlyActivePosition = false;
      // All five grids attach the same Selection_SelectionChanged handler.
      grid.Selection.SelectionChanged += new SourceGrid.RangeRegionChangedEventHandler(Selection_SelectionChanged);
      grid.Controller.AddController(new KeyEvent(grid));
      // One ColumnHeaderClickEvent instance is shared by the corner cell and every column header
      // of this grid.
      ColumnHeaderClickEvent ch = new ColumnHeaderClickEvent(grid);

      // Four columns: the fixed row-header column plus three data columns (name, group number,
      // orientation).
      grid.ColumnsCount = 4;
      grid.FixedColumns = 1;
      grid.FixedRows = 1;
      // Rows are cleared and one row is inserted at index 0 to hold the column headers, which
      // FixedRows = 1 keeps frozen.
      grid.Rows.Clear();
      grid.Rows.Insert(0);
      // The corner cell is a row header with no value, and it also gets the header-click
      // controller.
      grid[0, 0] = new SourceGrid.Cells.RowHeader(null);
      grid[0, 0].AddController(ch);
      // Slot 0 of the header array holds an empty caption; it is stored but not placed in the
      // grid, since the corner already holds the RowHeader set above.
      colHeadersGroupsAzi[0] = new SourceGrid.Cells.ColumnHeader("");
      colHeadersGroupsAzi[0].AutomaticSortEnabled = false;
      grid.Columns[0].Width = 30;

      // c runs from 0 to ColumnsCount - 2 and addresses grid column c + 1; with ColumnsCount = 4
      // that is c = 0, 1, 2 for columns 1 to 3.
      for (int c = 0; c < grid.ColumnsCount - 1; c++)
      {
        // Column Headers
        colHeadersGroupsAzi[c + 1] = new SourceGrid.Cells.ColumnHeader();
        colHeadersGroupsAzi[c + 1].AddController(ch);

        // Cell Editors
        SourceGrid.Cells.Editors.EditorBase cellEditor = null;

        // Cell Views
        SourceGrid.Cells.Views.ViewBase cellView = new SourceGrid.Cells.Views.Cell();

        // A new double converter is built on every pass, but only the orientation column assigns
        // it.
        DevAge.ComponentModel.Converter.NumberTypeConverter FormatNumber =
            new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(double));
        // The format string becomes "0.0000", so a value of 12.5 is shown as 12.5000.
        FormatNumber.Format = "0." + new string('0', 4);

        switch (c)
        {
          case 0: // Name
            // The name editor accepts a single character, and an empty cell is allowed.
            cellEditor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
            ((SourceGrid.Cells.Editors.TextBox)cellEditor).Control.MaxLength = 1;
            cellEditor.AllowNull = true;
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            grid.Columns[c + 1].MinimalWidth = 40;
            grid.Columns[c + 1].Width = 70;
            break;
          case 1: // Group number
            // Group numbers are integers limited to 1 through 99 by the editor.
            cellEditor = new SourceGrid.Cells.Editors.TextBoxNumeric(typeof(int));
            cellEditor.AllowNull = true;
            cellEditor.MinimumValue = 1;
            cellEditor.MaximumValue = 99;
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            grid.Columns[c + 1].MinimalWidth = 40;
            grid.Columns[c + 1].Width = 70;
            break;
          case 2: // Orientation (=Azimuth correction)
            // Orientation takes up to 11 typed characters, is bounded to 0 through 9999 and is
            // shown with four decimals, right-aligned like the other numeric columns.
            cellEditor = new SourceGrid.Cells.Editors.TextBoxNumeric(typeof(double));
            ((SourceGrid.Cells.Editors.TextBoxNumeric)cellEditor).Control.MaxLength = 11;
            cellEditor.AllowNull = true;
            cellEditor.TypeConverter = FormatNumber;
            cellEditor.MinimumValue = 0.0;
            cellEditor.MaximumValue = 9999.0;
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
            grid.Columns[c + 1].MinimalWidth = 50;
            grid.Columns[c + 1].Width = 90;
            break;
        }

        // Editor and view are stored at c + 1 so the array index equals the grid column they
        // belong to.
        cellEditorsGroupsAzi[c + 1] = cellEditor;
        cellViewsGroupsAzi[c + 1] = cellView;

        SourceGrid.Cells.Views.Cell viewColumnHeader = new SourceGrid.Cells.Views.ColumnHeader();
        // Each column header copies the alignment of its data cells, so captions line up with the
        // values below.
        viewColumnHeader.TextAlignment = cellView.TextAlignment;

        colHeadersGroupsAzi[c + 1].View = viewColumnHeader;
        colHeadersGroupsAzi[c + 1].AutomaticSortEnabled = false;
        // The resource key is the prefix plus the column number, for example para_colGroupsAzi1
        // through para_colGroupsAzi3, read in MainForm.LangCulture.
        colHeadersGroupsAzi[c + 1].Value = MainForm.LangResx.GetString("para_colGroupsAzi" + (c + 1).ToString(),
                                                                       MainForm.LangCulture);
        grid[0, c + 1] = colHeadersGroupsAzi[c + 1];
      }

      // Row headers
      SourceGrid.Cells.Views.Cell viewRowHeader = new SourceGrid.Cells.Views.RowHeader();
      viewRowHeader.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
      // The row-header view takes slot 0 of the view array, the slot left free by the data-column
      // loop.
      cellViewsGroupsAzi[0] = viewRowHeader;

      grid.ResumeLayout();
      grid.Refresh();
      // Application.DoEvents lets pending paint and layout messages run before the row count is
      // set.
      Application.DoEvents();
      // RowsCount = 1 leaves only the header row, so the grid starts with no data rows.
      grid.RowsCount = 1;
    }

    // ***********************************************************************************************************

    private void InitCorrAddGrid()
    {
      // Same setup as the azimuth grid, but with three columns: row header, name and correction.
      SourceGrid.Grid grid = gridCorrAdd;

      grid.SuspendLayout();
      grid.CustomScrollPosition = new System.Drawing.Point(0, 0);
      grid.ResetText();
      grid.Redim(1, 1);

      grid.SelectionMode = SourceGrid.GridSelectionMode.Cell;
      grid.ClipboardMode = SourceGrid.ClipboardMode.Paste;
      grid.ClipboardUseOnlyActivePosition = false;
      grid.Selection.SelectionChanged += new SourceGrid.RangeRegionChangedEventHandler(Selection_SelectionChanged);
      grid.Controller.AddController(new KeyEvent(grid));
      ColumnHeaderClickEvent ch = new ColumnHeaderClickEvent(grid);

      // With three columns the loop below runs for c = 0 and c = 1 only.
      grid.ColumnsCount = 3;
      grid.FixedColumns = 1;
      grid.FixedRows = 1;
      grid.Rows.Clear();
      grid.Rows.Insert(0);
      grid[0, 0] = new SourceGrid.Cells.RowHeader(null);
      grid[0, 0].AddController(ch);
      colHeadersCorrAdd[0] = new SourceGrid.Cells.ColumnHeader("");
      colHeadersCorrAdd[0].AutomaticSortEnabled = false;
      grid.Columns[0].Width = 30;

      for (int c = 0; c < grid.ColumnsCount - 1; c++)
      {
        // Column Headers
        colHeadersCorrAdd[c + 1] = new SourceGrid.Cells.ColumnHeader();
        colHeadersCorrAdd[c + 1].AddController(ch);

        // Cell Editors
        SourceGrid.Cells.Editors.EditorBase cellEditor = null;

        // Cell Views
        SourceGrid.Cells.Views.ViewBase cellView = new SourceGrid.Cells.Views.Cell();

        DevAge.ComponentModel.Converter.NumberTypeConverter FormatNumber =
            new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(double));
        FormatNumber.Format = "0." + new string('0', 4);

        // An if/else chain replaces the switch; each branch sets the editor type, alignment and
        // widths for one column.
        if (c == 0) // Name
        {
          // The name is again limited to one character and centred.
          cellEditor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
          ((SourceGrid.Cells.Editors.TextBox)cellEditor).Control.MaxLength = 1;
          cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
          grid.Columns[c + 1].MinimalWidth = 40;
          grid.Columns[c + 1].Width = 60;
        }
        else if (c == 1) // Correction
        {
          // The correction editor has no minimum or maximum, unlike the orientation column, and
          // shows four decimals.
          cellEditor = new SourceGrid.Cells.Editors.TextBoxNumeric(typeof(double));
          ((SourceGrid.Cells.Editors.TextBoxNumeric)cellEditor).Control.MaxLength = 11;
          cellEditor.TypeConverter = FormatNumber;
          cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
          grid.Columns[c + 1].MinimalWidth = 50;
          grid.Columns[c + 1].Width = 80;
        }

        // AllowNull is set after the branches and applies to both columns; because c is only 0 or
        // 1, cellEditor is always assigned when this line runs.
        cellEditor.AllowNull = true;
        cellEditorsCorrAdd[c + 1] = cellEditor;
        cellViewsCorrAdd[c + 1] = cellView;

        SourceGrid.Cells.Views.Cell viewColumnHeader = new SourceGrid.Cells.Views.ColumnHeader();
        viewColumnHeader.TextAlignment = cellView.TextAlignment;

        colHeadersCorrAdd[c + 1].View = viewColumnHeader;
        colHeadersCorrAdd[c + 1].AutomaticSortEnabled = false;
        // Keys resolve to para_colCorrAdd1 and para_colCorrAdd2.
        colHeadersCorrAdd[c + 1].Value = MainForm.LangResx.GetString("para_colCorrAdd" + (c + 1).ToString(),
                                                                     MainForm.LangCulture);
        grid[0, c + 1] = colHeadersCorrAdd[c + 1];
      }

      // Row headers
      SourceGrid.Cells.Views.Cell viewRowHeader = new SourceGrid.Cells.Views.RowHeader();
      viewRowHeader.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
      cellViewsCorrAdd[0] = viewRowHeader;

      grid.ResumeLayout();
      grid.Refresh();
      Application.DoEvents();
      // Only the header row remains, so the correction table starts empty.
      grid.RowsCount = 1;
    }

    // ***********************************************************************************************************

    private void InitCorrScaleGrid()
    {
      // Built exactly like the additive-correction grid; only the target grid, the arrays and the
      // resource key prefix differ.
      SourceGrid.Grid grid = gridCorrScale;

      grid.SuspendLayout();
      grid.CustomScrollPosition = new System.Drawing.Point(0, 0);
      grid.ResetText();
      grid.Redim(1, 1);

      grid.SelectionMode = SourceGrid.GridSelectionMode.Cell;
      grid.ClipboardMode = SourceGrid.ClipboardMode.Paste;
      grid.ClipboardUseOnlyActivePosition = false;
      grid.Selection.SelectionChanged += new SourceGrid.RangeRegionChangedEventHandler(Selection_SelectionChanged);
      grid.Controller.AddController(new KeyEvent(grid));
      ColumnHeaderClickEvent ch = new ColumnHeaderClickEvent(grid);

      // Three columns: row header, single-character name and an unbounded four-decimal correction.
      grid.ColumnsCount = 3;
      grid.FixedColumns = 1;
      grid.FixedRows = 1;
      grid.Rows.Clear();
      grid.Rows.Insert(0);
      grid[0, 0] = new SourceGrid.Cells.RowHeader(null);
      grid[0, 0].AddController(ch);
      colHeadersCorrScale[0] = new SourceGrid.Cells.ColumnHeader("");
      colHeadersCorrScale[0].AutomaticSortEnabled = false;
      grid.Columns[0].Width = 30;

      for (int c = 0; c < grid.ColumnsCount - 1; c++)
      {
        // Column Headers
        colHeadersCorrScale[c + 1] = new SourceGrid.Cells.ColumnHeader();
        colHeadersCorrScale[c + 1].AddController(ch);

        // Cell Editors
        SourceGrid.Cells.Editors.EditorBase cellEditor = null;

        // Cell Views
        SourceGrid.Cells.Views.ViewBase cellView = new SourceGrid.Cells.Views.Cell();

        DevAge.ComponentModel.Converter.NumberTypeConverter FormatNumber =
            new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(double));
        FormatNumber.Format = "0." + new string('0', 4);

        if (c == 0) // Name
        {
          cellEditor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
          ((SourceGrid.Cells.Editors.TextBox)cellEditor).Control.MaxLength = 1;
          cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
          grid.Columns[c + 1].MinimalWidth = 40;
          grid.Columns[c + 1].Width = 60;
        }
        else if (c == 1) // Correction
        {
          cellEditor = new SourceGrid.Cells.Editors.TextBoxNumeric(typeof(double));
          ((SourceGrid.Cells.Editors.TextBoxNumeric)cellEditor).Control.MaxLength = 11;
          cellEditor.TypeConverter = FormatNumber;
          cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
          grid.Columns[c + 1].MinimalWidth = 50;
          grid.Columns[c + 1].Width = 80;
        }

        // Both editors accept empty cells; cellEditor is never null here for the same reason as in
        // the additive grid.
        cellEditor.AllowNull = true;
        cellEditorsCorrScale[c + 1] = cellEditor;
        cellViewsCorrScale[c + 1] = cellView;

        SourceGrid.Cells.Views.Cell viewColumnHeader = new SourceGrid.Cells.Views.ColumnHeader();
        viewColumnHeader.TextAlignment = cellView.TextAlignment;

        colHeadersCorrScale[c + 1].View = viewColumnHeader;
        colHeadersCorrScale[c + 1].AutomaticSortEnabled = false;
        // Keys resolve to para_colCorrScale1 and para_colCorrScale2.
        colHeadersCorrScale[c + 1].Value = MainForm.LangResx.GetString("para_colCorrScale" + (c + 1).ToString(),
                                                                       MainForm.LangCulture);
        grid[0, c + 1] = colHeadersCorrScale[c + 1];
      }

      // Row headers
      SourceGrid.Cells.Views.Cell viewRowHeader = new SourceGrid.Cells.Views.RowHeader();
      viewRowHeader.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
      cellViewsCorrScale[0] = viewRowHeader;

      grid.ResumeLayout();
      grid.Refresh();
      Application.DoEvents();
      grid.RowsCount = 1;
    }

    // ***********************************************************************************************************

    private void InitRelEllGrid()
    {
      // Grid for pairs of points on an ellipsoidal basis, each picked from a combo box.
      SourceGrid.Grid grid = gridRelEll;

      grid.SuspendLayout();
      grid.CustomScrollPosition = new System.Drawing.Point(0, 0);
      grid.ResetText();
      grid.Redim(1, 1);

      grid.SelectionMode = SourceGrid.GridSelectionMode.Cell;
      grid.ClipboardMode = SourceGrid.ClipboardMode.Paste;
      grid.ClipboardUseOnlyActivePosition = false;
      grid.Selection.SelectionChanged += new SourceGrid.RangeRegionChangedEventHandler(Selection_SelectionChanged);
      grid.Controller.AddController(new KeyEvent(grid));
      ColumnHeaderClickEvent ch = new ColumnHeaderClickEvent(grid);

      grid.ColumnsCount = 3;
      grid.FixedColumns = 1;
      grid.FixedRows = 1;
      grid.Rows.Clear();
      grid.Rows.Insert(0);
      grid[0, 0] = new SourceGrid.Cells.RowHeader(null);
      grid[0, 0].AddController(ch);
      colHeadersRelEll[0] = new SourceGrid.Cells.ColumnHeader("");
      colHeadersRelEll[0].AutomaticSortEnabled = false;
      // The row-header column is 40 wide here, wider than the 30 used by the correction grids.
      grid.Columns[0].Width = 40;

      for (int c = 0; c < grid.ColumnsCount - 1; c++)
      {
        // Column Headers
        colHeadersRelEll[c + 1] = new SourceGrid.Cells.ColumnHeader();
        colHeadersRelEll[c + 1].AddController(ch);

        // Cell Editors
        SourceGrid.Cells.Editors.EditorBase cellEditor = null;

        // Cell Views
        SourceGrid.Cells.Views.ViewBase cellView = new SourceGrid.Cells.Views.Cell();

        switch (c)
        {
          case 0: // Point 1 on a ellipsoidal basis
            // Combo editor over strings with no fixed list; the list is filled when it opens
            // rather than at creation.
            cellEditor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), null, true);
            // Null is not allowed in either point column of this grid.
            cellEditor.AllowNull = false;
            ((SourceGrid.Cells.Editors.ComboBox)cellEditor).Control.DropDown += new EventHandler(
                (object sender, EventArgs e) =>
                {
                  // The point list is fetched again each time the drop-down opens, so points added
                  // after setup are included.
                  string[] pointNames = GetPointNames(false, true, true, false);
                  // If no point names come back, the list falls back to the combo's current value
                  // as its only entry, so the drop-down is never empty.
                  if (pointNames.Length == 0)
                  {
                    pointNames = new string[] {
                      Convert.ToString(((DevAge.Windows.Forms.DevAgeComboBox)sender).Value)};
                  }
                  // The handler writes to cellEditorsRelEll[1] when it fires; that slot is filled
                  // later in the loop, so it is set by the time a user opens the list.
                  cellEditorsRelEll[1].StandardValues = pointNames;
                });

            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            grid.Columns[c + 1].MinimalWidth = 60;
            grid.Columns[c + 1].Width = 100;
            break;
          case 1: // Point 2 on a ellipsoidal basis
            // The second point column repeats the first, with its own handler updating slot 2.
            cellEditor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), null, true);
            cellEditor.AllowNull = false;
            ((SourceGrid.Cells.Editors.ComboBox)cellEditor).Control.DropDown += new EventHandler(
                (object sender, EventArgs e) =>
                {
                  string[] pointNames = GetPointNames(false, true, true, false);
                  if (pointNames.Length == 0)
                  {
                    pointNames = new string[] {
                      Convert.ToString(((DevAge.Windows.Forms.DevAgeComboBox)sender).Value)};
                  }
                  cellEditorsRelEll[2].StandardValues = pointNames;
                });

            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            grid.Columns[c + 1].MinimalWidth = 60;
            grid.Columns[c + 1].Width = 100;
            break;
        }

        // Storing the editor here is what the drop-down handlers above rely on when they update
        // StandardValues.
        cellEditorsRelEll[c + 1] = cellEditor;
        cellViewsRelEll[c + 1] = cellView;

        SourceGrid.Cells.Views.Cell viewColumnHeader = new SourceGrid.Cells.Views.ColumnHeader();
        viewColumnHeader.TextAlignment = cellView.TextAlignment;

        colHeadersRelEll[c + 1].View = viewColumnHeader;
        colHeadersRelEll[c + 1].AutomaticSortEnabled = false;
        // Keys resolve to para_colRelEll1 and para_colRelEll2.
        colHeadersRelEll[c + 1].Value = MainForm.LangResx.GetString("para_colRelEll" + (c + 1).ToString(),
                                                                    MainForm.LangCulture);
        grid[0, c + 1] = colHeadersRelEll[c + 1];
      }

      // Row headers
      SourceGrid.Cells.Views.Cell viewRowHeader = new SourceGrid.Cells.Views.RowHeader();
      viewRowHeader.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
      cellViewsRelEll[0] = viewRowHeader;

      grid.ResumeLayout();
      grid.Refresh();
      // No RowsCount assignment follows, unlike the correction grids; Redim and the single
      // inserted header row already leave one row.
      Application.DoEvents();
    }

    // ***********************************************************************************************************

    private void InitRelRectGrid()
    {
      // Grid for point pairs on a rectangular basis, laid out like the ellipsoidal grid.
      SourceGrid.Grid grid = gridRelRect;

      grid.SuspendLayout();
      grid.CustomScrollPosition = new System.Drawing.Point(0, 0);
      grid.ResetText();
      grid.Redim(1, 1);

      grid.SelectionMode = SourceGrid.GridSelectionMode.Cell;
      grid.ClipboardMode = SourceGrid.ClipboardMode.Paste;
      grid.ClipboardUseOnlyActivePosition = false;
      grid.Selection.SelectionChanged += new SourceGrid.RangeRegionChangedEventHandler(Selection_SelectionChanged);
      grid.Controller.AddController(new KeyEvent(grid));
      ColumnHeaderClickEvent ch = new ColumnHeaderClickEvent(grid);

      grid.ColumnsCount = 3;
      grid.FixedColumns = 1;
      grid.FixedRows = 1;
      grid.Rows.Clear();
      grid.Rows.Insert(0);
      grid[0, 0] = new SourceGrid.Cells.RowHeader(null);
      grid[0, 0].AddController(ch);
      colHeadersRelRect[0] = new SourceGrid.Cells.ColumnHeader("");
      colHeadersRelRect[0].AutomaticSortEnabled = false;
      grid.Columns[0].Width = 40;

      for (int c = 0; c < grid.ColumnsCount - 1; c++)
      {
        // Column Headers
        colHeadersRelRect[c + 1] = new SourceGrid.Cells.ColumnHeader();
        colHeadersRelRect[c + 1].AddController(ch);

        // Cell Editors
        SourceGrid.Cells.Editors.EditorBase cellEditor = null;

        // Cell Views
        SourceGrid.Cells.Views.ViewBase cellView = new SourceGrid.Cells.Views.Cell();

        switch (c)
        {
          case 0: // Point 1 on a rectangular basis
            cellEditor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), null, true);
            // Unlike the ellipsoidal grid, empty point cells are allowed here.
            cellEditor.AllowNull = true;
            ((SourceGrid.Cells.Editors.ComboBox)cellEditor).Control.DropDown += new EventHandler(
                (object sender, EventArgs e) =>
                {
                  // There is no fallback to the current value, so when GetPointNames returns no
                  // names the drop-down list is empty.
                  string[] pointNames = GetPointNames(false, true, true, false);
                  cellEditorsRelRect[1].StandardValues = pointNames;
                });
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            grid.Columns[c + 1].MinimalWidth = 60;
            grid.Columns[c + 1].Width = 100;
            break;

          case 1: // Point 2 on a rectangular basis
            // The second point column mirrors the first and updates cellEditorsRelRect[2] when its
            // list opens.
            cellEditor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), null, true);
            cellEditor.AllowNull = true;
            ((SourceGrid.Cells.Editors.ComboBox)cellEditor).Control.DropDown += new EventHandler(
                (object sender, EventArgs e) =>
                {
                  string[] pointNames = GetPointNames(false, true, true, false);
                  cellEditorsRelRect[2].StandardValues = pointNames;
                });
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            grid.Columns[c + 1].MinimalWidth = 60;
            grid.Columns[c + 1].Width = 100;
            break;
        }

        // The editor must sit in this slot before a drop-down opens, because the handlers read it
        // from the array.
        cellEditorsRelRect[c + 1] = cellEditor;
        cellViewsRelRect[c + 1] = cellView;

        SourceGrid.Cells.Views.Cell viewColumnHeader = new SourceGrid.Cells.Views.ColumnHeader();
        viewColumnHeader.TextAlignment = cellView.TextAlignment;

        colHeadersRelRect[c + 1].View = viewColumnHeader;
        colHeadersRelRect[c + 1].AutomaticSortEnabled = false;
        // Keys resolve to para_colRelRect1 and para_colRelRect2.
        colHeadersRelRect[c + 1].Value = MainForm.LangResx.GetString("para_colRelRect" + (c + 1).ToString(),
                                                                     MainForm.LangCulture);
        grid[0, c + 1] = colHeadersRelRect[c + 1];
      }

      // Row headers
      SourceGrid.Cells.Views.Cell viewRowHeader = new SourceGrid.Cells.Views.RowHeader();
      viewRowHeader.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
      cellViewsRelRect[0] = viewRowHeader;

      grid.ResumeLayout();
      grid.Refresh();
      // As with the ellipsoidal grid, the row count is left at the single header row from the
      // earlier setup.
      Application.DoEvents();
    }

    #endregion
  }
}
