/*
 * Runs the TRANSINT window, where the user picks the settings for a local transformation and the
 * files to apply them to. Settings come from one of two sources: a temporary dataset edited in a
 * reused ParametersWindow, or a saved dataset chosen from the ".dat" files in the common and
 * per-user settings folders. Load reads the file list and the auto-open flag, so SetFiles and
 * SetAutoOpenParameters only take effect when they are called before the form is shown. Execute
 * stores the chosen settings in the shared TransintTransformer and ends the dialog with OK.
 * Favorites, the window layout, the user's default settings and the last used settings are written
 * to disk as the form runs and when it closes. UpdateUI localizes this window and others by
 * building resource keys from a form prefix and each control's name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using dortavel.geodesy.transint.transformation;
using dortavel.geodesy.geosuite.transformer.transint.Properties;
using CommonSettings = dortavel.geodesy.geosuite.transformer.Properties.Settings;

namespace dortavel.geodesy.geosuite.transformer.transint
{
    public partial class MainForm : Form
    {
        #region Data

        /// <summary>
        /// Shared with the caller: it carries the settings, the favorites and the temporary
        /// dataset, and after OK it holds the settings to execute.
        /// </summary>
        internal TransintTransformer _transformer;
        /// <summary>
        /// Fixed at construction. In batch mode the files group is hidden, the report option is
        /// shown and no checked file is required to execute.
        /// </summary>
        private bool _batchMode;
        /// <summary>
        /// Kept between edits of the temporary dataset so its contents survive reopening. It is
        /// created lazily and disposed when this form closes.
        /// </summary>
        private ParametersWindow _parametersWin;
        /// <summary>
        /// Read only in MainForm_Load, so it must be set before the form is shown.
        /// </summary>
        private bool _autoOpenParamWindow;
        /// <summary>
        /// AddFavorite runs the same checks as Execution but does not require a checked input file.
        /// </summary>
        private enum CheckFormInputsType { Execution, AddFavorite }
        /// <summary>
        /// Raw list from SetFiles, including entries that are not files on disk. It is handed to
        /// the parameters windows as candidate support-point files.
        /// </summary>
        private string[] _inputFiles; 
        #endregion

        #region Construction

        /// <summary>
        /// A null transformer is replaced with a new one. langId sets the static culture shared by
        /// every window that UpdateUI localizes.
        /// </summary>
        internal MainForm(TransintTransformer transformer, string langId, bool batchMode)
        {
            // Must run first, because the layout changes below move controls that it creates.
            InitializeComponent(); 
            
            if (transformer == null)
            {
                transformer = new TransintTransformer();
            }
            _transformer = transformer;
            MainForm.LangId = langId;

            this._batchMode = batchMode;
            // Outside batch mode the report checkbox is hidden and the 24 pixels it used are given
            // back by moving the controls below it down and making lvSaved taller by the same
            // amount.
            if (!batchMode)
            {
                this.chkReport.Visible = false;
                this.chkDiff.Top += 24;
                this.chkDiffSuppPts.Top += 24;
                this.btnSavedAdd.Top += 24;
                this.btnSavedCopy.Top += 24;
                this.btnSavedEdit.Top += 24;
                this.btnSavedDel.Top += 24;
                this.lvSaved.Height += 24;
            }
        }
        
        /// <summary>
        /// Has effect only before the form loads. When true, Load opens the parameters window at
        /// once for the active dataset source.
        /// </summary>
        internal void SetAutoOpenParameters(bool autoOpenParamWindow)
        {
            _autoOpenParamWindow = autoOpenParamWindow;
        }

        /// <summary>
        /// Informs the GUI about the files to transform and checks the preselected ones.
        /// </summary>
        /// <param name="files"></param>
        /// <param name="preselectedFiles"></param>
        internal void SetFiles(string[] files, string[] preselectedFiles)
        {
            // The list item's Name is the full path string, so it is the lookup key for the
            // preselection below and the value GetSelectedFiles returns.
            this._inputFiles = files;
            lvFiles.Items.Clear();
            if (files != null)
            {
                foreach (string f in files)
                {
                    ListViewItem item = new ListViewItem();
                    item.Name = f;
                    // An existing file shows its file name and folder. Any other string, such as
                    // an unsaved document, shows the raw text in the first column and a localized
                    // note in the folder column.
                    if (File.Exists(f))
                    {
                        item.Text = System.IO.Path.GetFileName(f);
                        item.SubItems.Add(System.IO.Path.GetDirectoryName(f));
                    }
                    else
                    {
                        item.Text = f;
                        item.SubItems.Add(MainForm.LangResx.GetString("main_lvFiles_notSaved", LangCulture));
                    }
                    lvFiles.Items.Add(item);
                }
                // Preselection is applied only when files is non-null. A preselected entry with no
                // matching key is ignored, because the string indexer returns null for a missing
                // key.
                if (preselectedFiles != null)
                {
                    foreach (string f in preselectedFiles)
                    {
                        ListViewItem item = lvFiles.Items[f];
                        if (item != null) item.Checked = true;
                    }
                }
            }
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Builds the resource key prefix from the form's name. Example: "MainForm" becomes
        /// "mainform" and then "main_"; "ParametersWindow" becomes "parameters" and then "para_";
        /// "InputBox" becomes "input" and then "inpu_". These match the keys used elsewhere in this
        /// form. A name shorter than four characters is padded and then trimmed, so "Ab" gives
        /// "ab_".
        /// </summary>
        internal static void UpdateUI(Form form)
        {
            string namePrefix = form.Name.ToLower().Replace("window", "").Replace("box", "").PadRight(4).Substring(0, 4).Trim() + "_";

            // The form is passed in first. No branch below matches the Form type, so the final
            // branch sets its caption from the key prefix plus the form name.
            UpdateUIControl(form, namePrefix);
            for (int i = form.Controls.Count - 1; i >= 0; i--)
            {
                UpdateUIControl(form.Controls[i], namePrefix);
            }
        }

        /// <summary>
        /// Dispatches on the exact runtime type, so a subclass of any listed type falls through to
        /// the final generic branch. Containers are recursed into first, and then their own Text is
        /// looked up under the key prefix plus Name.
        /// </summary>
        private static void UpdateUIControl(object parentCtrl, string namePrefix)
        {
            // The MenuStrip and ContextMenuStrip branches recurse into every item.
            // ContextMenuStrip skips separators, which have no resource key.
            if (parentCtrl.GetType() == typeof(MenuStrip))
            {
                for (int i = ((MenuStrip)parentCtrl).Items.Count - 1; i >= 0; i--)
                {
                    UpdateUIControl(((MenuStrip)parentCtrl).Items[i], namePrefix);
                }
                if (((Control)parentCtrl).Name != "")
                {
                    ((Control)parentCtrl).Text = MainForm.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, MainForm._language);
                }
            }
            else if (parentCtrl.GetType() == typeof(ContextMenuStrip))
            {
                for (int i = ((ContextMenuStrip)parentCtrl).Items.Count - 1; i >= 0; i--)
                {
                    if (((ContextMenuStrip)parentCtrl).Items[i].GetType() != typeof(ToolStripSeparator))
                    {
                        UpdateUIControl(((ContextMenuStrip)parentCtrl).Items[i], namePrefix);
                    }
                }
                if (((Control)parentCtrl).Name != "")
                {
                    ((Control)parentCtrl).Text = MainForm.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, MainForm._language);
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripDropDownButton))
            { 
                for (int i = ((ToolStripDropDownButton)parentCtrl).DropDownItems.Count - 1; i >= 0; i--)
                {
                    UpdateUIControl(((ToolStripDropDownButton)parentCtrl).DropDownItems[i], namePrefix);
                }
                if (((ToolStripDropDownButton)parentCtrl).Name != "")
                {
                    ((ToolStripDropDownButton)parentCtrl).Text = MainForm.LangResx.GetString(namePrefix + ((ToolStripDropDownButton)parentCtrl).Name, MainForm._language);
                    ((ToolStripDropDownButton)parentCtrl).ToolTipText = ((ToolStripDropDownButton)parentCtrl).Text.Replace("&", "");
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripDropDownItem))
            {
                if (((ToolStripDropDownItem)parentCtrl).Name != "")
                {
                    ((ToolStripDropDownItem)parentCtrl).Text = MainForm.LangResx.GetString(namePrefix + ((ToolStripDropDownItem)parentCtrl).Name, MainForm._language);
                    ((ToolStripDropDownItem)parentCtrl).ToolTipText = ((ToolStripDropDownItem)parentCtrl).Text.Replace("&", "");
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripMenuItem))
            {
                for (int i = ((ToolStripMenuItem)parentCtrl).DropDownItems.Count - 1; i >= 0; i--)
                {
                    UpdateUIControl(((ToolStripMenuItem)parentCtrl).DropDownItems[i], namePrefix);
                }
                if (((ToolStripMenuItem)parentCtrl).Name != "")
                {
                    ((ToolStripMenuItem)parentCtrl).Text = MainForm.LangResx.GetString(namePrefix + ((ToolStripMenuItem)parentCtrl).Name, MainForm._language);
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripPanel))
            {
                for (int i = ((ToolStripPanel)parentCtrl).Controls.Count - 1; i >= 0; i--)
                {
                    UpdateUIControl(((ToolStripPanel)parentCtrl).Controls[i], namePrefix);
                }
                if (((ToolStripPanel)parentCtrl).Name != "")
                {
                    ((ToolStripPanel)parentCtrl).Text = MainForm.LangResx.GetString(namePrefix + ((ToolStripPanel)parentCtrl).Name, MainForm._language);
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStrip))
            {
                for (int i = ((ToolStrip)parentCtrl).Items.Count - 1; i >= 0; i--)
                {
                    if (((ToolStrip)parentCtrl).Items[i].GetType() == typeof(ToolStripButton))
                    {
                        UpdateUIControl(((ToolStrip)parentCtrl).Items[i], namePrefix);
                    }
                    else if (((ToolStrip)parentCtrl).Items[i].GetType() == typeof(ToolStripDropDownButton))
                    {
                        UpdateUIControl(((ToolStrip)parentCtrl).Items[i], namePrefix);
                    }
                    else if (((ToolStrip)parentCtrl).Items[i].GetType() == typeof(ToolStripComboBox))
                    {
                        UpdateUIControl(((ToolStrip)parentCtrl).Items[i], namePrefix);
                    }
                }
                if (((ToolStrip)parentCtrl).Name != "")
                {
                    ((ToolStrip)parentCtrl).Text = MainForm.LangResx.GetString(namePrefix + ((ToolStrip)parentCtrl).Name, MainForm._language);
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripButton))
            {
                if (((ToolStripButton)parentCtrl).Name != "")
                {
                    ((ToolStripButton)parentCtrl).Text = MainForm.LangResx.GetString(namePrefix + ((ToolStripButton)parentCtrl).Name, MainForm._language);
                    ((ToolStripButton)parentCtrl).ToolTipText = ((ToolStripButton)parentCtrl).Text.Replace("&", "");
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripComboBox))
            {
                if (((ToolStripComboBox)parentCtrl).Name != "")
                {
                    ((ToolStripComboBox)parentCtrl).ToolTipText = MainForm.LangResx.GetString(namePrefix + ((ToolStripComboBox)parentCtrl).Name, MainForm._language).Replace("&", "");
                }
            }
            else if (parentCtrl.GetType() == typeof(TabControl))
            {
                for (int i = ((TabControl)parentCtrl).TabPages.Count - 1; i >= 0; i--)
                {
                    UpdateUIControl(((TabControl)parentCtrl).TabPages[i], namePrefix);
                }
            }
            else if (parentCtrl.GetType() == typeof(TabPage) || parentCtrl.GetType() == typeof(GroupBox))
            {
                for (int i = ((Control)parentCtrl).Controls.Count - 1; i >= 0; i--)
                {
                    UpdateUIControl(((Control)parentCtrl).Controls[i], namePrefix);
                }
                if (((Control)parentCtrl).Name != null)
                {
                    ((Control)parentCtrl).Text = MainForm.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, MainForm._language);
                }
            }
            else if (parentCtrl.GetType() == typeof(Panel))
            {
                for (int i = ((Panel)parentCtrl).Controls.Count - 1; i >= 0; i--)
                {
                    UpdateUIControl(((Panel)parentCtrl).Controls[i], namePrefix);
                }
            }
            else if (parentCtrl.GetType() == typeof(ListBox))
            {
                for (int i = ((ListBox)parentCtrl).Items.Count - 1; i >= 0; i--)
                {
                    if (((Control)parentCtrl).Name != "")
                    {
                        string s = MainForm.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name + i.ToString(), MainForm._language);
                        if (s != null) ((ListBox)parentCtrl).Items[i] = s;
                    }
                }
            }
            else if (parentCtrl.GetType() == typeof(ComboBox))
            {
                for (int i = ((ComboBox)parentCtrl).Items.Count - 1; i >= 0; i--)
                {
                    if (((Control)parentCtrl).Name != "")
                    {
                        string s = MainForm.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name + i.ToString(), MainForm._language);
                        if (s != null) ((ComboBox)parentCtrl).Items[i] = s;
                    }
                }
            }
            else if (parentCtrl.GetType() == typeof(ListView))
            {
                for (int i = ((ListView)parentCtrl).Columns.Count - 1; i >= 0; i--)
                {
                    UpdateUIControl(((ListView)parentCtrl).Columns[i], namePrefix);
                }
                if (((Control)parentCtrl).ContextMenuStrip != null)
                {
                    UpdateUIControl(((Control)parentCtrl).ContextMenuStrip, namePrefix);
                }
            }
            else if (parentCtrl.GetType() == typeof(ColumnHeader))
            {
                if (((ColumnHeader)parentCtrl).Tag != null)
                {
                    string s = LangResx.GetString(namePrefix + ((ColumnHeader)parentCtrl).Tag.ToString(), MainForm._language);
                    if (s != null) ((ColumnHeader)parentCtrl).Text = s;
                }
            }
            else if (parentCtrl.GetType() != typeof(TextBox) && parentCtrl.GetType() != typeof(ToolStripSeparator))
            {
                if (((Control)parentCtrl).Name != "")
                {
                    string s = MainForm.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, MainForm._language);
                    if (s != null) ((Control)parentCtrl).Text = s;
                }
                if (((Control)parentCtrl).ContextMenuStrip != null)
                {
                    UpdateUIControl(((Control)parentCtrl).ContextMenuStrip, namePrefix);
                }
            }
        }

        /// <summary>
        /// Returns the keys, which are the full strings passed to SetFiles, of the checked rows in
        /// their current sorted list order. With no checked rows it returns an empty array.
        /// </summary>
        internal string[] GetSelectedFiles()
        {
            List<string> files = new List<string>();
            foreach (int iSel in lvFiles.CheckedIndices)
            {
                files.Add(lvFiles.Items[iSel].Name);
            }
            return files.ToArray();
        }
        

        /// <summary>
        /// Updates the list of favorites.
        /// </summary>
        private void UpdateFavoritesList()
        {
            tsFavList.Items.Clear();
            Favorite[] favs = _transformer.GetFavorites();
            if (favs != null)
            {
                foreach (Favorite f in favs)
                {
                    tsFavList.Items.Add(f.Name);
                }
            }
        }

        /// <summary>
        /// Lists the common settings folder first and then the per-user folder. A name present in
        /// both appears twice.
        /// </summary>
        private void UpdateTransformersList(bool onlyAllUsers)
        {
            Cursor = Cursors.WaitCursor;
            this.lvSaved.Items.Clear();

            string tDir = CommonSettings.Default.DirCommonSettings;
            if (Directory.Exists(tDir))
            {
                string[] files = Directory.GetFiles(tDir, "*.dat", SearchOption.TopDirectoryOnly);
                foreach (string file in files)
                {
                    // Reserved files are skipped by suffix. EndsWith also excludes names such as
                    // "MyFavorites.dat".
                    if (Path.GetFileName(file).EndsWith("TransintDefaults.dat") == false &&
                        Path.GetFileName(file).EndsWith("LtopDefaults.dat") == false &&
                        Path.GetFileName(file).EndsWith("TransintSettings.dat") == false &&
                        Path.GetFileName(file).EndsWith("Favorites.dat") == false)
                    {
                        // Any file that cannot be read as settings throws and is skipped silently.
                        // Only files whose exact type is TransintSettings are listed, so other
                        // transformer types stored in the same folder are left out.
                        try
                        {
                            TransformerSettings s = Serialization.GetSettingFromFile<TransformerSettings>(file);
                            if (s.GetType() == typeof(TransintSettings))
                            {
                                ListViewItem item = GetTransformerDetails(file);
                                if (item != null) this.lvSaved.Items.Add(item); 
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            // The per-user folder is scanned with the same exclusions, plus a null check on the
            // loaded settings.
            tDir = CommonSettings.Default.DirSettings;
            if (Directory.Exists(tDir))
            {
                string[] files = Directory.GetFiles(tDir, "*.dat", SearchOption.TopDirectoryOnly);
                foreach (string file in files)
                {
                    if (Path.GetFileName(file).EndsWith("TransintDefaults.dat") == false &&
                        Path.GetFileName(file).EndsWith("LtopDefaults.dat") == false &&
                        Path.GetFileName(file).EndsWith("TransintSettings.dat") == false &&
                        Path.GetFileName(file).EndsWith("Favorites.dat") == false)
                    {
                        try
                        {
                            TransformerSettings s = Serialization.GetSettingFromFile<TransformerSettings>(file);
                            if (s != null && s.GetType() == typeof(TransintSettings) && Path.GetFileNameWithoutExtension(file) != "TransintSettings")
                            {
                                ListViewItem item = GetTransformerDetails(file);
                                if (item != null) this.lvSaved.Items.Add(item);    
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            // The cursor is reset only on this path. The loops above catch their own exceptions,
            // so it is reached whenever the folder lookups succeed.
            Cursor = Cursors.Default;
        }
        
        /// <summary>
        /// Builds a row from the file name without extension. The details are reloaded through
        /// GetDatasetById, which looks in the common folder first, so a per-user file that shares a
        /// name with a common one shows the common file's details. Returns null when the dataset
        /// cannot be loaded.
        /// </summary>
        private ListViewItem GetTransformerDetails(string filename)
        {
            string name = Path.GetFileNameWithoutExtension(filename);
            TransintSettings t = GetDatasetById(name);
            if (t != null)
            {
                ListViewItem item = new ListViewItem();
                item.Name = filename;
                item.Text = name;
                // Read-only files get the suffix " ¤". Every method that turns row text back into
                // a dataset name strips it with TrimEnd('¤').TrimEnd(), so "Zone A ¤" becomes
                // "Zone A".
                if ((File.GetAttributes(filename) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    item.Text += " ¤";
                }
                // The two subitems fill the Transformation and Interpolation columns with a
                // localized "yes: <description>" when that step runs, or the localized "no" when
                // it does not.
                ListViewItem.ListViewSubItem subitem = new ListViewItem.ListViewSubItem();
                if (t.Transformation.Execute)
                {
                    subitem.Text = MainForm.LangResx.GetString("main_msgSummaryYes", MainForm.LangCulture);
                    subitem.Text += ": " + t.Transformation.ToString();
                }
                else
                {
                    subitem.Text = MainForm.LangResx.GetString("main_msgSummaryNo", MainForm.LangCulture);
                }
                item.SubItems.Add(subitem);
                subitem = new ListViewItem.ListViewSubItem();
                if (t.Interpolation.Execute)
                {
                    subitem.Text = MainForm.LangResx.GetString("main_msgSummaryYes", MainForm.LangCulture);
                    subitem.Text += ": " + t.Interpolation.ToString(); 

                }
                else
                {
                    subitem.Text = MainForm.LangResx.GetString("main_msgSummaryNo", MainForm.LangCulture);
                }
                item.SubItems.Add(subitem);
                return item; 
            }
            return null; 
        }
        #endregion

        #region Events

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Localization must come first, because the label's localized text contains the {PATH}
            // placeholder and the OK caption is copied from the toolbar button's localized
            // tooltip.
            MainForm.UpdateUI(this);
            lblTransformersPath.Text = lblTransformersPath.Text.Replace("{PATH}", CommonSettings.Default.DirSettings);

            if (!this._batchMode)
            {
                this.btnOk.Text = tsPlay.ToolTipText; 
            }

            // In batch mode the files group is hidden and grpCalc takes over its height plus the
            // 8-pixel gap. The Visible check stops the space from being added twice.
            if (_batchMode)
            {
                this.SuspendLayout();
                if (grpFiles.Visible)
                {
                    grpCalc.Height = grpCalc.Height + grpFiles.Height + 8;
                }
                grpFiles.Visible = false;
                this.ResumeLayout();
            }
            else if (!Settings.Default.ShowFilesList)
            {
                if (lvFiles.CheckedItems.Count > 0) picBtnFiles_Click(sender, e);
            }
            UpdateFavoritesList();
            UpdateTransformersList(true);
            // Settings passed in with the transformer are checked against their saved copy.
            // Otherwise the last executed settings are reloaded from "TransintSettings" without
            // that check. Any load error leaves the form with its defaults.
            try
            {
                if (_transformer.TransformerSettings != null)
                {
                    SetSettingsToGui((TransintSettings)_transformer.TransformerSettings, true);
                }
                else
                {
                    SetSettingsToGui(Serialization.GetSettingFromFile<TransintSettings>("TransintSettings"), false);
                }
            }
            catch (Exception ex)
            {
            }

            // The saved size is applied only when both dimensions are positive, so an unset zero
            // size keeps the designer size.
            if (Settings.Default.WindowSize.Height > 0)
            {
                if (Settings.Default.WindowSize.Width > 0)
                {
                    Size = Settings.Default.WindowSize;
                }
            }

            // With no input files outside batch mode the form serves only to manage datasets.
            // Saved mode is forced, the temporary and file controls are disabled or hidden,
            // Execute is hidden, and Cancel is relabelled Close and becomes the Enter key target.
            if (this.lvFiles.Items.Count == 0 && !_batchMode)
            {
                // Checking radSaved unchecks radTemp, which raises radTemp_CheckedChanged and
                // refreshes which buttons are enabled.
                this.radSaved.Checked = true; 
                this.radTemp.Enabled = false; 
                this.btnTempEdit.Enabled = false; 
                this.btnTempSave.Enabled = false;
                this.grpFiles.Visible = false;
                this.chkDiff.Enabled = false; 
                this.grpCalc.Height += grpFiles.Height + 12;
                this.btnOk.Visible = false; 
                this.AcceptButton = btnCancel;
                this.btnCancel.Text = MainForm.LangResx.GetString("para_btnClose", MainForm.LangCulture); 
            }

            // The label is placed below lvSaved after every height change above, including the 24
            // pixels added in the constructor.
            lblTransformersPath.Top = lvSaved.Top + lvSaved.Height + 2; 

            // Opens the editor for the active source. If the user cancels the temporary editor, or
            // the saved dataset cannot be opened, the whole form closes. btnSavedEdit is enabled
            // only when a row is selected, so SelectedIndices[0] exists.
            if (_autoOpenParamWindow)
            {
                if (radTemp.Checked && btnTempEdit.Enabled)
                {
                    if (!OpenDataset())
                    {
                        this.Close();
                        return; 
                    }
                }
                else if (radSaved.Checked && btnSavedEdit.Enabled)
                {
                    string n = lvSaved.Items[lvSaved.SelectedIndices[0]].Text;
                    TransintSettings set = GetDatasetById(n);
                    // The read-only state comes from the file's own attribute, using the name
                    // without the " ¤" marker.
                    if (!OpenDataset(set, Serialization.IsSettingReadOnly(n.TrimEnd('¤').TrimEnd(null) + ".dat")))
                    {
                        this.Close(); 
                    }
                }
            }
        }

        /// <summary>
        /// Layout and language are saved before favorites. A failure writing favorites is ignored,
        /// so the form still closes.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.Language = MainForm.LangId;
            // The 16-pixel threshold is the collapsed height that picBtnFiles_Click uses, so this
            // stores whether the list was expanded.
            Settings.Default.ShowFilesList = this.grpFiles.Height > 16;
            Settings.Default.WindowSize = this.Size;
            Settings.Default.Save();
            try
            {
                Serialization.SetSettingToFile<Hashtable>("Favorites", _transformer.Favorites);
            }
            catch (Exception ex)
            {
            }
            if (_parametersWin != null) _parametersWin.Dispose(); 
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Ctrl+A highlights every row but does not change their check boxes, which are what
        /// GetSelectedFiles reads.
        /// </summary>
        private void lvFiles_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.A && e.Control)
            {
                foreach (ListViewItem item in lvFiles.Items)
                {
                    item.Selected = true; 
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The settings are validated before anything is stored, so a failed check leaves the
            // transformer and the saved last-used settings unchanged.
            if (CheckFormInputs(CheckFormInputsType.Execution))
            {
                _transformer.TransformerSettings = GetSettingsFromGui();
                Settings.Default.ShowFilesList = grpFiles.Height > 16;
                try
                {
                    // Saved as the last used settings. MainForm_Load reloads them when the
                    // transformer arrives without settings. A write failure is ignored.
                    Serialization.SetSettingToFile<TransintSettings>("TransintSettings", _transformer.TransintSettings);
                }
                catch (Exception ex)
                {
                }

                btnOk.Enabled = false; 
                Cursor = Cursors.WaitCursor; 

                // Setting DialogResult ends the form when it is shown modally. The caller then
                // reads the transformer's settings and GetSelectedFiles.
                DialogResult = DialogResult.OK; 

                btnOk.Enabled = true; 
            }
        }

        /// <summary>
        /// Returns true when the chosen settings source is usable and, only for Execution outside
        /// batch mode, at least one file is checked. Each failure shows its own localized message.
        /// </summary>
        private bool CheckFormInputs(CheckFormInputsType checkType)
        {
            if (this.radSaved.Checked)
            {
                if (this.lvSaved.SelectedItems.Count != 1)
                {
                    MessageBox.Show(this, MainForm.LangResx.GetString("main_msgInputDatasetSelError", MainForm._language), MainForm.LangResx.GetString("main_msgInputError", MainForm._language), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            else
            {
                // A temporary source counts as valid when GetSettingsFromGui yields settings. That
                // method returns null on any exception, including when no temporary settings exist
                // yet.
                if (GetSettingsFromGui() == null)
                {
                    MessageBox.Show(this, MainForm.LangResx.GetString("main_msgInputDatasetTempError", MainForm._language), MainForm.LangResx.GetString("main_msgInputError", MainForm._language), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            if (checkType == CheckFormInputsType.Execution && !this._batchMode && lvFiles.CheckedItems.Count == 0)
            {
                // A collapsed files list is expanded before the error is shown, so the user can
                // see where to check files.
                if (this.grpFiles.Height <= 16) picBtnFiles_Click(this, null);
                MessageBox.Show(this, MainForm.LangResx.GetString("main_msgInputFilesError", MainForm._language), MainForm.LangResx.GetString("main_msgInputError", MainForm._language), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the temporary settings from the parameters window when one exists, otherwise from
        /// the transformer. In saved mode it loads the selected row by name. The three output
        /// options are then copied from the checkboxes.
        /// </summary>
        private TransintSettings GetSettingsFromGui()
        {
            try
            {
                TransintSettings settings = null;
                if (this.radTemp.Checked)
                {
                    if (_parametersWin != null)
                    {
                        settings = _parametersWin.GetSettingsFromGui();
                    }
                    else
                    {
                        if (_transformer == null) _transformer = new TransintTransformer(); 
                        settings = _transformer.TransintSettings;
                    }
                }
                else
                {
                    settings = GetDatasetById(lvSaved.SelectedItems[0].Text);
                }
                settings.GenerateDifferencesFile = this.chkDiff.Checked;
                settings.ComputeSupportPointsDifferences = this.chkDiffSuppPts.Checked;
                settings.WriteReport = this.chkReport.Checked;                
                return settings;
            }
            catch (Exception ex)
            {
                return null; 
            }
        }

        /// <summary>
        /// Applies settings to the form. Named settings select their saved dataset when a saved
        /// copy exists. Unnamed settings, or named ones whose saved copy cannot be loaded, become
        /// the transformer's temporary settings.
        /// </summary>
        private void SetSettingsToGui(TransintSettings settings, bool compareWithLocalTemplate)
        {
            if (settings != null)
            {
                if (settings.DatasetName != null)
                {
                    try
                    {
                        bool installThisSettings = false;
                        string commonDir = CommonSettings.Default.DirCommonSettings;
                        // The saved copy is looked up in the common folder first and then in the
                        // default location. If neither is found the code throws, so the catch
                        // block stores the settings as temporary.
                        TransintSettings localSettings = (TransintSettings)Serialization.GetSettingFromFile<TransformerSettings>(settings.DatasetName, commonDir);

                        if (localSettings == null) localSettings = (TransintSettings)Serialization.GetSettingFromFile<TransformerSettings>(settings.DatasetName); 
                        if (localSettings == null) throw new Exception();
                        // When the given settings differ from the saved copy, the user chooses
                        // between three options. Yes replaces them with the saved copy and selects
                        // it. No keeps them and changes no selection. Cancel closes the form and
                        // skips the checkbox update below.
                        if (compareWithLocalTemplate && settings.CompareTo(localSettings) != 0)
                        {
                            DialogResult result = MessageBox.Show(this, MainForm.LangResx.GetString("main_msgDatasetDifference", MainForm.LangCulture).Replace("{NAME}", settings.DatasetName).Replace("\\n", "\n"), MainForm.LangResx.GetString("main_radSaved", MainForm.LangCulture).TrimEnd(':'), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                            switch (result)
                            {
                                case DialogResult.Yes:
                                    settings = localSettings;
                                    installThisSettings = true;
                                    break;
                                case DialogResult.No:
                                    installThisSettings = false;
                                    break;
                                case DialogResult.Cancel:
                                    this.Close();
                                    return;
                            }
                        }
                        else
                        {
                            installThisSettings = true;
                        }
                        if (installThisSettings)
                        {
                            // Checking radSaved raises radTemp_CheckedChanged, which enables the
                            // list and its buttons before the row is selected.
                            radSaved.Checked = true;

                            this.lvSaved.SelectedItems.Clear();
                            for (int i = 0; i < this.lvSaved.Items.Count; i++)
                            {
                                // The match ignores case and stops at the first matching row.
                                if (this.lvSaved.Items[i].Text.ToUpperInvariant() == settings.DatasetName.ToUpperInvariant())
                                {
                                    this.lvSaved.Items[i].Selected = true;
                                    this.lvSaved.Items[i].EnsureVisible();
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _transformer.TransintSettings = settings;
                    }
                }
                else
                {
                    _transformer.TransintSettings = settings;
                }
                this.chkDiff.Checked = settings.GenerateDifferencesFile;
                // The support-points option is checked only when the differences file is also on,
                // which keeps the rule that chkDiff_CheckedChanged enforces.
                this.chkDiffSuppPts.Checked = (settings.ComputeSupportPointsDifferences && settings.GenerateDifferencesFile);
            }
        }

        /// <summary>
        /// Toggles the files group between its full height and a 16-pixel header strip. The window
        /// and grpCalc absorb the difference. Example: a 152-pixel group collapses by 136, so the
        /// form shrinks by 136, grpCalc grows by 136 and the group moves down by 136.
        /// </summary>
        private void picBtnFiles_Click(object sender, EventArgs e)
        {
            ResourceManager str = new ResourceManager("dortavel.geodesy.geosuite.transformer.transint.Properties.Resources", Assembly.GetExecutingAssembly());
            if (IsFilesListVisible())
            {
                Bitmap imageMinus = ((Bitmap)str.GetObject("btnPlus2"));
                this.picBtnFiles.Image = imageMinus;
                // The expanded height is stored in Tag before collapsing. Expanding casts Tag back
                // to int, so it relies on a collapse having happened first. The group starts
                // expanded, so the first toggle always collapses it.
                this.grpFiles.Tag = this.grpFiles.Height;
                this.grpCalc.Height += this.grpFiles.Height - 16;
                this.Height -= this.grpFiles.Height - 16;
                this.grpFiles.Top += this.grpFiles.Height - 16;
                this.grpFiles.Height = 16;
            }
            else
            {
                // Expanding reverses each step in the opposite order, using the stored height, so
                // repeated toggles return to the same layout.
                Bitmap imagePlus = ((Bitmap)str.GetObject("btnMinus2"));
                this.picBtnFiles.Image = imagePlus;
                this.grpFiles.Height = (int)this.grpFiles.Tag;
                this.grpFiles.Top -= this.grpFiles.Height - 16;
                this.Height += this.grpFiles.Height - 16;
                this.grpCalc.Height -= this.grpFiles.Height - 16;
            }
        }

        private bool IsFilesListVisible()
        {
            return (grpFiles.Height > 16);
        }

        /// <summary>
        /// Saves the current settings as a named favorite. The prompt repeats until the user gives
        /// a name that is not taken, or agrees to replace the existing favorite of that name.
        /// Cancelling the prompt adds nothing.
        /// </summary>
        private void tsFavAdd_Click(object sender, EventArgs e)
        {            
            if (CheckFormInputs(CheckFormInputsType.AddFavorite))
            {
                InputBox inputWin = new InputBox(MainForm.LangResx.GetString("inpu_btnOk", LangCulture), MainForm.LangResx.GetString("inpu_btnCancel", LangCulture));
                string txt;
                while (true)
                {
                    if (inputWin.ShowDialog(MainForm.LangResx.GetString("inpu_msgFavInput", LangCulture).Replace("\\n", "\n"), MainForm.LangResx.GetString("inpu_msgFavAdd", LangCulture), "", false, false) != DialogResult.OK)
                    {
                        return;
                    }
                    else
                    {
                        txt = inputWin.InputText;
                        if (_transformer.GetFavoriteByName(txt) != null)
                        {
                            DialogResult result = MessageBox.Show(this, MainForm.LangResx.GetString("inpu_msgFavReplace", LangCulture).Replace("{NAME}", txt), MainForm.LangResx.GetString("inpu_msgFavAdd", LangCulture), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                            // Declining to replace an existing favorite shows the prompt again
                            // instead of aborting.
                            if (result != DialogResult.Yes) continue;
                            _transformer.RemoveFavorite(txt);
                        }
                        break; 
                    }
                }
                // Settings are read again here, after validation, so the favorite stores the same
                // output options that the checkboxes show.
                _transformer.AddFavorite(new Favorite(txt, GetSettingsFromGui()));
                if (!tsFavList.Items.Contains(txt))
                {
                    tsFavList.Items.Add(txt);
                }
                // The combo is disabled while the new name is selected. The change handler checks
                // Enabled and so skips reapplying the settings just saved.
                this.tsFavList.Enabled = false;
                tsFavList.SelectedItem = txt;
                this.tsFavList.Enabled = true;
            }
        }

        /// <summary>
        /// Picking a favorite applies its settings and compares them with the saved dataset of the
        /// same name. A name the transformer no longer knows is removed from the list. Delete and
        /// Play are enabled only while something is selected.
        /// </summary>
        private void tsFavList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tsFavList.Enabled && tsFavList.SelectedItem != null)
            {
                Favorite fav = _transformer.GetFavoriteByName(tsFavList.SelectedItem.ToString());
                if (fav != null)
                {
                    SetSettingsToGui((TransintSettings)fav.TransformerSettings, true);
                }
                else
                {
                    tsFavList.Items.Remove(tsFavList.SelectedItem);
                }
            }
            tsFavDel.Enabled = (tsFavList.SelectedIndex > -1);
            tsPlay.Enabled = (tsFavList.SelectedIndex > -1);
            btnOk.Focus();
        }

        private void tsFavDel_Click(object sender, EventArgs e)
        {
            // The entry leaves the combo only if the transformer removed it. The delete button
            // stays enabled while any entries remain, selected or not.
            if (tsFavList.SelectedItem != null && _transformer.RemoveFavorite(tsFavList.SelectedItem.ToString()))
            {
                tsFavList.Items.Remove(tsFavList.SelectedItem);
            }
            tsFavDel.Enabled = (tsFavList.Items.Count > 0);
        }

        /// <summary>
        /// Play runs the same validation and execution path as the Execute button.
        /// </summary>
        private void tsPlay_Click(object sender, EventArgs e)
        {
            btnOk_Click(sender, e);
        }

        /// <summary>
        /// Toggles every box to the opposite of the first row's state. If the first row is checked,
        /// all rows become unchecked, even rows that were already unchecked.
        /// </summary>
        private void mnuFilesSelectAll_Click(object sender, EventArgs e)
        {
            if (lvFiles.Items.Count > 0)
            {
                bool value = !lvFiles.Items[0].Checked;
                for (int i = 0; i < lvFiles.Items.Count; i++)
                {
                    lvFiles.Items[i].Checked = value;
                }
            }
        }

        /// <summary>
        /// The only handler for the radio pair. radSaved has none, but checking either button
        /// unchecks the other and raises this event.
        /// </summary>
        private void radTemp_CheckedChanged(object sender, EventArgs e)
        {
            btnTempEdit.Enabled = this.radTemp.Checked;
            // Save as is enabled only after the temporary editor has closed with OK at least once,
            // so there are settings to save.
            btnTempSave.Enabled = (this.radTemp.Checked && _parametersWin != null && _parametersWin.DialogResult == DialogResult.OK);
            lvSaved.Enabled = this.radSaved.Checked;
            btnSavedAdd.Enabled = this.radSaved.Checked;
            btnSavedCopy.Enabled = (this.radSaved.Checked && lvSaved.SelectedIndices.Count > 0);
            btnSavedEdit.Enabled = (this.radSaved.Checked && lvSaved.SelectedIndices.Count > 0);
            btnSavedDel.Enabled = (this.radSaved.Checked && lvSaved.SelectedIndices.Count > 0);
        }
        
        /// <summary>
        /// Strips the read-only marker, then tries the common folder and falls back to the default
        /// location. Errors from the common folder are ignored, but errors from the fallback reach
        /// the caller. Example: "Zone A ¤" loads "Zone A".
        /// </summary>
        private TransintSettings GetDatasetById(string datasetId)
        {
            TransintSettings trans = null; 
            datasetId = datasetId.TrimEnd('¤').TrimEnd(); 
            try
            {
                string commonDir = CommonSettings.Default.DirCommonSettings;
                trans = Serialization.GetSettingFromFile<TransintSettings>(datasetId, commonDir);
            }
            catch (Exception ex) {}
            if (trans == null)
            {
                trans = Serialization.GetSettingFromFile<TransintSettings>(datasetId);
            }
            return trans; 
        }

        /// <summary>
        /// Edits the temporary dataset in the reused parameters window. Returns true only when the
        /// user confirms with OK.
        /// </summary>
        private bool OpenDataset()
        {
            this.Cursor = Cursors.WaitCursor;

            // A window that was closed and disposed is replaced, so edits survive only as long as
            // the window object lives.
            if (_parametersWin == null || _parametersWin.IsDisposed) _parametersWin = new ParametersWindow(this);

            // The first edit starts from a blank dataset, or from the user's saved defaults when
            // that file exists. A defaults file that cannot be read leaves the blank dataset.
            if (_transformer.TransintSettings == null)
            {
                _transformer.TransintSettings = new TransintSettings();
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                Path.DirectorySeparatorChar + "dortavel" + Path.DirectorySeparatorChar + "GeoSuite" + Path.DirectorySeparatorChar + "Transformers";                
                if (File.Exists(Path.Combine(appData, "TransintDefaults.dat")))
                {
                    try
                    {
                        _transformer.TransintSettings = (TransintSettings)Serialization.GetSettingFromFile<TransformerSettings>("TransintDefaults", appData);
                    }
                    catch (Exception ex)
                    {
                        
                    }
                }
            }
            // The name is cleared so the temporary dataset is never treated as a saved one. This
            // also keeps SaveDataset from deleting a named file when the dataset is saved later.
            _transformer.TransintSettings.DatasetName = null;
            _parametersWin.SetSettingsToGui(_transformer.TransintSettings);
            _parametersWin.SetSupportPointsFiles(this._inputFiles);

            this.Cursor = Cursors.Default;
            _parametersWin.ShowDialog(this);
            if (_parametersWin.DialogResult == DialogResult.OK)
            {
                // Confirmed edits replace the transformer's temporary settings and enable Save as.
                _transformer.TransintSettings = _parametersWin.GetSettingsFromGui();
                btnTempSave.Enabled = true; 
                return true; 
            }
            return false; 
        }

        /// <summary>
        /// Edits a saved dataset, or a new one when settings is null, in a fresh window. Confirmed
        /// edits are saved to the per-user folder. Returns true whenever the user confirms, even if
        /// saving was then cancelled or failed.
        /// </summary>
        internal bool OpenDataset(TransintSettings settings, bool readOnly)
        {
            // if user does not have advanced options, advise that the dataset cannot be shown
            if (settings != null && settings.Interpolation.Method != null)
            {
                // Interpolation method "1" needs the advanced-options setting. Without it the
                // dataset is refused before any window opens.
                if (settings.Interpolation.Method.CompareTo("1") == 0 && !CommonSettings.Default.ShowAdvancedOptions)
                {
                    MessageBox.Show(this, MainForm.LangResx.GetString("main_msgDatasetAdvOptionError", LangCulture).Replace("\\n", "\n"), MainForm.LangResx.GetString("main_msgAdvancedOptions", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false; 
                }
            }
            
            this.Cursor = Cursors.WaitCursor;
                       
            ParametersWindow winParameters = new ParametersWindow(this);
            // This window is new each time, so it is localized here.
            MainForm.UpdateUI(winParameters);
            // New datasets start from the user's saved defaults when that file can be read.
            // Otherwise settings stays null and the window gets null.
            if (settings == null)
            {
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                 Path.DirectorySeparatorChar + "dortavel" + Path.DirectorySeparatorChar + "GeoSuite" + Path.DirectorySeparatorChar + "Transformers";
                
                if (File.Exists(Path.Combine(appData, "TransintDefaults.dat")))
                {
                    try
                    {
                        settings = (TransintSettings)Serialization.GetSettingFromFile<TransformerSettings>("TransintDefaults", appData);
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            winParameters.SetSettingsToGui(settings);
            winParameters.SetSupportPointsFiles(this._inputFiles);

            this.Cursor = Cursors.Default;
            if (readOnly)
            {
                // A read-only dataset is shown but cannot be changed.
                winParameters.SetReadOnly(); 
            }
            winParameters.ShowDialog(this);
            if (winParameters.DialogResult == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                // Lets the wait cursor show and the closed dialog's area repaint before the save,
                // which may prompt or touch the disk.
                Application.DoEvents();
                _transformer.TransintSettings = winParameters.GetSettingsFromGui();                
                // The name is taken from the edited settings, so it matches their DatasetName and
                // SaveDataset's rename branch does not fire. The rename is handled below instead.
                string name = _transformer.TransintSettings.DatasetName;
                string filename;
                // Replacing an existing file is only asked about when the name was changed. A new
                // dataset (settings null, or the user's defaults, which carry no name) is never asked about here.
                if (SaveDataset(ref name, (settings != null && settings.DatasetName != null && name.CompareTo(settings.DatasetName) != 0), out filename))
                {
                    // After a successful save under a new name, the file under the old name is
                    // deleted without confirmation, which turns the save into a rename.
                    if (settings != null && settings.DatasetName != null && name.CompareTo(settings.DatasetName) != 0)
                    {
                        RemoveDataset(settings.DatasetName, false); 
                    }
                    UpdateTransformersList(false);
                    // The refreshed list is searched by exact, case-sensitive text. A read-only
                    // row carries the " ¤" suffix and does not match.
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
        /// Deletes a dataset file, looking in the per-user folder first and then the common folder.
        /// Deleting from the common folder always needs its own confirmation, even when askConfirm
        /// is false.
        /// </summary>
        private void RemoveDataset(string name, bool askConfirm)
        {
            name = name.TrimEnd('¤').TrimEnd(); 
            // Answering No to the first confirmation leaves everything unchanged.
            if (askConfirm && MessageBox.Show(this, MainForm.LangResx.GetString("main_msgDatasetDelete", LangCulture).Replace("\\n", "\n").Replace("{NAME}", name), MainForm.LangResx.GetString("main_msgDatasetDeleteTitle", LangCulture), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }
            string dir = CommonSettings.Default.DirSettings;
            string filename = dir + Path.DirectorySeparatorChar + name + ".dat";
            if (!File.Exists(filename))
            {
                dir = CommonSettings.Default.DirCommonSettings;
                filename = dir + Path.DirectorySeparatorChar + name + ".dat";
                if (File.Exists(filename) && MessageBox.Show(this, MainForm.LangResx.GetString("main_msgDatasetDeleteAllUsers", LangCulture).Replace("{NAME}", name).Replace("\\n", "\n"), MainForm.LangResx.GetString("main_msgDatasetDeleteTitle", LangCulture), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }
            }
            // If the file is in neither folder, an exception is raised and caught below. With
            // askConfirm false this is silent, so callers can pass a name that may not exist.
            try
            {
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                else
                {
                    dir = CommonSettings.Default.DirSettings;
                    filename = dir + Path.DirectorySeparatorChar + name + ".dat";
                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }
                    else
                    {
                        throw new Exception("Specified dataset not found!");
                    }
                }
                // The list is rebuilt only after a successful delete.
                UpdateTransformersList(true);
            }
            catch (Exception ex)
            {
                if (askConfirm)
                {
                    MessageBox.Show(this, MainForm.LangResx.GetString("main_msgDatasetDeleteError", LangCulture).Replace("{DIR}", CommonSettings.Default.DirSettings).Replace("\\n", "\n"), MainForm.LangResx.GetString("main_msgDatasetSaveTitle", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Writes the transformer's settings to the per-user folder as name + ".dat". It prompts
        /// for a name when name is null, and returns false if there are no settings or the user
        /// cancels any prompt. On success name holds the final name and filename holds the path.
        /// </summary>
        private bool SaveDataset(ref string name, bool askReplace, out string filename)
        {
            if (_transformer.TransintSettings == null)
            {
                filename = null; 
                return false; 
            }

            filename = null; 
            // The loop restarts on Retry. Either the old file is deleted again, or a fresh name is
            // asked for after a write error.
            while (true)
            {
                if (name == null)
                {
                    InputBox inputWin = new InputBox(MainForm.LangResx.GetString("inpu_btnOk", LangCulture), MainForm.LangResx.GetString("inpu_btnCancel", LangCulture));
                    if (inputWin.ShowDialog(MainForm.LangResx.GetString("main_msgDatasetSave", LangCulture).Replace("\\n", "\n"), MainForm.LangResx.GetString("main_msgDatasetSaveTitle", LangCulture), null, false, false) == DialogResult.OK)
                    {
                        // Characters that are not valid in file names are removed from the typed
                        // name before it is used.
                        name = Serialization.RemoveInvalidFileNameChars(inputWin.InputText);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    name = name.TrimEnd('¤').TrimEnd(); 
                }
                // If the settings already carry a different name, the old file is deleted first.
                // If that dataset can still be loaded, the user chooses: Retry tries the delete
                // again, Abort stops, and Ignore continues the save.
                if (_transformer.TransintSettings.DatasetName != null && _transformer.TransintSettings.DatasetName.CompareTo(name) != 0)
                {
                    RemoveDataset(_transformer.TransintSettings.DatasetName, false); 
                    if (GetDatasetById(_transformer.TransintSettings.DatasetName) != null)
                    {
                        DialogResult result = MessageBox.Show(this, MainForm.LangResx.GetString("main_msgDatasetDeleteError", LangCulture).Replace("{DIR}", CommonSettings.Default.DirSettings).Replace("\\n", "\n"), MainForm.LangResx.GetString("main_msgDatasetDeleteTitle", LangCulture), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        if (result == DialogResult.Retry)
                        {
                            continue;
                        }
                        else if (result == DialogResult.Abort)
                        {
                            return false;
                        }
                    }       
                }
                // Saves always go to the per-user folder. The common folder is checked only for
                // name clashes.
                filename = CommonSettings.Default.DirSettings + Path.DirectorySeparatorChar + name + ".dat";
                // With askReplace true, a name that exists in either folder needs confirmation. No
                // and Cancel both abort.
                if (askReplace)
                {
                    string commonDir = CommonSettings.Default.DirCommonSettings;
                    if (File.Exists(filename) || File.Exists(commonDir + Path.DirectorySeparatorChar + name + ".dat"))
                    {
                        if (MessageBox.Show(this, MainForm.LangResx.GetString("main_msgDatasetSaveReplace", LangCulture).Replace("\\n", "\n").Replace("{NAME}", name), MainForm.LangResx.GetString("main_msgDatasetSaveTitle", LangCulture), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                        {
                            return false;
                        }
                    }
                }
                // The name is stored in the settings before writing, so the file holds its own
                // dataset name.
                _transformer.TransintSettings.DatasetName = name;
                try
                {
                    Serialization.SetSettingToFile<TransformerSettings>(filename, _transformer.TransintSettings);
                }
                catch (Exception ex)
                {
                    string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                     Path.DirectorySeparatorChar + "dortavel" + Path.DirectorySeparatorChar + "GeoSuite" + Path.DirectorySeparatorChar + "Transformers";
                    // If the settings folder is not under the application data folder, one more
                    // write is attempted with the application data folder. A success there returns
                    // true, while filename keeps the original path.
                    if ((CommonSettings.Default.DirSettings.ToLowerInvariant().IndexOf(Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData).ToLowerInvariant()) == -1))
                    {
                        try
                        {
                            Serialization.SetSettingToFile<TransformerSettings>(filename, _transformer.TransintSettings, appData);
                            return true;
                        }
                        catch (Exception ex2)
                        {

                        }
                    }
                    // Retry clears the name, so the next pass asks for a new one. Cancel returns
                    // false.
                    if (MessageBox.Show(this, MainForm.LangResx.GetString("main_msgDatasetSaveError", LangCulture).Replace("{DIR}", CommonSettings.Default.DirSettings).Replace("\\n", "\n"), MainForm.LangResx.GetString("main_msgDatasetSaveTitle", LangCulture), MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                    {
                        name = null;
                        continue;
                    }
                    return false;
                }
                break;
            }
            return true;
        }
        
        private void btnTempEdit_Click(object sender, EventArgs e)
        {
            OpenDataset();
        }

        /// <summary>
        /// Starts a new dataset. Passing null makes OpenDataset use the user's defaults.
        /// </summary>
        private void btnSavedAdd_Click(object sender, EventArgs e)
        {
            OpenDataset(null, false);
        }

        /// <summary>
        /// The copy is renamed using the localized "copy" template. OpenDataset then saves it under
        /// that name or under whatever name the user gives.
        /// </summary>
        private void btnSavedCopy_Click(object sender, EventArgs e)
        {
            if (lvSaved.SelectedIndices.Count > 0)
            {
                string n = lvSaved.Items[lvSaved.SelectedIndices[0]].Text;
                TransintSettings s = GetDatasetById(n);
                s.DatasetName = MainForm.LangResx.GetString("main_msgDatasetCopy", LangCulture).Replace("{NAME}", s.DatasetName);
                OpenDataset(s, false);
            }
        }

        private void btnSavedEdit_Click(object sender, EventArgs e)
        {
            if (lvSaved.SelectedIndices.Count > 0)
            {
                string n = lvSaved.Items[lvSaved.SelectedIndices[0]].Text;
                TransintSettings s = GetDatasetById(n);
                // The read-only state is taken from the dataset file, so a read-only dataset opens
                // in a window that cannot change it.
                OpenDataset(s, Serialization.IsSettingReadOnly(n.TrimEnd('¤').TrimEnd(null) + ".dat"));
            }
        }

        private void btnSavedDel_Click(object sender, EventArgs e)
        {
            // The bounds checks make sure the selected index still refers to an existing row
            // before the name is read.
            if (lvSaved.SelectedIndices.Count > 0 && lvSaved.SelectedIndices[0] < lvSaved.Items.Count && lvSaved.SelectedIndices[0] > -1)
            {
                string n = lvSaved.Items[lvSaved.SelectedIndices[0]].Text;
                this.RemoveDataset(n, true);
            }
        }

        /// <summary>
        /// Copy, edit and delete need saved mode and a selection. A read-only row, marked with "¤",
        /// switches the edit button to its view-only caption and icon.
        /// </summary>
        private void lvSaved_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnSavedCopy.Enabled = radSaved.Checked && lvSaved.SelectedIndices.Count > 0;
            btnSavedEdit.Enabled = radSaved.Checked && lvSaved.SelectedIndices.Count > 0;
            if (btnSavedEdit.Enabled && lvSaved.SelectedIndices.Count > 0 && lvSaved.SelectedItems[0].Text.EndsWith("¤"))
            {
                btnSavedEdit.Text = MainForm.LangResx.GetString("main_btnSavedEditReadonly", LangCulture);
                btnSavedEdit.Image = Properties.Resources.card;
            }
            else
            {
                btnSavedEdit.Text = MainForm.LangResx.GetString("main_btnSavedEdit", LangCulture);
                btnSavedEdit.Image = Properties.Resources.card_edit;
            }
            btnSavedDel.Enabled = radSaved.Checked && lvSaved.SelectedIndices.Count > 0;
        }

        /// <summary>
        /// Saves the temporary dataset under a name the user types in, confirming before it
        /// replaces an existing file. The matching row is then replaced, or a new row is added, and
        /// selected.
        /// </summary>
        private void btnTempSave_Click(object sender, EventArgs e)
        {
            string name = null; 
            string filename = null;
            if (SaveDataset(ref name, true, out filename))
            {
                bool foundMatch = false; 
                for (int i = 0; i < lvSaved.Items.Count; i++)
                {
                    // The match uses exact row text, so a read-only row with its " ¤" suffix is
                    // not updated and a new row is added instead.
                    if (lvSaved.Items[i].Text == name)
                    {
                        lvSaved.Items[i] = GetTransformerDetails(filename);
                        lvSaved.Items[i].Selected = true;
                        lvSaved.Items[i].Focused = true;
                        foundMatch = true; 
                        break; 
                    }
                }
                if (!foundMatch)
                {
                    ListViewItem item = GetTransformerDetails(filename);
                    item.Selected = true;
                    item.Focused = true;
                    lvSaved.Items.Add(item);
                } 
            }
        }

        /// <summary>
        /// Support-point differences only apply to a differences file, so turning chkDiff off also
        /// clears that option.
        /// </summary>
        private void chkDiff_CheckedChanged(object sender, EventArgs e)
        {
            chkDiffSuppPts.Enabled = chkDiff.Checked;
            if (!chkDiff.Checked) chkDiffSuppPts.Checked = false;
        }

        private void mnuFilesAdd_Click(object sender, EventArgs e)
        {
            // Retry ends a modal dialog with a result that differs from OK (Execute) and Cancel.
            // The form is also hidden.
            DialogResult = DialogResult.Retry; 
            Hide();
        }

        /// <summary>
        /// Saves the current settings, without a dataset name, as the user's defaults. Both
        /// OpenDataset overloads start new datasets from this file. It is checked the same way as a
        /// favorite, so no input file is needed, and a failed write shows no message.
        /// </summary>
        private void tsDefault_Click(object sender, EventArgs e)
        {
            if (CheckFormInputs(CheckFormInputsType.AddFavorite))
            {
                TransintSettings settings = GetSettingsFromGui(); 
                settings.DatasetName = null;
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                Path.DirectorySeparatorChar + "dortavel" + Path.DirectorySeparatorChar + "GeoSuite" + Path.DirectorySeparatorChar + "Transformers";
                string filename = Path.Combine(appData, "TransintDefaults.dat");
                try
                {
                    Serialization.SetSettingToFile<TransformerSettings>(filename, settings, appData);
                    MessageBox.Show(this, MainForm.LangResx.GetString("main_msgDefaultSaved", LangCulture), MainForm.LangResx.GetString("main_tsDefault", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception ex)
                {

                }
            }
        }

        /// <summary>
        /// Deleting the defaults file makes new datasets start from a blank TransintSettings again.
        /// If there is no file, or deleting it fails, nothing is shown.
        /// </summary>
        private void tsFactoryDefault_Click(object sender, EventArgs e)
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
            Path.DirectorySeparatorChar + "dortavel" + Path.DirectorySeparatorChar + "GeoSuite" + Path.DirectorySeparatorChar + "Transformers";
            string filename = Path.Combine(appData, "TransintDefaults.dat");
            if (File.Exists(filename))
            {
                try
                {
                    File.Delete(filename);
                    MessageBox.Show(this, MainForm.LangResx.GetString("main_msgDefaultRestored", LangCulture), MainForm.LangResx.GetString("main_tsFactoryDefault", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception ex)
                {

                }
            }
        }
        #endregion
    }
}
