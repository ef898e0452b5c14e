/*
 * Handles the events of the parameters dialog: loading the form, the OK, reset and import buttons,
 * the file-picker and reload buttons, the grid context menus, and the numeric text boxes. Loading
 * builds only the grids that have no rows and matches each edit button to its grid's Enabled
 * state. Each file button picks a file through a dialog and adds it to a combo box; its reload
 * button calls the matching context-menu reload handler. Clearing a grid asks for confirmation,
 * then rebuilds the grid, empties the matching collection in _adjustmentSettings and calls
 * ResizeParamWindows, so the grid and the settings stay in step. Changes to the instrument
 * corrections grid set cboCorrFileInstr.Tag to FileState.Modified, and its selection decides
 * whether the add and delete buttons are enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using SourceGrid.Selection;
using dortavel.geodesy.geosuite.transformer.lnaus.Properties;
using WindowBase = System.Windows.Forms.Control;

namespace dortavel.geodesy.geosuite.transformer.lnaus
{
	public partial class ParametersWindow : Form, ParamWinAbstract
	{
        #region Events

        /// <summary>
        /// Subfunction to load the Parameter window
        /// </summary>
        private void ParametersWindow_Load(object sender, EventArgs e)
        {
            // Each context menu is handed to the parent's UpdateUI with a wildcard type. The point
            // menu and the measure-selection menu each get their own type, the instrument and
            // level-pole calibration menus share CtxtMnu_Other, and the three settings menus use
            // Undefined.
            _parent.UpdateUI(ctxtMnuPointsGridFixedPts,                         MainWindowBase.WildcardType.CtxtMnu_Point);
            _parent.UpdateUI(ctxtMnuGridAdjSettings, MainWindowBase.WildcardType.Undefined);
            _parent.UpdateUI(ctxtMnuGridInterpolSettings, MainWindowBase.WildcardType.Undefined);
            _parent.UpdateUI(ctxtMnuGridCorrLevelPoleSettings, MainWindowBase.WildcardType.Undefined);
            _parent.UpdateUI(ctxtMnuGridCorrInstr,                              MainWindowBase.WildcardType.CtxtMnu_Other);
            _parent.UpdateUI(ctxtMnuGridCalibrLevelPoles,                       MainWindowBase.WildcardType.CtxtMnu_Other);
            _parent.UpdateUI(ctxtMnuPointsGridMeasSel,                          MainWindowBase.WildcardType.CtxtMnu_Measure);

            // A grid is built only when it has no rows at all, fixed rows included. Reopening the
            // form therefore keeps any rows that are already in the grids.
            if (gridPoints.RowsCount == 0)
            {
                InitGridPoints();
            }
            if (gridAdjSettings.RowsCount == 0)
            {
                InitGridAdjSettings();
            }
            if (gridInterpolSettings.RowsCount == 0)
            {
                InitGridInterpolSettings();
            }
            if (gridCorrLevelPoleSettings.RowsCount == 0)
            {
                InitGridCorrLevelPoleSettings();
            }
            if (gridCorrInstr.RowsCount == 0)
            {
                InitGridCorrInstr();
            }
            if (gridCalibrLevelPoles.RowsCount == 0)
            {
                InitGridCalibrLevelPoles();
            }
            if (gridMeasSel.RowsCount == 0)
            {
                InitGridMeasSel();
            }

            // The edit buttons are set after all the Init calls. Any change those calls make to a
            // grid's Enabled state is therefore reflected in its button.
            btnPointsEdit.Enabled                       = gridPoints.Enabled;
            btnAdjOptEdit.Enabled                       = gridAdjSettings.Enabled;
            btnInterpolOptEdit.Enabled                  = gridInterpolSettings.Enabled;
            btnLevelPoleOptEdit.Enabled                 = gridCorrLevelPoleSettings.Enabled;
            btnCorrInstrEdit.Enabled                    = gridCorrInstr.Enabled;
            btnCalibrLevelPoleEdit.Enabled              = gridCalibrLevelPoles.Enabled;
            btnMeasSelEdit.Enabled                      = gridMeasSel.Enabled;
            // Refreshes the point count shown for gridPoints once that grid is sure to exist.
            UpdatePointsCount(gridPoints);
        }

        public void ParametersWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Resets _counterResize when the form closes. cboSurveyType_SelectedIndexChanged
            // passes whether this counter is above zero to InitGridAdjSettings, so that flag is
            // false again the next time the form is used.
            _counterResize = 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The plot choices are copied and the form closed only when CheckFormInputs passes.
            // Otherwise DialogResult is set back to None, which keeps a modal form open after the
            // button press.
            if (CheckFormInputs())
            {
                // A parent check box is written only while it is visible, so a hidden option keeps
                // its earlier checked state.
                if (_parent.chkOption3.Visible)
                {
                    _parent.chkOption3.Checked = chkPlotLevelingCorr.Checked;
                }
                if (_parent.chkOption2.Visible)
                {
                    _parent.chkOption2.Checked = chkPlotInstrCorr.Checked;
                }
                Close();
            }
            else
            {
                DialogResult = DialogResult.None;
            }
        }

        private void ctxtMnuGridFixedPts_Opening(object sender, CancelEventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuPointsGridFixedPts_Opening(object sender, CancelEventArgs e)");
            // Prepares the shared context menu for gridPoints before the menu is shown.
            InitContextMenuGrid(gridPoints);
        }

        private void ctxtMnuGridFixedPtsReload_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuGridFixedPtsReload_Click(object sender, EventArgs e)");
            // ReloadFile receives the combo box, the message keys for a missing file and for an
            // invalid file, the menu and its reload item. The points are read again from the file
            // named in the combo box only when ReloadFile returns true.
            if (ReloadFile(cboTopologyFile, @"para_msgTopoFileMissing", @"para_msgInputTopoFileError", ctxtMnuPointsGridFixedPts.GetTemplate().GetContextMnu(), ctxtMnuPointsGridFixedPts.GetTemplate().ctxtMnuPointsReload))
            {
                LoadPointsFromFile(cboTopologyFile.Text, true);
            }
        }

        private void ctxtMnuGridFixedPtsDelAll_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuGridFixedPtsDelAll_Click(object sender, EventArgs e)");
            // Closes the context menu before the modal confirmation box appears.
            ctxtMnuPointsGridFixedPts.GetTemplate().GetContextMnu().Close();
            // The box title is a menu item's text with trailing dots removed; for example, an item
            // reading "Clear..." gives the title "Clear". Nothing is cleared unless the user
            // answers Yes.
            if (Output.ShowMessageBox(this, MainWindowBase.TranslateTextUI(_parent, @"para_msgClearPoints"), ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridClear.Text.TrimEnd('.'), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // On Yes, the grid, the shown count, the control-point list in _adjustmentSettings
                // and the window size are all reset together.
                InitGridPoints();
                UpdatePointsCount(gridPoints);
                _adjustmentSettings.ControlPoints.Clear();
                ResizeParamWindows();
            }
        }

        private void ctxtMnuGridAdjSettings_Opening(object sender, CancelEventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuGridAdjSettings_Opening(object sender, CancelEventArgs e)");
            InitContextMenuGrid(gridAdjSettings);
        }

        private void ctxtMnuGridAdjSettingsDelAll_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuGridAdjSettingsDelAll_Click(object sender, EventArgs e)");
            // The settings grids hand clearing straight to the shared ContextMnuGridEdit handler
            // with the same sender and arguments. No confirmation is asked here and no settings
            // collection is emptied here.
            ContextMnuGridEdit.CtxtMnuGridClear_Click(sender, e);
        }

        private void ctxtMnuGridInterpolSettings_Opening(object sender, CancelEventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuGridInterpolSettings_Opening(object sender, CancelEventArgs e)");
            InitContextMenuGrid(gridInterpolSettings);
        }

        private void ctxtMnuGridInterpolSettingsDelAll_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuGridInterpolSettingsDelAll_Click(object sender, EventArgs e)");
            ContextMnuGridEdit.CtxtMnuGridClear_Click(sender, e);
        }

        private void ctxtMnuGridCorrLevelPoleSettings_Opening(object sender, CancelEventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuGridCorrLevelPoleSettings_Opening(object sender, CancelEventArgs e)");
            InitContextMenuGrid(gridCorrLevelPoleSettings);
        }

        private void ctxtMnuGridCorrLevelPoleSettingsDelAll_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuGridCorrLevelPoleSettingsDelAll_Click(object sender, EventArgs e)");
            ContextMnuGridEdit.CtxtMnuGridClear_Click(sender, e);
        }

        private void ctxtMnuGridCorrInstr_Opening(object sender, CancelEventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuGridCorrInstr_Opening(object sender, CancelEventArgs e)");
            InitContextMenuGrid(gridCorrInstr);
        }

        private void ctxtMnuGridCorrInstrReload_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuGridCorrInstrReload_Click(object sender, EventArgs e)");
            if (ReloadFile(cboCorrFileInstr, @"para_msgInstrFileMissing", @"para_msgInputInstrFileError", ctxtMnuGridCorrInstr.GetTemplate().GetContextMnu(), ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridReload))
            {
                // After a successful reload, the auto-complete handler is run again with null
                // event arguments if that option is checked, so it also acts on the newly loaded
                // rows.
                LoadCorrInstrFromFile(cboCorrFileInstr.Text, true);
                if (chkAutoCompleteCorrInstr.Checked)
                {
                    // Passes the check box itself as the sender so the handler sees the same
                    // source as a real click.
                    chkAutoCompleteCorrInstr_CheckedChanged(chkAutoCompleteCorrInstr, null);
                }
            }
        }

        private void ctxtMnuGridCorrInstrClear_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuGridCorrInstrClear_Click(object sender, EventArgs e)");
            ctxtMnuGridCorrInstr.GetTemplate().GetContextMnu().Close();
            if (Output.ShowMessageBox(this, MainWindowBase.TranslateTextUI(_parent, @"para_msgClearGrid"), ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridClear.Text.TrimEnd('.'), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                InitGridCorrInstr();
                _adjustmentSettings.CorrInstruments.Clear();
                ResizeParamWindows();
            }
        }

        /// <summary>
        /// Invoked through a CtxtMnu_GridRowRemove_Callback with the index of the removed row.
        /// UpdateSettingsCorrInstr first brings the settings in line with the grid, PreviousScroll
        /// is set to -1, and then the instrument filter is rebuilt from CorrInstruments.
        /// </summary>
        private void ctxtMnuGridCorrInstrRowRemove_Click(object sender, EventArgs e, int rowIndex)
        {
            Output.WriteInfo(_debug, @"ctxtMnuGridCorrInstrRowRemove_Click(object sender, EventArgs e)");
            UpdateSettingsCorrInstr(gridCorrInstr, rowIndex);
            gridCorrInstr.PreviousScroll = -1;
            UpdateFilterOptionInstr(_adjustmentSettings.CorrInstruments, false);

            // Only a removal whose row has a second-column background other than CornflowerBlue
            // marks the instrument file as Modified.
            if (ContextMnuGridEdit.GetGridObject(sender)[rowIndex, 1].View.BackColor != Color.CornflowerBlue)
            {
                cboCorrFileInstr.Tag = FileState.Modified;
            }
        }

        private void gridCorrInstrLoadGridLine(int lineId, object[] dataRecord)
        {
            Output.WriteInfo(_debug, @"gridCorrInstrLoadGridLine(int lineId, object[] record)");
            // The record returned by LoadCorrInstrGridLine replaces the incoming one before it
            // reaches the settings. The settings index counts data rows only; for example, lineId
            // 3 with one fixed row gives index 2.
            dataRecord = LoadCorrInstrGridLine(gridCorrInstr, lineId, dataRecord);
            UpdateSettingsCorrInstr(gridCorrInstr, (lineId - gridCorrInstr.FixedRows), dataRecord);
            cboCorrFileInstr.Tag                = FileState.Modified;
        }

        /// <summary>
        /// Also called directly with null event arguments after adds and imports, because the event
        /// arguments are never read. Only the instrument corrections grid is handled; a sender of
        /// any other grid changes nothing.
        /// </summary>
        private void SelectionChanged(object sender, RangeRegionChangedEventArgs e)
        {
            GridBase grid = ContextMnuGridEdit.GetGridObject(sender);
            if (grid.Name == gridCorrInstr.Name)
            {
                // Add requires the file in cboCorrFileInstr to exist and a selection of whole rows
                // or of exactly one column, but not a whole column. Delete uses the same selection
                // rule without the file check.
                btnCorrInstrAdd.Enabled = File.Exists(cboCorrFileInstr.Text) && (grid.FullRowIsSelected() || (grid.Selection.GetSelectionRegion().GetColumnsIndex().Length == 1)) && !grid.FullColumnIsSelected();
                btnCorrInstrDel.Enabled = (grid.FullRowIsSelected() || (grid.Selection.GetSelectionRegion().GetColumnsIndex().Length == 1)) && !grid.FullColumnIsSelected();
            }
        }

        /// <summary>
        /// These four factories return null when the editor is disabled, so the adapter receives no
        /// handler for that action. When the editor is enabled, each returns a delegate to the
        /// matching method in this class.
        /// </summary>
        private CtxtMnuGridAdapter.CtxtMnu_GridClear_Callback GetGridCorrInstrClearCallback(bool editorIsEnabled)
        {
            return editorIsEnabled ? new CtxtMnuGridAdapter.CtxtMnu_GridClear_Callback(ctxtMnuGridCorrInstrClear_Click) : null;
        }

        private CtxtMnuGridAdapter.CtxtMnu_GridRowRemove_Callback GetGridCorrInstrRowRemoveCallback(bool editorIsEnabled)
        {
            return editorIsEnabled ? new CtxtMnuGridAdapter.CtxtMnu_GridRowRemove_Callback(ctxtMnuGridCorrInstrRowRemove_Click) : null;
        }

        private CtxtMnuGridAdapter.LoadGridLine_Callback GetGridCorrInstrLoadGridLineCallback(bool editorIsEnabled)
        {
            return editorIsEnabled ? new CtxtMnuGridAdapter.LoadGridLine_Callback(gridCorrInstrLoadGridLine) : null;
        }

        private CtxtMnuGridAdapter.SelectionChanged_Callback GetGridSelectionChangedCallback(bool editorIsEnabled)
        {
            return editorIsEnabled ? new CtxtMnuGridAdapter.SelectionChanged_Callback(this.SelectionChanged) : null;
        }

        private void ctxtMnuGridCalibrLevelPoles_Opening(object sender, CancelEventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuGridCalibrLevelPoles_Opening(object sender, CancelEventArgs e)");
            InitContextMenuGrid(gridCalibrLevelPoles);
        }

        private void ctxtMnuGridCalibrLevelPolesReload_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuGridCalibrLevelPolesReload_Click(object sender, EventArgs e)");
            if (ReloadFile(cboCalibrFileLevelPoles, @"para_msgLevelPoleFileMissing", @"para_msgInputLevelPoleFileError", ctxtMnuGridCalibrLevelPoles.GetTemplate().GetContextMnu(), ctxtMnuGridCalibrLevelPoles.GetTemplate().ctxtMnuGridReload))
            {
                LoadCalibrLevelPolesFromFile(cboCalibrFileLevelPoles.Text, true);
            }
        }

        private void ctxtMnuGridCalibrLevelPolesClear_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuGridCalibrLevelPolesClear_Click(object sender, EventArgs e)");
            ctxtMnuGridCalibrLevelPoles.GetTemplate().GetContextMnu().Close();
            if (Output.ShowMessageBox(this, MainWindowBase.TranslateTextUI(_parent, @"para_msgClearGrid"), ctxtMnuGridCalibrLevelPoles.GetTemplate().ctxtMnuGridClear.Text.TrimEnd('.'), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                InitGridCalibrLevelPoles();
                _adjustmentSettings.CalibrLevelPoles.Clear();
                ResizeParamWindows();
            }
        }

        /// <summary>
        /// Unlike the instrument grid, a loaded level-pole line only fills the grid. It neither
        /// updates the settings nor marks the file as Modified.
        /// </summary>
        private void gridCalibrLevelPolesLoadGridLine(int lineId, object[] dataRecord)
        {
            Output.WriteInfo(_debug, @"gridCalibrLevelPolesLoadGridLine(int lineId, object[] record)");
            LoadCalibrLevelPolesGridLine(gridCalibrLevelPoles, lineId, dataRecord);
        }

        private void ctxtMnuGridMeasSel_Opening(object sender, CancelEventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuGridMeasSel_Opening(object sender, CancelEventArgs e)");
            InitContextMenuGrid(gridMeasSel);
        }

        private void ctxtMnuGridMeasSelReload_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuGridMeasSelReload_Click(object sender, EventArgs e)");
            if (ReloadFile(cboMeasSelFile, @"para_msgMeasSelFileMissing", @"para_msgInputMeasSelFileError", ctxtMnuPointsGridMeasSel.GetTemplate().GetContextMnu(), ctxtMnuPointsGridMeasSel.GetTemplate().ctxtMnuPointsReload))
            {
                LoadMeasSelFromFile(cboMeasSelFile.Text, true);
            }
        }

        private void ctxtMnuGridMeasSelDelAll_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call ctxtMnuGridMeasSelDelAll_Click(object sender, EventArgs e)");
            ctxtMnuPointsGridMeasSel.GetTemplate().GetContextMnu().Close();
            // The confirmation title comes from the delete-all item of the measure-selection menu.
            // On Yes, the accepted measurements in _adjustmentSettings are emptied as well.
            if (Output.ShowMessageBox(this, MainWindowBase.TranslateTextUI(_parent, @"para_msgClearGrid"), ctxtMnuPointsGridMeasSel.GetTemplate().ctxtMnuPointsDelAll.Text.TrimEnd('.'), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                InitGridMeasSel();
                _adjustmentSettings.AcceptedMeas.Clear();
                ResizeParamWindows();
            }
        }

        private void btnTopologyFile_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call btnTopologyFile_Click(object sender, EventArgs e)");
            // When GetOpenFileDialog returns null, the click does nothing.
            OpenFileDialog dialogOpenFile = GetOpenFileDialog(cboTopologyFile, @"para_msgOpenTopoFile", @"para_msgOpenTopoFileFilter");
            if (dialogOpenFile == null)
            {
                return;
            }
            // Clears FileName so the dialog opens without a file name filled in.
            dialogOpenFile.FileName = null;
            // Because of short-circuit evaluation, CheckStateReloadFile runs only after the user
            // confirms a file. The file is added to the combo box only when that check returns
            // true.
            if (dialogOpenFile.ShowDialog(this) == DialogResult.OK && CheckStateReloadFile(dialogOpenFile.FileName, ctxtMnuPointsGridFixedPts.GetTemplate().ctxtMnuPointsReload, btnPointsReload))
            {
                AddItemFileComboBox(cboTopologyFile, dialogOpenFile.FileName);
            }
        }

        private void btnPointsReload_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call btnPointsReload_Click(object sender, EventArgs e)");
            // The reload button reuses the context-menu handler, so both paths run the same check
            // and load.
            ctxtMnuGridFixedPtsReload_Click(sender, e);
        }

        private void btnCorrFileInstr_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call btnCorrFileInstr_Click(object sender, EventArgs e)");
            OpenFileDialog dialogOpenFile = GetOpenFileDialog(cboTopologyFile, @"para_msgOpenInstrFile", @"para_msgOpenInstrFileFilter");
            if (dialogOpenFile == null)
            {
                return;
            }
            dialogOpenFile.FileName = null;
            if (dialogOpenFile.ShowDialog(this) == DialogResult.OK)
            {
                if (CheckStateReloadFile(dialogOpenFile.FileName, ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridReload, btnCorrFileInstrReload))
                {
                    AddItemFileComboBox(cboCorrFileInstr, dialogOpenFile.FileName);
                }
                // Once a file is confirmed, the adjustment type combo is rebuilt and its selection
                // taken from the stored CorrInstrType, whether or not the file passed the reload
                // check.
                RemoveAdjComboBoxItems(cboAdjTypeCorrInstr);
                cboAdjTypeCorrInstr.SelectedIndex = GetIndexComboBox(cboAdjTypeCorrInstr, GetSettingsLnaus().AdjustmentSettings.CorrInstrType);
            }
        }

        private void btnCorrFileInstrReload_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call btnCorrFileInstrReload_Click(object sender, EventArgs e)");
            ctxtMnuGridCorrInstrReload_Click(sender, e);
        }

        private void btnCalibrFileLevelPoles_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call btnCalibrFileLevelPoles_Click(object sender, EventArgs e)");
            OpenFileDialog dialogOpenFile = GetOpenFileDialog(cboTopologyFile, @"para_msgOpenLevelPoleFile", @"para_msgOpenLevelPoleFileFilter");
            if (dialogOpenFile == null)
            {
                return;
            }
            dialogOpenFile.FileName = null;
            if (dialogOpenFile.ShowDialog(this) == DialogResult.OK)
            {
                if (CheckStateReloadFile(dialogOpenFile.FileName, ctxtMnuGridCalibrLevelPoles.GetTemplate().ctxtMnuGridReload, btnLevelPolesReload))
                {
                    AddItemFileComboBox(cboCalibrFileLevelPoles, dialogOpenFile.FileName);
                }
                // Does the same for the level-pole adjustment type, using the stored
                // CorrLevelPoleType.
                RemoveAdjComboBoxItems(cboAdjTypeCorrLevelPole);
                cboAdjTypeCorrLevelPole.SelectedIndex = GetIndexComboBox(cboAdjTypeCorrLevelPole, GetSettingsLnaus().AdjustmentSettings.CorrLevelPoleType);
            }
        }

        private void btnLevelPolesReload_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call btnLevelPolesReload_Click(object sender, EventArgs e)");
            ctxtMnuGridCalibrLevelPolesReload_Click(sender, e);
        }

        private void btnMeasSelFile_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call btnMeasSelFile_Click(object sender, EventArgs e)");
            OpenFileDialog dialogOpenFile = GetOpenFileDialog(cboTopologyFile, @"para_msgOpenMeasSelFile", @"para_msgOpenMeasSelFileFilter");
            if (dialogOpenFile == null)
            {
                return;
            }
            dialogOpenFile.FileName = null;
            if (dialogOpenFile.ShowDialog(this) == DialogResult.OK)
            {
                if (CheckStateReloadFile(dialogOpenFile.FileName, ctxtMnuPointsGridMeasSel.GetTemplate().ctxtMnuPointsReload, btnMeasuresReload))
                {
                    AddItemFileComboBox(cboMeasSelFile, dialogOpenFile.FileName);
                }
                // Does the same for the selection adjustment type, using the stored SelectionType.
                RemoveAdjComboBoxItems(cboAdjTypeSel);
                cboAdjTypeSel.SelectedIndex = GetIndexComboBox(cboAdjTypeSel, GetSettingsLnaus().AdjustmentSettings.SelectionType);
            }
        }

        private void btnMeasuresReload_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call btnMeasuresReload_Click(object sender, EventArgs e)");
            ctxtMnuGridMeasSelReload_Click(sender, e);
        }

        private void btnInterpolFile_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call btnInterpolFile_Click(object sender, EventArgs e)");
            // The interpolation option id chooses the dialog. Id 1 picks an output file to save,
            // id 3 picks an existing file to open, and any other id does nothing.
            switch (GetOptionId(cboAdjTypeInt))
            {
                case 1:
                    {
                        SaveFileDialog dialogOpenFile;
                        // A new save dialog is created on each pass. Cancel leaves the loop, and a
                        // name whose extension is not exactly ".int" reopens the dialog. The
                        // comparison is case-sensitive, so "net.INT" is also refused.
                        while (true)
                        {
                            dialogOpenFile = GetSaveFileDialog(cboInterpolFile, @"para_msgOpenInterpolFile", @"para_msgOpenInterpolFileFilter");
                            if (dialogOpenFile == null)
                            {
                                return;
                            }
                            dialogOpenFile.FileName = null;
                            // The dialog starts in the folder of the option file, but only when
                            // that file exists.
                            if (File.Exists(GetSettingsLnaus().Files.OptionFile))
                            {
                                dialogOpenFile.InitialDirectory = Path.GetDirectoryName(GetSettingsLnaus().Files.OptionFile);
                            }
                            if (dialogOpenFile.ShowDialog(this) != DialogResult.OK)
                            {
                                break;
                            }
                            if (Path.GetExtension(dialogOpenFile.FileName) != @".int")
                            {
                                continue;
                            }
                            AddItemFileComboBox(cboInterpolFile, dialogOpenFile.FileName);
                            break;
                        }
                        return;
                    }
                case 3:
                    {
                        OpenFileDialog dialogOpenFile = GetOpenFileDialog(cboInterpolFile, @"para_msgOpenInterpolFile", @"para_msgOpenInterpolFileFilter");
                        if (dialogOpenFile == null)
                        {
                            return;
                        }
                        dialogOpenFile.FileName = null;
                        if (File.Exists(GetSettingsLnaus().Files.OptionFile))
                        {
                            dialogOpenFile.InitialDirectory = Path.GetDirectoryName(GetSettingsLnaus().Files.OptionFile);
                        }
                        // Here CheckStateReloadFile gets null instead of a menu item, and the file
                        // is added only when the check passes.
                        if (dialogOpenFile.ShowDialog(this) == DialogResult.OK && CheckStateReloadFile(dialogOpenFile.FileName, null))
                        {
                            AddItemFileComboBox(cboInterpolFile, dialogOpenFile.FileName);
                        }
                        break;
                    }
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call btnImport_Click(object sender, EventArgs e)");
            // The import dialog is built here directly rather than through GetOpenFileDialog. Only
            // one file can be chosen.
            OpenFileDialog dialogOpenFile = new OpenFileDialog
                {
                    Title               = MainWindowBase.TranslateTextUI(_parent, @"para_msgImportOptFile"),
                    Filter              = MainWindowBase.TranslateTextUI(_parent, @"para_msgImportOptFileFilter"),
                    RestoreDirectory    = false,
                    Multiselect         = false
                };

            if (dialogOpenFile.ShowDialog(this) == DialogResult.OK)
            {
                // The chosen file is parsed into a new LnausSettings. When the dataset box is
                // disabled, DatasetName is set to null before SetSettingsToGui receives the
                // settings.
                var lnausSettings = new LnausSettings();
                lnausSettings.ParseOptionFile(dialogOpenFile.FileName);
                if (!txtDataset.Enabled)
                {
                    lnausSettings.DatasetName = null;
                }
                SetSettingsToGui(lnausSettings);

                // After the GUI is filled, the window is resized and the instrument add and delete
                // buttons are worked out again from the current selection.
                ResizeParamWindows();
                SelectionChanged(gridCorrInstr, null);
            }
        }

        private void btnStdDevReload_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call btnStdDevReload_Click(object sender, EventArgs e)");
            // ReSharper disable ArgumentsStyleNamedExpression
            txtStdDevLeveling.Text            = LnausSettings.LnausStochastic.StdDevParameters.GetDefaultStdDevLeveling().ToString();
            txtStdDevLtop.Text                = LnausSettings.LnausStochastic.StdDevParameters.GetDefaultStdDevMeasLtop().ToString();
            txtSinkingPerSolidPos.Text        = LnausSettings.LnausStochastic.SinkingParameters.GetDefaultSinkingPerSolidPos().ToString();
            txtSinkingPerAsphaltPos.Text      = LnausSettings.LnausStochastic.SinkingParameters.GetDefaultSinkingPerAsphaltPos().ToString();
            // The Leave handlers are called directly because setting Text raises only TextChanged.
            // This runs SetNumericValueOfTextBox on each default value as if the user had left the
            // box.
            txtStdDevLeveling_Leave(txtStdDevLeveling, e);
            txtStdDevLtop_Leave(txtStdDevLtop, e);
            txtSinkingPerSolidPos_Leave(txtSinkingPerSolidPos, e);
            txtSinkingPerAsphaltPos_Leave(txtSinkingPerAsphaltPos, e);
            // ReSharper restore ArgumentsStyleNamedExpression
        }

        private void btnCorrInstrAdd_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call btnCorrInstrAdd_Click(object sender, EventArgs e)");
            GridBase grid = gridCorrInstr;
            // With nothing selected, a row is appended. Otherwise a row is inserted at the
            // selection. Both paths pass gridCorrInstrLoadGridLine to fill the new line, and the
            // buttons are refreshed afterwards.
            if (grid.Selection.GetSelectionRegion().GetCellsPositions().Count == 0)
            {
                ContextMnuGridEdit.CtxtMnuGridRowAdd_Click(grid, e, gridCorrInstrLoadGridLine);
            }
            else
            {
                ContextMnuGridEdit.CtxtMnuGridRowInsert_Click(grid, e, gridCorrInstrLoadGridLine);
            }
            SelectionChanged(grid, null);
        }

        private void btnCorrInstrDel_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call btnCorrInstrDel_Click(object sender, EventArgs e)");

            var grid = gridCorrInstr;
            // The column indexes of the current selection decide whether a row is removed.
            var mergedColIndex = grid.Selection.GetSelectionRegion().GetColumnsIndex();

            // The && binds before the ||, so removal runs when the selection starts at column 0 or
            // spans exactly one column. For example, columns {0,1,2} pass, {3} passes, and {2,3}
            // is skipped.
            if ((mergedColIndex != null) && ((mergedColIndex.Length != 0) && (mergedColIndex[0] == 0) || (mergedColIndex.Length == 1)))
            {
                // Layout is suspended so the grid is not laid out again while the line is removed.
                grid.SuspendLayout();
                RemoveLineGridCorrInstr(e);
                grid.ResumeLayout();
            }

            // When the grid ends up empty, cboInstr is emptied entirely without instrument
            // selection. With instrument selection checked, only the selected instrument is
            // removed.
            if (!chkInstrSel.Checked && grid.IsEmpty())
            {
                cboInstr.Items.Clear();
            }
            if (chkInstrSel.Checked && cboInstr.SelectedIndex > -1 && grid.IsEmpty())
            {
                cboInstr.Items.RemoveAt(cboInstr.SelectedIndex);
            }
        }

        private void btnPointsFind_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call btnPointsFind_Click(object sender, EventArgs e)");
            // Searches gridPoints in column 4 only. The button is passed by reference to
            // FindElementInGrid.
            _parent.GetTransformer().FindElementInGrid(gridPoints, new[] { 4 }, ref btnPointsFind);
        }

        private void btnMeasureFind_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call btnMeasureFind_Click(object sender, EventArgs e)");
            // Searches gridMeasSel in column 1 only.
            _parent.GetTransformer().FindElementInGrid(gridMeasSel, new[] { 1 }, ref btnMeasureFind);
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call btnReset_Click(object sender, EventArgs e)");
            // The form is hidden first. A new LnausSettings carrying only the current dataset name
            // is built, the form is closed, and the parent then opens the dataset again with those
            // settings and false.
            Hide();
            var lnausSettings = new LnausSettings { DatasetName = txtDataset.Text };
            Close();
            _parent.OpenDataset(lnausSettings, false);
        }

        /// <summary>
        /// While typing, each numeric box is checked by CheckNumericValueOfTextBox. On leaving a
        /// box, SetNumericValueOfTextBox is applied through the Leave handlers below.
        /// </summary>
        private void txtStdDevLeveling_TextChanged(object sender, EventArgs e)
        {
            CheckNumericValueOfTextBox(sender);
        }

        private void txtStdDevLtop_TextChanged(object sender, EventArgs e)
        {
            CheckNumericValueOfTextBox(sender);
        }

        private void txtSinkingPerSolidPos_TextChanged(object sender, EventArgs e)
        {
            CheckNumericValueOfTextBox(sender);
        }

        private void txtSinkingPerAsphaltPos_TextChanged(object sender, EventArgs e)
        {
            CheckNumericValueOfTextBox(sender);
        }

        private void txtLimitPoint_TextChanged(object sender, EventArgs e)
        {
            CheckNumericValueOfTextBox(sender);
        }

        private void txtStdDevLeveling_Leave(object sender, EventArgs e)
        {
            SetNumericValueOfTextBox(sender);
        }

        private void txtStdDevLtop_Leave(object sender, EventArgs e)
        {
            SetNumericValueOfTextBox(sender);
        }

        private void txtSinkingPerSolidPos_Leave(object sender, EventArgs e)
        {
            SetNumericValueOfTextBox(sender);
        }

        private void txtSinkingPerAsphaltPos_Leave(object sender, EventArgs e)
        {
            SetNumericValueOfTextBox(sender);
        }

        private void txtLimitPoint_Leave(object sender, EventArgs e)
        {
            SetNumericValueOfTextBox(sender);
        }

        private void cboSurveyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call cboSurveyType_SelectedIndexChanged(object sender, EventArgs e)");
            // The output adjustment id and the auto-complete state are read before
            // SetAdjComboBoxItems rebuilds the items. The checked state is restored afterwards
            // only when the id read beforehand was 0.
            int adjType = GetOptionId(cboAdjTypeOut);
            bool cacheCheck = chkAutoCompleteCorrInstr.Checked;
            SetAdjComboBoxItems(GetOptionId(cboSurveyType), adjType);
            if (adjType == 0)
            {
                chkAutoCompleteCorrInstr.Checked = cacheCheck;
            }

            // InitGridAdjSettings receives true once _counterResize is above zero. The chosen
            // survey index is stored in the user settings and saved straight away.
            InitGridAdjSettings(_counterResize > 0);
            Settings.Default.LastSurveyType = cboSurveyType.SelectedIndex;
            Settings.Default.Save();
        }

        private void cboAdjTypeOut_SelectedIndexChanged(object sender, EventArgs e)
        {
            Output.WriteInfo(_debug, @"call cboAdjTypeOut_SelectedIndexChanged(object sender, EventArgs e)");
            // Every option id, whether 0 to 2 or any other, hides the auto-complete check box and
            // clears its checked state.
            switch (GetOptionId(sender))
            {
                case 0:
                case 1:
                case 2:
                    chkAutoCompleteCorrInstr.Visible = false;
                    chkAutoCompleteCorrInstr.Checked = false;
                    break;
                default:
                    chkAutoCompleteCorrInstr.Visible = false;
                    chkAutoCompleteCorrInstr.Checked = false;
                    break;
            }
        }
        #endregion
    }
}
