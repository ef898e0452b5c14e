/*
 * Builds and trims the option lists of the window's combo boxes, and keeps the adjustment settings
 * in step with edits in the points grid and the instrument correction grid. Each combo box carries
 * an int[] in its Tag that maps original item positions to option ids. Removed options are marked
 * there with -998, so later calls can turn an option id into the position it now has in Items.
 * RemoveAdjComboBoxItems always rebuilds the full list before removing, and the per-type methods
 * then strip further options from that trimmed list. Grid handlers normalise edited cells,
 * recolour rows, write changes into the _adjustmentSettings lists found by matching cell values,
 * and mark the related file as modified.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Drawing.Printing;
using SourceGrid;


namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    public partial class ParametersWindow : Form, ParamWinAbstract
    {
        /// <summary>
        /// Turns an option id of one of the known combo boxes into its current position in Items.
        /// Returns -999 for a null sender and -1 when the Tag indexer is missing or empty.
        /// cboLayoutPrint passes offset 1 because its ids start at 1, and the others pass offset 0.
        /// Any other sender throws ParamWindowException.
        /// </summary>
        private int GetIndexComboBox(object sender, int option)
        {
            if (sender == null)
            {
                return -999;
            }

            int index = 0;
            ComboBox cbo = (ComboBox)sender;
            int[] cboIndexer = (int[])cbo.Tag;
            if (cboIndexer == null || cboIndexer.Length == 0)
            {   // empty indexer
                return -1;
            }

            if (((Control)sender).Name == cboSurveyType.Name)
            { index = GetIndexComboBox(cbo, cboIndexer, option, 0); }
            else if (((Control)sender).Name == cboLanguage.Name)
            { index = GetIndexComboBox(cbo, cboIndexer, option, 0); }
            else if (((Control)sender).Name == cboAdjTypeOut.Name)
            { index = GetIndexComboBox(cbo, cboIndexer, option, 0); }
            else if (((Control)sender).Name == cboAdjTypeInt.Name)
            { index = GetIndexComboBox(cbo, cboIndexer, option, 0); }
            else if (((Control)sender).Name == cboAdjTypeSink.Name)
            { index = GetIndexComboBox(cbo, cboIndexer, option, 0); }
            else if (((Control)sender).Name == cboAdjTypeSel.Name)
            { index = GetIndexComboBox(cbo, cboIndexer, option, 0); }
            else if (((Control)sender).Name == cboAdjTypeCorrInstr.Name)
            { index = GetIndexComboBox(cbo, cboIndexer, option, 0); }
            else if (((Control)sender).Name == cboAdjTypeCorrLevelPole.Name)
            { index = GetIndexComboBox(cbo, cboIndexer, option, 0); }
            else if (((Control)sender).Name == cboLayoutPrint.Name)
            { index = GetIndexComboBox(cbo, cboIndexer, option, 1); }
            else
            { throw new ParamWindowException(this, "unknown sender in method GetIndexToSelect"); }

            return index;
        }

        /// <summary>
        /// Walks the indexer to the slot whose position plus offset equals option, and subtracts
        /// the removed (negative) slots passed on the way, because those items are no longer in
        /// Items. Example: cboAdjTypeOut with 7 and 8 removed has the indexer
        /// {0,1,2,3,4,5,6,-998,-998,9}. Option 9 reaches slot 9 after counting two removed slots
        /// and returns 7, the position of the item labelled 9. With offset 1, cboLayoutPrint's
        /// indexer {-998,2,3} and option 2 give 1 - 1 = 0.
        /// </summary>
        private static int GetIndexComboBox(ComboBox cbo, int[] cboIndexer, int option, int offset)
        {
            if ((option - offset) >= cboIndexer.Length)
            {   // else exception by GetValue(index)
                return -999;
            }

            int index = -1;
            int countIgnoredOpt = 0;
            // A negative option returns -1 at once, before any slot is read.
            if (option < 0)
            {   // nearest line method flow control
                return index;
            }
            for (int i = 0; i < cboIndexer.Length; i++)
            {
                if ((i + offset) == option)
                {
                    // When the requested option itself was removed, the error is logged and index
                    // stays -1. The result is then -1 minus the removed slots counted so far,
                    // which is always negative.
                    if (((int)cboIndexer.GetValue(i)) < 0)
                    {   // ignored option
                        Output.WriteError(true, "Ignored option (Id = " + option + ") found! Index in comboBox "
                            + cbo.Name + " is not selectable");
                        break;
                    }
                    else
                    {
                        index = i;
                        break;
                    }
                }
                else if (((int)cboIndexer.GetValue(i)) < 0)
                {   // an ignored option was found
                    countIgnoredOpt++;
                }
            }
            return (index - countIgnoredOpt);
        }

        /// <summary>
        /// Rebuilds cboAdjTypeOut for the survey type chosen by index: 0 is national, 1 is
        /// engineering, and anything else is undefined. The selection is set only when
        /// indexAdjTypeOut is 0, which is item 0 in both trimmed lists. Other indexes leave the
        /// rebuilt box without a selection set here.
        /// </summary>
        private void SetAdjComboBoxItems(int indexSurveyType, int indexAdjTypeOut)
        {
            switch (indexSurveyType)
            {
                case 0:  // national survey
                    SetAdjTypeOutComboBoxItems(LnausSettings.LnausAdjustment.SurveyType.NationalSurvey);
                    if (indexAdjTypeOut == 0)
                    {
                        cboAdjTypeOut.SelectedIndex = indexAdjTypeOut;
                    }
                    break;
                case 1:  // engineering survey
                    SetAdjTypeOutComboBoxItems(LnausSettings.LnausAdjustment.SurveyType.EngineeringSurvey);
                    if (indexAdjTypeOut == 0)
                    {
                        cboAdjTypeOut.SelectedIndex = indexAdjTypeOut;
                    }
                    break;
                default:
                    SetAdjTypeOutComboBoxItems(LnausSettings.LnausAdjustment.SurveyType.Undefined);
                    break;
            }
        }

        /// <summary>
        /// Starts from the list RemoveAdjComboBoxItems leaves (every option but 7 and 8), then sets
        /// the altitude rounding and removes the survey-specific options. National survey keeps 0
        /// to 4 and 9 with rounding 3. Engineering survey keeps 0, 5 and 6 with rounding 4.
        /// Undefined keeps the base list and leaves numRoundingAlt unchanged; any other enum value
        /// throws.
        /// </summary>
        private void SetAdjTypeOutComboBoxItems(LnausSettings.LnausAdjustment.SurveyType type)
        {
            RemoveAdjComboBoxItems(cboAdjTypeOut);
            int[] ignoredOpt;
            switch (type)
            {
                case LnausSettings.LnausAdjustment.SurveyType.NationalSurvey:
                    numRoundingAlt.Value = 3;
                    ignoredOpt = new int[] { 5, 6 };
                    // Example: removing 5 and 6 takes position 5 twice, and the two -998 slots 7
                    // and 8 are then counted, leaving items 0 to 4 and 9.
                    SetComboBoxIgnoredOpt(ref cboAdjTypeOut, CheckIgnoredOptions(cboAdjTypeOut, ignoredOpt));
                    break;
                case LnausSettings.LnausAdjustment.SurveyType.EngineeringSurvey:
                    numRoundingAlt.Value = 4;
                    // Removing 1 to 4 takes position 1 four times. With the -998 slots 7 and 8
                    // also counted, option 9 is removed at position 9 - 6 = 3, leaving 0, 5 and 6.
                    ignoredOpt = new int[] { 1, 2, 3, 4, 9 };
                    SetComboBoxIgnoredOpt(ref cboAdjTypeOut, CheckIgnoredOptions(cboAdjTypeOut, ignoredOpt));
                    break;
                default:
                    throw new ParamWindowException(this, "unknown survey type (lnaus settings) in method ControlAdjComboBoxItems");
                case LnausSettings.LnausAdjustment.SurveyType.Undefined:
                    break;
            }
        }

        /// <summary>
        /// Works on the already trimmed list without rebuilding it, so RemoveAdjComboBoxItems must
        /// have run first and set the Tag. After that call removed 1, removing 2 leaves only item
        /// 0.
        /// </summary>
        private void SetAdjTypeSelComboBoxItems()
        {
            int[] ignoredOpt = new int[] { 2 };
            SetComboBoxIgnoredOpt(ref cboAdjTypeSel, CheckIgnoredOptions(cboAdjTypeSel, ignoredOpt));
        }

        /// <summary>
        /// RemoveAdjComboBoxItems already removed 1, 2, 3 and 5, and CheckIgnoredOptions drops
        /// those from {2,3,4,5}. Only 4 is removed here, leaving item 0.
        /// </summary>
        private void SetAdjTypeCorrLevelPoleComboBoxItems()
        {
            int[] ignoredOpt = new int[] { 2, 3, 4, 5 };
            SetComboBoxIgnoredOpt(ref cboAdjTypeCorrLevelPole, CheckIgnoredOptions(cboAdjTypeCorrLevelPole, ignoredOpt));
        }

        /// <summary>
        /// As with cboAdjTypeSel: option 1 is gone already, and removing 2 leaves only item 0.
        /// </summary>
        private void SetAdjTypeCorrInstrComboBoxItems()
        {
            int[] ignoredOpt = new int[] { 2 };
            SetComboBoxIgnoredOpt(ref cboAdjTypeCorrInstr, CheckIgnoredOptions(cboAdjTypeCorrInstr, ignoredOpt));
        }

        /// <summary>
        /// Filters out options already marked -998 in the Tag, so they are not removed from Items a
        /// second time. Option ids are used directly as indexer positions, which matches boxes
        /// built with offset 0. An empty input yields {-999}, which matches no loop position in
        /// SetComboBoxIgnoredOpt. If every option was already removed, the empty result makes that
        /// method return at once.
        /// </summary>
        private static int[] CheckIgnoredOptions(ComboBox cbo, int[] ignoredOpt)
        {
            if (ignoredOpt.Length == 0)
            {
                return new int[] { -999 };
            }
            int[] cboIndexer = (int[])cbo.Tag;
            List<int> ignoredOptCancel = new List<int>(ignoredOpt);
            foreach (int option in ignoredOpt)
            {
                if (cboIndexer[option] == -998)
                {
                    ignoredOptCancel.Remove(option);
                }
            }
            return ignoredOptCancel.ToArray();
        }

        /// <summary>
        /// Resets the box to its full option list, then removes the options listed for that box.
        /// cboSurveyType keeps both entries, and cboLanguage keeps only its first. Null is ignored,
        /// and an unknown box throws ParamWindowException.
        /// </summary>
        internal void RemoveAdjComboBoxItems(Object sender)
        {
            if (sender == null)
            {
                return;
            }
            // The rebuild runs first, so the removals below always apply to the full list and a
            // fresh Tag.
            SetAdjComboBoxItems(sender);
            ComboBox cbo = (ComboBox)sender;
            if (((Control)sender).Name == cboSurveyType.Name)
            {
                // do nothing
            }
            else if (((Control)sender).Name == cboLanguage.Name)
            {   // ignored options
                int[] ignoredOpt = new int[] { 1, 2, 3 };
                SetComboBoxIgnoredOpt(ref cbo, ignoredOpt, 0);
            }
            else if (((Control)sender).Name == cboAdjTypeOut.Name)
            {   // ignored options
                int[] ignoredOpt = new int[] { 7, 8 };
                SetComboBoxIgnoredOpt(ref cbo, ignoredOpt, 0);
            }
            else if (((Control)sender).Name == cboAdjTypeInt.Name)
            {   // ignored options
                int[] ignoredOpt = new int[] { 4 };
                SetComboBoxIgnoredOpt(ref cbo, ignoredOpt, 0);
            }
            else if (((Control)sender).Name == cboAdjTypeSink.Name)
            {   // ignored options
                int[] ignoredOpt = new int[] { 1, 2, 4, 5, 6 };
                SetComboBoxIgnoredOpt(ref cbo, ignoredOpt, 0);
            }
            else if (((Control)sender).Name == cboAdjTypeSel.Name)
            {   // ignored options
                int[] ignoredOpt = new int[] { 1 };
                SetComboBoxIgnoredOpt(ref cbo, ignoredOpt, 0);
            }
            else if (((Control)sender).Name == cboAdjTypeCorrInstr.Name)
            {   // ignored options
                int[] ignoredOpt = new int[] { 1 };
                SetComboBoxIgnoredOpt(ref cbo, ignoredOpt, 0);
            }
            else if (((Control)sender).Name == cboAdjTypeCorrLevelPole.Name)
            {   // ignored options
                int[] ignoredOpt = new int[] { 1, 2, 3, 5 };
                SetComboBoxIgnoredOpt(ref cbo, ignoredOpt, 0);
            }
            else if (((Control)sender).Name == cboLayoutPrint.Name)
            {   // ignored options
                // With offset 1, loop position 1 removes item 0 and marks slot 0, which holds
                // option 1.
                int[] ignoredOpt = new int[] { 1 };
                SetComboBoxIgnoredOpt(ref cbo, ignoredOpt, 1);
            }
            else
            { throw new ParamWindowException(this, "unknown sender in method RemoveAdjComboBoxItems"); }
        }

        /// <summary>
        /// Removes the listed options from Items and marks their indexer slots -998. Items shift
        /// left after each removal, so the position is reduced by every slot already gone. That
        /// count includes removals in this call (the post-increment inside RemoveAt) and slots
        /// already -998 from earlier calls. Example for cboAdjTypeOut with {7,8} and offset 0: slot
        /// 7 removes position 7, and slot 8 removes position 8 - 1 = 7. Does nothing for an empty
        /// list or an empty box.
        /// </summary>
        private static void SetComboBoxIgnoredOpt(ref ComboBox cbo, int[] ignoredOpt, int offset)
        {
            if (ignoredOpt.Length == 0 || cbo.Items.Count == 0)
            {
                return;
            }
            int countIgnoredOpt = 0;
            int[] cboIndexer = (int[])cbo.Tag;
            int indexerLength = cboIndexer.Length;
            for (int i = 0; i < indexerLength; i++)
            {
                if (ignoredOpt.Contains(i))
                {
                    cbo.Items.RemoveAt(i - offset - countIgnoredOpt++);
                    cboIndexer.SetValue(-998, i - offset);
                }
                else if (cboIndexer[i] == -998)
                {   // count non-selectable items
                    countIgnoredOpt++;
                }
            }
            // The array assigned back is the same one changed in place above.
            cbo.Tag = cboIndexer;
        }

        /// <summary>
        /// Offset-0 overload used by the per-type trimming methods.
        /// </summary>
        private static void SetComboBoxIgnoredOpt(ref ComboBox cbo, int[] ignoredOpt)
        {
            SetComboBoxIgnoredOpt(ref cbo, ignoredOpt, 0);
        }

        /// <summary>
        /// Clears the box and fills it with its complete label list, with a Tag indexer that holds
        /// each item's option id. Ids equal positions except for cboLayoutPrint, whose ids run from
        /// 1 to 3. Replacing the Tag discards all earlier removals. Null is ignored, and an unknown
        /// box throws ParamWindowException.
        /// </summary>
        private void SetAdjComboBoxItems(Object sender)
        {
            if (sender == null)
            {
                return;
            }
            ComboBox cbo = (ComboBox)sender;
            cbo.Items.Clear();

            if (((Control)sender).Name == cboSurveyType.Name)
            {
                cbo.Items.AddRange(new object[] { "National survey", "Engineering survey" });
                cbo.Tag = new int[] { 0, 1 };
            }
            else if (((Control)sender).Name == cboLanguage.Name)
            {
                cbo.Items.AddRange(new object[] { "German", "French", "Italian", "English" });
                cbo.Tag = new int[] { 0, 1, 2, 3 };
            }
            else if (((Control)sender).Name == cboAdjTypeOut.Name)
            {
                cbo.Items.AddRange(new object[] { "0: Leveling tests (adjusting)", "1: Measure protocol", "2: NationalSurvey default",
                      "3: NationalSurvey altitude", "4: NationalSurvey DH", "5: EngineerSurvey DH", "6: EngineerSurvey DHM",
                      "7: Leveling plot", "8: Leveling preparation", "9: NationalSurvey NF" });
                cbo.Tag = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            }
            else if (((Control)sender).Name == cboAdjTypeInt.Name)
            {
                cbo.Items.AddRange(new object[] { "0: Provisory (free)", "1: Provisory (free) -> export interpolation file", "2: Definitely (fixed)",
                      "3: Definitely (fixed) -> import interpolation file", "4: Definitely (fixed) -> input INT" });
                cbo.Tag = new int[] { 0, 1, 2, 3, 4 };
            }
            else if (((Control)sender).Name == cboAdjTypeSink.Name)
            {
                cbo.Items.AddRange(new object[] { "0: None", "1: Per positioning on solid ground", "2: Per positioning on asphalt"
                    , "3: All positionings (solid ground and asphalt)", "4: All positionings with time based function"
                    , "5: All positionings with temperature based function", "6: All positionings with time and temperature based function" });
                cbo.Tag = new int[] { 0, 1, 2, 3, 4, 5, 6 };
            }
            else if (((Control)sender).Name == cboAdjTypeSel.Name)
            {
                cbo.Items.AddRange(new object[] { "0: None", "1: Interactive", "2: File" });
                cbo.Tag = new int[] { 0, 1, 2 };
            }
            else if (((Control)sender).Name == cboAdjTypeCorrInstr.Name)
            {
                cbo.Items.AddRange(new object[] { "0: None", "1: General", "2: File" });
                cbo.Tag = new int[] { 0, 1, 2 };
            }
            else if (((Control)sender).Name == cboAdjTypeCorrLevelPole.Name)
            {
                cbo.Items.AddRange(new object[] { "0: None", "1: Transfer to PC", "2: Offset", "3: Offset and scale",
                      "4: Offset, scale and dilatation", "5: Offset, scale, dilatation and line" });
                cbo.Tag = new int[] { 0, 1, 2, 3, 4, 5 };
            }
            else if (((Control)sender).Name == cboLayoutPrint.Name)
            {
                cbo.Items.AddRange(new object[] { "1: Endless", "2: A4 landscape format", "3: A4 portrait format" });
                cbo.Tag = new int[] { 1, 2, 3 };
            }
            else
            { throw new ParamWindowException(this, "unknown sender in method SetAdjComboBoxItems"); }
            // Reached only for a known box, after Items and Tag are both set and before
            // RemoveAdjComboBoxItems removes anything.
            _parent.UpdateUI(this, cbo);
        }

        /// <summary>
        /// Opens the context menu that belongs to the clicked edit button, placed at x 0 and y
        /// equal to the button height so it drops down under the button. Any other sender throws
        /// ParamWindowException.
        /// </summary>
        private void OpenCtxtMenuGrid(object sender, EventArgs e)
        {
            if (((Control)sender).Name == btnPointsEdit.Name)
            {
                ctxtMnuPointsGridFixedPts.GetTemplate().GetContextMnu().Show(btnPointsEdit, new System.Drawing.Point(0, btnPointsEdit.Height));
            }
            else if (((Control)sender).Name == btnAdjOptEdit.Name)
            {
                ctxtMnuGridAdjSettings.GetTemplate().GetContextMnu().Show(btnAdjOptEdit, new System.Drawing.Point(0, btnAdjOptEdit.Height));
            }
            else if (((Control)sender).Name == btnInterpolOptEdit.Name)
            {
                ctxtMnuGridInterpolSettings.GetTemplate().GetContextMnu().Show(btnInterpolOptEdit, new System.Drawing.Point(0, btnInterpolOptEdit.Height));
            }
            else if (((Control)sender).Name == btnLevelPoleOptEdit.Name)
            {
                ctxtMnuGridCorrLevelPoleSettings.GetTemplate().GetContextMnu().Show(btnLevelPoleOptEdit, new System.Drawing.Point(0, btnLevelPoleOptEdit.Height));
            }
            else if (((Control)sender).Name == btnCorrInstrEdit.Name)
            {
                ctxtMnuGridCorrInstr.GetTemplate().GetContextMnu().Show(btnCorrInstrEdit, new System.Drawing.Point(0, btnCorrInstrEdit.Height));
            }
            else if (((Control)sender).Name == btnCalibrLevelPoleEdit.Name)
            {
                ctxtMnuGridCalibrLevelPoles.GetTemplate().GetContextMnu().Show(btnCalibrLevelPoleEdit, new System.Drawing.Point(0, btnCalibrLevelPoleEdit.Height));
            }
            else if (((Control)sender).Name == btnMeasSelEdit.Name)
            {
                ctxtMnuPointsGridMeasSel.GetTemplate().GetContextMnu().Show(btnMeasSelEdit, new System.Drawing.Point(0, btnMeasSelEdit.Height));
            }
            else
            { throw new ParamWindowException(this, "unknown sender in method OpenCtxtMenuGrid"); }
        }

        /// <summary>
        /// Handles edits in the altitude column (7) of the points grid; other columns return true
        /// untouched. A nonzero altitude makes the point fixed: the column 2 checkbox is checked
        /// and the row turns yellow. Zero makes it a control point, coloured white for point types
        /// T0V and T0H and gray otherwise. Returns false only when the edit is refused.
        /// </summary>
        private bool GridPoints_OnValueChanged(SourceGrid.Grid grid, Position cellPosition, bool fileReload)
        {
            if (cellPosition.Column == 7)
            {   // altitiude
                // Stores the cell as a double, so the later comparisons and the settings update
                // read a number whatever the editor produced.
                grid[cellPosition].Value = double.Parse(grid[cellPosition].Value.ToString());
                // Column 1 holds the point number, and subtracting the fixed rows gives the
                // ControlPoints index. For example, point 3 with one fixed row reads element 2.
                int pointNum = (int)grid[cellPosition.Row, 1].Value;
                LnausSettings.LnausAdjustment.AdjSettings.VerticalControlPoints controlPoint
                    = _adjustmentSettings.ControlPoints.ElementAt(pointNum - grid.FixedRows);

                // Refuses to clear the altitude of the only remaining fixed point. The old
                // altitude from the settings is written back, an error box is shown, and false is
                // returned before anything else changes.
                if (double.Parse(grid[cellPosition].Value.ToString()) == 0 && GetFixedPointsCount() == 1
                    && controlPoint.FixedPoint)
                {   // exception message:
                    grid[cellPosition.Row, 7].Value = controlPoint.Altitude;
                    Output.ShowMessageBox(this, MainWindowBase.TranslateTextUI(_parent, "para_msgFixedPointsError"),
                        ctxtMnuPointsGridFixedPts.GetTemplate().ctxtMnuPointsEdit.Text.TrimEnd('.'),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // The checkbox editor may be locked. It is unlocked while Checked is set, and its
                // earlier state is restored afterwards.
                bool cellFixedPointEnableEdit = grid[cellPosition.Row, 2].Editor.EnableEdit;
                if (!cellFixedPointEnableEdit)
                {   // edit is required with checkbox click
                    grid[cellPosition.Row, 2].Editor.EnableEdit = true;
                }

                if (double.Parse(grid[cellPosition].Value.ToString()) != 0)
                {   // fixed point
                    ((SourceGrid.Cells.CheckBox)grid[cellPosition.Row, 2]).Checked = true;
                    CellClickEvent.SetBackColorOfRow(grid, cellPosition.Row, Color.Yellow);
                }
                else
                {   // height variate only, control point now
                    ((SourceGrid.Cells.CheckBox)grid[cellPosition.Row, 2]).Checked = false;
                    // benchmark point coloured with Color.White; 
                    string pointType = (string)grid[cellPosition.Row, 5].Value;
                    CellClickEvent.SetBackColorOfRow(grid, cellPosition.Row,
                        (pointType == "T0V" || pointType == "T0H") ? Color.White : Color.Gray);
                }
                grid[cellPosition.Row, 2].Editor.EnableEdit = cellFixedPointEnableEdit;
                // During a file reload only the grid changes; the settings, the count and the file
                // state are left as they are.
                if (!fileReload)
                {
                    // Runs after the checkbox was set, because UpdateSettingsControlPoints reads
                    // the fixed flag from column 2.
                    UpdateSettingsControlPoints(grid, cellPosition);
                    UpdatePointsCount(grid);
                    Application.DoEvents();
                    cboTopologyFile.Tag = FileState.Modified;
                }
            }
            return true;
        }

        private void UpdateSettingsControlPoints(SourceGrid.Grid grid, Position cellPos)
        {
            List<LnausSettings.LnausAdjustment.AdjSettings.VerticalControlPoints> controlPoints = _adjustmentSettings.ControlPoints;
            // The settings index is the number in the last fixed column minus one, so 5 gives
            // element 4. The fixed flag comes from column 2, and the altitude is parsed again from
            // the edited cell.
            int elementPos = (int)grid[cellPos.Row, grid.FixedColumns - 1].Value - 1;
            controlPoints.ElementAt(elementPos).FixedPoint = (bool)grid[cellPos.Row, 2].Value;
            controlPoints.ElementAt(elementPos).Altitude = double.Parse(grid[cellPos].Value.ToString());
        }

        /// <summary>
        /// Counting is skipped while the grid's layout is suspended, as during bulk filling. When it
        /// is not suspended, counting starts on a new thread, and only gridPoints is accepted.
        /// </summary>
        private void UpdatePointsCount(SourceGrid.Grid grid)
        {
            Output.WriteInfo(_debug, "call UpdatePointsCount(SourceGrid.Grid grid.Name=" + grid.Name + ")");
            if (!grid.IsSuspended())
            {
                Thread analyzeThread = null;
                if (grid.Name == gridPoints.Name)
                { analyzeThread = new Thread(new ParameterizedThreadStart(AnalyzePointsCount)); }
                else
                { throw new ParamWindowException(this, "unknown grid in method UpdatePointsCount"); }
                // The started thread only marshals AnalyzePointsCount back to the UI thread, so
                // the counting runs on the control's thread while the caller continues.
                analyzeThread.Start();
            }
        }

        /// <summary>
        /// Counts the rows of gridPoints and writes the result into lblPointsCount. Called from
        /// another thread, it calls itself through Invoke, which runs it on the UI thread and waits
        /// for it. Exceptions in either branch are logged and go no further.
        /// </summary>
        private void AnalyzePointsCount(object param)
        {
            if (gridPoints.InvokeRequired)
            {   // this method can only be invoked by a thread other than the
                // thread that created the control's Windows handle.
                try
                {
                    AnalyzePointsCountCallback cb = new AnalyzePointsCountCallback(AnalyzePointsCount);
                    this.Invoke(cb, new object[] { param });
                }
                catch (Exception e)
                {
                    Output.WriteError(true, e.Message, e.StackTrace);
                    return;
                }
            }
            else
            {   // running on the thread that created the control
                try
                {
                    int sumSelectedPoints = 0;
                    int sumPoints = 0;
                    // Row 0 is skipped. A row counts as a point when column 1 is not empty, and as
                    // selected when column 2 also holds true.
                    for (int i = 1; i < gridPoints.RowsCount; i++)
                    {
                        if (gridPoints[i, 1].Value != null && gridPoints[i, 1].Value.ToString() != "")
                        {
                            sumPoints++;
                            if (gridPoints[i, 2].Value != null && (bool)gridPoints[i, 2].Value)
                            {   // selected point
                                sumSelectedPoints++;
                            }
                        }
                    }
                    // The literal backslash-n in the translated template becomes a line break, and
                    // the placeholders are filled. For example, 1 selected of 3 points sets
                    // {SELECTED} to 1 and {SUM} to 3; the find button is enabled only when at
                    // least one point exists.
                    lblPointsCount.Text = MainWindowBase.TranslateTextUI(_parent, "para_lblPointsCount").Replace(@"\n", "\n")
                        .Replace("{SELECTED}", sumSelectedPoints.ToString()).Replace("{SUM}", sumPoints.ToString());
                    btnPointsFind.Enabled = sumPoints > 0;
                }
                catch (Exception e)
                {
                    Output.WriteError(true, e.Message, e.StackTrace);
                    return;
                }
            }
        }

        /// <summary>
        /// Checks and stores an edit in the instrument correction grid, where column 1 is the
        /// instrument number, 2 the start, 3 the end and 4 the tilt correction. Returns true only
        /// when the edit passes every check and is not in a date-time cell. Each refusal and each
        /// date-time edit returns false.
        /// </summary>
        private bool GridCorrInstr_OnValueChanged(SourceGrid.Grid grid, Position cellPosition, bool fileReload)
        {
            // For edits of the instrument number or the tilt, the row turns yellow when the
            // absolute tilt reaches or passes the limit and white otherwise, and the tilt cell is
            // stored as a double.
            if (cellPosition.Column == 4 || cellPosition.Column == 1)
            {  // values of columns 1 or 4 affected
                // check tilt limit
                if (Math.Abs(double.Parse(grid[cellPosition.Row, 4].Value.ToString())) 
                    >= LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument.GetLimitOfTilt())
                {   // exception: tilt exceeds limit
                    CellClickEvent.SetBackColorOfRow(grid, cellPosition.Row, Color.Yellow);
                }
                else
                {
                    CellClickEvent.SetBackColorOfRow(grid, cellPosition.Row, Color.White);
                }
                grid[cellPosition.Row, 4].Value = double.Parse(grid[cellPosition.Row, 4].Value.ToString());
            }

            // Runs after the tilt colouring and overrides it: a missing or zero instrument number,
            // or a zero tilt, paints the row cornflower blue.
            if (grid[cellPosition.Row, 1].Value == null || int.Parse(grid[cellPosition.Row, 1].Value.ToString()) == 0
                || double.Parse(grid[cellPosition.Row, 4].Value.ToString()) == 0)
            {   // instrument number is empty or zero or correction is zero
                CellClickEvent.SetBackColorOfRow(grid, cellPosition.Row, Color.CornflowerBlue);
            }

            // An instrument number not listed in cboInstr is refused with a message and replaced
            // by the stored InstrId of the row's record. The lookup compares boxed ints, so only
            // int items can match.
            if (cellPosition.Column == 1 && grid[cellPosition.Row, 1].Value != null
                && !cboInstr.Items.Contains(int.Parse(grid[cellPosition.Row, 1].Value.ToString())))
            {   // exception: isolated instrument number
                Output.ShowMessageBox(this, MainWindowBase.TranslateTextUI(_parent, "para_msgEditInstrError")
                    .Replace("{NUMBER}", grid[cellPosition.Row, 1].Value.ToString()), 
                    ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridEdit.Text.TrimEnd('.'),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // 21 selects the end-date-and-tilt lookup, because the number now in column 1 is
                // the refused one.
                int index = GetIndexElementFromListCorrInstr(grid, new Position(cellPosition.Row, 21));
                // For a positive number the cell editor is also locked and false is returned. A
                // zero or negative number is only replaced, and processing goes on.
                if (int.Parse(grid[cellPosition.Row, 1].Value.ToString()) > 0)
                {   // positive input number - set instrument number of setting
                    grid[cellPosition.Row, 1].Editor.EnableEdit = false;
                    grid[cellPosition.Row, 1].Value = _adjustmentSettings.CorrInstruments[index].InstrId;
                    grid.Refresh();
                    return false;
                }
                else
                {
                    grid[cellPosition.Row, 1].Value = _adjustmentSettings.CorrInstruments[index].InstrId;
                }
            }

            if (!fileReload)
            {   // reload is false
                // A locked editor, as left by the refusal above, is unlocked here, and the call
                // returns false without storing anything.
                if (!grid[cellPosition.Row, 1].Editor.EnableEdit)
                {   // enable edit on swaping grid cell
                    grid[cellPosition.Row, 1].Editor.EnableEdit = true;
                    return false;
                }
                // Settings change only when the row's instrument number and start date do not
                // clash with another record.
                if (CheckIdentOfEditedDataRecordInstr(grid, cellPosition))
                {   // all attributes of performed instrument correction data record are unique
                    UpdateSettingsCorrInstr(grid, cellPosition);
                    cboCorrFileInstr.Tag = FileState.Modified;
                }
                else
                {   // invalid data input
                    return false;
                }
            }
            // Checked last, so a date-time edit is still stored above but always reports false.
            if (grid[cellPosition].Editor.GetType() == typeof(SourceGrid.Cells.Editors.DateTimePicker))
            {   // date time editor - do not capture
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false when the edited instrument number or start date would duplicate another
        /// record. In that case a message is shown and the cell is restored from the row's current
        /// record. Edits of columns above 2, or a missing instrument number, are not checked and
        /// return true. The row's record is found by end date and tilt, which these edits leave
        /// unchanged.
        /// </summary>
        private bool CheckIdentOfEditedDataRecordInstr(SourceGrid.Grid grid, Position cellPos)
        {
            List<LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument> instruments = _adjustmentSettings.CorrInstruments;
            int currElementPos = GetIndexElementFromListCorrInstr(grid, new Position(cellPos.Row, 21));
            int pos = cellPos.Column;
            bool isUnique = true;

            if (grid[cellPos.Row, 1].Value == null)
            {   // instrument number is empty (exception anyway already !)
                return isUnique;
            }
            int instrNum = int.Parse(grid[cellPos.Row, 1].Value.ToString());
            DateTime dateTimeStart = (DateTime)grid[cellPos.Row, 2].Value;

            if (pos > 2)
            {   // 4 | 21: no checking on values
                return isUnique;
            }

            for (int i = 0; i < instruments.Count; i++)
            {
                // The first record with the same number and start decides. If it is another
                // record, the edit is a duplicate. If it is the row's own record, false is
                // returned at once, with no message and no reset.
                if (instruments[i].InstrId == instrNum && instruments[i].DateTimeOfStart == dateTimeStart)
                {
                    if (i != currElementPos)
                    {
                        isUnique = false;
                        break;
                    }
                    else
                    {   // no need to check binding nodes like later for duplicates 
                        return false;
                    }
                }
            }
            if (!isUnique)
            {   // exception message:
                Output.ShowMessageBox(this, MainWindowBase.TranslateTextUI(_parent, "para_msgSaveInstrError"),
                    ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridEdit.Text.TrimEnd('.'),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Only the edited column is reset; the pos check above lets only columns 1 and 2
                // reach this point.
                switch (pos)
                {   // reset values
                    case 1:
                        grid[cellPos.Row, pos].Value = instruments[currElementPos].InstrId;
                        break;
                    case 2:
                        grid[cellPos.Row, pos].Value = instruments[currElementPos].DateTimeOfStart;
                        break;
                }
            }
            return isUnique;
        }

        /// <summary>
        /// Writes one edited cell of the correction grid into its record, found with fields the
        /// edit leaves unchanged. An instrument number edit uses end date and tilt (lookup 21).
        /// Other columns use that column's own lookup in GetIndexElementFromListCorrInstr. Columns
        /// other than 1 to 4 change nothing.
        /// </summary>
        private void UpdateSettingsCorrInstr(SourceGrid.Grid grid, Position cellPos)
        {
            List<LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument> instruments = _adjustmentSettings.CorrInstruments;
            int indexOfElement = 0;
            int pos = cellPos.Column;
            if (pos == 1)
            {   // corr-node instrument number changed
                indexOfElement = GetIndexElementFromListCorrInstr(grid, new Position(cellPos.Row, 21));
            }
            else
            {   // corr-node other than instrument number changed
                indexOfElement = GetIndexElementFromListCorrInstr(grid, cellPos);
            }

            switch (pos)
            {
                case 1:
                    instruments[indexOfElement].SetInstrId((int)grid[cellPos.Row, 1].Value);
                    break;
                case 2:
                    instruments[indexOfElement].SetDateTimeOfStart((DateTime)grid[cellPos.Row, 2].Value);
                    break;
                case 3:
                    instruments[indexOfElement].SetDateTimeOfEnd((DateTime)grid[cellPos.Row, 3].Value);
                    break;
                case 4:
                    instruments[indexOfElement].SetInstrTilt(double.Parse(grid[cellPos].Value.ToString()));
                    break;
            }
        }

        /// <summary>
        /// Builds a new correction record from dataRecord (number, comment, start, end and tilt at
        /// 0 to 4) and inserts it at index. A null or non-integer number becomes 0, because
        /// TryParse sets 0 on failure, and a null comment stays null. Entries 2 and 3 must be
        /// DateTime and entry 4 a double, or the casts throw.
        /// </summary>
        private void UpdateSettingsCorrInstr(SourceGrid.Grid grid, int index, object[] dataRecord)
        {
            List<LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument> instruments = _adjustmentSettings.CorrInstruments;
            // nodes instrument & start
            int instrNumber = 0;
            // empty instrument node reading
            if (dataRecord[0] == null)
            {   // field of instrument node is empty: not int32-parseable
                instrNumber = 0;
            }
            else
            {   // simple object value: may contain any data type
                int.TryParse(dataRecord[0].ToString(), out instrNumber);
            }

            // node comment
            string comment;
            if (dataRecord[1] == null)
            {   // exists if and only if node has no comment
                comment = null;
            }
            else
            {   // simple object value: may contain any data type
                comment = dataRecord[1].ToString();
            }

            // new instrument correction record
            LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument instrument
                = new LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument(instrNumber, comment,
                    (DateTime)dataRecord[2], (DateTime)dataRecord[3], (double)dataRecord[4]);
            instruments.Insert(index, instrument);
        }

        /// <summary>
        /// Removes the record that matches the grid row, found with the column-4 lookup: number and
        /// start date, or start and end date when the number is empty. The row must match a stored
        /// record, because -99 is not a valid index for RemoveAt.
        /// </summary>
        private void UpdateSettingsCorrInstr(SourceGrid.Grid grid, int rowIndex)
        {
            List<LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument> instruments = _adjustmentSettings.CorrInstruments;
            int indexOfElement = GetIndexElementFromListCorrInstr(grid, new Position(rowIndex, 4));
            instruments.RemoveAt(indexOfElement);
        }

        /// <summary>
        /// Finds the CorrInstruments index for a grid row using the fields that an edit of
        /// cellPos.Column does not change. 21 and 31 are not grid columns but lookup modes, used as
        /// fallbacks and by callers. The first match wins, and -99 is returned when nothing matches
        /// or the column has no lookup.
        /// </summary>
        private int GetIndexElementFromListCorrInstr(SourceGrid.Grid grid, Position cellPos)
        {
            List<LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument> instruments = _adjustmentSettings.CorrInstruments;
            int indexOfElement = -99;
            int colInd = cellPos.Column;
            switch (colInd)
            {
                default:  // thou shall not be enumerated
                    break;
                case 1:  // lookup by start and end date
                    DateTime startDateTime;
                    DateTime endDateTime;
                    startDateTime = (DateTime)grid[cellPos.Row, 2].Value;
                    endDateTime = (DateTime)grid[cellPos.Row, 3].Value;
                    for (int i = 0; i < instruments.Count; i++)
                    {
                        if (startDateTime == instruments[i].DateTimeOfStart && endDateTime == instruments[i].DateTimeOfEnd)
                        {
                            indexOfElement = i;
                            break;
                        }
                    }
                    break;
                case 2:  // dateTimeStart field changed
                    // Without an instrument number, the start-date edit falls back to end date and
                    // tilt.
                    if (grid[cellPos.Row, 1].Value == null)
                    {
                        goto case 21;
                    }
                    int instrNum = int.Parse(grid[cellPos.Row, 1].Value.ToString());
                    endDateTime = (DateTime)grid[cellPos.Row, 3].Value;
                    for (int i = 0; i < instruments.Count; i++)
                    {
                        if (instrNum == instruments[i].InstrId && endDateTime == instruments[i].DateTimeOfEnd)
                        {
                            indexOfElement = i;
                            break;
                        }
                    }
                    break;
                case 21:  // lookup by end date and tilt
                    endDateTime = (DateTime)grid[cellPos.Row, 3].Value;
                    double correction = double.Parse(grid[cellPos.Row, 4].Value.ToString());
                    for (int i = 0; i < instruments.Count; i++)
                    {
                        // Tilts are compared as exact doubles, so the cell must hold the same
                        // parsed value as the record.
                        if (endDateTime == instruments[i].DateTimeOfEnd && correction == instruments[i].InstrTilt)
                        {
                            indexOfElement = i;
                            break;
                        }
                    }
                    break;
                case 3:  // dateTimeEnd field changed
                    // Without an instrument number, the end-date edit falls back to start date and
                    // tilt.
                    if (grid[cellPos.Row, 1].Value == null)
                    {
                        goto case 31;
                    }
                    instrNum = int.Parse(grid[cellPos.Row, 1].Value.ToString());
                    startDateTime = (DateTime)grid[cellPos.Row, 2].Value;
                    for (int i = 0; i < instruments.Count; i++)
                    {
                        if (instrNum == instruments[i].InstrId && startDateTime == instruments[i].DateTimeOfStart)
                        {
                            indexOfElement = i;
                            break;
                        }
                    }
                    break;
                case 31:  // lookup by start date and tilt
                    startDateTime = (DateTime)grid[cellPos.Row, 2].Value;
                    correction = double.Parse(grid[cellPos.Row, 4].Value.ToString());
                    for (int i = 0; i < instruments.Count; i++)
                    {
                        if (startDateTime == instruments[i].DateTimeOfStart && correction == instruments[i].InstrTilt)
                        {
                            indexOfElement = i;
                            break;
                        }
                    }
                    break;
                // Tilt edit: looked up by number and start date, or by start and end date when the
                // number is empty.
                case 4:
                    if (grid[cellPos.Row, 1].Value == null)
                    {
                        goto case 1;
                    }
                    instrNum = int.Parse(grid[cellPos.Row, 1].Value.ToString());
                    startDateTime = (DateTime)grid[cellPos.Row, 2].Value;
                    for (int i = 0; i < instruments.Count; i++)
                    {
                        if (instrNum == instruments[i].InstrId && startDateTime == instruments[i].DateTimeOfStart)
                        {
                            indexOfElement = i;
                            break;
                        }
                    }
                    break;
            }
            return indexOfElement;
        }
    }
}
