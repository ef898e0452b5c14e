/*
 * Dialog for adding or editing one Interlis model transformation rule, working in one of two
 * contexts: REFRAME (the default) asks for a source text and a language, while TRANSINT replaces
 * both with a combo of transformer datasets read from .dat files. The constructor fixes the
 * context and, for TRANSINT, fills that combo; Load then sets the title and rearranges the layout,
 * and OK runs CheckFormInputs and keeps the dialog open on the first failed check. Callers pass
 * rule data in and out as a ListViewItem with a fixed sub-item layout. SetSettingsToGui must be
 * called before the form is shown, both so that Load titles it as an edit and so that the TRANSINT
 * combo (already filled by the constructor) can be matched.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.Properties;
using System.IO;

namespace dortavel.geodesy.geosuite
{
    public partial class IliRulesEditWindow : Form
    {
        /// <summary>
        /// Starts as Add; only SetSettingsToGui switches it to Edit, and it is read only in Load to
        /// pick the title.
        /// </summary>
        private Mode _mode;
        /// <summary>
        /// Taken from the Tag of the item given to SetSettingsToGui and written back unchanged by
        /// GetSettingsFromGui; stays null for a new rule.
        /// </summary>
        private string _xmlFile;
        /// <summary>
        /// Drives every context branch; a constructor value other than REFRAME or TRANSINT skips
        /// the checks for both contexts and takes the non-TRANSINT paths.
        /// </summary>
        private string _calculationContext = "REFRAME";
        /// <summary>
        /// Keys are the combo display texts ("dataset (description)"), values the bare dataset
        /// names stored in the rule.
        /// </summary>
        private readonly Hashtable _transformationDatasets = new Hashtable();

        /// <summary>
        /// The different modes of this form
        /// </summary>
        private enum Mode
        {
            Add,
            Edit
        }

        /// <summary>
        /// A null module name keeps the REFRAME default.
        /// </summary>
        public IliRulesEditWindow(string calcModuleName)
        {
            InitializeComponent();
            _mode = Mode.Add;
            if (calcModuleName != null)
            {
                _calculationContext = calcModuleName;
            }

            if (_calculationContext.CompareTo("TRANSINT") == 0)
            {
                // Filled here rather than in Load so that the later SetSettingsToGui call can
                // already find a matching dataset.
                GetTransintTransformersList(true);
            }

            // set language combo using prog language
            cboLanguage.SelectedItem = Program.LangResx.GetString("main_msgLang" + Program.Options.LangId.ToUpperInvariant(), Program.Options.LangCulture);
        }

        private void IliRulesEditWindow_Load(object sender, EventArgs e)
        {
            MainForm.UpdateUI(this);

            // Set form title
            Text = _mode == Mode.Add ? Program.LangResx.GetString("ilir_IliRulesEditWindowAdd", Program.Options.LangCulture) : Program.LangResx.GetString("ilir_IliRulesEditWindowEdit", Program.Options.LangCulture);
            // The context is appended to the localized title, for example "... (TRANSINT)".
            Text = Text + " (" + _calculationContext + ")";

            if (_calculationContext.CompareTo("TRANSINT") == 0)
            {
                // TRANSINT hides the source box and the language controls and lets the
                // transformation combo take the source box's place at full group width; the two
                // groups are relabeled as input and output.
                lblSource.Width = grpLv03.Width;
                cboTransformation.Left = txtSource.Left;
                cboTransformation.Width = grpLv03.Width;
                cboTransformation.Visible = true;
                lblLanguage.Visible = false;
                cboLanguage.Visible = false;
                txtSource.Visible = false;
                lblSource.Text = Program.LangResx.GetString("ilir_lblTransint", Program.Options.LangCulture);
                grpLv03.Text = Program.LangResx.GetString("ilir_grpInput", Program.Options.LangCulture);
                grpLv95.Text = Program.LangResx.GetString("ilir_grpOutput", Program.Options.LangCulture);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (CheckFormInputs())
            {
                // The button's DialogResult.OK stays in effect, so the caller sees OK.
                Close();
            }
            else
            {
                // Resetting to None cancels the close that the button's DialogResult.OK would
                // otherwise cause, so the user can correct the input.
                DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// This function checks the inputs
        /// </summary>
        /// <returns>boolean containing the result of the check</returns>
        private bool CheckFormInputs()
        {
            // Checks run in order and stop at the first failure. Each message fills {NAME} with
            // the label text minus its trailing colon and turns the literal "\n" sequences from
            // the resource into real line breaks.
            if (_calculationContext.CompareTo("REFRAME") == 0 && txtSource.Text == "")
            {
                MessageBox.Show(Program.LangResx.GetString("ilir_msgInputMissingError", Program.Options.LangCulture).Replace("{NAME}", lblSource.Text.TrimEnd(':')).Replace("\\n", "\n"), Program.LangResx.GetString("ilir_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // SelectedIndex is -1 while no language has been chosen.
            if (_calculationContext.CompareTo("REFRAME") == 0 && cboLanguage.SelectedIndex == -1)
            {
                MessageBox.Show(Program.LangResx.GetString("ilir_msgInputMissingError", Program.Options.LangCulture).Replace("{NAME}", lblLanguage.Text.TrimEnd(':')).Replace("\\n", "\n"), Program.LangResx.GetString("ilir_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // In TRANSINT, lblSource holds the text that Load gave it, so the message names the
            // transformation field.
            if (_calculationContext.CompareTo("TRANSINT") == 0 && cboTransformation.SelectedIndex == -1)
            {
                MessageBox.Show(Program.LangResx.GetString("ilir_msgInputMissingError", Program.Options.LangCulture).Replace("{NAME}", lblSource.Text.TrimEnd(':')).Replace("\\n", "\n"), Program.LangResx.GetString("ilir_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The two name checks apply in every context.
            if (txtNameLv03.Text == "")
            {
                MessageBox.Show(Program.LangResx.GetString("ilir_msgInputMissingError", Program.Options.LangCulture).Replace("{NAME}", grpLv03.Text + " - " + lblNameLv03.Text.TrimEnd(':')).Replace("\\n", "\n"), Program.LangResx.GetString("ilir_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (txtNameLv95.Text == "")
            {
                MessageBox.Show(Program.LangResx.GetString("ilir_msgInputMissingError", Program.Options.LangCulture).Replace("{NAME}", grpLv95.Text + " - " + lblNameLv95.Text.TrimEnd(':')).Replace("\\n", "\n"), Program.LangResx.GetString("ilir_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Compared case-insensitively, so "ModelA" against "modela" is rejected as identical.
            if (txtNameLv03.Text.ToLowerInvariant().CompareTo(txtNameLv95.Text.ToLowerInvariant()) == 0)
            {
                MessageBox.Show(Program.LangResx.GetString("ilir_msgInputIdenticalError", Program.Options.LangCulture).Replace("{NAME1}", grpLv03.Text + " - " + lblNameLv03.Text.TrimEnd(':')).Replace("{NAME2}", grpLv95.Text + " - " + lblNameLv95.Text.TrimEnd(':')).Replace("\\n", "\n"), Program.LangResx.GetString("ilir_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Applies only when an LV03 file is set: two empty paths pass, but the same path in
            // both fields, even with different case, is rejected.
            if (txtIliLv03.Text != "" && txtIliLv03.Text.ToLowerInvariant().CompareTo(txtIliLv95.Text.ToLowerInvariant()) == 0)
            {
                MessageBox.Show(Program.LangResx.GetString("ilir_msgInputIdenticalError", Program.Options.LangCulture).Replace("{NAME1}", grpLv03.Text + " - " + lblIliLv03.Text.TrimEnd(':')).Replace("{NAME2}", grpLv95.Text + " - " + lblIliLv95.Text.TrimEnd(':')).Replace("\\n", "\n"), Program.LangResx.GetString("ilir_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// This functions tries to open a file dialog to pick an ili file
        /// </summary>
        private void btnIliLv03_Click(object sender, EventArgs e)
        {
            // Any exception from reading the saved directory or assigning the current path is
            // ignored, and the dialog opens without those presets.
            var theDialog = new OpenFileDialog();
            try
            {
                theDialog.InitialDirectory = Settings.Default.DirOpenSave;
                theDialog.FileName = txtIliLv03.Text;
            }
            catch (Exception)
            {
            }
            // The REFRAME title names LV03; the other contexts call this the input file, matching
            // the group labels set in Load.
            if (_calculationContext.CompareTo("REFRAME") == 0)
            {
                theDialog.Title = Program.LangResx.GetString("ilir_msgOpenIliLv03", Program.Options.LangCulture);
            }
            else
            {
                theDialog.Title = Program.LangResx.GetString("ilir_msgOpenIliInput", Program.Options.LangCulture);
            }

            theDialog.Filter = Program.LangResx.GetString("batc_msgIliFilter", Program.Options.LangCulture);
            theDialog.RestoreDirectory = false;
            theDialog.Multiselect = false;

            // The text box changes only on OK, so cancelling keeps the previous path.
            if (theDialog.ShowDialog(this) == DialogResult.OK)
            {
                txtIliLv03.Text = theDialog.FileName;
            }
        }

        /// <summary>
        /// This functions tries to open a file dialog to pick an ili file
        /// </summary>
        private void btnIliLv95_Click(object sender, EventArgs e)
        {
            // Mirrors the LV03 picker for the LV95 or output file.
            var theDialog = new OpenFileDialog();
            try
            {
                theDialog.InitialDirectory = Settings.Default.DirOpenSave;
                theDialog.FileName = txtIliLv95.Text;
            }
            catch (Exception)
            {
            }
            if (_calculationContext.CompareTo("REFRAME") == 0)
            {
                theDialog.Title = Program.LangResx.GetString("ilir_msgOpenIliLv95", Program.Options.LangCulture);
            }
            else
            {
                theDialog.Title = Program.LangResx.GetString("ilir_msgOpenIliOutput", Program.Options.LangCulture);
            }

            theDialog.Filter = Program.LangResx.GetString("batc_msgIliFilter", Program.Options.LangCulture);
            theDialog.RestoreDirectory = false;
            theDialog.Multiselect = false;

            if (theDialog.ShowDialog(this) == DialogResult.OK)
            {
                txtIliLv95.Text = theDialog.FileName;
            }
        }

        /// <summary>
        /// This function is the shortcut for the file picker above
        /// </summary>
        private void txtIliLv03_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the path box opens the same picker as the button.
            btnIliLv03_Click(sender, e);
        }

        /// <summary>
        /// This function is the shortcut for the file picker above
        /// </summary>
        private void txtIliLv95_DoubleClick(object sender, EventArgs e)
        {
            btnIliLv95_Click(sender, e);
        }

        /// <summary>
        /// Get the string settings from the gui controls. The string settings are the paths and the language.
        /// </summary>
        public ListViewItem GetSettingsFromGui()
        {
            var res = new ListViewItem();
            if (_calculationContext.CompareTo("TRANSINT") == 0)
            {
                // The selected display text is mapped back to the bare dataset name through the
                // table; CheckFormInputs has already required a selection.
                res.Text = _transformationDatasets[cboTransformation.Text].ToString();
            }
            else
            {
                res.Text = txtSource.Text;
            }
            // Carries the rule's existing tag through unchanged, or null for a new rule.
            res.Tag = _xmlFile;
            // Sub-item 0 is the item text itself, so these land at indexes 1 to 5: LV03 name, LV03
            // file name, LV95 name, LV95 file name, language. Only file names are shown.
            res.SubItems.AddRange(new[] {
                txtNameLv03.Text, 
                Path.GetFileName(txtIliLv03.Text), 
                txtNameLv95.Text,
                Path.GetFileName(txtIliLv95.Text), 
                cboLanguage.Text });
            // Full paths are kept in the tags of the file-name columns; SetSettingsToGui reads
            // them back from there.
            res.SubItems[2].Tag = txtIliLv03.Text;
            res.SubItems[4].Tag = txtIliLv95.Text;
            return res;
        }

        /// <summary>
        /// Set the string settings to the gui controls
        /// </summary>
        /// <param name="ruleData">List view item with the string settings</param>
        public void SetSettingsToGui(ListViewItem ruleData)
        {
            // Switching to Edit before the form loads makes Load use the edit title.
            _mode = Mode.Edit;
            if (ruleData.Tag != null)
            {
                _xmlFile = ruleData.Tag.ToString();
            }
            if (_calculationContext.CompareTo("TRANSINT") == 0)
            {
                foreach (DictionaryEntry dataset in _transformationDatasets)
                {
                    // Reverse lookup by dataset name; the first matching entry wins, and if none
                    // matches the combo stays unselected.
                    if (dataset.Value.ToString().CompareTo(ruleData.Text) == 0)
                    {
                        cboTransformation.Text = dataset.Key.ToString();
                        break;
                    }
                }
            }
            else
            {
                txtSource.Text = ruleData.Text;
            }
            try
            {
                // Builds the resource key from the first two letters of the language column, for
                // example "English" gives "main_msgLangEN". A text shorter than two characters
                // makes Substring throw; that is ignored, and the combo keeps the language set in
                // the constructor.
                cboLanguage.SelectedItem = Program.LangResx.GetString("main_msgLang" + ruleData.SubItems[5].Text.ToUpperInvariant().Substring(0, 2), Program.Options.LangCulture);
            }
            catch (Exception)
            {
            }
            // The paths come from the tags, because the visible columns hold only file names; a
            // missing tag leaves the box unchanged.
            txtNameLv03.Text = ruleData.SubItems[1].Text;
            if (ruleData.SubItems[2].Tag != null)
            {
                txtIliLv03.Text = ruleData.SubItems[2].Tag.ToString();
            }
            txtNameLv95.Text = ruleData.SubItems[3].Text;
            if (ruleData.SubItems[4].Tag != null)
            {
                txtIliLv95.Text = ruleData.SubItems[4].Tag.ToString();
            }
        }

        /// <summary>
        /// Rebuilds the combo and the lookup table from two folders: the shared application-data
        /// folder first, then the per-user settings folder.
        /// </summary>
        private void GetTransintTransformersList(bool onlyAllUsers)
        {
            // Clearing both first keeps the combo and the table in step if the list is rebuilt.
            _transformationDatasets.Clear();
            cboTransformation.Items.Clear();

            // get settings installed for all users
            var path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + "dortavel" + Path.DirectorySeparatorChar + "GeoSuite" + Path.DirectorySeparatorChar + "Transformers";
            // A folder that does not exist is skipped.
            if (Directory.Exists(path))
            {
                foreach (var file in Directory.GetFiles(path, "*.dat", SearchOption.TopDirectoryOnly))
                {
                    try
                    {
                        // Only files that deserialize to TransintSettings are listed; a file that
                        // fails to read is skipped by the catch.
                        var savedSettings = Serialization.GetSettingFromFile<TransformerSettings>(file);
                        if (savedSettings.GetType() == typeof(transformer.transint.TransintSettings))
                        {
                            // Display text is the dataset name followed by the settings' own text
                            // in parentheses, for example "X (Y)".
                            var savedLV03LV95 = savedSettings.GetDatasetName() + " (" + savedSettings.ToString() + ")";
                            cboTransformation.Items.Add(savedLV03LV95);
                            _transformationDatasets.Add(savedLV03LV95, savedSettings.GetDatasetName());
                        }
                    }
                    catch (Exception ex)
                    {
                        var logdump = ex.Message;
                    }
                }
            }
            // settings of this user
            path = transformer.Properties.Settings.Default.DirSettings;
            if (Directory.Exists(path))
            {
                foreach (var file in Directory.GetFiles(path, "*.dat", SearchOption.TopDirectoryOnly))
                {
                    try
                    {
                        var savedSettings = Serialization.GetSettingFromFile<TransformerSettings>(file);
                        // The per-user folder also skips null results and the file named
                        // TransintSettings.dat.
                        if (savedSettings != null && savedSettings.GetType() == typeof(transformer.transint.TransintSettings) && Path.GetFileNameWithoutExtension(file) != "TransintSettings")
                        {
                            var savedLV03LV95 = savedSettings.GetDatasetName() + " (" + savedSettings.ToString() + ")";
                            cboTransformation.Items.Add(savedLV03LV95);
                            _transformationDatasets.Add(savedLV03LV95, savedSettings.GetDatasetName());
                        }
                    }
                    catch (Exception ex)
                    {
                        var logdump = ex.Message;
                    }
                }
            }
        }
    }
}
