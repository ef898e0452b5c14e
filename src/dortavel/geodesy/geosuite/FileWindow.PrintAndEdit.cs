/*
 * Routes editing, printing, selection, clipboard and undo requests for one open file window to
 * whichever view is showing: the grid editor (gridEdit1), the rich text box, or the web browser.
 * Most methods check visibility first and either delegate to that view or return a neutral value
 * such as null, -1, an empty dictionary or an empty string. Printing always works from the rich
 * text box, so grid content is copied there before _printDoc is prepared. A browser page whose
 * local path contains the install directory's report/report.html is treated as a framed report:
 * frame 1 holds the content to print or select, and frame 0 holds checkboxes that decide which
 * blocks get printed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Security.Permissions;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using WeifenLuo.WinFormsUI.Docking;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.drawing;
using dortavel.geodesy.geosuite.CoolPrintPreview;
using mshtml;

namespace dortavel.geodesy.geosuite
{
	public partial class FileWindow : DockContent
    {
        /// <summary>
        /// Edits RINEX observation headers across the open measure files, starting with this window
        /// when it is in the list and otherwise taking the first file left. The loop goes on only
        /// while the editor sets editNextFile. That flag starts false and is not reset when a file
        /// is skipped, so if the first file picked is not an observation file, the loop stops after
        /// it.
        /// </summary>
        internal void EditRinexObsDataHeader()
        {
            List<FileWindow> files = new List<FileWindow>();
            files.AddRange(_parent.GetOpenedFiles(FileType.Measures));
            bool editNextFile = false;
            string backupFile = null;
            bool linesNumberChanged = false;
            while (files.Count > 0)
            {
                // The chosen file is removed at the end of each pass. Example: with files [A,
                // this, B], the order is this, then A, then B.
                FileWindow fw = this;
                if (!files.Contains(this)) { fw = files[0]; }
                // The format must both start with "RINEX_" and end with "_Obs_Data"; other measure
                // formats are skipped without any message.
                if (fw.Format.StartsWith("RINEX_") && fw.Format.EndsWith("_Obs_Data"))
                {
                    if (_parent.dockPanel.ActiveDocument != fw) { fw.Activate(); }
                    // A true result triggers the follow-up steps: log the backup, record a history
                    // entry, save, and reload if needed.
                    if (fw.EditRinexObsDataHeader(out backupFile, out editNextFile, out linesNumberChanged))
                    {
                        // A backup path is only logged when the editor reports one; {FILE} in the
                        // localized text is replaced by that path.
                        if (backupFile != null)
                        {
                            _parent.WarningsWindow.AddMessage(new WarningMessage(MessageType.FileSaved,
                                Program.LangResx.GetString("log_msgFileBackupOk", Program.Options.LangCulture).Replace("{FILE}", backupFile), fw.ToString(),
                                MessageSource.Export, Program.LangResx.GetString("file_msgFileBackup", Program.Options.LangCulture), MessageImportance.Information));
                        }
                        _parent.HistoryWindow.AddOperation(
                            new HistoryWindow.HistoryOperation(
                                DateTime.Now,
                                Program.LangResx.GetString("hist_msgRinexHeaderEdit", Program.Options.LangCulture),
                                fw.ToString(),
                                _parent.ProjectWindow.GetCurrentProjectFilename()),
                            true);
                        // The save comes first, so that a reload after a change in line count
                        // reads the edited header back from disk.
                        fw.SaveFile();
                        if (linesNumberChanged) { fw.ReloadFile(); }
                    }
                }
                // Removing fw on every pass, edited or not, makes sure the while loop ends once
                // the list is empty.
                files.Remove(fw);
                if (!editNextFile) { break; } // no need to continue
            }
        }
		/// <summary>
		/// A thin pass-through: all three out values come straight from the grid editor.
		/// </summary>
		internal bool EditRinexObsDataHeader(out string backupFile, out bool editNextFile, out bool linesNumberChanged)
		{
			return gridEdit1.EditRinexObsDataHeader(out backupFile, out editNextFile, out linesNumberChanged);
		}

		/// <summary>
		/// Returns the print dialog's result. For browser content it always returns OK, even if the
		/// user cancels the browser's own dialog.
		/// </summary>
		public DialogResult PrintFile()
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();
			if (webBrowser1.Visible)
			{
				// The comparison is case-insensitive and uses a substring match, so any local path
				// containing the report file path counts as the framed report.
				string reportUrl = Program.GetInstallDir() + "report" + System.IO.Path.DirectorySeparatorChar + "report.html";
				if (webBrowser1.Document.Url.LocalPath.ToLowerInvariant().IndexOf(reportUrl.ToLowerInvariant()) > -1)
				{
					PrintHtmlPage(webBrowser1.Document.Window.Frames[1].Url.LocalPath, false);
				}
				else { webBrowser1.ShowPrintDialog(); }
				return DialogResult.OK;
			}
			// The grid is copied into the rich text box first, because _printDoc only lays out
			// rich text.
			if (gridEdit1.Visible) { GridEditToRichTextBox(); }
			// For fewer than 3000 lines, the pages are laid out before the dialog opens so that
			// the real page count bounds the range. For longer texts, layout waits until the user
			// confirms, and the dialog offers pages 1 to 9999 with 1–1 preselected. The last
			// argument forces a new layout when there are unsaved changes or no pages yet.
			if (this.richTextBox1.Lines.Length < 3000)
			{
				// The selection is passed as a two-element array {start, length}, so a
				// selection-only print can use it.
				_printDoc.PreparePrint(_file, ref this.richTextBox1, new int[] { this.richTextBox1.SelectionStart, this.richTextBox1.SelectionLength }, UnsavedChanges() || _printDoc.PagesCount == 0);
			}
			_printDoc.DefaultPageSettings = _parent.PageSettings;
			_printDoc.OriginAtMargins = true;
			_parent.printDialog.AllowCurrentPage = false;
			// The Selection option is offered only when some text is selected.
			_parent.printDialog.AllowSelection = (this.richTextBox1.SelectionLength > 0);
			_parent.printDialog.AllowSomePages = true;
			_parent.printDialog.PrinterSettings.Collate = true;
			if (this.richTextBox1.Lines.Length < 3000)
			{
				_parent.printDialog.PrinterSettings.MinimumPage = 1;
				_parent.printDialog.PrinterSettings.MaximumPage = _printDoc.PagesCount;
				// A range the user set earlier is kept unless it is unset (ToPage 0) or now too
				// long. Example: a range of 1–12 with only 8 pages becomes 1–8.
				if (_parent.printDialog.PrinterSettings.ToPage == 0 || _parent.printDialog.PrinterSettings.ToPage > _printDoc.PagesCount)
				{
					_parent.printDialog.PrinterSettings.FromPage = 1;
					_parent.printDialog.PrinterSettings.ToPage = _printDoc.PagesCount;
				}
			}
			else
			{
				_parent.printDialog.PrinterSettings.MinimumPage = 1;
				_parent.printDialog.PrinterSettings.MaximumPage = 9999;
				_parent.printDialog.PrinterSettings.FromPage = 1;
				_parent.printDialog.PrinterSettings.ToPage = 1;
			}
			Cursor.Current = System.Windows.Forms.Cursors.Default;
			DialogResult dialogResult = _parent.printDialog.ShowDialog(this);
			if (dialogResult == DialogResult.OK)
			{
				if (this.richTextBox1.Lines.Length >= 3000)
				{
					_printDoc.PreparePrint(_file, ref this.richTextBox1, new int[] { this.richTextBox1.SelectionStart, this.richTextBox1.SelectionLength }, UnsavedChanges() || _printDoc.PagesCount == 0);
				}
				// Print runs once per requested copy, so each copy is a separate print job.
				for (int i = 0; i < _parent.printDialog.PrinterSettings.Copies; i++) { _printDoc.Print(); }
			}
			return dialogResult;
		}

		internal void PrintPreview() { PrintPreview(false); }
		/// <summary>
		/// When updateSettingsOnly is true, the document is laid out and given the current page
		/// settings, but no dialog opens. Unlike PrintFile, layout always happens here, whatever
		/// the line count.
		/// </summary>
		internal void PrintPreview(bool updateSettingsOnly)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();
			if (webBrowser1.Visible)
			{
				string reportUrl = Program.GetInstallDir() + "report" + System.IO.Path.DirectorySeparatorChar + "report.html";
				if (webBrowser1.Document.Url.LocalPath.ToLowerInvariant().IndexOf(reportUrl.ToLowerInvariant()) > -1)
				{
					PrintHtmlPage(webBrowser1.Document.Window.Frames[1].Url.LocalPath, true);
				}
				else { webBrowser1.ShowPrintPreviewDialog(); }
				return;
			}
			if (gridEdit1.Visible) { GridEditToRichTextBox(); }
			_printDoc.PreparePrint(_file, ref this.richTextBox1, new int[] { this.richTextBox1.SelectionStart, this.richTextBox1.SelectionLength }, UnsavedChanges() || _printDoc.PagesCount == 0);
			_printDoc.DefaultPageSettings = _parent.PageSettings;
			_printDoc.OriginAtMargins = true;
			Cursor.Current = System.Windows.Forms.Cursors.Default;
			if (!updateSettingsOnly)
			{
				// The using block disposes the preview dialog once it closes.
				using (CoolPrintPreviewDialog printPreviewDialog = new CoolPrintPreviewDialog(_parent))
				{
					printPreviewDialog.Document = _printDoc;
					printPreviewDialog.Icon = _parent.Icon;
					printPreviewDialog.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// Loads the report content frame into a temporary browser parented to this window. Loading
		/// is asynchronous, so the real work happens in the DocumentCompleted handler picked by
		/// preview. Tag carries the main report window so that the handler can read the frame 0
		/// checkboxes.
		/// </summary>
		private void PrintHtmlPage(string url, bool preview)
		{
			WebBrowser webBrw = new System.Windows.Forms.WebBrowser();
			webBrw.Parent = this;
			if (preview) { webBrw.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(PreviewHtmlDocument); }
			else { webBrw.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(PrintHtmlDocument); }
			webBrw.Tag = webBrowser1.Document.Window;
			webBrw.Url = new System.Uri(url);
		}

		/// <summary>
		/// For each checkbox in frame 0 whose checked attribute reads "False", hides the element
		/// whose id is the checkbox id with "chk_" replaced by "block_". Example: an unchecked
		/// chk_summary hides block_summary. Any failure is swallowed, so the preview still opens
		/// with nothing hidden. The temporary browser is disposed after the dialog returns.
		/// </summary>
		private void PreviewHtmlDocument(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			WebBrowser webBrw = (WebBrowser)sender;
			HtmlWindow mainWindow = (HtmlWindow)webBrw.Tag;
			try
			{
				HtmlElement[] elements = mainWindow.Frames[0].Document.GetElementsByTagName("input").Cast<HtmlElement>().Where(
					delegate(HtmlElement elem) { return (elem.GetAttribute("type") == "checkbox" && elem.GetAttribute("checked") == "False"); }).ToArray();
				for (int j = 0; j < elements.Length; j++)
				{
					webBrw.Document.GetElementById(elements[j].GetAttribute("id").Replace("chk_", "block_")).Style = "display:none";
				}
			}
			catch (System.Exception) { }
			((WebBrowser)sender).ShowPrintPreviewDialog();
			((WebBrowser)sender).Dispose();
		}

		/// <summary>
		/// Same block hiding as PreviewHtmlDocument, followed by the print dialog instead of the
		/// preview. The temporary browser is then disposed.
		/// </summary>
		private void PrintHtmlDocument(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			WebBrowser webBrw = (WebBrowser)sender;
			HtmlWindow mainWindow = (HtmlWindow)webBrw.Tag;
			try
			{
				HtmlElement[] elements = mainWindow.Frames[0].Document.GetElementsByTagName("input").Cast<HtmlElement>().Where(
					delegate(HtmlElement elem) { return (elem.GetAttribute("type") == "checkbox" && elem.GetAttribute("checked") == "False"); }).ToArray();
				for (int j = 0; j < elements.Length; j++)
				{
					webBrw.Document.GetElementById(elements[j].GetAttribute("id").Replace("chk_", "block_")).Style = "display:none";
				}
			}
			catch (System.Exception) { }
			((WebBrowser)sender).ShowPrintDialog();
			((WebBrowser)sender).Dispose();
		}

		/// <summary>
		/// Only the grid view tracks a line terminator, so text and browser modes return null.
		/// </summary>
		internal string GetLineTerminator()
		{
			if (gridEdit1.Visible) { return gridEdit1.GetLineTerminator(); }
			return null;
		}

		/// <summary>
		/// Each conversion menu item is disabled when it matches the current terminator. Example:
		/// "\n" disables Unix, enables DOS and Mac, and the status label shows the format with
		/// spaces plus the localized Unix tag. Other terminators such as "\r\n" show the format
		/// alone.
		/// </summary>
		internal void SetLineTerminator(string lineTerminator)
		{
			if (gridEdit1.Visible)
			{
				gridEdit1.SetLineTerminator(lineTerminator);
				_parent.mnuFileConvertDos.Enabled = lineTerminator != "\r\n";
				_parent.mnuFileConvertUnix.Enabled = lineTerminator != "\n";
				_parent.mnuFileConvertMac.Enabled = lineTerminator != "\r";
				if (lineTerminator == "\n") { sslFormat.Text = Format.Replace("_", " ") + " [" + Program.LangResx.GetString("log_msgFileUnix", Program.Options.LangCulture) + "]"; }
				else if (lineTerminator == "\r") { sslFormat.Text = Format.Replace("_", " ") + " [" + Program.LangResx.GetString("log_msgFileMac", Program.Options.LangCulture) + "]"; }
				else { sslFormat.Text = Format.Replace("_", " "); }
				// Runs the cell-change handler with null arguments, so the same refresh that
				// follows a grid edit also follows a terminator change.
				gridEdit1_CellValueChanged(this, null);
			}
		}

		/// <summary>
		/// True only in grid mode, and only when the grid's list of active contextual controls
		/// contains name exactly (case-sensitive).
		/// </summary>
		internal bool ContextualFunctionAvailable(string name)
		{
			if (gridEdit1.Visible)
			{
				foreach (string cAct in gridEdit1.GetContextualActiveControls())
				{
					if (cAct == name) { return true; }
				}
				return false;
			}
			return false;
		}

		internal bool IsInGridMode()
		{
			return gridEdit1.Visible;
		}

		/// <summary>
		/// Display settings are read before binding. A null cadControl means unbinding, so the
		/// current settings are saved first. Processing settings are added to the drawing only for
		/// processor output of type Result.
		/// </summary>
		internal void BindToCadView(Drawing2D cadControl)
		{
			if (gridEdit1.Visible)
			{
				DisplaySettings moreSettings = GetFileDisplaySettings();
				if (cadControl == null) { SaveFileDisplaySettings(); }
				gridEdit1.BindToCadView(cadControl, moreSettings);
				if (_fileProc != null && _fileProcOutType == FileProcessor.OutputFileType.Result)
				{
					_parent.AddProcessingSettingsToCad(_fileProc, this);
				}
			}
		}

		/// <summary>
		/// Any exception during redraw is swallowed, so a failing drawing window cannot break the
		/// caller.
		/// </summary>
		private void RefreshCadView()
		{
			try
			{
				CadWindow cad = _parent.DrawingWindow;
				if (cad != null) { cad.RedrawAll(); };
			}
			catch (System.Exception) { }
		}

		/// <summary>
		/// Applies the lock to whichever editor is visible. The text box gets its background set
		/// back to the window color, which keeps its normal look while it is read-only.
		/// </summary>
		internal void LockFile(bool locked)
		{
			_isLocked = locked;
			if (gridEdit1.Visible) { gridEdit1.SetReadOnly(_isLocked); }
			else if (this.richTextBox1.Visible)
			{
				this.richTextBox1.ReadOnly = _isLocked;
				this.richTextBox1.BackColor = System.Drawing.SystemColors.Window;
			}

			// TrimEnd removes every trailing ¤ before one is appended again. A title ending in "*"
			// (unsaved) gets no ¤. Example: a locked "a.txt" shows "a.txt¤", while "a.txt*" stays
			// unchanged.
			this.Text = this.Text.TrimEnd(new char[] { '¤' });
			if (_isLocked && !this.Text.EndsWith("*")) this.Text = this.Text + "¤";
			_parent.mnuFileReadonly.Checked = _isLocked;
			mnuCtxtFileReadonly.Checked = _isLocked;
			// The parent's handlers are called with null arguments to refresh menus and toolbar
			// state that depend on the lock.
			_parent.dockPanel_ActiveDocumentChanged(null, null);
			_parent.tsGridLineType_SelectedIndexChanged(null, null);
			mnuCtxtFileRename.Enabled = _parent.mnuFileRename.Enabled;
			gridEdit1_SelectionChanged(null, GetSelection());
		}

		internal SelectionEventArgs GetSelection()
		{
			if (gridEdit1.Visible) { return gridEdit1.GetSelection(); }
			return null;
		}

		/// <summary>
		/// Moves the caret to the start or end of the file and returns whether it was already
		/// there. In grid mode, the start is the first non-fixed row at its first attribute with
		/// column 1, and the end is the last row at its last attribute with column equal to the
		/// attribute count. Any grid error leaves the result false. In the browser, the result is
		/// true only when there is no selection object; otherwise the selection is cleared and the
		/// result is false.
		/// </summary>
		internal bool GetActivePosition(bool startOfFile)
		{
			bool result = false;
			if (gridEdit1.Visible)
			{
				try
				{
					int changeSel = 0;
					string changeAttr = null;
					if (startOfFile)
					{
						changeSel = gridEdit1.GetFixedRowsCount();
						changeAttr = gridEdit1.GetRowAttributes(changeSel)[0];
						result = (gridEdit1.GetSelection().ActiveCell.X == changeSel && gridEdit1.GetSelection().ActiveCell.Y == 1);
					}
					else
					{
						// Example: 1 fixed row and 10 data rows give a last row index of 10.
						int lastRow = gridEdit1.GetFixedRowsCount() + gridEdit1.GetNotFixedRowsCount() - 1;
						changeSel = lastRow;
						string[] last = gridEdit1.GetRowAttributes(lastRow);
						// The active cell's Y is compared with last.Length, so the end position
						// counts columns from 1.
						changeAttr = last[last.Length - 1];
						result = (gridEdit1.GetSelection().ActiveCell.X == lastRow && gridEdit1.GetSelection().ActiveCell.Y == last.Length);
					}
					// SetSelection takes a file line, so the grid row is converted first.
					gridEdit1.SetSelection(gridEdit1.GetFileLineFromGridRow(changeSel), changeAttr, true, false);
				}
				catch (System.Exception) { }
			}
			else if (!gridEdit1.Visible && !webBrowser1.Visible)
			{
				// For text, the start is character 0 and the end is TextLength; the caret moves
				// with an empty selection either way.
				if (startOfFile)
				{
					result = (this.richTextBox1.SelectionStart == 0);
					this.richTextBox1.Select(0, 0);
				}
				else
				{
					result = (this.richTextBox1.SelectionStart == this.richTextBox1.TextLength);
					this.richTextBox1.Select(this.richTextBox1.TextLength, 0);
				}
			}
			else if (webBrowser1.Visible)
			{
				// Get selection for browser control
				mshtml.IHTMLDocument2 doc = null;
				string reportUrl = Program.GetInstallDir() + "report" + System.IO.Path.DirectorySeparatorChar + "report.html";
				if (webBrowser1.Document.Url.LocalPath.ToLowerInvariant().IndexOf(reportUrl.ToLowerInvariant()) > -1)
				{
					doc = webBrowser1.Document.Window.Frames[1].Document.DomDocument as mshtml.IHTMLDocument2;
				}
				else { doc = webBrowser1.Document.DomDocument as mshtml.IHTMLDocument2; }
				mshtml.IHTMLSelectionObject sel = doc.selection;
				if (sel != null) { sel.clear(); result = false; }
				else { result = true; }
			}
			return result;
		}

		/// <summary>
		/// Same cursor moves as GetActivePosition, without reporting the earlier position. Grid
		/// errors are swallowed.
		/// </summary>
		internal void SetActivePosition(bool startOfFile)
		{
			if (gridEdit1.Visible)
			{
				int changeSel = 0;
				string changeAttr = null;
				try
				{
					if (startOfFile)
					{
						changeSel = gridEdit1.GetFixedRowsCount();
						changeAttr = gridEdit1.GetRowAttributes(changeSel)[0];
					}
					else
					{
						int lastRow = gridEdit1.GetFixedRowsCount() + gridEdit1.GetNotFixedRowsCount() - 1;
						changeSel = lastRow;
						string[] last = gridEdit1.GetRowAttributes(lastRow);
						changeAttr = last[last.Length - 1];
					}
					gridEdit1.SetSelection(gridEdit1.GetFileLineFromGridRow(changeSel), changeAttr, true, false);
				}
				catch (System.Exception) { }
			}
			else
			{
				if (!gridEdit1.Visible && !webBrowser1.Visible)
				{
					if (startOfFile) { this.richTextBox1.Select(0, 0); }
					else { this.richTextBox1.Select(this.richTextBox1.TextLength, 0); }
				}
				else if (webBrowser1.Visible)
				{
					// Set selection for browser control
					mshtml.IHTMLDocument2 doc = null;
					string reportUrl = Program.GetInstallDir() + "report" + System.IO.Path.DirectorySeparatorChar + "report.html";
					if (webBrowser1.Document.Url.LocalPath.ToLowerInvariant().IndexOf(reportUrl.ToLowerInvariant()) > -1)
					{
						doc = webBrowser1.Document.Window.Frames[1].Document.DomDocument as mshtml.IHTMLDocument2;
					}
					else { doc = webBrowser1.Document.DomDocument as mshtml.IHTMLDocument2; }
					mshtml.IHTMLSelectionObject sel = doc.selection;
					if (sel != null) { sel.clear(); }
				}
			}
		}

		internal void SetSelection(int[] lines, bool selectAllColumns, bool resetSelection, bool raiseSelChange)
		{
			if (lines.Length > 0)
			{
				if (gridEdit1.Visible) { gridEdit1.SetSelection(lines, selectAllColumns, resetSelection, raiseSelChange); return; }
				int minLine = lines[0];
				int maxLine = lines[0];
				foreach (int l in lines)
				{
					if (l < minLine) { minLine = l; }
					if (l > maxLine) { maxLine = l; }
				}
				int startChar = this.richTextBox1.GetFirstCharIndexFromLine(minLine - 1);
				int stopChar = this.richTextBox1.GetFirstCharIndexFromLine(maxLine);
				if (stopChar < 0) { stopChar = this.richTextBox1.TextLength; }
				this.richTextBox1.Select(startChar, stopChar - startChar);
			}
		}

		/// <summary>
		/// In browser mode, searches for successive matches of textString and selects the first one
		/// whose parent element's sourceIndex equals line. The search stops quietly when no matches
		/// are left. Text mode is not handled here.
		/// </summary>
		internal void SetSelection(int line, string attrDescr, string textString, bool resetSelection, bool raiseSelChange)
		{
			if (gridEdit1.Visible) { gridEdit1.SetSelection(line, attrDescr, resetSelection, raiseSelChange); }
			else if (webBrowser1.Visible)
			{
				// Set selection for browser control
				mshtml.IHTMLDocument2 doc = null;
				string reportUrl = Program.GetInstallDir() + "report" + System.IO.Path.DirectorySeparatorChar + "report.html";
				if (webBrowser1.Document.Url.LocalPath.ToLowerInvariant().IndexOf(reportUrl.ToLowerInvariant()) > -1)
				{
					doc = webBrowser1.Document.Window.Frames[1].Document.DomDocument as mshtml.IHTMLDocument2;
				}
				else { doc = webBrowser1.Document.DomDocument as mshtml.IHTMLDocument2; }
				mshtml.IHTMLBodyElement body = ((mshtml.IHTMLBodyElement)doc.body);
				mshtml.IHTMLTxtRange range = null;
				while (true)
				{
					mshtml.IHTMLTxtRange rng = body.createTextRange();
					if (range != null)
					{
						// Narrow search from from end-of-range to end-of-document:
						mshtml.IHTMLTxtRange newRange = range;
						newRange.moveStart("word", 1);
						newRange.setEndPoint("EndToEnd", rng);
						rng = newRange;
					}
					// Find the string in the range (from end-of-range to end-of-document):
					if (!rng.findText(textString, 0, 0))
					{
						break; // Not found - break out of loop
					}
					if (rng.parentElement().sourceIndex == line)
					{
						try { rng.select(); } catch (System.Exception) { }
						return;
					}
					range = rng; // Continue search from end of current range
				}
			}
		}

		/// <summary>
		/// Acts only in text mode, selecting textString.Length characters from startChar.
		/// </summary>
		internal void SetSelection(int startChar, string textString)
		{
			if (!gridEdit1.Visible && !webBrowser1.Visible) { this.richTextBox1.Select(startChar, textString.Length); }
		}

		/// <summary>
		/// In the browser, selects a new text range made from the document body. In text mode, the
		/// caret goes to the start.
		/// </summary>
		internal void ResetSelection()
		{
			if (gridEdit1.Visible) { gridEdit1.ResetSelection(); }
			else if (webBrowser1.Visible)
			{
				// Set selection for browser control
				mshtml.IHTMLDocument2 doc = null;
				string reportUrl = Program.GetInstallDir() + "report" + System.IO.Path.DirectorySeparatorChar + "report.html";
				if (webBrowser1.Document.Url.LocalPath.ToLowerInvariant().IndexOf(reportUrl.ToLowerInvariant()) > -1)
				{
					doc = webBrowser1.Document.Window.Frames[1].Document.DomDocument as mshtml.IHTMLDocument2;
				}
				else { doc = webBrowser1.Document.DomDocument as mshtml.IHTMLDocument2; }
				mshtml.IHTMLTxtRange rng = ((mshtml.IHTMLBodyElement)doc.body).createTextRange();
				try { rng.select(); } catch (System.Exception) { }
			}
			else if (!gridEdit1.Visible) { this.richTextBox1.Select(0, 0); }
		}

		/// <summary>
		/// Outside grid mode, returns -1 with empty metadata, so callers can test for "no
		/// coordinates row".
		/// </summary>
		internal int GetFirstCoordinatesRow(out LtopMetadata metadata)
		{
			if (gridEdit1.Visible) { return gridEdit1.GetFirstCoordinatesRow(out metadata); }
			metadata = new LtopMetadata();
			return -1;
		}
		
		internal Dictionary<string, string> GetGridFileLineTypes()
		{
			if (gridEdit1.Visible) { return gridEdit1.GetFileLineTypes(false); }
			return new Dictionary<string, string>();
		}

		/// <summary>
		/// Collects the distinct line type names of the selected rows in the order they first
		/// appear. Outside grid mode the array is empty.
		/// </summary>
		internal string[] GetSelectedGridFileLineTypes()
		{
			List<string> gridFileLineTypesDes = new List<string>();
			if (gridEdit1.Visible)
			{
				SelectionEventArgs selection = gridEdit1.GetSelection();
				foreach (int sRow in selection.Rows)
				{
					int fLine = gridEdit1.GetFileLineFromGridRow(sRow);
					string fLineDes = gridEdit1.GetFileLineTypeName(fLine);
					if (!gridFileLineTypesDes.Contains(fLineDes)) { gridFileLineTypesDes.Add(fLineDes); }
				}
			}
			return gridFileLineTypesDes.ToArray();
		}

		internal string GetSelectedRowTypeDescr()
		{
			if (gridEdit1.Visible)
			{
				int gRow = gridEdit1.GetSelection().ActiveCell.X;
				int fLine = gridEdit1.GetFileLineFromGridRow(gRow);
				return gridEdit1.GetFileLineTypeDescr(fLine);
			}
			return null;
		}

		internal Dictionary<string, string> GetLineAttributes(string fileLineDescr)
		{
			if (gridEdit1.Visible) { return gridEdit1.GetLineTypeAttributes(fileLineDescr); }
			return new Dictionary<string, string>();
		}

		/// <summary>
		/// Returns the attribute names of the first selected row. The result is empty if the
		/// selected rows mix line types, and null outside grid mode.
		/// </summary>
		internal string[] GetSelectedRowsAttributes()
		{
			if (gridEdit1.Visible)
			{
				List<string> attrDescr = new List<string>();
				string firstLineType = null;
				foreach (int row in gridEdit1.GetSelection().Rows)
				{
					int fLine = gridEdit1.GetFileLineFromGridRow(row);
					if (firstLineType == null)
					{
						firstLineType = gridEdit1.GetFileLineTypeDescr(fLine);
						attrDescr.AddRange(gridEdit1.GetRowAttributes(row));
					}
					else if (firstLineType != gridEdit1.GetFileLineTypeDescr(fLine))
					{
						attrDescr = new List<string>();
						break;
					}
				}
				return attrDescr.ToArray();
			}
			return null;
		}

		/// <summary>
		/// Reads the attribute from the first selected row, and only when a cell has focus.
		/// </summary>
		internal object GetSelectedRowAttribute(string attrName)
		{
			if (gridEdit1.Visible && gridEdit1.GetFocusedCell() != null)
			{
				if (gridEdit1.GetSelection().Rows.Length > 0) { return gridEdit1.GetRowAttribute(gridEdit1.GetSelection().Rows[0], attrName); }
			}
			return null;
		}

		internal GridCellEventArgs GetCell(int row, int col)
		{
			if (gridEdit1.Visible) { return gridEdit1.GetCell(row, col); }
			return null;
		}

		internal GridCellEventArgs GetFocusedCell()
		{
			if (gridEdit1.Visible) { return gridEdit1.GetFocusedCell(); }
			return null;
		}

		internal void SetFocusedCell(int row, int col)
		{
			if (gridEdit1.Visible) { gridEdit1.SetFocusedCell(row, col); }
		}

		internal object GetCellValue(int row, int col)
		{
			if (gridEdit1.Visible) { return gridEdit1.GetCellValue(row, col); }
			return null;
		}

		internal DrawEntity[] GetDrawEntities()
		{
			if (gridEdit1.Visible) { return gridEdit1.GetDrawEntites(null); }
			return null;
		}

		/// <summary>
		/// lineId is 0-based in text mode. Grid mode returns null and browser mode returns an empty
		/// string, both with lineId 0.
		/// </summary>
		internal string GetTextLineAtChar(int charIndex, out int lineId)
		{
			lineId = 0;
			if (gridEdit1.Visible) { return null; }
			if (this.richTextBox1.Visible)
			{
				lineId = this.richTextBox1.GetLineFromCharIndex(charIndex);
				return this.richTextBox1.Lines[lineId].ToString();
			}
			return ""; // browser
		}

		internal void WebBrowserNavigate(string url)
		{
			if (webBrowser1.Visible)
			{
				webBrowser1.Navigate(url);
			}
		}

		internal void WebBrowserInvokeScript(string scriptName, object[] args)
		{
			if (webBrowser1.Visible)
			{
				webBrowser1.Document.InvokeScript(scriptName, args);
			}
		}

		internal void ShowWebBrowserPageSetupDialog()
		{
			if (webBrowser1.Visible)
			{
				webBrowser1.ShowPageSetupDialog();
			}
		}

		internal void AutoSizeCells(bool selectionOnly)
		{
			if (gridEdit1.Visible)
			{
				gridEdit1.AutoSizeCells(selectionOnly);
			}
		}

		/// <summary>
		/// The new rows take the line type chosen in the toolbar combo box. With nothing chosen,
		/// null is passed.
		/// </summary>
		internal void InsertRow(bool below)
		{
			string fileLine = null;
			if (_parent.tsGridLineType.SelectedItem != null)
			{
				fileLine = _parent.tsGridLineType.SelectedItem.ToString();
			}
			gridEdit1.InsertRows(gridEdit1.GetSelection().Rows, below, fileLine);
		}

		internal void AddPointObjects(Dictionary<KeyAttribute, object>[] attributes)
		{
			gridEdit1.AddPointObjects(attributes);
		}

		/// <summary>
		/// A confirmation is asked only when the selection includes partly selected rows and more
		/// than one row. {NUMBER} shows the row count, and No is the default button.
		/// </summary>
		internal void RemoveSelectedRow()
		{
			SelectionEventArgs selection = gridEdit1.GetSelection();
			if (!selection.OnlyFullRows && selection.Rows.Length > 1)
			{
				if (MessageBox.Show(this, Program.LangResx.GetString("file_msgEditRemoveNotFullRows", Program.Options.LangCulture).Replace("{NUMBER}", selection.Rows.Length.ToString()),
					mnuCtxtEditRemove.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No) return;
			}
			gridEdit1.RemoveRows(selection.Rows);
			selection = null;
		}

		internal void SortSelection(bool ascending)
		{
			gridEdit1.SortSelection(ascending);
		}

		internal string GroupLtopMeasTypes()
		{
			return gridEdit1.GroupLtopMeasuresTypes();
		}

		/// <summary>
		/// An exception from the grid history counts as "nothing to redo".
		/// </summary>
		internal bool RedoAvailable()
		{
			if (gridEdit1.Visible)
			{
				try { return gridEdit1.History.RedoAvailable(); }
				catch { return false; }
			}
			return this.richTextBox1.CanRedo;
		}
		internal void Redo()
		{
			if (gridEdit1.Visible)
			{
				gridEdit1.History.Redo();
				return;
			}
			this.richTextBox1.Redo();
		}
		/// <summary>
		/// An exception from the grid history counts as "nothing to undo".
		/// </summary>
		internal bool UndoAvailable()
		{
			if (gridEdit1.Visible)
			{
				try { return gridEdit1.History.UndoAvailable(); }
				catch { return false; }
			}
			return this.richTextBox1.CanUndo;
		}
		internal void Undo()
		{
			if (gridEdit1.Visible)
			{
				gridEdit1.History.Undo();
				return;
			}
			this.richTextBox1.Undo();
		}
		internal void CutToClipboard()
		{
			if (gridEdit1.Visible) { gridEdit1.CutToClipboard(); }
			else { this.richTextBox1.Cut(); }
		}
		internal void CopyToClipboard()
		{
			if (gridEdit1.Visible) { gridEdit1.CopyToClipboard(); }
			else { this.richTextBox1.Copy(); }
		}
		internal void PasteFromClipboard(bool insertionMode)
		{
			if (gridEdit1.Visible) { gridEdit1.PasteFromClipboard(insertionMode); }
			else { this.richTextBox1.Paste(); }
		}
		internal void DeleteSelection()
		{
			if (gridEdit1.Visible) { gridEdit1.DeleteSelection(); }
			else { this.richTextBox1.SelectedText = ""; }
		}
		/// <summary>
		/// Discarding sets RMS to 9999 on every selected row. Recovering removes the value when RMS
		/// is missing or exactly 9999 as a double, and otherwise writes the existing value back.
		/// The menu item then offers the opposite action: recover (green) after a discard, discard
		/// (red) after a recovery.
		/// </summary>
		internal void DiscardLtopMeasure(bool discard)
		{
			if (gridEdit1.Visible)
			{
				int[] rows = gridEdit1.GetSelection().Rows;
				object rowAttr = (double)9999;
				for (int i = 0; i < rows.Length; i++)
				{
					if (!discard)
					{
						object currAttr = null;
						gridEdit1.GetRowAttribute(rows[i], "RMS", out currAttr);
						// Example: a stored RMS of 9999.0 becomes null on recovery, while 0.003 is
						// kept as it is.
						if (currAttr == null || (currAttr.GetType() == typeof(double) && (double)currAttr == 9999))
						{
							rowAttr = null;
						}
						else
						{
							rowAttr = currAttr;
						}
					}
					gridEdit1.SetRowAttribute(rows[i], "RMS", rowAttr, discard);
				}
				if (!discard)
				{
					_parent.mnuEditLtopMeasDiscard.Text = Program.LangResx.GetString("main_mnuEditLtopMeasDiscard", Program.Options.LangCulture);
					_parent.mnuEditLtopMeasDiscard.Image = Properties.Resources.light_red;
				}
				else
				{
					_parent.mnuEditLtopMeasDiscard.Text = Program.LangResx.GetString("main_mnuEditLtopMeasRecover", Program.Options.LangCulture);
					_parent.mnuEditLtopMeasDiscard.Image = Properties.Resources.light_green;
				}
			}
		}
	}
}
