/*
 * Provides the base dialog for transformer modules: a toolbar with favourites, a
 * calculation-settings group with temporary and saved adjustments, a collapsible checked file
 * list, and bottom action buttons. On Load, every caption is translated. UpdateUI derives a key
 * prefix from the form name, UpdateUIControl walks the control tree, and TranslateString looks
 * each key up in the module's ResourceManager, falling back to the shared LangWin resources. Most
 * event handlers are virtual and only show an "undefined action" warning until a derived module
 * overrides them. GetTransformer, GetLangId and GetSettingsFromGui throw unless overridden, so any
 * handler that calls them needs an override.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.Diagnostics;
using System.Resources;
using System.Drawing;

namespace dortavel.geodesy.geosuite.transformer
{
    /// <summary>
    /// Designer-compatible base form; derived module windows inherit the layout and override the
    /// virtual handlers and getters they need.
    /// </summary>
    public class MainWindowBase : Form
	{
        #region Public Static Fields

        /// <summary>
        /// Gives other classes the shared LangWin resources without needing a window instance.
        /// </summary>
        public static ResourceManager LangWinResx => _langResx;

        #endregion

        #region Protected Fields

        /// <summary>
        /// Designer-created controls, kept protected internal or public so derived module windows
        /// and helpers can read and adjust them.
        /// </summary>
        protected internal Panel panBottom;
        protected internal Button btnCancel;
        protected internal Button btnOk;
        protected internal ToolStrip tsStandard;
        protected internal ToolStripButton tsFavAdd;
        protected internal ToolStripComboBox tsFavList;
        protected internal ToolStripSeparator tsSep0;
        protected internal ToolStripButton tsPlay;
        protected internal GroupBox grpCalc;
        protected internal GroupBox grpFiles;
        protected internal ListView lvFiles;
        protected internal ColumnHeader colFileName;
        protected internal ColumnHeader colFileFolder;
        protected internal PictureBox picBtnFiles;
        protected internal ToolStripButton tsFavDel;
        protected internal ContextMenuStrip mnuFiles;
        protected internal ToolStripMenuItem mnuFilesSelectAll;
        public Button btnSavedEdit;
        protected internal ColumnHeader colSetName;
        protected internal ColumnHeader colSetAdjType;
        protected internal ColumnHeader colSetInpFile;
        protected internal ColumnHeader colSetCtrlPts;
        protected internal Button btnSavedDel;
        protected internal Button btnSavedCopy;
        protected internal Button btnSavedAdd;
        public RadioButton radTemp;
        public RadioButton radSaved;
        public Button btnTempEdit;
        protected internal Button btnTempSave;
        public CheckBox chkOption2;
        public CheckBox chkOption1;
        public CheckBox chkOption3;
        protected internal ToolStripSeparator mnuFilesSep0;
        protected internal ToolStripMenuItem mnuFilesAdd;
        protected internal ToolStripButton tsDefault;
        protected internal ToolStripSeparator tsSep1;
        protected internal ToolStripButton tsFactoryDefault;
        public ListView lvSaved;
        public CheckBox chkOption4;
        protected internal Button btnExport;

        #endregion

        #region Constructors

        /// <summary>
        /// Reuses the static _debug value, which is true until some constructor call overwrites it.
        /// </summary>
        public MainWindowBase()
            : this(_debug)
        {

        }

        /// <summary>
        /// _debug is static, so the flag passed here changes logging for every window, not just
        /// this one.
        /// </summary>
        public MainWindowBase(bool debug)
        {
            Output.WriteInfo(debug, "call constructor MainWindowBase(bool debug=" + debug + ")");

            _debug = debug;
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        public virtual TransformAdapter GetTransformer()
        {
            // tsFavDel_Click and UpdateFavoritesList call this, so any module that exposes
            // favourites must override it.
            throw new WindowException(this, "MainWindowBase.GetTransformer() is not overridden in extended class of module");
        }

        public virtual CultureInfo GetLanguage()
        {
            // Throws only for a bare MainWindowBase under a debugger. Otherwise it returns a
            // neutral culture from the current culture's language code, so a current culture such
            // as "de-CH" yields "de".
            if ((GetType() == typeof(MainWindowBase) && Debugger.IsAttached))
            {
                throw new WindowException(this, "MainWindowBase.GetLanguage() is not overridden in extended class of module");
            }
            else
            {
                return new CultureInfo(CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLower());
            }
        }

        public virtual string GetLangId()
        {
            throw new WindowException(this, "MainWindowBase.GetLangId() is not overridden in extended class of module");
        }

        /// <summary>
        /// The default is the shared LangWin resources; a module overrides this to supply its own
        /// resource set, which then takes priority in TranslateString.
        /// </summary>
        public virtual ResourceManager GetLangResx()
        {
            return _langResx;
        }

        /// <summary>
        /// true forces the shared base resources; false defers to the possibly overridden
        /// parameterless GetLangResx, giving callers both ends of the module-then-base fallback.
        /// </summary>
        public virtual ResourceManager GetLangResx(bool resxBaseIsUsed)
        {

            if (resxBaseIsUsed)
            {
                return _langResx;
            }
            else
            {
                return GetLangResx();
            }
        }

        public virtual TransformerSettings GetSettingsFromGui()
        {
            throw new WindowException(this, "MainWindowBase.GetSettingsFromGui() is not overridden in extended class of module");
        }

        /// <summary>
        /// The prefix is taken from the lowercased form name: "window" and "box" are removed, the
        /// result is padded to at least four characters, cut to four, trimmed, and "_" is appended.
        /// Example: "MainWindowBase" becomes "mainbase", then "main", then "main_". "Ab" becomes
        /// "ab  ", then "ab_". The padding keeps Substring from throwing on short names. The form's
        /// own caption is translated first, then its top-level children in reverse index order.
        /// </summary>
        public void UpdateUI(Form form)
        {
            Output.WriteInfo(_debug, "translate UI, form = " + form.Name
                                        + ", language = " + GetLanguage());
            string namePrefix = form.Name.ToLower().Replace("window", "").Replace("box", "").PadRight(4).Substring(0, 4).Trim() + "_";

            UpdateUIControl(form, namePrefix, GetLangResx(), GetLanguage());
            for (int iCtrl = form.Controls.Count - 1; iCtrl >= 0; iCtrl--)
            {
                UpdateUIControl(form.Controls[iCtrl], namePrefix, GetLangResx(), GetLanguage());
            }
        }

        /// <summary>
        /// Same walk as the logging overload, but with a caller-chosen culture instead of
        /// GetLanguage().
        /// </summary>
        public void UpdateUI(Form form, CultureInfo language)
        {
            string namePrefix = form.Name.ToLower().Replace("window", "").Replace("box", "").PadRight(4).Substring(0, 4).Trim() + "_";

            UpdateUIControl(form, namePrefix, GetLangResx(), language);
            for (int iCtrl = form.Controls.Count - 1; iCtrl >= 0; iCtrl--)
            {
                UpdateUIControl(form.Controls[iCtrl], namePrefix, GetLangResx(), language);
            }
        }

        /// <summary>
        /// Static variant that needs no window instance; the Load handler uses it with the window's
        /// own resources and language.
        /// </summary>
        public static void UpdateUI(Form form, ResourceManager langResx, CultureInfo language)
        {
            string namePrefix = form.Name.ToLower().Replace("window", "").Replace("box", "").PadRight(4).Substring(0, 4).Trim() + "_";

            UpdateUIControl(form, namePrefix, langResx, language);
            for (int iCtrl = form.Controls.Count - 1; iCtrl >= 0; iCtrl--)
            {
                UpdateUIControl(form.Controls[iCtrl], namePrefix, langResx, language);
            }
        }

        /// <summary>
        /// Translates a grid context menu using the prefix of the adapter's parameter window, so
        /// menu keys share that window's prefix.
        /// </summary>
        public void UpdateUI(CtxtMnuPointsGridAdapter obj, WildcardType wildcard)
        {
            Output.WriteInfo(_debug, "translate UI, ContextMenuStrip = " + obj.Name
                            + ", language = " + GetLanguage()
                            + ", wildcard = " + wildcard.ToString());
            UpdateUI(obj.GetParamWindow(), obj.GetTemplate().GetContextMnu(), wildcard);
        }

        public void UpdateUI(CtxtMnuGridAdapter obj, WildcardType wildcard)
        {
            Output.WriteInfo(_debug, "translate UI, ContextMenuStrip = " + obj.Name
                            + ", language = " + GetLanguage()
                            + ", wildcard = " + wildcard.ToString());
            UpdateUI(obj.GetParamWindow(), obj.GetTemplate().GetContextMnu(), wildcard);
        }

        /// <summary>
        /// Only the menu is walked; the form supplies nothing but the key prefix.
        /// </summary>
        private void UpdateUI(Form form, ContextMenuStrip ctxt, WildcardType wildcard)
        {
            string namePrefix = form.Name.ToLower().Replace("window", "").Replace("box", "").PadRight(4).Substring(0, 4).Trim() + "_";

            UpdateUIControl(ctxt, namePrefix, GetLangResx(), GetLanguage(), wildcard);
        }

        /// <summary>
        /// Retranslates a single combo box, whose items are looked up as name plus item index.
        /// </summary>
        public void UpdateUI(Form form, ComboBox cbo)
        {
            Output.WriteInfo(_debug, "translate UI, form = " + form.Name + ", cbo = " + cbo.Name
                                        + ", language = " + GetLanguage());
            string namePrefix = form.Name.ToLower().Replace("window", "").Replace("box", "").PadRight(4).Substring(0, 4).Trim() + "_";

            UpdateUIControl(cbo, namePrefix, GetLangResx(), GetLanguage());
        }

        /// <summary>
        /// The key is used exactly as given, with no form prefix; callers pass full keys such as
        /// "main_btnSavedEdit". The module resources are tried first, then the base resources. A
        /// null or empty result becomes the text "UNDEFINED", and trailing whitespace is trimmed
        /// off.
        /// </summary>
        public static string TranslateTextUI(MainWindowBase _form, string paraName)
        {
            ResourceManager transResx_module = _form.GetLangResx();
            ResourceManager transResx_base = _form.GetLangResx(true);

            string transText = (transResx_module.GetString(paraName, _form.GetLanguage()) != null) ? transResx_module.GetString(paraName, _form.GetLanguage()) : transResx_base.GetString(paraName, _form.GetLanguage());
            if ((transText == null) || (transText.Length == 0))
            {
                return TranslationState.UNDEFINED.ToString();
            }
            else
            {
                return transText.TrimEnd();
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// The key is namePrefix + control name, for example "main_" + "grpCalc". When langResx is
        /// the shared base set, only that set is searched; otherwise the module set is searched
        /// first and the base set is the fallback. The result is never null: a missing or
        /// whitespace-only entry comes back as "UNDEFINED", which then appears in the UI.
        /// </summary>
        private static string TranslateString(string nameParentCtrl, string namePrefix, ResourceManager langResx,
            CultureInfo language)
        {


            string transText;
            if (langResx.BaseName == _langResx.BaseName)
            {
                transText = _langResx.GetString(namePrefix + nameParentCtrl, language);
            }
            else
            {
                transText = (langResx.GetString(namePrefix + nameParentCtrl, language) != null)
                                ? langResx.GetString(namePrefix + nameParentCtrl, language)
                                : _langResx.GetString(namePrefix + nameParentCtrl, language);
            }
            if ((transText == null) || (transText.Trim().Length == 0))
            {
                return TranslationState.UNDEFINED.ToString();
            }
            else if (transText.Trim().Length > 0)
            {
                return transText.TrimEnd();
            }
            else
            {
                throw new WindowException("Invalid setting \"" + namePrefix + nameParentCtrl + "\"" +
                                          " in resource file \"" + langResx.BaseName + "\"");
            }
        }

        /// <summary>
        /// Plain controls carry no wildcard, so this overload passes WildcardType.Undefined.
        /// </summary>
        private static void UpdateUIControl(object parentCtrl, string namePrefix, ResourceManager langResx, CultureInfo language)
        {
            UpdateUIControl(parentCtrl, namePrefix, langResx, language, WildcardType.Undefined);
        }

        /// <summary>
        /// Dispatches on the exact runtime type (GetType() ==), so a subclass of Panel, ListView
        /// and so on does not match its base type's branch. Container branches recurse over
        /// children from the last index to the first before, or instead of, setting their own text.
        /// Only the ContextMenuStrip and ToolStripMenuItem branches pass the wildcard down; every
        /// other recursive call resets it to Undefined.
        /// </summary>
        private static void UpdateUIControl(object parentCtrl, string namePrefix, ResourceManager langResx, CultureInfo language, WildcardType wildcard)
        {
            if (parentCtrl.GetType() == typeof(MenuStrip))
            {
                for (int iChld = ((MenuStrip)parentCtrl).Items.Count - 1; iChld >= 0; iChld--)
                {
                    // Menu strip items are translated without a wildcard, so "{NAME} " is stripped
                    // from their texts.
                    UpdateUIControl(((MenuStrip)parentCtrl).Items[iChld], namePrefix, langResx, language);
                }
                if (((Control)parentCtrl).Name != "")
                {
                    ((Control)parentCtrl).Text = TranslateString(((Control)parentCtrl).Name, namePrefix, langResx, language);
                }
            }
            else if (parentCtrl.GetType() == typeof(ContextMenuStrip))
            {
                // Separators have no text to translate and are skipped here, so they never reach
                // the final fallback branch.
                for (int iChld = ((ContextMenuStrip)parentCtrl).Items.Count - 1; iChld >= 0; iChld--)
                {
                    if (((ContextMenuStrip)parentCtrl).Items[iChld].GetType() != typeof(ToolStripSeparator))
                    {
                        UpdateUIControl(((ContextMenuStrip)parentCtrl).Items[iChld], namePrefix, langResx, language, wildcard);
                    }
                }
                if (((Control)parentCtrl).Name != "")
                {
                    ((Control)parentCtrl).Text = TranslateString(((Control)parentCtrl).Name, namePrefix, langResx, language);
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripDropDownButton))
            {
                // Drop-down buttons also copy their caption into the tooltip, with "&" mnemonic
                // markers removed; "&Open" gives the tooltip "Open".
                for (int iChld = ((ToolStripDropDownButton)parentCtrl).DropDownItems.Count - 1; iChld >= 0; iChld--)
                {
                    UpdateUIControl(((ToolStripDropDownButton)parentCtrl).DropDownItems[iChld], namePrefix, langResx, language);
                }
                if (((ToolStripDropDownButton)parentCtrl).Name != "")
                {
                    ((ToolStripDropDownButton)parentCtrl).Text = TranslateString(((ToolStripDropDownButton)parentCtrl).Name, namePrefix, langResx, language);
                    ((ToolStripDropDownButton)parentCtrl).ToolTipText = ((ToolStripDropDownButton)parentCtrl).Text.Replace("&", "");
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripDropDownItem))
            {
                if (((ToolStripDropDownItem)parentCtrl).Name != "")
                {
                    ((ToolStripDropDownItem)parentCtrl).Text = TranslateString(((ToolStripDropDownItem)parentCtrl).Name, namePrefix, langResx, language);
                    ((ToolStripDropDownItem)parentCtrl).ToolTipText = ((ToolStripDropDownItem)parentCtrl).Text.Replace("&", "");
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripMenuItem))
            {
                // Sub-items are handled first, with the same wildcard, so nested context menu
                // entries get the same substitution.
                for (int iChld = ((ToolStripMenuItem)parentCtrl).DropDownItems.Count - 1; iChld >= 0; iChld--)
                {
                    UpdateUIControl(((ToolStripMenuItem)parentCtrl).DropDownItems[iChld], namePrefix, langResx, language, wildcard);
                }
                if (((ToolStripMenuItem)parentCtrl).Name != "")
                {
                    ToolStripMenuItem parent = (ToolStripMenuItem)parentCtrl;

                    string transText;
                    // With a wildcard, "{NAME}" in the translated text is replaced by a second
                    // lookup whose key is prefix + "ctxtMnuWildcard" + "Points", "Measures" or
                    // "Elements". Example: CtxtMnu_Point with prefix "main_" looks up
                    // "main_ctxtMnuWildcardPoints".
                    if (wildcard != WildcardType.Undefined)
                    {
                        string srch = TranslateString(((ToolStripMenuItem)parentCtrl).Name, namePrefix, langResx, language);
                        string srchFor = "{NAME}";
                        string replWith;
                        switch (wildcard)
                        {
                            case WildcardType.CtxtMnu_Other:
                                replWith = TranslateString("Elements", namePrefix + "ctxtMnuWildcard",
                                                            langResx, language);
                                break;
                            case WildcardType.CtxtMnu_Measure:
                                replWith = TranslateString("Measures", namePrefix + "ctxtMnuWildcard",
                                                           langResx, language);
                                break;
                            case WildcardType.CtxtMnu_Point:
                                replWith = TranslateString("Points", namePrefix + "ctxtMnuWildcard",
                                                           langResx, language);
                                break;
                            default:
                                replWith = "{UNDEF}";
                                break;
                        }
                        transText = srch.Replace(srchFor, replWith);
                    }
                    else
                    {
                        // Without a wildcard, "{NAME} " including its trailing space is removed,
                        // so "Select {NAME} all" becomes "Select all".
                        transText = TranslateString(((ToolStripMenuItem)parentCtrl).Name, namePrefix, langResx, language).
                            Replace("{NAME} ", "");
                    }
                    parent.Text = transText;

                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripPanel))
            {
                for (int iChld = ((ToolStripPanel)parentCtrl).Controls.Count - 1; iChld >= 0; iChld--)
                {
                    UpdateUIControl(((ToolStripPanel)parentCtrl).Controls[iChld], namePrefix, langResx, language);
                }
                if (((ToolStripPanel)parentCtrl).Name != "")
                {
                    ((ToolStripPanel)parentCtrl).Text = TranslateString(((ToolStripPanel)parentCtrl).Name, namePrefix, langResx, language);
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStrip))
            {
                // Only buttons, drop-down buttons and combo boxes on a tool strip are translated;
                // separators and any other item types keep their text.
                for (int iChld = ((ToolStrip)parentCtrl).Items.Count - 1; iChld >= 0; iChld--)
                {
                    if (((ToolStrip)parentCtrl).Items[iChld].GetType() == typeof(ToolStripButton))
                    {
                        UpdateUIControl(((ToolStrip)parentCtrl).Items[iChld], namePrefix, langResx, language);
                    }
                    else if (((ToolStrip)parentCtrl).Items[iChld].GetType() == typeof(ToolStripDropDownButton))
                    {
                        UpdateUIControl(((ToolStrip)parentCtrl).Items[iChld], namePrefix, langResx, language);
                    }
                    else if (((ToolStrip)parentCtrl).Items[iChld].GetType() == typeof(ToolStripComboBox))
                    {
                        UpdateUIControl(((ToolStrip)parentCtrl).Items[iChld], namePrefix, langResx, language);
                    }
                }
                if (((ToolStrip)parentCtrl).Name != "")
                {
                    ((ToolStrip)parentCtrl).Text = TranslateString(((ToolStrip)parentCtrl).Name, namePrefix, langResx, language);
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripButton))
            {
                if (((ToolStripButton)parentCtrl).Name != "")
                {
                    ((ToolStripButton)parentCtrl).Text = TranslateString(((ToolStripButton)parentCtrl).Name, namePrefix, langResx, language);
                    ((ToolStripButton)parentCtrl).ToolTipText = ((ToolStripButton)parentCtrl).Text.Replace("&", "");
                }
            }
            else if (parentCtrl.GetType() == typeof(ToolStripComboBox))
            {
                // A tool strip combo box gets only a translated tooltip; its items are left
                // unchanged.
                if (((ToolStripComboBox)parentCtrl).Name != "")
                {
                    ((ToolStripComboBox)parentCtrl).ToolTipText = TranslateString(((ToolStripComboBox)parentCtrl).Name, namePrefix, langResx, language);
                }
            }
            else if (parentCtrl.GetType() == typeof(TabControl))
            {
                // Only the pages are translated; the tab control's own Text is not set.
                for (int iChld = ((TabControl)parentCtrl).TabPages.Count - 1; iChld >= 0; iChld--)
                {
                    UpdateUIControl(((TabControl)parentCtrl).TabPages[iChld], namePrefix, langResx, language);
                }
            }
            else if ((parentCtrl.GetType() == typeof(TabPage)) || (parentCtrl.GetType() == typeof(GroupBox)))
            {
                // Children are translated first, then the group or page caption under its own
                // name.
                for (int iChld = ((Control)parentCtrl).Controls.Count - 1; iChld >= 0; iChld--)
                {
                    UpdateUIControl(((Control)parentCtrl).Controls[iChld], namePrefix, langResx, language);
                }
                if ((((Control)parentCtrl).Name != null))
                {
                    ((Control)parentCtrl).Text = TranslateString(((Control)parentCtrl).Name, namePrefix, langResx, language);
                }
            }
            else if (parentCtrl.GetType() == typeof(Panel))
            {
                // A panel only passes translation on to its children; its own Text is not set.
                for (int iChld = ((Panel)parentCtrl).Controls.Count - 1; iChld >= 0; iChld--)
                {
                    UpdateUIControl(((Panel)parentCtrl).Controls[iChld], namePrefix, langResx, language);
                }
            }
            else if (parentCtrl.GetType() == typeof(ListBox))
            {
                // Each item is replaced by the entry for the control name plus the item index. A
                // list box "lstUnits" with prefix "main_" reads "main_lstUnits0", "main_lstUnits1"
                // and so on, and a missing key turns that item into "UNDEFINED".
                for (int iChld = ((ListBox)parentCtrl).Items.Count - 1; iChld >= 0; iChld--)
                {
                    if (((Control)parentCtrl).Name != "")
                    {
                        string transText = TranslateString(((Control)parentCtrl).Name + iChld.ToString(), namePrefix, langResx, language);

                        if ((transText != null))
                        {
                            ((ListBox)parentCtrl).Items[iChld] = transText;
                        }
                    }
                }
            }
            else if (parentCtrl.GetType() == typeof(ComboBox))
            {
                // Same scheme as list boxes: a combo box with three items reads keys ending in 2,
                // 1 and 0, in that order.
                for (int iChld = ((ComboBox)parentCtrl).Items.Count - 1; iChld >= 0; iChld--)
                {
                    if (((Control)parentCtrl).Name != "")
                    {
                        string transText = TranslateString(((Control)parentCtrl).Name + iChld.ToString(), namePrefix, langResx, language);

                        if ((transText != null))
                        {
                            ((ComboBox)parentCtrl).Items[iChld] = transText;
                        }
                    }
                }
            }
            else if (parentCtrl.GetType() == typeof(ListView))
            {
                // Column captions are translated, then the list's own context menu; the list
                // view's own text is not set.
                for (int iChld = ((ListView)parentCtrl).Columns.Count - 1; iChld >= 0; iChld--)
                {
                    UpdateUIControl(((ListView)parentCtrl).Columns[iChld], namePrefix, langResx, language);
                }
                if (((Control)parentCtrl).ContextMenuStrip != null)
                {
                    UpdateUIControl(((Control)parentCtrl).ContextMenuStrip, namePrefix, langResx, language);
                }
            }
            else if (parentCtrl.GetType() == typeof(ColumnHeader))
            {
                // Column headers are looked up by Tag rather than Name; the designer sets each Tag
                // to the column's name, for example "colFileName", which gives "main_colFileName".
                if (((ColumnHeader)parentCtrl).Tag != null)
                {
                    string transText = TranslateString(((ColumnHeader)parentCtrl).Tag.ToString(),
                                                        namePrefix, langResx, language);
                    if (transText != null)
                    {
                        ((ColumnHeader)parentCtrl).Text = transText;
                    }
                }
            }
            else if ((parentCtrl.GetType() != typeof(TextBox)) &&             // Skip textbox-controls
                    (parentCtrl.GetType() != typeof(ToolStripSeparator)))   // Skip Separators
            {
                if ((((Control)parentCtrl).Name != "") && (((Control)parentCtrl).Text.Trim().Length > 0))
                {
                    string transText = TranslateString(((Control)parentCtrl).Name,
                                                        namePrefix, langResx, language);
                    if (transText != null)
                    {
                        ((Control)parentCtrl).Text = transText;
                    }
                }
                if (((Control)parentCtrl).ContextMenuStrip != null)
                {
                    UpdateUIControl(((Control)parentCtrl).ContextMenuStrip, namePrefix, langResx, language);
                }
            }
        }

        #endregion

        #region Rountines for Windows Forms Designer kompability

        /// <summary>
        /// sender is this form. Running a bare MainWindowBase under a debugger shows a warning and
        /// exits; otherwise the whole form is translated with the module resources and the current
        /// language.
        /// </summary>
        public virtual void MainWindowBase_Load(Object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(MainWindowBase) && Debugger.IsAttached)
            { // Show warning for debuging only
                TransformerWarning.ShowMessageBoxUndefinedEventController(this, GetCurrentMethod());
                Application.Exit();
            }
            else
            {
                Output.WriteInfo(_debug, "translate UI, language = " + GetLanguage());
                UpdateUI(this, GetLangResx(), GetLanguage());
            }
        }

        /// <summary>
        /// Derived windows override this to handle closing; the base version only warns.
        /// </summary>
        public virtual void MainWindowBase_FormClosing(Object sender, FormClosingEventArgs e)
        {
            TransformerWarning.ShowMessageBoxUndefinedEventController(this, GetCurrentMethod());
        }

        /// <summary>
        /// Control.ModifierKeys must equal Ctrl alone, so Ctrl+Shift combinations are ignored.
        /// Ctrl+A or Ctrl+numpad-plus checks every file, and Ctrl+numpad-minus unchecks them all.
        /// Handled is set so the list view does not also process the key.
        /// </summary>
        public virtual void lvFiles_KeyDown(Object sender, KeyEventArgs e)
        {
            bool isCtrl = ((Keys.Control == Control.ModifierKeys) || (Keys.ControlKey == Control.ModifierKeys));
            if ((e.KeyCode == Keys.A || e.KeyCode == Keys.Add) && isCtrl)
            {
                for (int i = 0; i < lvFiles.Items.Count; i++)
                {
                    lvFiles.Items[i].Checked = true;
                }
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Subtract && isCtrl)
            {
                for (int i = 0; i < lvFiles.Items.Count; i++)
                {
                    lvFiles.Items[i].Checked = false;
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Toggles the file group between full height and a 16-pixel header, giving the freed space
        /// to grpCalc. With the designer values (grpCalc top 32, height 268; grpFiles height 152),
        /// collapsing stores 152 in grpFiles.Tag, grows grpCalc to 404 and moves grpFiles to
        /// 32+404+8 = 444. Expanding restores 152 from Tag and shrinks grpCalc by 136. Expanding
        /// reads the height that an earlier collapse stored in Tag. The minimum height becomes 500
        /// plus the current file-group height.
        /// </summary>
        public virtual void picBtnFiles_Click(Object sender, EventArgs e)
        {
            // The toggle images are loaded by name from the project's Properties resources, not
            // from the language resources.
            ResourceManager resx = new ResourceManager(_pathResources, System.Reflection.Assembly.GetExecutingAssembly());
            Size dlgSize = this.Size;
            if (IsFilesListVisible())
            {
                Bitmap btn = (Bitmap)resx.GetObject("btnPlus2");
                picBtnFiles.Image = btn;

                grpFiles.Tag = grpFiles.Height;
                grpCalc.Height += grpFiles.Height - 16;
                grpFiles.Top += grpFiles.Height - 16;
                grpFiles.Top = grpCalc.Top + grpCalc.Height + 8;
                grpFiles.Height = 16;
            }
            else
            {
                Bitmap btn = (Bitmap)resx.GetObject("btnMinus2");
                picBtnFiles.Image = btn;

                grpFiles.Height = (int)grpFiles.Tag;
                grpFiles.Top -= grpFiles.Height - 16;
                grpCalc.Height -= grpFiles.Height - 16;
                // Puts the window back to the size it had before the click after the group heights
                // change.
                this.Size = new Size(dlgSize.Width, dlgSize.Height);
            }
            MinimumSize = new Size(600, 500 + grpFiles.Height);
        }

        public virtual void tsFavAdd_Click(Object sender, EventArgs e)
        {
            TransformerWarning.ShowMessageBoxUndefinedAction(this, GetCurrentMethod());
        }

        /// <summary>
        /// The entry leaves the combo box only if the transformer reports that it removed the
        /// favourite, and the delete button stays enabled only while favourites remain.
        /// </summary>
        public virtual void tsFavDel_Click(Object sender, EventArgs e)
        {
            if (GetTransformer() == null)
            {
                throw new WindowException(this, "Return value of GetTransformer in method " +
                    "MainWindowBase.tsFavDel_Click is null");
            }
            if (tsFavList.SelectedItem != null && GetTransformer().RemoveFavorite(tsFavList.SelectedItem.ToString()))
            {
                tsFavList.Items.Remove(tsFavList.SelectedItem);
            }
            tsFavDel.Enabled = tsFavList.Items.Count > 0;
        }

        public virtual void tsDefault_Click(Object sender, EventArgs e)
        {
            TransformerWarning.ShowMessageBoxUndefinedAction(this, GetCurrentMethod());
        }

        public virtual void tsFactoryDefault_Click(Object sender, EventArgs e)
        {
            TransformerWarning.ShowMessageBoxUndefinedAction(this, GetCurrentMethod());
        }

        public virtual void tsPlay_Click(Object sender, EventArgs e)
        {
            TransformerWarning.ShowMessageBoxUndefinedAction(this, GetCurrentMethod());
        }

        public virtual void tsFavList_SelectedIndexChanged(Object sender, EventArgs e)
        {
            TransformerWarning.ShowMessageBoxUndefinedAction(this, GetCurrentMethod());
        }

        /// <summary>
        /// Toggles all files to the opposite of the first item's state: if the first is checked,
        /// all become unchecked; otherwise all become checked. An empty list is left as is.
        /// </summary>
        public virtual void mnuFilesSelectAll_Click(Object sender, EventArgs e)
        {
            if (lvFiles.Items.Count > 0)
            {
                bool curState = !lvFiles.Items[0].Checked;
                for (int i = 0; i < lvFiles.Items.Count; i++)
                {
                    lvFiles.Items[i].Checked = curState;
                }
            }
        }

        /// <summary>
        /// Setting DialogResult on a form shown modally closes it; Retry tells the caller to offer
        /// file selection. A form with a parent is hidden explicitly.
        /// </summary>
        public virtual void mnuFilesAdd_Click(Object sender, EventArgs e)
        {
            DialogResult = DialogResult.Retry;
            if (Parent != null)
            {
                Hide();
            }
        }

        public virtual void btnOk_Click(Object sender, EventArgs e)
        {
            TransformerWarning.ShowMessageBoxUndefinedAction(this, GetCurrentMethod());
        }

        public virtual void btnExport_Click(Object sender, EventArgs e)
        {
            TransformerWarning.ShowMessageBoxUndefinedAction(this, GetCurrentMethod());
        }

        public virtual void radTemp_CheckedChanged(Object sender, EventArgs e)
        {
            TransformerWarning.ShowMessageBoxUndefinedAction(this, GetCurrentMethod());
        }

        /// <summary>
        /// Copy, edit, delete and export are available only in saved mode with a selected row. A
        /// selected row whose text ends with "¤" switches the edit button to the read-only caption
        /// and a plain card image. The keys include the "main_" prefix because TranslateTextUI adds
        /// none.
        /// </summary>
        public virtual void lvSaved_SelectedIndexChanged(Object sender, EventArgs e)
        {
            btnSavedCopy.Enabled = ((radSaved.Checked)
                                    && (lvSaved.SelectedIndices.Count > 0));
            btnSavedEdit.Enabled = ((radSaved.Checked)
                                    && (lvSaved.SelectedIndices.Count > 0));
            btnExport.Visible = ((radSaved.Checked)
                                    && (lvSaved.SelectedIndices.Count > 0));
            if (!btnSavedEdit.Enabled
                    || (lvSaved.SelectedIndices.Count == 0)
                    || !lvSaved.SelectedItems[0].Text.EndsWith("¤"))
            {
                btnSavedEdit.Text = TranslateTextUI(this, "main_btnSavedEdit");
                btnSavedEdit.Image = Properties.Resources.card_edit;
            }
            else
            {
                btnSavedEdit.Text = TranslateTextUI(this, "main_btnSavedEditReadonly");
                btnSavedEdit.Image = Properties.Resources.card;
            }
            btnSavedDel.Enabled = ((radSaved.Checked)
                                    && (lvSaved.SelectedIndices.Count > 0));
        }

        public virtual void btnTempEdit_Click(Object sender, EventArgs e)
        {
            TransformerWarning.ShowMessageBoxUndefinedAction(this, GetCurrentMethod());
        }

        public virtual void btnTempSave_Click(Object sender, EventArgs e)
        {
            TransformerWarning.ShowMessageBoxUndefinedAction(this, GetCurrentMethod());
        }

        public virtual void btnSavedAdd_Click(Object sender, EventArgs e)
        {
            TransformerWarning.ShowMessageBoxUndefinedAction(this, GetCurrentMethod());
        }

        public virtual void btnSavedCopy_Click(Object sender, EventArgs e)
        {
            TransformerWarning.ShowMessageBoxUndefinedAction(this, GetCurrentMethod());
        }

        public virtual void btnSavedEdit_Click(Object sender, EventArgs e)
        {
            TransformerWarning.ShowMessageBoxUndefinedAction(this, GetCurrentMethod());
        }

        public virtual void btnSavedDel_Click(Object sender, EventArgs e)
        {
            TransformerWarning.ShowMessageBoxUndefinedAction(this, GetCurrentMethod());
        }

        public virtual void chkOption1_Click(Object sender, EventArgs e)
        {
            TransformerWarning.ShowMessageBoxUndefinedAction(this, GetCurrentMethod());
        }

        public virtual void chkOption2_Click(Object sender, EventArgs e)
        {
            TransformerWarning.ShowMessageBoxUndefinedAction(this, GetCurrentMethod());
        }

        /// <summary>
        /// Marks key-up on the bottom and group buttons as handled and suppresses it, so the key is
        /// not processed further.
        /// </summary>
        public virtual void MainWindowBase_btn_KeyUp(Object sender, KeyEventArgs e)
        {
            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Rebuilds the combo box from the transformer's favourite names; tsFavList is sorted, so
        /// names appear alphabetically. A null array leaves the list empty. tsFavDel.Enabled is not
        /// updated here.
        /// </summary>
        public virtual void UpdateFavoritesList()
        {
            tsFavList.Items.Clear();
            Favorite[] favs = GetTransformer().GetFavorites();
            if (favs != null)
            {
                foreach (Favorite fav in favs)
                {
                    tsFavList.Items.Add(fav.Name);
                }
            }
        }

        /// <summary>
        /// Returns the Name of each checked row, not its displayed Text, in CheckedIndices order;
        /// with nothing checked the array is empty.
        /// </summary>
        public virtual string[] GetSelectedFiles()
        {
            List<string> selFiles = new List<string>();
            foreach (int selIdx in lvFiles.CheckedIndices)
            {
                selFiles.Add(lvFiles.Items[selIdx].Name);
            }
            return selFiles.ToArray();
        }

        /// <summary>
        /// The collapsed file group is exactly 16 pixels high, so any greater height counts as
        /// visible.
        /// </summary>
        public virtual bool IsFilesListVisible()
        {
            return (grpFiles.Height > 16);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Frame 1 is the method that called this one, so the warnings can name the handler that
        /// has not been overridden.
        /// </summary>
        private static string GetCurrentMethod()
        {
            var st = new StackTrace();
            var sf = st.GetFrame(1);

            return $"{sf.GetMethod().Name}";
        }

        #endregion

        #region Public Enumerations

        /// <summary>
        /// Lists the purposes a form input check can run for: execution or adding a favourite.
        /// </summary>
        public enum CheckFormInputsType
        {
            Execution,
            AddFavorite
        }

        /// <summary>
        /// Status codes for processed objects: OK is 0, Ignored is -998 and Error is -999.
        /// </summary>
        public enum ObjectState
        {
            OK = 0,
            Ignored = -998,
            Error = -999
        }

        /// <summary>
        /// TranslationState.UNDEFINED.ToString() yields "UNDEFINED", the text shown for missing
        /// translations.
        /// </summary>
        public enum TranslationState
        {
            OK = 0,
            UNDEFINED = -998,
            Error = -999
        }

        /// <summary>
        /// Undefined (-1) disables "{NAME}" substitution; the other three values select which
        /// wildcard word replaces it.
        /// </summary>
        public enum WildcardType
        {
            Undefined = -1,
            CtxtMnu_Point,
            CtxtMnu_Measure,
            CtxtMnu_Other
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Releases designer components, including the files context menu created with this
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. lvFiles and lvSaved column Tags hold translation keys; grpFiles text
        /// has leading spaces so picBtnFiles at (8,-2) sits over the header. tsPlay is wired to
        /// MouseUp rather than Click. Only radTemp's CheckedChanged is wired, which also fires when
        /// checking radSaved unchecks it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panBottom = new System.Windows.Forms.Panel();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tsStandard = new System.Windows.Forms.ToolStrip();
            this.tsDefault = new System.Windows.Forms.ToolStripButton();
            this.tsFactoryDefault = new System.Windows.Forms.ToolStripButton();
            this.tsSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsFavAdd = new System.Windows.Forms.ToolStripButton();
            this.tsFavList = new System.Windows.Forms.ToolStripComboBox();
            this.tsFavDel = new System.Windows.Forms.ToolStripButton();
            this.tsSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.tsPlay = new System.Windows.Forms.ToolStripButton();
            this.grpCalc = new System.Windows.Forms.GroupBox();
            this.chkOption4 = new System.Windows.Forms.CheckBox();
            this.chkOption3 = new System.Windows.Forms.CheckBox();
            this.chkOption1 = new System.Windows.Forms.CheckBox();
            this.chkOption2 = new System.Windows.Forms.CheckBox();
            this.btnTempSave = new System.Windows.Forms.Button();
            this.btnTempEdit = new System.Windows.Forms.Button();
            this.radTemp = new System.Windows.Forms.RadioButton();
            this.radSaved = new System.Windows.Forms.RadioButton();
            this.btnSavedDel = new System.Windows.Forms.Button();
            this.btnSavedCopy = new System.Windows.Forms.Button();
            this.btnSavedAdd = new System.Windows.Forms.Button();
            this.lvSaved = new System.Windows.Forms.ListView();
            this.colSetName = new System.Windows.Forms.ColumnHeader();
            this.colSetAdjType = new System.Windows.Forms.ColumnHeader();
            this.colSetInpFile = new System.Windows.Forms.ColumnHeader();
            this.colSetCtrlPts = new System.Windows.Forms.ColumnHeader();
            this.btnSavedEdit = new System.Windows.Forms.Button();
            this.grpFiles = new System.Windows.Forms.GroupBox();
            this.picBtnFiles = new System.Windows.Forms.PictureBox();
            this.lvFiles = new System.Windows.Forms.ListView();
            this.colFileName = new System.Windows.Forms.ColumnHeader();
            this.colFileFolder = new System.Windows.Forms.ColumnHeader();
            this.mnuFiles = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuFilesSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilesSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFilesAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.panBottom.SuspendLayout();
            this.tsStandard.SuspendLayout();
            this.grpCalc.SuspendLayout();
            this.grpFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBtnFiles)).BeginInit();
            this.mnuFiles.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panBottom.Controls.Add(this.btnExport);
            this.panBottom.Controls.Add(this.btnCancel);
            this.panBottom.Controls.Add(this.btnOk);
            this.panBottom.Location = new System.Drawing.Point(0, 463);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(689, 39);
            this.panBottom.TabIndex = 33;
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExport.Location = new System.Drawing.Point(8, 8);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(80, 23);
            this.btnExport.TabIndex = 31;
            this.btnExport.Text = "Export...";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Visible = false;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            this.btnExport.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainWindowBase_btn_KeyUp);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(600, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 33;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(512, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 32;
            this.btnOk.Text = "Execute";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnOk.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainWindowBase_btn_KeyUp);
            // 
            // tsStandard
            // 
            this.tsStandard.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsDefault,
            this.tsFactoryDefault,
            this.tsSep1,
            this.tsFavAdd,
            this.tsFavList,
            this.tsFavDel,
            this.tsSep0,
            this.tsPlay});
            this.tsStandard.Location = new System.Drawing.Point(0, 0);
            this.tsStandard.Name = "tsStandard";
            this.tsStandard.Size = new System.Drawing.Size(689, 25);
            this.tsStandard.TabIndex = 34;
            // 
            // tsDefault
            // 
            this.tsDefault.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsDefault.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.doc_bookmark;
            this.tsDefault.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsDefault.Name = "tsDefault";
            this.tsDefault.Size = new System.Drawing.Size(23, 22);
            this.tsDefault.Text = "toolStripButton1";
            this.tsDefault.Click += new System.EventHandler(this.tsDefault_Click);
            // 
            // tsFactoryDefault
            // 
            this.tsFactoryDefault.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFactoryDefault.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.bookmark_remove;
            this.tsFactoryDefault.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFactoryDefault.Name = "tsFactoryDefault";
            this.tsFactoryDefault.Size = new System.Drawing.Size(23, 22);
            this.tsFactoryDefault.Text = "tsFactoryDefault";
            this.tsFactoryDefault.Click += new System.EventHandler(this.tsFactoryDefault_Click);
            // 
            // tsSep1
            // 
            this.tsSep1.Name = "tsSep1";
            this.tsSep1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsFavAdd
            // 
            this.tsFavAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFavAdd.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.star_add;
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
            this.tsFavDel.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.star_remove;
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
            this.tsPlay.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.control_play;
            this.tsPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsPlay.Name = "tsPlay";
            this.tsPlay.Size = new System.Drawing.Size(23, 22);
            this.tsPlay.Text = "toolStripButton2";
            this.tsPlay.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tsPlay_Click);
            // 
            // grpCalc
            // 
            this.grpCalc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCalc.Controls.Add(this.chkOption4);
            this.grpCalc.Controls.Add(this.chkOption3);
            this.grpCalc.Controls.Add(this.chkOption1);
            this.grpCalc.Controls.Add(this.chkOption2);
            this.grpCalc.Controls.Add(this.btnTempSave);
            this.grpCalc.Controls.Add(this.btnTempEdit);
            this.grpCalc.Controls.Add(this.radTemp);
            this.grpCalc.Controls.Add(this.radSaved);
            this.grpCalc.Controls.Add(this.btnSavedDel);
            this.grpCalc.Controls.Add(this.btnSavedCopy);
            this.grpCalc.Controls.Add(this.btnSavedAdd);
            this.grpCalc.Controls.Add(this.lvSaved);
            this.grpCalc.Controls.Add(this.btnSavedEdit);
            this.grpCalc.Location = new System.Drawing.Point(8, 32);
            this.grpCalc.Name = "grpCalc";
            this.grpCalc.Size = new System.Drawing.Size(672, 268);
            this.grpCalc.TabIndex = 35;
            this.grpCalc.TabStop = false;
            this.grpCalc.Text = "Calculation settings";
            // 
            // chkOption4
            // 
            this.chkOption4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkOption4.AutoSize = true;
            this.chkOption4.Location = new System.Drawing.Point(336, 235);
            this.chkOption4.Name = "chkOption4";
            this.chkOption4.Size = new System.Drawing.Size(73, 17);
            this.chkOption4.TabIndex = 52;
            this.chkOption4.Text = "Option #4";
            this.chkOption4.UseVisualStyleBackColor = true;
            this.chkOption4.Visible = false;
            // 
            // chkOption3
            // 
            this.chkOption3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkOption3.AutoSize = true;
            this.chkOption3.Location = new System.Drawing.Point(336, 211);
            this.chkOption3.Name = "chkOption3";
            this.chkOption3.Size = new System.Drawing.Size(73, 17);
            this.chkOption3.TabIndex = 51;
            this.chkOption3.Text = "Option #3";
            this.chkOption3.UseVisualStyleBackColor = true;
            this.chkOption3.Visible = false;
            // 
            // chkOption1
            // 
            this.chkOption1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkOption1.AutoSize = true;
            this.chkOption1.Location = new System.Drawing.Point(16, 211);
            this.chkOption1.Name = "chkOption1";
            this.chkOption1.Size = new System.Drawing.Size(73, 17);
            this.chkOption1.TabIndex = 49;
            this.chkOption1.Text = "Option #1";
            this.chkOption1.UseVisualStyleBackColor = true;
            this.chkOption1.Visible = false;
            this.chkOption1.Click += new System.EventHandler(this.chkOption1_Click);
            // 
            // chkOption2
            // 
            this.chkOption2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkOption2.AutoSize = true;
            this.chkOption2.Location = new System.Drawing.Point(16, 235);
            this.chkOption2.Name = "chkOption2";
            this.chkOption2.Size = new System.Drawing.Size(73, 17);
            this.chkOption2.TabIndex = 50;
            this.chkOption2.Text = "Option #2";
            this.chkOption2.UseVisualStyleBackColor = true;
            this.chkOption2.Visible = false;
            this.chkOption2.Click += new System.EventHandler(this.chkOption2_Click);
            // 
            // btnTempSave
            // 
            this.btnTempSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTempSave.Enabled = false;
            this.btnTempSave.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.save_as;
            this.btnTempSave.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTempSave.Location = new System.Drawing.Point(552, 24);
            this.btnTempSave.Name = "btnTempSave";
            this.btnTempSave.Size = new System.Drawing.Size(96, 23);
            this.btnTempSave.TabIndex = 42;
            this.btnTempSave.Text = "Save as...";
            this.btnTempSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTempSave.UseVisualStyleBackColor = true;
            this.btnTempSave.Click += new System.EventHandler(this.btnTempSave_Click);
            this.btnTempSave.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainWindowBase_btn_KeyUp);
            // 
            // btnTempEdit
            // 
            this.btnTempEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.btnTempEdit.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.card_edit;
            this.btnTempEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTempEdit.Location = new System.Drawing.Point(352, 24);
            this.btnTempEdit.Name = "btnTempEdit";
            this.btnTempEdit.Size = new System.Drawing.Size(96, 23);
            this.btnTempEdit.TabIndex = 41;
            this.btnTempEdit.Text = "Define...";
            this.btnTempEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTempEdit.UseVisualStyleBackColor = true;
            this.btnTempEdit.Click += new System.EventHandler(this.btnTempEdit_Click);
            this.btnTempEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainWindowBase_btn_KeyUp);
            // 
            // radTemp
            // 
            this.radTemp.AutoSize = true;
            this.radTemp.Checked = true;
            this.radTemp.Location = new System.Drawing.Point(16, 24);
            this.radTemp.Name = "radTemp";
            this.radTemp.Size = new System.Drawing.Size(169, 17);
            this.radTemp.TabIndex = 40;
            this.radTemp.TabStop = true;
            this.radTemp.Text = "Custom adjustment (temporary)";
            this.radTemp.UseVisualStyleBackColor = true;
            this.radTemp.CheckedChanged += new System.EventHandler(this.radTemp_CheckedChanged);
            // 
            // radSaved
            // 
            this.radSaved.AutoSize = true;
            this.radSaved.Location = new System.Drawing.Point(16, 48);
            this.radSaved.Name = "radSaved";
            this.radSaved.Size = new System.Drawing.Size(167, 17);
            this.radSaved.TabIndex = 43;
            this.radSaved.Text = "Predefined/saved adjustment:";
            this.radSaved.UseVisualStyleBackColor = true;
            // 
            // btnSavedDel
            // 
            this.btnSavedDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSavedDel.Enabled = false;
            this.btnSavedDel.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.card_remove;
            this.btnSavedDel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSavedDel.Location = new System.Drawing.Point(552, 176);
            this.btnSavedDel.Name = "btnSavedDel";
            this.btnSavedDel.Size = new System.Drawing.Size(96, 23);
            this.btnSavedDel.TabIndex = 48;
            this.btnSavedDel.Text = "Delete";
            this.btnSavedDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSavedDel.UseVisualStyleBackColor = true;
            this.btnSavedDel.Click += new System.EventHandler(this.btnSavedDel_Click);
            this.btnSavedDel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainWindowBase_btn_KeyUp);
            // 
            // btnSavedCopy
            // 
            this.btnSavedCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSavedCopy.Enabled = false;
            this.btnSavedCopy.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.cards;
            this.btnSavedCopy.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSavedCopy.Location = new System.Drawing.Point(152, 176);
            this.btnSavedCopy.Name = "btnSavedCopy";
            this.btnSavedCopy.Size = new System.Drawing.Size(96, 23);
            this.btnSavedCopy.TabIndex = 46;
            this.btnSavedCopy.Text = "Copy...";
            this.btnSavedCopy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSavedCopy.UseVisualStyleBackColor = true;
            this.btnSavedCopy.Click += new System.EventHandler(this.btnSavedCopy_Click);
            this.btnSavedCopy.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainWindowBase_btn_KeyUp);
            // 
            // btnSavedAdd
            // 
            this.btnSavedAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSavedAdd.Enabled = false;
            this.btnSavedAdd.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.card_add;
            this.btnSavedAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSavedAdd.Location = new System.Drawing.Point(48, 176);
            this.btnSavedAdd.Name = "btnSavedAdd";
            this.btnSavedAdd.Size = new System.Drawing.Size(96, 23);
            this.btnSavedAdd.TabIndex = 45;
            this.btnSavedAdd.Text = "Add...";
            this.btnSavedAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSavedAdd.UseVisualStyleBackColor = true;
            this.btnSavedAdd.Click += new System.EventHandler(this.btnSavedAdd_Click);
            this.btnSavedAdd.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainWindowBase_btn_KeyUp);
            // 
            // lvSaved
            // 
            this.lvSaved.AllowDrop = true;
            this.lvSaved.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSaved.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSetName,
            this.colSetAdjType,
            this.colSetInpFile,
            this.colSetCtrlPts});
            this.lvSaved.Enabled = false;
            this.lvSaved.FullRowSelect = true;
            this.lvSaved.HideSelection = false;
            this.lvSaved.Location = new System.Drawing.Point(40, 72);
            this.lvSaved.MultiSelect = false;
            this.lvSaved.Name = "lvSaved";
            this.lvSaved.Size = new System.Drawing.Size(616, 96);
            this.lvSaved.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvSaved.TabIndex = 44;
            this.lvSaved.UseCompatibleStateImageBehavior = false;
            this.lvSaved.View = System.Windows.Forms.View.Details;
            this.lvSaved.SelectedIndexChanged += new System.EventHandler(this.lvSaved_SelectedIndexChanged);
            // 
            // colSetName
            // 
            this.colSetName.Tag = "colSetName";
            this.colSetName.Text = "Dataset name";
            this.colSetName.Width = 150;
            // 
            // colSetAdjType
            // 
            this.colSetAdjType.Tag = "colSetAdjType";
            this.colSetAdjType.Text = "Adjustment type";
            this.colSetAdjType.Width = 220;
            // 
            // colSetInpFile
            // 
            this.colSetInpFile.Tag = "colSetInpFile";
            this.colSetInpFile.Text = "Input file";
            this.colSetInpFile.Width = 140;
            // 
            // colSetCtrlPts
            // 
            this.colSetCtrlPts.Tag = "colSetCtrlPts";
            this.colSetCtrlPts.Text = "Fixed point(s)";
            this.colSetCtrlPts.Width = 90;
            // 
            // btnSavedEdit
            // 
            this.btnSavedEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.btnSavedEdit.Enabled = false;
            this.btnSavedEdit.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.card_edit;
            this.btnSavedEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSavedEdit.Location = new System.Drawing.Point(352, 176);
            this.btnSavedEdit.Name = "btnSavedEdit";
            this.btnSavedEdit.Size = new System.Drawing.Size(96, 23);
            this.btnSavedEdit.TabIndex = 47;
            this.btnSavedEdit.Text = "Edit...";
            this.btnSavedEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSavedEdit.UseVisualStyleBackColor = true;
            this.btnSavedEdit.Click += new System.EventHandler(this.btnSavedEdit_Click);
            this.btnSavedEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainWindowBase_btn_KeyUp);
            // 
            // grpFiles
            // 
            this.grpFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFiles.Controls.Add(this.picBtnFiles);
            this.grpFiles.Controls.Add(this.lvFiles);
            this.grpFiles.Location = new System.Drawing.Point(8, 308);
            this.grpFiles.Name = "grpFiles";
            this.grpFiles.Size = new System.Drawing.Size(672, 152);
            this.grpFiles.TabIndex = 37;
            this.grpFiles.TabStop = false;
            this.grpFiles.Text = "      Apply to";
            // 
            // picBtnFiles
            // 
            this.picBtnFiles.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.btnMinus2;
            this.picBtnFiles.Location = new System.Drawing.Point(8, -2);
            this.picBtnFiles.Name = "picBtnFiles";
            this.picBtnFiles.Size = new System.Drawing.Size(16, 16);
            this.picBtnFiles.TabIndex = 9;
            this.picBtnFiles.TabStop = false;
            this.picBtnFiles.Click += new System.EventHandler(this.picBtnFiles_Click);
            // 
            // lvFiles
            // 
            this.lvFiles.AllowDrop = true;
            this.lvFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFiles.CheckBoxes = true;
            this.lvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFileName,
            this.colFileFolder});
            this.lvFiles.ContextMenuStrip = this.mnuFiles;
            this.lvFiles.FullRowSelect = true;
            this.lvFiles.Location = new System.Drawing.Point(16, 24);
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.Size = new System.Drawing.Size(640, 112);
            this.lvFiles.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvFiles.TabIndex = 53;
            this.lvFiles.UseCompatibleStateImageBehavior = false;
            this.lvFiles.View = System.Windows.Forms.View.Details;
            this.lvFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvFiles_KeyDown);
            // 
            // colFileName
            // 
            this.colFileName.Tag = "colFileName";
            this.colFileName.Text = "File";
            this.colFileName.Width = 170;
            // 
            // colFileFolder
            // 
            this.colFileFolder.Tag = "colFileFolder";
            this.colFileFolder.Text = "Folder";
            this.colFileFolder.Width = 400;
            // 
            // mnuFiles
            // 
            this.mnuFiles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFilesSelectAll,
            this.mnuFilesSep0,
            this.mnuFilesAdd});
            this.mnuFiles.Name = "mnuFiles";
            this.mnuFiles.Size = new System.Drawing.Size(143, 54);
            // 
            // mnuFilesSelectAll
            // 
            this.mnuFilesSelectAll.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.check_uncheck;
            this.mnuFilesSelectAll.Name = "mnuFilesSelectAll";
            this.mnuFilesSelectAll.Size = new System.Drawing.Size(142, 22);
            this.mnuFilesSelectAll.Text = "(Un)select all";
            this.mnuFilesSelectAll.Click += new System.EventHandler(this.mnuFilesSelectAll_Click);
            // 
            // mnuFilesSep0
            // 
            this.mnuFilesSep0.Name = "mnuFilesSep0";
            this.mnuFilesSep0.Size = new System.Drawing.Size(139, 6);
            // 
            // mnuFilesAdd
            // 
            this.mnuFilesAdd.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.doc_open;
            this.mnuFilesAdd.Name = "mnuFilesAdd";
            this.mnuFilesAdd.Size = new System.Drawing.Size(142, 22);
            this.mnuFilesAdd.Text = "Add file(s)...";
            this.mnuFilesAdd.Click += new System.EventHandler(this.mnuFilesAdd_Click);
            // 
            // MainWindowBase
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(689, 502);
            this.Controls.Add(this.grpCalc);
            this.Controls.Add(this.panBottom);
            this.Controls.Add(this.tsStandard);
            this.Controls.Add(this.grpFiles);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 500);
            this.Name = "MainWindowBase";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MODULE name";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindowBase_FormClosing);
            this.Load += new System.EventHandler(this.MainWindowBase_Load);
            this.panBottom.ResumeLayout(false);
            this.tsStandard.ResumeLayout(false);
            this.tsStandard.PerformLayout();
            this.grpCalc.ResumeLayout(false);
            this.grpCalc.PerformLayout();
            this.grpFiles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBtnFiles)).EndInit();
            this.mnuFiles.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Container owning non-control components such as mnuFiles; disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Base name of the project's Properties resources, used to load the plus and minus toggle
        /// images.
        /// </summary>
        private static string _pathResources = "dortavel.geodesy.geosuite.transformer.Properties.Resources";
        /// <summary>
        /// Shared LangWin translations, used as the base set and as the fallback for module
        /// resources.
        /// </summary>
        private static ResourceManager _langResx = new("dortavel.geodesy.geosuite.transformer.Localization.LangWin",
                                                Assembly.GetExecutingAssembly());
        /// <summary>
        /// Static, so every window shares one logging flag; the default constructor reuses its
        /// current value.
        /// </summary>
        private static bool _debug = true;

        #endregion
    }
}
