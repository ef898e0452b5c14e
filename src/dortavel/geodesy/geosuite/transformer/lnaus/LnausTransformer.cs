using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.lnaus.Properties;
using dortavel.geodesy.fileeditor;
using DialogResult = System.Windows.Forms.DialogResult;
using KeyValuePair = System.Collections.Generic.KeyValuePair<string, string>;
using SG = SourceGrid;

namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    /// <summary>
    /// Transformeradapter LNAUS
    /// </summary>
    [Serializable]
    public partial class LnausTransformer: TransformAdapter
    {
        #region Fields

        internal static Output.DebugType Debugging;
        private MainForm _mainWin;
        private Process _lnausProc;
        private const string _initTable = "<table class=\"list\" width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\">\n";
        private const string _initSortTable = "<table class=\"sortierbar\" width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\">\n";
        private const string _initTableHead = "<thead>\n";
        private const string _endTableHead = "</thead>";
        private const string _initTableBody = "\n<tbody class=\"nobreak\">\n";
        private const string _endTableBody = "</tbody>\n";
        private const string _endTable = "</table><br />\n</div>\n";
        private const string _endTableInBlock = "</table><br />\n";
        private const string _emptyColumn = "</th>\n\t\t<th></th>\n\t</tr>\n";
        private const string _emptyRecord = "\t\t<td></td>\n\t</tr>\n";
        private const string _numericFormat0Digit = "0.";
        private const string _numericFormat1Digit = "0.0";
        private const string _numericFormat2Digits = "0.00";
        private const string _numericFormat3Digits = "0.000";
        private const string _numericFormat4Digits = "0.0000";
        private const string _numericFormat5Digits = "0.00000";

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public LnausSettings LnausSettings
        {
            get
            {
                return (LnausSettings) TransformerSettings;
            }
            set
            {
                TransformerSettings = value;
            }
        }

        /// <summary>
        /// Gets the main win.
        /// </summary>
        /// <value>The main win.</value>
        public MainForm MainWin
        {
            get
            {
                return _mainWin;
            }
        }

        /// <summary>
        /// Erweiterung der Datei fas html
        /// </summary>
        /// <value>The ext fas html.</value>
        public static string ExtFascHtml
        {
            get
            {
                return "_fas.html";
            }
        }

        /// <summary>
        /// Erweiterung der Datei prot html
        /// </summary>
        /// <value>The ext prot html.</value>
        public static string ExtProtHtml
        {
            get
            {
                return "_prot.html";
            }
        }

        #endregion

        #region ctor

        /// <summary>
        /// ctor
        /// </summary>
        public LnausTransformer()
            : this(true, _debug)
        {
            // Runs after the chained ctor, so this static default overrides whatever Debugging
            // value an earlier instance left behind.
            Debugging = Output.DebugType.Individual;
        }

        /// <summary>
        /// ctor with settings argument.
        /// </summary>
        /// <param name="settings">The settings.</param>
        public LnausTransformer(LnausSettings settings)
            : this()
        {
            // Dereferences settings before it is stored, so a null argument throws here rather
            // than leaving the instance with no settings.
            Output.WriteInfo(_debug, "call constructor LnausTransformer(LnausSettings settings=" + (settings.DatasetName == null ? "unknown" : settings.DatasetName) + ")");
            LnausSettings = settings;
            // Favorites are reread from file on every construction with settings, so two instances
            // may hold different Favorites if the file changed between them.
            Favorites = Serialization.GetSettingFromFile<Hashtable>("Favorites");
        }

        /// <summary>
        /// ctor with settings argument.
        /// </summary>
        /// <param name="settings">The settings.</param>
        public LnausTransformer(TransformerSettings settings)
            : this()
        {
            Output.WriteInfo(_debug, "call constructor LnausTransformer(TransformerSettings settings=" + (settings.GetDatasetName() == null ? "unknown" : settings.GetDatasetName()) + ")");
            // A TransformerSettings that is not LnausSettings fails this cast with
            // InvalidCastException; the log line above has already run by then.
            LnausSettings = (LnausSettings)settings;
            Favorites = Serialization.GetSettingFromFile<Hashtable>("Favorites");
        }

        private object _threadLock = new object();

        /// <summary>
        /// ctor with window and debug arguments.
        /// </summary>
        /// <param name="initWindow">if set to <c>true</c> [init window].</param>
        /// <param name="debug">if set to <c>true</c> [debug].</param>
        private LnausTransformer(bool initWindow, bool debug) 
            : base(debug)
        {
            // When initWindow is false, _mainWin stays null until a caller assigns it;
            // GetBatchMode then reports batch mode and the other window getters throw.
            if (initWindow)
            {
                Output.WriteInfo(_debug, "call constructor LnausTransformer(bool initWindow=" + initWindow+ ", bool debug=" + debug + ")");
                _mainWin = new MainForm(this);
            }
            // this must happen after constructing MainForm as otherwise debugging window does not catch initial output..."
            LnausTransformer._debug = debug;
        }

        /// <summary>
        /// ctor with 3 parameters
        /// </summary>
        /// <param name="initWindow">if set to <c>true</c> [init window].</param>
        /// <param name="debugThis">if set to <c>true</c> [debug].</param>
        /// <param name="debugOther">if set to <c>true</c> [debug interface].</param>
        private LnausTransformer(bool initWindow, bool debugThis, bool debugOther)
            : this(false, debugThis)
        {
            // The chained ctor is called with initWindow false so that only one MainForm is built,
            // here with the separate debugOther flag.
            if (initWindow)
            {
                Output.WriteInfo(_debug, "call constructor LnausTransformer(bool initWindow=" + initWindow + ", bool debugThis=" + debugThis + ", bool debugOther=" + debugOther + ")");
                _mainWin = new MainForm(this, debugOther);
            }
        }

        /// <summary>
        /// ctor with window and debug arguments.
        /// </summary>
        /// <param name="window">The window.</param>
        /// <param name="debug">if set to <c>true</c> [debug].</param>
        public LnausTransformer(MainForm window, bool debug) : this(false, debug)
        {
            // Uses window.GetType() before any null check, so a null window throws here.
            Output.WriteInfo(debug, "call constructor LnausTransformer(MainForm window=" + window.GetType() + ", bool debug=" + debug + ")");
            _mainWin = window;
        }

        /// <summary>
        /// ctor with window argument.
        /// </summary>
        /// <param name="window">The window.</param>
        public LnausTransformer(MainForm window): this(window, _debug)
        {
            // Repeats the assignment already made by the chained ctor; the result is the same
            // window.
            _mainWin = window;
        }

        /// <summary>
        /// ctor with debug argument.
        /// </summary>
        /// <param name="debug">if set to <c>true</c> [debug].</param>
        public LnausTransformer(bool debug)
            : this(true, debug, debug)
        {
            // Runs after the whole ctor chain, so it replaces the DEBUG_MODE_DEFAULT that a
            // parameterless construction would set.
            Debugging = debug ? Output.DebugType.All : Output.DebugType.None;
        }

        #endregion

        #region methods

        #region overrides from 'TransformAbstract'

        /// <summary>
        /// Gets the main window.
        /// </summary>
        /// <returns></returns>
        public override MainWindowBase GetWindow()
        {
            return _mainWin;
        }

        /// <summary>
        /// Gets a value indicating whether file list shall be shown.
        /// </summary>
        /// <returns></returns>
        public override bool GetShowFilesList()
        {
            return Settings.Default.ShowFilesList;
        }

        /// <summary>
        /// Gets the transformer settings.
        /// </summary>
        /// <returns></returns>
        public override TransformerSettings GetSettings()
        {
            return LnausSettings;
        }

        /// <summary>
        /// Gets the parameter window.
        /// </summary>
        /// <returns></returns>
        public override Form GetParamWindow()
        {
            return _mainWin.GetParamWindow();
        }

        /// <summary>
        /// Gets a value indicating whether generation of files shall be avoided..
        /// </summary>
        /// <returns></returns>
        public override bool GetBatchMode()
        {
            // With no window there is nothing to ask, so a window-less instance is treated as
            // running in batch mode.
            if (_mainWin == null)
            {
                return true;
            }
            return _mainWin.GetBatchMode();
        }

        /// <summary>
        /// Gets a value indicating whether parameters window shall be automatically opened (after main window has been opened).
        /// </summary>
        /// <returns></returns>
        public override bool GetAutoOpenParamWindow()
        {
            // Unlike GetBatchMode, this and the language getters below have no null check and
            // throw when _mainWin has been reset.
            return _mainWin.GetAutoOpenParamWindow();
        }

        /// <summary>
        /// Gets the language.
        /// </summary>
        /// <returns></returns>
        public override System.Globalization.CultureInfo GetLanguage()
        {
            return _mainWin.GetLanguage();
        }

        /// <summary>
        /// Gets the identifier for the language.
        /// </summary>
        /// <returns></returns>
        public override string GetLangId()
        {
            return _mainWin.GetLangId();
        }

        /// <summary>
        /// Gets the language ressource.
        /// </summary>
        /// <returns></returns>
        public override System.Resources.ResourceManager GetLangResx()
        {
            return _mainWin.GetLangResx();
        }

        /// <summary>
        /// Gets the language ressource.
        /// </summary>
        /// <param name="resxBaseIsUsed">if set to <c>true</c> [resx base is used].</param>
        /// <returns></returns>
        public override System.Resources.ResourceManager GetLangResx(bool resxBaseIsUsed)
        {
            return _mainWin.GetLangResx(resxBaseIsUsed);
        }

        /// <summary>
        /// Resets the main window.
        /// </summary>
        public void ResetMainWindow()
        {
            // After this call, every override that delegates to _mainWin except GetBatchMode
            // throws until a window is assigned again.
            _mainWin = null;
        }

        /// <summary>
        /// Gets the transformer settings using the stored identifier.
        /// </summary>
        /// <param name="datasetId">The dataset id.</param>
        /// <returns></returns>
        public override TransformerSettings GetDatasetById(string datasetId)
        {
            return base.GetDatasetById<LnausSettings>(datasetId);
        }

        /// <summary>
        /// Gets the transformer settings using the local path and the stored identifier.
        /// </summary>
        /// <param name="datasetId">The dataset id.</param>
        /// <param name="settingsPath">The settings path.</param>
        /// <returns></returns>
        public override TransformerSettings GetDatasetById(string datasetId, string settingsPath)
        {
            return base.GetDatasetById<LnausSettings>(datasetId, settingsPath);
        }

        /// <summary>
        /// Gets the default name for local settings
        /// </summary>
        /// <returns></returns>
        public override string GetDefaultFavoriteName()
        {
            return "LnausDefaults.opt";
        }

        /// <summary>
        /// Gets the default dataset name
        /// </summary>
        /// <returns></returns>
        public string GetDefaultProjectDataset()
        {
            return "transformerSettings";
        }

        /// <summary>
        /// Gets the details of the transformer (description, date of last modification...)
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns></returns>
        public override ListViewItem GetTransformerDetails(string filename)
        {
            return ((MainForm)GetWindow()).GetTransformerDetails(filename);
        }

        /// <summary>
        /// Gets the measure files selected by the user to be adjusted.
        /// </summary>
        /// <returns></returns>
        public override string[] GetMeasureFiles()
        {
            return _mainWin.MeasureFiles;
        }

        /// <summary>
        /// Gets the measure file (first file) selected by the user to be adjusted.
        /// </summary>
        /// <returns></returns>
        public override string[] GetMeasureFile()
        {
            // Wraps the single settings input file in a one-element array; a null InputFile yields
            // an array holding null, not an empty array.
            return new String[] { ((LnausSettings)GetSettings()).Files.InputFile };
        }

        /// <summary>
        /// Gets the number of header lines to ignore in measurespec.
        /// </summary>
        /// <returns></returns>
        public override int GetNumberOfHeaderLinesToIgnoreInMeasureFiles()
        {
            return 1;
        }

        /// <summary>
        /// Determines whether favorite is of the current transformer type.
        /// </summary>
        /// <param name="fav">The fav.</param>
        /// <returns></returns>
        public override bool CheckFavoriteType(Favorite fav)
        {
            return fav.TransformerSettings.GetType() == typeof(LnausSettings);
        }

        /// <summary>
        /// Loads the settings for current transformer.
        /// </summary>
        public override void LoadSettings()
        {
            MainForm window = (MainForm)GetWindow();
            LnausTransformer transformer = this;
            // Settings are pushed to the GUI only when present; window size and location below are
            // restored in either case.
            LnausSettings settings = transformer.TransformerSettings != null ? (LnausSettings)transformer.TransformerSettings : null;
            if (settings != null)
            {
                window.SetSettingsToGui(settings, true);
            }
            // A stored size is applied only when both dimensions are positive, so an unset or zero
            // size keeps the form's own size.
            if (Settings.Default.WindowSize.Height > 0)
            {
                if (Settings.Default.WindowSize.Width > 0)
                {
                    window.Size = Settings.Default.WindowSize;
                }
            }
            window.Location = Settings.Default.WindowLocation;
            // A stored location of (0,0) is taken to mean "never saved" and the form is centred on
            // the primary screen instead. Example: a 1920x1080 screen and an 800x600 form give
            // (560, 240).
            if (window.Location == new System.Drawing.Point(0, 0))
            {
                System.Drawing.Rectangle primaryScreenBounds = Screen.PrimaryScreen.Bounds;
                // Point here is the geodesy point type with E/N coordinates, not
                // System.Drawing.Point; E carries x and N carries y, and the height difference is
                // integer-divided before the cast to double.
                Point newFormLocation = new Point((primaryScreenBounds.Width - window.Size.Width) / 2, (double)((primaryScreenBounds.Height - window.Size.Height) / 2));
                window.Location = new System.Drawing.Point((int)newFormLocation.E, (int)newFormLocation.N);
            }
        }

        /// <summary>
        /// Sets the transformers list.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="checkFileNameWithoutExt">if set to <c>true</c> [check file name without ext].</param>
        public override void SetTransformersList(string file, bool checkFileNameWithoutExt)
        {
            MainForm window = (MainForm)GetWindow();
            LnausSettings settings = Serialization.GetSettingFromFile<LnausSettings>(file);
            // When asked to check the name, a file named "LnausSettings" (any extension) is
            // rejected; when not asked, the check always passes.
            checkFileNameWithoutExt = checkFileNameWithoutExt ? Path.GetFileNameWithoutExtension(file) != "LnausSettings" : true;
            // Requires an exact LnausSettings type, so a subclass or a file that fails to
            // deserialize is not listed.
            bool chkTransformerType = settings != null && settings.GetType() == typeof(LnausSettings) && checkFileNameWithoutExt;
            if (chkTransformerType)
            {
                ListViewItem lviTranfParam = window.GetTransformerDetails(file);
                // Entries whose text is blank or a single "-" are skipped, so a details row
                // without a usable name never reaches the saved list.
                if (lviTranfParam != null && lviTranfParam.Text.Trim().Length > 0 && lviTranfParam.Text != "-")
                {
                    window.lvSaved.Items.Add(lviTranfParam);
                }
            }
        }

        /// <summary>
        /// Sets the transformer settings to file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="settings">The settings.</param>
        public override void SetSettingToFile(string filename, TransformerSettings settings)
        {
            Serialization.SetSettingToFile(filename, (LnausSettings)settings);
        }

        /// <summary>
        /// Sets the transformer settings to file with separate local application settings file path.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="localAppSettingsPath">The local application settings path.</param>
        public override void SetSettingToFile(string filename, TransformerSettings settings, string localAppSettingsPath)
        {
            Serialization.SetSettingToFile(filename, (LnausSettings)settings, localAppSettingsPath);
        }

        /// <summary>
        /// Calls window and opens dataset.
        /// </summary>
        public override void OpenDataset()
        {
            MainForm window = (MainForm)GetWindow();
            // The temporary branch closes the window when opening fails; the saved branch below
            // does the same except for the fallback path.
            if (window.radTemp.Checked && window.btnTempEdit.Enabled)
            {
                if (!window.OpenDataset())
                {
                    window.Close();
                    return;
                }
            }
            else if (window.radSaved.Checked && window.btnSavedEdit.Enabled)
            {
                // With nothing selected in the saved list, the local settings file is opened
                // instead.
                if (window.lvSaved.SelectedIndices.Count == 0)
                {
                    // open first local settings file instead of general ones
                    window.OpenDataset(LnausSettings, false);
                    return;
                }
                string datasetId = window.lvSaved.Items[window.lvSaved.SelectedIndices[0]].Text;
                LnausSettings settings = (LnausSettings)GetDatasetById(datasetId);
                // The dataset id shown in the list may end in '¤' and spaces; both are stripped
                // before ".glt" is appended to find the file whose read-only state is checked.
                if (!window.OpenDataset(settings, Serialization.IsSettingReadOnly(datasetId.TrimEnd('¤').TrimEnd() + ".glt")))
                {
                    window.Close();
                }
            }
        }

        /// <summary>
        /// Sets the input files.
        /// </summary>
        /// <param name="files">The files.</param>
        /// <param name="fileType">The file type.</param>
        public override void SetInputFiles(string[] files, object fileType)
        {
            List<String> measFiles = new List<String>();
            // EndsWith is case-sensitive and culture-aware here: ".inp" must be lower case while
            // options files must end in upper-case ".OPT". Later files of the same single-file
            // type overwrite earlier ones.
            foreach (string f in files)
            {
                if (f.EndsWith(".inp"))
                {
                    measFiles.Add(f);
                }
                else if (f.EndsWith(".stf"))
                {
                    _mainWin.TopologyFile = f;
                }
                else if (f.EndsWith(".ins"))
                {
                    _mainWin.LevelTestsFile = f;
                    // Only the level tests file is also written into the settings; the other
                    // single-file types are set on the window alone.
                    LnausSettings.Files.LevelTestsFile = f;
                }
                else if (f.EndsWith(".sel"))
                {
                    _mainWin.MeasSelFile = f;
                }
                else if (f.EndsWith(".int"))
                {
                    _mainWin.InterpolFile = f;
                }
                else if (f.EndsWith(".lat"))
                {
                    _mainWin.CalibrLevelPoleFile = f;
                }
                else if (f.EndsWith(".fas"))
                {
                    _mainWin.FascicleFile = f;
                }
                else if (f.EndsWith(".OPT"))
                {
                    _mainWin.OptionFile = f;
                }
                else
                {
                    Output.WriteWarning(_debug, "unknown extension for input file " + f);
                }
            }
            // The cast throws when fileType is not a boxed FileType. Single-file assignments above
            // happen for every fileType, but the collected .inp list is used only for
            // MeasurementFile.
            if ((FileType)fileType == FileType.Measures)
            {
                _mainWin.SetMeasureFiles(measFiles);
            }
            else if ((FileType)fileType == FileType.CalculationSettings)
            {
                // For options files the whole array, including .inp and unknown files, is handed
                // to the window unfiltered.
                _mainWin.InputFiles = files;
            }
        }

        /// <summary>
        /// Sets the input files.
        /// </summary>
        /// <param name="measFiles">The meas files.</param>
        /// <param name="topologyFile">The topology file.</param>
        /// <param name="levelTestsFile">The level tests file.</param>
        /// <param name="measSelFile">The meas sel file.</param>
        /// <param name="interpolFile">The interpol file.</param>
        /// <param name="calibrLevelPoleFile">The calibr level pole file.</param>
        /// <param name="fascicleFile">The fascicle file.</param>
        public void SetInputFiles(string[] measFiles, string topologyFile, string levelTestsFile, string measSelFile, string interpolFile, string calibrLevelPoleFile, string fascicleFile)
        {
            _mainWin.MeasureFiles = measFiles;
            _mainWin.TopologyFile = topologyFile;
            _mainWin.LevelTestsFile = levelTestsFile;
            _mainWin.MeasSelFile = measSelFile;
            _mainWin.InterpolFile = interpolFile;
            _mainWin.CalibrLevelPoleFile = calibrLevelPoleFile;
            _mainWin.FascicleFile = fascicleFile;
        }

        /// <summary>
        /// Sets the grid edits.
        /// </summary>
        /// <param name="fileGrids">The file grids.</param>
        public void SetGridEdits(object fileGrids)
        {
            // The argument must be a List<GridEdit>; any other object makes this cast throw.
            foreach (GridEdit fileGrid in (List<GridEdit>)fileGrids)
            {
                if (fileGrid.FileManager != null)
                {
                    // A grid is attached only when both its format name and its exact path
                    // (ordinal string equality) match the settings, so the same file under another
                    // casing or path form is ignored.
                    switch (fileGrid.FileManager.Format.Name)
                    {
                        case "LNAUS_OPT":
                            if (fileGrid.FileManager.Path == LnausSettings.Files.OptionFile)
                            {
                                _mainWin.SetGridOptionFileWindow(fileGrid);
                            }
                            break;
                        case "LNAUS_STF":
                            if (fileGrid.FileManager.Path == LnausSettings.Files.TopologyFile)
                            {
                                _mainWin.SetGridToplogyFileWindow(fileGrid);
                            }
                            break;
                        case "LNAUS_INS":
                            if (fileGrid.FileManager.Path == LnausSettings.Files.LevelTestsFile)
                            {
                                _mainWin.SetGridLevelTestsFileWindow(fileGrid);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the check boxes.
        /// </summary>
        public override void SetCheckBoxes()
        {
            _mainWin.SetCheckBoxes();
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public override Transformer Clone()
        {
            // The clone builds its own MainForm in the ctor, then shares this instance's window,
            // settings and favorites; the settings object is shared, not copied, so edits through
            // either instance affect both.
            LnausTransformer clone = new LnausTransformer();
            clone.LnausSettings = LnausSettings;
            clone.Favorites = Favorites;
            clone._mainWin = _mainWin;
            // Post-processing is forced on the clone only when it is disabled here, so the clone
            // keeps the same on-the-fly state.
            if (OnTheFlyDisabled)
            {
                clone.ForcePostProcessing();
            }
            clone.SetPreProcessingWarnings(PreProcessingWarnings);
            return clone;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents the name of this instance.
        /// </summary>
        /// <returns>
        /// The name of this instance.
        /// </returns>
        public override string ToString()
        {
            return "LNAUS";
        }

        /// <summary>
        /// Gets a value indicating whether transformation is done on the fly.
        /// </summary>
        /// <returns></returns>
        public override bool IsOnTheFly()
        {
            return false;
        }

        /// <summary>
        /// Gets a value indicating whether calculation is external process.
        /// </summary>
        /// <returns></returns>
        public override bool IsCalculationExternal()
        {
            return true;
        }

        /// <summary>
        /// Gets a value indicating whether a standard report shall be generated.
        /// </summary>
        /// <returns></returns>
        public override bool DoGenerateReport()
        {
            return true;
        }

        /// <summary>
        /// Gets a value indicating whether treated measureFile will be opened in editor
        /// </summary>
        /// <returns></returns>
        public override bool DoOpenResultInEditor()
        {
            return true;
        }

        /// <summary>
        /// Gets a value indicating whether differences shall be computed.
        /// </summary>
        /// <returns></returns>
        public override bool DoComputeDifferencesInputOutput()
        {
            return LnausSettings.Results.DifferencesFile;
        }

        /// <summary>
        /// Gets a value list of dependencies defined as key = dll name, value is hash for check version (like MD5).
        /// </summary>
        /// <returns></returns>
        public override List<KeyValuePair> GetDependencies()
        {
            // Returns null rather than an empty list, so callers must handle null.
            return null;
        }

        /// <summary>
        /// Shows the embedded dialog with additional gridEdits.
        /// </summary>
        /// <param name="gridEditsFileWindow">The grid edits file window.</param>
        /// <param name="langId">Id of the language.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="availableFiles">The available files.</param>
        /// <param name="availableMeasFiles">The available meas files.</param>
        /// <param name="preselectedFiles">The preselected files.</param>
        /// <param name="availableFilesMetadata">The LTOP metadatas of availableFiles.</param>
        /// <param name="defaultSettingsFromMetadata">if set to <c>true</c> set default settings option in datasets.</param>
        /// <param name="openParametersWindow">if set to <c>true</c> [open parameters window].</param>
        /// <returns></returns>
        public override DialogResult ShowEmbeddedDialog(object gridEditsFileWindow, string langId, TransformerSettings settings, string[] availableFiles, string[] availableMeasFiles, string[] preselectedFiles, LtopMetadata[] availableFilesMetadata, bool defaultSettingsFromMetadata, bool openParametersWindow)
        {
            if (_mainWin == null)
            {
                _mainWin = new MainForm(this, langId, false);
            }
            else
            {
                // An existing window is switched to the requested language.
                MainForm.LangId = langId;
            }

            // The first measurement file's directory is the base used to check the input file
            // paths, and settings may be replaced through the ref argument. Empty arrays skip the
            // check; null arrays throw on Length.
            if (availableMeasFiles.Length > 0 && settings != null)
            {
                LnausSettings LnausSettings = (LnausSettings)settings;
                // The local variable shadows the LnausSettings property, so the instance's own
                // settings are not the ones checked here.
                LnausSettings.CheckPathOfInputFiles(Path.GetDirectoryName(availableMeasFiles[0]), ref settings, availableFiles.Length > 1);
            }
            if (availableFiles.Length > 1 && settings != null)
            {
                LnausSettings LnausSettings = (LnausSettings)settings;
                // With more than one available file, missing mandatory options abort before any
                // files or grids are set on the window.
                if (!LnausSettings.CheckMandatoryOptions())
                {
                    return DialogResult.Abort;
                }
            }
            SetFilesInListView(availableMeasFiles, preselectedFiles);
            // Measurement files are set before the options files, so for the single-file types an
            // entry in availableFiles wins over the same type in availableMeasFiles.
            SetInputFiles(availableMeasFiles, FileType.Measures);
            SetInputFiles(availableFiles, FileType.CalculationSettings);
            if (gridEditsFileWindow != null)
            {
                SetGridEdits((List<GridEdit>)gridEditsFileWindow);
            }
            _mainWin.SetAutoOpenParameters(openParametersWindow);
            return _mainWin.ShowDialog();
        }

        /// <summary>
        /// Shows the embedded dialog.
        /// </summary>
        /// <param name="langId">Id of the language.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="availableFiles">The available files.</param>
        /// <param name="availableMeasFiles">The available meas files.</param>
        /// <param name="preselectedFiles">The preselected files.</param>
        /// <param name="availableFilesMetadata">The LTOP metadatas of availableFiles.</param>
        /// <param name="defaultSettingsFromMetadata">if set to <c>true</c> set default settings option in datasets.</param>
        /// <param name="openParametersWindow">if set to <c>true</c> [open parameters window].</param>
        /// <returns></returns>
        public override DialogResult ShowEmbeddedDialog(string langId, TransformerSettings settings, string[] availableFiles, string[] availableMeasFiles, string[] preselectedFiles, LtopMetadata[] availableFilesMetadata, bool defaultSettingsFromMetadata, bool openParametersWindow)
        {
            return ShowEmbeddedDialog(null, langId, settings, availableFiles, availableMeasFiles, preselectedFiles, availableFilesMetadata, defaultSettingsFromMetadata, openParametersWindow);
        }

        /// <summary>
        /// Shows the batch dialog.
        /// </summary>
        /// <param name="langId">Id of the language.</param>
        /// <returns></returns>
        public override DialogResult ShowBatchDialog(string langId)
        {
            if (_mainWin == null)
            {
                _mainWin = new MainForm(this, langId, true);
            }
            else
            {
                MainForm.LangId = langId;
            }
            // Both lists are passed as null, so the list view is filled without a preselection for
            // batch runs.
            _mainWin.GetTransformer().SetFilesInListView(null, null);
            _mainWin.SetAutoOpenParameters(true);
            return _mainWin.ShowDialog();
        }

        /// <summary>
        /// Writes the logfile.
        /// </summary>
        /// <param name="logfile">The logfile.</param>
        /// <returns></returns>
        public override bool WriteLogfile(string logfile)
        {
            // The return value is true on failure, not success; a null log file path counts as no
            // failure.
            bool failed = false;
            if (logfile == null)
            {
                return failed;
            }
            try
            {
                if (File.Exists(LnausSettings.Files.ProcessFile))
                {
                    // Overwrites an existing log file; a missing process file is reported as a
                    // failure through the same catch as copy errors.
                    File.Copy(LnausSettings.Files.ProcessFile, logfile, true);
                }
                else
                {
                    throw new Exception("process file " + LnausSettings.Files.ProcessFile + " not found");
                }
            }
            catch (Exception e)
            {
                // Errors are logged and turned into the return flag instead of being rethrown.
                Output.WriteError(true, e.Message, e.StackTrace);
                failed = true;
            }
            return failed;
        }

        /// <summary>
        /// Writes the logfile.
        /// </summary>
        /// <param name="logfile">The logfile.</param>
        /// <param name="append">if set to <c>true</c> the file information will be appended.</param>
        /// <returns></returns>
        public override bool WriteLogfile(string logfile, bool append)
        {
            bool failed = false;
            StreamWriter logStream = null;
            if (logfile == null)
            {
                return failed;
            }
            if (!append)
            {
                // Without append the process file replaces the log file through the copy path
                // above.
                return WriteLogfile(logfile);
            }
            try
            {
                // The log file is opened before the process file is read, so a missing process
                // file still creates an empty log file if none exists.
                logStream = File.AppendText(logfile);
                string message = File.ReadAllText(LnausSettings.Files.ProcessFile);
                // A line of 80 '+' characters separates each appended process log from the earlier
                // content.
                logStream.WriteLine(Environment.NewLine + new string('+', 80) + Environment.NewLine + message);
            }
            catch (Exception e)
            {
                Output.WriteError(true, e.Message, e.StackTrace);
                failed = true;
            }
            finally
            {
                // The writer is closed on both paths so the log file is not left locked after a
                // read failure.
                if (logStream != null)
                {
                    logStream.Close();
                }
            }
            return failed;
        }

        /// <summary>
        /// Gets the input file(s) (measurementspec, local settings...).
        /// </summary>
        /// <returns></returns>
        public override string[] GetInputFiles()
        {
            // Returns null rather than an empty array; the input files are held by the window and
            // settings instead.
            return null;
        }

        /// <summary>
        /// Executes the transformer.
        /// </summary>
        /// <param name="reportFile">The report file.</param>
        /// <param name="drawingFile">The drawing file.</param>
        /// <param name="reportExternalData">The report external data.</param>
        /// <param name="ignoreWarningEvents">if set to <c>true</c>causes preprocessing and validation warnings will not be treated as errors (by default false).</param>
        /// <param name="newPointsObj">The new points OBJ.</param>
        public override void Execute(string reportFile, string drawingFile, object reportExternalData, bool ignoreWarningEvents, out Point[] newPointsObj)
        {
            object[] externalData = null;
            // The external data produced by the full overload is discarded here.
            Execute(reportFile, drawingFile, reportExternalData, ignoreWarningEvents, out newPointsObj, out externalData);
        }
        #endregion

        #endregion
    }
}
