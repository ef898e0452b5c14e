/*
 * Reacts to the parameter window's comboboxes, checkboxes, tab controls and note labels, and
 * writes the chosen options into the settings of the LnausTransformer held by _parent. A
 * combobox's visible index is turned into a stable option id through the int[] kept in its Tag
 * (GetOptionId); the handlers store that id in the adjustment settings and then show or hide
 * free-note labels and groups, or reload file contents and grids. File comboboxes are filled
 * through AddItemFileComboBox, which can detach every SelectedIndexChanged handler while it
 * selects an item, so selecting in code does not start a second load. Many handlers return early
 * unless their control is enabled or focused, so a value set in code does not cascade into
 * reloads. The helpers at the end build file dialogs, toggle reload buttons by file existence and
 * read combobox event lists through reflection.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using dortavel.geodesy.fileeditor;

namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    /// <summary>
    /// Parameters Window  for Settings of Control Points. 
    /// </summary>
    public partial class ParametersWindow : System.Windows.Forms.Form, ParamWinAbstract
    {
        #region Event-Handler and Methods

        #region Event-Handler and Methods-Head

        #region Event-Handler and Methods-Head-Combobox

        /// <summary>
        /// Method, called on index changed of combobox
        /// </summary>
        private void cboAdjTypeInt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call cboAdjTypeInt_SelectedIndexChanged(object sender, EventArgs e)");

            // Because the id comes from the Tag indexer, hidden items do not shift it. Ids 1 and 3
            // show the interpolation file group, and every other id hides it, including the -1 and
            // -999 error returns.
            int selOption = GetOptionId(sender);
            if (selOption == 1 ||
                 selOption == 3)
                grpInterpolFile.Visible = true;
            else
                grpInterpolFile.Visible = false;
        }

        /// <summary>
        /// Method, called on index changed of combobox
        /// </summary>
        private void cboAdjTypeSel_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call cboAdjTypeSel_SelectedIndexChanged(object sender, EventArgs e)");

            int selOption = GetOptionId(sender);
            // The id is stored in the shared settings before any check, so a negative error id
            // from GetOptionId is stored as well.
            GetSettingsLnaus().AdjustmentSettings.SelectionType = selOption;
            if (selOption == 0 ||
                selOption == 1)
            {
                // For ids 0 and 1 the note is hidden only when GetIndexComboBox(cboAdjTypeSel, 2)
                // is non-negative and the file named in cboMeasSelFile exists. Id 2 always shows
                // the note, and any other id leaves its visibility unchanged.
                if (GetIndexComboBox(cboAdjTypeSel, 2) >= 0 &&
                    File.Exists(cboMeasSelFile.Text))
                    lblFreeNoteMeasSel.Visible = false;
                else
                    lblFreeNoteMeasSel.Visible = true;
            }
            else if (selOption == 2)
                lblFreeNoteMeasSel.Visible = true;
        }

        /// <summary>
        /// Method, called on index changed of combobox
        /// </summary>
        private void cboAdjTypeCorrInstr_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call cboAdjTypeCorrInstr_SelectedIndexChanged(object sender, EventArgs e)");

            int selOption = GetOptionId(sender);
            // Follows the same rule as the selection handler above, but checks cboCorrFileInstr
            // and switches the instrument-correction note.
            GetSettingsLnaus().AdjustmentSettings.CorrInstrType = selOption;
            if (selOption == 0 ||
                selOption == 1)
            {
                if (GetIndexComboBox(cboAdjTypeCorrInstr, 2) >= 0 &&
                    File.Exists(cboCorrFileInstr.Text))
                    lblFreeNoteCorrInstr.Visible = false;
                else
                    lblFreeNoteCorrInstr.Visible = true;
            }
            else if (selOption == 2)
                lblFreeNoteCorrInstr.Visible = true;
        }

        /// <summary>
        /// Method, called on index changed of combobox
        /// </summary>
        private void cboAdjTypeCorrLevelPole_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call cboAdjTypeCorrLevelPole_SelectedIndexChanged(object sender, EventArgs e)");

            int selOption = GetOptionId(sender);
            GetSettingsLnaus().AdjustmentSettings.CorrLevelPoleType = selOption;
            if (selOption == 0 ||
                 selOption == 1)
            {
                // For ids 0 and 1 the calibration-file checkbox is disabled and cleared. Its
                // CheckedChanged handler returns when the box lacks focus, and a disabled box
                // cannot take focus, so no file reload starts from here.
                chkAdjTypeSelCalibrFile.Enabled = false;
                chkAdjTypeSelCalibrFile.Checked = false;

                // The note is shown when the combobox has only one item or when the calibration
                // file does not exist.
                if(cboAdjTypeCorrLevelPole.Items.Count == 1 ||
                    !File.Exists(cboCalibrFileLevelPoles.Text))
                    lblFreeNoteLevelPole.Visible = true;
                else
                    lblFreeNoteLevelPole.Visible = false;

            }
            else if(selOption == 2 ||
                 selOption == 3 ||
                 selOption == 4 ||
                 selOption == 5)
            {
                // For ids 2 to 5 the disabled checkbox only shows whether a separate calibration
                // file is chosen. It is checked when the text is non-blank and differs from
                // GetInstrumentsFilePath(); text equal to that path, or blank text, leaves it
                // unchecked.
                chkAdjTypeSelCalibrFile.Enabled = false;
                if (cboCalibrFileLevelPoles.Text != null &&
                    cboCalibrFileLevelPoles.Text.Trim().Length > 0 &&
                    cboCalibrFileLevelPoles.Text != GetInstrumentsFilePath())
                    chkAdjTypeSelCalibrFile.Checked = true;
                else
                    chkAdjTypeSelCalibrFile.Checked = false;

                lblFreeNoteLevelPole.Visible = true;
            }

            // The grid settings are rebuilt for every id, including ids outside 0 to 5 that change
            // no label.
            InitGridCorrLevelPoleSettings();
        }

        #endregion

        #region Event-Handler and Methods-Head-TextBox

        /// <summary>
        /// Method, called on index changed of combobox
        /// </summary>
        private void cboTopologyFile_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call cboTopologyFile_SelectedIndexChanged(object sender, EventArgs e)");

            // A disabled combobox loads nothing, so text changes made while it is disabled do not
            // reach LoadPointsFromFile.
            if (!cboTopologyFile.Enabled)
                return;

            // refresh
            LoadPointsFromFile(cboTopologyFile.Text, true);
        }

        /// <summary>
        /// Method, called on index changed of combobox
        /// </summary>
        private void cboCorrFileInstr_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call cboCorrFileInstr_SelectedIndexChanged(object sender, EventArgs e)");

            if (!cboCorrFileInstr.Enabled)
                return;

            // refresh
            LoadCorrInstrFromFile(cboCorrFileInstr.Text, true);
            // The autocomplete handler runs again after the load so that new protocol entries are
            // appended after the rows just read from the file. It reads neither sender nor e, so
            // the null argument is harmless.
            if (chkAutoCompleteCorrInstr.Checked)
                chkAutoCompleteCorrInstr_CheckedChanged(chkAutoCompleteCorrInstr, null);
        }

        /// <summary>
        /// Method, called on index changed of combobox
        /// </summary>
        private void cboCalibrFileLevelPoles_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call cboCalibrFileLevelPoles_SelectedIndexChanged(object sender, EventArgs e)");

            if (!cboCalibrFileLevelPoles.Enabled)
                return;

            // This enables the reload menu item and reload button only when the text names an
            // existing file, and disables them otherwise.
            CheckStateReloadFile(cboCalibrFileLevelPoles.Text, new object[]
                {
                    // reload
                    ctxtMnuGridCalibrLevelPoles.GetTemplate().ctxtMnuGridReload,
                    btnLevelPolesReload,
                }
            );

            // A message is shown only for non-blank text. For example, clearing the selection
            // gives empty text, so the load below stays silent. The adjustment-type handler is
            // then called again, because its note and checkbox depend on this combobox's text.
            bool showMessage = cboCalibrFileLevelPoles.Text != null && cboCalibrFileLevelPoles.Text.Trim().Length > 0;
            LoadCalibrLevelPolesFromFile(cboCalibrFileLevelPoles.Text, showMessage);

            // refresh message "free note"
            cboAdjTypeCorrLevelPole_SelectedIndexChanged(cboAdjTypeCorrLevelPole, e);
        }

        /// <summary>
        /// Method, called on index changed of combobox
        /// </summary>
        private void cboMeasSelFile_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call cboMeasSelFile_SelectedIndexChanged(object sender, EventArgs e)");

            // Follows the same enabled guard as the other file comboboxes, so a change made while
            // disabled loads nothing.
            if (!cboMeasSelFile.Enabled)
                return;

            LoadMeasSelFromFile(cboMeasSelFile.Text, true);
        }

        /// <summary>
        /// Method, called on index changed of combobox
        /// </summary>
        private void cboInstr_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call cboInstr_SelectedIndexChanged(object sender, EventArgs e)");

            if (!cboInstr.Enabled)
                return;

            // Rebuilds the instrument grid from the settings list, not from the file, so the new
            // instrument choice applies as a filter.
            InitGridCorrInstr(true, _adjustmentSettings.CorrInstruments);
        }

        /// <summary>
        /// Method, called on index changed of combobox
        /// </summary>
        private void cboLevelPole_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call cboLevelPole_SelectedIndexChanged(object sender, EventArgs e)");

            if (!cboLevelPole.Enabled)
                return;

            // Rebuilds the calibration grid from the settings list for the newly chosen level
            // pole.
            InitGridCalibrLevelPoles(true, _adjustmentSettings.CalibrLevelPoles);
        }

        /// <summary>
        /// Method, called on index changed of combobox
        /// </summary>
        private void cboInterpolFile_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The Tag is set to Modified when the interpolation type sits at the index of option 1
            // or 3, otherwise to Initialized. The one-argument AddItemFileComboBox never
            // overwrites a Modified tag, so this state survives later additions.
            cboInterpolFile.Tag = cboAdjTypeInt.SelectedIndex == GetIndexComboBox(cboAdjTypeInt, 1) ||
                                   cboAdjTypeInt.SelectedIndex == GetIndexComboBox(cboAdjTypeInt, 3) ?
                FileState.Modified : FileState.Initialized;
        }

        /// <summary>
        /// Method, called, when mouse wheel moves, to disable mouse wheel
        /// </summary>
        private void cboDisablingMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ((System.Windows.Forms.HandledMouseEventArgs)e).Handled = true; // DisableMouseWheel
        }

        /// <summary>
        /// Method, called, when arrow key is pressed, to disable arrow key
        /// </summary>
        private void cboDisablingKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only the four arrow keys are swallowed, so the selection cannot be stepped by
            // keyboard; every other key passes through.
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                e.Handled = true; // DisableArrowKey
        }

        /// <summary>
        /// Method, called on index changed of combobox
        /// </summary>
        private void cboEpoch_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call cboEpoch_SelectedIndexChanged(object sender, EventArgs e)");
            // Follows the same enabled guard as the other selection comboboxes.
            if (!cboEpoch.Enabled)
                return;

            InitGridCalibrLevelPoles(true, _adjustmentSettings.CalibrLevelPoles);
            // The filter options are updated after the grid is rebuilt, from the same settings
            // list.
            UpdateFilterOptionLevelPole(_adjustmentSettings.CalibrLevelPoles);
        }

        #endregion

        #region Event-Handler and Methods-Head-Tabs

        /// <summary>
        /// Method, called on changing selected index of tabControl
        /// </summary>
        private void tabParameters_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Refresh
            switch (((System.Windows.Forms.TabControl)sender).SelectedIndex)
            {
                // Only tabs 1 and 3 of the outer tab control force a resize; the other tabs do
                // nothing.
                case 1:
                    ResizeParamWindows();
                    break;
                case 3:
                    ResizeParamWindows();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Method, called on changing selected index of tabControl
        /// </summary>
        private void tabParamConfig_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Tabs 0 and 1 share one resize through the case fall-through.
            switch (((System.Windows.Forms.TabControl)sender).SelectedIndex)
            {
                case 0:
                case 1:
                    ResizeParamWindows();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Method, called on changing selected index of tabControl
        /// </summary>
        private void tabParamApp_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Tabs 1 to 3 resize; tab 0 and any later tabs do nothing.
            switch (((System.Windows.Forms.TabControl)sender).SelectedIndex)
            {
                case 1:
                case 2:
                case 3:
                    ResizeParamWindows();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Method, called on changing selected index of tabControl
        /// </summary>
        private void tabParamCorr_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Tabs 0 to 2 resize; any other index does nothing.
            switch (((System.Windows.Forms.TabControl)sender).SelectedIndex)
            {
                case 0:
                case 1:
                case 2:
                    ResizeParamWindows();
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Event-Handler and Methods-Head-Checkbox

        /// <summary>
        /// Method, called on change checkbox state
        /// </summary>
        private void chkAdjTypeSelCalibrFile_CheckedChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call chkAdjTypeSelCalibrFile_CheckedChanged(object sender, EventArgs e)");

            // The focus guard runs the reload only for a user click. When code sets Checked, as
            // the level-pole type handler does, the box is not focused and nothing happens.
            if (!chkAdjTypeSelCalibrFile.Focused)
                return;

            // Unchecked falls back to the instruments file. Setting SelectedItem to null may raise
            // the combobox's own handler with empty text, which disables the reload controls
            // without showing a message.
            if (!chkAdjTypeSelCalibrFile.Checked)
            {
                // Load Instruments file
                string fileName = GetInstrumentsFilePath();

                // select empty item
                this.cboCalibrFileLevelPoles.SelectedItem = null;

                // This checks that the file exists and enables or disables the reload menu item
                // and button to match.
                bool fileIsLoaded = CheckStateReloadFile(fileName, new object[]
                {
                    // reload
                    ctxtMnuGridCalibrLevelPoles.GetTemplate().ctxtMnuGridReload,
                    btnLevelPolesReload,
                });

                // The combobox handler is detached while the item is selected and attached again
                // afterwards, so selecting the file does not run its load. The grid is rebuilt
                // explicitly below instead.
                if (fileIsLoaded)
                {
                    // add combobox item, set file active and load
                    AddItemFileComboBox(
                        cboCalibrFileLevelPoles,
                        fileName,
                        new System.EventHandler(cboCalibrFileLevelPoles_SelectedIndexChanged));
                }
                else
                    cboCalibrFileLevelPoles.SelectedIndex = 0;

                // grid view
                InitGridCalibrLevelPoles(true);
                // Both branches end the same way: the grid is rebuilt, the note is shown and the
                // import message receives fileIsLoaded.
                lblFreeNoteLevelPole.Visible = true;
                ShowMsgNumberOfImportedData(ctxtMnuGridCalibrLevelPoles, "para_msgDataLoadSuccess", fileIsLoaded);

            }
            else
            {
                // Load file from new
                string levelpoleFile = GetSettingsLnaus().Files.CalibrLevelPoleFile;

                // Checked takes the calibration file path saved in the settings' Files section
                // instead of the instruments file.
                bool fileIsLoaded = CheckStateReloadFile(levelpoleFile, new object[]
                {
                    // reload
                    ctxtMnuGridCalibrLevelPoles.GetTemplate().ctxtMnuGridReload,
                    btnLevelPolesReload,
                });

                if (fileIsLoaded)
                {
                    AddItemFileComboBox(
                        cboCalibrFileLevelPoles,
                        levelpoleFile,
                        new System.EventHandler(cboCalibrFileLevelPoles_SelectedIndexChanged));
                }
                else
                    cboCalibrFileLevelPoles.SelectedIndex = 0;

                // grid view
                InitGridCalibrLevelPoles(true);
                lblFreeNoteLevelPole.Visible = true;
                ShowMsgNumberOfImportedData(ctxtMnuGridCalibrLevelPoles, "para_msgDataLoadSuccess", fileIsLoaded);

            }
        }

        /// <summary>
        /// Method, called on change checkbox state
        /// </summary>
        private void chkAdjTypeSelCalibrFile_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Method, called on change checkbox state
        /// </summary>
        private void chkSelectedPts_CheckedChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call chkSelectedPts_CheckedChanged(object sender, EventArgs e)");

            if (!chkSelectedPts.Focused)
                return;

            // This redraws the control-point grid from the settings list when the user toggles the
            // option; a change set in code is ignored by the focus guard.
            InitGridPoints(true, _adjustmentSettings.ControlPoints);
        }

        /// <summary>
        /// Method, called on change checkbox state
        /// </summary>
        private void chkInclTempPts_CheckedChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call chkInclTempPts_CheckedChanged(object sender, EventArgs e)");

            if (!chkInclTempPts.Focused)
                return;

            InitGridPoints(true, _adjustmentSettings.ControlPoints);
        }

        /// <summary>
        /// Method, called on change checkbox state
        /// </summary>
        private void chkInstrSel_CheckedChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call chkInstrSel_CheckedChanged(object sender, EventArgs e)");

            if (!chkInstrSel.Focused)
                return;

            // The instrument combobox is enabled exactly when the box is checked. Unchecking also
            // clears the selection and rebuilds the grid without that filter.
            cboInstr.Enabled = chkInstrSel.Checked;
            if (!chkInstrSel.Checked)
            {
                this.cboInstr.SelectedItem = null; // empty item
                InitGridCorrInstr(true, _adjustmentSettings.CorrInstruments);
            }
        }

        /// <summary>
        /// Method, called on change checkbox state
        /// </summary>
        private void chkLevelPoleEpochSel_CheckedChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call chkLevelPoleEpochSel_CheckedChanged(object sender, EventArgs e)");

            if (!chkLevelPoleEpochSel.Focused)
                return;

            cboLevelPole.Enabled = chkLevelPoleEpochSel.Checked;
            // The epoch combobox is enabled only when it holds more than one item, so a combobox
            // with just its one item stays disabled.
            cboEpoch.Enabled = chkLevelPoleEpochSel.Checked && cboEpoch.Items.Count > 1;
            if (!chkLevelPoleEpochSel.Checked)
            {
                this.cboLevelPole.SelectedItem = null; // empty item
                // The last item is selected as the empty choice. For example, with 4 items the
                // index becomes 3.
                this.cboEpoch.SelectedIndex = this.cboEpoch.Items.Count - 1; // empty item

                InitGridCalibrLevelPoles(true, _adjustmentSettings.CalibrLevelPoles);
            }
        }

        /// <summary>
        /// Method, called on change checkbox state
        /// </summary>
        private void chkInclRejectedMeas_CheckedChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call chkInclRejectedMeas_CheckedChanged(object sender, EventArgs e)");

            if (!chkInclRejectedMeas.Focused)
                return;

            // Redraws the measurement-selection grid, with or without rejected measurements, from
            // the settings list.
            InitGridMeasSel(true, _adjustmentSettings.AcceptedMeas);
        }

        /// <summary>
        /// Method, called on change checkbox state
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkAutoCompleteCorrInstr_CheckedChanged(object sender, System.EventArgs e)
        {
            Output.WriteInfo(_debug, "call chkAutoCompleteCorrInstr_CheckedChanged(object sender, EventArgs e)");

            // There is no focus guard, because the instrument file combobox also calls this
            // directly after a load. Nothing happens while the box is unchecked.
            if (!chkAutoCompleteCorrInstr.Checked)
                return;

            // objects
            List<LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument> corrInstruments = new List<LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument>();
            // One list receives every entry parsed from the protocol file, the other only the
            // entries SearchNewEntriesLevelTests reports as new. Rows are added only when both
            // calls return true.
            List<LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument> corrInstrumentsAdded = new List<LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument>();

            // get protocol entries, if exists
            if (ParseProtocolFile(ref corrInstruments) &&
                SearchNewEntriesLevelTests(corrInstruments, ref corrInstrumentsAdded))
            {

                // add grid
                var grid = (SourceGrid.Grid)gridCorrInstr;
                // Each new instrument becomes a row appended at the end. For example, with 5 rows
                // the insert creates row 5, and Count - 1 = 5 is then filled with id, start, end,
                // tilt and name.
                foreach (LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument corrInstr in corrInstrumentsAdded)
                {
                    grid.Rows.Insert(grid.Rows.Count);
                    gridCorrInstrLoadGridLine(grid.Rows.Count - 1, new object[] 
                        {
                               corrInstr.InstrId, corrInstr.DateTimeOfStart, corrInstr.DateTimeOfEnd, 
                               corrInstr.InstrTilt, corrInstr.InstrName
                        });

                    // add Filter item
                    UpdateFilterOptionInstr(corrInstrumentsAdded, true);
                }
                // The count placed in {NUMBER} is the number of added entries. The title is the
                // reload menu text with its trailing dots trimmed.
                Output.ShowMessageBox(this,
                    MainWindowBase.TranslateTextUI((MainWindowBase)_parent, "para_msgDataLoadSuccess").
                    Replace("{NUMBER}", corrInstrumentsAdded.Count.ToString()),
                    ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridReload.Text.TrimEnd(new char[] { '.' }),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

        /// <summary>
        /// Return list of measurements which should be added for semi-automatic
        /// </summary>
        /// <returns>list for measurements which can be added</returns>
        public List<LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument> GetListInstrToAdd()
        {
            // Used outside the window: this parses the protocol file without touching the grid and
            // returns only the new entries, or an empty list when parsing fails.
            Output.WriteInfo(_debug, "call GetListInstrToAdd() for protocol file " + GetSettingsLnaus().Files.MeasureProtFile);

            // objects
            List<LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument> corrInstruments = new List<LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument>();
            List<LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument> corrInstrumentsAdded = new List<LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument>();

            if (ParseProtocolFile(ref corrInstruments, false))
            {
                // The result of the search is not checked, so the success message appears even
                // when zero entries were added.
                SearchNewEntriesLevelTests(corrInstruments, ref corrInstrumentsAdded); // add protocol changes to instruments list
                Output.ShowMessageBox(this,
                    MainWindowBase.TranslateTextUI((MainWindowBase)_parent, "para_msgDataLoadSuccess").Replace("{NUMBER}", corrInstrumentsAdded.Count.ToString()),
                    MainWindowBase.TranslateTextUI((MainWindowBase)_parent, "para_ctxtMnuGridReload"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
                Output.ShowMessageBox(this,
                    MainWindowBase.TranslateTextUI((MainWindowBase)_parent, "para_msgMeasProtocolFileMissing"),
                    MainWindowBase.TranslateTextUI((MainWindowBase)_parent, "para_ctxtMnuGridReload"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

            // return object
            return corrInstrumentsAdded;
        }

        /// <summary>
        /// Return object list of measurements which should be added for semi-automatic
        /// </summary>
        /// <returns>list for measurements which can be added</returns>
        public object[] GetObjectsCorrInstrToAddInFileeditor(GridEdit gridEdit, LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument corrInstr)
        {
            // The array has one slot per column of the file format. Column 0 and every column past
            // 5 stay null, and columns 1 to 5 get start date, start time, end date, end time and
            // tilt. For example, 4 columns give [null, start date, start, end date], and tilt is
            // dropped.
            object[] rowArray = new object[gridEdit.FileFormat.ColumnsCount];
            for (int i = 0; i < gridEdit.FileFormat.ColumnsCount; i++)
            {
                switch (i)
                {
                    case 0:
                        continue;
                    case 1:
                        rowArray.SetValue(corrInstr.DateTimeOfStart.Date, i);
                        break;
                    case 2:
                        rowArray.SetValue(corrInstr.DateTimeOfStart, i);
                        break;
                    case 3:
                        rowArray.SetValue(corrInstr.DateTimeOfEnd.Date, i);
                        break;
                    case 4:
                        rowArray.SetValue(corrInstr.DateTimeOfEnd, i);
                        break;
                    case 5:
                        rowArray.SetValue(corrInstr.InstrTilt, i);
                        break;
                    default:
                        continue;
                }
            }
            return rowArray;
        }

        #region Event-Handler and Methods-Head-Labels

        /// <summary>
        /// Method, called when free note is clicked
        /// </summary>
        private void lblFreeNoteMeasSel_Click(object sender, System.EventArgs e)
        {
            // The innermost tab is selected first, then the middle and outer ones, so the target
            // page is already in place when the outer tab is shown. Focus comes last because a
            // control can only take focus once it is visible.
            Output.WriteInfo(_debug, "call lblFreeNoteMeasSel_Click(object sender, EventArgs e)");

            // opens the actual file
            tabParamCorr.SelectedTab = tabMeasSel;
            tabParamConfig.SelectedTab = tabCorrLeveling;
            tabParameters.SelectedTab = tabConfig;
            cboMeasSelFile.Focus();
        }

        /// <summary>
        /// Method, called when free note is clicked
        /// </summary>
        private void lblFreeNoteCorrInstr_Click(object sender, System.EventArgs e)
        {
            // Follows the same tab order as above, leading to the instrument correction file
            // combobox.
            Output.WriteInfo(_debug, "call lblFreeNoteCorrInstr_Click(object sender, EventArgs e)");

            // opens the actual file
            tabParamCorr.SelectedTab = tabCorrInstr;
            tabParamConfig.SelectedTab = tabCorrLeveling;
            tabParameters.SelectedTab = tabConfig;
            cboCorrFileInstr.Focus();
        }

        /// <summary>
        /// Method, called when free note is clicked
        /// </summary>
        private void lblFreeNoteLevelPole_Click(object sender, System.EventArgs e)
        {
            // Follows the same tab order as above, leading to the level pole calibration file
            // combobox.
            Output.WriteInfo(_debug, "call lblFreeNoteLevelPole_Click(object sender, EventArgs e)");

            // opens the actual file
            tabParamCorr.SelectedTab = tabCalibrLevelPoles;
            tabParamConfig.SelectedTab = tabCorrLeveling;
            tabParameters.SelectedTab = tabConfig;
            cboCalibrFileLevelPoles.Focus();
        }

        #endregion

        #endregion

        #endregion

        /// <summary>
        /// Gets the settings from the transformer.
        /// </summary>
        /// <returns>Lnaus settings</returns>
        private LnausSettings GetSettingsLnaus()
        {
            // Casts the parent's transformer to LnausTransformer, so this throws when any other
            // transformer is active.
            return ((LnausTransformer)_parent.GetTransformer()).LnausSettings;
        }
        /// <summary>
        /// Determines whether settings exist.
        /// </summary>
        private bool SettingsLnausExists()
        {
            // This reports only whether the settings object is non-null; it does not check its
            // contents.
            return ((LnausTransformer)_parent.GetTransformer()).LnausSettings != null;
        }
        /// <summary>
        /// Sets the settings to transformer 
        /// </summary>
        /// <param name="settings">The settings.</param>
        private void SetSettingsLnaus(LnausSettings settings)
        {
            ((LnausTransformer)_parent.GetTransformer()).LnausSettings = settings;
        }


        #region Initialisation-Methodes

        /// <summary>
        /// Method to ressize window
        /// </summary>
        private void ResizeParamWindows()
        {
            // The new client size is the outer size reduced by 16 and 39, with one pixel added or
            // removed in turn, because (-1)^n alternates. For example, counter 0 gives +1 and
            // counter 1 gives -1, so two calls in a row never set the same size.
            this.ClientSize = new System.Drawing.Size(this.Width - 16 + (int)(Math.Pow(-1, _counterResize++)), this.Height - 39);
            this.Refresh();
        }

        /// <summary>
        /// Method to initialise comboboxes
        /// </summary>
        private void InitItemsComboBoxesAdj()
        {
            // Comboboxes: remove items for which the settings are not made
            RemoveAdjComboBoxItems(cboSurveyType);
            // These are the same nine comboboxes that GetOptionId recognizes, and their Tag
            // indexers must match the items that remain after removal.
            RemoveAdjComboBoxItems(cboLanguage);
            RemoveAdjComboBoxItems(cboAdjTypeOut);
            RemoveAdjComboBoxItems(cboAdjTypeInt);
            RemoveAdjComboBoxItems(cboAdjTypeSink);
            RemoveAdjComboBoxItems(cboAdjTypeSel);
            RemoveAdjComboBoxItems(cboAdjTypeCorrInstr);
            RemoveAdjComboBoxItems(cboAdjTypeCorrLevelPole);
            RemoveAdjComboBoxItems(cboLayoutPrint);
        }

        /// <summary>
        /// Load file into gridview; load only file, if path existst.
        /// </summary>
        private bool ReloadFile(System.Windows.Forms.ComboBox cbo, string para_msgFileMissing, string para_msgFileError,
            System.Windows.Forms.ContextMenuStrip ctxt,
            System.Windows.Forms.ToolStripMenuItem item)
        {
            // close menu
            ctxt.Close();
            // The context menu is closed first so the warning box is not hidden behind it. This
            // method only checks the path; the caller does the load when it returns true.
            try
            {
                // Null, empty or missing paths give the para_msgFileMissing warning titled with
                // the menu item text. An exception while checking gives para_msgFileError instead,
                // and both return false.
                if (cbo.Text == null || cbo.Text.Length == 0 || !File.Exists(cbo.Text))
                {
                    Output.ShowMessageBox(this,
                        MainWindowBase.TranslateTextUI((MainWindowBase)_parent, para_msgFileMissing),
                        item.Text.TrimEnd(new char[] { '.' }),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                else // load file
                    return true;
            }
            catch (System.Exception)
            {
                Output.ShowMessageBox(this,
                    MainWindowBase.TranslateTextUI((MainWindowBase)_parent, para_msgFileError),
                    item.Text.TrimEnd(new char[] { '.' }),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Gets the open file dialog.
        /// </summary>
        /// <param name="combobox">The combobox.</param>
        /// <returns></returns>
        private System.Windows.Forms.OpenFileDialog GetOpenFileDialog(System.Windows.Forms.ComboBox cbo,
            string para_msgOpenFile, string para_msgOpenFileFilter)
        {
            // Build the dialog
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            try
            {
                // An invalid path makes GetDirectoryName throw. The error is logged and null is
                // returned, so callers must handle a null dialog.
                if (cbo.Text != "")
                    dlg.InitialDirectory = Path.GetDirectoryName(cbo.Text);

                dlg.FileName = cbo.Text;
            }
            catch (Exception ex)
            {
                // error
                Output.WriteError(true, ex.Message, ex.StackTrace);
                return null;
            }

            // set options
            dlg.Title = MainWindowBase.TranslateTextUI((MainWindowBase)_parent, para_msgOpenFile);
            string translatedFilter = MainWindowBase.TranslateTextUI((MainWindowBase)_parent, para_msgOpenFileFilter);
            // The filter is assigned only when the translation is not the string -998; otherwise
            // the dialog keeps its default of no filter.
            if (translatedFilter != "-998")
            {
                dlg.Filter = translatedFilter;
            }
            // With RestoreDirectory false, the dialog may leave the process's current directory at
            // the folder the user browsed to.
            dlg.RestoreDirectory = false;
            dlg.Multiselect = false;
            return dlg;
        }

        /// <summary>
        /// Gets the save file dialog: The initial Directory is the directory of combobox text
        /// </summary>
        /// <param name="combobox">The combobox.</param>
        /// <returns></returns>
        private System.Windows.Forms.SaveFileDialog GetSaveFileDialog(System.Windows.Forms.ComboBox cbo,
            string para_msgNewFile, string para_msgOpenFileFilter)
        {
            // Build the dialog
            System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
            try
            {
                // Works like the open dialog: an invalid combobox path is logged and returns null,
                // and the -998 check also guards the filter.
                if (cbo.Text != "")
                    dlg.InitialDirectory = Path.GetDirectoryName(cbo.Text);

                dlg.FileName = cbo.Text;
            }
            catch (Exception ex)
            {
                // error
                Output.WriteError(true, ex.Message, ex.StackTrace);
                return null;
            }

            // set options
            dlg.Title = MainWindowBase.TranslateTextUI((MainWindowBase)_parent, para_msgNewFile);
            string translatedFilter = MainWindowBase.TranslateTextUI((MainWindowBase)_parent, para_msgOpenFileFilter);
            if (translatedFilter != "-998")
            {
                dlg.Filter = translatedFilter;
            }
            dlg.RestoreDirectory = false;
            return dlg;
        }

        #endregion

        #region Help-Methods

        /// <summary>
        /// When a handler is passed, every SelectedIndexChanged handler is removed first, so
        /// selecting the item raises no handler. Afterwards only the passed handler is attached
        /// again, and any others that were attached stay removed.
        /// </summary>
        private static void AddItemFileComboBox(System.Windows.Forms.ComboBox cboFile, string fileName, EventHandler selectedIndexChangedEvent)
        {
            // remove eventhandler
            if (selectedIndexChangedEvent != null)
                ParametersWindow.RemoveAllEventhandler(cboFile, ParametersWindow.GetEventHandlerName(EventHandlerType.SelectedIndexChanged));

            // add to file list, select file
            if (cboFile.Items.IndexOf(fileName) < 0)
            {
                // A new file is inserted at the top and selected. A file already in the list is
                // only selected, so the same path is never listed twice.
                cboFile.Items.Insert(0, fileName);
                cboFile.SelectedItem = cboFile.Items[0].ToString();
            }
            else
                cboFile.SelectedItem = fileName;

            // add eventhandler
            if (selectedIndexChangedEvent != null)
                cboFile.SelectedIndexChanged += new System.EventHandler(selectedIndexChangedEvent);
        }

        private static void AddItemFileComboBox(System.Windows.Forms.ComboBox cboFile, string fileName)
        {
            // This overload passes no handler, so existing handlers stay attached and fire on the
            // selection. A Tag already set to Modified is kept; any other non-null Tag becomes
            // Initialized.
            if (cboFile.Tag != null &&
                cboFile.Tag.ToString() != ParametersWindow.FileState.Modified.ToString())
                cboFile.Tag = ParametersWindow.FileState.Initialized;
            ParametersWindow.AddItemFileComboBox(cboFile, fileName, null);
        }

        /// <summary>
        /// Remove all EventHandler with a certain Name. For a complete list of EventNames, call Output.WriteEventHandler(combobox).
        /// </summary>
        /// <param name="cbo">ComboBox</param>
        /// <param name="eventName">Name of Event</param>
        private static void RemoveAllEventhandler(System.Windows.Forms.ComboBox cbo, string eventName)
        {
            // Reads the protected Component.Events list by reflection, because WinForms does not
            // expose it.
            EventHandlerList events = (EventHandlerList)typeof(Component).GetProperty("Events",
                    BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cbo, null);
            // The event key is a private static field of ComboBox with the given name. An unknown
            // name makes GetField return null, and the following GetValue throws.
            object key = typeof(System.Windows.Forms.ComboBox).GetField(eventName,
                    BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Passing the stored combined delegate removes every handler registered under that key
            // at once.
            events.RemoveHandler(key, events[key]);
        }

        /// <summary>
        /// Returns the handlers registered for the event, or null when there are none, and logs
        /// each one when outputConsole is true.
        /// </summary>
        private static Delegate[] GetEventHandler(System.Windows.Forms.ComboBox cbo, string eventName, bool outputConsole)
        {
            EventHandlerList events = (EventHandlerList)typeof(Component).GetProperty("Events",
                    BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cbo, null);

            // Get the EVENT object using the correct keyname.
            object key = typeof(System.Windows.Forms.ComboBox).GetField(eventName,
                 BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Delegate del = events[key];

            if (del == null || del.GetInvocationList().Length == 0)
                return null;

            foreach (var singleCast in del.GetInvocationList())
            {
                var method = singleCast.Method;
                // A control target is logged by its Name, any other target by ToString, and a
                // static handler by an empty string.
                string target_string = singleCast.Target == null ? "" : singleCast.Target.ToString();
                if (singleCast.Target is Control)
                    target_string = ((Control)singleCast.Target).Name;
                if (outputConsole)
                    Output.WriteInfo(_debug, " registered event handler : " + target_string + "; " + method.DeclaringType.Name + "." + method.Name);
            }
            return del.GetInvocationList();
        }

        /// <summary>
        /// Controls state of a Button with Reload-File-Methode
        /// </summary>
        private static bool CheckStateReloadFile(System.Windows.Forms.ComboBox cbo, params object[] UI)
        {
            try
            {
                // The reload controls are enabled or disabled to match whether the text names an
                // existing file, and the same result is returned.
                if (cbo.Text != null && cbo.Text != "" && File.Exists(cbo.Text))
                {
                    // Enabeling of buttons or menu item
                    foreach (object ui in UI)
                    {
                        // The types are compared exactly, so subclasses of ToolStripMenuItem or
                        // Button, and objects of any other type, are skipped.
                        if (ui.GetType() == typeof(System.Windows.Forms.ToolStripMenuItem))
                            ((System.Windows.Forms.ToolStripMenuItem)ui).Enabled = true;
                        else if (ui.GetType() == typeof(Button))
                            ((Button)ui).Enabled = true;
                    }

                    return true;
                }
                else
                {
                    // Disabeling of buttons or menu item
                    foreach (object ui in UI)
                    {
                        if (ui.GetType() == typeof(System.Windows.Forms.ToolStripMenuItem))
                            ((System.Windows.Forms.ToolStripMenuItem)ui).Enabled = false;
                        else if (ui.GetType() == typeof(Button))
                            ((Button)ui).Enabled = false;
                    }

                    return false;
                }
            }
            catch (System.Exception ex)
            {
                // error
                Output.WriteError(true, ex.Message, ex.StackTrace);

                // Disabeling of buttons or menu item
                if (UI != null)
                {
                    foreach (object ui in UI)
                    {
                        if (ui.GetType() == typeof(System.Windows.Forms.ToolStripMenuItem))
                            ((System.Windows.Forms.ToolStripMenuItem)ui).Enabled = false;
                        else if (ui.GetType() == typeof(Button))
                            ((Button)ui).Enabled = false;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Controls state of a Button with Reload-File-Methode
        /// </summary>
        private static bool CheckStateReloadFile(string fileName, params object[] UI)
        {
            // cast to combobox
            System.Windows.Forms.ComboBox cbo = new System.Windows.Forms.ComboBox();
            // A temporary combobox holds the path so that the combobox overload can be reused.
            // With a null UI array only the existence check is done.
            cbo.Text = fileName;

            // check and return
            if (UI == null)
                return cbo.Text != null && cbo.Text != "" && File.Exists(cbo.Text);
            // An object[] argument binds to the params overload in normal form, not to the
            // single-object overload.
            return CheckStateReloadFile(cbo, UI);
        }

        /// <summary>
        /// Controls state of a Button with Reload-File-Methode
        /// </summary>
        private static bool CheckStateReloadFile(System.Windows.Forms.ComboBox cbo, object UI)
        {
            // Handles a single control; the rules are the same as in the params overload.
            try
            {
                if (cbo.Text != null && cbo.Text != "" && File.Exists(cbo.Text))
                {
                    // Enableing of buttons or menu item
                    if (UI.GetType() == typeof(System.Windows.Forms.ToolStripMenuItem))
                        ((System.Windows.Forms.ToolStripMenuItem)UI).Enabled = true;
                    else if (UI.GetType() == typeof(Button))
                        ((Button)UI).Enabled = true;

                    return true;
                }
                else
                {
                    // Disabeling of buttons or menu item
                    if (UI.GetType() == typeof(System.Windows.Forms.ToolStripMenuItem))
                        ((System.Windows.Forms.ToolStripMenuItem)UI).Enabled = false;
                    if (UI.GetType() == typeof(Button))
                        ((Button)UI).Enabled = false;

                    return false;
                }
            }
            catch (System.Exception ex)
            {
                // error
                Output.WriteError(true, ex.Message, ex.StackTrace);

                // Disabeling of buttons or menu item
                if (UI != null)
                {
                    if (UI.GetType() == typeof(System.Windows.Forms.ToolStripMenuItem))
                        ((System.Windows.Forms.ToolStripMenuItem)UI).Enabled = false;
                    if (UI.GetType() == typeof(Button))
                        ((Button)UI).Enabled = false;
                }

                return false;
            }
        }

        #region GetOptionId

        /// <summary>
        /// Method, get option for combobox
        /// </summary>
        private int GetOptionId(object sender)
        {
            // A null sender returns -999. A Tag that is null or an empty array returns -1, and any
            // other Tag type makes the cast below throw.
            if (sender == null)
                return -999;

            // summary ui
            int optionId = 0;
            System.Windows.Forms.ComboBox cbo = (System.Windows.Forms.ComboBox)sender;
            int selectedItem = cbo.SelectedIndex;
            int[] cboIndexer = (int[])cbo.Tag;
            if (cboIndexer == null || cboIndexer.Length == 0)
                return -1;
            // Every combobox listed here maps with offset 0 except cboLayoutPrint, whose ids start
            // at 1. Any other sender throws ParamWindowException.
            if (((System.Windows.Forms.Control)sender).Name == cboSurveyType.Name) // option id from 0 to n
                optionId = GetOptionId(cboIndexer, selectedItem, 0);

            // kernel
            else if (((System.Windows.Forms.Control)sender).Name == cboLanguage.Name) // option id from 0 to n
                optionId = GetOptionId(cboIndexer, selectedItem, 0);

            // adjustment ui: input/output
            else if (((System.Windows.Forms.Control)sender).Name == cboAdjTypeOut.Name) // option id from 0 to n
                optionId = GetOptionId(cboIndexer, selectedItem, 0);
            else if (((System.Windows.Forms.Control)sender).Name == cboAdjTypeInt.Name) // option id from 0 to n
                optionId = GetOptionId(cboIndexer, selectedItem, 0);
            else if (((System.Windows.Forms.Control)sender).Name == cboAdjTypeSink.Name) // option id from 0 to n
                optionId = GetOptionId(cboIndexer, selectedItem, 0);

            // adjustment ui: corrections
            else if (((System.Windows.Forms.Control)sender).Name == cboAdjTypeSel.Name) // option id from 0 to n
                optionId = GetOptionId(cboIndexer, selectedItem, 0);
            else if (((System.Windows.Forms.Control)sender).Name == cboAdjTypeCorrInstr.Name) // option id from 0 to n
                optionId = GetOptionId(cboIndexer, selectedItem, 0);
            else if (((System.Windows.Forms.Control)sender).Name == cboAdjTypeCorrLevelPole.Name) // option id from 0 to n
                optionId = GetOptionId(cboIndexer, selectedItem, 0);

            // print ui
            else if (((System.Windows.Forms.Control)sender).Name == cboLayoutPrint.Name) // option id from 1 to n
                optionId = GetOptionId(cboIndexer, selectedItem, 1);


            else
                throw new ParamWindowException(this, "unknown sender in method GetIndex");

            // return
            return optionId;
        }

        /// <summary>
        /// Method, get option for combobox
        /// </summary>
        private static int GetOptionId(int[] cboIndexer, int selectedItem, int offset)
        {
            // An index past the end of the indexer returns -999, and no selection returns -1.
            if (selectedItem >= cboIndexer.Length)
                return -999;
            int optionId = 0;
            if (selectedItem < 0)
                return -1;
            // Counts entries that are non-negative and returns the array position where that count
            // reaches the selected index, plus the offset. For example, with {0,-1,2,3} and index
            // 1, position 0 is counted, position 1 is skipped and position 2 matches, so the id is
            // 2.
            for (int i = 0; i < cboIndexer.Length; i++)
            {
                if (((int)cboIndexer.GetValue(i)) >= 0)
                {
                    if (optionId == selectedItem)
                    {
                        optionId = i + offset;
                        break;
                    }
                    optionId++;
                }
            }

            return optionId;
        }

        #endregion

        #endregion


    }
}
