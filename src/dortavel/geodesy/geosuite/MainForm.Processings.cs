/*
 * Handles the calculation side of the main form: which calculation menus and toolbars are shown,
 * how running FileProcessor jobs are followed, and what happens to their outputs, plus reactions
 * to files changed or deleted outside the program. A processor's Progressing event brings up the
 * threads window and its progress bar. Its Terminated event drops it from _processings, saves it
 * to the open project and updates the threads window. For GeoSuite and LTOP inputs it then calls
 * ProcessingTerminated on the UI thread, which records history, updates the project, opens result
 * and report windows, runs the differences comparison and places the CAD view. The shared state is
 * the _processings list, the dock windows (_threadsWindow, _histWindow, _warnWindow, _cadWindow,
 * _projectWindow) and the _externalChanges/_externalDeletions lists, which AddExternalChange fills
 * and NotifyExternalChange empties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using File = System.IO.File;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.geosuite.Properties;
using dortavel.geodesy.geosuite.project;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.ltop;
using dortavel.geodesy.geosuite.transformer.formats;
using dortavel.geodesy.geosuite.transformer.lnaus;
using dortavel.geodesy.fileeditor.formats;

namespace dortavel.geodesy.geosuite
{
    /// <summary>
    /// The main interface for the GeoSuite application.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Checks the modules that are referenced in the assembly of GeoSuite and initialize the program interface accordingly
        /// </summary>
        private void CheckAvailableModules()
        {
            // All the visibility settings run inside one try; if any of them throws, the catch
            // hides the calculations menu, its toolbar and the View entry for that toolbar.
            try
            {
                // isAvailable is set to true here, so the project menu, recent-projects entry and
                // project toolbar entries are made visible by the lines below.
                bool isAvailable = true;

                mnuFileRecentProj.Visible = isAvailable;
                mnuViewProject.Visible = isAvailable;
                mnuViewTbProject.Visible = isAvailable;
                mnuCtxtTbProject.Visible = isAvailable;
                mnuProject.Visible = isAvailable;
                // The project toolbar also follows the check state of the View > Project menu
                // item, so an unchecked item keeps it hidden.
                tsProject.Visible = mnuViewProject.Checked && isAvailable;
                // Closes the project window when project support is off, but only if that window
                // exists and has not been disposed.
                if (!isAvailable &&
                    _projectWindow != null &&
                    !_projectWindow.IsDisposed)
                {
                    _projectWindow.Close();
                }

                bool showReframeMenu = false;
                bool showTransintMenu = false;
                bool showLtopMenu = false;
                bool showLnausMenu = false;

                // Counts how many of the four modules (Reframe, Transint, Ltop, Lnaus) are found,
                // so it ranges from 0 to 4 and later decides whether the batch tools are shown.
                int numAvailableModules = 0;

                // Each module is looked up by name in Program.AvailableCalculationModules, and its
                // menu and toolbar items follow the result.
                showReframeMenu = Program.AvailableCalculationModules.Contains("Reframe");
                if (showReframeMenu == true) { numAvailableModules++; }
                mnuCalcReframe.Visible = showReframeMenu;
                mnuCalcReframeIliRules.Visible = showReframeMenu;
                tsCalcReframe.Visible = showReframeMenu;
                // The tsCalcReframeIntFree button has the opposite visibility, so exactly one of
                // tsCalcReframe and tsCalcReframeIntFree is shown.
                tsCalcReframeIntFree.Visible = !showReframeMenu;

                showTransintMenu = Program.AvailableCalculationModules.Contains("Transint");
                if (showTransintMenu == true) { numAvailableModules++; }
                mnuCalcTransint.Visible = showTransintMenu;
                tsCalcTransint.Visible = showTransintMenu;
                // The grid menu needs at least one of Reframe or Transint.
                mnuCalcGrid.Visible = showReframeMenu || showTransintMenu;

                showLtopMenu = Program.AvailableCalculationModules.Contains("Ltop");
                if (showLtopMenu == true) { numAvailableModules++; }
                mnuCalcLtop.Visible = showLtopMenu;
                tsCalcLtop.Visible = showLtopMenu;

                showLnausMenu = Program.AvailableCalculationModules.Contains("Lnaus");
                if (showLnausMenu == true) { numAvailableModules++; }
                mnuCalcLnaus.Visible = showLnausMenu;
                tsCalcLnaus.Visible = showLnausMenu;

                // The topometric menu depends only on Program.IsDortavelInternalVersion, not on
                // the module list.
                mnuCalcTopometric.Visible = Program.IsDortavelInternalVersion;
                mnuCalcRefFrame.Visible = true;
                mnuCalcTransformation.Visible = showTransintMenu;
                mnuCalcMeasures.Visible = showLtopMenu;
                mnuViewTbCalc.Visible = true;
                mnuCalc.Visible = true;
                mnuCtxtTbCalc.Visible = true;
                tsCalc.Visible = true;
                // Batch tools appear as soon as one module is counted; for example, with only Ltop
                // found the count is 1 and the batch menu, button and separator are shown.
                mnuToolsBatch.Visible = (numAvailableModules > 0);
                tsToolsBatch.Visible = (numAvailableModules > 0);
                tsToolsSep1.Visible = (numAvailableModules > 0);
            }
            catch (Exception)
            {
                // calculations menu
                mnuCalc.Visible = false;
                // Reached only when the try block threw; the rest of the calculation items keep
                // whatever visibility they had.
                tsCalc.Visible = false;
                mnuViewTbCalc.Visible = false;
            }

        }

        /// <summary>
        /// Checks if the Threads window is null or disposed, creates a new instance and show it
        /// </summary>
        private void ShowThreadsWindow()
        {
            // A new window is built only when none exists yet or the old one was disposed; a live
            // window that is merely hidden is reused.
            if (_threadsWindow == null || _threadsWindow.IsDisposed)
            {
                _threadsWindow = new ThreadsWindow(this);
            }

            // Only a hidden window is docked again, so one already on screen keeps its position.
            if (_threadsWindow.IsHidden)
            {
                // Placement prefers the history pane, then the warnings pane, each split to the
                // right, and falls back to docking at the bottom of the dock panel.
                if (!_histWindow.DockHandler.IsHidden)
                {
                    // The 0.3 proportion gives the threads window 30% of the history pane's width.
                    _threadsWindow.Show(_histWindow.Pane, DockAlignment.Right, 0.3);
                }
                else if (!_warnWindow.DockHandler.IsHidden)
                {
                    _threadsWindow.Show(_warnWindow.Pane, DockAlignment.Right, 0.3);
                }
                else
                {
                    _threadsWindow.Show(dockPanel, DockState.DockBottom);
                }
                // DoEvents lets the newly docked window paint before control returns to the
                // caller.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Manager of "Progressing" event handler to the <see cref="dortavel.geodesy.geosuite.transformer.FileProcessor"/> object (for logging purpose).
        /// </summary>
        private void FileProcessor_Progressing(object sender, FileProcessor.FileProcessingEventArgs fileProc)
        {
            // For LNAUS runs the threads window's status column header is switched to an
            // LNAUS-specific localized text; comparing with the current text makes this happen
            // once instead of on every progress event.
            if (fileProc.FileProcessorObject.Description == "LNAUS" && _threadsWindow != null && _threadsWindow.colStatusObjects.Text != Program.LangResx.GetString("thre_colStatusObjectsLnaus", Program.Options.LangCulture))
            {
                // Invoke runs the header change on the thread that owns the form, as Windows Forms
                // controls require.
                this.Invoke((MethodInvoker)delegate
                {
                    _threadsWindow.colStatusObjects.Text = Program.LangResx.GetString("thre_colStatusObjectsLnaus", Program.Options.LangCulture);
                    _threadsWindow.Refresh();
                    Application.DoEvents();
                });
            }

            // Only a processor that is still running brings up the threads window and updates the
            // progress bar.
            if (fileProc.FileProcessorObject.IsRunning == true)
            {
                // ShowThreadsWindow runs synchronously through Invoke, so _threadsWindow exists
                // before the next line builds a delegate on it.
                this.Invoke(new ShowThreadsWindowCallback(ShowThreadsWindow));
                ThreadsWindow.ShowProgressBarCallback showProgressBarDelegate = new ThreadsWindow.ShowProgressBarCallback(_threadsWindow.ShowProgressBar);
                try
                {
                    // Any exception from the progress bar update is swallowed, so it does not
                    // propagate back to the code that raised the event.
                    this.Invoke(showProgressBarDelegate, new object[] { fileProc });
                }
                catch { }
            }
        }

        /// <summary>
        /// Manager of "Terminated" event handler to the <see cref="dortavel.geodesy.geosuite.transformer.FileProcessor"/> object (for logging purpose).
        /// </summary>
        private void FileProcessor_Terminated(object sender, FileProcessor.FileProcessingEventArgs fileProc)
        {
            // Removing the processor first makes the count check further down reach zero after the
            // last running processor ends.
            _processings.Remove(fileProc.FileProcessorObject);
            
            // Project saving happens only when a project is open; without one the results are
            // still shown but nothing is saved to the project.
            if (this.ProjectWindow.ProjectFolder != null)
            {
                this.ProjectWindow.ProjectFolder.SaveCalcFileProcessor(fileProc.FileProcessorObject);
                if (((FileProcessor)sender).Description == "LNAUS")
                {
                    // For LNAUS the first transformer's settings are cast to LnausSettings, and
                    // the fascicle and measure protocol HTML files are saved to the project next
                    // to the processor itself.
                    LnausSettings LnausSetting = (LnausSettings)fileProc.FileProcessorObject.Transformers[0].TransformerSettings;
                    this.ProjectWindow.ProjectFolder.SaveCalcFileProcessor(fileProc.FileProcessorObject, LnausSetting.Files.FascicleFileHtml);
                    this.ProjectWindow.ProjectFolder.SaveCalcFileProcessor(fileProc.FileProcessorObject, LnausSetting.Files.MeasureProtFileHtml);
                }
                else if (((FileProcessor)sender).Description == "LTOP")
                {
                    LtopSettings TransSettings = (LtopSettings)fileProc.FileProcessorObject.Transformers[0].TransformerSettings;
                    // For LTOP, a free adjustment in planimetry or altimetry that produces a
                    // separate measures file has that file opened, unless it is already open.
                    if (TransSettings.AdjustmentConfiguration.FreeAdjustmentInPlanimetry() || TransSettings.AdjustmentConfiguration.FreeAdjustmentInAltimetry())
                    {
                        if (TransSettings.AdjustmentConfiguration.GenerateSeparateMesForFreeAdjustment() && !FileOpened(TransSettings.MeasuresFileForFreeAdjustment, false))
                        {
                            OpenFile(TransSettings.MeasuresFileForFreeAdjustment, false, (WarningMessage[])null, true);
                        }
                    }
                }
            }

            // Threads window bookkeeping and the whole result-handling step are skipped when no
            // threads window was ever created.
            if (_threadsWindow != null)
            {
                ThreadsWindow.EndOfProcessingCallback endOfProcessingCallback = new ThreadsWindow.EndOfProcessingCallback(_threadsWindow.EndOfProcessing);
                // EndOfProcessing runs synchronously on the UI thread before any result window is
                // opened.
                this.Invoke(endOfProcessingCallback, new object[] { fileProc });

                // Only GeoSuite and LTOP measurement inputs go on to the result-handling step
                // (result, report, differences, project), once the run has ended.
                if (fileProc.FormatInfo.FileParser == typeof(GeoSuiteFile) || fileProc.FormatInfo.FileParser == typeof(LtopMesFile))
                {
                    // Only Success, Error or Warning lead to ProcessingTerminated; any other
                    // status ends the run without opening outputs.
                    if (fileProc.Status == FileProcessor.FileProcessingStatus.Success || fileProc.Status == FileProcessor.FileProcessingStatus.Error || fileProc.Status == FileProcessor.FileProcessingStatus.Warning)
                    {
                        ProcessingTerminatedCallback processingTerminationCallback = new ProcessingTerminatedCallback(ProcessingTerminated);
                        // ProcessingTerminated touches many windows, so it is invoked on the
                        // form's UI thread.
                        this.Invoke(processingTerminationCallback, new object[] { fileProc.FileProcessorObject });
                    }
                }

                // Once the last processor has been removed, the calling thread waits 500 ms and
                // then tells the threads window that all processings have ended.
                if (_processings.Count == 0)
                {
                    Thread.Sleep(500);
                    this.Invoke(new ThreadsWindow.EndOfAllProcessingsCallback(_threadsWindow.EndOfAllProcessings));
                }
            }
        }

        /// <summary>
        /// Add the calculation (iliRules) information to file (saved as substitutefile in the cad window)
        /// </summary>
        internal void AddProcessingSettingsToCad(FileProcessor fileProc, FileWindow resultFileWindow)
        {

            // A calculation that produced no drawing adds nothing to the CAD window.
            if (fileProc.DrawingFile == null ) { return; }
            
            // The CAD window is created on demand when it is missing or disposed, and DoEvents
            // lets it finish loading before the drawing is added.
            if (_cadWindow == null || _cadWindow.IsDisposed)
            {
                LoadCadWindow(true, true);
                Application.DoEvents();
            }

            // The drawing's caption is the output file name plus a localized details label, for
            // example "out.koo - <label>", and it is keyed by the result window's handle as a
            // string, which ties the drawing to that window.
            _cadWindow.AddFile(fileProc.DrawingFile, System.IO.Path.GetFileName(fileProc.OutputFile) + " - " + Program.LangResx.GetString("batc_colProcDetails", Program.Options.LangCulture), true, resultFileWindow.Handle.ToString());

            _cadWindow.RedrawAll();
        }

        /// <summary>
        /// Opens the output file of a calculation by <see cref="dortavel.geodesy.geosuite.transformer.FileProcessor"/>.
        /// </summary>
        /// <param name="fileProc"></param>
        internal FileWindow OpenCalculationOutputWindow(FileProcessor fileProc)
        {
            // The default template is the first element of the format's AdditionalInfo, which must
            // be an object array holding a string; the default format is the format's name.
            string template = (string)((object[])fileProc.FileFormat.AdditionalInfo)[0];
            string format = fileProc.FileFormat.Name;

            // For LTOP and LNAUS runs, the template and format are instead chosen from the output
            // file itself through Templates.GetTemplateForFile.
            if (fileProc.Transformers.OfType<LtopTransformer>().Any())
            {
                template = Templates.GetTemplateForFile(fileProc.OutputFile, Program.Options.LangCulture, out format);
            }
            else if (fileProc.Transformers.OfType<LnausTransformer>().Any())
            {
                template = Templates.GetTemplateForFile(fileProc.OutputFile, Program.Options.LangCulture, out format);
            }

            // A result window already bound to this calculation id is reused instead of opening a
            // second one.
            FileWindow outputWindow = GetFileWindowByCalculation(fileProc.Id, FileProcessor.OutputFileType.Result);

            // While reloading, the window is disabled, its old warnings are removed, the file is
            // loaded and the new warnings are added; then it is enabled again and file-change
            // notifications are turned back on.
            if (outputWindow != null)
            {
                ((Control)outputWindow).Enabled = false;
                _warnWindow.RemoveMessagesByFile(outputWindow.WindowName, false);
                outputWindow.LoadFile(fileProc.OutputFile, template, format, false, false);
                _warnWindow.AddMessages(fileProc.GetWarningMessages(FileProcessor.CalculationWarningMessageContext.StandardLinkedResultFile), outputWindow.WindowName);
                ((Control)outputWindow).Enabled = true;
                outputWindow.EnableFileNotifications(true);
            }
            else
            {
                outputWindow = OpenFile(fileProc.OutputFile, template, format, false, false, fileProc.GetWarningMessages(FileProcessor.CalculationWarningMessageContext.StandardLinkedResultFile), true);
            }

            // The window is loaded even when it must not be shown, because ProcessingTerminated
            // also needs it as the right-hand side of the differences comparison; here it is only
            // hidden.
            if (fileProc.OpenOutputInEditor == false)
            {
                outputWindow.Hide();
            }

            return (outputWindow);
        }

        /// <summary>
        /// Opens the calculation window created by <see cref="FileProcessor"/> settings.
        /// </summary>
        /// <param name="fileProc"></param>
        internal FileWindow OpenCalculationReportWindow(FileProcessor fileProc, FileWindow resultWindow)
        {
            // Follows the same reuse pattern as the result window; a reused report window is
            // reloaded without a template or format and locked.
            FileWindow reportWindow = GetFileWindowByCalculation(fileProc.Id, FileProcessor.OutputFileType.Report);
            if (reportWindow != null)
            {
                ((Control)reportWindow).Enabled = false;
                reportWindow.LoadFile(fileProc.ReportFile, null, null, false, false);
                reportWindow.LockFile(true);
                ((Control)reportWindow).Enabled = true;
                reportWindow.EnableFileNotifications(true);
            }
            else
            {
                reportWindow = OpenFile(fileProc.ReportFile, (string)null, (string)null, true, false, null, false);
            }

            if (reportWindow != null)
            {
                // Binding marks the window as this calculation's report, which lets
                // GetFileWindowByCalculation find it on the next run.
                reportWindow.BindWithCalculation(ref fileProc, FileProcessor.OutputFileType.Report);
            }

            if (reportWindow != null && resultWindow != null)
            {
                // Result and report windows are linked only when both exist.
                resultWindow.LinkWindow(ref reportWindow);
            }

            return reportWindow;
        }

        /// <summary>
        /// Opens the log file created by <see cref="FileProcessor"/> settings.
        /// </summary>
        /// <param name="fileProc"></param>
        internal FileWindow OpenCalculationLogWindow(FileProcessor fileProc)
        {
            // Same reuse pattern for the log file, except that the window is not disabled while it
            // reloads.
            FileWindow logWindow = GetFileWindowByCalculation(fileProc.Id, FileProcessor.OutputFileType.Log);
            if (logWindow != null)
            {
                logWindow.LoadFile(fileProc.LogFile, null, null, false, false);
                logWindow.LockFile(true);
            }
            else
            {
                logWindow = OpenFile(fileProc.LogFile, (string)null, (string)null, true, false, null, false);
            }

            if (logWindow != null)
            {
                logWindow.BindWithCalculation(ref fileProc, FileProcessor.OutputFileType.Log);
            }

            return logWindow;
        }

        /// <summary>
        /// Opens in the application the files created for comparison analysis.
        /// </summary>
        /// <param name="fileProc"></param>
        internal FileWindow OpenComparisonResultWindow(FileProcessor fileProc)
        {
            // Differences files are always loaded with the internal.xml template from the
            // templates directory.
            string templateInternal = Templates.GetTemplatesDir() + Path.DirectorySeparatorChar + "internal.xml";

            // When the processor has no differences file on disk, the first differences file of
            // the project's last calculation is used; this needs an open project with at least one
            // calculation that has a differences file, otherwise the indexing throws.
            if (fileProc.DifferencesFile == null || File.Exists(fileProc.DifferencesFile) == false)
            {
                fileProc.DifferencesFile = _projectWindow.ProjectFolder.Calculations[_projectWindow.ProjectFolder.Calculations.Count - 1].DifferencesFiles[0];
            }

            FileWindow comparisonWindow = GetFileWindowByCalculation(fileProc.Id, FileProcessor.OutputFileType.Differences);
            if (comparisonWindow != null)
            {
                comparisonWindow.LoadFile(fileProc.DifferencesFile, templateInternal, null, false, false);
                comparisonWindow.LockFile(true);
            }
            else
            {
                comparisonWindow = OpenFile(fileProc.DifferencesFile, templateInternal, (string)null, true, false, null, false);
            }

            if (comparisonWindow != null)
            {
                comparisonWindow.BindWithCalculation(ref fileProc, FileProcessor.OutputFileType.Differences);
            }
            return comparisonWindow;
        }

        /// <summary>
        /// Opens in the application the files created for comparison analysis and binds it with a given calculation.
        /// </summary>
        /// <param name="fileComp"></param>
        /// <param name="fileProc"></param>
        internal FileWindow OpenComparisonResultWindow(ref ComparisonEventArgs fileComp, FileProcessor fileProc, bool openAsTempFile)
        {
            string templateInternal = Templates.GetTemplatesDir() + Path.DirectorySeparatorChar + "internal.xml";

            FileWindow comparisonWindow = null;
            // fileProc may be null for comparisons that are not tied to a calculation; then the
            // window carried by fileComp is always used.
            if (fileProc != null)
            {
                comparisonWindow = GetFileWindowByCalculation(fileProc.Id, FileProcessor.OutputFileType.Differences);
            }

            if (comparisonWindow == null)
            {
                // The comparison's own output window is cast to FileWindow and docked as a
                // document.
                comparisonWindow = (FileWindow)fileComp.OutputWindow;
                comparisonWindow.Show(dockPanel, DockState.Document);
            }

            comparisonWindow.Enabled = false;
            _warnWindow.RemoveMessagesByFile(comparisonWindow.WindowName, false);
            // Any window that has the output file open is closed through CloseFile before the file
            // is loaded here.
            CloseFile(fileComp.OutputFile);
            // Loaded with the fixed format "GeoSuite_DIFF"; openAsTempFile is passed through
            // unchanged.
            comparisonWindow.LoadFile(fileComp.OutputFile, templateInternal, "GeoSuite_DIFF", openAsTempFile, true);
            comparisonWindow.LockFile(true);
            _warnWindow.AddMessages(fileComp.WarningMessages, comparisonWindow.WindowName);
            comparisonWindow.Enabled = true;

            // With a calculation, the window is bound to both the processor and the comparison;
            // otherwise it is bound to the comparison alone.
            if (fileProc != null)
            {
                comparisonWindow.BindWithCalculation(ref fileProc, fileComp, FileProcessor.OutputFileType.Differences);
            }
            else
            {
                comparisonWindow.BindWithCalculation(ref fileComp);
            }

            return comparisonWindow;
        }

        /// <summary>
        /// Manages when the <see cref="dortavel.geodesy.geosuite.transformer.FileProcessor.FileProcessingStatus"/> returns after the process has been terminated.
        /// </summary>
        /// <param name="fileProc"></param>
        private void ProcessingTerminated(FileProcessor fileProc)
        {

            // Layout is suspended for the whole method and resumed once at the end, so docking
            // several windows triggers a single relayout.
            SuspendLayout();

            ////////// History
            // Save the transformer settings and the reference in the project file
            Transformer[] transformers = fileProc.Transformers;
            // Each transformer gets its own history entry, in which {DESCRIPTION} in the localized
            // text becomes "transformer (settings)".
            if (transformers != null)
            {
                foreach (Transformer t in transformers)
                {
                    _histWindow.AddOperation(new HistoryWindow.HistoryOperation(DateTime.Now, Program.LangResx.GetString("hist_msgCalculation", Program.Options.LangCulture).Replace("{DESCRIPTION}", t.ToString() + " (" + t.TransformerSettings.ToString() + ")"), fileProc.OutputFile, _projectWindow.GetCurrentProjectFilename()), true);

                    if (_projectWindow.ProjectFolder != null)
                    {
                        try
                        {
                            var calculation = _projectWindow.ProjectFolder.GetCalculation(fileProc.ProjectId);
                            // A missing calculation is turned into an exception so that the same
                            // catch shows the project reference error.
                            if (calculation == null) { throw new Exception(); }

                            string settingsPath = calculation.SettingsPath;
                            // Settings are serialized to the calculation's settings path first,
                            // and then the processor is saved against that same path.
                            Serialization.SetSettingToFile<dortavel.geodesy.geosuite.transformer.TransformerSettings>(settingsPath, t.TransformerSettings);
                            _projectWindow.ProjectFolder.SaveCalcFileProcessor(fileProc, settingsPath);
                            Application.DoEvents();

                            string[] outputReport = null;
                            if (fileProc.ReportFile != null)
                            {
                                outputReport = new string[] { fileProc.ReportFile };
                            }

                            // With LNAUS settings, the report list becomes the fascicle and
                            // measure protocol HTML files; as built above, outputReport is either
                            // null or a one-element array, so this replacement happens in both
                            // cases.
                            if (t.TransformerSettings != null && t.TransformerSettings.GetType() == typeof(LnausSettings))
                            {
                                // Report output
                                LnausSettings lnausSet = (LnausSettings)t.TransformerSettings;
                                if (outputReport == null || outputReport.Length != 0)
                                {
                                    outputReport = new string[] { lnausSet.Files.FascicleFileHtml, lnausSet.Files.MeasureProtFileHtml };
                                }
                            }

                            string[] outputLog = null;
                            // For LTOP the log is the output file's name with a .dat extension in
                            // the same folder, for example calc/out.koo gives calc/out.dat.
                            if (t.ToString() == ("LTOP"))
                            {
                                string logFile = Path.Combine(Path.GetDirectoryName(fileProc.OutputFile), Path.GetFileNameWithoutExtension(fileProc.OutputFile) + ".dat");
                                outputLog = new string[] { logFile };
                            }

                            // Update the calculation in the project folder
                            _projectWindow.UpdateCalculation(fileProc.ProjectId, t.ToString(), t.GetType().ToString() + ", " + t.GetType().Assembly.GetName().Name, DateTime.Now,
                                                            calculation.SettingsFolder, new string[] { fileProc.Filename }, new string[] { fileProc.OutputFile },
                                                            outputReport,
                                                            outputLog,
                                                            t.GetDependencies(), fileProc.Id);
                        }
                        catch (Exception)
                        {

                            // The localized message contains literal "\n" sequences, which are
                            // turned into real line breaks before it is shown.
                            MessageBox.Show(Program.LangResx.GetString("main_msgCalcProjRefError", Program.Options.LangCulture).Replace("\\n", "\n"), Program.LangResx.GetString("warn_msgError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }

            ////////// Warnings

            WarningMessage[] messages = fileProc.GetWarningMessages(FileProcessor.CalculationWarningMessageContext.LinkedSpecificFile);
            // Warnings tied to specific files are added to the warnings window only when there are
            // any.
            if (messages != null && messages.Length > 0)
            {
                _warnWindow.AddMessages(messages, false, true);
            }

            ////////// Result

            FileWindow resultWindow = null;
            // The result window is needed both for display and as an input of the comparison, so
            // either flag opens it.
            if (fileProc.OpenOutputInEditor || fileProc.GenerateDifferencesFile)
            {
                resultWindow = OpenCalculationOutputWindow(fileProc);
            }

            ////////// Report

            FileWindow reportWindow = null;
            // A report window is opened only when a report path is set and the file exists on
            // disk.
            if (fileProc.ReportFile != null && File.Exists(fileProc.ReportFile) == true)
            {
                reportWindow = OpenCalculationReportWindow(fileProc, resultWindow);
            }

            ////////// Comparison

            FileWindow differenceWindow = null;
            if (fileProc.GenerateDifferencesFile)
            {
                FileWindow[] differenceWindows = null;
                FileWindow[,] compareWindows = new FileWindow[1, 2];

                // For the LTOP_MES format, the reference window is the one showing the LTOP datum
                // coordinates file, and only when the first transformer is LTOP; every other
                // format uses the window of the coordinates file.
                if (fileProc.FileFormat.Name == "LTOP_MES")
                {
                    if (fileProc.Transformers[0].ToString() == "LTOP")
                    {
                        compareWindows[0, 0] = GetFileWindow(((LtopSettings)fileProc.Transformers[0].TransformerSettings).Datum.CoordinatesFilePath);
                    }
                    else
                    {
                        compareWindows[0, 0] = null;
                    }
                }
                else
                {
                    compareWindows[0, 0] = GetFileWindow(fileProc.CoordFilename);
                }

                // The right-hand side of the comparison is always the result window opened above.
                compareWindows[0, 1] = resultWindow;

                // The comparison runs only when both windows are open and, further down, both of
                // their files exist on disk.
                if (compareWindows[0, 0] != null && compareWindows[0, 1] != null)
                {
                    // The temporary output name keeps only the file name, for example out.koo
                    // gives out.gsv, without a directory.
                    string tempOutputFile = Path.GetFileNameWithoutExtension(fileProc.OutputFile) + ".gsv";
                    string[] outputArr = new string[] { fileProc.DifferencesFile };

                    // A calculation without a project id has its differences output opened as a
                    // temporary file.
                    bool openAsTempFile = (fileProc.ProjectId == null);
                    if (File.Exists(compareWindows[0, 0].Filename) && File.Exists(compareWindows[0, 1].Filename))
                    {
                        // Offsets from all transformers are summed component by component; for
                        // example (1, 2, 0) and (0.5, 0, 0) give (1.5, 2, 0). Each
                        // GetCoordinatesOffset result needs at least three values.
                        double[] totalOffset = new double[3] { 0, 0, 0 };
                        foreach (Transformer trans in fileProc.Transformers)
                        {
                            double[] offsets = trans.TransformerSettings.GetCoordinatesOffset();
                            totalOffset[0] += offsets[0];
                            totalOffset[1] += offsets[1];
                            totalOffset[2] += offsets[2];
                        }
                        differenceWindows = ExecuteFileComparison(compareWindows, 0, false, totalOffset, new string[] { tempOutputFile }, fileProc, outputArr, (FileWindow[])null,
                                                                    openAsTempFile);
                    }
                }
                // Only the first window returned by the comparison is used for the CAD placement
                // below.
                if (differenceWindows != null)
                {
                    differenceWindow = differenceWindows[0];
                }
            }

            ////////// CAD

            FileWindow firstWindow = null;
            // The CAD window is placed next to the differences window if there is one, else next
            // to the report window, else next to the result window.
            if (differenceWindow != null)
            {
                firstWindow = differenceWindow;
            }
            else if (reportWindow != null)
            {
                firstWindow = reportWindow;
            }
            else
            {
                firstWindow = resultWindow;
            }

            // The CAD window is only repositioned when it already exists; when it is docked as a
            // document it joins the pane of the chosen window.
            if (firstWindow != null && firstWindow.Pane != null && _cadWindow != null)
            {
                if (_cadWindow.DockState == DockState.Document)
                {
                    _cadWindow.Show(firstWindow.Pane, (IDockContent)null);
                }
                else
                {
                    _cadWindow.Show();
                }
            }

            // The report window gets focus before the result window.
            if (reportWindow != null)
            {
                reportWindow.Activate();
            }
            else if (resultWindow != null)
            {
                resultWindow.Activate();
            }

            ResumeLayout();
        }

        /// <summary>
        /// Manager that calls the ComparisonTerminated method to execute the termination procedure for a comparison event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="fileComp"></param>
        /// <param name="fileProc"></param>
        /// <param name="openOutputAsTemp"></param>
        private void FileComparison_Terminated(object sender, ComparisonEventArgs fileComp, FileProcessor fileProc, bool openOutputAsTemp)
        {
            // The comparison handler moves the work to the UI thread through Invoke, and any
            // exception there is swallowed.
            try
            {
                ComparisonTerminatedCallback comparisonTerminatedCallback = new ComparisonTerminatedCallback(ComparisonTerminated);
                this.Invoke(comparisonTerminatedCallback, new object[] { fileComp, fileProc, openOutputAsTemp });
            }
            catch { }
        }

        /// <summary>
        /// Manages the  procedure for a comparison terminated event
        /// </summary>
        /// <param name="fileComp"></param>
        /// <param name="fileProc"></param>
        /// <param name="openOutputAsTemp"></param>
        private void ComparisonTerminated(ComparisonEventArgs fileComp, FileProcessor fileProc, bool openOutputAsTemp)
        {
            // The differences window is opened for every comparison, LNAUS included, but LNAUS
            // comparisons return before the CAD step.
            FileWindow diffWindow = OpenComparisonResultWindow(ref fileComp, fileProc, openOutputAsTemp);

            if (fileProc != null && fileProc.Description == "LNAUS") { return; }

            SuspendLayout();

            // A missing, disposed or hidden CAD window is brought up through the View > CAD menu
            // handler, and the next check confirms it exists before it is used.
            if (_cadWindow == null || _cadWindow.IsDisposed || !_cadWindow.Visible)
            {
                mnuViewCad_Click(this, null);
            }
            if (_cadWindow != null && !_cadWindow.IsDisposed)
            {
                // Shows the differences window's content in the CAD view and brings the CAD window
                // to the front.
                _cadWindow.ShowView(diffWindow, true, false, true, true);
                _cadWindow.Activate();
            }

            ResumeLayout();
        }


        /// <summary>
        /// Executes the suspension of all running processings
        /// </summary>
        internal void SuspendAllProcessings()
        {
            // Every processor in _processings is asked to suspend; ResumeAllProcessings below
            // walks the same list to resume them.
            foreach (FileProcessor proc in _processings)
            {
                proc.Suspend();
            }
        }

        /// <summary>
        /// Executes the restart of all suspended processings
        /// </summary>
        internal void ResumeAllProcessings()
        {
            foreach (FileProcessor proc in _processings)
            {
                proc.Resume();
            }
        }

        /// <summary>
        /// Executes the abortion of all running processings
        /// </summary>
        internal void AbortAllProcessings()
        {
            // Walks the list backwards and checks each index again, so that entries removed while
            // the loop runs are not read past the end of the list.
            for (int i = _processings.Count - 1; i >= 0; i--)
            {
                if (i < _processings.Count)
                {
                    FileProcessor proc = _processings[i];
                    proc.Abort();
                    // Each aborted processor gets its own background thread that forces the stop
                    // if needed.
                    Thread killerThread = new Thread(KillProcess);
                    killerThread.Start(proc);
                }
            }

            // The list is cleared whatever the processors do next, and EndOfAllProcessings is then
            // invoked, which needs _threadsWindow to exist.
            _processings.Clear();

            this.Invoke(new ThreadsWindow.EndOfAllProcessingsCallback(_threadsWindow.EndOfAllProcessings));
        }

        /// <summary>
        /// Kills the task if is not possible to make a normal abortion
        /// </summary>
        /// <param name="fileProc"></param>
        private void KillProcess(object fileProc)
        {
            // Waits 30 s so that the normal abort can take effect, then aborts the processor's
            // thread and forces a full garbage collection.
            Thread.Sleep(30000);
            ((FileProcessor)fileProc).Thread.Abort();
            fileProc = null;
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
        }


        /// <summary>
        /// Triggers when there are no external changes or deletions for one file, the method also create a list to contain all the files to notify
        /// </summary>
        /// <param name="file"></param>
        /// <param name="change"></param>
        internal void AddExternalChange(string file, WatcherChangeTypes change)
        {
            // Changed goes to _externalChanges; Deleted and Renamed both go to _externalDeletions;
            // other change kinds are ignored, and a file already listed is not added twice.
            switch (change)
            {
                case WatcherChangeTypes.Changed:
                    if (_externalChanges.IndexOf(file) == -1) { _externalChanges.Add(file); }
                    break;
                case WatcherChangeTypes.Deleted:
                case WatcherChangeTypes.Renamed:
                    if (_externalDeletions.IndexOf(file) == -1) { _externalDeletions.Add(file); }
                    break;
            }
        }

        /// <summary>
        /// Manages the procedure to notify if a modification was made to a file with a modified date different of the one that is stored in the file
        /// </summary>
        private void NotifyExternalChange()
        {
            // One MemoryBox is reused for every question asked here.
            FileWindow window = null;
            MemoryBox box = new MemoryBox();
            // For each changed file the user is asked unless reloadAll is set; after YesToAll the
            // stored answer keeps reloading the rest, and after NoToAll or Cancel the rest are
            // dropped from the list without reloading.
            if (_externalChanges.Count > 0)
            {
                MemoryBoxResult result = MemoryBoxResult.Cancel;
                bool reloadAll = false;
                for (int i = 0; i < _externalChanges.Count; i++)
                {
                    // A changed file that no window shows stays in the list.
                    window = GetFileWindowByFile(_externalChanges[i]);
                    if (window != null)
                    {
                        if (!reloadAll)
                        {
                            result = box.ShowMemoryDialog(Program.LangResx.GetString("main_msgFileChangedReload", Program.Options.LangCulture).Replace("{FILE}", window.Filename).Replace("\\n", "\n"), Program.LangResx.GetString("main_msgFileChanged", Program.Options.LangCulture), MemoryBoxIcon.Information, false, MemoryBoxResult.Yes);
                        }
                        switch (result)
                        {
                            case MemoryBoxResult.Yes:
                                // Reloads by reopening the file with the window's own template and
                                // format.
                                OpenFile(window.Filename, window.Template, window.Format, false, false, null, false);
                                _externalChanges.Remove(window.Filename);
                                break;
                            case MemoryBoxResult.YesToAll:
                                OpenFile(window.Filename, window.Template, window.Format, false, false, null, false);
                                _externalChanges.Remove(window.Filename);
                                reloadAll = true;
                                break;
                            case MemoryBoxResult.No:
                                _externalChanges.Remove(window.Filename);
                                break;
                            case MemoryBoxResult.NoToAll:
                            case MemoryBoxResult.Cancel:
                                _externalChanges.Remove(window.Filename);
                                reloadAll = true;
                                break;
                        }
                    }
                }
            }

            // A deleted file that no window shows stays in the list, as with the changes above.
            if (_externalDeletions.Count > 0)
            {
                MemoryBoxResult result = MemoryBoxResult.Cancel;
                bool closeAll = false;
                for (int i = 0; i < _externalDeletions.Count; i++)
                {
                    window = GetFileWindowByFile(_externalDeletions[i]);
                    if (window != null)
                    {
                        // The question asks whether to keep the deleted file open. "Yes" keeps the
                        // window, "No" closes that file's window. Once YesToAll or Cancel has been
                        // chosen, the rest are kept without asking, and after NoToAll they are
                        // closed without asking.
                        if (!closeAll)
                        {
                            result = box.ShowMemoryDialog(Program.LangResx.GetString("main_msgFileDeletedClose", Program.Options.LangCulture).Replace("{FILE}", window.Filename).Replace("\\n", "\n"), Program.LangResx.GetString("main_msgFileChanged", Program.Options.LangCulture), MemoryBoxIcon.Information, false, MemoryBoxResult.Yes);
                        }
                        switch (result)
                        {
                            case MemoryBoxResult.Yes:
                                _externalDeletions.Remove(window.Filename);
                                break;
                            case MemoryBoxResult.YesToAll:
                            case MemoryBoxResult.Cancel:
                                _externalDeletions.Remove(window.Filename);
                                closeAll = true;
                                break;
                            case MemoryBoxResult.No:
                                CloseFile(window.Filename);
                                _externalDeletions.Remove(window.Filename);
                                break;
                            case MemoryBoxResult.NoToAll:
                                CloseFile(window.Filename);
                                _externalDeletions.Remove(window.Filename);
                                closeAll = true;
                                break;
                        }
                    }
                }
            }

            // Both locals are cleared before the method returns.
            box = null;
            window = null;
        }

    }
}
