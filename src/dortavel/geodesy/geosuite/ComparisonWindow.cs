/*
 * Lets the user pick which open coordinate files to compare, in what order and with which options,
 * and then passes the chosen pairs to the parent MainForm. Each time the window is activated it
 * rebuilds its checkable file list from the parent's open files. Checking, moving and toggling
 * rows renumber the checked rows, and that order sets which file is the reference. A user close
 * only hides the window, so the list order, check states and settings are still there when it is
 * shown again. On Execute, CheckFormInputs validates the input, btnOk_Click builds the pair array
 * and calls ExecuteFileComparison, and the window size is stored in the application settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using dortavel.geodesy.fileeditor;
using dortavel.geodesy.geosuite.Properties;

namespace dortavel.geodesy.geosuite
{
    /// <summary>
    /// Class for the window allowing to set the parameters for the files comparison.
    /// </summary>
    public partial class ComparisonWindow : Form
    {
        /// <summary>
        /// Parent form().
        /// </summary>
        MainForm _parent;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">Parent form().</param>
        public ComparisonWindow(MainForm parent)
        {
            // The designer controls must exist before anything else runs; _parent is read only by
            // the event handlers, and a null parent makes ComparisonWindow_Activated do nothing.
            InitializeComponent();
            _parent = parent;
        }

        /// <summary>
        /// Sets the list of opened files.
        /// </summary>
        /// <param name="files">List of opened files.</param>
        /// <param name="preselectedFiles">Array containing the files that need to be preselected.</param>
        private void SetFiles(string[] files, string[] preselectedFiles)
        {
            // Preselection is applied only when the list starts empty, so later activations keep
            // the check states the user has set.
            bool firstTime = (lvFiles.Items.Count == 0);
            
            if (files != null)
            {
                foreach (string file in files)
                {
                    // Rows are keyed by the full file name held in ListViewItem.Name, so a name
                    // already listed is skipped and keeps its position, check state and number.
                    if (lvFiles.Items.IndexOfKey(file) == -1)
                    {
                        // New File -> adding a new row
                        ListViewItem lvItem = new ListViewItem("");
                        lvItem.Name = file;
                        // A name with no file on disk is shown as the file name plus the localized
                        // "not saved" text in the folder column, instead of splitting it into name
                        // and directory.
                        if (System.IO.File.Exists(file))
                        {
                            lvItem.SubItems.Add(System.IO.Path.GetFileName(file));
                            lvItem.SubItems.Add(System.IO.Path.GetDirectoryName(file));
                        }
                        else
                        {
                            lvItem.SubItems.Add(file);
                            lvItem.SubItems.Add(Program.LangResx.GetString("comp_lvFiles_notSaved", Program.Options.LangCulture));
                        }

                        lvFiles.Items.Add(lvItem);
                    }
                }

                if (firstTime)
                {
                    // Items[key] returns null when no row has that name, so a preselected file
                    // that was not added to the list is ignored.
                    foreach (string file in preselectedFiles)
                    {
                        ListViewItem lvItem = lvFiles.Items[file];
                        if (lvItem != null)
                        {
                            lvItem.Checked = true;
                        }
                    }
                }
                else
                {
                    // Walks backwards so RemoveAt does not shift the indices still to be visited;
                    // a row whose name is no longer in the files list is removed.
                    for (int i = lvFiles.Items.Count - 1; i >= 0; i--)
                    {
                        if (!System.Linq.Enumerable.Contains(files, lvFiles.Items[i].Name))
                        {
                            // File does not exist -> delete
                            lvFiles.Items.RemoveAt(i);
                        }
                    }
                }
                
                // Renumbers after any additions or removals so the numbers stay consecutive.
                SetFileNumbers();
            }
        }

        /// <summary>
        /// Set the file numbers (number of the order in which the files are checked).
        /// </summary>
        private void SetFileNumbers()
        {
            // Numbers only the checked rows, in display order; for example checked, unchecked,
            // checked gives "1.", "" and "2.". This is the same order btnOk_Click uses to build
            // the comparison pairs.
            int cnt = 1;
            for (int i = 0; i < lvFiles.Items.Count; i++)
            {
                if (lvFiles.Items[i].Checked)
                {
                    // File is checked -> show order number
                    lvFiles.Items[i].Text = cnt.ToString() + ".";
                    cnt++;
                }
                else
                {
                    // File is not checked -> no number
                    lvFiles.Items[i].Text = "";
                }
            }
        }

        /// <summary>
        /// Sets the given files as selected.
        /// </summary>
        /// <param name="selectedFiles">Files to check.</param>
        internal void SetSelectedFile(string[] selectedFiles)
        {
            // Checks exactly the given names and unchecks every other row, so an earlier selection
            // is replaced rather than added to.
            for (int i = 0; i < lvFiles.Items.Count; i++)
            {
                if (System.Linq.Enumerable.Contains(selectedFiles, lvFiles.Items[i].Name))
                {
                    // Corresponding file -> check it
                    lvFiles.Items[i].Checked = true;
                }
                else
                {
                    // Another file -> uncheck it
                    lvFiles.Items[i].Checked = false;
                }
            }
            
            // Each Checked change already raises lvFiles_ItemChecked, but this call also renumbers
            // when no state changed.
            SetFileNumbers();
        }

        #region Events
        
        /// <summary>
        /// Fired when the form gets focus.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event attributes.</param>
        private void ComparisonWindow_Activated(object sender, EventArgs e)
        {
            // Without a parent there is no file source, so the list is left unchanged.
            if (_parent != null)
            {
                List<string> lstFiles = new List<string>();
                foreach (FileWindow fileWindow in _parent.GetOpenedGridFiles())
                {
                    if (!fileWindow.IsDisposed)
                    {
                        // Only coordinate files from the parent's open grid files are offered;
                        // disposed windows are skipped.
                        if (fileWindow.FileType == FileType.Coordinates)
                        {
                            lstFiles.Add(fileWindow.ToString());
                        }
                    }
                }

                string[] preselectedFiles = new string[] { };

                // The active file is moved to the front of the list, or added there if missing,
                // whether or not it passed the coordinate filter above. This affects only rows
                // that are new; rows already listed keep their positions.
                string activeFilename = _parent.GetActiveFilename();
                if (activeFilename != null)
                {
                    // Put active file on 1st position
                    lstFiles.Remove(activeFilename);
                    lstFiles.Insert(0, activeFilename);
                    preselectedFiles = new string[] { activeFilename };
                }

                // When a file window is active, this preselection replaces the single-file one
                // above with every open file of the same type. Any exception is swallowed, and the
                // earlier preselection then stands.
                if (_parent.GetActiveFileWindow() != null)
                {
                    // If a grid file is active, set all files of the same type as checked:
                    try
                    {
                        FileWindow[] selectedFileWindows = _parent.GetOpenedFiles(_parent.GetActiveFileWindow().FileType);
                        preselectedFiles = new string[selectedFileWindows.Length];
                        for (int i = 0; i < selectedFileWindows.Length; i++)
                        {
                            preselectedFiles[i] = selectedFileWindows[i].Filename;
                        }
                    }
                    catch (Exception)
                    {
                        // No open files of that type.
                    }
                }

                // SetFiles applies the preselection only if the list was empty before this call.
                SetFiles(lstFiles.ToArray(), preselectedFiles);
            }
        }

        /// <summary>
        /// Fired when the form gets loaded.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event attributes.</param>
        private void ComparisonWindow_Load(object sender, EventArgs e)
        {
            // Update UI on load
            MainForm.UpdateUI(this);
            // Choosing index 0 (coordinates) raises cboType_SelectedIndexChanged, which sets the
            // Enabled state of the offset controls from the type; both combo boxes start on their
            // first entry, so CheckFormInputs does not fail on a missing selection.
            cboType.SelectedIndex = 0;
            cboMode.SelectedIndex = 0;

            // Restore last window size
            if (Settings.Default.ComparisonWindowSize.Height > 0 && Settings.Default.ComparisonWindowSize.Width > 0)
            {
                // An empty stored size (0 by 0) fails the test above, so the designer size is kept
                // until a size has been saved.
                this.Size = Settings.Default.ComparisonWindowSize;
            }

        }

        /// <summary>
        /// Fired when the form is closing.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event attributes.</param>
        private void ComparisonWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Save last window size to settings
            Properties.Settings.Default.ComparisonWindowSize = this.Size;
            // The size is written on every closing attempt, including the ones that end up only
            // hiding the window.
            Properties.Settings.Default.Save();

            // A user close is cancelled and turned into Hide so this instance and its state can be
            // reused; other close reasons, such as application exit, let the form close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        /// <summary>
        /// Fired when the selction is changed in the file list.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event attributes.</param>
        private void lvFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Up is possible when more than one row is selected or the single selected row is not
            // the first one; for example, one selection at index 0 disables it.
            btnMoveUp.Enabled = (lvFiles.SelectedIndices.Count > 0 && (lvFiles.SelectedIndices.Count > 1 || lvFiles.SelectedIndices[0] > 0));
            // Down follows the same rule at the bottom; with 3 rows, a single selection at index 2
            // disables it.
            btnMoveDown.Enabled = (lvFiles.SelectedIndices.Count > 0 && (lvFiles.SelectedIndices.Count > 1 || lvFiles.SelectedIndices[0] < lvFiles.Items.Count - 1));
        }

        /// <summary>
        /// Fired when a file is checked in the file list.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event attributes.</param>
        private void lvFiles_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Keeps the order numbers in step with every check change, including changes made in
            // code while rows are moved or toggled.
            SetFileNumbers();
        }

        /// <summary>
        /// Fired when up button is clicked.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event attributes.</param>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            // Collects the new positions of moved rows so the selection can follow them after the
            // swaps.
            List<int> selectionIndexes = new List<int>();
            // Selected indices are visited in ascending order, so a block such as rows 2 and 3
            // moves up as a whole: 2 swaps with 1, then 3 swaps with 2. A selected row at index 0
            // is left in place.
            for (int i = 0; i < lvFiles.SelectedIndices.Count; i++)
            {
                int index = lvFiles.SelectedIndices[i];
                if (index > 0)
                {
                    // Rows are moved by swapping their contents, not the ListViewItem objects:
                    // check state, Name key and the three column texts. Column 0 holds the order
                    // number, which SetFileNumbers then rewrites.
                    bool bakChecked = lvFiles.Items[index].Checked;
                    string bakName = lvFiles.Items[index].Name;
                    string bakText = lvFiles.Items[index].SubItems[0].Text;
                    string bakFolder = lvFiles.Items[index].SubItems[1].Text;
                    bool beforeChecked = lvFiles.Items[index - 1].Checked;
                    string beforeName = lvFiles.Items[index - 1].Name;
                    string beforeText = lvFiles.Items[index - 1].SubItems[0].Text;
                    string beforeFolder = lvFiles.Items[index - 1].SubItems[1].Text;
                    string bakDir = lvFiles.Items[index].SubItems[2].Text;
                    string beforeDir = lvFiles.Items[index - 1].SubItems[2].Text;
                    lvFiles.Items[index].Checked = beforeChecked;
                    lvFiles.Items[index].Name = beforeName;
                    lvFiles.Items[index].SubItems[0].Text = beforeText;
                    lvFiles.Items[index].SubItems[1].Text = beforeFolder;
                    lvFiles.Items[index - 1].Checked = bakChecked;
                    lvFiles.Items[index - 1].Name = bakName;
                    lvFiles.Items[index - 1].SubItems[0].Text = bakText;
                    lvFiles.Items[index - 1].SubItems[1].Text = bakFolder;
                    lvFiles.Items[index].SubItems[2].Text = beforeDir;
                    lvFiles.Items[index - 1].SubItems[2].Text = bakDir;
                    selectionIndexes.Add(index - 1);
                }
            }

            // Numbering is recomputed after all swaps, because the check states have moved with
            // the rows.
            SetFileNumbers();
            for (int i = 0; i < lvFiles.Items.Count; i++)
            {
                // Selects exactly the rows that were moved, at their new positions; rows that
                // could not move lose their selection.
                lvFiles.Items[i].Selected = selectionIndexes.Contains(i);
            }
            // Focus returns to the list so the selection stays visible and the buttons can be
            // pressed again.
            lvFiles.Focus();
        }

        /// <summary>
        /// Fired when down button is clicked.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event attributes.</param>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            List<int> selectionIndexes = new List<int>();
            // Selected indices are visited in descending order so a block moves down together; for
            // example rows 1 and 2 of 4: 2 swaps with 3, then 1 swaps with 2. A selected last row
            // is left in place.
            for (int i = lvFiles.SelectedIndices.Count - 1; i >= 0; i--)
            {
                int index = lvFiles.SelectedIndices[i];
                if (index < lvFiles.Items.Count - 1)
                {
                    // Same content swap as btnMoveUp_Click, but with the following row.
                    bool bakChecked = lvFiles.Items[index].Checked;
                    string bakName = lvFiles.Items[index].Name;
                    string bakText = lvFiles.Items[index].SubItems[0].Text;
                    string bakFolder = lvFiles.Items[index].SubItems[1].Text;
                    bool afterChecked = lvFiles.Items[index + 1].Checked;
                    string afterName = lvFiles.Items[index + 1].Name;
                    string afterText = lvFiles.Items[index + 1].SubItems[0].Text;
                    string afterFolder = lvFiles.Items[index + 1].SubItems[1].Text;
                    string bakDir = lvFiles.Items[index].SubItems[2].Text;
                    string afterDir = lvFiles.Items[index + 1].SubItems[2].Text;
                    lvFiles.Items[index].Checked = afterChecked;
                    lvFiles.Items[index].Name = afterName;
                    lvFiles.Items[index].SubItems[0].Text = afterText;
                    lvFiles.Items[index].SubItems[1].Text = afterFolder;
                    lvFiles.Items[index + 1].Checked = bakChecked;
                    lvFiles.Items[index + 1].Name = bakName;
                    lvFiles.Items[index + 1].SubItems[0].Text = bakText;
                    lvFiles.Items[index + 1].SubItems[1].Text = bakFolder;
                    lvFiles.Items[index].SubItems[2].Text = afterDir;
                    lvFiles.Items[index + 1].SubItems[2].Text = bakDir;
                    selectionIndexes.Add(index + 1);
                }
            }

            // Renumbers and then reselects the moved rows, as in btnMoveUp_Click.
            SetFileNumbers();
            for (int i = 0; i < lvFiles.Items.Count; i++)
            {
                lvFiles.Items[i].Selected = selectionIndexes.Contains(i);
            }
            lvFiles.Focus();
        }

        /// <summary>
        /// Fired when cancel button is clicked.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event attributes.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only hides the window; no comparison is started and the list state is kept.
            this.Hide();
        }

        /// <summary>
        /// Fired when offset checkbox is checked or unchecked.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event attributes.</param>
        private void chkOffset_CheckedChanged(object sender, EventArgs e)
        {
            // The three offset labels and text boxes follow the check box state.
            bool isChecked = chkOffset.Checked;
            lblOffsetE.Enabled = isChecked;
            lblOffsetN.Enabled = isChecked;
            lblOffsetH.Enabled = isChecked;
            txtOffsetE.Enabled = isChecked;
            txtOffsetN.Enabled = isChecked;
            txtOffsetH.Enabled = isChecked;
        }

        /// <summary>
        /// Fired when the OK button is clicked.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event attributes.</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // btnOk_Click runs only after CheckFormInputs has passed, so there are at least two
            // checked rows and any offset text already parses.
            if (CheckFormInputs())
            {
                int cmpType = 0; // File comparison
                // With no offset chosen, the translation stays at the array's default of three
                // zeros.
                double[] normalTranslationParameters = new double[3];
                if (chkOffset.Checked)
                {
                    // Double.Parse uses the same culture as the Double.TryParse in
                    // CheckFormInputs, which has already turned blank fields into "0.0".
                    normalTranslationParameters[0] = Double.Parse(txtOffsetE.Text);
                    normalTranslationParameters[1] = Double.Parse(txtOffsetN.Text);
                    normalTranslationParameters[2] = Double.Parse(txtOffsetH.Text);
                }

                List<FileWindow> lstInputFiles = new List<FileWindow>();
                // CheckedItems follows display order, so the first checked row becomes
                // lstInputFiles[0]. Rows with no matching file window are dropped.
                for (int i = 0; i < lvFiles.CheckedItems.Count; i++)
                {
                    FileWindow fileWindow = _parent.GetFileWindow(lvFiles.CheckedItems[i].Name);
                    if (fileWindow != null)
                    {
                        lstInputFiles.Add(fileWindow);
                    }
                }

                // One row per comparison pair, with column 0 as the reference and column 1 as the
                // compared file: n files give n-1 pairs.
                FileWindow[,] inputFiles = new FileWindow[lstInputFiles.Count - 1, 2];

                if (radOrderFirst.Checked)
                {
                    // With files A, B and C, each file is compared with the first: (A,B) and
                    // (A,C).
                    for (int i = 1; i < lstInputFiles.Count; i++)
                    {
                        inputFiles[i - 1, 0] = lstInputFiles[0];
                        inputFiles[i - 1, 1] = lstInputFiles[i];
                    }
                }
                else
                {
                    // Each file is compared with the one before it: (A,B) and (B,C).
                    for (int i = 1; i < lstInputFiles.Count; i++)
                    {
                        inputFiles[i - 1, 0] = lstInputFiles[i - 1];
                        inputFiles[i - 1, 1] = lstInputFiles[i];
                    }
                }

                // cmpType is always 0 here; the means flag comes from the check box and the
                // translation from the offset fields.
                _parent.ExecuteFileComparison(inputFiles, cmpType, chkComputeMeans.Checked, normalTranslationParameters, null, null, true);

                // The window is hidden rather than closed, so it can be shown again with the same
                // state.
                this.Hide();
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Check the form inputs.
        /// </summary>
        private bool CheckFormInputs()
        {
            // A comparison needs at least two checked files. The checks run in a fixed order, and
            // the first failure shows one warning and returns false.
            if (lvFiles.CheckedIndices.Count < 2)
            {
                // Only 1 input file !
                MessageBox.Show(this, Program.LangResx.GetString("comp_msgInputFilesError", Program.Options.LangCulture), Program.LangResx.GetString("comp_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (cboType.SelectedIndex == -1)
            {
                // No comparison type
                MessageBox.Show(this, Program.LangResx.GetString("comp_msgInputTypeError", Program.Options.LangCulture), Program.LangResx.GetString("comp_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // For coordinate comparison, every checked file that has an open window must be of the
            // Coordinates type. The first file that is not is named in the message through the
            // {FILE} placeholder. Rows without a window are skipped.
            if (cboType.SelectedIndex == 0)
            {
                // Comparison type: coordinates
                FileType fileType = FileType.Unknown;
                bool hasDifferentTypes = false;
                foreach (ListViewItem lvItem in lvFiles.CheckedItems)
                {
                    FileWindow fileWindow = _parent.GetFileWindow(lvItem.Name);
                    if (fileWindow != null)
                    {
                        // The first file with a window sets the reference type; any later file
                        // with a different type sets hasDifferentTypes.
                        if (fileType == FileType.Unknown)
                        {
                            fileType = fileWindow.FileType;
                        }
                        else if (fileType != fileWindow.FileType)
                        {
                            hasDifferentTypes = true;
                        }

                        if (fileWindow.FileType != FileType.Coordinates)
                        {
                            // Wrong file type for fixed points file comparison
                            MessageBox.Show(this, Program.LangResx.GetString("comp_msgFileTypeError", Program.Options.LangCulture).Replace("{FILE}", lvItem.Name), Program.LangResx.GetString("comp_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                    }
                }
                if (hasDifferentTypes)
                {
                    // Different types of files -> Not allowed
                    MessageBox.Show(this, Program.LangResx.GetString("comp_msgFileTypesError", Program.Options.LangCulture), Program.LangResx.GetString("comp_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            if (cboMode.SelectedIndex == -1)
            {
                // No comparison mode
                MessageBox.Show(this, Program.LangResx.GetString("comp_msgInputModeError", Program.Options.LangCulture), Program.LangResx.GetString("comp_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else
            {
                // Check numbers
                double E, N, H;
                E = 0.0;
                N = 0.0;
                H = 0.0;
                // Offset fields are validated only when the offset is enabled.
                if (chkOffset.Checked)
                {
                    // A blank field is written back as "0.0" so that btnOk_Click's Double.Parse
                    // receives a valid number.
                    if (txtOffsetE.Text.Trim() == "")
                    {
                        txtOffsetE.Text = "0.0";
                    }
                    if (!Double.TryParse(txtOffsetE.Text, out E))
                    {
                        // The message names the field from its label with the trailing colon
                        // removed, for example "E/X/Lon:" becomes "E/X/Lon". A literal \n sequence
                        // in the resource text is turned into a real line break.
                        MessageBox.Show(this, Program.LangResx.GetString("comp_msgInputNumericalError", Program.Options.LangCulture).Replace("{NAME}", lblOffsetE.Text.TrimEnd(':')).Replace("\\n", "\n"), Program.LangResx.GetString("comp_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    if (txtOffsetN.Text.Trim() == "")
                    {
                        txtOffsetN.Text = "0.0";
                    }
                    if (!Double.TryParse(txtOffsetN.Text, out N))
                    {
                        MessageBox.Show(this, Program.LangResx.GetString("comp_msgInputNumericalError", Program.Options.LangCulture).Replace("{NAME}", lblOffsetN.Text.TrimEnd(':')).Replace("\\n", "\n"), Program.LangResx.GetString("comp_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    if (txtOffsetH.Text.Trim() == "")
                    {
                        txtOffsetH.Text = "0.0";
                    }
                    if (!Double.TryParse(txtOffsetH.Text, out H))
                    {
                        MessageBox.Show(this, Program.LangResx.GetString("comp_msgInputNumericalError", Program.Options.LangCulture).Replace("{NAME}", lblOffsetH.Text.TrimEnd(':')).Replace("\\n", "\n"), Program.LangResx.GetString("comp_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Fired when comparison type is changed.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event attributes.</param>
        private void cboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the coordinates type (index 0) allows a translation. Choosing it enables the
            // offset check box and fields whatever the check box state; any other type disables
            // them.
            bool isActive = (cboType.SelectedIndex == 0);
            chkOffset.Enabled = isActive;
            lblOffsetE.Enabled = isActive;
            txtOffsetE.Enabled = isActive;
            lblOffsetN.Enabled = isActive;
            txtOffsetN.Enabled = isActive;
            lblOffsetH.Enabled = isActive;
            txtOffsetH.Enabled = isActive;
        }
        /// <summary>
        /// Fired when check all button is clicked.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event attributes.</param>
        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            // Every row is set to the opposite of the first row's state. For example, if the first
            // row is unchecked, all rows become checked, including rows that were already checked.
            // An empty list is left unchanged.
            bool allCheck = false;
            for (int i = 0; i < lvFiles.Items.Count; i++)
            {
                if (i == 0)
                {
                    // First file -> toggle for others
                    allCheck = !lvFiles.Items[i].Checked;
                }
                // Each change raises lvFiles_ItemChecked, so the numbering is updated row by row.
                lvFiles.Items[i].Checked = allCheck;
            }
        }

        #endregion
    }
}
