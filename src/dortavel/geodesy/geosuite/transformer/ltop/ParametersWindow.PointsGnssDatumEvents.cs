/*
 * Event handlers for the LTOP parameters window. They search the points grid by name and keep the
 * fixed-point and azimuth-point combo boxes consistent. They edit the GNSS session grid (add,
 * insert, remove, sort, bulk-edit, clear, copy, import from the measures) and fill in the
 * ellipsoid and fundamental point from the chosen reference system. The fundamental point can be
 * typed in or taken from the centre of gravity of the loaded coordinates. Several handlers share
 * state held in control Tags: the fundamental-point text boxes keep the typed values while the
 * centre-of-gravity option overwrites them, and the AV93 checkbox keeps its checked state while it
 * is forced off. Row-changing GNSS operations renumber column 0 afterwards, so that column always
 * shows each row's current index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Resources;

using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Models;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Controllers;

using dortavel.geodesy.geosuite;
using dortavel.geodesy.geosuite.transformer;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
    /// <summary>
    /// Display and processing window for parameters definition related to the LTOP Suite (Survey tools and transformation tools)
    /// </summary>
    public partial class ParametersWindow : Form
    {
        /// <summary>
        /// Prompts for a point name, pre-filled with the last search kept in the button's Tag. It
        /// then scans column 1 of gridPoints from the first non-fixed row downward and focuses the
        /// first match. If nothing matches, it shows a not-found message.
        /// </summary>
        private void btnPointsFind_Click(object sender, EventArgs e)
        {
            InputBox inputBox = new InputBox(MainForm.LangResx.GetString("inpu_btnOk", MainForm.LangCulture),
                                             MainForm.LangResx.GetString("inpu_btnCancel", MainForm.LangCulture));
            string pointName = "";
            if (btnPointsFind.Tag != null)
            {
                pointName = btnPointsFind.Tag.ToString();
            }

            if (inputBox.ShowDialog(MainForm.LangResx.GetString("inpu_msgPointsFind", MainForm.LangCulture),
                                    btnPointsFind.Text.TrimEnd('.'),
                                    pointName,
                                    false,
                                    false) == DialogResult.OK)
            {
                string inputValue = inputBox.InputText;
                // The typed text is stored before searching, so the next search opens with it even
                // when this one finds nothing.
                btnPointsFind.Tag = inputValue;

                try
                {
                    // Find
                    Position firstCellPosition = new Position(gridPoints.FixedRows, 0);
                    int iRow1 = firstCellPosition.Row;
                    int iRow2 = gridPoints.RowsCount - 1;
                    // Only column 1 is scanned, because iCol1 and iCol2 are both 1.
                    int iCol1 = 1;
                    int iCol2 = 1;
                    for (int iRow = iRow1; iRow <= iRow2; iRow++)
                    {
                        for (int iCol = iCol1; iCol <= iCol2; iCol++)
                        {
                            // The start position has column 0 and the scan only visits column 1,
                            // so this test holds for every cell, and the first data row is
                            // searched as well.
                            if ((iRow > firstCellPosition.Row) || (iCol > firstCellPosition.Column))
                            {
                                // Check name
                                if (gridPoints[iRow, iCol] != null && gridPoints[iRow, iCol].Value != null)
                                {
                                    // Empty cells and cells with a null Value are skipped, so
                                    // Value.ToString never sees null.
                                    string gridValue = gridPoints[iRow, iCol].Value.ToString();
                                    string pattern = inputValue;
                                    // The typed text goes into the regex as is, with word
                                    // boundaries on both sides. Searching "12" matches "P 12" but
                                    // not "123". Characters such as '.' keep their regex meaning,
                                    // and a pattern that does not parse throws and ends in the
                                    // not-found message.
                                    pattern = "\\b" + pattern + "\\b";
                                    RegexOptions regexOptionsCase = RegexOptions.None;
                                    // Whatever the option starts as, the match is
                                    // case-insensitive, so "p12" finds "P12".
                                    regexOptionsCase = RegexOptions.IgnoreCase;

                                    if (Regex.IsMatch(gridValue, pattern, regexOptionsCase))
                                    {
                                        // Only the first match is focused, with the old selection
                                        // reset. The return skips the not-found message below.
                                        gridPoints.Selection.Focus(new Position(iRow, iCol), true);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                // The {NAME} placeholder in the localized message is replaced by the searched
                // text.
                MessageBox.Show(MainForm.LangResx.GetString("para_msgPointNotFound", MainForm.LangCulture).Replace("{NAME}", inputValue),
                                btnPointsFind.Text.TrimEnd('.'), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void btnPointsReload_Click(object sender, EventArgs e)
        {
            // The reload button shares the behaviour of the supplementary-points context-menu
            // entry.
            ctxtMnuSuppPtsReload_Click(sender, e);
        }

        private void cboFreeFixedPtPla_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When called from a non-UI thread, the handler re-invokes itself on the form's
            // thread, because the combo boxes may only be touched there.
            if (InvokeRequired)
            {
                cboFreeFixedPtPla_SelectedIndexChangedCallback d = new cboFreeFixedPtPla_SelectedIndexChangedCallback(cboFreeFixedPtPla_SelectedIndexChanged);
                Invoke(d, new object[] { sender, e });
            }
            else
            {
                // The current azimuth point is saved before Items.Clear(), which drops the
                // selection, and it is reassigned once the list is rebuilt.
                string aziPt = null;
                if (cboFreeAziPt.SelectedItem != null)
                {
                    aziPt = cboFreeAziPt.SelectedItem.ToString();
                }

                cboFreeAziPt.Items.Clear();
                // The azimuth list is rebuilt from the fixed-point list minus the selected fixed
                // point, so the same point cannot be both. Every item must be a string for
                // Cast<string> to succeed.
                cboFreeAziPt.Items.AddRange(cboFreeFixedPtPla.Items.Cast<string>().ToArray());
                if (cboFreeFixedPtPla.SelectedIndex > -1)
                {
                    cboFreeAziPt.Items.Remove(cboFreeFixedPtPla.SelectedItem);
                }
                cboFreeAziPt.SelectedItem = aziPt;

                // Free-adjustment stations are pushed only when a fixed point is named and the
                // general free-adjustment option is checked.
                if (cboFreeFixedPtPla.Text != "" && chkAdjFreeMesGen.Checked)
                {
                    // In fixed point plus fictive azimuth mode, only the fixed point is passed. In
                    // fixed points plus scale mode, the azimuth point is passed too, as the second
                    // element. Any other mode passes nothing.
                    if (cboAdjFreeModePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi)
                    {
                        SetFreeAdjStPla(new string[] { cboFreeFixedPtPla.Text });
                    }
                    else if (cboAdjFreeModePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtsAndScale)
                    {
                        SetFreeAdjStPla(new string[] { cboFreeFixedPtPla.Text, cboFreeAziPt.Text });
                    }
                }
            }
        }

        #region GNSS

        private void btnGnss_Click(object sender, EventArgs e)
        {
            // Opens the GNSS context menu directly under the button, at its bottom-left corner.
            ctxtMnuGnss.Show(btnGnss, new System.Drawing.Point(0, btnGnss.Height));
        }

        private void ctxtMnuGnssCopy_Click(object sender, EventArgs e)
        {
            // The clipboard object carries two formats: the window itself under the custom
            // "GeoSuite\\LTOP" name, and a plain-text table for other programs.
            DataObject dataObj = new DataObject();
            dataObj.SetData("GeoSuite\\LTOP", this);

            // Copy only the contents of the GNSS grid to the clipboard
            StringBuilder strBuf = new StringBuilder();

            // iRow and iCol step in lockstep with jRow and jCol. Row 0 (the header) is included,
            // and column 0 (row numbers) is skipped.
            int iRow = 0;
            for (int jRow = 0; jRow < gridGnss.RowsCount; jRow++)
            {
                int iCol = 1;  // ! Start col. = 1 = pt_name !

                for (int jCol = 1; jCol < gridGnss.ColumnsCount; jCol++)
                {
                    // Each cell is appended in its string form, with tabs between columns. For a
                    // grid with columns 0 to 2, each line reads "cell1\tcell2".
                    strBuf.Append(gridGnss[iRow, iCol]);
                    if (jCol < gridGnss.ColumnsCount -1)
                    {
                        strBuf.Append('\t');
                    }
                    iCol++;
                }

                // Rows are joined with CRLF and no separator follows the last row, which pastes
                // cleanly into spreadsheets.
                if (jRow < gridGnss.RowsCount - 1)
                {
                    strBuf.Append("\r\n");
                }
                iRow++;
            }

            dataObj.SetData(typeof(string), strBuf.ToString());
            System.Windows.Forms.Clipboard.SetDataObject(dataObj);
        }

        private void ctxtMnuGnssRowAdd_Click(object sender, EventArgs e)
        {
            // Add line at the end of the grid
            gridGnss.Rows.Insert(gridGnss.RowsCount);
            // The new last row is initialised with eleven blank values through LoadGnssGridLine,
            // the same routine the import uses to build rows.
            LoadGnssGridLine(gridGnss.RowsCount - 1, new object[] { "", "", "", "", "", "", "", "", "", "", "" });

            // Select the new line
            gridGnss.ShowCell(new Position(gridGnss.RowsCount - 1, 1), false);
            gridGnss.Selection.ResetSelection(false);
            gridGnss.Selection.SelectCell(new Position(gridGnss.RowsCount - 1, 1), true);
            gridGnss.Focus(true);
        }

        private void ctxtMnuGnssRowInsert_Click(object sender, EventArgs e)
        {
            int[] selectedCols = gridGnss.Selection.GetSelectionRegion().GetColumnsIndex();
            if (selectedCols != null)
            {
                // Acts only when the selection starts at column 0 (whole rows picked via the row
                // header) or lies in a single column. Other multi-column selections are ignored.
                if ((selectedCols.Length > 0 && selectedCols[0] == 0) || selectedCols.Length == 1)
                {
                    // Layout is suspended so the grid repaints once after all insertions instead
                    // of once per row.
                    gridGnss.SuspendLayout();

                    int[] selectedRows = gridGnss.Selection.GetSelectionRegion().GetRowsIndex();
                    // Walks the selected indices from last to first. With rows 2 and 5 selected,
                    // inserting at 5 first and then at 2 puts a blank row before each original
                    // row. The opposite order would shift old row 5 to 6, and the second blank row
                    // would land before old row 4.
                    for (int jRow = selectedRows.Length - 1; jRow >= 0; jRow--)
                    {
                        gridGnss.Rows.Insert(selectedRows[jRow]);
                        object[] gridLine = new object[] { "", "", "", "", "", "", "", "", "", "", "" };
                        LoadGnssGridLine(selectedRows[jRow], gridLine);
                    }

                    // Update rows number
                    for (int iRow = selectedRows[0]; iRow < gridGnss.RowsCount; iRow++)
                    {
                        gridGnss[iRow, 0].Value = iRow.ToString();
                    }

                    gridGnss.ResumeLayout();
                }
            }
        }

        private void ctxtMnuGnssRowRemove_Click(object sender, EventArgs e)
        {
            int[] selectedCols = gridGnss.Selection.GetSelectionRegion().GetColumnsIndex();
            if (selectedCols != null)
            {
                // Uses the same selection rule as insertion: whole rows, or a single column.
                if ((selectedCols.Length > 0 && selectedCols[0] == 0) || selectedCols.Length == 1)
                {
                    gridGnss.SuspendLayout();

                    int[] selectedRows = gridGnss.Selection.GetSelectionRegion().GetRowsIndex();
                    // Removal goes from the last selected index to the first, so indices still to
                    // be removed do not shift under the loop.
                    for (int jRow = selectedRows.Length - 1; jRow >= 0; jRow--)
                    {
                        // A row whose name cell is a ColumnHeader, which is the header row, is
                        // never removed, even when selected.
                        if (gridGnss[selectedRows[jRow], 1].GetType() != typeof(SourceGrid.Cells.ColumnHeader))
                        {
                            gridGnss.Rows.Remove(selectedRows[jRow]);
                        }
                    }

                    // Update rows number
                    for (int iRow = selectedRows[0]; iRow < gridGnss.RowsCount; iRow++)
                    {
                        gridGnss[iRow, 0].Value = iRow.ToString();
                    }

                    gridGnss.ResumeLayout();
                }
            }
        }

        private void ctxtMnuGnssSortAsc_Click(object sender, EventArgs e)
        {
            try
            {
                // Sorting uses the current selection. The first selected column is the key, and
                // the rows span the first to the last listed selected row.
                RangeRegion rowsCols = gridGnss.Selection.GetSelectionRegion();
                List<int> colIndices = new List<int>(rowsCols.GetColumnsIndex());
                List<int> rowIndices = new List<int>(rowsCols.GetRowsIndex());

                // Don't sort the 1rst row (header)
                rowIndices.Remove(0);

                // The sort range starts at column 1, so the row numbers in column 0 stay in order
                // while the data rows move.
                gridGnss.SortRangeRows(new Range(rowIndices[0], 1, rowIndices[rowIndices.Count - 1], gridGnss.ColumnsCount - 1),
                                       colIndices[0],
                                       true,
                                       new MultiColumnsComparer());

                gridGnss.Refresh();
            }
            catch (Exception)
            {
            }
        }

        private void ctxtMnuGnssSortDesc_Click(object sender, EventArgs e)
        {
            try
            {
                // Same steps as the ascending sort, with the direction flag set to false.
                RangeRegion rowsCols = gridGnss.Selection.GetSelectionRegion();
                List<int> colIndices = new List<int>(rowsCols.GetColumnsIndex());
                List<int> rowIndices = new List<int>(rowsCols.GetRowsIndex());

                // Don't sort the 1rst row (header)
                rowIndices.Remove(0);

                gridGnss.SortRangeRows(new Range(rowIndices[0], 1, rowIndices[rowIndices.Count - 1], gridGnss.ColumnsCount - 1),
                                       colIndices[0],
                                       false,
                                       new MultiColumnsComparer());

                gridGnss.Refresh();
            }
            catch (Exception)
            {
            }
        }

        private void ctxtMnuGnssEdit_Click(object sender, EventArgs e)
        {
            // Picks the cell whose value pre-fills the dialog. The first non-header selected cell
            // is used, but if it lies in column 0 or 1, column 2 of the same row is used instead.
            // When no such cell exists, the active position is kept.
            Position editPosition = gridGnss.Selection.ActivePosition;
            foreach (Position position in gridGnss.Selection.GetSelectionRegion().GetCellsPositions())
            {
                // Column start = 2 = process !
                if (gridGnss[position].GetType() != typeof(SourceGrid.Cells.ColumnHeader) &&
                    gridGnss[position].GetType() != typeof(SourceGrid.Cells.RowHeader))
                {
                    editPosition = position;
                    if (position.Column >= 2)
                    {
                        break;
                    }
                    else
                    {
                        editPosition = new Position(position.Row, 2);
                        break;
                    }
                }
            }

            InputBox inputBox = new InputBox(MainForm.LangResx.GetString("inpu_btnOk", MainForm.LangCulture),
                                             MainForm.LangResx.GetString("inpu_btnCancel", MainForm.LangCulture));
            string pointName = (string)gridGnss[editPosition].Value;
            // The localized prompt stores line breaks as literal "\n" sequences, which are turned
            // into real newlines here.
            if (inputBox.ShowDialog(MainForm.LangResx.GetString("para_msgPointsEdit", MainForm.LangCulture).Replace("\\n", "\n"),
                                    ctxtMnuGnssEdit.Text.TrimEnd('.'),
                                    pointName,
                                    true,
                                    false) == DialogResult.OK)
            {
                object inputValue = inputBox.InputText;
                try
                {
                    // The entered text is written to every selected non-header cell, not only to
                    // the cell shown in the dialog. Any failure during the writes is swallowed.
                    foreach (Position position in gridGnss.Selection.GetSelectionRegion().GetCellsPositions())
                    {
                        if (gridGnss[position].GetType() != typeof(SourceGrid.Cells.ColumnHeader) &&
                            gridGnss[position].GetType() != typeof(SourceGrid.Cells.RowHeader))
                        {
                            gridGnss[position].Value = inputValue;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void ctxtMnuGnssClear_Click(object sender, EventArgs e)
        {
            // Clearing needs a Yes in the warning box. It rebuilds the grid through InitGnssGrid
            // and resets the stored scroll marker to -1.
            if (MessageBox.Show(this, MainForm.LangResx.GetString("para_msgClearGnss", MainForm.LangCulture), ctxtMnuGnssClear.Text, MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                InitGnssGrid();
                _previousScrollGnss = -1;
            }
        }

        private void mnuShortcutAdd_Click(object sender, EventArgs e)
        {
            ctxtMnuGnssRowAdd_Click(sender, e);
        }

        private void mnuShortcutAdd2_Click(object sender, EventArgs e)
        {
            // This shortcut appends a row only when the active cell is already on the last row.
            if (gridGnss.Selection.ActivePosition.Row == gridGnss.Rows.Count - 1)
            {
                ctxtMnuGnssRowAdd_Click(sender, e);
            }
        }

        private void mnuShortcutInsertAbove_Click(object sender, EventArgs e)
        {
            ctxtMnuGnssRowInsert_Click(sender, e);
        }

        private void mnuShortcutRemove_Click(object sender, EventArgs e)
        {
            ctxtMnuGnssRowRemove_Click(sender, e);
        }

        private void ctxtMnuSuppPts_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Check-all and delete-all are enabled only when the points grid has rows beyond the
            // first one.
            ctxtMnuSuppPtsCheckAll.Enabled = gridPoints.RowsCount > 1;
            ctxtMnuSuppPtsDelAll.Enabled = gridPoints.RowsCount > 1;
        }

        private void ctxtMnuGnss_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Import is offered only once the list of session names used by the measures exists.
            // Clear is offered only when the GNSS grid has rows beyond the first one.
            ctxtMnuGnssImportMes.Enabled = _measuresUsedGnssSessionNames != null;
            ctxtMnuGnssClear.Enabled = gridGnss.RowsCount > 1;
        }

        private void btnGnssImportMes_Click(object sender, EventArgs e)
        {
            ctxtMnuGnssImportMes_Click(sender, e);
        }

        private void ctxtMnuGnssImportMes_Click(object sender, EventArgs e)
        {
            if (_measuresUsedGnssSessionNames != null)
            {
                // When the grid holds only its first row, the import runs without asking.
                // Otherwise the user must confirm.
                if (gridGnss.RowsCount <= 1 ||
                    MessageBox.Show(MainForm.LangResx.GetString("para_msgImportGnssFromMes", MainForm.LangCulture).Replace("\\n", "\n"),
                                    ctxtMnuGnssImportMes.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    gridGnss.SuspendLayout();

                    // Collects the session names that survive the pruning pass, so the second pass
                    // adds only sessions that are missing.
                    List<string> gridGnssSessions = new List<string>();

                    int indexFirstRemovedGnss = -1;
                    // Walks bottom-up down to row 1, leaving the header alone. Removing from the
                    // bottom keeps the indices of rows not yet visited valid.
                    for (int iRow = gridGnss.RowsCount - 1; iRow > 0; iRow--)
                    {
                        // Remove GNSS measures that aren't used in the LTOP size found in GNSS files
                        if (gridGnss[iRow, 1].Value == null ||
                            !_measuresUsedGnssSessionNames.Contains(gridGnss[iRow, 1].Value))
                        {
                            // Rows are visited in descending order, so this ends holding the
                            // lowest removed index, which is where renumbering must start.
                            indexFirstRemovedGnss = iRow;
                            gridGnss.Rows.Remove(iRow);
                        }
                        else
                        {
                            gridGnssSessions.Add(gridGnss[iRow, 1].Value.ToString());
                        }
                    }

                    if (indexFirstRemovedGnss > -1)
                    {
                        // Update rows number
                        for (int iRow = indexFirstRemovedGnss; iRow <= gridGnss.RowsCount - 1; iRow++)
                        {
                            gridGnss[iRow, 0].Value = iRow.ToString();
                        }
                    }

                    // Second pass: each used session not yet in the grid gets a new last row, in
                    // the order of the session list.
                    for (int numGnss = 0; numGnss < _measuresUsedGnssSessionNames.Count; numGnss++)
                    {
                        string sessionName = _measuresUsedGnssSessionNames[numGnss];

                        if (!gridGnssSessions.Contains(sessionName))
                        {
                            // Increasing RowsCount appends one empty row, which LoadGnssGridLine
                            // below fills.
                            gridGnss.RowsCount++;

                            string processPi = null;
                            string processRegJ = null;
                            string processRot = null;
                            string processMaint = null;
                            string processHoriz = null;
                            string processAlti = null;
                            string processSurv = null;
                            string processEdit = null;

                            // Default process
                            if (sessionName.Length == 7)
                            {
                                if (sessionName.Substring(0, 1) == "Y" || sessionName.Substring(0, 1) == "E" || sessionName.Substring(0, 1) == "-")
                                {
                                    if (sessionName.Substring(1, 1) == "X" || sessionName.Substring(1, 1) == "N" || sessionName.Substring(1, 1) == "-")
                                    {
                                        if (sessionName.Substring(2, 1) == "R" || sessionName.Substring(2, 1) == "-")
                                        {
                                            if (sessionName.Substring(3, 1) == "M" || sessionName.Substring(3, 1) == "F" || sessionName.Substring(3, 1) == "-")
                                            {
                                                if (sessionName.Substring(4, 1) == "H" || sessionName.Substring(4, 1) == "-")
                                                {
                                                    if (sessionName.Substring(5, 1) == "-")  // LTOP = no exclusion
                                                    {
                                                        if (sessionName.Substring(6, 1) == "M" || sessionName.Substring(6, 1) == "F" || sessionName.Substring(6, 1) == "-")
                                                        {
                                                            // The nested tests above already require each of
                                                            // these characters, so every per-flag test here
                                                            // yields "+". For example, "YXR-H-M" gives + + + + +
                                                            // for the first five flags and + for edit.
                                                            if (sessionName.Substring(0, 1) == "Y" || sessionName.Substring(0, 1) == "E" || sessionName.Substring(0, 1) == "-")
                                                            {
                                                                processPi = "+";
                                                            }
                                                            else
                                                            {
                                                                processPi = "-";
                                                            }

                                                            if (sessionName.Substring(1, 1) == "X" || sessionName.Substring(1, 1) == "N" || sessionName.Substring(1, 1) == "-")
                                                            {
                                                                processRegJ = "+";
                                                            }
                                                            else
                                                            {
                                                                processRegJ = "-";
                                                            }

                                                            if (sessionName.Substring(2, 1) == "R" || sessionName.Substring(2, 1) == "-")
                                                            {
                                                                processRot = "+";
                                                            }
                                                            else
                                                            {
                                                                processRot = "-";
                                                            }

                                                            if (sessionName.Substring(3, 1) == "M" || sessionName.Substring(3, 1) == "F" || sessionName.Substring(3, 1) == "-")
                                                            {
                                                                processMaint = "+";
                                                            }
                                                            else
                                                            {
                                                                processMaint = "-";
                                                            }

                                                            if (sessionName.Substring(4, 1) == "H" || sessionName.Substring(4, 1) == "-")
                                                            {
                                                                processHoriz = "+";
                                                            }
                                                            else
                                                            {
                                                                processHoriz = "-";
                                                            }

                                                            // Alti and Surv are set to "-".
                                                            processAlti = "-";
                                                            processSurv = "-";

                                                            if (sessionName.Substring(6, 1) == "M" || sessionName.Substring(6, 1) == "F" || sessionName.Substring(6, 1) == "-")
                                                            {
                                                                processEdit = "+";
                                                            }
                                                            else
                                                            {
                                                                processEdit = "-";
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // The row gets ten values: the session name, the eight process flags
                            // in column order, and a null final value.
                            LoadGnssGridLine(gridGnss.RowsCount - 1, new object[] {
                                _measuresUsedGnssSessionNames[numGnss], processPi, processRegJ, processRot, processMaint,
                                processHoriz, processAlti, processSurv, processEdit, null
                            });
                        }
                    }

                    gridGnss.ResumeLayout();
                }
            }
        }

        #endregion

        private void cboRefSys_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboRefSys.SelectedIndex > -1)
            {
                // An LTOP_EL coordinate format with the localized "Other" entry makes a and e2
                // editable and clears the ellipsoid name. It also forces AV93 off, keeping its
                // previous state in the checkbox Tag for later restoring.
                if (_coordinatesFileFormat.Name != null && _coordinatesFileFormat.Name.CompareTo("LTOP_EL") == 0 &&
                    cboRefSys.SelectedItem.ToString().CompareTo(MainForm.LangResx.GetString("para_cboRefSysOther", MainForm.LangCulture)) == 0)
                {
                    lblEllipsoid.Enabled = true;
                    lblEllipsoidName.Enabled = true;
                    lblEllipsoidA.Enabled = true;
                    lblEllipsoidE2.Enabled = true;
                    txtEllipsoidA.Enabled = true;
                    txtEllipsoidE2.Enabled = true;
                    txtEllipsoidA.ReadOnly = false;
                    txtEllipsoidE2.ReadOnly = false;
                    chkRelAv93.Tag = chkRelAv93.Checked;
                    chkRelAv93.Checked = false;
                    chkRelAv93.Enabled = false;
                    lblEllipsoidName.Text = "";
                }
                else
                {
                    // For any other choice, the ellipsoid fields are shown enabled only for the
                    // LTOP_EL format and are always read-only, because their values come from the
                    // system table below.
                    bool isEll = (_coordinatesFileFormat.Name != null && _coordinatesFileFormat.Name.CompareTo("LTOP_EL") == 0);
                    {
                        lblEllipsoid.Enabled = isEll;
                        lblEllipsoidName.Enabled = isEll;
                        lblEllipsoidA.Enabled = isEll;
                        lblEllipsoidE2.Enabled = isEll;
                        txtEllipsoidA.Enabled = isEll;
                        txtEllipsoidE2.Enabled = isEll;
                        txtEllipsoidA.ReadOnly = true;
                        txtEllipsoidE2.ReadOnly = true;
                    }

                    // The system code is the item text up to its first space, with a trailing ':'
                    // removed. An item "D3: …" gives "D3". The item text must contain a space, or
                    // Substring throws.
                    string refSys = cboRefSys.SelectedItem.ToString().Substring(0, cboRefSys.SelectedItem.ToString().IndexOf(" ")).TrimEnd(':');

                    // AV93 applies only to the "CH" system. When it becomes enabled again, the
                    // state saved in its Tag is restored.
                    chkRelAv93.Enabled = (refSys.CompareTo("CH") == 0);
                    if (chkRelAv93.Enabled && chkRelAv93.Tag != null)
                    {
                        chkRelAv93.Checked = (bool)chkRelAv93.Tag;
                    }

                    // Auto-completion of parameters related to reference system
                    string ellipsoidName = "";
                    // The fundamental point is held as name, E, N, H. A null coordinate shows as
                    // an empty text box, so an unlisted code clears the point.
                    object[] fundPtCoord = new object[] { "", null, null, null };

                    switch (refSys)
                    {
                        case "CH":
                            {
                                ellipsoidName = "BESSEL 1841";

                                // For "CH", the point depends on which projection suffix the item
                                // text contains: "03):" or "95):". With neither, the point stays
                                // blank while the ellipsoid is still set.
                                if (cboRefSys.SelectedItem.ToString().IndexOf("03):") > -1)
                                {
                                    fundPtCoord = new object[] { "NULLBERN", 600000.0000, 200000.0000, 0.0000 };
                                }
                                else if (cboRefSys.SelectedItem.ToString().IndexOf("95):") > -1)
                                {
                                    fundPtCoord = new object[] { "NULLBERN", 2600000.0000, 1200000.0000, 0.0000 };
                                }
                            }
                            break;
                        case "C1":
                            {
                                ellipsoidName = "BESSEL 1841";
                                fundPtCoord = new object[] { "NULLBERN", 2600000.0000, 1200000.0000, 0.0000 };
                            }
                            break;
                        case "D2":
                            {
                                ellipsoidName = "BESSEL 1841";
                                fundPtCoord = new object[] { "", 2500000.0000, 0.0000, 0.0000 };
                            }
                            break;
                        case "D3":
                            {
                                ellipsoidName = "BESSEL 1841";
                                fundPtCoord = new object[] { "", 3500000.0000, 0.0000, 0.0000 };
                            }
                            break;
                        case "D4":
                            {
                                ellipsoidName = "BESSEL 1841";
                                fundPtCoord = new object[] { "", 4500000.0000, 0.0000, 0.0000 };
                            }
                            break;
                        case "D5":
                            {
                                ellipsoidName = "BESSEL 1841";
                                fundPtCoord = new object[] { "", 5500000.0000, 0.0000, 0.0000 };
                            }
                            break;
                        case "D6":
                            {
                                ellipsoidName = "BESSEL 1841";
                                fundPtCoord = new object[] { "", 6500000.0000, 0.0000, 0.0000 };
                            }
                            break;
                        case "HR5":
                            {
                                ellipsoidName = "BESSEL 1841";
                                fundPtCoord = new object[] { "", 5500000.0000, 0.0000, 0.0000 };
                            }
                            break;
                        case "HR6":
                            {
                                ellipsoidName = "BESSEL 1841";
                                fundPtCoord = new object[] { "", 6500000.0000, 0.0000, 0.0000 };
                            }
                            break;
                        case "HR7":
                            {
                                ellipsoidName = "BESSEL 1841";
                                fundPtCoord = new object[] { "", 7500000.0000, 0.0000, 0.0000 };
                            }
                            break;
                        case "F1":
                        case "F2":
                        case "F3":
                            {
                                ellipsoidName = "CLARKE 1880 IGN";
                                fundPtCoord = new object[] { "", 600000.0000, 200000.0000, 0.0000 };
                            }
                            break;
                        case "F4":  // Corsica
                            {
                                ellipsoidName = "CLARKE 1880 IGN";
                                fundPtCoord = new object[] { "", 234.358, 185861.369, 0.0000 };
                            }
                            break;
                        case "F2E":  // Guyane
                            {
                                ellipsoidName = "CLARKE 1880 IGN";
                                fundPtCoord = new object[] { "", 600000.0000, 2200000.0000, 0.0000 };
                            }
                            break;
                        case "RGF93":
                            {
                                ellipsoidName = "GRS80";  // Equals WGS84 (difference = 100 mn)
                                fundPtCoord = new object[] { "", 700000.0000, 6600000.0000, 0.0000 };
                            }
                            break;
                        case "UTM30":
                        case "UTM31":
                        case "UTM32":
                            {
                                ellipsoidName = "GRS80";  // Equals WGS84 (difference = 100 mn)
                                fundPtCoord = new object[] { "", 500000.0000, 0.0000, 0.0000 };
                            }
                            break;
                        case "LUX":  // Luxembourg
                            {
                                ellipsoidName = "HAYFORD 1924";  // Equals International 1924 (ellipsoid de référence)
                                fundPtCoord = new object[] { "", 80000.0000, 100000.0000, 0.0000 };
                            }
                            break;
                        case "AL":  // Albanie
                            {
                                ellipsoidName = "KRASSOWSKIJ 1940";
                                fundPtCoord = new object[] { "", 4500000.0000, 0.0000, 0.0000 };
                            }
                            break;
                    }

                    double[] ellipsoidParams = null;
                    try
                    {
                        // Looks up a and e2 in the ellipsoid table. When no entry exists for the
                        // name, the catch clears the name label and leaves the a and e2 boxes
                        // unchanged.
                        ellipsoidParams = _ellipsoids[ellipsoidName];
                        double a = ellipsoidParams[0];
                        double e2 = ellipsoidParams[1];

                        lblEllipsoidName.Text = ellipsoidName;
                        txtEllipsoidA.Text = a.ToString();
                        txtEllipsoidE2.Text = e2.ToString();
                    }
                    catch (Exception)
                    {
                        lblEllipsoidName.Text = "";
                    }

                    // Coordinates are written with four decimals in the current culture's format,
                    // for example "2600000.0000".
                    txtFundPtName.Text = fundPtCoord[0].ToString();

                    if (fundPtCoord[1] == null)
                    {
                        txtFundPtE.Text = "";
                    }
                    else
                    {
                        txtFundPtE.Text = ((double)fundPtCoord[1]).ToString("0.0000");
                    }

                    if (fundPtCoord[2] == null)
                    {
                        txtFundPtN.Text = "";
                    }
                    else
                    {
                        txtFundPtN.Text = ((double)fundPtCoord[2]).ToString("0.0000");
                    }

                    if (fundPtCoord[3] == null)
                    {
                        txtFundPtH.Text = "";
                    }
                    else
                    {
                        txtFundPtH.Text = ((double)fundPtCoord[3]).ToString("0.0000");
                    }
                }
            }
        }

        private void radFundPtValues_CheckedChanged(object sender, EventArgs e)
        {
            // The three coordinate boxes are editable only while the explicit-values option is
            // selected.
            txtFundPtE.Enabled = radFundPtValues.Checked;
            txtFundPtN.Enabled = radFundPtValues.Checked;
            txtFundPtH.Enabled = radFundPtValues.Checked;

            if (radFundPtValues.Checked)
            {
                txtFundPtE.Text = "";
                txtFundPtN.Text = "";
                txtFundPtH.Text = "";

                // Restores the values saved in the Tags when the centre-of-gravity option was
                // chosen. A missing or non-numeric Tag leaves that box empty. A saved "600000"
                // comes back as "600000.0000".
                double fundPtE = 0;
                if (txtFundPtE.Tag != null && double.TryParse(txtFundPtE.Tag.ToString(), out fundPtE))
                {
                    txtFundPtE.Text = fundPtE.ToString("0.0000");
                }

                double fundPtN = 0;
                if (txtFundPtN.Tag != null && double.TryParse(txtFundPtN.Tag.ToString(), out fundPtN))
                {
                    txtFundPtN.Text = fundPtN.ToString("0.0000");
                }

                double fundPtH = 0;
                if (txtFundPtH.Tag != null && double.TryParse(txtFundPtH.Tag.ToString(), out fundPtH))
                {
                    txtFundPtH.Text = fundPtH.ToString("0.0000");
                }
            }
        }

        private void txtEllipsoidA_TextChanged(object sender, EventArgs e)
        {
            // Reverse lookup: the label is cleared first, so it names an ellipsoid only while both
            // boxes match a table entry exactly.
            lblEllipsoidName.Text = "";

            if (txtEllipsoidA.Text.Trim() != "" && txtEllipsoidE2.Text.Trim() != "")
            {
                foreach (KeyValuePair<string, double[]> kv in _ellipsoids)
                {
                    // The comparison is on strings, against each entry's default ToString form.
                    // "6378137" matches a stored 6378137, but "6378137.0" does not. The first
                    // matching entry wins.
                    if (txtEllipsoidA.Text.CompareTo(kv.Value[0].ToString()) == 0 &&
                        txtEllipsoidE2.Text.CompareTo(kv.Value[1].ToString()) == 0)
                    {
                        lblEllipsoidName.Text = kv.Key;
                        break;
                    }
                }
            }
        }

        private void txtEllipsoidE2_TextChanged(object sender, EventArgs e)
        {
            // Either parameter changing triggers the same reverse lookup, since the name depends
            // on both.
            txtEllipsoidA_TextChanged(sender, e);
        }

        private void chkPreanaPla_CheckedChanged(object sender, EventArgs e)
        {
            // The planimetric and altimetric preanalysis options always move together. The
            // inequality check keeps the two handlers from setting each other back and forth.
            if (chkPreanaAlt.Checked != chkPreanaPla.Checked)
            {
                chkPreanaAlt.Checked = chkPreanaPla.Checked;
            }

            // Robust adjustment is unavailable while preanalysis is on, and it is unchecked when
            // disabled so no hidden choice remains.
            chkRobustPla.Enabled = !chkPreanaPla.Checked;
            if (!chkRobustPla.Enabled)
            {
                chkRobustPla.Checked = false;
            }
        }

        private void chkPreanaAlt_CheckedChanged(object sender, EventArgs e)
        {
            if (chkPreanaPla.Checked != chkPreanaAlt.Checked)
            {
                chkPreanaPla.Checked = chkPreanaAlt.Checked;
            }

            // Mirrors the planimetric rule: altimetric robust adjustment is disabled and unchecked
            // during preanalysis.
            chkRobustAlt.Enabled = !chkPreanaAlt.Checked;
            if (!chkRobustAlt.Enabled)
            {
                chkRobustAlt.Checked = false;
            }
        }

        private void txtRelChi2Pla_TextChanged(object sender, EventArgs e)
        {
            // The altimetric chi² box follows the planimetric one only while it is enabled but
            // read-only. Once it becomes editable, the user's value is left alone.
            if (txtRelChi2Alt.Enabled && txtRelChi2Alt.ReadOnly)
            {
                txtRelChi2Alt.Text = txtRelChi2Pla.Text;
            }
        }

        private void btnGnssAdd_Click(object sender, EventArgs e)
        {
            ctxtMnuGnssRowAdd_Click(sender, e);
        }

        private void btnGnssDel_Click(object sender, EventArgs e)
        {
            ctxtMnuGnssRowRemove_Click(sender, e);
        }

        private void chkRelAv93_CheckedChanged(object sender, EventArgs e)
        {
            bool av93Checked = chkRelAv93.Checked;
            // The tolerance and category selectors only matter with AV93, so they are enabled
            // exactly when it is checked.
            lblRelTol.Enabled = av93Checked;
            cboRelTol.Enabled = av93Checked;
            lblRelCat.Enabled = av93Checked;
            cboRelCat.Enabled = av93Checked;
        }

        /// <summary>
        /// Compute COGs (Points Center) related with points coordinates.
        /// Returned array contains :
        /// - Index 0 : X
        /// - Index 1 : Y
        /// - Index 2 : Altitude
        /// </summary>
        private double[] ComputeCogCoordinates()
        {
            // Planimetric and altimetric sums are kept apart. 2D points feed only E and N, 1D
            // points only H, and 3D points feed both.
            double cogE = 0.0000;
            double cogN = 0.0000;
            double cogH = 0.0000;
            int nPlaPlanimetry = 0;
            int nPlaAltimetry = 0;

            if (_coordinates != null)
            {
                for (int iRow = 0; iRow < _coordinates.Count; iRow++)
                {
                    if (_coordinates[iRow] != null)
                    {
                        // Only planimetry coordinates are taken into account
                        if (_coordinates[iRow].GetDimension() == Dimension.Position_2D ||
                            _coordinates[iRow].GetDimension() == Dimension.PositionAndHeight_3D)
                        {
                            cogE += _coordinates[iRow].E;
                            cogN += _coordinates[iRow].N;
                            nPlaPlanimetry++;
                        }

                        // Only altimetry coordinates are taken into account
                        if (_coordinates[iRow].GetDimension() == Dimension.Height_1D ||
                            _coordinates[iRow].GetDimension() == Dimension.PositionAndHeight_3D)
                        {
                            cogH += _coordinates[iRow].H;
                            nPlaAltimetry++;
                        }
                    }
                }
            }

            // The array length tells callers which averages exist: 3 for E, N and H; 2 for E and N
            // only; 1 for H only. For a 3D point (100, 200, 10) and a 2D point (300, 400), the
            // result is [200, 300, 10].
            double[] cog = null;
            if (nPlaPlanimetry > 0 && nPlaAltimetry > 0)
            {
                cog = new double[3];
                cog[0] = cogE / nPlaPlanimetry;
                cog[1] = cogN / nPlaPlanimetry;
                cog[2] = cogH / nPlaAltimetry;
            }
            else if (nPlaPlanimetry > 0 && nPlaAltimetry == 0)
            {
                cog = new double[2];
                cog[0] = cogE / nPlaPlanimetry;
                cog[1] = cogN / nPlaPlanimetry;
            }
            else
            {
                // When there are no planimetric points, only the height average is returned. With
                // no usable coordinates at all, this is 0.0/0, which is NaN.
                cog = new double[1];
                cog[0] = cogH / nPlaAltimetry;
            }

            return cog;
        }

        private void radFundPtCog_CheckedChanged(object sender, EventArgs e)
        {
            if (radFundPtCog.Checked)
            {
                // The current texts are saved in the Tags before being overwritten, so switching
                // back to explicit values can restore them.
                txtFundPtE.Tag = txtFundPtE.Text;
                txtFundPtN.Tag = txtFundPtN.Text;
                txtFundPtH.Tag = txtFundPtH.Text;

                double[] cog = ComputeCogCoordinates();
                // With at least E and N available, they fill E and N. H takes the third average,
                // or "0.0000" when no heights exist.
                if (cog.Length >= 2)
                {
                    txtFundPtE.Text = cog[0].ToString("0.0000");
                    txtFundPtN.Text = cog[1].ToString("0.0000");

                    if (cog.Length == 3)
                    {
                        txtFundPtH.Text = cog[2].ToString("0.0000");
                    }
                    else
                    {
                        txtFundPtH.Text = "0.0000";
                    }
                }
                else
                {
                    // A one-element result holds only the height average, so E and N are set to
                    // zero.
                    txtFundPtE.Text = "0.0000";
                    txtFundPtN.Text = "0.0000";
                    txtFundPtH.Text = cog[0].ToString("0.0000");
                }
            }
        }

        private void btnRelEllEdit_Click(object sender, EventArgs e)
        {
            // Opens the ellipsoid-relation context menu directly under its edit button.
            ctxtMnuRelEll.Show(btnRelEllEdit, new System.Drawing.Point(0, btnRelEllEdit.Height));
        }

        private void btnRelEllAdd_Click(object sender, EventArgs e)
        {
            ctxtMnuRelEllAdd_Click(sender, e);
        }

        private void btnRelEllDel_Click(object sender, EventArgs e)
        {
            ctxtMnuRelEllDel_Click(sender, e);
        }

        private void btnRelErrAltEdit_Click(object sender, EventArgs e)
        {
            // Opens the altimetric-error context menu directly under its edit button.
            ctxtMnuRelErrAlt.Show(btnRelErrAltEdit, new System.Drawing.Point(0, btnRelErrAltEdit.Height));
        }

        private void btnRelErrAltAdd_Click(object sender, EventArgs e)
        {
            ctxtMnuRelErrAltAdd_Click(sender, e);
        }

        private void btnRelErrAltDel_Click(object sender, EventArgs e)
        {
            ctxtMnuRelErrAltDel_Click(sender, e);
        }

        private void ctxtMnuRelEllCopy_Click(object sender, EventArgs e)
        {
            DataObject dataObj = new DataObject();
            // Builds the same two clipboard formats as the GNSS copy: the window under the custom
            // name, plus tab-separated text.
            dataObj.SetData("GeoSuite\\LTOP", this);

            // Copy only the contents of the Tachy>GPS grid to the clipboard
            StringBuilder strBuf = new StringBuilder();

            // Header row 0 is included and column 0 is skipped. Columns are joined with tabs and
            // rows with CRLF, with no trailing separator.
            int iRow = 0;
            for (int jRow = 0; jRow < gridRelEll.RowsCount; jRow++)
            {
                int iCol = 1;  // ! Start col. = 1 = tach !

                for (int jCol = 1; jCol < gridRelEll.ColumnsCount; jCol++)
                {
                    strBuf.Append(gridRelEll[iRow, iCol]);
                    if (jCol < gridRelEll.ColumnsCount - 1)
                    {
                        strBuf.Append('\t');
                    }
                    iCol++;
                }

                if (jRow < gridRelEll.RowsCount - 1)
                {
                    strBuf.Append("\r\n");
                }
                iRow++;
            }

            dataObj.SetData(typeof(string), strBuf.ToString());
            System.Windows.Forms.Clipboard.SetDataObject(dataObj);
        }
    }
}
