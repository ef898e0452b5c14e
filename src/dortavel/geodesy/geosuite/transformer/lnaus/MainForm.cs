/*
 * Runs the main window of a leveling adjustment tool. The user either edits temporary settings in
 * a parameters dialog or picks a saved dataset from a list view, can manage favorites and a
 * default template, and on OK hands the chosen settings to the transformer and closes with
 * DialogResult.OK. Most actions are forwarded to the LnausTransformer held in _transformer, while
 * the form keeps file paths, grid editor windows and batch flags for it. Language, resources and
 * the debug flag are static and so shared by every MainForm instance. Button handlers drop
 * keyboard-originated clicks via IsKeyboardClick; the Space KeyUp dispatcher calls them instead.
 */
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.geosuite.transformer.lnaus.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    /// <summary>
    /// Summary description for MainForm.
    /// </summary>
    public class MainForm : MainWindowBase, MainWinAbstract, MainFormAbstract
    {
        #region MAIN WINDOW PRIVATES
        /// <summary>
        /// Resource set for this assembly's UI texts, looked up through LangResx and
        /// TranslateString.
        /// </summary>
        static ResourceManager _langResx = new ResourceManager("dortavel.geodesy.geosuite.transformer.lnaus.Localization.Language", Assembly.GetExecutingAssembly());
        /// <summary>
        /// Static, so the private constructor's assignment from its debug argument changes the
        /// value for every later instance and every chained constructor that passes _debug.
        /// </summary>
        static bool _debug = true;
        /// <summary>
        /// Captured once, at type initialisation, from the current thread's UI culture. Setting
        /// LangId replaces it for all instances.
        /// </summary>
        static CultureInfo _language = System.Threading.Thread.CurrentThread.CurrentUICulture;
        /// <summary>
        /// Does most of the work; set by the constructors either to a new transformer bound to this
        /// form or to one passed in.
        /// </summary>
        LnausTransformer _transformer;
        /// <summary>
        /// Both flags are only read through GetBatchMode and GetAutoOpenParamWindow and only
        /// written through the batch constructor and the two setters further down.
        /// </summary>
        bool _batchMode = false;
        bool _autoOpenParamWindow = false;
        /// <summary>
        /// Kept across OpenDataset() calls and reused while not disposed; its being non-null also
        /// makes MainWindowBase_btn_KeyUp ignore Space.
        /// </summary>
        ParametersWindow _parametersWin = null;
        /// <summary>
        /// Stays null until SetMeasureFiles gets a non-empty list; several visibility checks treat
        /// null and zero length the same way, as "no measure files".
        /// </summary>
        string[] _measureFiles = null, _inputFiles = null;
        string _topologyFile = null, _levelTestsFile = null, _measSelFile = null, _interpolFile = null, _calibrLevelPoleFile = null, _fascicleFile = null, _optionFile = null;
        /// <summary>
        /// Grid editors registered from outside through the Set…Window methods; while both the
        /// option and the topology editor are null, chkOption1 is disabled.
        /// </summary>
        GridEdit _gridOptionFileWindow = null, _gridTopologyFileWindow = null, _gridLevelTestsFileWindow = null;
        IContainer components = null;
        #endregion MAIN WINDOW PRIVATES
        #region MAIN WINDOW PROPERTIES
        internal static ResourceManager LangResx
        {
            get { return _langResx; }
        }
        internal static string LangId
        {
            // Always lower case, e.g. "de" for a German culture; also used to build the culture in
            // TranslateString.
            get { return _language.TwoLetterISOLanguageName.ToLower(); }
            // The second argument lets the culture use the user's overrides; an unknown id throws
            // from the CultureInfo constructor.
            set { _language = new CultureInfo(value, true); }
        }
        internal static CultureInfo LangCulture
        {
            get { return _language; }
        }
        internal ParametersWindow ParametersWin
        {
            get { return _parametersWin; }
            set { _parametersWin = value; }
        }
        internal string[] MeasureFiles
        {
            get { return _measureFiles; }
            set { _measureFiles = value; }
        }
        internal string[] InputFiles
        {
            get { return _inputFiles; }
            set { _inputFiles = value; }
        }
        internal string TopologyFile
        {
            get { return _topologyFile; }
            set { _topologyFile = value; }
        }
        internal string LevelTestsFile
        {
            get { return _levelTestsFile; }
            set { _levelTestsFile = value; }
        }
        internal string MeasSelFile
        {
            get { return _measSelFile; }
            set { _measSelFile = value; }
        }
        internal string InterpolFile
        {
            get { return _interpolFile; }
            set { _interpolFile = value; }
        }
        internal string CalibrLevelPoleFile
        {
            get { return _calibrLevelPoleFile; }
            set { _calibrLevelPoleFile = value; }
        }
        internal string FascicleFile
        {
            get { return _fascicleFile; }
            set { _fascicleFile = value; }
        }
        internal string OptionFile
        {
            get { return _optionFile; }
            set { _optionFile = value; }
        }
        public GridEdit GridOptionFileWindow
        {
            get { return _gridOptionFileWindow; }
        }
        internal GridEdit GridTopologyFileWindow
        {
            get { return _gridTopologyFileWindow; }
        }
        internal GridEdit GridLevelTestsFileWindow
        {
            get { return _gridLevelTestsFileWindow; }
        }
        #endregion MAIN WINDOW PROPERTIES
        #region MAIN WINDOW
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public MainForm()
            : this(true, _debug)
        {
            // Set after the chained constructor, so the transformer it created already exists and
            // the static debug level is raised to All.
            LnausTransformer.Debugging = Output.DebugType.All;
        }
        /// <summary>
        /// Constructor for app-batch-mode
        /// </summary>
        /// <param name="transformer"></param>
        /// <param name="langId"></param>
        /// <param name="batchMode"></param>
        internal MainForm(LnausTransformer transformer, string langId, bool batchMode)
            : this(false, _debug)
        {
            // Logs before any field is set; _debug here is the static value the chained
            // constructor just reassigned.
            Output.WriteInfo(_debug, "call constructor MainForm(LnausTransformer transformer=" + transformer + ", string langId=" + langId + ", bool batchMode=" + batchMode.ToString() + ")");
            _transformer = transformer;
            // Changes the static language for every instance, not only this form.
            LangId = langId;
            _batchMode = batchMode;
            // The batch path also forces full debugging output, whatever _debug holds.
            LnausTransformer.Debugging = Output.DebugType.All;
        }
        /// <summary>
        /// Constructor for settings
        /// </summary>
        /// <param name="initTransformer"></param>
        /// <param name="debug"></param>
        MainForm(bool initTransformer, bool debug) : base(debug)
        {
            // With initTransformer false the caller must assign _transformer afterwards; until
            // then handlers that use it would meet null.
            if (initTransformer)
            {
                Output.WriteInfo(debug, "call constructor MainForm(bool initTransformer=" + initTransformer.ToString() + ", bool debug=" + debug.ToString() + ")");
                // The transformer gets a reference back to this form, so both sides call each
                // other.
                _transformer = new LnausTransformer(this);
            }
            _debug = debug;
            // Runs last, after the transformer exists, because the designer setup only adjusts
            // controls inherited from the base window.
            InitializeComponent();
        }
        /// <summary>
        /// Constructor with additional debug for app: called from MainFormTest.cs only
        /// </summary>
        /// <param name="initTransformer"></param>
        /// <param name="debugThis"></param>
        /// <param name="debugOther"></param>
        MainForm(bool initTransformer, bool debugThis, bool debugOther) : this(false, debugThis)
        {
            // The chained call passes false so that the transformer is built here with its own
            // debug flag.
            if (initTransformer)
            {
                Output.WriteInfo(debugThis, "call constructor MainForm(bool initTransformer=" + initTransformer.ToString() + ", bool debugThis=" + debugThis.ToString() + ", bool debugOther=" + debugOther.ToString() + ")");
                _transformer = new LnausTransformer(this, debugOther);
                // This test path fixes the language to German whenever it creates the transformer.
                LangId = "de";
            }
        }
        #endregion Constructors
        #region Constructors PUBLIC for PRODUCTION and TESTS
        /// <summary>
        /// Constructor with additional transformer from outside: called from MainFormTest.cs only
        /// </summary>
        /// <param name="transformer"></param>
        /// <param name="debug"></param>
        public MainForm(LnausTransformer transformer, bool debug)
            : this(false, debug)
        {
            // transformer.GetType() is called without a null check, so passing null throws here.
            Output.WriteInfo(debug, "call constructor MainForm(LnausTransformer transformer=" + transformer.GetType() + ", bool debug=" + debug.ToString() + ")");
            _transformer = transformer;
        }
        /// <summary>
        /// Constructor with additional transformer from outside: called from TestForm.cs only
        /// </summary>
        /// <param name="transformer"></param>
        public MainForm(LnausTransformer transformer)
            : this(transformer, _debug)
        {
        }
        /// <summary>
        /// Constructor with additional debug for other: called from MainFormTest.cs only
        /// </summary>
        /// <param name="debug"></param>
        public MainForm(bool debug)
            : this(true, debug, debug)
        {
            // Unlike the other public constructors this one can switch transformer debugging off.
            LnausTransformer.Debugging = debug ? Output.DebugType.All : Output.DebugType.None;
        }
        #endregion Constructors PUBLIC for PRODUCTION and TESTS
        #region Main Window Publics OVERRIDES
        /// <summary>
        /// Get the transformer
        /// </summary>
        /// <returns></returns>
        public override TransformAdapter GetTransformer()
        {
            // Returned as the base TransformAdapter type; callers needing LnausTransformer must
            // cast.
            return _transformer;
        }
        /// <summary>
        /// Abstractitem: get the current GUI parameter window
        /// </summary>
        /// <returns></returns>
        public ParametersWindow GetParamWindow()
        {
            // Same value as the ParametersWin property; null until a parameters window is opened
            // or assigned.
            return _parametersWin;
        }
        public override CultureInfo GetLanguage()
        {
            return _language;
        }
        public override string GetLangId()
        {
            // Goes through the property, so the result is the lower-case two-letter code.
            return LangId;
        }
        public override ResourceManager GetLangResx()
        {
            return _langResx;
        }
        #endregion Main Window Publics OVERRIDES
        #region Main Window Main Publics
        /// <summary>
        /// Get true if Application is used in batch mode
        /// </summary>
        /// <returns></returns>
        public bool GetBatchMode()
        {
            // Only written by the batch constructor and SetBatchMode.
            return _batchMode;
        }
        /// <summary>
        /// Get true if the parameter window will open by default, else false
        /// </summary>
        /// <returns></returns>
        public bool GetAutoOpenParamWindow()
        {
            // Only written by SetAutoOpenParameters.
            return _autoOpenParamWindow;
        }
        /// <summary>
        /// Set the current GUI parameter window
        /// </summary>
        /// <param name="form"></param>
        public void SetParamWindow(ParametersWindow form)
        {
            // Assigning null lets Space KeyUp dispatch work again.
            _parametersWin = form;
        }
        internal void SetGridOptionFileWindow(GridEdit grid)
        {
            _gridOptionFileWindow = grid;
        }
        internal void SetGridToplogyFileWindow(GridEdit grid)
        {
            _gridTopologyFileWindow = grid;
        }
        internal void SetGridLevelTestsFileWindow(GridEdit grid)
        {
            _gridLevelTestsFileWindow = grid;
        }
        #endregion Main Window Main Publics
        #region Main Window Main OVERRIDES
        /// <summary>
        /// MainForm_load: mixt generic and specific
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void MainWindowBase_Load(object sender, EventArgs e)
        {
            // The transformer's load logic runs first, so the checks below see the settings and
            // files it loaded.
            _transformer.MainForm_Load(sender, e);
            CenterToParent();

            // Factory default is hidden but its enabled state still follows the default-template
            // file, e.g. disabled when no such file exists.
            tsFactoryDefault.Visible = false;
            // FactoryDefaultIsEnabled looks for the template written by tsDefault_Click.
            tsFactoryDefault.Enabled = FactoryDefaultIsEnabled();
            tsDefault.Enabled = false;
            // Adding a favorite starts enabled only in temporary mode; saved mode enables it once
            // a row is selected.
            tsFavAdd.Enabled = radTemp.Checked;
            // The temporary option stays available only when settings exist, at least two input
            // files are set and the dataset name is non-null with zero length; otherwise the form
            // is forced into saved-dataset mode.
            if (_transformer.LnausSettings == null || InputFiles.Length <= 1 || _transformer.LnausSettings.GetDatasetName() == null || _transformer.LnausSettings.GetDatasetName().Length > 0)
            {
                radTemp.Enabled = false;
                radSaved.Checked = true;
                btnTempEdit.Enabled = false;
            }
            // Options
            if (GridOptionFileWindow == null && GridTopologyFileWindow == null)
            {
                // Auto-refresh has nothing to refresh while neither an option-file nor a topology
                // grid is registered.
                chkOption1.Enabled = false;
            }
            // In saved mode with nothing selected there is nothing to run, so OK is hidden.
            if (radSaved.Checked && lvSaved.SelectedIndices.Count == 0)
            {
                btnOk.Visible = false;
            }
            // Enter is bound to whichever of OK and Export is left visible.
            if (btnOk.Visible)
            {
                AcceptButton = btnOk;
            }
            else
            {
                AcceptButton = btnExport;
            }
        }
        /// <summary>
        /// Form close: mixt generic and specific
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void MainWindowBase_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Window state is stored through the application settings before the favorites are
            // serialized.
            Settings.Default.Language = LangId;
            // grpFiles collapses to a height of 16 when the file list is hidden, so any greater
            // height means it is shown.
            Settings.Default.ShowFilesList = grpFiles.Height > 16; // min = 16!!!
            Settings.Default.WindowSize = Size;
            Settings.Default.WindowLocation = Location;
            Settings.Default.Save();
            // A failure writing favorites is only logged, so closing still proceeds and the
            // parameters window is still disposed.
            try
            {
                Serialization.SetSettingToFile<Hashtable>("Favorites", _transformer.Favorites);
            }
            catch (Exception err)
            {
                Output.WriteError(true, err.Message, err.StackTrace);
            }

            if (_parametersWin != null)
            {
                _parametersWin.Dispose();
            }
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Add a new favorite
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void tsFavAdd_Click(object sender, EventArgs e)
        {
            // The transformer validates the form first; nothing is prompted when the check fails.
            if (CheckFormInputs(CheckFormInputsType.AddFavorite))
            {
                InputBox input = new InputBox(TranslateTextUI(this, "inpu_btnOk"), TranslateTextUI(this, "inpu_btnCancel"));
                // The prompt repeats while the user confirms with OK; cancelling leaves the loop
                // without adding anything.
                while (input.ShowDialog(TranslateTextUI(this, "inpu_msgFavInput").Replace("\\n", "\n"), TranslateTextUI(this, "inpu_msgFavAdd"), "", false, false) == DialogResult.OK)
                {
                    string name = input.InputText;
                    // An existing name is replaced only after a Yes; any other answer re-opens the
                    // prompt.
                    if (_transformer.GetFavoriteByName(name) != null)
                    {
                        if (Output.ShowMessageBox(this, TranslateTextUI(this, "inpu_msgFavReplace").Replace("{NAME}", name), TranslateTextUI(this, "inpu_msgFavAdd"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                        {
                            continue;
                        }
                        // The old favorite is removed before the new one with the same name is
                        // added.
                        _transformer.RemoveFavorite(name);
                    }
                    // Takes a snapshot of the settings currently shown, either temporary or from
                    // the selected saved row.
                    _transformer.AddFavorite(new Favorite(name, GetSettingsFromGui()));
                    // The combo list keeps one entry per name even when a favorite is replaced.
                    if (!tsFavList.Items.Contains(name))
                    {
                        tsFavList.Items.Add(name);
                    }
                    // The combo box is disabled while its selection is set, so
                    // tsFavList_SelectedIndexChanged skips loading the favorite back into the GUI.
                    tsFavList.Enabled = false;
                    tsFavList.SelectedItem = name;
                    tsFavList.Enabled = true;
                    break;
                }
            }
        }
        /// <summary>
        /// Set as default
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void tsDefault_Click(object sender, EventArgs e)
        {
            // Uses the same validation type as adding a favorite.
            if (CheckFormInputs(CheckFormInputsType.AddFavorite))
            {
                LnausSettings settings = (LnausSettings)GetSettingsFromGui();
                // GetSettingsFromGui returns null after logging an error, so nothing is written
                // then.
                if (settings == null) return;
                // The name is cleared so the stored template is not tied to a particular dataset.
                settings.DatasetName = null;
                string dir = Transformer.GetLocalAppSettingsPathAdjustments();
                // The same path is read by btnSavedAdd_Click and checked by
                // FactoryDefaultIsEnabled.
                string filename = Path.Combine(dir, _transformer.GetDefaultFavoriteName());
                try
                {
                    Serialization.SetSettingToFile<TransformerSettings>(filename, settings, dir);
                    Output.ShowMessageBox(this, TranslateTextUI(this, "main_msgDefaultSaved"), TranslateTextUI(this, "main_tsDefault"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception err)
                {
                    Output.WriteError(true, err.Message, err.StackTrace);
                }
                // Sits outside the try, so factory default is enabled after the attempt whether or
                // not the write succeeded.
                tsFactoryDefault.Enabled = true;
            }
        }
        /// <summary>
        /// Get back the factory default settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void tsFactoryDefault_Click(object sender, EventArgs e)
        {
            // The transformer restores the factory settings; the button is then disabled until a
            // new default is saved.
            _transformer.tsFactoryDefault_Click(sender, e);
            tsFactoryDefault.Enabled = false;
        }
        /// <summary>
        /// Adjust the selected work
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void tsPlay_Click(object sender, EventArgs e)
        {
            // Casts e to MouseEventArgs; only a left-button click goes on to the OK logic.
            if (((MouseEventArgs)e).Button != MouseButtons.Left) return;
            // btnOk_Click receives MouseEventArgs, so its keyboard guard lets the call through.
            btnOk_Click(sender, e);
        }
        /// <summary>
        /// Adjust selected work
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void tsFavList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only selections the user makes in the focused combo box are handled; programmatic
            // changes, as in tsFavAdd_Click, return here.
            if (!tsFavList.Focused) return;
            if (tsFavList.Enabled && tsFavList.SelectedItem != null)
            {
                // A name whose favorite no longer exists is dropped from the combo list instead of
                // being loaded.
                Favorite fav = _transformer.GetFavoriteByName(tsFavList.SelectedItem.ToString());
                if (fav != null)
                {
                    // With true, SetSettingsToGui compares the favorite with its stored dataset
                    // and may ask the user before selecting it in the list view.
                    SetSettingsToGui((LnausSettings)fav.TransformerSettings, true); // will check project settings
                }
                else
                {
                    tsFavList.Items.Remove(tsFavList.SelectedItem);
                }
            }
            tsFavDel.Enabled = tsFavList.SelectedIndex > -1;
            btnOk.Focus();
            // Export is only offered when neither an option-file grid nor measure files are
            // present; the default button follows it.
            btnExport.Visible = GridOptionFileWindow == null && MeasureFiles == null;
            tsDefault.Enabled = btnExport.Visible;
            //Options
            if (GridOptionFileWindow == null && GridTopologyFileWindow == null) chkOption1.Enabled = false;
            // OK and Play need both a selected saved dataset and at least one measure file, e.g. a
            // selected row with MeasureFiles null keeps OK hidden.
            btnOk.Visible = lvSaved.SelectedIndices.Count > 0 && MeasureFiles != null && MeasureFiles.Length > 0;
            tsPlay.Enabled = btnOk.Visible;
            // A favorite has just been picked, so adding it again as a favorite is disabled.
            tsFavAdd.Enabled = false;
        }
        public override void lvSaved_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ContainsFocus: Mono's list view passes the focus on to its inner item control.
            if (!lvSaved.ContainsFocus) return;
            // The base handler runs before the button states below are recomputed.
            base.lvSaved_SelectedIndexChanged(sender, e);
            btnExport.Visible = GridOptionFileWindow == null && MeasureFiles == null;
            tsDefault.Enabled = btnExport.Visible;
            tsFavAdd.Enabled = lvSaved.SelectedIndices.Count > 0;
            btnOk.Visible = lvSaved.SelectedIndices.Count > 0 && MeasureFiles != null && MeasureFiles.Length > 0;
            // Selecting a dataset clears the favorite selection, so at most one of the two
            // selectors is active at a time.
            tsFavList.SelectedItem = null;
            // Play follows the favorite selection just cleared, so it ends up disabled here.
            tsPlay.Enabled = tsFavList.SelectedIndex > -1 && MeasureFiles != null && MeasureFiles.Length > 0;
            tsFavDel.Enabled = tsFavList.SelectedIndex > -1;
        }
        /// <summary>
        /// Final check: compute or set
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void btnOk_Click(object sender, EventArgs e)
        {
            // A Space KeyUp brings KeyEventArgs and passes; a click from the keyboard (a bare
            // EventArgs without the pointer on the button) returns here, see IsKeyboardClick.
            if (IsKeyboardClick(sender, e)) return; // not keyup with space
            // All work happens only when the transformer accepts the inputs for execution.
            if (CheckFormInputs(CheckFormInputsType.Execution))
            {
                LnausSettings settings = null;
                if (radTemp.Checked)
                {
                    // Temporary mode takes the GUI settings and persists them under the name
                    // LnausSettings; a write failure is only logged.
                    settings = (LnausSettings)GetSettingsFromGui();
                    _transformer.LnausSettings = settings;
                    // The file-list visibility is recorded here too, with the same height test as
                    // on closing.
                    Settings.Default.ShowFilesList = grpFiles.Height > 16; // min = 16!!!
                    try
                    {
                        Serialization.SetSettingToFile<LnausSettings>("LnausSettings", _transformer.LnausSettings);
                    }
                    catch (Exception err)
                    {
                        Output.WriteError(true, err.Message, err.StackTrace);
                    }
                }
                else
                {
                    // Saved mode uses the text of the first selected row, which may carry the
                    // read-only marker added by GetTransformerDetails.
                    string key = lvSaved.Items[lvSaved.SelectedIndices[0]].Text;
                    // Set parameters
                    settings = _transformer.GetDatasetById<LnausSettings>(key);
                    // The check boxes on this form override the stored dataset's flags before it
                    // becomes the current settings.
                    UpdateSettingsByCheckBoxOptions(ref settings);
                    _transformer.LnausSettings = settings;
                }

                // DialogResult is set to OK while the button is briefly disabled; the window
                // updates below still run.
                btnOk.Enabled = false;
                Cursor = Cursors.WaitCursor;
                DialogResult = DialogResult.OK;
                btnOk.Enabled = true;
                // now show surjacent gui's if needed
                try
                {
                    // Each registered grid window is refreshed from the chosen settings; any
                    // exception stops the remaining updates and is only logged.
                    settings.UpdateOptionFileWindow(this, _transformer.LnausSettings);
                    settings.UpdateTopologyFileWindow(this, _transformer.LnausSettings);
                    settings.UpdateLevelTestsFileWindow(this, _transformer.LnausSettings);
                }
                catch (Exception err)
                {
                    Output.WriteError(true, err.Message, err.StackTrace);
                }
            }
        }
        /// <summary>
        /// Export the selected dataset as OPT file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void btnExport_Click(object sender, EventArgs e)
        {
            // Same guard as in btnOk_Click: only mouse clicks or the Space KeyUp path start an
            // export.
            if (IsKeyboardClick(sender, e)) return; // not keyup with space
            // Copy selected
            if (lvSaved.SelectedIndices.Count == 0) return;
            // Export needs a selected row; the dataset is looked up by that row's text.
            string key = lvSaved.Items[lvSaved.SelectedIndices[0]].Text;
            LnausSettings settings = _transformer.GetDatasetById<LnausSettings>(key);
            string filename;
            // The save dialog repeats until the user cancels, which returns without writing, or
            // picks a path with the .OPT extension in any letter case.
            while (true)
            {
                filename = null;
                SaveFileDialog dlgSave = new SaveFileDialog();
                try
                {
                    dlgSave.Title = TranslateTextUI(this, "para_msgExportOptFile");
                    string filter = TranslateTextUI(this, "para_msgImportOptFileFilter");
                    // The translated filter is applied only when the lookup did not return the
                    // error marker text.
                    if (filter != TranslationState.Error.ToString()) dlgSave.Filter = filter;
                    dlgSave.RestoreDirectory = false;
                    if (dlgSave.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    // only OPT files are accepted
                    if (!string.Equals(Path.GetExtension(dlgSave.FileName), ".OPT", StringComparison.OrdinalIgnoreCase))
                    {
                        // A name such as "run.txt" re-opens the dialog; "run.opt" is accepted.
                        continue;
                    }
                    filename = dlgSave.FileName;
                    // The chosen path is stored in the dataset and that dataset becomes the
                    // transformer's current settings before the file is written.
                    settings.Files.OptionFile = filename;
                    _transformer.LnausSettings = settings;
                }
                catch (Exception err)
                {
                    Output.WriteError(true, err.Message, err.StackTrace);
                }
                break;
            }
            // Writes the option file after the loop and then closes the form with OK.
            settings.WriteOptionFile(filename, settings.Files, false);
            DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Call the parameters dialog window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void radTemp_CheckedChanged(object sender, EventArgs e)
        {
            // The transformer reacts to the mode change first; the button states below depend on
            // the new mode.
            _transformer.radTemp_CheckedChanged(sender, e);
            if (radSaved.Checked)
            {
                // Saved mode needs a selected row and measure files for OK, and a selected row for
                // adding a favorite.
                btnOk.Visible = lvSaved.SelectedIndices.Count > 0 && MeasureFiles != null && MeasureFiles.Length > 0;
                tsFavAdd.Enabled = lvSaved.SelectedIndices.Count > 0;
            }
            else
            {
                // Temporary mode always offers OK and adding a favorite.
                btnOk.Visible = true;
                tsFavAdd.Enabled = true;
            }
        }
        /// <summary>
        /// Opens the parameters window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void btnTempEdit_Click(object sender, EventArgs e)
        {
            if (IsKeyboardClick(sender, e)) return; // not keyup with space
            // Opens the shared parameters window on the current temporary settings.
            OpenDataset();
        }
        /// <summary>
        /// Saves the current changes into a new dataset
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void btnTempSave_Click(object sender, EventArgs e)
        {
            if (IsKeyboardClick(sender, e)) return; // not keyup with space
            // Saving temporary changes as a dataset is entirely handled by the transformer.
            _transformer.btnTempSave_Click(sender, e);
        }
        /// <summary>
        /// Adds a new dataset into the selection list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void btnSavedAdd_Click(object sender, EventArgs e)
        {
            if (IsKeyboardClick(sender, e)) return; // not keyup with space
            // The stored default template, if any, seeds the new dataset.
            string filename = Path.Combine(Transformer.GetLocalAppSettingsPathAdjustments(), _transformer.GetDefaultFavoriteName());
            try
            {
                LnausSettings settingsTemplate = Serialization.GetSettingFromFile<LnausSettings>(filename);
                // Takes the part of the transformer's type name from its last "Transformer" on,
                // e.g. "LnausTransformer" gives "Transformer"; when the install directory path
                // contains it, the template is discarded and the dialog opens without one.
                if (Transformer.GetInstallDir().Contains(_transformer.GetType().Name.Substring(_transformer.GetType().Name.LastIndexOf("Transformer"))))
                {
                    settingsTemplate = null;
                }
                // Opens a fresh, editable parameters window; any load or dialog error is logged.
                OpenDataset(settingsTemplate, false);
            }
            catch (Exception err)
            {
                Output.WriteError(true, err.Message, err.StackTrace);
            }
        }
        /// <summary>
        /// Copies the current dataset
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void btnSavedCopy_Click(object sender, EventArgs e)
        {
            if (IsKeyboardClick(sender, e)) return; // not keyup with space
            if (lvSaved.SelectedIndices.Count > 0)
            {
                // Copies the selected dataset under a translated name built from the original,
                // with {NAME} replaced.
                string key = lvSaved.Items[lvSaved.SelectedIndices[0]].Text;
                LnausSettings settings = _transformer.GetDatasetById<LnausSettings>(key);
                settings.DatasetName = TranslateTextUI(this, "main_msgDatasetCopy").Replace("{NAME}", settings.DatasetName);
                // The copy opens editable in a new parameters window and is only saved when that
                // window returns OK.
                OpenDataset(settings, false);
            }
        }
        /// <summary>
        /// Overwrite/edit the selected dataset
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void btnSavedEdit_Click(object sender, EventArgs e)
        {
            if (IsKeyboardClick(sender, e)) return; // not keyup with space
            if (lvSaved.SelectedIndices.Count > 0)
            {
                string key = lvSaved.Items[lvSaved.SelectedIndices[0]].Text;
                LnausSettings settings = _transformer.GetDatasetById<LnausSettings>(key);
                // The list text has " ¤" appended for read-only files; stripping the marker and
                // trailing blanks gives the bare name, so e.g. "Net A ¤" checks "Net A.glt" and
                // the window opens read-only when that file is.
                OpenDataset(settings, Serialization.IsSettingReadOnly(key.TrimEnd(new char[] { '¤' }).TrimEnd() + ".glt"));
            }
        }
        /// <summary>
        /// Deletes the selected entries
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void btnSavedDel_Click(object sender, EventArgs e)
        {
            if (IsKeyboardClick(sender, e)) return; // not keyup with space
            // Deleting is left to the transformer.
            _transformer.btnSavedDel_Click(sender, e);
        }
        /// <summary>
        /// Click options: autorefersh
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void chkOption1_Click(object sender, EventArgs e)
        {
            // Writes straight into the current settings, so it applies to the next run without
            // going through UpdateSettingsByCheckBoxOptions.
            _transformer.LnausSettings.AutoRefreshOpenFiles = chkOption1.Checked;
        }
        /// <summary>
        /// Click options: differences file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void chkOption2_Click(object sender, EventArgs e)
        {
            // Same direct write as option 1, for the differences file.
            _transformer.LnausSettings.Results.DifferencesFile = chkOption2.Checked;
        }
        /// <summary>
        /// Abstractitem: handle specific KeyUp for main form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void MainWindowBase_btn_KeyUp(object sender, KeyEventArgs e)
        {
            // Only Space is handled; other keys do nothing.
            if (e.KeyCode == Keys.Space)
            {
                // when Params will be Shown, then not need for KeyUp
                if (GetParamWindow() != null) return;

                // The sender's control name picks the click handler; the handlers get
                // KeyEventArgs, which IsKeyboardClick does not treat as a keyboard click.
                string name = ((Control)sender).Name;
                if (name == btnOk.Name)
                {
                    btnOk_Click(sender, e);
                }
                else if (name == btnExport.Name)
                {
                    btnExport_Click(sender, e);
                }
                else if (name == btnTempEdit.Name)
                {
                    btnTempEdit_Click(sender, e);
                }
                else if (name == btnTempSave.Name)
                {
                    btnTempSave_Click(sender, e);
                }
                else if (name == btnSavedAdd.Name)
                {
                    btnSavedAdd_Click(sender, e);
                }
                else if (name == btnSavedCopy.Name)
                {
                    btnSavedCopy_Click(sender, e);
                }
                else if (name == btnSavedEdit.Name)
                {
                    btnSavedEdit_Click(sender, e);
                }
                else if (name == btnSavedDel.Name)
                {
                    btnSavedDel_Click(sender, e);
                }
                else
                {
                    // A button without a branch here raises an error instead of being silently
                    // ignored.
                    throw new WindowException(this, "button is unknown in method MainWindowBase_btn_KeyUp");
                }
            }
        }
        #endregion Main Window Main OVERRIDES
        #region Main Window private functions
        /// <summary>
        /// True for a click that comes from the keyboard (the Space KeyUp path handles those). .NET passes a mouse
        /// click as MouseEventArgs; Mono passes a bare EventArgs for both, so there a click with the pointer on the
        /// button counts as a mouse click.
        /// </summary>
        private static bool IsKeyboardClick(object sender, EventArgs e)
        {
            // Only a bare EventArgs can count as keyboard; MouseEventArgs and KeyEventArgs are
            // derived types and always pass.
            Control button = (Control)sender;
            // For a bare EventArgs, the pointer being inside the button's client area counts as a
            // mouse click, e.g. Enter with the pointer elsewhere returns true.
            return e.GetType() == typeof(EventArgs) && !button.ClientRectangle.Contains(button.PointToClient(Control.MousePosition));
        }
        /// <summary>
        /// Work sequence for temporary created settings: initialize, open, compute and save
        /// </summary>
        public bool OpenDataset()
        {
            // The shared window is reused unless it was never created or has been disposed; a new
            // one is localised through UpdateUI.
            Cursor = Cursors.WaitCursor;
            if (_parametersWin == null || _parametersWin.IsDisposed)
            {
                _parametersWin = new ParametersWindow(this);
                UpdateUI(_parametersWin);
            }
            // Without current settings a fresh LnausSettings is created, so the dialog always gets
            // an object.
            if (_transformer.LnausSettings == null)
            {
                _transformer.LnausSettings = new LnausSettings();
            }
            _parametersWin.SetSettingsToGui(_transformer.LnausSettings);
            // The dialog always opens on the adjustment tab.
            _parametersWin.tabParameters.SelectedTab = _parametersWin.tabAdjust;
            Cursor = Cursors.Default;
            // Modal; the code below runs only after the dialog closes.
            _parametersWin.ShowDialog(this);
            if (_parametersWin.DialogResult == DialogResult.OK)
            {
                Cursor = Cursors.WaitCursor;
                // Lets the wait cursor appear before reading the dialog and saving.
                Application.DoEvents();
                // The read result replaces the transformer's settings and is saved as a temporary
                // (local) dataset.
                _transformer.LnausSettings = _parametersWin.GetSettingsFromGui(true); // true => resultFile must exist if create plot is checked
                _transformer.SaveDataset(_transformer.LnausSettings, true);
                Cursor = Cursors.Default;
                return true;
            }
            // Cancelling leaves the current settings unchanged and returns false.
            return false;
        }
        public bool OpenDataset(LnausSettings settings, bool readOnly)
        {
            Cursor = Cursors.WaitCursor;
            // Unlike OpenDataset(), a new window is built every call and not stored in
            // _parametersWin.
            ParametersWindow paramsWin = new ParametersWindow(this);
            UpdateUI(paramsWin);
            paramsWin.SetSettingsToGui(settings);
            Cursor = Cursors.Default;
            if (readOnly)
            {
                // Read-only is applied after the settings are loaded into the window.
                paramsWin.SetReadOnly();
            }
            paramsWin.ShowDialog(this);
            if (paramsWin.DialogResult == DialogResult.OK)
            {
                Cursor = Cursors.WaitCursor;
                Application.DoEvents();
                settings = paramsWin.GetSettingsFromGui(true); // true => result files must exist, if create checkboxes are checked
                // Saving counts as local editing in temporary mode or when the transformer's
                // current settings have no dataset name.
                bool isLocalEditingMode = radTemp.Checked || _transformer.GetSettings().GetDatasetName() == null;
                // The edited settings are saved, but the transformer's current settings are not
                // replaced here.
                _transformer.SaveDataset(settings, isLocalEditingMode);
                Cursor = Cursors.Default;
                return true;
            }
            return false;
        }
        #endregion Main Window private functions
        #endregion MAIN WINDOW
        #region SPECIFIC APPLICATION PUBLICS options TO BE OVERRIDDEN or NOT ======================================================
        /// <summary>
        /// Uncheck and disable all checkboxes
        /// </summary>
        public void SetCheckBoxes()
        {
            // Option
            chkOption1.Enabled = false;
            // Covers chkOption1 to chkOption3; chkOption4 keeps its state.
            chkOption1.Checked = false;
            chkOption2.Enabled = false;
            chkOption2.Checked = false;
            chkOption3.Enabled = false;
            chkOption3.Checked = false;
        }
        /// <summary>
        /// Enable checkbox one and set the check state from settings
        /// </summary>
        /// <param name="settings"></param>
        internal void SetCheckBoxOption1(LnausSettings settings)
        {
            chkOption1.Enabled = true;
            // Each SetCheckBoxOption method enables its box and copies one flag from the given
            // settings.
            chkOption1.Checked = settings.AutoRefreshOpenFiles;
        }
        /// <summary>
        /// Enable checkbox two and set the check state from settings
        /// </summary>
        /// <param name="settings"></param>
        internal void SetCheckBoxOption2(LnausSettings settings)
        {
            chkOption2.Enabled = true;
            chkOption2.Checked = settings.Results.DifferencesFile;
        }
        /// <summary>
        /// Enable checkbox three and set the check state from settings
        /// </summary>
        /// <param name="settings"></param>
        internal void SetCheckBoxOption3(LnausSettings settings)
        {
            chkOption3.Enabled = true;
            chkOption3.Checked = settings.Results.PlotInstrumentsAnalysis;
        }
        /// <summary>
        /// Enable checkbox four and set the check state from settings
        /// </summary>
        /// <param name="settings"></param>
        internal void SetCheckBoxOption4(LnausSettings settings)
        {
            chkOption4.Enabled = true;
            chkOption4.Checked = settings.Results.PlotLevelingAnalysis;
        }
        /// <summary>
        /// Updates the settings by checkBox check states
        /// </summary>
        /// <param name="settings"></param>
        internal void UpdateSettingsByCheckBoxOptions(ref LnausSettings settings)
        {
            // Overwrites four flags on the passed object from the check boxes; a null argument
            // throws.
            settings.AutoRefreshOpenFiles = chkOption1.Checked;
            settings.Results.DifferencesFile = chkOption2.Checked;
            settings.Results.PlotInstrumentsAnalysis = chkOption3.Checked;
            settings.Results.PlotLevelingAnalysis = chkOption4.Checked;
        }
        /// <summary>
        /// Updates the CheckBox check states by settings
        /// </summary>
        /// <param name="settings"></param>
        internal void UpdateCheckBoxesBySettings(LnausSettings settings)
        {
            // Enables all four boxes and shows the given settings' flags.
            SetCheckBoxOption1(settings);
            SetCheckBoxOption2(settings);
            SetCheckBoxOption3(settings);
            SetCheckBoxOption4(settings);
        }
        #endregion SPECIFIC APPLICATION PUBLICS options
        #region SPECIFIC APPLICATION submain OVERRIDES ==========================================================================
        #region Specific Transformer functions
        public ListViewItem GetTransformerDetails(string filename)
        {
            // The file name without extension is the dataset id, e.g. "C:\sets\Net A.glt" gives
            // "Net A".
            string id = Path.GetFileNameWithoutExtension(filename);
            // Get Saved
            LnausSettings settings = _transformer.GetDatasetById<LnausSettings>(id);
            // Unknown datasets yield null, so the caller can skip the row.
            if (settings != null)
            {
                ListViewItem item = new ListViewItem();
                item.Name = filename;
                item.Text = id;
                // 3 columns
                if ((File.GetAttributes(filename) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // Read-only files are marked with " ¤"; btnSavedEdit_Click strips this marker
                    // again.
                    item.Text = item.Text + " ¤";
                }
                ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
                int adjType = settings.AdjustmentSettings.AdjustmentType;
                // The adjustment type selects a translated label, e.g. type 2 reads the key
                // "para_cboAdjTypeOut2".
                subItem.Text = TranslateTextUI(this, "para_cboAdjTypeOut" + adjType.ToString());
                item.SubItems.Add(subItem);

                subItem = new ListViewItem.ListViewSubItem();

                // The second column shows only the topology file name, or "-" when none is set or
                // the path cannot be parsed.
                if ((settings.Files.TopologyFile != null) && (settings.Files.TopologyFile != ""))
                {
                    try
                    {
                        subItem.Text = Path.GetFileName(settings.Files.TopologyFile);
                    }
                    catch (Exception)
                    {
                        subItem.Text = "-";
                    }
                }
                else
                {
                    subItem.Text = "-";
                }
                item.SubItems.Add(subItem);

                subItem = new ListViewItem.ListViewSubItem();
                // The third column holds the number of fixed points.
                subItem.Text = settings.AdjustmentSettings.NumberOfFixedPoints.ToString();
                item.SubItems.Add(subItem);
                return item;
            }
            return null;
        }
        #endregion Specific Transformer functions
        #region Specific TransformerSettings functions
        /// <summary>
        /// Get the current dataset/settings in the GUI
        /// </summary>
        /// <returns></returns>
        public override TransformerSettings GetSettingsFromGui()
        {
            try
            {
                LnausSettings settings = null;
                // Temporary mode prefers the open parameters window; without one it uses the
                // transformer's settings.
                if (radTemp.Checked)
                {
                    if (_parametersWin != null)
                    {
                        settings = _parametersWin.GetSettingsFromGui();
                    }
                    else
                    {
                        if (_transformer == null)
                        {
                            // A transformer without a form reference is created here when none
                            // exists yet.
                            _transformer = new LnausTransformer();
                        }
                        settings = _transformer.LnausSettings;
                    }
                }
                else
                {
                    // Saved mode needs a selected row; with none the index access throws and null
                    // is returned below.
                    settings = _transformer.GetDatasetById<LnausSettings>(lvSaved.SelectedItems[0].Text);
                }
                // Applied in both modes, so the form's check boxes always override the returned
                // flags.
                UpdateSettingsByCheckBoxOptions(ref settings);
                return settings;
            }
            catch (Exception err)
            {
                Output.WriteError(true, err.Message, err.StackTrace);
                // Callers such as tsDefault_Click check for this null.
                return null;
            }
        }
        /// <summary>
        /// Set the settings in the GUI
        /// </summary>
        /// <param name="settings"></param>
        public void SetSettingsToGui(LnausSettings settings, bool compareWithLocalTemplate)
        {
            if (settings != null)
            {
                // Only named datasets are checked against a stored copy; unnamed ones become the
                // current settings directly.
                if (settings.DatasetName != null && settings.DatasetName != "")
                {
                    // Check if is a global project dataset --> if yes and if not up-to-date: show message box and set other infos in Hashtable with suffix
                    try
                    {
                        bool sameProjName = false;
                        // check if is a project setting
                        string path = global::dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirCommonSettings;
                        LnausSettings profileSettings = Serialization.GetSettingFromFile<LnausSettings>(settings.DatasetName, path);
                        if (profileSettings == null)
                        {   // must be a local setting
                            profileSettings = Serialization.GetSettingFromFile<LnausSettings>(settings.DatasetName);
                        }
                        if (profileSettings == null)
                        {
                            // Caught just below: when no stored copy exists the given settings
                            // simply become the current ones.
                            throw new TransformerError.NullValueException(this, "Variable profileSettings in method SetSettingsToGui is null");
                        }
                        // With compareWithLocalTemplate false, or when the stored copy compares
                        // equal, the dataset is taken as up to date.
                        if (!compareWithLocalTemplate || settings.CompareTo(profileSettings) == 0)
                        {   // same settings name
                            sameProjName = true; // up-to-date project setting with settings name
                        }
                        else
                        {   // not up-to-date: check if exists and ask user
                            // The transformer resolves a differing copy and sets sameProjName; a
                            // null result aborts without touching the check boxes.
                            settings = (LnausSettings)_transformer.SetProjectSettings(ref sameProjName, settings, profileSettings);
                            if (settings == null) return;
                        }
                        // Selects the matching row in the saved-datasets list.
                        _transformer.SelectDatasetInListView(sameProjName, settings);
                    }
                    catch (TransformerError.NullValueException err)
                    {
                        Output.WriteError(true, err.Message, err.StackTrace);
                        _transformer.LnausSettings = settings;
                    }
                }
                else
                {
                    _transformer.LnausSettings = settings;
                }

                // Reached in every non-aborted path, so the check boxes show the settings just
                // applied.
                UpdateCheckBoxesBySettings(settings);
            }
        }
        #endregion Specific TransformerSettings functions
        #region Specific other functions
        /// <summary>
        /// Set true if Application shall show the parameter window by default, else false
        /// </summary>
        /// <param name="autoOpenParamWindow"></param>
        internal void SetAutoOpenParameters(bool autoOpenParamWindow)
        {
            _autoOpenParamWindow = autoOpenParamWindow;
        }
        /// <summary>
        /// Set true if Application is used in batch mode
        /// </summary>
        /// <param name="batchMode"></param>
        internal void SetBatchMode(bool batchMode)
        {
            _batchMode = batchMode;
        }
        /// <summary>
        /// Set the measure files to forward to the settings (called from Cmd: commandline args for new measure files)
        /// </summary>
        /// <param name="measureFiles"></param>
        internal void SetMeasureFiles(List<string> measureFiles)
        {
            // An empty list keeps the previous array, which may be null.
            if (measureFiles.Count == 0) return;
            // Copied into a new array, so later changes to the list do not affect it.
            _measureFiles = new string[measureFiles.Count];
            for (int i = 0; i < measureFiles.Count; i++)
            {
                _measureFiles[i] = measureFiles[i];
            }
        }
        internal static string TranslateString(string paraName, bool resxBaseIsUsed)
        {
            // resxBaseIsUsed picks LangWinResx over this assembly's resources; the culture comes
            // from LangId.
            return (resxBaseIsUsed ? LangWinResx : LangResx).GetString(paraName, new CultureInfo(LangId, true));
        }
        bool CheckFormInputs(CheckFormInputsType checkType)
        {
            // Validation is done by the transformer for the given check type.
            return _transformer.CheckFormInputs(checkType);
        }
        /// <summary>
        /// Check if Settings file exists or not
        /// </summary>
        /// <returns></returns>
        bool FactoryDefaultIsEnabled()
        {
            string filename = Path.Combine(Transformer.GetLocalAppSettingsPathAdjustments(), _transformer.GetDefaultFavoriteName());
            // True only when the default template exists as a file, so factory default is enabled
            // only after a default was saved.
            return File.Exists(filename) && !Directory.Exists(filename);
        }
        #endregion Specific other functions
        #endregion SPECIFIC APPLICATION submain OVERRIDES
        #region Interface implementations
        /// <summary>
        /// Explicit interface members that forward to the base class's UpdateUI overloads.
        /// </summary>
        void MainWinAbstract.UpdateUI(Form form)
        {
            base.UpdateUI(form);
        }
        void MainWinAbstract.UpdateUI(Form form, CultureInfo language)
        {
            base.UpdateUI(form, language);
        }
        #endregion Interface implementations
        #region Dispose / InitializeComponent
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The base class disposes its own resources after components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            panBottom.SuspendLayout();
            grpCalc.SuspendLayout();
            grpFiles.SuspendLayout();
            ((ISupportInitialize)picBtnFiles).BeginInit();
            SuspendLayout();
            // btnOk
            btnOk.Text = "OK";
            // grpFiles
            grpFiles.Text = "       Apply to";
            // colSetCtrlPts
            colSetCtrlPts.Text = "Control point(s)";
            // radTemp
            radTemp.Size = new Size(212, 17);
            radTemp.Text = "Compensation for single use (temporary)";
            // radSaved
            radSaved.Size = new Size(242, 17);
            radSaved.Text = "Predefined or previously saved compensation:";
            // btnTempSave
            btnTempSave.Visible = false;
            // chkOption2
            chkOption2.Size = new Size(186, 17);
            chkOption2.Text = "Generate a file with altitudes differences";
            chkOption2.Visible = true;
            // chkOption1
            chkOption1.Size = new Size(186, 17);
            chkOption1.Text = "Automatically refresh for open files (*.OPT, *.stf)";
            chkOption1.Visible = true;
            // chkOption3
            chkOption3.Size = new Size(169, 17);
            chkOption3.Text = "Generate an instruments analysis plot";
            // chkOption4
            chkOption4.Size = new Size(127, 17);
            chkOption4.Text = "Generate a leveling analysis plot";
            // MainForm
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            Name = "MainForm";
            ShowIcon = true;
            Text = "LNAUS - leveling compensation";
            Controls.SetChildIndex(grpFiles, 0);
            Controls.SetChildIndex(panBottom, 0);
            Controls.SetChildIndex(grpCalc, 0);
            panBottom.ResumeLayout(false);
            grpCalc.ResumeLayout(false);
            grpCalc.PerformLayout();
            grpFiles.ResumeLayout(false);
            ((ISupportInitialize)picBtnFiles).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion Dispose / InitializeComponent
    }
}
