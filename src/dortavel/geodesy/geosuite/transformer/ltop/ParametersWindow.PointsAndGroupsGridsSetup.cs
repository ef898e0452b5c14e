/*
 * Builds and resets the four parameter grids (points, GNSS, distance groups, direction groups),
 * fills the reference-system combo box from localized resources, and ticks point check boxes by
 * name. Each Init method follows the same order: suspend layout, shrink the grid to one header
 * row, set cell selection and paste-only clipboard, attach key and header-click controllers, then
 * build one header per data column with a localized caption. Each Init method also stores that
 * column's editor and view in form-level arrays indexed by grid column, with index 0 holding the
 * row-header view. The two group grids attach combo-box handlers that copy the chosen instrument's
 * accuracies into the active row. SetFreeAdjStPla and SetFreeAdjStAlt read point names from column
 * 1 of the points grid and write to its check-box columns 2 and 3.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevAge.ComponentModel.Converter;
using DevAge.Drawing;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
  public partial class ParametersWindow : Form
  {
    /// <summary>
    /// Set the planimetric checkbox of the given points
    /// </summary>
    private void SetFreeAdjStPla(String[] pointNames)
    {      
      // A null array returns at once and leaves every box as it was. An empty array clears every
      // editable planimetric box.
      if (pointNames != null)
      {
      // The list gives Contains. Matching is exact and case-sensitive: grid names are trimmed at
      // the end, the given names are not, so "P1 " passed in never matches.
      List<string> listPointNames = new List<string>();
      listPointNames.AddRange(pointNames);
      
      // Row 0 is the header row, so data rows start at 1. Column 1 holds the point name and column
      // 2 the planimetric check box set up in InitPointsGrid.
      for (int i = 1; i < this.gridPoints.RowsCount; ++i)
      {
          // Example: with pointNames {"P1"}, a grid name "P1   " trims to "P1" and gets ticked,
          // while "P2" is cleared if its box is editable.
          if (listPointNames.Contains((gridPoints[i, 1].Value).ToString().TrimEnd()))
          {
            gridPoints[i, 2].Value = true;
          }
          else
          {
            // Boxes whose editor has EnableEdit false keep their current value, so a read-only
            // tick survives the reset.
            if (gridPoints[i, 2].Editor.EnableEdit == true)
              gridPoints[i, 2].Value = false;
          }
      }
      }
    }

    /// <summary>
    /// Set the altimetric checkbox of the given point
    /// </summary>
    private void SetFreeAdjStAlt(Object pointName)
    {      
      // Unlike the planimetric variant, a null name does not skip the loop. It clears every
      // editable altimetric box in column 3 and ticks none.
      for (int i = 1; i < this.gridPoints.RowsCount; ++i)
      {
          // Both names are trimmed at the end before comparing. Every row with that name is
          // ticked, so duplicate names all get a tick.
          if ((pointName != null) && ((pointName.ToString().TrimEnd()).CompareTo((gridPoints[i, 1].Value).ToString().TrimEnd()) == 0))
          {
            gridPoints[i, 3].Value = true;
          }
          else
          {
            if (gridPoints[i, 3].Editor.EnableEdit == true)
              gridPoints[i, 3].Value = false;
          }
      }
    }
    

    /// <summary>
    /// Init global Coordinate System Selection
    /// </summary>
    private void InitRefSysList()
    {
      // Clearing first lets the method be called again without duplicating entries.
      this.cboRefSys.Items.Clear();

      int count = 0;
      // Reads consecutive keys para_cboRefSys0, para_cboRefSys1 and so on until the first key that
      // returns null. A gap in the numbering ends the list there.
      while (MainForm.LangResx.GetString(("para_cboRefSys" + count.ToString()), MainForm.LangCulture) != null)
      {
        this.cboRefSys.Items.Add(MainForm.LangResx.GetString(("para_cboRefSys" + count.ToString()), MainForm.LangCulture));
        ++count;
      }
      // Remove advanced options from menu
      if (transformer.Properties.Settings.Default.ShowAdvancedOptions == false)
      {
        // Items are removed by their localized text, so later entries move up. A combo index then
        // no longer equals the key number when advanced options are hidden.
        this.cboRefSys.Items.Remove(MainForm.LangResx.GetString("para_cboRefSys2", MainForm.LangCulture));
        this.cboRefSys.Items.Remove(MainForm.LangResx.GetString("para_cboRefSys7", MainForm.LangCulture));
        this.cboRefSys.Items.Remove(MainForm.LangResx.GetString("para_cboRefSys18", MainForm.LangCulture));
      }

      // The extra entry is appended after all numbered ones, and only when the coordinate file
      // format is named exactly LTOP_EL.
      if ((_coordinatesFileFormat.Name != null) && (_coordinatesFileFormat.Name.CompareTo("LTOP_EL") == 0))
      {
        this.cboRefSys.Items.Add(MainForm.LangResx.GetString("para_cboRefSysOther", MainForm.LangCulture));
      }
    }


    /// <summary>
    /// Init Points Grid
    /// </summary>
    private void InitPointsGrid()
    {
      Grid gridVirtual = this.gridPoints;

      // Layout stays suspended until ResumeLayout near the end, so column and header changes are
      // applied in one pass.
      gridVirtual.SuspendLayout();
      gridVirtual.CustomScrollPosition = new System.Drawing.Point(0, 0);
      gridVirtual.ResetText();

      // Size
      gridVirtual.Redim(1, 1);

      // Selection
      gridVirtual.SelectionMode = GridSelectionMode.Cell;
      // The clipboard is paste-only. The same paste and selection setup is repeated for all four
      // grids.
      gridVirtual.ClipboardMode = SourceGrid.ClipboardMode.Paste;
      gridVirtual.ClipboardUseOnlyActivePosition = false;
      // All four grids share Selection_SelectionChanged, so that handler must work out which grid
      // raised the event.
      gridVirtual.Selection.SelectionChanged += new RangeRegionChangedEventHandler(Selection_SelectionChanged);
            
      // A single tooltip controller is shared by every header of this grid. Only the points grid
      // gives its headers tooltips.
      ToolTipText toolTipeController = new ToolTipText();
      gridVirtual.Controller.AddController(new KeyEvent(gridVirtual));
      // One click controller instance serves the corner cell and every column header.
      ColumnHeaderClickEvent clickEvent = new ColumnHeaderClickEvent(gridVirtual);

      // Grid
      gridVirtual.ColumnsCount = 4;
      // One fixed column and one fixed row keep the row headers and column headers in place while
      // scrolling.
      gridVirtual.FixedColumns = 1;
      gridVirtual.FixedRows = 1;

      // 1st row = header
      gridVirtual.Rows.Clear();
      // After Clear, inserting at 0 leaves exactly one row, which becomes the header row.
      gridVirtual.Rows.Insert(0);

      // The corner cell at [0,0] has no caption but still reacts to header clicks.
      gridVirtual[0, 0] = new SourceGrid.Cells.RowHeader(null);
      gridVirtual[0, 0].AddController(clickEvent);

      // Init header row
      colHeadersPoints[0] = new SourceGrid.Cells.ColumnHeader("");
      // Sorting is turned off on every header, including the corner one.
      colHeadersPoints[0].AutomaticSortEnabled = false;

      // i is the zero-based data column and i+1 the grid column, so 4 grid columns give i = 0..2.
      // The tooltip key uses i itself, while the caption key below uses i+1.
      for (int i = 0; i < gridVirtual.ColumnsCount - 1; ++i)
      {
        colHeadersPoints[i+1] = new SourceGrid.Cells.ColumnHeader();
        colHeadersPoints[i+1].AddController(clickEvent);
        colHeadersPoints[i+1].ToolTipText = MainForm.LangResx.GetString("para_gridPoints_col" + i.ToString(), MainForm.LangCulture);
        colHeadersPoints[i + 1].AddController(toolTipeController);
        

        EditorBase cellEditor = null;
        ViewBase cellView = new SourceGrid.Cells.Views.Cell();

        // i = 0 is grid column 1, the point name. i = 1 and 2 are grid columns 2 and 3, the
        // planimetric and altimetric boxes read by the two Set methods.
        switch (i)
        {
          case 0:
            // The name editor is read-only and limited to 14 characters, so names are shown but
            // not typed here.
            cellEditor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
            ((SourceGrid.Cells.Editors.TextBox)cellEditor).Control.MaxLength = 14;            
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            ((SourceGrid.Cells.Editors.TextBox)cellEditor).Control.ReadOnly = true;
            gridVirtual.Columns[i + 1].MinimalWidth = 60;
            gridVirtual.Columns[i + 1].Width = 100;
            break;
          case 1:
          case 2:
            // Boolean editor paired with a check-box view, so the cell toggles between true and
            // false.
            cellEditor = new EditorBase(typeof(bool));
            cellView = new SourceGrid.Cells.Views.CheckBox();
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            gridVirtual.Columns[i + 1].MinimalWidth = 50;
            gridVirtual.Columns[i + 1].Width = 140;
            // This field is replaced on both check-box iterations, so it ends up holding the
            // instance made for column 3. Its EnableEdit false is the flag the Set methods test
            // before clearing a box.
            cellEditorPointReadOnly = new EditorBase(typeof(bool));
            cellEditorPointReadOnly.EnableEdit = false;
            break;
        }
        // The arrays are indexed by grid column. Slot 0 of the view array is filled with the
        // row-header view after the loop.
        cellEditorsPoints[i+1] = cellEditor;
        cellViewsPoints[i+1] = cellView;

        // The header copies its column's alignment so the caption lines up with the data below it.
        SourceGrid.Cells.Views.Cell cellHeader = new SourceGrid.Cells.Views.ColumnHeader();
        cellHeader.TextAlignment = cellView.TextAlignment;
        colHeadersPoints[i+1].View = cellHeader;
        colHeadersPoints[i+1].AutomaticSortEnabled = false;
        // The caption key is one-based: grid column 1 reads para_colPoints1.
        colHeadersPoints[i + 1].Value = MainForm.LangResx.GetString("para_colPoints" + (i+1).ToString(), MainForm.LangCulture);        
        gridVirtual[0, i + 1] = colHeadersPoints[i+1];        
      }

      // Init row header cell properties for all other cells
      SourceGrid.Cells.Views.Cell rowHeader = new SourceGrid.Cells.Views.RowHeader();
      rowHeader.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
      // Slot 0 holds the row-header view, centred, for the fixed first column of data rows.
      cellViewsPoints[0] = rowHeader;
               
      // Refresh and DoEvents repaint the grid right away, before the caller goes on.
      gridVirtual.ResumeLayout();
      gridVirtual.Refresh();
      Application.DoEvents();      
    }

    /// <summary>
    /// Create the editor of a Gnss grid column
    /// </summary>
    private EditorBase GetGnssParameterEditor(int column)
    {
      // Setup the cell editors
    
      EditorBase cellEditor = null;
      // The switch works on column - 1. A column of 1 gives a 7-character text box, columns 2 to 9
      // give validated two-digit boxes, and column 10 gives a 25-character box. Any other value
      // returns null.
      switch (column - 1)
      {
        case 0:
          cellEditor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
          ((SourceGrid.Cells.Editors.TextBox)cellEditor).Control.MaxLength = 7;
          break;
        case 1:
        case 2:
        case 3:
        case 4:
        case 5:
        case 6:
        case 7:
        case 8:
          {
            // One editor is built per call, so each column's Validating handler is independent.
            cellEditor = new SourceGrid.Cells.Editors.TextBox(typeof(string));

            ((SourceGrid.Cells.Editors.TextBox)cellEditor).Control.Validating += new CancelEventHandler(
              (sender, cancelEvent) =>
              {
                // The text is read straight from the Windows Forms text box, so validation sees
                // the typed string before any conversion.
                object value = ((System.Windows.Forms.TextBox)sender).Text;
                if (value != null)
                {
                  string strValue = value.ToString().Trim();
                  // An empty cell and the single markers "-", "/", "=" and "+" are accepted
                  // without parsing.
                  if ((strValue != "") && (strValue != "-") && (strValue != "/") && (strValue != "=") && (strValue != "+"))
                  {                    
                    int intValue = 0;
                    // Any other text must parse as an integer from 0 to 99. Setting Cancel keeps
                    // focus in the editor until the entry is fixed. Examples: " 7 " is trimmed and
                    // accepted, "42" is accepted, "-5" parses but is out of range, and "ab" fails
                    // to parse.
                    if ((int.TryParse(strValue, out intValue)) == true)
                    {
                      if ((intValue < 0) || (intValue > 99))
                      {
                        cancelEvent.Cancel = true;
                        return;
                      }
                    }
                    else
                    {
                      cancelEvent.Cancel = true;
                    }
                  }
                }
                return;
              });
          // Columns 5 and 8 allow one character, so there only a single digit or a marker fits.
          // The other validated columns allow two.
          if ((column == 5) || (column == 8))
          {
            ((SourceGrid.Cells.Editors.TextBox)cellEditor).Control.MaxLength = 1;
          }
          else
          {
            ((SourceGrid.Cells.Editors.TextBox)cellEditor).Control.MaxLength = 2;            
          }
          break;
          }
        case 9:
          cellEditor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
          ((SourceGrid.Cells.Editors.TextBox)cellEditor).Control.MaxLength = 25;
          break;
      }
      return cellEditor;
    }

    /// <summary>
    /// Init Gnss Grid
    /// </summary>
    private void InitGnssGrid()
    {
      // Same setup order as the points grid, with 11 columns, meaning 10 data columns, and no
      // header tooltips.
      Grid gridVirtual = this.gridGnss;

      gridVirtual.SuspendLayout();
      gridVirtual.CustomScrollPosition = new System.Drawing.Point(0, 0);
      gridVirtual.ResetText();

      // Size
      gridVirtual.Redim(1, 1);

      // Selection
      gridVirtual.SelectionMode = GridSelectionMode.Cell;
      gridVirtual.ClipboardMode = SourceGrid.ClipboardMode.Paste;
      gridVirtual.ClipboardUseOnlyActivePosition = false;
      gridVirtual.Selection.SelectionChanged += new RangeRegionChangedEventHandler(Selection_SelectionChanged);

      gridVirtual.Controller.AddController(new KeyEvent(gridVirtual));
      ColumnHeaderClickEvent clickEvent = new ColumnHeaderClickEvent(gridVirtual);

      // Grid
      gridVirtual.ColumnsCount = 11;
      gridVirtual.FixedColumns = 1;
      gridVirtual.FixedRows = 1;

      // 1st row = header
      gridVirtual.Rows.Clear();
      gridVirtual.Rows.Insert(0);

      gridVirtual[0, 0] = new SourceGrid.Cells.RowHeader(null);
      gridVirtual[0, 0].AddController(clickEvent);

      // Init header row
      colHeadersGnss[0] = new SourceGrid.Cells.ColumnHeader("");
      colHeadersGnss[0].AutomaticSortEnabled = false;

      for (int i = 0; i < gridVirtual.ColumnsCount - 1; ++i)
      {
        colHeadersGnss[i + 1] = new SourceGrid.Cells.ColumnHeader();
        colHeadersGnss[i + 1].AddController(clickEvent);

        ViewBase cellView = new SourceGrid.Cells.Views.Cell();

        // The editor is built for this column from GetGnssParameterEditor, which switches on its
        // argument minus one.
        EditorBase cellEditor = GetGnssParameterEditor(i);
        switch (i)
        {
          case 0:
            // i = 0 is grid column 1, left-aligned and the widest of the short columns.
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            gridVirtual.Columns[i + 1].MinimalWidth = 60;
            gridVirtual.Columns[i + 1].Width = 120;
            break;
          case 1:
          case 2:
          case 3:
          case 4:
          case 5:
          case 6:
          case 7:
          case 8:
            gridVirtual.Columns[i + 1].MinimalWidth = 20;
            // i = 4 and 8 are grid columns 5 and 9, given a width of 100. The other short
            // parameter columns get 50.
            if ((i == 4) || (i == 8))
            {
              gridVirtual.Columns[i + 1].Width = 100;
            }
            else
            {
              gridVirtual.Columns[i + 1].Width = 50;
            }            
            break;
          case 9:
            // i = 9 is the last grid column, a left-aligned free-text column 150 wide.
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            gridVirtual.Columns[i + 1].MinimalWidth = 50;
            gridVirtual.Columns[i + 1].Width = 150;
            break;
        }        
        // Only the view is stored for this grid; the editor is not put into an array here.
        cellViewsGnss[i + 1] = cellView;

        SourceGrid.Cells.Views.Cell cellHeader = new SourceGrid.Cells.Views.ColumnHeader();
        cellHeader.TextAlignment = cellView.TextAlignment;
        colHeadersGnss[i + 1].View = cellHeader;
        colHeadersGnss[i + 1].AutomaticSortEnabled = false;
        // Caption keys run from para_colGnss1 to para_colGnss10, one per data column.
        colHeadersGnss[i + 1].Value = MainForm.LangResx.GetString("para_colGnss" + (i + 1).ToString(), MainForm.LangCulture);
        gridVirtual[0, i + 1] = colHeadersGnss[i + 1];
      }

      // Init row header cell properties for all other cells
      SourceGrid.Cells.Views.Cell rowHeader = new SourceGrid.Cells.Views.RowHeader();
      rowHeader.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
      cellViewsGnss[0] = rowHeader;
     
      gridVirtual.ResumeLayout();
      gridVirtual.Refresh();
      Application.DoEvents();
      
      // Setting RowsCount to 1 makes sure only the header row remains. The grid is disabled while
      // this happens.
      gridVirtual.Enabled = false;
      gridVirtual.RowsCount = 1;
      gridVirtual.Enabled = true;      
    }

    /// <summary>
    /// Init GroupsDist Grid
    /// </summary>
    private void InitGroupsDistGrid()
    {
      // Same setup order as the other grids, with 8 columns, meaning 7 data columns. The
      // row-header column is fixed at 30 wide.
      Grid gridVirtual = this.gridGroupsDist;

      gridVirtual.SuspendLayout();
      gridVirtual.CustomScrollPosition = new System.Drawing.Point(0, 0);
      gridVirtual.ResetText();

      // Size
      gridVirtual.Redim(1, 1);

      // Selection
      gridVirtual.SelectionMode = GridSelectionMode.Cell;
      gridVirtual.ClipboardMode = SourceGrid.ClipboardMode.Paste;
      gridVirtual.ClipboardUseOnlyActivePosition = false;
      gridVirtual.Selection.SelectionChanged += new RangeRegionChangedEventHandler(Selection_SelectionChanged);

      gridVirtual.Controller.AddController(new KeyEvent(gridVirtual));
      ColumnHeaderClickEvent clickEvent = new ColumnHeaderClickEvent(gridVirtual);

      // Grid
      gridVirtual.ColumnsCount = 8;
      gridVirtual.FixedColumns = 1;
      gridVirtual.FixedRows = 1;

      // 1st row = header
      gridVirtual.Rows.Clear();
      gridVirtual.Rows.Insert(0);

      gridVirtual[0, 0] = new SourceGrid.Cells.RowHeader(null);
      gridVirtual[0, 0].AddController(clickEvent);

      // Init header row
      colHeadersGroupsDist[0] = new SourceGrid.Cells.ColumnHeader("");
      colHeadersGroupsDist[0].AutomaticSortEnabled = false;
      gridVirtual.Columns[0].Width = 30;

      for (int i = 0; i < gridVirtual.ColumnsCount - 1; ++i)
      {
        colHeadersGroupsDist[i + 1] = new SourceGrid.Cells.ColumnHeader();
        colHeadersGroupsDist[i + 1].AddController(clickEvent);

        EditorBase cellEditor = null;
        ViewBase cellView = new SourceGrid.Cells.Views.Cell();
        // The converter is rebuilt on each pass. Its format string is "0.0000", so 1.5 is shown as
        // 1.5000.
        NumberTypeConverter numberTypeConverter = new NumberTypeConverter(typeof(double));
        numberTypeConverter.Format = "0." + new String('0', 4);

        switch (i)
        {
          // i = 0 is grid column 1, a centred one-character text that may be left empty.
          case 0:
            cellEditor = new SourceGrid.Cells.Editors.TextBox(typeof(String));
            cellEditor.AllowNull = true;
            ((SourceGrid.Cells.Editors.TextBox)cellEditor).Control.MaxLength = 1;
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            gridVirtual.Columns[i + 1].MinimalWidth = 40;
            gridVirtual.Columns[i + 1].Width = 60;
            break;
          case 1:
            // The drop-down lists the _distomats entries. The combo text is limited to 8
            // characters.
            cellEditor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), _distomats, false);
            cellEditor.AllowNull = true;
            ((System.Windows.Forms.ComboBox)((SourceGrid.Cells.Editors.ComboBox)cellEditor).Control).MaxLength = 8;
            ((System.Windows.Forms.ComboBox)((SourceGrid.Cells.Editors.ComboBox)cellEditor).Control).SelectedIndexChanged += new EventHandler(
              (sender, e) =>
              {
                // Finds the first distomat whose Name equals the combo's value. A value with no
                // match leaves the row unchanged.
                for (int j = 0; j < _distomats.Length; ++j)
                {
                  if (_distomats[j].Name.CompareTo(((DevAge.Windows.Forms.DevAgeComboBox)sender).Value) == 0)
                  {
                    // The target row comes from the grid's active position, which is the cell
                    // being edited when the selection changes.
                    int row = gridVirtual.Selection.ActivePosition.Row;
                    // Grid columns 2 and 3 are set to 0, and columns 4, 5 and 6 get the
                    // instrument's AccuracyDistA, AccuracyDistB and AccuracyDistC.
                    gridGroupsDist[row, 2].Value = 0;
                    gridGroupsDist[row, 3].Value = 0;
                    gridGroupsDist[row, 4].Value = _distomats[j].AccuracyDistA;
                    gridGroupsDist[row, 5].Value = _distomats[j].AccuracyDistB;
                    gridGroupsDist[row, 6].Value = _distomats[j].AccuracyDistC;
                    break;
                  }
                }
              });            
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            gridVirtual.Columns[i + 1].MinimalWidth = 60;
            gridVirtual.Columns[i + 1].Width = 95;
            break;
          case 2:
            // i = 2 and i = 3 (grid columns 3 and 4) are identical one-character, centred,
            // nullable text cells.
            cellEditor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
            ((SourceGrid.Cells.Editors.TextBox)cellEditor).Control.MaxLength = 1;
            cellEditor.AllowNull = true;
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            gridVirtual.Columns[i + 1].MinimalWidth = 50;
            gridVirtual.Columns[i + 1].Width = 50;            
            break;
          case 3:
            cellEditor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
            ((SourceGrid.Cells.Editors.TextBox)cellEditor).Control.MaxLength = 1;
            cellEditor.AllowNull = true;
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            gridVirtual.Columns[i + 1].MinimalWidth = 50;
            gridVirtual.Columns[i + 1].Width = 50;
            break;
          case 4:
            // i = 4 is grid column 5: a numeric double up to 11 characters. It may not be empty,
            // must lie between 0 and 9999, and uses the four-decimal format.
            cellEditor = new SourceGrid.Cells.Editors.TextBoxNumeric(typeof(double));
            ((SourceGrid.Cells.Editors.TextBoxNumeric)cellEditor).Control.MaxLength = 11;
            cellEditor.AllowNull = false;
            ((DevAge.ComponentModel.Validator.ValidatorTypeConverter)cellEditor).TypeConverter = numberTypeConverter;
            cellEditor.MinimumValue = 0.0;
            cellEditor.MaximumValue = 9999.0;
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
            gridVirtual.Columns[i + 1].MinimalWidth = 50;
            gridVirtual.Columns[i + 1].Width = 65;
            break;
          case 5:
          case 6:
            // i = 5 and 6 are grid columns 6 and 7. They follow the same rules as column 5 but
            // allow only 6 characters, so at most 9999.0 or 1.2345 fit as typed.
            cellEditor = new SourceGrid.Cells.Editors.TextBoxNumeric(typeof(double));
            ((SourceGrid.Cells.Editors.TextBoxNumeric)cellEditor).Control.MaxLength = 6;
            cellEditor.AllowNull = false;
            ((DevAge.ComponentModel.Validator.ValidatorTypeConverter)cellEditor).TypeConverter = numberTypeConverter;
            cellEditor.MinimumValue = 0.0;
            cellEditor.MaximumValue = 9999.0;
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
            gridVirtual.Columns[i + 1].MinimalWidth = 50;
            gridVirtual.Columns[i + 1].Width = 67;
            break;
        }
        // Unlike the GNSS grid, both the editor and the view are stored, indexed by grid column.
        cellEditorsGroupsDist[i + 1] = cellEditor;
        cellViewsGroupsDist[i + 1] = cellView;

        SourceGrid.Cells.Views.Cell cellHeader = new SourceGrid.Cells.Views.ColumnHeader();
        cellHeader.TextAlignment = cellView.TextAlignment;
        colHeadersGroupsDist[i + 1].View = cellHeader;
        colHeadersGroupsDist[i + 1].AutomaticSortEnabled = false;
        colHeadersGroupsDist[i + 1].Value = MainForm.LangResx.GetString("para_colGroupsDist" + (i + 1).ToString(), MainForm.LangCulture);
        gridVirtual[0, i + 1] = colHeadersGroupsDist[i + 1];
      }

      // Init row header cell properties for all other cells
      SourceGrid.Cells.Views.Cell rowHeader = new SourceGrid.Cells.Views.RowHeader();
      rowHeader.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
      cellViewsGroupsDist[0] = rowHeader;
     
      gridVirtual.ResumeLayout();
      gridVirtual.Refresh();
      Application.DoEvents();

      // Ends with only the header row, as for the GNSS grid.
      gridVirtual.Enabled = false;
      gridVirtual.RowsCount = 1;
      gridVirtual.Enabled = true;
    }
    
    /// <summary>
    /// Init GroupsDir Grid
    /// </summary>
    private void InitGroupsDirGrid()
    {
      // Same setup order again, with 4 columns, meaning 3 data columns, and a 30-wide row-header
      // column.
      Grid gridVirtual = this.gridGroupsDir;

      gridVirtual.SuspendLayout();
      gridVirtual.CustomScrollPosition = new System.Drawing.Point(0, 0);
      gridVirtual.ResetText();

      // Size
      gridVirtual.Redim(1, 1);

      // Selection
      gridVirtual.SelectionMode = GridSelectionMode.Cell;
      gridVirtual.ClipboardMode = SourceGrid.ClipboardMode.Paste;
      gridVirtual.ClipboardUseOnlyActivePosition = false;
      gridVirtual.Selection.SelectionChanged += new RangeRegionChangedEventHandler(Selection_SelectionChanged);

      gridVirtual.Controller.AddController(new KeyEvent(gridVirtual));
      ColumnHeaderClickEvent clickEvent = new ColumnHeaderClickEvent(gridVirtual);

      // Grid
      gridVirtual.ColumnsCount = 4;
      gridVirtual.FixedColumns = 1;
      gridVirtual.FixedRows = 1;

      // 1st row = header
      gridVirtual.Rows.Clear();
      gridVirtual.Rows.Insert(0);

      gridVirtual[0, 0] = new SourceGrid.Cells.RowHeader(null);
      gridVirtual[0, 0].AddController(clickEvent);

      // Init header row
      colHeadersGroupsDir[0] = new SourceGrid.Cells.ColumnHeader("");
      colHeadersGroupsDir[0].AutomaticSortEnabled = false;
      gridVirtual.Columns[0].Width = 30;

      for (int i = 0; i < gridVirtual.ColumnsCount - 1; ++i)
      {
        colHeadersGroupsDir[i + 1] = new SourceGrid.Cells.ColumnHeader();
        colHeadersGroupsDir[i + 1].AddController(clickEvent);

        EditorBase cellEditor = null;
        ViewBase cellView = new SourceGrid.Cells.Views.Cell();
        NumberTypeConverter numberTypeConverter = new NumberTypeConverter(typeof(double));
        numberTypeConverter.Format = "0." + new String('0', 4);

        switch (i)
        {
          case 0:
            // i = 0 is grid column 1, a centred one-character text cell.
            cellEditor = new SourceGrid.Cells.Editors.TextBox(typeof(String));
            ((SourceGrid.Cells.Editors.TextBox)cellEditor).Control.MaxLength = 1;
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            gridVirtual.Columns[i + 1].MinimalWidth = 40;
            gridVirtual.Columns[i + 1].Width = 60;
            break;
          case 1:
            // The drop-down lists the _theodolites entries. The combo text is limited to 8
            // characters.
            cellEditor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), _theodolites, false);
            ((System.Windows.Forms.ComboBox)((SourceGrid.Cells.Editors.ComboBox)cellEditor).Control).MaxLength = 8;
            ((System.Windows.Forms.ComboBox)((SourceGrid.Cells.Editors.ComboBox)cellEditor).Control).SelectedIndexChanged += new EventHandler(
              (sender, e) =>
              {
                // Takes the first theodolite whose Name equals the combo's value. With no match
                // nothing is written.
                for (int j = 0; j < _theodolites.Length; ++j)
                {
                  if (_theodolites[j].Name.CompareTo(((DevAge.Windows.Forms.DevAgeComboBox)sender).Value) == 0)
                  {
                    int row = gridVirtual.Selection.ActivePosition.Row;
                    // Writes AccuracyHz times 10 into grid column 2 of the active row. For
                    // example, an AccuracyHz of 0.3 writes 3.0.
                    gridGroupsDir[row, 2].Value = _theodolites[j].AccuracyHz * 10.0;
                    break;
                  }
                }
              });           
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
            gridVirtual.Columns[i + 1].MinimalWidth = 60;
            gridVirtual.Columns[i + 1].Width = 90;
            break;
          case 2:
            // i = 2 is grid column 3: a numeric double up to 11 characters, between 0 and 9999,
            // shown with four decimals.
            cellEditor = new SourceGrid.Cells.Editors.TextBoxNumeric(typeof(double));
            ((SourceGrid.Cells.Editors.TextBoxNumeric)cellEditor).Control.MaxLength = 11;
            ((DevAge.ComponentModel.Validator.ValidatorTypeConverter)cellEditor).TypeConverter = numberTypeConverter;
            cellEditor.MinimumValue = 0.0;
            cellEditor.MaximumValue = 9999.0;
            cellView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
            gridVirtual.Columns[i + 1].MinimalWidth = 50;
            gridVirtual.Columns[i + 1].Width = 90;
            break;
        }
        // Applied after the switch, so all three columns accept an empty value, including the
        // numeric one. The distance grid's numeric columns do not. Every i from 0 to 2 has a case,
        // so the editor is never null here.
        cellEditor.AllowNull = true;
        cellEditorsGroupsDir[i + 1] = cellEditor;
        cellViewsGroupsDir[i + 1] = cellView;

        SourceGrid.Cells.Views.Cell cellHeader = new SourceGrid.Cells.Views.ColumnHeader();
        cellHeader.TextAlignment = cellView.TextAlignment;
        colHeadersGroupsDir[i + 1].View = cellHeader;
        colHeadersGroupsDir[i + 1].AutomaticSortEnabled = false;
        // Caption keys run from para_colGroupsDir1 to para_colGroupsDir3.
        colHeadersGroupsDir[i + 1].Value = MainForm.LangResx.GetString("para_colGroupsDir" + (i + 1).ToString(), MainForm.LangCulture);
        gridVirtual[0, i + 1] = colHeadersGroupsDir[i + 1];
      }

      // Init row header cell properties for all other cells
      SourceGrid.Cells.Views.Cell rowHeader = new SourceGrid.Cells.Views.RowHeader();
      rowHeader.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
      cellViewsGroupsDir[0] = rowHeader;
                   
      gridVirtual.ResumeLayout();
      gridVirtual.Refresh();
      Application.DoEvents();

      // Ends with only the header row, the same as the other two group-style grids.
      gridVirtual.Enabled = false;
      gridVirtual.RowsCount = 1;
      gridVirtual.Enabled = true;
    }
  }
}
