/*
 * Sets up and fills two SourceGrid tables of the parameters window. One is a settings table for
 * level pole corrections, read from the embedded options XML; the other lists instrument
 * corrections with ID, start, end and tilt. Each Init method resets its grid and builds one editor
 * and one view per column into arrays indexed by column. The row loaders then give every cell the
 * shared column editor and a clone of the column view, coloured for that row, so Init must run
 * before any row is loaded. Instrument rows come either from the parsed instrument file through
 * _adjustmentSettings or from a list passed in, and cboCorrFileInstr.Tag carries the file state
 * between these methods.
 */
using dortavel.geodesy.geosuite.transformer;
using SourceGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using static dortavel.geodesy.geosuite.transformer.lnaus.LnausSettings;
using TextBox = SourceGrid.Cells.Editors.TextBox;

namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    public partial class ParametersWindow : Form, ParamWinAbstract
    {
        /// <summary>
        /// Rebuilds the level pole settings grid from scratch and then fills it. The column loop
        /// stores one editor and one view per column in cellEditorsCorrLevelPoleSettings and
        /// cellViewsCorrLevelPoleSettings, which LoadCorrLevelPoleSettingsGridLine reads by column
        /// index, so these arrays are complete before the rows are loaded.
        /// </summary>
        private void InitGridCorrLevelPoleSettings()
        {
            GridBase grid = gridCorrLevelPoleSettings;
            // Scroll position, text and size are reset and the grid is cut to one cell, so a
            // repeated call starts from an empty grid; layout stays suspended until all columns
            // are configured.
            grid.PreviousScroll = -1;
            grid.SuspendLayout();
            grid.CustomScrollPosition = new System.Drawing.Point(0, 0);
            grid.ResetText();
            grid.Redim(1, 1);
            // Setup  the grid
            grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            grid.AutoStretchColumnsToFitWidth = true;
            grid.ClipboardMode = SourceGrid.ClipboardMode.Paste;
            grid.ClipboardUseOnlyActivePosition = false;
            //register new selection event, captured in GetSelectionChangedEventHandler
            grid.Selection.SelectionChanged += GetSelectionChangedEventHandler(grid).Invoke;
            //event handler to exit row editing
            SourceGrid.Cells.Controllers.ToolTipText toolTipController = new SourceGrid.Cells.Controllers.ToolTipText();
            // KeyEvent is attached at grid level, while the ColumnHeaderClickEvent created below
            // is shared by the corner cell and the column headers and reports through
            // GetCallbackMethod_SelectionChanged.
            grid.Controller.AddController(new KeyEvent(grid));
            //colHeader selection event to handle column header sel. ctrl
            ColumnHeaderClickEvent colHeaderClickEvent = new ColumnHeaderClickEvent(grid, GetCallbackMethod_SelectionChanged());
            // The column count comes from the length of colHeadersCorrLevelPoleSettings; two fixed
            // columns (row header and ID) and one fixed header row are kept.
            grid.ColumnsCount = colHeadersCorrLevelPoleSettings.GetLength(0);
            grid.FixedColumns = 2;
            grid.FixedRows = 1;
            grid.Rows.Clear();
            grid.Rows.Insert(0);
            // Cell [0,0] is the corner cell; it gets the column-header click controller, so a
            // click on it takes the same callback as a click on a column header.
            grid[0, 0] = new SourceGrid.Cells.RowHeader(null);
            grid[0, 0].AddController(colHeaderClickEvent);
            colHeadersCorrLevelPoleSettings[0] = new SourceGrid.Cells.ColumnHeader("");
            colHeadersCorrLevelPoleSettings[0].AutomaticSortEnabled = false;
            // Column 0 holds the row header at a fixed 20 px; auto sizing is off for columns 0 and
            // 1 so the widths set here hold.
            grid.Columns[0].Width = 20;
            grid.Columns[0].AutoSizeMode = SourceGrid.AutoSizeMode.None;
            grid.Columns[1].AutoSizeMode = SourceGrid.AutoSizeMode.None;
            // Index i configures grid column i + 1, since column 0 is the row header: case 0 is
            // the ID column, cases 1 to 4 are the four flag columns shown as check boxes, and case
            // 5 is the note column. Any further column keeps a null editor and a plain cell view.
            for (int i = 0; i < grid.ColumnsCount - 1; i++)
            {
                colHeadersCorrLevelPoleSettings[i + 1] = new SourceGrid.Cells.ColumnHeader();
                colHeadersCorrLevelPoleSettings[i + 1].AddController(colHeaderClickEvent);
                colHeadersCorrLevelPoleSettings[i + 1].AddController(toolTipController);
                SourceGrid.Cells.Editors.EditorBase editor = null;
                SourceGrid.Cells.Views.ViewBase view = new SourceGrid.Cells.Views.Cell();
                switch (i)
                {
                    case 0:
                        // ID column: one character, centred, read-only text.
                        editor = new TextBox(typeof(string));
                        ((SourceGrid.Cells.Editors.TextBox)editor).Control.MaxLength = 1;
                        ((SourceGrid.Cells.Views.Cell)view).TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        ((SourceGrid.Cells.Editors.TextBox)editor).Control.ReadOnly = true;
                        grid.Columns[i + 1].MinimalWidth = 60;
                        grid.Columns[i + 1].Width = 60;
                        break;
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        // Flag columns draw a CheckBox view over a bool editor and get the check
                        // box widths.
                        editor = new TextBox(typeof(bool));
                        view = new SourceGrid.Cells.Views.CheckBox();
                        ((SourceGrid.Cells.Views.CheckBox)view).TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        ((SourceGrid.Cells.Editors.TextBox)editor).Control.ReadOnly = true;
                        grid.Columns[i + 1].MinimalWidth = minimalWidthCheckBoxCell;
                        grid.Columns[i + 1].Width = stdWidthCheckBoxCell;
                        break;
                    case 5:
                        // Note column: left-aligned and read-only, with its text length capped by
                        // width1stColumn.
                        editor = new TextBox(typeof(string));
                        ((SourceGrid.Cells.Editors.TextBox)editor).Control.MaxLength = width1stColumn;
                        ((SourceGrid.Cells.Views.Cell)view).TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
                        ((SourceGrid.Cells.Editors.TextBox)editor).Control.ReadOnly = true;
                        grid.Columns[i + 1].MinimalWidth = maximalWidthCheckBoxCell;
                        grid.Columns[i + 1].Width = 150;
                        break;
                    default:
                        break;
                }
                cellEditorsCorrLevelPoleSettings[i + 1] = editor;
                cellViewsCorrLevelPoleSettings[i + 1] = view;
                // Each header gets a column-header view aligned like its column's cell view.
                SourceGrid.Cells.Views.Cell viewHeader = new SourceGrid.Cells.Views.ColumnHeader();
                viewHeader.TextAlignment = view.TextAlignment;
                colHeadersCorrLevelPoleSettings[i + 1].View = viewHeader;
                colHeadersCorrLevelPoleSettings[i + 1].AutomaticSortEnabled = false;
            }
            // Header captions are not set in this method; the header array goes by ref to
            // SetGridColHeader together with the key prefix para_colGridCorrLevelPoleSettings.
            GridEventController.SetGridColHeader(grid, ref colHeadersCorrLevelPoleSettings, _parent, "para_colGridCorrLevelPoleSettings");
            // The rowheader is also a cell so it receive also the mouse click and change the selection to all the row.
            // To avoid this define a fake view for the rowheader with a little custom code
            SourceGrid.Cells.Views.Cell viewRowHeader = new SourceGrid.Cells.Views.RowHeader();
            viewRowHeader.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            // Slot 0 of the view array is the row-header view, which the row loader clones into
            // column 0 of each row.
            cellViewsCorrLevelPoleSettings[0] = viewRowHeader;
            grid.ResumeLayout();
            grid.Refresh();
            // DoEvents lets the pending repaint run before the rows are loaded.
            System.Windows.Forms.Application.DoEvents();
            LoadCorrLevelPoleSettingsGridLine(grid);
        }
        /// <summary>
        /// Adds one row per child node of lnaus/settings/corrLevelPole in the embedded options XML,
        /// starting at row 1 below the header. The XML is parsed from the resource string on each
        /// call, and without that node the grid keeps only its header.
        /// </summary>
        private void LoadCorrLevelPoleSettingsGridLine(SourceGrid.Grid grid)
        {
            XmlDocument xmlFileOptions = new XmlDocument();
            xmlFileOptions.LoadXml(Properties.Resources.XML_LnausOptions);
            XmlNode node = xmlFileOptions.SelectSingleNode("lnaus/settings/corrLevelPole");
            if (node == null)
            {
                return; //exit, because no corr. options available in XML file
            }
            // These click controllers and the tooltip controller are single instances shared by
            // all cells created below.
            RowHeaderClickEvent rowHeaderClickEvent = new RowHeaderClickEvent(grid, GetCallbackMethod_SelectionChanged());
            CellClickEvent cellClickEvent = new CellClickEvent(grid, GetCallbackMethod_SelectionChanged());
            //add tooltip controller for cells
            SourceGrid.Cells.Controllers.ToolTipText toolTipController = new SourceGrid.Cells.Controllers.ToolTipText();
            int lineID = 1;
            // Every child node yields a row, including one whose attributes fail to read, because
            // lineID is incremented after the catch.
            foreach (XmlNode nodeInstrument in node)
            {
                grid.Rows.Insert(lineID);
                for (int col = 0; col < grid.ColumnsCount; col++)
                {
                    //for the flag columns 2 to 5 use Checkbox control
                    if (col >= 2 && col <= 5)
                    {
                        grid[lineID, col] = new SourceGrid.Cells.CheckBox();
                    }
                    else
                    {
                        grid[lineID, col] = new SourceGrid.Cells.Cell();
                    }
                    // The editor comes from the per-column array, so all rows of a column share
                    // one editor instance.
                    grid[lineID, col].Editor = cellEditorsCorrLevelPoleSettings[col];
                    //set only control to readonly if it is not a checkbox
                    if (grid[lineID, col].GetType() != typeof(SourceGrid.Cells.CheckBox) && col > 0)
                    {
                        // Only text cells past column 0 reach this line; they take EnableEdit from
                        // the ReadOnly flag set in InitGridCorrLevelPoleSettings, so the ID and
                        // note cells cannot be typed into.
                        grid[lineID, col].Editor.EnableEdit = !((TextBox) grid[lineID, col].Editor).Control.ReadOnly; //allow editing in textbox
                    }
                    if (col >= grid.FixedColumns)
                    {
                        grid[lineID, col].Editor.AllowNull = true;      // allow cell empty !
                    }
                    // cboAdjTypeCorrLevelPole.Tag holds an int[] of zero-based row indexes. Listed
                    // rows turn grey and the others white; with no Tag every row is grey. Example:
                    // a Tag of {0, 2} greys grid rows 1 and 3, because lineID - 1 is compared.
                    if (cboAdjTypeCorrLevelPole.Tag != null)
                    {
                        if (((int[])cboAdjTypeCorrLevelPole.Tag).Contains(lineID - 1))
                        {
                            cellViewsCorrLevelPoleSettings[col].BackColor = Color.Gray;
                        }
                        else
                        {
                            cellViewsCorrLevelPoleSettings[col].BackColor = Color.White;
                        }
                    }
                    else
                    {
                        cellViewsCorrLevelPoleSettings[col].BackColor = Color.Gray;
                    }
                    // The colour is set on the shared column view and the cell gets a clone, so
                    // each row keeps its own colour even though the view in the array changes for
                    // the next row.
                    grid[lineID, col].View = (SourceGrid.Cells.Views.ViewBase)cellViewsCorrLevelPoleSettings[col].Clone();
                    // Cells in fixed columns 0 and 1 get the row-header click controller, the
                    // others the cell click controller.
                    if (col < grid.FixedColumns)
                    {
                        grid[lineID, col].AddController(rowHeaderClickEvent);
                    }
                    else
                    {
                        grid[lineID, col].AddController(cellClickEvent);
                    }
                    //Integrate ToolTipController on Columns 1-5
                    if (lineID <= 5)
                    {
                        // Only the first five rows in columns 0 to 5 get the tooltip controller;
                        // the value block below removes it again from flag cells that receive no
                        // tooltip text.
                        if (col <= 5)
                        {
                            grid[lineID, col].AddController(toolTipController);
                        }
                    }
                }
                //setvalue on grid
                try
                {
                    // A flag is ticked only when its attribute reads exactly "True"; any other
                    // text gives false. A missing attribute throws, the catch logs a warning, and
                    // the rest of that row stays empty.
                    grid[lineID, 1].Value = nodeInstrument.Attributes["Id"].InnerText;
                    grid[lineID, 2].Value = nodeInstrument.Attributes["Fussfehler"].Value == "True" ? true : false;
                    // A flag cell gets a tooltip only in the first rows and only when unticked;
                    // for example, Fussfehler in rows 1 and 2 shows 0 µm. Otherwise its tooltip
                    // controller is removed.
                    if (lineID >= 1 && lineID <= 2 && ((bool)grid[lineID, 2].Value == false))
                    {
                        grid[lineID, 2].ToolTipText = "0 µm";
                    }
                    else
                    {
                        grid[lineID, 2].RemoveController(toolTipController);
                    }
                    grid[lineID, 3].Value = nodeInstrument.Attributes["Massstab"].Value == "True" ? true : false;
                    if (lineID >= 1 && lineID <= 3 && ((bool)grid[lineID, 3].Value == false))
                    {
                        grid[lineID, 3].ToolTipText = "0 ppm";
                    }
                    else
                    {
                        grid[lineID, 3].RemoveController(toolTipController);
                    }
                    grid[lineID, 4].Value = nodeInstrument.Attributes["Ausdehnung"].Value == "True" ? true : false;
                    // For Ausdehnung, a ticked flag in rows 2 to 4 shows 1 ppm / 1 °C and an
                    // unticked one in rows 1 to 4 shows 0 ppm, so a ticked flag in row 1 gets no
                    // tooltip.
                    if (lineID >= 2 && lineID <= 4 && ((bool)grid[lineID, 4].Value) == true)
                    {
                        grid[lineID, 4].ToolTipText = "1 ppm / 1 °C";
                    }
                    else if (lineID >= 1 && lineID <= 4 && ((bool)grid[lineID, 4].Value) == false)
                    {
                        grid[lineID, 4].ToolTipText = "0 ppm";
                    }
                    else
                    {
                        grid[lineID, 4].RemoveController(toolTipController);
                    }
                    grid[lineID, 5].Value = nodeInstrument.Attributes["Strich"].Value == "True" ? true : false;
                    if (lineID >= 1 && lineID <= 5 && ((bool)grid[lineID, 5].Value == false))
                    {
                        grid[lineID, 5].ToolTipText = "0 µm";
                    }
                    else
                    {
                        grid[lineID, 5].RemoveController(toolTipController);
                    }
                    // The note text is looked up by a key ending in the zero-based row index, so
                    // row 1 reads para_cellGridCorrLevelPoleSettingsNote0.
                    grid[lineID, 6].Value = MainWindowBase.TranslateTextUI(_parent, "para_cellGridCorrLevelPoleSettingsNote" + (lineID - 1));
                }
                catch (Exception exc)
                {
                    Output.WriteWarning(_debug, exc.Message, exc.StackTrace);
                }
                lineID++;   //=> prepare next line
            }
        }
        #region Correction for Instrument - uses SourceGrid
        /// <summary>
        /// Rebuilds the instrument correction grid and fills it from one of two sources. With
        /// loadInstrFile it parses the instrument file and reads
        /// _adjustmentSettings.CorrInstruments; otherwise it shows listInstr and copies fileState
        /// into cboCorrFileInstr.Tag. If parsing fails, or if no file is loaded and listInstr is
        /// null or empty, only the header row remains.
        /// </summary>
        private void InitGridCorrInstr(bool loadInstrFile, bool usedByFilterOption, List<LnausAdjustment.AdjSettings.CorrInstrument> listInstr, string fileState)
        {
            GridBase grid = gridCorrInstr;
            // data_exists decides both whether the window is resized and whether the list branch
            // runs.
            bool data_exists = listInstr != null && listInstr.Count > 0;
            grid.PreviousScroll = -1;
            grid.SuspendLayout();
            grid.CustomScrollPosition = new System.Drawing.Point(0, 0);
            grid.ResetText();
            grid.Redim(1, 1);
            // Setup  the grid
            grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            grid.AutoStretchColumnsToFitWidth = true;
            grid.ClipboardMode = SourceGrid.ClipboardMode.Paste;
            grid.ClipboardUseOnlyActivePosition = false;
            //register new selection event, captured in GetSelectionChangedEventHandler
            grid.Selection.SelectionChanged += GetSelectionChangedEventHandler_GridCorrInstr().Invoke;
            //event handler to exit row editing
            SourceGrid.Cells.Controllers.ToolTipText toolTipController = new SourceGrid.Cells.Controllers.ToolTipText();
            grid.Controller.AddController(new KeyEvent(grid));
            //colHeader selection event to handle column header sel. ctrl
            ColumnHeaderClickEvent colHeaderClickEvent = new ColumnHeaderClickEvent(grid, GetCallbackMethod_SelectionChanged_GridCorrInstr());
            // The layout matches the level pole grid: the column count comes from
            // colHeadersCorrInstr, with two fixed columns and one fixed header row.
            grid.ColumnsCount = colHeadersCorrInstr.GetLength(0);
            grid.FixedColumns = 2;
            grid.FixedRows = 1;
            grid.Rows.Clear();
            grid.Rows.Insert(0);
            grid[0, 0] = new SourceGrid.Cells.RowHeader(null); //header containing row number
            grid[0, 0].AddController(colHeaderClickEvent);
            colHeadersCorrInstr[0] = new SourceGrid.Cells.ColumnHeader("");
            colHeadersCorrInstr[0].AutomaticSortEnabled = false;
            // Column 0 is narrower here, 13 px, and carries the row number.
            grid.Columns[0].Width = 13;
            grid.Columns[0].AutoSizeMode = SourceGrid.AutoSizeMode.None;
            grid.Columns[1].AutoSizeMode = SourceGrid.AutoSizeMode.None;
            for (int i = 0; i < grid.ColumnsCount - 1; i++)
            {
                colHeadersCorrInstr[i + 1] = new SourceGrid.Cells.ColumnHeader();
                colHeadersCorrInstr[i + 1].AddController(colHeaderClickEvent);
                colHeadersCorrInstr[i + 1].AddController(toolTipController);
                SourceGrid.Cells.Editors.EditorBase editor = null;
                SourceGrid.Cells.Views.ViewBase view = new SourceGrid.Cells.Views.Cell();
                // The converters are built on every pass but used only by the tilt and date cases.
                // ncInd shows tilt with the format "0." plus two zeros, that is 0.00, so 1.5 shows
                // as 1.50; dtc shows dates as day.month.year hours:minutes.
                DevAge.ComponentModel.Converter.NumberTypeConverter ncInd = new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(double));
                ncInd.Format = "0." + new string('0', 2);
                DevAge.ComponentModel.Converter.DateTimeTypeConverter dtc = new DevAge.ComponentModel.Converter.DateTimeTypeConverter(typeof(DateTime).ToString());
                dtc.Format = "dd.MM.yyyy HH:mm";
                switch (i)
                {
                    case 0: //Instrument-ID
                        // Instrument ID: an integer box of at most two digits, read-only.
                        editor = new SourceGrid.Cells.Editors.TextBoxNumeric(typeof(int));
                        ((SourceGrid.Cells.Editors.TextBoxNumeric)editor).Control.MaxLength = 2;
                        ((SourceGrid.Cells.Views.Cell)view).TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        ((SourceGrid.Cells.Editors.TextBoxNumeric)editor).Control.ReadOnly = true;
                        grid.Columns[i + 1].MinimalWidth = 80;
                        grid.Columns[i + 1].Width = 80;
                        break;
                    case 1: //von
                    case 2: //bis
                        // The start and end columns use a date-time picker with the dtc display
                        // format; their edit behaviour is set per cell in the row loader.
                        editor = new SourceGrid.Cells.Editors.DateTimePicker();
                        ((SourceGrid.Cells.Views.Cell)view).TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        ((SourceGrid.Cells.Editors.DateTimePicker)editor).Control.Enabled = true;
                        ((SourceGrid.Cells.Editors.DateTimePicker)editor).TypeConverter = dtc;
                        grid.Columns[i + 1].MinimalWidth = 140;
                        grid.Columns[i + 1].Width = 200;
                        break;
                    case 3: // Neigung
                        // Tilt column: a read-only double box whose validator limits values to
                        // -999 to 999.
                        editor = new SourceGrid.Cells.Editors.TextBoxNumeric(typeof(double));
                        ((SourceGrid.Cells.Views.Cell)view).TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        ((SourceGrid.Cells.Editors.TextBoxNumeric)editor).Control.ReadOnly = true;
                        ((SourceGrid.Cells.Editors.TextBoxNumeric)editor).TypeConverter = ncInd;
                        ((DevAge.ComponentModel.Validator.ValidatorBase)editor).MinimumValue = -999d;
                        ((DevAge.ComponentModel.Validator.ValidatorBase)editor).MaximumValue = 999d;
                        grid.Columns[i + 1].MinimalWidth = maximalWidthCheckBoxCell;
                        grid.Columns[i + 1].Width = 150;
                        break;
                    default:
                        break;
                }
                // Editors and views are stored at index i + 1 for the row loader; any column past
                // case 3 gets a null editor.
                cellEditorsCorrInstr[i + 1] = editor;
                cellViewsCorrInstr[i + 1] = view;
                SourceGrid.Cells.Views.Cell viewHeader = new SourceGrid.Cells.Views.ColumnHeader();
                viewHeader.TextAlignment = ((SourceGrid.Cells.Views.Cell)view).TextAlignment;
                colHeadersCorrInstr[i + 1].View = viewHeader;
                colHeadersCorrInstr[i + 1].AutomaticSortEnabled = false;
            }
            GridEventController.SetGridColHeader(grid, ref colHeadersCorrInstr, _parent, "para_colGridCorrInstr");
            // The rowheader is also a cell so it receive also the mouse click and change the selection to all the row.
            // To avoid this define a fake view for the rowheader with a little custom code
            SourceGrid.Cells.Views.Cell viewRowHeader = new SourceGrid.Cells.Views.RowHeader();
            viewRowHeader.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            // Slot 0 of the view array is the row-number view, cloned into column 0 of each row.
            cellViewsCorrInstr[0] = viewRowHeader;
            grid.ResumeLayout();
            grid.Refresh();
            // The window is resized only when rows may follow, either from the file or from
            // listInstr.
            if (loadInstrFile || data_exists)
            {
                ResizeParamWindows();
            }
            System.Windows.Forms.Application.DoEvents();
            // ParseInstrumentFile runs only when loadInstrFile is set, because && short-circuits.
            // On success, rows come from _adjustmentSettings (the list argument is null), are
            // sorted ascending by date, and the file state becomes Refreshed.
            if (loadInstrFile && ParseInstrumentFile())
            {
                LoadCorrInstrGridLine(grid, null, usedByFilterOption);
                SortGridCorrInstrToDate(true);
                cboCorrFileInstr.Tag = FileState.Refreshed;
            }
            else if (!loadInstrFile && data_exists)
            {
                // Without file loading, the caller's list is shown and the given state stored.
                // That state is a string here, while the file branch stores the FileState value
                // itself; readers compare through ToString, so both forms match.
                LoadCorrInstrGridLine(grid, listInstr, usedByFilterOption);
                cboCorrFileInstr.Tag = fileState;
            }
        }
        /// <summary>
        /// Defaults to no file loading and passes true for the instrument filter through the
        /// two-bool overload.
        /// </summary>
        private void InitGridCorrInstr(bool loadInstrFile = false)
        {
            InitGridCorrInstr(loadInstrFile, true);
        }
        private void InitGridCorrInstr(bool usedByFilterOption, List<LnausAdjustment.AdjSettings.CorrInstrument> listInstr)
        {
            // A null Tag is first set to Undefined so ToString yields a state; the grid then shows
            // listInstr and keeps the current file state.
            if (cboCorrFileInstr.Tag == null)
            {
                cboCorrFileInstr.Tag = FileState.Undefined;
            }
            InitGridCorrInstr(false, usedByFilterOption, listInstr, cboCorrFileInstr.Tag.ToString());
        }
        private void InitGridCorrInstr(bool usedByFilterOption, List<LnausAdjustment.AdjSettings.CorrInstrument> listInstr, string fileState)
        {
            // Shows listInstr with a state given by the caller and never loads the file.
            InitGridCorrInstr(false, usedByFilterOption, listInstr, fileState);
        }
        private void InitGridCorrInstr(bool loadInstrFile, bool usedByFilterOption)
        {
            // Passes no list and the Undefined state. With a null list the state branch of the
            // main overload never runs, so Undefined is not written; Tag changes only when the
            // file loads and parses.
            InitGridCorrInstr(loadInstrFile, usedByFilterOption, null, FileState.Undefined.ToString());
        }
        /// <summary>
        /// Appends one row per position of _adjustmentSettings.CorrInstruments. Records come from
        /// listInstr when it has items and from CorrInstruments otherwise, so listInstr is read at
        /// the same positions and its own length is not the bound.
        /// </summary>
        private void LoadCorrInstrGridLine(SourceGrid.Grid grid, List<LnausAdjustment.AdjSettings.CorrInstrument> listInstr, bool usedByFilterOption)
        {
            for (int lineID = 0; lineID < _adjustmentSettings.CorrInstruments.Count; lineID++)
            {
                // With one fixed row this equals Rows.Count, the index just past the last row: a
                // grid holding only its header gives 1, and one with a single data row gives 2.
                int currRowId = grid.Rows.Count - grid.FixedRows + 1;
                LnausAdjustment.AdjSettings.CorrInstrument corrInstr = null;
                try
                {
                    if (listInstr != null && listInstr.Count > 0)
                    {
                        corrInstr = listInstr[lineID];
                    }
                    else
                    {
                        corrInstr = _adjustmentSettings.CorrInstruments[lineID];
                    }
                }
                catch (Exception exception)
                {
                    // A failed lookup, such as an index outside listInstr, is logged and leaves
                    // corrInstr null.
                    Output.WriteWarning(true, "getter for object LnausSettings.AdjustmentSettings failed: " + exception.Message, exception.StackTrace);
                }
                try
                {
                    // When the filter is in use, the selection check box is ticked and an entry is
                    // chosen in cboInstr, records whose InstrId differs from the number in
                    // cboInstr.Text are skipped. Non-numeric text or a null record throws into the
                    // catch below, which logs the error and stops the loop, so no later record is
                    // added.
                    if (usedByFilterOption && chkInstrSel.Checked && cboInstr.SelectedIndex > -1 && int.Parse(cboInstr.Text) != corrInstr.InstrId)
                    {
                        continue;
                    }
                    grid.Rows.Insert(currRowId);
                    // The record is passed in the order ID, start, end, tilt, name, which the
                    // cell-level overload reads by index.
                    LoadCorrInstrGridLine(grid, currRowId, new object[]
                    {
                        corrInstr.InstrId,
                        corrInstr.DateTimeOfStart,
                        corrInstr.DateTimeOfEnd,
                        corrInstr.InstrTilt,
                        corrInstr.InstrName
                    });
                }
                catch (Exception exc)
                {
                    Output.WriteWarning(_debug, exc.Message, exc.StackTrace);
                    break;
                }
            }
        }
        /// <summary>
        /// Creates the cells of row lineId, colours them from the record and sets the values; a
        /// record whose first element is empty text starts a new row with defaults. It returns ID,
        /// ID tooltip, start, end and tilt, an order that differs from the incoming record, where
        /// the name comes last.
        /// </summary>
        private object[] LoadCorrInstrGridLine(SourceGrid.Grid grid, int lineId, object[] dataRecord)
        {
            RowHeaderClickEvent rowHeaderClickEvent = new RowHeaderClickEvent(grid, GetCallbackMethod_SelectionChanged_GridCorrInstr());
            CellClickEvent cellClickEvent = new CellClickEvent(grid, GetCallbackMethod_SelectionChanged_GridCorrInstr());
            //add tooltip controller for cells
            SourceGrid.Cells.Controllers.ToolTipText toolTipController = new SourceGrid.Cells.Controllers.ToolTipText();
            for (int col = 0; col < grid.ColumnsCount; col++)
            {
                grid[lineId, col] = new SourceGrid.Cells.Cell();
                // Editors come from cellEditorsCorrInstr and are shared by all rows of a column.
                grid[lineId, col].Editor = cellEditorsCorrInstr[col];
                if (col > 0 && grid[lineId, col].Editor.GetType() != typeof(SourceGrid.Cells.Editors.DateTimePicker))
                {
                    // Text-based editors past column 0 take EnableEdit from their ReadOnly flag,
                    // so the read-only ID and tilt cells cannot be typed into.
                    grid[lineId, col].Editor.EnableEdit = !((TextBox)grid[lineId, col].Editor).Control.ReadOnly; //allow editing in textbox
                }
                else if (col > 0)
                {
                    // Date cells can start editing on focus, on a single click or on any key
                    // press.
                    grid[lineId, col].Editor.EditableMode = SourceGrid.EditableMode.Focus | SourceGrid.EditableMode.SingleClick | SourceGrid.EditableMode.AnyKey;
                    grid[lineId, col].Editor.EnableEdit = false; //in combination with it, allows selection of DateTimeEditBox | without it, textbox is editable
                }
                if (col >= grid.FixedColumns)
                {
                    // From column 2 on, empty values are rejected.
                    grid[lineId, col].Editor.AllowNull = false;     // NOt allow cell empty, no new creation while empty
                }
                // Only column 0 gets the row-header click controller, because FixedColumns - 1 is
                // 1; column 1, though fixed, gets the cell click controller.
                if (col < grid.FixedColumns - 1)
                {
                    grid[lineId, col].AddController(rowHeaderClickEvent);
                }
                else
                {
                    grid[lineId, col].AddController(cellClickEvent);
                }
                if (col > 0)
                {
                    grid[lineId, col].AddController(toolTipController);
                }
                // The row colour comes from the record. It is CornflowerBlue when the tilt text is
                // empty or "0", or the ID text is "0"; yellow when the absolute tilt reaches
                // GetLimitOfTilt(); white otherwise. Example: tilt -0.8 against a limit of 0.5
                // gives yellow, since Math.Abs yields 0.8. The cast needs the tilt boxed as a
                // double, and every column of the row gets the same colour.
                if (dataRecord[3].ToString().Trim().Length == 0 || dataRecord[3].ToString().Trim() == "0" || dataRecord[0].ToString().Trim() == "0")
                {
                    cellViewsCorrInstr[col].BackColor = Color.CornflowerBlue;
                }
                else if (Math.Abs((double)dataRecord[3]) >= LnausAdjustment.AdjSettings.CorrInstrument.GetLimitOfTilt())
                {
                    cellViewsCorrInstr[col].BackColor = Color.Yellow;
                }
                else
                {
                    cellViewsCorrInstr[col].BackColor = Color.White;
                }
                grid[lineId, col].View = (SourceGrid.Cells.Views.ViewBase)cellViewsCorrInstr[col].Clone();
            }//=>end foreach column
             //setvalue on grid
            if (dataRecord[0].ToString().Trim().Length > 0)
            {
                // A non-empty ID marks an existing record: its four values fill columns 1 to 4,
                // and the instrument name, when present, becomes the tooltip of the ID cell.
                grid[lineId, 1].Value = dataRecord[0];
                grid[lineId, 2].Value = dataRecord[1];
                grid[lineId, 3].Value = dataRecord[2];
                grid[lineId, 4].Value = dataRecord[3];

                if (dataRecord[4] != null)
                {
                    grid[lineId, 1].ToolTipText = (string)dataRecord[4];
                }
            }
            else
            { //init values for new row
                // When cboInstr has no text, a neighbouring row supplies the ID. The first data
                // row copies the row below; a row at or past Rows.Count - FixedRows copies the row
                // above; any other row copies the row below. Example: with a header and four data
                // rows (Rows.Count 5), lineId 4 copies row 3, and lineId 2 also copies row 3.
                int lineIdSource = lineId == grid.FixedRows ? (grid.FixedRows + 1) : (lineId >= (grid.Rows.Count - grid.FixedRows) ? (lineId - 1) : (lineId + 1));
                grid[lineId, 1].Value = cboInstr.Text.Length > 0 ? (int.Parse(cboInstr.Text)) : grid[lineIdSource, 1].Value;
                // Both dates start at the current time and the tilt at zero.
                grid[lineId, 2].Value = DateTime.Now;
                grid[lineId, 3].Value = DateTime.Now;
                grid[lineId, 4].Value = Double.Parse("0");
            }
            return new object[] { grid[lineId, 1].Value, grid[lineId, 1].ToolTipText, grid[lineId, 2].Value, grid[lineId, 3].Value, grid[lineId, 4].Value };
        }
        /// <summary>
        /// Reloads the instrument grid from the instrument file. If data already exists and the
        /// file state reads Modified, the user must confirm the replacement, and Cancel returns
        /// with nothing changed.
        /// </summary>
        private void LoadCorrInstrFromFile(string filename, bool showMsg)
        {
            var grid = gridCorrInstr;
            if (DataCorrInstrExists())
            {
                if (cboCorrFileInstr.Tag.ToString() == FileState.Modified.ToString() &&
                    Output.ShowMessageBox(this, MainWindowBase.TranslateTextUI(_parent, "para_msgReplaceData"),
                    ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridReload.Text.TrimEnd('.'),
                             MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                {
                    return; // angegebene Datei verwerfen -> abbruch DLG
                }
            }
            // Emptying cboInstr leaves it without a selected index, so the instrument filter in
            // LoadCorrInstrGridLine keeps every record of the reloaded file; the combo box is
            // enabled only while the selection check box is ticked.
            cboInstr.Items.Clear();
            cboInstr.Enabled = chkInstrSel.Checked;
            this.Cursor = Cursors.WaitCursor;
            // InitGridCorrInstr(true) parses the file and fills the grid with the filter on, while
            // the wait cursor is shown.
            InitGridCorrInstr(true);
            SortGridCorrInstrToDate(true);
            this.Cursor = Cursors.Default;
            // SelectionChanged is called directly with a null argument after the reload, and the
            // import count message is shown only when showMsg is set.
            SelectionChanged(gridCorrInstr, null);
            this.ShowMsgNumberOfImportedData<CtxtMnuGridAdapter>(ctxtMnuGridCorrInstr, "para_msgDataLoadSuccess", showMsg);
            // The file state is set to Refreshed here whether or not the file parsed.
            cboCorrFileInstr.Tag = FileState.Refreshed;
        }
        private bool DataCorrInstrExists()
        {
            // True only when settings exist and hold at least one instrument correction.
            return _adjustmentSettings != null && _adjustmentSettings.CorrInstruments != null && _adjustmentSettings.CorrInstruments.Count > 0;
        }
        /// <summary>
        /// Sorts the data rows by instrument ID in column 1. The range starts at the first data row
        /// and at column 1, so the header row and the row-number column 0 stay in place; an empty
        /// grid returns at once.
        /// </summary>
        private void SortGridCorrInstrToInstr(bool ascending)
        {
            GridBase grid = gridCorrInstr;
            if (grid.IsEmpty())
            {
                return;
            }
            grid.SortRangeRows(new SourceGrid.Range(grid.FixedRows, 1, grid.Rows.Count - 1, grid.Columns.Count - 1), 1, ascending, new SourceGrid.MultiColumnsComparer());
        }
        #endregion
    }
}
