/*
 * Handles the context menus, buttons and combo boxes of the LTOP parameters dialog for two
 * SourceGrid tables, the relative rectangle grid and the relative reliability in altimetry grid.
 * Every sort handler turns the current selection into a block of rows from the first to the last
 * selected row, spanning column 1 to the last column, and sorts it on one selected column. Add,
 * insert and delete handlers change rows of the altimetry grid, fill them through
 * LoadRelReliabilityAltGridLine and renumber column 0. The Add, Del and Edit buttons either call
 * the matching context-menu handler or open the menu under the button. The coordinate file combo,
 * the distance instrument combo and the OK button load points, fill the A/B/C fields and validate
 * the form before closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SourceGrid;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
    public partial class ParametersWindow : Form
    {
        //********************
        // Relative Rectangle
        //********************
        // Relative Rectangle - Context Menu
        void ctxtMnuRelRectSortAsc_Click(object sender, EventArgs e)
        {
            // An empty selection, or one holding only row 0, makes First() or the [0] index throw;
            // the empty catch then leaves the grid untouched.
            try
            {
                RangeRegion rgnRangeRegion = gridRelRect.Selection.GetSelectionRegion();
                List<int> lstColumnsIndexes = new List<int>(rgnRangeRegion.GetColumnsIndex());
                List<int> lstRowsIndexes = new List<int>(rgnRangeRegion.GetRowsIndex());
                // List.Remove takes a value, not a position, so this drops the row number 0
                // wherever it appears in the list, not the first element.
                lstRowsIndexes.Remove(0);
                if (lstRowsIndexes.First() < gridRelRect.FixedRows)
                {
                    lstRowsIndexes.Remove(0);
                }
                // When several columns are selected and the first is a fixed column, the sort key
                // becomes column 1. For example, a selection of columns 0 to 3 sorts on column 1,
                // while a single selected column 3 sorts on column 3.
                if (rgnRangeRegion.GetColumnsIndex().Length > 1)
                {
                    if (rgnRangeRegion.GetColumnsIndex().First() < gridRelRect.FixedColumns)
                    {
                        lstColumnsIndexes[0] = 1;
                    }
                }
                // The range starts at column 1, so column 0 is never moved. A selection of rows 0
                // to 5 becomes rows 1 to 5, sorted ascending on the chosen column.
                gridRelRect.SortRangeRows(new Range(lstRowsIndexes[0], 1, lstRowsIndexes[lstRowsIndexes.Count - 1], gridRelRect.ColumnsCount - 1), lstColumnsIndexes[0], true, new MultiColumnsComparer());
                gridRelRect.Refresh();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same steps as the ascending handler, with the ascending flag passed as false.
        /// </summary>
        void ctxtMnuRelRectSortDesc_Click(object sender, EventArgs e)
        {
            try
            {
                RangeRegion rgnRangeRegion = gridRelRect.Selection.GetSelectionRegion();
                List<int> lstColumnsIndexes = new List<int>(rgnRangeRegion.GetColumnsIndex());
                List<int> lstRowsIndexes = new List<int>(rgnRangeRegion.GetRowsIndex());
                lstRowsIndexes.Remove(0);
                if (lstRowsIndexes.First() < gridRelRect.FixedRows)
                {
                    lstRowsIndexes.Remove(0);
                }
                if (rgnRangeRegion.GetColumnsIndex().Length > 1)
                {
                    if (rgnRangeRegion.GetColumnsIndex().First() < gridRelRect.FixedColumns)
                    {
                        lstColumnsIndexes[0] = 1;
                    }
                }
                gridRelRect.SortRangeRows(new Range(lstRowsIndexes[0], 1, lstRowsIndexes[lstRowsIndexes.Count - 1], gridRelRect.ColumnsCount - 1), lstColumnsIndexes[0], false, new MultiColumnsComparer());
                gridRelRect.Refresh();
            }
            catch (Exception)
            {
            }
        }

        //*********************
        // Relative Reliability
        //*********************
        // Relative Reliability - Context Menu
        private void ctxtMnuRelReliabilityAltCopy_Click(object sender, EventArgs e)
        {
            // The data object carries the form itself under a custom format name alongside the
            // plain text set below.
            var data = new DataObject();
            data.SetData("GeoSuite\\LTOP", this);
    
            var clipboardDataBuilder = new StringBuilder();
            int iRowIndex = 0;
            // Every row is copied, row 0 included, but column 0 is skipped because the inner loop
            // starts at 1.
            for (int iRow = 0; iRow < gridRelReliabilityAlt.RowsCount; iRow++)
            {
                int iCellIndex = 1;
                for (int iCell = 1; iCell < gridRelReliabilityAlt.ColumnsCount; iCell++)
                {
                    // StringBuilder.Append(object) writes the cell object's ToString() text.
                    clipboardDataBuilder.Append(gridRelReliabilityAlt[iRowIndex, iCellIndex]);
                    // Tabs go only between cells and CRLF only between rows, so the text has no
                    // trailing separator.
                    if (iCell < gridRelReliabilityAlt.ColumnsCount - 1)
                    {
                        clipboardDataBuilder.Append('\t');
                    }
                    iCellIndex++;
                }
                if (iRow < gridRelReliabilityAlt.RowsCount - 1)
                {
                    clipboardDataBuilder.Append("\r\n");
                }
                iRowIndex++;
            }
            data.SetData(typeof(string), clipboardDataBuilder.ToString());
            Clipboard.SetDataObject(data);
        }

        void ctxtMnuRelReliabilityAltAdd_Click(object sender, EventArgs e)
        {
            // get point names
            string[] strPointNames = GetPointNames(false, true, true, false);
            // Adding stops here if no coordinates are loaded or the first name list is empty; the
            // user is sent to the datum tab to choose a coordinate file.
            if ((_coordinates == null) || (_coordinates.Count == 0) || (strPointNames.Length == 0))
            {
                MessageBox.Show(MainForm.LangResx.GetString("para_msgRelativeRectangleNoVarPoint", MainForm.LangCulture).Replace("{TAB}", tabDatum.Text), lblRelativeReliabilitiesAlt.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                tabParameters.SelectedTab = tabDatum;
                cboCoordinateFile.Focus();
                return;
            }

            // The dialog gets a name list built with different flags from the one checked above.
            AddRelativeEllRectWindow form = new AddRelativeEllRectWindow(AddRelativeEllRectWindow.InputMode.ReliabilityAltimetry, GetPointNames(false, true, false, true));

            if (form.ShowDialog(this) == DialogResult.OK)
            {
                string point1 = form.GetPoint1();
                string point2 = form.GetPoint2();
                form.Close();

                List<string[]> points = new List<string[]>();
                // Without a second point, one row is added for each point observed from point1,
                // and a warning is shown if no measurement files are set.
                if (point2 == null)
                {
                    if (_measuresFiles == null)
                    {
                        MessageBox.Show(MainForm.LangResx.GetString("para_msgNoMeasFile", MainForm.LangCulture), MainForm.LangResx.GetString("para_lblRelativeReliabilitiesAlt", MainForm.LangCulture).TrimEnd(':'), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // add points observed from this point
                        List<string> pointsMeasured = GetPointsMeasuredFromPoint(point1);
                        string[] points1 = GetPointNames(false, true, false, true);
                        for (int i = 0; i < points1.Length; i++)
                        {
                            // The names are put in the "name\rtype" form of the measured points.
                            points1[i] = points1[i].PadRight(10).Substring(0, 10).TrimEnd() + "\r" + points1[i].PadRight(13).Substring(10).TrimEnd();
                        }
                        for (int i = 0; i < pointsMeasured.Count; i++)
                        {
                            // A pair is added only when the observed point is in this second name
                            // list, which the station was picked from.
                            if (points1.Contains(pointsMeasured[i]))
                            {
                                // A trailing \r, meaning an empty type, is trimmed and any inner
                                // \r becomes a NUL character. For example, "P1\r" gives "P1" and
                                // "P1\rAB" gives "P1\0AB".
                                points.Add(new string[] { point1, pointsMeasured[i].TrimEnd('\r').Replace('\r', '\0') });
                            }
                        }
                    }
                }
                else
                {
                    // add given points
                    points.Add(new string[] { point1, point2 });
                }

                // Each pair is appended after the last row. If nothing matched, no row is added
                // and no message is shown.
                if (points.Count > 0)
                {
                    for (int i = 0; i < points.Count; i++)
                    {
                        gridRelReliabilityAlt.Rows.Insert(gridRelReliabilityAlt.RowsCount);
                        LoadRelReliabilityAltGridLine(gridRelReliabilityAlt.RowsCount - 1, new object[] { points[i][0], points[i][1] });
                    }
                    // Scrolls to the last added row and leaves only its column 1 cell selected.
                    gridRelReliabilityAlt.ShowCell(new Position(gridRelReliabilityAlt.RowsCount - 1, 1), false);
                    gridRelReliabilityAlt.Selection.ResetSelection(false);
                    gridRelReliabilityAlt.Selection.SelectCell(new Position(gridRelReliabilityAlt.RowsCount - 1, 1), true);
                }
            }
            // Runs on every path that passes the first guard, including a cancelled dialog or the
            // missing-measurement warning.
            gridRelReliabilityAlt.Focus(true);
        }

        void ctxtMnuRelReliabilityAltIns_Click(object sender, EventArgs e)
        {
            int[] iIndex = gridRelReliabilityAlt.Selection.GetSelectionRegion().GetColumnsIndex();

            if (iIndex != null)
            {
                // Acts only when column 0 is part of the selection, as in a full row selection, or
                // exactly one column is selected. An empty column list matches neither test.
                if ((iIndex.Length > 0 && iIndex[0] == 0) || iIndex.Length == 1)
                {
                    gridRelReliabilityAlt.SuspendLayout();
                    // Rows are inserted from the highest index down, so each insertion leaves the
                    // lower indexes still to be processed unshifted.
                    int[] indexes = gridRelReliabilityAlt.Selection.GetSelectionRegion().GetRowsIndex();

                    // insert lines
                    for (int i = indexes.Length - 1; i >= 0; i--)
                    {
                        gridRelReliabilityAlt.Rows.Insert(indexes[i]);
                        object[] values = new object[] { "", "" };
                        LoadRelReliabilityAltGridLine(indexes[i], values);
                    }

                    // refresh row index
                    for (int i = indexes[0]; i < gridRelReliabilityAlt.RowsCount; i++)
                    {
                        // Column 0 holds the row's own index as text, rewritten from the first
                        // touched row to the end.
                        gridRelReliabilityAlt[i, 0].Value = i.ToString(); // row index
                    }
                    gridRelReliabilityAlt.ResumeLayout();
                }
            }
        }

        void ctxtMnuRelReliabilityAltDel_Click(object sender, EventArgs e)
        {
            int[] iIndex = gridRelReliabilityAlt.Selection.GetSelectionRegion().GetColumnsIndex();

            if (iIndex != null)
            {
                if ((iIndex.Length > 0 && iIndex[0] == 0) || iIndex.Length == 1)
                {
                    gridRelReliabilityAlt.SuspendLayout();
                    // Rows are removed from the highest index down, so each removal leaves the
                    // lower indexes still valid.
                    int[] indexes = gridRelReliabilityAlt.Selection.GetSelectionRegion().GetRowsIndex();

                    // remove lines
                    for (int i = indexes.Length - 1; i >= 0; i--)
                    {
                        // A row whose column 1 cell is a ColumnHeader is never removed.
                        if (gridRelReliabilityAlt[indexes[i], 1].GetType() != typeof(SourceGrid.Cells.ColumnHeader))
                        {
                            gridRelReliabilityAlt.Rows.Remove(indexes[i]);
                        }
                    }

                    // refresh row index
                    for (int i = indexes[0]; i < gridRelReliabilityAlt.RowsCount; i++)
                    {
                        // If the removed rows were at the end, indexes[0] can be past RowsCount
                        // and no row is renumbered.
                        gridRelReliabilityAlt[i, 0].Value = i.ToString(); // row index
                    }
                    gridRelReliabilityAlt.ResumeLayout();
                }
            }
        }

        void ctxtMnuRelReliabilityAltClear_Click(object sender, EventArgs e)
        {
            // init relative reliability (in altimetry) grid
            if (MessageBox.Show(this, MainForm.LangResx.GetString("para_msgClearRelReliabilityAlt", MainForm.LangCulture), ctxtMnuRelReliabilityAltClear.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // Resets only after the user confirms with Yes; the stored scroll value is set
                // back to -1 along with the grid.
                InitRelReliabilityAltGrid();
                _previousScrollRelReliabilityAlt = -1;
            }
        }

        /// <summary>
        /// Same selection-to-range steps as the relative rectangle handlers, applied to the
        /// altimetry grid.
        /// </summary>
        void ctxtMnuRelReliabilityAltSortAsc_Click(object sender, EventArgs e)
        {
            try
            {
                RangeRegion rgnRangeRegion = gridRelReliabilityAlt.Selection.GetSelectionRegion();
                List<int> lstColumnsIndexes = new List<int>(rgnRangeRegion.GetColumnsIndex());
                List<int> lstRowsIndexes = new List<int>(rgnRangeRegion.GetRowsIndex());
                lstRowsIndexes.Remove(0);
                if (lstRowsIndexes.First() < gridRelReliabilityAlt.FixedRows)
                {
                    lstRowsIndexes.Remove(0);
                }
                if (rgnRangeRegion.GetColumnsIndex().Length > 1)
                {
                    if (rgnRangeRegion.GetColumnsIndex().First() < gridRelReliabilityAlt.FixedColumns)
                    {
                        lstColumnsIndexes[0] = 1;
                    }
                }
                gridRelReliabilityAlt.SortRangeRows(new Range(lstRowsIndexes[0], 1, lstRowsIndexes[lstRowsIndexes.Count - 1], gridRelReliabilityAlt.ColumnsCount - 1), lstColumnsIndexes[0], true, new MultiColumnsComparer());
                gridRelReliabilityAlt.Refresh();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Descending version of the handler above.
        /// </summary>
        void ctxtMnuRelReliabilityAltSortDesc_Click(object sender, EventArgs e)
        {
            try
            {
                RangeRegion rgnRangeRegion = gridRelReliabilityAlt.Selection.GetSelectionRegion();
                List<int> lstColumnsIndexes = new List<int>(rgnRangeRegion.GetColumnsIndex());
                List<int> lstRowsIndexes = new List<int>(rgnRangeRegion.GetRowsIndex());
                lstRowsIndexes.Remove(0);
                if (lstRowsIndexes.First() < gridRelReliabilityAlt.FixedRows)
                {
                    lstRowsIndexes.Remove(0);
                }
                if (rgnRangeRegion.GetColumnsIndex().Length > 1)
                {
                    if (rgnRangeRegion.GetColumnsIndex().First() < gridRelReliabilityAlt.FixedColumns)
                    {
                        lstColumnsIndexes[0] = 1;
                    }
                }
                gridRelReliabilityAlt.SortRangeRows(new Range(lstRowsIndexes[0], 1, lstRowsIndexes[lstRowsIndexes.Count - 1], gridRelReliabilityAlt.ColumnsCount - 1), lstColumnsIndexes[0], false, new MultiColumnsComparer());
                gridRelReliabilityAlt.Refresh();
            }
            catch (Exception)
            {
            }
        }

        void btnRelRectAdd_Click(object sender, EventArgs e)
        {
            // The button shares the context-menu handler, so both paths behave the same.
            ctxtMnuRelRectAdd_Click(sender, e);
        }

        void btnRelRectDel_Click(object sender, EventArgs e)
        {
            ctxtMnuRelRectDel_Click(sender, e);
        }

        void btnRelRectEdit_Click(object sender, EventArgs e)
        {
            // The point is in button coordinates, so the menu opens at the button's bottom-left
            // corner.
            ctxtMnuRelRect.Show(btnRelRectEdit, new System.Drawing.Point(0, btnRelRectEdit.Height));
        }

        void btnRelReliabilityAltAdd_Click(object sender, EventArgs e)
        {
            ctxtMnuRelReliabilityAltAdd_Click(sender, e);
        }

        void btnRelReliabilityAltDel_Click(object sender, EventArgs e)
        {
            ctxtMnuRelReliabilityAltDel_Click(sender, e);
        }

        void btnRelReliabilityAltEdit_Click(object sender, EventArgs e)
        {
            // Opens the altimetry menu directly below its button.
            ctxtMnuRelReliabilityAlt.Show(btnRelReliabilityAltEdit, new System.Drawing.Point(0, btnRelReliabilityAltEdit.Height));
        }

        // Coordinate File
        void cboCoordinateFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips changes made while the combo is disabled.
            if (!cboCoordinateFile.Enabled)
            {
                return;
            }
            try
            {
                // Any non-empty text passes whether or not the file exists, and an empty text
                // fails both tests.
                if (cboCoordinateFile.Text != "" || File.Exists(cboCoordinateFile.Text))
                {
                    // The enabled flag passed here is always true because of the early return;
                    // exceptions from loading are swallowed.
                    LoadPointsFromFile(cboCoordinateFile.Text, cboCoordinateFile.Enabled);
                }
            }
            catch (Exception)
            {
            }
        } // cboCoordinateFile_SelectedIndexChanged

        #region Dialog Box Actions: Ok, Cancel
        //////////////////////////////////////////
        // Events : Dialog Box Actions : Ok, Cancel
        //////////////////////////////////////////

        // get parameters for distance error model
        void cboStdDevDistInstr_TextChanged(object sender, EventArgs e)
        {
            // Acts only when the typed text equals one of the list items.
            if (cboStdDevDistInstr.Text.Length > 0 && cboStdDevDistInstr.Items.Count > 0 &&
                cboStdDevDistInstr.Items.Contains(cboStdDevDistInstr.Text))
            {
                if (cboStdDevDistInstr.SelectedIndex == -1)
                {
                    // Typing an exact item name also selects that item if nothing is selected yet.
                    cboStdDevDistInstr.SelectedIndex = cboStdDevDistInstr.Items.IndexOf(cboStdDevDistInstr.Text);
                }

                for (int i = 0; i < _distomats.Length; ++i)
                {
                    // CompareTo is a culture-aware comparison; the first instrument that compares
                    // equal wins.
                    if (_distomats[i].Name.CompareTo(cboStdDevDistInstr.Text) == 0)
                    {
                        // Values are shown with two decimals, so 1.5 becomes "1.50" with the
                        // current culture's separator. If no instrument matches, the fields keep
                        // their text.
                        txtStdDevDistA.Text = _distomats[i].AccuracyDistA.ToString("0.00");
                        txtStdDevDistB.Text = _distomats[i].AccuracyDistB.ToString("0.00");
                        txtStdDevDistC.Text = _distomats[i].AccuracyDistC.ToString("0.00");
                        return;
                    }
                }
            }
        }

        void btnOk_Click(object sender, EventArgs e)
        {
            // When validation fails, DialogResult is set to None, which stops a modal form from
            // closing even if the button itself carries a closing DialogResult.
            if (CheckFormInputs())
                Close();
            else
                DialogResult = DialogResult.None;
        }
        #endregion
    }
}
