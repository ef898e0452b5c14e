#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Management;
using System.Text;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.drawing;
using Microsoft.Win32;
using WeifenLuo.WinFormsUI.Docking;

#endregion

namespace dortavel.geodesy.geosuite
{
    /// <summary>
    /// Options dialog. LoadCurrentValues copies the settings of the application and of the
    /// transformer, fileeditor and drawing libraries into the controls. OK writes them back and
    /// closes; Cancel closes without writing.
    /// </summary>
    public class OptionsWindow : Form
    {
        private System.Collections.Generic.List<string> _currentSystemTypes;
        private System.Collections.Generic.List<string> _currentUserTypes;
        private string _activeLang;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tclOptions;
        private System.Windows.Forms.TabPage tabFile;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TabPage tabDir;
        private System.Windows.Forms.CheckBox chkDragDrop;
        private System.Windows.Forms.CheckBox chkExtFileChange;
        private System.Windows.Forms.Label lblOsHandling;
        private System.Windows.Forms.GroupBox grpFile;
        private System.Windows.Forms.ComboBox cboOsHandling;
        private System.Windows.Forms.CheckBox chkLoadLastOpened;
        private System.Windows.Forms.CheckBox chkBackup;
        private System.Windows.Forms.CheckBox chkBackupAuto;
        private System.Windows.Forms.CheckBox chkBackupVersions;
        private System.Windows.Forms.Button btnBackupDir;
        private System.Windows.Forms.TextBox txtBackupDir;
        private System.Windows.Forms.Label lblBackupDir;
        private System.Windows.Forms.GroupBox grpDir;
        private System.Windows.Forms.Button btnDirOpenSave;
        private System.Windows.Forms.Label lblDirOpenSave;
        private System.Windows.Forms.CheckBox chkOnlyKnownFormats;
        private System.Windows.Forms.Button btnDirFormat;
        private System.Windows.Forms.TextBox txtDirFormat;
        private System.Windows.Forms.Label lblDirFormat;
        private System.Windows.Forms.Button btnDirCommonSettings;
        private System.Windows.Forms.TextBox txtDirCommonSettings;
        private System.Windows.Forms.Label lblDirCommonSettings;
        private System.Windows.Forms.TabPage tabMisc;
        private System.Windows.Forms.CheckBox chkMiscAutoUpdate;
        private System.Windows.Forms.Label lblBackupAuto;
        private System.Windows.Forms.NumericUpDown numBackupAuto;
        private System.Windows.Forms.TextBox txtDirOpenSave;
        private System.Windows.Forms.TabPage tabSystem;
        private System.Windows.Forms.GroupBox grpSystem;
        private System.Windows.Forms.Button btnFileAssocDel;
        private System.Windows.Forms.Button btnFileAssocAdd;
        private System.Windows.Forms.ListBox lstFileAssoc;
        private System.Windows.Forms.Label lblFileAssoc;
        private System.Windows.Forms.Button btnFileAssocDef;
        private System.Windows.Forms.RadioButton radFileAssocUser;
        private System.Windows.Forms.RadioButton radFileAssocSystem;
        private System.Windows.Forms.TabPage tabLang;
        private System.Windows.Forms.ListView lvLang;
        private System.Windows.Forms.ColumnHeader colLang;
        private System.Windows.Forms.ImageList imgList;
        private System.Windows.Forms.GroupBox grpLang;
        private System.Windows.Forms.TabPage tabProj;
        private System.Windows.Forms.CheckBox chkProjAutoAdd;
        private System.Windows.Forms.CheckBox chkProjBackupFiles;
        private System.Windows.Forms.GroupBox grpProj;
        private System.Windows.Forms.CheckBox chkProjAutoRestore;
        private System.Windows.Forms.CheckBox chkProjAutoNew;
        private System.Windows.Forms.Button btnDirTemp;
        private System.Windows.Forms.TextBox txtDirTemp;
        private System.Windows.Forms.Label lblDirTemp;
        private System.Windows.Forms.Label lblDirSettings;
        private System.Windows.Forms.TabPage tabCalc;
        private System.Windows.Forms.GroupBox grpCalc;
        private System.Windows.Forms.Label lblCalcReportsDecimals;
        private System.Windows.Forms.NumericUpDown numCalcReportsDecCoord;
        private System.Windows.Forms.Label lblCalcReports;
        private System.Windows.Forms.Label lblCalcReportsDecDiffCc;
        private System.Windows.Forms.Label lblCalcReportsDecDiffMm;
        private System.Windows.Forms.Label lblCalcReportsDecMeasG;
        private System.Windows.Forms.Label lblCalcReportsDecMeasM;
        private System.Windows.Forms.Label lblCalcReportsDecCoord;
        private System.Windows.Forms.NumericUpDown numCalcReportsDecDiffCc;
        private System.Windows.Forms.NumericUpDown numCalcReportsDecDiffMm;
        private System.Windows.Forms.NumericUpDown numCalcReportsDecMeasG;
        private System.Windows.Forms.NumericUpDown numCalcReportsDecMeasM;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.LinkLabel lnkMiscUpdate;
        private System.Windows.Forms.Label lblCalcHtmlView;
        private System.Windows.Forms.ComboBox cboCalcHtmlView;
        private System.Windows.Forms.ComboBox cboCalcHtmlBrowser;
        private System.Windows.Forms.Label lblCalcHtmlBrowser;
        private System.Windows.Forms.Button btnDirCache;
        private System.Windows.Forms.TextBox txtDirCache;
        private System.Windows.Forms.Label lblDirCache;
        private System.Windows.Forms.NumericUpDown numMaxCacheSize;
        private System.Windows.Forms.Label lblMaxCacheSize;
        private System.Windows.Forms.Button btnDirSettings;
        private System.Windows.Forms.TextBox txtDirSettings;
        private System.Windows.Forms.CheckBox chkCalcViewParameters;
        private System.Windows.Forms.Label lblCalcView;
        private System.Windows.Forms.CheckBox chkCalcViewGridVectors;
        private System.Windows.Forms.Label lblCalcFiles;
        private System.Windows.Forms.CheckBox chkCalcDetectInputChange;
        private System.Windows.Forms.CheckBox chkCalcAdvanced;
        private System.Windows.Forms.Label lblCalcAdvanced;
        private System.Windows.Forms.Button btnDirInstruments;
        private System.Windows.Forms.TextBox txtDirInstruments;
        private System.Windows.Forms.Label lblDirInstruments;
        private System.Windows.Forms.Label lblMiscProxyPwd;
        private System.Windows.Forms.TextBox txtMiscProxyPwd;
        private System.Windows.Forms.TextBox txtMiscProxyUser;
        private System.Windows.Forms.Label lblMiscProxyUser;
        private System.Windows.Forms.CheckBox chkMiscProxyAuth;
        private System.Windows.Forms.TextBox txtMiscProxyUrl;
        private System.Windows.Forms.Label lblMiscProxyUrl;
        private System.Windows.Forms.CheckBox chkMiscUseProxy;
        private System.Windows.Forms.HelpProvider help;
        private System.Windows.Forms.Label lblLangUI;
        private System.Windows.Forms.ComboBox cboLangHelp;
        private System.Windows.Forms.Label lblLangHelp;
        private System.Windows.Forms.Label lblLangDblClick;
        private System.Windows.Forms.TextBox txtLangCompanyLocation;
        private System.Windows.Forms.Label lblLangCompanyLocation;
        private System.Windows.Forms.TextBox txtLangCompanyName;
        private System.Windows.Forms.Label lblLangCompanyName;
        private System.Windows.Forms.CheckBox chkProjImportConfirm;

        /// <summary>
        /// Per-language report texts, keyed by two-letter language id.
        /// </summary>
        private Dictionary<string, string> _customerCompanyNames = new Dictionary<string, string>();
        private Dictionary<string, string> _customerCompanyLocations = new Dictionary<string, string>();

        public OptionsWindow()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            MainForm.UpdateUI(this);

            this.help.HelpNamespace = Program.GetHelpFile();

            // Add extra language items to help
            this.cboLangHelp.Items.Add(Program.LangResx.GetString("main_msgLangDE", Program.Options.LangCulture));
            this.cboLangHelp.Items.Add(Program.LangResx.GetString("main_msgLangFR", Program.Options.LangCulture));
        }

        // Access main parent
        public MainForm _parent
        {
            // Load and UpdateFileWindowLnaus dereference this, so the dialog must be shown with a
            // MainForm as Owner; any other owner type throws InvalidCastException.
            get { return (MainForm)this.Owner; }
        }

        internal void LoadCurrentValues()
        {
            chkOnlyKnownFormats.Checked = Properties.Settings.Default.OpenOnlyKnownFormats;
            chkExtFileChange.Checked = Properties.Settings.Default.DetectExtFileChange;
            chkLoadLastOpened.Checked = Properties.Settings.Default.SaveSession;
            chkDragDrop.Checked = Properties.Settings.Default.DragDrop;

            // The stored index must be 0..3, one of the four designer items, or SelectedIndex
            // throws.
            cboOsHandling.SelectedIndex = fileeditor.Properties.Settings.Default.OsHandling;
            chkBackup.Checked = Properties.Settings.Default.BackupFiles;
            // BackupAuto 0 means autosave is off. The spinner still gets 5 in that case, so
            // enabling it later starts inside its 2..60 range. A stored value outside that range
            // makes the Value assignment throw.
            chkBackupAuto.Checked = (Properties.Settings.Default.BackupAuto > 0);
            if (Properties.Settings.Default.BackupAuto > 0)
            {
                numBackupAuto.Value = Properties.Settings.Default.BackupAuto;
            }
            else
            {
                numBackupAuto.Value = 5;
            }
            chkBackupVersions.Checked = Properties.Settings.Default.BackupVersions;
            txtBackupDir.Text = Properties.Settings.Default.BackupDir;

            chkCalcDetectInputChange.Checked = Properties.Settings.Default.DetectCalcInputChange;
            // Setting the index normally raises SelectedIndexChanged, which rebuilds the browser
            // list and selects its first entry. The search below must come after it, or it would
            // scan the designer placeholder items.
            cboCalcHtmlView.SelectedIndex = Properties.Settings.Default.HtmlViewer;
            // For an external viewer, items read "Name (exe)" with a lowercase executable, so the
            // stored executable name is searched within each item text. Without a match, the first
            // entry selected by the handler stays.
            for (var i = 0; i < cboCalcHtmlBrowser.Items.Count; i++)
            {
                if (cboCalcHtmlBrowser.Items[i].ToString().IndexOf(Properties.Settings.Default.HtmlBrowser) > 0)
                {
                    cboCalcHtmlBrowser.SelectedIndex = i;
                    break;
                }
            }
            // Stored decimals must fit the designer ranges, 0..6 for coordinates and measures and
            // 0..3 for differences, or the Value assignment throws ArgumentOutOfRangeException.
            numCalcReportsDecCoord.Value = transformer.Properties.Settings.Default.ReportDecimalsCoord;
            numCalcReportsDecMeasM.Value = transformer.Properties.Settings.Default.ReportDecimalsMeasM;
            numCalcReportsDecMeasG.Value = transformer.Properties.Settings.Default.ReportDecimalsMeasG;
            numCalcReportsDecDiffMm.Value = transformer.Properties.Settings.Default.ReportDecimalsDiffMm;
            numCalcReportsDecDiffCc.Value = transformer.Properties.Settings.Default.ReportDecimalsDiffCc;
            chkCalcViewParameters.Checked = Properties.Settings.Default.DrawCalcSettings;
            chkCalcViewGridVectors.Checked = transformer.Properties.Settings.Default.DrawIntGridVectors;
            chkCalcAdvanced.Checked = transformer.Properties.Settings.Default.ShowAdvancedOptions;

            chkProjAutoNew.Checked = Properties.Settings.Default.ProjectAutoNew;
            chkProjAutoAdd.Checked = Properties.Settings.Default.ProjectAutoAddFiles;
            chkProjImportConfirm.Checked = Properties.Settings.Default.ProjectImportConfirm;
            chkProjBackupFiles.Checked = Properties.Settings.Default.ProjectArchiveFiles;
            chkProjAutoRestore.Checked = Properties.Settings.Default.ProjectAutoRestore;

            txtDirOpenSave.Text = Properties.Settings.Default.DirOpenSave;

            // An empty setting means none has been chosen yet, so the computed default under the
            // roaming application data folder is shown instead. SaveValues stores whatever the box
            // holds, so after the first OK the default becomes an explicit setting.
            if (transformer.Properties.Settings.Default.DirSettings != "")
            {
                txtDirSettings.Text = transformer.Properties.Settings.Default.DirSettings;
            }
            else
            {
                txtDirSettings.Text = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + "dortavel" +
                    Path.DirectorySeparatorChar + "GeoSuite" + Path.DirectorySeparatorChar + "Transformers";
            }

            // Same rule as above, using the machine-wide application data folder.
            if (transformer.Properties.Settings.Default.DirCommonSettings != "")
            {
                txtDirCommonSettings.Text = transformer.Properties.Settings.Default.DirCommonSettings;
            }
            else
            {
                txtDirCommonSettings.Text = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + "dortavel" +
                    Path.DirectorySeparatorChar + "GeoSuite" + Path.DirectorySeparatorChar + "Transformers";
            }

            if (fileeditor.Properties.Settings.Default.DirInstruments != "")
            {
                txtDirInstruments.Text = fileeditor.Properties.Settings.Default.DirInstruments;
            }
            else
            {
                txtDirInstruments.Text = Program.GetInstallDir();
            }

            if (fileeditor.Properties.Settings.Default.DirFormats != "")
            {
                txtDirFormat.Text = fileeditor.Properties.Settings.Default.DirFormats;
            }
            else
            {
                txtDirFormat.Text = Program.GetInstallDir() + "formats";
            }

            if (fileeditor.Properties.Settings.Default.DirTemp != "")
            {
                txtDirTemp.Text = fileeditor.Properties.Settings.Default.DirTemp;
            }
            else
            {
                txtDirTemp.Text = System.IO.Path.GetTempPath();
            }

            // The cache path is fixed, shown read-only and never saved.
            txtDirCache.Text = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + "dortavel" +
                    Path.DirectorySeparatorChar + "GeoSuite" + Path.DirectorySeparatorChar + "cache";
            numMaxCacheSize.Value = drawing.Properties.Settings.Default.MaxCacheSize;

            // The tab exists only when OptionsWindow_Load found a writable hive, so this block
            // depends on Load having run. The two lists remember which hive each found extension
            // lives in, so UpdateFileTypes can remove it there before rewriting.
            if (tclOptions.TabPages.Contains(tabSystem))
            {
                _currentSystemTypes = new List<string>();
                _currentUserTypes = new List<string>();
                lstFileAssoc.Items.Clear();
                try
                {
                    // Only extension keys whose default value starts with the application's ProgID
                    // prefix are taken. An exception ends the scan of that hive but keeps the
                    // entries found before it.
                    foreach (string str in Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Classes").GetSubKeyNames())
                    {
                        if (str.StartsWith(".") && Microsoft.Win32.Registry.GetValue(Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Classes").Name + @"\" + str, "", "").ToString().StartsWith("GeoSuite"))
                        {
                            lstFileAssoc.Items.Add(str);
                            _currentUserTypes.Add(str);
                        }
                    }
                }
                catch (Exception)
                {
                }
                try
                {
                    // HKEY_CLASSES_ROOT is a merged view that also shows the per-user classes. The
                    // Contains check keeps extensions already found under HKCU out of this list,
                    // so _currentSystemTypes holds only entries not registered per user.
                    foreach (string str in Microsoft.Win32.Registry.ClassesRoot.GetSubKeyNames())
                    {
                        if (str.StartsWith(".") && Microsoft.Win32.Registry.GetValue(Microsoft.Win32.Registry.ClassesRoot.Name + @"\" + str, "", "").ToString().StartsWith("GeoSuite") && !lstFileAssoc.Items.Contains(str))
                        {
                            lstFileAssoc.Items.Add(str);
                            _currentSystemTypes.Add(str);
                        }
                    }
                }
                catch (Exception)
                {
                }

                // Per-user scope wins when it is allowed and already in use; otherwise the system
                // scope is picked if it is writable.
                radFileAssocUser.Checked = (radFileAssocUser.Enabled && _currentUserTypes.Count > 0);
                radFileAssocSystem.Checked = radFileAssocSystem.Enabled && !radFileAssocUser.Checked;
            }

            chkMiscAutoUpdate.Checked = Properties.Settings.Default.UpdateAutoCheck;
            lnkMiscUpdate.Links.Clear();

            chkMiscUseProxy.Checked = drawing.Properties.Settings.Default.UseProxy;
            txtMiscProxyUrl.Text = drawing.Properties.Settings.Default.ProxyUrl;
            chkMiscProxyAuth.Checked = drawing.Properties.Settings.Default.ProxyUseCredentials;
            txtMiscProxyUser.Text = drawing.Properties.Settings.Default.ProxyUser;
            txtMiscProxyPwd.Text = drawing.Properties.Settings.Default.ProxyPassword;

            // Only en, de, fr and it have their own update page; any other language links to the
            // German one. The link range starts at 0 and spans the length of the localized label
            // string.
            if (Program.Options.LangId.CompareTo("en") == 0 || Program.Options.LangId.CompareTo("de") == 0 ||
                    Program.Options.LangId.CompareTo("fr") == 0 || Program.Options.LangId.CompareTo("it") == 0)
            {
                string url = "https://shop.geosoftware.example/" + Program.Options.LangId + "/products/geo_software/GeoSuite_info";
                this.lnkMiscUpdate.Links.Add(0, Program.LangResx.GetString("opti_lnkMiscUpdate", Program.Options.LangCulture).Length, url);
            }
            else
            {
                string url = "https://shop.geosoftware.example/de/products/geo_software/GeoSuite_info";
                this.lnkMiscUpdate.Links.Add(0, Program.LangResx.GetString("opti_lnkMiscUpdate", Program.Options.LangCulture).Length, url);
            }

            // Select current language in listview
            string langSel = null;
            // The id is the first two letters of the display name, lowercased: "Deutsch" gives
            // "de", "Français" gives "fr", "Italiano" gives "it". If the current id is not listed,
            // English is selected instead.
            foreach (ListViewItem lviLang in lvLang.Items)
            {
                if (lviLang.Text.Substring(0, 2).ToLower().CompareTo(Program.Options.LangId) == 0)
                {
                    lviLang.Selected = true;
                    langSel = Program.Options.LangId;
                    break;
                }
            }
            if (langSel == null)
                foreach (ListViewItem lviLang in lvLang.Items)
                {
                    if (lviLang.Text.Substring(0, 2).ToLower().CompareTo("en") == 0)
                    {
                        langSel = "en";
                        lviLang.Selected = true;
                        break;
                    }
                }
            _activeLang = langSel;

            // Select current language in UI LangID
            if (Properties.Settings.Default.LanguageHelp == null || Properties.Settings.Default.LanguageHelp.CompareTo("auto") == 0)
            {
                if (cboLangHelp.Items.Contains(Program.LangResx.GetString("main_msgLang" + langSel.ToUpper(), Program.Options.LangCulture)))
                {
                    cboLangHelp.SelectedItem = Program.LangResx.GetString("main_msgLang" + langSel.ToUpper(), Program.Options.LangCulture);
                }
                else
                {
                    cboLangHelp.SelectedItem = Program.LangResx.GetString("main_msgLangFR", Program.Options.LangCulture);
                }
            }
            else
            {
                cboLangHelp.SelectedItem = Program.LangResx.GetString("main_msgLang" + Properties.Settings.Default.LanguageHelp.ToUpper(), Program.Options.LangCulture);
            }

            // Load customer company names
            if (transformer.Properties.Settings.Default.ReportCompanyName != null)
            {
                _customerCompanyNames.Clear();
                // Stored format is "id|text|id|text|" with a trailing separator. "de|A|fr|B|"
                // splits into five parts, the last one empty, so the loop runs for i = 0 and 2 and
                // never reads past the end. A '|' inside a text shifts every later pair. A
                // repeated id makes Add throw, which ends parsing with the pairs read so far.
                string[] tmpCompanyNames = transformer.Properties.Settings.Default.ReportCompanyName.Split(new char[] { '|' });
                try
                {
                    for (var i = 0; i < tmpCompanyNames.Length - 1; i+=2 )
                    {
                        if (tmpCompanyNames[i] != null && tmpCompanyNames[i].Trim() != "" && tmpCompanyNames[i + 1] != null && tmpCompanyNames[i + 1].Trim() != "")
                        {
                            _customerCompanyNames.Add(tmpCompanyNames[i], tmpCompanyNames[i + 1]);
                        }
                    }
                }
                catch (Exception)
                {
                }

                if (_customerCompanyNames.ContainsKey(langSel))
                {
                    txtLangCompanyName.Text = _customerCompanyNames[langSel];
                }
            }
            if (transformer.Properties.Settings.Default.ReportCompanyLocation != null)
            {
                _customerCompanyLocations.Clear();
                string[] tmpCompanyLocations = transformer.Properties.Settings.Default.ReportCompanyLocation.Split(new char[] { '|' });
                try
                {
                    for (var i = 0; i < tmpCompanyLocations.Length - 1; i += 2)
                    {
                        if (tmpCompanyLocations[i] != null && tmpCompanyLocations[i].Trim() != "" && tmpCompanyLocations[i + 1] != null && tmpCompanyLocations[i + 1].Trim() != "")
                        {
                            _customerCompanyLocations.Add(tmpCompanyLocations[i], tmpCompanyLocations[i + 1]);
                        }
                    }
                }
                catch (Exception)
                {
                }

                if (_customerCompanyLocations.ContainsKey(langSel))
                {
                    txtLangCompanyLocation.Text = _customerCompanyLocations[langSel];
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.SaveValues();
            UpdateFileWindowLnaus();
        }

        private void UpdateFileWindowLnaus()
        {
            foreach (FileWindow fle in this._parent.GetOpenedFiles())
            {
                // Files in the three LNAUS formats are written to disk and then have their grid
                // reloaded. This also runs after an immediate language switch.
                if (fle.Format == "LNAUS_OPT" || fle.Format == "LNAUS_INS" || fle.Format == "LNAUS_INP")
                {
                    fle.SaveFile();
                    fle.LoadGridFile();
                }
            }
        }

        /// <summary>
        /// Copies the two text boxes into the dictionaries under langId. Blank or whitespace-only
        /// text removes the entry so it is not saved; other text is kept untrimmed. This must run
        /// before the boxes are loaded with another language's values, or the edits are lost.
        /// </summary>
        private void SaveTemporaryCustomerCompanyTexts(string langId)
        {
            if (_customerCompanyNames.ContainsKey(langId))
            {
                if (txtLangCompanyName.Text.Trim() == "")
                {
                    _customerCompanyNames.Remove(langId);
                }
                else
                {
                    _customerCompanyNames[langId] = txtLangCompanyName.Text;
                }
            }
            else
            {
                if (txtLangCompanyName.Text.Trim() != "")
                {
                    _customerCompanyNames.Add(langId, txtLangCompanyName.Text);
                }
            }

            if (_customerCompanyLocations.ContainsKey(langId))
            {
                if (txtLangCompanyLocation.Text.Trim() == "")
                {
                    _customerCompanyLocations.Remove(langId);
                }
                else
                {
                    _customerCompanyLocations[langId] = txtLangCompanyLocation.Text;
                }
            }
            else
            {
                if (txtLangCompanyLocation.Text.Trim() != "")
                {
                    _customerCompanyLocations.Add(langId, txtLangCompanyLocation.Text);
                }
            }

        }

        private void SaveValues()
        {
            // Proxy validation runs before any setting is assigned, so an invalid address returns
            // with every setting unchanged. An empty address is not an error; it just turns the
            // proxy off.
            if (chkMiscUseProxy.Checked)
            {
                if (txtMiscProxyUrl.Text == "")
                {
                    chkMiscUseProxy.Checked = false;
                }
                else if (!Uri.IsWellFormedUriString(txtMiscProxyUrl.Text, UriKind.Absolute))
                {
                    MessageBox.Show(Program.LangResx.GetString("opti_msgProxyUrlError", Program.Options.LangCulture),
                        this.tabMisc.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.tclOptions.SelectedTab = this.tabMisc;
                    this.txtMiscProxyUrl.Focus();
                    return;
                }
            }

            Cursor.Current = Cursors.WaitCursor;

            // Save current selection in UI LangID
            if (cboLangHelp.SelectedItem != null)
            {
                Properties.Settings.Default.LanguageHelp = cboLangHelp.SelectedItem.ToString().Substring(0, 2).ToLower();
            }

            // Save current selection in UI language
            this.lvLang_DoubleClick(this, null);
            if (lvLang.SelectedItems.Count == 1)
            {
                Properties.Settings.Default.Language = this.lvLang.SelectedItems[0].Text.Substring(0, 2).ToLower();
            }

            // Save currelt language template modifications
            SaveTemporaryCustomerCompanyTexts(_activeLang);

            //Save Customer company names or locations
            string customerCompanyNames = null;
            string customerCompanyLocations = null;
            // An empty dictionary is stored as null rather than "", and LoadCurrentValues skips a
            // null setting. A single entry {de: "A"} is stored as "de|A|".
            if (_customerCompanyNames.Count > 0)
            {
                customerCompanyNames = "";
                foreach (KeyValuePair<string, string> pair in _customerCompanyNames)
                {
                    customerCompanyNames += pair.Key + "|" + pair.Value + "|";
                }
            }
            if (_customerCompanyLocations.Count > 0)
            {
                customerCompanyLocations = "";
                foreach (KeyValuePair<string, string> pair in _customerCompanyLocations)
                {
                    customerCompanyLocations += pair.Key + "|" + pair.Value + "|";
                }
            }
            transformer.Properties.Settings.Default.ReportCompanyName = customerCompanyNames;
            transformer.Properties.Settings.Default.ReportCompanyLocation = customerCompanyLocations;

            Properties.Settings.Default.OpenOnlyKnownFormats = chkOnlyKnownFormats.Checked;
            Properties.Settings.Default.DetectExtFileChange = chkExtFileChange.Checked;
            Properties.Settings.Default.SaveSession = chkLoadLastOpened.Checked;
            Properties.Settings.Default.DragDrop = chkDragDrop.Checked;

            fileeditor.Properties.Settings.Default.OsHandling = cboOsHandling.SelectedIndex;
            Properties.Settings.Default.BackupFiles = chkBackup.Checked;
            // 0 means autosave is off. The checkbox is disabled whenever backups are off, so
            // clearing backups also stores 0.
            if (chkBackupAuto.Enabled && chkBackupAuto.Checked)
            {
                Properties.Settings.Default.BackupAuto = Convert.ToInt32(numBackupAuto.Value);
            }
            else
            {
                Properties.Settings.Default.BackupAuto = 0;
            }
            Properties.Settings.Default.BackupVersions = chkBackupVersions.Checked;

            Properties.Settings.Default.DetectCalcInputChange = chkCalcDetectInputChange.Checked;
            Properties.Settings.Default.HtmlViewer = cboCalcHtmlView.SelectedIndex;
            {
                // For "Name (app.exe)", the text after the first '(' with ')' trimmed gives
                // "app.exe". Text without a parenthesis, as in the internal-viewer list, keeps
                // "IEXPLORE.EXE".
                string browser = "IEXPLORE.EXE";
                if (cboCalcHtmlBrowser.Text.IndexOf("(") > -1)
                {
                    browser = cboCalcHtmlBrowser.Text.Substring(cboCalcHtmlBrowser.Text.IndexOf("(") + 1).TrimEnd(new char[] { ')' });
                }
                Properties.Settings.Default.HtmlBrowser = browser;
            }
            transformer.Properties.Settings.Default.ReportDecimalsCoord = (Int32)numCalcReportsDecCoord.Value;
            transformer.Properties.Settings.Default.ReportDecimalsMeasM = (Int32)numCalcReportsDecMeasM.Value;
            transformer.Properties.Settings.Default.ReportDecimalsMeasG = (Int32)numCalcReportsDecMeasG.Value;
            transformer.Properties.Settings.Default.ReportDecimalsDiffMm = (Int32)numCalcReportsDecDiffMm.Value;
            transformer.Properties.Settings.Default.ReportDecimalsDiffCc = (Int32)numCalcReportsDecDiffCc.Value;
            Properties.Settings.Default.DrawCalcSettings = chkCalcViewParameters.Checked;
            transformer.Properties.Settings.Default.DrawIntGridVectors = chkCalcViewGridVectors.Checked;
            transformer.Properties.Settings.Default.ShowAdvancedOptions = chkCalcAdvanced.Checked;

            Properties.Settings.Default.ProjectAutoNew = chkProjAutoNew.Checked;
            Properties.Settings.Default.ProjectAutoAddFiles = chkProjAutoAdd.Checked;
            Properties.Settings.Default.ProjectImportConfirm = chkProjImportConfirm.Checked;
            Properties.Settings.Default.ProjectArchiveFiles = chkProjBackupFiles.Checked;
            Properties.Settings.Default.ProjectAutoRestore = chkProjAutoRestore.Checked;

            Properties.Settings.Default.DirOpenSave = txtDirOpenSave.Text;

            transformer.Properties.Settings.Default.DirSettings = txtDirSettings.Text;
            transformer.Properties.Settings.Default.DirCommonSettings = txtDirCommonSettings.Text;
            fileeditor.Properties.Settings.Default.DirFormats = txtDirFormat.Text;
            fileeditor.Properties.Settings.Default.DirInstruments = txtDirInstruments.Text;

            // A temp path equal to the system temp folder, ignoring case, is stored as empty so it
            // keeps following the system value. LoadCurrentValues shows GetTempPath again for an
            // empty setting.
            if (txtDirTemp.Text.ToLower() != System.IO.Path.GetTempPath().ToLower())
            {
                fileeditor.Properties.Settings.Default.DirTemp = txtDirTemp.Text;
            }
            else
            {
                fileeditor.Properties.Settings.Default.DirTemp = "";
            }

            drawing.Properties.Settings.Default.MaxCacheSize = Convert.ToInt32(numMaxCacheSize.Value);

            // When registration fails and the user picks Cancel, this returns before the update
            // and proxy settings are assigned and before any Save call. Nothing from this run
            // reaches disk, although the settings objects above already hold the new values in
            // memory.
            if (tclOptions.TabPages.Contains(tabSystem))
            {
                if (!UpdateFileTypes())
                {
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            Properties.Settings.Default.UpdateAutoCheck = chkMiscAutoUpdate.Checked;

            drawing.Properties.Settings.Default.UseProxy = chkMiscUseProxy.Checked;
            drawing.Properties.Settings.Default.ProxyUrl = txtMiscProxyUrl.Text;
            drawing.Properties.Settings.Default.ProxyUseCredentials = chkMiscProxyAuth.Checked;
            drawing.Properties.Settings.Default.ProxyUser = txtMiscProxyUser.Text;
            drawing.Properties.Settings.Default.ProxyPassword = txtMiscProxyPwd.Text;

            fileeditor.Properties.Settings.Default.Save();
            transformer.Properties.Settings.Default.Save();
            drawing.Properties.Settings.Default.Save();

            Cursor.Current = Cursors.Default;
            this.Close();
        }

        /// <summary>
        /// Removes every association found at load time from both hives, then writes each listed
        /// extension into the hive chosen by the radio buttons. Failures while deleting are
        /// ignored. Returns false only when a write fails and the user cancels the warning. A
        /// failure midway leaves the extensions written before it in place.
        /// </summary>
        private bool UpdateFileTypes()
        {
            try
            {
                foreach (string str in _currentSystemTypes)
                    Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(str);
            }
            catch (Exception)
            {
            }

            try
            {
                foreach (string str in _currentUserTypes)
                    Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Classes", true).DeleteSubKeyTree(str);
            }
            catch (Exception)
            {
            }

            try
            {
                Microsoft.Win32.RegistryKey regRoot;

                if (radFileAssocSystem.Checked)
                {
                    regRoot = Microsoft.Win32.Registry.ClassesRoot;
                }
                else
                {
                    regRoot = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Classes", true);
                }
                // Each listed extension rebuilds its ProgID from scratch. Extensions that share a
                // ProgID therefore end up with the icon and description of whichever comes last in
                // the list. The list box is sorted, so with both .pk and .zi listed, the shared
                // key gets .zi's icon index 14, not 9.
                string strKey = null;
                string strType = null;
                int iIcon = 0;
                foreach (string strExtension in lstFileAssoc.Items)
                {
                    switch (strExtension)
                    {
                        case ".koo":
                        case ".coo":
                            strKey = "GeoSuite.Coordinates";
                            strType = Program.LangResx.GetString("opti_fileTypeKoo", Program.Options.LangCulture);
                            iIcon = 6;
                            break;
                        case ".res":
                            strKey = "GeoSuite.Result.Coordinates";
                            strType = Program.LangResx.GetString("opti_fileTypeRes", Program.Options.LangCulture);
                            iIcon = 10;
                            break;
                        case ".pe":
                            strKey = "GeoSuite.Coordinates.PE";
                            strType = Program.LangResx.GetString("opti_fileTypePe", Program.Options.LangCulture);
                            iIcon = 8;
                            break;
                        case ".pk":
                            strKey = "GeoSuite.Coordinates.PK";
                            strType = Program.LangResx.GetString("opti_fileTypePk", Program.Options.LangCulture);
                            iIcon = 9;
                            break;
                        case ".lv":
                            strKey = "GeoSuite.Coordinates.LV";
                            strType = Program.LangResx.GetString("opti_fileTypeLv", Program.Options.LangCulture);
                            iIcon = 13;
                            break;
                        case ".mi":
                            strKey = "GeoSuite.Coordinates.MI";
                            strType = Program.LangResx.GetString("opti_fileTypeMi", Program.Options.LangCulture);
                            iIcon = 15;
                            break;
                        case ".zi":
                            strKey = "GeoSuite.Coordinates.PK";
                            strType = Program.LangResx.GetString("opti_fileTypePk", Program.Options.LangCulture);
                            iIcon = 14;
                            break;
                        case ".3d":
                            strKey = "GeoSuite.Coordinates.3D";
                            strType = Program.LangResx.GetString("opti_fileType3d", Program.Options.LangCulture);
                            iIcon = 1;
                            break;
                        case ".en":
                            strKey = "GeoSuite.Coordinates.EN";
                            strType = Program.LangResx.GetString("opti_fileTypeEn", Program.Options.LangCulture);
                            iIcon = 5;
                            break;
                        case ".ed":
                            strKey = "GeoSuite.Coordinates.ED";
                            strType = Program.LangResx.GetString("opti_fileTypeEd", Program.Options.LangCulture);
                            iIcon = 2;
                            break;
                        case ".em":
                            strKey = "GeoSuite.Coordinates.EM";
                            strType = Program.LangResx.GetString("opti_fileTypeEm", Program.Options.LangCulture);
                            iIcon = 4;
                            break;
                        case ".el":
                            strKey = "GeoSuite.Coordinates.EL";
                            strType = Program.LangResx.GetString("opti_fileTypeEl", Program.Options.LangCulture);
                            iIcon = 3;
                            break;
                        case ".mes":
                            strKey = "GeoSuite.Measures";
                            strType = Program.LangResx.GetString("opti_fileTypeMes", Program.Options.LangCulture);
                            iIcon = 7;
                            break;
                        case ".niv":
                            strKey = "PCNIV.Measures";
                            strType = Program.LangResx.GetString("opti_fileTypeNiv", Program.Options.LangCulture);
                            iIcon = 17;
                            break;
                        case ".gsp":
                            strKey = "GeoSuite.Project";
                            strType = Program.LangResx.GetString("opti_fileTypeGsp", Program.Options.LangCulture);
                            iIcon = 11;
                            break;
                        case ".gsj":
                            strKey = "GeoSuite.BatchJob";
                            strType = Program.LangResx.GetString("opti_fileTypeGsj", Program.Options.LangCulture);
                            iIcon = 18;
                            break;
                        case ".crd":
                            strKey = "GeoSuite.Coordinates.Bernese";
                            strType = Program.LangResx.GetString("opti_fileTypeCrd", Program.Options.LangCulture);
                            iIcon = 16;
                            break;
                        default:
                            strKey = "GeoSuite.Generic";
                            strType = Program.LangResx.GetString("opti_fileTypeOther", Program.Options.LangCulture);
                            iIcon = 12;
                            break;
                    }

                    // An extension key owned by another program is deleted so it can be taken
                    // over. DeleteSubKey throws when that key has subkeys, which ends the whole
                    // loop in the catch below.
                    if (regRoot.OpenSubKey(strExtension) != null &&
                        !regRoot.OpenSubKey(strExtension).GetValue("").ToString().StartsWith("GeoSuite"))
                    {
                        regRoot.DeleteSubKey(strExtension);
                    }
                    regRoot.CreateSubKey(strExtension);
                    // The extension's default value names the ProgID, which holds the description,
                    // icon and open command.
                    regRoot.OpenSubKey(strExtension, true).SetValue("", strKey, RegistryValueKind.String);

                    if (regRoot.OpenSubKey(strKey) != null)
                        regRoot.DeleteSubKeyTree(strKey);
                    Application.DoEvents();
                    regRoot.CreateSubKey(strKey);
                    regRoot.OpenSubKey(strKey, true).SetValue("", strType, RegistryValueKind.String);
                    regRoot.CreateSubKey(strKey);
                    Microsoft.Win32.RegistryKey regKey = regRoot.OpenSubKey(strKey, true);
                    regKey.CreateSubKey("DefaultIcon");
                    // The icon reference is "executable path,index", where the index picks an icon
                    // embedded in the executable.
                    regKey.OpenSubKey("DefaultIcon", true).SetValue("", Application.ExecutablePath + "," + iIcon.ToString());
                    regKey.CreateSubKey("Shell");
                    regKey.OpenSubKey("Shell", true).CreateSubKey("Open");
                    regKey.OpenSubKey(@"Shell\Open", true).CreateSubKey("Command");
                    // Both the executable path and %1 are quoted so paths with spaces arrive as
                    // single arguments.
                    regKey.OpenSubKey(@"Shell\Open\Command", true).SetValue("", "\"" + Application.ExecutablePath + "\" \"%1\"");
                }
            }
            catch (Exception)
            {
                // The resource text stores line breaks as a literal "\n", turned into real
                // newlines here. OK continues the save as if registration had succeeded; Cancel
                // aborts it.
                if (MessageBox.Show(this, Program.LangResx.GetString("opti_msgFileTypeError", Program.Options.LangCulture).Replace(@"\n", "\n"), grpSystem.Text,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// SaveValues reads chkBackupAuto.Enabled, so the enabled state set here also decides
        /// whether autosave is stored.
        /// </summary>
        private void chkBackup_CheckedChanged(object sender, System.EventArgs e)
        {
            chkBackupAuto.Enabled = chkBackup.Checked;
            chkBackupVersions.Enabled = chkBackup.Checked;
            lblBackupDir.Enabled = chkBackup.Checked;
            txtBackupDir.Enabled = chkBackup.Checked;
            btnBackupDir.Enabled = chkBackup.Checked;
        }

        private void chkBackupAuto_CheckedChanged(object sender, System.EventArgs e)
        {
            numBackupAuto.Enabled = chkBackupAuto.Checked;
            lblBackupAuto.Enabled = chkBackupAuto.Checked;
        }

        private void btnBackupDir_Click(object sender, System.EventArgs e)
        {
            var dlgBrowser = new FolderBrowserDialog();
            dlgBrowser.Description = this.lblBackupDir.Text;
            dlgBrowser.SelectedPath = this.txtBackupDir.Text;
            if (dlgBrowser.ShowDialog(this) == DialogResult.OK)
            {
                this.txtBackupDir.Text = dlgBrowser.SelectedPath;
            }
        }

        private void lstFileAssoc_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected.
            btnFileAssocDel.Enabled = (lstFileAssoc.SelectedIndex > -1);
        }

        private void btnFileAssocDel_Click(object sender, System.EventArgs e)
        {
            // Runs from the end because each removal shrinks SelectedItems; counting up would skip
            // entries.
            for (int i = lstFileAssoc.SelectedItems.Count - 1; i >= 0; i--)
            {
                lstFileAssoc.Items.Remove(lstFileAssoc.SelectedItems[i]);
            }
        }

        private void btnFileAssocAdd_Click(object sender, System.EventArgs e)
        {
            InputBox The_dlg = new InputBox();
            string str;

            while (true)
            {
                if (The_dlg.ShowDialog(Program.LangResx.GetString("opti_msgFileTypeInput", Program.Options.LangCulture).Replace(@"\n", "\n"),
                    Program.LangResx.GetString("opti_msgFileTypeAdd", Program.Options.LangCulture), "", false, false) != DialogResult.OK)
                    return;
                str = The_dlg.InputText;
                if (!str.StartsWith("."))
                    str = "." + str;
                // After the dot is added, input is accepted only if it has no invalid file-name
                // character and no dot after the first position. "abc" and ".abc" both give
                // ".abc", while "a.b" becomes ".a.b" and is rejected.
                if (str.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) <= -1 && str.LastIndexOf(".") <= 0)
                    break;
                MessageBox.Show(this, Program.LangResx.GetString("opti_msgFileTypeInputError", Program.Options.LangCulture),
                    Program.LangResx.GetString("opti_msgFileTypeAdd", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            try
            {
                string strType = null;
                if (Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(str) != null)
                {
                    strType = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(str).GetValue("").ToString();
                }
                else if (Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Classes\" + str) != null)
                {
                    strType = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Classes\" + str).GetValue("").ToString();
                }
                // Only Yes continues; No and Cancel leave the list unchanged. If reading the
                // registry fails, the confirmation is skipped and the extension is added.
                if (strType != null && MessageBox.Show(this, Program.LangResx.GetString("opti_msgFileTypeUsed", Program.Options.LangCulture).Replace("{EXTENSION}", str).Replace("TYPE", strType).Replace(@"\n", "\n"),
                        Program.LangResx.GetString("opti_msgFileTypeAdd", Program.Options.LangCulture), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                    return;
            }
            catch (Exception)
            {
            }
            // Extensions are kept lowercase, and one already listed is not added again.
            if (!lstFileAssoc.Items.Contains(str.ToString().ToLower()))
                lstFileAssoc.Items.Add(str.ToString().ToLower());
        }

        /// <summary>
        /// Restores the default set. Other extensions known to UpdateFileTypes, such as .coo, .crd
        /// or .gsj, must be added by hand.
        /// </summary>
        private void btnFileAssocDef_Click(object sender, System.EventArgs e)
        {
            lstFileAssoc.Items.Clear();
            lstFileAssoc.Items.Add(".koo");
            lstFileAssoc.Items.Add(".pe");
            lstFileAssoc.Items.Add(".pk");
            lstFileAssoc.Items.Add(".3d");
            lstFileAssoc.Items.Add(".en");
            lstFileAssoc.Items.Add(".ed");
            lstFileAssoc.Items.Add(".el");
            lstFileAssoc.Items.Add(".em");
            lstFileAssoc.Items.Add(".res");
            lstFileAssoc.Items.Add(".mes");
            lstFileAssoc.Items.Add(".niv");
            lstFileAssoc.Items.Add(".gsp");
        }

        /// <summary>
        /// Tabs whose features the main window hides are removed. On NT-based Windows, each hive is
        /// probed by writing and deleting a dummy value. A failing probe disables that scope's
        /// radio button, and the file-type tab is removed when neither hive is writable.
        /// </summary>
        private void OptionsWindow_Load(object sender, System.EventArgs e)
        {
            if (!_parent.mnuProject.Visible)
            {
                tclOptions.TabPages.Remove(tabProj);
            }

            if (!_parent.mnuCalc.Visible)
            {
                tclOptions.TabPages.Remove(tabCalc);
            }

            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // Check assocations if admin rights granted
                try
                {
                    Microsoft.Win32.Registry.ClassesRoot.SetValue("GeoSuite", "internal check");
                    Microsoft.Win32.Registry.ClassesRoot.DeleteValue("GeoSuite");
                    radFileAssocSystem.Enabled = true;
                }
                catch (Exception)
                {
                    radFileAssocSystem.Enabled = false;
                }

                // Check user assocations
                try
                {
                    Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Classes", true).SetValue("GeoSuite", "internal check");
                    Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Classes", true).DeleteValue("GeoSuite");
                    radFileAssocUser.Enabled = true;
                }
                catch (Exception)
                {
                    radFileAssocUser.Enabled = false;

                    if (!radFileAssocSystem.Enabled)
                    {
                        tclOptions.TabPages.Remove(tabSystem);
                    }
                }
            }
            else
                tclOptions.TabPages.Remove(tabSystem);
        }

        /// <summary>
        /// The label is anchored only at the top while the spinner is anchored right, so the label
        /// is moved by hand to stay above the spinner.
        /// </summary>
        private void OptionsWindow_Resize(object sender, System.EventArgs e)
        {
            lblMaxCacheSize.Left = numMaxCacheSize.Left;
        }

        private void btnDirOpenSave_Click(object sender, System.EventArgs e)
        {
            var dlgBrowser = new FolderBrowserDialog();
            dlgBrowser.Description = this.lblDirOpenSave.Text;
            dlgBrowser.SelectedPath = this.txtDirOpenSave.Text;
            if (dlgBrowser.ShowDialog(this) == DialogResult.OK)
            {
                this.txtDirOpenSave.Text = dlgBrowser.SelectedPath;
            }
        }

        private void btnDirFormat_Click(object sender, System.EventArgs e)
        {
            var dlgBrowser = new FolderBrowserDialog();
            dlgBrowser.Description = this.lblDirFormat.Text;
            dlgBrowser.SelectedPath = this.txtDirFormat.Text;
            if (dlgBrowser.ShowDialog(this) == DialogResult.OK)
            {
                this.txtDirFormat.Text = dlgBrowser.SelectedPath;
            }
        }

        private void btnDirTemp_Click(object sender, System.EventArgs e)
        {
            var dlgBrowser = new FolderBrowserDialog();
            dlgBrowser.Description = this.lblDirTemp.Text;
            dlgBrowser.SelectedPath = this.txtDirTemp.Text;
            if (dlgBrowser.ShowDialog(this) == DialogResult.OK)
            {
                this.txtDirTemp.Text = dlgBrowser.SelectedPath;
            }
        }

        /// <summary>
        /// Switches the UI language at once. The current boxes are stored under the old id, the
        /// main window and LNAUS files are refreshed, and the boxes are loaded for the new id. Does
        /// nothing when the selection is already the active language. SaveValues also calls this,
        /// passing null EventArgs.
        /// </summary>
        private void lvLang_DoubleClick(object sender, System.EventArgs e)
        {
            if (this.lvLang.SelectedItems.Count == 1)
            {
                string lang = this.lvLang.SelectedItems[0].Text.Substring(0, 2).ToLower();
                if (Program.Options.LangId != lang)
                {
                    // Save currelt language template modifications
                    SaveTemporaryCustomerCompanyTexts(_activeLang);

                    // Switch to newly selected language
                    Program.Options.LangId = lang;
                    _activeLang = lang;
                    this._parent.UpdateUILanguage();
                    this.UpdateFileWindowLnaus();

                    // Load customer texts depending on selected language
                    if (_customerCompanyNames.ContainsKey(lang))
                    {
                        txtLangCompanyName.Text = _customerCompanyNames[lang];
                    }
                    else
                    {
                        txtLangCompanyName.Text = "";
                    }
                    if (_customerCompanyLocations.ContainsKey(lang))
                    {
                        txtLangCompanyLocation.Text = _customerCompanyLocations[lang];
                    }
                    else
                    {
                        txtLangCompanyLocation.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// _activeLang names the language whose texts the boxes currently hold. The boxes are
        /// stored under it before they switch to the clicked language, and it is updated last.
        /// </summary>
        private void lvLang_Click(object sender, System.EventArgs e)
        {
            if (this.lvLang.SelectedItems.Count > 0)
            {
                // Save currelt language template modifications
                SaveTemporaryCustomerCompanyTexts(_activeLang);

                // Select current language in UI LangID
                if (cboLangHelp.Items.Contains(this.lvLang.SelectedItems[0].Text))
                {
                    cboLangHelp.SelectedItem = this.lvLang.SelectedItems[0].Text;
                }
                else
                {
                    cboLangHelp.SelectedItem = Program.LangResx.GetString("main_msgLangFR", Program.Options.LangCulture);
                }
                string lang = this.lvLang.SelectedItems[0].Text.Substring(0, 2).ToLower();

                // Load customer texts depending on selected language
                if (_customerCompanyNames.ContainsKey(lang))
                {
                    txtLangCompanyName.Text = _customerCompanyNames[lang];
                }
                else
                {
                    txtLangCompanyName.Text = "";
                }
                if (_customerCompanyLocations.ContainsKey(lang))
                {
                    txtLangCompanyLocation.Text = _customerCompanyLocations[lang];
                }
                else
                {
                    txtLangCompanyLocation.Text = "";
                }

                // Set as favourite language to switch temporary textx with next selected language
                _activeLang = lang;
            }

        }

        private void chkProjBackupFiles_CheckedChanged(object sender, System.EventArgs e)
        {
            chkProjAutoRestore.Enabled = chkProjBackupFiles.Checked;
        }

        private void lnkMiscUpdate_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(e.Link.LinkData.ToString());
        }

        /// <summary>
        /// The internal viewer offers only the IEXPLORE.EXE entry and disables the list, showing a
        /// localized "unavailable" item when that entry is not found. The external viewer lists
        /// every browser as "Name (exe)".
        /// </summary>
        private void cboCalcHtmlView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string[,] webBrowser = Program.GetWebBrowsers();
            if (cboCalcHtmlView.SelectedIndex == 0)
            {
                cboCalcHtmlBrowser.Enabled = false;
                cboCalcHtmlBrowser.Items.Clear();
                if (webBrowser != null)
                {
                    // GetWebBrowsers returns rows of three columns, so Length / 3 is the row
                    // count: two browsers give Length 6 and i = 0..1. Column 0 is the executable
                    // name and column 1 the display name.
                    for (int i = 0; i < webBrowser.Length / 3; i++)
                    {
                        if (webBrowser[i, 0].CompareTo("IEXPLORE.EXE") == 0)
                        {
                            cboCalcHtmlBrowser.Items.Add(webBrowser[i, 1]);
                            break;
                        }
                    }
                    if (cboCalcHtmlBrowser.Items.Count == 0)
                    {
                        cboCalcHtmlBrowser.Items.Add(Program.LangResx.GetString("opti_msgHtmlUnavailable", Program.Options.LangCulture));
                    }
                }
            }
            else
            {
                cboCalcHtmlBrowser.Enabled = true;
                cboCalcHtmlBrowser.Items.Clear();
                if (webBrowser != null)
                {
                    for (int i = 0; i < webBrowser.Length / 3; i++)
                    {
                        cboCalcHtmlBrowser.Items.Add(webBrowser[i, 1] + " (" + webBrowser[i, 0].ToLowerInvariant() + ")");
                    }
                }
            }
            // The combo is Sorted, so index 0 is the alphabetically first entry, not the first
            // browser row.
            if (cboCalcHtmlBrowser.Items.Count > 0)
            {
                cboCalcHtmlBrowser.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Deletes only the files directly in the cache folder and skips any that cannot be
        /// deleted. The button stays disabled afterwards, so it works once per dialog.
        /// </summary>
        private void btnDirCache_Click(object sender, System.EventArgs e)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + "dortavel" +
                    Path.DirectorySeparatorChar + "geosuite" + Path.DirectorySeparatorChar + "cache" + Path.DirectorySeparatorChar;
            btnDirCache.Enabled = false;
            if (Directory.Exists(path))
            {
                btnDirCache.Cursor = Cursors.WaitCursor;
                foreach (string file in Directory.GetFiles(path))
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception)
                    {
                    }
                }
                btnDirCache.Cursor = Cursors.Default;
            }
        }

        private void txtBackupDir_DoubleClick(object sender, System.EventArgs e)
        {
            this.btnBackupDir_Click(sender, e);
        }

        private void txtDirOpenSave_DoubleClick(object sender, System.EventArgs e)
        {
            this.btnDirOpenSave_Click(sender, e);
        }

        private void txtDirCommonSettings_DoubleClick(object sender, System.EventArgs e)
        {
            this.btnDirCommonSettings_Click(sender, e);
        }

        private void txtDirSettings_DoubleClick(object sender, System.EventArgs e)
        {
            this.btnDirSettings_Click(sender, e);
        }

        private void txtDirFormat_DoubleClick(object sender, System.EventArgs e)
        {
            this.btnDirFormat_Click(sender, e);
        }

        private void txtDirTemp_DoubleClick(object sender, System.EventArgs e)
        {
            this.btnDirTemp_Click(sender, e);
        }

        private void btnDirSettings_Click(object sender, System.EventArgs e)
        {
            var dlgBrowser = new FolderBrowserDialog();
            dlgBrowser.Description = this.lblDirSettings.Text;
            dlgBrowser.SelectedPath = this.txtDirSettings.Text;
            if (dlgBrowser.ShowDialog(this) == DialogResult.OK)
            {
                this.txtDirSettings.Text = dlgBrowser.SelectedPath;
            }
        }

        private void btnDirCommonSettings_Click(object sender, System.EventArgs e)
        {
            var dlgBrowser = new FolderBrowserDialog();
            dlgBrowser.Description = this.lblDirCommonSettings.Text;
            dlgBrowser.SelectedPath = this.txtDirCommonSettings.Text;
            if (dlgBrowser.ShowDialog(this) == DialogResult.OK)
            {
                this.txtDirCommonSettings.Text = dlgBrowser.SelectedPath;
            }
        }

        private void chkCalcViewParameters_CheckedChanged(object sender, System.EventArgs e)
        {
            chkCalcViewGridVectors.Enabled = chkCalcViewParameters.Checked;
        }

        /// <summary>
        /// The user picks the Instruments.xml file itself; only its directory is stored.
        /// </summary>
        private void btnDirInstruments_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlgBrowser = new OpenFileDialog();
            dlgBrowser.InitialDirectory = this.txtDirInstruments.Text;
            dlgBrowser.Title = this.lblDirInstruments.Text;
            dlgBrowser.Filter = "Instruments.xml|Instruments.xml";
            dlgBrowser.RestoreDirectory = true;
            dlgBrowser.Multiselect = false;
            dlgBrowser.CheckFileExists = true;
            if (dlgBrowser.ShowDialog(this) == DialogResult.OK)
            {
                this.txtDirInstruments.Text = Path.GetDirectoryName(dlgBrowser.FileName);
            }
        }

        /// <summary>
        /// Calls the credentials handler so the user and password fields follow both checkboxes.
        /// </summary>
        private void chkMiscUseProxy_CheckedChanged(object sender, System.EventArgs e)
        {
            bool usage = chkMiscUseProxy.Checked;
            lblMiscProxyUrl.Enabled = usage;
            txtMiscProxyUrl.Enabled = usage;
            chkMiscProxyAuth.Enabled = usage;
            chkMiscProxyAuth_CheckedChanged(sender, e);
        }

        private void chkMiscProxyAuth_CheckedChanged(object sender, System.EventArgs e)
        {
            // Credential fields are enabled only when the auth box is both checked and enabled, so
            // turning the proxy off disables them too.
            bool usage = chkMiscProxyAuth.Checked && chkMiscProxyAuth.Enabled;
            lblMiscProxyUser.Enabled = usage;
            txtMiscProxyUser.Enabled = usage;
            lblMiscProxyPwd.Enabled = usage;
            txtMiscProxyPwd.Enabled = usage;
        }

        private void chkProjAutoNew_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The spinner ranges set here bound what LoadCurrentValues may assign: autosave 2..60
        /// minutes, coordinate and measure decimals 0..6, difference decimals 0..3, cache 0..500 in
        /// steps of 5. The language ids used elsewhere come from the first two letters of the
        /// lvLang item texts.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Deutsch", "langDe16.gif");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("English", "langEn16.gif");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Français", "langFr16.gif");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("Italiano", 3);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsWindow));
            this.tclOptions = new System.Windows.Forms.TabControl();
            this.tabLang = new System.Windows.Forms.TabPage();
            this.grpLang = new System.Windows.Forms.GroupBox();
            this.txtLangCompanyLocation = new System.Windows.Forms.TextBox();
            this.lblLangCompanyLocation = new System.Windows.Forms.Label();
            this.txtLangCompanyName = new System.Windows.Forms.TextBox();
            this.lblLangCompanyName = new System.Windows.Forms.Label();
            this.lblLangDblClick = new System.Windows.Forms.Label();
            this.lblLangUI = new System.Windows.Forms.Label();
            this.cboLangHelp = new System.Windows.Forms.ComboBox();
            this.lblLangHelp = new System.Windows.Forms.Label();
            this.lvLang = new System.Windows.Forms.ListView();
            this.colLang = new System.Windows.Forms.ColumnHeader();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.tabFile = new System.Windows.Forms.TabPage();
            this.grpFile = new System.Windows.Forms.GroupBox();
            this.numBackupAuto = new System.Windows.Forms.NumericUpDown();
            this.lblBackupAuto = new System.Windows.Forms.Label();
            this.chkOnlyKnownFormats = new System.Windows.Forms.CheckBox();
            this.btnBackupDir = new System.Windows.Forms.Button();
            this.txtBackupDir = new System.Windows.Forms.TextBox();
            this.lblBackupDir = new System.Windows.Forms.Label();
            this.chkBackupVersions = new System.Windows.Forms.CheckBox();
            this.chkBackupAuto = new System.Windows.Forms.CheckBox();
            this.chkBackup = new System.Windows.Forms.CheckBox();
            this.chkLoadLastOpened = new System.Windows.Forms.CheckBox();
            this.cboOsHandling = new System.Windows.Forms.ComboBox();
            this.chkExtFileChange = new System.Windows.Forms.CheckBox();
            this.lblOsHandling = new System.Windows.Forms.Label();
            this.chkDragDrop = new System.Windows.Forms.CheckBox();
            this.tabCalc = new System.Windows.Forms.TabPage();
            this.grpCalc = new System.Windows.Forms.GroupBox();
            this.chkCalcAdvanced = new System.Windows.Forms.CheckBox();
            this.lblCalcAdvanced = new System.Windows.Forms.Label();
            this.lblCalcFiles = new System.Windows.Forms.Label();
            this.chkCalcDetectInputChange = new System.Windows.Forms.CheckBox();
            this.chkCalcViewGridVectors = new System.Windows.Forms.CheckBox();
            this.chkCalcViewParameters = new System.Windows.Forms.CheckBox();
            this.lblCalcView = new System.Windows.Forms.Label();
            this.cboCalcHtmlBrowser = new System.Windows.Forms.ComboBox();
            this.lblCalcHtmlBrowser = new System.Windows.Forms.Label();
            this.cboCalcHtmlView = new System.Windows.Forms.ComboBox();
            this.lblCalcHtmlView = new System.Windows.Forms.Label();
            this.numCalcReportsDecDiffCc = new System.Windows.Forms.NumericUpDown();
            this.numCalcReportsDecDiffMm = new System.Windows.Forms.NumericUpDown();
            this.numCalcReportsDecMeasG = new System.Windows.Forms.NumericUpDown();
            this.numCalcReportsDecMeasM = new System.Windows.Forms.NumericUpDown();
            this.numCalcReportsDecCoord = new System.Windows.Forms.NumericUpDown();
            this.lblCalcReportsDecDiffCc = new System.Windows.Forms.Label();
            this.lblCalcReportsDecDiffMm = new System.Windows.Forms.Label();
            this.lblCalcReportsDecMeasG = new System.Windows.Forms.Label();
            this.lblCalcReportsDecMeasM = new System.Windows.Forms.Label();
            this.lblCalcReportsDecCoord = new System.Windows.Forms.Label();
            this.lblCalcReportsDecimals = new System.Windows.Forms.Label();
            this.lblCalcReports = new System.Windows.Forms.Label();
            this.tabProj = new System.Windows.Forms.TabPage();
            this.grpProj = new System.Windows.Forms.GroupBox();
            this.chkProjAutoNew = new System.Windows.Forms.CheckBox();
            this.chkProjAutoRestore = new System.Windows.Forms.CheckBox();
            this.chkProjAutoAdd = new System.Windows.Forms.CheckBox();
            this.chkProjBackupFiles = new System.Windows.Forms.CheckBox();
            this.tabDir = new System.Windows.Forms.TabPage();
            this.grpDir = new System.Windows.Forms.GroupBox();
            this.btnDirInstruments = new System.Windows.Forms.Button();
            this.txtDirInstruments = new System.Windows.Forms.TextBox();
            this.lblDirInstruments = new System.Windows.Forms.Label();
            this.btnDirSettings = new System.Windows.Forms.Button();
            this.txtDirSettings = new System.Windows.Forms.TextBox();
            this.numMaxCacheSize = new System.Windows.Forms.NumericUpDown();
            this.lblMaxCacheSize = new System.Windows.Forms.Label();
            this.btnDirCache = new System.Windows.Forms.Button();
            this.txtDirCache = new System.Windows.Forms.TextBox();
            this.lblDirCache = new System.Windows.Forms.Label();
            this.lblDirSettings = new System.Windows.Forms.Label();
            this.btnDirTemp = new System.Windows.Forms.Button();
            this.txtDirTemp = new System.Windows.Forms.TextBox();
            this.lblDirTemp = new System.Windows.Forms.Label();
            this.btnDirFormat = new System.Windows.Forms.Button();
            this.txtDirFormat = new System.Windows.Forms.TextBox();
            this.lblDirFormat = new System.Windows.Forms.Label();
            this.btnDirCommonSettings = new System.Windows.Forms.Button();
            this.txtDirCommonSettings = new System.Windows.Forms.TextBox();
            this.lblDirCommonSettings = new System.Windows.Forms.Label();
            this.btnDirOpenSave = new System.Windows.Forms.Button();
            this.txtDirOpenSave = new System.Windows.Forms.TextBox();
            this.lblDirOpenSave = new System.Windows.Forms.Label();
            this.tabSystem = new System.Windows.Forms.TabPage();
            this.grpSystem = new System.Windows.Forms.GroupBox();
            this.radFileAssocUser = new System.Windows.Forms.RadioButton();
            this.radFileAssocSystem = new System.Windows.Forms.RadioButton();
            this.btnFileAssocDef = new System.Windows.Forms.Button();
            this.btnFileAssocDel = new System.Windows.Forms.Button();
            this.btnFileAssocAdd = new System.Windows.Forms.Button();
            this.lstFileAssoc = new System.Windows.Forms.ListBox();
            this.lblFileAssoc = new System.Windows.Forms.Label();
            this.tabMisc = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblMiscProxyPwd = new System.Windows.Forms.Label();
            this.txtMiscProxyPwd = new System.Windows.Forms.TextBox();
            this.txtMiscProxyUser = new System.Windows.Forms.TextBox();
            this.lblMiscProxyUser = new System.Windows.Forms.Label();
            this.chkMiscProxyAuth = new System.Windows.Forms.CheckBox();
            this.txtMiscProxyUrl = new System.Windows.Forms.TextBox();
            this.lblMiscProxyUrl = new System.Windows.Forms.Label();
            this.chkMiscUseProxy = new System.Windows.Forms.CheckBox();
            this.lnkMiscUpdate = new System.Windows.Forms.LinkLabel();
            this.chkMiscAutoUpdate = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.help = new System.Windows.Forms.HelpProvider();
            this.chkProjImportConfirm = new System.Windows.Forms.CheckBox();
            this.tclOptions.SuspendLayout();
            this.tabLang.SuspendLayout();
            this.grpLang.SuspendLayout();
            this.tabFile.SuspendLayout();
            this.grpFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBackupAuto)).BeginInit();
            this.tabCalc.SuspendLayout();
            this.grpCalc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCalcReportsDecDiffCc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCalcReportsDecDiffMm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCalcReportsDecMeasG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCalcReportsDecMeasM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCalcReportsDecCoord)).BeginInit();
            this.tabProj.SuspendLayout();
            this.grpProj.SuspendLayout();
            this.tabDir.SuspendLayout();
            this.grpDir.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxCacheSize)).BeginInit();
            this.tabSystem.SuspendLayout();
            this.grpSystem.SuspendLayout();
            this.tabMisc.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tclOptions
            // 
            this.tclOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tclOptions.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tclOptions.Controls.Add(this.tabLang);
            this.tclOptions.Controls.Add(this.tabFile);
            this.tclOptions.Controls.Add(this.tabCalc);
            this.tclOptions.Controls.Add(this.tabProj);
            this.tclOptions.Controls.Add(this.tabDir);
            this.tclOptions.Controls.Add(this.tabSystem);
            this.tclOptions.Controls.Add(this.tabMisc);
            this.tclOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tclOptions.HotTrack = true;
            this.tclOptions.Location = new System.Drawing.Point(8, 8);
            this.tclOptions.Multiline = true;
            this.tclOptions.Name = "tclOptions";
            this.tclOptions.SelectedIndex = 0;
            this.tclOptions.Size = new System.Drawing.Size(626, 399);
            this.tclOptions.TabIndex = 0;
            // 
            // tabLang
            // 
            this.tabLang.Controls.Add(this.grpLang);
            this.tabLang.Location = new System.Drawing.Point(4, 25);
            this.tabLang.Name = "tabLang";
            this.tabLang.Size = new System.Drawing.Size(618, 370);
            this.tabLang.TabIndex = 5;
            this.tabLang.Text = "Languages";
            this.tabLang.UseVisualStyleBackColor = true;
            // 
            // grpLang
            // 
            this.grpLang.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpLang.Controls.Add(this.txtLangCompanyLocation);
            this.grpLang.Controls.Add(this.lblLangCompanyLocation);
            this.grpLang.Controls.Add(this.txtLangCompanyName);
            this.grpLang.Controls.Add(this.lblLangCompanyName);
            this.grpLang.Controls.Add(this.lblLangDblClick);
            this.grpLang.Controls.Add(this.lblLangUI);
            this.grpLang.Controls.Add(this.cboLangHelp);
            this.grpLang.Controls.Add(this.lblLangHelp);
            this.grpLang.Controls.Add(this.lvLang);
            this.help.SetHelpString(this.grpLang, "");
            this.grpLang.Location = new System.Drawing.Point(0, 0);
            this.grpLang.Name = "grpLang";
            this.help.SetShowHelp(this.grpLang, true);
            this.grpLang.Size = new System.Drawing.Size(618, 367);
            this.grpLang.TabIndex = 2;
            this.grpLang.TabStop = false;
            // 
            // txtLangCompanyLocation
            // 
            this.txtLangCompanyLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLangCompanyLocation.Location = new System.Drawing.Point(248, 144);
            this.txtLangCompanyLocation.Name = "txtLangCompanyLocation";
            this.txtLangCompanyLocation.Size = new System.Drawing.Size(352, 20);
            this.txtLangCompanyLocation.TabIndex = 5;
            // 
            // lblLangCompanyLocation
            // 
            this.lblLangCompanyLocation.AutoSize = true;
            this.lblLangCompanyLocation.Location = new System.Drawing.Point(248, 128);
            this.lblLangCompanyLocation.Name = "lblLangCompanyLocation";
            this.lblLangCompanyLocation.Size = new System.Drawing.Size(174, 13);
            this.lblLangCompanyLocation.TabIndex = 1228;
            this.lblLangCompanyLocation.Text = "Company location for reports/prints:";
            // 
            // txtLangCompanyName
            // 
            this.txtLangCompanyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLangCompanyName.Location = new System.Drawing.Point(248, 104);
            this.txtLangCompanyName.Name = "txtLangCompanyName";
            this.txtLangCompanyName.Size = new System.Drawing.Size(352, 20);
            this.txtLangCompanyName.TabIndex = 4;
            // 
            // lblLangCompanyName
            // 
            this.lblLangCompanyName.AutoSize = true;
            this.lblLangCompanyName.Location = new System.Drawing.Point(248, 88);
            this.lblLangCompanyName.Name = "lblLangCompanyName";
            this.lblLangCompanyName.Size = new System.Drawing.Size(163, 13);
            this.lblLangCompanyName.TabIndex = 1226;
            this.lblLangCompanyName.Text = "Company name for reports/prints:";
            // 
            // lblLangDblClick
            // 
            this.lblLangDblClick.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLangDblClick.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblLangDblClick.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblLangDblClick.Location = new System.Drawing.Point(16, 340);
            this.lblLangDblClick.Name = "lblLangDblClick";
            this.lblLangDblClick.Size = new System.Drawing.Size(216, 20);
            this.lblLangDblClick.TabIndex = 1225;
            this.lblLangDblClick.Text = "Note: double-click for immediate change";
            // 
            // lblLangUI
            // 
            this.lblLangUI.AutoSize = true;
            this.lblLangUI.Location = new System.Drawing.Point(16, 24);
            this.lblLangUI.Name = "lblLangUI";
            this.lblLangUI.Size = new System.Drawing.Size(151, 13);
            this.lblLangUI.TabIndex = 32;
            this.lblLangUI.Text = "User interface and output files:";
            // 
            // cboLangHelp
            // 
            this.cboLangHelp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLangHelp.FormattingEnabled = true;
            this.cboLangHelp.Location = new System.Drawing.Point(248, 40);
            this.cboLangHelp.Name = "cboLangHelp";
            this.cboLangHelp.Size = new System.Drawing.Size(144, 21);
            this.cboLangHelp.TabIndex = 3;
            // 
            // lblLangHelp
            // 
            this.lblLangHelp.AutoSize = true;
            this.lblLangHelp.Location = new System.Drawing.Point(248, 24);
            this.lblLangHelp.Name = "lblLangHelp";
            this.lblLangHelp.Size = new System.Drawing.Size(113, 13);
            this.lblLangHelp.TabIndex = 31;
            this.lblLangHelp.Text = "Help and user manual:";
            // 
            // lvLang
            // 
            this.lvLang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.lvLang.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colLang});
            this.lvLang.FullRowSelect = true;
            this.lvLang.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.help.SetHelpKeyword(this.lvLang, "301");
            this.help.SetHelpNavigator(this.lvLang, System.Windows.Forms.HelpNavigator.TopicId);
            this.help.SetHelpString(this.lvLang, "");
            this.lvLang.HideSelection = false;
            this.lvLang.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4});
            this.lvLang.LargeImageList = this.imgList;
            this.lvLang.Location = new System.Drawing.Point(16, 40);
            this.lvLang.MultiSelect = false;
            this.lvLang.Name = "lvLang";
            this.help.SetShowHelp(this.lvLang, true);
            this.lvLang.Size = new System.Drawing.Size(216, 296);
            this.lvLang.SmallImageList = this.imgList;
            this.lvLang.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvLang.TabIndex = 2;
            this.lvLang.UseCompatibleStateImageBehavior = false;
            this.lvLang.View = System.Windows.Forms.View.Details;
            this.lvLang.Click += new System.EventHandler(this.lvLang_Click);
            this.lvLang.DoubleClick += new System.EventHandler(this.lvLang_DoubleClick);
            // 
            // colLang
            // 
            this.colLang.Width = 200;
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "langDe16.gif");
            this.imgList.Images.SetKeyName(1, "langEn16.gif");
            this.imgList.Images.SetKeyName(2, "langFr16.gif");
            this.imgList.Images.SetKeyName(3, "");
            // 
            // tabFile
            // 
            this.tabFile.Controls.Add(this.grpFile);
            this.tabFile.Location = new System.Drawing.Point(4, 25);
            this.tabFile.Name = "tabFile";
            this.tabFile.Padding = new System.Windows.Forms.Padding(3);
            this.tabFile.Size = new System.Drawing.Size(618, 370);
            this.tabFile.TabIndex = 0;
            this.tabFile.Text = "Editor / file handling";
            this.tabFile.UseVisualStyleBackColor = true;
            // 
            // grpFile
            // 
            this.grpFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFile.Controls.Add(this.numBackupAuto);
            this.grpFile.Controls.Add(this.lblBackupAuto);
            this.grpFile.Controls.Add(this.chkOnlyKnownFormats);
            this.grpFile.Controls.Add(this.btnBackupDir);
            this.grpFile.Controls.Add(this.txtBackupDir);
            this.grpFile.Controls.Add(this.lblBackupDir);
            this.grpFile.Controls.Add(this.chkBackupVersions);
            this.grpFile.Controls.Add(this.chkBackupAuto);
            this.grpFile.Controls.Add(this.chkBackup);
            this.grpFile.Controls.Add(this.chkLoadLastOpened);
            this.grpFile.Controls.Add(this.cboOsHandling);
            this.grpFile.Controls.Add(this.chkExtFileChange);
            this.grpFile.Controls.Add(this.lblOsHandling);
            this.grpFile.Controls.Add(this.chkDragDrop);
            this.grpFile.Location = new System.Drawing.Point(0, 0);
            this.grpFile.Name = "grpFile";
            this.grpFile.Size = new System.Drawing.Size(618, 367);
            this.grpFile.TabIndex = 4;
            this.grpFile.TabStop = false;
            // 
            // numBackupAuto
            // 
            this.numBackupAuto.Enabled = false;
            this.numBackupAuto.Location = new System.Drawing.Point(248, 206);
            this.numBackupAuto.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numBackupAuto.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numBackupAuto.Name = "numBackupAuto";
            this.numBackupAuto.Size = new System.Drawing.Size(48, 20);
            this.numBackupAuto.TabIndex = 10;
            this.numBackupAuto.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // lblBackupAuto
            // 
            this.lblBackupAuto.AutoSize = true;
            this.lblBackupAuto.Enabled = false;
            this.lblBackupAuto.Location = new System.Drawing.Point(304, 208);
            this.lblBackupAuto.Name = "lblBackupAuto";
            this.lblBackupAuto.Size = new System.Drawing.Size(49, 13);
            this.lblBackupAuto.TabIndex = 14;
            this.lblBackupAuto.Text = "minute(s)";
            // 
            // chkOnlyKnownFormats
            // 
            this.chkOnlyKnownFormats.AutoSize = true;
            this.chkOnlyKnownFormats.Location = new System.Drawing.Point(16, 24);
            this.chkOnlyKnownFormats.Name = "chkOnlyKnownFormats";
            this.chkOnlyKnownFormats.Size = new System.Drawing.Size(530, 17);
            this.chkOnlyKnownFormats.TabIndex = 3;
            this.chkOnlyKnownFormats.Text = "Open only supported file formats (if unchecked, unrecognized files are opened in a" +
                " basic internal text editor)";
            this.chkOnlyKnownFormats.UseVisualStyleBackColor = true;
            // 
            // btnBackupDir
            // 
            this.btnBackupDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBackupDir.Enabled = false;
            this.btnBackupDir.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_open;
            this.btnBackupDir.Location = new System.Drawing.Point(570, 272);
            this.btnBackupDir.Name = "btnBackupDir";
            this.btnBackupDir.Size = new System.Drawing.Size(32, 24);
            this.btnBackupDir.TabIndex = 13;
            this.btnBackupDir.UseVisualStyleBackColor = true;
            this.btnBackupDir.Click += new System.EventHandler(this.btnBackupDir_Click);
            // 
            // txtBackupDir
            // 
            this.txtBackupDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBackupDir.BackColor = System.Drawing.SystemColors.Window;
            this.txtBackupDir.Enabled = false;
            this.txtBackupDir.Location = new System.Drawing.Point(40, 272);
            this.txtBackupDir.Name = "txtBackupDir";
            this.txtBackupDir.Size = new System.Drawing.Size(522, 20);
            this.txtBackupDir.TabIndex = 12;
            this.txtBackupDir.DoubleClick += new System.EventHandler(this.txtBackupDir_DoubleClick);
            // 
            // lblBackupDir
            // 
            this.lblBackupDir.AutoSize = true;
            this.lblBackupDir.Enabled = false;
            this.lblBackupDir.Location = new System.Drawing.Point(40, 256);
            this.lblBackupDir.Name = "lblBackupDir";
            this.lblBackupDir.Size = new System.Drawing.Size(273, 13);
            this.lblBackupDir.TabIndex = 9;
            this.lblBackupDir.Text = "Backup directory (undefined = same path as original file):";
            // 
            // chkBackupVersions
            // 
            this.chkBackupVersions.AutoSize = true;
            this.chkBackupVersions.Enabled = false;
            this.chkBackupVersions.Location = new System.Drawing.Point(40, 232);
            this.chkBackupVersions.Name = "chkBackupVersions";
            this.chkBackupVersions.Size = new System.Drawing.Size(324, 17);
            this.chkBackupVersions.TabIndex = 11;
            this.chkBackupVersions.Text = "Version backup (old versions kept, with coutinuous numeration)";
            this.chkBackupVersions.UseVisualStyleBackColor = true;
            // 
            // chkBackupAuto
            // 
            this.chkBackupAuto.AutoSize = true;
            this.chkBackupAuto.Enabled = false;
            this.chkBackupAuto.Location = new System.Drawing.Point(40, 208);
            this.chkBackupAuto.Name = "chkBackupAuto";
            this.chkBackupAuto.Size = new System.Drawing.Size(128, 17);
            this.chkBackupAuto.TabIndex = 9;
            this.chkBackupAuto.Text = "Automatic save every";
            this.chkBackupAuto.UseVisualStyleBackColor = true;
            this.chkBackupAuto.CheckedChanged += new System.EventHandler(this.chkBackupAuto_CheckedChanged);
            // 
            // chkBackup
            // 
            this.chkBackup.AutoSize = true;
            this.chkBackup.Location = new System.Drawing.Point(16, 184);
            this.chkBackup.Name = "chkBackup";
            this.chkBackup.Size = new System.Drawing.Size(290, 17);
            this.chkBackup.TabIndex = 8;
            this.chkBackup.Text = "Backup files on save (.bak extension added to filename)";
            this.chkBackup.UseVisualStyleBackColor = true;
            this.chkBackup.CheckedChanged += new System.EventHandler(this.chkBackup_CheckedChanged);
            // 
            // chkLoadLastOpened
            // 
            this.chkLoadLastOpened.AutoSize = true;
            this.chkLoadLastOpened.Location = new System.Drawing.Point(16, 72);
            this.chkLoadLastOpened.Name = "chkLoadLastOpened";
            this.chkLoadLastOpened.Size = new System.Drawing.Size(288, 17);
            this.chkLoadLastOpened.TabIndex = 5;
            this.chkLoadLastOpened.Text = "Reload files prevously opened on startup (save session)";
            this.chkLoadLastOpened.UseVisualStyleBackColor = true;
            // 
            // cboOsHandling
            // 
            this.cboOsHandling.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cboOsHandling.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOsHandling.FormattingEnabled = true;
            this.cboOsHandling.Items.AddRange(new object[] {
            "Keep original file type (conversion available in menu \"File - Convert\")",
            "Automatically convert to DOS/Windows format",
            "Automatically convert to UNIX/LINUX format",
            "Automatically convert to MAC format"});
            this.cboOsHandling.Location = new System.Drawing.Point(16, 144);
            this.cboOsHandling.Name = "cboOsHandling";
            this.cboOsHandling.Size = new System.Drawing.Size(586, 21);
            this.cboOsHandling.TabIndex = 7;
            // 
            // chkExtFileChange
            // 
            this.chkExtFileChange.AutoSize = true;
            this.chkExtFileChange.Location = new System.Drawing.Point(16, 48);
            this.chkExtFileChange.Name = "chkExtFileChange";
            this.chkExtFileChange.Size = new System.Drawing.Size(201, 17);
            this.chkExtFileChange.TabIndex = 4;
            this.chkExtFileChange.Text = "Enable external file change detection";
            this.chkExtFileChange.UseVisualStyleBackColor = true;
            // 
            // lblOsHandling
            // 
            this.lblOsHandling.AutoSize = true;
            this.lblOsHandling.Location = new System.Drawing.Point(16, 128);
            this.lblOsHandling.Name = "lblOsHandling";
            this.lblOsHandling.Size = new System.Drawing.Size(135, 13);
            this.lblOsHandling.TabIndex = 3;
            this.lblOsHandling.Text = "DOS/UNIX/MAC handling:";
            // 
            // chkDragDrop
            // 
            this.chkDragDrop.AutoSize = true;
            this.chkDragDrop.Location = new System.Drawing.Point(16, 96);
            this.chkDragDrop.Name = "chkDragDrop";
            this.chkDragDrop.Size = new System.Drawing.Size(132, 17);
            this.chkDragDrop.TabIndex = 6;
            this.chkDragDrop.Text = "Enable Drag and Drop";
            this.chkDragDrop.UseVisualStyleBackColor = true;
            // 
            // tabCalc
            // 
            this.tabCalc.Controls.Add(this.grpCalc);
            this.tabCalc.Location = new System.Drawing.Point(4, 25);
            this.tabCalc.Name = "tabCalc";
            this.tabCalc.Size = new System.Drawing.Size(618, 370);
            this.tabCalc.TabIndex = 7;
            this.tabCalc.Text = "Calculations";
            this.tabCalc.UseVisualStyleBackColor = true;
            // 
            // grpCalc
            // 
            this.grpCalc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCalc.Controls.Add(this.chkCalcAdvanced);
            this.grpCalc.Controls.Add(this.lblCalcAdvanced);
            this.grpCalc.Controls.Add(this.lblCalcFiles);
            this.grpCalc.Controls.Add(this.chkCalcDetectInputChange);
            this.grpCalc.Controls.Add(this.chkCalcViewGridVectors);
            this.grpCalc.Controls.Add(this.chkCalcViewParameters);
            this.grpCalc.Controls.Add(this.lblCalcView);
            this.grpCalc.Controls.Add(this.cboCalcHtmlBrowser);
            this.grpCalc.Controls.Add(this.lblCalcHtmlBrowser);
            this.grpCalc.Controls.Add(this.cboCalcHtmlView);
            this.grpCalc.Controls.Add(this.lblCalcHtmlView);
            this.grpCalc.Controls.Add(this.numCalcReportsDecDiffCc);
            this.grpCalc.Controls.Add(this.numCalcReportsDecDiffMm);
            this.grpCalc.Controls.Add(this.numCalcReportsDecMeasG);
            this.grpCalc.Controls.Add(this.numCalcReportsDecMeasM);
            this.grpCalc.Controls.Add(this.numCalcReportsDecCoord);
            this.grpCalc.Controls.Add(this.lblCalcReportsDecDiffCc);
            this.grpCalc.Controls.Add(this.lblCalcReportsDecDiffMm);
            this.grpCalc.Controls.Add(this.lblCalcReportsDecMeasG);
            this.grpCalc.Controls.Add(this.lblCalcReportsDecMeasM);
            this.grpCalc.Controls.Add(this.lblCalcReportsDecCoord);
            this.grpCalc.Controls.Add(this.lblCalcReportsDecimals);
            this.grpCalc.Controls.Add(this.lblCalcReports);
            this.help.SetHelpString(this.grpCalc, "18");
            this.grpCalc.Location = new System.Drawing.Point(0, 0);
            this.grpCalc.Name = "grpCalc";
            this.help.SetShowHelp(this.grpCalc, true);
            this.grpCalc.Size = new System.Drawing.Size(618, 367);
            this.grpCalc.TabIndex = 17;
            this.grpCalc.TabStop = false;
            // 
            // chkCalcAdvanced
            // 
            this.chkCalcAdvanced.AutoSize = true;
            this.chkCalcAdvanced.Location = new System.Drawing.Point(40, 336);
            this.chkCalcAdvanced.Name = "chkCalcAdvanced";
            this.chkCalcAdvanced.Size = new System.Drawing.Size(497, 17);
            this.chkCalcAdvanced.TabIndex = 38;
            this.chkCalcAdvanced.Text = "Show advanced calculation functions and options (recommanded for research or test" +
                " purposes only)";
            this.chkCalcAdvanced.UseVisualStyleBackColor = true;
            // 
            // lblCalcAdvanced
            // 
            this.lblCalcAdvanced.AutoSize = true;
            this.lblCalcAdvanced.Location = new System.Drawing.Point(16, 312);
            this.lblCalcAdvanced.Name = "lblCalcAdvanced";
            this.lblCalcAdvanced.Size = new System.Drawing.Size(96, 13);
            this.lblCalcAdvanced.TabIndex = 37;
            this.lblCalcAdvanced.Text = "Advanced options:";
            // 
            // lblCalcFiles
            // 
            this.lblCalcFiles.AutoSize = true;
            this.lblCalcFiles.Location = new System.Drawing.Point(16, 24);
            this.lblCalcFiles.Name = "lblCalcFiles";
            this.lblCalcFiles.Size = new System.Drawing.Size(31, 13);
            this.lblCalcFiles.TabIndex = 36;
            this.lblCalcFiles.Text = "Files:";
            // 
            // chkCalcDetectInputChange
            // 
            this.chkCalcDetectInputChange.AutoSize = true;
            this.chkCalcDetectInputChange.Location = new System.Drawing.Point(40, 48);
            this.chkCalcDetectInputChange.Name = "chkCalcDetectInputChange";
            this.chkCalcDetectInputChange.Size = new System.Drawing.Size(369, 17);
            this.chkCalcDetectInputChange.TabIndex = 35;
            this.chkCalcDetectInputChange.Text = "Automatically detect changes in input files and ask for calculation update";
            this.chkCalcDetectInputChange.UseVisualStyleBackColor = true;
            // 
            // chkCalcViewGridVectors
            // 
            this.chkCalcViewGridVectors.AutoSize = true;
            this.chkCalcViewGridVectors.Location = new System.Drawing.Point(64, 280);
            this.chkCalcViewGridVectors.Name = "chkCalcViewGridVectors";
            this.chkCalcViewGridVectors.Size = new System.Drawing.Size(487, 17);
            this.chkCalcViewGridVectors.TabIndex = 34;
            this.chkCalcViewGridVectors.Text = "Draw deformation vectors for interpolation grids (increases the duration of calcu" +
                "lation and drawing)";
            this.chkCalcViewGridVectors.UseVisualStyleBackColor = true;
            // 
            // chkCalcViewParameters
            // 
            this.chkCalcViewParameters.AutoSize = true;
            this.chkCalcViewParameters.Location = new System.Drawing.Point(40, 256);
            this.chkCalcViewParameters.Name = "chkCalcViewParameters";
            this.chkCalcViewParameters.Size = new System.Drawing.Size(480, 17);
            this.chkCalcViewParameters.TabIndex = 33;
            this.chkCalcViewParameters.Text = "Draw calculation settings and datasets (support points, triangular network, inter" +
                "polation grid, etc.)";
            this.chkCalcViewParameters.UseVisualStyleBackColor = true;
            this.chkCalcViewParameters.CheckedChanged += new System.EventHandler(this.chkCalcViewParameters_CheckedChanged);
            // 
            // lblCalcView
            // 
            this.lblCalcView.AutoSize = true;
            this.lblCalcView.Location = new System.Drawing.Point(16, 232);
            this.lblCalcView.Name = "lblCalcView";
            this.lblCalcView.Size = new System.Drawing.Size(80, 13);
            this.lblCalcView.TabIndex = 32;
            this.lblCalcView.Text = "Graphical view:";
            // 
            // cboCalcHtmlBrowser
            // 
            this.cboCalcHtmlBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cboCalcHtmlBrowser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCalcHtmlBrowser.FormattingEnabled = true;
            this.cboCalcHtmlBrowser.Items.AddRange(new object[] {
            "Automatically convert to DOS/Windows format",
            "Automatically convert to MAC format",
            "Automatically convert to UNIX/LINUX format",
            "Keep original file type (conversion available in menu \"File - Convert\")"});
            this.cboCalcHtmlBrowser.Location = new System.Drawing.Point(200, 120);
            this.cboCalcHtmlBrowser.Name = "cboCalcHtmlBrowser";
            this.cboCalcHtmlBrowser.Size = new System.Drawing.Size(402, 21);
            this.cboCalcHtmlBrowser.Sorted = true;
            this.cboCalcHtmlBrowser.TabIndex = 21;
            // 
            // lblCalcHtmlBrowser
            // 
            this.lblCalcHtmlBrowser.AutoSize = true;
            this.lblCalcHtmlBrowser.Location = new System.Drawing.Point(200, 104);
            this.lblCalcHtmlBrowser.Name = "lblCalcHtmlBrowser";
            this.lblCalcHtmlBrowser.Size = new System.Drawing.Size(73, 13);
            this.lblCalcHtmlBrowser.TabIndex = 31;
            this.lblCalcHtmlBrowser.Text = "Web browser:";
            // 
            // cboCalcHtmlView
            // 
            this.cboCalcHtmlView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCalcHtmlView.FormattingEnabled = true;
            this.cboCalcHtmlView.Items.AddRange(new object[] {
            "Internal browser",
            "External browser"});
            this.cboCalcHtmlView.Location = new System.Drawing.Point(40, 120);
            this.cboCalcHtmlView.Name = "cboCalcHtmlView";
            this.cboCalcHtmlView.Size = new System.Drawing.Size(144, 21);
            this.cboCalcHtmlView.TabIndex = 20;
            this.cboCalcHtmlView.SelectedIndexChanged += new System.EventHandler(this.cboCalcHtmlView_SelectedIndexChanged);
            // 
            // lblCalcHtmlView
            // 
            this.lblCalcHtmlView.AutoSize = true;
            this.lblCalcHtmlView.Location = new System.Drawing.Point(40, 104);
            this.lblCalcHtmlView.Name = "lblCalcHtmlView";
            this.lblCalcHtmlView.Size = new System.Drawing.Size(133, 13);
            this.lblCalcHtmlView.TabIndex = 29;
            this.lblCalcHtmlView.Text = "Show HTML reports using:";
            // 
            // numCalcReportsDecDiffCc
            // 
            this.numCalcReportsDecDiffCc.Location = new System.Drawing.Point(520, 200);
            this.numCalcReportsDecDiffCc.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numCalcReportsDecDiffCc.Name = "numCalcReportsDecDiffCc";
            this.numCalcReportsDecDiffCc.Size = new System.Drawing.Size(48, 20);
            this.numCalcReportsDecDiffCc.TabIndex = 26;
            this.numCalcReportsDecDiffCc.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // numCalcReportsDecDiffMm
            // 
            this.numCalcReportsDecDiffMm.Location = new System.Drawing.Point(520, 176);
            this.numCalcReportsDecDiffMm.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numCalcReportsDecDiffMm.Name = "numCalcReportsDecDiffMm";
            this.numCalcReportsDecDiffMm.Size = new System.Drawing.Size(48, 20);
            this.numCalcReportsDecDiffMm.TabIndex = 24;
            this.numCalcReportsDecDiffMm.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // numCalcReportsDecMeasG
            // 
            this.numCalcReportsDecMeasG.Location = new System.Drawing.Point(280, 200);
            this.numCalcReportsDecMeasG.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numCalcReportsDecMeasG.Name = "numCalcReportsDecMeasG";
            this.numCalcReportsDecMeasG.Size = new System.Drawing.Size(48, 20);
            this.numCalcReportsDecMeasG.TabIndex = 25;
            this.numCalcReportsDecMeasG.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // numCalcReportsDecMeasM
            // 
            this.numCalcReportsDecMeasM.Location = new System.Drawing.Point(280, 176);
            this.numCalcReportsDecMeasM.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numCalcReportsDecMeasM.Name = "numCalcReportsDecMeasM";
            this.numCalcReportsDecMeasM.Size = new System.Drawing.Size(48, 20);
            this.numCalcReportsDecMeasM.TabIndex = 23;
            this.numCalcReportsDecMeasM.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // numCalcReportsDecCoord
            // 
            this.numCalcReportsDecCoord.Location = new System.Drawing.Point(136, 176);
            this.numCalcReportsDecCoord.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numCalcReportsDecCoord.Name = "numCalcReportsDecCoord";
            this.numCalcReportsDecCoord.Size = new System.Drawing.Size(48, 20);
            this.numCalcReportsDecCoord.TabIndex = 22;
            this.numCalcReportsDecCoord.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // lblCalcReportsDecDiffCc
            // 
            this.lblCalcReportsDecDiffCc.AutoSize = true;
            this.lblCalcReportsDecDiffCc.Location = new System.Drawing.Point(344, 200);
            this.lblCalcReportsDecDiffCc.Name = "lblCalcReportsDecDiffCc";
            this.lblCalcReportsDecDiffCc.Size = new System.Drawing.Size(170, 13);
            this.lblCalcReportsDecDiffCc.TabIndex = 24;
            this.lblCalcReportsDecDiffCc.Text = "Differences, mean errors, etc. [cc]:";
            // 
            // lblCalcReportsDecDiffMm
            // 
            this.lblCalcReportsDecDiffMm.AutoSize = true;
            this.lblCalcReportsDecDiffMm.Location = new System.Drawing.Point(344, 176);
            this.lblCalcReportsDecDiffMm.Name = "lblCalcReportsDecDiffMm";
            this.lblCalcReportsDecDiffMm.Size = new System.Drawing.Size(174, 13);
            this.lblCalcReportsDecDiffMm.TabIndex = 23;
            this.lblCalcReportsDecDiffMm.Text = "Differences, mean errors, etc. [mm]:";
            // 
            // lblCalcReportsDecMeasG
            // 
            this.lblCalcReportsDecMeasG.AutoSize = true;
            this.lblCalcReportsDecMeasG.Location = new System.Drawing.Point(200, 200);
            this.lblCalcReportsDecMeasG.Name = "lblCalcReportsDecMeasG";
            this.lblCalcReportsDecMeasG.Size = new System.Drawing.Size(68, 13);
            this.lblCalcReportsDecMeasG.TabIndex = 22;
            this.lblCalcReportsDecMeasG.Text = "Measures [g]";
            // 
            // lblCalcReportsDecMeasM
            // 
            this.lblCalcReportsDecMeasM.AutoSize = true;
            this.lblCalcReportsDecMeasM.Location = new System.Drawing.Point(200, 176);
            this.lblCalcReportsDecMeasM.Name = "lblCalcReportsDecMeasM";
            this.lblCalcReportsDecMeasM.Size = new System.Drawing.Size(70, 13);
            this.lblCalcReportsDecMeasM.TabIndex = 21;
            this.lblCalcReportsDecMeasM.Text = "Measures [m]";
            // 
            // lblCalcReportsDecCoord
            // 
            this.lblCalcReportsDecCoord.AutoSize = true;
            this.lblCalcReportsDecCoord.Location = new System.Drawing.Point(40, 176);
            this.lblCalcReportsDecCoord.Name = "lblCalcReportsDecCoord";
            this.lblCalcReportsDecCoord.Size = new System.Drawing.Size(80, 13);
            this.lblCalcReportsDecCoord.TabIndex = 20;
            this.lblCalcReportsDecCoord.Text = "Coordinates [m]";
            // 
            // lblCalcReportsDecimals
            // 
            this.lblCalcReportsDecimals.AutoSize = true;
            this.lblCalcReportsDecimals.Location = new System.Drawing.Point(40, 152);
            this.lblCalcReportsDecimals.Name = "lblCalcReportsDecimals";
            this.lblCalcReportsDecimals.Size = new System.Drawing.Size(150, 13);
            this.lblCalcReportsDecimals.TabIndex = 19;
            this.lblCalcReportsDecimals.Text = "Number of decimals to display:";
            // 
            // lblCalcReports
            // 
            this.lblCalcReports.AutoSize = true;
            this.lblCalcReports.Location = new System.Drawing.Point(16, 80);
            this.lblCalcReports.Name = "lblCalcReports";
            this.lblCalcReports.Size = new System.Drawing.Size(47, 13);
            this.lblCalcReports.TabIndex = 17;
            this.lblCalcReports.Text = "Reports:";
            // 
            // tabProj
            // 
            this.tabProj.Controls.Add(this.grpProj);
            this.tabProj.Location = new System.Drawing.Point(4, 25);
            this.tabProj.Name = "tabProj";
            this.tabProj.Size = new System.Drawing.Size(618, 370);
            this.tabProj.TabIndex = 6;
            this.tabProj.Text = "Projects";
            this.tabProj.UseVisualStyleBackColor = true;
            // 
            // grpProj
            // 
            this.grpProj.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpProj.Controls.Add(this.chkProjImportConfirm);
            this.grpProj.Controls.Add(this.chkProjAutoNew);
            this.grpProj.Controls.Add(this.chkProjAutoRestore);
            this.grpProj.Controls.Add(this.chkProjAutoAdd);
            this.grpProj.Controls.Add(this.chkProjBackupFiles);
            this.grpProj.Location = new System.Drawing.Point(0, 0);
            this.grpProj.Name = "grpProj";
            this.grpProj.Size = new System.Drawing.Size(628, 323);
            this.grpProj.TabIndex = 16;
            this.grpProj.TabStop = false;
            // 
            // chkProjAutoNew
            // 
            this.chkProjAutoNew.AutoSize = true;
            this.chkProjAutoNew.Location = new System.Drawing.Point(16, 24);
            this.chkProjAutoNew.Name = "chkProjAutoNew";
            this.chkProjAutoNew.Size = new System.Drawing.Size(238, 17);
            this.chkProjAutoNew.TabIndex = 30;
            this.chkProjAutoNew.Text = "Automatically create a new project on startup";
            this.chkProjAutoNew.UseVisualStyleBackColor = true;
            this.chkProjAutoNew.CheckedChanged += new System.EventHandler(this.chkProjAutoNew_CheckedChanged);
            // 
            // chkProjAutoRestore
            // 
            this.chkProjAutoRestore.AutoSize = true;
            this.chkProjAutoRestore.Enabled = false;
            this.chkProjAutoRestore.Location = new System.Drawing.Point(40, 120);
            this.chkProjAutoRestore.Name = "chkProjAutoRestore";
            this.chkProjAutoRestore.Size = new System.Drawing.Size(468, 17);
            this.chkProjAutoRestore.TabIndex = 34;
            this.chkProjAutoRestore.Text = "Restore automatically the files that are not found on the local system when a pr" +
                "oject is opened";
            this.chkProjAutoRestore.UseVisualStyleBackColor = true;
            this.chkProjAutoRestore.Visible = false;
            // 
            // chkProjAutoAdd
            // 
            this.chkProjAutoAdd.AutoSize = true;
            this.chkProjAutoAdd.Location = new System.Drawing.Point(16, 48);
            this.chkProjAutoAdd.Name = "chkProjAutoAdd";
            this.chkProjAutoAdd.Size = new System.Drawing.Size(289, 17);
            this.chkProjAutoAdd.TabIndex = 31;
            this.chkProjAutoAdd.Text = "Automatically add new opened files to the active project";
            this.chkProjAutoAdd.UseVisualStyleBackColor = true;
            // 
            // chkProjBackupFiles
            // 
            this.chkProjBackupFiles.AutoSize = true;
            this.chkProjBackupFiles.Location = new System.Drawing.Point(16, 96);
            this.chkProjBackupFiles.Name = "chkProjBackupFiles";
            this.chkProjBackupFiles.Size = new System.Drawing.Size(294, 17);
            this.chkProjBackupFiles.TabIndex = 33;
            this.chkProjBackupFiles.Text = "Backup calculation dependencies in the project directory";
            this.chkProjBackupFiles.UseVisualStyleBackColor = true;
            this.chkProjBackupFiles.Visible = false;
            this.chkProjBackupFiles.CheckedChanged += new System.EventHandler(this.chkProjBackupFiles_CheckedChanged);
            // 
            // tabDir
            // 
            this.tabDir.Controls.Add(this.grpDir);
            this.tabDir.Location = new System.Drawing.Point(4, 25);
            this.tabDir.Name = "tabDir";
            this.tabDir.Size = new System.Drawing.Size(618, 370);
            this.tabDir.TabIndex = 2;
            this.tabDir.Text = "Directories";
            this.tabDir.UseVisualStyleBackColor = true;
            // 
            // grpDir
            // 
            this.grpDir.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDir.Controls.Add(this.btnDirInstruments);
            this.grpDir.Controls.Add(this.txtDirInstruments);
            this.grpDir.Controls.Add(this.lblDirInstruments);
            this.grpDir.Controls.Add(this.btnDirSettings);
            this.grpDir.Controls.Add(this.txtDirSettings);
            this.grpDir.Controls.Add(this.numMaxCacheSize);
            this.grpDir.Controls.Add(this.lblMaxCacheSize);
            this.grpDir.Controls.Add(this.btnDirCache);
            this.grpDir.Controls.Add(this.txtDirCache);
            this.grpDir.Controls.Add(this.lblDirCache);
            this.grpDir.Controls.Add(this.lblDirSettings);
            this.grpDir.Controls.Add(this.btnDirTemp);
            this.grpDir.Controls.Add(this.txtDirTemp);
            this.grpDir.Controls.Add(this.lblDirTemp);
            this.grpDir.Controls.Add(this.btnDirFormat);
            this.grpDir.Controls.Add(this.txtDirFormat);
            this.grpDir.Controls.Add(this.lblDirFormat);
            this.grpDir.Controls.Add(this.btnDirCommonSettings);
            this.grpDir.Controls.Add(this.txtDirCommonSettings);
            this.grpDir.Controls.Add(this.lblDirCommonSettings);
            this.grpDir.Controls.Add(this.btnDirOpenSave);
            this.grpDir.Controls.Add(this.txtDirOpenSave);
            this.grpDir.Controls.Add(this.lblDirOpenSave);
            this.grpDir.Location = new System.Drawing.Point(0, 0);
            this.grpDir.Name = "grpDir";
            this.grpDir.Size = new System.Drawing.Size(618, 367);
            this.grpDir.TabIndex = 15;
            this.grpDir.TabStop = false;
            // 
            // btnDirInstruments
            // 
            this.btnDirInstruments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDirInstruments.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_open;
            this.btnDirInstruments.Location = new System.Drawing.Point(566, 184);
            this.btnDirInstruments.Name = "btnDirInstruments";
            this.btnDirInstruments.Size = new System.Drawing.Size(32, 24);
            this.btnDirInstruments.TabIndex = 47;
            this.btnDirInstruments.UseVisualStyleBackColor = true;
            this.btnDirInstruments.Click += new System.EventHandler(this.btnDirInstruments_Click);
            // 
            // txtDirInstruments
            // 
            this.txtDirInstruments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDirInstruments.Location = new System.Drawing.Point(16, 184);
            this.txtDirInstruments.Name = "txtDirInstruments";
            this.txtDirInstruments.Size = new System.Drawing.Size(542, 20);
            this.txtDirInstruments.TabIndex = 46;
            // 
            // lblDirInstruments
            // 
            this.lblDirInstruments.AutoSize = true;
            this.lblDirInstruments.Location = new System.Drawing.Point(16, 168);
            this.lblDirInstruments.Name = "lblDirInstruments";
            this.lblDirInstruments.Size = new System.Drawing.Size(154, 13);
            this.lblDirInstruments.TabIndex = 55;
            this.lblDirInstruments.Text = "Instruments database directory:";
            // 
            // btnDirSettings
            // 
            this.btnDirSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDirSettings.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_open;
            this.btnDirSettings.Location = new System.Drawing.Point(566, 88);
            this.btnDirSettings.Name = "btnDirSettings";
            this.btnDirSettings.Size = new System.Drawing.Size(32, 24);
            this.btnDirSettings.TabIndex = 43;
            this.btnDirSettings.UseVisualStyleBackColor = true;
            this.btnDirSettings.Click += new System.EventHandler(this.btnDirSettings_Click);
            // 
            // txtDirSettings
            // 
            this.txtDirSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDirSettings.Location = new System.Drawing.Point(16, 88);
            this.txtDirSettings.Name = "txtDirSettings";
            this.txtDirSettings.Size = new System.Drawing.Size(542, 20);
            this.txtDirSettings.TabIndex = 42;
            this.txtDirSettings.DoubleClick += new System.EventHandler(this.txtDirSettings_DoubleClick);
            // 
            // numMaxCacheSize
            // 
            this.numMaxCacheSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numMaxCacheSize.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numMaxCacheSize.Location = new System.Drawing.Point(478, 328);
            this.numMaxCacheSize.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numMaxCacheSize.Name = "numMaxCacheSize";
            this.numMaxCacheSize.Size = new System.Drawing.Size(80, 20);
            this.numMaxCacheSize.TabIndex = 53;
            // 
            // lblMaxCacheSize
            // 
            this.lblMaxCacheSize.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblMaxCacheSize.AutoSize = true;
            this.lblMaxCacheSize.Location = new System.Drawing.Point(483, 312);
            this.lblMaxCacheSize.Name = "lblMaxCacheSize";
            this.lblMaxCacheSize.Size = new System.Drawing.Size(78, 13);
            this.lblMaxCacheSize.TabIndex = 36;
            this.lblMaxCacheSize.Text = "Max. size [Mb]:";
            // 
            // btnDirCache
            // 
            this.btnDirCache.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDirCache.Image = global::dortavel.geodesy.geosuite.Properties.Resources.eraser;
            this.btnDirCache.Location = new System.Drawing.Point(566, 328);
            this.btnDirCache.Name = "btnDirCache";
            this.btnDirCache.Size = new System.Drawing.Size(32, 24);
            this.btnDirCache.TabIndex = 54;
            this.btnDirCache.UseVisualStyleBackColor = true;
            this.btnDirCache.Click += new System.EventHandler(this.btnDirCache_Click);
            // 
            // txtDirCache
            // 
            this.txtDirCache.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDirCache.Location = new System.Drawing.Point(16, 328);
            this.txtDirCache.Name = "txtDirCache";
            this.txtDirCache.ReadOnly = true;
            this.txtDirCache.Size = new System.Drawing.Size(454, 20);
            this.txtDirCache.TabIndex = 52;
            // 
            // lblDirCache
            // 
            this.lblDirCache.AutoSize = true;
            this.lblDirCache.Location = new System.Drawing.Point(16, 312);
            this.lblDirCache.Name = "lblDirCache";
            this.lblDirCache.Size = new System.Drawing.Size(172, 13);
            this.lblDirCache.TabIndex = 33;
            this.lblDirCache.Text = "Cache (downloaded files) directory:";
            // 
            // lblDirSettings
            // 
            this.lblDirSettings.AutoSize = true;
            this.lblDirSettings.Location = new System.Drawing.Point(16, 72);
            this.lblDirSettings.Name = "lblDirSettings";
            this.lblDirSettings.Size = new System.Drawing.Size(211, 13);
            this.lblDirSettings.TabIndex = 30;
            this.lblDirSettings.Text = "Calculation settings, datasets and favorites:";
            // 
            // btnDirTemp
            // 
            this.btnDirTemp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDirTemp.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_open;
            this.btnDirTemp.Location = new System.Drawing.Point(566, 280);
            this.btnDirTemp.Name = "btnDirTemp";
            this.btnDirTemp.Size = new System.Drawing.Size(32, 24);
            this.btnDirTemp.TabIndex = 51;
            this.btnDirTemp.UseVisualStyleBackColor = true;
            this.btnDirTemp.Click += new System.EventHandler(this.btnDirTemp_Click);
            // 
            // txtDirTemp
            // 
            this.txtDirTemp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDirTemp.Location = new System.Drawing.Point(16, 280);
            this.txtDirTemp.Name = "txtDirTemp";
            this.txtDirTemp.Size = new System.Drawing.Size(542, 20);
            this.txtDirTemp.TabIndex = 50;
            this.txtDirTemp.DoubleClick += new System.EventHandler(this.txtDirTemp_DoubleClick);
            // 
            // lblDirTemp
            // 
            this.lblDirTemp.AutoSize = true;
            this.lblDirTemp.Location = new System.Drawing.Point(16, 264);
            this.lblDirTemp.Name = "lblDirTemp";
            this.lblDirTemp.Size = new System.Drawing.Size(124, 13);
            this.lblDirTemp.TabIndex = 27;
            this.lblDirTemp.Text = "Temporary files directory:";
            // 
            // btnDirFormat
            // 
            this.btnDirFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDirFormat.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_open;
            this.btnDirFormat.Location = new System.Drawing.Point(566, 232);
            this.btnDirFormat.Name = "btnDirFormat";
            this.btnDirFormat.Size = new System.Drawing.Size(32, 24);
            this.btnDirFormat.TabIndex = 49;
            this.btnDirFormat.UseVisualStyleBackColor = true;
            this.btnDirFormat.Click += new System.EventHandler(this.btnDirFormat_Click);
            // 
            // txtDirFormat
            // 
            this.txtDirFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDirFormat.Location = new System.Drawing.Point(16, 232);
            this.txtDirFormat.Name = "txtDirFormat";
            this.txtDirFormat.Size = new System.Drawing.Size(542, 20);
            this.txtDirFormat.TabIndex = 48;
            this.txtDirFormat.DoubleClick += new System.EventHandler(this.txtDirFormat_DoubleClick);
            // 
            // lblDirFormat
            // 
            this.lblDirFormat.AutoSize = true;
            this.lblDirFormat.Location = new System.Drawing.Point(16, 216);
            this.lblDirFormat.Name = "lblDirFormat";
            this.lblDirFormat.Size = new System.Drawing.Size(128, 13);
            this.lblDirFormat.TabIndex = 24;
            this.lblDirFormat.Text = "Format template directory:";
            // 
            // btnDirCommonSettings
            // 
            this.btnDirCommonSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDirCommonSettings.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_open;
            this.btnDirCommonSettings.Location = new System.Drawing.Point(566, 136);
            this.btnDirCommonSettings.Name = "btnDirCommonSettings";
            this.btnDirCommonSettings.Size = new System.Drawing.Size(32, 24);
            this.btnDirCommonSettings.TabIndex = 45;
            this.btnDirCommonSettings.UseVisualStyleBackColor = true;
            this.btnDirCommonSettings.Click += new System.EventHandler(this.btnDirCommonSettings_Click);
            // 
            // txtDirCommonSettings
            // 
            this.txtDirCommonSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDirCommonSettings.Location = new System.Drawing.Point(16, 136);
            this.txtDirCommonSettings.Name = "txtDirCommonSettings";
            this.txtDirCommonSettings.Size = new System.Drawing.Size(542, 20);
            this.txtDirCommonSettings.TabIndex = 44;
            this.txtDirCommonSettings.DoubleClick += new System.EventHandler(this.txtDirCommonSettings_DoubleClick);
            // 
            // lblDirCommonSettings
            // 
            this.lblDirCommonSettings.AutoSize = true;
            this.lblDirCommonSettings.Location = new System.Drawing.Point(16, 120);
            this.lblDirCommonSettings.Name = "lblDirCommonSettings";
            this.lblDirCommonSettings.Size = new System.Drawing.Size(187, 13);
            this.lblDirCommonSettings.TabIndex = 21;
            this.lblDirCommonSettings.Text = "Common settings, transformation rules:";
            // 
            // btnDirOpenSave
            // 
            this.btnDirOpenSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDirOpenSave.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_open;
            this.btnDirOpenSave.Location = new System.Drawing.Point(566, 40);
            this.btnDirOpenSave.Name = "btnDirOpenSave";
            this.btnDirOpenSave.Size = new System.Drawing.Size(32, 24);
            this.btnDirOpenSave.TabIndex = 41;
            this.btnDirOpenSave.UseVisualStyleBackColor = true;
            this.btnDirOpenSave.Click += new System.EventHandler(this.btnDirOpenSave_Click);
            // 
            // txtDirOpenSave
            // 
            this.txtDirOpenSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDirOpenSave.Location = new System.Drawing.Point(16, 40);
            this.txtDirOpenSave.Name = "txtDirOpenSave";
            this.txtDirOpenSave.Size = new System.Drawing.Size(542, 20);
            this.txtDirOpenSave.TabIndex = 40;
            this.txtDirOpenSave.DoubleClick += new System.EventHandler(this.txtDirOpenSave_DoubleClick);
            // 
            // lblDirOpenSave
            // 
            this.lblDirOpenSave.AutoSize = true;
            this.lblDirOpenSave.Location = new System.Drawing.Point(16, 24);
            this.lblDirOpenSave.Name = "lblDirOpenSave";
            this.lblDirOpenSave.Size = new System.Drawing.Size(142, 13);
            this.lblDirOpenSave.TabIndex = 15;
            this.lblDirOpenSave.Text = "Default open/save directory:";
            // 
            // tabSystem
            // 
            this.tabSystem.Controls.Add(this.grpSystem);
            this.tabSystem.Location = new System.Drawing.Point(4, 25);
            this.tabSystem.Name = "tabSystem";
            this.tabSystem.Size = new System.Drawing.Size(618, 370);
            this.tabSystem.TabIndex = 4;
            this.tabSystem.Text = "Files types";
            this.tabSystem.UseVisualStyleBackColor = true;
            // 
            // grpSystem
            // 
            this.grpSystem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSystem.Controls.Add(this.radFileAssocUser);
            this.grpSystem.Controls.Add(this.radFileAssocSystem);
            this.grpSystem.Controls.Add(this.btnFileAssocDef);
            this.grpSystem.Controls.Add(this.btnFileAssocDel);
            this.grpSystem.Controls.Add(this.btnFileAssocAdd);
            this.grpSystem.Controls.Add(this.lstFileAssoc);
            this.grpSystem.Controls.Add(this.lblFileAssoc);
            this.grpSystem.Location = new System.Drawing.Point(0, 0);
            this.grpSystem.Name = "grpSystem";
            this.grpSystem.Size = new System.Drawing.Size(618, 367);
            this.grpSystem.TabIndex = 0;
            this.grpSystem.TabStop = false;
            // 
            // radFileAssocUser
            // 
            this.radFileAssocUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radFileAssocUser.AutoSize = true;
            this.radFileAssocUser.Location = new System.Drawing.Point(288, 333);
            this.radFileAssocUser.Name = "radFileAssocUser";
            this.radFileAssocUser.Size = new System.Drawing.Size(175, 17);
            this.radFileAssocUser.TabIndex = 65;
            this.radFileAssocUser.Text = "Register for current user (profile)";
            this.radFileAssocUser.UseVisualStyleBackColor = true;
            // 
            // radFileAssocSystem
            // 
            this.radFileAssocSystem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radFileAssocSystem.AutoSize = true;
            this.radFileAssocSystem.Location = new System.Drawing.Point(16, 333);
            this.radFileAssocSystem.Name = "radFileAssocSystem";
            this.radFileAssocSystem.Size = new System.Drawing.Size(161, 17);
            this.radFileAssocSystem.TabIndex = 64;
            this.radFileAssocSystem.Text = "Register for all users (system)";
            this.radFileAssocSystem.UseVisualStyleBackColor = true;
            // 
            // btnFileAssocDef
            // 
            this.btnFileAssocDef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnFileAssocDef.Image = global::dortavel.geodesy.geosuite.Properties.Resources.home;
            this.btnFileAssocDef.Location = new System.Drawing.Point(128, 244);
            this.btnFileAssocDef.Name = "btnFileAssocDef";
            this.btnFileAssocDef.Size = new System.Drawing.Size(104, 23);
            this.btnFileAssocDef.TabIndex = 63;
            this.btnFileAssocDef.Text = "Defaults";
            this.btnFileAssocDef.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnFileAssocDef.UseVisualStyleBackColor = true;
            this.btnFileAssocDef.Click += new System.EventHandler(this.btnFileAssocDef_Click);
            // 
            // btnFileAssocDel
            // 
            this.btnFileAssocDel.Enabled = false;
            this.btnFileAssocDel.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_remove;
            this.btnFileAssocDel.Location = new System.Drawing.Point(128, 128);
            this.btnFileAssocDel.Name = "btnFileAssocDel";
            this.btnFileAssocDel.Size = new System.Drawing.Size(104, 23);
            this.btnFileAssocDel.TabIndex = 62;
            this.btnFileAssocDel.Text = "Remove";
            this.btnFileAssocDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnFileAssocDel.UseVisualStyleBackColor = true;
            this.btnFileAssocDel.Click += new System.EventHandler(this.btnFileAssocDel_Click);
            // 
            // btnFileAssocAdd
            // 
            this.btnFileAssocAdd.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_add;
            this.btnFileAssocAdd.Location = new System.Drawing.Point(128, 96);
            this.btnFileAssocAdd.Name = "btnFileAssocAdd";
            this.btnFileAssocAdd.Size = new System.Drawing.Size(104, 23);
            this.btnFileAssocAdd.TabIndex = 61;
            this.btnFileAssocAdd.Text = "Add...";
            this.btnFileAssocAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnFileAssocAdd.UseVisualStyleBackColor = true;
            this.btnFileAssocAdd.Click += new System.EventHandler(this.btnFileAssocAdd_Click);
            // 
            // lstFileAssoc
            // 
            this.lstFileAssoc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.lstFileAssoc.FormattingEnabled = true;
            this.lstFileAssoc.Location = new System.Drawing.Point(16, 48);
            this.lstFileAssoc.Name = "lstFileAssoc";
            this.lstFileAssoc.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstFileAssoc.Size = new System.Drawing.Size(96, 264);
            this.lstFileAssoc.Sorted = true;
            this.lstFileAssoc.TabIndex = 60;
            this.lstFileAssoc.SelectedIndexChanged += new System.EventHandler(this.lstFileAssoc_SelectedIndexChanged);
            // 
            // lblFileAssoc
            // 
            this.lblFileAssoc.AutoSize = true;
            this.lblFileAssoc.Location = new System.Drawing.Point(16, 24);
            this.lblFileAssoc.Name = "lblFileAssoc";
            this.lblFileAssoc.Size = new System.Drawing.Size(232, 13);
            this.lblFileAssoc.TabIndex = 16;
            this.lblFileAssoc.Text = "File types (extensions) assiciated with GeoSuite:";
            // 
            // tabMisc
            // 
            this.tabMisc.Controls.Add(this.groupBox1);
            this.tabMisc.Location = new System.Drawing.Point(4, 25);
            this.tabMisc.Name = "tabMisc";
            this.tabMisc.Size = new System.Drawing.Size(618, 370);
            this.tabMisc.TabIndex = 3;
            this.tabMisc.Text = "Internet options";
            this.tabMisc.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lblMiscProxyPwd);
            this.groupBox1.Controls.Add(this.txtMiscProxyPwd);
            this.groupBox1.Controls.Add(this.txtMiscProxyUser);
            this.groupBox1.Controls.Add(this.lblMiscProxyUser);
            this.groupBox1.Controls.Add(this.chkMiscProxyAuth);
            this.groupBox1.Controls.Add(this.txtMiscProxyUrl);
            this.groupBox1.Controls.Add(this.lblMiscProxyUrl);
            this.groupBox1.Controls.Add(this.chkMiscUseProxy);
            this.groupBox1.Controls.Add(this.lnkMiscUpdate);
            this.groupBox1.Controls.Add(this.chkMiscAutoUpdate);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(618, 367);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            // 
            // lblMiscProxyPwd
            // 
            this.lblMiscProxyPwd.AutoSize = true;
            this.lblMiscProxyPwd.Enabled = false;
            this.lblMiscProxyPwd.Location = new System.Drawing.Point(336, 152);
            this.lblMiscProxyPwd.Name = "lblMiscProxyPwd";
            this.lblMiscProxyPwd.Size = new System.Drawing.Size(56, 13);
            this.lblMiscProxyPwd.TabIndex = 75;
            this.lblMiscProxyPwd.Text = "Password:";
            // 
            // txtMiscProxyPwd
            // 
            this.txtMiscProxyPwd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMiscProxyPwd.Enabled = false;
            this.txtMiscProxyPwd.Location = new System.Drawing.Point(336, 168);
            this.txtMiscProxyPwd.Name = "txtMiscProxyPwd";
            this.txtMiscProxyPwd.PasswordChar = '●';
            this.txtMiscProxyPwd.Size = new System.Drawing.Size(264, 20);
            this.txtMiscProxyPwd.TabIndex = 72;
            // 
            // txtMiscProxyUser
            // 
            this.txtMiscProxyUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMiscProxyUser.Enabled = false;
            this.txtMiscProxyUser.Location = new System.Drawing.Point(64, 168);
            this.txtMiscProxyUser.Name = "txtMiscProxyUser";
            this.txtMiscProxyUser.Size = new System.Drawing.Size(264, 20);
            this.txtMiscProxyUser.TabIndex = 71;
            // 
            // lblMiscProxyUser
            // 
            this.lblMiscProxyUser.AutoSize = true;
            this.lblMiscProxyUser.Enabled = false;
            this.lblMiscProxyUser.Location = new System.Drawing.Point(64, 152);
            this.lblMiscProxyUser.Name = "lblMiscProxyUser";
            this.lblMiscProxyUser.Size = new System.Drawing.Size(58, 13);
            this.lblMiscProxyUser.TabIndex = 72;
            this.lblMiscProxyUser.Text = "Username:";
            // 
            // chkMiscProxyAuth
            // 
            this.chkMiscProxyAuth.AutoSize = true;
            this.chkMiscProxyAuth.Enabled = false;
            this.chkMiscProxyAuth.Location = new System.Drawing.Point(40, 128);
            this.chkMiscProxyAuth.Name = "chkMiscProxyAuth";
            this.chkMiscProxyAuth.Size = new System.Drawing.Size(346, 17);
            this.chkMiscProxyAuth.TabIndex = 70;
            this.chkMiscProxyAuth.Text = "Use specific credentials (leave unchecked to use current user login)";
            this.chkMiscProxyAuth.UseVisualStyleBackColor = true;
            this.chkMiscProxyAuth.CheckedChanged += new System.EventHandler(this.chkMiscProxyAuth_CheckedChanged);
            // 
            // txtMiscProxyUrl
            // 
            this.txtMiscProxyUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMiscProxyUrl.Enabled = false;
            this.txtMiscProxyUrl.Location = new System.Drawing.Point(40, 96);
            this.txtMiscProxyUrl.Name = "txtMiscProxyUrl";
            this.txtMiscProxyUrl.Size = new System.Drawing.Size(560, 20);
            this.txtMiscProxyUrl.TabIndex = 69;
            // 
            // lblMiscProxyUrl
            // 
            this.lblMiscProxyUrl.AutoSize = true;
            this.lblMiscProxyUrl.Enabled = false;
            this.lblMiscProxyUrl.Location = new System.Drawing.Point(40, 80);
            this.lblMiscProxyUrl.Name = "lblMiscProxyUrl";
            this.lblMiscProxyUrl.Size = new System.Drawing.Size(76, 13);
            this.lblMiscProxyUrl.TabIndex = 69;
            this.lblMiscProxyUrl.Text = "Proxy address:";
            // 
            // chkMiscUseProxy
            // 
            this.chkMiscUseProxy.AutoSize = true;
            this.chkMiscUseProxy.Location = new System.Drawing.Point(16, 56);
            this.chkMiscUseProxy.Name = "chkMiscUseProxy";
            this.chkMiscUseProxy.Size = new System.Drawing.Size(363, 17);
            this.chkMiscUseProxy.TabIndex = 68;
            this.chkMiscUseProxy.Text = "Use a specific proxy server (leave unchecked to use Windows settings)";
            this.chkMiscUseProxy.UseVisualStyleBackColor = true;
            this.chkMiscUseProxy.CheckedChanged += new System.EventHandler(this.chkMiscUseProxy_CheckedChanged);
            // 
            // lnkMiscUpdate
            // 
            this.lnkMiscUpdate.AutoSize = true;
            this.lnkMiscUpdate.Location = new System.Drawing.Point(320, 25);
            this.lnkMiscUpdate.Name = "lnkMiscUpdate";
            this.lnkMiscUpdate.Size = new System.Drawing.Size(154, 13);
            this.lnkMiscUpdate.TabIndex = 67;
            this.lnkMiscUpdate.TabStop = true;
            this.lnkMiscUpdate.Text = "Download last update manually";
            this.lnkMiscUpdate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMiscUpdate_LinkClicked);
            // 
            // chkMiscAutoUpdate
            // 
            this.chkMiscAutoUpdate.AutoSize = true;
            this.chkMiscAutoUpdate.Location = new System.Drawing.Point(16, 24);
            this.chkMiscAutoUpdate.Name = "chkMiscAutoUpdate";
            this.chkMiscAutoUpdate.Size = new System.Drawing.Size(177, 17);
            this.chkMiscAutoUpdate.TabIndex = 66;
            this.chkMiscAutoUpdate.Text = "Automatically check for updates";
            this.chkMiscAutoUpdate.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(325, 411);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnOk.Location = new System.Drawing.Point(245, 411);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // chkProjImportConfirm
            // 
            this.chkProjImportConfirm.AutoSize = true;
            this.chkProjImportConfirm.Location = new System.Drawing.Point(16, 72);
            this.chkProjImportConfirm.Name = "chkProjImportConfirm";
            this.chkProjImportConfirm.Size = new System.Drawing.Size(178, 17);
            this.chkProjImportConfirm.TabIndex = 32;
            this.chkProjImportConfirm.Text = "Confirm file(s) imported to project";
            this.chkProjImportConfirm.UseVisualStyleBackColor = true;
            // 
            // OptionsWindow
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(644, 442);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tclOptions);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(660, 436);
            this.Name = "OptionsWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.OptionsWindow_Load);
            this.Resize += new System.EventHandler(this.OptionsWindow_Resize);
            this.tclOptions.ResumeLayout(false);
            this.tabLang.ResumeLayout(false);
            this.grpLang.ResumeLayout(false);
            this.grpLang.PerformLayout();
            this.tabFile.ResumeLayout(false);
            this.grpFile.ResumeLayout(false);
            this.grpFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBackupAuto)).EndInit();
            this.tabCalc.ResumeLayout(false);
            this.grpCalc.ResumeLayout(false);
            this.grpCalc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCalcReportsDecDiffCc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCalcReportsDecDiffMm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCalcReportsDecMeasG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCalcReportsDecMeasM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCalcReportsDecCoord)).EndInit();
            this.tabProj.ResumeLayout(false);
            this.grpProj.ResumeLayout(false);
            this.grpProj.PerformLayout();
            this.tabDir.ResumeLayout(false);
            this.grpDir.ResumeLayout(false);
            this.grpDir.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxCacheSize)).EndInit();
            this.tabSystem.ResumeLayout(false);
            this.grpSystem.ResumeLayout(false);
            this.grpSystem.PerformLayout();
            this.tabMisc.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
