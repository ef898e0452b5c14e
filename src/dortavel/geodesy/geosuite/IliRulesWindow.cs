using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using dortavel.geodesy.parsers.ili;

namespace dortavel.geodesy.geosuite
{
    /// <summary>
    /// The list of the INTERLIS model name rules of a calculation module (REFRAME or TRANSINT):
    /// which model of the input frame becomes which model of the output frame. Rules are added and
    /// edited with the IliRulesEditWindow and written to the user's rules file.
    /// </summary>
    public partial class IliRulesWindow : Form
    {
        private string _calculationContext;

        public IliRulesWindow(string calcModuleName)
        {
            InitializeComponent();
            _calculationContext = calcModuleName;
            if (_calculationContext.CompareTo("TRANSINT") == 0)
            {
                // the columns take the texts of the input and output frames (keys by Tag)
                colSource.Tag = "colTransformation";
                colNameLv03.Tag = "colNameInput";
                colIliLv03.Tag = "colIliInput";
                colNameLv95.Tag = "colNameOutput";
                colIliLv95.Tag = "colIliOutput";
                colLang.Width = 0;
            }
        }

        /// <summary>
        /// The rules file of the user, where new rules go.
        /// </summary>
        internal static string LocalRulesFile
        {
            get { return Path.Combine(transformer.Properties.Settings.Default.DirSettings, "ilimodelnames.xml"); }
        }

        private void IliRulesWindow_Load(object sender, EventArgs e)
        {
            MainForm.UpdateUI(this);
            Text = Text + " (" + _calculationContext + ")";
            LoadRules();
        }

        /// <summary>
        /// Fills the list with the rules of the module (the shared rules first, then the user's).
        /// </summary>
        internal void LoadRules()
        {
            lvRules.Items.Clear();
            foreach (ILITransformationRule rule in ILITransformationRule.GetModelRules(_calculationContext))
            {
                ListViewItem item = new ListViewItem(rule.Source);
                item.Tag = rule.DefinitionFile;
                item.SubItems.AddRange(new string[] { rule.NameInput, Path.GetFileName(rule.FileInput), rule.NameOutput, Path.GetFileName(rule.FileOutput), rule.LanguageId });
                item.SubItems[2].Tag = rule.FileInput;
                item.SubItems[4].Tag = rule.FileOutput;
                if (rule.Readonly)
                {
                    item.ForeColor = SystemColors.GrayText;
                    item.SubItems[5].Tag = true;
                }
                lvRules.Items.Add(item);
            }
            lvRules_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Writes the rule of a list item (as the IliRulesEditWindow gives it) to its rules file, the
        /// user's file for a new rule. A rule with the same model names is replaced after asking.
        /// </summary>
        internal bool SaveRule(ListViewItem ruleData, bool askReplace)
        {
            string xmlFile = ruleData.Tag != null ? ruleData.Tag.ToString() : LocalRulesFile;
            ILITransformationRule rule = new ILITransformationRule(ruleData.Text, ruleData.SubItems[1].Text, ruleData.SubItems[3].Text,
                Convert.ToString(ruleData.SubItems[2].Tag), Convert.ToString(ruleData.SubItems[4].Tag),
                ruleData.SubItems[5].Text.Substring(0, Math.Min(2, ruleData.SubItems[5].Text.Length)).ToLowerInvariant(), false, xmlFile, _calculationContext);
            bool exists = ILITransformationRule.GetModelRules(new string[] { rule.NameInput }, xmlFile, _calculationContext).Length > 0;
            if (exists && askReplace && MessageBox.Show(this, Program.LangResx.GetString("ilir_msgRuleReplace", Program.Options.LangCulture).Replace("{NAME}", rule.NameInput).Replace("\\n", "\n"),
                Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return false;
            }
            // the user's settings folder is named at the first start but made by the first file saved in it
            Directory.CreateDirectory(Path.GetDirectoryName(xmlFile));
            return ILITransformationRule.AddModelRule(rule, exists);
        }

        /// <summary>
        /// Removes the rule of a list item from its rules file.
        /// </summary>
        internal bool DeleteRule(ListViewItem ruleData)
        {
            return ILITransformationRule.DeleteModelRule(ruleData.SubItems[1].Text, ruleData.SubItems[3].Text, ruleData.Tag.ToString(), _calculationContext, false);
        }

        private void lvRules_SelectedIndexChanged(object sender, EventArgs e)
        {
            // rules of the shared file marked read-only can't be changed here
            bool editable = lvRules.SelectedItems.Count == 1 && lvRules.SelectedItems[0].SubItems[5].Tag == null;
            btnEdit.Enabled = editable;
            btnDel.Enabled = editable;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            IliRulesEditWindow editWindow = new IliRulesEditWindow(_calculationContext);
            if (editWindow.ShowDialog(this) == DialogResult.OK && SaveRule(editWindow.GetSettingsFromGui(), true))
            {
                LoadRules();
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            ListViewItem oldRule = lvRules.SelectedItems[0];
            IliRulesEditWindow editWindow = new IliRulesEditWindow(_calculationContext);
            editWindow.SetSettingsToGui(oldRule);
            if (editWindow.ShowDialog(this) == DialogResult.OK)
            {
                DeleteRule(oldRule);
                SaveRule(editWindow.GetSettingsFromGui(), false);
                LoadRules();
            }
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            ListViewItem rule = lvRules.SelectedItems[0];
            if (MessageBox.Show(this, Program.LangResx.GetString("ilir_msgRuleDelete", Program.Options.LangCulture).Replace("{NAME}", rule.SubItems[1].Text).Replace("\\n", "\n"),
                Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                DeleteRule(rule);
                LoadRules();
            }
        }

        private void lvRules_DoubleClick(object sender, EventArgs e)
        {
            if (btnEdit.Enabled)
            {
                btnEdit_Click(sender, e);
            }
        }
    }
}
