/*
 * Collects the end-of-processing events of one or more file processors and, once none of the
 * collected entries is still Inactive, shows a modeless summary list with one row per processed
 * file. Each Terminated event is stored in _fileProcessed, and display is then moved onto the
 * window's thread through Invoke. ShowCalculationResult rebuilds the list and sets the title by
 * the worst status (error, then cancelled, then warning). When every row succeeded it also starts
 * a five-second auto-close timer, which is stopped by a selection change, by opening the context
 * menu or by the recalculation button. The column getters turn each stored status into an icon, a
 * text and a message, while the menu and double-click handlers open input, output, report or log
 * files through the MainForm. Column widths are saved to settings on closing and restored on load.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using dortavel.geodesy.geosuite.transformer;

namespace dortavel.geodesy.geosuite
{
	/// <summary>
	/// Summary description for CalculationResultWindow.
	/// </summary>
	internal class CalculationResultWindow : System.Windows.Forms.Form
	{
		#region Fields/Basic Properties

		/// <summary>
		/// Main window through which files and log or report windows are opened, and whose project
		/// folder supplies the calculation object.
		/// </summary>
		private MainForm _parent;
		private Transformer _transformer;
		private project.Calculation _calculationObject;

		/// <summary>
		/// Every Terminated event is appended here in arrival order. The list feeds both the result
		/// rows and the file choice in btnCalc_Click, and it is replaced by an empty list when the
		/// window closes.
		/// </summary>
		private List<FileProcessor.FileProcessingEventArgs> _fileProcessed = new List<FileProcessor.FileProcessingEventArgs>();

		/// <summary>
		/// When set, warning rows show a popup hint in the message column, and a double-click opens
		/// the log window instead of the output file.
		/// </summary>
		private bool _showWarningsInPopup = false;
		/// <summary>
		/// Controls whether btnCalc is shown. When it is hidden, btnOk is centred instead.
		/// </summary>
		private bool _allowModifyRestart = true;

		/// <summary>
		/// Auto-close timer. It is enabled only for an all-success result and is switched off by
		/// any user interaction that is handled below.
		/// </summary>
		private Timer _tmrClose = new Timer();

		private System.ComponentModel.IContainer components;
		private BrightIdeasSoftware.FastObjectListView flvResults;
		private BrightIdeasSoftware.OLVColumn colResCat;
		private BrightIdeasSoftware.OLVColumn colResStatus;
		private BrightIdeasSoftware.OLVColumn colResMessage;
		private BrightIdeasSoftware.OLVColumn colResFile;
		private System.Windows.Forms.ContextMenuStrip mnuFile;
		private System.Windows.Forms.ToolStripMenuItem mnuFileOpenInput;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCalc;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblWarnings;
		private System.Windows.Forms.ToolStripMenuItem mnuFileOpenOutput;
		private System.Windows.Forms.ToolStripSeparator mnuFileSep;
		private System.Windows.Forms.ToolStripMenuItem mnuFileCopy;
		private System.Windows.Forms.ImageList imlIcons;
		private System.Windows.Forms.ToolStripMenuItem mnuFileOpenReport;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem mnuFileNext;
		private System.Windows.Forms.ToolStripMenuItem mnuFilePrevious;
		private System.Windows.Forms.ToolStripMenuItem mnuFileOpenLog;

		private delegate void ShowCalculationResultCallback();

		/// <summary>
		/// calcObject may be null (see the two-argument constructor). It can later be replaced from
		/// the project folder in FileProcessor_Terminated.
		/// </summary>
		internal CalculationResultWindow(MainForm parent, Transformer transformer, project.Calculation calcObject)
		{
			_parent = parent;
			_transformer = transformer;
			_calculationObject = calcObject;

			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
		}

		/// <summary>
		/// A calculation that is not in a project (e.g. a conversion started from the Tools menu).
		/// </summary>
		internal CalculationResultWindow(MainForm parent, Transformer transformer) : this(parent, transformer, null)
		{
		}

		/// <summary>
		/// Attach a file processor to this window. The window will show processing information, progress and results.
		/// </summary>
		/// <param name="fileProc">The file processor.</param>
		/// <param name="popupWarnings">Indicates if warnings are to be displayed as popup messages.</param>
		internal void AttachFileProcessor(ref FileProcessor fileProc, bool popupWarnings, bool allowModifyRestart)
		{
			// Only Terminated is subscribed, so the window appears only when a processor finishes.
			// Each call overwrites both flags, so with several processors the values from the last
			// call apply.
			fileProc.Terminated += new FileProcessor.TerminatedEventHandler(FileProcessor_Terminated);

			this._showWarningsInPopup = popupWarnings;
			this._allowModifyRestart = allowModifyRestart;
		}

		/// <summary>
		/// Display is deferred while any recorded entry still reports Inactive. The next Terminated
		/// event repeats the check over the whole list.
		/// </summary>
		private void FileProcessor_Terminated(object sender, FileProcessor.FileProcessingEventArgs fileProc)
		{
			_fileProcessed.Add(fileProc);

			// Check for awaited files
			for (int i = 0; i < _fileProcessed.Count; i++)
			{

				if (_fileProcessed[i].Status == FileProcessor.FileProcessingStatus.Inactive)
				{
					//
					// Still waiting for a file to be processed
					//
					return;
				}
			}

			// Both the project folder and the event's ProjectId must be non-null. Otherwise
			// _calculationObject keeps its earlier value.
			if ((_parent.ProjectWindow.ProjectFolder != null) && (fileProc.ProjectId != null))
			{
				_calculationObject = _parent.ProjectWindow.ProjectFolder.GetCalculation(fileProc.ProjectId);
			}

			//
			// Standard interface mechanism: invoke event to the form's thread
			//
			ShowCalculationResultCallback del = new ShowCalculationResultCallback(ShowCalculationResult);
			// Invoke runs ShowCalculationResult on the window's thread and waits for it. Any
			// exception, such as one from a window whose handle is already gone, is discarded so
			// that it does not reach the processor that raised the event.
			try { this.Invoke(del); }
			catch { }
		}

		/// <summary>
		/// Rebuilds the whole list from _fileProcessed on each call, so showing it again after more
		/// events adds no duplicate rows.
		/// </summary>
		private void ShowCalculationResult()
		{
			btnCalc.Visible = this._allowModifyRestart;
			// Example: with a form width of 800 and a button width of 80, Left becomes (800 - 80)
			// / 2 = 360.
			if (!this._allowModifyRestart) btnOk.Left = (this.Width - btnOk.Width) / 2;

			if (!this.Visible)
			{
				//
				// Show in modeless mode so that user can work with all other windows
				// (But it will stay on top of the main window)
				//
				this.Show(_parent);
			}

			// BeginUpdate and EndUpdate bracket the clear-and-add so that the list redraws once.
			flvResults.BeginUpdate();
			flvResults.ClearObjects();

			ArrayList calculationResults = new ArrayList();
			bool warningsFound = false;
			bool errorsFound = false;
			bool cancelledFilesFound = false;

			// The three flags are collected independently, and the else-if chain below picks the
			// title. For example, one Warning row plus one Cancelled row gives the cancelled title
			// in black.
			for (int i = 0; i < _fileProcessed.Count; i++)
			{
				calculationResults.Add(new CalculationResult(_fileProcessed[i]));

				if (_fileProcessed[i].Status == FileProcessor.FileProcessingStatus.Error)
				{
					errorsFound = true;
				}
				else if (_fileProcessed[i].Status == FileProcessor.FileProcessingStatus.Cancelled)
				{
					cancelledFilesFound = true;
				}
				else if (_fileProcessed[i].Status == FileProcessor.FileProcessingStatus.Warning)
				{
					warningsFound = true;
				}
			}

			if (errorsFound)
			{
				this.lblTitle.ForeColor = System.Drawing.Color.Red;
				// {NAME} in the localized title is replaced by the transformer's ToString text.
				this.lblTitle.Text = Program.LangResx.GetString("calc_lblTitleError", Program.Options.LangCulture).Replace("{NAME}", _transformer.ToString());
			}
			else if (cancelledFilesFound)
			{
				this.lblTitle.ForeColor = System.Drawing.Color.Black;
				this.lblTitle.Text = Program.LangResx.GetString("calc_lblTitleCancelled", Program.Options.LangCulture).Replace("{NAME}", _transformer.ToString());
			}
			else if (warningsFound)
			{
				this.lblTitle.ForeColor = System.Drawing.Color.Chocolate;
				this.lblTitle.Text = Program.LangResx.GetString("calc_lblTitleWarning", Program.Options.LangCulture).Replace("{NAME}", _transformer.ToString());
			}
			else 
			{
				this.lblTitle.ForeColor = System.Drawing.Color.Green;
				this.lblTitle.Text = Program.LangResx.GetString("calc_lblTitleSuccess", Program.Options.LangCulture).Replace("{NAME}", _transformer.ToString());
				// Interval 5000 ms means the window closes five seconds after a fully successful
				// run unless the timer is switched off first.
				_tmrClose.Tick += new EventHandler(tmrClose_Tick);
				_tmrClose.Interval = 5000;
				_tmrClose.Enabled = true;
			}

			flvResults.AddObjects(calculationResults);
			flvResults.EndUpdate();

			// bring the windows to the front to see the calculation status
			this.Activate();
		}

		/// <summary>
		/// Close raises FormClosing, which saves the column widths.
		/// </summary>
		private void tmrClose_Tick(object sender, EventArgs e)
		{
			Close();
		}

		#endregion

		#region Form events

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Saved widths are applied by position, so the collection is expected to hold no more
		/// numeric strings than there are columns. int.Parse throws on a non-numeric entry.
		/// </summary>
		private void CalculationResultWindow_Load(object sender, System.EventArgs e)
		{
			MainForm.UpdateUI(this);
			//
			// Load column widths from default settings
			//
			if(Properties.Settings.Default.CalcResultsColWith !=null)
			{
				for(int i=0; i<Properties.Settings.Default.CalcResultsColWith.Count; i++)
					this.flvResults.Columns[i].Width = int.Parse(Properties.Settings.Default.CalcResultsColWith[i]);
			}

			// Installs the column getters that render each CalculationResult row.
			InitializeFastListView();

			//
			// Adjust size of form to avoid vertical scrollbar
			//
			this.Height = 60 + this.Height - this.flvResults.ClientSize.Height + this.flvResults.Items.Count * 22;
		}

		/// <summary>
		/// Widths are stored in column order, matching the positional reading in Load.
		/// </summary>
		private void CalculationResultWindow_FormClosing(object sender, FormClosingEventArgs e)
		{

			//
			// Save parameters of the window before closing it
			//
			Properties.Settings.Default.CalcResultsColWith = new System.Collections.Specialized.StringCollection();
			for(int i=0; i<this.flvResults.Columns.Count; i++)
				Properties.Settings.Default.CalcResultsColWith.Add(this.flvResults.Columns[i].Width.ToString());

			_fileProcessed = new List<FileProcessor.FileProcessingEventArgs>();
			this._transformer = null;
			this.Dispose();
		}


		#endregion

		#region Fast list view

		/// <summary>
		/// The getters cast every model object to CalculationResult, so only such wrappers may be
		/// added to flvResults.
		/// </summary>
		private void InitializeFastListView()
		{
			//
			// Category column
			//
			colResCat.ImageGetter = (object w) =>
				{
					// Indices follow the key order in imlIcons: 0 warning, 1 error, 2 check, 3
					// stop. Error and any other status get 1.
					if (((CalculationResult)w).Status == FileProcessor.FileProcessingStatus.Success) return 2;
					if (((CalculationResult)w).Status == FileProcessor.FileProcessingStatus.Warning) return 0;
					if (((CalculationResult)w).Status == FileProcessor.FileProcessingStatus.Cancelled) return 3;
					return 1;
				};

			//
			// File column
			//
			colResFile.AspectGetter = (object w) =>
				{
					try
					{
						// The DirTemp setting replaces the system temp path when it is non-empty.
						// Both paths are compared without a trailing separator and in lower case,
						// so "C:\Temp\" and "c:\temp" match and the file is shown as a localized
						// temp-file label.
						string tempFileDir = System.IO.Path.GetTempPath();
						if (dortavel.geodesy.fileeditor.Properties.Settings.Default.DirTemp != "")
						{
							tempFileDir = dortavel.geodesy.fileeditor.Properties.Settings.Default.DirTemp;
						}
						if (System.IO.Path.GetDirectoryName(((CalculationResult)w).FileProc.InputFile).TrimEnd(System.IO.Path.DirectorySeparatorChar).ToLowerInvariant()
							.CompareTo(tempFileDir.TrimEnd(System.IO.Path.DirectorySeparatorChar).ToLowerInvariant()) == 0)
						{
							return Program.LangResx.GetString("calc_msgTempFile", Program.Options.LangCulture);
						}
						else
						{
							return System.IO.Path.GetFileName(((CalculationResult)w).FileProc.InputFile);
						}
					}
					catch (Exception)
					{
						// Any failure, including a null InputFile (GetDirectoryName then returns
						// null and TrimEnd throws), falls back to the raw InputFile value.
						return ((CalculationResult)w).FileProc.InputFile;
					}
				};

			//
			// Status column
			//
			colResStatus.AspectGetter = (object w) =>
					{
						// Success, Warning and Cancelled get their own text. Every other status
						// gets the error text.
						if (((CalculationResult)w).Status == FileProcessor.FileProcessingStatus.Success)
						{
							return Program.LangResx.GetString("batc_msgProcessSuccess", Program.Options.LangCulture);
						}
						if (((CalculationResult)w).Status == FileProcessor.FileProcessingStatus.Warning)
						{
							return Program.LangResx.GetString("batc_msgProcessWarning", Program.Options.LangCulture);
						}
						if (((CalculationResult)w).Status == FileProcessor.FileProcessingStatus.Cancelled)
						{
							return Program.LangResx.GetString("batc_msgProcessCancelled", Program.Options.LangCulture);
						}
						return Program.LangResx.GetString("batc_msgProcessError", Program.Options.LangCulture);
					};

			//
			// Message column
			//
			colResMessage.AspectGetter = (object w) =>
				{
					// For Error rows, the first message with Error importance is returned, or null
					// if there is none. That message is also written to the column-wide
					// ToolTipText, so the tooltip holds the last error text evaluated.
					if (((CalculationResult)w).Status == FileProcessor.FileProcessingStatus.Error)
					{
						WarningMessage[] wMsgs = ((CalculationResult)w).FileProc.FileProcessorObject.GetWarningMessages(FileProcessor.CalculationWarningMessageContext.All);
						for(int xx =0; xx < wMsgs.Length; xx++)
						{
							if (wMsgs[xx].Importance == MessageImportance.Error)
							{
								colResMessage.ToolTipText = wMsgs[xx].Message;
								return wMsgs[xx].Message;
							}
						}
						return null;
					}
					else if (((CalculationResult)w).Status == FileProcessor.FileProcessingStatus.Warning)
					{
						if (_showWarningsInPopup)
						{
							return Program.LangResx.GetString("calc_lblWarningsPopup", Program.Options.LangCulture);
						}
						else
						{
							// {NAME} becomes the row's output file path.
							return Program.LangResx.GetString("calc_msgMessageWarnings", Program.Options.LangCulture).Replace("{NAME}", ((CalculationResult)w).FileProc.OutputFile);
						}
					}
					return "-";
				};

			//
			// force the ToolTipText to AspectGetString
			//
			flvResults.CellToolTipShowing += delegate(object sender, BrightIdeasSoftware.ToolTipShowingEventArgs args)
				{
					// The tooltip shows the cell's own text, so a truncated cell can be read in
					// full.
					CalculationResult res = (CalculationResult)args.Model;
					args.Text = args.SubItem.Text;
				};
		}

		/// <summary>
		/// Value wrapper that is added to the list for each stored event. Every property reads
		/// straight through to the wrapped event args.
		/// </summary>
		private struct CalculationResult
		{
			FileProcessor.FileProcessingEventArgs _fileProc;
			internal CalculationResult(FileProcessor.FileProcessingEventArgs fileProc)
			{
				_fileProc = fileProc;
			}

			internal FileProcessor.FileProcessingEventArgs FileProc
			{
				get { return (this._fileProc); }
			}

			internal FileProcessor.FileProcessingStatus Status
			{
				get { return (this._fileProc.Status); }
			}

			internal string InputFile
			{
				get { return (this._fileProc.InputFile); }
			}

			internal string OutputFile
			{
				get { return (this._fileProc.OutputFile); }
			}
		}

		#endregion

		#region List view

		/// <summary>
		/// Opening the menu stops auto-close. Because | binds tighter than &amp;&amp;, the output
		/// and report conditions read as "a row is selected and its status is Success or Warning",
		/// so the casts run only when a row is selected.
		/// </summary>
		private void mnuFile_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			_tmrClose.Enabled = false;

			mnuFileOpenInput.Enabled = this.flvResults.SelectedIndices.Count > 0;

			mnuFileOpenOutput.Enabled = this.flvResults.SelectedIndices.Count > 0 &&
										((CalculationResult)flvResults.SelectedObject).Status == FileProcessor.FileProcessingStatus.Success |
										 ((CalculationResult)flvResults.SelectedObject).Status == FileProcessor.FileProcessingStatus.Warning;

			mnuFileOpenReport.Enabled = (this.flvResults.SelectedIndices.Count > 0 &&
											((CalculationResult)flvResults.SelectedObject).Status == FileProcessor.FileProcessingStatus.Success |
											 ((CalculationResult)flvResults.SelectedObject).Status == FileProcessor.FileProcessingStatus.Warning) &&
											 ((CalculationResult)flvResults.SelectedObject).FileProc.ReportFile != null;

			mnuFileCopy.Enabled = this.flvResults.SelectedIndices.Count > 0;
			mnuFilePrevious.Enabled = this.flvResults.SelectedIndices.Count > 0 && this.flvResults.SelectedIndex > 0;
			mnuFileNext.Enabled = this.flvResults.SelectedIndices.Count > 0 && flvResults.SelectedIndex > this.flvResults.SelectedIndices.Count - 1;
		}

		private void mnuFileOpenInput_Click(object sender, System.EventArgs e)
		{
			this._parent.OpenFile(((CalculationResult)flvResults.SelectedObject).FileProc.InputFile);
		}

		/// <summary>
		/// An already open window for the output file is reused. Otherwise the file is opened
		/// through the longer OpenFile overload.
		/// </summary>
		private void mnuFileOpenOutput_Click(object sender, System.EventArgs e)
		{
			//
			// First test if file is already opened
			//
			FileWindow win = this._parent.GetFileWindow(((CalculationResult)flvResults.SelectedObject).OutputFile);
			if (win != null)
			{
				win.Show();
				return;
			}

			//
			// If not, open file
			//
			this._parent.OpenFile(((CalculationResult)flvResults.SelectedObject).OutputFile, null, null, false, false, null, false);
		}

		/// <summary>
		/// Without popup warnings, a Success or Warning row opens its report if it has one, and
		/// otherwise its output file. With popup warnings, only Warning rows react, and they open
		/// the log window.
		/// </summary>
		private void flvResults_DoubleClick(object sender, System.EventArgs e)
		{
			if (!_showWarningsInPopup)
			{
				if (this.flvResults.SelectedIndices.Count > 0)
				{

					//
					// Handle double-click on a successful entry or an entry with warnings
					//
					if ((((CalculationResult)flvResults.SelectedObject).Status == FileProcessor.FileProcessingStatus.Success) |
						(((CalculationResult)flvResults.SelectedObject).Status == FileProcessor.FileProcessingStatus.Warning))
					{
						// A row with a report opens the report, any other its output file.
						if (((CalculationResult)flvResults.SelectedObject).FileProc.ReportFile != null)
						{
							mnuFileOpenReport_Click(sender, e);
						}
						else
						{
							mnuFileOpenOutput_Click(sender, e);
						}
					}
				}
			}
			else
			{
				if (this.flvResults.SelectedIndices.Count > 0)
				{
					if (((CalculationResult)flvResults.SelectedObject).Status == FileProcessor.FileProcessingStatus.Warning)
					{
						//
						// Get file processor object of selected warning
						//
						FileProcessor.FileProcessingEventArgs fileProc = ((CalculationResult)flvResults.SelectedObject).FileProc;

						//
						// Passing this object to the main window will open the output file and show warnings
						//
						_parent.OpenCalculationLogWindow(fileProc.FileProcessorObject);
					}

				}
			}
		}

		/// <summary>
		/// The status text is taken from the row's ImageKey, followed by the first three subitem
		/// texts separated by tabs and ending with a newline. The menu item is enabled only with a
		/// selection, and the += makes the value non-null before SetText.
		/// </summary>
		private void mnuFileCopy_Click(object sender, System.EventArgs e)
		{
			string clipboardValue = null;
			foreach (int selectedIndex in this.flvResults.SelectedIndices)
			{
				System.Windows.Forms.ListViewItem item = flvResults.Items[selectedIndex];
				switch (item.ImageKey)
				{
					case "btnError.gif":
						clipboardValue = Program.LangResx.GetString("batc_msgProcessError", Program.Options.LangCulture);
						break;
					case "btnWarning.gif":
						clipboardValue = Program.LangResx.GetString("batc_msgProcessWarning", Program.Options.LangCulture);
						break;
					case "btnCheck.gif":
						clipboardValue = Program.LangResx.GetString("batc_msgProcessSuccess", Program.Options.LangCulture);
						break;
					case "btnStop.gif":
						clipboardValue = Program.LangResx.GetString("batc_msgProcessCancelled", Program.Options.LangCulture);
						break;
				}
				clipboardValue += "\t" + item.SubItems[0].Text + "\t" + item.SubItems[1].Text + "\t" + item.SubItems[2].Text + "\n";
			};
			Clipboard.SetText(clipboardValue);
		}

		/// <summary>
		/// Works only with exactly one selected row. It moves the selection up by one and then runs
		/// the same action as a double-click on the new row.
		/// </summary>
		private void mnuCtxtPrevious_Click(object sender, System.EventArgs e)
		{
			// Check if exactly one items selected
			if (this.flvResults.SelectedIndices.Count == 1)
			{
				// Get selected item and open previous item
				int index = flvResults.SelectedIndices[0];
				flvResults.Items[index].Selected = false;
				flvResults.Items[index - 1].Selected = true;

				flvResults_DoubleClick(sender, e);
			}
		}

		/// <summary>
		/// Same as the previous-row handler, but it moves the selection down by one.
		/// </summary>
		private void mnuCtxtNext_Click(object sender, System.EventArgs e)
		{
			// Check if exactly one items selected
			if (this.flvResults.SelectedIndices.Count == 1)
			{
				// Get selected item and open next item
				int index = flvResults.SelectedIndices[0];
				flvResults.Items[index].Selected = false;
				flvResults.Items[index + 1].Selected = true;

				flvResults_DoubleClick(sender, e);
			}
		}

		#endregion

		#region Recalc/edit

		/// <summary>
		/// Handle recalculation after editing settings
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCalc_Click(object sender, System.EventArgs e)
		{
			// The input file to open is chosen in this order: the first Error row that has an
			// input file (which stops the scan), then the last Warning row's input, then the first
			// entry's input. Example: [Warning B, Success A] opens B's input, and EditCalculation
			// then gets the first entry, B.
			_tmrClose.Enabled = false;

			// First open input file if not done yet
			FileProcessor.FileProcessingEventArgs fileProc = null;

			if (this._fileProcessed.Count > 0)
			{
				string inFileName = null;
				string inFileNameWarning = null;

				foreach (FileProcessor.FileProcessingEventArgs c in this._fileProcessed)
				{
					if (c.Status == FileProcessor.FileProcessingStatus.Error)
					{
						inFileName = c.InputFile;

						if (inFileName != null)
						{
							break;
						}
						else
						{
							fileProc = c;
							break;
						}
					}
					if (c.Status == FileProcessor.FileProcessingStatus.Warning)
					{
						inFileNameWarning = c.InputFile;

						if ((inFileName == null) && (inFileNameWarning == null))
						{
							fileProc = c;
						}
					}

				}
				if (inFileName != null)
				{
					this._parent.OpenFile(inFileName);
				}
				else if (inFileNameWarning != null)
				{
					this._parent.OpenFile(inFileNameWarning);
				}
				else
				{
					this._parent.OpenFile(this._fileProcessed[0].InputFile);
				}
			}

			this.Hide();
			// Lets the Hide take effect before EditCalculation starts.
			System.Windows.Forms.Application.DoEvents();

			//
			// Second recalculate
			//

			if (fileProc == null) fileProc = this._fileProcessed[0];

			// The window closes only after EditCalculation returns.
			this._parent.EditCalculation(fileProc.FileProcessorObject, false);

			// Close this window
			this.Close();
		}

		#endregion

		/// <summary>
		/// Any selection change cancels auto-close.
		/// </summary>
		private void flvResults_SelectedIndexChanged(object sender, EventArgs e)
		{
			_tmrClose.Enabled = false;
		}

		/// <summary>
		/// An open log window for the processor's Id is brought forward. Otherwise a new log window
		/// is opened. Any exception, including the unboxing failure when no row is selected, is
		/// discarded.
		/// </summary>
		private void mnuFileOpenLog_Click(object sender, EventArgs e)
		{
			try
			{
				FileProcessor.FileProcessingEventArgs fileProc = ((CalculationResult)flvResults.SelectedObject).FileProc;

				FileWindow win = this._parent.GetFileWindowByCalculation(
					fileProc.FileProcessorObject.Id, FileProcessor.OutputFileType.Log);

				if (win != null)
				{
					win.Activate();
				}
				else
				{
					this._parent.OpenCalculationLogWindow(fileProc.FileProcessorObject);
				}
			}
			catch (Exception)
			{
			}
		}

		private void mnuFileOpenReport_Click(object sender, EventArgs e)
		{
			FileProcessor.FileProcessingEventArgs fileProc = ((CalculationResult)flvResults.SelectedObject).FileProc;

			// winReport holds the window of type Result, and winProtocol holds the window of type
			// Report.
			FileWindow winReport = this._parent.GetFileWindowByCalculation(fileProc.FileProcessorObject.Id, FileProcessor.OutputFileType.Result);
			FileWindow winProtocol = this._parent.GetFileWindowByCalculation(fileProc.FileProcessorObject.Id, FileProcessor.OutputFileType.Report);

			// An open protocol (report) window takes priority. Else the report is opened, linked
			// to the result window when that is open.
			if (winProtocol != null)
			{
				winProtocol.Activate();
				return;
			}

			if (fileProc.ReportFile != null)
			{
				this._parent.OpenCalculationReportWindow(fileProc.FileProcessorObject, winReport);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The image keys are set in the order 0 warning, 1 error, 2 check, 3 stop, which is the
		/// order the category ImageGetter and the Copy switch rely on. MultiSelect is off, so at
		/// most one row is selected. btnOk serves as both AcceptButton and CancelButton, so Enter
		/// and Esc both close the window.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculationResultWindow));
			this.flvResults = new BrightIdeasSoftware.FastObjectListView();
			this.colResCat = new BrightIdeasSoftware.OLVColumn();
			this.colResFile = new BrightIdeasSoftware.OLVColumn();
			this.colResStatus = new BrightIdeasSoftware.OLVColumn();
			this.colResMessage = new BrightIdeasSoftware.OLVColumn();
			this.mnuFile = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuFileOpenInput = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileOpenOutput = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileOpenReport = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileOpenLog = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileSep = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFileCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFileNext = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFilePrevious = new System.Windows.Forms.ToolStripMenuItem();
			this.imlIcons = new System.Windows.Forms.ImageList(this.components);
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCalc = new System.Windows.Forms.Button();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblWarnings = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.flvResults)).BeginInit();
			this.mnuFile.SuspendLayout();
			this.SuspendLayout();
			// 
			// flvResults
			// 
			this.flvResults.AllColumns.Add(this.colResCat);
			this.flvResults.AllColumns.Add(this.colResFile);
			this.flvResults.AllColumns.Add(this.colResStatus);
			this.flvResults.AllColumns.Add(this.colResMessage);
			this.flvResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.flvResults.AutoArrange = false;
			this.flvResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colResCat,
			this.colResFile,
			this.colResStatus,
			this.colResMessage});
			this.flvResults.ContextMenuStrip = this.mnuFile;
			this.flvResults.FullRowSelect = true;
			this.flvResults.GridLines = true;
			this.flvResults.HasCollapsibleGroups = false;
			this.flvResults.HideSelection = false;
			this.flvResults.IsSearchOnSortColumn = false;
			this.flvResults.Location = new System.Drawing.Point(16, 80);
			this.flvResults.MultiSelect = false;
			this.flvResults.Name = "flvResults";
			this.flvResults.SelectColumnsOnRightClick = false;
			this.flvResults.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
			this.flvResults.ShowGroups = false;
			this.flvResults.Size = new System.Drawing.Size(758, 346);
			this.flvResults.SmallImageList = this.imlIcons;
			this.flvResults.TabIndex = 2;
			this.flvResults.UseCompatibleStateImageBehavior = false;
			this.flvResults.View = System.Windows.Forms.View.Details;
			this.flvResults.VirtualMode = true;
			this.flvResults.SelectedIndexChanged += new System.EventHandler(this.flvResults_SelectedIndexChanged);
			this.flvResults.DoubleClick += new System.EventHandler(this.flvResults_DoubleClick);
			// 
			// colResCat
			// 
			this.colResCat.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colResCat.IsEditable = false;
			this.colResCat.Tag = "colResCat";
			this.colResCat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colResCat.Width = 40;
			// 
			// colResFile
			// 
			this.colResFile.IsEditable = false;
			this.colResFile.Tag = "colResFile";
			this.colResFile.Text = "File";
			this.colResFile.Width = 300;
			// 
			// colResStatus
			// 
			this.colResStatus.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colResStatus.IsEditable = false;
			this.colResStatus.Tag = "colResStatus";
			this.colResStatus.Text = "Result / status";
			this.colResStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colResStatus.Width = 150;
			// 
			// colResMessage
			// 
			this.colResMessage.IsEditable = false;
			this.colResMessage.Tag = "colResMessage";
			this.colResMessage.Text = "Details / message";
			this.colResMessage.Width = 250;
			// 
			// mnuFile
			// 
			this.mnuFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuFileOpenInput,
			this.mnuFileOpenOutput,
			this.mnuFileOpenReport,
			this.mnuFileOpenLog,
			this.mnuFileSep,
			this.mnuFileCopy,
			this.toolStripMenuItem1,
			this.mnuFileNext,
			this.mnuFilePrevious});
			this.mnuFile.Name = "mnuFiles";
			this.mnuFile.Size = new System.Drawing.Size(239, 170);
			this.mnuFile.Opening += new System.ComponentModel.CancelEventHandler(this.mnuFile_Opening);
			// 
			// mnuFileOpenInput
			// 
			this.mnuFileOpenInput.Image = Properties.Resources.doc_move;
			this.mnuFileOpenInput.Name = "mnuFileOpenInput";
			this.mnuFileOpenInput.Size = new System.Drawing.Size(238, 22);
			this.mnuFileOpenInput.Text = "Open input file";
			this.mnuFileOpenInput.Click += new System.EventHandler(this.mnuFileOpenInput_Click);
			// 
			// mnuFileOpenOutput
			// 
			this.mnuFileOpenOutput.Image = Properties.Resources.script_move;
			this.mnuFileOpenOutput.Name = "mnuFileOpenOutput";
			this.mnuFileOpenOutput.Size = new System.Drawing.Size(238, 22);
			this.mnuFileOpenOutput.Text = "Open output file and messages";
			this.mnuFileOpenOutput.Click += new System.EventHandler(this.mnuFileOpenOutput_Click);
			// 
			// mnuFileOpenReport
			// 
			this.mnuFileOpenReport.Image = Properties.Resources.report;
			this.mnuFileOpenReport.Name = "mnuFileOpenReport";
			this.mnuFileOpenReport.Size = new System.Drawing.Size(238, 22);
			this.mnuFileOpenReport.Text = "Open report";
			this.mnuFileOpenReport.Click += new System.EventHandler(this.mnuFileOpenReport_Click);
			// 
			// mnuFileOpenLog
			// 
			this.mnuFileOpenLog.Image = Properties.Resources.script_text;
			this.mnuFileOpenLog.Name = "mnuFileOpenLog";
			this.mnuFileOpenLog.Size = new System.Drawing.Size(238, 22);
			this.mnuFileOpenLog.Text = "Open log file";
			this.mnuFileOpenLog.Click += new System.EventHandler(this.mnuFileOpenLog_Click);
			// 
			// mnuFileSep
			// 
			this.mnuFileSep.Name = "mnuFileSep";
			this.mnuFileSep.Size = new System.Drawing.Size(235, 6);
			// 
			// mnuFileCopy
			// 
			this.mnuFileCopy.Image = Properties.Resources.doc_copy;
			this.mnuFileCopy.Name = "mnuFileCopy";
			this.mnuFileCopy.Size = new System.Drawing.Size(238, 22);
			this.mnuFileCopy.Text = "Copy";
			this.mnuFileCopy.Click += new System.EventHandler(this.mnuFileCopy_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(235, 6);
			// 
			// mnuFileNext
			// 
			this.mnuFileNext.Image = Properties.Resources.doc_next;
			this.mnuFileNext.Name = "mnuFileNext";
			this.mnuFileNext.Size = new System.Drawing.Size(238, 22);
			this.mnuFileNext.Text = "Next file";
			// 
			// mnuFilePrevious
			// 
			this.mnuFilePrevious.Image = Properties.Resources.doc_prev;
			this.mnuFilePrevious.Name = "mnuFilePrevious";
			this.mnuFilePrevious.Size = new System.Drawing.Size(238, 22);
			this.mnuFilePrevious.Text = "Previous file";
			// 
			// imlIcons
			// 
			this.imlIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIcons.ImageStream")));
			this.imlIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.imlIcons.Images.SetKeyName(0, "btnWarning.gif");
			this.imlIcons.Images.SetKeyName(1, "btnError.gif");
			this.imlIcons.Images.SetKeyName(2, "btnCheck.gif");
			this.imlIcons.Images.SetKeyName(3, "btnStop.gif");
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(692, 442);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "Close";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCalc
			// 
			this.btnCalc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCalc.Location = new System.Drawing.Point(16, 442);
			this.btnCalc.Name = "btnCalc";
			this.btnCalc.Size = new System.Drawing.Size(176, 23);
			this.btnCalc.TabIndex = 1;
			this.btnCalc.Text = "Edit/restart calculation...";
			this.btnCalc.UseVisualStyleBackColor = true;
			this.btnCalc.Click += new System.EventHandler(this.btnCalc_Click);
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(16, 16);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(45, 13);
			this.lblTitle.TabIndex = 34;
			this.lblTitle.Text = "lblTitle";
			// 
			// lblWarnings
			// 
			this.lblWarnings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblWarnings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblWarnings.Location = new System.Drawing.Point(16, 40);
			this.lblWarnings.Name = "lblWarnings";
			this.lblWarnings.Size = new System.Drawing.Size(758, 40);
			this.lblWarnings.TabIndex = 35;
			this.lblWarnings.Text = "For more details and warnings, please refer to the output file window.";
			// 
			// CalculationResultWindow
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(791, 480);
			this.Controls.Add(this.lblWarnings);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.flvResults);
			this.Controls.Add(this.btnCalc);
			this.Controls.Add(this.btnOk);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(500, 300);
			this.Name = "CalculationResultWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CalculationResult";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CalculationResultWindow_FormClosing);
			this.Load += new System.EventHandler(this.CalculationResultWindow_Load);
			((System.ComponentModel.ISupportInitialize)(this.flvResults)).EndInit();
			this.mnuFile.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
