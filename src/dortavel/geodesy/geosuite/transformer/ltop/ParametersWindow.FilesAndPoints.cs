using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.fileeditor.SpecialParsers;
using static dortavel.geodesy.fileeditor.SpecialParsers.MeasuresFile;
using SourceGrid;
using Color = System.Drawing.Color;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
    /// <summary>
    /// The coordinates file, the fixed and new points, the measures files and their used groups.
    /// </summary>
    public partial class ParametersWindow
    {
        #region Files

        /// <summary>
        /// Offers the given coordinates files in the coordinates file box (nothing is loaded).
        /// </summary>
        internal void SetCoordinatesFiles(string[] files)
        {
            cboCoordinateFile.Enabled = false;
            cboCoordinateFile.Items.Clear();
            if (files != null)
                cboCoordinateFile.Items.AddRange(files);
            cboCoordinateFile.Enabled = true;
        }

        /// <summary>
        /// Reads the measures files: their stations, GNSS sessions and fictive azimuths, and the
        /// groups and sessions they use. No file gives null, which turns the group checks off.
        /// </summary>
        internal void SetMeasuresFiles(string[] files)
        {
            _measuresFiles = (files == null || files.Length == 0) ? null : files;
            int count = (_measuresFiles == null) ? 0 : _measuresFiles.Length;
            _measuresEpochs = new List<EpochDefinition>[count];
            _measuresStations = new List<TerrestrialStation>[count];
            _measuresSessions = new List<GnssSession>[count];
            _measuresFictiveAzimuths.Clear();
            for (int i = 0; i < count; i++)
                ParseMeasureFile(i);
            AnalyzeUsedObsGroups();
        }

        /// <summary>
        /// Parses one measures file with the LTOP_ME template. A file that can't be read gives
        /// empty lists. Azimuths (AZ, AP) whose standard deviation is "F" are the fictive ones.
        /// </summary>
        private void ParseMeasureFile(int fileIndex)
        {
            List<EpochDefinition> epochs = new List<EpochDefinition>();
            List<TerrestrialStation> stations = new List<TerrestrialStation>();
            List<GnssSession> sessions = new List<GnssSession>();
            try
            {
                FileFormat format = new FileFormat();
                format.ReadFromTemplate(Path.Combine(Templates.GetTemplatesDir(), "ltop.xml"), "LTOP_ME", MainForm.LangCulture);
                FileManager fileMan = new FileManager(ref format, CultureInfo.CurrentCulture.NumberFormat);
                fileMan.ReadFile(_measuresFiles[fileIndex], MainForm.LangCulture);
                new MeasuresFile().ParseFile(ref fileMan, out epochs, out stations, out sessions);
            }
            catch (Exception ex)
            {
                Output.WriteWarning(true, ex.Message, ex.StackTrace);
            }
            _measuresEpochs[fileIndex] = epochs;
            _measuresStations[fileIndex] = stations;
            _measuresSessions[fileIndex] = sessions;

            foreach (TerrestrialStation station in stations)
                foreach (TerrestrialMeasure measure in station.Measures)
                    if ((measure.ObsType == "AZ" || measure.ObsType == "AP") && measure.StdDev != null && measure.StdDev.ToString() == "F")
                        _measuresFictiveAzimuths.Add(new object[] { fileIndex, station, measure });
        }

        /// <summary>
        /// Collects the direction (RI, RA), azimuth (AZ, AP) and distance groups and the GNSS
        /// sessions the measures use, and greys the groups no measure uses. A distance without a
        /// group of its own takes the distances group of its station.
        /// </summary>
        private void AnalyzeUsedObsGroups()
        {
            if (_measuresFiles == null)
            {
                _measuresUsedDirGroups = _measuresUsedAziGroups = _measuresUsedDistGroups = _measuresUsedGnssSessionNames = null;
                return;
            }
            _measuresUsedDirGroups = new List<string>();
            _measuresUsedAziGroups = new List<string>();
            _measuresUsedDistGroups = new List<string>();
            _measuresUsedGnssSessionNames = new List<string>();
            foreach (List<TerrestrialStation> stations in _measuresStations.Where(s => s != null))
            {
                foreach (TerrestrialStation station in stations)
                {
                    foreach (TerrestrialMeasure measure in station.Measures)
                    {
                        string group = (measure.Group == null) ? "" : measure.Group.ToString().Trim();
                        switch (measure.ObsType)
                        {
                            case "RI":
                            case "RA":
                                AddName(_measuresUsedDirGroups, group);
                                break;
                            case "AZ":
                            case "AP":
                                AddName(_measuresUsedAziGroups, group);
                                break;
                            case "DS":
                            case "DP":
                            case "DB":
                            case "DW":
                                AddName(_measuresUsedDistGroups, group != "" || station.GenGroup == null ? group : station.GenGroup.ToString().Trim());
                                break;
                        }
                    }
                }
            }
            foreach (List<GnssSession> sessions in _measuresSessions.Where(s => s != null))
                foreach (GnssSession session in sessions)
                    if (session.Name != null && !session.Name.StartsWith("\r"))
                        AddName(_measuresUsedGnssSessionNames, session.Name.Trim());

            HightlightUsedDirGroups(_measuresUsedDirGroups);
            HightlightUsedAziGroups(_measuresUsedAziGroups);
            HightlightUsedDistGroups(_measuresUsedDistGroups);
            btnGnssImportMes.Enabled = _measuresUsedGnssSessionNames.Count > 0;
        }

        private static void AddName(List<string> names, string name)
        {
            if (name != "" && !names.Contains(name))
                names.Add(name);
        }

        private void HightlightUsedDirGroups(List<string> listGroups)
        {
            HighlightUsedGroups(gridGroupsDir, listGroups);
        }

        private void HightlightUsedAziGroups(List<string> listGroups)
        {
            HighlightUsedGroups(gridGroupsAzi, listGroups);
        }

        private void HightlightUsedDistGroups(List<string> listGroups)
        {
            HighlightUsedGroups(gridGroupsDist, listGroups);
        }

        /// <summary>
        /// Shows the rows of the groups the measures use in white and the others in grey; without
        /// measures (null list) every row stays white.
        /// </summary>
        private static void HighlightUsedGroups(Grid grid, List<string> usedGroups)
        {
            for (int row = 1; row < grid.RowsCount; row++)
            {
                bool used = usedGroups == null || (grid[row, 1].Value != null && usedGroups.Contains(grid[row, 1].Value.ToString().Trim()));
                for (int col = 1; col < grid.ColumnsCount; col++)
                    grid[row, col].View.BackColor = used ? Color.White : Color.Gray;
            }
            grid.Refresh();
        }

        #endregion

        #region Coordinates file and points

        /// <summary>
        /// Reads the points of a coordinates file with the file processor.
        /// </summary>
        /// <returns>false if the file gives no point</returns>
        internal static bool ReadCoordinatesFile(string filename, ref List<DataExtractor> extractors, ref FileProcessor fileProcessor)
        {
            try
            {
                extractors = new List<DataExtractor>();
                extractors.Add(new DataExtractor(3));
                fileProcessor = new FileProcessor("KooFile_Input", filename, null, ref extractors, int.MaxValue, null, null, MainForm.LangCulture, true);
                fileProcessor.Run();
                return extractors[0].ExtractionOrder.Count > 0;
            }
            catch (Exception ex)
            {
                Output.WriteWarning(true, ex.Message, ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Fills the points grid from a coordinates file. Points already listed keep their fixed
        /// (control) flags; a new point is fixed where it has coordinates but no measure. A point
        /// without planimetry (height) can't be fixed in planimetry (altimetry).
        /// </summary>
        private void LoadPointsFromFile(string filename, bool showMsg)
        {
            string title = grpCoordFile.Text;
            List<DataExtractor> extractors = null;
            FileProcessor fileProcessor = null;
            if (filename == null || filename.Trim() == "" || !File.Exists(filename))
            {
                if (showMsg)
                    MessageBox.Show(this, MainForm.LangResx.GetString("para_msgPointsFileMissing", MainForm.LangCulture).Replace("{FILE}", filename), title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            if (!ReadCoordinatesFile(filename, ref extractors, ref fileProcessor))
            {
                this.Cursor = Cursors.Default;
                if (showMsg)
                    MessageBox.Show(this, MainForm.LangResx.GetString("para_msgPointsLoadError", MainForm.LangCulture).Replace("{FILE}", filename), title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            List<string> controlPla = GetControlPoints(2).ToList();
            List<string> controlAlt = GetControlPoints(3).ToList();
            List<string> listed = new List<string>();
            for (int row = 1; row < gridPoints.RowsCount; row++)
                listed.Add(gridPoints[row, 1].Value.ToString());

            _coordinatesFileFormat = fileProcessor.FileFormat;
            _coordinates = extractors[0].ExtractionOrder.Select(id => (Point)extractors[0].ExtractedPoints[id]).Where(p => p != null && p.Id != null).ToList();
            // The free ellipsoid entry of the reference systems exists for LTOP_EL files only.
            if (cboRefSys.Items.Contains(MainForm.LangResx.GetString("para_cboRefSysOther", MainForm.LangCulture)) != (_coordinatesFileFormat.Name == "LTOP_EL"))
                InitRefSysList();

            List<string> namesPla = new List<string>();
            List<string> namesAlt = new List<string>();
            gridPoints.SuspendLayout();
            InitPointsGrid();
            gridPoints.RowsCount = _coordinates.Count + 1;
            for (int i = 0; i < _coordinates.Count; i++)
            {
                string name = _coordinates[i].Id.ToString().TrimEnd();
                Dimension dim = _coordinates[i].GetDimension();
                bool hasPla = dim == Dimension.Position_2D || dim == Dimension.PositionAndHeight_3D;
                bool hasAlt = dim == Dimension.Height_1D || dim == Dimension.PositionAndHeight_3D;
                bool[] measured = IsPointMeasured(name);
                bool pla = hasPla && (listed.Contains(name) ? controlPla.Contains(name) : !measured[0]);
                bool alt = hasAlt && (listed.Contains(name) ? controlAlt.Contains(name) : !measured[1]);
                LoadPointsGridLine(i + 1, new object[] { name, pla, alt });
                if (hasPla) namesPla.Add(name); else gridPoints[i + 1, 2].Editor = cellEditorPointReadOnly;
                if (hasAlt) namesAlt.Add(name); else gridPoints[i + 1, 3].Editor = cellEditorPointReadOnly;
            }
            gridPoints.ResumeLayout();
            _previousScrollPoints = -1;
            btnPointsReload.Enabled = ctxtMnuSuppPtsReload.Enabled = radFundPtCog.Enabled = true;

            // The fixed points of a free adjustment are chosen among the points of the file.
            SetItemsKeepText(cboFreeFixedPtPla, namesPla);
            SetItemsKeepText(cboFreeAziPt, namesPla);
            SetItemsKeepText(cboFreeFixedPtAlt, namesAlt);

            this.Cursor = Cursors.Default;
            UpdateSupportPointsCount();
            if (showMsg)
                MessageBox.Show(this, MainForm.LangResx.GetString("para_msgPointsLoadSuccess", MainForm.LangCulture).Replace("{NUMBER}", _coordinates.Count.ToString()), title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private static void SetItemsKeepText(System.Windows.Forms.ComboBox box, List<string> items)
        {
            string text = box.Text;
            box.Items.Clear();
            box.Items.AddRange(items.ToArray());
            box.Text = text;
        }

        /// <summary>
        /// Names of the points fixed (checked) in the given column: 2 = planimetry, 3 = altimetry.
        /// </summary>
        private string[] GetControlPoints(int column)
        {
            List<string> names = new List<string>();
            for (int row = 1; row < gridPoints.RowsCount; row++)
                if (gridPoints[row, column].Value is bool && (bool)gridPoints[row, column].Value)
                    names.Add(gridPoints[row, 1].Value.ToString());
            return names.ToArray();
        }

        /// <summary>
        /// Fixes the given points in a column (2 = planimetry, 3 = altimetry); with resetOtherPoints
        /// the other points become new points. While the column is off (no adjustment of that
        /// component) the flag is kept aside until it is switched on again.
        /// </summary>
        private void SetControlPoints(string[] pointNames, int column, bool resetOtherPoints)
        {
            List<string> names = (pointNames == null) ? new List<string>() : pointNames.Select(n => n.TrimEnd()).ToList();
            for (int row = 1; row < gridPoints.RowsCount; row++)
            {
                if (gridPoints[row, column].Editor == cellEditorPointReadOnly)
                    continue;
                bool isControl = names.Contains(gridPoints[row, 1].Value.ToString().TrimEnd());
                if (!isControl && !resetOtherPoints)
                    continue;
                if (cellEditorsPoints[column].EnableEdit)
                    gridPoints[row, column].Value = isControl;
                else
                    ((SourceGrid.Cells.CheckBox)gridPoints[row, column]).Tag = isControl;
            }
        }

        /// <summary>
        /// Switches a check column of the points grid on or off; an off column shows no fixed point
        /// and keeps the flags aside.
        /// </summary>
        private void EnablePointsColumn(int column, bool enable)
        {
            if (cellEditorsPoints[column] == null || cellEditorsPoints[column].EnableEdit == enable)
                return;
            cellEditorsPoints[column].EnableEdit = enable;
            cellViewsPoints[column].BackColor = enable ? Color.White : Color.Gray;
            for (int row = 1; row < gridPoints.RowsCount; row++)
            {
                SourceGrid.Cells.CheckBox cell = (SourceGrid.Cells.CheckBox)gridPoints[row, column];
                if (cell.Editor == cellEditorPointReadOnly)
                    continue;
                if (enable && cell.Tag is bool)
                {
                    cell.Value = (bool)cell.Tag;
                    cell.Tag = null;
                }
                else if (!enable)
                {
                    cell.Tag = cell.Value;
                    cell.Value = false;
                }
            }
            gridPoints.Refresh();
            UpdateSupportPointsCount();
        }

        private void btnCoordinateFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog od = new OpenFileDialog();
            try
            {
                od.InitialDirectory = Path.GetDirectoryName(cboCoordinateFile.Text);
                od.FileName = Path.GetFileName(cboCoordinateFile.Text);
            }
            catch (Exception)
            { }
            od.Title = MainForm.LangResx.GetString("para_msgOpenCoordFile", MainForm.LangCulture);
            od.Filter = MainForm.LangResx.GetString("para_msgOpenCoordFileFilter", MainForm.LangCulture);
            od.RestoreDirectory = false;
            od.Multiselect = false;
            if (od.ShowDialog(this) == DialogResult.OK)
                cboCoordinateFile.Text = od.FileName;
        }

        /// <summary>
        /// A typed path (not one of the listed files, which SelectedIndexChanged loads) is loaded
        /// as soon as it names an existing file.
        /// </summary>
        private void cboCoordinateFile_TextChanged(object sender, EventArgs e)
        {
            if (cboCoordinateFile.Enabled && cboCoordinateFile.SelectedIndex == -1 && File.Exists(cboCoordinateFile.Text))
                LoadPointsFromFile(cboCoordinateFile.Text, false);
        }

        private void btnSupportPts_Click(object sender, EventArgs e)
        {
            ctxtMnuSuppPts.Show(btnPoints, new System.Drawing.Point(0, btnPoints.Height));
        }

        private void ctxtMnuSuppPtsReload_Click(object sender, EventArgs e)
        {
            if (gridPoints.RowsCount > 1 && MessageBox.Show(this, MainForm.LangResx.GetString("para_msgReplacePoints", MainForm.LangCulture), ctxtMnuSuppPtsReload.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return;
            LoadPointsFromFile(cboCoordinateFile.Text, true);
        }

        private void ctxtMnuSuppPtsCopy_Click(object sender, EventArgs e)
        {
            DataObject dataObj = new DataObject();
            dataObj.SetData("GeoSuite\\LTOP", this);
            // Name and the two flags of every row, headers included, tab separated
            StringBuilder strBuf = new StringBuilder();
            for (int row = 0; row < gridPoints.RowsCount; row++)
            {
                for (int col = 1; col < gridPoints.ColumnsCount; col++)
                {
                    strBuf.Append(gridPoints[row, col]);
                    if (col < gridPoints.ColumnsCount - 1)
                        strBuf.Append('\t');
                }
                if (row < gridPoints.RowsCount - 1)
                    strBuf.Append("\r\n");
            }
            dataObj.SetData(typeof(string), strBuf.ToString());
            Clipboard.SetDataObject(dataObj);
        }

        /// <summary>
        /// Inverts the state of the first editable point for all points, in each column on.
        /// </summary>
        private void ctxtMnuSuppPtsCheckAll_Click(object sender, EventArgs e)
        {
            List<SourceGrid.Position> positions = new List<SourceGrid.Position>();
            for (int row = 1; row < gridPoints.RowsCount; row++)
                for (int col = 2; col <= 3; col++)
                    positions.Add(new SourceGrid.Position(row, col));
            CheckPoints(positions);
        }

        /// <summary>
        /// Inverts the state of the first selected point for all the selected points.
        /// </summary>
        private void ctxtMnuSuppPtsCheck_Click(object sender, EventArgs e)
        {
            CheckPoints(gridPoints.Selection.GetSelectionRegion().GetCellsPositions().Where(p => p.Row > 0 && p.Column >= 2).ToList());
        }

        /// <summary>
        /// Sets the editable check cells of each column to the inverse of the column's first one;
        /// a point without measures of that component stays fixed.
        /// </summary>
        private void CheckPoints(List<SourceGrid.Position> positions)
        {
            gridPoints.SuspendLayout();
            for (int col = 2; col <= 3; col++)
            {
                List<SourceGrid.Position> cells = positions.Where(p => p.Column == col && gridPoints[p].Editor.EnableEdit && gridPoints[p].Editor != cellEditorPointReadOnly).ToList();
                if (cells.Count == 0)
                    continue;
                bool setChecked = !(bool)gridPoints[cells[0]].Value;
                List<string> notMeasured = new List<string>();
                foreach (SourceGrid.Position p in cells)
                {
                    string name = gridPoints[p.Row, 1].Value.ToString();
                    if (!setChecked && _measuresFiles != null && !IsPointMeasured(name)[col - 2])
                        notMeasured.Add(name);
                    else
                        gridPoints[p].Value = setChecked;
                }
                if (notMeasured.Count > 0)
                    MessageBox.Show(this, MainForm.LangResx.GetString(col == 2 ? "para_msgNoMeasPlaAtPoint" : "para_msgNoMeasAltAtPoint", MainForm.LangCulture).Replace("{NAME}", string.Join(", ", notMeasured)), grpPoints.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            gridPoints.ResumeLayout();
            gridPoints.Refresh();
            UpdateSupportPointsCount();
        }

        private void ctxtMnuSuppPtsDelAll_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, MainForm.LangResx.GetString("para_msgClearPoints", MainForm.LangCulture), ctxtMnuSuppPtsDelAll.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                InitPointsGrid();
                UpdateSupportPointsCount();
                _previousScrollPoints = -1;
            }
        }

        private void ctxtMnuSuppPtsSortAsc_Click(object sender, EventArgs e)
        {
            SortPoints(true);
        }

        private void ctxtMnuSuppPtsSortDesc_Click(object sender, EventArgs e)
        {
            SortPoints(false);
        }

        /// <summary>
        /// Sorts the selected rows by the first selected column; the line numbers stay.
        /// </summary>
        private void SortPoints(bool ascending)
        {
            try
            {
                RangeRegion region = gridPoints.Selection.GetSelectionRegion();
                List<int> columns = new List<int>(region.GetColumnsIndex());
                List<int> rows = new List<int>(region.GetRowsIndex());
                rows.Remove(0);
                gridPoints.SortRangeRows(new Range(rows[0], 1, rows[rows.Count - 1], gridPoints.ColumnsCount - 1), Math.Max(columns[0], 1), ascending, new MultiColumnsComparer(new int[0]));
                gridPoints.Refresh();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes one entered value into every selected check cell.
        /// </summary>
        private void ctxtMnuSuppPtsEdit_Click(object sender, EventArgs e)
        {
            List<SourceGrid.Position> cells = gridPoints.Selection.GetSelectionRegion().GetCellsPositions().Where(p => p.Row > 0 && p.Column >= 2 && gridPoints[p].Editor.EnableEdit).ToList();
            if (cells.Count == 0)
                return;
            InputBox inputBox = new InputBox(MainForm.LangResx.GetString("inpu_btnOk", MainForm.LangCulture), MainForm.LangResx.GetString("inpu_btnCancel", MainForm.LangCulture));
            if (inputBox.ShowDialog(MainForm.LangResx.GetString("para_msgPointsEdit", MainForm.LangCulture).Replace("\\n", "\n"),
                                    ctxtMnuSuppPtsEdit.Text.TrimEnd('.'),
                                    gridPoints[cells[0]].Editor.ValueToString(gridPoints[cells[0]].Value),
                                    false,
                                    false) == DialogResult.OK)
            {
                try
                {
                    object value = gridPoints[cells[0]].Editor.ObjectToValue(inputBox.InputText);
                    foreach (SourceGrid.Position p in cells)
                        gridPoints[p].Value = value;
                }
                catch (Exception)
                { }
                UpdateSupportPointsCount();
            }
        }

        #endregion

        #region Survey and adjustment types

        private void cboSurveyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The parameters stay locked until a survey type is chosen; the choice is the default
            // of the next new dataset. Azimuth reduction and vertical deviations belong to the
            // national survey and the special application.
            int surveyType = cboSurveyType.SelectedIndex;
            panLocked.Visible = surveyType < 0;
            tabParameters.Enabled = tabStoch.Enabled = surveyType >= 0;
            lblSurveyTypeInfo.Text = MainForm.LangResx.GetString("para_lblSurveyTypeInfo" + (surveyType < 0 ? "" : surveyType.ToString()), MainForm.LangCulture);
            chkAziRed.Enabled = chkVertDevGeoid.Enabled = surveyType == (int)LtopSettings.SurveyType.NationalSurvey || surveyType == (int)LtopSettings.SurveyType.SpecialApplication;
            if (!chkAziRed.Enabled)
                chkAziRed.Checked = chkVertDevGeoid.Checked = false;
            Properties.Settings.Default.LastSurveyType = cboSurveyType.SelectedIndex;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Points can be fixed in planimetry only from the free adjustment on, and are weighted
        /// observations (of the given standard deviation) for "fixed points as observations"; the
        /// free adjustment definition shows for a free adjustment.
        /// </summary>
        private void cboAdjTypePla_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnablePointsColumn(2, cboAdjTypePla.SelectedIndex > 1);
            lblStdDevCoordPla.Enabled = txtStdDevCoordPla.Enabled = cboAdjTypePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.FixedPointsAsObs;
            UpdateFreeAdjustment(sender, e);
        }

        private void cboAdjTypeAlt_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnablePointsColumn(3, cboAdjTypeAlt.SelectedIndex > 1);
            lblStdDevCoordAlt.Enabled = txtStdDevCoordAlt.Enabled = cboAdjTypeAlt.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.FixedPointsAsObs;
            UpdateFreeAdjustment(sender, e);
        }

        private void UpdateFreeAdjustment(object sender, EventArgs e)
        {
            grpAdjFreeDef.Visible = cboAdjTypePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.Free ||
                                    cboAdjTypeAlt.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.Free;
            chkAdjFreeMesGen_CheckedChanged(sender, e);
        }

        private void chkRobustPla_CheckedChanged(object sender, EventArgs e)
        {
            txtRobustPla.Enabled = chkRobustPla.Checked;
        }

        private void chkRobustAlt_CheckedChanged(object sender, EventArgs e)
        {
            txtRobustAlt.Enabled = chkRobustAlt.Checked;
        }

        #endregion

        /// <summary>
        /// Shows a saved dataset that may not be changed: every input is off, only Cancel (and
        /// export) remain.
        /// </summary>
        internal void SetReadOnly()
        {
            txtDataset.ReadOnly = true;
            txtDataset.Text += " (" + MainForm.LangResx.GetString("para_msgReadonly", MainForm.LangCulture) + ")";
            cboSurveyType.Enabled = false;
            foreach (TabPage page in tabParameters.TabPages)
                foreach (Control control in page.Controls)
                    control.Enabled = false;
            btnReset.Visible = false;
            btnImport.Visible = false;
            btnOk.Visible = false;
        }
    }
}
