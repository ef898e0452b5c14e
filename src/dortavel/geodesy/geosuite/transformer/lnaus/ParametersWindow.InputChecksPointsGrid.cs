/*
 * Manages the lnaus parameters window's input checks and its grids of control points and
 * instrument level tests. Level tests read from a file are merged into a pending list after checks
 * against existing entries. The form is validated field by field before it is used. The points
 * grid is rebuilt from scratch and then filled either from a freshly parsed topology file or from
 * a given list of vertical control points. When the topology file is reloaded after the user has
 * edited the grid, the fixed points are first read from the settings, keyed as "Nbident_Number"
 * with their altitude as text, and then applied again to the new settings.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Virtual;

namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    public partial class ParametersWindow : Form, ParamWinAbstract
    {
        #region private adjustSettings methods
        /// <summary>
        /// Appends to listInstrToAdd each level test from listLevelTests that passes all checks,
        /// and returns whether listInstrToAdd holds any entry at all. That includes entries it
        /// already held on entry, so true does not mean something new was added. Despite its name,
        /// addLevelTestToList set to true means the test is skipped.
        /// </summary>
        private bool SearchNewEntriesLevelTests(List<LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument> listLevelTests, ref List<LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument> listInstrToAdd)
        {
            // This is the live settings list, not a copy, so it is only read here and never
            // changed.
            List<LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument> listLevelTestsExisting = _adjustmentSettings.CorrInstruments;
            for (int j = 0; j < listLevelTests.Count; ++j)
            {
                bool addLevelTestToList = false;

                int instrId = listLevelTests[j].InstrId;
                DateTime levelTestDateTime = listLevelTests[j].DateTimeOfLevelTest;

                // A test is rejected against existing entries in two cases: an entry for the same
                // instrument starts on the same calendar date as the test's level-test date, or an
                // entry for the same instrument is open across the new test's start.
                for (int k = 0; k < listLevelTestsExisting.Count; ++k)
                {
                    if (listLevelTestsExisting[k].InstrId == instrId)
                    {
                        if (listLevelTestsExisting[k].DateTimeOfStart.Date == levelTestDateTime.Date)
                        {
                            addLevelTestToList = true;
                            break;
                        }
                    }
                    // This is the overlap case: the existing entry starts strictly before the new
                    // test's start and ends strictly after it. For example, an existing
                    // 08:00–17:00 entry and a new start at 12:00 trigger it, but a new start at
                    // exactly 08:00 does not.
                    if (listLevelTestsExisting[k].InstrId == instrId && DateTime.Compare(listLevelTestsExisting[k].DateTimeOfStart, listLevelTests[j].DateTimeOfStart) < 0 && DateTime.Compare(listLevelTestsExisting[k].DateTimeOfEnd, listLevelTests[j].DateTimeOfStart) > 0)
                    {
                        // The message title reuses the reload menu item's caption with its
                        // trailing dots removed. One warning is shown per overlapping test.
                        Output.ShowMessageBox(this, "Overlap to existing level tests detected : " +
                            Environment.NewLine + "InstrId=" + listLevelTests[j].InstrId + ", Date/Time=" + listLevelTests[j].DateTimeOfLevelTest + ", Tilt=" + listLevelTests[j].InstrTilt + " ppm",
                            this.ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridReload.Text.TrimEnd('.'),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        addLevelTestToList = true;
                        break;
                    }
                }
                // This guards against duplicates from the same batch or from earlier calls,
                // matching on instrument id and the exact level-test date and time.
                for (int k = 0; k < listInstrToAdd.Count; ++k)
                {
                    if (listInstrToAdd[k].InstrId == instrId && listInstrToAdd[k].DateTimeOfLevelTest == levelTestDateTime)
                    {
                        addLevelTestToList = true;
                        break;
                    }
                }

                if (!addLevelTestToList)
                {
                    listInstrToAdd.Add(listLevelTests[j]);
                }
            }
            return listInstrToAdd.Count > 0;
        }

        /// <summary>
        /// Removes every selected row of the instrument correction grid except header rows. The
        /// click handler runs for each row before that row is removed, so it still sees the row in
        /// the grid.
        /// </summary>
        private void RemoveLineGridCorrInstr(EventArgs e)
        {
            SourceGrid.Grid grid = this.gridCorrInstr;

            int[] rowNumbers = grid.Selection.GetSelectionRegion().GetRowsIndex();

            // The loop walks from the highest index down, so that removing a row does not shift
            // the indexes of rows still to be processed.
            for (int j = rowNumbers.Length - 1; j >= 0; --j)
            {
                // A row whose cell in column 1 is a column header is taken as a header row and
                // left in place.
                if (grid[rowNumbers[j], 1].GetType() != typeof(SourceGrid.Cells.ColumnHeader))
                {
                    this.ctxtMnuGridCorrInstrRowRemove_Click(grid, e, rowNumbers[j]);
                    grid.Rows.Remove(rowNumbers[j]);
                }
            }
        }

        /// <summary>
        /// Chooses the grid and reload menu item from the adapter's static type. Any type other
        /// than the two adapter types returns without showing anything.
        /// </summary>
        private void ShowMsgNumberOfImportedData<T>(T adapter, string paraName, bool showMsg)
        {
            SourceGrid.Grid grid;
            ToolStripMenuItem ctxtMnuReloadFile;

            if (typeof(T) == typeof(CtxtMnuGridAdapter))
            {
                CtxtMnuGridAdapter adapterConverted = TransformAdapter.ConvertObject<CtxtMnuGridAdapter>(adapter);

                ctxtMnuReloadFile = adapterConverted.GetTemplate().ctxtMnuGridReload;
                grid = adapterConverted.GetGrid();
            }
            else if (typeof(T) == typeof(CtxtMnuPointsGridAdapter))
            {
                CtxtMnuPointsGridAdapter adapterConverted = TransformAdapter.ConvertObject<CtxtMnuPointsGridAdapter>(adapter);

                ctxtMnuReloadFile = adapterConverted.GetTemplate().ctxtMnuPointsReload;
                grid = adapterConverted.GetGrid();
            }
            else
            {
                return;
            }

            if (showMsg)
            {
                // The count excludes fixed header rows. For example, 11 rows with 1 fixed row show
                // as 10. The translated text must contain "{NUMBER}" for the count to appear.
                Output.ShowMessageBox(this, MainWindowBase.TranslateTextUI(this._parent, paraName).Replace("{NUMBER}", (grid.Rows.Count - grid.FixedRows).ToString()),
                    ctxtMnuReloadFile.Text.TrimEnd('.'),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure. On failure it shows a
        /// warning, usually brings the matching tab and control into view, and returns false. True
        /// means every check passed.
        /// </summary>
        private bool CheckFormInputs()
        {
            #region check valid names
            // An empty dataset name is only an error when no grid option file window is set on the
            // parent.
            if (this._parent.GridOptionFileWindow == null && txtDataset.Text.Trim().Length == 0)
            {
                ShowMsgBoxInputMissingError(this.lblDataset.Text);
                txtDataset.Focus();
                return false;
            }
            string strFilename = Serialization.RemoveInvalidFileNameChars(txtDataset.Text.Trim());
            // The sanitized name is compared with the untrimmed text, so leading or trailing
            // spaces alone also trigger the prompt. Yes adopts the sanitized name. No and Cancel
            // both abort validation.
            if (strFilename.CompareTo(txtDataset.Text) != 0)
            {
                if (Output.ShowMessageBox(this,
                    MainWindowBase.TranslateTextUI(this._parent, "para_msgInputNameInvalid").Replace("{NAME}", strFilename).TrimEnd(':').Replace("\\n", "\n"),
                    MainWindowBase.TranslateTextUI(this._parent, "main_msgDatasetSaveTitle").Replace("{NAME}", this._parent.GetTransformer().ToString()),
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                {
                    txtDataset.Text = strFilename;
                }
                else
                {
                    return false;
                }
            }
            #endregion

            #region check combobox adjustment type vertical control
            if (cboAdjTypeOut.SelectedIndex < 0)
            {
                ShowMsgBoxInputMissingError(this.lblAdjTypeOut.Text.TrimEnd(':'));
                return false;
            }
            #endregion

            #region check file interpolation
            // Because && binds tighter than ||, this fails for option 1 when the file box is
            // blank, and for option 3 when the named file does not exist. Option 1 only needs
            // non-blank text, not an existing file.
            int adjTypeInterpol = this.GetOptionId(this.cboAdjTypeInt);
            if (adjTypeInterpol == 1 && cboInterpolFile.Text.Trim().Length == 0
                || adjTypeInterpol == 3 && !File.Exists(cboInterpolFile.Text))
            {
                ShowMsgBoxInputMissingError(this.lblInterpolFile.Text);
                tabParameters.SelectedTab = this.tabAdjust;
                cboInterpolFile.Focus();
                return false;
            }
            // Option 1 also needs at least two fixed points. The count is read back from the
            // points-count label, not from the settings.
            if (adjTypeInterpol == 1 && GetFixedPointsCount() < 2)
            {
                ShowMsgBoxInputMissingError(this.grpPoints.Text);
                tabParameters.SelectedTab = this.tabPoints;
                return false;
            }
            #endregion

            #region check topology file
            // An existing topology file is always required, whatever the other options are.
            if (!File.Exists(cboTopologyFile.Text))
            {
                ShowMsgBoxInputMissingError(this.grpTopologyFile.Text);
                tabParameters.SelectedTab = this.tabPoints;
                cboTopologyFile.Focus();
                return false;
            }
            #endregion

            #region check file of instrument correction
            // Each correction file is required only when any entry other than the first is chosen
            // in its combo box. The inner tab pages are selected before the outer tab, so the
            // right page is already showing when the outer tab switches.
            if (cboAdjTypeCorrInstr.SelectedIndex > 0 && !File.Exists(cboCorrFileInstr.Text))
            {
                ShowMsgBoxInputMissingError(this.grpInstrFile.Text);
                tabParamCorr.SelectedTab = this.tabCorrInstr;
                tabParamConfig.SelectedTab = this.tabCorrLeveling;
                tabParameters.SelectedTab = this.tabConfig;
                cboCorrFileInstr.Focus();
                return false;
            }
            #endregion

            #region check file of level pole calibration
            if (cboAdjTypeCorrLevelPole.SelectedIndex > 0 && !File.Exists(cboCalibrFileLevelPoles.Text))
            {
                ShowMsgBoxInputMissingError(this.grpLevelPoleFile.Text);
                tabParamCorr.SelectedTab = this.tabCalibrLevelPoles;
                tabParamConfig.SelectedTab = this.tabCorrLeveling;
                tabParameters.SelectedTab = this.tabConfig;
                cboCalibrFileLevelPoles.Focus();
                return false;
            }
            #endregion

            #region check file of measurement selection
            if (cboAdjTypeSel.SelectedIndex > 0 && !File.Exists(cboMeasSelFile.Text))
            {
                ShowMsgBoxInputMissingError(this.grpMeasSelFile.Text);
                tabParamCorr.SelectedTab = this.tabMeasSel;
                tabParamConfig.SelectedTab = this.tabCorrLeveling;
                tabParameters.SelectedTab = this.tabConfig;
                cboMeasSelFile.Focus();
                return false;
            }
            #endregion

            return true;
        }

        /// <summary>
        /// The colons are trimmed from the end of the whole translated message after the name is
        /// inserted, so a trailing colon on the label text is dropped. Literal "\n" sequences from
        /// the translation become real line breaks.
        /// </summary>
        private void ShowMsgBoxInputMissingError(string parameterName)
        {
            Output.ShowMessageBox(this,
                MainWindowBase.TranslateTextUI(this._parent, "para_msgInputMissingError").Replace("{NAME}", parameterName).TrimEnd(':').Replace("\\n", "\n"),
                MainWindowBase.TranslateTextUI(this._parent, "main_msgInputError").Replace("{NAME}", this._parent.GetTransformer().ToString()),
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }

        #endregion

        #region private points grid methods
        /// <summary>
        /// Rebuilds the points grid to a single header row with fixed columns and per-column
        /// editors and views. It may then load rows: from a newly parsed topology file when
        /// loadTopologyFile is true and parsing succeeds, or from listControlPoints when
        /// loadTopologyFile is false and the list is non-empty. If loadTopologyFile is true but
        /// parsing fails, no rows are loaded and the file state tag is left unchanged.
        /// </summary>
        private void InitGridPoints(bool loadTopologyFile, bool usedByFilterOption, List<LnausSettings.LnausAdjustment.AdjSettings.VerticalControlPoints> listControlPoints)
        {
            GridBase grid = this.gridPoints;
            bool controlPointsGiven = listControlPoints != null && listControlPoints.Count > 0;

            grid.PreviousScroll = -1;
            grid.SuspendLayout();
            grid.CustomScrollPosition = new System.Drawing.Point(0, 0);
            grid.ResetText();
            grid.Redim(1, 1);
            grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            grid.AutoStretchColumnsToFitWidth = true;
            grid.ClipboardMode = SourceGrid.ClipboardMode.Paste;
            grid.ClipboardUseOnlyActivePosition = false;
            // The handler is attached again on every rebuild.
            grid.Selection.SelectionChanged += new SourceGrid.RangeRegionChangedEventHandler(GetSelectionChangedEventHandler(grid).Invoke);

            SourceGrid.Cells.Controllers.ToolTipText toolTipController = new SourceGrid.Cells.Controllers.ToolTipText();
            grid.Controller.AddController(new KeyEvent(grid));
            ColumnHeaderClickEvent columnHeaderClickController = new ColumnHeaderClickEvent(grid, GetCallbackMethod_SelectionChanged());

            // The column count comes from the length of the header array. The first two columns
            // stay fixed while scrolling horizontally.
            grid.ColumnsCount = colHeadersPoints.GetLength(0);
            grid.FixedColumns = 2;
            grid.FixedRows = 1;
            grid.Rows.Clear();
            grid.Rows.Insert(0);
            grid[0, 0] = new SourceGrid.Cells.RowHeader(null);
            grid[0, 0].AddController(columnHeaderClickController);

            // Grid column 0 is a narrow, unlabeled row-header column whose width is not
            // auto-sized.
            colHeadersPoints[0] = new SourceGrid.Cells.ColumnHeader("");
            colHeadersPoints[0].AutomaticSortEnabled = false;
            grid.Columns[0].Width = 13;
            grid.Columns[0].AutoSizeMode = SourceGrid.AutoSizeMode.None;
            grid.Columns[1].AutoSizeMode = SourceGrid.AutoSizeMode.None;

            // The loop index col is one less than the grid column it configures. So case 0 sets up
            // grid column 1 and case 6 sets up grid column 7, matching the value columns filled in
            // LoadPointsGridLine.
            for (int col = 0; col < grid.ColumnsCount - 1; ++col)
            {
                colHeadersPoints[col + 1] = new SourceGrid.Cells.ColumnHeader();
                colHeadersPoints[col + 1].AddController(columnHeaderClickController);
                colHeadersPoints[col + 1].AddController(toolTipController);

                SourceGrid.Cells.Editors.EditorBase editor = null;
                SourceGrid.Cells.Editors.TextBox textEditor;
                SourceGrid.Cells.Editors.TextBoxNumeric numericEditor;
                SourceGrid.Cells.Views.ViewBase view = new SourceGrid.Cells.Views.Cell();
                DevAge.ComponentModel.Converter.NumberTypeConverter numberConverter = new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(double));
                // This format shows numbers with five decimals, for example 412.3 displays as
                // 412.30000.
                numberConverter.Format = "0." + new string('0', 5);

                switch (col)
                {
                    case 0:
                        textEditor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
                        textEditor.Control.MaxLength = 4;
                        textEditor.Control.ReadOnly = true;
                        editor = textEditor;
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        grid.Columns[col + 1].MinimalWidth = width1stColumn;
                        grid.Columns[col + 1].Width = 50;
                        break;
                    // Grid column 2 uses a checkbox view for the fixed-point flag.
                    // LoadPointsGridLine also places a checkbox cell in that column.
                    case 1:
                        textEditor = new SourceGrid.Cells.Editors.TextBox(typeof(bool));
                        textEditor.Control.ReadOnly = true;
                        editor = textEditor;
                        view = new SourceGrid.Cells.Views.CheckBox();
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        grid.Columns[col + 1].MinimalWidth = 50;
                        grid.Columns[col + 1].Width = 80;
                        break;
                    case 2:
                        textEditor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
                        textEditor.Control.MaxLength = 4;
                        textEditor.Control.ReadOnly = true;
                        editor = textEditor;
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
                        grid.Columns[col + 1].MinimalWidth = minimalWidthCheckBoxCell;
                        grid.Columns[col + 1].Width = 80;
                        break;
                    case 3:
                        textEditor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
                        textEditor.Control.MaxLength = 4;
                        textEditor.Control.ReadOnly = true;
                        editor = textEditor;
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
                        grid.Columns[col + 1].MinimalWidth = minimalWidthCheckBoxCell;
                        grid.Columns[col + 1].Width = 80;
                        break;
                    case 4:
                        textEditor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
                        textEditor.Control.MaxLength = 3;
                        textEditor.Control.ReadOnly = true;
                        editor = textEditor;
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
                        grid.Columns[col + 1].MinimalWidth = minimalWidthCheckBoxCell;
                        grid.Columns[col + 1].Width = 80;
                        break;
                    case 5:
                        textEditor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
                        textEditor.Control.MaxLength = 4;
                        textEditor.Control.ReadOnly = true;
                        editor = textEditor;
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
                        grid.Columns[col + 1].MinimalWidth = minimalWidthCheckBoxCell;
                        grid.Columns[col + 1].Width = maximalWidthCheckBoxCell;
                        break;
                    // Grid column 7, the altitude, is the only column whose editor is not
                    // read-only. It accepts doubles of up to 10 characters, shown with the
                    // five-decimal format.
                    case 6:
                        numericEditor = new SourceGrid.Cells.Editors.TextBoxNumeric(typeof(double));
                        numericEditor.Control.MaxLength = 10;
                        numericEditor.Control.ReadOnly = false;
                        numericEditor.TypeConverter = numberConverter;
                        editor = numericEditor;
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
                        grid.Columns[col + 1].MinimalWidth = maximalWidthCheckBoxCell;
                        grid.Columns[col + 1].Width = 150;
                        break;
                }

                // These editor and view templates are shared by every row added later. Each row
                // clones the view but uses the editor instance directly.
                cellEditorsPoints[col + 1] = editor;
                cellViewsPoints[col + 1] = view;

                SourceGrid.Cells.Views.Cell headerView = new SourceGrid.Cells.Views.ColumnHeader();
                headerView.TextAlignment = view.TextAlignment;
                colHeadersPoints[col + 1].View = headerView;
                colHeadersPoints[col + 1].AutomaticSortEnabled = false;
            }

            // Header captions come from the translated text under the "para_colGridPoints" key.
            GridEventController.SetGridColHeader(grid, ref colHeadersPoints, this._parent, "para_colGridPoints");

            SourceGrid.Cells.Views.Cell rowHeaderView = new SourceGrid.Cells.Views.RowHeader();
            rowHeaderView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            cellViewsPoints[0] = rowHeaderView;

            grid.ResumeLayout();
            grid.Refresh();

            // The window is resized only when rows are about to be loaded.
            if (loadTopologyFile || controlPointsGiven)
            {
                ResizeParamWindows();
            }
            // Lets pending window messages, such as the repaint and resize, run before a possibly
            // long load.
            Application.DoEvents();

            if (loadTopologyFile && ParseTopologyFile())
            {
                LoadPointsGridLine(grid, null, usedByFilterOption);
                cboTopologyFile.Tag = FileState.Refreshed;
                return;
            }
            if (!loadTopologyFile && controlPointsGiven)
            {
                LoadPointsGridLine(grid, listControlPoints, usedByFilterOption);
                cboTopologyFile.Tag = FileState.Refreshed;
            }
        }

        /// <summary>
        /// Rebuilds the grid with the filter applied and no given list, loading from the topology
        /// file only when asked to.
        /// </summary>
        private void InitGridPoints(bool loadTopologyFile = false)
        {
            InitGridPoints(loadTopologyFile, true, null);
        }

        private void InitGridPoints(bool loadTopologyFile, bool usedByFilterOption)
        {
            InitGridPoints(loadTopologyFile, usedByFilterOption, null);
        }

        /// <summary>
        /// Never loads the topology file. It fills the grid from the given list when that list is
        /// non-empty.
        /// </summary>
        private void InitGridPoints(bool usedByFilterOption, List<LnausSettings.LnausAdjustment.AdjSettings.VerticalControlPoints> listControlPoints)
        {
            InitGridPoints(false, usedByFilterOption, listControlPoints);
        }

        /// <summary>
        /// Fills the grid from the given list with no filtering, so every point is shown.
        /// </summary>
        private void InitGridPoints(List<LnausSettings.LnausAdjustment.AdjSettings.VerticalControlPoints> listControlPoints)
        {
            InitGridPoints(false, false, listControlPoints);
        }

        /// <summary>
        /// Adds one row per point that passes the filter and then refreshes the count label. Points
        /// come from listControlPoints when it is non-empty, otherwise from the settings. The loop
        /// bound is always the settings count.
        /// </summary>
        private void LoadPointsGridLine(SourceGrid.Grid grid, List<LnausSettings.LnausAdjustment.AdjSettings.VerticalControlPoints> listControlPoints, bool usedByFilterOption)
        {
            RowHeaderClickEvent rowHeaderClickController = new RowHeaderClickEvent(grid, GetCallbackMethod_SelectionChanged());
            CellClickEvent cellClickController = new CellClickEvent(grid, GetCallbackMethod_SelectionChanged());
            SourceGrid.Cells.Controllers.ToolTipText toolTipController = new SourceGrid.Cells.Controllers.ToolTipText();

            for (int j = 0; j < _adjustmentSettings.ControlPoints.Count; ++j)
            {
                // With one fixed row this equals Rows.Count, so each row is appended at the end.
                // For example, with only the header row present, Rows.Count is 1 and the new row
                // goes to index 1.
                int row = grid.Rows.Count - grid.FixedRows + 1;
                LnausSettings.LnausAdjustment.AdjSettings.VerticalControlPoints point = null;

                try
                {
                    if (listControlPoints != null && listControlPoints.Count > 0)
                    {
                        point = listControlPoints[j];
                    }
                    else
                    {
                        point = _adjustmentSettings.ControlPoints[j];
                    }
                }
                catch (Exception ex)
                {
                    Output.WriteWarning(true, "getter for object LnausSettings.AdjustmentSettings failed: " + ex.Message, ex.StackTrace);
                }

                bool isTempPoint = point.Sign == "T0V" || point.Sign == "T0H";
                bool isFixedPoint = point.FixedPoint;

                // Without the filter every point is shown. With it, points flagged IsZweig are
                // hidden. When "selected points" is checked, only fixed points are shown.
                // Temporary points, whose sign is T0V or T0H, are shown only when "include
                // temporary points" is checked.
                if (!usedByFilterOption
                    || !point.IsZweig && (!chkSelectedPts.Checked || isFixedPoint) && (chkInclTempPts.Checked || !isTempPoint))
                {
                    grid.Rows.Insert(row);

                    for (int col = 0; col < grid.ColumnsCount; ++col)
                    {
                        if (col == 2)
                        {
                            grid[row, col] = new SourceGrid.Cells.CheckBox();
                        }
                        else
                        {
                            grid[row, col] = new SourceGrid.Cells.Cell();
                        }
                        grid[row, col].Editor = cellEditorsPoints[col];

                        // For text cells past column 0, editing is enabled only when the shared
                        // editor's text box is not read-only, which in practice leaves only the
                        // altitude column editable.
                        if (grid[row, col].GetType() != typeof(SourceGrid.Cells.CheckBox) && col > 0)
                        {
                            grid[row, col].Editor.EnableEdit = !((SourceGrid.Cells.Editors.TextBox)grid[row, col].Editor).Control.ReadOnly;
                        }
                        if (col >= grid.FixedColumns)
                        {
                            grid[row, col].Editor.AllowNull = false;
                        }

                        // Clicks on the two fixed columns act as row-header clicks. Clicks on the
                        // other columns are handled as cell clicks.
                        if (col < grid.FixedColumns)
                        {
                            grid[row, col].AddController(rowHeaderClickController);
                        }
                        else
                        {
                            grid[row, col].AddController(cellClickController);
                        }
                        if (col >= grid.FixedColumns)
                        {
                            grid[row, col].AddController(toolTipController);
                        }

                        // The shared view template is recolored for each cell and then cloned, so
                        // every cell keeps its own color. A fixed point shows yellow whether or
                        // not it is temporary; otherwise temporary points show white and the rest
                        // gray.
                        if (isTempPoint)
                        {
                            cellViewsPoints[col].BackColor = Color.White;
                        }
                        else
                        {
                            cellViewsPoints[col].BackColor = Color.Gray;
                        }
                        if (isFixedPoint)
                        {
                            cellViewsPoints[col].BackColor = Color.Yellow;
                        }
                        grid[row, col].View = (SourceGrid.Cells.Views.ViewBase)cellViewsPoints[col].Clone();
                    }

                    try
                    {
                        grid[row, 1].Value = point.LineId;
                        grid[row, 2].Value = point.FixedPoint;
                        grid[row, 3].Value = point.Nbident;
                        // Column 4 holds Nbident and Number joined by one space. SetControlPoints
                        // depends on this form to recover Number.
                        grid[row, 4].Value = point.Nbident + " " + point.Number;
                        grid[row, 5].Value = point.Sign;
                        grid[row, 6].Value = point.Description;
                        grid[row, 7].Value = point.Altitude;
                    }
                    catch (Exception ex)
                    {
                        // A failure while filling values stops the whole load, not only this row,
                        // and the rows added so far remain.
                        Output.WriteWarning(_debug, ex.Message, ex.StackTrace);
                        break;
                    }
                }
            }
            UpdatePointsCount(grid);
        }

        /// <summary>
        /// Reloads the points grid from the topology file. Fixed points are kept only when the grid
        /// has rows and its state tag reads Modified.
        /// </summary>
        private void LoadPointsFromFile(string filename, bool showMsg)
        {
            Grid grid = this.gridPoints;
            bool keepFixedPoints = true;

            if (grid.IsEmpty() || cboTopologyFile.Tag.ToString() != FileState.Modified.ToString())
            {
                keepFixedPoints = false;
            }

            this.Cursor = Cursors.WaitCursor;

            List<string[]> fixedPoints = null;
            if (keepFixedPoints)
            {
                // The fixed points have to be captured before ParseTopologyFile replaces the
                // settings' control points.
                fixedPoints = GetControlPoints();
            }

            if (keepFixedPoints)
            {
                ParseTopologyFile();
                UpdateSettingsControlPoints(fixedPoints, false);
                // This overload filters rows and takes them from the settings list; it does not
                // parse the file a second time.
                InitGridPoints(true, _adjustmentSettings.ControlPoints);
            }
            else
            {
                InitGridPoints(true);
            }

            this.Cursor = Cursors.Default;
            this.ShowMsgNumberOfImportedData<CtxtMnuPointsGridAdapter>(this.ctxtMnuPointsGridFixedPts, "para_msgPointsLoadSuccess", showMsg);

            // A reload that kept fixed points stays Modified, overriding the Refreshed state set
            // while the grid was rebuilt. A plain reload ends as Refreshed.
            if (keepFixedPoints)
            {
                cboTopologyFile.Tag = FileState.Modified;
                return;
            }
            cboTopologyFile.Tag = FileState.Refreshed;
        }

        private bool DataControlPointsExists()
        {
            return _adjustmentSettings != null && _adjustmentSettings.ControlPoints != null && _adjustmentSettings.ControlPoints.Count > 0;
        }

        /// <summary>
        /// Returns one pair of strings per fixed point: a "Nbident_Number" key and the altitude
        /// formatted with the current culture. On error it logs and returns what it has collected
        /// so far.
        /// </summary>
        private List<string[]> GetControlPoints()
        {
            List<string[]> fixedPoints = new List<string[]>();
            List<string> pointEntry = new List<string>();

            try
            {
                List<LnausSettings.LnausAdjustment.AdjSettings.VerticalControlPoints> controlPoints = _adjustmentSettings.ControlPoints;
                for (int j = 0; j < controlPoints.Count; ++j)
                {
                    if (controlPoints[j].FixedPoint)
                    {
                        pointEntry.Add(controlPoints[j].Nbident + "_" + controlPoints[j].Number);
                        pointEntry.Add(controlPoints[j].Altitude.ToString());
                        // ToArray copies the entries, so the scratch list can be cleared and
                        // reused for the next point.
                        fixedPoints.Add(pointEntry.ToArray());
                        pointEntry.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                Output.WriteError(true, ex.Message, ex.StackTrace);
            }
            return fixedPoints;
        }

        /// <summary>
        /// Takes the third word from the end of the whitespace-split count label as the number of
        /// fixed points. int.Parse throws if that word is not an integer, so it relies on the
        /// label's current wording.
        /// </summary>
        private int GetFixedPointsCount()
        {
            string[] words = lblPointsCount.Text.Split();
            return int.Parse(words[words.Length - 3]);
        }

        /// <summary>
        /// Applies the saved fixed points to the settings' control points by matching
        /// "Nbident_Number" keys. Altitudes are parsed with the current culture, the same culture
        /// that GetControlPoints used to format them. An empty list changes nothing, even when
        /// resetOtherPoints is true.
        /// </summary>
        private void UpdateSettingsControlPoints(List<string[]> fixedPoints, bool resetOtherPoints)
        {
            List<string> pointNames = new List<string>();
            List<LnausSettings.LnausAdjustment.AdjSettings.VerticalControlPoints> controlPoints = _adjustmentSettings.ControlPoints;

            if (fixedPoints.Count > 0)
            {
                try
                {
                    for (int j = 0; j < fixedPoints.Count; ++j)
                    {
                        pointNames.Add(fixedPoints[j][0]);
                    }
                    for (int k = 0; k < controlPoints.Count; ++k)
                    {
                        string point = controlPoints[k].Nbident + "_" + controlPoints[k].Number;
                        if (pointNames.Contains(point))
                        {
                            // If a key appears more than once in fixedPoints, the first occurrence
                            // wins.
                            int index = pointNames.FindIndex(x => x == point);
                            controlPoints[k].Altitude = double.Parse(fixedPoints[index][1]);
                            controlPoints[k].FixedPoint = true;
                        }
                        else if (resetOtherPoints)
                        {
                            controlPoints[k].Altitude = 0d;
                            controlPoints[k].FixedPoint = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Output.WriteError(true, ex.Message, ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Does the same matching as UpdateSettingsControlPoints but on the grid's rows. Each
        /// change goes through the value-changed handler, so anything that handler keeps in step
        /// with column 7 is updated too.
        /// </summary>
        private void SetControlPoints(List<string[]> fixedPoints, bool resetOtherPoints)
        {
            SourceGrid.Grid grid = this.gridPoints;
            List<string> pointNames = new List<string>();

            if (fixedPoints.Count > 0)
            {
                try
                {
                    for (int j = 0; j < fixedPoints.Count; ++j)
                    {
                        pointNames.Add(fixedPoints[j][0]);
                    }
                    for (int row = grid.FixedRows; row < grid.Rows.Count; ++row)
                    {
                        // Rebuilds the key from the Nbident column and the combined column. For
                        // example, "AB" and "AB 123" give Substring(3) = "123", so the key is
                        // "AB_123".
                        string point = (string)grid[row, 3].Value + "_" + ((string)grid[row, 4].Value).Substring(((string)grid[row, 3].Value).Length + 1);
                        if (pointNames.Contains(point))
                        {
                            int index = pointNames.FindIndex(x => x == point);
                            grid[row, 7].Value = double.Parse(fixedPoints[index][1]);
                            // The handler is called by hand because setting Value in code does not
                            // go through the cell editor.
                            GridPoints_OnValueChanged(grid, new SourceGrid.Position(row, 7), false);
                        }
                        else if (resetOtherPoints)
                        {
                            grid[row, 7].Value = 0;
                            GridPoints_OnValueChanged(grid, new SourceGrid.Position(row, 7), false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Output.WriteError(true, ex.Message, ex.StackTrace);
                }
            }
        }
        #endregion
    }
}
