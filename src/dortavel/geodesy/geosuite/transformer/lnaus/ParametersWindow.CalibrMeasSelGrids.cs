/*
 * Builds and fills two SourceGrid tables in the parameters window: calibration level poles (scale,
 * dilatation and offset per pole) and measurement selection, with helpers that sort grids by one
 * column. Each InitGrid method resets its grid, creates column headers and stores one editor and
 * one view per column in arrays, then fills rows from a parsed file or a supplied list. The row
 * loaders read those arrays, so a grid must be initialised before rows are loaded into it. While
 * loading, rows are dropped according to the pole/epoch combo boxes or the include-rejected
 * checkbox. Each file combo box's Tag records a FileState, which later decides whether a reload
 * asks before replacing data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using dortavel.geodesy.geosuite.transformer.lnaus.Properties;
using SourceGrid;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using SourceGrid.Cells;
using DevAge.ComponentModel.Converter;
using DevAge.ComponentModel.Validator;
using DevAge.Windows.Forms;
using DevAge.Drawing;

namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    public partial class ParametersWindow : Form, ParamWinAbstract
    {
        #region Methods
        /// <summary>
        /// Sorts the data rows of gridCorrInstr by the values in column 2 and returns at once on an
        /// empty grid; the range starts at column 1, so the row-header column 0 stays in place.
        /// </summary>
        private void SortGridCorrInstrToDate(bool ascending)
        {
            var grid = gridCorrInstr;
            if (grid.IsEmpty()) return;
            // With FixedRows 1 and 5 rows in total, the range covers rows 1 to 4, so the header
            // row is never moved.
            var range = new Range(grid.FixedRows, 1, grid.Rows.Count - 1, grid.Columns.Count - 1);
            grid.SortRangeRows(range, 2, ascending, new MultiColumnsComparer());
        }
        #endregion

        #region Variables

        #region Calibrlinien-Korrektur

        /// <summary>
        /// Rebuilds the calibration grid from scratch, then loads rows from the parsed calibration
        /// file when loadCalibrFile is set, otherwise from listCalibr when it has entries; with
        /// neither, only the header row remains.
        /// </summary>
        private void InitGridCalibrLevelPoles(bool loadCalibrFile, bool usedByFilterOption, List<LnausSettings.LnausAdjustment.AdjSettings.CalibrLevelPole> listCalibr)
        {
            var grid = gridCalibrLevelPoles;
            var hasSelectedData = (listCalibr != null && listCalibr.Count > 0);
            grid.PreviousScroll = -1;
            grid.SuspendLayout();
            grid.CustomScrollPosition = new System.Drawing.Point(0, 0);
            grid.ResetText();
            // Shrinking to 1x1 drops all old cells before the columns and header row are rebuilt
            // below.
            grid.Redim(1, 1);
            grid.SelectionMode = GridSelectionMode.Row;
            grid.AutoStretchColumnsToFitWidth = true;
            grid.ClipboardMode = ClipboardMode.Paste;
            grid.ClipboardUseOnlyActivePosition = false;
            grid.Selection.SelectionChanged += GetSelectionChangedEventHandler(grid).Invoke;
            #region ToolTips
            var ctrlToolTip1Text = new ToolTipText();
            #endregion
            #region Controllers for keyboard
            grid.Controller.AddController(new KeyEvent(grid));
            
            #endregion
            #region Controllers for mouse
            // One header-click controller instance is shared by the corner cell and every column
            // header created below.
            var ctrlSortColumn1 = new ColumnHeaderClickEvent(grid, GetCallbackMethod_SelectionChanged());
            #endregion

            #region Cols and Rows

            // The header array's length fixes the column count; the switch below defines columns 1
            // to 4, and the row loader writes to columns 1 to 4.
            grid.ColumnsCount = colHeadersCalibrLevelPoles.GetLength(0);
            // Two fixed columns keep the row header and the Idx column in view during horizontal
            // scrolling.
            grid.FixedColumns = 2;
            grid.FixedRows = 1;
            // Row Height and columnheading
            grid.Rows.Clear();
            grid.Rows.Insert(0);
            grid[0, 0] = new SourceGrid.Cells.RowHeader(null);
            grid[0, 0].AddController(ctrlSortColumn1);

            colHeadersCalibrLevelPoles[0] = new SourceGrid.Cells.ColumnHeader("");
            colHeadersCalibrLevelPoles[0].AutomaticSortEnabled = false;
            grid.Columns[0].Width = 13;
            grid.Columns[0].AutoSizeMode = SourceGrid.AutoSizeMode.None;
            grid.Columns[1].AutoSizeMode = SourceGrid.AutoSizeMode.None;

            // Index i is the column number minus one, so case 0 configures column 1 and each
            // editor, view and header is stored at i + 1.
            for (int i = 0; i < grid.ColumnsCount - 1; i++)
            {
                colHeadersCalibrLevelPoles[i + 1] = new SourceGrid.Cells.ColumnHeader();
                colHeadersCalibrLevelPoles[i + 1].AddController(ctrlSortColumn1);
                colHeadersCalibrLevelPoles[i + 1].AddController(ctrlToolTip1Text);
                EditorBase cellEditTemp = null;
                ViewBase cellViewTemp = new SourceGrid.Cells.Views.Cell();
                //define standard editor and views
                var validatorConverter = new NumberTypeConverter(typeof(double));
                // The format becomes "0.00", so a value of 1.5 is shown as 1.50.
                validatorConverter.Format = "0." + new string('0', 2);
                switch (i)
                {
                    #region Idx
                    // Column 1 holds the integer pole id, at most two characters and read-only.
                    case 0:
                        cellEditTemp = new TextBoxNumeric(typeof(int));
                        ((TextBoxNumeric)cellEditTemp).Control.MaxLength = 2;
                        cellViewTemp.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        ((TextBoxNumeric)cellEditTemp).Control.ReadOnly = true;
                        grid.Columns[i + 1].MinimalWidth = 80;
                        grid.Columns[i + 1].Width = 80;
                        break;
                    #endregion
                    #region Norm, KorrMasstab, KorrOri, KorrLim
                    case 1:
                    case 2:
                    case 3:
                        // Columns 2 to 4 hold doubles with two decimals, limited to -99 to 99 and
                        // read-only.
                        cellEditTemp = new TextBoxNumeric(typeof(double));
                        cellViewTemp.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        ((TextBoxNumeric)cellEditTemp).Control.ReadOnly = true;
                        ((ValidatorTypeConverter)cellEditTemp).TypeConverter = (TypeConverter)validatorConverter;
                        ((ValidatorBase)cellEditTemp).MinimumValue = -99d;
                        ((ValidatorBase)cellEditTemp).MaximumValue = 99d;
                        grid.Columns[i + 1].MinimalWidth = 90;
                        grid.Columns[i + 1].Width = 140;
                        break;
                    #endregion
                }
                // The row loader takes these per-column instances for every row, so all cells of
                // one column share the same editor and view.
                cellEditorsCalibrLevelPoles[i + 1] = cellEditTemp;
                cellViewsCalibrLevelPoles[i + 1] = cellViewTemp;
                var colHeaderViewTemp = new SourceGrid.Cells.Views.ColumnHeader();
                colHeaderViewTemp.TextAlignment = cellViewTemp.TextAlignment;
                colHeadersCalibrLevelPoles[i + 1].View = colHeaderViewTemp;
                // Built-in sorting is switched off on each header; sorting goes through the shared
                // click controller and the SortGrid methods.
                colHeadersCalibrLevelPoles[i + 1].AutomaticSortEnabled = false;
            }
            // The header array is passed by ref together with the text key for this grid.
            GridEventController.SetGridColHeader(grid, ref colHeadersCalibrLevelPoles, _parent, "para_colGridCalibrLevelPoles");
            var viewRowHeader = new SourceGrid.Cells.Views.RowHeader();
            viewRowHeader.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            // Slot 0 of the view array holds the centred row-header view used by column 0 cells.
            cellViewsCalibrLevelPoles[0] = viewRowHeader;

            #endregion
            grid.ResumeLayout();
            grid.Refresh();
            // The window is resized only when rows are about to be loaded.
            if (loadCalibrFile || hasSelectedData)
                ResizeParamWindows(); 
            // Pending window messages are processed here, so the rebuilt empty grid is laid out
            // before the file is parsed.
            Application.DoEvents();
            // If parsing fails, the else branch loads nothing either, because its condition also
            // needs loadCalibrFile to be false.
            if (loadCalibrFile && ParseCalibrOrInstrFile())
            {
                // A null list makes the loader read _adjustmentSettings.CalibrLevelPoles.
                LoadCalibrLevelPolesGridLine(grid, null, usedByFilterOption);
                SortGridCalibrLevelPole(true);
                cboCalibrFileLevelPoles.Tag = FileState.Refreshed;
            }
            else
            {
                if (!loadCalibrFile && hasSelectedData)
                {
                    // Rows from a supplied list keep the list order; only the file path sorts
                    // them.
                    LoadCalibrLevelPolesGridLine(grid, listCalibr, usedByFilterOption);
                    cboCalibrFileLevelPoles.Tag = FileState.Refreshed;
                }
            }
        }

        /// <summary>
        /// Default overload: filter on and no list, so it either loads the file or leaves an empty
        /// grid.
        /// </summary>
        private void InitGridCalibrLevelPoles(bool loadCalibrFile = false)
        {
            InitGridCalibrLevelPoles(loadCalibrFile, true, null);
        }

        /// <summary>
        /// Loads from a given list without reading the file.
        /// </summary>
        private void InitGridCalibrLevelPoles(bool usedByFilterOption, List<LnausSettings.LnausAdjustment.AdjSettings.CalibrLevelPole> listCalibr)
        {
            InitGridCalibrLevelPoles(false, usedByFilterOption, listCalibr);
        }

        /// <summary>
        /// File or nothing, with the filter flag chosen by the caller.
        /// </summary>
        private void InitGridCalibrLevelPoles(bool loadCalibrFile, bool usedByFilterOption)
        {
            InitGridCalibrLevelPoles(loadCalibrFile, usedByFilterOption, null);
        }

        /// <summary>
        /// Appends one grid row per calibration record, from listCalibr when it is non-empty,
        /// otherwise from the adjustment settings, skipping records the filter rejects.
        /// </summary>
        private void LoadCalibrLevelPolesGridLine(SourceGrid.Grid grid, List<LnausSettings.LnausAdjustment.AdjSettings.CalibrLevelPole> listCalibr, bool usedByFilterOption)
        {
            // The loop bound is the count of the list that supplies the records: listCalibr when
            // it is non-empty, otherwise the settings list.
            for (var i = 0; i < ((listCalibr != null && listCalibr.Count > 0) ? listCalibr.Count : _adjustmentSettings.CalibrLevelPoles.Count); i++)
            {
                // With FixedRows 1 this equals Rows.Count, so each row is appended at the end:
                // with only the header present, it is 1.
                var rowCount = grid.Rows.Count - grid.FixedRows + 1;
                LnausSettings.LnausAdjustment.AdjSettings.CalibrLevelPole calibrLevelPole = null;
                // A failed lookup leaves calibrLevelPole null; the member access in the next block
                // then throws into its catch, which logs and ends the loop.
                try
                {
                    if (listCalibr != null && listCalibr.Count > 0)
                    {
                        // A non-empty listCalibr takes precedence over the settings list.
                        calibrLevelPole = listCalibr[i];
                    }
                    else
                    {
                        calibrLevelPole = _adjustmentSettings.CalibrLevelPoles[i];
                    }
                }
                catch (Exception e)
                {
                    Output.WriteWarning(true,"getter for object LnausSettings.AdjustmentSettings failed: " + e.Message, e.StackTrace);
                }
                try
                {
                    // With the filter on, a record is skipped when the pole checkbox is checked, a
                    // pole is selected and its id or "id   name" text differs, or when an epoch is
                    // selected that differs from the record's epoch; the epoch test does not
                    // depend on the checkbox.
                    if (usedByFilterOption && (chkLevelPoleEpochSel.Checked && cboLevelPole.SelectedIndex != -1 && (int.Parse( cboLevelPole.Text.Substring(0,2)) != calibrLevelPole.LevelPoleId 
                        || cboLevelPole.Text != (calibrLevelPole.LevelPoleId.ToString() + "   " + calibrLevelPole.LevelPoleName)) 
                        || (cboEpoch.SelectedIndex != -1 && int.Parse(cboEpoch.Text) != calibrLevelPole.Epoch)))
                        continue;
                    // The empty row is inserted first so the row overload can assign cells at that
                    // index.
                    grid.Rows.Insert(rowCount);
                    LoadCalibrLevelPolesGridLine(grid, rowCount, new object[] { 
                        calibrLevelPole.LevelPoleId, 
                        calibrLevelPole.Scale,
                        calibrLevelPole.Dilatation,
                        calibrLevelPole.Offset,
                        calibrLevelPole.LevelPoleName});
                }
                catch (Exception e)
                {
                    // Any failure, including an int.Parse error on the combo texts, logs a warning
                    // and stops loading the remaining records.
                    Output.WriteWarning(_debug, e.Message, e.StackTrace);
                    break;
                }
            }
        }

        /// <summary>
        /// Fills one row: creates a cell per column with that column's shared editor and view,
        /// attaches click and tooltip controllers, then writes the id, scale, dilatation and
        /// offset.
        /// </summary>
        private void LoadCalibrLevelPolesGridLine(SourceGrid.Grid grid, int lineId, object[] dataRecord)
        {
            // These controllers are created once per row and shared by that row's cells.
            var ctrlRowHeaderClickEvent = new RowHeaderClickEvent(grid, GetCallbackMethod_SelectionChanged());
            var ctrlCellClickEvent = new CellClickEvent(grid, GetCallbackMethod_SelectionChanged());
            var toolTipController = new ToolTipText();
            for (var j = 0; j < grid.ColumnsCount; j++)
            {
                grid[lineId, j] = new SourceGrid.Cells.Cell();
                grid[lineId, j].Editor = cellEditorsCalibrLevelPoles[j];
                grid[lineId, j].View = cellViewsCalibrLevelPoles[j];

                if ((j > 0) && (grid[lineId, j].Editor).GetType() != typeof(SourceGrid.Cells.CheckBox))
                {
                    // A cell is editable only when its text control is not read-only; every data
                    // column above is read-only.
                    grid[lineId, j].Editor.EnableEdit = !((SourceGrid.Cells.Editors.TextBox)grid[lineId, j].Editor).Control.ReadOnly;
                }
                if (j >= grid.FixedColumns)
                {
                    // Cells outside the two fixed columns do not accept null.
                    grid[lineId, j].Editor.AllowNull = false;
                }
                // Fixed columns react like a row header; the other columns use the cell-click
                // handler.
                if (j < grid.FixedColumns)
                {
                    grid[lineId, j].AddController(ctrlRowHeaderClickEvent);
                }
                else
                {
                    grid[lineId, j].AddController(ctrlCellClickEvent);
                }
                if (j > 0)
                {
                    grid[lineId, j].AddController(toolTipController);
                }
            }
            // These casts unbox, so element 0 must be a boxed int and elements 1 to 3 boxed
            // doubles; otherwise the exception reaches the caller's catch and loading stops.
            grid[lineId, 1].Value = (int)dataRecord[0];
            grid[lineId, 2].Value = (double)dataRecord[1];
            grid[lineId, 3].Value = (double)dataRecord[2];
            grid[lineId, 4].Value = (double)dataRecord[3];
            // The optional pole name appears as the tooltip of the Idx cell.
            if (dataRecord[4] != null)
                grid[lineId, 1].ToolTipText = (string)dataRecord[4];
        }

        /// <summary>
        /// Reloads the calibration grid from the calibration file, asking first when the grid has
        /// rows and its data is marked as modified.
        /// </summary>
        private void LoadCalibrLevelPolesFromFile(string filename, bool showMsg)
        {
            if (!gridCalibrLevelPoles.IsEmpty())
            {
                // The Tag is compared through ToString, so it matches whether it holds a FileState
                // value or its string name.
                if (cboCalibrFileLevelPoles.Tag.ToString() == (FileState.Modified.ToString()))
                {
                    // The dialog caption is the reload menu text without trailing dots, so
                    // "Reload..." becomes "Reload"; Cancel leaves grid and combos unchanged.
                    if (Output.ShowMessageBox(this, MainWindowBase.TranslateTextUI(_parent, "para_msgReplaceData"),
                                                ctxtMnuGridCalibrLevelPoles.GetTemplate().ctxtMnuGridReload.Text.TrimEnd(new char[] { '.' }), MessageBoxButtons.OKCancel,
                                                MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }

            // Clearing the items resets the selection to -1, so the pole and epoch filter tests do
            // not drop any row during this load.
            cboLevelPole.Items.Clear();
            // The pole combo follows the checkbox, while the epoch combo stays disabled until it
            // is filled again.
            cboLevelPole.Enabled = chkLevelPoleEpochSel.Checked;
            cboEpoch.Items.Clear();
            cboEpoch.Enabled = false;

            Cursor = Cursors.WaitCursor;
            // The one-argument overload loads the file with the filter on and no list.
            InitGridCalibrLevelPoles(true);
             // The rows are sorted a second time; on an empty grid the call returns at once.
             SortGridCalibrLevelPole(true);

            Cursor = Cursors.Default;
            // Reports how many rows were imported, shown only when showMsg is set.
            ShowMsgNumberOfImportedData<CtxtMnuGridAdapter>(ctxtMnuGridCalibrLevelPoles, "para_msgDataLoadSuccess", showMsg);

            // The state is set to Refreshed after the load whether or not the parse produced rows.
            cboCalibrFileLevelPoles.Tag = FileState.Refreshed;
        }

        /// <summary>
        /// True only when the settings, their calibration list and at least one entry all exist.
        /// </summary>
        private bool DataCalibrLevelPolesExists()
        {
            return ((_adjustmentSettings != null) && (_adjustmentSettings.CalibrLevelPoles != null) && (_adjustmentSettings.CalibrLevelPoles.Count > 0));
        }

        /// <summary>
        /// Sorts the calibration rows by column 1, the pole id; column 0 is outside the range.
        /// </summary>
        private void SortGridCalibrLevelPole(bool ascending)
        {
            var grid = gridCalibrLevelPoles;
            if (grid.IsEmpty()) return;
            var range = new Range(grid.FixedRows, 1, grid.Rows.Count - 1, grid.Columns.Count - 1);
            grid.SortRangeRows(range, 1, ascending, new MultiColumnsComparer());
        }
        #endregion

        #region Messungsauswahl

        /// <summary>
        /// Rebuilds the measurement-selection grid and loads it from the parsed fascicle or
        /// selection file, or from listMeas; fileState becomes the combo Tag only on the list path.
        /// </summary>
        private void InitGridMeasSel(bool loadFile, bool usedByFilterOption, List<LnausSettings.LnausAdjustment.AdjSettings.AcceptedMeasures> listMeas, string fileState)
        {
            var grid = gridMeasSel;
            var hasSelectedData = (listMeas != null && listMeas.Count > 0);
            grid.PreviousScroll = -1;
            grid.SuspendLayout();
            grid.CustomScrollPosition = new System.Drawing.Point(0, 0);
            grid.ResetText();
            grid.Redim(1, 1);
            grid.SelectionMode = GridSelectionMode.Row;
            grid.AutoStretchColumnsToFitWidth = true;
            grid.ClipboardMode = ClipboardMode.Paste;
            grid.ClipboardUseOnlyActivePosition = false;
            grid.Selection.SelectionChanged += GetSelectionChangedEventHandler(grid).Invoke;
            #region ToolTips
            var ctrlToolTip1Text = new ToolTipText();
            #endregion
            #region Controllers for keyboard
            grid.Controller.AddController(new KeyEvent(grid));
            #endregion
            #region Controllers for mouse
            var ctrlSortColumn1 = new ColumnHeaderClickEvent(grid, GetCallbackMethod_SelectionChanged());
            #endregion

            #region Cols and Rows

            grid.ColumnsCount = colHeadersMeasSel.GetLength(0);
            grid.FixedColumns = 2;
            grid.FixedRows = 1;
            // Row Height and columnheading
            grid.Rows.Clear();
            grid.Rows.Insert(0);
            grid[0, 0] = new SourceGrid.Cells.RowHeader(null);
            grid[0, 0].AddController(ctrlSortColumn1);

            colHeadersMeasSel[0] = new SourceGrid.Cells.ColumnHeader("");
            colHeadersMeasSel[0].AutomaticSortEnabled = false;
            grid.Columns[0].Width = 13;
            grid.Columns[0].AutoSizeMode = SourceGrid.AutoSizeMode.None;
            // Column 2, the Accept checkbox column, keeps a fixed width.
            grid.Columns[2].AutoSizeMode = SourceGrid.AutoSizeMode.None;

            for (var i = 0; i < grid.ColumnsCount - 1; i++)
            {
                colHeadersMeasSel[i + 1] = new SourceGrid.Cells.ColumnHeader();
                colHeadersMeasSel[i + 1].AddController(ctrlSortColumn1);
                colHeadersMeasSel[i + 1].AddController(ctrlToolTip1Text);
                EditorBase cellEditTemp = null;
                ViewBase cellViewTemp = new SourceGrid.Cells.Views.Cell();
                var validatorConverter = new NumberTypeConverter(typeof(double));
                // The format becomes "0.000", so 12.5 is shown as 12.500.
                validatorConverter.Format = "0." + new string('0', 3);
                // The cases are not in column order: i = 0 is the measurement number in column 1
                // and i = 1 the checkbox in column 2.
                switch (i)
                {
                    #region Accept
                    case 1:
                        // A bool editor with a checkbox view shows the accepted flag.
                        cellEditTemp = new EditorBase(typeof(bool));
                        cellViewTemp = new SourceGrid.Cells.Views.CheckBox();
                        cellViewTemp.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        grid.Columns[i + 1].MinimalWidth = minimalWidthCheckBoxCell;
                        grid.Columns[i + 1].Width = stdWidthCheckBoxCell;
                        break; 
                    #endregion
                    #region MeasNr
                    case 0:
                        cellEditTemp = new TextBoxNumeric(typeof(int));
                        cellViewTemp.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        ((TextBoxNumeric)cellEditTemp).Control.ReadOnly = true;
                        grid.Columns[i + 1].MinimalWidth = width1stColumn;
                        grid.Columns[i + 1].Width = 50;
                        break; 
                    #endregion
                    #region Start
                    case 2:
                        // Start and end points are read-only strings of up to seven characters.
                        cellEditTemp = new SourceGrid.Cells.Editors.TextBox(typeof(string));
                        ((SourceGrid.Cells.Editors.TextBox)cellEditTemp).Control.MaxLength = 7;
                        cellViewTemp.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        ((SourceGrid.Cells.Editors.TextBox)cellEditTemp).Control.ReadOnly = true;
                        grid.Columns[i + 1].MinimalWidth = minimalWidthCheckBoxCell;
                        grid.Columns[i + 1].Width = 80;
                        break;
                    #endregion
                    #region End
                    case 3:
                        cellEditTemp = new SourceGrid.Cells.Editors.TextBox(typeof(string));
                        ((SourceGrid.Cells.Editors.TextBox)cellEditTemp).Control.MaxLength = 7;
                        cellViewTemp.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        ((SourceGrid.Cells.Editors.TextBox)cellEditTemp).Control.ReadOnly = true;
                        grid.Columns[i + 1].MinimalWidth = minimalWidthCheckBoxCell;
                        grid.Columns[i + 1].Width = 80;
                        break;
                    #endregion
                    #region Beobachtung
                    case 4:
                        // Observation and kilometrage are read-only doubles shown with three
                        // decimals.
                        cellEditTemp = new TextBoxNumeric(typeof(double));
                        cellViewTemp.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        ((TextBoxNumeric)cellEditTemp).Control.ReadOnly = true;
                        ((ValidatorTypeConverter)cellEditTemp).TypeConverter = (TypeConverter)validatorConverter;
                        grid.Columns[i + 1].MinimalWidth = 60;
                        grid.Columns[i + 1].Width = stdWidthCheckBoxCell;
                        break;
                    #endregion
                    #region Kilometrage
                    case 5:
                        cellEditTemp = new TextBoxNumeric(typeof(double));
                        cellViewTemp.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        ((TextBoxNumeric)cellEditTemp).Control.ReadOnly = true;
                        ((ValidatorTypeConverter)cellEditTemp).TypeConverter = (TypeConverter)validatorConverter;
                        grid.Columns[i + 1].MinimalWidth = 60;
                        grid.Columns[i + 1].Width = stdWidthCheckBoxCell;
                        break;
                    #endregion
                }
                cellEditorsMeasSel[i + 1] = cellEditTemp;
                cellViewsMeasSel[i + 1] = cellViewTemp;
                var colHeaderViewTemp = new SourceGrid.Cells.Views.ColumnHeader();
                colHeaderViewTemp.TextAlignment = cellViewTemp.TextAlignment;
                colHeadersMeasSel[i + 1].View = colHeaderViewTemp;
                colHeadersMeasSel[i + 1].AutomaticSortEnabled = false;
            }
            GridEventController.SetGridColHeader(grid, ref colHeadersMeasSel, _parent, "para_colGridMeasSel");
            
            var viewRowHeader = new SourceGrid.Cells.Views.RowHeader();
            viewRowHeader.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            cellViewsMeasSel[0] = viewRowHeader;

            #endregion
            grid.ResumeLayout();
            grid.Refresh();
            if (loadFile || hasSelectedData)
                ResizeParamWindows();
            Application.DoEvents();
            // File rows are sorted and marked Refreshed; a failed parse falls through without
            // loading, because the else-if needs loadFile to be false.
            if (loadFile && ParseFascicleOrSelFile())
            {
                LoadMeasSelGridLine(grid, null, usedByFilterOption);
                SortGridMeasSel(true);
                cboMeasSelFile.Tag = FileState.Refreshed;
            }
            else if (!loadFile && hasSelectedData)
            {
                LoadMeasSelGridLine(grid, listMeas, usedByFilterOption);
                // The combo keeps the state given by the caller instead of Refreshed.
                cboMeasSelFile.Tag = fileState;
                // The include-rejected checkbox is enabled here only for a .fas file; it is not
                // disabled otherwise.
                if (cboMeasSelFile.Text.EndsWith(".fas"))
                    chkInclRejectedMeas.Enabled = true;
            }
            // The find button is usable only while the grid has data rows.
            btnMeasureFind.Enabled = !grid.IsEmpty();
        }

        /// <summary>
        /// Default overload: filter on, no list, state Undefined.
        /// </summary>
        private void InitGridMeasSel(bool loadFile = false)
        {
            InitGridMeasSel(loadFile, true, null, FileState.Undefined.ToString());
        }

        /// <summary>
        /// Reuses the current combo Tag as the state, first setting it to Undefined when it is null
        /// so ToString cannot fail.
        /// </summary>
        private void InitGridMeasSel(bool usedByFilterOption, List<LnausSettings.LnausAdjustment.AdjSettings.AcceptedMeasures> listMeas)
        {
            if (cboMeasSelFile.Tag == null) 
                cboMeasSelFile.Tag = FileState.Undefined;
            InitGridMeasSel(false, usedByFilterOption, listMeas, cboMeasSelFile.Tag.ToString());
        }

        /// <summary>
        /// Loads from a list with a state chosen by the caller.
        /// </summary>
        private void InitGridMeasSel(bool usedByFilterOption, List<LnausSettings.LnausAdjustment.AdjSettings.AcceptedMeasures> listMeas, string fileState)
        {
            InitGridMeasSel(false, usedByFilterOption, listMeas, fileState);
        }

        /// <summary>
        /// File or nothing, with the state reset to Undefined.
        /// </summary>
        private void InitGridMeasSel(bool loadCalibrFile, bool usedByFilterOption)
        {
            InitGridMeasSel(loadCalibrFile, usedByFilterOption, null, FileState.Undefined.ToString());
        }

        /// <summary>
        /// Appends one row per accepted-measure record, from listMeas when it is non-empty,
        /// otherwise from the settings; with the filter on, rejected and not accepted records are
        /// skipped unless the include-rejected box is checked.
        /// </summary>
        private void LoadMeasSelGridLine(SourceGrid.Grid grid, List<LnausSettings.LnausAdjustment.AdjSettings.AcceptedMeasures> listMeas, bool usedByFilterOption)
        {
            // As with the calibration grid, the loop runs over listMeas when it is non-empty,
            // otherwise over the settings list.
            for (var i = 0; i < ((listMeas != null && listMeas.Count > 0) ? listMeas.Count : _adjustmentSettings.AcceptedMeas.Count); i++)
            {
                // Appends after the last row, as in the calibration loader.
                var rowCount = grid.Rows.Count - grid.FixedRows + 1;
                LnausSettings.LnausAdjustment.AdjSettings.AcceptedMeasures acceptedMeas = null;
                // A failed lookup leaves acceptedMeas null, so the next block throws, logs and
                // ends the loop.
                try
                {
                    if (listMeas != null && listMeas.Count > 0)
                    {
                        acceptedMeas = listMeas[i];
                    }
                    else
                    {
                        acceptedMeas = _adjustmentSettings.AcceptedMeas[i];
                    }
                }
                catch (Exception e)
                {
                    Output.WriteWarning(true,"getter for object LnausSettings.AdjustmentSettings failed: " + e.Message, e.StackTrace);
                }
                try
                {
                    // A record with Rejected true and Accepted false is hidden unless rejected
                    // measures are included; Rejected true with Accepted true is still shown.
                    if (usedByFilterOption && !chkInclRejectedMeas.Checked && acceptedMeas.Rejected && !acceptedMeas.Accepted)
                        continue;
                    grid.Rows.Insert(rowCount);
                    // Seven fields go to the row overload: number, accepted flag, start, end,
                    // observation, kilometrage and rejected flag.
                    LoadMeasSelGridLine(grid, rowCount, new object[] { 
                        acceptedMeas.Number, 
                        acceptedMeas.Accepted, 
                        acceptedMeas.StartingPoint,
                        acceptedMeas.EndPoint,
                        acceptedMeas.Observation,
                        acceptedMeas.Kilometrage,
                        acceptedMeas.Rejected});
                }
                catch (Exception e)
                {
                    // Any failure logs a warning and stops loading further records.
                    Output.WriteWarning(_debug, e.Message, e.StackTrace);
                    break;
                }
            }
        }
        #endregion
        #endregion
    }
}
