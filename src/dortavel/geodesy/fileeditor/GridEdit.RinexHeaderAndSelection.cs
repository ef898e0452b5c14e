/*
 * Extends the grid editor control with four things: a dialog-driven edit of RINEX observation
 * headers, export of point coordinates transformed to LV03 metres, selection and focus handling,
 * and cut and copy to the clipboard. The header edit reads attributes of several header line types
 * through _fileMan into a RinexSettings object and shows RinexEditorWindow. It can save a backup
 * copy of the file, then writes the returned values back to the file lines and reloads their grid
 * rows. Coordinate methods take the first point of a line's geometry and pass it through
 * ReframeTransformer, choosing the input frame from the line content type or the geometry's
 * coordinate type. Selection methods translate between file line indices and grid rows with
 * GetGridRowFromFileLine and GetFileLineFromGridRow. CopyToClipboard keeps copies of the selected
 * file lines in _copiedLines and puts a format marker and tab-separated text on the clipboard;
 * CutToClipboard calls it and then removes rows or clears cells.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

using SourceGrid;

using dortavel.geodesy.drawing;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.fileeditor.SpecialParsers;
using RangeInner = SourceGrid.Range;
using Point = dortavel.geodesy.geosuite.transformer.Point;

namespace dortavel.geodesy.fileeditor
{
    public partial class GridEdit : UserControl
    {
        #region page specific customization code /replace - copy - search -rinex edit

        /// <summary>
        /// Returns true only when header values were written back to the grid and file; returns
        /// false for any other file format, on dialog cancel, and when nothing changed and no label
        /// rename is pending. backupFile receives the path of the backup copy, or null when none
        /// was made. editNextFile mirrors the dialog's "edit next" checkbox. linesNumberChanged is
        /// set when the 2 cm comment line was added or removed, so the caller knows the line count
        /// differs.
        /// </summary>
        public bool EditRinexObsDataHeader(out string backupFile, out bool editNextFile, out bool linesNumberChanged)
        {
            // The out parameters are set before any early return, so every exit path leaves them
            // defined.
            backupFile = null;
            editNextFile = false;
            linesNumberChanged = false;

            // Only format names of the form "RINEX_…_Obs_Data" are handled; for every other format
            // the method falls through to return false.
            if (_fileFmt.Name.StartsWith("RINEX_") && _fileFmt.Name.EndsWith("_Obs_Data"))
            {
                #region set variables and find attributes and lines
                bool renameRunByDate = false;

                int[] pgmRunbyDateLines = FindLineType("PgmRunbyDate", true);
                int[] observerLines = FindLineType("Observer", true);
                int[] markerNameLines = FindLineType("MarkerName", true);
                int[] receiverLines = FindLineType("Receiver", true);
                int[] antennaNumLines = FindLineType("AntennaNum", true);
                int[] antennaDeltaHenLines = FindLineType("AntennaDeltaHen", true);
                int[] commentLines = FindLineType("Comment", false);
                // 0 serves as the "no 2 cm note found" marker; the checks further down compare
                // this value with 0 to decide whether to add or remove the note.
                int antenna2cmCommentLine = 0;

                #region set Settings values
                RinexSettings iSettings = new RinexSettings();
                // Values are read into the dialog settings only when exactly one line of a type
                // exists. With zero or several such lines the RinexSettings defaults are shown
                // instead. The write-back further down still targets the first line whenever at
                // least one exists.
                if (pgmRunbyDateLines.Length == 1)
                {
                    object agencyValue = _fileMan.GetAttribute(pgmRunbyDateLines[0], "Agency");
                    if (agencyValue != null)
                        iSettings.RunBy = agencyValue.ToString();
                    object descrValue = _fileMan.GetAttribute(pgmRunbyDateLines[0], "HeaderLabel");
                    // A label that begins with a leading space is rewritten without it right away.
                    // renameRunByDate then forces the method to go on even if the user changes
                    // nothing, so the corrected label is not lost.
                    if (descrValue != null && descrValue.ToString().StartsWith(" PGM / RUN BY / DATE"))
                    {
                        _fileMan.SetAttribute(pgmRunbyDateLines[0], "HeaderLabel", "PGM / RUN BY / DATE");
                        renameRunByDate = true;
                    }

                }
                if (observerLines.Length == 1)
                {
                    object observerValue = _fileMan.GetAttribute(observerLines[0], "Observer");
                    if (observerValue != null)
                        iSettings.Observer = observerValue.ToString();

                    object agencyValue = _fileMan.GetAttribute(observerLines[0], "Agency");
                    if (agencyValue != null)
                        iSettings.Agency = agencyValue.ToString();
                }
                if (markerNameLines.Length == 1)
                {
                    object markerNameValue = _fileMan.GetAttribute(markerNameLines[0], "Name");
                    if (markerNameValue != null)
                        iSettings.MarkerName = markerNameValue.ToString();
                }
                if (receiverLines.Length == 1)
                {
                    object receiverNumValue = _fileMan.GetAttribute(receiverLines[0], "Num");
                    if (receiverNumValue != null)
                        iSettings.ReceiverNumber = receiverNumValue.ToString();
                    object receiverTypeValue = _fileMan.GetAttribute(receiverLines[0], "Type");
                    if (receiverTypeValue != null)
                        iSettings.ReceiverType = receiverTypeValue.ToString();
                }
                if (antennaNumLines.Length == 1)
                {
                    object numValue = _fileMan.GetAttribute(antennaNumLines[0], "Num");
                    if (numValue != null)
                        iSettings.AntennaNumber = numValue.ToString();
                    object descrValue = _fileMan.GetAttribute(antennaNumLines[0], "Type");
                    if (descrValue != null)
                        iSettings.AntennaType = descrValue.ToString();
                }
                if (antennaDeltaHenLines.Length == 1)
                {
                    // The casts unbox the stored values, so these attributes must hold boxed
                    // doubles; any other stored type throws InvalidCastException.
                    object heightValue = _fileMan.GetAttribute(antennaDeltaHenLines[0], "H");
                    if (heightValue != null)
                        iSettings.AntennaHeight = (double)heightValue;
                    object excEVValue = _fileMan.GetAttribute(antennaDeltaHenLines[0], "X");
                    if (excEVValue != null)
                        iSettings.AntennaExcEast = (double)excEVValue;
                    object excNVValue = _fileMan.GetAttribute(antennaDeltaHenLines[0], "Y");
                    if (excNVValue != null)
                        iSettings.AntennaExcNorth = (double)excNVValue;
                }
                if (commentLines.Length != 0)
                {
                    for (int i = 0; i < commentLines.Length; i++)
                    {
                        object commentValue = _fileMan.GetAttribute(commentLines[i], "Comment");
                        // Only the first comment that matches this text exactly is taken. The
                        // dialog then shows the height without the 2 cm correction: a file height
                        // of 1.52 becomes 1.50. The same amount is added back when writing,
                        // because 1.50 + 0.02 gives 1.52 again.
                        if (commentValue != null && commentValue.ToString().CompareTo("NOTE: THE ABOVE HEIGHT OFFSET IS CORRECTED BY 0.02 M") == 0)
                        {
                            iSettings.AntennaHeightAdd2cm = true;
                            iSettings.AntennaHeight -= 0.02;
                            antenna2cmCommentLine = commentLines[i];
                            break;
                        }
                    }
                }
                #endregion

                // The dialog is created in the control's culture and filled with the file path and
                // the settings read above.
                RinexEditorWindow frm = new RinexEditorWindow(_culture);
                frm.SetSettingsToGui(_fileMan.Path, iSettings);

                RinexSettings oSettings;

                // The dialog is shown again only when a requested backup could not be written.
                // Cancel and unchanged settings both leave the method, and every other case breaks
                // out of the loop with oSettings set.
                do
                {
                    if (frm.ShowDialog() != DialogResult.OK)
                    {
                        frm.Dispose();
                        return false;
                    }

                    oSettings = frm.GetSettingsFromGui();
                    editNextFile = frm.chkEditNext.Checked;

                    // RinexSettings.Equals decides whether anything changed. With no change and no
                    // pending label rename the grid is left untouched.
                    if (!renameRunByDate && oSettings.Equals(iSettings))
                    {
                        frm.Dispose();
                        return false;
                    }

                    if (frm.chkSaveBak.Checked)
                    {
                        // The backup name is the file path plus ".bak". If that name exists,
                        // "name.1.bak", "name.2.bak" and so on are tried in the same directory
                        // until a free name is found. For example, if "a.obs.bak" exists, the next
                        // name tried is "a.obs.1.bak".
                        string newFile = _fileMan.Path + ".bak";
                        int count = 1;
                        int errorCount = 0;
                        bool backupSaved = false;
                        // A failed copy raises errorCount. The loop runs while errorCount is at
                        // most 3, so it makes at most four copy attempts before giving up.
                        while (!backupSaved && errorCount <= 3)
                        {
                            while (File.Exists(newFile))
                            {
                                newFile = Path.GetDirectoryName(_fileMan.Path) + Path.DirectorySeparatorChar + Path.GetFileName(_fileMan.Path) + "." + count + ".bak";
                                count += 1;
                            }
                            try
                            {
                                File.Copy(_fileMan.Path, newFile, true);
                                backupFile = newFile;
                                backupSaved = true;
                            }
                            catch (Exception)
                            {
                                errorCount += 1;
                                count++;
                            }
                        }
                        if (!backupSaved)
                        {
                            // After the warning, continue goes back to the top of the loop and
                            // shows the dialog again, so the user can retry or untick the backup
                            // option.
                            frm.DialogResult = DialogResult.None;
                            MessageBox.Show(LangResx.GetString("rine_msgBakSaveError", _culture), LangResx.GetString("rine_chkSaveBak", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            continue;
                        }
                    }
                    break;
                }
                while (true);

                // The grid may be read-only. It is made editable for the write-back and switched
                // back to read-only at the end only if it was read-only before.
                bool refreshGrid = !grid.EnableEdit;
                SetReadOnly(false);

                // Each block writes to the first line of its type and then reloads that grid row,
                // so the displayed cells match the file attributes.
                if (pgmRunbyDateLines.Length != 0)
                {
                    _fileMan.SetAttribute(pgmRunbyDateLines[0], "Agency", oSettings.RunBy);
                    LoadLine(GetGridRowFromFileLine(pgmRunbyDateLines[0]), false);
                }
                if (observerLines.Length != 0)
                {
                    _fileMan.SetAttribute(observerLines[0], "Observer", oSettings.Observer);
                    _fileMan.SetAttribute(observerLines[0], "Agency", oSettings.Agency);
                    LoadLine(GetGridRowFromFileLine(observerLines[0]), false);
                }
                if (markerNameLines.Length != 0)
                {
                    _fileMan.SetAttribute(markerNameLines[0], "Name", oSettings.MarkerName);
                    LoadLine(GetGridRowFromFileLine(markerNameLines[0]), false);
                }
                if (receiverLines.Length != 0)
                {
                    _fileMan.SetAttribute(receiverLines[0], "Num", oSettings.ReceiverNumber);
                    _fileMan.SetAttribute(receiverLines[0], "Type", oSettings.ReceiverType);
                    LoadLine(GetGridRowFromFileLine(receiverLines[0]), false);
                }
                if (antennaNumLines.Length != 0)
                {
                    _fileMan.SetAttribute(antennaNumLines[0], "Num", oSettings.AntennaNumber);
                    _fileMan.SetAttribute(antennaNumLines[0], "Type", oSettings.AntennaType);
                    LoadLine(GetGridRowFromFileLine(antennaNumLines[0]), false);
                }
                if (antennaDeltaHenLines.Length != 0)
                {
                    // The 2 cm subtracted for display is added back here when the correction is
                    // still wanted. Otherwise the height from the dialog is stored as entered.
                    if (oSettings.AntennaHeightAdd2cm)
                        _fileMan.SetAttribute(antennaDeltaHenLines[0], "H", oSettings.AntennaHeight + 0.02);
                    else
                        _fileMan.SetAttribute(antennaDeltaHenLines[0], "H", oSettings.AntennaHeight);
                    _fileMan.SetAttribute(antennaDeltaHenLines[0], "X", oSettings.AntennaExcEast);
                    _fileMan.SetAttribute(antennaDeltaHenLines[0], "Y", oSettings.AntennaExcNorth);
                    LoadLine(GetGridRowFromFileLine(antennaDeltaHenLines[0]), false);
                }
                // The note line is removed when the correction was switched off. It is inserted at
                // the grid row of the antenna delta line when the correction was switched on and
                // no note existed before.
                if (antenna2cmCommentLine > 0 && !oSettings.AntennaHeightAdd2cm)
                {
                    RemoveLine(GetGridRowFromFileLine(antenna2cmCommentLine), true);
                    linesNumberChanged = true;
                }
                else if (antenna2cmCommentLine == 0 && oSettings.AntennaHeightAdd2cm)
                {
                    // A failure while building or inserting the note only shows a warning. The
                    // other values have already been written, so the method still returns true.
                    try
                    {
                        FileLineType lt = _fileFmt.GetLineTypeByName("Comment");
                        FileLine l = new FileLine(ref lt);
                        l.SetAttributeByName("Comment", "NOTE: THE ABOVE HEIGHT OFFSET IS CORRECTED BY 0.02 M");
                        int rowIndex = GetGridRowFromFileLine(antennaDeltaHenLines[0]);
                        InsertLine(rowIndex, l, true, false);
                        linesNumberChanged = true;
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(LangResx.GetString("rine_msgWriteAdd2cmError", _culture), LangResx.GetString("rine_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                // Repaints the grid after the row reloads and restores read-only mode if it was
                // set on entry.
                grid.Refresh();
                if (refreshGrid)
                    SetReadOnly(true);
                frm.Dispose();
                return true;
                #endregion
            }

            return false;
        }

        #endregion

        #region public cross file coordinates
        /// <summary>
        /// Returns an empty array unless the file format is a coordinate file. Each line with a
        /// geometry adds at most one point: the first point of that geometry, transformed to LV03
        /// metres and named by the line's Ident attribute. Lines whose frame cannot be determined
        /// or whose transformation fails are skipped without notice.
        /// </summary>
        public Point[] GetCoordinates()
        {
            List<Point> points = new List<Point>();
            if (_fileFmt.FileType == FileType.Coordinates)
            {
                for (int i = 0; i < _fileMan.Lines.Count; i++)
                {
                    FileLine fileLine = _fileMan.Lines[i];
                    Geometry g = _fileMan.GetGeometry(i);
                    if (g != null)
                    {
                        Point[] pts = g.GetPoints();
                        Point p = null;
                        try
                        {
                            if (pts != null && pts.Length > 0)
                            {
                                p = pts[0];
                                ReframeSettings s = new ReframeSettings();
                                // The line content type fixes the input frame for the known
                                // coordinate layouts. Any other layout has its frame guessed from
                                // the easting and northing values, and an exception there drops
                                // the line through the catch below.
                                switch (fileLine.Type.ContentType)
                                {
                                    case FileLineType.LineContentType.Coord3D:
                                        s.InputPlaFrame = ReframeSettings.PlanimetricFrame.WGS84;
                                        break;
                                    case FileLineType.LineContentType.CoordED:
                                        s.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_D;
                                        break;
                                    case FileLineType.LineContentType.CoordEM:
                                        s.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_DM;
                                        break;
                                    case FileLineType.LineContentType.CoordEL:
                                        s.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_DMS;
                                        break;
                                    case FileLineType.LineContentType.CoordEN:
                                        s.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_G;
                                        break;
                                    default:
                                        s.InputPlaFrame = ReframeTransformer.DetectPlanimetricFrame(p.E, p.N);
                                        break;
                                }
                                s.OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M;

                                ReframeTransformer rt = new ReframeTransformer(s);
                                Point localPt = null;
                                rt.Execute(p, 0, true, out localPt);

                                // A null result is turned into an exception so that the
                                // surrounding catch drops this line, the same way as any other
                                // failure.
                                if (localPt == null)
                                    throw new Exception();
                                points.Add(new Point(fileLine.GetAttributeByKey(KeyAttribute.Ident, false), localPt.E, localPt.N, localPt.H));
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }
            return points.ToArray();
        }
        #endregion

        #region Public ToString

        /// <summary>
        /// Replaces the whole text of the given box with the text form of the file manager's
        /// content.
        /// </summary>
        public void ToString(ref RichTextBox richTextBox) {
            richTextBox.Text = _fileMan.ToString();
        }
        #endregion public ToString

        #region GridEdit load and disposed events

        /// <summary>
        /// Docks the grid to fill the control.
        /// </summary>
        private void GridEdit_Load(object sender, EventArgs e)
        {
            grid.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Removes the view of the parent form from the CAD Control.
        /// </summary>
        private void GridEdit_Disposed(object sender, EventArgs e)
        {
            // Removes the parent form's view from the CAD control only when both a CAD control and
            // a file manager exist.
            if (_cadControl != null && _fileMan != null)
                _cadControl.RemoveView(ParentForm, true);
        }

        #endregion

        #region Get/Set selection

        /// <summary>
        /// The returned event arguments are built from the grid's current selection, in the same
        /// way SetSelection builds them when raising its event.
        /// </summary>
        public SelectionEventArgs GetSelection()
        {
            return new SelectionEventArgs(grid);
        }

        /// <summary>
        /// Set the selected lines in the grid. The lines indices refer to the FileLines and not to the grid rows.
        /// </summary>
        /// <param name="lines">Collectio of lines to be selected</param>
        /// <param name="selectAllColumns">If set to true, all columns are selected, otherwise only the 'Ident' column 
        /// will be set</param>
        /// <param name="resetSelection">Resets the selection before selecting the specified lines</param>
        /// <param name="raiseSelChange">If set true, will raise a SelectionChanged event after the selection 
        /// has been set. Otherwise it is suppressed</param>
        public void SetSelection(int[] lines, bool selectAllColumns, bool resetSelection, bool raiseSelChange)
        {
            // The flag holds !raiseSelChange while the selection is built and the explicit
            // OnSelectionChanged call runs. It is cleared afterwards in every case, so later
            // selection changes are not blocked.
            blockSelectionChangeEvent = !raiseSelChange;
            grid.SuspendLayout();
            if (resetSelection)
                ResetSelection();
            if (lines != null && lines.Length != 0)
            {
                // The Ident column is looked up once from the first line and used for every line
                // in the array.
                int col = GetGridColumnFromFileAttr(lines[0], KeyAttribute.Ident);
                foreach (int l in lines)
                {
                    if (selectAllColumns)
                        grid.Selection.SelectRow(GetGridRowFromFileLine(l), true);
                    else
                        grid.Selection.SelectCell(new Position(GetGridRowFromFileLine(l), col), true);
                }
                // Focuses the first selected cell without scrolling, and only when there were
                // lines to select.
                grid.Selection.FocusFirstCell(false);
            }
            OnSelectionChanged(new SelectionEventArgs(grid));
            blockSelectionChangeEvent = false;
            grid.ResumeLayout();
        }

        /// <summary>
        /// Set the selected line in the grid. The line index refer to the FileLine based collection and not to the Grid
        /// </summary>
        /// <param name="line">FileLine based index of the line to be selected</param>
        /// <param name="attrDescr">The FileAttribute description</param>
        /// <param name="resetSelection">Resets the selection</param>
        /// <param name="raiseSelChange">If set true, will raise the SelectionChanged event after setting the selection,
        /// otherwise it is suppressed.</param>
        public void SetSelection(int line, string attrDescr, bool resetSelection, bool raiseSelChange)
        {
            blockSelectionChangeEvent = !raiseSelChange;
            grid.SuspendLayout();
            if (resetSelection)
                ResetSelection();
            // attrDescr is the attribute description. It is resolved to a grid column for this
            // file line, and the matching grid row is found from the file line index.
            int col = GetGridColumnFromFileAttr(line, attrDescr);
            grid.Selection.SelectCell(new Position(GetGridRowFromFileLine(line), col), true);
            grid.Selection.FocusFirstCell(false);
            OnSelectionChanged(new SelectionEventArgs(grid));
            blockSelectionChangeEvent = false;
            grid.ResumeLayout();
        }

        /// <summary>
        /// Set the selected lines in the grid. The lines indices refer to the grid rows.
        /// </summary>
        internal void SetSelection(RangeRegion selection, bool select)
        {
            // Clears the current selection, then applies each range of the region with the given
            // select flag; all indices here are grid rows and columns.
            grid.Selection.ResetSelection(false);
            foreach (RangeInner range in selection)
                grid.Selection.SelectRange(range, select);
        }

        /// <summary>
        /// gridRow is a grid row; a result of -1 from GetFileLineFromGridRow means the row has no
        /// file line, and nothing is changed. With oldValueToTag the previous cell value is kept in
        /// the cell Tag, where GetCellTag can read it. The grid cell is set before the file
        /// attribute, and any exception is swallowed.
        /// </summary>
        public void SetRowAttribute(int gridRow, string attrName, object attrValue, bool oldValueToTag)
        {
            int line = GetFileLineFromGridRow(gridRow);
            if (line > -1)
            {
                try
                {
                    string attrDescr = _fileMan.GetAttributeDescr(line, attrName);
                    int col = GetGridColumnFromFileAttr(line, attrDescr);
                    if (oldValueToTag)
                        grid[gridRow, col].Tag = grid[gridRow, col].Value;
                    grid[gridRow, col].Value = attrValue;
                    _fileMan.SetAttribute(line, attrName, attrValue);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Returns two screen points: the cell's top-left and bottom-right corners. Both are taken
        /// from the absolute row and column extents and converted with PointToScreen.
        /// </summary>
        public System.Drawing.Point[] GetCellLocation(int row, int col)
        {
            System.Drawing.Point pTL = new System.Drawing.Point(this.grid.Columns.GetAbsoluteLeft(col), this.grid.Rows.GetAbsoluteTop(row));
            System.Drawing.Point pBR = new System.Drawing.Point(this.grid.Columns.GetAbsoluteRight(col), this.grid.Rows.GetAbsoluteBottom(row));
            
            pTL = grid.PointToScreen(pTL);
            pBR = grid.PointToScreen(pBR);
            return new System.Drawing.Point[] { pTL, pBR };
        }

        /// <summary>
        /// A position outside the grid, or one without a cell, returns null instead of throwing.
        /// </summary>
        public object GetCellValue(int row, int col)
        {
            if (row > grid.RowsCount - 1 || row < 0 || col > grid.ColumnsCount - 1 || col < 0 || grid[row, col] == null)
                return null;
            else
                return grid[row, col].Value;
        }

        /// <summary>
        /// Applies the same bounds check as GetCellValue, but returns the cell Tag, which
        /// SetRowAttribute fills with the previous value.
        /// </summary>
        public object GetCellTag(int row, int col)
        {
            if (row > grid.RowsCount - 1 || row < 0 || col > grid.ColumnsCount - 1 || col < 0 || grid[row, col] == null)
                return null;
            else
                return grid[row, col].Tag;
        }

        #endregion

        #region CAD Related Functions and Properties

        private dortavel.geodesy.geosuite.transformer.Geometry GetFocusedGeometry()
        {
            int row = grid.Selection.ActivePosition.Row;
            // Without an active cell (row -1) there is no geometry. Header rows inside the fixed
            // area have no file line, so they give none either. Column 1 is used to recognise
            // such a header row; a row with an empty column 1 is left to GetFileLineFromGridRow.
            if (row < 0 || row < grid.FixedRows && grid[row,1]?.GetType() == typeof(SourceGrid.Cells.ColumnHeader))
                return null;
            // Any other row is mapped to its file line, and the file manager returns that line's
            // geometry.
            int line = GetFileLineFromGridRow(row);
            return _fileMan.GetGeometry(line);
        }
        /// <summary>
        /// Uses the same active-row checks as GetFocusedGeometry, but returns the drawing entities
        /// of the focused file line.
        /// </summary>
        private DrawEntity[] GetFocusedDrawEntities()
        {
            int row = grid.Selection.ActivePosition.Row;
            if (row < 0 || row < grid.FixedRows && grid[row, 1]?.GetType() == typeof(SourceGrid.Cells.ColumnHeader))
                return null;
            int line = GetFileLineFromGridRow(row);
            return _fileMan.GetDrawingEntites(line);
        }

        /// <summary>
        /// Return the easting and northing of the first point of the focused geometry, 
        /// transformed to the output planimetric frame where needed
        /// </summary>
        public double[] GetFocusedCoordinates()
        {
            // Geocentric coordinates and unknown coordinate types are returned untransformed, with
            // as many values as the point gives. Projected and geographic points return only
            // easting and northing in LV03 metres.
            Geometry geo = GetFocusedGeometry();
            if (geo != null && geo.CoordinatesType != CoordinatesType.Undefined)
            {
                Point[] pts = geo.GetPoints();
                if (pts == null || pts.Length == 0)
                    return null;
                double[] coord = pts[0].GetCoordinates();
                if (coord != null)
                {
                    switch (geo.CoordinatesType)
                    {
                        case CoordinatesType.Geocentric:
                            return coord;
                        case CoordinatesType.Projected:
                            ReframeSettings s = new ReframeSettings();
                            // Projected coordinates in metres are LV03 or LV95, told apart by their
                            // values; any other unit keeps the ReframeSettings default. Values in no
                            // known frame give no coordinates, as GetCoordinates drops such a line.
                            if (geo.Unit == Unit.Meter)
                            {
                                try { s.InputPlaFrame = ReframeTransformer.DetectPlanimetricFrame(coord[0], coord[1]); }
                                catch (Exception) { return null; }
                            }
                            s.OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M;
                            ReframeTransformer rt = new ReframeTransformer(s);
                            Point local = null;
                            // The point is built from three values, so coord must hold at least
                            // three entries for projected input.
                            rt.Execute(new Point(coord[0],coord[1],coord[2]),0,true,out local);
                            s = null;
                            return new double[] {local.E, local.N};
                        case CoordinatesType.Geographic:
                            // Geographic coordinates are always read as WGS84 in decimal degrees
                            // and transformed to LV03 metres.
                            ReframeTransformer rtg = new ReframeTransformer(new ReframeSettings() { InputPlaFrame = ReframeSettings.PlanimetricFrame.WGS84_D, OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M });
                            Point lg = null;
                            rtg.Execute(new Point(coord[0],coord[1],coord[2]),0,true, out lg);
                            return new double[]{lg.E, lg.N};
                        default:
                            return coord;
                    }                    
                }
                return null;
            }
            return null;
        }
        
        #endregion

        #region Focus and Selection handling

        /// <summary>
        /// Reports the focus state of the inner grid, because the control itself does not take
        /// keyboard focus while the grid holds it.
        /// </summary>
        public override bool Focused
        {
            get { return grid.Focused; }
        }

        /// <summary>
        /// Focus and show the given cell, where row and col are grid based. A row of -1 focuses the first row after
        /// the fixed rows, a col of -1 the first 'real' column. Values beyond the grid are set to the last row/column.
        /// </summary>
        internal void FocusCell(int row, int col)
        {
            // set bounds to focus or show filechars line
            if (row == -1)
                row = grid.FixedRows;
            else if (row > grid.RowsCount - 1)
                row = grid.RowsCount - 1;
            // Column 0 is not used as a target; -1 maps to column 1. Example: FocusCell(500, -1)
            // on a grid with 120 rows focuses row 119, column 1.
            if (col == -1)
                col = 1;
            else if (col > grid.ColumnsCount - 1)
                col = grid.ColumnsCount - 1;
            // Errors from showing or focusing the cell are ignored, so the call never throws.
            try
            {
                Position pos = new Position(row, col);
                grid.ShowCell(pos, false);
                grid.Selection.Focus(pos, false);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Clears every selected cell in the grid.
        /// </summary>
        public void ResetSelection()
        {
            grid.Selection.ResetSelection(false);
        }

        /// <summary>
        /// Set the selected lines in the grid. The lines indices refer to the grid rows.
        /// </summary>
        internal void SelectCells(PositionCollection cells, bool select)
        {
            // Replaces the selection with the given grid positions and focuses the first selected
            // cell.
            grid.Selection.ResetSelection(false);
            foreach (Position pgs in cells)
                grid.Selection.SelectCell(pgs, select);
            grid.Selection.FocusFirstCell(false);
        }

        /// <summary>
        /// Set the selected lines in the grid. The lines indices refer to the grid rows.
        /// </summary>
        internal void SelectRange(RangeInner range, bool select)
        {
            // Adds or removes the range without clearing the existing selection first.
            grid.Selection.SelectRange(range, select);
        }

        #endregion

        #region Cut, Copy, Paste, Remove, Insert

        /// <summary>
        /// Copies the selection to clipboard. If whole rows are selected, these rows are removed, otherwise
        /// the editable cells of the selection which allow empty values are emptied.
        /// </summary>
        public void CutToClipboard()
        {
            // The selected column indices are read before CopyToClipboard runs, because that call
            // may deselect hidden columns.
            int[] selectedCols = grid.Selection.GetSelectionRegion().GetColumnsIndex();
            // If CopyToClipboard throws, for example a SelectionCopyException on a non-rectangular
            // selection, nothing is removed or cleared.
            CopyToClipboard();
            PositionCollection pc = grid.Selection.GetSelectionRegion().GetCellsPositions();
            // If column 0 is selected and the selection covers every column, whole rows are
            // selected and are removed. Otherwise only cells that are editable and nullable are
            // cleared, and all other cells keep their values. The columns are read before
            // CopyToClipboard deselects the hidden ones.
            if (selectedCols[0] == 0 && selectedCols.Length == grid.ColumnsCount)
            {
                // The selected grid rows are removed as whole lines, and the method returns
                // without clearing cells.
                RemoveRows(grid.Selection.GetSelectionRegion().GetRowsIndex());
                return;
            }
            // Opens a group in _history sized to the number of selected positions before the cells
            // are cleared one by one.
            _history.StartGroup(pc.Count);
            foreach (Position p in pc)
            {
                // Header cells and cells without an editor, or whose editor is read-only or
                // rejects null, keep their values.
                if (grid[p.Row, p.Column] != null && grid[p.Row, p.Column].GetType() != typeof(SourceGrid.Cells.RowHeader)
                    && grid[p.Row, p.Column].GetType() != typeof(SourceGrid.Cells.ColumnHeader)
                    && grid[p.Row,p.Column].Editor != null && grid[p.Row,p.Column].Editor.EnableEdit
                    && grid[p.Row, p.Column].Editor.AllowNull)
                {
                    grid[p.Row, p.Column].Value = null;
                }
            }
        }

        /// <summary>
        /// Copies the selected Cells/Rows (All Columns of one or more rows) to the CLipboard, if the selected cells 
        /// are 'multiple selected', a SelectionCopyException is thrown.
        /// </summary>
        public void CopyToClipboard()
        {            
            int nRows = 0;
            int nCols = 0;
            try
            {
                // Hidden columns are removed from the selection, so they do not take part in the
                // rectangle check or the copied text. Any exception while doing so is ignored.
                for (int i = 0; i < grid.ColumnsCount; i++)
                {
                    if (!grid.Columns[i].Visible && grid.Selection.GetSelectionRegion().ContainsColumn(i))
                        grid.Selection.SelectColumn(i, false);
                }
            }
            catch (Exception) { }
            // Rows and columns are sorted, so the text grid below follows grid order. The method
            // needs at least one selected cell; an empty selection makes r[0] throw.
            RangeRegion rr = grid.Selection.GetSelectionRegion();
            int[] r = rr.GetRowsIndex();
            int[] c = rr.GetColumnsIndex();
            Array.Sort(r);
            Array.Sort(c);
            nRows = r.Length;
            int rStart = r[0];
            int rEnd = r[nRows - 1];
            nCols = c.Length;
            int cStart = c[0];
            int cEnd = c[nCols - 1];

            #region select multiple selection check
            // Every pairing of a selected row with a selected column must be selected. For
            // example, cells (2,1) and (3,2) give rows {2,3} and columns {1,2}. Cell (2,2) is not
            // selected, so the copy is refused.
            for (int i = 0; i < nRows; i++)
            {
                for (int j = 0; j < nCols; j++)
                {
                    if (!grid.Selection.IsSelectedCell(new Position(r[i], c[j])))
                    {
                        throw new SelectionCopyException("Unable to copy multiple selection!");
                    }

                }
            }
            #endregion

            // _copiedLines is replaced with copies of the file lines behind the selected rows.
            // Rows whose column 0 holds a column header have no file line and are skipped. The
            // current format is kept alongside in _copiedFormat.
            _copiedLines.Clear();
            for (int i = 0; i < r.Length; i++)
            {
                if(grid[r[i], 0].GetType() != typeof(SourceGrid.Cells.ColumnHeader))
                    _copiedLines.Add(_fileMan.Lines[GetFileLineFromGridRow(r[i])].Copy());
                _copiedFormat = _fileFmt;
            }
            // These tables map grid indices to positions in oldData: selected rows 4 and 7 become
            // indices 0 and 1.
            System.Collections.Hashtable rowOIDX = new System.Collections.Hashtable();
            for (int i = 0; i < nRows; i++)
            {
                rowOIDX.Add(r[i], i);
            }
            System.Collections.Hashtable colOIDX = new System.Collections.Hashtable();
            for (int i = 0; i < nCols; i++)
            {
                colOIDX.Add(c[i], i);
            }

            string[,] oldData = new string[nRows, nCols];
            bool skipCell = false;
            foreach (Position p in grid.Selection.GetSelectionRegion().GetCellsPositions())
            {
                // A cell that spans several columns is written once. The columns it covers are
                // then emitted as empty fields, so the tab layout stays aligned. skipCell is
                // cleared again at the next single-column cell. A position without a cell is
                // emitted empty.
                if (grid[p.Row, p.Column] != null && grid[p.Row, p.Column].ColumnSpan == 1)
                    skipCell = false;
                if (grid[p.Row, p.Column] != null && grid.Columns[p.Column].Visible)
                {
                    if (grid[p.Row, p.Column].Editor != null && !skipCell)
                        oldData[(int)rowOIDX[p.Row], (int)colOIDX[p.Column]] = grid[p.Row, p.Column].Editor.ValueToString(grid[p.Row, p.Column].Value);
                    else if (grid[p.Row, p.Column].Value != null && !skipCell)
                        oldData[(int)rowOIDX[p.Row], (int)colOIDX[p.Column]] = grid[p.Row, p.Column].Value.ToString();
                    else
                        oldData[(int)rowOIDX[p.Row], (int)colOIDX[p.Column]] = "";
                    if (grid[p.Row, p.Column].ColumnSpan > 1)
                        skipCell = true;
                }
            }

            RangeData srcData = RangeData.LoadData(grid, new RangeInner(0, 0, 0, 1), CutMode.CopyAll);

            cbDataObject = new DataObject();
            // A marker is put on the clipboard under a format name taken from the file format
            // (only its name is read back; the format name is the value, as Mono serializes
            // clipboard data). The text copy below is tab-separated, with rows joined by CRLF and
            // no trailing newline.
            cbDataObject.SetData("GeoSuite\\" + _fileFmt.Name, _fileFmt.Name);
            StringBuilder stringData = new StringBuilder();
            for (int i = 0; i < nRows; i++)
            {
                for (int j = 0; j < nCols; j++)
                {
                    stringData.Append(oldData[i, j]);
                    if (j < nCols - 1)
                    stringData.Append('\t');
                }
                if (i < nRows - 1)
                    stringData.Append("\r\n");
            }
            cbDataObject.SetData(DataFormats.StringFormat, stringData.ToString());
            // Clipboard.SetDataObject is called without the copy flag, so the data is not kept on
            // the clipboard after the application exits. The object is also kept in cbDataObject.
            Clipboard.SetDataObject(cbDataObject);
        }
        #endregion
    }
}
