/*
 * Shows a dialog that maps columns of an Excel worksheet onto the fields of the current file
 * format's line types. It also has a macro mode that chains several saved mappings over several
 * checked worksheets. The mapping being edited lives in _links, keyed by line-type name, and each
 * entry maps a field name to a column label or to a quoted constant.
 * cboLineType_SelectedIndexChanged copies the on-screen mapping for the previously shown line type
 * into _links before it loads the next one. Saved mappings (favorites) sit in a Hashtable that is
 * read from and written to a settings file, and the last accepted setup is kept in application
 * settings and restored on Load. After OK, callers read the outcome through GetFieldLinks,
 * GetExcelWorksheets and GetExcelFirstLastRows.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI;
using System.Linq;
using System.Text;
using System.Globalization;
using System.IO;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.geosuite;
using dortavel.geodesy.geosuite.transformer;
using Point = System.Drawing.Point;

namespace dortavel.geodesy.fileeditor.SpecialParsers
{
    internal class ExcelImportWindow : Form
    {

        /// <summary>
        /// Passed to CheckFormInputs by the favorite-add path and the OK path.
        /// </summary>
        private enum CheckFormInputsType
        {
            Execution, AddFavorite
        }
        private FileManager _fileMan;
        /// <summary>
        /// Workbook wrapper handed in by the caller. SetWorksheet is called on it whenever a sheet
        /// is selected in cboWorksheet or whenever row bounds are recomputed for the checked sheets
        /// in lstWorksheets.
        /// </summary>
        private ExcelWorkbook _excelWb = null;
        private CultureInfo _culture = null;
        /// <summary>
        /// Favorites keyed by their name, with Favorite objects as values; the Favorites setter
        /// keeps this from ever becoming null.
        /// </summary>
        private Hashtable _favorites = new Hashtable();
        /// <summary>
        /// Name of the line type whose fields lvFields currently shows. It stays null until the
        /// first line-type change, so that first change has nothing to save into _links.
        /// </summary>
        private string _prevLineType = null;
        /// <summary>
        /// Starts empty so that the first real worksheet selection always counts as a change and
        /// loads columns and row bounds.
        /// </summary>
        private string _prevWsName = "";
        /// <summary>
        /// Mapping per line type: line-type name maps to a dictionary of field name (the lvFields
        /// item Tag) to a column label or a constant in double quotes.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _links = new Dictionary<string, Dictionary<string, string>>();
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panBottom;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox grpWorkbook;
        private System.Windows.Forms.Label lblWorksheet;
        private System.Windows.Forms.Label lblWorkbook;
        private System.Windows.Forms.TextBox txtWorkbook;
        private System.Windows.Forms.ComboBox cboWorksheet;
        private System.Windows.Forms.GroupBox grpColumns;
        private System.Windows.Forms.ToolStrip tsStandard;
        private ToolStripButton tsFavAdd;
        private ToolStripComboBox tsFavList;
        private ToolStripButton tsFavDel;
        private ToolStripSeparator tsSep0;
        private ToolStripButton tsPlay;
        private CheckBox btnExcelVisible;
        private ListView lvFields;
        private ListBox lstColumns;
        private ComboBox cboLineType;
        private Label lblLineType;
        private ColumnHeader colGeosuiteField;
        private ColumnHeader colExcelColumn;
        private Button btnLink;
        private Button btnUnlink;
        private GroupBox grpLines;
        private NumericUpDown numLinesTo;
        private RadioButton radLinesFrom;
        private RadioButton radLinesAll;
        private Label lblLinesTo;
        private NumericUpDown numLinesFrom;
        private Button btnCst;
        private ContextMenuStrip ctxtMnuLink;
        private ToolStripMenuItem mnuCtxtLinkLink;
        private ToolStripMenuItem mnuCtxtLinkUnlink;
        private ToolStripMenuItem mnuCtxtLinkCst;
        private CheckBox chkAllowDuplicates;
        private RadioButton radModeMacro;
        private RadioButton radModeStd;
        private CheckedListBox lstWorksheets;
        private ListView lvFavorites;
        private ColumnHeader colId;
        private ColumnHeader colFavName;
        private Button btnMoveDown;
        private Button btnMoveUp;
        private Button btnClear;


        /// <summary>
        /// Order matters here: favorites are loaded before anything else. Then the sheet names fill
        /// both the single-sheet combo and the macro-mode checklist. Selecting index 0 raises
        /// cboWorksheet_SelectedIndexChanged, which loads the column list and row bounds of the
        /// first sheet. A workbook with no sheets gets a warning, and OK is disabled.
        /// </summary>
        internal ExcelImportWindow(FileManager fileManager, ref ExcelWorkbook excelWb, CultureInfo culture)
        {
            InitializeComponent();

            // A missing settings entry comes back as null, which the Favorites setter turns into
            // an empty table.
            Favorites = Serialization.GetSettingFromFile<Hashtable>("ImportExcel");

            _fileMan = fileManager;
            _culture = culture;
            _excelWb = excelWb;

            txtWorkbook.Text = _excelWb.FileName;
            string[] wbSheetNames = _excelWb.GetSheetNames();
            cboWorksheet.Items.AddRange(wbSheetNames);
            lstWorksheets.Items.AddRange(wbSheetNames);
            if (cboWorksheet.Items.Count > 0)
                cboWorksheet.SelectedIndex = 0;
            else
            {
                MessageBox.Show(GridEdit.LangResx.GetString("inpu_btnOk", _culture), GridEdit.LangResx.GetString("inpu_btnOk", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnOk.Enabled = false;
            }
        }

        /// <summary>
        /// Wraps _favorites so that assigning null yields a fresh empty table instead of a null
        /// field.
        /// </summary>
        private Hashtable Favorites
        {
            get { return _favorites; }
            set
            {
                if (value == null)
                    _favorites = new Hashtable();
                else
                    _favorites = value;
            }
        }

        /// <summary>
        /// Cancel still saves favorites, because favorites are added and removed only in memory. A
        /// write failure is ignored so the dialog always closes.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try { Serialization.SetSettingToFile<Hashtable>("ImportExcel", Favorites); }
            catch (Exception) { }
            Close();
        }

        /// <summary>
        /// Reacts only to a real change of sheet. Reselecting the sheet already loaded, or having
        /// no selection, falls to the else branch, which resets the dialog to all rows.
        /// </summary>
        private void cboWorksheet_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboWorksheet.SelectedIndex > -1 && _prevWsName.CompareTo(cboWorksheet.Text) != 0)
            {
                _excelWb.SetWorksheet(cboWorksheet.Text);
                LoadColumnNames(false);

                // The first and last used row labels become the bounds of both spinners, with From
                // set to the lowest and To to the highest. For example, labels "3" to "120" give
                // 3..120 with From=3 and To=120. An empty array or a label that is not a number
                // ends in the catch, which disables the range choice.
                string[] rows = _excelWb.GetUsedRowNames();
                try
                {
                    numLinesFrom.Minimum = Convert.ToInt32(rows[0]);
                    numLinesFrom.Maximum = Convert.ToInt32(rows[rows.Length - 1]);
                    numLinesTo.Minimum = numLinesFrom.Minimum;
                    numLinesTo.Maximum = numLinesFrom.Maximum;
                    numLinesFrom.Value = numLinesFrom.Minimum;
                    numLinesTo.Value = numLinesTo.Maximum;
                    radLinesFrom.Enabled = true;
                    lblLinesTo.Enabled = true;
                }
                catch (Exception) 
                {
                    radLinesAll.Checked = true;
                    radLinesFrom.Enabled = false;
                    lblLinesTo.Enabled = false;
                }

                // delete all fields that have been deactivated
                for (int i = 0; i < lvFields.Items.Count; i++)
                {
                    if (lvFields.Items[i].SubItems[1].Text != "" && !lvFields.Items[i].SubItems[1].Text.StartsWith("\""))
                    {
                        if (!lstColumns.Items.Contains(lvFields.Items[i].SubItems[1].Text))
                            lvFields.Items[i].SubItems[1].Text = "";
                        else if (!chkAllowDuplicates.Checked)
                            lstColumns.Items.Remove(lvFields.Items[i].SubItems[1].Text);
                    }
                }
            }
            else
            {
                radLinesAll.Checked = true;
                radLinesFrom.Enabled = false;
                lblLinesTo.Enabled = false;
            }
            _prevWsName = cboWorksheet.Text;
        }

        /// <summary>
        /// Replaces the column list with the sheet's used columns. Passing true also blanks every
        /// field's link cell.
        /// </summary>
        private void LoadColumnNames(bool clearPrevSettings)
        {
            string[] usedCols = _excelWb.GetUsedColumnNames();
            lstColumns.Items.Clear();
            lstColumns.Items.AddRange(usedCols);
            if (clearPrevSettings)
                for (int i = 0; i < lvFields.Items.Count; i++)
                    lvFields.Items[i].SubItems[1].Text = "";
        }

        /// <summary>
        /// Rebuilds the field list for the selected line type. Hidden attributes are skipped and do
        /// not advance pos. Read-only or Null-typed visible attributes are not listed but do
        /// advance pos, so the prefix keeps the visible column position. For example, visible A
        /// (editable), B (read-only) and C (editable) give "1: A" and "3: C".
        /// </summary>
        private void LoadFieldNames()
        {
            if (cboLineType.SelectedIndex > -1)
            {
                lvFields.Items.Clear();
                FileLineType lt = _fileMan.Format.GetLineTypeByDescription(cboLineType.Text);
                int pos = 1;
                for (int i = 0; i < lt.Attributes.Count; i++)
                {
                    FileAttribute fa = lt.Attributes[i];
                    if (fa.Visibility != Visibility.Hidden)
                    {
                        if (!fa.Readonly && fa.DataType != DataType.Null)
                        {
                            ListViewItem lvi = new ListViewItem(pos.ToString() + ": " + fa.Description);
                            // The attribute Name is the key used in _links and in favorites. The
                            // description is only display text.
                            lvi.Tag = fa.Name;
                            lvi.SubItems.Add("");
                            lvFields.Items.Add(lvi);
                        }
                        pos++;
                    }
                }
            }
        }

        /// <summary>
        /// The input box is shown again until the user cancels, enters a new name, or agrees to
        /// replace an existing one. Answering No to the replace question asks for a name again. The
        /// existing entry is removed first because Hashtable.Add throws on a duplicate key. Any
        /// failure while building or adding the favorite is swallowed, and the loop ends after one
        /// attempt.
        /// </summary>
        private void tsFavAdd_Click(object sender, EventArgs e)
        {
            if (CheckFormInputs(CheckFormInputsType.AddFavorite))
            {
                InputBox ibox = new InputBox(GridEdit.LangResx.GetString("inpu_btnOk", _culture), GridEdit.LangResx.GetString("inpu_btnCancel", _culture));
                while (ibox.ShowDialog(GridEdit.LangResx.GetString("inpu_msgFavInput", _culture).Replace("\\n", "\n"), GridEdit.LangResx.GetString("inpu_msgFavAdd", _culture), "", false, false) == DialogResult.OK)
                {
                    string favName = ibox.InputText;
                    if (GetFavoriteByName(favName) != null)
                    {
                        if (MessageBox.Show(this, GridEdit.LangResx.GetString("inpu_msgFavReplace", _culture).Replace("{NAME}", favName), GridEdit.LangResx.GetString("inpu_msgFavAdd", _culture), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            RemoveFavorite(favName);
                        else
                            continue;
                    }

                    try
                    {
                        AddFavorite(GetFavoriteFromGui(favName));
                        if (!tsFavList.Items.Contains(favName))
                            tsFavList.Items.Add(favName);
                        // tsFavList_SelectedIndexChanged acts only while the combo is enabled, so
                        // disabling it here selects the new name without loading the favorite back
                        // into the dialog.
                        tsFavList.Enabled = false;
                        tsFavList.SelectedItem = favName;
                        tsFavList.Enabled = true;
                        // Only standard favorites go into the macro list, because a macro chains
                        // standard favorites.
                        if (radModeStd.Checked)
                            lvFavorites.Items.Add(new ListViewItem(new string[] { "", favName }));
                    }
                    catch (Exception) { }

                    break;
                }
            }
        }

        /// <summary>
        /// Builds a favorite from the dialog state and returns null if anything throws. In the row
        /// array, null means all rows, and -1 marks an end left at its sheet bound, so the favorite
        /// still fits a sheet of different size. For example, with bounds 3..120, From=3 and To=50
        /// give {-1, 50}.
        /// </summary>
        private Favorite GetFavoriteFromGui(string name)
        {
            Favorite fav = null;

            try
            {
                int[] firstLast = null;
                if (radLinesFrom.Checked)
                {
                    firstLast = new int[] { -1, -1 };
                    if (numLinesFrom.Value > numLinesFrom.Minimum)
                        firstLast[0] = Convert.ToInt32(numLinesFrom.Value);
                    if (numLinesTo.Value < numLinesTo.Maximum)
                        firstLast[1] = Convert.ToInt32(numLinesTo.Value);
                }

                // Standard mode stores one sheet and the whole _links. Macro mode stores the
                // checked favorite names in list order, the file format name and the checked
                // sheets.
                if (radModeStd.Checked)
                    fav = new Favorite(name, cboWorksheet.Text, firstLast, _links);
                else
                {
                    List<string> fl = new List<string>();
                    for (int i = 0; i < lvFavorites.CheckedIndices.Count; i++)
                        fl.Add(lvFavorites.Items[lvFavorites.CheckedIndices[i]].SubItems[1].Text);
                    fav = new Favorite(name, _fileMan.Format.Name, GetExcelWorksheets(), firstLast, fl.ToArray());
                }
            }
            catch (Exception) { }

            return fav;
        }

        /// <summary>
        /// Loads a favorite into the dialog. A standard favorite takes over _links, selects its
        /// sheet, and applies the mapping for the shown line type. If that line type has no entry,
        /// it switches to the line type of the first key in _links. An empty _links makes that
        /// lookup throw, which counts as a mismatch and is reported only when alertIfErrors is
        /// true.
        /// </summary>
        private void SetFavoriteToGui(Favorite fav, bool alertIfErrors)
        {
            if (fav != null)
            {
                if (!fav.IsMacro)
                {
                    radModeStd.Checked = true;
                    _links = fav.Links;
                    // Prefers the single sheet name and falls back to the first of the sheet list.
                    // If neither is in this workbook, the current sheet stays.
                    if (fav.ExcelWorksheetName != null && cboWorksheet.Items.Contains(fav.ExcelWorksheetName))
                        cboWorksheet.SelectedItem = fav.ExcelWorksheetName;
                    else if (fav.ExcelWorksheetNames != null && cboWorksheet.Items.Contains(fav.ExcelWorksheetNames[0]))
                        cboWorksheet.SelectedItem = fav.ExcelWorksheetNames[0];
                    try
                    {
                        // A line type must be selected before its name can be looked up, so the
                        // first one is taken when none is selected.
                        if (cboLineType.SelectedIndex == -1)
                            cboLineType.SelectedIndex = 0;

                        bool mismatch = false;
                        FileLineType flt = _fileMan.Format.GetLineTypeByDescription(cboLineType.Text);
                        if (_links.ContainsKey(flt.Name))
                            SetCurrentLineTypeLinks(_links[flt.Name]);
                        else
                        {
                            try
                            {
                                flt = _fileMan.Format.GetLineTypeByName(_links.Keys.ToList()[0]);
                                cboLineType.SelectedItem = flt.Description;
                                SetCurrentLineTypeLinks(_links[flt.Name]);
                            }
                            catch (Exception) { mismatch = true; }
                        }

                        if (mismatch && alertIfErrors)
                            MessageBox.Show(GridEdit.LangResx.GetString("exce_msgFavLoadError", _culture).Replace("{FORMAT}", _fileMan.Format.Description).Replace("\\n", "\n"), GridEdit.LangResx.GetString("exce_msgFavProblem", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    catch (Exception) { }
                }
                else
                {
                    // GeoSuite Excel macro favorite
                    radModeMacro.Checked = true;
                    // Macro favorite: the stored sheets that exist in this workbook are checked,
                    // and the favorite list is rebuilt. The stored favorites come first, in stored
                    // order and checked. All other standard favorites follow unchecked. Stored
                    // names that no longer resolve and are not empty are gathered and listed in a
                    // single warning.
                    if (fav.ExcelWorksheetNames != null)
                    {
                        for (int i = 0; i < lstWorksheets.Items.Count; i++)
                            lstWorksheets.SetItemChecked(i, false);
                        for (int i = 0; i < lvFavorites.CheckedIndices.Count; i++)
                            lvFavorites.Items[lvFavorites.CheckedIndices[i]].Checked = false;
                        for (int i = 0; i < fav.ExcelWorksheetNames.Length; i++)
                        {
                            if (lstWorksheets.Items.Contains(fav.ExcelWorksheetNames[i]))
                                lstWorksheets.SetItemChecked(lstWorksheets.Items.IndexOf(fav.ExcelWorksheetNames[i]), true);
                        }

                        List<string> missingFavs = new List<string>();
                        lvFavorites.Items.Clear();
                        for (int i = 0; i < fav.MacroFavoriteNames.Length; i++)
                        {
                            Favorite tFav = GetFavoriteByName(fav.MacroFavoriteNames[i]);
                            if (tFav != null)
                            {
                                ListViewItem lvi = new ListViewItem(new string[] { "", tFav.Name });
                                lvi.Checked = true;
                                lvFavorites.Items.Add(lvi);
                            }
                            else if (fav.MacroFavoriteNames[i] != null && fav.MacroFavoriteNames[i] != "")
                                missingFavs.Add(fav.MacroFavoriteNames[i]);
                        }
                        // GetFavorites also returns macro favorites, so those are filtered out
                        // here.
                        foreach (Favorite f in GetFavorites())
                        {
                            if (!f.IsMacro && !fav.MacroFavoriteNames.Contains(f.Name))
                                lvFavorites.Items.Add(new ListViewItem(new string[] { "", f.Name }));
                        }
                        SetFavoriteNumbers();

                        if (missingFavs.Count > 0)
                        {
                            string names = "";
                            foreach (string s in missingFavs)
                                names += "\n- " + s;
                            MessageBox.Show(GridEdit.LangResx.GetString("exce_msgFavMacroNotFound", _culture).Replace("{NAMES}", names).Replace("\\n", "\n"), GridEdit.LangResx.GetString("exce_msgFavProblem", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }

                // Row range: null selects all rows. Otherwise each end that is not -1 is written
                // to its spinner, and -1 keeps the sheet bound set by the worksheet change. A
                // value outside the spinner's Minimum..Maximum throws ArgumentOutOfRangeException,
                // which is swallowed and leaves that spinner as it was.
                if (fav.ExcelRows == null)
                    radLinesAll.Checked = true;
                else
                {
                    radLinesFrom.Checked = true;
                    try
                    {
                        if (fav.ExcelRows[0] > -1)
                            numLinesFrom.Value = fav.ExcelRows[0];
                        if (fav.ExcelRows[1] > -1)
                            numLinesTo.Value = fav.ExcelRows[1];
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Removes the selected favorite from the table, the combo and the first macro-list row
        /// with that name. The change reaches the settings file only on the next OK or Cancel.
        /// </summary>
        private void tsFavDel_Click(object sender, EventArgs e)
        {
            if (tsFavList.SelectedItem != null)
            {
                if (RemoveFavorite(tsFavList.SelectedItem.ToString()))
                {
                    string remFav = tsFavList.SelectedItem.ToString();
                    tsFavList.Items.Remove(tsFavList.SelectedItem);

                    for (int i = 0; i < lvFavorites.Items.Count; i++)
                    {
                        if (lvFavorites.Items[i].SubItems[1].Text.CompareTo(remFav) == 0)
                        {
                            lvFavorites.Items.RemoveAt(i);
                            break;
                        }
                    }

                    tsFavDel.Enabled = tsFavList.Items.Count > 0;
                }
            }
        }

        /// <summary>
        /// Runs the same validation and acceptance as OK, using whatever the selected favorite put
        /// on screen.
        /// </summary>
        private void tsPlay_Click(object sender, EventArgs e)
        {
            btnOk_Click(sender, e);
        }

        /// <summary>
        /// Loads the chosen favorite with warnings enabled. A name with no favorite behind it is
        /// dropped from the combo. Delete and Play are enabled only while something is selected.
        /// </summary>
        private void tsFavList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tsFavList.Enabled && tsFavList.SelectedItem != null)
            {
                Favorite fav = GetFavoriteByName(tsFavList.SelectedItem.ToString());
                if (fav != null)
                    SetFavoriteToGui(fav, true);
                else
                    tsFavList.Items.Remove(tsFavList.SelectedItem);
            }
            tsFavDel.Enabled = tsFavList.SelectedIndex > -1;
            tsPlay.Enabled = tsFavList.SelectedIndex > -1;
            btnOk.Focus();
        }

        /// <summary>
        /// Collects field name to column or constant for every field row with a non-empty link
        /// cell. An empty result means the shown line type has no mapping.
        /// </summary>
        private Dictionary<string, string> GetCurrentLineTypeLink()
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();

            for (int i = 0; i < lvFields.Items.Count; i++)
            {
                if (lvFields.Items[i].SubItems[1].Text != "")
                    ret.Add(lvFields.Items[i].Tag.ToString(), lvFields.Items[i].SubItems[1].Text);
            }

            return ret;
        }

        /// <summary>
        /// Clears all link cells, then writes each stored link into the row whose Tag equals the
        /// key. Keys with no matching row are ignored. When the value contains "(", the text before
        /// it is treated as a column prefix. The first listed column (the list is sorted) that
        /// starts with that prefix plus "(", or equals the prefix with whitespace trimmed, replaces
        /// the stored text. For example, a stored "C(Height)" becomes "C(Elevation)" when the sheet
        /// lists that column.
        /// </summary>
        private void SetCurrentLineTypeLinks(Dictionary<string, string> links)
        {
            for (int i = 0; i < lvFields.Items.Count; i++)
            {
                lvFields.Items[i].SubItems[1].Text = "";
            }
            foreach (KeyValuePair<string, string> link in links)
            {
                for (int i = 0; i < lvFields.Items.Count; i++)
                {
                    if (lvFields.Items[i].Tag.ToString().CompareTo(link.Key) == 0)
                    {
                        lvFields.Items[i].SubItems[1].Text = link.Value;

                        int j = link.Value.IndexOf("(");
                        if (j > -1)
                        {
                            string letter = link.Value.Substring(0, j);
                            for (int k = 0; k < lstColumns.Items.Count; k++)
                            {
                                // TrimEnd with an empty char array trims whitespace.
                                if (lstColumns.Items[k].ToString().StartsWith(letter + "(") || lstColumns.Items[k].ToString().CompareTo(letter.TrimEnd(new char[] { }))==0)
                                {
                                    lvFields.Items[i].SubItems[1].Text = lstColumns.Items[k].ToString();
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Validation comes first. Favorites are then saved, and the current setup is stored as the
        /// last import settings in the favorite's string form. If building or storing it fails, the
        /// stored setting is cleared. When the form is shown with ShowDialog, assigning
        /// DialogResult closes it with OK.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (CheckFormInputs(CheckFormInputsType.Execution))
            {
                try { Serialization.SetSettingToFile<Hashtable>("ImportExcel", Favorites); }
                catch (Exception) { }

                try
                {
                    Favorite fav = GetFavoriteFromGui(null);
                    Properties.Settings.Default.LastExcelImportSettings = new System.Collections.Specialized.StringCollection();
                    Properties.Settings.Default.LastExcelImportSettings.AddRange(fav.ToString());
                    Properties.Settings.Default.Save();
                }
                catch (Exception) { Properties.Settings.Default.LastExcelImportSettings = null; }
                btnOk.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                this.DialogResult = DialogResult.OK;
                btnOk.Enabled = true;
            }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, which focuses the offending
        /// control and shows a message. First the workbook must have a readable, non-empty file
        /// name that exists on disk. Then come the mode-specific selections, and finally the row
        /// range.
        /// </summary>
        private bool CheckFormInputs(CheckFormInputsType checkType)
        {
            string wbName = null;
            // Reading FileName is guarded; if it throws, wbName stays null and the dialog reports
            // a workbook error.
            if (_excelWb != null)
            {
                try
                {
                    wbName = _excelWb.FileName;
                }
                catch (Exception) { }
            }
            if (wbName == null)
            {
                txtWorkbook.Focus();
                MessageBox.Show(GridEdit.LangResx.GetString("exce_msgExcelError", _culture).Replace("\\n", "\n"), GridEdit.LangResx.GetString("exce_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (_excelWb.FileName == "")
            {
                txtWorkbook.Focus();
                MessageBox.Show(GridEdit.LangResx.GetString("exce_msgInputMissingError", _culture).Replace("{NAME}", _excelWb.FileName.TrimEnd(':')), GridEdit.LangResx.GetString("exce_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            try
            {
                if (!File.Exists(_excelWb.FileName))
                {
                    throw (new Exception());
                }
            }
            catch (Exception)
            {
                MessageBox.Show(GridEdit.LangResx.GetString("grid_msgFileOpenError", _culture).Replace("{FILE}", _excelWb.FileName), GridEdit.LangResx.GetString("warn_msgTypeFileAccessError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // Standard mode needs a line type, a sheet and at least one linked or constant field.
            if (radModeStd.Checked)
            {
                if (cboLineType.SelectedIndex == -1)
                {
                    cboLineType.Focus();
                    MessageBox.Show(GridEdit.LangResx.GetString("exce_msgInputMissingError", _culture).Replace("\\n", "\n").Replace("{NAME}", lblLineType.Text.TrimEnd(':')), GridEdit.LangResx.GetString("exce_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                if (cboWorksheet.SelectedIndex == -1)
                {
                    cboWorksheet.Focus();
                    MessageBox.Show(GridEdit.LangResx.GetString("exce_msgInputMissingError", _culture).Replace("\\n", "\n").Replace("{NAME}", lblWorksheet.Text.TrimEnd(':')), GridEdit.LangResx.GetString("exce_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                int cntFields = 0;
                for (int i = 0; i < lvFields.Items.Count; i++)
                {
                    if (lvFields.Items[i].SubItems[1].Text != "")
                        cntFields++;
                }
                if (cntFields == 0)
                {
                    lvFields.Focus();
                    MessageBox.Show(GridEdit.LangResx.GetString("exce_msgInputNoLink", _culture).Replace("\\n", "\n"), GridEdit.LangResx.GetString("exce_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                // With _prevLineType equal to the shown line type, this call copies the on-screen
                // mapping into _links and reloads it. Favorites and GetFieldLinks then see the
                // latest edits.
                cboLineType_SelectedIndexChanged(this, null);
            }
            else
            {
                // Macro mode needs at least one checked favorite and at least one checked sheet.
                // The messages reuse the relabelled line-type and worksheet labels.
                if (lvFavorites.CheckedItems.Count == 0)
                {
                    lvFavorites.Focus();
                    MessageBox.Show(GridEdit.LangResx.GetString("exce_msgInputMissingError", _culture).Replace("\\n", "\n").Replace("{NAME}", lblLineType.Text.TrimEnd(':')), GridEdit.LangResx.GetString("exce_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                if (lstWorksheets.CheckedItems.Count == 0)
                {
                    lstWorksheets.Focus();
                    MessageBox.Show(GridEdit.LangResx.GetString("exce_msgInputMissingError", _culture).Replace("\\n", "\n").Replace("{NAME}", lblWorksheet.Text.TrimEnd(':')), GridEdit.LangResx.GetString("exce_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }

            if (radLinesFrom.Checked)
            {
                // Both spinners start at 0..0 from the designer, so a zero value means no row
                // range was ever loaded from a sheet.
                if (numLinesFrom.Value == 0 || numLinesTo.Value == 0 || numLinesTo.Minimum > numLinesFrom.Maximum)
                {   
                    numLinesFrom.Focus();
                    MessageBox.Show(GridEdit.LangResx.GetString("exce_msgInputLinesError", _culture).Replace("\\n", "\n"), GridEdit.LangResx.GetString("exce_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Toggles the visibility of the Excel application through the workbook wrapper.
        /// </summary>
        private void btnExcelVisible_CheckedChanged(object sender, EventArgs e)
        {
            _excelWb.SetVisible(btnExcelVisible.Checked);
        }

        /// <summary>
        /// Texts are localized and the favorites filled first. Line-type descriptions are then
        /// listed and the main line type selected by text. That selection raises
        /// cboLineType_SelectedIndexChanged while _prevLineType is still null, so nothing is saved.
        /// Last, the previous import settings are restored with warnings suppressed, and settings
        /// that fail to parse are cleared.
        /// </summary>
        private void ExcelImportWindow_Load(object sender, EventArgs e)
        {
            GridEdit.UpdateUI(this, _culture);

            UpdateFavoritesList();
            string[] s = _fileMan.Format.GetLineTypes(true).Values.ToArray();
            cboLineType.Items.AddRange(s);
            string defLt = _fileMan.Format.GetMainLineType().Description;
            cboLineType.Text = defLt;
            LoadFieldNames();

            if (Properties.Settings.Default.LastExcelImportSettings != null)
            {
                try
                {
                    Favorite fav = new Favorite(null, Properties.Settings.Default.LastExcelImportSettings.Cast<string>().ToArray());
                    SetFavoriteToGui(fav, false);
                }
                catch (System.Exception) { Properties.Settings.Default.LastExcelImportSettings = null; }
            }
        }

        /// <summary>
        /// Two phases. First the mapping shown for _prevLineType is stored: an existing entry is
        /// replaced, or cleared when no field is linked, and a new entry is added only when
        /// something is linked. Then the fields of the newly selected line type are loaded and its
        /// stored mapping applied. For example, two links on "Point" are kept in _links["Point"]
        /// when the user switches to another type and come back on return.
        /// </summary>
        private void cboLineType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_prevLineType != null)
            {
                Dictionary<string, string> t = GetCurrentLineTypeLink();
                if (_links.ContainsKey(_prevLineType))
                {
                    if (t.Count > 0)
                        _links[_prevLineType] = GetCurrentLineTypeLink();
                    else
                        _links[_prevLineType].Clear();
                }
                else if (t.Count > 0)
                    _links.Add(_prevLineType, t);
            }
            LoadFieldNames();
            FileLineType flt = _fileMan.Format.GetLineTypeByDescription(cboLineType.Text);
            if(flt != null && _links.ContainsKey(flt.Name))
            {
                try { SetCurrentLineTypeLinks(_links[flt.Name]); }
                catch (Exception) { }
            }
            _prevLineType = flt.Name;
        }

        /// <summary>
        /// Starts dragging a column onto the field list. Only lvFields accepts the drop, with the
        /// Link effect. DoDragDrop blocks until the drop ends, and the Link button state is
        /// refreshed afterwards.
        /// </summary>
        private void lstColumns_MouseDown(object sender, MouseEventArgs e)
        {
            lstColumns.AllowDrop = false;
            lvFields.AllowDrop = false;
            if (lstColumns.Items.Count > 0)
            {
                int i = lstColumns.IndexFromPoint(e.X, e.Y);
                if (i > -1)
                {
                    lvFields.AllowDrop = true;
                    lvFields.DoDragDrop(lstColumns.Items[i].ToString(), DragDropEffects.Link);
                }
            }
            btnLink.Enabled = lstColumns.SelectedIndex > -1;
        }

        private void lstColumns_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.StringFormat))
            {
                e.Effect = e.AllowedEffect;
            }
        }

        /// <summary>
        /// A link cell dragged back onto the column list returns its column to the list when
        /// duplicates are off, because with duplicates on the list already holds every column.
        /// Setting the effect lets lvFields_MouseDown see Move and blank the source cell.
        /// </summary>
        private void lstColumns_DragDrop(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            if (e.Data.GetDataPresent(DataFormats.StringFormat))
            {
                string colName = (string)(e.Data.GetData(DataFormats.StringFormat));
                if (!chkAllowDuplicates.Checked)
                {
                    if (!lstColumns.Items.Contains(colName))
                        lstColumns.Items.Add(colName);
                }
                e.Effect = e.AllowedEffect;
                lvFields_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// Unlink needs exactly one selected row that has a link. The constant editor needs only a
        /// single selected row.
        /// </summary>
        private void lvFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnUnlink.Enabled = lvFields.SelectedIndices.Count == 1 && lvFields.SelectedItems[0].SubItems[1].Text != "";
            btnCst.Enabled = lvFields.SelectedIndices.Count == 1;
        }

        private void lvFields_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.StringFormat))
            {
                e.Effect = e.AllowedEffect;
            }
        }

        /// <summary>
        /// Finds the row under the drop point, converted from screen to client coordinates. When
        /// duplicates are off, the row's previous column goes back to the list (constants and
        /// columns already listed excluded), and the dropped column is removed from the list. The
        /// effect is set so a drag started from another field row reports Move, and that row is
        /// blanked, which moves the link.
        /// </summary>
        private void lvFields_DragDrop(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            if (e.Data.GetDataPresent(DataFormats.StringFormat))
            {
                string colName = (string)(e.Data.GetData(DataFormats.StringFormat));

                Point p = lvFields.PointToClient(new Point(e.X, e.Y));
                ListViewItem lvi = lvFields.GetItemAt(p.X, p.Y);
                if (lvi != null)
                {
                    if (lvi.SubItems[1].Text != "" && !chkAllowDuplicates.Checked)
                    {
                        if (!( lstColumns.Items.Contains(lvi.SubItems[1].Text) | lvi.SubItems[1].Text.StartsWith("\"")))
                            lstColumns.Items.Add(lvi.SubItems[1].Text);
                    }
                    if(!chkAllowDuplicates.Checked)
                        lstColumns.Items.Remove(colName);

                    lvi.SubItems[1].Text = colName;
                    lstColumns_SelectedIndexChanged(sender, e);
                    lvFields_SelectedIndexChanged(sender, e);

                    e.Effect = e.AllowedEffect;
                }
            }
        }

        /// <summary>
        /// Selects the pressed row. DoEvents processes the pending selection messages before
        /// DoDragDrop blocks. A linked row can be dragged to the column list (unlink) or to another
        /// row (move). A Move result blanks this row.
        /// </summary>
        private void lvFields_MouseDown(object sender, MouseEventArgs e)
        {
            lstColumns.AllowDrop = false;
            lvFields.AllowDrop = false;
            if (lvFields.Items.Count > 0)
            {
                ListViewItem i = lvFields.GetItemAt(e.X, e.Y);
                if (i != null)
                {
                    i.Selected = true;
                    Application.DoEvents();
                    if (i.SubItems[1].Text != "")
                    {
                        lstColumns.AllowDrop = true;
                        lvFields.AllowDrop = true;
                        if (lstColumns.DoDragDrop(i.SubItems[1].Text,
                            DragDropEffects.Move) == DragDropEffects.Move)
                        {
                            i.SubItems[1].Text = "";
                        }
                    }
                }
            }
        }

        private void lstColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnLink.Enabled = lstColumns.SelectedIndex > -1;
        }

        /// <summary>
        /// Links the selected column to the single selected field. When duplicates are off, the
        /// field's previous column goes back to the list and the new one is taken out after it is
        /// assigned.
        /// </summary>
        private void btnLink_Click(object sender, EventArgs e)
        {
            if (lvFields.SelectedIndices.Count == 1 && lstColumns.SelectedIndex > -1)
            {
                if (lvFields.SelectedItems[0].SubItems[1].Text != "" && !chkAllowDuplicates.Checked)
                {
                    if (!(lstColumns.Items.Contains(lvFields.SelectedItems[0].SubItems[1].Text) | lvFields.SelectedItems[0].SubItems[1].Text.StartsWith("\"")))
                        lstColumns.Items.Add(lvFields.SelectedItems[0].SubItems[1].Text);
                }
                lvFields.SelectedItems[0].SubItems[1].Text = lstColumns.SelectedItem.ToString();
                btnUnlink.Enabled = true;
                if(!chkAllowDuplicates.Checked)
                    lstColumns.Items.RemoveAt(lstColumns.SelectedIndices[0]);
            }
        }

        /// <summary>
        /// Blanks the selected field's link. When duplicates are off, its column returns to the
        /// list unless it is a constant or already listed.
        /// </summary>
        private void btnUnlink_Click(object sender, EventArgs e)
        {
            if (lvFields.SelectedIndices.Count == 1)
            {
                if (!chkAllowDuplicates.Checked)
                {
                    if (!lvFields.SelectedItems[0].SubItems[1].Text.StartsWith("\"") && !lstColumns.Items.Contains(lvFields.SelectedItems[0].SubItems[1].Text))
                        lstColumns.Items.Add(lvFields.SelectedItems[0].SubItems[1].Text);
                }
                lvFields.SelectedItems[0].SubItems[1].Text = "";
                btnUnlink.Enabled = false;
            }
        }

        /// <summary>
        /// Standard mode returns _links as the only element. Macro mode returns the Links of each
        /// checked favorite, in CheckedIndices order, and skips names that no longer resolve, so
        /// the array can be shorter than the checked count.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>>[] GetFieldLinks()
        {
            if (radModeStd.Checked)
                return new Dictionary<string, Dictionary<string, string>>[] {_links };
            else
            {
                List<Dictionary<string, Dictionary<string, string>>> links = new List<Dictionary<string, Dictionary<string, string>>>();
                for (int i = 0; i < lvFavorites.CheckedIndices.Count; i++)
                {
                    Favorite f = GetFavoriteByName(lvFavorites.Items[lvFavorites.CheckedIndices[i]].SubItems[1].Text);
                    if (f != null)
                        links.Add(f.Links);
                }
                return links.ToArray();
            }
        }

        /// <summary>
        /// One sheet in standard mode. In macro mode, every checked sheet in list order.
        /// </summary>
        public string[] GetExcelWorksheets()
        {
            if (radModeStd.Checked)
                return new string[] { cboWorksheet.Text };

            List<string> sheets = new List<string>();
            for (int i = 0; i < lstWorksheets.CheckedItems.Count; i++)
            {
                sheets.Add(lstWorksheets.CheckedItems[i].ToString());
            }
            return sheets.ToArray();
        }

        /// <summary>
        /// Null means all rows. Otherwise the spinner values are returned as shown, with no -1
        /// markers as stored in favorites.
        /// </summary>
        public int[] GetExcelFirstLastRows()
        {
            if (radLinesAll.Checked)
                return null;
            return new int[] { Convert.ToInt32(numLinesFrom.Value), Convert.ToInt32(numLinesTo.Value) };
        }

        /// <summary>
        /// Standard favorites are always offered. A macro favorite is offered only if it names no
        /// file format or names the current one. The macro list receives standard favorites only.
        /// </summary>
        private void UpdateFavoritesList()
        {
            tsFavList.Items.Clear();
            lvFavorites.Items.Clear();
            if (Favorites != null)
            {
                foreach (Favorite f in Favorites.Values)
                {
                    if (!f.IsMacro || f.GeosuiteFileFormatName == null || f.GeosuiteFileFormatName.CompareTo(_fileMan.Format.Name) == 0)
                    {
                        tsFavList.Items.Add(f.Name);
                        if(!f.IsMacro)
                            lvFavorites.Items.Add(new ListViewItem(new string[] { "", f.Name }));
                    }
                }
            }
        }

        /// <summary>
        /// Hashtable.Add throws on an existing name, so callers remove any old entry first.
        /// </summary>
        public void AddFavorite(Favorite favorite)
        {
            _favorites.Add(favorite.Name, favorite);
        }

        public bool RemoveFavorite(string name)
        {
            if (_favorites.ContainsKey(name))
            {
                _favorites.Remove(name);
                return true;
            }
            return false;
        }

        public Favorite[] GetFavorites()
        {
            if (_favorites != null)
            {
                Favorite[] f = new Favorite[_favorites.Count];
                _favorites.Values.CopyTo(f, 0);
                return f;
            }
            return null;
        }

        /// <summary>
        /// The Hashtable indexer returns null for an unknown name, which callers treat as missing.
        /// </summary>
        public Favorite GetFavoriteByName(string name)
        {
            return (Favorite)_favorites[name];
        }

        /// <summary>
        /// The spinners are editable only while the range option is chosen.
        /// </summary>
        private void radLinesFrom_CheckedChanged(object sender, EventArgs e)
        {
            numLinesFrom.Enabled = radLinesFrom.Checked;
            numLinesTo.Enabled = radLinesFrom.Checked;
        }

        /// <summary>
        /// Link is shown when linking is possible, or when neither linking nor unlinking is, so the
        /// menu keeps a visible link entry. Unlink is shown only when possible.
        /// </summary>
        private void ctxtMnuLink_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            mnuCtxtLinkLink.Visible = btnLink.Enabled || (!btnLink.Enabled && !btnUnlink.Enabled);
            mnuCtxtLinkUnlink.Visible = btnUnlink.Enabled;
            mnuCtxtLinkLink.Enabled = btnLink.Enabled;
            mnuCtxtLinkCst.Enabled = btnCst.Enabled;
        }

        /// <summary>
        /// Edits a constant for the selected field. An existing constant is offered with its quotes
        /// trimmed. For StringList or EditableStringList attributes, the dialog offers the
        /// attribute's ValueList with the current constant preselected, or index -1 when it is not
        /// in the list. Other attributes get free text. On OK, the previous column returns to the
        /// list when duplicates are off.
        /// </summary>
        private void btnCst_Click(object sender, EventArgs e)
        {
            InputBox ibox = new InputBox(GridEdit.LangResx.GetString("inpu_btnOk", _culture), GridEdit.LangResx.GetString("inpu_btnCancel", _culture));
            string name = "";
            int selectIndex = -1;
            if (lvFields.SelectedItems[0].SubItems[1].Text != null && lvFields.SelectedItems[0].SubItems[1].Text.IndexOf("\"") > -1)
                name = lvFields.SelectedItems[0].SubItems[1].Text.TrimStart('"').TrimEnd('"');
            string[] vals = null;
            if (cboLineType.SelectedIndex > -1)
            {
                try
                {
                    FileLineType flt = _fileMan.Format.GetLineTypeByDescription(cboLineType.SelectedItem.ToString());
                    if (flt != null)
                    {
                        FileAttribute fa = flt.GetAttributeByName(lvFields.SelectedItems[0].Tag.ToString());
                        if (fa.DataType == DataType.StringList || fa.DataType == DataType.EditableStringList)
                        {
                            vals = fa.ValueList;
                            selectIndex = fa.ValueList.ToList().IndexOf(name);
                        }
                    }
                }
                catch (Exception) { }
            }

            DialogResult res = DialogResult.Cancel;
            if (vals != null)
                res = ibox.ShowDialog(GridEdit.LangResx.GetString("inpu_msgExcelCst", _culture).Replace("{NAME}", lvFields.SelectedItems[0].Text), mnuCtxtLinkCst.Text.TrimEnd('.'), vals, vals, selectIndex, false);
            else
                res = ibox.ShowDialog(GridEdit.LangResx.GetString("inpu_msgExcelCst", _culture).Replace("{NAME}", lvFields.SelectedItems[0].Text), mnuCtxtLinkCst.Text.TrimEnd('.'), name, true, false);
            if (res == DialogResult.OK)
            {
                if (lvFields.SelectedItems[0].SubItems[1].Text != "" && !chkAllowDuplicates.Checked)
                {
                    if (!(lstColumns.Items.Contains(lvFields.SelectedItems[0].SubItems[1].Text) | lvFields.SelectedItems[0].SubItems[1].Text.StartsWith("\"")))
                        lstColumns.Items.Add(lvFields.SelectedItems[0].SubItems[1].Text);
                }
                string txt = ibox.InputText;
                // The leading quote marks the cell as a constant rather than a column, so input 5
                // is stored as "\"5\"". Other methods check this with StartsWith("\"").
                lvFields.SelectedItems[0].SubItems[1].Text = "\"" + txt + "\"";
            }
            ibox = null;
        }

        /// <summary>
        /// Turning duplicates on reloads every used column into the list. Turning them off walks
        /// the fields from top to bottom: a column already used by an earlier row is blanked in
        /// later rows, and each column still linked is removed from the list. For example, links A,
        /// B, A become A, B and blank, with A and B gone from the list.
        /// </summary>
        private void chkAllowDuplicates_CheckedChanged(object sender, EventArgs e)
        {
            if (chkAllowDuplicates.Checked)
                LoadColumnNames(false);
            else
            {
                List<string> usedCols = new List<string>();
                for (int i = 0; i < lvFields.Items.Count; i++)
                {
                    if (usedCols.Contains(lvFields.Items[i].SubItems[1].Text))
                        lvFields.Items[i].SubItems[1].Text = "";
                    else
                        usedCols.Add(lvFields.Items[i].SubItems[1].Text);

                    if (lvFields.Items[i].SubItems[1].Text != "")
                        lstColumns.Items.Remove(lvFields.Items[i].SubItems[1].Text);
                }
                usedCols.Clear();
                usedCols = null;
            }
        }

        private void mnuCtxtLinkLink_Click(object sender, EventArgs e)
        {
            btnLink_Click(sender, e);
        }

        private void mnuCtxtLinkUnlink_Click(object sender, EventArgs e)
        {
            btnUnlink_Click(sender, e);
        }

        private void mnuCtxtLinkCst_Click(object sender, EventArgs e)
        {
            btnCst_Click(sender, e);
        }

        /// <summary>
        /// Handled only on the macro radio, but since the two radios are exclusive it fires on
        /// every mode switch. It shows one control set and hides the other, and relabels the
        /// line-type and worksheet labels used in validation messages.
        /// </summary>
        private void radModeMacro_CheckedChanged(object sender, EventArgs e)
        {
            cboLineType.Visible = radModeStd.Checked;
            cboWorksheet.Visible = radModeStd.Checked;
            lstColumns.Visible = radModeStd.Checked;
            lvFields.Visible = radModeStd.Checked;
            chkAllowDuplicates.Visible = radModeStd.Checked;
            btnCst.Visible = radModeStd.Checked;
            btnLink.Visible = radModeStd.Checked;
            btnUnlink.Visible = radModeStd.Checked;
            btnClear.Visible = radModeStd.Checked;

            lvFavorites.Visible = radModeMacro.Checked;
            lstWorksheets.Visible = radModeMacro.Checked;
            btnMoveUp.Visible = radModeMacro.Checked;
            btnMoveDown.Visible = radModeMacro.Checked;
            if (radModeMacro.Checked)
            {
                lblLineType.Text = GridEdit.LangResx.GetString("exce_lblFavoritesToUse", _culture);
                lblWorksheet.Text = GridEdit.LangResx.GetString("exce_lblWorksheets", _culture);
            }
            else
            {
                lblLineType.Text = GridEdit.LangResx.GetString("exce_lblLineType", _culture);
                lblWorksheet.Text = GridEdit.LangResx.GetString("exce_lblWorksheet", _culture);
            }
        }

        /// <summary>
        /// Up needs the first selected row below the top, and Down needs the last selected row
        /// above the bottom. For example, with 4 rows and rows 1 and 3 selected, Up is enabled and
        /// Down is not.
        /// </summary>
        private void lvFavorites_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnMoveUp.Enabled = lvFavorites.SelectedIndices.Count > 0 && lvFavorites.SelectedIndices[0] > 0;
            btnMoveDown.Enabled = lvFavorites.SelectedIndices.Count > 0 && lvFavorites.SelectedIndices[lvFavorites.SelectedIndices.Count - 1] < lvFavorites.Items.Count - 1;
        }

        private void lvFavorites_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            SetFavoriteNumbers();
        }

        /// <summary>
        /// Numbers the checked favorites from top to bottom and leaves unchecked ones blank. For
        /// example, checked, unchecked, checked gives "1.", "" and "2.". The numbers show the order
        /// in which the chain runs.
        /// </summary>
        private void SetFavoriteNumbers()
        {
            int cnt = 1;
            for (int i = 0; i < lvFavorites.Items.Count; i++)
            {
                if (lvFavorites.Items[i].Checked)
                {
                    lvFavorites.Items[i].Text = cnt.ToString() + ".";
                    cnt++;
                }
                else
                    lvFavorites.Items[i].Text = "";
            }
        }

        /// <summary>
        /// Swaps check state and name with the row above instead of moving items, working through
        /// the selection from the top. Adjacent selected rows therefore move as a block: with rows
        /// 2 and 3 selected, 2 swaps with 1, then 3 swaps with the new 2. The selection then
        /// follows the shifted rows.
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            List<int> changedRows = new List<int>();
            for (int row = 0; row < lvFavorites.SelectedIndices.Count; row++)
            {
                int upper = lvFavorites.SelectedIndices[row];
                bool uChecked = lvFavorites.Items[upper].Checked;
                string uName = lvFavorites.Items[upper].SubItems[1].Text;
                bool lChecked = lvFavorites.Items[upper - 1].Checked;
                string lName = lvFavorites.Items[upper - 1].SubItems[1].Text;

                lvFavorites.Items[upper].Checked = lChecked;
                lvFavorites.Items[upper].SubItems[1].Text = lName;
                lvFavorites.Items[upper - 1].Checked = uChecked;
                lvFavorites.Items[upper - 1].SubItems[1].Text = uName;
                changedRows.Add(upper - 1);
            }
            SetFavoriteNumbers();

            for (int i = 0; i < lvFavorites.Items.Count; i++)
            {
                lvFavorites.Items[i].Selected = changedRows.Contains(i);
            }
            lvFavorites.Focus();
        }

        /// <summary>
        /// Mirror of move up. It runs from the bottom of the selection so a selected block moves
        /// down one row together.
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            List<int> changedRows = new List<int>();
            for (int row = lvFavorites.SelectedIndices.Count - 1; row >= 0; row--)
            {
                int upper = lvFavorites.SelectedIndices[row];
                bool uChecked = lvFavorites.Items[upper].Checked;
                string uName = lvFavorites.Items[upper].SubItems[1].Text;
                bool lChecked = lvFavorites.Items[upper + 1].Checked;
                string lName = lvFavorites.Items[upper + 1].SubItems[1].Text;

                lvFavorites.Items[upper].Checked = lChecked;
                lvFavorites.Items[upper].SubItems[1].Text = lName;
                lvFavorites.Items[upper + 1].Checked = uChecked;
                lvFavorites.Items[upper + 1].SubItems[1].Text = uName;
                changedRows.Add(upper + 1);
            }
            SetFavoriteNumbers();

            for (int i = 0; i < lvFavorites.Items.Count; i++)
            {
                lvFavorites.Items[i].Selected = changedRows.Contains(i);
            }
            lvFavorites.Focus();
        }

        /// <summary>
        /// Called from the list's SelectedIndexChanged with null arguments. The row bounds become
        /// the union over all checked sheets: sheets with rows 2..50 and 5..80 give 2..80, with
        /// From=2 and To=80. Each checked sheet is made active in turn to read its used rows, and
        /// any failure disables the range choice.
        /// </summary>
        private void lstWorksheets_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (lstWorksheets.CheckedItems.Count == 0)
            {
                radLinesAll.Checked = true;
                radLinesFrom.Enabled = false;
                lblLinesTo.Enabled = false;
            }
            else
            {
                try
                {
                    for (int i = 0; i < lstWorksheets.CheckedItems.Count; i++)
                    {
                        _excelWb.SetWorksheet(lstWorksheets.CheckedItems[i].ToString());
                        string[] rows = _excelWb.GetUsedRowNames();
                        int min = Convert.ToInt32(rows[0]);
                        int max = Convert.ToInt32(rows[rows.Length - 1]);
                        if (i == 0 || min < numLinesFrom.Minimum)
                            numLinesFrom.Minimum = min;
                        if (i == 0 || max > numLinesFrom.Maximum)
                            numLinesFrom.Maximum = max;
                    }
                    numLinesTo.Minimum = numLinesFrom.Minimum;
                    numLinesTo.Maximum = numLinesFrom.Maximum;
                    numLinesFrom.Value = numLinesFrom.Minimum;
                    numLinesTo.Value = numLinesTo.Maximum;
                    radLinesFrom.Enabled = true;
                    lblLinesTo.Enabled = true;
                }
                catch (Exception)
                {
                    radLinesAll.Checked = true;
                    radLinesFrom.Enabled = false;
                    lblLinesTo.Enabled = false;
                }
            }
        }

        private void lstWorksheets_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstWorksheets_ItemCheck(sender, null);
        }

        /// <summary>
        /// Asks first, defaulting to No, then blanks every link cell and drops the stored mappings
        /// of all line types.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(GridEdit.LangResx.GetString("exce_msgClearLinks", _culture), GridEdit.LangResx.GetString("exce_msgClearLinksTitle", _culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                for (int i = 0; i < lvFields.Items.Count; i++)
                {
                    lvFields.Items[i].SubItems[1].Text = "";
                }
                _links.Clear();
            }
        }

        /// <summary>
        /// The components container holds the context menu created with it in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. The start state is standard mode, duplicates allowed
        /// and all rows. The range spinners are 0..0 and disabled, the macro-mode controls are
        /// hidden, and the column and favorite lists are sorted.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.grpWorkbook = new System.Windows.Forms.GroupBox();
            this.btnExcelVisible = new System.Windows.Forms.CheckBox();
            this.lblWorkbook = new System.Windows.Forms.Label();
            this.txtWorkbook = new System.Windows.Forms.TextBox();
            this.cboWorksheet = new System.Windows.Forms.ComboBox();
            this.lblWorksheet = new System.Windows.Forms.Label();
            this.grpColumns = new System.Windows.Forms.GroupBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.radModeMacro = new System.Windows.Forms.RadioButton();
            this.radModeStd = new System.Windows.Forms.RadioButton();
            this.chkAllowDuplicates = new System.Windows.Forms.CheckBox();
            this.btnCst = new System.Windows.Forms.Button();
            this.btnUnlink = new System.Windows.Forms.Button();
            this.btnLink = new System.Windows.Forms.Button();
            this.cboLineType = new System.Windows.Forms.ComboBox();
            this.lblLineType = new System.Windows.Forms.Label();
            this.lvFields = new System.Windows.Forms.ListView();
            this.colGeosuiteField = new System.Windows.Forms.ColumnHeader();
            this.colExcelColumn = new System.Windows.Forms.ColumnHeader();
            this.ctxtMnuLink = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCtxtLinkLink = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtLinkUnlink = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtLinkCst = new System.Windows.Forms.ToolStripMenuItem();
            this.lstColumns = new System.Windows.Forms.ListBox();
            this.lstWorksheets = new System.Windows.Forms.CheckedListBox();
            this.lvFavorites = new System.Windows.Forms.ListView();
            this.colId = new System.Windows.Forms.ColumnHeader();
            this.colFavName = new System.Windows.Forms.ColumnHeader();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.tsStandard = new System.Windows.Forms.ToolStrip();
            this.tsFavAdd = new System.Windows.Forms.ToolStripButton();
            this.tsFavList = new System.Windows.Forms.ToolStripComboBox();
            this.tsFavDel = new System.Windows.Forms.ToolStripButton();
            this.tsSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.tsPlay = new System.Windows.Forms.ToolStripButton();
            this.grpLines = new System.Windows.Forms.GroupBox();
            this.numLinesTo = new System.Windows.Forms.NumericUpDown();
            this.radLinesFrom = new System.Windows.Forms.RadioButton();
            this.radLinesAll = new System.Windows.Forms.RadioButton();
            this.lblLinesTo = new System.Windows.Forms.Label();
            this.numLinesFrom = new System.Windows.Forms.NumericUpDown();
            this.panBottom.SuspendLayout();
            this.grpWorkbook.SuspendLayout();
            this.grpColumns.SuspendLayout();
            this.ctxtMnuLink.SuspendLayout();
            this.tsStandard.SuspendLayout();
            this.grpLines.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLinesTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLinesFrom)).BeginInit();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.btnCancel);
            this.panBottom.Controls.Add(this.btnOk);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Location = new System.Drawing.Point(0, 570);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(706, 40);
            this.panBottom.TabIndex = 66;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(614, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(526, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 19;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // grpWorkbook
            // 
            this.grpWorkbook.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpWorkbook.Controls.Add(this.btnExcelVisible);
            this.grpWorkbook.Controls.Add(this.lblWorkbook);
            this.grpWorkbook.Controls.Add(this.txtWorkbook);
            this.grpWorkbook.Location = new System.Drawing.Point(8, 32);
            this.grpWorkbook.Name = "grpWorkbook";
            this.grpWorkbook.Size = new System.Drawing.Size(688, 104);
            this.grpWorkbook.TabIndex = 82;
            this.grpWorkbook.TabStop = false;
            this.grpWorkbook.Text = "Workbook";
            // 
            // btnExcelVisible
            // 
            this.btnExcelVisible.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnExcelVisible.Image = global::dortavel.geodesy.fileeditor.Properties.Resources.btnXls;
            this.btnExcelVisible.Location = new System.Drawing.Point(16, 72);
            this.btnExcelVisible.Name = "btnExcelVisible";
            this.btnExcelVisible.Size = new System.Drawing.Size(128, 23);
            this.btnExcelVisible.TabIndex = 1;
            this.btnExcelVisible.Text = "Open in Excel";
            this.btnExcelVisible.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExcelVisible.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExcelVisible.UseVisualStyleBackColor = true;
            this.btnExcelVisible.CheckedChanged += new System.EventHandler(this.btnExcelVisible_CheckedChanged);
            // 
            // lblWorkbook
            // 
            this.lblWorkbook.Location = new System.Drawing.Point(16, 24);
            this.lblWorkbook.Name = "lblWorkbook";
            this.lblWorkbook.Size = new System.Drawing.Size(248, 16);
            this.lblWorkbook.TabIndex = 71;
            this.lblWorkbook.Text = "Filename / Workbook:";
            // 
            // txtWorkbook
            // 
            this.txtWorkbook.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWorkbook.Location = new System.Drawing.Point(16, 40);
            this.txtWorkbook.Name = "txtWorkbook";
            this.txtWorkbook.ReadOnly = true;
            this.txtWorkbook.Size = new System.Drawing.Size(656, 20);
            this.txtWorkbook.TabIndex = 0;
            // 
            // cboWorksheet
            // 
            this.cboWorksheet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cboWorksheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWorksheet.FormattingEnabled = true;
            this.cboWorksheet.Location = new System.Drawing.Point(456, 72);
            this.cboWorksheet.Name = "cboWorksheet";
            this.cboWorksheet.Size = new System.Drawing.Size(216, 21);
            this.cboWorksheet.TabIndex = 8;
            this.cboWorksheet.SelectedIndexChanged += new System.EventHandler(this.cboWorksheet_SelectedIndexChanged);
            // 
            // lblWorksheet
            // 
            this.lblWorksheet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWorksheet.Location = new System.Drawing.Point(456, 56);
            this.lblWorksheet.Name = "lblWorksheet";
            this.lblWorksheet.Size = new System.Drawing.Size(216, 16);
            this.lblWorksheet.TabIndex = 73;
            this.lblWorksheet.Text = "Worksheet:";
            // 
            // grpColumns
            // 
            this.grpColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpColumns.Controls.Add(this.btnClear);
            this.grpColumns.Controls.Add(this.radModeMacro);
            this.grpColumns.Controls.Add(this.radModeStd);
            this.grpColumns.Controls.Add(this.chkAllowDuplicates);
            this.grpColumns.Controls.Add(this.btnCst);
            this.grpColumns.Controls.Add(this.btnUnlink);
            this.grpColumns.Controls.Add(this.lblWorksheet);
            this.grpColumns.Controls.Add(this.cboWorksheet);
            this.grpColumns.Controls.Add(this.btnLink);
            this.grpColumns.Controls.Add(this.cboLineType);
            this.grpColumns.Controls.Add(this.lblLineType);
            this.grpColumns.Controls.Add(this.lvFields);
            this.grpColumns.Controls.Add(this.lstColumns);
            this.grpColumns.Controls.Add(this.lstWorksheets);
            this.grpColumns.Controls.Add(this.lvFavorites);
            this.grpColumns.Controls.Add(this.btnMoveDown);
            this.grpColumns.Controls.Add(this.btnMoveUp);
            this.grpColumns.Location = new System.Drawing.Point(8, 144);
            this.grpColumns.Name = "grpColumns";
            this.grpColumns.Size = new System.Drawing.Size(688, 360);
            this.grpColumns.TabIndex = 83;
            this.grpColumns.TabStop = false;
            this.grpColumns.Text = "Columns / fields";
            // 
            // btnClear
            // 
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnClear.Image = global::dortavel.geodesy.fileeditor.Properties.Resources.eraser;
            this.btnClear.Location = new System.Drawing.Point(416, 304);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(32, 28);
            this.btnClear.TabIndex = 77;
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // radModeMacro
            // 
            this.radModeMacro.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.radModeMacro.AutoSize = true;
            this.radModeMacro.Location = new System.Drawing.Point(344, 24);
            this.radModeMacro.Name = "radModeMacro";
            this.radModeMacro.Size = new System.Drawing.Size(153, 17);
            this.radModeMacro.TabIndex = 2;
            this.radModeMacro.Text = "Macro mode (use favorites)";
            this.radModeMacro.UseVisualStyleBackColor = true;
            this.radModeMacro.CheckedChanged += new System.EventHandler(this.radModeMacro_CheckedChanged);
            // 
            // radModeStd
            // 
            this.radModeStd.AutoSize = true;
            this.radModeStd.Checked = true;
            this.radModeStd.Location = new System.Drawing.Point(16, 24);
            this.radModeStd.Name = "radModeStd";
            this.radModeStd.Size = new System.Drawing.Size(140, 17);
            this.radModeStd.TabIndex = 1;
            this.radModeStd.TabStop = true;
            this.radModeStd.Text = "Standard mode (manual)";
            this.radModeStd.UseVisualStyleBackColor = true;
            // 
            // chkAllowDuplicates
            // 
            this.chkAllowDuplicates.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkAllowDuplicates.Checked = true;
            this.chkAllowDuplicates.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAllowDuplicates.Location = new System.Drawing.Point(456, 104);
            this.chkAllowDuplicates.Name = "chkAllowDuplicates";
            this.chkAllowDuplicates.Size = new System.Drawing.Size(216, 16);
            this.chkAllowDuplicates.TabIndex = 9;
            this.chkAllowDuplicates.Text = "Allow column duplicates";
            this.chkAllowDuplicates.UseVisualStyleBackColor = true;
            this.chkAllowDuplicates.CheckedChanged += new System.EventHandler(this.chkAllowDuplicates_CheckedChanged);
            // 
            // btnCst
            // 
            this.btnCst.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCst.Enabled = false;
            this.btnCst.Image = global::dortavel.geodesy.fileeditor.Properties.Resources.edit;
            this.btnCst.Location = new System.Drawing.Point(416, 137);
            this.btnCst.Name = "btnCst";
            this.btnCst.Size = new System.Drawing.Size(32, 28);
            this.btnCst.TabIndex = 5;
            this.btnCst.UseVisualStyleBackColor = true;
            this.btnCst.Click += new System.EventHandler(this.btnCst_Click);
            // 
            // btnUnlink
            // 
            this.btnUnlink.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnUnlink.Enabled = false;
            this.btnUnlink.Image = global::dortavel.geodesy.fileeditor.Properties.Resources.arrow_0;
            this.btnUnlink.Location = new System.Drawing.Point(416, 241);
            this.btnUnlink.Name = "btnUnlink";
            this.btnUnlink.Size = new System.Drawing.Size(32, 28);
            this.btnUnlink.TabIndex = 7;
            this.btnUnlink.UseVisualStyleBackColor = true;
            this.btnUnlink.Click += new System.EventHandler(this.btnUnlink_Click);
            // 
            // btnLink
            // 
            this.btnLink.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnLink.Enabled = false;
            this.btnLink.Image = global::dortavel.geodesy.fileeditor.Properties.Resources.arrow_180;
            this.btnLink.Location = new System.Drawing.Point(416, 201);
            this.btnLink.Name = "btnLink";
            this.btnLink.Size = new System.Drawing.Size(32, 28);
            this.btnLink.TabIndex = 6;
            this.btnLink.UseVisualStyleBackColor = true;
            this.btnLink.Click += new System.EventHandler(this.btnLink_Click);
            // 
            // cboLineType
            // 
            this.cboLineType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboLineType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLineType.FormattingEnabled = true;
            this.cboLineType.Location = new System.Drawing.Point(16, 72);
            this.cboLineType.Name = "cboLineType";
            this.cboLineType.Size = new System.Drawing.Size(392, 21);
            this.cboLineType.TabIndex = 3;
            this.cboLineType.SelectedIndexChanged += new System.EventHandler(this.cboLineType_SelectedIndexChanged);
            // 
            // lblLineType
            // 
            this.lblLineType.Location = new System.Drawing.Point(16, 56);
            this.lblLineType.Name = "lblLineType";
            this.lblLineType.Size = new System.Drawing.Size(248, 16);
            this.lblLineType.TabIndex = 76;
            this.lblLineType.Text = "GeoSuite line type:";
            // 
            // lvFields
            // 
            this.lvFields.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lvFields.AllowDrop = true;
            this.lvFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colGeosuiteField,
            this.colExcelColumn});
            this.lvFields.ContextMenuStrip = this.ctxtMnuLink;
            this.lvFields.FullRowSelect = true;
            this.lvFields.HideSelection = false;
            this.lvFields.HoverSelection = true;
            this.lvFields.Location = new System.Drawing.Point(16, 104);
            this.lvFields.MultiSelect = false;
            this.lvFields.Name = "lvFields";
            this.lvFields.ShowGroups = false;
            this.lvFields.Size = new System.Drawing.Size(392, 240);
            this.lvFields.TabIndex = 4;
            this.lvFields.UseCompatibleStateImageBehavior = false;
            this.lvFields.View = System.Windows.Forms.View.Details;
            this.lvFields.SelectedIndexChanged += new System.EventHandler(this.lvFields_SelectedIndexChanged);
            this.lvFields.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvFields_DragDrop);
            this.lvFields.DragOver += new System.Windows.Forms.DragEventHandler(this.lvFields_DragOver);
            this.lvFields.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvFields_MouseDown);
            // 
            // colGeosuiteField
            // 
            this.colGeosuiteField.Tag = "colGeosuiteField";
            this.colGeosuiteField.Text = "GeoSuite Field";
            this.colGeosuiteField.Width = 180;
            // 
            // colExcelColumn
            // 
            this.colExcelColumn.Tag = "colExcelColumn";
            this.colExcelColumn.Text = "Excel column";
            this.colExcelColumn.Width = 180;
            // 
            // ctxtMnuLink
            // 
            this.ctxtMnuLink.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtLinkLink,
            this.mnuCtxtLinkUnlink,
            this.mnuCtxtLinkCst});
            this.ctxtMnuLink.Name = "ctxtMnuLink";
            this.ctxtMnuLink.Size = new System.Drawing.Size(198, 70);
            this.ctxtMnuLink.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuLink_Opening);
            // 
            // mnuCtxtLinkLink
            // 
            this.mnuCtxtLinkLink.Image = global::dortavel.geodesy.fileeditor.Properties.Resources.arrow_180;
            this.mnuCtxtLinkLink.Name = "mnuCtxtLinkLink";
            this.mnuCtxtLinkLink.Size = new System.Drawing.Size(197, 22);
            this.mnuCtxtLinkLink.Text = "&Link";
            this.mnuCtxtLinkLink.Click += new System.EventHandler(this.mnuCtxtLinkLink_Click);
            // 
            // mnuCtxtLinkUnlink
            // 
            this.mnuCtxtLinkUnlink.Image = global::dortavel.geodesy.fileeditor.Properties.Resources.arrow_0;
            this.mnuCtxtLinkUnlink.Name = "mnuCtxtLinkUnlink";
            this.mnuCtxtLinkUnlink.Size = new System.Drawing.Size(197, 22);
            this.mnuCtxtLinkUnlink.Text = "&Unlink";
            this.mnuCtxtLinkUnlink.Visible = false;
            this.mnuCtxtLinkUnlink.Click += new System.EventHandler(this.mnuCtxtLinkUnlink_Click);
            // 
            // mnuCtxtLinkCst
            // 
            this.mnuCtxtLinkCst.Image = global::dortavel.geodesy.fileeditor.Properties.Resources.edit;
            this.mnuCtxtLinkCst.Name = "mnuCtxtLinkCst";
            this.mnuCtxtLinkCst.Size = new System.Drawing.Size(197, 22);
            this.mnuCtxtLinkCst.Text = "Define &constant value...";
            this.mnuCtxtLinkCst.Click += new System.EventHandler(this.mnuCtxtLinkCst_Click);
            // 
            // lstColumns
            // 
            this.lstColumns.AllowDrop = true;
            this.lstColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstColumns.FormattingEnabled = true;
            this.lstColumns.Location = new System.Drawing.Point(456, 128);
            this.lstColumns.Name = "lstColumns";
            this.lstColumns.Size = new System.Drawing.Size(216, 212);
            this.lstColumns.Sorted = true;
            this.lstColumns.TabIndex = 10;
            this.lstColumns.SelectedIndexChanged += new System.EventHandler(this.lstColumns_SelectedIndexChanged);
            this.lstColumns.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstColumns_DragDrop);
            this.lstColumns.DragOver += new System.Windows.Forms.DragEventHandler(this.lstColumns_DragOver);
            this.lstColumns.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstColumns_MouseDown);
            // 
            // lstWorksheets
            // 
            this.lstWorksheets.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstWorksheets.CheckOnClick = true;
            this.lstWorksheets.FormattingEnabled = true;
            this.lstWorksheets.Location = new System.Drawing.Point(456, 72);
            this.lstWorksheets.Name = "lstWorksheets";
            this.lstWorksheets.Size = new System.Drawing.Size(216, 274);
            this.lstWorksheets.TabIndex = 14;
            this.lstWorksheets.Visible = false;
            this.lstWorksheets.SelectedIndexChanged += new System.EventHandler(this.lstWorksheets_SelectedIndexChanged);
            // 
            // lvFavorites
            // 
            this.lvFavorites.AllowDrop = true;
            this.lvFavorites.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFavorites.CheckBoxes = true;
            this.lvFavorites.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colId,
            this.colFavName});
            this.lvFavorites.FullRowSelect = true;
            this.lvFavorites.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvFavorites.Location = new System.Drawing.Point(16, 72);
            this.lvFavorites.Name = "lvFavorites";
            this.lvFavorites.Size = new System.Drawing.Size(392, 275);
            this.lvFavorites.TabIndex = 11;
            this.lvFavorites.UseCompatibleStateImageBehavior = false;
            this.lvFavorites.View = System.Windows.Forms.View.Details;
            this.lvFavorites.Visible = false;
            this.lvFavorites.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvFavorites_ItemChecked);
            this.lvFavorites.SelectedIndexChanged += new System.EventHandler(this.lvFavorites_SelectedIndexChanged);
            // 
            // colId
            // 
            this.colId.Tag = "colId";
            this.colId.Width = 50;
            // 
            // colFavName
            // 
            this.colFavName.Tag = "colFavName";
            this.colFavName.Text = "File";
            this.colFavName.Width = 250;
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnMoveDown.Enabled = false;
            this.btnMoveDown.Image = global::dortavel.geodesy.fileeditor.Properties.Resources.arrow_270;
            this.btnMoveDown.Location = new System.Drawing.Point(416, 208);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(32, 28);
            this.btnMoveDown.TabIndex = 13;
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Visible = false;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnMoveUp.Enabled = false;
            this.btnMoveUp.Image = global::dortavel.geodesy.fileeditor.Properties.Resources.arrow_90;
            this.btnMoveUp.Location = new System.Drawing.Point(416, 168);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(32, 28);
            this.btnMoveUp.TabIndex = 12;
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Visible = false;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // tsStandard
            // 
            this.tsStandard.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsFavAdd,
            this.tsFavList,
            this.tsFavDel,
            this.tsSep0,
            this.tsPlay});
            this.tsStandard.Location = new System.Drawing.Point(0, 0);
            this.tsStandard.Name = "tsStandard";
            this.tsStandard.Size = new System.Drawing.Size(706, 25);
            this.tsStandard.TabIndex = 84;
            // 
            // tsFavAdd
            // 
            this.tsFavAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFavAdd.Image = global::dortavel.geodesy.fileeditor.Properties.Resources.star_add;
            this.tsFavAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFavAdd.Name = "tsFavAdd";
            this.tsFavAdd.Size = new System.Drawing.Size(23, 22);
            this.tsFavAdd.Text = "tsFavAdd";
            this.tsFavAdd.Click += new System.EventHandler(this.tsFavAdd_Click);
            // 
            // tsFavList
            // 
            this.tsFavList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsFavList.Name = "tsFavList";
            this.tsFavList.Size = new System.Drawing.Size(200, 25);
            this.tsFavList.Sorted = true;
            this.tsFavList.SelectedIndexChanged += new System.EventHandler(this.tsFavList_SelectedIndexChanged);
            // 
            // tsFavDel
            // 
            this.tsFavDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFavDel.Enabled = false;
            this.tsFavDel.Image = global::dortavel.geodesy.fileeditor.Properties.Resources.star_remove;
            this.tsFavDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFavDel.Name = "tsFavDel";
            this.tsFavDel.Size = new System.Drawing.Size(23, 22);
            this.tsFavDel.Text = "tsFavDel";
            this.tsFavDel.Click += new System.EventHandler(this.tsFavDel_Click);
            // 
            // tsSep0
            // 
            this.tsSep0.Name = "tsSep0";
            this.tsSep0.Size = new System.Drawing.Size(6, 25);
            // 
            // tsPlay
            // 
            this.tsPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsPlay.Enabled = false;
            this.tsPlay.Image = global::dortavel.geodesy.fileeditor.Properties.Resources.control_play;
            this.tsPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsPlay.Name = "tsPlay";
            this.tsPlay.Size = new System.Drawing.Size(23, 22);
            this.tsPlay.Text = "toolStripButton2";
            this.tsPlay.Click += new System.EventHandler(this.tsPlay_Click);
            // 
            // grpLines
            // 
            this.grpLines.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpLines.Controls.Add(this.numLinesTo);
            this.grpLines.Controls.Add(this.radLinesFrom);
            this.grpLines.Controls.Add(this.radLinesAll);
            this.grpLines.Controls.Add(this.lblLinesTo);
            this.grpLines.Controls.Add(this.numLinesFrom);
            this.grpLines.Location = new System.Drawing.Point(8, 512);
            this.grpLines.Name = "grpLines";
            this.grpLines.Size = new System.Drawing.Size(688, 56);
            this.grpLines.TabIndex = 85;
            this.grpLines.TabStop = false;
            this.grpLines.Text = "Rows to import";
            // 
            // numLinesTo
            // 
            this.numLinesTo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.numLinesTo.Enabled = false;
            this.numLinesTo.Location = new System.Drawing.Point(512, 22);
            this.numLinesTo.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numLinesTo.Name = "numLinesTo";
            this.numLinesTo.Size = new System.Drawing.Size(48, 20);
            this.numLinesTo.TabIndex = 18;
            // 
            // radLinesFrom
            // 
            this.radLinesFrom.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.radLinesFrom.AutoSize = true;
            this.radLinesFrom.Enabled = false;
            this.radLinesFrom.Location = new System.Drawing.Point(344, 24);
            this.radLinesFrom.Name = "radLinesFrom";
            this.radLinesFrom.Size = new System.Drawing.Size(48, 17);
            this.radLinesFrom.TabIndex = 16;
            this.radLinesFrom.Text = "From";
            this.radLinesFrom.UseVisualStyleBackColor = true;
            this.radLinesFrom.CheckedChanged += new System.EventHandler(this.radLinesFrom_CheckedChanged);
            // 
            // radLinesAll
            // 
            this.radLinesAll.AutoSize = true;
            this.radLinesAll.Checked = true;
            this.radLinesAll.Location = new System.Drawing.Point(16, 24);
            this.radLinesAll.Name = "radLinesAll";
            this.radLinesAll.Size = new System.Drawing.Size(61, 17);
            this.radLinesAll.TabIndex = 15;
            this.radLinesAll.TabStop = true;
            this.radLinesAll.Text = "All rows";
            this.radLinesAll.UseVisualStyleBackColor = true;
            // 
            // lblLinesTo
            // 
            this.lblLinesTo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblLinesTo.Enabled = false;
            this.lblLinesTo.Location = new System.Drawing.Point(464, 24);
            this.lblLinesTo.Name = "lblLinesTo";
            this.lblLinesTo.Size = new System.Drawing.Size(56, 16);
            this.lblLinesTo.TabIndex = 73;
            this.lblLinesTo.Text = "to:";
            // 
            // numLinesFrom
            // 
            this.numLinesFrom.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.numLinesFrom.Enabled = false;
            this.numLinesFrom.Location = new System.Drawing.Point(408, 22);
            this.numLinesFrom.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numLinesFrom.Name = "numLinesFrom";
            this.numLinesFrom.Size = new System.Drawing.Size(48, 20);
            this.numLinesFrom.TabIndex = 17;
            // 
            // ExcelImportWindow
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(706, 610);
            this.Controls.Add(this.tsStandard);
            this.Controls.Add(this.grpColumns);
            this.Controls.Add(this.grpLines);
            this.Controls.Add(this.grpWorkbook);
            this.Controls.Add(this.panBottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExcelImportWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ExcelImportWindow";
            this.Load += new System.EventHandler(this.ExcelImportWindow_Load);
            this.panBottom.ResumeLayout(false);
            this.grpWorkbook.ResumeLayout(false);
            this.grpWorkbook.PerformLayout();
            this.grpColumns.ResumeLayout(false);
            this.grpColumns.PerformLayout();
            this.ctxtMnuLink.ResumeLayout(false);
            this.tsStandard.ResumeLayout(false);
            this.tsStandard.PerformLayout();
            this.grpLines.ResumeLayout(false);
            this.grpLines.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLinesTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLinesFrom)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
