/*
 * Shows one file in a docked tab, either in the grid editor when a template's format fits the file
 * or as plain text otherwise, with a status strip for path, format and line ending. LoadFile opens
 * a file from disk. It settles template and format, falls back to text on unknown, binary or
 * unparsable content, watches the file for changes, and updates the parent MainForm's menus,
 * history and recent files. For project files it may also open companion files and bind the window
 * to a calculation's output. LoadNewFile builds an unsaved document from a template and applies
 * the configured line terminator. Both read and write the shared _file, _template and _format
 * fields, which the properties expose.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Media;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.ltop;
using dortavel.geodesy.geosuite.transformer.lnaus;

using System.Xml.Schema;
using ICSharpCode.SharpZipLib.Zip;
using System.Text;
using SourceGrid;
using WeifenLuo.WinFormsUI.Docking;

namespace dortavel.geodesy.geosuite {
	public partial class FileWindow : DockContent {
		/// <summary>
		/// Path of the shown file. LoadNewFile clears it, and so does LoadFile after a temporary
		/// load, and then ToString falls back to WindowName.
		/// </summary>
		private string _file;
		/// <summary>
		/// Keeps the path of a file loaded as temporary, because _file is cleared once loading
		/// ends.
		/// </summary>
		private string _tmpFile;
		/// <summary>
		/// Template path. It is only set when the template file exists on disk, and it stays set
		/// even if the content then falls back to text.
		/// </summary>
		private string _template;
		/// <summary>
		/// Format name from the template, or null when none was accepted or detected. The status
		/// bar shows it with underscores turned into spaces.
		/// </summary>
		private string _format;
		private FileType _type;
		private FileProcessor _fileProc;
		private FileProcessor.OutputFileType _fileProcOutType;
		private DateTime _fileProcTime = DateTime.Now;
		/// <summary>
		/// DisableInputUpdateCheck moves this to DateTime.MaxValue.
		/// </summary>
		private DateTime _lastChange = DateTime.MinValue;
		/// <summary>
		/// Starts unconfigured. LoadFile replaces it with a watcher on the opened path, but only
		/// when that file exists.
		/// </summary>
		private FileSystemWatcher _fileWatcher = new FileSystemWatcher();
		private ComparisonEventArgs _fileCompEvent;
		private List<FileWindow> _linkedWindows = new List<FileWindow>();
		internal TextPrint _printDoc = new TextPrint();
		private MainForm _parent;
		/// <summary>
		/// Checked at the end of LoadFile so a window that is already locked is not locked again.
		/// </summary>
		private bool _isLocked = false;
		private int richTextLinesCount;
		private System.ComponentModel.IContainer components;
		private ToolStripMenuItem mnuCtxtFileReload;
		private ToolStripMenuItem mnuCtxtFileClose;
		private ToolStripSeparator mnuCtxtFileSep1;
		private ToolStripMenuItem mnuCtxtFileSave;
		private ToolStripSeparator mnuCtxtFileSep2;
		private ToolStripMenuItem mnuCtxtFileProjectAdd;
		private ToolStripMenuItem mnuCtxtFileProjectDel;
		private GridEdit gridEdit1;
		internal StatusStrip statusStrip;
		private ToolStripStatusLabel sslPosition;
		private ToolStripStatusLabel sslFormat;
		private ToolStripStatusLabel sslPath;
		private ToolStripProgressBar sspbProgress;
		private RichTextBox richTextBox1;
		private Panel panLinesNum;
		private ToolStripSeparator mnuCtxtFileSep3;
		private ToolStripMenuItem mnuCtxtFileCloseAllButThis;
		private ToolStripSeparator mnuCtxtFileSep4;
		private ToolStripMenuItem mnuCtxtFileCopyPath;
		private ToolStripMenuItem mnuCtxtFileRename;
		private ToolStripSeparator mnuCtxtFileSep5;
		private ToolStripMenuItem mnuCtxtFilePrint;
		private ToolStripMenuItem mnuCtxtFilePreview;
		private ToolStripSeparator mnuCtxtFileSep6;
		private ToolStripMenuItem mnuCtxtFileExplorer;
		internal ContextMenuStrip ctxtMnuFileWindow;
		internal ContextMenuStrip ctxtMnuEdit;
		private ToolStripMenuItem mnuCtxtEditCut;
		private ToolStripMenuItem mnuCtxtEditCopy;
		private ToolStripMenuItem mnuCtxtEditPaste;
		private ToolStripSeparator mnuCtxtEditSep1;
		private ToolStripMenuItem mnuCtxtEditInsertAbove;
		private ToolStripMenuItem mnuCtxtEditInsertBelow;
		private ToolStripMenuItem mnuCtxtEditRemove;
		private ToolStripSeparator mnuCtxtEditSep2;
		private ToolStripMenuItem mnuCtxtEditSort;
		private ToolStripMenuItem mnuCtxtEditSortAsc;
		private ToolStripMenuItem mnuCtxtEditSortDesc;
		private ToolStripMenuItem mnuCtxtEditInsertType;
		private ToolStripSeparator mnuCtxtEditSep3;
		private ToolStripMenuItem mnuCtxtEditFind;
		private ToolStripMenuItem mnuCtxtEditGoto;
		private ToolStripMenuItem mnuCtxtEditFindFind;
		private ToolStripMenuItem mnuCtxtEditFindReplace;
		private ToolStripSeparator mnuCtxtEditFindSep1;
		private ToolStripMenuItem mnuCtxtEditFindNext;
		private ToolStripMenuItem mnuCtxtEditFindPrev;
		private ToolStripMenuItem mnuCtxtEditClear;
		private ToolStripSeparator mnuCtxtEditSep4;
		private ToolStripMenuItem mnuCtxtEditPageSetup;
		private ToolStripMenuItem mnuCtxtEditFont;
		private ToolStripMenuItem mnuCtxtEditAdjust;
		private ToolStripSeparator mnuCtxtEditSep5;
		private ToolStripSeparator mnuCtxtFileSep7;
		private ToolStripMenuItem mnuCtxtFileTabH;
		private ToolStripMenuItem mnuCtxtFileTabV;
		private ToolStripMenuItem mnuCtxtFileTabMove;
		private ToolStripMenuItem mnuCtxtEditColUpdate;
		private ToolStripMenuItem mnuCtxtEditZoomSel;
		private ToolStripSeparator mnuCtxtEditSep6;
		private ToolStripStatusLabel sslRefSys;
		private ToolStripMenuItem mnuCtxtFileReadonly;
		private ToolStripSeparator mnuCtxtFileSep8;
		private ToolStripMenuItem mnuCtxtEditPasteInsert;
		private WebBrowser webBrowser1;
		internal ContextMenuStrip ctxtMnuHtml;
		private ToolStripMenuItem mnuCtxtHtmlCopy;
		private ToolStripMenuItem mnuCtxtHtmlSelectAll;
		private ToolStripSeparator mnuCtxtHtmlSep3;
		private ToolStripMenuItem mnuCtxtHtmlSource;
		private ToolStripMenuItem mnuCtxtHtmlFind;
		private ToolStripMenuItem mnuCtxtHtmlFindFind;
		private ToolStripSeparator mnuCtxtHtmlFindSep;
		private ToolStripMenuItem mnuCtxtHtmlFindNext;
		private ToolStripMenuItem mnuCtxtHtmlFindPrevious;
		private ToolStripSeparator mnuCtxtHtmlSep4;
		private ToolStripSeparator mnuCtxtHtmlSep1;
		private ToolStripMenuItem mnuCtxtHtmlPageSetup;
		private ToolStripMenuItem mnuCtxtHtmlPrint;
		private ToolStripMenuItem mnuCtxtHtmlReload;
		private ToolStripSeparator mnuCtxtHtmlSep2;
		private ToolStripMenuItem mnuCtxtHtmlPrintPreview;
		private ToolStripMenuItem mnuCtxtFileExport;
		private ToolStripSeparator mnuCtxtFileSep9;
		private ToolStripMenuItem mnuCtxtFileCompare;
		private ToolStripMenuItem mnuCtxtFileSyncScroll;
		private ToolStrip tsLtopDat;
		private ToolStrip tsRinex;
		private ToolStripButton btnCalcEdit;
		private ToolStripLabel lblCalcInfo;
		private ToolStripSeparator btnSep0;
		private ToolStripButton btnCalcRemove;
		private ToolStripLabel lblCalcDetails;
		private ToolStripButton btnCalcSave;
		private ToolStripSeparator btnSep1;
		private ToolStripButton btnCalcInput;
		private ToolStripButton btnCalcSaveAll;
		private ToolStripButton btnCalcOutput;
		private ToolStripSeparator btnSep2;
		private ToolStripButton btnCalcCad;
		private ToolStripButton btnCalcDifferences;
		private ToolStripButton btnCalcReport;
		private ToolStripStatusLabel sslProgressPlaceHolder;
		private Timer tmrVScroll;
		private ToolStripMenuItem mnuCtxtFileRecalc;
		private ToolStripButton btnCalcLog;
		private ToolStripMenuItem mnuCtxtEditGroupLtopMeasTypes;
		private ToolStripSeparator mnuCtxtHtmlSep5;
		private ToolStripMenuItem mnuCtxtHtmlDisplayOptions;
		private ToolStripMenuItem mnuCtxtHtmlDisplayArrows;
		private ToolStripMenuItem mnuCtxtHtmlDisplayScale;
		private ToolStripButton btnLtopDatExec;
		private ToolStripMenuItem mnuCtxtFileExecLtop;
		private ToolStripButton btnRinexEdit;
		private ToolStripMenuItem mnuCtxtFileRinexEdit;
		private ToolStripSeparator mnuCtxtEditSep7;
		private ToolStripMenuItem mnuCtxtEditCheckFile;
		private ToolStripMenuItem mnuCtxtEditCheckAll;
		private ToolStripMenuItem mnuCtxtEditCheckPla;
		private ToolStripMenuItem mnuCtxtEditCheckAlt;
		private ToolStripButton btnLtopDatEdit;
		private ToolStripMenuItem mnuCtxtFileEditLtop;
		private ToolStripMenuItem mnuCtxtEditQuery;
		private ToolStripSeparator mnuCtxtEditSep0;
		private ToolStripMenuItem mnuCtxtEditLtopMeasDiscard;
		internal ToolStripMenuItem mnuCtxtFileSaveAs;
		internal ToolStripMenuItem mnuCtxtHtmlSaveAs;
		private ToolStrip tsCalc;
		private ToolStripMenuItem mnuCtxtFileCloseAll;
		private HelpProvider help;
		private ToolStripButton btnLnausOptEdit;
		private ToolStripButton btnLnausOptExec;
		private ToolStripMenuItem mnuCtxtFileEditLnaus;
		private ToolStripMenuItem mnuCtxtFileExecLnaus;
		private ToolStripMenuItem mnuCtxtFileOpenAsPdf;

		internal string Filename
		{
			get
			{
				return _file;
			}
		}

		internal string TemporaryFilename
		{
			get
			{
				return _tmpFile;
			}
		}

		internal string Template
		{
			get
			{
				return _template;
			}
		}
		
		internal string Format
		{
			get
			{
				return _format;
			}
		}

		internal FileType FileType
		{
			get
			{
				return _type;
			}
		}

		internal DateTime LastChange
		{
			get
			{
				return _lastChange;
			}
		}

		internal GridEdit GridEdit
		{
			get
			{
				return gridEdit1;
			}
		}

		/// <summary>
		/// Null while the window is not bound to a calculation's FileProcessor.
		/// </summary>
		internal string FileProcessorId
		{
			get
			{
				if (_fileProc != null)
				{
					return _fileProc.Id;
				}
				return null;
			}
		}

		internal FileProcessor.OutputFileType FileProcessorOutputType
		{
			get
			{
				return _fileProcOutType;
			}
		}

		internal void DisableInputUpdateCheck()
		{
			// MaxValue orders after every real timestamp, so this time never compares as earlier
			// than any file time.
			_lastChange = DateTime.MaxValue;
		}

		internal void SetTemporaryFilename(string tempfile)
		{
			_tmpFile = tempfile;
		}
		
        internal bool IsLocked
        {
            get { return _isLocked; }
        }
		#region OVERRIDE

		/// <summary>
		/// Gives the full path while one is known, otherwise the tab title without its markers.
		/// </summary>
		public override string ToString()
		{
			if (_file != null)
			{
				return _file;
			}
			else
			{
				return WindowName;
			}
		}

		public string WindowName
		{
			get
			{
				// do not show or handle these special characters
				return this.Text.TrimEnd(new char[] { '*', '¤' });
			}
		}

		#endregion

		public FileWindow(MainForm parent)
		{
			_parent = parent;
			InitializeComponent();
			// These four styles together give double-buffered drawing that repaints fully on
			// resize.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			// All three tool strips start hidden when the window is constructed.
			tsCalc.Visible = false;
			tsLtopDat.Visible = false;
			tsRinex.Visible = false;
		}

		/// <summary>
		/// With temporaryFile set, the tab title is not taken from the path and the path goes to
		/// _tmpFile. After loading, _file is cleared and the window is marked changed, so it acts
		/// like an unsaved document. With addToProject set, the file may be copied into the open
		/// project.
		/// </summary>
		internal void LoadFile(string filename, string templateFile, string formatName, bool temporaryFile, bool addToProject)
		{
			_file = filename;
			// Reset first, so a failed lookup below cannot leave values from an earlier load.
			_template = null;
			_format = null;
			if (!temporaryFile)
			{
				this.Text = Path.GetFileName(filename);
			}
			else
			{
				_tmpFile = filename;
			}
			try
			{
				// A null, empty or missing template means there is no format to use, so the
				// content opens as text.
				if (templateFile == null || templateFile == "" || !File.Exists(templateFile))
				{
					LoadTextFile();
				}
				else
				{
					_template = templateFile;

					fileeditor.formats.FileFormats ff = new fileeditor.formats.FileFormats();
					// Format definitions are read in the current UI culture.
					ff.ReadFromTemplate(_template, Program.Options.LangCulture);
					// An explicit format name is kept only if this template defines it. Otherwise
					// _format stays null and detection below picks one.
					if (formatName != null && ff.GetFormatSummary(formatName) != null)
					{
						_format = formatName;
					}
					// Wenn ein explizites Format angegeben wird versuchen wir dieses so zu öffnen
					// ansonsten versuchen wir das passende Format automatisch zu erkennen
					if (_format != null || ff.DetectFileFormat(_file, fileeditor.formats.FileFormats.DetectionMode.MatchAll, out _format))
					{
						// Versuch ob die Datei im Tabellenformat lesbar ist
						if (!Output.FileIsBinary(_file))
						{
							// Only non-binary files go into the grid. Binary content is either
							// refused or shown as text.
							LoadGridFile();
						}
						else
						{
						    // With OpenOnlyKnownFormats set, the window closes instead of falling
						    // back to text. The return skips the watcher, status bar and history
						    // steps.
						    if (Properties.Settings.Default.OpenOnlyKnownFormats)
						    {
						        MessageBox.Show(Program.LangResx.GetString("file_msgFormatError", Program.Options.LangCulture).Replace("{FILE}", _file), Program.LangResx.GetString("main_msgOpenFile", Program.Options.LangCulture));
                                base.Close(); 
                                return;
						    }
						    else
						    { LoadTextFile(); }
						}
					}
					else
					{
					    // Same choice when neither the given format nor detection matched the
					    // file.
					    if (Properties.Settings.Default.OpenOnlyKnownFormats)
					    {
					        MessageBox.Show(Program.LangResx.GetString("file_msgFormatError", Program.Options.LangCulture).Replace("{FILE}", _file), Program.LangResx.GetString("main_msgOpenFile", Program.Options.LangCulture));
                            base.Close(); 
                            return;
					    }
					    else
					    { LoadTextFile(); }
					}
				}

				// An exception earlier in the try jumps past this block, so the text fallbacks in
				// the parsing catches run without a file watcher.
				if (File.Exists(_file))
				{
					// Reagire auf Änderung der geöffneten Datei
					_fileWatcher = new FileSystemWatcher(Path.GetDirectoryName(_file), Path.GetFileName(_file));
					// Watches only this one file name in its folder, for writes, renames and
					// deletions.
					_fileWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite;
					_fileWatcher.Changed += new FileSystemEventHandler(_fileWatcher_Changed);
					_fileWatcher.Renamed += new RenamedEventHandler(_fileWatcher_Renamed);
					_fileWatcher.Deleted += new FileSystemEventHandler(_fileWatcher_Deleted);
					_fileWatcher.EnableRaisingEvents = true;
				}
			}
			catch (FileFormatParsingException fpEx)
			{
				// Content errors are not fatal. A warning is logged and the file is reopened as
				// text, and the method then carries on normally.
				SystemSounds.Exclamation.Play();
				_parent.WarningsWindow.AddMessage(new WarningMessage(MessageType.FileContentError, Program.LangResx.GetString("file_msgFileOpenUnknownError", Program.Options.LangCulture).Replace("{FILE}", filename), filename, MessageSource.Open, null, MessageImportance.Error));
				LoadTextFile();
			}
			catch (FileParsingException fEx)
			{
                // Parsing error
				SystemSounds.Exclamation.Play();
				// The inner exception's message is parsed as an integer and passed as the
				// warning's last argument.
				_parent.WarningsWindow.AddMessage(new WarningMessage(MessageType.FileContentError, Program.LangResx.GetString("file_msgFileOpenUnknownError", Program.Options.LangCulture).Replace("{FILE}", filename), filename, MessageSource.Open, null, MessageImportance.Error, Int32.Parse(fEx.InnerException.Message)));
				LoadTextFile();
			}
			catch (IOException)
			{
				// File could not be opened
				MessageBox.Show(Program.LangResx.GetString("file_msgFileOpenError", Program.Options.LangCulture).Replace("{FILE}", filename));
				// I/O, out-of-memory and any other failure show a message box, log a warning and
				// close the window, with no text fallback.
				_parent.WarningsWindow.AddMessage(new WarningMessage(MessageType.FileAccessError, Program.LangResx.GetString("file_msgFileOpenError", Program.Options.LangCulture).Replace("{FILE}", filename), filename, MessageSource.Open, null, MessageImportance.Error));
				base.Close();
				return;
			}
			catch (OutOfMemoryException)
			{
				// File could not be opened
				MessageBox.Show(Program.LangResx.GetString("file_msgFileOpenMemoryError", Program.Options.LangCulture).Replace("{FILE}", filename));
				_parent.WarningsWindow.AddMessage(new WarningMessage(MessageType.OutOfMemory, Program.LangResx.GetString("file_msgFileOpenMemoryError", Program.Options.LangCulture).Replace("{FILE}", filename), filename, MessageSource.Open, null, MessageImportance.Error));
				base.Close();
				return;
			}
			catch (Exception)
			{
				MessageBox.Show(Program.LangResx.GetString("file_msgFileOpenUnknownError", Program.Options.LangCulture).Replace("{FILE}", filename));
				_parent.WarningsWindow.AddMessage(new WarningMessage(MessageType.FileAccessError, Program.LangResx.GetString("file_msgFileOpenUnknownError", Program.Options.LangCulture).Replace("{FILE}", filename), filename, MessageSource.Open, null, MessageImportance.Error));
				base.Close();
				return;
			}

			// Temporary files keep whatever the path label already shows.
			if (!temporaryFile)
			{
				sslPath.Text = _file;
			}
			if (Format == null)
			{
				// Extension test is case-insensitive through ToUpper. Example: "notes.csv" gives
				// ".CSV", which is labelled as text, while "pts.xyz" is labelled unknown.
				string extCheck = "";
				if (_file != null)
				{
					extCheck = Path.GetExtension(_file).ToUpper();
				}
				if (extCheck == ".TXT" || extCheck == ".CSV" || extCheck == ".LOG")
				{
					sslFormat.Text = Program.LangResx.GetString("file_msgFileFormatText", Program.Options.LangCulture);
				}
				else
				{
					sslFormat.Text = Program.LangResx.GetString("file_msgFileFormatUnknown", Program.Options.LangCulture);
				}
			}
			else
			{
				// Example: "LTOP_DAT" is shown as "LTOP DAT".
				sslFormat.Text = Format.Replace("_", " ");
			}
			ShowProgress(100);
			// Adjusting all columns only makes sense for grid content.
			_parent.mnuFormatAdjustAll.Enabled = gridEdit1.Visible;

			// Stays null in text mode, so all three convert menu items are enabled there.
			string le = null;
			if (gridEdit1.Visible)
			{
				le = gridEdit1.GetLineTerminator();
			}
			// The convert entry matching the current terminator is disabled. Example: a grid file
			// using "\n" disables Unix conversion and gets the Unix tag. "\r\n" adds no tag.
			_parent.mnuFileConvertDos.Enabled = le != "\r\n";
			_parent.mnuFileConvertUnix.Enabled = le != "\n";
			_parent.mnuFileConvertMac.Enabled = le != "\r";
			if (le == "\n")
			{
				sslFormat.Text += " [" + Program.LangResx.GetString("log_msgFileUnix", Program.Options.LangCulture) + "]";
			}
			else if (le == "\r")
			{
				sslFormat.Text += " [" + Program.LangResx.GetString("log_msgFileMac", Program.Options.LangCulture) + "]";
			}
			base.ToolTipText = GetTabToolTipText();
			_parent.ActivateContextualFunctions();

			// Clearing _file after loading means a later save cannot write back to the temporary
			// path without asking for one.
			if (temporaryFile)
			{
				_file = null;
				SetUnsavedChangeToTrue(); 
			}
			else
			{
				_parent.AddToRecentFiles(filename);

				// Stays "?" when the file is gone or reading its time throws. The time shown is
				// the creation time, not the last write.
				string chDate = "?";
				try
				{
					if (File.Exists(filename))
					{
						DateTime creationTime = File.GetCreationTime(filename);
						chDate = creationTime.ToShortDateString() + " " + creationTime.ToShortTimeString();
					}
				}
				catch
				{ }
				_parent.HistoryWindow.AddOperation(new HistoryWindow.HistoryOperation(DateTime.Now, Program.LangResx.GetString("hist_msgOpenFile", Program.Options.LangCulture).Replace("{FORMAT}", sslFormat.Text).Replace("{DATE}", chDate), ToString(), _parent.ProjectWindow.GetCurrentProjectFilename()), true);

				//Add file to its associated directory
				if (addToProject && _fileProc == null && _parent.ProjectWindow.ProjectFolder != null && _format != null)
				{
					// Runs only for a requested project add, with no calculation bound, a project
					// open and a known format. AddFile may return a different path for the project
					// copy, and the window then switches to it.
					string tfn = _parent.ProjectWindow.AddFile(filename, templateFile, gridEdit1.GetFileType(), false);
					if (tfn != null && _file != tfn)
					{
						UpdatePath(tfn);
					}

					// An LTOP dat file names a measurement file and a coordinates file. Only their
					// file names are kept, and they are looked up beside the dat file.
					if (_format == "LTOP_DAT")
					{
						try
						{
							LtopSettings ls = new LtopSettings();
							ls.FromDat(_file);

							// Zugehöhriges Mess- und Datenblatt-File öffnen
							string measfile = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileName(ls.MeasuresFile));
							string coordfile = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileName(ls.Datum.CoordinatesFilePath));
							if (measfile != null && File.Exists(measfile))
							{
								// If the project has a copy registered under this original path,
								// that copy is opened instead.
								project.File f = _parent.ProjectWindow.ProjectFolder.GetFileByOriginalPath(measfile);
								if (f != null)
								{
									measfile = f.Path;
								}
								// Companions that are already open are not opened a second time.
								if (!_parent.FileOpened(measfile, false))
								{
									_parent.OpenFile(measfile);
								}
							}
							if (coordfile != null && File.Exists(coordfile))
							{
								project.File f = _parent.ProjectWindow.ProjectFolder.GetFileByOriginalPath(coordfile);
								if (f != null)
								{
									coordfile = f.Path;
								}
								if (!_parent.FileOpened(coordfile, false))
								{
									_parent.OpenFile(coordfile);
								}
							}
							// Opening the companions can change the active tab, so this window is
							// brought forward again.
							Activate();
						}
						catch (Exception ex)
						{
							// Dann halt anders
						}
					}
					else if (_format == "LNAUS_OPT")
					{
						// LNAUS Nachfile liegen im aktuellen Ordner (keine im Projekt)
						try
						{
							LnausSettings ls = new LnausSettings();
							// Companion files are opened only when the option file parses. Errors
							// are reported through Output.WriteError, not as a window warning.
							if (ls.ParseOptionFile(_file, true))
							{
								OpenFilesLnaus(ls, Path.GetDirectoryName(filename));
							}
						}
						catch (Exception ex)
						{
                            Output.WriteError(true, ex.Message, ex.StackTrace);
						}
					}
				}
				//Bind associated files with calculation if file is contained in project and within a defined calculation
				if (_parent.ProjectWindow.ProjectFolder != null && _fileProc == null)
				{
					// Runs whether or not addToProject was set. The project lookup returns the
					// file's role and, through out, the id of a calculation that contains it.
					string[] viaFiles = null;
					string calcId = null;
					FileType ft = _parent.ProjectWindow.ProjectFolder.GetProjectFileType(this.Filename, out viaFiles, out calcId);

					if (calcId != null)
					{
						project.Calculation calc = _parent.ProjectWindow.ProjectFolder.GetCalculation(calcId);
						if (calc != null)
						{
							// Resolved from this window's path, with calc passed by ref.
							FileProcessor fileProc = _parent.ProjectWindow.ProjectFolder.GetCalcFileProcessor(this.Filename, ref calc);
							if (fileProc != null)
							{
								//Make sure calculation is bound with window
								FileProcessor.OutputFileType fileType = FileProcessor.OutputFileType.Undefined;
								// Only these four project file types map to a calculation output;
								// any other type leaves fileType as Undefined and no binding happens.
								switch (ft)
								{
									case FileType.Coordinates:
										fileType = FileProcessor.OutputFileType.Result;
										break;
									case FileType.CalculationProtocol:
										fileType = FileProcessor.OutputFileType.Report;
										break;
									case FileType.CalculationLog:
										fileType = FileProcessor.OutputFileType.Log;
										break;
									case FileType.CoordinateDifferences:
										fileType = FileProcessor.OutputFileType.Differences;
										break;

									default:
										break;
								}
								if (fileType != FileProcessor.OutputFileType.Undefined)
								{
									// Only reached for the four output roles handled in the switch
									// above.
									BindWithCalculation(ref fileProc, fileType);
								}
							}
						}
					}
				}

			}

			// Applies to temporary and project files alike. A positive read-only mode from the
			// format locks the window once.
			if (GetFormatReadonlyMode() > 0 && !_isLocked)
			{
				LockFile(true);
			}
		}

		#region --------------------------------------------------------- [ Load New File ] ------------------------------------------------------ 

		/// <summary>
		/// Builds an empty document. _file is always null, and a given template is used without
		/// format detection or a binary check.
		/// </summary>
		internal void LoadNewFile(string templateFile, string formatName)
		{
			_file = null;
			_template = null;
			_format = null;

			try
			{
				if (templateFile == null || templateFile == "" || !File.Exists(templateFile))
				{
					LoadTextFile();
				}
				else
				{
					_template = templateFile;
					_format = formatName;

					// The format name is taken as given, without checking it against the template.
					LoadGridFile();
				}
			}
            catch (FileFormatParsingException fpEx)
            {
                SystemSounds.Exclamation.Play();
				// Parsing failures log the exception's own message under the new-file label, then
				// fall back to an empty text document.
				_parent.WarningsWindow.AddMessage(new WarningMessage(MessageType.FileContentError, fpEx.Message, Program.LangResx.GetString("main_msgNewFile", Program.Options.LangCulture), MessageSource.Open, null, MessageImportance.Error));
                LoadTextFile();
            }
            catch (FileParsingException fEx)
            {
                // Parsing error
                SystemSounds.Exclamation.Play();
				_parent.WarningsWindow.AddMessage(new WarningMessage(MessageType.FileContentError, fEx.Message, Program.LangResx.GetString("main_msgNewFile", Program.Options.LangCulture), MessageSource.Open, null, MessageImportance.Error));
                LoadTextFile();
            }
			catch (Exception)
			{
                // Any other failure reports both format and template path, then closes the window.
                MessageBox.Show(Program.LangResx.GetString("file_msgFileCreateError", Program.Options.LangCulture).Replace("{FORMAT}", formatName).Replace("{FILE}", templateFile), Program.LangResx.GetString("main_msgNewFile", Program.Options.LangCulture));
				_parent.WarningsWindow.AddMessage(new WarningMessage(MessageType.FileAccessError, Program.LangResx.GetString("file_msgFileCreateError", Program.Options.LangCulture).Replace("{FORMAT}", formatName).Replace("{FILE}", templateFile), Program.LangResx.GetString("main_msgNewFile", Program.Options.LangCulture), MessageSource.Open, null, MessageImportance.Error));
				base.Close();
				return;
			}

			// _file is always null at this point.
			sslPath.Text = _file;
			if (Format == null)
			{
				// With no file name, extCheck stays empty, so a document without a format is
				// always labelled unknown.
				string extCheck = "";
				if (_file != null)
				{
					extCheck = Path.GetExtension(_file).ToUpper();
				}
				if (extCheck == ".TXT" || extCheck == ".CSV" || extCheck == ".LOG")
				{
					sslFormat.Text = Program.LangResx.GetString("file_msgFileFormatText", Program.Options.LangCulture);
				}
				else
				{
					sslFormat.Text = Program.LangResx.GetString("file_msgFileFormatUnknown", Program.Options.LangCulture);
				}
			}
			else
			{
				sslFormat.Text = Format.Replace("_", " ");
			}
			base.ToolTipText = GetTabToolTipText();

			// Set preferred Line-Terminator 
			switch (dortavel.geodesy.fileeditor.Properties.Settings.Default.OsHandling)
			{
				// Settings values 0 and 1 both choose CRLF. A value outside 0 to 3 matches no case
				// and SetLineTerminator is not called.
				case 0:
				case 1:
					// Windows
					SetLineTerminator("\r\n");
					break;
				case 2:
					// Unix/ Linux
					SetLineTerminator("\n");
					break;
				case 3:
					// Mac
					SetLineTerminator("\r");
					break;
			}
			_parent.ActivateContextualFunctions();

			// A new document gets a history entry without a date. It is not added to recent files
			// and gets no file watcher.
			_parent.HistoryWindow.AddOperation(new HistoryWindow.HistoryOperation(DateTime.Now, Program.LangResx.GetString("hist_msgNewFile", Program.Options.LangCulture).Replace("{FORMAT}", sslFormat.Text), ToString(), _parent.ProjectWindow.GetCurrentProjectFilename()), true);
		}
		#endregion
	}
}
