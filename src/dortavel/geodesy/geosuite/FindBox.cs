/*
 * Runs find, replace, replace-all and list-all over the grid, text or HTML views of the main
 * form's open file windows, and stays alive between uses by hiding instead of closing. Each time
 * the dialog gains focus it re-reads the active window and rebuilds the "Look in" choices, filling
 * _findInModes so each combo index maps to a FindInMode. Every search goes through Find, which
 * passes _lastFound back to FileWindow.Find as the starting point and stores the new hit there.
 * Replace, Replace all and List all call FindNext until _lastFound turns null, using _replaces as
 * a running count that also silences the not-found message.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using dortavel.geodesy.fileeditor;
using System.Collections;

namespace dortavel.geodesy.geosuite
{
    public partial class FindBox : Form
    {
        #region properties
        private MainForm _parent;
        private FileWindow _fileWindow;
        /// <summary>
        /// Keys are "Look in" combo indexes (int) and values are FindInMode; rebuilt together with
        /// cboIn.Items on every activation so both stay in step.
        /// </summary>
        private Hashtable _findInModes = new Hashtable();
        /// <summary>
        /// Read after InitializeComponent, so it is the height of the full replace layout;
        /// tsReplace_Click restores it and tsFind_Click subtracts from it.
        /// </summary>
        private int _defaultHeight;
        /// <summary>
        /// Position of the last match as returned by FileWindow.Find: a Point for a grid cell, an
        /// int character index for text, or an HTML text range otherwise; null means the next
        /// search starts fresh.
        /// </summary>
        private object _lastFound;
        /// <summary>
        /// Index into the file list built by Find, so an all-files search resumes in the file of
        /// the previous hit.
        /// </summary>
        private int _lastFile;
        /// <summary>
        /// Match count used by Replace all and List all; while it is above zero, Find shows no
        /// not-found message at the end of the loop.
        /// </summary>
        private int _replaces;

        #endregion
        #region constructor

        public FindBox(MainForm parent)
        {
            InitializeComponent();

            _parent = parent;
            _defaultHeight = this.Height;
        }

        #endregion
        #region EventHandlers

        private void FindBox_Activated(object sender, EventArgs e)
        {
            //enable buttons
            _fileWindow = _parent.GetActiveFileWindow();
            // Find and List all need an active file window; the replace buttons also follow the
            // main form's Replace menu item.
            btnFind.Enabled = (_fileWindow != null);
            btnFindList.Enabled = btnFind.Enabled;
            btnReplace.Enabled = (_fileWindow != null && _parent != null && _parent.mnuEditFindReplace.Enabled);
            btnReplaceAll.Enabled = btnReplace.Enabled;
            tsReplace.Enabled = btnReplace.Enabled;
            mnuFindReplace.Enabled = btnReplace.Enabled;
            _parent.mnuEditFindNext.Enabled = true;
            _parent.mnuEditFindPrevious.Enabled = true;

            //populate "Look in" drop down (should not be done in CheckedChanged event)
            object l = cboIn.SelectedItem;
            cboIn.Items.Clear();
            _findInModes.Clear();
            SelectionEventArgs se = null;
            if (_fileWindow != null) se = _fileWindow.GetSelection();
            //--> only one column selected
            if (_fileWindow != null && se != null && se.Cells != null && se.Cells.Length == 1)
            {
                // Exactly one selected cell offers a search in its column.
                _findInModes.Add(cboIn.Items.Count, FindInMode.CurrentColumn);
                cboIn.Items.Add(Program.LangResx.GetString("find_cboInCol", Program.Options.LangCulture));
            }
            //--> more than one cell selected
            if (_fileWindow != null && se != null && se.Cells != null && se.Cells.Length > 1)
            {
                // With several selected cells the selection entry is added and also made the
                // preferred choice, overriding the previous one.
                _findInModes.Add(cboIn.Items.Count, FindInMode.CurrentSelection);
                cboIn.Items.Add(Program.LangResx.GetString("find_cboInSel", Program.Options.LangCulture));
                l = Program.LangResx.GetString("find_cboInSel", Program.Options.LangCulture);
            }
            //--> linetypes
            if (_parent.tsGridLineType.Visible && _parent.tsGridLineType.Items.Count > 1)
            {
                // One entry per non-null line type, only when the line type box is shown and has
                // more than one item.
                foreach(String lt in _parent.tsGridLineType.Items)
                {
                    if (lt != null) 
                    {
                        _findInModes.Add(cboIn.Items.Count, FindInMode.LineType);
                        cboIn.Items.Add(Program.LangResx.GetString("find_cboInType", Program.Options.LangCulture).Replace("{TYPE}", lt));
                    }
                }
            }
            //--> currentfile
            _findInModes.Add(cboIn.Items.Count, FindInMode.CurrentFile);
            cboIn.Items.Add(Program.LangResx.GetString("find_cboInFile", Program.Options.LangCulture));
            //--> allfiles
            if (_parent.GetOpenedFilesCount() > 1)
            {
                _findInModes.Add(cboIn.Items.Count, FindInMode.AllFiles);
                cboIn.Items.Add(Program.LangResx.GetString("find_cboInAll", Program.Options.LangCulture));
            }

            //populate "Look in" drop down (value if possible same as previously set)
            try
            {
                cboIn.SelectedItem = l;
                // If the old text no longer exists in the rebuilt list, SelectedIndex is -1 and
                // the current file entry is chosen instead.
                if (cboIn.SelectedIndex == -1) cboIn.SelectedItem = Program.LangResx.GetString("find_cboInFile", Program.Options.LangCulture);
            }
            catch (Exception) { }
            // Regular expressions are only offered when the window returns a selection with cells;
            // Find ANDs Checked with Enabled, so a checked but disabled box is ignored.
            chkRegExp.Enabled = (_fileWindow != null && se != null && se.Cells != null);

            //set focus
            cboFind.Focus();
        }

        private void cboIn_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both handlers use the same rule: search needs non-empty text and a chosen scope, and
            // replace also needs replace mode to be allowed.
            btnFind.Enabled = (cboFind.Text != "" && cboIn.SelectedIndex > -1);
            btnFindList.Enabled = btnFind.Enabled;
            btnReplace.Enabled = btnFind.Enabled && tsReplace.Enabled;
            btnReplaceAll.Enabled = btnReplace.Enabled;
        }

        private void cboFind_TextChanged(object sender, EventArgs e)
        {
            btnFind.Enabled = (cboFind.Text != "" && cboIn.SelectedIndex > -1);
            btnFindList.Enabled = btnFind.Enabled;
            btnReplace.Enabled = btnFind.Enabled && tsReplace.Enabled;
            btnReplaceAll.Enabled = btnReplace.Enabled;
            // New search text invalidates the old match and file position, so the next search
            // begins at the first file.
            _lastFound = null;
            _lastFile = 0;
        }

        private void FindBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            //hide the Find dialog instead of closing it
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Only a user close is turned into a hide, keeping this instance for reuse; other
                // close reasons let the form close.
                e.Cancel = true;
                this.Hide();
                _parent.mnuEditFindNext.Enabled = false;
                _parent.mnuEditFindPrevious.Enabled = false;
                _parent.Focus();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
            _parent.mnuEditFindNext.Enabled = false;
            _parent.mnuEditFindPrevious.Enabled = false;
            _parent.Focus();
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            // The button honours the Search up box, while FindNext and FindPrevious force the
            // direction.
            Find(chkSearchUp.Checked, true);
        }

        internal void FindNext(bool askForLoop)
        {
            Find(false, askForLoop);
        }

        internal void FindPrevious(bool askForLoop)
        {
            Find(true, askForLoop);
        }

        private void Find(bool reverse, bool askForLoop)
        {
            // Guards against a search with empty text, which can arrive from the menu shortcuts
            // even while the buttons are disabled.
            if (cboFind.Text == "" || cboFind.Text == null)
            {
                btnFind.Enabled = false;
                btnFindList.Enabled = false;
                btnReplace.Enabled = false;
                btnReplaceAll.Enabled = false;
                cboFind.Focus();
                return;
            }

            FindInMode fim = (FindInMode)_findInModes[cboIn.SelectedIndex];
            String linetype = null;
            // Takes the text between the first and last double quote of the chosen entry; for an
            // entry shown as Type "ABC" this gives ABC.
            if (fim == FindInMode.LineType) linetype = cboIn.Text.Substring(cboIn.Text.IndexOf('"') + 1, cboIn.Text.LastIndexOf('"') - cboIn.Text.IndexOf('"') - 1); //note: UI option has double quotes around linetype string

            //check history - add to front
            cboFind.Items.Insert(0, cboFind.Text);

            //... then check duplicates
            for (int i = cboFind.Items.Count - 1; i > 0;i-- ) if (cboFind.Items[i].ToString() == cboFind.Text) cboFind.Items.RemoveAt(i);

            //gather all concerned files
            ArrayList files = new ArrayList();
            if (fim == FindInMode.AllFiles)
            {
                FileWindow[] fw = _parent.GetOpenedFiles();
                if (fw != null) foreach (FileWindow f in fw) files.Add(f);
                // The saved file index is reset when files were closed since the last search.
                if (_lastFile > files.Count - 1) _lastFile = 0;
            }
            else
            {
                files.Add(_fileWindow);
                // Single-file modes always search only the active window.
                _lastFile = 0;
            }

            //search (in all concerned files)
            object found = null;
            // Starts from the file of the last hit, passing _lastFound so that file continues
            // after the previous match.
            for (int i = _lastFile; i < files.Count; i++)
            {
                found = ((FileWindow)files[i]).Find(cboFind.Text, fim, linetype, chkMatchCase.Checked, chkMatchWord.Checked, chkRegExp.Checked && chkRegExp.Enabled, reverse, _lastFound);
                if (found != null)
                {
                    Point[] pos = _fileWindow.GetSelectionPosition();
                    if (pos != null)
                    {
                        // If the selection rectangle overlaps the dialog, the dialog moves 50 px
                        // beside it: for a 1920 px screen, pos[0].X of 1200 and a width of 370,
                        // Left becomes 1200 - 50 - 370 = 780.
                        if (pos[1].Y >= Location.Y && pos[0].Y <= (Location.Y + this.Height) && pos[1].X >= Location.X && pos[0].X <= (Location.X + this.Width))
                        {
                            if (pos[0].X > Screen.GetBounds(this).Width / 2) this.Left = pos[0].X - 50 - this.Width;
                            else this.Left = pos[1].X + 50;
                        }
                    }
                    _lastFile = i;
                    //found --> make active (if coming from Find All)
                    if (fim != FindInMode.AllFiles) break;
                    ((FileWindow)files[i]).Activate();
                    break;
                }
                else if (_lastFound == null && askForLoop && files.Count == 1) //-> restart from beginning
                {
                    try
                    {
                        String msg = Program.LangResx.GetString("find_msgRestart", Program.Options.LangCulture).Replace("\\n", "\n"); ;
                        if (reverse) msg = Program.LangResx.GetString("find_msgRestartReverse", Program.Options.LangCulture).Replace("\\n", "\n");
                        // GetActivePosition is checked before the prompt; after a Yes the position
                        // is set and Find recurses with askForLoop false, so the question cannot
                        // repeat.
                        if (!((FileWindow)files[i]).GetActivePosition(!reverse) && MessageBox.Show(msg, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            ((FileWindow)files[i]).SetActivePosition(!reverse);
                            Find(reverse, false);
                            return;
                        }
                    }
                    catch (Exception) { }
                }
                // Reached only on a miss, so the next file is searched from its start.
                _lastFound = null;
            }
            //alert if grand search returns no success (except if replace all)
            if (found == null && _replaces == 0) 
            {
                // On a miss the file index goes back to 0, so the next search starts over from the
                // first file.
                MessageBox.Show(this, Program.LangResx.GetString("find_msgNotFound", Program.Options.LangCulture).Replace("{FIND}", cboFind.Text).Replace("\\n", "\n"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                _lastFile = 0;
            }
            // A miss stores null, which ends the loops of Replace all and List all.
            _lastFound = found;
            this.Focus();
        }

        private void tsFind_Click(object sender, EventArgs e)
        {
            tsFind.Checked = true;
            tsReplace.Checked = false;
            // Guarded by visibility so repeated clicks do not shift the controls again; the 40 px
            // must match the shift in tsReplace_Click.
            if (lblReplace.Visible)
            {
                SuspendLayout();
                lblReplace.Visible = false;
                cboReplace.Visible = false;
                btnReplace.Visible = false;
                btnReplaceAll.Visible = false;
                btnFindList.Visible = true;
                lblIn.Top = lblIn.Top - 40;
                cboIn.Top = cboIn.Top - 40;
                grpOptions.Top = grpOptions.Top - 40;
                btnFind.Top = btnFind.Top - 40;
                btnFindList.Top = btnFind.Top;
                btnFindList.Left = btnReplace.Left;
                // The form shrinks by the hidden replace row heights plus 10 px, relative to the
                // full layout height.
                this.Height = _defaultHeight - lblReplace.Height - cboReplace.Height - btnReplace.Height - 10;
                ResumeLayout();
            }
        }

        private void tsReplace_Click(object sender, EventArgs e)
        {
            tsReplace.Checked = true;
            tsFind.Checked = false;
            // Undoes the find layout: the same 40 px shift back down and the full stored height.
            if (!lblReplace.Visible)
            {
                SuspendLayout();
                lblIn.Top = lblIn.Top + 40;
                cboIn.Top = cboIn.Top + 40;
                grpOptions.Top = grpOptions.Top + 40;
                btnFind.Top = btnFind.Top + 40;
                lblReplace.Visible = true;
                cboReplace.Visible = true;
                btnReplace.Visible = true;
                btnReplaceAll.Visible = true;
                btnFindList.Visible = false;
                this.Height = _defaultHeight;
                ResumeLayout();
            }
        }

        private void FindBox_Load(object sender, EventArgs e)
        {
            //LanguageChange
            MainForm.UpdateUI(this);
            // Moves the Cancel button past the right edge of the client area; as the form's
            // CancelButton it still hides the dialog on Escape.
            btnCancel.Left = this.Width + 10;
        }

        private void mnuFindNext_Click(object sender, EventArgs e)
        {
            //call from outside
            FindNext(true);
        }

        private void mnuFindPrevious_Click(object sender, EventArgs e)
        {
            //call from outside
            FindPrevious(true);
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            //replace
            if (_lastFound != null)
            {
                FileWindow fw = _parent.GetActiveFileWindow();
                if (fw != null)
                {
                    fw.Replace(cboFind.Text, chkMatchCase.Checked, chkMatchWord.Checked, chkRegExp.Checked && chkRegExp.Enabled, cboReplace.Text, _lastFound);
                    //check history - add to front
                    cboReplace.Items.Insert(0, cboReplace.Text);
                    //... then check duplicates
                    for (int i = cboReplace.Items.Count - 1; i > 0; i--) if (cboReplace.Items[i].ToString() == cboReplace.Text) cboReplace.Items.RemoveAt(i);
                }
            }
            //find next
            FindNext(false);
        }

        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            // Clearing the match makes the first FindNext a fresh search, which may show the
            // restart prompt.
            _lastFound = null;
            FindNext(true);
            _replaces = 0;
            int repl = 0;
            FileWindow fwPrev = _parent.GetActiveFileWindow();
            FileWindow fw = null;
            while (_lastFound != null)
            {
                fw = _parent.GetActiveFileWindow();
                if (fw != null)
                {
                    // When the active window changes (all-files mode activates each file with a
                    // match), the count for the previous file is sent to its history and reset.
                    if (fw.Filename != fwPrev.Filename)
                    {
                        fwPrev.UpdateHistoryAfterReplaceAll(repl);
                        repl = 0;
                        fwPrev = fw;
                    }
                    // Only successful replaces are counted, both in the total shown at the end and
                    // in the per-file count.
                    bool replaced = fw.Replace(cboFind.Text, chkMatchCase.Checked, chkMatchWord.Checked, chkRegExp.Checked && chkRegExp.Enabled, cboReplace.Text, _lastFound);
                    if (replaced)
                    {
                        _replaces++;
                        repl++;
                    }
                }
                FindNext(false);
            }
            fw = _parent.GetActiveFileWindow();
            // Sends the count for the last file; the total is reset afterwards so later searches
            // show the not-found message again.
            if (fw != null) fw.UpdateHistoryAfterReplaceAll(repl);
            MessageBox.Show(this, Program.LangResx.GetString("find_msgReplaceAll", Program.Options.LangCulture).Replace("{FIND}", cboFind.Text).Replace("{REPLACE}", cboReplace.Text).Replace("{NUMBER}", _replaces.ToString()).Replace("\\n", "\n"), btnReplaceAll.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            _replaces = 0;
        }

        private void mnuFindFind_Click(object sender, EventArgs e)
        {
            tsFind_Click(sender, e);
        }

        private void mnuFindReplace_Click(object sender, EventArgs e)
        {
            tsReplace_Click(sender, e);
        }

        /// <summary>
        /// Mode 0 switches to the find layout; any other value switches to replace.
        /// </summary>
        internal void SetMode(int mode)
        {
            if (mode == 0) tsFind_Click(this, null);
            else tsReplace_Click(this, null);
        }

        #endregion

        private void btnFindList_Click(object sender, EventArgs e)
        {
            //search (in all concerned files)
            SuspendLayout();
            // Sets the start position in the active window from the direction box before the fresh
            // search, as a new file does below.
            _parent.GetActiveFileWindow().SetActivePosition(!chkSearchUp.Checked);
            _lastFound = null;
            FindNext(true);
            _replaces = 0;
            FileWindow fwPrev = _parent.GetActiveFileWindow();
            FileWindow fw = null;
            while (_lastFound != null)
            {
                fw = _parent.GetActiveFileWindow();
                if (fw != null)
                {
                    fw.SuspendLayout();
                    if (fw.Filename != fwPrev.Filename)
                    {
                        fwPrev = fw;
                        fw.SetActivePosition(!chkSearchUp.Checked);
                    }
                    //add result to result list
                    ResultWindow.FindResult res;
                    // The runtime type of the match picks how a result is built: Point for a grid
                    // cell, int for a text position, and any other type is treated as an HTML text
                    // range.
                    if (_lastFound.GetType() == typeof(Point))
                    {
                        GridCellEventArgs gce = fw.GetCell(((Point)_lastFound).Y, ((Point)_lastFound).X);
                        String val = ""; if (gce.Value != null) val = gce.Value.ToString();
                        res = new ResultWindow.FindResult(cboFind.Text, val, fw.ToString(), gce.FileLineId, -1, gce.LineTypeDescription, gce.ColName);
                    }
                    else if (_lastFound.GetType() != typeof(int))
                    {
                        mshtml.IHTMLElement htmlElement = ((mshtml.IHTMLTxtRange)_lastFound).parentElement();
                        String resultLine = htmlElement.innerText;
                        res = new ResultWindow.FindResult(cboFind.Text, resultLine, fw.ToString(), htmlElement.sourceIndex, -1,
                                                          Program.LangResx.GetString("resu_msgColNotApplicable", Program.Options.LangCulture), htmlElement.tagName);
                    }
                    else
                    {
                        int offset;
                        String line = fw.GetTextLineAtChar((int)_lastFound, out offset);
                        // The 0-based line fills the slot where grid results pass FileLineId (the pane
                        // shows it + 1), and the raw character position goes into the next slot.
                        res = new ResultWindow.FindResult(cboFind.Text, line, fw.ToString(), offset, (int)_lastFound, Program.LangResx.GetString("resu_msgColNotApplicable", Program.Options.LangCulture),
                                                          Program.LangResx.GetString("resu_msgColNotApplicable", Program.Options.LangCulture));
                    }
                    _parent.ResultsWindow.AddResult(res, false);
                    // Counted only so that Find keeps quiet when the loop runs out of matches.
                    _replaces++;
                    fw.ResumeLayout();
                }
                FindNext(false);
            }
            _replaces = 0;
            _parent.ResultsWindow.RefreshDisplay();
            _parent.ResultsWindow.Show();
            // Results are added with display refresh deferred, then shown in one refresh with the
            // first entry selected.
            _parent.ResultsWindow.SelectResult(0);
            ResumeLayout();
        }
    }
}
