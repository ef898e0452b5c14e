/*
 * Hosts a SourceGrid grid for viewing and editing a file whose layout comes from a template, and
 * localizes form texts from a shared resource manager. OpenFile builds the FileFormat from the
 * template, prepares the grid, reads or creates the data through a FileManager, and retries once
 * with a swapped decimal separator if anything fails. The query methods then read _fileFmt and
 * _fileMan, so they assume OpenFile has already completed. Some of them take grid rows and convert
 * them to file lines first, while others take file line indexes directly. Grid and loader
 * notifications reach callers through the events declared below.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.drawing;
using SourceGrid.Cells.Models;
using SourceGrid.Cells.Controllers;
using Point = System.Drawing.Point;
using SourceGrid.Utils;


namespace dortavel.geodesy.fileeditor
{
    /// <summary>
    /// Summary description for GridEdit.
    /// </summary>
    public partial class GridEdit : UserControl
    {
        #region Delegates

        public delegate void CellValueChangedEventHandler(object sender, GridCellEventArgs e);
        public delegate void CellFocusChangedEventHandler(object sender, GridCellEventArgs e);
        public delegate void SelectionChangedEventHandler(object sender, SelectionEventArgs e);
        public delegate void CellEditStartedEventHandler(object sender, GridCellEventArgs e);
        public delegate void CellEditEndedEventHandler(object sender, GridCellEventArgs e);
        public delegate void RowInsertedEventHandler(object sender, GridRowEventArgs e);
        public delegate void RowRemovedEventHandler(object sender, GridRowEventArgs e);
        public delegate void VerticalScrollEventHandler(object sender, ScrollEventArgs e);
        public delegate void ProgressingEventHandler(object sender, ProgressEventArgs e);

        #endregion

        /// <summary>
        /// Whether the grid was shown (the file window's grid mode), also while the window's tab is
        /// in the background: the dock panel hides inactive documents, and Control.Visible then reads
        /// false.
        /// </summary>
        public new bool Visible
        {
            get { return _shown; }
            set { _shown = value; base.Visible = value; }
        }
        /// <summary>
        /// Starts true, so the property reports a shown grid until the setter is first called; the
        /// setter stores the flag before passing the value to the base control.
        /// </summary>
        private bool _shown = true;

        #region Static

        /// <summary>
        /// Shared by every lookup in UpdateUIControl, where each key is a name prefix followed by a
        /// control name, an item index or a column tag.
        /// </summary>
        public static ResourceManager LangResx
        {
            get
            {
                return _langResx;
            }
        }
        /// <summary>
        /// Defaults to the current UI culture until OpenFile replaces it with the culture passed
        /// in; the file readers receive this value.
        /// </summary>
        private CultureInfo _culture = CultureInfo.CurrentUICulture;
        internal CultureInfo Culture
        {
            get
            {
                return _culture;
            }
        }

        /// <summary> Aktualisiert die Benutzeroberfläche (UI) für eine Form.
        /// Die Texte werden in der angegebenen Sprache geladen.
        /// Es ist jeweils nur nach den ersten 4 Zeichen des Formularnamen Suchen. Dies, weil die beiden Angaben
        /// Window und Box beliebige Namenskomponenten aufweisen kann.
        /// </summary>
        /// <param name="form">das umzugestaltende Windows-Formular</param>
        /// <param name="culture">
        /// die Sprache, die der Folumlar verwenden soll. 
        /// Wenn NULL (Nothing), wird der Wert von Thread.CurrentThread.CurrentUICulture verwendet.
        /// </param>
        public static void UpdateUI(Form form, CultureInfo culture)
        {
            // The form name is lower-cased, "window" and "box" are removed anywhere in it, and the
            // result is cut to four characters: "MainWindow" gives "main_", "AboutBox" gives
            // "abou_", and "Ed" is padded to "ed  " and then trimmed to "ed_".
            string resxNamePrefix = form.Name.ToLower().Replace("window", "").Replace("box", "").PadRight(4).Substring(0, 4).Trim() + "_";

            // The form itself reaches the final catch-all branch, which sets only its own Text and
            // context menu and does not visit child controls, so the loop below handles the direct
            // children.
            UpdateUIControl(form, resxNamePrefix, culture);
            for (int i = form.Controls.Count - 1; i >= 0; i--)
            {
                UpdateUIControl(form.Controls[i], resxNamePrefix, culture);
            }
        }
        /// <summary>
        /// Dispatches on the exact runtime type with GetType() ==, so a class derived from one of
        /// these types does not match its base's branch and falls through to the last branch, which
        /// treats it as a Control.
        /// </summary>
        private static void UpdateUIControl(object parentCtrl, string namePrefix, CultureInfo culture)
        {
            if (parentCtrl.GetType() == typeof(MenuStrip))
            {
                // Items are visited from the last index to the first, as in every loop here, and
                // each one is passed on as a ToolStripMenuItem.
                for (int i = ((MenuStrip)parentCtrl).Items.Count - 1; i >= 0; i--)
                {
                    UpdateUIControl(((MenuStrip)parentCtrl).Items[i] as ToolStripMenuItem, namePrefix, culture);
                }
                if (((Control)parentCtrl).Name != "")
                {
                    ((Control)parentCtrl).Text = LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, culture);
                }
            }
            else if (parentCtrl.GetType() == typeof(ContextMenuStrip))
            {
                for (int i = ((ContextMenuStrip)parentCtrl).Items.Count - 1; i >= 0; i--)
                {
                    // Separators are skipped here because they carry no text of their own.
                    if (((ContextMenuStrip)parentCtrl).Items[i].GetType() != typeof(ToolStripSeparator))
                        UpdateUIControl(((ContextMenuStrip)parentCtrl).Items[i] as ToolStripMenuItem, namePrefix, culture);
                }
                if (((Control)parentCtrl).Name != "")
                {
                    ((Control)parentCtrl).Text = LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, culture);
                }
            }
            else if ((parentCtrl.GetType() == typeof(ToolStripDropDownButton)))
            {
                // Drop-down children are passed on as they are, so each one is dispatched again by
                // its own type.
                for (int i = ((ToolStripDropDownButton)parentCtrl).DropDownItems.Count - 1; i >= 0; i--)
                {
                    UpdateUIControl(((ToolStripDropDownButton)parentCtrl).DropDownItems[i], namePrefix, culture);
                }
                if (((ToolStripDropDownButton)parentCtrl).Name != "")
                {
                    ((ToolStripDropDownButton)parentCtrl).Text = LangResx.GetString(namePrefix + ((ToolStripDropDownButton)parentCtrl).Name, culture);
                    ((ToolStripDropDownButton)parentCtrl).ToolTipText = ((ToolStripDropDownButton)parentCtrl).Text.Replace("&", "");
                }
            }
            else if ((parentCtrl.GetType() == typeof(ToolStripMenuItem)))
            {
                for (int i = ((ToolStripMenuItem)parentCtrl).DropDownItems.Count - 1; i >= 0; i--)
                {
                    UpdateUIControl(((ToolStripMenuItem)parentCtrl).DropDownItems[i], namePrefix, culture);
                }
                if (((ToolStripMenuItem)parentCtrl).Name != "")
                {
                    ((ToolStripMenuItem)parentCtrl).Text = LangResx.GetString(namePrefix + ((ToolStripMenuItem)parentCtrl).Name, culture);
                }
            }
            else if ((parentCtrl.GetType() == typeof(ToolStripComboBox)))
            {
                // Combo box entries are localized by position: the key is prefix + control name +
                // item index, as in "main_" + name + "0" for the first entry. An entry is replaced
                // only when that key exists, so missing keys leave the original item text.
                for (int i = ((ToolStripComboBox)parentCtrl).Items.Count - 1; i >= 0; i--)
                {
                    if (((ToolStripComboBox)parentCtrl).Name != "")
                    {
                        string s = LangResx.GetString(namePrefix + ((ToolStripComboBox)parentCtrl).Name + i.ToString(), culture);
                        if (s != null)
                            ((ToolStripComboBox)parentCtrl).Items[i] = s;
                    }
                }
            }
            else if ((parentCtrl.GetType() == typeof(ToolStripPanel)))
            {
                for (int i = ((ToolStripPanel)parentCtrl).Controls.Count - 1; i >= 0; i--)
                {
                    UpdateUIControl(((ToolStripPanel)parentCtrl).Controls[i], namePrefix, culture);
                }

                if (((ToolStripPanel)parentCtrl).Name != "")
                {
                    ((ToolStripPanel)parentCtrl).Text = LangResx.GetString(namePrefix + ((ToolStripPanel)parentCtrl).Name, culture);
                }
                // The panel's context menu is a separate tree from its Controls, so it is
                // localized through its own call.
                if (((ToolStripPanel)parentCtrl).ContextMenuStrip != null)
                {
                    UpdateUIControl(((ToolStripPanel)parentCtrl).ContextMenuStrip, namePrefix, culture);
                }
            }
            else if ((parentCtrl.GetType() == typeof(ToolStrip)))
            {
                // Only buttons, drop-down buttons, combo boxes and split buttons are passed on;
                // any other item type on the tool strip keeps its text.
                for (int i = ((ToolStrip)parentCtrl).Items.Count - 1; i >= 0; i--)
                {
                    if (((ToolStrip)parentCtrl).Items[i].GetType() == typeof(ToolStripButton))
                    {
                        UpdateUIControl(((ToolStrip)parentCtrl).Items[i] as ToolStripButton, namePrefix, culture);
                    }
                    else if (((ToolStrip)parentCtrl).Items[i].GetType() == typeof(ToolStripDropDownButton))
                    {
                        UpdateUIControl(((ToolStrip)parentCtrl).Items[i] as ToolStripDropDownButton, namePrefix, culture);
                    }
                    else if (((ToolStrip)parentCtrl).Items[i].GetType() == typeof(ToolStripComboBox))
                    {
                        UpdateUIControl(((ToolStrip)parentCtrl).Items[i] as ToolStripComboBox, namePrefix, culture);
                    }
                    else if (((ToolStrip)parentCtrl).Items[i].GetType() == typeof(ToolStripSplitButton))
                    {
                        UpdateUIControl(((ToolStrip)parentCtrl).Items[i] as ToolStripSplitButton, namePrefix, culture);
                    }
                }

                if (((ToolStrip)parentCtrl).Name != "")
                {
                    ((ToolStrip)parentCtrl).Text = LangResx.GetString(namePrefix + ((ToolStrip)parentCtrl).Name, culture);
                }
            }
            else if ((parentCtrl.GetType() == typeof(ToolStripButton)))
            {
                if (((ToolStripButton)parentCtrl).Name != "")
                {
                    ((ToolStripButton)parentCtrl).Text = LangResx.GetString(namePrefix + ((ToolStripButton)parentCtrl).Name, culture);
                    ((ToolStripButton)parentCtrl).ToolTipText = ((ToolStripButton)parentCtrl).Text.Replace("&", "");
                }
            }
            else if ((parentCtrl.GetType() == typeof(ToolStripComboBox)))
            {
                if (((ToolStripComboBox)parentCtrl).Name != "")
                {
                    ((ToolStripComboBox)parentCtrl).ToolTipText = LangResx.GetString(namePrefix + ((ToolStripComboBox)parentCtrl).Name, culture).Replace("&", "");
                }
            }
            else if ((parentCtrl.GetType() == typeof(ToolStripSplitButton)))
            {
                for (int i = ((ToolStripSplitButton)parentCtrl).DropDownItems.Count - 1; i >= 0; i--)
                {
                    UpdateUIControl(((ToolStripSplitButton)parentCtrl).DropDownItems[i], namePrefix, culture);
                }
                if (((ToolStripSplitButton)parentCtrl).Name != "")
                {
                    // Only the tooltip of a split button is localized, and only when the key is
                    // found; its displayed Text is left as it is.
                    string s = LangResx.GetString(namePrefix + ((ToolStripSplitButton)parentCtrl).Name, culture);
                    if (s != null) ((ToolStripSplitButton)parentCtrl).ToolTipText = s.Replace("&", "");
                }
            }
            else if ((parentCtrl.GetType() == typeof(TabControl)))
            {
                for (int i = ((TabControl)parentCtrl).TabPages.Count - 1; i >= 0; i--)
                {
                    // Each page is dispatched separately and lands in the TabPage branch below,
                    // which localizes its children and its caption.
                    UpdateUIControl(((TabControl)parentCtrl).TabPages[i], namePrefix, culture);
                }
            }
            else if ((parentCtrl.GetType() == typeof(System.Windows.Forms.TabPage) | parentCtrl.GetType() == typeof(GroupBox)))
            {
                for (int i = ((Control)parentCtrl).Controls.Count - 1; i >= 0; i--)
                {
                    UpdateUIControl(((Control)parentCtrl).Controls[i], namePrefix, culture);
                }
                if (((Control)parentCtrl).Name != null)
                {
                    ((Control)parentCtrl).Text = LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, culture);
                }
            }
            else if ((parentCtrl.GetType() == typeof(Panel)))
            {
                // A Panel only passes the call on to its children; the panel's own Text is not
                // looked up.
                for (int i = ((Panel)parentCtrl).Controls.Count - 1; i >= 0; i--)
                {
                    UpdateUIControl(((Panel)parentCtrl).Controls[i], namePrefix, culture);
                }
            }

            else if ((parentCtrl.GetType() == typeof(ListBox)))
            {
                for (int i = ((ListBox)parentCtrl).Items.Count - 1; i >= 0; i--)
                {
                    if (((Control)parentCtrl).Name != "")
                    {
                        // Like the combo box branches, list entries use keys of the form prefix +
                        // name + index, and an entry is replaced only when its key exists.
                        string s = LangResx.GetString(namePrefix + ((Control)parentCtrl).Name + i.ToString(), culture);
                        if (s != null)
                            ((ListBox)parentCtrl).Items[i] = s;
                    }
                }

            }
            else if ((parentCtrl.GetType() == typeof(System.Windows.Forms.ComboBox)))
            {
                for (int i = ((System.Windows.Forms.ComboBox)parentCtrl).Items.Count - 1; i >= 0; i--)
                {
                    if (((Control)parentCtrl).Name != "")
                    {
                        string s = LangResx.GetString(namePrefix + ((Control)parentCtrl).Name + i.ToString(), culture);
                        if (s != null)
                            ((System.Windows.Forms.ComboBox)parentCtrl).Items[i] = s;
                    }
                }
            }
            else if ((parentCtrl.GetType() == typeof(ListView)))
            {
                for (int i = ((ListView)parentCtrl).Columns.Count - 1; i >= 0; i--)
                {
                    UpdateUIControl(((ListView)parentCtrl).Columns[i], namePrefix, culture);
                }
                if (((Control)parentCtrl).ContextMenuStrip != null)
                {
                    UpdateUIControl(((Control)parentCtrl).ContextMenuStrip, namePrefix, culture);
                }
            }
            else if ((parentCtrl.GetType() == typeof(System.Windows.Forms.ColumnHeader)))
            {
                // Column headers are keyed by their Tag rather than by a Name, so a header with no
                // Tag keeps its text.
                if (((System.Windows.Forms.ColumnHeader)parentCtrl).Tag != null)
                {
                    string s = LangResx.GetString(namePrefix + ((System.Windows.Forms.ColumnHeader)parentCtrl).Tag.ToString(), culture);
                    if (s != null) ((System.Windows.Forms.ColumnHeader)parentCtrl).Text = s;
                }
            }
            else if (!(parentCtrl.GetType() == typeof(System.Windows.Forms.TextBox) | parentCtrl.GetType() == typeof(ToolStripSeparator)))
            {
                if (((Control)parentCtrl).Name != "")
                {
                    string s = LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, culture);
                    if (s != null) ((Control)parentCtrl).Text = s;
                }
                if (((Control)parentCtrl).ContextMenuStrip != null)
                {
                    UpdateUIControl(((Control)parentCtrl).ContextMenuStrip, namePrefix, culture);
                }
            }
        }

        #endregion

        #region Events

        public event CellValueChangedEventHandler CellValueChanged;
        /// <summary>
        /// This raiser is private, while the other raisers are internal and can be called from
        /// elsewhere in the assembly.
        /// </summary>
        private void OnCellValueChanged(GridCellEventArgs e)
        {
            // If there are Listeners, then raise the event
            if (CellValueChanged != null) 
                CellValueChanged(this, e);
        }

        public event CellFocusChangedEventHandler CellFocusChanged;
        internal void OnCellFocusChanged(GridCellEventArgs e)
        {
            // If there are Listeners, then raise the event
            if (CellFocusChanged != null)
                CellFocusChanged(this, e);
        }

        public event SelectionChangedEventHandler SelectionChanged;
        internal void OnSelectionChanged(SelectionEventArgs e)
        {
            // If there are Listeners, then raise the event
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }

        public event CellEditStartedEventHandler CellEditStarted;
        internal void OnCellEditStarted(GridCellEventArgs e)
        {
            // If there are Listeners, then raise the event
            if (CellEditStarted != null)
                CellEditStarted(this, e);
        }

        public event CellEditEndedEventHandler CellEditEnded;
        internal void OnCellEditEnded(GridCellEventArgs e)
        {
            // If there are Listeners, then raise the event
            if (CellEditEnded != null)
                CellEditEnded(this, e);
        }

        public event RowInsertedEventHandler RowInserted;
        internal void OnRowInserted(GridRowEventArgs e)
        {
            // If there are Listeners, then raise the event
            if (RowInserted != null)
                RowInserted(this, e);
        }

        public event RowRemovedEventHandler RowRemoved;
        internal void OnRowRemoved(GridRowEventArgs e)
        {
            // If there are Listeners, then raise the event
            if (RowRemoved != null)
                RowRemoved(this, e);
        }

        public event VerticalScrollEventHandler VerticallyScrolled;
        internal void OnVerticalScroll(ScrollEventArgs e)
        {
            // If there are Listeners, then raise the event
            if (VerticallyScrolled != null)
                VerticallyScrolled(this, e);
        }

        public event ProgressingEventHandler Progressing;
        internal void OnProgressing(ProgressEventArgs e)
        {
            // If there are Listeners, then raise the event
            if (Progressing != null)
                Progressing(this, e);
        }

        /// <summary>
        /// A per-instance key object under which HistoryChange subscribers are stored in the
        /// control's Events handler list, instead of in a delegate field.
        /// </summary>
        readonly object HistoryChangeEvent = new object();
        public event EventHandler HistoryChange
        {
            add { Events.AddHandler(HistoryChangeEvent, value); }
            remove { Events.RemoveHandler(HistoryChangeEvent, value); }
        }
        public virtual void OnHistoryChange()
        {
            // Looks up the combined delegate stored under the key; the result is null when no one
            // has subscribed, so nothing is raised.
            EventHandler historyChangeHandler = (EventHandler)Events[HistoryChangeEvent];
            if (historyChangeHandler != null)
                historyChangeHandler(this, EventArgs.Empty);
        }

        #endregion
        
        #region Members

        private GridHistory _history;
        private dortavel.geodesy.fileeditor.formats.FileFormat _fileFmt;
        private FileManager _fileMan;
        private int _firstRowSelected = 0;
        private int _firstColumnSelected = 0;
        [NonSerialized]
        private DataObject cbDataObject;
        /// <summary>
        /// int.MaxValue stands for "no limit"; OpenFile replaces it with the caller's value.
        /// </summary>
        private int _maxLinesDisplayed = int.MaxValue;
        private Drawing2D _cadControl;
        private Hashtable _cellsDefs;
        private Timer tmrSelChange = new Timer();
        /// <summary>
        /// Holds the failure of the first load attempt so that, if the retry fails as well, the two
        /// errors can be compared before one is rethrown.
        /// </summary>
        private Exception _exception1stAttempt = null;
        bool blockSelectionChangeEvent = false;
        private IContainer components;
        internal Grid grid;

        public GridHistory History
        {
            get
            {
                return _history;
            }
        }

        public dortavel.geodesy.fileeditor.formats.FileFormat FileFormat
        {
            get
            {
                return _fileFmt;
            }
        }
        public FileManager FileManager
        {
            get
            {
                return _fileMan;
            }
        }
        internal Drawing2D CadControl
        {
            get
            {
                return _cadControl;
            }
        }

        public Grid Grid
        {
            get { return grid; }
        }
        #endregion

        #region Constructor\Destructor

        /// <summary>
        /// Runs the designer setup only; no file or template is loaded until OpenFile is called.
        /// </summary>
        public GridEdit()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        public void OpenFile(string filePath, string templatePath, string templateName, CultureInfo culture)
        {
            // Passes int.MaxValue as the display limit, so this overload sets no line limit.
            this.OpenFile(filePath, templatePath, templateName, int.MaxValue, culture);
        }
        /// <summary>
        /// Loads with the current culture's number format first. On any failure it retries once
        /// with the invariant format, swapping the decimal separator to whichever of "." and ","
        /// the current culture's one is not. The loop runs at most twice: the first catch records the
        /// exception and continues, the second catch always throws.
        /// </summary>
        public void OpenFile(string filePath, string templatePath, string templateName, int maxLinesDisplayed, CultureInfo culture)
        {
            // The wait cursor is reset both on success at the end of the method and just before an
            // error is rethrown.
            this.Cursor = Cursors.WaitCursor;
            // Stored before loading, so the Culture property and both file readers use the
            // caller's culture on both attempts.
            _culture = culture;

            _maxLinesDisplayed = maxLinesDisplayed;

            DateTime dt1 = DateTime.Now;
            // The catch block compares numberFormat by reference with
            // CultureInfo.CurrentCulture.NumberFormat. After the swap, numberFormat holds a new
            // clone that no longer matches, so a second failure goes to the branch that rethrows.
            NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;
            while (true)
            {
                try
                {
                    // A new format is built on every attempt, and the grid and manager are rebuilt
                    // after it, so the retry does not reuse objects left by the failed attempt.
                    _fileFmt = new dortavel.geodesy.fileeditor.formats.FileFormat();
                    _fileFmt.ReadFromTemplate(templatePath, templateName, culture);

                    InitGrid();

                    // The manager receives the format by reference together with the number format
                    // chosen for this attempt, which it uses when reading values.
                    _fileMan = new FileManager(ref _fileFmt, numberFormat);
                    // Progress reported by the manager is passed on to this control's Progressing
                    // subscribers.
                    _fileMan.ProgressingEvent += new ProgressingEventHandler(FileManager_ProgressingEvent);
                    // A null path creates a new file from the template through CreateFile instead
                    // of reading one.
                    if (filePath != null)
                    {
                        // The template decides whether the XML reader or the plain file reader is
                        // used.
                        if (_fileFmt.IsXml)
                            _fileMan.ReadXml(filePath, _culture);
                        else
                            _fileMan.ReadFile(filePath, _culture);
                    }
                    else
                    {
                        _fileMan.CreateFile();
                    }

                    LoadFile(true);

                }
                catch (Exception ex)
                {
                    if (numberFormat == CultureInfo.CurrentCulture.NumberFormat)
                    {
                        _exception1stAttempt = ex;
                        // InvariantCulture's number format is read-only, so it is cloned before
                        // its separator is changed. With a current culture whose separator is ",",
                        // the retry uses "."; with one that uses ".", the retry uses ",".
                        numberFormat = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
                        if (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ".")
                            numberFormat.NumberDecimalSeparator = ",";
                        else
                            numberFormat.NumberDecimalSeparator = ".";
                    }
                    else
                    {
                        this.Cursor = Cursors.Default;

                        // Each attempt's inner exception message is parsed as a line number. A
                        // missing inner exception or a non-numeric message is swallowed by the
                        // empty catch, so whichever values were not parsed stay 0.
                        int lineInUIculture = 0;
                        int lineInInvariant = 0;
                        try
                        {
                            lineInUIculture = int.Parse(_exception1stAttempt.InnerException.Message);
                            lineInInvariant = int.Parse(ex.InnerException.Message);
                        }
                        catch (Exception)
                        {
                        }
                        // The attempt that reached the later line is rethrown. For example, if the
                        // first attempt failed at 120 and the retry at 5, the first error is
                        // thrown. If the numbers are equal, including both 0, the retry's error is
                        // thrown.
                        if (lineInUIculture > lineInInvariant)
                            throw _exception1stAttempt;
                        else
                            throw ex;
                    }
                    // Starts the second and final attempt; a second failure always leaves the loop
                    // by throwing.
                    continue;
                }

                // Reached only after an attempt completes without an exception.
                break;
            }

            DateTime dt2 = DateTime.Now;
            TimeSpan ts = dt2.Subtract(dt1);
            // The elapsed time is written into the top-left cell in whole seconds, so 2.6 seconds
            // appears as "(3s)".
            grid[0, 0].Value = "(" + ts.TotalSeconds.ToString("0") + "s)";
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Passes the manager's progress arguments on unchanged through OnProgressing.
        /// </summary>
        private void FileManager_ProgressingEvent(object sender, ProgressEventArgs e)
        {
            OnProgressing(e);
        }

        public FileType GetFileType()
        {
            // Returns Unknown before the first OpenFile call, instead of dereferencing the null
            // format.
            if (_fileFmt == null)
                return FileType.Unknown;
            else
                return _fileFmt.FileType;
        }

        public string GetFormatDescription()
        {
            // Unlike GetFileType, this has no null check, so it needs a completed OpenFile.
            return _fileFmt.Description;
        }

        public int GetFormatReadonlyMode()
        {
            // Returns the numeric value of the format's OpenAsReadonly setting.
            return (int)_fileFmt.OpenAsReadonly;
        }

        public Dictionary<string, string> GetFileLineTypes(bool onlyInsertableByUser)
        {
            // Passes the flag straight to the format, which decides which line types count as
            // insertable by the user.
            return _fileFmt.GetLineTypes(onlyInsertableByUser);
        }

        public string GetFileLineTypeName(int lineId)
        {
            // lineId is an index into the manager's file lines, not a grid row; GetRowAttributes
            // below does the grid-to-file conversion itself.
            return this._fileMan.Lines[lineId].Type.Name;
        }

        public string GetFileLineTypeDescr(int lineId)
        {
            return this._fileMan.Lines[lineId].Type.Description;
        }

        public string[] GetRowAttributes(int gridRow)
        {
            // Converts the grid row to its file line and reads the attribute list of that line's
            // type.
            ArrayList flAttributes = _fileMan.Lines[this.GetFileLineFromGridRow(gridRow)].Type.Attributes;
            List<string> attributes = new List<string>();
            for (int i = 0; i < flAttributes.Count; i++)
            {
                // Hidden attributes are left out, and the rest are returned as descriptions in the
                // order of the line type's attribute list.
                if (((FileAttribute)flAttributes[i]).Visibility != Visibility.Hidden)
                    attributes.Add(((FileAttribute)flAttributes[i]).Description);
            }
            return attributes.ToArray();


        }

        public object GetRowAttribute(int gridRow, string attrName)
        {
            int fileRow = GetFileLineFromGridRow(gridRow);
            // A result below 0 means the grid row has no file line, and null is returned instead
            // of an attribute value.
            if (fileRow > -1)
            {
                return this._fileMan.GetAttribute(fileRow, attrName);
            }
            else
            {
                return null;
            }
        }
        public object GetRowAttribute(int gridRow, string attrName, out object tagValue)
        {
            tagValue = null;
            int fileRow = GetFileLineFromGridRow(gridRow);
            if (fileRow > -1)
            {
                try
                {
                    // The attribute's description is used to find its grid column, and tagValue is
                    // taken from the Tag of that cell in the given row.
                    string descr = this._fileMan.GetAttributeDescr(fileRow, attrName);
                    int gridCol = GetGridColumnFromFileAttr(fileRow, descr);
                    tagValue = grid[gridRow, gridCol].Tag;
                }
                catch (Exception)
                {
                }

                return this._fileMan.GetAttribute(fileRow, attrName);
            }
            else
            {
                return null;
            }
        }

        public Dictionary<string, string> GetLineTypeAttributes(string lineTypeDescr)
        {
            Dictionary<string, string> attrs = new Dictionary<string, string>();

            FileLineType flt = _fileFmt.GetLineTypeByDescription(lineTypeDescr);
            // An unknown description returns an empty dictionary. Otherwise the visible attributes
            // are mapped from name to description, and Dictionary.Add throws if two visible
            // attributes share a name.
            if (flt != null)
            {
                for (int i = 0; i < flt.Attributes.Count; i++)
                {
                    if (flt.Attributes[i].Visibility != Visibility.Hidden)
                        attrs.Add(flt.Attributes[i].Name, flt.Attributes[i].Description);
                }
            }
            return attrs;
        }

        private int[] FindLineType(string lineTypeName, bool stopOnFirstMatch)
        {
            List<int> matchingLines = new List<int>();
            for (int i = 0; i < _fileMan.Lines.Count; i++)
            {
                // String.CompareTo compares using the current culture, and only a result of 0
                // counts as a match.
                if (this._fileMan.Lines[i].Type.Name.CompareTo(lineTypeName) == 0)
                {
                    matchingLines.Add(i);
                    // With stopOnFirstMatch, the loop stops at the first match, so the array holds
                    // at most one index. For example, it gives [3] instead of [3, 7, 9].
                    if (matchingLines.Count == 1 & stopOnFirstMatch)
                        break;
                }
            }
            return matchingLines.ToArray();
        }

        #endregion
    }
}
