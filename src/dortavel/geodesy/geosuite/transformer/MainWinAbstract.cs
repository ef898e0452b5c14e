using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;

namespace dortavel.geodesy.geosuite.transformer
{
    /// <example>none available</example>
    public interface MainWinAbstract
    {

        //
        // ------------ main methods ------------
        //

        /// <summary>
        /// Gets the transformer, the inherited form of TransformAbstract.
        /// </summary>
        /// <returns>The transformer instance.</returns>
        TransformAdapter GetTransformer();

        /// <summary>
        /// Gets the language selected (CultureInfo: de, fr, it or en).
        /// </summary>
        /// <returns>The language selected.</returns>
        System.Globalization.CultureInfo GetLanguage();

        /// <summary>
        /// Gets the language Id (de, fr, it or en).
        /// </summary>
        /// <returns>The language id.</returns>
        string GetLangId();

        /// <summary>
        /// Gets the resources file (resx) for the current selected language and based on Resources.MainWindow
        /// </summary>
        ResourceManager GetLangResx();

        /// <summary>
        /// Gets the resources file (resx) for the current selected language
        /// </summary>
        /// <param name="resxBaseIsUsed"> if false, resx will come from Resources.MainWindow, or from Resources.TransformAdapter if true</param>
        ResourceManager GetLangResx(bool resxBaseIsUsed);

        /// <summary>
        /// Gets the settings from the graphical user interface.
        /// </summary>
        /// <returns>The settings from main window.</returns>
        TransformerSettings GetSettingsFromGui();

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
        /// Updates the user interface (labels).
        /// </summary>
        /// <param name="form">The form which informtion is updated.</param>
        void UpdateUI(Form form);

        /// <summary>
        /// Updates the user interface (labels).
        /// </summary>
        /// <param name="form">The form which informtion is updated.</param>
        /// <param name="language">The CultureInfo.</param>
        void UpdateUI(Form form, CultureInfo language);

        /// <summary>
        /// Updates the favorites list box.
        /// </summary>
        void UpdateFavoritesList();

        /// <summary>
        /// Gets the selected files.
        /// </summary>
        /// <returns>The string array of the selected files</returns>
        string[] GetSelectedFiles();

        /// <summary>
        /// Gets whether the FilesListView is visible or not
        /// </summary>
        bool IsFilesListVisible();


        //
        // ------------ event handling methods ------------
        //

        /// <summary>
        /// Window Form Load event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void MainWindowBase_Load(Object sender, EventArgs e);

        /// <summary>
        /// Window Form Closing event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void MainWindowBase_FormClosing(Object sender, FormClosingEventArgs e);

        /// <summary>
        /// List View Keydown event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void lvFiles_KeyDown(Object sender, KeyEventArgs e);

        /// <summary>
        /// Picture Box Files Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void picBtnFiles_Click(Object sender, EventArgs e);

        /// <summary>
        /// Toolstrip Favorite Add Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void tsFavAdd_Click(Object sender, EventArgs e);

        /// <summary>
        /// Toolstrip Favorite Delete Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void tsFavDel_Click(Object sender, EventArgs e);

        /// <summary>
        /// Toolstrip Default Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void tsDefault_Click(Object sender, EventArgs e);

        /// <summary>
        /// Toolstrip Factory Default Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void tsFactoryDefault_Click(Object sender, EventArgs e);

        /// <summary>
        /// Toolstrip Play Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void tsPlay_Click(Object sender, EventArgs e);

        /// <summary>
        /// Toolstrip Favorites List Selected Index Changed event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void tsFavList_SelectedIndexChanged(Object sender, EventArgs e);

        /// <summary>
        /// Context Menu Select All Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void mnuFilesSelectAll_Click(Object sender, EventArgs e);

        /// <summary>
        /// Context Menu Add Tempate Files Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void mnuFilesAdd_Click(Object sender, EventArgs e);

        /// <summary>
        /// Ok Button Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void btnOk_Click(Object sender, EventArgs e);

        /// <summary>
        /// Export Button Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void btnExport_Click(Object sender, EventArgs e);

        /// <summary>
        /// Temp Radio Button Checked Changed event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void radTemp_CheckedChanged(Object sender, EventArgs e);

        /// <summary>
        /// Saved List View Selected Index Changed event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void lvSaved_SelectedIndexChanged(Object sender, EventArgs e);

        /// <summary>
        /// Temp Edit Button Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void btnTempEdit_Click(Object sender, EventArgs e);

        /// <summary>
        /// Temp Save Button Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void btnTempSave_Click(Object sender, EventArgs e);

        /// <summary>
        /// Saved Add Button Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void btnSavedAdd_Click(Object sender, EventArgs e);

        /// <summary>
        /// Saved Copy Button Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void btnSavedCopy_Click(Object sender, EventArgs e);

        /// <summary>
        /// Saved Edit Button Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void btnSavedEdit_Click(Object sender, EventArgs e);

        /// <summary>
        /// Saved Delete Button Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void btnSavedDel_Click(Object sender, EventArgs e);

        /// <summary>
        /// Option 1 Check Box Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void chkOption1_Click(Object sender, EventArgs e);

        /// <summary>
        /// Option 2 Check Box Click event handling.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        void chkOption2_Click(Object sender, EventArgs e);


        //
        // ------------ various methods ------------
        //

        /// <summary>
        /// Opens a dataset by creating a new instance of Transformer
        /// </summary>
        /// <returns>Returns true if an execution is necessary</returns>
        bool OpenDataset();

        /// <summary>
        /// Activates several UI elements depending on the value of tsReadyToCalculate.Checked
        /// </summary>
        void SetCheckBoxes();

        /// <summary>
        /// Gets the transformaer information given a Favorite filename.
        /// </summary>
        /// <param name="filename">The Favorite filename.</param>
        /// <returns>The ListViewItem of the transformer.</returns>
        System.Windows.Forms.ListViewItem GetTransformerDetails(string filename);

    }

}
