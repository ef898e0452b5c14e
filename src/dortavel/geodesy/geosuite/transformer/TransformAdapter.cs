/*
 * Base class for the dataset and file handling behind a Windows Forms transformation window.
 * Derived classes supply the window, the current settings and the measure files through abstract
 * members. This class forwards the window's events to it, keeps its controls in step, and saves,
 * lists and deletes dataset files with the ".glt" extension. Those files live in a per-user folder
 * (DirSettings) and a common folder (DirCommonSettings). It also merges several checked measure
 * files into one before execution, and searches grid cells for a word typed by the user. All UI
 * access goes through GetWindow(), which is called again in almost every method instead of being
 * cached.
 */
using System;
using System.Web;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SourceGrid;

namespace dortavel.geodesy.geosuite.transformer
{
    /// <summary>
    /// Most methods below read or change controls on the window from GetWindow(), so that window
    /// must exist and hold its controls before any handler or dataset method runs.
    /// </summary>
    [Serializable]
    public abstract class TransformAdapter : Transformer, TransformAbstract
    {
        // abstract methods
        public abstract MainWindowBase GetWindow();
        /// <summary>
        /// The abstract members define what a concrete transformer must provide. The methods in
        /// this class call them at fixed points: GetSettings when saving, SetTransformersList for
        /// each dataset file found, LoadSettings and OpenDataset while the form loads, and
        /// CheckFavoriteType when filtering favorites.
        /// </summary>
        public abstract Form GetParamWindow();
        public abstract bool GetAutoOpenParamWindow();
        public abstract bool GetShowFilesList();
        public abstract TransformerSettings GetSettings();
        public abstract TransformerSettings GetDatasetById(string datasetId);
        public abstract TransformerSettings GetDatasetById(string datasetId, string settingsPath);
        public abstract string GetDefaultFavoriteName();
        public abstract ListViewItem GetTransformerDetails(string filename);
        /// <summary>
        /// GetMeasureFiles gives the list that CheckFormInputs extends with a merged file.
        /// GetMeasureFile is the fallback that GetSelectedFiles returns when no file is checked in
        /// the list.
        /// </summary>
        public abstract string[] GetMeasureFiles();
        public abstract string[] GetMeasureFile();
        /// <summary>
        /// The number returned here is how many leading lines MergeFiles drops from the second and
        /// later input files.
        /// </summary>
        public abstract int GetNumberOfHeaderLinesToIgnoreInMeasureFiles();
        /// <summary>
        /// UpdateTransformersList(string, bool) calls this once per ".glt" file it finds. The flag
        /// is false for the common folder and true for the user folder.
        /// </summary>
        public abstract void SetTransformersList(string file, bool checkFileNameWithoutExt);
        public abstract void SetSettingToFile(string filename, TransformerSettings settings);
        public abstract void SetSettingToFile(string filename, TransformerSettings settings, string localAppSettingsPath);
        public abstract void LoadSettings();
        public abstract void OpenDataset();
        public abstract void SetInputFiles(string[] files, object fileType);
        public abstract void SetCheckBoxes();
        /// <summary>
        /// GetFavorites keeps only the favorites for which this returns true.
        /// </summary>
        public abstract bool CheckFavoriteType(Favorite fav);

        // INITIALIZATION

        public TransformAdapter()
            : this(_debug)
        { }

        /// <summary>
        /// Writes a log entry and loads the "Favorites" hashtable from stored settings. It then
        /// copies the flag into the static _debug field, so any later instance built with the
        /// parameterless constructor inherits the value last passed here.
        /// </summary>
        public TransformAdapter(bool debug)
        {
            Output.WriteInfo(debug, "call constructor TransformAdapter(bool debug=" + debug + ")");

            Favorites = Serialization.GetSettingFromFile<Hashtable>("Favorites");

            _debug = debug;
        }

        // forwarded events

        private void MainWindowBase_Load(object sender, EventArgs e)
        {
            // This handler and the private ones after it down to btnSavedEdit_Click do nothing
            // themselves. Each fetches the window and calls the window's public handler of the
            // same name, so all of their behaviour lives in the window class.
            GetWindow().MainWindowBase_Load(sender, e);
        }

        private void MainWindowBase_FormClosing(object sender, FormClosingEventArgs e)
        {
            GetWindow().MainWindowBase_FormClosing(sender, e);
        }

        private void lvFiles_KeyDown(object sender, KeyEventArgs e)
        {
            GetWindow().lvFiles_KeyDown(sender, e);
        }

        private void picBtnFiles_Click(object sender, EventArgs e)
        {
            // Besides the click, SetFilesInListView and CheckFormInputs call this handler directly
            // with a null EventArgs to expand the files panel when it is hidden or collapsed.
            GetWindow().picBtnFiles_Click(sender, e);
        }

        private void tsFavAdd_Click(object sender, EventArgs e)
        {
            GetWindow().tsFavAdd_Click(sender, e);
        }

        private void tsFavDel_Click(object sender, EventArgs e)
        {
            GetWindow().tsFavDel_Click(sender, e);
        }

        private void tsDefault_Click(object sender, EventArgs e)
        {
            GetWindow().tsDefault_Click(sender, e);
        }

        private void tsPlay_Click(object sender, EventArgs e)
        {
            GetWindow().tsPlay_Click(sender, e);
        }

        private void tsFavList_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetWindow().tsFavList_SelectedIndexChanged(sender, e);
        }

        private void mnuFilesSelectAll_Click(object sender, EventArgs e)
        {
            GetWindow().mnuFilesSelectAll_Click(sender, e);
        }

        private void mnuFilesAdd_Click(object sender, EventArgs e)
        {
            GetWindow().mnuFilesAdd_Click(sender, e);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            GetWindow().btnOk_Click(sender, e);
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            GetWindow().btnExport_Click(sender, e);
        }

        private void lvSaved_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetWindow().lvSaved_SelectedIndexChanged(sender, e);
        }

        private void btnTempEdit_Click(object sender, EventArgs e)
        {
            GetWindow().btnTempEdit_Click(sender, e);
        }

        private void btnSavedAdd_Click(object sender, EventArgs e)
        {
            GetWindow().btnSavedAdd_Click(sender, e);
        }

        private void btnSavedCopy_Click(object sender, EventArgs e)
        {
            GetWindow().btnSavedCopy_Click(sender, e);
        }

        private void btnSavedEdit_Click(object sender, EventArgs e)
        {
            GetWindow().btnSavedEdit_Click(sender, e);
        }

        public virtual CultureInfo GetLanguage()
        {
            // The language, resource and UI refresh members from here down to IsFilesListVisible
            // all delegate to the window. The first four are virtual, so a derived class can
            // answer them without the window.
            return GetWindow().GetLanguage();
        }

        public virtual String GetLangId()
        {
            return GetWindow().GetLangId();
        }

        public virtual ResourceManager GetLangResx()
        {
            return GetWindow().GetLangResx();
        }

        public virtual ResourceManager GetLangResx(bool resxBaseIsUsed)
        {
            return GetWindow().GetLangResx(resxBaseIsUsed);
        }

        public void UpdateUI(Form form)
        {
            GetWindow().UpdateUI(form);
        }

        public void UpdateUI(Form form, CultureInfo language)
        {
            GetWindow().UpdateUI(form, language);
        }

        public void UpdateFavoritesList()
        {
            GetWindow().UpdateFavoritesList();
        }

        public override string[] GetSelectedFiles()
        {
            // Checked entries in the files list take priority. Only when nothing is checked does
            // the result come from GetMeasureFile, so a merged file that CheckFormInputs has
            // checked becomes the single selected file.
            if (GetWindow().lvFiles.CheckedIndices.Count > 0)
            {
                return GetWindow().GetSelectedFiles();
            }

            return GetMeasureFile();
        }

        public bool IsFilesListVisible()
        {
            return GetWindow().IsFilesListVisible();
        }

        public void radTemp_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the two dataset modes exclusive. The temporary edit button follows radTemp,
            // and the saved list and its add button follow radSaved. Copy, edit and delete also
            // need at least one selected saved item. For example, with radSaved checked and
            // nothing selected, only the list and the add button are enabled.
            MainWindowBase window = GetWindow();

            window.btnTempEdit.Enabled = window.radTemp.Checked;
            window.lvSaved.Enabled = window.radSaved.Checked;
            window.btnSavedAdd.Enabled = window.radSaved.Checked;
            window.btnSavedCopy.Enabled = window.radSaved.Checked && window.lvSaved.SelectedIndices.Count > 0;
            window.btnSavedEdit.Enabled = window.radSaved.Checked && window.lvSaved.SelectedIndices.Count > 0;
            window.btnSavedDel.Enabled = window.radSaved.Checked && window.lvSaved.SelectedIndices.Count > 0;

            // When the temporary mode is chosen, any selection in the saved list is cleared.
            // Otherwise the saved dataset would still look chosen while the temporary one is in
            // effect.
            if (window.radTemp.Checked && window.lvSaved.SelectedIndices.Count > 0)
            {
                for (int i = 0; i < window.lvSaved.SelectedIndices.Count; i++)
                {
                    window.lvSaved.Items[window.lvSaved.SelectedIndices[i]].Selected = false;
                }
            }
        }

        /// <summary>
        /// Builds the initial state of the main form. It translates the UI, compacts the layout for
        /// batch mode, fills the favorites and dataset lists, and loads the stored settings. It
        /// then switches to saved-only mode when there are no files, and finally opens the dataset
        /// window when the derived class asks for it.
        /// </summary>
        public virtual void MainForm_Load(object sender, EventArgs e)
        {
            MainWindowBase window = this.GetWindow();

            bool isBatchMode = this.GetBatchMode();
            bool autoOpenParamWindow = this.GetAutoOpenParamWindow();

            UpdateUI(window);

            //// MINIMIZE INTERFACE FOR BATCH MODE

            if (!isBatchMode)
            {
                // Outside batch mode, the OK button reuses the play button's tooltip as its
                // caption so both say the same thing.
                window.btnOk.Text = window.tsPlay.ToolTipText;
            }

            if (isBatchMode)
            {
                window.SuspendLayout();

                // The calculation group takes over the files group's space plus 8 pixels of
                // spacing. The height is added only while the files group is still visible, so a
                // load on an already hidden group does not grow it a second time.
                if (window.grpFiles.Visible)
                {
                    window.grpCalc.Height += window.grpFiles.Height + 8;
                }

                window.grpFiles.Visible = false;

                window.ResumeLayout();
            }

            UpdateFavoritesList();
            // The favorites list is filled before the datasets are listed and before LoadSettings
            // runs, so settings loading finds both lists populated.
            UpdateTransformersList(true);

            try
            {
                // A failure while loading settings is logged, and the form continues loading with
                // whatever the controls already hold.
                LoadSettings();
            }
            catch (Exception ex)
            {
                Output.WriteError(true, ex.Message, ex.StackTrace);
            }

            // With no files to process outside batch mode, the form becomes a dataset manager.
            // Only saved datasets can be chosen, the temporary editing controls and the files
            // group are disabled or hidden, and the OK button is hidden. Cancel, relabelled
            // "close", becomes the accept button.
            if (window.lvFiles.Items.Count == 0 && !isBatchMode)
            {
                window.radSaved.Checked = true;
                window.radTemp.Enabled = false;
                window.btnTempEdit.Enabled = false;
                window.btnTempSave.Enabled = false;

                window.grpFiles.Visible = false;

                SetCheckBoxes();

                // Hiding grpFiles does not change its Height, so the calculation group still grows
                // by the full files group height plus 12 pixels.
                window.grpCalc.Height += window.grpFiles.Height + 12;

                window.btnOk.Visible = false;
                
                window.AcceptButton = window.btnCancel;
                window.btnCancel.Text = MainWindowBase.TranslateTextUI(GetWindow(), "para_btnClose");
            }
            else
            {
                // When files are shown, the minimum size keeps room for them. For example, a
                // 150-pixel files group gives a minimum of 600 × 650.
                window.MinimumSize = new System.Drawing.Size(600, 500 + window.grpFiles.Height);
            }

            if (autoOpenParamWindow)
            {
                // This runs last, after settings are loaded and the lists are filled.
                OpenDataset();
            }
        }

        /// <summary>
        /// Saves the temporary settings under a name that SaveDataset asks the user for, because
        /// name starts as null. If the saved list already has an item with that exact text, the
        /// item is replaced in place. Otherwise a new item is appended. Either way the item is
        /// selected and focused.
        /// </summary>
        public void btnTempSave_Click(object sender, EventArgs e)
        {
            MainWindowBase window = GetWindow();

            string name = null;
            string filename = null;

            if (SaveDataset(GetSettings(), ref name, true, out filename))
            {
                bool itemFound = false;

                for (int i = 0; i < window.lvSaved.Items.Count; i++)
                {
                    if (window.lvSaved.Items[i].Text == name)
                    {
                        // Replacing by index keeps the entry at its old position, so a
                        // renamed-over dataset does not jump to the end of the list.
                        window.lvSaved.Items[i] = GetTransformerDetails(filename);
                        window.lvSaved.Items[i].Selected = true;
                        window.lvSaved.Items[i].Focused = true;
                        itemFound = true;
                        break;
                    }
                }

                if (!itemFound)
                {
                    ListViewItem item = GetTransformerDetails(filename);
                    item.Selected = true;
                    item.Focused = true;
                    window.lvSaved.Items.Add(item);
                }
            }
        }

        public void btnSavedDel_Click(object sender, EventArgs e)
        {
            MainWindowBase window = GetWindow();

            // Only the first selected item is deleted. The bounds checks guard against a selected
            // index that no longer matches an item.
            if (window.lvSaved.SelectedIndices.Count > 0 &&
                window.lvSaved.SelectedIndices[0] < window.lvSaved.Items.Count &&
                window.lvSaved.SelectedIndices[0] > -1)
            {
                string name = window.lvSaved.Items[window.lvSaved.SelectedIndices[0]].Text;

                RemoveDataset(name, true);

                // A successful delete ends with RemoveDataset rebuilding the list, which empties
                // the selection and so disables the three buttons. When the user declines, the
                // selection stays and the buttons remain enabled.
                if (window.lvSaved.SelectedIndices.Count == 0)
                {
                    window.btnSavedCopy.Enabled = false;
                    window.btnSavedDel.Enabled = false;
                    window.btnSavedEdit.Enabled = false;
                }
            }
        }

        public void tsFactoryDefault_Click(object sender, EventArgs e)
        {
            MainWindowBase window = GetWindow();

            // The default favorite is a single file in the adjustments folder. Deleting it is how
            // the factory default is restored. If the file is absent, the method does nothing and
            // shows no message.
            string filePath = Path.Combine(GetLocalAppSettingsPathAdjustments(), GetDefaultFavoriteName());
            
            if (File.Exists(filePath))
            {
                try
                {
                    // The confirmation is shown only after the delete succeeds. A failed delete is
                    // logged, and the user sees no message.
                    File.Delete(filePath);

                    Output.ShowMessageBox(
                        window,
                        MainWindowBase.TranslateTextUI(GetWindow(), "main_msgDefaultRestored"),
                        MainWindowBase.TranslateTextUI(GetWindow(), "main_tsFactoryDefault"), 
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information
                    );
                }
                catch (Exception ex)
                {
                    Output.WriteError(true, ex.Message, ex.StackTrace);
                }
            }
        }

        // Display the user and all users datasets
        public void UpdateTransformersList(bool onlyAllUsers)
        {
            // Rebuilds the saved list from scratch. The common folder is scanned first and the
            // per-user folder second, so user datasets come after the shared ones. The wait cursor
            // covers the scan.
            MainWindowBase window = GetWindow();

            window.Cursor = Cursors.WaitCursor;

            window.lvSaved.Items.Clear();

            /* Common path for all users */

            string folder = Properties.Settings.Default.DirCommonSettings;

            UpdateTransformersList(folder, false);

            /* AppData folder path for specific user */

            folder = Properties.Settings.Default.DirSettings;

            UpdateTransformersList(folder, true);

            window.Cursor = Cursors.Default;
        }

        public T GetDatasetById<T>(string datasetId, string settingsPath)
        {
            // Looks up a dataset by id in settingsPath, then falls back to the lookup without a
            // path when the first attempt throws or yields null. The null fallback applies only
            // when T is a reference or nullable type, because for other types default(T) is never
            // null.
            T obj = default(T);

            // remove the last ¤ character if exists
            datasetId = datasetId.TrimEnd('¤').TrimEnd();

            try
            {
                obj = Serialization.GetSettingFromFile<T>(datasetId, settingsPath);
            }
            catch (Exception ex)
            {
                Output.WriteError(true, ex.Message, ex.StackTrace);
            }

            return (obj == null) ? Serialization.GetSettingFromFile<T>(datasetId) : obj;
        }

        public T GetDatasetById<T>(string datasetId)
        {
            // The one-argument form always starts in the common settings folder.
            string folder = Properties.Settings.Default.DirCommonSettings;

            return GetDatasetById<T>(datasetId, folder);
        }

        public Boolean SaveDataset(TransformerSettings settings, ref string name, Boolean askReplace, out string filename)
        {
            // Writes settings to "<DirSettings>/<name>.glt" and returns true on success. On
            // return, name holds the name used and filename holds that path. A null name makes the
            // method prompt for one. Each "continue" repeats the whole sequence: prompt if needed,
            // remove the old dataset, confirm replacement, then write. Any cancel returns false.
            MainWindowBase window = GetWindow();

            if (settings == null)
            {
                filename = null;
                return false;
            }

            filename = null;

            while (true)
            {
                if (name == null)
                {
                    InputBox input = new InputBox(
                        MainWindowBase.TranslateTextUI(GetWindow(), "inpu_btnOk"),
                        MainWindowBase.TranslateTextUI(GetWindow(), "inpu_btnCancel")
                    );
                    if (input.ShowDialog(
                            MainWindowBase.TranslateTextUI(GetWindow(), "main_msgDatasetSave").Replace("\\n", "\n"),
                            MainWindowBase.TranslateTextUI(GetWindow(), "main_msgDatasetSaveTitle")
                    ) == DialogResult.OK)
                    {
                        // Invalid file-name characters are removed from the typed text, so it can
                        // be used directly as the file name.
                        name = Serialization.RemoveInvalidFileNameChars(input.InputText);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // A name that is passed in is not prompted for. It only loses the trailing
                    // marker, as in GetDatasetById.
                    name = name.TrimEnd('¤').TrimEnd();
                }

                /* 
                 * New settings name != actual settings name
                 */
                if (settings.GetDatasetName() != null && settings.GetDatasetName().CompareTo(name) != 0)
                {
                    // The settings still carry a different name, so the dataset stored under that
                    // name is removed without asking. The lookup that follows checks whether it is
                    // really gone before the new file is written.
                    RemoveDataset(settings.GetDatasetName(), false);

                    // delete old dataset before saving a dataset with new name
                    if (this.GetDatasetById(settings.GetDatasetName()) != null)
                    {
                        var dialogResult = Output.ShowMessageBox(
                            window,
                            MainWindowBase.TranslateTextUI(GetWindow(), "main_msgDatasetDeleteError").Replace("{DIR}", Properties.Settings.Default.DirSettings).Replace("\\n", "\n"), 
                            MainWindowBase.TranslateTextUI(GetWindow(), "main_msgDatasetDeleteTitle"),
                            MessageBoxButtons.AbortRetryIgnore,
                            MessageBoxIcon.Exclamation,
                            MessageBoxDefaultButton.Button1
                        );

                        // Retry repeats the removal with the current name. Abort cancels the save.
                        // Ignore falls through and saves anyway, leaving the old dataset in place.
                        if (dialogResult == DialogResult.Retry)
                        {
                            continue;
                        }
                        else if (dialogResult == DialogResult.Abort)
                        {
                            return false;
                        }
                    }
                }

                // For example, the name "Road" gives "<DirSettings>/Road.glt". The file is always
                // written to the per-user folder, even when the name already exists only in the
                // common folder.
                filename = Properties.Settings.Default.DirSettings + Path.DirectorySeparatorChar + name + ".glt";
                if (askReplace)
                {
                    string settingsCommonFolder = Properties.Settings.Default.DirCommonSettings;

                    // A replacement prompt appears when the name exists in either folder. Any
                    // answer other than Yes, including Cancel, abandons the save.
                    if (File.Exists(filename) || File.Exists(settingsCommonFolder + Path.DirectorySeparatorChar + name + ".glt"))
                    {
                        if (Output.ShowMessageBox(
                                window,
                                MainWindowBase.TranslateTextUI(GetWindow(), "main_msgDatasetSaveReplace").Replace("\\n", "\n").Replace("{NAME}", name), 
                                MainWindowBase.TranslateTextUI(GetWindow(), "main_msgDatasetSaveTitle"), 
                                MessageBoxButtons.YesNoCancel, 
                                MessageBoxIcon.Exclamation,
                                MessageBoxDefaultButton.Button1
                            ) != DialogResult.Yes)
                        {
                            return false;
                        }
                    }
                }
                // The settings take the final name before writing, so the stored file carries the
                // name it is saved under.
                settings.SetDatasetName(name);

                try
                {
                    SetSettingToFile(filename, settings);
                }
                catch (Exception)
                {
                    // try to save to specific application folder
                    string appFolder = Transformer.GetLocalAppSettingsPathTransformers();
                    // The fallback folder is tried only when DirSettings does not contain the
                    // user's ApplicationData path. The comparison ignores case. When DirSettings
                    // already points there, the error prompt follows at once.
                    if(Properties.Settings.Default.DirSettings.ToLowerInvariant().
                        IndexOf(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).ToLowerInvariant()) == -1)
                    {
                        try
                        {
                            SetSettingToFile(filename, settings, appFolder);
                            // On this path the method returns true while filename still holds the
                            // path under DirSettings, not the fallback folder.
                            return true;
                        }
                        catch (Exception ex)
                        {
                            Output.WriteError(true, ex.Message, ex.StackTrace);
                        }
                    }

                    if (Output.ShowMessageBox(
                            window,
                            MainWindowBase.TranslateTextUI(GetWindow(), "main_msgDatasetSaveError").Replace("{DIR}", Properties.Settings.Default.DirSettings).Replace("\\n", "\n"), 
                            MainWindowBase.TranslateTextUI(GetWindow(), "main_msgDatasetSaveTitle"), 
                            MessageBoxButtons.RetryCancel, 
                            MessageBoxIcon.Exclamation,
                            MessageBoxDefaultButton.Button1
                        ) == DialogResult.Retry)
                    {
                        // Clearing the name makes the next pass prompt for a new one, so the user
                        // can retry with a different name.
                        name = null;
                        continue;
                    }
                    else
                    {
                        return false;
                    }
                }

                break;
            }
            return true;
        }

        public void SaveDataset(TransformerSettings settings, bool askReplace)
        {
            // Saves settings under the name it already carries, and treats a blank or
            // whitespace-only name as nothing to do. originalName is the name of the settings
            // currently in the window, read before saving. After a successful save, the list is
            // rebuilt and the item with the new name is selected.
            MainWindowBase window = GetWindow();

            String originalName = GetSettings().GetDatasetName();
            String newName = settings.GetDatasetName();
            string filename;

            if(newName.Trim().Length == 0)
            {
                return;
            }

            // A replacement prompt is forced when askReplace is true. Otherwise it appears only
            // for a rename. For example, original "A" and new "B" ask before overwriting "B",
            // while "A" saved again as "A" overwrites silently.
            if (SaveDataset(settings, ref newName, (askReplace != false) ? askReplace : ((originalName != null) && (settings != null) && (originalName.CompareTo(settings.GetDatasetName()) != 0)), out filename))
            {
                // remove old dataset save with original name because users can change dataset name in GUI
                if (settings != null && originalName != null && originalName.CompareTo(settings.GetDatasetName()) != 0)
                {
                    // After a rename, the file under the old name is deleted without asking, so
                    // the dataset is not listed twice.
                    RemoveDataset(originalName, false);
                }

                /* Display the user and all users datasets */
                UpdateTransformersList(false);

                for (int i = 0; i < window.lvSaved.Items.Count; i++)
                {
                    // This compares with the name as SaveDataset left it in newName, so a name
                    // that lost its trailing marker is still found.
                    if (window.lvSaved.Items[i].Text.CompareTo(newName) == 0)
                    {
                        window.lvSaved.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }

        public void SaveDataset(TransformerSettings settings)
        {
            // A plain save never forces the replacement prompt. SaveDataset(settings, bool) still
            // asks when the dataset was renamed.
            SaveDataset(settings, false);
        }

        public void RemoveDataset(String name, Boolean askConfirm)
        {
            // Deletes "<name>.glt" from the user folder, or failing that from the common folder,
            // then rebuilds the saved list. The trailing marker is removed first so a list caption
            // with the marker still maps to the file name.
            name = name.TrimEnd('¤').TrimEnd();

            MainWindowBase window = GetWindow();

            // This confirmation is shown only when askConfirm is true. The default button is No.
            if (askConfirm && Output.ShowMessageBox(
                    window,
                    MainWindowBase.TranslateTextUI(GetWindow(), "main_msgDatasetDelete").Replace("\\n", "\n").Replace("{NAME}", name), 
                    MainWindowBase.TranslateTextUI(GetWindow(), "main_msgDatasetDeleteTitle"), 
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Exclamation, 
                    MessageBoxDefaultButton.Button2) == DialogResult.No
            )
            {
                return;
            }

            string folder = Properties.Settings.Default.DirSettings;
            string filename = folder + Path.DirectorySeparatorChar + name + ".glt"; // extension is mandatory!!

            /* 
             * if the dataset doesn't exist in the user folder,
             * ask for deleting it in the common settings folder
             */
            if (!File.Exists(filename))
            {
                string settingsCommonFolder = Properties.Settings.Default.DirCommonSettings;
                filename = settingsCommonFolder + Path.DirectorySeparatorChar + name + ".glt"; // extension is mandatory!!

                // Deleting a shared dataset always needs a Yes to this prompt, even when
                // askConfirm is false, because the file affects every user.
                if (File.Exists(filename) &&
                    Output.ShowMessageBox(
                        window,
                        MainWindowBase.TranslateTextUI(GetWindow(), "main_msgDatasetDeleteAllUsers").Replace("\\n", "\n"), 
                        MainWindowBase.TranslateTextUI(GetWindow(), "main_msgDatasetDeleteTitle"), 
                        MessageBoxButtons.YesNo, 
                        MessageBoxIcon.Exclamation, 
                        MessageBoxDefaultButton.Button2
                    ) != DialogResult.Yes
                )
                {
                    return;
                }
            }

            // Delete dataset
            try
            {
                // If neither file exists, filename holds the common path here, the user path is
                // checked again, and the exception sends control to the catch below.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                else
                {
                    folder = Properties.Settings.Default.DirSettings;
                    filename = folder + Path.DirectorySeparatorChar + name + ".glt";

                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }
                    else
                    {
                        throw new TransformerError.TransformException(this, "Specified dataset not found!");
                    }
                }

                UpdateTransformersList(true);
            }
            catch (Exception)
            {
                // Failures are reported only in confirm mode. The silent calls from the save
                // methods swallow them.
                if(askConfirm)
                {
                    Output.ShowMessageBox(
                        window,
                        MainWindowBase.TranslateTextUI(GetWindow(), "main_msgDatasetDeleteError").Replace("{DIR}", Properties.Settings.Default.DirSettings).Replace("\\n", "\n"), 
                        MainWindowBase.TranslateTextUI(GetWindow(), "main_msgDatasetSaveTitle"), 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Exclamation
                    );
                }
            }
        }

        public TransformerSettings SetProjectSettings(ref bool useSavedDataset, TransformerSettings settings,
            TransformerSettings profileSettings)
        {
            // Asks whether to use the profile dataset that differs from settings, and returns the
            // settings to continue with. Yes returns profileSettings and sets useSavedDataset to
            // true. No keeps the given settings and sets it to false. Cancel closes the window and
            // returns null, which callers need to check. No is the default button.
            MainWindowBase window = GetWindow();

            switch (
                Output.ShowMessageBox(
                    window,
                    MainWindowBase.TranslateTextUI(GetWindow(), "main_msgDatasetDifference").Replace("{NAME}", settings.GetDatasetName()).Replace("\\n", "\n"),
                    MainWindowBase.TranslateTextUI(GetWindow(), "main_radSaved").TrimEnd(':'), 
                    MessageBoxButtons.YesNoCancel, 
                    MessageBoxIcon.Exclamation, 
                    MessageBoxDefaultButton.Button2
                )
            )
            {
                case DialogResult.Yes:
                    settings = profileSettings;
                    useSavedDataset = true;
                    break;
                case DialogResult.No:
                    useSavedDataset = false;
                    break;
                case DialogResult.Cancel:
                    window.Close();
                    settings = null;
                    break;
            }

            return settings;
        }

        public void SelectDatasetInListView(bool useSavedDataset, TransformerSettings settings)
        {
            // When useSavedDataset is true, the method switches to saved mode and selects the
            // first item whose caption matches the dataset name, ignoring case. The item is also
            // scrolled into view. With no match, nothing stays selected.
            if (useSavedDataset)
            {
                MainWindowBase window = GetWindow();

                window.radSaved.Checked = true;
                window.lvSaved.SelectedItems.Clear();
                for (var i = 0; i < window.lvSaved.Items.Count; ++i)
                {
                    if (window.lvSaved.Items[i].Text.ToUpperInvariant() == settings.GetDatasetName().ToUpperInvariant())
                    {
                        window.lvSaved.Items[i].Selected = true;
                        window.lvSaved.Items[i].EnsureVisible();
                        break;
                    }
                }
            }
        }

        public virtual void SetFilesInListView(String[] files, String[] preselectedFiles)
        {
            // Replaces the files list with one item per path. The full path is stored as the
            // item's Name, which serves as the key for Items[string] lookups and for MergeFiles. A
            // file found on disk shows its file name and folder. A file not found shows the raw
            // string and a translated "not saved" label.
            MainWindowBase window = GetWindow();

            window.lvFiles.Items.Clear();
            if (files != null && files.Length > 0)
            {
                foreach (var file in files)
                {
                    var fileItem = new ListViewItem();
                    fileItem.Name = file;
                    if (File.Exists(file))
                    {
                        fileItem.Text = Path.GetFileName(file);
                        fileItem.SubItems.Add(Path.GetDirectoryName(file));
                    }
                    else
                    {
                        fileItem.Text = file;
                        fileItem.SubItems.Add(MainWindowBase.TranslateTextUI(GetWindow(), "main_lvFiles_notSaved"));
                    }
                    window.lvFiles.Items.Add(fileItem);
                }

                if (preselectedFiles != null)
                {
                    foreach (var preselectedFile in preselectedFiles)
                    {
                        if (preselectedFile != null)
                        {
                            // A preselected path is first matched by its full path. If that fails,
                            // its file name is joined with the folder of the first listed file.
                            // For example, with files[0] at "dir1/a.txt", a preselected
                            // "dir2/b.txt" is looked up as "dir1/b.txt".
                            var preselectedFileItem = window.lvFiles.Items[preselectedFile];
                            if (preselectedFileItem == null)
                            {
                                preselectedFileItem =
                                    window.lvFiles.Items[
                                        Path.Combine(Path.GetDirectoryName(files[0]), Path.GetFileName(preselectedFile))
                                    ];
                                // The files panel is expanded whenever the full-path match fails,
                                // even if the second lookup also finds nothing.
                                if (!IsFilesListVisible())
                                    picBtnFiles_Click(this, null);
                            }

                            if (preselectedFileItem != null)
                            {
                                preselectedFileItem.Checked = true;
                            }
                        }
                    }
                }
            }
        }

        public void MergeFiles(string[] inputFiles, string outputFile, int headerLinesToIgnore)
        {
            // File.Copy without an overwrite flag throws when outputFile already exists, and the
            // caller's catch then offers a retry. The first file is copied whole, headers
            // included.
            File.Copy(inputFiles[0], outputFile);

            for (int i = 1; i < inputFiles.Length; i++)
            {
                // Each later file is read with the system default encoding and appended with the
                // same encoding. Its first headerLinesToIgnore lines are dropped. For example,
                // with 2 header lines, a 5-line file adds 3 lines. A file with one line or none
                // adds nothing.
                string[] allLines = File.ReadAllLines(inputFiles[i], Encoding.Default);
                if (allLines != null && allLines.Length > 1)
                {
                    List<string> localLines = new List<string>(allLines);
                    for (int j = headerLinesToIgnore; j > 0; j--)
                    {
                        localLines.RemoveAt(0);
                    }
                    File.AppendAllLines(outputFile, localLines, Encoding.Default);
                }
            }
        }

        /// <summary>
        /// Swaps the object a with b.
        /// </summary>
        /// <typeparam name="T">The type of the object.</typeparam>
        /// <param name="a">A.</param>
        /// <param name="b">The b.</param>
        public static void swap<T>(ref T a, ref T b)
        {
            T c = a;
            a = b;
            b = c;
        }

        public static T ConvertObject<T>(object obj)
        {
            // Callers use this only after checking that T is exactly the target type. A value that
            // already has the requested type is handed back by Convert.ChangeType itself, so
            // changes made through the result affect the original control.
            return (T)Convert.ChangeType(obj, typeof(T));
        }

        public void FindElementInGrid<T>(GridBase grid, int[] columnToSearch, ref T component)
        {
            // Searches a grid for text typed by the user. The control that started the search,
            // either a Button or a ToolStripMenuItem, keeps the last search text in its Tag, which
            // pre-fills the next prompt. Its caption, without trailing dots, serves as the dialog
            // title. Any other component type returns without prompting.
            MainWindowBase window = GetWindow();

            InputBox input = new InputBox(
                MainWindowBase.TranslateTextUI(window, "inpu_btnOk"), 
                MainWindowBase.TranslateTextUI(window, "inpu_btnCancel"));

            string searchKey = "";
            object v = null;
            string txt = null;

            if (typeof(T) == typeof(Button))
            {
                var button = ConvertObject<Button>(component);
                v = button.Tag;
                txt = button.Text.TrimEnd('.');
            }
            else if (typeof(T) == typeof(ToolStripMenuItem))
            {
                var menuItem = ConvertObject<ToolStripMenuItem>(component);
                v = menuItem.Tag;
                txt = menuItem.Text.TrimEnd('.');
            }
            else
            {
                return;
            }

            if (v != null)
            {
                searchKey = v.ToString();
            }

            if (input.ShowDialog(
                    MainWindowBase.TranslateTextUI(window, "inpu_msgObjectFind"),
                    txt,
                    searchKey
                ) == DialogResult.OK)
            {
                string searchTag = input.InputText;

                if (typeof(T) == typeof(Button))
                {
                    var button = ConvertObject<Button>(component);
                    // Storing the new text back in the control's Tag before searching means a
                    // failed search still pre-fills the prompt next time.
                    button.Tag = searchTag;
                }
                else if (typeof(T) == typeof(ToolStripMenuItem))
                {
                    var menuItem = ConvertObject<ToolStripMenuItem>(component);
                    menuItem.Tag = searchTag;
                }

                // When the word is not found, the message is shown over the transformer's
                // parameter window, not over the main window.
                if (!SearchCell(grid, columnToSearch, searchTag))
                {
                    Output.ShowMessageBox(
                        window.GetTransformer().GetParamWindow(),
                        MainWindowBase.TranslateTextUI(window, "inpu_msgObjectNotFound").Replace("{NAME}", searchTag), 
                        txt,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information
                    );
                }
            }
        }

        public bool CheckFormInputs(MainWindowBase.CheckFormInputsType checkType)
        {
            // Validates the form before an action and returns whether it may go on. In saved mode
            // exactly one dataset must be selected. In temporary mode the GUI must yield settings.
            // For an execution outside batch mode, exactly one file must be checked, or the
            // checked files are merged into one first. Every failure shows a message and returns
            // false.
            MainWindowBase window = this.GetWindow();

            if (window.radSaved.Checked)
            {
                if (window.lvSaved.SelectedItems.Count != 1)
                {
                    Output.ShowMessageBox(
                        window,
                        MainWindowBase.TranslateTextUI(window, "main_msgInputDatasetSelError"), 
                        MainWindowBase.TranslateTextUI(window, "main_msgInputError").Replace("{NAME}", ToString()), 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Exclamation
                    );
                    return false;
                }
            }
            else if (window.GetSettingsFromGui() == null)
            {
                Output.ShowMessageBox(
                    window,
                    MainWindowBase.TranslateTextUI(window, "main_msgInputDatasetTempError"), 
                    MainWindowBase.TranslateTextUI(window, "main_msgInputError").Replace("{NAME}", ToString()), 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Exclamation
                );
                return false;
            }

            if (checkType == MainWindowBase.CheckFormInputsType.Execution && !this.GetBatchMode() && window.lvFiles.CheckedItems.Count == 0)
            {
                // A files group 16 pixels high or less counts as collapsed, so the panel is opened
                // before the error points at it.
                if (window.grpFiles.Height <= 16)
                    this.picBtnFiles_Click(this, null);

                Output.ShowMessageBox(
                    window,
                    MainWindowBase.TranslateTextUI(window, "main_msgInputFilesError"), 
                    MainWindowBase.TranslateTextUI(window, "main_msgInputError").Replace("{NAME}", ToString()), 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Exclamation
                );
                return false;
            }
            else if (checkType == MainWindowBase.CheckFormInputsType.Execution && !this.GetBatchMode() && window.lvFiles.CheckedItems.Count > 1)
            {
                if (window.grpFiles.Height <= 16)
                    this.picBtnFiles_Click(this, null);

                DialogResult dialogresult = Output.ShowMessageBox(
                    window,
                    MainWindowBase.TranslateTextUI(window, "main_msgInputFilesMerge").Replace("{NAME}", ToString()).Replace("\\n", "\n"), 
                    MainWindowBase.TranslateTextUI(window, "main_msgInputFilesSeveral"), 
                    MessageBoxButtons.OKCancel, 
                    MessageBoxIcon.Exclamation
                );

                if (dialogresult == DialogResult.OK)
                {
                    // The loop keeps offering the save dialog after merge errors until the merge
                    // succeeds, the user cancels the dialog, or the user cancels the error prompt.
                    while (true)
                    {
                        SaveFileDialog saveFileDlg = new SaveFileDialog();

                        try
                        {
                            // The dialog starts in the folder of the first checked file. A path
                            // that cannot be parsed is only logged, and the dialog opens in its
                            // default folder.
                            saveFileDlg.InitialDirectory = Path.GetDirectoryName(window.lvFiles.CheckedItems[0].Name);
                        }
                        catch (Exception e)
                        {
                            Output.WriteError(true, e.Message, e.StackTrace);
                        }

                        saveFileDlg.Title = MainWindowBase.TranslateTextUI(window, "main_msgSaveMergedFile");
                        saveFileDlg.Filter = MainWindowBase.TranslateTextUI(window, "main_msgSaveMergedFileFilter");
                        saveFileDlg.OverwritePrompt = true;

                        if (saveFileDlg.ShowDialog(window) != DialogResult.OK)
                        {
                            break;
                        }

                        try
                        {
                            // Checked items are gathered in list order using their full-path
                            // Names. The first one is copied whole and the others lose their
                            // header lines.
                            string[] checkedFilenames = new string[window.lvFiles.CheckedItems.Count];
                            for (int i = 0; i < checkedFilenames.Length; i++)
                            {
                                checkedFilenames[i] = window.lvFiles.CheckedItems[i].Name;
                            }

                            MergeFiles(checkedFilenames, saveFileDlg.FileName, GetNumberOfHeaderLinesToIgnoreInMeasureFiles());

                            List<String> measureFiles = new List<string>(GetMeasureFiles());
                            measureFiles.Add(saveFileDlg.FileName);

                            // Rebuilding the list clears the earlier check marks and checks only
                            // the merged file. GetSelectedFiles then returns just that file.
                            SetFilesInListView(measureFiles.ToArray(), new String[] { saveFileDlg.FileName });

                            return true;
                        }
                        catch (Exception)
                        {
                            if (Output.ShowMessageBox(
                                    window,
                                    MainWindowBase.TranslateTextUI(window, "main_msgInputFilesMergeError").Replace("\\n", "\n"), 
                                    MainWindowBase.TranslateTextUI(window, "main_msgInputFilesSeveral"), 
                                    MessageBoxButtons.RetryCancel, 
                                    MessageBoxIcon.Exclamation,
                                    MessageBoxDefaultButton.Button1
                                ) == DialogResult.Retry
                            )
                            {
                                continue;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }

                    // Reached when the save dialog is cancelled, so no merge happened.
                    return false;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Enables or disables all controls of the collection and their child controls
        /// </summary>
        /// <param name="ctls"></param>
        /// <param name="enable"></param>
        public static void EnableControls(Control.ControlCollection ctls, bool enable)
        {
            // Recursion reaches nested containers at any depth, so disabling a panel also sets
            // Enabled on every control inside it.
            foreach (Control ctl in ctls)
            {
                ctl.Enabled = enable;
                EnableControls(ctl.Controls, enable);
            }
        }

        public override Favorite[] GetFavorites()
        {
            // Returns only the stored favorites that the derived class accepts through
            // CheckFavoriteType. The order follows the hashtable's enumeration order. Null is
            // returned both when no favorites are loaded and when none pass the filter.
            if (_favorites != null)
            {
                List<Favorite> recentF = new List<Favorite>();

                foreach (DictionaryEntry favW in _favorites)
                {
                    if (CheckFavoriteType((Favorite)favW.Value))
                    {
                        recentF.Add((Favorite)favW.Value);
                    }
                }
                if (recentF.Count > 0)
                {
                    return recentF.ToArray();
                }
            }

            return null;
        }

        public void logFileWatcher_Changed(object source, FileSystemEventArgs e){
   
             // Reports progress from a watched log file. On each change, the whole file is read
             // and its last line is sent as the progress message. If reading throws an
             // IOException, this notification is dropped.
             string[] lines;
             try
             {
                 lines = File.ReadAllLines(e.FullPath);
             }
             catch (IOException)
             {
                 return;
             }

             // An empty file gives no line to report, so no progress event is raised.
             if (lines.Length == 0)
             {
                 return;
             }

             OnExecutionProgress(new TransformerProgressEventArgs(this, null, lines [lines.Length - 1], 10, -1L));

        }

        public static string HtmlEncode(string text)
        {
            // Null yields an empty string, so callers can encode optional text without a check.
            if (text == null)
            {
                return "";
            }

            // After HTML encoding, every character above 127 becomes a numeric entity. For
            // example, "é" becomes "&#233;" and the output is pure ASCII. Characters outside the
            // BMP are written as two surrogate entities.
            char[] chars = HttpUtility.HtmlEncode(text).ToCharArray();

            // The capacity is the input length plus ten percent. Entities make the output longer,
            // and the builder grows beyond this when needed.
            StringBuilder result = new StringBuilder(text.Length + (int)(text.Length * 0.1));

            foreach (char c in chars)
            {
                int value = Convert.ToInt32(c);

                if (value > 127)
                {
                    result.AppendFormat("&#{0};", value);
                }
                else
                {
                    // Characters up to 127 are copied as HttpUtility produced them, so "x<y" still
                    // comes out as "x&lt;y".
                    result.Append(c);
                }
            }

            return result.ToString();
        }

        // HELPER

        private void UpdateTransformersList(string transformersPath, bool checkFileNameWithoutExt)
        {
            // A missing folder adds nothing. Only top-level "*.glt" files are read, and an error
            // on one file is logged without stopping the others.
            if (Directory.Exists(transformersPath))
            {
                foreach (var file in Directory.GetFiles(transformersPath, "*.glt", SearchOption.TopDirectoryOnly))
                {
                    try
                    {
                        SetTransformersList(file, checkFileNameWithoutExt);
                    }
                    catch(Exception ex)
                    {
                        Output.WriteError(true, ex.Message, ex.StackTrace);
                    }
                }
            }
        }

        private bool SearchCell(GridBase grid, int[] columnToSearch, string valueToFind)
        {
            // Returns true when a matching cell was found and focused. Null or empty
            // columnToSearch returns false. Any exception while searching is logged, and the
            // result found so far is returned.
            bool wasFound = false;

            int firstRow = 0;
            int lastRow = 0;
            int firstCol = 0;
            int lastCol = 0;

            // see first selected row in GUI to start searching
            Position startSearchPosition = (grid.GetVerticesOfSelectionRegion() != null) ?
                grid.GetVerticesOfSelectionRegion()[0] : new Position(0, 0);

            // The search starts below the first selected row so that repeated searches move down the
            // grid. It never starts inside the fixed header rows.
            firstRow = (startSearchPosition.Row >= grid.FixedRows) ? startSearchPosition.Row + 1 : grid.FixedRows;
            lastRow = grid.RowsCount - 1;

            try
            {
                if (columnToSearch == null || columnToSearch.Length == 0)
                {
                    return wasFound;
                }

                if (columnToSearch.Length > 1)
                {
                    while (true)
                    {
                        // With two entries, the columns form an inclusive range. A negative start
                        // becomes the first non-fixed column, and an end past the grid is clipped
                        // to the last column. For example, {2, 9} on a 5-column grid searches
                        // columns 2 to 4.
                        firstCol = (columnToSearch[0] >= 0) ? columnToSearch[0] : grid.FixedColumns;
                        lastCol = (columnToSearch[1] <= grid.Columns.Count - 1) ? columnToSearch[1] : grid.Columns.Count - 1;

                        // A second pass from the fixed rows runs only when the first pass finds
                        // nothing, so a hit in the first pass keeps the focus.
                        wasFound = SearchElement(grid, firstRow, lastRow, firstCol, lastCol, valueToFind);

                        // search in the first lines too
                        if (wasFound || firstRow <= grid.FixedRows)
                        {
                            // The loop runs at most twice. For example, with one fixed row and the
                            // selection on row 5, rows 6 to the end are searched first, then rows
                            // 1 to the end. A selection inside the fixed rows starts at row 1 and
                            // gets one pass only.
                            break;
                        }
                        else
                        {
                            firstRow = grid.FixedRows;
                        }
                    }
                }
                else
                {
                    while (true)
                    {
                        firstCol = (columnToSearch[0] >= 0) ? columnToSearch[0] : grid.FixedColumns;
                        // With a single entry, only that column is searched. An index past the
                        // grid is clipped to the last column.
                        lastCol = (columnToSearch[0] <= grid.Columns.Count - 1) ? columnToSearch[0] : grid.Columns.Count - 1;

                        wasFound = SearchElement(grid, firstRow, lastRow, firstCol, lastCol, valueToFind);

                        // search in the first lines too
                        if (wasFound || firstRow <= grid.FixedRows)
                        {
                            break;
                        }
                        else
                        {
                            firstRow = grid.FixedRows;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Output.WriteError(true, ex.Message, ex.StackTrace);
            }

            return wasFound;
        }

        private bool SearchElement(GridBase grid, int firstRow, int lastRow, int firstCol, int lastCol, string valueToFind)
        {
            // Scans row by row, and within a row from left to right, stopping at the first match.
            // Cells or values that are null are skipped.
            for (int row = firstRow; row <= lastRow; row++)
            {
                for (int col = firstCol; col <= lastCol; col++)
                {
                    if (grid[row, col] != null &&
                        grid[row, col].Value != null)
                    {
                        string value = grid[row, col].Value.ToString();
                        string searchKey = valueToFind;

                        // word boundary match
                        searchKey = @"\b" + Regex.Escape(searchKey) + @"\b";

                        RegexOptions options = RegexOptions.None;
                        options = RegexOptions.IgnoreCase;
                        if (Regex.IsMatch(value, searchKey, options))
                        {
                            // it depends where to scroll down to get quick focus
                            if (col < grid.FixedColumns)
                            {
                                // A match in a fixed column, such as a row header, clears the old
                                // selection and selects the whole row. A match in a data cell only
                                // moves the focus.
                                grid.Selection.ResetSelection(false);
                                grid.Selection.Focus(new Position(row, col), true);
                                grid.Selection.SelectRow(row, true); // select the whole row
                            }
                            else
                            {
                                grid.Selection.Focus(new Position(row, col), true);
                            }

                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The field is static, so it is shared by all instances. The constructor overwrites it,
        /// and the parameterless constructor reads it before that happens, starting from true.
        /// </summary>
        private static bool _debug = true;
    }
}
