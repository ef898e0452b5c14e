using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace dortavel.geodesy.geosuite.transformer
{
    /// <example>none available</example>
    public interface TransformAbstract
    {

        //
        // ------------ main methods ------------
        //

        /// <summary>
        /// Gets the calling main form, the inherited form of MainWindowTransformAbstract.
        /// </summary>
        /// <returns>The calling main form.</returns>
        MainWindowBase GetWindow();

        /// <summary>
        /// Gets the parameter form, the inherited form of Form.
        /// </summary>
        /// <returns>The parameter form.</returns>
        System.Windows.Forms.Form GetParamWindow();

        /// <summary>
        /// Gets the batch mode (batch files).
        /// </summary>
        /// <returns>Returns true if the transformer is running in batch mode.</returns>
        bool GetBatchMode();

        /// <summary>
        /// Gets the value of the AutoOpenParamWindow.
        /// </summary>
        /// <returns>Returns true if the transformer opens or not the embedded parameter window automatically.</returns>
        bool GetAutoOpenParamWindow();

        /// <summary>
        /// Shows the the files to be transformed or not
        /// </summary>
        /// <returns>Returns true if the user wants to see the the files to be transformed or not.</returns>
        bool GetShowFilesList();

        /// <summary>
        /// Gets the actual setting
        /// </summary>
        TransformerSettings GetSettings();


        //
        // ------------ event handling methods ------------
        //

        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void MainForm_Load(object sender, EventArgs e);

        /// <summary>
        /// Temp Radio Button Checked Changed event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void radTemp_CheckedChanged(Object sender, EventArgs e);

        /// <summary>
        /// Temp Save Button Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void btnTempSave_Click(Object sender, EventArgs e);

        /// <summary>
        /// Saved Delete Button Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void btnSavedDel_Click(Object sender, EventArgs e);

        /// <summary>
        /// Toolstrip Factory Default Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void tsFactoryDefault_Click(Object sender, EventArgs e);


        //
        // ------------ various methods ------------
        //

        /// <summary>
        /// Updates all items (datasets) to be included in the transformers listview depending on the user's credentials.
        /// </summary>
        /// <param name="onlyAllUsers">Fetches only transformer datasets for all users, no user specific datasets.</param>
        void UpdateTransformersList(bool onlyAllUsers);

        /// <summary>
        /// Gets a transformer dataset by dataset identifier.
        /// </summary>
        /// <typeparam name="T">The type of the transformer.</typeparam>
        /// <param name="datasetId">The dataset identifier.</param>
        /// <returns>The transformer settings.</returns>
        T GetDatasetById<T>(string datasetId);

        /// <summary>
        /// Gets a transformer dataset by dataset identifier.
        /// </summary>
        /// <typeparam name="T">The type of the transformer.</typeparam>
        /// <param name="datasetId">The dataset identifier.</param>
        /// <param name="settingsPath">The settings path to search the dataset in.</param>
        /// <returns>The transformer settings.</returns>
        T GetDatasetById<T>(string datasetId, string settingsPath);

        /// <summary>
        /// Saves the dataset giving a name to a transformer.ini file. Internal use only.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="name">The settings dataset name.</param>
        /// <param name="askReplace">Ask before replacing settings.</param>
        /// <param name="filename">Gets the saved filename.</param>
        /// <returns>True or false depending on the operation</returns>
        bool SaveDataset(TransformerSettings settings, ref string name, bool askReplace, out string filename);

        /// <summary>
        /// Saves the dataset giving a name to a transformer.ini file. Internal use only.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="askReplace">Ask before replacing settings.</param>
        void SaveDataset(TransformerSettings settings, bool askReplace);

        /// <summary>
        /// Removes a dataset. Internal use only.
        /// </summary>
        /// <param name="name">The transformer dataset name to be removed.</param>
        /// <param name="askConfirm">if true: ask user if select dataset should really be deleted.</param>
        void RemoveDataset(string name, bool askConfirm);

        /// <summary>
        /// sets various project settings (project folder) settings. This method is section dependent. this gets done at the end when the files are processed.
        /// </summary>
        /// <param name="useSavedDataset">The saved transfomerSettings dataset </param>
        /// <param name="settings">The final settings</param>
        /// <param name="profileSettings">The saved profile settings</param>
        /// <returns>Calculation settings (TransformerSettings).</returns>
        TransformerSettings SetProjectSettings(ref bool useSavedDataset, TransformerSettings settings, TransformerSettings profileSettings);

        /// <summary>
        /// just to make sure that the correct dataset is selected.
        /// </summary>
        /// <param name="useSavedDataset">if the saved settings are used or not.</param>
        /// <param name="settings">The actual transformation settings</param>
        void SelectDatasetInListView(bool useSavedDataset, TransformerSettings settings);

        /// <summary>
        /// Sets the input files.
        /// </summary>
        /// <param name="files">The file array.</param>
        /// <param name="preselectedFiles">The preselected files array.</param>
        void SetFilesInListView(string[] files, string[] preselectedFiles);

        /// <summary>
        /// Concatenates the input files contents to a unique file.
        /// </summary>
        /// <param name="inputFiles">The input files array.</param>
        /// <param name="outputFile">The output file.</param>
        /// <param name="headerLinesToIgnore">Header lines to ignore (e.g. LV95 files).</param>
        void MergeFiles(string[] inputFiles, string outputFile, int headerLinesToIgnore);

        /// <summary>
        /// Finds an item in a grid given a value stored in a grid cell and a column position to search.
        /// </summary>
        /// <typeparam name="T">Typically a TextBox or ComboBox.</typeparam>
        /// <param name="grid">The datagrid</param>
        /// <param name="columnToSearch">The column index/indices to search the identifier in (if more should be checked).</param>
        /// <param name="component">Gets the component control (a SourceGrid textBox cell or a comboBox editor type cell).</param>
        void FindElementInGrid<T>(GridBase grid, int[] columnToSearch, ref T component);

        /// <summary>
        /// Checks the inputs or favorites types.
        /// </summary>
        /// <param name="checkType">Type of the check.</param>
        /// <returns>True if the mininum conditions are met.</returns>
        bool CheckFormInputs(MainWindowBase.CheckFormInputsType checkType);

        /// <summary>
        /// Gets an array of Favorite objects.
        /// </summary>
        /// <returns>Returns a Favorite array.</returns>
        Favorite[] GetFavorites();

        /// <summary>
        /// Logfile watcher Changed event.
        /// </summary>
        /// <param name="source">Source object.</param>
        /// <param name="e">Event Arguments.</param>
        void logFileWatcher_Changed(object source, System.IO.FileSystemEventArgs e);

        /// <summary>
        /// Gets a transformer dataset by dataset identifier.
        /// </summary>
        /// <param name="datasetId">The dataset identifier.</param>
        /// <returns>The transformer settings.</returns>
        TransformerSettings GetDatasetById(string datasetId);

        /// <summary>
        /// Gets a transformer dataset by dataset identifier.
        /// </summary>
        /// <param name="datasetId">The dataset identifier.</param>
        /// <param name="settingsPath">The settings path to search the dataset in.</param>
        /// <returns>The transformer settings.</returns>
        TransformerSettings GetDatasetById(string datasetId, string settingsPath);

        /// <summary>
        /// Gets the default favorite name for a given transformer
        /// </summary>
        /// <returns>Favorite name</returns>
        string GetDefaultFavoriteName();

        /// <summary>
        /// Gets the transformer details.
        /// </summary>
        /// <param name="filename">The Favorite filename.</param>
        /// <returns>The ListViewItem of the transformer.</returns>
        ListViewItem GetTransformerDetails(string filename);

        /// <summary>
        /// Gets all the input coord files.
        /// </summary>
        /// <returns>The inputCoord file array</returns>
        string[] GetMeasureFiles();

        /// <summary>
        /// Gets the measure file.
        /// </summary>
        /// <returns>A measure file array.</returns>
        string[] GetMeasureFile();

        /// <summary>
        /// Gets the number of header lines to ignore (e.g. LV95 files).
        /// </summary>
        /// <returns>Header lines to ignore in the measure files.</returns>
        int GetNumberOfHeaderLinesToIgnoreInMeasureFiles();


        /// <summary>
        /// Sets the transformers list.
        /// </summary>
        /// <param name="file">The inputfile.</param>
        /// <param name="checkFileNameWithoutExt">if set to <c>true</c> [check file name without ext].</param>
        void SetTransformersList(string file, bool checkFileNameWithoutExt);

        /// <summary>
        /// Serialize the TransformerSettings class into a xml file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="settings">The settings.</param>
        void SetSettingToFile(string filename, TransformerSettings settings);

        /// <summary>
        /// Serialize the TransformerSettings class into a xml file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="localAppSettingsPath">The application local settings path.</param>
        void SetSettingToFile(string filename, TransformerSettings settings, string localAppSettingsPath);

        /// <summary>
        /// Loads the settings from... (tries first the app data settings then the share settings). Saved file has priority to select dataset (but the view is not refreshed).
        /// </summary>
        void LoadSettings();

        /// <summary>
        /// Opens a dataset by creating a new instance of Transformer
        /// </summary>
        void OpenDataset();

        /// <summary>
        /// Sets the input files.
        /// </summary>
        /// <param name="files">String array of files.</param>
        /// <param name="fileType">Any object as file type.</param>
        void SetInputFiles(string[] files, object fileType);

        /// <summary>
        /// Activates several UI elements depending on the value of tsReadyToCalculate.Checked
        /// </summary>
        void SetCheckBoxes();

        /// <summary>
        /// Checks if the favorite file is a valid file for the actual transformer. By using Favorite.TransformerType, the method returns true only
        /// if the given favorite file was build by the actual transformer.
        /// </summary>
        /// <param name="fav">Favorite to check.</param>
        /// <returns>Returns true if the favorite file meetd the criteria, false otherwise.</returns>
        bool CheckFavoriteType(Favorite fav);


        /// <summary>
        /// Clones a Transformer object.
        /// </summary>
        /// <returns>Returns a copy of Transformer.</returns>
        Transformer Clone();

        bool IsOnTheFly();

        bool IsCalculationExternal();

        bool DoGenerateReport();

        bool DoOpenResultInEditor();

        bool DoComputeDifferencesInputOutput();

        /// <summary>
        /// Check whether another Transformer's executable has to be executed before this one. The calling of an eventual DependencyExecuter check function.
        /// </summary>
        /// <returns>Returns a key-value pair list with exact File Name and relative path.</returns>
        /// <example>none available</example>
        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> GetDependencies();


        /// <summary>
        /// Gets the input files.
        /// </summary>
        /// <returns>Returns the input files</returns>
        /// <example>none available</example>
        String[] GetInputFiles();

        /// <summary>
        /// Shows the dialog window. Although the print job is done in the background, there will not be any blocking, since ShowDialog runs under a modak session.
        /// </summary>
        /// <param name="langId">The language Id for embedded window display messages.</param>
        /// <param name="settings">The default TransformerSettings.</param>
        /// <param name="availableCoordFiles">An array of available files to be transformed.</param>
        /// <param name="availableMeasFiles">An array of available files to be transformed.</param>
        /// <param name="preselectedFiles">The files preselected to be available for the user's transformation.</param>
        /// <param name="availableFilesMetadata">An array metadata informations</param>
        /// <param name="defaultSetingsFromMetadata">if one wants to take the default settings from meatedata files</param>
        /// <param name="openParametersWindow">if one wants to open the paramater window even if all mandatory informations are present</param>
        /// <returns>The DialogResult when the dialog is closed.</returns>
        /// <example>none available</example>
        DialogResult ShowEmbeddedDialog(string langId, TransformerSettings settings, string[] availableCoordFiles, string[] availableMeasFiles, string[] preselectedFiles, LtopMetadata[] availableFilesMetadata, bool defaultSetingsFromMetadata, bool openParametersWindow);

        /// <summary>
        /// Shows the batch dialog window.
        /// </summary>
        /// <param name="langId">The language Id for embedded window display messages.</param>
        /// <returns>The DialogResult when the dialog is closed.</returns>
        /// <example>none available</example>
        DialogResult ShowBatchDialog(string langId);


        /// <summary>
        /// Executes the Transformer with two instances of a StringReader, one for input file and one for the output file.
        /// </summary>  
        /// <param name="reportFile">The report file.</param>
        /// <param name="drawingFile">The drawing file.</param>
        /// <param name="reportExternalData">External report data.</param>
        /// <param name="ignoreWarningEvents">if set to <c>true</c> [ignore warning events].</param>
        /// <param name="newPointsObj">Values of the new points object.</param>
        /// <returns>Returns a Point array with the new points.</returns> 
        void Execute(string reportFile, string drawingFile, object reportExternalData, bool ignoreWarningEvents, out Point[] newPointsObj);

        /// <summary>
        /// Executes the Transformer with two instances of a StringReader, one for input file and one for the output file.
        /// </summary>  
        /// <param name="reportFile">The report file.</param>
        /// <param name="drawingFile">The drawing file.</param>
        /// <param name="reportExternalData">External report data.</param>
        /// <param name="ignoreWarningEvents">if set to <c>true</c> [ignore warning events].</param>
        /// <param name="newPointsObj">Values of the new points object.</param>
        /// <param name="newAdditionalInfo">New additional informations</param>
        /// <returns>Returns a Point array with the new points.</returns> 
        void Execute(string reportFile, string drawingFile, object reportExternalData, bool ignoreWarningEvents, out Point[] newPointsObj, out object[] newAdditionalInfo);

        /// <summary>
        /// Writes a log file
        /// </summary>
        /// <param name="logfile">log-file name</param>
        /// <returns>True if the operation was a success, false otherwise.</returns>
        bool WriteLogfile(string logfile);

        /// <summary>
        /// Writes a log file
        /// </summary>
        /// <param name="logfile">log-file name</param>
        /// <param name="append">if the result could be appended to the log-file name</param>
        /// <returns>True if the operation was a success, false otherwise.</returns>
        bool WriteLogfile(string logfile, bool append);

        /// <summary>
        /// Gets the selected language.
        /// </summary>
        /// <returns>The language object (CultureInfo).</returns>
        CultureInfo GetLanguage();

        /// <summary>
        /// Gets the selected language Id (de, fr, it or en).
        /// </summary>
        /// <returns>Language id.</returns>
        string GetLangId();

        /// <summary>
        /// Gets the resources file (resx) for the current selected language and based on Resources.MainWindow
        /// </summary>
        ResourceManager GetLangResx();

        /// <summary>
        /// Gets the resources file (resx) for the current selected language
        /// </summary>
        /// <param name="windowBaseResx"> if false, resx will come from Resources.MainWindow, or from Resources.TransformAdapter if true</param>
        ResourceManager GetLangResx(bool windowBaseResx);

    }

}
