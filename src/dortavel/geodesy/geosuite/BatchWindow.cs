/*
 * Runs one calculation module over a list of input files, each in its own background thread,
 * either from the dialog or from command-line arguments. Files enter through AddInputFile, which
 * detects their format, may split a large ITF file into temporary parts and shows the matching
 * format tab; modules are kept in _transformers with one row each in lvProcModules. btnOk_Click
 * checks the settings, builds per-format option arrays and output names, and starts one
 * FileProcessor thread per file. Worker events come back through Invoke to ShowProgressBar and
 * EndOfProcessing, which tallies results in _activeProcSession and, once _processings is empty,
 * merges split ITF parts, unlocks the dialog and reports or exits. A job can be saved to and
 * loaded from a serialized BatchJob.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.ltop;
using dortavel.geodesy.geosuite.transformer.transint;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.parsers.ili;

namespace dortavel.geodesy.geosuite
{
    public partial class BatchWindow : Form
    {
        /// <summary>
        /// Links one large ITF input to the temporary parts it was split into, the transformed
        /// output of each part and the merged output name. Because this is a struct held in a List,
        /// reading _splitItfFiles[i] yields a copy. Writing TransformedFiles[f] through that copy
        /// still works, because the copy shares the same array instance, so EndOfProcessing can
        /// fill slots without storing the struct back.
        /// </summary>
        private struct SplitFile
        {
            private string _itfFile;
            private string[] _splitFiles;
            private string[] _transformedFiles;
            private string _itfTransformedMergedFile;
            /// <summary>
            /// TransformedFiles starts as an array of nulls as long as splitFiles, so index f of
            /// both arrays always refers to the same part; each slot is filled when the processing
            /// of that part ends.
            /// </summary>
            internal SplitFile(string itfFile, string[] splitFiles, string transformedMergedFile)
            {
                _itfFile = itfFile;
                _splitFiles = splitFiles;
                _transformedFiles = new string[splitFiles.Length];
                _itfTransformedMergedFile = transformedMergedFile;
            }
            internal string ItfInputFile { get { return _itfFile; } }
            internal string[] SplitFiles { get { return _splitFiles; } }
            internal string[] TransformedFiles { get { return _transformedFiles; }set { _transformedFiles = value; }}
            internal string ItfOutputMergedFile { get { return _itfTransformedMergedFile; } }
        }

        /// <summary>
        /// Tally of results for the current run, kept in the _activeProcSession field. Calls such
        /// as _activeProcSession.AddResult act on the field itself because it is a struct field, so
        /// copying it into a local variable before calling AddResult would lose the counts.
        /// </summary>
        private struct ProcessingResults
        {
            private int error;
            private int warning;
            private int cancel;
            private int success;
            private string log;

            /// <summary>
            /// Counts the result by status and extends the run log. The number given to
            /// GetLogSummary is the running count of finished files that were not cancelled, e.g.
            /// after two successes and one warning it is 3.
            /// </summary>
            internal void AddResult(FileProcessor.FileProcessingEventArgs procArgs)
            {
                switch (procArgs.Status)
                {
                    case FileProcessor.FileProcessingStatus.Cancelled:
                        cancel++;
                        break;
                    case FileProcessor.FileProcessingStatus.Error:
                        error++;
                        break;
                    case FileProcessor.FileProcessingStatus.Warning:
                        warning++;
                        break;
                    case FileProcessor.FileProcessingStatus.Success:
                        success++;
                        break;
                }

                // The first result after a Reset, when the log is null or empty, writes the
                // processor's log header before its summary; every later result only appends its
                // summary.
                if (log == null || log == "")
                {
                    log = log + procArgs.FileProcessorObject.GetLogHeader() + procArgs.FileProcessorObject.GetLogSummary(error + warning + success, true);
                }
                else
                {
                    log += procArgs.FileProcessorObject.GetLogSummary(error + warning + success, true);
                }

                // LNAUS writes its own complete log file
                if (procArgs.FileProcessorObject.Description == "LNAUS")
                {
                    // The text of that log file replaces everything gathered so far, so summaries
                    // added before an LNAUS result are dropped from the run log.
                    log = File.ReadAllText(procArgs.FileProcessorObject.LogFile);
                }
            }

            internal bool EndWithWarnings { get { return warning > 0; } }
            internal bool EndWithErrors { get { return error > 0; } }
            internal bool Cancelled { get { return cancel > 0; } }
            /// <summary>
            /// A run counts as successful when nothing failed or was cancelled; warnings alone
            /// still count as success.
            /// </summary>
            internal bool Successfull { get { return error == 0 && cancel == 0; } }
            internal string LogText { get { return log; } }

            /// <summary>
            /// Called after each finished run so the next run starts with zero counts and an empty
            /// log, which makes its first AddResult write a fresh header.
            /// </summary>
            internal void Reset()
            {
                error = 0;
                warning = 0;
                cancel = 0;
                success = 0;
                log = "";
            }
        }

        /// <summary>
        /// Format descriptions compared with the text that GetFileFormatName puts in the format
        /// column of the file list; they decide which option tab is shown and which option array
        /// each file gets, so they must equal the detected descriptions exactly.
        /// </summary>
        private const string ITF_FORMAT_NAME = "Interlis 1";
        private const string ONE_FORMAT_NAME = "Adalin One";
        private const string DXF_FORMAT_NAME = "AutoCAD DXF";
        private const string TFW_FORMAT_NAME = "ESRI World file";
        private const string TIF_FORMAT_NAME = "GeoTIFF";
        private const string ECW_FORMAT_NAME = "ECW";

        /// <summary>
        /// Only changes the window title in BatchWindow_Load.
        /// </summary>
        private bool _standaloneMode;
        /// <summary>
        /// Becomes true once a '-in' argument is parsed; from then on output names come from
        /// _scriptOutputFiles, the overwrite question is skipped, and the process exits when the
        /// run ends.
        /// </summary>
        private bool _scriptMode;
        /// <summary>
        /// Set by '-nomessages': message boxes give way to console output, and the validation block
        /// at the start of btnOk_Click is skipped.
        /// </summary>
        private bool _scriptHideMessages;
        /// <summary>
        /// Path given with '-log'; in script mode EndOfProcessing writes the run log there. Null
        /// when no '-log' was given.
        /// </summary>
        private string _scriptLogFile;
        /// <summary>
        /// Results of the run in progress; reset after the last file of a run ends.
        /// </summary>
        private ProcessingResults _activeProcSession;
        /// <summary>
        /// Maps each absolute '-in' path to its '-out' path; both GetOutputFile overloads look
        /// input names up here in script mode.
        /// </summary>
        private Dictionary<string, string> _scriptOutputFiles = new Dictionary<string,string>();
        /// <summary>
        /// Extra command-line options keyed by argument name (imgmode, imganchor, imgroundpix,
        /// kmltitle, pframes, aframes, dataset), with values already parsed to int, double[2], bool
        /// or string.
        /// </summary>
        private Dictionary<string, object> _scriptCalcSettings = new Dictionary<string,object>();
        /// <summary>
        /// Modules in list order. Index i matches row i of lvProcModules, and every add, remove and
        /// move keeps both in step, since btnOk_Click and SaveBatchJob read the checked state of
        /// row i for module i.
        /// </summary>
        private List<Transformer> _transformers = new List<Transformer>();
        /// <summary>
        /// Processors of the running batch. EndOfProcessing removes each one as it ends, and an
        /// empty list marks the end of the run.
        /// </summary>
        private List<FileProcessor> _processings = new List<FileProcessor>();
        /// <summary>
        /// Large ITF inputs split in AddInputFile; their parts are merged after the run and deleted
        /// when the window closes.
        /// </summary>
        private List<SplitFile> _splitItfFiles = new List<SplitFile>();
        /// <summary>
        /// Progress bars laid over lvStatus rows, each matched to its file by a Tag holding the
        /// input path.
        /// </summary>
        private List<ProgressBar> _pBars = new List<ProgressBar>();

        /// <summary>
        /// Plain dialog use: not standalone, no command-line arguments.
        /// </summary>
        public BatchWindow()
        {
            _standaloneMode = false;

            InitializeComponent();
        }

        /// <summary>
        /// standaloneMode only prefixes the title; args, when present, are parsed and run at once
        /// by ExecuteCommands, before the window is shown.
        /// </summary>
        public BatchWindow(bool standaloneMode ,string[] args)
        {
            _standaloneMode = standaloneMode;

            InitializeComponent();

            // if not empty, execute the commands provided in arguments
            if (args != null && args.Length > 0)
            {
                // Activate and DoEvents let pending window messages be handled before the commands
                // start. In script mode the run itself is started from ExecuteCommands; the handle
                // is made first, so that the files' threads report to this window's thread.
                CreateHandle();
                Activate();
                Application.DoEvents();
                ExecuteCommands(args);
            }
        }

        /// <summary>
        /// Adds a path to the file list, keyed by its full path in item.Name, so a path already
        /// listed is ignored. For an existing file it fills folder, format, size in KB and
        /// modification time, and shows the DXF, ONE or ITF option tab. onlySupportedFormat only
        /// matters for paths that do not exist: when false such a path gets placeholder columns.
        /// Existing files of an unknown format are listed in both cases with the unsupported label.
        /// </summary>
        private void AddInputFile(string filename, bool onlySupportedFormat)
        {
            if (!lvFilesInput.Items.ContainsKey(filename))
            {
                ListViewItem item = new ListViewItem(Path.GetFileName(filename));
                item.Name = filename;

                if (File.Exists(filename))
                {
                    FileInfo file = new FileInfo(filename);
                    item.SubItems.Add(file.DirectoryName);

                    // Null when detection fails or throws; that case falls to the unsupported
                    // label further down.
                    string format = GetFileFormatName(filename);

                    if (format != null)
                    {
                        item.SubItems.Add(format);

                        if (format == DXF_FORMAT_NAME)
                        {
                            if (tabOptions.TabPages.IndexOf(tabDxf) == -1)
                            {
                                // Index 3 places the tab right after the Files, Processing and
                                // Save tabs; the IndexOf check keeps a tab from being inserted
                                // twice.
                                tabOptions.TabPages.Insert(3, tabDxf);
                            }
                        }
                        else if (format == ONE_FORMAT_NAME)
                        {
                            if (tabOptions.TabPages.IndexOf(tabAdalin) == -1)
                            {
                                tabOptions.TabPages.Insert(3, tabAdalin);
                            }
                        }
                        else if (format == ITF_FORMAT_NAME)
                        {
                            // Interlis format!
                            if (tabOptions.TabPages.IndexOf(tabInterlis) == -1)
                            {
                                tabOptions.TabPages.Insert(3, tabInterlis);
                            }

                            // Integer division, so the test counts whole units of 1,024,000 bytes:
                            // a 160,000,000-byte file gives 156, which is over 150 and triggers
                            // the split question, while 153,600,000 bytes gives exactly 150 and
                            // does not. The size in the message is that same whole quotient.
                            if (file.Length / 1024000 > 150)
                            {
                                // Yes splits the file, No adds it whole like any other file, and
                                // Cancel returns without adding it.
                                DialogResult q = MessageBox.Show(Program.LangResx.GetString("batc_msgItfSplitBig", Program.Options.LangCulture).Replace("\\n", "\n").Replace("{FILE}", filename).Replace("{SIZE}", (file.Length / 1024000).ToString("0.0")), Program.LangResx.GetString("main_mnuToolsItfSplit", Program.Options.LangCulture).TrimEnd('.'), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                                if (q == DialogResult.Yes)
                                {
                                    // split it!
                                    Cursor = Cursors.WaitCursor;
                                    // Parts are written to the system temp folder and named by
                                    // number; they stay there until the window closes.
                                    string tempDir = Path.GetTempPath();
                                    string[] splitFiles = null;
                                    // The loop lets Retry in the error box repeat the split; every
                                    // other outcome leaves through the return below.
                                    while (true)
                                    {
                                        try
                                        {
                                            splitFiles = ItfMergeSplit.Split(new string[] { filename }, tempDir, ItfMergeSplit.NamingRule.FileNumber, false);

                                            for (int i = 0; i < splitFiles.Length; i++)
                                            {
                                                // The item built for the original file is reused for
                                                // the first part, so the original path never enters
                                                // the list; later parts get new items. The folder
                                                // column shows the localized temp-folder label
                                                // instead of a real path.
                                                if (i == 0)
                                                {
                                                    item.Text = Path.GetFileName(splitFiles[i]);
                                                    item.SubItems[1].Text = Program.LangResx.GetString("opti_lblDirTemp", Program.Options.LangCulture).TrimEnd(':');
                                                    item.SubItems[2].Text = format;
                                                }
                                                else
                                                {
                                                    item = new ListViewItem(Path.GetFileName(splitFiles[i]));
                                                    item.SubItems.Add(Program.LangResx.GetString("opti_lblDirTemp", Program.Options.LangCulture).TrimEnd(':'));
                                                    item.SubItems.Add(format);
                                                }
                                                file = new FileInfo(splitFiles[i]);
                                                // Name is the full part path, which matches the
                                                // input path reported by the processor and lets
                                                // EndOfProcessing find the slot of this part.
                                                item.Name = splitFiles[i];
                                                item.SubItems.Add((file.Length /1024).ToString("#,##0"));
                                                item.SubItems.Add(file.LastWriteTime.ToShortDateString() + " " + file.LastWriteTime.ToShortTimeString());

                                                lvFilesInput.Items.Add(item);
                                            }

                                            // The merged output name is computed now from the
                                            // current save settings, so changing the save folder
                                            // or suffix afterwards does not change where this
                                            // file's merged result goes.
                                            _splitItfFiles.Add(new SplitFile(filename, splitFiles, GetOutputFile(filename)));

                                            // Refreshes the example output name under the suffix
                                            // box.
                                            txtSaveAppend_TextChanged(this, null);

                                            Cursor = Cursors.Default;
                                        }
                                        catch (Exception)
                                        {
                                            if (MessageBox.Show(Program.LangResx.GetString("main_msgToolsItfsplitError", Program.Options.LangCulture).Replace("\\n", "\n").Replace("{FILE}", filename), Program.LangResx.GetString("main_mnuToolsItfSplit", Program.Options.LangCulture).TrimEnd('.'), MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation) == DialogResult.Retry)
                                            {
                                                continue;
                                            }
                                            Cursor = Cursors.Default;
                                        }

                                        // Returning here skips the common code at the end, which
                                        // would add the reused item a second time along with size
                                        // columns of the original file.
                                        return;
                                    }
                                }
                                else if (q == DialogResult.Cancel)
                                {
                                    // Cancel: the file is not added at all.
                                    return;
                                }
                            }
                        }
                        else if (format.Contains("LTOP") && format.EndsWith(" (DAT)"))
                        {
                            // Beginning of a LTOP format input files group declaration 

                            if (lvFilesInput.Items.Count > 0 || lvProcModules.Items.Count > 0)
                            {
                                // A DAT file replaces the whole job. When files or modules are
                                // already present the user must confirm, and both lists and
                                // _transformers are cleared together so they stay aligned.
                                if (MessageBox.Show(Program.LangResx.GetString("batc_msgLtopDatReplaceSettings", Program.Options.LangCulture), format, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                                {
                                    lvFilesInput.Items.Clear();
                                    lvProcModules.Items.Clear();
                                    _transformers.Clear();
                                }
                                else
                                {
                                    // operation cancelled
                                    Cursor = Cursors.Default;
                                    return;
                                }
                            }

                            // The DAT file is read for its settings. The list item then stands for
                            // the measures file it names, not for the DAT file itself, and the
                            // format column is detected again for that file.
                            LtopSettings ltopSettings = new LtopSettings();
                            ltopSettings.FromDat(filename);

                            item.Name = ltopSettings.MeasuresFile;
                            item.Text = Path.GetFileName(ltopSettings.MeasuresFile);
                            file = new FileInfo(ltopSettings.MeasuresFile);
                            item.SubItems[1].Text = file.DirectoryName;
                            item.SubItems[2].Text = GetFileFormatName(ltopSettings.MeasuresFile);

                            // The module built from the DAT settings is added right away, so the
                            // user does not add it on the Processing tab.
                            LtopTransformer ltopTransformer = new LtopTransformer(ltopSettings);
                            AddTransformer(ltopTransformer);

                            // by design the output file is the Meassures result file
                            radSaveFolder.Checked = true;
                            // Output goes to the folder of the measures file; the radio is
                            // switched first so that the folder box is enabled.
                            txtSaveFolder.Text = file.DirectoryName;
                        }
                        else if (format.Contains("LNAUS") && format.EndsWith(" (OPT)"))
                        {
                            // Beginning of a LNAUS format input files group declaration 
                        }
                    }
                    else
                    {
                        // Unsupported label in the format column; such rows get null format
                        // options in btnOk_Click.
                        item.SubItems.Add(Program.LangResx.GetString("batc_lvFilesInput_unsupported", Program.Options.LangCulture));
                    }

                    // Size in whole KB with digit grouping, e.g. 1,536,000 bytes shows as 1,500;
                    // the date column joins the short date and the short time.
                    item.SubItems.Add((file.Length /1024).ToString("#,##0"));
                    item.SubItems.Add(file.LastWriteTime.ToShortDateString() + " " + file.LastWriteTime.ToShortTimeString());
                }
                else if (! onlySupportedFormat)
                {
                    // A missing file keeps its name and gets not-found and unknown labels, so a
                    // job or command line that names absent files still lists them.
                    item.SubItems.Add(Program.LangResx.GetString("batc_lvFilesInput_notFound", Program.Options.LangCulture));
                    item.SubItems.Add(Program.LangResx.GetString("batc_lvFilesInput_unknown", Program.Options.LangCulture));
                    item.SubItems.Add(Program.LangResx.GetString("batc_lvFilesInput_unknown", Program.Options.LangCulture));
                    item.SubItems.Add(Program.LangResx.GetString("batc_lvFilesInput_unknown", Program.Options.LangCulture));
                }

                // Add all file to ListView
                lvFilesInput.Items.Add(item);

                // Keeps the example output name current, since the first row may have changed.
                txtSaveAppend_TextChanged(this, null);
            }
        }

        /// <summary>
        /// Appends a module both to _transformers and as a new checked row whose text is its
        /// 1-based position, e.g. the third module gets '3'. The details column is the settings
        /// text, prefixed by the quoted dataset name and a colon when the settings report one.
        /// </summary>
        private void AddTransformer(Transformer trans)
        {
            _transformers.Add(trans);
            string datasetName;
            if (trans.TransformerSettings.GetDatasetName() == null)
            {
                datasetName = "";
            }
            else
            {
                datasetName = "'" + trans.TransformerSettings.GetDatasetName() + "': ";
            }
            ListViewItem item = new ListViewItem((lvProcModules.Items.Count + 1).ToString());
            item.Checked = true;
            item.SubItems.Add(trans.ToString());
            item.SubItems.Add(datasetName + trans.TransformerSettings.ToString());
            lvProcModules.Items.Add(item);
        }
        
        /// <summary>
        /// Returns the description of the detected format in the current language, or null when
        /// detection fails or throws; callers treat null as unsupported.
        /// </summary>
        private string GetFileFormatName(string filename)
        {
            string format = null;

            try
            {
                FileFormatInfo std;
                if (FileFormats.DetectFileFormat(filename, Program.Options.LangCulture, out std))
                {
                    format = std.Description;
                }
            }
            catch
            {
                // Format inconnu
            }

            return format;
        }

        /// <summary>
        /// Enables Remove only while at least one file row is selected.
        /// </summary>
        private void lvFilesInput_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            btnFileDel.Enabled = (lvFilesInput.SelectedItems.Count > 0);
        }

        /// <summary>
        /// Applies the language, removes the three format tabs (AddInputFile inserts them again as
        /// files need them), hides modules that are not available, and restores the last settings
        /// from the application settings.
        /// </summary>
        private void BatchWindow_Load(object sender, EventArgs e)
        {
            // Replaces the larger minimum size set in InitializeComponent.
            this.MinimumSize = new System.Drawing.Size(450,250);

            MainForm.UpdateUI(this);

            help.HelpNamespace = Program.GetHelpFile();
            tabOptions.TabPages.Remove(tabInterlis);
            tabOptions.TabPages.Remove(tabAdalin);
            tabOptions.TabPages.Remove(tabDxf);

            CheckAvailableModules();

            if (_standaloneMode)
            {
                this.Text = Application.CompanyName + " " + Application.ProductName + " - " + this.Text;

            }

            // Restore saved settings
            openDlg.FilterIndex = Properties.Settings.Default.BatchFileFilter;
            // A stored 0 selects folder mode and 1 suffix mode; any other value, such as the -1
            // stored when neither was chosen, leaves both radios as they are.
            switch(Properties.Settings.Default.BatchSaveType)
            {
                case 0:
                    radSaveFolder.Checked = true;
                    break;
                case 1:
                    radSaveAppend.Checked = true;
                    break;
            }
            txtSaveFolder.Text = Properties.Settings.Default.BatchSaveFolder;
            txtSaveAppend.Text = Properties.Settings.Default.BatchSaveSuffix;
            // Refreshes the example output name now that the suffix is restored.
            txtSaveAppend_TextChanged(sender, e);
            chkSaveLog.Checked = Properties.Settings.Default.BatchSaveLog;
            chkShutdown.Checked = Properties.Settings.Default.BatchShutdown;
            chkIliIgnoreNotSwiss.Checked = Properties.Settings.Default.BatchIliIgnoreNotSwiss;
            radIliInput.Checked = Properties.Settings.Default.BatchIliInput;
            radIliFile.Checked = !Properties.Settings.Default.BatchIliInput;
            // A stored model file that no longer exists is not restored; the mode falls back to
            // looking for the model next to each input file.
            if (radIliFile.Checked)
            {
                if (File.Exists(Properties.Settings.Default.BatchIliFile))
                {
                    txtIliFile.Text = Properties.Settings.Default.BatchIliFile;
                }
                else
                {
                    radIliInput.Checked = true;
                }
            }
            chkIliFileUseRules.Checked = Properties.Settings.Default.BatchIliFileUseRules;
            chkIliOutput.Checked = Properties.Settings.Default.BatchIliOutput;
            chkIliChangeName.Checked = Properties.Settings.Default.BatchIliUpdateName;
            radOneModelInput.Checked = Properties.Settings.Default.BatchOneModelInput;
            radOneModelFile.Checked = ! Properties.Settings.Default.BatchOneModelInput;
            if (radOneModelFile.Checked)
            {
                if (File.Exists(Properties.Settings.Default.BatchOneModelFile))
                {
                    txtOneModelFile.Text = Properties.Settings.Default.BatchOneModelFile;
                }
                else
                {
                    radOneModelInput.Checked = true;
                }
            }
            chkDxfIgnoreNotSwiss.Checked = Properties.Settings.Default.BatchDxfIgnoreNotSwiss;
            chkDxfIgnoreOutsideExt.Checked = Properties.Settings.Default.BatchDxfIgnoreExt;
            chkDxfIgnore0.Checked = Properties.Settings.Default.BatchDxfIgnore0;
            chkDxfRemoveUcs.Checked = Properties.Settings.Default.BatchDxfRemoveUcs;
            // The stored value must lie within the control's range of 0 to 10, or the
            // NumericUpDown throws.
            numDxfDecimals.Value = Properties.Settings.Default.BatchDxfDecimals;
        }

        /// <summary>
        /// Parses command-line arguments as name/value pairs, fills the controls and module list,
        /// then in script mode checks the result and starts the run through btnOk_Click. Names may
        /// carry leading dashes and ignore case, e.g. '-in a.dxf -out b.dxf -calc reframe -pframes
        /// lv03,lv95'. Any exception, including a missing value or a bad number, lands in the
        /// catch, which reports the index and name of the argument being handled; Retry parses
        /// everything again, otherwise the process exits with -1.
        /// </summary>
        private void ExecuteCommands(string[] args)
        {
            while (true)
            {
                // argNumber and argName track the argument being handled so the error message can
                // name it; code further down sets argName to the option it is reading.
                int argNumber = 0;
                string argName = "";
                List<string> commandUsed = new List<string>();
                string tempInputFile = "";

                // Reset on every attempt, so a Retry does not hit duplicate keys when these
                // dictionaries are filled again.
                _scriptLogFile = null;
                _scriptOutputFiles.Clear();
                _scriptCalcSettings.Clear();

                try
                {
                    // Defaults for a script run, overriding whatever BatchWindow_Load or an
                    // earlier attempt set; the arguments below may change them.
                    chkShutdown.Checked = false;
                    chkSaveLog.Checked = false;
                    chkDxfIgnoreNotSwiss.Checked = false;
                    chkDxfIgnoreOutsideExt.Checked = true;
                    chkDxfIgnore0.Checked = false;
                    chkDxfRemoveUcs.Checked = false;

                    // Adding input and output files
                    for (int i = 0; i < args.Length; i += 2)
                    {
                        argNumber = i;
                        // description de l'argument pour affichage en cas d'exception
                        argName = args[i].ToLowerInvariant().TrimStart(new char[] { '-' });
                        switch (argName)
                        {
                            case "in":
                                // convert relative path to absolute
                                if (!Path.IsPathRooted(args[i + 1]))
                                {
                                    // A relative path is resolved against the current directory
                                    // and written back into args, so the key stored for '-out' and
                                    // the list item name are the same absolute path.
                                    args[i + 1] = Path.Combine(Directory.GetCurrentDirectory(), args[i + 1]);
                                }
                                tempInputFile = args[i + 1];
                                AddInputFile(args[i + 1], false);
                                // Any '-in' switches the window into script mode.
                                _scriptMode = true;
                                break;
                            case "out":
                                // convert relative path to absolute
                                if (!Path.IsPathRooted(args[i + 1]))
                                {
                                    args[i + 1] = Path.Combine(Directory.GetCurrentDirectory(), args[i + 1]);
                                }
                                // Each '-out' pairs with the most recent '-in'; an '-out' before
                                // any '-in' is reported as an error on 'in'. A second '-out' for
                                // the same input throws on the duplicate key.
                                if (tempInputFile != "")
                                {
                                    _scriptOutputFiles.Add(tempInputFile, args[i + 1]);
                                }
                                else
                                {
                                    argName = "in";
                                    throw new Exception("Input file missing ('-in' argument)");
                                }
                                break;
                            case "calc":
                                // Only one calculation module may be named; a second '-calc'
                                // throws and is reported as an error on 'calc'.
                                commandUsed.Add(args[i + 1].ToUpperInvariant());
                                if (commandUsed.Count > 1)
                                {
                                    throw new Exception();
                                }
                                break;
                            case "log":
                                _scriptLogFile = args[i + 1];
                                break;
                            case "lang":
                                // Switches the language and applies it to the window at once, so
                                // later messages use it.
                                Program.Options.LangId = args[i + 1].ToUpperInvariant();
                                MainForm.UpdateUI(this);
                                break;
                            case "decimals":
                                // int.Parse throws on text that is not a number, and values
                                // outside 0 to 10 are refused by the control; both end in the
                                // error report.
                                numDxfDecimals.Value = int.Parse(args[i + 1]);
                                break;
                            case "dxfignoreoutsidetlm":
                                // This option sets both the not-Swiss and the 0/0 check boxes to
                                // the same value.
                                chkDxfIgnoreNotSwiss.Checked = (int.Parse(args[i + 1]) == 1);
                                chkDxfIgnore0.Checked = (int.Parse(args[i + 1]) == 1);
                                break;
                            case "dxfignoreoutsideext":
                                chkDxfIgnoreOutsideExt.Checked = (int.Parse(args[i + 1]) == 1);
                                break;
                            case "dxfignore0":
                                chkDxfIgnore0.Checked = (int.Parse(args[i + 1]) == 1);
                                break;
                            case "dxfremoveucs":
                                chkDxfRemoveUcs.Checked = (int.Parse(args[i + 1]) == 1);
                                break;
                            case "iliignoreoutsidetlm":
                                chkIliIgnoreNotSwiss.Checked = (int.Parse(args[i + 1]) == 1);
                                break;
                            case "ili":
                                // One model path serves both ITF files (with output model file and
                                // name change turned on) and ONE files.
                                radIliFile.Checked = true;
                                txtIliFile.Text = args[i + 1];
                                chkIliOutput.Checked = true;
                                chkIliChangeName.Checked = true;
                                radOneModelFile.Checked = true;
                                txtOneModelFile.Text = args[i + 1];
                                break;
                            case "imgmode":
                                _scriptCalcSettings.Add(argName, int.Parse(args[i + 1]));
                                break;
                            case "imganchor":
                                // Expects two comma-separated numbers, e.g. '2600000,1200000'
                                // gives the double[] {2600000, 1200000}; fewer than two parts
                                // throws. double.Parse reads the numbers in the current culture.
                                string[] anchor = args[i + 1].Split(new char[] { ',' });
                                _scriptCalcSettings.Add(argName, new double[] { double.Parse(anchor[0].Trim()), double.Parse(anchor[1].Trim()) });
                                break;
                            case "imgroundpix":
                                // Only the exact text '1' gives true.
                                _scriptCalcSettings.Add(argName, (args[i + 1].CompareTo("1") == 0));
                                break;
                            case "title":
                                // Stored under 'kmltitle'; btnOk_Click gives it to every file as
                                // its only format option when no raster files are present.
                                _scriptCalcSettings.Add("kmltitle", args[i + 1]);
                                break;
                            case "pframes":
                            case "aframes":
                            case "dataset":
                                // Kept as raw strings and read after the loop, when the module is
                                // built.
                                _scriptCalcSettings.Add(argName, args[i + 1]);
                                break;
                            case "batch": // keep this
                                // A flag without a value: decrementing i makes the loop's step of
                                // 2 advance by one, so the next argument is read as a name.
                                i--;
                                break;
                            case "nomessages":
                                // Also a flag without a value, handled the same way as 'batch'.
                                _scriptHideMessages = true;
                                i--;
                                break;
                            default:
                                // Throw exeption in main try block
                                throw new Exception("Invalid argument name: " + argName);
                        }
                    }

                    // The module is built only after every argument is read, because it needs
                    // pframes, aframes or dataset values that may come after '-calc'.
                    if (commandUsed.Count == 1)
                    {
                        String[] frames;

                        switch (commandUsed[0])
                        {
                            case "REFRAME":
                                // argName is set to the option being read so that a bad frame name
                                // is reported against it. When no pframes value was given, the
                                // frames array is not read and the planimetric frames keep the
                                // values ReframeSettings starts with; aframes below works the same
                                // way.
                                ReframeSettings reframe1 = new ReframeSettings();
                                argName = "pframes";
                                frames = new string[] { "lv03,lv03" };
                                if (_scriptCalcSettings.ContainsKey("pframes"))
                                {
                                    frames = _scriptCalcSettings["pframes"].ToString().Split(new char[] { ',' });

                                    // Input frame: several aliases map to one frame, e.g. 'mn95'
                                    // and 'lv95' both give LV95, and 'auto' is accepted here only,
                                    // not for the output frame. A value with a single part makes
                                    // frames[1] throw, which is reported as an error on pframes.
                                    switch (frames[0].Trim().ToLowerInvariant())
                                    {
                                        case "lv03":
                                        case "lv03-mi":
                                        case "mn03":
                                        case "mn03-mi":
                                            reframe1.InputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M;
                                            break;
                                        case "lv03-zi":
                                        case "mn03-ci":
                                            reframe1.InputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_C;
                                            break;
                                        case "lv95":
                                        case "mn95":
                                            reframe1.InputPlaFrame = ReframeSettings.PlanimetricFrame.LV95;
                                            break;
                                        case "utm":
                                        case "utm32":
                                            reframe1.InputPlaFrame = ReframeSettings.PlanimetricFrame.UTM32;
                                            break;
                                        case "utm31":
                                            reframe1.InputPlaFrame = ReframeSettings.PlanimetricFrame.UTM31;
                                            break;
                                        case "etrf93":
                                        case "etrf93-3d":
                                            reframe1.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93;
                                            break;
                                        case "etrf93-el":
                                            reframe1.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_DMS;
                                            break;
                                        case "etrf93-em":
                                            reframe1.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_DM;
                                            break;
                                        case "etrf93-ed":
                                            reframe1.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_D;
                                            break;
                                        case "etrf93-en":
                                            reframe1.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_G;
                                            break;
                                        case "wgs84":
                                        case "wgs84-3d":
                                            reframe1.InputPlaFrame = ReframeSettings.PlanimetricFrame.WGS84;
                                            break;
                                        case "wgs84-ed":
                                            reframe1.InputPlaFrame = ReframeSettings.PlanimetricFrame.WGS84_D;
                                            break;
                                        case "auto":
                                            reframe1.InputPlaFrame = ReframeSettings.PlanimetricFrame.AutoDetect;
                                            break;
                                        default:
                                            // Throw exeption in main try block
                                            throw new Exception("Invalid reference frame name: " + frames[0]);
                                    }
                                    // Output frame, with the same aliases as the input frame
                                    // except 'auto'.
                                    switch (frames[1].Trim().ToLowerInvariant())
                                    {
                                        case "lv03":
                                        case "lv03-mi":
                                        case "mn03":
                                        case "mn03-mi":
                                            reframe1.OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_M;
                                            break;
                                        case "lv03-zi":
                                        case "mn03-ci":
                                            reframe1.OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV03_C;
                                            break;
                                        case "lv95":
                                        case "mn95":
                                            reframe1.OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95;
                                            break;
                                        case "utm":
                                        case "utm32":
                                            reframe1.OutputPlaFrame = ReframeSettings.PlanimetricFrame.UTM32;
                                            break;
                                        case "utm31":
                                            reframe1.OutputPlaFrame = ReframeSettings.PlanimetricFrame.UTM31;
                                            break;
                                        case "etrf93":
                                        case "etrf93-3d":
                                            reframe1.OutputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93;
                                            break;
                                        case "etrf93-el":
                                            reframe1.OutputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_DMS;
                                            break;
                                        case "etrf93-em":
                                            reframe1.OutputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_DM;
                                            break;
                                        case "etrf93-ed":
                                            reframe1.OutputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_D;
                                            break;
                                        case "etrf93-en":
                                            reframe1.OutputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_G;
                                            break;
                                        case "wgs84":
                                        case "wgs84-3d":
                                            reframe1.OutputPlaFrame = ReframeSettings.PlanimetricFrame.WGS84;
                                            break;
                                        case "wgs84-ed":
                                            reframe1.OutputPlaFrame = ReframeSettings.PlanimetricFrame.WGS84_D;
                                            break;
                                        default:
                                            // Throw exeption in main try block
                                            throw new Exception("Invalid reference frame name: " + frames[1]);
                                    }
                                }

                                argName = "aframes";
                                frames = new string[] { "ln02,ln02" };
                                if (_scriptCalcSettings.ContainsKey("aframes"))
                                {
                                    frames = _scriptCalcSettings["aframes"].ToString().Split(new char[] { ',' });

                                    // Height frames; 'ellipsoid', 'bessel', 'grs80', 'lv95' and
                                    // 'mn95' all select ellipsoidal heights.
                                    switch (frames[0].Trim().ToLowerInvariant())
                                    {
                                        case "ln02":
                                        case "nf02":
                                            reframe1.InputAltFrame = ReframeSettings.AltimetricFrame.LN02;
                                            break;
                                        case "lhn95":
                                        case "ran95":
                                            reframe1.InputAltFrame = ReframeSettings.AltimetricFrame.LHN95;
                                            break;
                                        case "chgeo98":
                                            reframe1.InputAltFrame = ReframeSettings.AltimetricFrame.LHN95_Prov_CHgeo98;
                                            break;
                                        case "ellipsoid":
                                        case "bessel":
                                        case "grs80":
                                        case "lv95":
                                        case "mn95":
                                            reframe1.InputAltFrame = ReframeSettings.AltimetricFrame.Ellipsoidal;
                                            break;
                                        default:
                                            // Throw exeption in main try block
                                            throw new Exception("Invalid reference frame name: " + frames[0]);
                                    }
                                    switch (frames[1].Trim().ToLowerInvariant())
                                    {
                                        case "ln02":
                                        case "nf02":
                                            reframe1.OutputAltFrame = ReframeSettings.AltimetricFrame.LN02;
                                            break;
                                        case "lhn95":
                                        case "ran95":
                                            reframe1.OutputAltFrame = ReframeSettings.AltimetricFrame.LHN95;
                                            break;
                                        case "chgeo98":
                                            reframe1.OutputAltFrame = ReframeSettings.AltimetricFrame.LHN95_Prov_CHgeo98;
                                            break;
                                        case "ellipsoid":
                                        case "bessel":
                                        case "grs80":
                                        case "lv95":
                                        case "mn95":
                                            reframe1.OutputAltFrame = ReframeSettings.AltimetricFrame.Ellipsoidal;
                                            break;
                                        default:
                                            // Throw exeption in main try block
                                            throw new Exception("Invalid reference frame name: " + frames[1]);
                                    }
                                }
                                // Goes through AddTransformer, so the module appears as a checked
                                // row like one added from the menu.
                                ReframeTransformer reframeTransformer = new ReframeTransformer(reframe1);
                                AddTransformer(reframeTransformer);
                                break;
                            case "TRANSINT":
                                argName = "dataset";
                                // Indexing the dictionary throws when '-dataset' is missing;
                                // argName set just before makes the report point at dataset.
                                string transintFilename = _scriptCalcSettings["dataset"].ToString();
                                TransintSettings ts = null;
                                // The dataset file must hold serialized TransintSettings; any read
                                // failure becomes an error naming the file.
                                try
                                {
                                    // try load it as a serialized file
                                    ts = dortavel.geodesy.geosuite.transformer.Serialization.GetSettingFromFile<dortavel.geodesy.geosuite.transformer.transint.TransintSettings>(transintFilename);
                                }
                                catch (Exception)
                                {
                                    // it's not a serialized file: throw an exception
                                    throw new Exception("Invalid TRANSINT dataset file: " + transintFilename);
                                }
                                TransintTransformer tt = new TransintTransformer(ts);
                                AddTransformer(tt);
                                break;
                            default:
                                // Throw exeption in main try block
                                argName = "calc";
                                throw new Exception("Invalid calculation module name: " + commandUsed[0]);
                        }
                    }

                    // Execute process if files and modules are present (script mode)

                    if (_scriptMode)
                    {
                        // These checks mirror those of btnOk_Click, but they print to the console,
                        // show a box only when messages are allowed, and end the process with -1.
                        if (lvFilesInput.Items.Count == 0)
                        {
                            Console.WriteLine(Program.LangResx.GetString("batc_msgExecNoFile", Program.Options.LangCulture));
                            if (!_scriptHideMessages)
                            {
                                MessageBox.Show(this, Program.LangResx.GetString("batc_msgExecNoFile", Program.Options.LangCulture), Program.LangResx.GetString("batc_msgExecImpossible", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            Environment.Exit(-1);
                        }
                        if (lvProcModules.CheckedItems.Count == 0)
                        {
                            Console.WriteLine(Program.LangResx.GetString("batc_msgExecNoModule", Program.Options.LangCulture));
                            if (!_scriptHideMessages)
                            {
                                MessageBox.Show(this, Program.LangResx.GetString("batc_msgExecNoModule", Program.Options.LangCulture), Program.LangResx.GetString("batc_msgExecImpossible", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            Environment.Exit(-1);
                        }
                        // Every listed input needs its own '-out': the number of '-out' pairs must
                        // equal the number of rows in the file list.
                        if (_scriptOutputFiles.Count != lvFilesInput.Items.Count)
                        {
                            Console.WriteLine(Program.LangResx.GetString("batc_msgExecNoSave", Program.Options.LangCulture));
                            if (!_scriptHideMessages)
                            {
                                MessageBox.Show(this, Program.LangResx.GetString("batc_msgExecNoSave", Program.Options.LangCulture), Program.LangResx.GetString("batc_msgExecImpossible", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            Environment.Exit(-1);
                        }
                        if (tabOptions.TabPages.IndexOf(tabInterlis) > -1 && radIliFile.Checked)
                        {
                            if (txtIliFile.Text == "")
                            {
                                Console.WriteLine(Program.LangResx.GetString("batc_msgExecNoIliFile", Program.Options.LangCulture));
                                if (!_scriptHideMessages)
                                {
                                    MessageBox.Show(this, Program.LangResx.GetString("batc_msgExecNoIliFile", Program.Options.LangCulture), Program.LangResx.GetString("batc_msgExecImpossible", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                                Environment.Exit(-1);
                            }
                        }
                        // Starts the run; the process ends later in EndOfProcessing, after the
                        // last file.
                        btnOk_Click(this, null);
                    }
                }
                catch (Exception)
                {
                    // Add warning in testing mode or if command is unknown
                    // Ask to abort batch processing or to resume from error command just after
                    Console.WriteLine(Program.LangResx.GetString("batc_msgCommandError", Program.Options.LangCulture).Replace("{NUMBER}", argNumber.ToString()).Replace("{NAME}", argName).Replace("\\n", " "));
                    // With messages hidden no retry is offered and the process exits.
                    if (!_scriptHideMessages)
                    {
                        if (MessageBox.Show(this, Program.LangResx.GetString("batc_msgCommandError", Program.Options.LangCulture).Replace("{NUMBER}", argNumber.ToString()).Replace("{NAME}", argName).Replace("\\n", "\n"), Program.LangResx.GetString("batc_msgExecImpossible", Program.Options.LangCulture), MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2) == DialogResult.Retry)
                        {
                            // Restarts the while loop, which parses all arguments from the first
                            // one again; files already added stay listed once, since AddInputFile
                            // skips paths it already holds.
                            continue;
                        }
                    }
                    Environment.Exit(-1);
                }
                // Leaves the loop after a parse without error.
                break;
            }
        }

        /// <summary>
        /// Shows the REFRAME and TRANSINT entries of the add menu only when
        /// Program.AvailableCalculationModules holds 'Reframe' or 'Transint'; the match is exact
        /// and case-sensitive. If reading the list throws, the whole add menu is hidden.
        /// </summary>
        private void CheckAvailableModules()
        {
            try
            {
                bool hasModule = false;
                int modulesCount = 0;

                //modules
                // REFRAME
                hasModule = Array.Exists<string>(Program.AvailableCalculationModules, item => item == "Reframe");
                if (hasModule) { modulesCount++; }
                mnuProcAddReframe.Visible = hasModule;
                // TRANSINT
                hasModule = Array.Exists<string>(Program.AvailableCalculationModules, item => item == "Transint");
                if (hasModule) { modulesCount++; }
                mnuProcAddTransint.Visible = hasModule;
            }
            catch (Exception)
            {
                mnuProcAdd.Visible = false;
            }
        }

        /// <summary>
        /// btnCancel is enabled only while a run is active, so it serves as the running flag.
        /// Threads are paused while the user decides: Yes aborts them and lets the window close,
        /// any other answer resumes them and keeps the window open. Afterwards the temporary parts
        /// of split ITF files are deleted, each in its own try so one failed delete does not stop
        /// the others.
        /// </summary>
        private void BatchWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (btnCancel.Enabled)
            {
                SuspendAllProcessings();

                if (MessageBox.Show(Program.LangResx.GetString("batc_msgExecCancel", Program.Options.LangCulture), Program.LangResx.GetString("batc_btnCancel", Program.Options.LangCulture), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    AbortAllProcessings();
                }
                else
                {
                    ResumeAllProcessings();
                    e.Cancel = true;
                    return;
                }
            }

            for (int i = 0; i < _splitItfFiles.Count; i++)
            {
                for (int f = 0; f < _splitItfFiles[i].SplitFiles.Length; f++)
                {
                    try
                    {
                        File.Delete(_splitItfFiles[i].SplitFiles[f]);
                        File.Delete(_splitItfFiles[i].TransformedFiles[f]);
                    }
                    catch (Exception)
                    {
                        //do nothing
                    }
                }
            }
        }

        private void lvFilesInput_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnFileDel.Enabled = (lvFilesInput.SelectedItems.Count > 0);
        }

        private void lvFilesInput_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes the selected rows like the Remove button.
            if (e.KeyCode == Keys.Delete && lvFilesInput.SelectedItems.Count > 0)
            {
                btnFileDel_Click(sender, e);
            }
        }

        private void lvFilesInput_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops from the shell are accepted; other data keeps the default no-drop
            // effect.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.All;
            }
        }

        private void lvFilesInput_DragDrop(object sender, DragEventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            foreach (string file in (string[])e.Data.GetData(DataFormats.FileDrop))
            {
                // Dropped paths are added as if picked in the file dialog.
                AddInputFile(file, true);
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Removes the selected rows, then rescans the format column of the remaining rows and
        /// hides each format tab that no listed file needs any more.
        /// </summary>
        private void btnFileDel_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvFilesInput.SelectedItems)
            {
                lvFilesInput.Items.Remove(item);
            }

            // Remove interlis tab if needed
            bool hasInterlis = false;
            bool hasOne = false;
            bool hasDxf = false;
            foreach (ListViewItem item in lvFilesInput.Items)
            {
                if (item.SubItems[2].Text == ITF_FORMAT_NAME)
                {
                    hasInterlis = true;
                }
                else if (item.SubItems[2].Text == ONE_FORMAT_NAME)
                {
                    hasOne = true;
                }
                else if (item.SubItems[2].Text == DXF_FORMAT_NAME)
                {
                    hasDxf = true;
                }
            }

            if (! hasInterlis && tabOptions.TabPages.IndexOf(tabInterlis) > -1)
            {
                tabOptions.TabPages.Remove(tabInterlis);
            }
            if (! hasOne && tabOptions.TabPages.IndexOf(tabAdalin) > -1)
            {
                tabOptions.TabPages.Remove(tabAdalin);
            }
            if (! hasDxf && tabOptions.TabPages.IndexOf(tabDxf) > -1)
            {
                tabOptions.TabPages.Remove(tabDxf);
            }
        }

        /// <summary>
        /// Builds the open-dialog filter from the localized base entry plus one entry per format
        /// template that can be opened, then adds an 'all supported' entry and the 'all files'
        /// entry. Templates that fail to load are skipped. Every chosen file goes through
        /// AddInputFile.
        /// </summary>
        private void btnFileAdd_Click(object sender, EventArgs e)
        {
            string openFileFilter = Program.LangResx.GetString("batc_btnFileAddFilter", Program.Options.LangCulture) + "|";

            // read openning file filters if template files are found
            string[] templates = dortavel.geodesy.fileeditor.formats.Templates.GetTemplatesFiles();
            List<string> validTemplates = new List<string>();
            foreach (string template in templates)
            {
                try
                {
                    dortavel.geodesy.fileeditor.formats.FileFormats ffs = new dortavel.geodesy.fileeditor.formats.FileFormats();
                    ffs.ReadFromTemplate(template, Program.Options.LangCulture);
                    if (ffs.GroupAvailableForOpen)
                    {
                        // Each template adds 'description|*ext1;*ext2|', e.g. extensions '.dxf'
                        // and '.dwg' give the pattern '*.dxf;*.dwg'.
                        openFileFilter += ffs.GroupDescription + "|*" + string.Join(";*", ffs.FormatExtensions) + "|";
                        validTemplates.Add(template);
                    }
                }
                catch (Exception)
                {
                    // file reading error
                }
            }
            // list of available format
            validTemplates.ToArray();
            // After splitting on '|', the pieces at odd positions are the patterns of the
            // description|pattern pairs; they are joined with ';', e.g. pieces 'A', '*.dxf', 'B',
            // '*.itf;*.ili' give ';*.dxf;*.itf;*.ili' before the ends are trimmed.
            string[] tmp = openFileFilter.Split(new char[] { '|' });
            string allsupported = "";
            for (int i = 1; i < tmp.Length; i += 2)
            {
                if (tmp[i] != null)
                {
                    if (tmp[i].Length > 0)
                    {
                        allsupported = allsupported.TrimEnd(new char[] { ';' }) + ";" + tmp[i].TrimEnd(new char[] { ';' });
                    }
                }
            }
            // The label shows the first 60 characters of the pattern list, padded with spaces when
            // shorter, trimmed of dots, asterisks and spaces at both ends and followed by '...';
            // the pattern of the entry uses the whole list.
            openFileFilter += Program.LangResx.GetString("main_msgFilterAllSupported", Program.Options.LangCulture) + " (" + allsupported.Trim(new char[] { ';' }).PadRight(60).Substring(0, 60).Trim(new char[] { '.', '*', ' ' }) + "...)|" + allsupported.Trim(new char[] { ';' }) + "|";

            // Add "All" files filter
            openFileFilter += Program.LangResx.GetString("main_msgOpenFileFilterAll", Program.Options.LangCulture);

            // Destination file name
            openDlg.FileName = "";
            // Starts in the last open/save folder from the settings; several files may be chosen
            // at once.
            openDlg.InitialDirectory = Properties.Settings.Default.DirOpenSave;
            openDlg.Filter = openFileFilter;
            openDlg.Multiselect = true;
            openDlg.Title = Program.LangResx.GetString("batc_btnFileAddTitle", Program.Options.LangCulture);

            if (openDlg.ShowDialog(this) == DialogResult.OK)
            {
                Cursor = Cursors.WaitCursor;
                // Lets the dialog close and the wait cursor show before the files are examined.
                Application.DoEvents();

                foreach (string file in openDlg.FileNames)
                {
                    AddInputFile(file.ToString(), true);
                }

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Adds every file directly inside the chosen folder; subfolders are not searched. Each
        /// file goes through AddInputFile, so unsupported ones are listed with the unsupported
        /// label.
        /// </summary>
        private void btnFileFolder_Click(object sender, EventArgs e)
        {
            folderDlg.SelectedPath = Properties.Settings.Default.DirOpenSave;
            folderDlg.ShowNewFolderButton = false;
            folderDlg.Description = Program.LangResx.GetString("batc_btnFileFolderDescr", Program.Options.LangCulture);
            if (folderDlg.ShowDialog(this) == DialogResult.OK)
            {
                Cursor = Cursors.WaitCursor;

                foreach (string file in Directory.GetFiles(folderDlg.SelectedPath))
                {
                    AddInputFile(file, true);
                }

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The folder box and its browse button are usable only in folder mode.
        /// </summary>
        private void radSaveFolder_CheckedChanged(object sender, EventArgs e)
        {
            txtSaveFolder.Enabled = radSaveFolder.Checked;
            btnSaveFolder.Enabled = txtSaveFolder.Enabled;
        }

        /// <summary>
        /// Suffix mode shows an example output name under the box; leaving that mode clears the
        /// example.
        /// </summary>
        private void radSaveAppend_CheckedChanged(object sender, EventArgs e)
        {
            txtSaveAppend.Enabled = radSaveAppend.Checked;
            if (radSaveAppend.Checked)
            {
                txtSaveAppend_TextChanged(sender, e);
            }
            else
            {
                lblSaveAppend.Text = "";
            }
        }

        /// <summary>
        /// Browsing starts from the folder in the box, or from the last open/save folder when the
        /// box is empty; new folders may be created here.
        /// </summary>
        private void btnSaveFolder_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtSaveFolder.Text))
            {
                folderDlg.SelectedPath = txtSaveFolder.Text;
            }
            else
            {
                folderDlg.SelectedPath = Properties.Settings.Default.DirOpenSave;
            }
            folderDlg.ShowNewFolderButton = true;
            folderDlg.Description = Program.LangResx.GetString("batc_btnSaveFolderDescr", Program.Options.LangCulture);
            if (folderDlg.ShowDialog(this) == DialogResult.OK)
            {
                txtSaveFolder.Text = folderDlg.SelectedPath;
            }
        }

        /// <summary>
        /// Edit needs exactly one selected row; Up and Down also need that row not to be the first
        /// or the last.
        /// </summary>
        private void lvProcModules_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnProcEdit.Enabled = (lvProcModules.SelectedItems.Count == 1);
            btnProcDel.Enabled = (lvProcModules.SelectedItems.Count > 0);
            btnProcUp.Enabled = (lvProcModules.SelectedItems.Count == 1 && lvProcModules.SelectedIndices[0] > 0);
            btnProcDown.Enabled = (lvProcModules.SelectedItems.Count == 1 && lvProcModules.SelectedIndices[0] < lvProcModules.Items.Count - 1);
        }

        /// <summary>
        /// Opens the module menu just below the button.
        /// </summary>
        private void btnProcAdd_Click(object sender, EventArgs e)
        {
            mnuProcAdd.Show(btnProcAdd, 0, btnProcAdd.Height);
        }

        /// <summary>
        /// The module is added only when its settings dialog ends with OK.
        /// </summary>
        private void mnuProcAddReframe_Click(object sender, EventArgs e)
        {
            ReframeTransformer reframeTransformer = new ReframeTransformer();

            if (reframeTransformer.ShowBatchDialog(Program.Options.LangId) == DialogResult.OK)
            {
                AddTransformer(reframeTransformer);
            }
        }

        private void mnuProcAddTransint_Click(object sender, EventArgs e)
        {
            TransintTransformer transintTransformer = new TransintTransformer();

            if (transintTransformer.ShowBatchDialog(Program.Options.LangId) == DialogResult.OK)
            {
                AddTransformer(transintTransformer);
            }
        }

        /// <summary>
        /// Removes each selected module from _transformers at the row's current index before
        /// removing the row, keeping both lists aligned, then renumbers the rows 1, 2, 3 in their
        /// new order.
        /// </summary>
        private void btnProcDel_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvProcModules.SelectedItems)
            {
                _transformers.RemoveAt(item.Index);
                lvProcModules.Items.Remove(item);
            }
            // Update numbers
            for (int i = 0; i < lvProcModules.Items.Count; i++)
            {
                lvProcModules.Items[i].Text = (i + 1).ToString();
            }
        }

        /// <summary>
        /// Swaps the selected module with the one above: the upper row takes the lower number and
        /// the selected row the upper one, and Sort reorders the rows by that text, since the list
        /// sorts ascending. Example: moving the row at index 2 sets the row above to '3' and this
        /// row to '2'. Reselecting refreshes the button states, and _transformers is changed the
        /// same way.
        /// </summary>
        private void btnProcUp_Click(object sender, EventArgs e)
        {
            if (lvProcModules.SelectedItems.Count > 0)
            {
                ListViewItem item = lvProcModules.SelectedItems[0];
                int i = item.Index;
                lvProcModules.Items[i - 1].Text = (i + 1).ToString();
                item.Text = (i).ToString();
                lvProcModules.Sort();
                item.Selected = false;
                item.Selected = true;
                // Put in list too
                Transformer tempTrans = _transformers[i];
                _transformers.Remove(tempTrans);
                _transformers.Insert(i - 1, tempTrans);
            }
        }

        /// <summary>
        /// Mirror of btnProcUp_Click: the row below takes this row's number and this row the next
        /// one, e.g. at index 1 the row below gets '2' and this row '3'.
        /// </summary>
        private void btnProcDown_Click(object sender, EventArgs e)
        {
            if (lvProcModules.SelectedItems.Count > 0)
            {
                ListViewItem item = lvProcModules.SelectedItems[0];
                int i = item.Index;
                lvProcModules.Items[i + 1].Text = (i + 1).ToString();
                item.Text = (i + 2).ToString();
                lvProcModules.Sort();
                item.Selected = false;
                item.Selected = true;
                // Put in list too
                Transformer tempTrans = _transformers[i];
                _transformers.Remove(tempTrans);
                _transformers.Insert(i + 1, tempTrans);
            }
        }

        /// <summary>
        /// A double-click changes the row's check state and then opens the settings dialog of that
        /// module.
        /// </summary>
        private void lvProcModules_DoubleClick(object sender, EventArgs e)
        {
            if (lvProcModules.SelectedItems.Count == 1)
            {
                lvProcModules.SelectedItems[0].Checked = !lvProcModules.SelectedItems[0].Checked;
                btnProcEdit_Click(sender, e);
            }
        }

        /// <summary>
        /// Output path for row listViewIndex. A '.mes' input (any case) gets the extension '.res';
        /// other extensions are kept. In script mode the '-out' path of that input wins, else
        /// '_batch_output' goes before the extension. In the dialog, folder mode puts the file name
        /// in the save folder (D:\out with a.mes gives D:\out\a.res) and suffix mode inserts the
        /// suffix (C:\in\a.dxf with '_new' gives C:\in\a_new.dxf).
        /// </summary>
        private string GetOutputFile(int listViewIndex)
        {
            string scriptInputFile = lvFilesInput.Items[listViewIndex].Name;
            string scriptOutputFile = "";
            string outputfileExtension = Path.GetExtension(scriptInputFile);

            // hard coded change to .RES file format !
            if (outputfileExtension.ToLower().CompareTo(".mes") == 0)
            {
                outputfileExtension = ".res";
            }

            if (_scriptMode)
            {
                if (_scriptOutputFiles.ContainsKey(scriptInputFile))
                {
                    scriptOutputFile = _scriptOutputFiles[scriptInputFile];
                }
                else
                {
                    scriptOutputFile = scriptInputFile.Substring(0, scriptInputFile.Length - Path.GetExtension(scriptInputFile).Length) + "_batch_output" + outputfileExtension;		        
                }
            }
            else
            {
                if (radSaveFolder.Checked)
                {
                    scriptOutputFile = txtSaveFolder.Text;
                    // A separator is added only when the folder text lacks one, so 'D:\out' and
                    // 'D:\out\' give the same path.
                    if (!scriptOutputFile.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        scriptOutputFile += Path.DirectorySeparatorChar;
                    }
                    scriptOutputFile += Path.GetFileNameWithoutExtension(scriptInputFile) + outputfileExtension;
                }
                else
                {
                    scriptOutputFile = scriptInputFile.Substring(0, scriptInputFile.Length - Path.GetExtension(scriptInputFile).Length) + txtSaveAppend.Text + outputfileExtension;
                }
            }

            return scriptOutputFile;
        }

        /// <summary>
        /// Same rules as GetOutputFile(int) for any path, but the input extension is always kept;
        /// used for the merged output of a split ITF file, whose original path is not in the list.
        /// </summary>
        private string GetOutputFile(string inputfile)
        {
            string outputfile = "";

            if (_scriptMode)
            {
                if (_scriptOutputFiles.ContainsKey(inputfile))
                {
                    outputfile = _scriptOutputFiles[inputfile];
                }
                else
                {
                    outputfile = inputfile.Substring(0, inputfile.Length - Path.GetExtension(inputfile).Length) + "_batch_output" + Path.GetExtension(inputfile);
                }
            }
            else
            {
                if (radSaveFolder.Checked)
                {
                    outputfile = txtSaveFolder.Text;
                    if (!outputfile.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        outputfile += Path.DirectorySeparatorChar;
                    }
                    outputfile += Path.GetFileName(inputfile);
                }
                else
                {
                    outputfile = inputfile.Substring(0, inputfile.Length - Path.GetExtension(inputfile).Length) + txtSaveAppend.Text + Path.GetExtension(inputfile);
                }
            }

            return outputfile;
        }

        /// <summary>
        /// Starts a run: checks the settings (unless messages are hidden in script mode), builds
        /// one option array per file by format, asks before overwriting, saves the settings, lets
        /// the raster window set raster options, locks the dialog and starts one background
        /// FileProcessor thread per file. On any failed check or cancelled dialog it returns before
        /// anything is started.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Clears the status rows and progress bars of the previous run.
            lvStatus.Items.Clear();
            _pBars.Clear();

            // All informations are present and ok ?
            if (!_scriptMode || !_scriptHideMessages)
            {
                // Check files
                if (lvFilesInput.Items.Count == 0)
                {
                    MessageBox.Show(this, Program.LangResx.GetString("batc_msgExecNoFile", Program.Options.LangCulture), Program.LangResx.GetString("batc_msgExecImpossible", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    tabOptions.SelectedTab = tabFiles;
                    return;
                }
                // Check methods
                if (lvProcModules.CheckedItems.Count == 0)
                {
                    MessageBox.Show(this, Program.LangResx.GetString("batc_msgExecNoModule", Program.Options.LangCulture), Program.LangResx.GetString("batc_msgExecImpossible", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    tabOptions.SelectedTab = tabProcessing;
                    return;
                }
                // Only one checked module is allowed per run, although the list may hold several.
                if (lvProcModules.CheckedItems.Count > 1)
                {
                    MessageBox.Show(this, Program.LangResx.GetString("batc_msgExecSeveralModules", Program.Options.LangCulture).Replace("\\n", "\n"), Program.LangResx.GetString("batc_msgExecImpossible", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    tabOptions.SelectedTab = tabProcessing;
                    return;
                }
                // check LTOP files is really *.mes
                if (lvProcModules.Items[0].SubItems[1].Text == "LTOP")
                {
                    // When the first module row is LTOP, every input's format column must start
                    // with '$$ME'.
                    for (int i = 0; i < lvFilesInput.Items.Count; i++)
                    {
                        if (!lvFilesInput.Items[i].SubItems[2].Text.StartsWith("$$ME"))
                        {
                            MessageBox.Show(this, Program.LangResx.GetString("batc_msgExecLtopMesOnly", Program.Options.LangCulture).Replace("\\n", "\n"), Program.LangResx.GetString("batc_msgExecImpossible", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            tabOptions.SelectedTab = tabFiles;
                            return;
                        }
                    }
                }

                // Save method validation (not using scriptMode)
                if (!_scriptMode)
                {
                    // Only in the dialog, since scripts take their output names from '-out'.
                    // Folder mode needs an existing folder, suffix mode a non-empty suffix; with
                    // neither chosen the run cannot start.
                    if (radSaveFolder.Checked)
                    {
                        if (txtSaveFolder.Text == "" || ! Directory.Exists(txtSaveFolder.Text))
                        {
                            MessageBox.Show(this, Program.LangResx.GetString("batc_msgExecNoSaveFolder", Program.Options.LangCulture), Program.LangResx.GetString("batc_msgExecImpossible", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            tabOptions.SelectedTab = tabSave;
                            return;
                        }
                    }
                    else if (radSaveAppend.Checked)
                    {
                        if (txtSaveAppend.Text == "")
                        {
                            MessageBox.Show(this, Program.LangResx.GetString("batc_msgExecNoSaveAppend", Program.Options.LangCulture), Program.LangResx.GetString("batc_msgExecImpossible", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            tabOptions.SelectedTab = tabSave;
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(this, Program.LangResx.GetString("batc_msgExecNoSave", Program.Options.LangCulture), Program.LangResx.GetString("batc_msgExecImpossible", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        tabOptions.SelectedTab = tabSave;
                        return;
                    }
                }

                // Interlis options validation
                if (tabOptions.TabPages.IndexOf(tabInterlis) > -1 && radIliFile.Checked)
                {
                    if (txtIliFile.Text == "")
                    {
                        MessageBox.Show(this, Program.LangResx.GetString("batc_msgExecNoIliFile", Program.Options.LangCulture), Program.LangResx.GetString("batc_msgExecImpossible", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        tabOptions.SelectedTab = tabInterlis;
                        return;
                    }
                    // A model file that does not exist makes the run fall back to looking for the
                    // model next to each input.
                    if (! File.Exists(txtIliFile.Text))
                    {
                        radIliInput.Checked = true;
                    }
                }

                // Adalin options validation
                if (tabOptions.TabPages.IndexOf(tabAdalin) > -1 && radOneModelFile.Checked)
                {
                    if (txtOneModelFile.Text == "")
                    {
                        MessageBox.Show(this, Program.LangResx.GetString("batc_msgExecNoIliFile", Program.Options.LangCulture), Program.LangResx.GetString("batc_msgExecImpossible", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        tabOptions.SelectedTab = tabAdalin;
                        return;
                    }
                    if (! File.Exists(txtOneModelFile.Text))
                    {
                        radOneModelInput.Checked = true;
                    }
                }
            }

            // formatOptions[i] holds the option array given to the processor of row i, or null
            // when the format has no options. Raster files are collected apart, since their
            // options come from the raster window further down.
            List<string> rasterFiles = new List<string>();
            object[] formatOptions = new object[lvFilesInput.Items.Count];
            for (int i = 0; i < lvFilesInput.Items.Count; i++)
            {
                if (lvFilesInput.Items[i].SubItems[2].Text == ITF_FORMAT_NAME)
                {
                    string iliInputFile = null;
                    if (radIliFile.Checked)
                    {
                        iliInputFile = txtIliFile.Text;
                    }
                    else
                    {
                        // Default ITF model: same folder and name as the input with '.ili', e.g.
                        // C:\in\a.itf gives C:\in\a.ili. The dialog asks for a model only when
                        // that file is missing and the rules' model is not used; cancelling it
                        // stops the whole run before anything starts.
                        iliInputFile = Path.GetDirectoryName(lvFilesInput.Items[i].Name) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(lvFilesInput.Items[i].Name) + ".ili";
                        if (!chkIliFileUseRules.Checked && !File.Exists(iliInputFile))
                        {
                            OpenFileDialog ofdIli = new OpenFileDialog();
                            ofdIli.FileName = "";
                            ofdIli.Filter = Program.LangResx.GetString("batc_msgIliFilter", Program.Options.LangCulture);
                            ofdIli.Multiselect = true;
                            ofdIli.Title = Program.LangResx.GetString("batc_msgIliTitleMissing", Program.Options.LangCulture).Replace("{FILE}", Path.GetFileName(lvFilesInput.Items[i].Name));
                            if (ofdIli.ShowDialog(this) == DialogResult.OK)
                            {
                                iliInputFile = ofdIli.FileName;
                            }
                            else
                            {
                                // Interrupt process
                                return;
                            }
                        }
                    }
                    // The processor reads these by position: format name, model path,
                    // ignore-not-Swiss, use rules, output model, change name.
                    formatOptions[i] = new object[] { ITF_FORMAT_NAME, iliInputFile, chkIliIgnoreNotSwiss.Checked, chkIliFileUseRules.Checked, chkIliOutput.Checked, chkIliChangeName.Checked };
                }
                else if (lvFilesInput.Items[i].SubItems[2].Text == ONE_FORMAT_NAME)
                {
                    string model = null;
                    if (radOneModelFile.Checked)
                    {
                        model = txtOneModelFile.Text;
                    }
                    else
                    {
                        // ONE files look for the same-named '.ili' beside them and ask when it is
                        // missing, with no rules option; cancelling stops the run.
                        model = Path.GetDirectoryName(lvFilesInput.Items[i].Name) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(lvFilesInput.Items[i].Name) + ".ili";
                        if (!File.Exists(model))
                        {
                            OpenFileDialog ofdOne = new OpenFileDialog();
                            ofdOne.FileName = "";
                            ofdOne.Filter = Program.LangResx.GetString("batc_msgOneModelFilter", Program.Options.LangCulture);
                            ofdOne.Multiselect = true;
                            ofdOne.Title = Program.LangResx.GetString("batc_msgOneModelTitleMissing", Program.Options.LangCulture).Replace("{FILE}", Path.GetFileName(lvFilesInput.Items[i].Name));
                            if (ofdOne.ShowDialog(this) == DialogResult.OK)
                            {
                                model = ofdOne.FileName;
                            }
                            else
                            {
                                // Interrupt process
                                return;
                            }
                        }
                    }
                    // ONE option array: format name, model path and three false flags.
                    formatOptions[i] = new object[] { ONE_FORMAT_NAME, model, false, false, false };
                }
                else if (lvFilesInput.Items[i].SubItems[2].Text == DXF_FORMAT_NAME)
                {
                    // DXF option array: format name, ignore-not-Swiss, ignore outside extents,
                    // ignore 0/0, remove UCS and the decimals as int.
                    formatOptions[i] = new object[] { DXF_FORMAT_NAME, chkDxfIgnoreNotSwiss.Checked, chkDxfIgnoreOutsideExt.Checked, chkDxfIgnore0.Checked, chkDxfRemoveUcs.Checked, (int)numDxfDecimals.Value };
                }
                else if (lvFilesInput.Items[i].SubItems[2].Text == TFW_FORMAT_NAME || lvFilesInput.Items[i].SubItems[2].Text == TIF_FORMAT_NAME || lvFilesInput.Items[i].SubItems[2].Text == ECW_FORMAT_NAME)
                {
                    rasterFiles.Add(lvFilesInput.Items[i].Name);
                    formatOptions[i] = null;
                }
                else
                {
                    formatOptions[i] = null;
                }
            }
            // One existing output file is enough to ask once for all files; in script mode outputs
            // are overwritten without asking.
            bool overwrite = false;
            for (int i = 0; i < lvFilesInput.Items.Count; i++)
            {
                if (File.Exists(GetOutputFile(i)))
                {
                    overwrite = true;
                    break;
                }
            }
            if (overwrite && ! _scriptMode && MessageBox.Show(this, Program.LangResx.GetString("batc_msgExecReplace", Program.Options.LangCulture).Replace("\\n", "\n"), Program.LangResx.GetString("batc_BatchWindow", Program.Options.LangCulture), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
            {
                return;
            }

            // Save default settings for future sessions
            SaveSettingsAsDefaults(true);

            // Build computation option list
            string methodUsed = "";
            // Names of the checked modules joined with ', ', e.g. 'REFRAME, ' becomes 'REFRAME'
            // once the last two characters are cut; the checks above, or those in ExecuteCommands,
            // ensure at least one module is checked.
            for (int i = 0; i < _transformers.Count; i++)
            {
                if (lvProcModules.Items[i].Checked)
                {
                    methodUsed += _transformers[i].ToString() + ", ";
                }
            }
            methodUsed = methodUsed.Substring(0, methodUsed.Length - 2);

            // Ask image format
            if (rasterFiles.Count > 0)
            {
                // Raster files need exactly one module whose settings report a raster
                // compatibility of 0 or more; a value of 1 locks the raster window to single-image
                // mode. In script mode with '-imgmode' the window is set from the arguments and
                // not shown; otherwise cancelling it stops the run.
                if (_transformers.Count == 1 && _transformers[0].TransformerSettings.CompatibilityWithRasterTransformation > -1)
                {
                    RasterOptionsWindow imageWindow = new RasterOptionsWindow(_transformers[0]);
                    imageWindow.SetSettingsToGui(rasterFiles.ToArray());
                    if (_transformers[0].TransformerSettings.CompatibilityWithRasterTransformation == 1)
                    {
                        imageWindow.LockSingleMode(true);
                    }
                    if (_scriptMode && _scriptCalcSettings.ContainsKey("imgmode"))
                    {
                        imageWindow.SetMode((int)_scriptCalcSettings["imgmode"]);
                        if (_scriptCalcSettings.ContainsKey("imganchor"))
                        {
                            imageWindow.SetMosaicCenter((double[])_scriptCalcSettings["imganchor"]);
                        }
                        if (_scriptCalcSettings.ContainsKey("imgroundpix"))
                        {
                            imageWindow.SetRoundingToPixelSize((bool)_scriptCalcSettings["imgroundpix"]);
                        }
                    }
                    else if (imageWindow.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                    // Each raster row gets its format name and the settings the window holds for
                    // that file.
                    for (int i = 0; i < lvFilesInput.Items.Count; i++)
                    {
                        if (lvFilesInput.Items[i].SubItems[2].Text == TFW_FORMAT_NAME || lvFilesInput.Items[i].SubItems[2].Text == TIF_FORMAT_NAME || lvFilesInput.Items[i].SubItems[2].Text == ECW_FORMAT_NAME)
                        {
                            formatOptions[i] = new object[] { lvFilesInput.Items[i].SubItems[2].Text, imageWindow.GetSettingsFromGui(lvFilesInput.Items[i].Name) };
                        }
                    }
                    // The window may already be disposed after it was shown and closed; otherwise
                    // it is disposed here.
                    if (!imageWindow.IsDisposed)
                    {
                        imageWindow.Dispose();
                    }
                    imageWindow = null;
                }
                else
                {
                    if (!_scriptHideMessages)
                    {
                        // Without a usable module only Ignore carries on, and the raster files
                        // then run with null options; Abort and Retry both stop the run.
                        if (MessageBox.Show(this, Program.LangResx.GetString("batc_msgRasterTransformerError", Program.Options.LangCulture).Replace("\\n", "\n"), Program.LangResx.GetString("batc_msgRasterTransformation", Program.Options.LangCulture), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) != DialogResult.Ignore)
                        {
                            return;
                        }
                    }
                }
            }
            else if (_scriptCalcSettings.ContainsKey("kmltitle"))
            {
                // Set KML title for spreadsheets
                for (int i = 0; i < lvFilesInput.Items.Count; i++)
                {
                    // Every file gets the title as its only option, replacing any format options
                    // built above.
                    formatOptions[i] = new object[] { _scriptCalcSettings["kmltitle"] };
                }
            }

            // Disable all inputs
            tabFiles.Enabled = false;
            // Editing stays locked during the run, and EndOfProcessing unlocks it; btnCancel being
            // enabled is what FormClosing reads as a run in progress.
            tabProcessing.Enabled = false;
            tabSave.Enabled = false;
            tsBatch.Enabled = false;
            btnPause.Enabled = true;
            btnPause.Cursor = Cursors.Arrow;
            btnCancel.Enabled = true;
            btnCancel.Cursor = Cursors.Arrow;
            chkShutdown.Cursor = Cursors.Arrow;
            btnOk.Enabled = false;
            btnClose.Enabled = false;

            // Open Status tab
            tabOptions.SelectedTab = tabStatus;

            // Loop through each input file
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            // Each file gets its own clones of the checked modules, so threads never share a
            // Transformer instance.
            for (int i = 0; i < lvFilesInput.Items.Count; i++)
            {
                string scriptDatFile = lvFilesInput.Items[i].Name;
                List<Transformer> ts = new List<Transformer>();
                for (int t = 0; t < _transformers.Count; t++)
                {
                    if (lvProcModules.Items[t].Checked)
                    {
                        ts.Add(_transformers[t].Clone());
                        // Specific for LTOP
                        if (_transformers[t].ToString() == "LTOP")
                        {
                            // For LTOP the clone is pointed at this row's measures file, and the
                            // processor is given the coordinates file of its datum instead of the
                            // row path.
                            LtopTransformer lt = (LtopTransformer)ts[ts.Count - 1];
                            ((LtopSettings)lt.TransformerSettings)._measuresFile = lvFilesInput.Items[i].Name; // set MES input file
                            scriptDatFile = ((LtopSettings)lt.TransformerSettings).Datum.CoordinatesFilePath;
                        }
                    }
                }

                string outfile = GetOutputFile(i);

                string scriptLogFile = null;
                if (chkSaveLog.Checked)
                {
                    // With logs on, each output gets a log beside it with the same name, e.g.
                    // D:\out\a.res gives D:\out\a.log; otherwise all files of one output folder
                    // share 'calculation.log'.
                    scriptLogFile = Path.GetDirectoryName(outfile) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(outfile) + ".log";
                }
                else
                {
                    scriptLogFile = Path.Combine(Path.GetDirectoryName(outfile), "calculation.log");
                }
                // File.Delete does nothing when the file is absent, so a first run in a folder
                // passes here unchanged.
                File.Delete(Path.Combine(Path.GetDirectoryName(outfile), "calculation.log"));

                // The processor receives the module names, the input path, that row's option
                // array, the output path, the cloned modules and the log path.
                FileProcessor fileProc = new FileProcessor(methodUsed, scriptDatFile, (object[])formatOptions[i], outfile, false, ts, scriptLogFile, null, null, Program.Options.LangCulture, false);
                fileProc.Progressing += new FileProcessor.ProgressingEventHandler(FileProcessor_Progressing);
                fileProc.Terminated += new FileProcessor.TerminatedEventHandler(FileProcessor_Terminated);
                // Background threads do not keep the process alive once the application exits; the
                // thread name is the input path.
                System.Threading.Thread procThread = new System.Threading.Thread(new System.Threading.ThreadStart(fileProc.Run));
                procThread.Name = lvFilesInput.Items[i].Name;
                procThread.IsBackground = true;
                fileProc.Thread = procThread;
                _processings.Add(fileProc);
            }
            // The threads start once every previous calculation.log is removed.
            foreach (FileProcessor fileProc in _processings)
                fileProc.Thread.Start();
            // Lets the window repaint before the first progress events arrive.
            Application.DoEvents();
        }

        /// <summary>
        /// Saves the general settings but not the format options, then closes.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            SaveSettingsAsDefaults(false);
            Close();
        }

        /// <summary>
        /// Writes the current dialog state into the application settings that BatchWindow_Load
        /// reads. General options are always stored; format options only when formatOptions is true
        /// and only for format tabs shown now, so a run without DXF files keeps the stored DXF
        /// options. Save mode is stored as 0 for folder, 1 for suffix and -1 for neither.
        /// </summary>
        private void SaveSettingsAsDefaults(bool formatOptions)
        {
            // save last file filter index
            Properties.Settings.Default.BatchFileFilter = openDlg.FilterIndex;

            // save output mode
            int batchSaveType = -1;
            if (radSaveFolder.Checked)
            {
                batchSaveType = 0;
            }
            else if (radSaveAppend.Checked)
            {
                batchSaveType = 1;
            }
            Properties.Settings.Default.BatchSaveType = batchSaveType;

            // save options for batch executions
            Properties.Settings.Default.BatchSaveFolder = txtSaveFolder.Text;
            Properties.Settings.Default.BatchSaveSuffix = txtSaveAppend.Text;
            Properties.Settings.Default.BatchSaveLog = chkSaveLog.Checked;
            Properties.Settings.Default.BatchShutdown = chkShutdown.Checked;

            if (formatOptions)
            {
                // save specific formats settings
                if (tabOptions.TabPages.IndexOf(tabInterlis) > -1)
                {
                    Properties.Settings.Default.BatchIliIgnoreNotSwiss = chkIliIgnoreNotSwiss.Checked;
                    Properties.Settings.Default.BatchIliInput = radIliInput.Checked;
                    // The model path is stored only in file mode, so choosing input mode leaves
                    // the last stored path untouched.
                    if (radIliFile.Checked)
                    {
                        Properties.Settings.Default.BatchIliFile = txtIliFile.Text;
                    }
                    Properties.Settings.Default.BatchIliFileUseRules = chkIliFileUseRules.Checked;
                    Properties.Settings.Default.BatchIliOutput = chkIliOutput.Checked;
                    Properties.Settings.Default.BatchIliUpdateName = chkIliChangeName.Checked;
                }
                if (tabOptions.TabPages.IndexOf(tabAdalin) > -1)
                {
                    Properties.Settings.Default.BatchOneModelInput = radOneModelInput.Checked;
                    if (radOneModelFile.Checked)
                    {
                        Properties.Settings.Default.BatchOneModelFile = txtOneModelFile.Text;
                    }
                }
                if (tabOptions.TabPages.IndexOf(tabDxf) > -1)
                {
                    Properties.Settings.Default.BatchDxfIgnoreNotSwiss = chkDxfIgnoreNotSwiss.Checked;
                    Properties.Settings.Default.BatchDxfIgnoreExt = chkDxfIgnoreOutsideExt.Checked;
                    Properties.Settings.Default.BatchDxfIgnore0 = chkDxfIgnore0.Checked;
                    Properties.Settings.Default.BatchDxfRemoveUcs = chkDxfRemoveUcs.Checked;
                    Properties.Settings.Default.BatchDxfDecimals = (int)numDxfDecimals.Value;
                }
            }
        }

        /// <summary>
        /// The toolbar start button runs the same code as Run job.
        /// </summary>
        private void tsStart_Click(object sender, EventArgs e)
        {
            btnOk_Click(sender, e);
        }

        /// <summary>
        /// Shows the output name of the first listed file as an example, only while suffix mode is
        /// on; with an empty list the example is cleared.
        /// </summary>
        private void txtSaveAppend_TextChanged(object sender, EventArgs e)
        {
            if (txtSaveAppend.Enabled)
            {
                if (lvFilesInput.Items.Count > 0)
                {
                    lblSaveAppend.Text = GetOutputFile(0);
                }
                else
                {
                    lblSaveAppend.Text = "";
                }
            }
        }

        /// <summary>
        /// Raised on a worker thread. Invoke runs ShowProgressBar on the UI thread and waits for
        /// it, so controls are only touched there; events after the window is disposed are dropped.
        /// </summary>
        private void FileProcessor_Progressing(object sender, FileProcessor.FileProcessingEventArgs e)
        {
            if (this != null && ! this.IsDisposed)
            {
                ShowProgressBarCallback spbc = new ShowProgressBarCallback(ShowProgressBar);
                this.Invoke(spbc, new object[] { e });
            }
        }

        private delegate void ShowProgressBarCallback(FileProcessor.FileProcessingEventArgs fileProc);
        /// <summary>
        /// The first event for a file adds its status row and lays a ProgressBar over the Progress
        /// column of that row. Later events update that bar, found through its Tag, and the points
        /// column. The time label is refreshed on every event.
        /// </summary>
        private void ShowProgressBar(FileProcessor.FileProcessingEventArgs fileProc)
        {
            // Add it if it doesn't exists
            ListViewItem item = lvStatus.Items[fileProc.InputFile];
            if (item == null)
            {
                item = new ListViewItem(Path.GetFileName(fileProc.InputFile));
                item.Name = fileProc.InputFile;
                item.SubItems.Add(Path.GetDirectoryName(fileProc.InputFile));
                item.SubItems.Add("");
                item.SubItems.Add("0");
                lvStatus.Items.Add(item);

                // Add progress bar
                ProgressBar pBar = new ProgressBar();
                // The bar uses the row bounds shifted by the widths of the first two columns, e.g.
                // with widths 150 and 270 it starts 420 pixels right of the row's left edge and is
                // as wide as the third column.
                System.Drawing.Rectangle r = item.Bounds;
                r.Width = lvStatus.Columns[2].Width;
                r.X += lvStatus.Columns[0].Width + lvStatus.Columns[1].Width;
                pBar.Parent = lvStatus;
                pBar.SetBounds(r.X, r.Y, r.Width, r.Height);
                pBar.Visible = true;
                pBar.Tag = fileProc.InputFile;
                pBar.Style = ProgressBarStyle.Continuous;
                _pBars.Add(pBar);

            }
            else
            {
                for (int i = 0; i < _pBars.Count; i++)
                {
                    if (_pBars[i].Tag.ToString() == fileProc.InputFile)
                    {
                        // A negative percent marks that processing ran out of memory: the bar is
                        // hidden and the column shows that message.
                        if (fileProc.Percent < 0)
                        {
                            // Out of memory ? Only possible with Adalin method, but can be done easily with GeoSuite in x64
                            _pBars[i].Visible = false;
                            item.SubItems[2].Text = Program.LangResx.GetString("batc_msgProcessOutOfMemory", Program.Options.LangCulture);
                            break;
                        }
                        else if (fileProc.Percent > _pBars[i].Value || fileProc.Percent == 100)
                        {
                            // Only a higher percent, or 100, updates the row, so a late event with
                            // a lower value never moves the bar back.
                            if (!_pBars[i].Visible)
                            {
                                _pBars[i].Visible = true;
                            }
                            // The value is set only below Maximum; at 100 with the default maximum
                            // of 100 the bar keeps its previous value.
                            if (fileProc.Percent < _pBars[i].Maximum)
                            {
                                _pBars[i].Value = fileProc.Percent;
                            }

                            item.SubItems[3].Text = fileProc.ProcessedPoints.ToString("#,##0");

                            // Add remaining time if exists
                            if (fileProc.EstimatedRemainingSeconds > 60)
                            {
                                // Remaining time above one minute is drawn onto the bar in
                                // minutes, in hours above 180 minutes and in days above 1440.
                                // Examples: 7,200 s gives 120 min; 36,000 s gives 600 min, shown
                                // as 10.0 h; 172,800 s gives 2,880 min, shown as 2.0 days.
                                double v = fileProc.EstimatedRemainingSeconds / 60d;
                                string pgString = "Temps restant: ";
                                if (v < 1)
                                {
                                    pgString += "<1 min";
                                }
                                else if (v > 1440)
                                {
                                    pgString = pgString + (v / 1440).ToString("0.0") + " jour(s)";
                                }
                                else if (v > 180)
                                {
                                    pgString = pgString + (v / 60).ToString("0.0") + " h";
                                }
                                else
                                {
                                    pgString = pgString + v.ToString("0") + " min";
                                }

                                // The text is drawn straight onto the bar's surface, so the next
                                // repaint of the bar can erase it until another event draws it
                                // again.
                                _pBars[i].CreateGraphics().DrawString(
                                    pgString,
                                    new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 7.25F, System.Drawing.FontStyle.Regular),
                                    System.Drawing.Brushes.Black,
                                    new System.Drawing.PointF(2, Convert.ToInt32(_pBars[i].Height / 2 - 8)));
                            }
                        }
                        break;
                    }
                }

            }
            lblTime.Text = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString();
        }

        /// <summary>
        /// Raised on the worker thread when a file ends. For an LNAUS processor with a log file,
        /// that file is deleted and each module in _transformers writes its own log into it.
        /// EndOfProcessing then runs on the UI thread through Invoke; any exception, including one
        /// from Invoke on a disposed window, goes to Output.WriteError instead of leaving the
        /// worker thread.
        /// </summary>
        private void FileProcessor_Terminated(object sender, FileProcessor.FileProcessingEventArgs e)
        {

            try 
            {
                if (e.FileProcessorObject.LogFile != null)
                {
                    if (e.FileProcessorObject.Description == "LNAUS")
                    {
                        // do not merge LNAUS log files
                        File.Delete(e.FileProcessorObject.LogFile);
                        for (int i = 0; i < _transformers.Count; i++)
                        {
                            _transformers[i].WriteLogfile(e.FileProcessorObject.LogFile, true);
                        }
                    }
                }

                EndOfProcessingCallback eop = new EndOfProcessingCallback(EndOfProcessing);
                this.Invoke(eop, new object[] { e });
            }
            catch (Exception ex)
            {
                Output.WriteError(true, ex.Message, ex.StackTrace);
            }
        }

        private delegate bool EndOfProcessingCallback(FileProcessor.FileProcessingEventArgs fileProc);
        /// <summary>
        /// Runs on the UI thread once per finished file: removes the processor, adds its result to
        /// the run tally, shows the final status, disposes its bar and records the output of a
        /// split ITF part. When it handles the last processor it finishes the run and returns true;
        /// otherwise it returns false.
        /// </summary>
        private bool EndOfProcessing(FileProcessor.FileProcessingEventArgs fileProc)
        {
            _processings.Remove(fileProc.FileProcessorObject);

            _activeProcSession.AddResult(fileProc);

            // Update run line
            if (fileProc.InputFile != null)
            {
                ListViewItem item = lvStatus.Items[fileProc.InputFile];
                if (item != null)
                {
                    // The status text comes from the resource named 'batc_msgProcess' plus the
                    // status name, e.g. batc_msgProcessWarning.
                    item.SubItems[2].Text = Program.LangResx.GetString("batc_msgProcess" + fileProc.Status.ToString(), Program.Options.LangCulture);
                    // delete progress bar
                    for (int i = 0; i < _pBars.Count; i++)
                    {
                        if (_pBars[i].Tag.ToString() == fileProc.InputFile)
                        {
                            _pBars[i].Dispose();
                            break;
                        }
                    }
                }
            }

            // SPLIT/MERGE ITF:
            // for splitted ITF files: store the produced output file, add it to the list (of one TID)
            for (int i = 0; i < _splitItfFiles.Count; i++)
            {
                bool found = false;
                for (int f = 0; f < _splitItfFiles[i].SplitFiles.Length; f++)
                {
                    // Part paths are compared ignoring case; the output of the matched part goes
                    // into the same index of TransformedFiles, and the search stops at the first
                    // match.
                    if (fileProc.InputFile.ToLowerInvariant().CompareTo(_splitItfFiles[i].SplitFiles[f].ToLowerInvariant()) == 0)
                    {
                        _splitItfFiles[i].TransformedFiles[f] = fileProc.OutputFile;
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
            }

            // No more threads running ?
            if (_processings.Count == 0)
            {
                // merge splited ITF files parts
                if (_splitItfFiles.Count > 0)
                {
                    // Each split file's parts are merged into the output name stored in its
                    // SplitFile; a failed merge is ignored and the next file is still merged.
                    for (int i = 0; i < _splitItfFiles.Count; i++)
                    {
                        try
                        {
                            ItfMergeSplit.Merge(_splitItfFiles[i].TransformedFiles, _splitItfFiles[i].ItfOutputMergedFile);
                        }
                        catch (Exception)
                        {
                            // do nothing
                        }
                    }
                }

                // Enable all tabs
                tabFiles.Enabled = true;
                // Unlocks everything btnOk_Click locked at the start of the run.
                tabProcessing.Enabled = true;
                tabSave.Enabled = true;
                tsBatch.Enabled = true;
                btnPause.Enabled = false;
                btnPause.Cursor = Cursors.Default;
                btnCancel.Enabled = false;
                btnCancel.Cursor = Cursors.Default;
                chkShutdown.Cursor = Cursors.Default;
                btnOk.Enabled = true;
                btnClose.Enabled = true;

                // If minimized, restore
                if (this.WindowState == FormWindowState.Minimized)
                {
                    this.WindowState = FormWindowState.Normal;
                }

                // Change cursor to default
                Cursor = Cursors.Default;

                // Check if the computer has to be shut down
                if (chkShutdown.Checked)
                {
                    // Shutdown takes the place of the result message.
                    Shutdown();
                }
                else
                {
                    // Show message box
                    string messageTitle = null;
                    string messageBody = null;
                    MessageBoxIcon messageIcon = MessageBoxIcon.None;
                    // Message priority: cancelled, then errors, then warnings, then success; only
                    // the first matching case is shown.
                    if (_activeProcSession.Cancelled)
                    {
                        messageTitle = Program.LangResx.GetString("batc_msgProcessCancelled", Program.Options.LangCulture);
                        messageBody = Program.LangResx.GetString("batc_msgProcessingEndCancelled", Program.Options.LangCulture).Replace("\\n", "\n");
                        messageIcon = MessageBoxIcon.Hand;
                    }
                    else if (_activeProcSession.EndWithErrors)
                    {
                        messageTitle = Program.LangResx.GetString("batc_msgProcessError", Program.Options.LangCulture);
                        messageBody = Program.LangResx.GetString("batc_msgProcessingEndError", Program.Options.LangCulture).Replace("\\n", "\n");
                        messageIcon = MessageBoxIcon.Exclamation;
                    }
                    else if (_activeProcSession.EndWithWarnings)
                    {
                        messageTitle = Program.LangResx.GetString("batc_msgProcessSuccess", Program.Options.LangCulture);
                        messageBody = Program.LangResx.GetString("batc_msgProcessingEndWarning", Program.Options.LangCulture).Replace("\\n", "\n");
                        messageIcon = MessageBoxIcon.Exclamation;
                    }
                    else
                    {
                        messageTitle = Program.LangResx.GetString("batc_msgProcessSuccess", Program.Options.LangCulture);
                        messageBody = Program.LangResx.GetString("batc_msgProcessingEndSuccess", Program.Options.LangCulture).Replace("\\n", "\n");
                        messageIcon = MessageBoxIcon.Asterisk;
                    }

                    // A minimized owner window is maximized and activated and a beep is played, so
                    // the user notices the end of the run.
                    if (Owner != null && Owner.WindowState == FormWindowState.Minimized)
                    {
                        Owner.WindowState = FormWindowState.Maximized;
                        Owner.Activate();
                        System.Media.SystemSounds.Beep.Play();
                    }

                    // In script mode with '-log' the run log is written to that file; on failure
                    // the user may retry, and with messages hidden a failure only prints an empty
                    // line.
                    if (_scriptMode && _scriptLogFile != null)
                    {
                        while (true)
                        {
                            try
                            {
                                File.WriteAllText(_scriptLogFile, _activeProcSession.LogText);
                            }
                            catch (Exception)
                            {
                                Console.WriteLine();
                                if (!_scriptHideMessages)
                                {
                                    if (MessageBox.Show(this, Program.LangResx.GetString("file_msgFileSaveError", Program.Options.LangCulture).Replace("{FILE}", _scriptLogFile), Program.LangResx.GetString("main_msgLog", Program.Options.LangCulture), MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation) == DialogResult.Retry)
                                    {
                                        // saves dialog box selected Retry => attempt saving the file again
                                        continue;
                                    }
                                }
                            }
                            break;
                        }
                    }

                    if (!_scriptHideMessages)
                    {
                        // Shows the summary with the full log in a box sized to 70% of the primary
                        // screen's working area, e.g. 1344 by 728 for a 1920 by 1040 area.
                        MsgTextBox mtb = new MsgTextBox();
                        mtb.ShowDialog(
                            this,
                            messageIcon,
                            messageBody,
                            _activeProcSession.LogText,
                            messageTitle,
                            true,
                            Convert.ToInt32(Screen.PrimaryScreen.WorkingArea.Width * 0.7),
                            Convert.ToInt32(Screen.PrimaryScreen.WorkingArea.Height * 0.7)
                        );
                    }
                    else
                    {
                        Console.WriteLine(messageBody);
                    }
                }

                // Clear informations about finished batch processing
                _activeProcSession.Reset();

                if (_scriptMode)
                {
                    // A script run ends the process with exit code 0 once every file is done,
                    // whatever the results.
                    Environment.Exit(0);
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks WMI to run Win32Shutdown on each Win32_OperatingSystem instance with privileges
        /// enabled, then exits the application.
        /// </summary>
        private void Shutdown()
        {
            // Get the operating system management class
            System.Management.ManagementClass mcOS = new System.Management.ManagementClass("Win32_OperatingSystem");

            // Means that we want to access to the privileges
            mcOS.Get();
            mcOS.Scope.Options.EnablePrivileges = true;

            // Get parameters of the method named Win32Shutdown
            System.Management.ManagementBaseObject mboShutDown = mcOS.GetMethodParameters("Win32Shutdown");

            // Set the reboot mode : 1 = shutdown
            mboShutDown["Flags"] = "1";
            mboShutDown["Reserved"] = "0";

            // Invoke the method Win32Shutdown
            foreach (System.Management.ManagementObject manArg in mcOS.GetInstances())
            {
                manArg.InvokeMethod("Win32Shutdown", mboShutDown, null);
            }

            Application.Exit();
        }

        /// <summary>
        /// Job files are opened from a fixed subfolder of the user's roaming application data
        /// folder.
        /// </summary>
        private void tsOpen_Click(object sender, EventArgs e)
        {
            string jobFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + "dortavel" + Path.DirectorySeparatorChar + "GeoSuite" + Path.DirectorySeparatorChar + "Batchs";
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = jobFolder;
            ofd.Title = Program.LangResx.GetString("batc_msgOpenFile", Program.Options.LangCulture);
            ofd.Filter = Program.LangResx.GetString("batc_msgOpenFilter", Program.Options.LangCulture);
            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                OpenBatchJob(ofd.FileName);
            }
        }

        /// <summary>
        /// Uses the same folder as tsOpen_Click; an existing file is replaced only after the
        /// dialog's overwrite question.
        /// </summary>
        private void tsSave_Click(object sender, EventArgs e)
        {
            string jobFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + "dortavel" + Path.DirectorySeparatorChar + "GeoSuite" + Path.DirectorySeparatorChar + "Batchs";
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = jobFolder;
            sfd.Title = Program.LangResx.GetString("batc_msgSaveFile", Program.Options.LangCulture);
            sfd.Filter = Program.LangResx.GetString("batc_msgSaveFilter", Program.Options.LangCulture);
            sfd.OverwritePrompt = true;
            if (sfd.ShowDialog(this) == DialogResult.OK)
            {
                SaveBatchJob(sfd.FileName);
            }
        }

        /// <summary>
        /// Shows the window, then loads a '.gsj' file (any case) as a job, or adds any other file
        /// to the list.
        /// </summary>
        public void Show(Form owner, string filename)
        {
            base.Show();

            if (Path.GetExtension(filename).ToLower().CompareTo(".gsj") == 0)
            {
                OpenBatchJob(filename);
            }
            else
            {
                AddInputFile(filename, true);
            }
        }

        /// <summary>
        /// Reads a serialized BatchJob and replaces the file list, the module list and all options
        /// with its content. A file that cannot be read or yields null shows an error and changes
        /// nothing. Files are added again with onlySupportedFormat false, so missing ones stay
        /// listed as not found.
        /// </summary>
        private void OpenBatchJob(string filename)
        {
            BatchJob j = null;
            // Open specified job file
            try
            {
                j = dortavel.geodesy.geosuite.transformer.Serialization.GetSettingFromFile<BatchJob>(filename);
                if (j == null)
                {
                    throw new Exception();
                }
            }
            catch (Exception)
            {
                MessageBox.Show(Program.LangResx.GetString("batc_msgOpenFileError", Program.Options.LangCulture).Replace("{FILE}", Path.GetFileName(filename)).Replace("\\n", "\n"), Program.LangResx.GetString("batc_msgOpenFile", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            lvFilesInput.Items.Clear();
            if (j.Files != null)
            {
                foreach (string file in j.Files)
                {
                    AddInputFile(file, false);
                }
            }

            openDlg.FilterIndex = j.FileFilterIndex;

            switch (j.SaveMode)
            {
                case 0:
                    radSaveFolder.Checked = true;
                    break;
                case 1:
                    radSaveAppend.Checked = true;
                    break;
            }
            txtSaveFolder.Text = j.SaveFolder;
            txtSaveAppend.Text = j.SavePrefix;
            txtSaveAppend_TextChanged(null, null);
            chkSaveLog.Checked = j.SaveLog;
            chkShutdown.Checked = j.Shutdown;

            lvProcModules.Items.Clear();
            _transformers.Clear();
            foreach (TransformerSettings ts in j.TransformersSettings)
            {
                // Each settings object names its Transformer type, which is built through the
                // constructor taking that settings type; when no such constructor exists
                // GetConstructor returns null and the Invoke call throws.
                Transformer trans = (Transformer)ts.GetTransformerType().GetConstructor(new Type[] { ts.GetType() }).Invoke(new Object[] { ts });
                AddTransformer(trans);
            }
            // Check states are copied row by row; if the stored array is shorter or missing, the
            // exception ends the copy and the remaining rows stay checked as AddTransformer left
            // them.
            try
            {
                for (int i = 0; i < lvProcModules.Items.Count; i++)
                {
                    lvProcModules.Items[i].Checked = j.TransformersActive[i];
                }
            }
            catch (Exception)
            {
                // do nothing
            }

            // Both radios are cleared and the stored mode is applied again together with the
            // folder or suffix text of that mode; a mode other than 0 or 1 leaves neither radio
            // checked.
            radSaveFolder.Checked = false;
            radSaveAppend.Checked = false;
            switch (j.SaveMode)
            {
                case 0:
                    radSaveFolder.Checked = true;
                    txtSaveFolder.Text = j.SaveFolder;
                    break;
                case 1:
                    radSaveAppend.Checked = true;
                    txtSaveAppend.Text = j.SavePrefix;
                    break;
            }
            chkSaveLog.Checked = j.SaveLog;

            chkIliIgnoreNotSwiss.Checked = j.IliIgnoreNotSwiss;
            radIliInput.Checked = j.IliInputModel;
            radIliFile.Checked = ! j.IliInputModel;
            if (radIliFile.Checked)
            {
                txtIliFile.Text = j.IliModelFile;
            }
            chkIliFileUseRules.Checked = j.IliUseRules;
            chkIliOutput.Checked = j.IliOutput;
            chkIliChangeName.Checked = j.IliChangeName;

            radOneModelInput.Checked = j.OneInputModel;
            radOneModelFile.Checked = !j.OneInputModel;
            if (radOneModelFile.Checked)
            {
                txtOneModelFile.Text = j.OneModelFile;
            }

            chkDxfIgnoreNotSwiss.Checked = j.DxfIgnoreNotSwiss;
            chkDxfIgnoreOutsideExt.Checked = j.DxfIgnoreExt;
            chkDxfIgnore0.Checked = j.DxfIgnore0;
            chkDxfRemoveUcs.Checked = j.DxfRemoveUcs;
            numDxfDecimals.Value = j.DxfDecimals;
        }

        /// <summary>
        /// Collects the file paths, the save mode (0 for folder, otherwise 1), the module settings
        /// with their check states and all format options into a BatchJob and serializes it. On
        /// failure the user may retry, which builds the job again from the current controls.
        /// </summary>
        private void SaveBatchJob(string filename)
        {
            // loop until batch job is written to file or user cancel operation
            while (true)
            {
                try
                {
                    string[] files = new string[lvFilesInput.Items.Count];
                    for (int i = 0; i < lvFilesInput.Items.Count; i++)
                    {
                        files[i] = lvFilesInput.Items[i].Name;
                    }

                    int saveType = -1;
                    if (radSaveFolder.Checked)
                    {
                        saveType = 0;
                    }
                    else
                    {
                        saveType = 1;
                    }

                    TransformerSettings[] settings = new TransformerSettings[_transformers.Count];
                    bool[] settingsActive = new bool[_transformers.Count];
                    for (int i = 0; i < _transformers.Count; i++)
                    {
                        settings[i] = _transformers[i].TransformerSettings;
                        settingsActive[i] = lvProcModules.Items[i].Checked;
                    }

                    // Decimals fall back to 3 when reading the control fails.
                    int decimals = 3;
                    try
                    {
                        decimals = Convert.ToInt32(numDxfDecimals.Value);
                    }
                    catch (Exception)
                    {
                        //Do nothing => default value
                    }

                    BatchJob j = new BatchJob(filename, files, saveDlg.FilterIndex, saveType, txtSaveFolder.Text, txtSaveAppend.Text, chkSaveLog.Checked, chkShutdown.Checked, settings, settingsActive,
                        chkIliIgnoreNotSwiss.Checked, radIliInput.Checked, txtIliFile.Text, chkIliFileUseRules.Checked, chkIliOutput.Checked, chkIliChangeName.Checked,
                        radOneModelInput.Checked, txtOneModelFile.Text,
                        chkDxfIgnoreNotSwiss.Checked, chkDxfIgnoreOutsideExt.Checked, chkDxfIgnore0.Checked, chkDxfRemoveUcs.Checked, decimals
                    );

                    Serialization.SetSettingToFile<BatchJob>(filename, j);
                }
                catch (Exception)
                {
                    if (MessageBox.Show(Program.LangResx.GetString("batc_msgSaveFileError", Program.Options.LangCulture).Replace("{FILE}", Path.GetFileName(filename)).Replace("\\n", "\n"), Program.LangResx.GetString("batc_msgSaveFile", Program.Options.LangCulture), MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation) == DialogResult.Retry)
                    {
                        // saves dialog box selected Retry => attempt saving the file again
                        continue;
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Serializable snapshot of a job, written by SaveBatchJob and read by OpenBatchJob.
        /// SaveMode is 0 for folder and 1 for suffix; TransformersActive holds one check state per
        /// entry of TransformersSettings, in the same order; SavePrefix holds the suffix text.
        /// </summary>
        [Serializable]
        private class BatchJob
        {
            private string _jobFile;
            private string[] _files;
            private int _fileFilterIndex;
            private int _saveMode;
            private string _saveFolder;
            private string _saveAppend;
            private bool _saveLog;
            private bool _shutdown;
            private TransformerSettings[] _transformersSettings;
            private bool[] _transformersActive;
            private bool _iliIgnoreNotSwiss;
            private bool _iliInputModel;
            private string _iliModelFile;
            private bool _iliUseRules;
            private bool _iliOutput;
            private bool _iliChangeName;
            private bool _oneInputModel;
            private string _oneModelFile;
            private bool _dxfIgnoreNotSwiss;
            private bool _dxfIgnoreExt;
            private bool _dxfIgnore0;
            private bool _dxfRemoveUcs;
            private int _dxfDecimals;

            public BatchJob(string jobFile, string[] files, int fileFilterIndex, int saveMode, string saveFolder, string savePrefix, bool saveLog, bool shutdown, TransformerSettings[] transformersSettings, bool[] transformersActive,
                bool iliIgnoreNotSwiss, bool iliInputModel, string iliModelFile, bool iliUseRules, bool iliOutput, bool iliChangeName,
                bool oneInputModel, string oneModelFile,
                bool dxfIgnoreNotSwiss, bool dxfIgnoreExt, bool dxfIgnore0, bool dxfRemoveUcs, int dxfDecimals)
            {
                _jobFile = jobFile;
                _files = files;
                _fileFilterIndex = fileFilterIndex;
                _saveMode = saveMode;
                _saveFolder = saveFolder;
                _saveAppend = savePrefix;
                _saveLog = saveLog;
                _shutdown = shutdown;
                _transformersSettings = transformersSettings;
                _transformersActive = transformersActive;
                _iliIgnoreNotSwiss = iliIgnoreNotSwiss;
                _iliInputModel = iliInputModel;
                _iliModelFile = iliModelFile;
                _iliUseRules = iliUseRules;
                _iliOutput = iliOutput;
                _iliChangeName = iliChangeName;
                _oneInputModel = oneInputModel;
                _oneModelFile = oneModelFile;
                _dxfIgnoreNotSwiss = dxfIgnoreNotSwiss;
                _dxfIgnoreExt = dxfIgnoreExt;
                _dxfIgnore0 = dxfIgnore0;
                _dxfRemoveUcs = dxfRemoveUcs;
                _dxfDecimals = dxfDecimals;
            }

            public string JobFile { get { return _jobFile; } }
            public string[] Files{ get { return _files; } }
            public int FileFilterIndex { get { return _fileFilterIndex; } }
            public int SaveMode { get { return _saveMode; } }
            public string SaveFolder { get { return _saveFolder; } }
            public string SavePrefix { get { return _saveAppend; } }
            public bool SaveLog { get { return _saveLog; } }
            public bool Shutdown { get { return _shutdown; } }
            public TransformerSettings[] TransformersSettings { get { return _transformersSettings; } }
            public bool[] TransformersActive { get { return _transformersActive; } }

            public bool IliIgnoreNotSwiss { get { return _iliIgnoreNotSwiss; } }
            public bool IliInputModel { get { return _iliInputModel; } }
            public string IliModelFile { get { return _iliModelFile; } }
            public bool IliUseRules { get { return _iliUseRules; } }
            public bool IliOutput { get { return _iliOutput; } }
            public bool IliChangeName { get { return _iliChangeName; } }

            public bool OneInputModel { get { return _oneInputModel; } }
            public string OneModelFile { get { return _oneModelFile; } }

            public bool DxfIgnoreNotSwiss { get { return _dxfIgnoreNotSwiss; } }
            public bool DxfIgnoreExt { get { return _dxfIgnoreExt; } }
            public bool DxfIgnore0 { get { return _dxfIgnore0; } }
            public bool DxfRemoveUcs { get { return _dxfRemoveUcs; } }
            public int DxfDecimals { get { return _dxfDecimals; } }
        }

        /// <summary>
        /// Toggles by comparing the button text with the localized Pause text: on a match all
        /// threads are suspended and the button shows Resume, otherwise they are resumed and it
        /// shows Pause again.
        /// </summary>
        private void btnPause_Click(object sender, EventArgs e)
        {
            if (btnPause.Text == Program.LangResx.GetString("batc_btnPause", Program.Options.LangCulture))
            {
                SuspendAllProcessings();
                btnPause.Text = Program.LangResx.GetString("batc_btnResume", Program.Options.LangCulture);
            }
            else
            {
                ResumeAllProcessings();
                btnPause.Text = Program.LangResx.GetString("batc_btnPause", Program.Options.LangCulture);
            }
        }

        /// <summary>
        /// Pauses every thread while the question is shown; Yes aborts them all, No or Cancel
        /// resumes them.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            SuspendAllProcessings();

            if (MessageBox.Show(Program.LangResx.GetString("batc_msgExecCancel", Program.Options.LangCulture), Program.LangResx.GetString("batc_btnCancel", Program.Options.LangCulture), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                AbortAllProcessings();
            }
            else
            {
                ResumeAllProcessings();
            }
        }

        /// <summary>
        /// Suspends each running processor and sets its status column to the localized inactive
        /// text; rows are found by the processor's Filename.
        /// </summary>
        private void SuspendAllProcessings()
        {
            foreach (FileProcessor fileProc in _processings)
            {
                fileProc.Suspend();
                lvStatus.Items[fileProc.Filename].SubItems[2].Text = Program.LangResx.GetString("batc_msgProcessInactive", Program.Options.LangCulture);
            }
        }

        /// <summary>
        /// Resumes each running processor and sets the status column of its row.
        /// </summary>
        private void ResumeAllProcessings()
        {
            foreach (FileProcessor fileProc in _processings)
            {
                fileProc.Resume();
                lvStatus.Items[fileProc.Filename].SubItems[2].Text = Program.LangResx.GetString("batc_msgProcessInactive", Program.Options.LangCulture);
            }
        }

        /// <summary>
        /// Asks each processor to abort, last to first, and starts one helper thread per processor
        /// that ends its thread later. The bounds check skips an index that is no longer valid if
        /// the list shrank during the loop.
        /// </summary>
        private void AbortAllProcessings()
        {
            for (int i = _processings.Count - 1; i >= 0; i--)
            {
                if (i < _processings.Count)
                {
                    FileProcessor fileProc = _processings[i];
                    fileProc.Abort();

                    System.Threading.Thread threadKill = new System.Threading.Thread(KillProcess);
                    threadKill.Start(fileProc);
                }
            }
        }

        /// <summary>
        /// Gives an aborted processor 30 seconds (30 * 1000 ms) to stop by itself, then aborts its
        /// thread and forces a full garbage collection.
        /// </summary>
        private void KillProcess(object fileProc)
        {
            System.Threading.Thread.Sleep(30 * 1000);
            ((FileProcessor)fileProc).Thread.Abort();
            fileProc = null;
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
        }

        /// <summary>
        /// The model path box and its browse button are usable only when one model serves all
        /// files.
        /// </summary>
        private void radIliFile_CheckedChanged(object sender, EventArgs e)
        {
            txtIliFile.Enabled = radIliFile.Checked;
            btnIliFile.Enabled = radIliFile.Checked;
        }

        /// <summary>
        /// Opens at the current path and puts the chosen ILI file into the box; cancelling leaves
        /// the box unchanged.
        /// </summary>
        private void btnIliFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofdIli = new OpenFileDialog();
            ofdIli.FileName = txtIliFile.Text;
            ofdIli.Filter = Program.LangResx.GetString("batc_msgIliFilter", Program.Options.LangCulture);
            ofdIli.Multiselect = false;
            ofdIli.Title = Program.LangResx.GetString("batc_msgIliTitleFile", Program.Options.LangCulture);
            if (ofdIli.ShowDialog(this) == DialogResult.OK)
            {
                txtIliFile.Text = ofdIli.FileName;
            }
        }

        /// <summary>
        /// Opens the settings dialog of the module behind the single selected row and, on OK,
        /// refreshes the row's details column from the new settings text.
        /// </summary>
        private void btnProcEdit_Click(object sender, EventArgs e)
        {
            if (lvProcModules.SelectedItems.Count == 1)
            {
                Transformer trans = _transformers[lvProcModules.SelectedIndices[0]];
                if (trans.ShowBatchDialog(Program.Options.LangId) == DialogResult.OK)
                {
                    lvProcModules.SelectedItems[0].SubItems[2].Text = trans.TransformerSettings.ToString();
                }
            }
        }

        private void txtSaveFolder_DoubleClick(object sender, EventArgs e)
        {
            btnSaveFolder_Click(sender, e);
        }

        /// <summary>
        /// Ignoring non-Swiss coordinates also forces ignoring 0/0 and locks that box; unchecking
        /// only unlocks it and leaves its check state as it is.
        /// </summary>
        private void chkDxfIgnoreNotSwiss_CheckedChanged(object sender, EventArgs e)
        {
            chkDxfIgnore0.Enabled = ! chkDxfIgnoreNotSwiss.Checked;
            if (chkDxfIgnoreNotSwiss.Checked)
            {
                chkDxfIgnore0.Checked = true;
            }
        }

        /// <summary>
        /// Opens at the current path and puts the chosen model file into the ONE model box;
        /// cancelling leaves the box unchanged.
        /// </summary>
        private void btnOneModelFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofdIli = new OpenFileDialog();
            ofdIli.FileName = txtOneModelFile.Text;
            ofdIli.Filter = Program.LangResx.GetString("batc_msgOneModelFilter", Program.Options.LangCulture);
            ofdIli.Multiselect = false;
            ofdIli.Title = Program.LangResx.GetString("batc_msgOneModelTitleFile", Program.Options.LangCulture);
            if (ofdIli.ShowDialog(this) == DialogResult.OK)
            {
                txtOneModelFile.Text = ofdIli.FileName;
            }
        }

        private void radOneModelFile_CheckedChanged(object sender, EventArgs e)
        {
            txtOneModelFile.Enabled = radOneModelFile.Checked;
            btnOneModelFile.Enabled = radOneModelFile.Checked;
        }

        /// <summary>
        /// The rules button is usable while either the use-rules or the change-name option is
        /// checked; chkIliFileUseRules_CheckedChanged applies the same rule.
        /// </summary>
        private void chkIliChangeName_CheckedChanged(object sender, EventArgs e)
        {
            btnIliChangeName.Enabled = chkIliFileUseRules.Checked || chkIliChangeName.Checked;
        }

        /// <summary>
        /// Each row's Text is its position number, so calcModule gets one entry per row. With
        /// exactly one row, the rules editor for that row's module opens directly, TRANSINT or
        /// otherwise REFRAME; with no rows or several, the menu lets the user pick.
        /// </summary>
        private void btnIliChangeName_Click(object sender, EventArgs e)
        {
            List<string> calcModule = new List<string>();
            for (int i = 0; i < lvProcModules.Items.Count; i++)
            {
                if (! calcModule.Contains(lvProcModules.Items[i].Text.ToUpper()))
                {
                    calcModule.Add(lvProcModules.Items[i].Text.ToUpper());
                }
            }

            if (calcModule.Count == 0 || calcModule.Count > 1)
            {
                mnuIliRulesEdit.Show(btnIliChangeName, 0, btnIliChangeName.Height);
            }
            else
            {
                switch (lvProcModules.Items[0].SubItems[1].Text.ToUpper())
                {
                    case "TRANSINT":
                        mnuIliRulesEditTransint_Click(sender, e);
                        break;
                    case "REFRAME":
                    default:
                        mnuIliRulesEditReframe_Click(sender, e);
                        break;
                }
            }
        }

        private void chkIliFileUseRules_CheckedChanged(object sender, EventArgs e)
        {
            btnIliChangeName.Enabled = chkIliFileUseRules.Checked || chkIliChangeName.Checked;
        }

        private void txtIliFile_DoubleClick(object sender, EventArgs e)
        {
            btnIliFile_Click(sender, e);
        }

        /// <summary>
        /// Opens the rules editor for REFRAME as a modal dialog over this window.
        /// </summary>
        private void mnuIliRulesEditReframe_Click(object sender, EventArgs e)
        {
            IliRulesWindow iliRules = new IliRulesWindow("REFRAME");
            iliRules.ShowDialog(this);
        }

        /// <summary>
        /// Opens the rules editor for TRANSINT as a modal dialog over this window.
        /// </summary>
        private void mnuIliRulesEditTransint_Click(object sender, EventArgs e)
        {
            IliRulesWindow iliRules = new IliRulesWindow("TRANSINT");
            iliRules.ShowDialog(this);
        }

        /// <summary>
        /// Adds an LTOP module when its dialog ends with OK; the menu entry for it starts hidden.
        /// </summary>
        private void mnuProcAddLtop_Click(object sender, EventArgs e)
        {
            LtopTransformer lt = new LtopTransformer();
            if (lt.ShowBatchDialog(Program.Options.LangId) == DialogResult.OK)
            {
                AddTransformer(lt);
            }
        }
    }
}
