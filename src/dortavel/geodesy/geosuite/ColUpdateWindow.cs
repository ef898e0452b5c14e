/*
 * A dialog for building a column-update expression. It inserts pieces from a context menu, colors
 * the text as it changes, test-evaluates it against the focused cell, and hands it to the active
 * file window's UpdateColumn for the selection, the group or the whole file. Each activation
 * reloads the file window, its selected-row attributes and the menu contents, so Activated must
 * run before Check or OK can use `_fileWindow`. Successful applies append the raw text to the
 * LastColumnUpdates setting, which feeds the "Recent expressions" submenu the next time the dialog
 * is activated.
 */
using dortavel.geodesy.fileeditor;
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace dortavel.geodesy.geosuite {
    /// <summary>
    /// Class definition ColUpdateWindow.
    /// </summary>
    public partial class ColUpdateWindow: Form {
        /// <summary>
        /// Drives both the Operators submenu and the black highlighting. The last entry is a pair
        /// of double quotes; inserting it puts the caret between them.
        /// </summary>
        private string[] _operators = new string[] { "+", "-", "*", "/", "^", "%", ">", "<", ">=", "<=", "==", "!=", "&&", "||", "!", "\"\"" };
        /// <summary>
        /// Constants, variables and functions each fill a submenu at load and get their own color
        /// in rtxtExpr_TextChanged.
        /// </summary>
        private string[] _constants = new string[] { "Pi", "Euler", "Nan", "Infinity", "True", "False" };
        private string[] _variables = new string[] { "Line", "Increment", "Date", "Time", "Filename", "Username" };
        private string[] _functions = new string[] { "Sin", "Cos", "Tan", "Cotan", "Asin", "Atan", "Acotan", "Sinh", "Cosh", "Tanh", "Exp", "Ln", "Log", "Sqrt", "Fpart", "Round", "Ceil", "Floor", "Fac", "Sfac", "Abs", "Sign" };
        MainForm _parent;
		/// <summary>
		/// Reset on every activation from the parent's active file window; it is null when there is
		/// none, which also disables OK.
		/// </summary>
		FileWindow _fileWindow;
        /// <summary>
        /// Attribute names of the selected rows, or null; when non-null, the one-based index of a
        /// name is what a `[n]` column reference means.
        /// </summary>
        private string[] _attributes;

        /// <summary>
        /// Class constructor ColUpdateWindow.
        /// </summary>
        /// <param name="parent">Parent</param>
        public ColUpdateWindow(MainForm parent) {
            // Must run first, because it creates every control the constructor and handlers touch.
            InitializeComponent();
            _parent = parent;
        }

        /// <summary>
        /// ColUpdate event. Occurs after the window has been loaded.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void ColUpdateWindow_Load(object sender, EventArgs e) {
            MainForm.UpdateUI(this);
            // Load runs once, so these four submenus are built once; the column and recent
            // submenus are rebuilt on each activation instead.
            foreach (string op in _operators) {
                ToolStripMenuItem miOp = new ToolStripMenuItem(op, null, new EventHandler(ctxtMnuOp_Click));
                ctxtMnuOp.DropDownItems.Add(miOp);
            }
            foreach (string cst in _constants) {
                ToolStripMenuItem miCst = new ToolStripMenuItem(cst, null, new EventHandler(ctxtMnuCst_Click));
                ctxtMnuCst.DropDownItems.Add(miCst);
            }
            foreach (string var in _variables) {
                ToolStripMenuItem miVar = new ToolStripMenuItem(var, null, new EventHandler(ctxtMnuVar_Click));
                ctxtMnuVar.DropDownItems.Add(miVar);
            }
            foreach (string func in _functions) {
                ToolStripMenuItem miFunc = new ToolStripMenuItem(func, null, new EventHandler(ctxtMnuFunc_Click));
                ctxtMnuFunc.DropDownItems.Add(miFunc);
            }
        }

        /// <summary>
        /// ColUpdate Activated event. Occurs when the window has been activated.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void ColUpdateWindow_Activated(object sender, EventArgs e) {
            // Everything below depends on the file window that is active at the moment this dialog
            // gets focus.
            _fileWindow = _parent.GetActiveFileWindow();
            btnOk.Enabled = (_fileWindow != null);
            if (_fileWindow == null) return;
            SelectionEventArgs selection = _fileWindow.GetSelection();
            _attributes = _fileWindow.GetSelectedRowsAttributes();
            string col = null;
            // With no focused cell `col` stays null, and String.Replace with a null new value
            // simply removes "{NAME}" from the label.
            if (_fileWindow.GetFocusedCell() != null) col = _fileWindow.GetFocusedCell().ColName;
            radApplyFile.Text = Program.LangResx.GetString("colu_radApplyFile", Program.Options.LangCulture).Replace("{NAME}", col);
            // Column references are offered only for a single selection with known attributes;
            // file-wide and group application need a single column or a non-multiple selection.
            ctxtMnuCol.Enabled = ((_attributes != null) && (!selection.IsMultiple));
            radApplyFile.Enabled = ((col != null) && ((selection.Cols.Length <= 1) || (!selection.IsMultiple)));
            radApplyGroup.Enabled = ((selection.Cols.Length <= 1) || (!selection.IsMultiple));
            ctxtMnuCol.DropDownItems.Clear();
            if ((_attributes != null) && (!selection.IsMultiple)) {
                // Entries read "1 - Name", "2 - Name", and so on; ctxtMnuCol_Click keeps only the
                // text before the first space, so picking the first one inserts "[1]".
                for (int t = 1; t <= _attributes.Length; t++) {
                    ToolStripMenuItem miCol = new ToolStripMenuItem((t.ToString() + " - " + _attributes[t - 1]), null, new EventHandler(ctxtMnuCol_Click));
                    ctxtMnuCol.DropDownItems.Add(miCol);
                }
            }
            ctxtMnuRecent.DropDownItems.Clear();
            if (Properties.Settings.Default.LastColumnUpdates != null) {
                // The collection is walked backwards because new expressions are appended at the
                // end, so the newest appears at the top.
                for (int t = Properties.Settings.Default.LastColumnUpdates.Count - 1; t >= 0; t--) {
                    ToolStripMenuItem miRecent = new ToolStripMenuItem(Properties.Settings.Default.LastColumnUpdates[t], null, new EventHandler(ctxtMnuRecent_Click));
                    ctxtMnuRecent.DropDownItems.Add(miRecent);
                }
            }
            ctxtMnuRecent.Enabled = (ctxtMnuRecent.DropDownItems.Count > 0);

            // set window position
            Point[] selectionRect = _fileWindow.GetSelectionPosition();
            if (selectionRect != null) {
                // Acts only when the selection rectangle overlaps the dialog. Example: on a
                // 1920-pixel screen, a selection spanning X 1100–1300 under a 377-wide dialog lies
                // past the middle, so Left becomes 1100 − 50 − 377 = 673; otherwise the dialog
                // moves 50 pixels right of the selection.
                if ((selectionRect[1].Y >= Location.Y) && (selectionRect[0].Y <= Location.Y + Height) && (selectionRect[1].X >= Location.X)) {
                    if (selectionRect[0].X <= Location.X + Width) {
                        if (selectionRect[0].X > Screen.GetBounds(this).Width / 2) Left = selectionRect[0].X - 50 - Width;
                        else Left = selectionRect[1].X + 50;
                    }
                }
            }
            // remove selection listener
            _fileWindow.WaitForCellSelection(null);
        }

        /// <summary>
        /// ColUpdate FormClosing event. Occurs when the window is closing.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void ColUpdateWindow_FormClosing(object sender, FormClosingEventArgs e) {
            // remove selection listener
            if (_fileWindow != null) _fileWindow.WaitForCellSelection(null);
        }

        private void ctxtMnuOp_Click(object sender, EventArgs e) {
            // SelectedText replaces the current selection, or inserts at the caret when nothing is
            // selected.
            rtxtExpr.SelectedText = ((ToolStripMenuItem)sender).Text;
            // Moves the caret back one place so typing continues between the two quotes.
            if (((ToolStripMenuItem)sender).Text == "\"\"") rtxtExpr.SelectionStart -= 1;
        }

        private void ctxtMnuCst_Click(object sender, EventArgs e) {
            rtxtExpr.SelectedText = ((ToolStripMenuItem)sender).Text;
        }

        private void ctxtMnuVar_Click(object sender, EventArgs e) {
            // Variables are written in square brackets, the same form EvaluateExpression and
            // btnOk_Click look for.
            rtxtExpr.SelectedText = "[" + ((ToolStripMenuItem)sender).Text + "]";
        }

        private void ctxtMnuFunc_Click(object sender, EventArgs e) {
            // Leaves the caret after the empty parentheses.
            rtxtExpr.SelectedText = ((ToolStripMenuItem)sender).Text + "()";
        }

        private void ctxtMnuCol_Click(object sender, EventArgs e) {
            // Turns an entry such as "3 - Name" into "[3]".
            rtxtExpr.SelectedText = "[" + ((ToolStripMenuItem)sender).Text.Split(' ')[0] + "]";
        }

        private void ctxtMnuRecent_Click(object sender, EventArgs e) {
            // A recent expression replaces the whole text rather than being inserted, and the
            // caret goes to the end.
            rtxtExpr.Text = ((ToolStripMenuItem)sender).Text;
            rtxtExpr.SelectionStart = rtxtExpr.Text.Length;
            rtxtExpr.SelectionLength = 0;
        }

        /// <summary>
        /// Cancel click event. Occurs when the user presses the cancel (close) button.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void btnCancel_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Expression TextChanged event. Occurs when the expression text has changed.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void rtxtExpr_TextChanged(object sender, EventArgs e) {
            // Highlighting works by moving the selection, so the user's caret and selection are
            // saved here and restored at the end.
            int selStart = rtxtExpr.SelectionStart;
            int selLength = rtxtExpr.SelectionLength;
            // Painting everything DarkRed first clears colors left from earlier text; each later
            // pass overrides the ones before it.
            rtxtExpr.SelectionStart = 0;
            rtxtExpr.SelectionLength = rtxtExpr.TextLength;
            rtxtExpr.SelectionColor = Color.DarkRed;

            // hightlight operators
            for (int i = 0; i < _operators.Length; i++) HighlightPhrase(_operators[i], Color.Black);
            // Brackets and braces are colored like operators.
            string[] chars = new string[] { "(", ")", "[", "]", "{", "}" };
            for (int i = 0; i < chars.Length; i++) HighlightPhrase(chars[i], Color.Black);

            // hightlight functions
            for (int i = 0; i < _functions.Length; i++) HighlightPhrase(_functions[i], Color.Red);

            // hightlight constants
            for (int i = 0; i < _constants.Length; i++) HighlightPhrase(_constants[i], Color.Blue);

            // hightlight variables
            for (int i = 0; i < _variables.Length; i++) HighlightPhrase(_variables[i], Color.LightSeaGreen);

            // hightlight columns (fields)
            if (ctxtMnuCol.Enabled) {
                // Guarded by ctxtMnuCol.Enabled, which is true only when `_attributes` is
                // non-null, so the loop never reads a null array.
                for (int i = 1; i <= _attributes.Length; i++) HighlightPhrase("[" + i.ToString() + "]", Color.LightSeaGreen);
            }
            // Matches two-number cell references such as "[3,5]", the form inserted by
            // OnGridCellSelected.
            Regex regexFieldName = new Regex(@"(\[\d+,\d+\])");
            for (Match matchFieldName = regexFieldName.Match(rtxtExpr.Text, 0); matchFieldName.Success; matchFieldName = matchFieldName.NextMatch()) {
                rtxtExpr.SelectionStart = matchFieldName.Index;
                rtxtExpr.SelectionLength = matchFieldName.Length;
                rtxtExpr.SelectionColor = Color.LightSeaGreen;
            }

            rtxtExpr.SelectionStart = selStart;
            rtxtExpr.SelectionLength = selLength;
            // A null Tag marks the text as not yet checked, so btnOk_Click evaluates it again
            // before applying.
            btnCheck.Tag = null;
        }

        private void ctxtMnu_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
            // Keeps each column entry's enabled state in step with its parent item whenever the
            // menu opens.
            foreach (object o in ctxtMnuCol.DropDownItems) ((ToolStripDropDownItem)o).Enabled = ctxtMnuCol.Enabled;
        }

        private void ctxtMnu_Closing(object sender, ToolStripDropDownClosingEventArgs e) {
            // Repaints this dialog and the main form after the menu closes.
            Refresh();
            _parent.Refresh();
        }

        /// <summary>
        /// The search ignores case and uses the current culture. It restarts one character after
        /// each hit, so overlapping matches are all colored; for example, "&lt;" also colors the
        /// first character of "&lt;=".
        /// </summary>
        private void HighlightPhrase(string phrase, Color color) {
            string text = rtxtExpr.Text;
            int index = 0;
            while (true) {
                int idx = text.IndexOf(phrase, index, StringComparison.CurrentCultureIgnoreCase);
                if (idx < 0) break;
                rtxtExpr.SelectionStart = idx;
                rtxtExpr.SelectionLength = phrase.Length;
                rtxtExpr.SelectionColor = color;
                index = idx + 1;
            }
        }

        /// <summary>
        /// Check click event. Occurs when the user presses the verify button.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void btnCheck_Click(object sender, EventArgs e) {
            // When no cell has focus, SetFocusedCell(-1, -1) runs before evaluation, because both
            // EvaluateExpression and the messages below read the focused cell's row and column.
            if (_fileWindow.GetFocusedCell() == null) _fileWindow.SetFocusedCell(-1, -1);
            string result = null;
            if (CheckExpression(ref result)) {
                // {VALUE} becomes the quoted result, {LINE} the value in column 0 of the focused
                // row, and {COLUMN} the focused column's name; a literal backslash-n in the
                // resource text becomes a real newline.
                MessageBox.Show(
                    Program.LangResx.GetString("colu_msgCheck", Program.Options.LangCulture).Replace("{VALUE}", "'" + result.ToString() + "'").Replace("{LINE}", _fileWindow.GetCellValue(_fileWindow.GetFocusedCell().Row, 0).ToString()).Replace("{COLUMN}", _fileWindow.GetFocusedCell().ColName.ToString()).Replace("\\n", "\n"),
                    Program.LangResx.GetString(btnCheck.Text, Program.Options.LangCulture),
                    MessageBoxButtons.OK, MessageBoxIcon.Information
                );
            } else {
                // On failure `result` holds the exception message, whose own {LINE} and {COLUMN}
                // placeholders are filled in here.
                MessageBox.Show(
                    result.ToString().Replace("{LINE}", _fileWindow.GetCellValue(_fileWindow.GetFocusedCell().Row, 0).ToString()).Replace("{COLUMN}", _fileWindow.GetFocusedCell().ColName.ToString()).Replace("\\n", "\n"),
                    Program.LangResx.GetString("colu_msgExprError", Program.Options.LangCulture),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning
                );
            }
            // Set after any check, whether it passed or not, so OK then applies without evaluating
            // again until the text changes.
            btnCheck.Tag = "OK";
        }

        /// <summary>
        /// Turns any exception from EvaluateExpression into a false return with its message in
        /// `result`, so callers get either a value or an error text.
        /// </summary>
        private bool CheckExpression(ref string result) {
            result = null;
            try {
                result = EvaluateExpression();
                return true;
            } catch (Exception e) {
                result = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Ok click event. Occurs when the user presses the Ok button.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void btnOk_Click(object sender, EventArgs e) {
            // Any exception inside this block is swallowed; if it happens before Close, the dialog
            // simply stays open.
            try {
                string result = null;
                if (_fileWindow.GetFocusedCell() == null) _fileWindow.SetFocusedCell(-1, -1);
                // Evaluates only when no check has run since the last edit. On failure the user is
                // asked, with No as the default button, and both No and Cancel leave without
                // applying.
                if ((btnCheck.Tag == null) && (!CheckExpression(ref result))) {
                    string warning = result.ToString().Replace("{LINE}", _fileWindow.GetCellValue(_fileWindow.GetFocusedCell().Row, 0).ToString()).Replace("{COLUMN}", _fileWindow.GetFocusedCell().ColName.ToString());
                    if (MessageBox.Show(
                            Program.LangResx.GetString("colu_msgApplyExprWarning", Program.Options.LangCulture).Replace("{ERROR}", warning).Replace("\\n", "\n"),
                            Program.LangResx.GetString("colu_msgExprWarning", Program.Options.LangCulture),
                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2
                        ) != System.Windows.Forms.DialogResult.Yes) return;
                }
				// Only the all-lowercase bracket forms are renamed to canonical case; other
				// spellings such as "[LINE]" pass through unchanged.
				string expr = rtxtExpr.Text.Replace("[increment]", "[Increment]").Replace("[line]", "[Line]")
												 .Replace("[filename]", "[Filename]").Replace("[date]", "[Date]")
												 .Replace("[time]", "[Time]").Replace("[username]", "[Username]");
                // Filename, Date, Time and Username are replaced with literal text here, while
                // [Line] and [Increment] stay in the string passed to UpdateColumn.
                expr = expr.Replace("[Filename]", Path.GetFileName(_parent.GetActiveFileWindow().Filename));
                expr = expr.Replace("[Date]", DateTime.Now.ToShortDateString());
                expr = expr.Replace("[Time]", DateTime.Now.ToShortTimeString());
                expr = expr.Replace("[Username]", System.Environment.UserName);
				// Apply codes: 0 for the current selection, 1 for the group, 2 for all same-named
				// fields in the file.
				int apply = 0;
				if (radApplyGroup.Checked) apply = 1;
				else if (radApplyFile.Checked) apply = 2;
				// A negative return is shown below as an error count; for example, −3 is reported
				// as 3.
				int updateResult = _fileWindow.UpdateColumn(expr, apply);
				
				// Stores the text as typed, before substitution. Blank text is skipped, and
				// repeats are added again.
				if (rtxtExpr.Text.Trim() != "") {
					if (Properties.Settings.Default.LastColumnUpdates == null) Properties.Settings.Default.LastColumnUpdates = new StringCollection();
					Properties.Settings.Default.LastColumnUpdates.Add(rtxtExpr.Text);
				}

                // The dialog is closed before the error message, which is therefore owned by the
                // main form.
                Close();
                if (updateResult < 0) MessageBox.Show(
                    _parent,
                    Program.LangResx.GetString("colu_msgApplyErrors", Program.Options.LangCulture).Replace("{NUMBER}", (-updateResult).ToString()).Replace("\\n", "\n"),
                    Program.LangResx.GetString("colu_msgExprWarning", Program.Options.LangCulture)
                );
			} catch (Exception) {}
		}

        private string EvaluateExpression() {
			// Applies the same lowercase normalization as btnOk_Click, so a check sees what OK
			// would send.
			string expr = rtxtExpr.Text.Replace("[increment]", "[Increment]").Replace("[line]", "[Line]")
												 .Replace("[filename]", "[Filename]").Replace("[date]", "[Date]")
												 .Replace("[time]", "[Time]").Replace("[username]", "[Username]");
			
			// All leading '=' characters are removed, so "=5" and "==5" are both checked as "5".
			expr = expr.TrimStart(new char[] { '=' });
            string result;
            if (expr != "") {
                SelectionEventArgs selection = _fileWindow.GetSelection();
                // Column numbers have no meaning without attributes or with a multiple selection.
                // With null attributes any "[digits]" is rejected; otherwise only "[1]" up to
                // "[n]" are. With 3 attributes, "[2]" fails but "[4]" gets through to evaluation.
                if ((_attributes == null) || (selection.IsMultiple)) {
                    if ((_attributes == null) && Regex.IsMatch(expr, @"\[\d+\]")) throw new Exception(Program.LangResx.GetString("colu_msgExprColumnError", Program.Options.LangCulture));
                    for (int i = 1; (_attributes != null) && (i <= _attributes.Length); i++) {
                        if (expr.IndexOf("[" + i.ToString() + "]") > -1) throw new Exception(Program.LangResx.GetString("colu_msgExprColumnError", Program.Options.LangCulture));
                    }
                }
                // The same literal substitutions as in btnOk_Click, done only after the
                // column-reference test.
                expr = expr.Replace("[Filename]", Path.GetFileName(_parent.GetActiveFileWindow().Filename));
                expr = expr.Replace("[Date]", DateTime.Now.ToShortDateString());
                expr = expr.Replace("[Time]", DateTime.Now.ToShortTimeString());
                expr = expr.Replace("[Username]", System.Environment.UserName);
                try {
                    // Evaluated once, with 1 as the second argument, at the focused cell's row and
                    // column; any failure is rewrapped with the original message placed in
                    // {VALUE}.
                    result = _fileWindow.EvaluateExpression(expr, 1, _fileWindow.GetFocusedCell().Row, _fileWindow.GetFocusedCell().Col);
                } catch (Exception e) {
                    throw new Exception(Program.LangResx.GetString("colu_msgExprTypeError", Program.Options.LangCulture).Replace("{VALUE}", "'" + e.Message + "'"));
                }
            } else throw new Exception(Program.LangResx.GetString("colu_msgExprNullError", Program.Options.LangCulture));
            return result;
        }

        /// <summary>
        /// ColUpdateWindow event. Occurs when the user clicks on the get cell reference contextual menu entry.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void ctxtMnuRef_Click(object sender, EventArgs e) {
            // Hands the file window a thread to start when the user clicks a grid cell; Activated
            // or FormClosing clears it again.
            _fileWindow.WaitForCellSelection(new Thread(new ParameterizedThreadStart(OnGridCellSelected)));
        }

        private void OnGridCellSelected(object selection) {
            // Only elements 2 and 3 are used, each shifted from zero-based to one-based; for
            // example, {…, …, 0, 4} inserts "[1,5]".
            int[] cell = (int[])selection;
            SetRichTextSelection("[" + (cell[2]+1).ToString() + "," + (cell[3]+1).ToString() + "]");
        }

        private void SetRichTextSelection(string text) {
            // Called from the thread started by the file window, so the text box update is
            // marshalled to the UI thread through Invoke.
            if (rtxtExpr.InvokeRequired) {
                SetRichTextSelectionCallback s = new SetRichTextSelectionCallback(SetRichTextSelection);
                Invoke(s, new object[] { text });
             } else {
                // Inserts at the caret. Activate then brings the dialog forward, which fires
                // Activated and clears the selection listener.
                rtxtExpr.SelectedText = text;
                Activate();
            }
        }
        /// <summary>
        /// Matches SetRichTextSelection's signature so the call can be re-dispatched through
        /// Invoke.
        /// </summary>
        delegate void SetRichTextSelectionCallback(string text);
    }
}
