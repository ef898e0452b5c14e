/*
 * Translates the main window's controls and opens or creates documents. UpdateUIControl walks a
 * control or tool strip tree depth-first. For each element it visits, it appends the name and text
 * to the shared msg string and replaces the text with a resource for Program.Options.LangCulture.
 * CreateFile and the OpenFile overloads read every template file to learn the available formats,
 * and let the user pick a format in a tree dialog or a file through a file dialog. The
 * seven-argument OpenFile is the common end point: it routes a path by extension to the project,
 * batch or CAD window, or to a docked FileWindow. AddToRecentFiles keeps the recent-files setting
 * and its menu in step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using dortavel.geodesy.fileeditor;
using WeifenLuo.WinFormsUI.Docking;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.updater;
using System.Collections.Specialized;
using System.IO;
using dortavel.geodesy.fileeditor.formats;

namespace dortavel.geodesy.geosuite
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Translates one UI element and then, recursively, its children, choosing a branch by
        /// exact runtime type, so a subclass of a listed type falls through to a later branch. Most
        /// branches first visit children from the last index down, then append prefix+Name, a tab,
        /// Text and a newline to msg, and then, if the element has a name, look up the key
        /// prefix+Name. Example: with prefix "main_", an item named mnuFile is looked up as
        /// "main_mnuFile".
        /// </summary>
        private static void UpdateUIControl(object parentCtrl, string namePrefix)
        {
            // Menu bar: every top-level item is cast to ToolStripMenuItem, so any other item type
            // in a MenuStrip makes the cast throw.
            if (parentCtrl.GetType() == typeof(MenuStrip))
            {
                for (int ct = ((MenuStrip)parentCtrl).Items.Count - 1; ct >= 0; ct--)
                {
                    UpdateUIControl((ToolStripMenuItem)((MenuStrip)parentCtrl).Items[ct], namePrefix);
                }
                msg += namePrefix + ((Control)parentCtrl).Name + "\t" + ((Control)parentCtrl).Text + "\n";
                if (((Control)parentCtrl).Name != "")
                {
                    ((Control)parentCtrl).Text = Program.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, Program.Options.LangCulture);
                }

            }
            else
            {
                // Context menu: separators are skipped before the cast, and every other item must
                // be a ToolStripMenuItem.
                if (parentCtrl.GetType() == typeof(ContextMenuStrip))
                {
                    for (int ct = ((ContextMenuStrip)parentCtrl).Items.Count - 1; ct >= 0; ct--)
                    {
                        if (((ContextMenuStrip)parentCtrl).Items[ct].GetType() != typeof(System.Windows.Forms.ToolStripSeparator))
                        {
                            UpdateUIControl((ToolStripMenuItem)((ContextMenuStrip)parentCtrl).Items[ct], namePrefix);
                        }
                    }
                    msg = msg + namePrefix + ((Control)parentCtrl).Name + "\t" + ((Control)parentCtrl).Text + "\n";
                    if (((Control)parentCtrl).Name != "")
                    {
                        ((Control)parentCtrl).Text = Program.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, Program.Options.LangCulture);
                    }
                }
                else
                {
                    // Drop-down buttons translate their drop-down items first, then reuse the
                    // translated text as the tool tip with every '&' mnemonic marker removed, so
                    // "&Open" shows as "Open".
                    if (parentCtrl.GetType() == typeof(ToolStripDropDownButton))
                    {
                        for (int ct = ((ToolStripDropDownButton)parentCtrl).DropDownItems.Count - 1; ct >= 0; ct--)
                        {
                            UpdateUIControl(((ToolStripDropDownButton)parentCtrl).DropDownItems[ct], namePrefix);
                        }
                        msg = msg + namePrefix + ((ToolStripDropDownButton)parentCtrl).Name + "\t" + ((ToolStripDropDownButton)parentCtrl).Text + "\n";
                        if (((ToolStripDropDownButton)parentCtrl).Name != "")
                        {
                            ((ToolStripDropDownButton)parentCtrl).Text = Program.LangResx.GetString(namePrefix + ((ToolStripDropDownButton)parentCtrl).Name, Program.Options.LangCulture);
                            ((ToolStripDropDownButton)parentCtrl).ToolTipText = ((ToolStripDropDownButton)parentCtrl).Text.Replace("&", "");
                        }
                    }
                    else
                    {
                        // Menu items recurse into their own drop-down items, so the MenuStrip
                        // branch reaches submenus of any depth.
                        if (parentCtrl.GetType() == typeof(ToolStripMenuItem))
                        {
                            for (int ct = ((ToolStripMenuItem)parentCtrl).DropDownItems.Count - 1; ct >= 0; ct--)
                            {
                                UpdateUIControl(((ToolStripMenuItem)parentCtrl).DropDownItems[ct], namePrefix);
                            }
                            msg = msg + namePrefix + ((ToolStripMenuItem)parentCtrl).Name + "\t" + ((ToolStripMenuItem)parentCtrl).Text + "\n";
                            if (((ToolStripMenuItem)parentCtrl).Name != "")
                            {
                                ((ToolStripMenuItem)parentCtrl).Text = Program.LangResx.GetString(namePrefix + ((ToolStripMenuItem)parentCtrl).Name, Program.Options.LangCulture);
                            }
                        }
                        else
                        {
                            // Combo box items inside a tool strip are translated one by one, with
                            // the item index appended to the key. Example: prefix "main_", name
                            // cboX and index 2 give the key "main_cboX2". An item keeps its text
                            // when no resource exists, and every log line repeats the box's
                            // current Text.
                            if (parentCtrl.GetType() == typeof(ToolStripComboBox))
                            {
                                for (int ct = ((ToolStripComboBox)parentCtrl).Items.Count - 1; ct >= 0; ct--)
                                {
                                    msg = msg + namePrefix + ((ToolStripComboBox)parentCtrl).Name + ct.ToString() + "\t" + ((ToolStripComboBox)parentCtrl).Text + "\n";
                                    if (((ToolStripComboBox)parentCtrl).Name != "")
                                    {
                                        String part = Program.LangResx.GetString(namePrefix + ((ToolStripComboBox)parentCtrl).Name + ct.ToString(), Program.Options.LangCulture);
                                        if (part != null)
                                        {
                                            ((ToolStripComboBox)parentCtrl).Items[ct] = part;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Tool strip panel: its child tool strips are translated first,
                                // then its own text, then its context menu if it has one.
                                if (parentCtrl.GetType() == typeof(System.Windows.Forms.ToolStripPanel))
                                {
                                    for (int ct = ((System.Windows.Forms.ToolStripPanel)parentCtrl).Controls.Count - 1; ct >= 0; ct--)
                                    {
                                        UpdateUIControl(((System.Windows.Forms.ToolStripPanel)parentCtrl).Controls[ct], namePrefix);
                                    }
                                    msg = msg + namePrefix + ((System.Windows.Forms.ToolStripPanel)parentCtrl).Name + "\t" + ((System.Windows.Forms.ToolStripPanel)parentCtrl).Text + "\n";
                                    if (((System.Windows.Forms.ToolStripPanel)parentCtrl).Name != "")
                                    {
                                        ((System.Windows.Forms.ToolStripPanel)parentCtrl).Text = Program.LangResx.GetString(namePrefix + ((System.Windows.Forms.ToolStripPanel)parentCtrl).Name, Program.Options.LangCulture);
                                    }
                                    if (((System.Windows.Forms.ToolStripPanel)parentCtrl).ContextMenuStrip != null)
                                    {
                                        UpdateUIControl(((System.Windows.Forms.ToolStripPanel)parentCtrl).ContextMenuStrip, namePrefix);
                                    }
                                }
                else
                {
                    // Tool strips recurse only into buttons, drop-down buttons, combo boxes and
                    // split buttons; any other item type, such as a label or separator, is left as
                    // it is.
                    if (parentCtrl.GetType() == typeof(ToolStrip))
                    {
                        for (int ct = ((ToolStrip)parentCtrl).Items.Count - 1; ct >= 0; ct--)
                        {
                            if (((ToolStrip)parentCtrl).Items[ct].GetType() == typeof(ToolStripButton))
                            {
                                UpdateUIControl(((ToolStrip)parentCtrl).Items[ct], namePrefix);
                            }
                            else
                            {
                                if (((ToolStrip)parentCtrl).Items[ct].GetType() == typeof(ToolStripDropDownButton))
                                {
                                    UpdateUIControl(((ToolStrip)parentCtrl).Items[ct], namePrefix);
                                }
                                else
                                {
                                    if (((ToolStrip)parentCtrl).Items[ct].GetType() == typeof(ToolStripComboBox))
                                    {
                                        UpdateUIControl(((ToolStrip)parentCtrl).Items[ct], namePrefix);
                                    }
                                    else
                                    {
                                        if (((ToolStrip)parentCtrl).Items[ct].GetType() == typeof(ToolStripSplitButton))
                                        {
                                            UpdateUIControl(((ToolStrip)parentCtrl).Items[ct], namePrefix);
                                        }
                                    
                                    }
                                }
                            }
                        }
                        msg = msg + namePrefix + ((ToolStrip)parentCtrl).Name + "\t" + ((ToolStrip)parentCtrl).Text + "\n";
                        if (((ToolStrip)parentCtrl).Name != "")
                        {
                            ((ToolStrip)parentCtrl).Text = Program.LangResx.GetString(namePrefix + ((ToolStrip)parentCtrl).Name, Program.Options.LangCulture);
                        }
                    }
                    else
                    {
                        // Plain tool strip buttons have no children; the translated text also
                        // becomes the tool tip, with '&' removed.
                        if (parentCtrl.GetType() == typeof(ToolStripButton))
                        {
                            msg = msg + namePrefix + ((ToolStripButton)parentCtrl).Name + "\t" + ((ToolStripButton)parentCtrl).Text + "\n";
                            if (((ToolStripButton)parentCtrl).Name != "")
                            {
                                ((ToolStripButton)parentCtrl).Text = Program.LangResx.GetString(namePrefix + ((ToolStripButton)parentCtrl).Name, Program.Options.LangCulture);
                                ((ToolStripButton)parentCtrl).ToolTipText = ((ToolStripButton)parentCtrl).Text.Replace("&", "");
                            }
                        }
                        else
                        {
                            if (parentCtrl.GetType() == typeof(ToolStripComboBox))
                            {
                                msg = msg + namePrefix + ((ToolStripComboBox)parentCtrl).Name + "\t" + ((ToolStripComboBox)parentCtrl).Text + "\n";
                                if (((ToolStripComboBox)parentCtrl).Name != "")
                                {
                                    ((ToolStripComboBox)parentCtrl).ToolTipText = Program.LangResx.GetString(namePrefix + ((ToolStripComboBox)parentCtrl).Name, Program.Options.LangCulture).Replace("&", "");
                                }
                            }
                            else
                            {
                                // Split buttons translate their drop-down items, but only the
                                // button's tool tip gets the translation (with '&' removed); its
                                // Text keeps its value.
                                if (parentCtrl.GetType() == typeof(ToolStripSplitButton))
                                {
                                    for (int ct = ((ToolStripSplitButton)parentCtrl).DropDownItems.Count - 1; ct >= 0; ct--)
                                    {
                                        UpdateUIControl(((ToolStripSplitButton)parentCtrl).DropDownItems[ct], namePrefix);
                                    }
                                    msg = msg + namePrefix + ((ToolStripSplitButton)parentCtrl).Name + "\t" + ((ToolStripSplitButton)parentCtrl).Text + "\n";
                                    if (((ToolStripSplitButton)parentCtrl).Name != "")
                                    {
                                        ((ToolStripSplitButton)parentCtrl).ToolTipText = Program.LangResx.GetString(namePrefix + ((ToolStripSplitButton)parentCtrl).Name, Program.Options.LangCulture).Replace("&", "");
                                    }
                                }
                                else
                                {
                                    // Tab controls only pass on to their pages; the control's own
                                    // text is neither logged nor changed.
                                    if (parentCtrl.GetType() == typeof(TabControl))
                                    {
                                        for (int ct = ((TabControl)parentCtrl).TabPages.Count - 1; ct >= 0; ct--)
                                        {
                                            UpdateUIControl(((TabControl)parentCtrl).TabPages[ct], namePrefix);
                                        }
                                    }
                                    else
                                    {
                                        // Tab pages and group boxes translate their child controls
                                        // before their own caption.
                                        if (parentCtrl.GetType() == typeof(TabPage) || parentCtrl.GetType() == typeof(GroupBox))
                                        {
                                            for (int ct = ((Control)parentCtrl).Controls.Count - 1; ct >= 0; ct--)
                                            {
                                                UpdateUIControl(((Control)parentCtrl).Controls[ct], namePrefix);
                                            }
                                            msg = msg + namePrefix + ((Control)parentCtrl).Name + "\t" + ((Control)parentCtrl).Text + "\n";
                                            if (((Control)parentCtrl).Name != null)
                                            {
                                                ((Control)parentCtrl).Text = Program.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, Program.Options.LangCulture);
                                            }
                                        }
                                        else
                                        {
                                            // The name prefix is not passed on here: UpdateUI
                                            // receives only the docked form.
                                            if (parentCtrl.GetType() == typeof(DockPanel))
                                            {
                                                for (int ct = ((DockPanel)parentCtrl).Contents.Count - 1; ct >= 0; ct--)
                                                {
                                                    DockPanel dockPanel = (DockPanel)parentCtrl;
                                                    // Each docked content is cast to Form and translated through UpdateUI
                                                    // (DockPanelSuite 3.x has no settable captions for the pane buttons).
                                                    UpdateUI((Form)((IDockContent)dockPanel.Contents[ct]));
                                                }
                                            }
                                            else
                                            {
                                                // Panels are treated as containers only: their
                                                // children are translated, but the panel's own text
                                                // is not logged or changed.
                                                if (parentCtrl.GetType() == typeof(Panel))
                                                {
                                                    for (int ct = ((Panel)parentCtrl).Controls.Count - 1; ct >= 0; ct--)
                                                    {
                                                        UpdateUIControl(((Panel)parentCtrl).Controls[ct], namePrefix);
                                                    }
                                                }
                                                else
                                                {
                                                    // List box items use the same index-suffixed key as
                                                    // combo boxes; an item without a resource keeps its
                                                    // text.
                                                    if (parentCtrl.GetType() == typeof(ListBox))
                                                    {
                                                        for (int ct = ((ListBox)parentCtrl).Items.Count - 1; ct >= 0; ct--)
                                                        {
                                                            msg = msg + namePrefix + ((Control)parentCtrl).Name + ct.ToString() + "\t" + ((Control)parentCtrl).Text + "\n";
                                                            if (((Control)parentCtrl).Name != "")
                                                            {
                                                                String part = Program.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name + ct.ToString(), Program.Options.LangCulture);
                                                                if (part != null)
                                                                {
                                                                    ((ListBox)parentCtrl).Items[ct] = part;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Combo box items are looked up as
                                                        // prefix+Name+index; for example, item 0 of cboMode
                                                        // under prefix "p_" uses "p_cboMode0".
                                                        if (parentCtrl.GetType() == typeof(ComboBox))
                                                        {
                                                            for (int ct = ((ComboBox)parentCtrl).Items.Count - 1; ct >= 0; ct--)
                                                            {
                                                                msg = msg + namePrefix + ((Control)parentCtrl).Name + ct.ToString() + "\t" + ((Control)parentCtrl).Text + "\n";
                                                                if (((Control)parentCtrl).Name != "")
                                                                {
                                                                    String part = Program.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name + ct.ToString(), Program.Options.LangCulture);
                                                                    if (part != null)
                                                                    {
                                                                        ((ComboBox)parentCtrl).Items[ct] = part;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // List views translate their columns and then their
                                                            // context menu; the list view's own Text is not
                                                            // touched.
                                                            if (parentCtrl.GetType() == typeof(ListView))
                                                            {
                                                                for (int ct = ((ListView)parentCtrl).Columns.Count - 1; ct >= 0; ct--)
                                                                {
                                                                    UpdateUIControl(((ListView)parentCtrl).Columns[ct], namePrefix);
                                                                }
                                                                if (((Control)parentCtrl).ContextMenuStrip != null)
                                                                {
                                                                    UpdateUIControl(((Control)parentCtrl).ContextMenuStrip, namePrefix);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // FastObjectListView needs its own branch because
                                                                // the exact-type test above does not match it; the
                                                                // ListView casts rely on it deriving from ListView.
                                                                if (parentCtrl.GetType() == typeof(BrightIdeasSoftware.FastObjectListView))
                                                                {
                                                                    for (int ct = ((ListView)parentCtrl).Columns.Count - 1; ct >= 0; ct--)
                                                                    {
                                                                        UpdateUIControl(((ListView)parentCtrl).Columns[ct], namePrefix);
                                                                    }
                                                                    if (((Control)parentCtrl).ContextMenuStrip != null)
                                                                    {
                                                                        UpdateUIControl(((Control)parentCtrl).ContextMenuStrip, namePrefix);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Column headers are keyed by Tag instead of Name,
                                                                    // and a header without a Tag is skipped. Example:
                                                                    // Tag colEast under prefix "main_" uses the key
                                                                    // "main_colEast". Here the log entry gets no tab or
                                                                    // newline, and the OLVColumn case relies on
                                                                    // OLVColumn deriving from ColumnHeader.
                                                                    if (parentCtrl.GetType() == typeof(ColumnHeader) || parentCtrl.GetType() == typeof(BrightIdeasSoftware.OLVColumn))
                                                                    {
                                                                        if (((ColumnHeader)parentCtrl).Tag != null)
                                                                        {
                                                                            msg += namePrefix + ((ColumnHeader)parentCtrl).Tag.ToString();
                                                                            String text = Program.LangResx.GetString(namePrefix + ((ColumnHeader)parentCtrl).Tag.ToString(), Program.Options.LangCulture);
                                                                            if (text != null)
                                                                            {
                                                                                ((ColumnHeader)parentCtrl).Text = text;
                                                                            }
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // The drawing control translates itself from the
                                                                        // culture alone; the prefix is not used.
                                                                        if (parentCtrl.GetType() == typeof(drawing.Drawing2D))
                                                                        {
                                                                            ((drawing.Drawing2D)parentCtrl).SetUILanguage(Program.Options.LangCulture);
                                                                        }
                                                                        else
                                                                        {
                                                                            // Fallback for every other type except TextBox and
                                                                            // ToolStripSeparator, so a text box's content is
                                                                            // never logged or overwritten. Any type that reaches
                                                                            // this branch must derive from Control, or the cast
                                                                            // throws InvalidCastException. The text changes only
                                                                            // when a resource is found.
                                                                            if (parentCtrl.GetType() != typeof(TextBox) && parentCtrl.GetType() != typeof(ToolStripSeparator))
                                                                            {
                                                                                msg = msg + namePrefix + ((Control)parentCtrl).Name + "\t" + ((Control)parentCtrl).Text + "\n";
                                                                                if (((Control)parentCtrl).Name != "")
                                                                                {
                                                                                    String text = Program.LangResx.GetString(namePrefix + ((Control)parentCtrl).Name, Program.Options.LangCulture);
                                                                                    if (text != null)
                                                                                    {
                                                                                        ((Control)parentCtrl).Text = text;
                                                                                    }
                                                                                }
                                                                                // The control's context menu is translated after the
                                                                                // control itself, with the same prefix.
                                                                                if (((Control)parentCtrl).ContextMenuStrip != null)
                                                                                {
                                                                                    UpdateUIControl(((Control)parentCtrl).ContextMenuStrip, namePrefix);
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shorthand for the full overload with no file name and addToProject false.
        /// </summary>
        public FileWindow CreateFile()
        {
            return CreateFile(null, false);
        }

        public FileWindow CreateFile(bool addToProject)
        {
            return CreateFile(null, addToProject);
        }

        /// <summary>
        /// Lets the user pick a writable format from every template that allows new files, then
        /// opens an empty document of that format in a new docked FileWindow. Returns that window,
        /// or null when the dialog is cancelled or creating the document throws.
        /// </summary>
        public FileWindow CreateFile(string filename, bool addToProject)
        {
            FileWindow fileWindow = null;
            // Processes pending window messages before the template files are read on this thread.
            Application.DoEvents();
            string[] templates = Templates.GetTemplatesFiles();
            List<TreeNode> groupNodes = new List<TreeNode>();
            TreeBox dlgTree;
            foreach (string templateFile in templates)
            {
                // A template that fails to read is skipped without a message, so its group is
                // simply missing from the dialog.
                try
                {
                    fileeditor.formats.FileFormats fileFormats = new fileeditor.formats.FileFormats();
                    fileFormats.ReadFromTemplate(templateFile, Program.Options.LangCulture);

                    if (fileFormats.GroupAvailableForNew)
                    {
                        FileFormatSummary[] formatsSummaries = fileFormats.GetFormatsSummaries();
                        List<TreeNode> fileNodes = new List<TreeNode>();
                        for (int i = 0; i < formatsSummaries.Length; i++)
                        {
                            // Read-only formats get no node and cannot be chosen; a group whose
                            // formats are all read-only still appears, but with no children.
                            if (formatsSummaries[i].Readonly == false)
                            {
                                TreeNode fileNode = new TreeNode(formatsSummaries[i].Description);
                                // The tag packs the template path and the format name around '|'.
                                // After the dialog it is split again and the first two fields are
                                // used, so neither part may contain '|'.
                                fileNode.Tag = templateFile + "|" + formatsSummaries[i].Name;
                                fileNodes.Add(fileNode);
                            }
                        }
                        TreeNode groupNode = new TreeNode(fileFormats.GroupDescription, fileNodes.ToArray());
                        groupNodes.Add(groupNode);
                    }
                }
                catch (Exception ex)
                {
                }
            }
            dlgTree = new TreeBox();
            // Only OK continues; cancelling leaves fileWindow null.
            if (dlgTree.ShowDialog(Program.LangResx.GetString("main_msgNewFileFormat", Program.Options.LangCulture), Program.LangResx.GetString("main_msgNewFile", Program.Options.LangCulture), groupNodes.ToArray(), false, true) == DialogResult.OK)
            {
                string templateFile = null;
                string formatName = null;
                try
                {
                    // If the selected node has no Tag (group nodes are built without one),
                    // ToString throws and the catch below shows the error message.
                    string[] nodeText = dlgTree.SelectedNode.Tag.ToString().Split('|');
                    templateFile = nodeText[0];
                    formatName = nodeText[1];

                    this.Cursor = Cursors.WaitCursor;
                    fileWindow = new FileWindow(this);
                    // The window title is the generated name followed by '*' (0x2A), which marks
                    // the document as unsaved.
                    fileWindow.Text = GetNewWindowName(formatName) + (char)0x2A;
                    // The window is docked before LoadNewFile runs, so loading happens in a window
                    // that is already shown.
                    fileWindow.Show(dockPanel);
                    fileWindow.LoadNewFile(templateFile, formatName);
                    this.Cursor = Cursors.Default;
                }
                catch (Exception ex)
                {
                    // The error text replaces {FILE} with the template path, a directory separator
                    // and the format name. Example: template C:\t\a.xml and format F give
                    // C:\t\a.xml\F on Windows.
                    MessageBox.Show(Program.LangResx.GetString("main_msgNewFileFormatError", Program.Options.LangCulture).Replace("{FILE}", templateFile + Path.DirectorySeparatorChar + formatName), Program.LangResx.GetString("main_msgNewFile", Program.Options.LangCulture));
                    fileWindow = null;
                }
            }
            dlgTree.Dispose();
            // The active-document handler is called directly with null arguments on every path,
            // including cancel and failure.
            dockPanel_ActiveDocumentChanged(this, null);
            return fileWindow;
        }

        /// <summary>
        /// Searches the MDI children for the one whose window handle, written as a decimal string,
        /// equals handle. The first match is activated and the method returns true; if none matches
        /// it returns false. Reading Handle creates a child's window handle if it does not exist
        /// yet.
        /// </summary>
        public bool ActivateWindow(string handle)
        {
            foreach (System.Windows.Forms.Form mf in this.MdiChildren)
            {
                if (mf.Handle.ToString().CompareTo(handle) == 0)
                {
                    mf.Activate();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Opens each path through OpenFile(string); a null array does nothing, not even restore
        /// the window.
        /// </summary>
        public void OpenFiles(string[] filenames)
        {
            if (filenames != null)
            {
                foreach (string filename in filenames)
                {
                    // A failure on one file is swallowed, so the remaining files are still tried.
                    try
                    {
                        // Executables are skipped whatever their case, so "Tool.EXE" and
                        // "tool.exe" are both ignored; a path without an extension yields "" and
                        // is opened.
                        if (Path.GetExtension(filename).ToUpperInvariant().CompareTo(".EXE") != 0)
                        {
                            OpenFile(filename);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
                // After the whole batch, a minimized main window is restored to _prevWindowState.
                if (WindowState == FormWindowState.Minimized) { WindowState = _prevWindowState; }
            }
        }

        public bool OpenFile()
        {
            return OpenFile(false);
        }

        /// <summary>
        /// Builds a file dialog filter from the templates that allow opening, plus fixed entries.
        /// It opens every file the user selects, using either the template behind the chosen filter
        /// or a template detected per file. Returns true if at least one file ended up in a
        /// FileWindow.
        /// </summary>
        public bool OpenFile(bool readOnly)
        {
            Application.DoEvents();
            string[] files = Templates.GetTemplatesFiles();
            string dlgFilter = "";
            List<string> templateFiles = new List<string>();
            foreach (string templateFile in files)
            {
                try
                {
                    fileeditor.formats.FileFormats fileFormats = new fileeditor.formats.FileFormats();
                    fileFormats.ReadFromTemplate(templateFile, Program.Options.LangCulture);
                    // Each template adds one description|pattern pair. Example: group G with
                    // extensions E1 and E2 adds "G|*E1;*E2|". templateFiles keeps exactly these
                    // templates in the same order, so filter index k maps to files[k-1].
                    if (fileFormats.GroupAvailableForOpen)
                    {
                        dlgFilter += (fileFormats.GroupDescription + "|*" + String.Join(";*", fileFormats.FormatExtensions) + "|");
                        templateFiles.Add(templateFile);
                    }
                }
                catch (Exception ex)
                {
                }
            }
            // From here, files holds only the openable templates, and any filter index beyond its
            // length belongs to one of the entries appended below.
            files = templateFiles.ToArray();

            // Each of these resource strings must itself hold one description|pattern pair;
            // otherwise the alternation that the split below depends on shifts.
            dlgFilter += Program.LangResx.GetString("main_msgExportFilterKml", Program.Options.LangCulture) + "|";
            dlgFilter += Program.LangResx.GetString("main_msgOpenFileFilterGsd", Program.Options.LangCulture) + "|";

            string[] dlgFilterParts = dlgFilter.Split('|');
            string dlgFilterOwnFormatsExtensions = "";
            // After splitting on '|', the odd indexes hold the patterns. Example: ["A", "*a;*b",
            // "K", "*k", ""] builds ";*a;*b", then ";*a;*b;*k", and the leading ';' is trimmed
            // later.
            for (int i = 1; i < dlgFilterParts.Length; i += 2)
            {
                if (dlgFilterParts[i] != null && dlgFilterParts[i].Length > 0)
                {
                    dlgFilterOwnFormatsExtensions = dlgFilterOwnFormatsExtensions.TrimEnd(';') + ";" + dlgFilterParts[i].TrimEnd(';');
                }
            }
            // Project and job files are added to the all-supported pattern only; they get no
            // filter entry of their own.
            dlgFilterOwnFormatsExtensions += ";*.gsp;*.gsj";
            // The label shows at most 60 characters of the combined pattern, cut or padded to 60,
            // trimmed of '.', '*' and spaces at both ends, and followed by "...". Example:
            // "*.a;*.b" becomes "a;*.b", so the label reads "(a;*.b...)". The full pattern follows
            // as the filter itself.
            dlgFilter += Program.LangResx.GetString("main_msgFilterAllSupported", Program.Options.LangCulture) + " (" + dlgFilterOwnFormatsExtensions.Trim(';').PadRight(60).Substring(0, 60).Trim('.', '*', ' ') + "...)|" + dlgFilterOwnFormatsExtensions.Trim(';') + "|";
            // Final filter order: templates 1 to N, then KML at N+1, GSD at N+2, all supported at
            // N+3 and all files at N+4.
            dlgFilter += Program.LangResx.GetString("main_msgOpenFileFilterAll", Program.Options.LangCulture);

            OpenFileDialog fileDialog = new OpenFileDialog();
            // The saved directory wins; only when it is empty does the dialog start in the
            // directory of the active document.
            if (dortavel.geodesy.geosuite.Properties.Settings.Default.DirOpenSave != "")
            {
                fileDialog.InitialDirectory = dortavel.geodesy.geosuite.Properties.Settings.Default.DirOpenSave;
            }
            else
            {
                fileDialog.InitialDirectory = Path.GetDirectoryName(GetActiveFilename());
            }
            fileDialog.Title = Program.LangResx.GetString("main_msgOpenFile", Program.Options.LangCulture);
            fileDialog.Filter = dlgFilter;
            try
            {
                // A stored index above -1 is reused; otherwise the index is set to Int32.MaxValue.
                // An exception while setting the index is ignored and the dialog keeps its
                // default.
                if (dortavel.geodesy.geosuite.Properties.Settings.Default.LastOpenFilter > -1)
                {
                    fileDialog.FilterIndex = dortavel.geodesy.geosuite.Properties.Settings.Default.LastOpenFilter;
                }
                else
                {
                    fileDialog.FilterIndex = Int32.MaxValue;
                }
            }
            catch (Exception ex)
            {
            }
            // RestoreDirectory restores the process's current directory after the dialog closes.
            fileDialog.RestoreDirectory = true;
            fileDialog.Multiselect = true;
            // ReadOnlyChecked only presets the dialog's check box; the readOnly parameter, not the
            // box's final state, is passed on.
            fileDialog.ReadOnlyChecked = readOnly;

            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                bool fileOpen = false;
                foreach (string filename in fileDialog.FileNames)
                {
                    string templateFile = null;
                    string formatName = null;
                    // Indexes above N (KML, GSD, all supported, all files) detect the template and
                    // format name per file. A template filter instead forces that template and
                    // passes the format name as null.
                    if (fileDialog.FilterIndex > files.Length)
                    {
                        templateFile = Templates.GetTemplateForFile(filename, Program.Options.LangCulture, out formatName);
                    }
                    else
                    {
                        templateFile = files[fileDialog.FilterIndex - 1];
                    }
                    // The filter index is stored in the settings object for the next dialog but is
                    // not saved to disk here.
                    dortavel.geodesy.geosuite.Properties.Settings.Default.LastOpenFilter = fileDialog.FilterIndex;
                    // Only documents that open in a FileWindow return a value. Project, job, CAD
                    // and batch files return null, so a selection made up only of .gsp files makes
                    // the method return false.
                    if (OpenFile(filename, templateFile, formatName, readOnly, false, null, true) != null)
                    {
                        fileOpen = true;
                    }
                }

                return fileOpen;
            }

            return false;
        }

        /// <summary>
        /// Opens in a visible window, with no warnings, and adds the file to the project.
        /// </summary>
        public FileWindow OpenFile(string filename)
        {
            return OpenFile(filename, false, null, true);
        }

        /// <summary>
        /// Loads into a window that is never shown and does not add the file to the project.
        /// </summary>
        private FileWindow OpenFileHidden(string filename)
        {
            return OpenFile(filename, true, null, false);
        }

        /// <summary>
        /// Detects the template from the file. When none is found, both template and format name
        /// are passed as null, so the extension routing in the full overload decides what happens.
        /// </summary>
        public FileWindow OpenFile(string filename, bool hiddenWindow, WarningMessage[] warnings, bool addToProject)
        {
            string formatName = null;
            string templateFile = Templates.GetTemplateForFile(filename, Program.Options.LangCulture, out formatName);
            if (templateFile != null)
            {
                return OpenFile(filename, templateFile, formatName, false, hiddenWindow, warnings, addToProject);
            }
            else
            {
                return OpenFile(filename, null, null, false, hiddenWindow, warnings, addToProject);
            }
        }

        /// <summary>
        /// Central open routine: it routes by extension to the project, job, CAD or batch window
        /// (each of which returns null), or opens the file in a FileWindow. An already-open file is
        /// reused or reloaded instead of getting a second window.
        /// </summary>
        public FileWindow OpenFile(string filename, string template, string formatName, bool readOnly, bool hiddenWindow, WarningMessage[] warnings, bool addToProject)
        {
            // A null or missing file still passes its warnings to the warning window, then returns
            // null.
            if (filename == null || !File.Exists(filename))
            {
                _warnWindow.AddMessages(warnings);
                return null;
            }
            // Every extension test lowercases the name first, so ".GSP" and ".gsp" are routed the
            // same way.
            if (filename.ToLower().EndsWith(".gsp"))
            {
                _projectWindow.OpenProject(filename);
                return null;
            }
            else if
                (filename.ToLower().EndsWith(".gsj"))
            {
                Application.DoEvents();
                // The batch window is reused unless it was never created or has been disposed; it
                // is hidden, then shown through its own Show overload with the file.
                if (_batchWindow == null || _batchWindow.IsDisposed)
                {
                    _batchWindow = new BatchWindow();
                }
                _batchWindow.Visible = false;
                _batchWindow.Show(this, filename);
                return null;
            }
            else if (filename.ToLower().EndsWith(".gsd"))
            {
                // The CAD window is loaded on demand; the file is then added with its bare file
                // name as the label.
                if (_cadWindow == null || _cadWindow.IsDisposed)
                {
                    // The CAD window is created on demand.
                    LoadCadWindow(true, true);
                }
                _cadWindow.AddFile(filename, Path.GetFileName(filename), true);
                return null;
            }
            else if (
                (template == null && Path.GetExtension(filename).ToLower() == ".dxf") ||
                (Path.GetExtension(filename).ToLower() == ".shp") ||
                (Path.GetExtension(filename).ToLower() == ".one" ||
                Path.GetExtension(filename).ToLower() == ".itf" ||
                Path.GetExtension(filename).ToLower() == ".las" ||
                Path.GetExtension(filename).ToLower() == ".k" ||
                Path.GetExtension(filename).ToLower() == ".geojson" ||
                Path.GetExtension(filename).ToLower() == ".tif" ||
                Path.GetExtension(filename).ToLower() == ".tfw" ||
                Path.GetExtension(filename).ToLower() == ".jgw" ||
                Path.GetExtension(filename).ToLower() == ".ecw"))
            {
                // Reached for .dxf only when no template matched it, and for every other listed
                // extension regardless of template. All of these go to the batch window, just like
                // job files.
                Application.DoEvents();
                if (_batchWindow == null || _batchWindow.IsDisposed)
                {
                    _batchWindow = new BatchWindow();
                }
                _batchWindow.Visible = false;
                _batchWindow.Show(this, filename);
                return null;
            }
            else
            {
                // Looks for a FileWindow that already holds this file before creating a new one.
                FileWindow fileWindow = GetFileWindowByFile(filename, true);
                if (fileWindow != null)
                {
                    fileWindow.Activate();
                    // With unsaved changes the user is asked whether to reload, and only Yes
                    // reloads; No, the default button, and Cancel keep the edits. Without unsaved
                    // changes the file is reloaded silently.
                    if (fileWindow.UnsavedChanges() && (MessageBox.Show(this, Program.LangResx.GetString("main_msgReloadFile", Program.Options.LangCulture).Replace("\\n", "\n"), Program.LangResx.GetString("main_msgOpenFile", Program.Options.LangCulture), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes))
                    {
                        // This early return also skips the read-only lock below.
                        return fileWindow;
                    }
                    else
                    {
                        this.Cursor = Cursors.WaitCursor;
                        fileWindow.ReloadFile();
                        this.Cursor = Cursors.Default;
                    }

                }
                else
                {
                    // A new window takes the bare file name as its title.
                    this.Cursor = Cursors.WaitCursor;
                    fileWindow = new FileWindow(this);
                    fileWindow.Text = Path.GetFileName(filename);
                    // Hidden windows are created and loaded but never docked.
                    if (hiddenWindow == false)
                    {
                        // Docking into the active pane opens the file as a tab beside the current
                        // document; with no active pane, the dock panel chooses the placement.
                        if (dockPanel.ActiveDocumentPane != null)
                        {
                            fileWindow.Show(dockPanel.ActiveDocumentPane, null);
                        }
                        else
                        {
                            fileWindow.Show(dockPanel);
                        }
                    }

                    // Always loads writable; a requested read-only state is applied afterwards by
                    // LockFile.
                    fileWindow.LoadFile(filename, template, formatName, false, addToProject);
                    // Warnings reach the warning window only on the new-window path and the
                    // missing-file path.
                    _warnWindow.AddMessages(warnings);
                    dockPanel_ActiveDocumentChanged(this, null);
                }
                // The lock is applied both to a reloaded window and to a new one.
                if (readOnly == true)
                {
                    fileWindow.LockFile(readOnly);
                }

                this.Cursor = Cursors.Default;
                return fileWindow;
            }
        }

        /// <summary>
        /// Moves a file to the end of the recent-files setting and rebuilds the menu; relative
        /// paths are ignored.
        /// </summary>
        internal void AddToRecentFiles(string filename)
        {
            if (Path.IsPathRooted(filename))
            {
                if (dortavel.geodesy.geosuite.Properties.Settings.Default.RecentFiles == null)
                {
                    dortavel.geodesy.geosuite.Properties.Settings.Default.RecentFiles = new StringCollection();
                }
                // Removing before adding keeps each path listed once, with the newest at the end.
                // StringCollection.Remove compares case-sensitively, so the same path in different
                // casing stays as a separate entry.
                dortavel.geodesy.geosuite.Properties.Settings.Default.RecentFiles.Remove(filename);
                dortavel.geodesy.geosuite.Properties.Settings.Default.RecentFiles.Add(filename);
                WriteRecentFilesToMenu();
            }
        }
    }
}
