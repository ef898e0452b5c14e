#region Imports

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Schema;

using static dortavel.geodesy.fileeditor.SpecialParsers.MeasuresFile;

#endregion

namespace dortavel.geodesy.geosuite.transformer.ltop
{
    public partial class ParametersWindow : Form
    {
        #region Private methods

        /// <summary>
        /// Get all the points measured from the given point
        /// </summary>
        /// <param name="point1">Name of ground point</param>
        private List<string> GetPointsMeasuredFromPoint(string point1)
        {
            // Names are compared as the measures give them (trimmed, as the file editor reads
            // them), followed by '\r' and the point type. For example "A12", then '\r'.
            point1 = point1.TrimEnd();

            List<string> pointsMeasured = new List<string>();

            // Search in GNSS measures file
            for (int i = 0; i < _measuresSessions.Length; i++)
            {
                List<GnssSession> sessions = _measuresSessions[i];
                for (int x = 0; x < sessions.Count; x++)
                {
                    // Find if point is reference in this session
                    object[] nameGroup = sessions[x].Measures.ToArray().Where(m => m.PointName != null && (m.ObsType.CompareTo("LY") == 0 || m.ObsType.CompareTo("LX") == 0)).Select(m => new NameGroup<string>(m.PointType == null ? (m.PointName.ToString() + '\r') : (m.PointName.ToString() + '\r' + m.PointType.ToString()))).Where(m => m.Name.CompareTo(point1 + '\r') == 0).ToArray();

                    // Find points measured from this point
                    if (nameGroup.Length != 0)
                    {
                        // Every point with an LY or LX observation in a session where point1 is
                        // also observed counts as measured from it; point1 itself is filtered out
                        // and duplicates are collapsed by grouping.
                        string[] points = sessions[x].Measures.ToArray().Where(m => m.PointName != null && (m.ObsType.CompareTo("LY") == 0 || m.ObsType.CompareTo("LX") == 0)).Select(m => new NameGroup<string>(m.PointType == null ? (m.PointName.ToString() + '\r') : (m.PointName.ToString() + '\r' + m.PointType.ToString()))).GroupBy(m => new NameGroup<string>(m.Name)).Select(g => g.Key.Name).Where(g => g.CompareTo(point1 + '\r') != 0).ToArray();
                        pointsMeasured.AddRange(points);
                    }
                }
            }

            // Search in terrestrial measures file
            for (int i = 0; i < _measuresStations.Length; i++)
            {
                List<TerrestrialStation> stations = _measuresStations[i];
                for (int x = 0; x < stations.Count; x++)
                {
                    // Find if point is the station
                    string station = stations[x].PointType == null ? (stations[x].PointName.ToString() + '\r') : (stations[x].PointName.ToString() + '\r' + stations[x].PointType.ToString());
                    if (station.CompareTo(point1 + '\r') == 0)
                    {
                        // Here point1 is the station itself, so every target of an AZ, AP, RI, RA,
                        // DS, DP, DB, DW, DY, DX, YY, XX, DE, DN, EE or NN observation is
                        // collected. The station is not compared against its targets, so point1 is
                        // not excluded here.
                        string[] points = stations[x].Measures.ToArray().Where(m => m.TargetName != null && (m.ObsType.CompareTo("AZ") == 0 || m.ObsType.CompareTo("AP") == 0 || m.ObsType.CompareTo("RI") == 0 || m.ObsType.CompareTo("RA") == 0 || m.ObsType.CompareTo("DS") == 0 || m.ObsType.CompareTo("DP") == 0 || m.ObsType.CompareTo("DB") == 0 || m.ObsType.CompareTo("DW") == 0 || m.ObsType.CompareTo("DY") == 0 || m.ObsType.CompareTo("DX") == 0 || m.ObsType.CompareTo("YY") == 0 || m.ObsType.CompareTo("XX") == 0 || m.ObsType.CompareTo("DE") == 0 || m.ObsType.CompareTo("DN") == 0 || m.ObsType.CompareTo("EE") == 0 || m.ObsType.CompareTo("NN") == 0)).Select(m => new NameGroup<string>(m.TargetType == null ? (m.TargetName.ToString() + '\r') : (m.TargetName.ToString() + '\r' + m.TargetType.ToString()))).GroupBy(m => new NameGroup<string>(m.Name)).Select(g => g.Key.Name).ToArray();
                        pointsMeasured.AddRange(points);
                    }
                    else
                    {
                        // Here point1 is not the station, so check whether point1 is one of this
                        // station's targets, using the same observation types as above.
                        object[] nameGroup = stations[x].Measures.ToArray().Where(m => m.TargetName != null && (m.ObsType.CompareTo("AZ") == 0 || m.ObsType.CompareTo("AP") == 0 || m.ObsType.CompareTo("RI") == 0 || m.ObsType.CompareTo("RA") == 0 || m.ObsType.CompareTo("DS") == 0 || m.ObsType.CompareTo("DP") == 0 || m.ObsType.CompareTo("DB") == 0 || m.ObsType.CompareTo("DW") == 0 || m.ObsType.CompareTo("DY") == 0 || m.ObsType.CompareTo("DX") == 0 || m.ObsType.CompareTo("YY") == 0 || m.ObsType.CompareTo("XX") == 0 || m.ObsType.CompareTo("DE") == 0 || m.ObsType.CompareTo("DN") == 0 || m.ObsType.CompareTo("EE") == 0 || m.ObsType.CompareTo("NN") == 0)).Select(m => new NameGroup<string>(m.TargetType == null ? (m.TargetName.ToString() + '\r') : (m.TargetName.ToString() + '\r' + m.TargetType.ToString()))).Where(m => m.Name.CompareTo(point1 + '\r') == 0).ToArray();
                        if (nameGroup.Length != 0)
                        {
                            string[] points = stations[x].Measures.ToArray().Where(m => m.TargetName != null && (m.ObsType.CompareTo("AZ") == 0 || m.ObsType.CompareTo("AP") == 0 || m.ObsType.CompareTo("RI") == 0 || m.ObsType.CompareTo("RA") == 0 || m.ObsType.CompareTo("DS") == 0 || m.ObsType.CompareTo("DP") == 0 || m.ObsType.CompareTo("DB") == 0 || m.ObsType.CompareTo("DW") == 0 || m.ObsType.CompareTo("DY") == 0 || m.ObsType.CompareTo("DX") == 0 || m.ObsType.CompareTo("YY") == 0 || m.ObsType.CompareTo("XX") == 0 || m.ObsType.CompareTo("DE") == 0 || m.ObsType.CompareTo("DN") == 0 || m.ObsType.CompareTo("EE") == 0 || m.ObsType.CompareTo("NN") == 0)).Select(m => new NameGroup<string>(m.TargetType == null ? (m.TargetName.ToString() + '\r') : (m.TargetName.ToString() + '\r' + m.TargetType.ToString()))).GroupBy(m => new NameGroup<string>(m.Name)).Select(g => g.Key.Name).Where(g => g.CompareTo(point1 + '\r') != 0).ToArray();
                            pointsMeasured.AddRange(points);
                            // When point1 is a target, the station that measured it is paired with
                            // it as well as the other targets of that station.
                            pointsMeasured.Add(station);
                        }
                    }
                }
            }

            // The same point can come from several sessions, stations or files, so duplicates are
            // removed before returning. The order of first appearance is kept.
            pointsMeasured = pointsMeasured.Distinct().ToList();
            return (pointsMeasured);
        }

        /// <summary>
        /// Occurs when context menu's Insert menu item is clicked in relative ellipsoids tabpage
        /// </summary>
        private void ctxtMnuRelEllIns_Click(object sender, EventArgs e)
        {
            int[] cols = gridRelEll.Selection.GetSelectionRegion().GetColumnsIndex();
            if (cols != null)
            {
                // Rows are changed only when the selection starts at the row-number column or
                // spans a single column. Because && binds tighter than ||, this reads as (starts
                // at column 0) or (one column).
                if (cols.Length != 0 && cols[0] == 0 || cols.Length == 1)
                {
                    // Suspend any painting
                    gridRelEll.SuspendLayout();

                    int[] rows = gridRelEll.Selection.GetSelectionRegion().GetRowsIndex();
                    // Rows are inserted from the last selected index to the first, so earlier
                    // inserts do not shift the indexes still waiting to be processed.
                    for (int row = rows.Length - 1; row >= 0; row--)
                    {
                        // Insert new row
                        gridRelEll.Rows.Insert(rows[row]);
                        object[] arrLine = new object[] { "", "" };
                        LoadRelEllGridLine(rows[row], arrLine);
                    }

                    // Update the No columns
                    for (int row = rows[0]; row < gridRelEll.RowsCount; row++)
                    {
                        // After the rows shift, the number column is rewritten from the first
                        // changed row to the end, so each row shows its own index.
                        gridRelEll[row, 0].Value = row.ToString();
                    }

                    // Now all changed resume paintnig
                    gridRelEll.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// Occurs when context menu's Delete menu item is clicked in relative ellipsoids tabpage
        /// </summary>
        private void ctxtMnuRelEllDel_Click(object sender, EventArgs e)
        {
            int[] cols = gridRelEll.Selection.GetSelectionRegion().GetColumnsIndex();
            if (cols != null)
            {
                if (cols.Length != 0 && cols[0] == 0 || cols.Length == 1)
                {
                    // Suspend any painting
                    gridRelEll.SuspendLayout();

                    int[] rows = gridRelEll.Selection.GetSelectionRegion().GetRowsIndex();
                    // Rows are removed from the bottom up so the remaining selected indexes stay
                    // valid. A row whose column 1 holds a column header is kept.
                    for (int row = rows.Length - 1; row >= 0; row--)
                    {
                        // If it's not the column header then remove row
                        if (gridRelEll[rows[row], 1].GetType() != typeof(SourceGrid.Cells.ColumnHeader)) gridRelEll.Rows.Remove(rows[row]);
                    }

                    // Update the No columns
                    for (int row = rows[0]; row < gridRelEll.RowsCount; row++)
                    {
                        // Numbering restarts at the first selected row, which after the removals
                        // holds the row that followed the deleted block.
                        gridRelEll[row, 0].Value = row.ToString();
                    }

                    // Now all changed resume paintnig
                    gridRelEll.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// Occurs when context menu's Clear menu item is clicked in relative ellipsoids tabpage
        /// </summary>
        private void ctxtMnuRelEllClear_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(this, MainForm.LangResx.GetString("para_msgClearRelEll", MainForm.LangCulture), ctxtMnuRelEllClear.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            if (result == DialogResult.Yes)
            {
                // Reset grid
                InitRelEllGrid();
                // Setting this to -1 clears the stored scroll position, because the grid was
                // rebuilt and the old value no longer matches it.
                _previousScrollRelEll = -1;
            }
        }

        /// <summary>
        /// Occurs when context menu's Sort ascending menu item is clicked in relative ellipsoids tabpage
        /// </summary>
        private void ctxtMnuRelEllSortAsc_Click(object sender, EventArgs e)
        {
            // An empty selection makes First() or selRows[0] throw. Any exception is swallowed, so
            // an invalid selection leaves the grid as it is.
            try
            {
                SourceGrid.RangeRegion selection = gridRelEll.Selection.GetSelectionRegion();

                List<int> selColumns = new List<int>(selection.GetColumnsIndex());
                List<int> selRows = new List<int>(selection.GetRowsIndex());

                // If it's the header then remove it
                selRows.Remove(0);

                // First row is 0 if grid is not docked and there is a header so skip it
                if (selRows.First() < gridRelEll.FixedRows)
                {
                    selRows.Remove(0);
                }

                // If first column of selection was not 0 (for cell number) then exclude it
                if (selection.GetColumnsIndex().Length > 1 && selection.GetColumnsIndex().First() < gridRelEll.FixedColumns)
                {
                    selColumns[0] = 1;
                }

                // Sort range of rows
                this.gridRelEll.SortRangeRows(new SourceGrid.Range(selRows[0], 1, selRows[selRows.Count - 1], gridRelEll.ColumnsCount - 1), selColumns[0], true, new SourceGrid.MultiColumnsComparer());
                this.gridRelEll.Refresh();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Occurs when context menu's Sort descending menu item is clicked in relative ellipsoids tabpage
        /// </summary>
        private void ctxtMnuRelEllSortDesc_Click(object sender, EventArgs e)
        {
            // This works the same as the ascending sort, but passes false to sort in descending
            // order.
            try
            {
                SourceGrid.RangeRegion selection = gridRelEll.Selection.GetSelectionRegion();

                List<int> selColumns = new List<int>(selection.GetColumnsIndex());
                List<int> selRows = new List<int>(selection.GetRowsIndex());

                // If it's the header then remove it
                selRows.Remove(0);

                // First row is 0 if grid is not docked and there is a header so skip it
                if (selRows.First() < gridRelEll.FixedRows)
                {
                    selRows.Remove(0);
                }

                // If first column of selection was not 0 (for cell number) then exclude it
                if (selection.GetColumnsIndex().Length > 1 && selection.GetColumnsIndex().First() < gridRelEll.FixedColumns)
                {
                    selColumns[0] = 1;
                }

                // Sort range of rows
                this.gridRelEll.SortRangeRows(new SourceGrid.Range(selRows[0], 1, selRows[selRows.Count - 1], gridRelEll.ColumnsCount - 1), selColumns[0], false, new SourceGrid.MultiColumnsComparer());
                this.gridRelEll.Refresh();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Occurs when context menu's Insert menu item is clicked in relative errors of altitudes tabpage
        /// </summary>
        private void ctxtMnuRelErrAltIns_Click(object sender, EventArgs e)
        {
            int[] cols = gridRelErrAlt.Selection.GetSelectionRegion().GetColumnsIndex();
            if (cols != null)
            {
                // This follows the same selection rule as the relative ellipse Insert handler.
                if (cols.Length != 0 && cols[0] == 0 || cols.Length == 1)
                {
                    // Suspend any painting
                    gridRelErrAlt.SuspendLayout();

                    int[] rows = gridRelErrAlt.Selection.GetSelectionRegion().GetRowsIndex();
                    // Rows are inserted in reverse selection order so that pending indexes are not
                    // shifted.
                    for (int row = rows.Length - 1; row >= 0; row--)
                    {
                        // Insert new row
                        gridRelErrAlt.Rows.Insert(rows[row]);
                        object[] arrLine = new object[] { "", "" };
                        LoadRelErrAltGridLine(rows[row], arrLine);
                    }

                    // Update the No columns
                    for (int row = rows[0]; row < gridRelErrAlt.RowsCount; row++)
                    {
                        gridRelErrAlt[row, 0].Value = row.ToString();
                    }

                    // Now all changed resume paintnig
                    gridRelErrAlt.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// Occurs when context menu's Delete menu item is clicked in relative errors of altitudes tabpage
        /// </summary>
        private void ctxtMnuRelErrAltDel_Click(object sender, EventArgs e)
        {
            int[] cols = gridRelErrAlt.Selection.GetSelectionRegion().GetColumnsIndex();
            if (cols != null)
            {
                if (cols.Length != 0 && cols[0] == 0 || cols.Length == 1)
                {
                    // Suspend any painting
                    gridRelErrAlt.SuspendLayout();

                    int[] rows = gridRelErrAlt.Selection.GetSelectionRegion().GetRowsIndex();
                    // Deletion runs bottom up and never removes the header row.
                    for (int row = rows.Length - 1; row >= 0; row--)
                    {
                        // If it's not the column header then remove row
                        if (gridRelErrAlt[rows[row], 1].GetType() != typeof(SourceGrid.Cells.ColumnHeader)) gridRelErrAlt.Rows.Remove(rows[row]);
                    }

                    // Update the No columns
                    for (int row = rows[0]; row < gridRelErrAlt.RowsCount; row++)
                    {
                        gridRelErrAlt[row, 0].Value = row.ToString();
                    }

                    // Now all changed resume paintnig
                    gridRelErrAlt.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// Occurs when context menu's Clear menu item is clicked in relative errors of altitudes tabpage
        /// </summary>
        private void ctxtMnuRelErrAltClear_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(this, MainForm.LangResx.GetString("para_msgClearRelErrAlt", MainForm.LangCulture), ctxtMnuRelErrAltClear.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            if (result == DialogResult.Yes)
            {
                // Reset grid
                InitRelErrAltGrid();
                // The stored scroll position is cleared because the grid was just rebuilt.
                _previousScrollRelErrAlt = -1;
            }
        }

        /// <summary>
        /// Occurs when context menu's Sort ascending menu item is clicked in relative errors of altitudes tabpage
        /// </summary>
        private void ctxtMnuRelErrAltSortAsc_Click(object sender, EventArgs e)
        {
            // An empty or header-only selection throws inside this block and is ignored.
            try
            {
                SourceGrid.RangeRegion selection = gridRelErrAlt.Selection.GetSelectionRegion();

                List<int> selColumns = new List<int>(selection.GetColumnsIndex());
                List<int> selRows = new List<int>(selection.GetRowsIndex());

                // If it's the header then remove it
                selRows.Remove(0);

                // First row is 0 if grid is not docked and there is a header so skip it
                if (selRows.First() < gridRelErrAlt.FixedRows)
                {
                    selRows.Remove(0);
                }

                // If first column of selection was not 0 (for cell number) then exclude it
                if (selection.GetColumnsIndex().Length > 1 && selection.GetColumnsIndex().First() < gridRelErrAlt.FixedColumns)
                {
                    selColumns[0] = 1;
                }

                // Sort range of rows
                this.gridRelErrAlt.SortRangeRows(new SourceGrid.Range(selRows[0], 1, selRows[selRows.Count - 1], gridRelErrAlt.ColumnsCount - 1), selColumns[0], true, new SourceGrid.MultiColumnsComparer());
                this.gridRelErrAlt.Refresh();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Occurs when context menu's Sort descending menu item is clicked in relative errors of altitudes tabpage
        /// </summary>
        private void ctxtMnuRelErrAltSortDesc_Click(object sender, EventArgs e)
        {
            // This works the same as the ascending sort, but in descending order.
            try
            {
                SourceGrid.RangeRegion selection = gridRelErrAlt.Selection.GetSelectionRegion();

                List<int> selColumns = new List<int>(selection.GetColumnsIndex());
                List<int> selRows = new List<int>(selection.GetRowsIndex());

                // If it's the header then remove it
                selRows.Remove(0);

                // First row is 0 if grid is not docked and there is a header so skip it
                if (selRows.First() < gridRelErrAlt.FixedRows)
                {
                    selRows.Remove(0);
                }

                // If first column of selection was not 0 (for cell number) then exclude it
                if (selection.GetColumnsIndex().Length > 1 && selection.GetColumnsIndex().First() < gridRelErrAlt.FixedColumns)
                {
                    selColumns[0] = 1;
                }

                // Sort range of rows
                this.gridRelErrAlt.SortRangeRows(new SourceGrid.Range(selRows[0], 1, selRows[selRows.Count - 1], gridRelErrAlt.ColumnsCount - 1), selColumns[0], false, new SourceGrid.MultiColumnsComparer());
                this.gridRelErrAlt.Refresh();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Occurs when context menu's Copy menu item is clicked in relative rectangles tabpage
        /// </summary>
        private void ctxtMnuRelRectCopy_Click(object sender, EventArgs e)
        {
            DataObject relRect = new DataObject();

            // Mark source as current object (for paste)
            relRect.SetData("GeoSuite\\LTOP", this);

            // All cells
            StringBuilder sbCopy = new StringBuilder();
            int rowDest = 0;
            // rowDest and colDest move in step with i and j, so every row is copied, including the
            // header row. Column 0, the row number, is skipped.
            for (int i = 0; i < gridRelRect.RowsCount; i++)
            {
                int colDest = 1;
                for (int j = 1; j < gridRelRect.ColumnsCount; j++)
                {
                    // Appending a cell writes its ToString() result. Cells are separated by tabs,
                    // and rows by CRLF with no trailing line break, which gives a plain text table
                    // that spreadsheets can paste.
                    sbCopy.Append(gridRelRect[rowDest, colDest]);
                    if (j < gridRelRect.ColumnsCount - 1)
                    {
                        sbCopy.Append('\t');
                    }
                    colDest++;
                }
                if (i < gridRelRect.RowsCount - 1)
                {
                    sbCopy.Append("\r\n");
                }
                rowDest++;
            }
            // The text copy is stored together with the owner marker in one DataObject, so both
            // formats are placed on the clipboard.
            relRect.SetData(typeof(string), sbCopy.ToString());

            // Copy to clipboard
            Clipboard.SetDataObject(relRect);
        }

        /// <summary>
        /// Occurs when context menu's Add rectangle menu item is clicked in relative rectangles tabpage
        /// </summary>
        private void ctxtMnuRelRectAdd_Click(object sender, EventArgs e)
        {
            // Check if coordinate names list is loaded
            string[] varPointNames = GetPointNames(false, true, true, false);
            // A rectangle needs at least one point from the coordinates list, so without loaded
            // coordinates the Datum tab is shown instead of the dialog.
            if (_coordinates == null || _coordinates.Count == 0 || varPointNames.Length == 0)
            {
                MessageBox.Show(MainForm.LangResx.GetString("para_msgRelativeRectangleNoVarPoint", MainForm.LangCulture).Replace("{TAB}", tabDatum.Text), lblRelativeRectangles.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                tabParameters.SelectedTab = tabDatum;
                cboCoordinateFile.Focus();
                return;
            }

            // The dialog is given the same point-name list that was checked above.
            AddRelativeEllRectWindow addRect = new AddRelativeEllRectWindow(AddRelativeEllRectWindow.InputMode.Rectangle, GetPointNames(false, true, true, false));
            if (addRect.ShowDialog(this) == DialogResult.OK)
            {
                string point1 = addRect.GetPoint1();
                string point2 = addRect.GetPoint2();
                // Both points are read before Close, while the dialog object is still fully
                // available.
                addRect.Close();

                List<string[]> pointsCouples = new List<string[]>();
                // A null second point means only one point was chosen, and its partners are
                // derived from the loaded measures files. Otherwise the two given points form a
                // single couple.
                if (point2 == null)
                {
                    // Deriving couples from a single point needs loaded measures files. Without
                    // them a message is shown and no rows are added.
                    if (_measuresFiles == null)
                    {
                        MessageBox.Show(MainForm.LangResx.GetString("para_msgNoMeasFile", MainForm.LangCulture), MainForm.LangResx.GetString("para_lblRelativeRectangles", MainForm.LangCulture).TrimEnd(':'), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        // Only the first point was given, search the points measured from it in the measures files when the parser parsed them
                        List<string> pointsRef = GetPointsMeasuredFromPoint(point1);

                        string[] pointNames = GetPointNames(false, true, true, false);
                        for (int i = 0; i < pointNames.Length; i++)
                        {
                            // Point names are rewritten into the same "name\rtype" form that
                            // GetPointsMeasuredFromPoint returns, so the Contains check below
                            // compares like with like. Characters 0 to 9 are the name and
                            // characters 10 to 12 are the type, with trailing spaces trimmed. For
                            // example "P1" becomes "P1", then '\r' and an empty type.
                            pointNames[i] = pointNames[i].PadRight(10).Substring(0, 10).TrimEnd() + '\r' + pointNames[i].PadRight(13).Substring(10).TrimEnd();
                        }

                        for (int i = 0; i < pointsRef.Count; i++)
                        {
                            // A couple is added only when the measured point is found among the
                            // new points from GetPointNames(false, true, true, false).
                            if (pointNames.Contains(pointsRef[i]))
                            {
                                // New point measured from point1, so add it
                                pointsCouples.Add(new string[2] { point1, pointsRef[i].TrimEnd('\r').Replace('\r', '\0') });
                            }
                        }
                    }
                } else
                {
                    // Get the 2 given pointss
                    pointsCouples.Add(new string[2] { point1, point2 });
                }

                if (pointsCouples.Count > 0)
                {
                    for (int i = 0; i < pointsCouples.Count; i++)
                    {
                        // Rows are appended one at a time and filled at the new last index, so
                        // each couple lands after any existing rows.
                        gridRelRect.Rows.Insert(gridRelRect.RowsCount);
                        LoadRelRectGridLine(gridRelRect.RowsCount - 1, new object[] { pointsCouples[i][0], pointsCouples[i][1] });
                    }

                    // The view is scrolled to the last added row and only that row's first data
                    // cell is selected, so the user sees where the new couples went.
                    gridRelRect.ShowCell(new SourceGrid.Position(gridRelRect.RowsCount - 1, 1), false);
                    gridRelRect.Selection.ResetSelection(false);
                    gridRelRect.Selection.SelectCell(new SourceGrid.Position(gridRelRect.RowsCount - 1, 1), true);
                }
            }
            // Focus goes back to the grid whether or not rows were added and whether or not the
            // dialog was confirmed.
            gridRelRect.Focus(true);
        }

        /// <summary>
        /// Occurs when context menu's Insert menu item is clicked in relative rectangles tabpage
        /// </summary>
        private void ctxtMnuRelRectIns_Click(object sender, EventArgs e)
        {
            int[] cols = gridRelRect.Selection.GetSelectionRegion().GetColumnsIndex();
            if (cols != null)
            {
                // This follows the same selection rule as the other Insert handlers.
                if (cols.Length != 0 && cols[0] == 0 || cols.Length == 1)
                {
                    // Suspend any painting
                    gridRelRect.SuspendLayout();

                    int[] rows = gridRelRect.Selection.GetSelectionRegion().GetRowsIndex();
                    // Reverse-order insertion keeps the pending row indexes valid.
                    for (int row = rows.Length - 1; row >= 0; row--)
                    {
                        // Insert new row
                        gridRelRect.Rows.Insert(rows[row]);
                        object[] arrLine = new object[] { "", "" };
                        LoadRelRectGridLine(rows[row], arrLine);
                    }

                    // Update the No columns
                    for (int row = rows[0]; row < gridRelRect.RowsCount; row++)
                    {
                        gridRelRect[row, 0].Value = row.ToString();
                    }

                    // Now all changed resume paintnig
                    gridRelRect.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// Occurs when context menu's Delete menu item is clicked in relative rectangles tabpage
        /// </summary>
        private void ctxtMnuRelRectDel_Click(object sender, EventArgs e)
        {
            int[] cols = gridRelRect.Selection.GetSelectionRegion().GetColumnsIndex();
            if (cols != null)
            {
                if (cols.Length != 0 && cols[0] == 0 || cols.Length == 1)
                {
                    // Suspend any painting
                    gridRelRect.SuspendLayout();

                    int[] rows = gridRelRect.Selection.GetSelectionRegion().GetRowsIndex();
                    // Bottom-up removal keeps the indexes valid, and the header row is kept.
                    for (int row = rows.Length - 1; row >= 0; row--)
                    {
                        // If it's not the column header then remove row
                        if (gridRelRect[rows[row], 1].GetType() != typeof(SourceGrid.Cells.ColumnHeader)) gridRelRect.Rows.Remove(rows[row]);
                    }

                    // Update the No columns
                    for (int row = rows[0]; row < gridRelRect.RowsCount; row++)
                    {
                        gridRelRect[row, 0].Value = row.ToString();
                    }

                    // Now all changed resume paintnig
                    gridRelRect.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// Occurs when context menu's Clear menu item is clicked in relative rectangles tabpage
        /// </summary>
        private void ctxtMnuRelRectClear_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(this, MainForm.LangResx.GetString("para_msgClearRelRect", MainForm.LangCulture), ctxtMnuRelRectClear.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            if (result == DialogResult.Yes)
            {
                // Reset grid
                InitRelRectGrid();
                // The scroll position is reset to -1 after the grid is rebuilt.
                _previousScrollRelRect = -1;
            }
        }
        #endregion
    }
}
