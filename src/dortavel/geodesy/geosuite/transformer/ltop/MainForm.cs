/*
 * Drives a dialog for choosing LTOP adjustment settings and the measurement files to run them on,
 * and localizes its own and other windows' texts. Settings come either from a temporary parameter
 * set edited in a ParametersWindow or from a saved dataset in the lvSaved list; both paths end in
 * GetSettingsFromGui. The form, the LtopTransformer and any ParametersWindow share the settings
 * held in _transformer. SetFiles has to fill the file list before the form loads. On Load the form
 * localizes itself, fills the favorites and dataset lists and applies any incoming settings; btnOk
 * checks the inputs, stores the chosen settings and closes with OK.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
	/// <summary>
	/// Shown as a modal dialog. The outcome is read from DialogResult: OK after a successful
	/// execute check, Retry when the user asks to add files, Cancel otherwise. The chosen settings
	/// are left in _transformer.TransformerSettings and the chosen files are read back through
	/// GetSelectedFiles.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		#region Members
		/// <summary>
		/// Static and shared by every window that UpdateUI localizes, so all of them read their
		/// strings from the same Language resource set.
		/// </summary>
		private static ResourceManager _langResx = new ResourceManager("dortavel.geodesy.geosuite.transformer.ltop.Localization.Language", Assembly.GetExecutingAssembly());
        /// <summary>
        /// Starts as the current UI culture and changes only through the LangId setter. Being
        /// static, a change affects every later lookup in every window.
        /// </summary>
        private static CultureInfo _language = CultureInfo.CurrentUICulture;
        /// <summary>
        /// Shared state for the whole dialog: the current temporary LtopSettings, the favorites and
        /// the settings handed back to the caller all live here.
        /// </summary>
        internal LtopTransformer _transformer;

        /// <summary>
        /// Execution adds the checks on checked measurement files; AddFavorite validates only the
        /// settings source.
        /// </summary>
        private enum CheckFormInputsType { Execution, AddFavorite };
        /// <summary>
        /// In batch mode the file list is hidden and no file checks are made, so the run does not
        /// depend on lvFiles.
        /// </summary>
        private bool _batchMode;
        /// <summary>
        /// Set through SetAutoOpenParameters before the form is shown; only MainForm_Load reads it.
        /// </summary>
        private bool _autoOpenParamWindow;
        /// <summary>
        /// Cached window for the temporary parameter set. It is reused between openings so earlier
        /// edits stay in place, and it is disposed in FormClosing.
        /// </summary>
        private ParametersWindow _parametersWin;
        /// <summary>
        /// Measurement file paths as passed to SetFiles. They are forwarded to every
        /// ParametersWindow, and a merged file is appended to them.
        /// </summary>
        private string[] _inputFiles;
        /// <summary>
        /// Coordinate file paths as passed to SetFiles. Entry 0 also gives the fallback directory
        /// used when a preselected file is looked up.
        /// </summary>
        private string[] _coordFiles;

		internal static ResourceManager LangResx
		{
			get { return _langResx; }
		}

		internal static string LangId
		{
			// Returns the lower-case two-letter ISO code of the current culture, for example "fr"
			// for a French culture. This is the value FormClosing stores in the settings.
			get { return _language.TwoLetterISOLanguageName.ToLower(); }
			// Builds the culture with user overrides enabled. An unknown code makes the
			// CultureInfo constructor throw, and _language keeps its old value.
			set { _language = new CultureInfo(value, true); }
		}

		internal static CultureInfo LangCulture
		{
			get { return _language; }
		}
		#endregion
		#region Constructor and initialization
        /// <summary>
        /// InitializeComponent runs first so the controls exist. Texts are localized later, in
        /// Load, using the culture set here.
        /// </summary>
        internal MainForm(LtopTransformer transformer, string langId, bool batchMode)
		{
            InitializeComponent();
            _transformer = transformer;
            LangId = langId;
            _batchMode = batchMode;
		}

        /// <summary>
        /// Localizes a whole form. Resource keys are a four-letter prefix taken from the form's
        /// name plus the control's name.
        /// </summary>
        internal static void UpdateUI(Form form)
        {
            // Worked examples: "MainForm" becomes "mainform", padded and cut to "main", giving
            // "main_". "ParametersWindow" loses "window" and gives "para_". "InputBox" loses
            // "box", becomes "input" and gives "inpu_". A short name such as "Ab" is padded to "ab
            // " and trimmed back, giving "ab_".
            string formName = form.Name.ToLower().Replace("window", "").Replace("box", "").PadRight(4).Substring(0, 4).Trim() + "_";
            // The form itself goes through the general branch, so its caption reads the key prefix
            // + form name, for example "main_MainForm".
            UpdateUIControl(form, formName);

            // Only the form's direct children are visited here; deeper levels are reached by the
            // recursion inside UpdateUIControl.
            for (int i = form.Controls.Count - 1; i >= 0; i--)
            {
                UpdateUIControl(form.Controls[i], formName);
            }
        }


        /// <summary>
        /// Branches on the exact runtime type, because GetType() == is used, so a subclass of a
        /// listed type falls through to the general branch. Each branch first recurses into child
        /// items, then sets its own text from namePrefix + Name. An early return changes nothing,
        /// since the else-if chain ends after any branch.
        /// </summary>
        private static void UpdateUIControl(object parentCtrl, string namePrefix)
        {
            if (parentCtrl.GetType() == typeof(MenuStrip))
            {
                // Menu strip children are localized before the strip itself. Each item goes
                // through the ToolStripMenuItem branch, which recurses into its drop-down items.
                for (int i = ((MenuStrip)parentCtrl).Items.Count - 1; i >= 0; i--) UpdateUIControl((ToolStripMenuItem)((MenuStrip)parentCtrl).Items[i], namePrefix);
                if (((Control)parentCtrl).Name != "")
                {
                    ((Control)parentCtrl).Text = LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, _language);
                    return;
                }
            }
            else if (parentCtrl.GetType() == typeof(ContextMenuStrip))
            {
                // Separators are skipped because they have no text and are not ToolStripMenuItem
                // instances.
                for (int i = ((ContextMenuStrip)parentCtrl).Items.Count - 1; i >= 0; i--)
                {
                    if (((ContextMenuStrip)parentCtrl).Items[i].GetType() != typeof(ToolStripSeparator))
                        UpdateUIControl((ToolStripMenuItem)((ContextMenuStrip)parentCtrl).Items[i], namePrefix);
                }
                if (((Control)parentCtrl).Name != "")
                {
                    ((Control)parentCtrl).Text = LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, _language);
                    return;
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripDropDownButton))
            {
                // Drop-down children go through the branch matching their exact type, so nested
                // drop-down buttons are handled recursively.
                for (int i = ((ToolStripDropDownButton)parentCtrl).DropDownItems.Count - 1; i >= 0; i--) UpdateUIControl(((ToolStripDropDownButton)parentCtrl).DropDownItems[i], namePrefix);
                if (((ToolStripDropDownButton)parentCtrl).Name != "")
                {
                    ((ToolStripDropDownButton)parentCtrl).Text = LangResx.GetString(namePrefix + ((ToolStripDropDownButton)parentCtrl).Name, _language);
                    ((ToolStripDropDownButton)parentCtrl).ToolTipText = ((ToolStripDropDownButton)parentCtrl).Text.Replace("&", "");
                    return;
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripDropDownItem))
            {
                if (((ToolStripDropDownItem)parentCtrl).Name != "")
                {
                    ((ToolStripDropDownItem)parentCtrl).Text = LangResx.GetString(namePrefix + ((ToolStripDropDownItem)parentCtrl).Name, _language);
                    ((ToolStripDropDownItem)parentCtrl).ToolTipText = ((ToolStripDropDownItem)parentCtrl).Text.Replace("&", "");
                    return;
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripMenuItem))
            {
                // Nested submenus are handled by calling this same branch on each drop-down item.
                for (int i = ((ToolStripMenuItem)parentCtrl).DropDownItems.Count - 1; i >= 0; i--) UpdateUIControl(((ToolStripMenuItem)parentCtrl).DropDownItems[i], namePrefix);
                if (((ToolStripMenuItem)parentCtrl).Name != "")
                {
                    ((ToolStripMenuItem)parentCtrl).Text = LangResx.GetString(namePrefix + ((ToolStripMenuItem)parentCtrl).Name, _language);
                    return;
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripPanel))
            {
                // A tool strip panel can hold ToolStrips, which the ToolStrip branch then handles.
                for (int i = ((ToolStripPanel)parentCtrl).Controls.Count - 1; i >= 0; i--) UpdateUIControl(((ToolStripPanel)parentCtrl).Controls[i], namePrefix);
                if (((ToolStripPanel)parentCtrl).Name != "")
                {
                    ((ToolStripPanel)parentCtrl).Text = LangResx.GetString(namePrefix + ((ToolStripPanel)parentCtrl).Name, _language);
                    return;
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStrip))
            {
                // Only buttons, drop-down buttons and combo boxes are localized. Separators and
                // any other item types keep their text.
                for (int i = ((ToolStrip)parentCtrl).Items.Count - 1; i >= 0; i--)
                {
                    if (((ToolStrip)parentCtrl).Items[i].GetType() == typeof(ToolStripButton))
                        UpdateUIControl((ToolStripButton)((ToolStrip)parentCtrl).Items[i], namePrefix);
                    else if (((ToolStrip)parentCtrl).Items[i].GetType() == typeof(ToolStripDropDownButton))
                        UpdateUIControl((ToolStripDropDownButton)((ToolStrip)parentCtrl).Items[i], namePrefix);
                    else if (((ToolStrip)parentCtrl).Items[i].GetType() == typeof(ToolStripComboBox))
                        UpdateUIControl((ToolStripComboBox)((ToolStrip)parentCtrl).Items[i], namePrefix);
                }
                if (((ToolStrip)parentCtrl).Name != "")
                {
                    ((ToolStrip)parentCtrl).Text = LangResx.GetString(namePrefix + ((ToolStrip)parentCtrl).Name, _language);
                    return;
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripButton))
            {
                if (((ToolStripButton)parentCtrl).Name != "")
                {
                    ((ToolStripButton)parentCtrl).Text = LangResx.GetString(namePrefix + ((ToolStripButton)parentCtrl).Name, _language);
                    ((ToolStripButton)parentCtrl).ToolTipText = ((ToolStripButton)parentCtrl).Text.Replace("&", "");
                    return;
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripComboBox))
            {
                // A combo box on a tool strip keeps its items; only its tooltip gets the localized
                // string, with ampersands stripped.
                if (((ToolStripComboBox)parentCtrl).Name != "")
                {
                    ((ToolStripComboBox)parentCtrl).ToolTipText = LangResx.GetString(namePrefix + ((ToolStripComboBox)parentCtrl).Name, _language).Replace("&", "");
                    return;
                }
            }
            else if (parentCtrl.GetType() == typeof(TabControl))
            {
                // Tab pages are reached through the TabPage branch. The TabControl itself has no
                // text of its own to set.
                for (int i = ((TabControl)parentCtrl).TabPages.Count - 1; i >= 0; i--) UpdateUIControl(((TabControl)parentCtrl).TabPages[i], namePrefix);
                return;
            }
            else if (parentCtrl.GetType() == typeof(TabPage) || parentCtrl.GetType() == typeof(GroupBox))
            {
                // Children are localized first, then the page or group caption is set from the
                // prefix + Name key.
                for (int i = ((Control)parentCtrl).Controls.Count - 1; i >= 0; i--) UpdateUIControl(((Control)parentCtrl).Controls[i], namePrefix);
                if (((Control)parentCtrl).Name != null)
                {
                    ((Control)parentCtrl).Text = LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, _language);
                    return;
                }
            }
            else if (parentCtrl.GetType() == typeof(Panel))
            {
                // A plain Panel is only a container, so only its children are visited. panBottom's
                // buttons are reached this way.
                for (int i = ((Panel)parentCtrl).Controls.Count - 1; i >= 0; i--) UpdateUIControl(((Panel)parentCtrl).Controls[i], namePrefix);
                return;
            }
            else if (parentCtrl.GetType() == typeof(ListBox))
            {
                // Each list entry has its own key, made of prefix + control name + index, for
                // example "main_lstFoo0", "main_lstFoo1". An entry with no resource keeps its
                // current text.
                for (int i = ((ListBox)parentCtrl).Items.Count - 1; i >= 0; i--)
                    if (((Control)parentCtrl).Name != "")
                    {
                        string s = LangResx.GetString(namePrefix + ((Control)parentCtrl).Name + i.ToString(), _language);
                        if (s != null) ((ListBox)parentCtrl).Items[i] = s;
                    }
                return;
            }
            else if (parentCtrl.GetType() == typeof(ComboBox))
            {
                // Uses the same indexed-key scheme as ListBox, for example index 2 of "cboBar" on
                // MainForm reads "main_cboBar2".
                for (int i = ((ComboBox)parentCtrl).Items.Count - 1; i >= 0; i--)
                    if (((Control)parentCtrl).Name != "")
                    {
                        string s = LangResx.GetString(namePrefix + ((Control)parentCtrl).Name + i.ToString(), _language);
                        if (s != null) ((ComboBox)parentCtrl).Items[i] = s;
                    }
                return;
            }
            else if (parentCtrl.GetType() == typeof(ListView))
            {
                // Columns are localized through the ColumnHeader branch, and the attached context
                // menu through the ContextMenuStrip branch.
                for (int i = ((ListView)parentCtrl).Columns.Count - 1; i >= 0; i--) UpdateUIControl(((ListView)parentCtrl).Columns[i], namePrefix);
                if (((Control)parentCtrl).ContextMenuStrip != null)
                {
                    UpdateUIControl(((Control)parentCtrl).ContextMenuStrip, namePrefix);
                    return;
                }
            }
            else if (parentCtrl.GetType() == typeof(ColumnHeader))
            {
                // Column headers use their Tag as the key suffix, not a name. For example
                // colSetName with Tag "colSetName" reads "main_colSetName". A header without a Tag
                // or without a resource keeps its text.
                if (((ColumnHeader)parentCtrl).Tag != null)
                {
                    string s = LangResx.GetString(namePrefix + ((ColumnHeader)parentCtrl).Tag.ToString(), _language);
                    if (s != null)
                    {
                        ((ColumnHeader)parentCtrl).Text = s;
                        return;
                    }
                }
            }
            else if (parentCtrl.GetType() != typeof(TextBox) && parentCtrl.GetType() != typeof(ToolStripSeparator))
            {
                // General branch for buttons, labels, radio buttons, check boxes and the form
                // itself. When a resource is missing the existing text is kept. Text boxes and
                // separators are excluded above so user input is never overwritten.
                if (((Control)parentCtrl).Name != "")
                {
                    string s = LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, _language);
                    if (s != null) ((Control)parentCtrl).Text = s;
                }
                // Covers controls that carry their own context menu, such as lvFiles's mnuFiles
                // when reached through this branch.
                if (((Control)parentCtrl).ContextMenuStrip != null) UpdateUIControl(((Control)parentCtrl).ContextMenuStrip, namePrefix);
            }
        }

        private void MainForm_Load(object sender, System.EventArgs e)
        {
            // Localization runs first, because the next line copies tsPlay's localized tooltip
            // into btnOk.
            UpdateUI(this);

            if (!_batchMode) btnOk.Text = tsPlay.ToolTipText;

            if (_batchMode)
            {
                SuspendLayout();
                // The calculation group takes over the hidden file group's height plus an 8 px
                // gap, so the dialog keeps its size.
                if (grpFiles.Visible) grpCalc.Height += grpFiles.Height + 8;
                grpFiles.Visible = false;
                ResumeLayout();
            }
            else
            {
                // Restores the collapsed state of the file list from the last session. This only
                // happens when some file is checked, so a user is never left with a hidden list
                // that has nothing to confirm.
                if (!Properties.Settings.Default.ShowFilesList && lvFiles.CheckedItems.Count > 0) picBtnFiles_Click(sender, e);
            }

            UpdateFavoritesList();
            UpdateTransformersList(true);

            try
            {
                // Incoming settings from the caller are compared with the stored dataset of the
                // same name. Without them, the last executed settings saved by btnOk under
                // "LtopSettings" are applied without comparison. Errors while loading are ignored
                // and the form starts with its defaults.
                if (_transformer.TransformerSettings != null)
                    SetSettingsToGui((LtopSettings)_transformer.TransformerSettings, true);
                else
                    SetSettingsToGui(Serialization.GetSettingFromFile<LtopSettings>("LtopSettings"), false);
            }
            catch (Exception) { }

            // The saved window size is used only when both dimensions are positive, so an unset
            // setting does not shrink the form.
            if (Properties.Settings.Default.WindowSize.Height > 0 && Properties.Settings.Default.WindowSize.Width > 0)
                this.Size = Properties.Settings.Default.WindowSize;

            // With no measurement files the dialog only manages datasets. Saved mode is forced,
            // the file list and execute button are hidden, and Cancel turns into a Close button
            // that Enter also triggers.
            if (lvFiles.Items.Count == 0 && !_batchMode)
            {
                radSaved.Checked = true;
                radTemp.Enabled = false;
                btnTempEdit.Enabled = false;
                btnTempSave.Enabled = false;
                grpFiles.Visible = false;
                chkDiff.Enabled = false;
                grpCalc.Height += grpFiles.Height + 12;
                btnOk.Visible = false;
                AcceptButton = btnCancel;
                btnCancel.Text = LangResx.GetString("para_btnClose", _language);
            }

            // A temporary parameter set needs a defined survey application, so without one only
            // saved datasets can be picked.
            if ((_transformer.TransformerSettings != null) && (_transformer.LtopSettings.SurveyApplication == LtopSettings.SurveyType.Undefined))
            {
                radTemp.Enabled = false;
                radSaved.Checked = true;
                btnTempEdit.Enabled = false;
            }

            if (_autoOpenParamWindow)
            {
                // Auto-open goes straight into the parameter window. Cancelling it closes the
                // whole dialog. Accepting a temporary set then makes sure a separate
                // free-adjustment measurement file is checked.
                if (radTemp.Checked && btnTempEdit.Enabled)
                {
                    if (!OpenDataset())
                        this.Close();
                    else
                        CheckMeasFileSelection();
                }
                else if (radSaved.Checked && btnSavedEdit.Enabled)
                {
                    // btnSavedEdit is enabled only while a row is selected, so SelectedIndices[0]
                    // exists here. The read-only marker "¤" and trailing spaces are removed to get
                    // the .glt file name.
                    string datasetId = lvSaved.Items[lvSaved.SelectedIndices[0]].Text;
                    LtopSettings settings = GetDatasetById(datasetId);
                    if (!OpenDataset(settings, Serialization.IsSettingReadOnly(datasetId.TrimEnd('¤').TrimEnd() + ".glt")))
                        this.Close();
                }
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
			// Persists the language, whether the file list is expanded (height above the 16 px
			// header), the window size and the favorites. A failure writing the favorites is
			// ignored so closing always completes.
			Properties.Settings.Default.Language = LangId;
			Properties.Settings.Default.ShowFilesList = (grpFiles.Height > 16);
            Properties.Settings.Default.WindowSize = this.Size;
			Properties.Settings.Default.Save();
            try { Serialization.SetSettingToFile<Hashtable>("Favorites", _transformer.Favorites); }
            catch (Exception) { }
            if (_parametersWin != null)
                _parametersWin.Dispose();
            this.Cursor = Cursors.Default;
        }
		#endregion
		#region Favorites management
        /// <summary>
        /// Asks for a favorite name until the user picks a new one, confirms replacing an existing
        /// one, or cancels the input box.
        /// </summary>
        private void tsFavAdd_Click(object sender, System.EventArgs e)
        {
            if (!CheckFormInputs(CheckFormInputsType.AddFavorite)) return;
            InputBox questionWin = new InputBox(LangResx.GetString("inpu_btnOk", _language), LangResx.GetString("inpu_btnCancel", _language));
            string name;
            while (true)
            {
                if (questionWin.ShowDialog(LangResx.GetString("inpu_msgFavInput", _language).Replace("\\n", "\n"), LangResx.GetString("inpu_msgFavAdd", _language), "", false, false) != DialogResult.OK) return;
                name = questionWin.InputText;
                if (_transformer.GetFavoriteByName(name) != null)
                {
                    // Answering No goes back to the name prompt. Yes removes the old favorite
                    // first, so the add below does not meet a duplicate name.
                    if (MessageBox.Show(this, LangResx.GetString("inpu_msgFavReplace", _language).Replace("{NAME}", name), LangResx.GetString("inpu_msgFavAdd", _language), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes) continue;
                    _transformer.RemoveFavorite(name);
                }
                break;
            }

            // The favorite stores the settings currently resolved by GetSettingsFromGui, which
            // CheckFormInputs has just confirmed are not null.
            _transformer.AddFavorite(new Favorite(name, (TransformerSettings)GetSettingsFromGui()));

            if (!tsFavList.Items.Contains(name)) tsFavList.Items.Add(name);
            // Disabling the combo makes tsFavList_SelectedIndexChanged skip reloading the settings
            // that were just saved, because that handler acts only while the combo is enabled.
            tsFavList.Enabled = false;
            tsFavList.SelectedItem = name;
            tsFavList.Enabled = true;
        }

        private void UpdateFavoritesList()
        {
            tsFavList.Items.Clear();
            Favorite[] favorites = _transformer.GetFavorites();
            // A null favorites array leaves the combo empty.
            if (favorites != null)
                foreach (Favorite favorite in favorites)
                    tsFavList.Items.Add(favorite.Name);
        }

        private void tsFavDel_Click(object sender, System.EventArgs e)
        {
            // The combo entry is removed only when the transformer confirms it removed the
            // favorite.
            if (tsFavList.SelectedItem != null && _transformer.RemoveFavorite(tsFavList.SelectedItem.ToString()))
                tsFavList.Items.Remove(tsFavList.SelectedItem);
            tsFavDel.Enabled = (tsFavList.Items.Count > 0);
        }

        private void tsFavList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Loads the chosen favorite through SetSettingsToGui with comparison against the
            // stored dataset. A name the transformer no longer knows is dropped from the combo.
            if (tsFavList.Enabled && tsFavList.SelectedItem != null)
            {
                Favorite favorite = _transformer.GetFavoriteByName(tsFavList.SelectedItem.ToString());
                if (favorite != null) SetSettingsToGui((LtopSettings)favorite.TransformerSettings, true);
                else tsFavList.Items.Remove(tsFavList.SelectedItem);
            }
            // Delete and play are available only while a favorite is selected.
            tsFavDel.Enabled = (tsFavList.SelectedIndex >  -1);
            tsPlay.Enabled = (tsFavList.SelectedIndex > -1);
            btnOk.Focus();
        }

        private void tsPlay_Click(object sender, System.EventArgs e)
        {
            // Playing a favorite runs the same checks and closing path as the execute button.
            btnOk_Click(sender, e);
        }
		#endregion
        #region Input measures files selection management
        private void mnuFilesSelectAll_Click(object sender, System.EventArgs e)
        {
            if (lvFiles.Items.Count > 0)
            {
                // Toggles using the first row as reference: if it is unchecked every row is
                // checked, otherwise every row is unchecked. With rows [unchecked, checked], both
                // end up checked.
                bool checkAll = !lvFiles.Items[0].Checked;
                for (int i = 0; i < lvFiles.Items.Count; i++) lvFiles.Items[i].Checked = checkAll;
            }
        }
		#endregion
        #region Surveying group management
        /// <summary>
        /// Only radTemp has a handler, but because the two radio buttons share a container,
        /// changing radSaved also fires this event, so both modes are handled here.
        /// </summary>
        private void radTemp_CheckedChanged(object sender, System.EventArgs e)
        {
            btnTempEdit.Enabled = radTemp.Checked;
            // Saving the temporary set is offered only after the parameter window was closed with
            // OK at least once.
            btnTempSave.Enabled = (radTemp.Checked && _parametersWin != null && _parametersWin.DialogResult == DialogResult.OK);
            lvSaved.Enabled = radSaved.Checked;
            btnSavedAdd.Enabled = radSaved.Checked;
            btnSavedCopy.Enabled = (radSaved.Checked && lvSaved.SelectedIndices.Count > 0);
            btnSavedEdit.Enabled = (radSaved.Checked && lvSaved.SelectedIndices.Count > 0);
            btnSavedDel.Enabled = (radSaved.Checked && lvSaved.SelectedIndices.Count > 0);
        }

        private void btnTempEdit_Click(object sender, System.EventArgs e)
        {
            // The file check runs only after the temporary parameters were accepted.
            if (OpenDataset()) CheckMeasFileSelection();
        }

        /// <summary>
        /// When either adjustment component (index 0 or 1) is free and the free adjustment uses its
        /// own measurement file, that file is checked in the list in place of the main measurement
        /// file.
        /// </summary>
        private void CheckMeasFileSelection()
        {
            if (_transformer != null && _transformer.LtopSettings != null)
            {
                if (_transformer.LtopSettings.AdjustmentConfiguration.AdjustType[0] == LtopSettings.LtopAdjustment.AdjustmentType.Free
                    || _transformer.LtopSettings.AdjustmentConfiguration.AdjustType[1] == LtopSettings.LtopAdjustment.AdjustmentType.Free)
                {
                    if (_transformer.LtopSettings.AdjustmentConfiguration.FreeAdjustDefinition.SeparateMesFile
                        && _transformer.LtopSettings.MeasuresFile != null
                        && _transformer.LtopSettings.MeasuresFileForFreeAdjustment != null)
                    {
                        // Creation is offered only for a file that is neither among the input
                        // files nor on disk. The new file is a copy of the main measurement file,
                        // and a copy error is reported but does not stop the check-box changes
                        // below.
                        if (!_inputFiles.Contains(_transformer.LtopSettings.MeasuresFileForFreeAdjustment)
                            && !File.Exists(_transformer.LtopSettings.MeasuresFileForFreeAdjustment)
                            && MessageBox.Show(LangResx.GetString("main_msgCreateMesFreeAdj", LangCulture).Replace("{FILE1}", _transformer.LtopSettings.MeasuresFileForFreeAdjustment).Replace("{FILE2}", _transformer.LtopSettings.MeasuresFile).Replace("\\n", "\n"), LangResx.GetString("para_chkFreeAdjMesFile", LangCulture), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            try
                            {
                                File.Copy(_transformer.LtopSettings.MeasuresFile, _transformer.LtopSettings.MeasuresFileForFreeAdjustment);
                            }
                            catch (Exception) { MessageBox.Show(LangResx.GetString("main_msgFileSaveError", LangCulture), LangResx.GetString("main_msgError", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Error); }
                        }
                        // The file is listed once it exists, also when the parameters window has
                        // just generated it. lvFiles items are keyed by full path, so this lookup
                        // avoids adding a second row for the same file.
                        if (File.Exists(_transformer.LtopSettings.MeasuresFileForFreeAdjustment) && lvFiles.Items[_transformer.LtopSettings.MeasuresFileForFreeAdjustment] == null)
                        {
                            ListViewItem item = new ListViewItem();
                            item.Name = _transformer.LtopSettings.MeasuresFileForFreeAdjustment;
                            item.Text = Path.GetFileName(_transformer.LtopSettings.MeasuresFileForFreeAdjustment);
                            item.SubItems.Add(Path.GetDirectoryName(_transformer.LtopSettings.MeasuresFileForFreeAdjustment));
                            item.Checked = true;
                            lvFiles.Items.Add(item);
                        }
                        try
                        {
                            // Looking up a key that is not in the list returns null, so the
                            // property access throws. That case ends up in the catch and shows the
                            // check error.
                            lvFiles.Items[_transformer.LtopSettings.MeasuresFile].Checked = false;
                            lvFiles.Items[_transformer.LtopSettings.MeasuresFileForFreeAdjustment].Checked = true;
                        }
                        catch (Exception) { MessageBox.Show(LangResx.GetString("main_msgCheckMesFreeAdjError", LangCulture), LangResx.GetString("para_chkFreeAdjMesFile", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    }
                }
            }
        }

        /// <summary>
        /// Passes a null name so SaveDataset asks the user for one. Replacing an existing file must
        /// be confirmed.
        /// </summary>
        private void btnTempSave_Click(object sender, System.EventArgs e)
        {
            string name = null;
            string filename = null;
            if (SaveDataset(ref name, true, out filename))
            {
                bool replaced = false;
                // A row whose text equals the saved name is replaced in place and selected;
                // otherwise a new row is added and selected.
                for (int i = 0; i < lvSaved.Items.Count; i++)
                {
                    if (lvSaved.Items[i].Text == name)
                    {
                        lvSaved.Items[i] = GetTransformerDetails(filename);
                        lvSaved.Items[i].Selected = true;
                        lvSaved.Items[i].Focused = true;
                        replaced = true;
                        break;
                    }
                }
                if (!replaced)
                {
                    ListViewItem item = GetTransformerDetails(filename);
                    item.Selected = true;
                    item.Focused = true;
                    lvSaved.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Rebuilds lvSaved from .glt files in the shared settings directory and then in the user
        /// settings directory. Files that fail to load, or that are not exactly LtopSettings, are
        /// skipped silently. The cursor shows busy while the list is built.
        /// </summary>
        private void UpdateTransformersList(bool onlyAllUsers)
        {
            this.Cursor = Cursors.WaitCursor;
            lvSaved.Items.Clear();

            string dir = dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirCommonSettings;
            if (Directory.Exists(dir))
            {
                foreach (string filename in Directory.GetFiles(dir, "*.glt", SearchOption.TopDirectoryOnly))
                {
                    try
                    {
                        if (Serialization.GetSettingFromFile<LtopSettings>(filename).GetType() == typeof(LtopSettings))
                        {
                            ListViewItem lvi = GetTransformerDetails(filename);
                            if (lvi != null) lvSaved.Items.Add(lvi);
                        }
                    }
                    catch (Exception exc) { string message = exc.Message; }
                }
            }
            dir = dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirSettings;
            if (Directory.Exists(dir))
            {
                foreach (string filename in Directory.GetFiles(dir, "*.glt", SearchOption.TopDirectoryOnly))
                {
                    try
                    {
                        LtopSettings settings = Serialization.GetSettingFromFile<LtopSettings>(filename);
                        // The user directory also holds the last executed settings under the name
                        // "LtopSettings", which is not a dataset, so it is left out.
                        if (settings != null && settings.GetType() == typeof(LtopSettings) && Path.GetFileNameWithoutExtension(filename) != "LtopSettings")
                        {
                            ListViewItem lvi = GetTransformerDetails(filename);
                            if (lvi != null) lvSaved.Items.Add(lvi);
                        }
                    }
                    catch (Exception exc) { string message = exc.Message; }
                }
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Builds one row: key = full path, text = dataset id, then adjustment types, coordinate
        /// file name and fixed-point counts. Returns null when the dataset cannot be loaded.
        /// </summary>
        private ListViewItem GetTransformerDetails(string filename)
        {
            string datasetId = Path.GetFileNameWithoutExtension(filename);
            // GetDatasetById tries the shared directory first, so an id present in both
            // directories shows the shared dataset's details.
            LtopSettings settings = GetDatasetById(datasetId);
            if (settings != null)
            {
                ListViewItem lvi = new ListViewItem();
                ListViewItem.ListViewSubItem lviSub;
                lvi.Name = filename;
                lvi.Text = datasetId;
                // Read-only files get the " ¤" marker. Every lookup by row text strips it again
                // before building a file name.
                if ((File.GetAttributes(filename) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    lvi.Text += " ¤";

                lviSub = new ListViewItem.ListViewSubItem();
                // The numeric value of each adjustment type selects the resource key, for example
                // type value 1 for component 0 reads "para_cboAdjTypePla1". The two texts are
                // joined with " / ".
                lviSub.Text = LangResx.GetString("para_cboAdjTypePla" + ((int)settings.AdjustmentConfiguration.AdjustType[0]).ToString(), LangCulture) + " / ";
                lviSub.Text += LangResx.GetString("para_cboAdjTypeAlt" + ((int)settings.AdjustmentConfiguration.AdjustType[1]).ToString(), LangCulture);
                lvi.SubItems.Add(lviSub);

                lviSub = new ListViewItem.ListViewSubItem();
                // The path may be invalid for Path.GetFileName, so errors and empty paths both
                // show "-".
                if (settings.Datum.CoordinatesFilePath != null && settings.Datum.CoordinatesFilePath != "")
                {
                    try
                    {
                        lviSub.Text = Path.GetFileName(settings.Datum.CoordinatesFilePath);
                    }
                    catch (Exception) { lviSub.Text = "-"; }
                }
                else lviSub.Text = "-";
                lvi.SubItems.Add(lviSub);

                lviSub = new ListViewItem.ListViewSubItem();
                // A free component has no fixed points and shows 0. Otherwise the count of control
                // point names is shown, for example 3 names on component 0 and a free component 1
                // give "3 / 0".
                if (settings.AdjustmentConfiguration.AdjustType[0] == LtopSettings.LtopAdjustment.AdjustmentType.Free)
                    lviSub.Text = "0";
                else
                    lviSub.Text = settings.Datum.ControlPointsNames[0].Length.ToString();
                lviSub.Text += " / ";
                if (settings.AdjustmentConfiguration.AdjustType[1] == LtopSettings.LtopAdjustment.AdjustmentType.Free)
                    lviSub.Text += "0";
                else
                    lviSub.Text += settings.Datum.ControlPointsNames[1].Length.ToString();
                lvi.SubItems.Add(lviSub);

                return lvi;
            }
            return null;
        }

        /// <summary>
        /// Accepts a row text with or without the read-only marker, for example "Survey ¤" is
        /// looked up as "Survey". Tries the shared directory first, ignoring any error there, then
        /// the default settings location. Returns null when neither has it.
        /// </summary>
        private LtopSettings GetDatasetById(string datasetId)
        {
            LtopSettings settings = null;
            datasetId = datasetId.TrimEnd('¤').TrimEnd();
            try
            {
                string dir = dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirCommonSettings;
                settings = Serialization.GetSettingFromFile<LtopSettings>(datasetId, dir);
            }
            catch (Exception) { }
            if (settings == null)
                settings = Serialization.GetSettingFromFile<LtopSettings>(datasetId);
            return settings;
        }

        private void lvSaved_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            btnSavedCopy.Enabled = (radSaved.Checked && lvSaved.SelectedIndices.Count > 0);
            btnSavedEdit.Enabled = (radSaved.Checked && lvSaved.SelectedIndices.Count > 0);
            // A read-only row (text ending in "¤") changes the edit button to its view-only label
            // and icon; any other state restores the normal edit label.
            if (!btnSavedEdit.Enabled || (lvSaved.SelectedIndices.Count == 0) || !lvSaved.SelectedItems[0].Text.EndsWith("¤"))
            {
                btnSavedEdit.Text = LangResx.GetString("main_btnSavedEdit", LangCulture);
                btnSavedEdit.Image = dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.card_edit;
            }
            else
            {
                btnSavedEdit.Text = LangResx.GetString("main_btnSavedEditReadonly", LangCulture);
                btnSavedEdit.Image = dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.card;
            }
            btnSavedDel.Enabled = (radSaved.Checked && lvSaved.SelectedIndices.Count > 0);
        }

        private void btnSavedAdd_Click(object sender, System.EventArgs e)
        {
            // A null settings object opens an empty parameter window for a new dataset, which is
            // saved on OK.
            OpenDataset(null, false);
        }

        private void btnSavedCopy_Click(object sender, System.EventArgs e)
        {
            if (lvSaved.SelectedIndices.Count > 0)
            {
                string datasetId = lvSaved.Items[lvSaved.SelectedIndices[0]].Text;
                LtopSettings settings = GetDatasetById(datasetId);
                // The copy gets a new display name from the localized template, with {NAME}
                // replaced by the original name, so saving does not overwrite the source.
                settings.DatasetName = LangResx.GetString("main_msgDatasetCopy", LangCulture).Replace("{NAME}", settings.DatasetName);
                OpenDataset(settings, false);
            }
        }

        private void btnSavedEdit_Click(object sender, System.EventArgs e)
        {
            if (lvSaved.SelectedIndices.Count > 0)
            {
                string datasetId = lvSaved.Items[lvSaved.SelectedIndices[0]].Text;
                LtopSettings settings = GetDatasetById(datasetId);
                // The read-only flag is taken from the file on disk, so the parameter window opens
                // locked for protected datasets.
                OpenDataset(settings, Serialization.IsSettingReadOnly(datasetId.TrimEnd('¤').TrimEnd() + ".glt"));
            }
        }

        private void btnSavedDel_Click(object sender, System.EventArgs e)
        {
            // The bounds checks guard against a stale selection index after the list was rebuilt.
            if (lvSaved.SelectedIndices.Count > 0 && lvSaved.SelectedIndices[0] < lvSaved.Items.Count && lvSaved.SelectedIndices[0] > -1)
            {
                string datasetId = lvSaved.Items[lvSaved.SelectedIndices[0]].Text;
                RemoveDataset(datasetId, true);
            }
        }

        /// <summary>
        /// Edits the temporary parameter set in the cached window. It returns true only when the
        /// user confirms with OK, and only then does the new set replace _transformer.LtopSettings.
        /// </summary>
        private bool OpenDataset()
        {
            this.Cursor = Cursors.WaitCursor;
            if (_parametersWin == null || _parametersWin.IsDisposed)
                _parametersWin = new ParametersWindow(this);
            if (_transformer.LtopSettings == null) _transformer.LtopSettings = new LtopSettings();
            // The temporary set always gets the localized temporary name, which SaveDataset later
            // compares with the name chosen for saving.
            _transformer.LtopSettings.DatasetName = LangResx.GetString("para_txtDatasetNameTemp", LangCulture);
            // File lists are handed to the window before the settings, so the settings can refer
            // to those files when they are displayed.
            _parametersWin.SetCoordinatesFiles(_coordFiles);
            _parametersWin.SetMeasuresFiles(_inputFiles);
            _parametersWin.SetSettingsToGui(_transformer.LtopSettings);
            this.Cursor = Cursors.Default;
            _parametersWin.ShowDialog(this);
            if (_parametersWin.DialogResult == DialogResult.OK)
            {
                _transformer.LtopSettings = _parametersWin.GetSettingsFromGui();
                btnTempSave.Enabled = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens a fresh parameter window for a saved dataset, a copy, or a new one when settings
        /// is null. On OK the result is saved as a dataset and selected in the reloaded list.
        /// Returns true whenever the user confirmed, even if saving was then cancelled.
        /// </summary>
        internal bool OpenDataset(LtopSettings settings, bool readOnly)
        {
            this.Cursor = Cursors.WaitCursor;
            ParametersWindow paramWindow = new ParametersWindow(this);
            UpdateUI(paramWindow);
            paramWindow.SetMeasuresFiles(_inputFiles);
            paramWindow.SetCoordinatesFiles(_coordFiles);
            paramWindow.SetSettingsToGui(settings);
            this.Cursor = Cursors.Default;
            if (readOnly) paramWindow.SetReadOnly();
            paramWindow.ShowDialog(this);
            if (paramWindow.DialogResult == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                // Lets the busy cursor appear before the save, which may take a while.
                Application.DoEvents();
                _transformer.LtopSettings = paramWindow.GetSettingsFromGui();
                string name = _transformer.LtopSettings.DatasetName;
                string filename;
                // Replacement is confirmed only when an existing dataset is saved under a new
                // name. Saving under the same name overwrites without asking.
                if (SaveDataset(ref name, settings != null && name.CompareTo(settings.DatasetName) != 0, out filename))
                {
                    // After a rename the file under the old name is deleted without confirmation,
                    // so the dataset is moved rather than duplicated.
                    if (settings != null && name.CompareTo(settings.DatasetName) != 0) RemoveDataset(settings.DatasetName, false);
                    UpdateTransformersList(false);
                    for (int i = 0; i < lvSaved.Items.Count; i++)
                    {
                        if (lvSaved.Items[i].Text.CompareTo(name) == 0)
                        {
                            lvSaved.Items[i].Selected = true;
                            break;
                        }
                    }
                }
                this.Cursor = Cursors.Default;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deletes a dataset file, looking first in the user directory and then in the shared one.
        /// Deleting from the shared directory needs its own confirmation. Errors are reported only
        /// when askConfirm is true, so internal deletes during save and rename stay silent.
        /// </summary>
        private void RemoveDataset(string name, bool askConfirm)
        {
            name = name.TrimEnd('¤').TrimEnd();
            if (askConfirm && MessageBox.Show(this, LangResx.GetString("main_msgDatasetDelete", LangCulture).Replace("\\n", "\n").Replace("{NAME}", name), LangResx.GetString("main_msgDatasetDeleteTitle", LangCulture), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;
            string fullFileName = dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirSettings + Path.DirectorySeparatorChar + name + ".glt";
            if (!File.Exists(fullFileName))
            {
                fullFileName = dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirCommonSettings + Path.DirectorySeparatorChar + name + ".glt";
                // This all-users warning appears even when askConfirm is false, because it is not
                // gated by that flag.
                if (File.Exists(fullFileName) && MessageBox.Show(this, LangResx.GetString("main_msgDatasetDeleteAllUsers", LangCulture).Replace("\\n", "\n"), LangResx.GetString("main_msgDatasetDeleteTitle", LangCulture), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
            }
            try
            {
                if (File.Exists(fullFileName))
                {
                    File.Delete(fullFileName);
                }
                else
                {
                    // Reached when the shared file is absent too. The user path is checked again,
                    // and a missing dataset raises the not-found exception handled below.
                    fullFileName = dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirSettings + Path.DirectorySeparatorChar + name + ".glt";
                    if (File.Exists(fullFileName)) File.Delete(fullFileName);
                    else throw new Exception("Specified dataset not found!");
                }
                // The list is reloaded only after a successful delete.
                UpdateTransformersList(true);
            }
            catch (Exception)
            {
                if (askConfirm) MessageBox.Show(this, LangResx.GetString("main_msgDatasetDeleteError", LangCulture).Replace("{DIR}", (dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirSettings)).Replace("\\n", "\n"), LangResx.GetString("main_msgDatasetSaveTitle", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Writes _transformer.LtopSettings as a .glt dataset under name. It prompts for a name
        /// when none is given, and loops so retries can ask again. Returns true when the file was
        /// written, false on any cancel or abort. On success name holds the final name and filename
        /// the target path.
        /// </summary>
        private bool SaveDataset(ref string name, bool askReplace, out string filename)
        {
            if (_transformer.LtopSettings == null)
            {
                filename = null;
                return false;
            }
            filename = null;
            while (true)
            {
                if (name == null)
                {
                    InputBox askWin = new InputBox(LangResx.GetString("inpu_btnOk", LangCulture), LangResx.GetString("inpu_btnCancel", LangCulture));
                    // Characters not allowed in file names are stripped from the typed name, so
                    // the name can be used directly as the file name.
                    if (askWin.ShowDialog(LangResx.GetString("main_msgDatasetSave", LangCulture).Replace("\\n", "\n"), LangResx.GetString("main_msgDatasetSaveTitle", LangCulture), null, false, false) == DialogResult.OK)
                        name = Serialization.RemoveInvalidFileNameChars(askWin.InputText);
                    else
                        return false;
                }
                else
                {
                    name = name.TrimEnd('¤').TrimEnd();
                }
                // Saving under a different name first removes the file under the current name. If
                // that dataset can still be found afterwards, for example because it lives in the
                // shared directory, the user chooses: Retry repeats the loop, Abort cancels,
                // Ignore saves anyway.
                if (_transformer.LtopSettings.DatasetName != null && _transformer.LtopSettings.DatasetName.CompareTo(name) != 0)
                {
                    RemoveDataset(_transformer.LtopSettings.DatasetName, false);
                    if (GetDatasetById(_transformer.LtopSettings.DatasetName) != null)
                    {
                        DialogResult answer = MessageBox.Show(this, LangResx.GetString("main_msgDatasetDeleteError", LangCulture).Replace("{DIR}", (dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirSettings)).Replace("\\n", "\n"), LangResx.GetString("main_msgDatasetDeleteTitle", LangCulture), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        if (answer == DialogResult.Retry) continue;
                        else if (answer == DialogResult.Abort) return false;
                    }
                }
                filename = dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirSettings + Path.DirectorySeparatorChar + name + ".glt";
                // Replacement is confirmed when a dataset of that name exists in either directory.
                // Any answer except Yes cancels the save.
                if (askReplace)
                {
                    if (File.Exists(filename) || (File.Exists(dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirCommonSettings + Path.DirectorySeparatorChar + name + ".glt")))
                        if (MessageBox.Show(this, LangResx.GetString("main_msgDatasetSaveReplace", LangCulture).Replace("\\n", "\n").Replace("{NAME}", name), LangResx.GetString("main_msgDatasetSaveTitle", LangCulture), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                            return false;
                }
                // The name is stored in the settings before writing, so the file's content matches
                // its file name.
                _transformer.LtopSettings.DatasetName = name;
                try
                {
                    Serialization.SetSettingToFile<TransformerSettings>(filename, _transformer.LtopSettings);
                }
                catch (Exception)
                {
                    string pathToSave = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + "dortavel" + Path.DirectorySeparatorChar + "GeoSuite" + Path.DirectorySeparatorChar + "Transformers";
                    // When the configured settings directory is not inside the user's application
                    // data folder, one more attempt writes into a fixed folder under application
                    // data. A success there ends the save.
                    if (dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirSettings.ToLowerInvariant().IndexOf(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).ToLowerInvariant()) == -1)
                        try { Serialization.SetSettingToFile<TransformerSettings>(filename, _transformer.LtopSettings, pathToSave); return true; }
                        catch (Exception) { }
                    if (MessageBox.Show(this, LangResx.GetString("main_msgDatasetSaveError", LangCulture).Replace("{DIR}", (dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirSettings)).Replace("\\n", "\n"), LangResx.GetString("main_msgDatasetSaveTitle", LangCulture), MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                    {
                        // A retry clears the name so the next pass prompts for a different one.
                        name = null;
                        continue;
                    }
                    return false;
                }
                break;
            }
            return true;
        }

        /// <summary>
        /// Runs the execute checks, hands the resolved settings to the transformer and closes the
        /// dialog with OK. A copy named "LtopSettings" is also stored, which MainForm_Load reloads
        /// next time; a failure writing it is ignored.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (!CheckFormInputs(CheckFormInputsType.Execution)) return;
            LtopSettings settings = GetSettingsFromGui();
            _transformer.TransformerSettings = settings;
            Properties.Settings.Default.ShowFilesList = (this.grpFiles.Height > 16);
            try { Serialization.SetSettingToFile<LtopSettings>("LtopSettings", _transformer.LtopSettings); }
            catch (Exception) { }

            this.btnOk.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            // Setting DialogResult ends the modal ShowDialog once this handler returns, which is
            // why the button can be re-enabled right away.
            this.DialogResult = DialogResult.OK;
            this.btnOk.Enabled = true;
        }
		#endregion
        #region Executing methods
        /// <summary>
        /// Validates the settings source and, for execution outside batch mode, the checked files.
        /// More than one checked file must be merged into one before the run. Returns false after
        /// telling the user what is wrong.
        /// </summary>
        private bool CheckFormInputs(CheckFormInputsType checkType)
        {
            if (radSaved.Checked)
            {
                if (lvSaved.SelectedItems.Count != 1)
                {
                    MessageBox.Show(this, LangResx.GetString("main_msgInputDatasetSelError", _language), LangResx.GetString("main_msgInputError", _language), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            else
            {
                // In temporary mode a null result from GetSettingsFromGui means no usable settings
                // exist yet.
                if (GetSettingsFromGui() == null)
                {
                    MessageBox.Show(this, LangResx.GetString("main_msgInputDatasetTempError", _language), LangResx.GetString("main_msgInputError", _language), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            if (checkType == CheckFormInputsType.Execution && !_batchMode && lvFiles.CheckedItems.Count == 0)
            {
                // A collapsed file list is expanded first, so the user can see which files to
                // check.
                if (grpFiles.Height <= 16) picBtnFiles_Click(this, null);
                MessageBox.Show(this, LangResx.GetString("main_msgInputFilesError", _language), LangResx.GetString("main_msgInputError", _language), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (checkType == CheckFormInputsType.Execution && !_batchMode && lvFiles.CheckedItems.Count > 1)
            {
                if (grpFiles.Height <= 16) picBtnFiles_Click(this, null);
                if (MessageBox.Show(this, LangResx.GetString("main_msgInputFilesMerge", _language).Replace("\\n", "\n"), LangResx.GetString("main_msgInputFilesSeveral", _language), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                {
                    while (true)
                    {
                        // Each pass offers a save dialog that starts in the first checked file's
                        // folder. Cancelling the dialog ends the loop and the check passes with
                        // the files as they are.
                        SaveFileDialog diagSave = new SaveFileDialog();
                        try { diagSave.InitialDirectory = Path.GetDirectoryName(lvFiles.CheckedItems[0].Name); }
                        catch (Exception) { }
                        diagSave.Title = LangResx.GetString("main_msgSaveMergedFile", _language);
                        diagSave.Filter = LangResx.GetString("main_msgSaveMergedFileFilter", _language);
                        diagSave.OverwritePrompt = true;
                        if (diagSave.ShowDialog(this) != DialogResult.OK) break;
                        try
                        {
                            string[] files = new string[lvFiles.CheckedItems.Count];
                            for (int i = 0; i < files.Length; i++) files[i] = lvFiles.CheckedItems[i].Name;
                            // One header line is dropped from every file after the first.
                            MergeFiles(files, diagSave.FileName, 1);
                            List<string> allFiles = new List<string>(_inputFiles);
                            allFiles.Add(diagSave.FileName);
                            // The merged file is added to the input list and becomes the only
                            // preselected file, so after the list is rebuilt only it is checked.
                            SetFiles(_coordFiles, allFiles.ToArray(), new string[] { diagSave.FileName });
                        }
                        catch (Exception)
                        {
                            // On a merge error Retry shows the save dialog again; Cancel fails the
                            // check.
                            if (MessageBox.Show(this, LangResx.GetString("main_msgInputFilesMergeError", _language), LangResx.GetString("main_msgInputFilesSeveral", _language), MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry) continue;
                            return false;
                        }
                        break;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        private void MergeFiles(string[] inputFiles, string outputFile, int headerLinesToIgnore)
        {
            File.Copy(inputFiles[0], outputFile, true);
            for (int i = 1; i < inputFiles.Length; i++)
            {
                string[] lines = File.ReadAllLines(inputFiles[i], Encoding.Default);
                if (lines != null && lines.Length > 1)
                {
                    List<string> finalFile = new List<string>(lines);
                    for (int j = headerLinesToIgnore; j > 0; j--) finalFile.RemoveAt(0);
                    File.AppendAllLines(outputFile, finalFile, Encoding.Default);
                }
            }
        }

		/// <summary>
		/// Resolves the settings for the active mode and applies the dialog-level options to them.
		/// Any exception, such as no selected dataset or no settings at all, gives null, which the
		/// callers read as an invalid source.
		/// </summary>
		private LtopSettings GetSettingsFromGui()
		{
            try
            {
                LtopSettings settings = null;
                if (radTemp.Checked)
                {
                    if (_parametersWin != null)
                        // Récupérer les paramètres de la ParametersWindow en cours
                        settings = _parametersWin.GetSettingsFromGui();
                    else
                    {
                        // Without an open parameter window the transformer's own settings object
                        // is returned, so the options set below change it in place.
                        if (_transformer == null) _transformer = new LtopTransformer();
                        settings = _transformer.LtopSettings;
                    }
                }
                else
                {
                    // Saved mode loads a fresh copy from disk on every call, so the options below
                    // do not touch the stored file.
                    settings = GetDatasetById(lvSaved.SelectedItems[0].Text);
                }
                // The single check box drives both the differences file and the support-point
                // differences. A report is always requested.
                settings.GenerateDifferencesFile = chkDiff.Checked;
                settings.ComputeSupportPointsDifferences = chkDiff.Checked;
                settings.WriteReport = true;
                return settings;
            }
            catch (Exception) { return null; }
		}

		/// <summary>
		/// Applies incoming settings. A named set is matched to its stored dataset and selected in
		/// saved mode. An unnamed set, or a name with no stored dataset, becomes the temporary set.
		/// The differences check box always follows the incoming settings.
		/// </summary>
		private void SetSettingsToGui(LtopSettings settings, bool compareWithLocalTemplate)
		{
            if (settings != null)
            {
                if (settings.DatasetName != null)
                {
                    try
                    {
                        bool settingsSelected = false;
                        string dir = dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirCommonSettings;
                        // Tries the shared directory first, then the default location. No match
                        // throws so the catch below falls back to temporary mode.
                        LtopSettings localSettings = (LtopSettings)Serialization.GetSettingFromFile<TransformerSettings>(settings.DatasetName, dir);
                        if (localSettings == null) localSettings = (LtopSettings)Serialization.GetSettingFromFile<TransformerSettings>(settings.DatasetName);
                        if (localSettings == null) throw new Exception();
                        // Without comparison, or when the incoming settings equal the stored ones,
                        // the stored dataset is simply selected.
                        if (!compareWithLocalTemplate || settings.CompareTo(localSettings) == 0) settingsSelected = true;
                        else
                        {
                            // When they differ the user chooses: Yes uses the stored version, No
                            // leaves the list selection unchanged, Cancel closes the whole dialog.
                            switch (MessageBox.Show(this, LangResx.GetString("main_msgDatasetDifference", LangCulture).Replace("{NAME}", settings.DatasetName).Replace("\\n", "\n"), LangResx.GetString("main_radSaved", LangCulture).TrimEnd(':'), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2))
                            {
                                case DialogResult.Yes: settings = localSettings; settingsSelected = true; break;
                                case DialogResult.No: settingsSelected = false; break;
                                case DialogResult.Cancel: Close(); return;
                            }
                        }
                        if (settingsSelected)
                        {
                            radSaved.Checked = true;
                            lvSaved.SelectedItems.Clear();
                            for (int i = 0; i < lvSaved.Items.Count; i++)
                                if (lvSaved.Items[i].Text.ToUpperInvariant() == settings.DatasetName.ToUpperInvariant())
                                {
                                    lvSaved.Items[i].Selected = true;
                                    lvSaved.Items[i].EnsureVisible();
                                    break;
                                }
                        }
                    }
                    catch (Exception) { _transformer.LtopSettings = settings; }
                }
                else _transformer.LtopSettings = settings;
                chkDiff.Checked = settings.GenerateDifferencesFile;
            }
		}
        #endregion

        #region Files selection methods
        /// <summary>
        /// Rebuilds lvFiles from the measurement files, storing both arrays for later use by the
        /// parameter windows. Each row is keyed by its full path, which is how every later lookup
        /// finds it. Files listed in preselectedFiles are checked.
        /// </summary>
        internal void SetFiles(string[] coordFiles, string[] measFiles, string[] preselectedFiles)
        {
            _inputFiles = measFiles;
            _coordFiles = coordFiles;
            lvFiles.Items.Clear();
            if (measFiles != null)
            {
                foreach (string file in measFiles)
                {
                    ListViewItem item = new ListViewItem();
                    item.Name = file;
                    // Files not yet on disk show their raw path and a localized not-saved label
                    // instead of a folder.
                    if (File.Exists(file))
                    {
                        item.Text = Path.GetFileName(file);
                        item.SubItems.Add(Path.GetDirectoryName(file));
                    }
                    else
                    {
                        item.Text = file;
                        item.SubItems.Add(LangResx.GetString("main_lvFiles_notSaved", _language));
                    }
                    lvFiles.Items.Add(item);
                }
                // Preselection needs at least one coordinate file, whose directory is the fallback
                // search location.
                if (preselectedFiles != null && coordFiles.Length > 0)
                {
                    foreach (string file in preselectedFiles)
                    {
                        if (file != null)
                        {
                            ListViewItem item = lvFiles.Items[file];
                            if (item == null)
                            {
                                // Fallback lookup by file name in the first coordinate file's
                                // folder. For example, a preselected "x.mes" that is not in the
                                // list is looked up as "x.mes" in the folder holding
                                // coordFiles[0]. The list is expanded in this case whether or not
                                // the fallback finds a row.
                                item = lvFiles.Items[Path.Combine(Path.GetDirectoryName(coordFiles[0]), Path.GetFileName(file))];
                                if (!IsFilesListVisible()) picBtnFiles_Click(this, null);
                            }
                            if (item != null) item.Checked = true;
                        }
                    }
                }
            }
        }

        internal void SetAutoOpenParameters(bool autoOpenParamWindow)
        {
            _autoOpenParamWindow = autoOpenParamWindow;
        }

        /// <summary>
        /// Returns the full paths of the checked rows in list order; these are the row keys, not
        /// the displayed names.
        /// </summary>
        internal string[] GetSelectedFiles()
        {
            List<string> files = new List<string>();
            foreach (int i in lvFiles.CheckedIndices)
                files.Add(lvFiles.Items[i].Name);
            return files.ToArray();
        }

        private void lvFiles_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects all rows, which is not the same as checking them; checking all is
            // done by the context menu toggle.
            if (e.KeyCode == Keys.A && e.Control == true)
                foreach (ListViewItem item in lvFiles.Items)
                    item.Selected = true;
        }

        /// <summary>
        /// Toggles the file group between full size and a 16 px header strip holding only this
        /// button. The space is given to the calculation group and the window height changes to
        /// match.
        /// </summary>
        private void picBtnFiles_Click(object sender, EventArgs e)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources", Assembly.GetExecutingAssembly());
            Bitmap btnLess = (Bitmap)resources.GetObject("btnMinus2");
            Bitmap btnMore = (Bitmap)resources.GetObject("btnPlus2");

            if (IsFilesListVisible())
            {
                picBtnFiles.Image = btnMore;
                // The full height is kept in Tag so expanding can restore it. Expanding therefore
                // needs a collapse to have happened first.
                grpFiles.Tag = grpFiles.Height;
                // Example with the group at 288 px: 272 px are freed, grpCalc grows by 272, the
                // form shrinks by 272, and the group moves down 272 so its bottom edge stays put.
                grpCalc.Height += grpFiles.Height - 16;
                this.Height -= grpFiles.Height - 16;
                grpFiles.Top += grpFiles.Height - 16;
                grpFiles.Height = 16;
            }
            else
            {
                picBtnFiles.Image = btnLess;
                grpFiles.Height = (int)grpFiles.Tag;
                grpFiles.Top -= (grpFiles.Height - 16);
                this.Height += grpFiles.Height - 16;
                grpCalc.Height -= grpFiles.Height - 16;
            }
        }

        private bool IsFilesListVisible()
        {
            // A height of 16 px is the collapsed state; anything taller counts as expanded.
            // FormClosing and btnOk use the same test.
            return (grpFiles.Height > 16);
        }

        private void mnuFilesAdd_Click(object sender, EventArgs e)
        {
            // Retry ends the modal dialog with a distinct result for a request to add files, and
            // the form is hidden rather than disposed.
            DialogResult = DialogResult.Retry;
            this.Hide();
        }

        private void tsDefault_Click(object sender, EventArgs e)
        {
            // Uses the favorite check, so valid settings are needed but no files.
            if (CheckFormInputs(CheckFormInputsType.AddFavorite))
            {
                LtopSettings settings = GetSettingsFromGui();
                // The name is cleared so that loading these defaults later goes through the
                // unnamed path of SetSettingsToGui and becomes a temporary set, not a dataset
                // selection.
                settings.DatasetName = null;
                string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + "dortavel" + Path.DirectorySeparatorChar + "GeoSuite" + Path.DirectorySeparatorChar + "Adjustments";
                string file = Path.Combine(path, @"LtopDefaults.dat");
                try
                {
                    // The folder is passed along with the file path. A failed write is ignored and
                    // no message is shown.
                    Serialization.SetSettingToFile<TransformerSettings>(file, settings, path);
                    MessageBox.Show(this, LangResx.GetString("main_msgDefaultSaved", LangCulture), LangResx.GetString("main_tsDefault", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception) { }
            }
        }

        private void tsFactoryDefault_Click(object sender, EventArgs e)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + "dortavel" + Path.DirectorySeparatorChar + "GeoSuite" + Path.DirectorySeparatorChar + "Adjustments";
            string file = Path.Combine(path, @"LtopDefaults.dat");
            // Removing the defaults file restores the built-in defaults; the confirmation is shown
            // only after a successful delete.
            if (File.Exists(file))
            {
                try
                {
                    File.Delete(file);
                    MessageBox.Show(this, LangResx.GetString("main_msgDefaultRestored", LangCulture), LangResx.GetString("main_tsFactoryDefault", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception) { }
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the components container, which owns mnuFiles, before the base form
            // disposes its controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.panBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.grpCalc = new System.Windows.Forms.GroupBox();
            this.chkDiff = new System.Windows.Forms.CheckBox();
            this.btnTempSave = new System.Windows.Forms.Button();
            this.btnTempEdit = new System.Windows.Forms.Button();
            this.radTemp = new System.Windows.Forms.RadioButton();
            this.radSaved = new System.Windows.Forms.RadioButton();
            this.btnSavedDel = new System.Windows.Forms.Button();
            this.btnSavedCopy = new System.Windows.Forms.Button();
            this.btnSavedAdd = new System.Windows.Forms.Button();
            this.lvSaved = new System.Windows.Forms.ListView();
            this.colSetName = new System.Windows.Forms.ColumnHeader();
            this.colSetAdjType = new System.Windows.Forms.ColumnHeader();
            this.colSetCoordFile = new System.Windows.Forms.ColumnHeader();
            this.colSetCtrlPts = new System.Windows.Forms.ColumnHeader();
            this.btnSavedEdit = new System.Windows.Forms.Button();
            this.tsStandard = new System.Windows.Forms.ToolStrip();
            this.tsDefault = new System.Windows.Forms.ToolStripButton();
            this.tsFactoryDefault = new System.Windows.Forms.ToolStripButton();
            this.tsSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsFavAdd = new System.Windows.Forms.ToolStripButton();
            this.tsFavList = new System.Windows.Forms.ToolStripComboBox();
            this.tsFavDel = new System.Windows.Forms.ToolStripButton();
            this.tsSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.tsPlay = new System.Windows.Forms.ToolStripButton();
            this.grpFiles = new System.Windows.Forms.GroupBox();
            this.picBtnFiles = new System.Windows.Forms.PictureBox();
            this.lvFiles = new System.Windows.Forms.ListView();
            this.colFileName = new System.Windows.Forms.ColumnHeader();
            this.colFileFolder = new System.Windows.Forms.ColumnHeader();
            this.mnuFiles = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuFilesSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilesSep = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFilesAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.panBottom.SuspendLayout();
            this.grpCalc.SuspendLayout();
            this.tsStandard.SuspendLayout();
            this.grpFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBtnFiles)).BeginInit();
            this.mnuFiles.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.btnCancel);
            this.panBottom.Controls.Add(this.btnOk);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Location = new System.Drawing.Point(0, 463);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(689, 39);
            this.panBottom.TabIndex = 34;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(600, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 32;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(512, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 31;
            this.btnOk.Text = "Execute";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // grpCalc
            // 
            this.grpCalc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCalc.Controls.Add(this.chkDiff);
            this.grpCalc.Controls.Add(this.btnTempSave);
            this.grpCalc.Controls.Add(this.btnTempEdit);
            this.grpCalc.Controls.Add(this.radTemp);
            this.grpCalc.Controls.Add(this.radSaved);
            this.grpCalc.Controls.Add(this.btnSavedDel);
            this.grpCalc.Controls.Add(this.btnSavedCopy);
            this.grpCalc.Controls.Add(this.btnSavedAdd);
            this.grpCalc.Controls.Add(this.lvSaved);
            this.grpCalc.Controls.Add(this.btnSavedEdit);
            this.grpCalc.Location = new System.Drawing.Point(8, 32);
            this.grpCalc.Name = "grpCalc";
            this.grpCalc.Size = new System.Drawing.Size(672, 128);
            this.grpCalc.TabIndex = 39;
            this.grpCalc.TabStop = false;
            this.grpCalc.Text = "Calculation settings";
            // 
            // chkDiff
            // 
            this.chkDiff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkDiff.AutoSize = true;
            this.chkDiff.Checked = true;
            this.chkDiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDiff.Location = new System.Drawing.Point(16, 96);
            this.chkDiff.Name = "chkDiff";
            this.chkDiff.Size = new System.Drawing.Size(215, 17);
            this.chkDiff.TabIndex = 44;
            this.chkDiff.Text = "Generate a differences file (output-input)";
            this.chkDiff.UseVisualStyleBackColor = true;
            // 
            // btnTempSave
            // 
            this.btnTempSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTempSave.Enabled = false;
            this.btnTempSave.Image = dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.save_as;
            this.btnTempSave.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTempSave.Location = new System.Drawing.Point(552, 32);
            this.btnTempSave.Name = "btnTempSave";
            this.btnTempSave.Size = new System.Drawing.Size(96, 23);
            this.btnTempSave.TabIndex = 42;
            this.btnTempSave.Text = "Save as...";
            this.btnTempSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTempSave.UseVisualStyleBackColor = true;
            this.btnTempSave.Visible = false;
            this.btnTempSave.Click += new System.EventHandler(this.btnTempSave_Click);
            // 
            // btnTempEdit
            // 
            this.btnTempEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTempEdit.Image = dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.card_edit;
            this.btnTempEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTempEdit.Location = new System.Drawing.Point(552, 24);
            this.btnTempEdit.Name = "btnTempEdit";
            this.btnTempEdit.Size = new System.Drawing.Size(96, 23);
            this.btnTempEdit.TabIndex = 41;
            this.btnTempEdit.Text = "Define...";
            this.btnTempEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTempEdit.UseVisualStyleBackColor = true;
            this.btnTempEdit.Click += new System.EventHandler(this.btnTempEdit_Click);
            // 
            // radTemp
            // 
            this.radTemp.AutoSize = true;
            this.radTemp.Checked = true;
            this.radTemp.Location = new System.Drawing.Point(16, 24);
            this.radTemp.Name = "radTemp";
            this.radTemp.Size = new System.Drawing.Size(169, 17);
            this.radTemp.TabIndex = 40;
            this.radTemp.TabStop = true;
            this.radTemp.Text = "Custom adjustment (temporary)";
            this.radTemp.UseVisualStyleBackColor = true;
            this.radTemp.CheckedChanged += new System.EventHandler(this.radTemp_CheckedChanged);
            // 
            // radSaved
            // 
            this.radSaved.AutoSize = true;
            this.radSaved.Location = new System.Drawing.Point(16, 48);
            this.radSaved.Name = "radSaved";
            this.radSaved.Size = new System.Drawing.Size(167, 17);
            this.radSaved.TabIndex = 39;
            this.radSaved.Text = "Predefined/saved adjustment:";
            this.radSaved.UseVisualStyleBackColor = true;
            this.radSaved.Visible = false;
            // 
            // btnSavedDel
            // 
            this.btnSavedDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSavedDel.Enabled = false;
            this.btnSavedDel.Image = dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.card_remove;
            this.btnSavedDel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSavedDel.Location = new System.Drawing.Point(552, 52);
            this.btnSavedDel.Name = "btnSavedDel";
            this.btnSavedDel.Size = new System.Drawing.Size(96, 23);
            this.btnSavedDel.TabIndex = 38;
            this.btnSavedDel.Text = "Delete";
            this.btnSavedDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSavedDel.UseVisualStyleBackColor = true;
            this.btnSavedDel.Visible = false;
            this.btnSavedDel.Click += new System.EventHandler(this.btnSavedDel_Click);
            // 
            // btnSavedCopy
            // 
            this.btnSavedCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSavedCopy.Enabled = false;
            this.btnSavedCopy.Image = dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.cards;
            this.btnSavedCopy.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSavedCopy.Location = new System.Drawing.Point(152, 52);
            this.btnSavedCopy.Name = "btnSavedCopy";
            this.btnSavedCopy.Size = new System.Drawing.Size(96, 23);
            this.btnSavedCopy.TabIndex = 37;
            this.btnSavedCopy.Text = "Copy...";
            this.btnSavedCopy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSavedCopy.UseVisualStyleBackColor = true;
            this.btnSavedCopy.Visible = false;
            this.btnSavedCopy.Click += new System.EventHandler(this.btnSavedCopy_Click);
            // 
            // btnSavedAdd
            // 
            this.btnSavedAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSavedAdd.Enabled = false;
            this.btnSavedAdd.Image = dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.card_add;
            this.btnSavedAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSavedAdd.Location = new System.Drawing.Point(48, 52);
            this.btnSavedAdd.Name = "btnSavedAdd";
            this.btnSavedAdd.Size = new System.Drawing.Size(96, 23);
            this.btnSavedAdd.TabIndex = 36;
            this.btnSavedAdd.Text = "Add...";
            this.btnSavedAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSavedAdd.UseVisualStyleBackColor = true;
            this.btnSavedAdd.Visible = false;
            this.btnSavedAdd.Click += new System.EventHandler(this.btnSavedAdd_Click);
            // 
            // lvSaved
            // 
            this.lvSaved.AllowDrop = true;
            this.lvSaved.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSaved.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSetName,
            this.colSetAdjType,
            this.colSetCoordFile,
            this.colSetCtrlPts});
            this.lvSaved.Enabled = false;
            this.lvSaved.FullRowSelect = true;
            this.lvSaved.HideSelection = false;
            this.lvSaved.Location = new System.Drawing.Point(40, 72);
            this.lvSaved.MultiSelect = false;
            this.lvSaved.Name = "lvSaved";
            this.lvSaved.Size = new System.Drawing.Size(616, 16);
            this.lvSaved.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvSaved.TabIndex = 34;
            this.lvSaved.UseCompatibleStateImageBehavior = false;
            this.lvSaved.View = System.Windows.Forms.View.Details;
            this.lvSaved.Visible = false;
            this.lvSaved.SelectedIndexChanged += new System.EventHandler(this.lvSaved_SelectedIndexChanged);
            // 
            // colSetName
            // 
            this.colSetName.Tag = "colSetName";
            this.colSetName.Text = "Dataset name";
            this.colSetName.Width = 150;
            // 
            // colSetAdjType
            // 
            this.colSetAdjType.Tag = "colSetAdjType";
            this.colSetAdjType.Text = "Adjustment type";
            this.colSetAdjType.Width = 220;
            // 
            // colSetCoordFile
            // 
            this.colSetCoordFile.Tag = "colSetCoordFile";
            this.colSetCoordFile.Text = "Coordinates file";
            this.colSetCoordFile.Width = 140;
            // 
            // colSetCtrlPts
            // 
            this.colSetCtrlPts.Tag = "colSetCtrlPts";
            this.colSetCtrlPts.Text = "Fixed point(s)";
            this.colSetCtrlPts.Width = 80;
            // 
            // btnSavedEdit
            // 
            this.btnSavedEdit.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSavedEdit.Enabled = false;
            this.btnSavedEdit.Image = dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.card_edit;
            this.btnSavedEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSavedEdit.Location = new System.Drawing.Point(352, 52);
            this.btnSavedEdit.Name = "btnSavedEdit";
            this.btnSavedEdit.Size = new System.Drawing.Size(96, 23);
            this.btnSavedEdit.TabIndex = 33;
            this.btnSavedEdit.Text = "Edit...";
            this.btnSavedEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSavedEdit.UseVisualStyleBackColor = true;
            this.btnSavedEdit.Visible = false;
            this.btnSavedEdit.Click += new System.EventHandler(this.btnSavedEdit_Click);
            // 
            // tsStandard
            // 
            this.tsStandard.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsDefault,
            this.tsFactoryDefault,
            this.tsSep1,
            this.tsFavAdd,
            this.tsFavList,
            this.tsFavDel,
            this.tsSep0,
            this.tsPlay});
            this.tsStandard.Location = new System.Drawing.Point(0, 0);
            this.tsStandard.Name = "tsStandard";
            this.tsStandard.Size = new System.Drawing.Size(689, 25);
            this.tsStandard.TabIndex = 38;
            // 
            // tsDefault
            // 
            this.tsDefault.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsDefault.Image = dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_bookmark;
            this.tsDefault.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsDefault.Name = "tsDefault";
            this.tsDefault.Size = new System.Drawing.Size(23, 22);
            this.tsDefault.Text = "toolStripButton3";
            this.tsDefault.Click += new System.EventHandler(this.tsDefault_Click);
            // 
            // tsFactoryDefault
            // 
            this.tsFactoryDefault.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFactoryDefault.Image = dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.bookmark_remove;
            this.tsFactoryDefault.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFactoryDefault.Name = "tsFactoryDefault";
            this.tsFactoryDefault.Size = new System.Drawing.Size(23, 22);
            this.tsFactoryDefault.Text = "toolStripButton2";
            this.tsFactoryDefault.Click += new System.EventHandler(this.tsFactoryDefault_Click);
            // 
            // tsSep1
            // 
            this.tsSep1.Name = "tsSep1";
            this.tsSep1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsFavAdd
            // 
            this.tsFavAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFavAdd.Image = dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.star_add;
            this.tsFavAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFavAdd.Name = "tsFavAdd";
            this.tsFavAdd.Size = new System.Drawing.Size(23, 22);
            this.tsFavAdd.Text = "tsFavAdd";
            this.tsFavAdd.Click += new System.EventHandler(this.tsFavAdd_Click);
            // 
            // tsFavList
            // 
            this.tsFavList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsFavList.Name = "tsFavList";
            this.tsFavList.Size = new System.Drawing.Size(200, 25);
            this.tsFavList.Sorted = true;
            this.tsFavList.SelectedIndexChanged += new System.EventHandler(this.tsFavList_SelectedIndexChanged);
            // 
            // tsFavDel
            // 
            this.tsFavDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFavDel.Enabled = false;
            this.tsFavDel.Image = dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.star_remove;
            this.tsFavDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFavDel.Name = "tsFavDel";
            this.tsFavDel.Size = new System.Drawing.Size(23, 22);
            this.tsFavDel.Text = "tsFavDel";
            this.tsFavDel.Click += new System.EventHandler(this.tsFavDel_Click);
            // 
            // tsSep0
            // 
            this.tsSep0.Name = "tsSep0";
            this.tsSep0.Size = new System.Drawing.Size(6, 25);
            // 
            // tsPlay
            // 
            this.tsPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsPlay.Enabled = false;
            this.tsPlay.Image = dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.control_play;
            this.tsPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsPlay.Name = "tsPlay";
            this.tsPlay.Size = new System.Drawing.Size(23, 22);
            this.tsPlay.Text = "toolStripButton2";
            this.tsPlay.Click += new System.EventHandler(this.tsPlay_Click);
            // 
            // grpFiles
            // 
            this.grpFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFiles.Controls.Add(this.picBtnFiles);
            this.grpFiles.Controls.Add(this.lvFiles);
            this.grpFiles.Location = new System.Drawing.Point(8, 168);
            this.grpFiles.Name = "grpFiles";
            this.grpFiles.Size = new System.Drawing.Size(672, 288);
            this.grpFiles.TabIndex = 40;
            this.grpFiles.TabStop = false;
            this.grpFiles.Text = "      Apply to";
            // 
            // picBtnFiles
            // 
            this.picBtnFiles.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.btnMinus2;
            this.picBtnFiles.Location = new System.Drawing.Point(8, -2);
            this.picBtnFiles.Name = "picBtnFiles";
            this.picBtnFiles.Size = new System.Drawing.Size(16, 16);
            this.picBtnFiles.TabIndex = 9;
            this.picBtnFiles.TabStop = false;
            this.picBtnFiles.Click += new System.EventHandler(this.picBtnFiles_Click);
            // 
            // lvFiles
            // 
            this.lvFiles.AllowDrop = true;
            this.lvFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFiles.CheckBoxes = true;
            this.lvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFileName,
            this.colFileFolder});
            this.lvFiles.ContextMenuStrip = this.mnuFiles;
            this.lvFiles.FullRowSelect = true;
            this.lvFiles.HideSelection = false;
            this.lvFiles.Location = new System.Drawing.Point(16, 24);
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.Size = new System.Drawing.Size(640, 248);
            this.lvFiles.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvFiles.TabIndex = 25;
            this.lvFiles.UseCompatibleStateImageBehavior = false;
            this.lvFiles.View = System.Windows.Forms.View.Details;
            this.lvFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvFiles_KeyDown);
            // 
            // colFileName
            // 
            this.colFileName.Tag = "colFileName";
            this.colFileName.Text = "File";
            this.colFileName.Width = 170;
            // 
            // colFileFolder
            // 
            this.colFileFolder.Tag = "colFileFolder";
            this.colFileFolder.Text = "Folder";
            this.colFileFolder.Width = 400;
            // 
            // mnuFiles
            // 
            this.mnuFiles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFilesSelectAll,
            this.mnuFilesSep,
            this.mnuFilesAdd});
            this.mnuFiles.Name = "mnuFiles";
            this.mnuFiles.Size = new System.Drawing.Size(143, 54);
            // 
            // mnuFilesSelectAll
            // 
            this.mnuFilesSelectAll.Image = dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.check_uncheck;
            this.mnuFilesSelectAll.Name = "mnuFilesSelectAll";
            this.mnuFilesSelectAll.Size = new System.Drawing.Size(142, 22);
            this.mnuFilesSelectAll.Text = "(Un)select all";
            this.mnuFilesSelectAll.Click += new System.EventHandler(this.mnuFilesSelectAll_Click);
            // 
            // mnuFilesSep
            // 
            this.mnuFilesSep.Name = "mnuFilesSep";
            this.mnuFilesSep.Size = new System.Drawing.Size(139, 6);
            // 
            // mnuFilesAdd
            // 
            this.mnuFilesAdd.Image = dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_open;
            this.mnuFilesAdd.Name = "mnuFilesAdd";
            this.mnuFilesAdd.Size = new System.Drawing.Size(142, 22);
            this.mnuFilesAdd.Text = "Add files...";
            this.mnuFilesAdd.Click += new System.EventHandler(this.mnuFilesAdd_Click);
            // 
            // MainForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(689, 502);
            this.Controls.Add(this.grpCalc);
            this.Controls.Add(this.tsStandard);
            this.Controls.Add(this.grpFiles);
            this.Controls.Add(this.panBottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 500);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "LTOP - network compensation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.panBottom.ResumeLayout(false);
            this.grpCalc.ResumeLayout(false);
            this.grpCalc.PerformLayout();
            this.tsStandard.ResumeLayout(false);
            this.tsStandard.PerformLayout();
            this.grpFiles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBtnFiles)).EndInit();
            this.mnuFiles.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Owns components created with it, such as the context menu; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panBottom;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Its text is replaced at load by tsPlay's localized tooltip, and it is hidden when there
        /// are no files.
        /// </summary>
        private System.Windows.Forms.Button btnOk;
        /// <summary>
        /// Grows and shrinks as the file group is collapsed, expanded or hidden.
        /// </summary>
        private System.Windows.Forms.GroupBox grpCalc;
        /// <summary>
        /// Mirrors GenerateDifferencesFile. Its state is copied into the settings each time
        /// GetSettingsFromGui runs.
        /// </summary>
        private System.Windows.Forms.CheckBox chkDiff;
        /// <summary>
        /// Disabled until the temporary parameters have been accepted once.
        /// </summary>
        private System.Windows.Forms.Button btnTempSave;
        private System.Windows.Forms.Button btnTempEdit;
        /// <summary>
        /// Temporary mode. Its CheckedChanged handler updates both modes' buttons.
        /// </summary>
        private System.Windows.Forms.RadioButton radTemp;
        private System.Windows.Forms.RadioButton radSaved;
        private System.Windows.Forms.Button btnSavedDel;
        private System.Windows.Forms.Button btnSavedCopy;
        private System.Windows.Forms.Button btnSavedAdd;
        /// <summary>
        /// Rows are keyed by .glt path, and a row's text is the dataset id, with " ¤" added for
        /// read-only files. Single selection only.
        /// </summary>
        private System.Windows.Forms.ListView lvSaved;
        /// <summary>
        /// Localized through its Tag, like the other column headers.
        /// </summary>
        private System.Windows.Forms.ColumnHeader colSetName;
        private System.Windows.Forms.ColumnHeader colSetAdjType;
        private System.Windows.Forms.ColumnHeader colSetCtrlPts;
        private System.Windows.Forms.Button btnSavedEdit;
        private System.Windows.Forms.ToolStrip tsStandard;
        private System.Windows.Forms.ToolStripButton tsFavAdd;
        /// <summary>
        /// Sorted list of favorite names. Its Enabled state also works as a guard that stops
        /// settings from loading while code changes the selection.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox tsFavList;
        private System.Windows.Forms.ToolStripButton tsFavDel;
        private System.Windows.Forms.ToolStripSeparator tsSep0;
        /// <summary>
        /// Its localized tooltip also serves as btnOk's text. It is enabled only while a favorite
        /// is selected.
        /// </summary>
        private System.Windows.Forms.ToolStripButton tsPlay;
        /// <summary>
        /// Collapsing this group to 16 px hides the file list; grpCalc takes up the freed space.
        /// </summary>
        private System.Windows.Forms.GroupBox grpFiles;
        /// <summary>
        /// The button that collapses or expands grpFiles.
        /// </summary>
        private System.Windows.Forms.PictureBox picBtnFiles;
        /// <summary>
        /// Checkable list of measurement files, with each row keyed by its full path so lookups by
        /// path work.
        /// </summary>
        private System.Windows.Forms.ListView lvFiles;
        private System.Windows.Forms.ColumnHeader colFileName;
        private System.Windows.Forms.ColumnHeader colFileFolder;
        /// <summary>
        /// Context menu of lvFiles. It is localized through the context-menu branch of
        /// UpdateUIControl.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip mnuFiles;
        private System.Windows.Forms.ToolStripMenuItem mnuFilesSelectAll;
        /// <summary>
        /// Shows the coordinate file name of each dataset, or "-" when there is none.
        /// </summary>
        private System.Windows.Forms.ColumnHeader colSetCoordFile;
        private System.Windows.Forms.ToolStripSeparator mnuFilesSep;
        /// <summary>
        /// Adding files ends the dialog with Retry.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mnuFilesAdd;
        /// <summary>
        /// Saves the current settings as the user's defaults file.
        /// </summary>
        private System.Windows.Forms.ToolStripButton tsDefault;
        /// <summary>
        /// Deletes the user's defaults file so the built-in defaults apply again.
        /// </summary>
        private System.Windows.Forms.ToolStripButton tsFactoryDefault;
        private System.Windows.Forms.ToolStripSeparator tsSep1;

        #endregion
    }
}
