/*
 * Collects the files an LTOP or LNAUS calculation needs and drives the calculation dialog.
 * OpenCalculation is the entry point. It makes sure a project exists through
 * CreateProjectForCalculation, then fills coordinate, measurement and grid-edit lists through
 * SetSupportedFiles. For LNAUS, SetSupportedFiles first prunes open windows with
 * CleanProjectFilesForLnaus and saves the settings. OpenCalculation then shows the transformer's
 * embedded dialog in a loop until the files pass a content check, runs the calculation, and for
 * LNAUS opens and copies result files with OpenLnausResultFiles. The transformer kind is chosen
 * either from transObj.ToString() or from the exact runtime type of the settings, so subclasses of
 * the settings types never match GetType() ==.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.geosuite.project;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.lnaus;
using dortavel.geodesy.geosuite.transformer.ltop;
using File = System.IO.File;
using WarningMessage = dortavel.geodesy.geosuite.transformer.WarningMessage;

namespace dortavel.geodesy.geosuite
{
    public partial class MainForm : Form
    {


        #region Constructors

        #endregion

        #region Destructors

        #endregion

        #region Methods

        /// <summary>
        /// Fills the coordinate and measurement lists from open windows and from project files,
        /// adding only project paths not already listed. Because &amp;&amp; binds tighter than ||,
        /// each test reads as "transformer name matches OR settings type matches", and the LTOP
        /// test runs first. If the name is "LTOP" but the settings are LnausSettings, the LTOP
        /// branch wins. The lists are only appended to, so callers pass fresh lists, as
        /// OpenCalculation does.
        /// </summary>
        private void SetSupportedFiles(
      Transformer transObj, TransformerSettings transSettings, ref List<string> coordFiles, ref List<string> measFiles, ref List<GridEdit> gridEdits)
        {

            // All three stay null when neither transformer matches. Then no measurement files are
            // gathered, and coordinate files are still collected with a null project filter.
            string formatMeaturementFile = null;
            string option_level = null;
            string option = null;
            if (transObj != null && transObj.ToString() == "LTOP" || transSettings != null &&
                transSettings.GetType() == typeof(LtopSettings))
            {
                // LTOP passes the same value as the filter for measurement and coordinate project
                // files.
                formatMeaturementFile = "LTOP_ME";
                option_level = "ltop.xml";
                option = "ltop.xml";
            }
            else if (transObj != null && transObj.ToString() == "LNAUS" || transSettings != null &&
                     transSettings.GetType() == typeof(LnausSettings))
            {
                // LNAUS uses a different filter for measurement project files than for coordinate
                // project files.
                formatMeaturementFile = "LNAUS_INP";
                option_level = "pcniv.xml";
                option = "ltop.xml";

                // Runs before the open-window scans below, so windows it closes or deletes are no
                // longer listed. It also clears gridEdits and refills it with the grids of the
                // windows it keeps.
                CleanProjectFilesForLnaus(transSettings, ref coordFiles, ref gridEdits);

                // Settings are written to disk only when there is a project folder to write into
                // and a transformer object that can supply the default dataset.
                if(this.ProjectWindow.ProjectFolder != null && transObj != null)
                {
                    // Input-file paths in the settings are checked against the folder of the
                    // active file, not the project folder.
                    if(this.GetActiveFileWindow() != null)
                    {
                        ((LnausSettings)transSettings).CheckPathOfInputFiles(Path.GetDirectoryName(this.GetActiveFileWindow().ToString()), ref transSettings, true);
                    }
                    // Writes the current LNAUS settings into the project folder, using the
                    // transformer's default project dataset.
                    Serialization.SetSettingToFile<LnausSettings>(((LnausTransformer)transObj).GetDefaultProjectDataset(), (LnausSettings)transSettings, this.ProjectWindow.ProjectFolder.FolderPath);
                }
            }
            // Measurement files are gathered only for a recognised transformer. Open windows come
            // first, so on a shared path the open window's entry is the one kept.
            if (formatMeaturementFile != null)
            {
                foreach (FileWindow openedFile in GetOpenedFiles(formatMeaturementFile))
                {
                    measFiles.Add(openedFile.ToString());
                }
                foreach (string projectFile in this.GetProjectFiles(FileType.Measures, option_level))
                {
                    if(!measFiles.Contains(projectFile))
                    {
                        measFiles.Add(projectFile);
                    }
                }
            }

            // Open coordinate windows are added without a duplicate check. Only project files are
            // tested against what is already in the list.
            foreach (FileWindow openedFile in GetOpenedFiles(FileType.Coordinates))
            {
                coordFiles.Add(openedFile.ToString());
            }
            foreach (string projectFile in this.GetProjectFiles(FileType.Coordinates, option))
            {
                if (!coordFiles.Contains(projectFile))
                {
                    coordFiles.Add(projectFile);
                }
            }

        }

        /// <summary>
        /// Unlike SetSupportedFiles, this looks only at open windows and never at project files.
        /// With null settings or any other settings type, the list is left unchanged.
        /// </summary>
        internal void SetMeasFiles(TransformerSettings transSettings, ref List<string> measFiles)
        {
            string FormatMeaturementFile = null;
            bool change = true;
            if (transSettings != null && transSettings.GetType() == typeof(LtopSettings))
            {
                FormatMeaturementFile = "LTOP_ME";
            }
            else if (transSettings != null && transSettings.GetType() == typeof(LnausSettings))
            {
                FormatMeaturementFile = "LNAUS_INP";
            }
            else
            {
                change = false;
            }
            if (change)
            {
                foreach (FileWindow openedFile in GetOpenedFiles(FormatMeaturementFile))
                {
                    measFiles.Add(openedFile.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the entry of measFiles whose bare file name equals that of the LNAUS input file,
        /// or null for LTOP, null settings or no match. The comparison is ordinal and ignores
        /// folders: "D:\b\net.inp" matches an input file "C:\a\net.inp", but "NET.inp" does not.
        /// </summary>
        internal string GetActiveMeasFile(TransformerSettings transSettings, List<string> measFiles)
        {
            string ret = null;
            if (transSettings != null &&
                     transSettings.GetType() == typeof(LtopSettings))
            {
                //Empty
            }
            else if (transSettings != null && transSettings.GetType() == typeof(LnausSettings))
            {
                LnausSettings lnausSettings = (LnausSettings)transSettings;
                foreach (string str in measFiles)
                {
                    if (Path.GetFileName(str) == Path.GetFileName(lnausSettings.Files.InputFile))
                    {
                        ret = str;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Matches on file name only, so an option window with the same name from another folder
        /// also counts as open.
        /// </summary>
        private bool OptionFileLnausIsOpen(string optFile)
        {
            bool isOpen = false;
            foreach (FileWindow fw in GetOpenedFiles())
            {
                if (fw.Format == "LNAUS_OPT" 
                    && Path.GetFileName(fw.ToString()) == Path.GetFileName(optFile))
                {
                    isOpen = true;
                    break;
                }
            }
            return isOpen;
        }

        /// <summary>
        /// Scans open LNAUS_OPT windows whose files exist on disk and parses each one into a fresh
        /// LnausSettings. Only the "IKONST" property is handled: when the option file's
        /// LevelTestsFile name equals valueToSearch, the name of its MeasureProtFile is returned.
        /// Any other property name ends with null after the scan. formatName is checked only for
        /// null.
        /// </summary>
        internal string GetPropertyFromOptFile(string formatName, string propertyNameOfSearchedValue, string valueToSearch)
        {
            string result = null;
            // Any null argument ends the search at once with null.
            if( propertyNameOfSearchedValue == null || valueToSearch == null  ||formatName == null)
            {
                return result;
            }
            foreach (FileWindow fw in GetOpenedFiles())
            {
                if (fw.Format != "LNAUS_OPT" 
                    || !File.Exists(fw.ToString()))
                {
                    continue;
                }
                LnausSettings currentOptFileSettings = new LnausSettings();

                // A full path that exists is reduced to its file name, so it can be compared with
                // Path.GetFileName of the parsed LevelTestsFile. From then on the reduced name is
                // what later iterations test.
                if (File.Exists(valueToSearch))
                {
                    valueToSearch = Path.GetFileName(valueToSearch);
                }

                // One option file that fails to parse ends the whole search with null, even if a
                // later window would have matched.
                if (!currentOptFileSettings.ParseOptionFile(fw.ToString()))
                {
                    return null;
                }

                if (propertyNameOfSearchedValue == "IKONST" 
                    && Path.GetFileName(currentOptFileSettings.Files.LevelTestsFile) == valueToSearch)
                {
                    result = Path.GetFileName(currentOptFileSettings.Files.MeasureProtFile);
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Prunes open windows against the LNAUS settings. Depending on each window's format and
        /// its file name compared with the configured file, it closes the window, drops it from the
        /// project, or deletes it from disk, then records the survivors. Kept windows are added to
        /// coordFiles, and their grids to gridEdits when the grid has a file format. Windows that
        /// are only closed, or are skipped with continue, are not recorded. The wait cursor set
        /// here is reset at the end.
        /// </summary>
        internal void CleanProjectFilesForLnaus(TransformerSettings transSettings, ref List<string> coordFiles, ref List<GridEdit> gridEdits)
        {
            this.Cursor = Cursors.WaitCursor;
            if (transSettings != null && transSettings.GetType() == typeof(LnausSettings))
            {
                LnausSettings lnausSettings = (LnausSettings)transSettings;
                if (gridEdits != null)
                {
                    // Cleared so that after the loop the list holds only grids of windows kept in
                    // this pass.
                    gridEdits.Clear();
                }

                // Read once before the loop, so closing windows inside the loop cannot change the
                // choice between closing and deleting.
                bool activeFileIsLnausInput = false;
                if(this.GetActiveFileWindow() != null && this.GetActiveFileWindow().Format == "LNAUS_INP")
                {
                    activeFileIsLnausInput = true;
                }

                foreach (FileWindow fw in GetOpenedFiles())
                {
                    bool deleteFile = false;
                    // An option window other than the configured one is only closed when the
                    // active window is an LNAUS input; it stays on disk and in the project.
                    // Otherwise it is deleted.
                    if (fw.Format == "LNAUS_OPT")
                    {
                        if (Path.GetFileName(fw.ToString()) != Path.GetFileName(lnausSettings.Files.OptionFile))
                        {
                            if(activeFileIsLnausInput == true)
                            {
                                CloseFile(fw.ToString());
                                continue;
                            }
                            else
                            {
                                deleteFile = true;
                            }
                        }
                    }
                    else if(fw.Format == "LNAUS_INS")
                    {
                        // A level-tests window other than the configured one is deleted only when
                        // the active window is not an LNAUS input. In every other case it is kept
                        // and recorded.
                        if(Path.GetFileName(fw.ToString()) != Path.GetFileName(lnausSettings.Files.LevelTestsFile) && activeFileIsLnausInput == false)
                        {
                            deleteFile = true;
                        }
                    }
                    else if(fw.Format == "LNAUS_LAT")
                    {
                        // A calibration window with another name is deleted. The configured one is
                        // left alone and unrecorded when the active window is an LNAUS input;
                        // otherwise it is closed and still falls through to be recorded.
                        if(Path.GetFileName(fw.ToString()) != Path.GetFileName(lnausSettings.Files.CalibrLevelPoleFile))
                        {
                            deleteFile = true;
                        }
                        else if (activeFileIsLnausInput == true)
                        {
                            continue;
                        }
                        else
                        {
                            CloseFile(fw.ToString());
                        }
                    }
                    else if (fw.Format == "LNAUS_STF")
                    {
                        // Same rule as for option files: a non-matching topology window is closed
                        // when the active window is an LNAUS input, and deleted otherwise.
                        if (Path.GetFileName(fw.ToString()) != Path.GetFileName(lnausSettings.Files.TopologyFile))
                        {
                            if (activeFileIsLnausInput == true)
                            {
                                CloseFile(fw.ToString());
                                continue;
                            }
                            else
                            {
                                deleteFile = true;
                            }
                        }
                    }
                    else if(fw.Format == "LNAUS_INP"|| fw.Format=="LNAUS_INT") //We do not clean the .inp and .int file.
                    {
                        continue;
                    }
                    else if(fw.Format == null)
                    {
                        // Windows without a format are matched by name and extension. ".sel" and
                        // ".fas" files with the MeasSelFile stem, the MeasureProtFile ".pro" and
                        // the InterpolFile ".int" are closed. Except for ".sel", they are also
                        // dropped from the project, but the ".int" stays when InterpolAltType is
                        // 3. Only the ones flagged shouldBeClosed go into coordFiles, so the
                        // ".pro" file is not recorded. Anything else without a format is deleted.
                        bool shouldBeClosed = false;
                        if (Path.GetFileNameWithoutExtension(fw.ToString()) == Path.GetFileNameWithoutExtension(lnausSettings.Files.MeasSelFile) 
                            && Path.GetExtension(fw.ToString()) == ".sel")
                        {
                            shouldBeClosed = true;
                            CloseFile(fw.ToString());
                        }
                        else if (Path.GetFileNameWithoutExtension(fw.ToString()) == Path.GetFileNameWithoutExtension(lnausSettings.Files.MeasSelFile)
                            && Path.GetExtension(fw.ToString()) == ".fas")
                        {
                            shouldBeClosed = true;
                            CloseFile(fw.ToString());
                            this.ProjectWindow.RemoveFile(fw.ToString());
                        }
                        else if(Path.GetFileName(fw.ToString()) == Path.GetFileName(lnausSettings.Files.MeasureProtFile)
                            && Path.GetExtension(fw.ToString()) == ".pro")
                        {
                            CloseFile(fw.ToString());
                            this.ProjectWindow.RemoveFile(fw.ToString());
                        }
                        else if (Path.GetFileName(fw.ToString()) == Path.GetFileName(lnausSettings.Files.InterpolFile)
                            && Path.GetExtension(fw.ToString()) == ".int")
                        {
                            shouldBeClosed = true;
                            CloseFile(fw.ToString());
                            // Kept in the project when InterpolAltType is 3, which matches
                            // UpdateProjectFiles adding the interpolation file only in that case.
                            if(lnausSettings.AdjustmentSettings.InterpolAltType != 3)
                            {
                                this.ProjectWindow.RemoveFile(fw.ToString());
                            }
                        }
                        else
                        {
                            deleteFile = true;
                        }
                        if (!deleteFile)
                        {
                            if(coordFiles != null && shouldBeClosed)
                            {
                                coordFiles.Add(fw.ToString());
                            }
                            continue;
                        }
                    }
                    else if(fw.ToString().EndsWith(LnausTransformer.ExtFascHtml) || fw.ToString().EndsWith(LnausTransformer.ExtProtHtml))
                    {
                        CloseFile(fw.ToString());
                        this.ProjectWindow.RemoveFile(fw.ToString());
                        continue;
                    }
                    else
                    {
                        deleteFile = true;
                    }

                    // Close and project removal come before the delete. The existence check covers
                    // windows whose file is not, or is no longer, on disk.
                    if (deleteFile)
                    {
                        CloseFile(fw.ToString());
                        this.ProjectWindow.RemoveFile(fw.ToString());
                        if (File.Exists(fw.ToString()))
                        {
                            File.Delete(fw.ToString());
                        }
                        continue;
                    }
                    
                    // Reached only by windows that are kept open, such as a matching option,
                    // topology or level-tests file.
                    if (coordFiles != null)
                    {
                        coordFiles.Add(fw.ToString());
                    }

                    if (gridEdits != null && fw.GridEdit.FileFormat != null)
                    {
                        gridEdits.Add(fw.GridEdit);
                    }
                }
            }
            this.Cursor = Cursors.Default;
        }


        /// <summary>
        /// Closes every open window and takes it out of the project, then deletes its file unless
        /// the format (LTOP) or extension (LNAUS) matches the kept one. The LNAUS option file's
        /// extension is compared ignoring case, so ".opt" is kept as well as ".OPT".
        /// </summary>
        internal void CleanProjectFiles(TransformerSettings transSettings)
        {
            // Every open window is closed and removed whatever its format. Only the file deletion
            // depends on the format.
            if (transSettings != null && transSettings.GetType() == typeof(LtopSettings))
            {
                foreach (FileWindow fw in GetOpenedFiles())
                {
                    CloseFile(fw.ToString());
                    this.ProjectWindow.RemoveFile(fw.ToString());

                    if(File.Exists(fw.ToString()) && fw.Format!="LTOP_DAT")
                    {
                        File.Delete(fw.ToString());
                    }
                }
            }
            else if (transSettings != null && transSettings.GetType() == typeof(LnausSettings))
            {
                foreach(FileWindow fw in GetOpenedFiles())
                {
                    CloseFile(fw.ToString());
                    this.ProjectWindow.RemoveFile(fw.ToString());
                    if (File.Exists(fw.ToString()) && !string.Equals(Path.GetExtension(fw.ToString()), ".OPT", StringComparison.OrdinalIgnoreCase))
                    {
                        File.Delete(fw.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// For LNAUS, adds to the project every configured auxiliary file that is not already in
        /// the project folder under the same file name. Each one is opened to learn its template
        /// and file type. Apart from the topology file, each also needs a rooted path, and the
        /// interpolation file is added only when InterpolAltType is 3. The calibration, selection
        /// and interpolation windows are closed again; the topology and level-tests windows stay
        /// open. The LTOP branch does nothing.
        /// </summary>
        private void UpdateProjectFiles(TransformerSettings transSettings, List<string> coordFiles)
        {
            if (transSettings != null && transSettings.GetType() == typeof(LtopSettings))
            {
                
            }
            else if (transSettings != null && transSettings.GetType() == typeof(LnausSettings))
            {
                LnausSettings lnausSettings = (LnausSettings)transSettings;
                // The project folder is derived from the coordinate files, and coordFiles must not
                // be null here; OpenCalculation calls this only when it holds more than one file.
                string projectFolder = lnausSettings.GetProjectPath(coordFiles.ToArray());

                if(!File.Exists(Path.Combine(projectFolder, Path.GetFileName(lnausSettings.Files.TopologyFile))))
                {
                    FileWindow FileWindowName = OpenFile(lnausSettings.Files.TopologyFile);
                    this.ProjectWindow.AddFile(lnausSettings.Files.TopologyFile, FileWindowName.Template, FileWindowName.FileType, false);
                }
                if (!File.Exists(Path.Combine(projectFolder, Path.GetFileName(lnausSettings.Files.LevelTestsFile))) && Path.IsPathRooted(lnausSettings.Files.LevelTestsFile))
                {
                    FileWindow FileWindowName = OpenFile(lnausSettings.Files.LevelTestsFile);
                    this.ProjectWindow.AddFile(lnausSettings.Files.LevelTestsFile, FileWindowName.Template, FileWindowName.FileType, false);
                }
                if (!File.Exists(Path.Combine(projectFolder, Path.GetFileName(lnausSettings.Files.CalibrLevelPoleFile))) && Path.IsPathRooted(lnausSettings.Files.CalibrLevelPoleFile))
                {
                    FileWindow FileWindowName = OpenFile(lnausSettings.Files.CalibrLevelPoleFile);
                    // Only the calibration file checks whether OpenFile returned a window before
                    // using it.
                    if (FileWindowName != null)
                    {
                        this.ProjectWindow.AddFile(lnausSettings.Files.CalibrLevelPoleFile, FileWindowName.Template, FileWindowName.FileType, false);
                        this.CloseFile(FileWindowName.ToString());
                    }
                }
                if(!File.Exists(Path.Combine(projectFolder, Path.GetFileName(lnausSettings.Files.MeasSelFile))) && Path.IsPathRooted(lnausSettings.Files.MeasSelFile))
                {
                    FileWindow FileWindowName = OpenFile(lnausSettings.Files.MeasSelFile);
                    this.ProjectWindow.AddFile(lnausSettings.Files.MeasSelFile, FileWindowName.Template, FileWindowName.FileType, false);
                    this.CloseFile(FileWindowName.ToString());
                }
                if(!File.Exists(Path.Combine(projectFolder, Path.GetFileName(lnausSettings.Files.InterpolFile))) && Path.IsPathRooted(lnausSettings.Files.InterpolFile)
                    && lnausSettings.AdjustmentSettings.InterpolAltType == 3)
                {
                    FileWindow FileWindowName = OpenFile(lnausSettings.Files.InterpolFile);
                    this.ProjectWindow.AddFile(lnausSettings.Files.InterpolFile, FileWindowName.Template, FileWindowName.FileType, false);
                    this.CloseFile(FileWindowName.ToString());
                }
            }
        }

        /// <summary>
        /// Acts only when exactly one file was selected and the settings are exactly LnausSettings.
        /// It refreshes the result windows the settings ask for, then copies some results next to
        /// the input file.
        /// </summary>
        internal void OpenLnausResultFiles(Transformer transObj)
        {
            if (transObj.GetSelectedFiles().Length == 1 && transObj.TransformerSettings != null && transObj.TransformerSettings.GetType() == typeof(LnausSettings) )
            {
                LnausSettings lnausSettings = (LnausSettings)transObj.TransformerSettings;

                // Closing first means the following FileOpened checks see these three as closed,
                // so the enabled ones are reopened with the contents the calculation just wrote.
                CloseFile(lnausSettings.Files.FascicleFile);
                CloseFile(lnausSettings.Files.MeasureProtFile);
                CloseFile(lnausSettings.Files.ProcessFile);

                if (lnausSettings.Results.ReportFascicleFile && !this.FileOpened(lnausSettings.Files.FascicleFile, false))
                {
                    this.OpenFile(lnausSettings.Files.FascicleFile);
                }
                if (lnausSettings.Results.ReportProtocolFile && !this.FileOpened(lnausSettings.Files.MeasureProtFile, false))
                {
                    this.OpenFile(lnausSettings.Files.MeasureProtFile);
                }
                if (lnausSettings.Results.ReportProcessFile && !this.FileOpened(lnausSettings.Files.ProcessFile, false))
                {
                    this.OpenFile(lnausSettings.Files.ProcessFile);
                }
                if (lnausSettings.Results.PlotLevelingAnalysis && !this.FileOpened(lnausSettings.Files.LevelingAnalysisPlot, false))
                {
                    this.OpenFile(lnausSettings.Files.LevelingAnalysisPlot);
                }
                if (lnausSettings.Results.PlotInstrumentsAnalysis && !this.FileOpened(lnausSettings.Files.InstrumentsAnalysisPlot, false))
                {
                    this.OpenFile(lnausSettings.Files.InstrumentsAnalysisPlot);
                }
                if (lnausSettings.Results.LtopFile && !this.FileOpened(lnausSettings.Files.LtopMeasFile, false))
                {
                    this.OpenFile(lnausSettings.Files.LtopMeasFile);
                }
                if (lnausSettings.Results.ResFile)
                {
                    this.FileOpened(lnausSettings.Files.ResultFile, false);
                }

                // A null option-file window on the LNAUS main window is taken to mean the run came
                // from the project. In that case nothing is copied.
                bool isStartedFromProject = (((LnausTransformer)transObj).MainWin.GridOptionFileWindow == null);
                // The fascicle is copied only when SelectionType is 2, the protocol always, and
                // the interpolation file only when InterpolAltType is 1. Each copy overwrites its
                // target. Example: InputFile "D:\job\net.inp" and protocol "C:\tmp\net.pro" give
                // "D:\job\net.pro".
                if (lnausSettings.AdjustmentSettings.SelectionType == 2)
                {
                    if (File.Exists(lnausSettings.Files.FascicleFile) && !isStartedFromProject)
                    {
                        File.Copy(lnausSettings.Files.FascicleFile, Path.Combine(Path.GetDirectoryName(lnausSettings.Files.InputFile), Path.GetFileName(lnausSettings.Files.FascicleFile)), true);
                    }
                }
                if (File.Exists(lnausSettings.Files.MeasureProtFile) && !isStartedFromProject)
                {
                    File.Copy(lnausSettings.Files.MeasureProtFile, Path.Combine(Path.GetDirectoryName(lnausSettings.Files.InputFile), Path.GetFileName(lnausSettings.Files.MeasureProtFile)), true);
                }
                if (lnausSettings.AdjustmentSettings.InterpolAltType == 1)
                {
                    if (File.Exists(lnausSettings.Files.InterpolFile) && !isStartedFromProject)
                    {
                        File.Copy(lnausSettings.Files.InterpolFile, Path.Combine(Path.GetDirectoryName(lnausSettings.Files.InputFile), Path.GetFileName(lnausSettings.Files.InterpolFile)), true);
                    }
                }
            }
            
        }


        /// <summary>
        /// Makes sure a project exists, creating one in automatic add mode if there is none, and
        /// returns false only when that creation fails. Then each input file of the calculation is
        /// opened. A file known to the project opens with its stored format template, or its
        /// existing window is activated instead. A file not in the project, or any file when there
        /// is still no project folder, is opened by path. A null calcObj just returns true after
        /// the project check.
        /// </summary>
        internal bool CreateProjectForCalculation(Transformer transObj, Calculation calcObj)
        {
            if (this._projectWindow.ProjectFolder == null && !this._projectWindow.CreateProject(ProjectWindow.OpenedFilesAddMode.Automatic))
            {
                return false;
            }

            if (calcObj != null)
            {
                foreach (string inputFile in calcObj.InputFiles)
                {

                    if (this._projectWindow.ProjectFolder != null)
                    {
                        dortavel.geodesy.geosuite.project.File projFile = this._projectWindow.ProjectFolder.GetFile(inputFile);

                        if (projFile != null)
                        {
                            FileWindow openWindow = this.GetFileWindow(projFile.Path);
                            if (openWindow == null)
                            {
                                this.OpenFile(projFile.Path, projFile.FormatTemplate, null, false, false, null, false);
                            }
                            else
                            {
                                openWindow.Activate();
                            }
                        }
                        else
                        {
                            this.OpenFile(inputFile);
                        }
                    }
                    else
                    {
                        this.OpenFile(inputFile);
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Overload without a Calculation; the null makes the main overload fall back to the active
        /// file or window.
        /// </summary>
        internal DialogResult OpenCalculation(Transformer transObj, string[] inputFiles, bool openParametersWindow)
        {
            return OpenCalculation(transObj, null, inputFiles, openParametersWindow);

        }
        /// <summary>
        /// Overload without explicit input files; the main overload then takes them from calcObj.
        /// </summary>
        internal DialogResult OpenCalculation(Transformer transObj, Calculation calcObj, bool openParametersWindow)
        {
            return OpenCalculation(transObj, calcObj, null, openParametersWindow);
        }

        /// <summary>
        /// Main entry point. It ensures a project, resolves settings and file lists, then loops on
        /// the transformer's embedded dialog. OK validates the input files and runs the
        /// calculation. Retry opens another file and rebuilds the lists. Any other dialog result
        /// ends with Cancel. Abort is returned when there is no transformer, project creation is
        /// cancelled, the settings come back null, or the LNAUS option-file path is taken.
        /// </summary>
        internal DialogResult OpenCalculation(Transformer transObj, Calculation calcObj, string[] inputFiles, bool openParametersWindow)
        {
            if (transObj == null)
            {
                return DialogResult.Abort;
            }

            this.Cursor = Cursors.WaitCursor;

            bool IsProjectNullFirstAttempt;
            // Repeats project creation until it succeeds or the user chooses Cancel in the retry
            // box. IsProjectNullFirstAttempt is recomputed on each pass, so it stays true as long
            // as no project existed before the successful attempt.
            while (true) {

                IsProjectNullFirstAttempt = (this.ProjectWindow.ProjectFolder == null);
                
                if (!CreateProjectForCalculation(transObj, calcObj))
                {
                    if (MessageBox.Show(Program.LangResx.GetString("main_msgCreateProjectError", Program.Options.LangCulture).Replace("\\n", "\n"),
                        Program.LangResx.GetString("proj_msgNew", Program.Options.LangCulture), MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry)
                    {

                        continue;

                    }
                    else
                    {

                        this.Cursor = Cursors.Default;

                        return DialogResult.Abort;
                    }
                }                                                    
                break;
            }
            TransformerSettings transSettings = null;
            if (transObj != null)
            {
                transSettings = transObj.TransformerSettings;
            }

            // when LNAUS ermitteln of .inp automatically
            if (transObj != null && transSettings == null && transObj.ToString() == "LNAUS" &&
                inputFiles != null && inputFiles[0].EndsWith(".inp"))
            {
                // A fresh settings object holding the ".inp" path is attached to the transformer,
                // so the dialog and later calls see it. The ".inp" test is case-sensitive and
                // looks only at the first input file.
                transSettings = new LnausSettings();
                ((LnausSettings)transSettings).Files.InputFile = inputFiles[0];

                transObj.TransformerSettings = transSettings;
            }

            List<string> coordFiles = new List<string>();
            List<string> measFiles = new List<string>();
            List<GridEdit> gridEdits = new List<GridEdit>();

            // Called after the settings are resolved, so the settings inferred from an ".inp" file
            // also trigger the LNAUS cleaning and saving.
            this.SetSupportedFiles(transObj, transSettings, ref coordFiles, ref measFiles, ref gridEdits);


            LtopMetadata[] files;
            DialogResult diaRes;

            // Explicit input files win over the calculation's files. Without either, the active
            // file name is used, or failing that the active window name.
            if (inputFiles == null)
            {
                if (calcObj == null || calcObj.InputFiles == null)
                {
                                        
                    string inputFilePath = this.GetActiveFilename(); //show emb Dialog with selected file
                    if (inputFilePath == null)
                    {
                        inputFilePath = this.GetActiveWindowName();
                    }

                    inputFiles = new string[] { inputFilePath };

                }
                else
                {
                    inputFiles = calcObj.InputFiles;
                }
            }


            // The import list is shown only when this call had to create the project and the user
            // setting asks for confirmation. Each row is a file name followed by its folder.
            if (IsProjectNullFirstAttempt && Properties.Settings.Default.ProjectImportConfirm)
            {
                string[][] li = new string[inputFiles.Length][];
                for (int i = 0; i < inputFiles.Length; i++) {
                    li[i] = new string[] { Path.GetFileName(inputFiles[i]),Path.GetDirectoryName(inputFiles[i])};
                }
                

                this.Cursor = Cursors.Default;

                ListViewBox fv = new ListViewBox();

                fv.ShowDialog(Program.LangResx.GetString("log_msgProjectCreated", Program.Options.LangCulture).TrimEnd('.'), Program.LangResx.GetString("main_msgProjectFilesImported", Program.Options.LangCulture).Replace("\\n", "\n"), new string[]{
                    Program.LangResx.GetString("page_cboHeaderLeft1", Program.Options.LangCulture),
                    Program.LangResx.GetString("page_cboHeaderLeft2", Program.Options.LangCulture)
                }, li);

                this.Cursor = Cursors.WaitCursor;
            }

            // Coordinate entries come first, then measurement entries. With 2 coordinate files and
            // 1 measurement file, files[0] and files[1] come from the coordinates and files[2]
            // from the measurement file. A slot stays null when the path has no open window.
            files = new LtopMetadata[coordFiles.Count + measFiles.Count];

            for (int i = 0; i < coordFiles.Count; i++)
            {
                FileWindow fw = this.GetFileWindow(coordFiles[i]);
                if (fw != null)
                {
                    fw.GetFirstCoordinatesRow(out files[i]);
                }
            }

            for (int i = 0; i < measFiles.Count; i++)
            {
                FileWindow fw = this.GetFileWindow(measFiles[i]);
                if (fw != null)
                {
                    fw.GetFirstCoordinatesRow(out files[coordFiles.Count + i]);
                }
            }

            this.Cursor = Cursors.Default;
            // The dialog is shown again after a Retry, or when the user cancels a failed content
            // check. OK either returns or continues; any other result breaks out and ends with
            // Cancel.
            while (true)
            {
                diaRes = transObj.ShowEmbeddedDialog(gridEdits, Program.Options.LangId, transSettings,coordFiles.ToArray(), measFiles.ToArray(),
                      inputFiles, files, true, openParametersWindow);

                switch (diaRes)
                {
                    case DialogResult.OK:
                        {
                            if (transObj.TransformerSettings == null)
                            {
                                return DialogResult.Abort;
                            }
                            else
                            {
                                // An LNAUS run with no measurement file, outside the option-file
                                // grid, never calculates. It opens the option file, or warns when
                                // a file of that name is already open, and returns Abort either
                                // way.
                                if (transObj.TransformerSettings != null && transObj.TransformerSettings.GetType() == typeof(LnausSettings))
                                {
                                    if (measFiles.Count == 0)
                                    {
                                        if (((LnausTransformer)transObj).MainWin.GridOptionFileWindow == null)
                                        {
                                            LnausSettings lnausSettings = (LnausSettings)transObj.TransformerSettings;

                                            if (!this.FileOpened(lnausSettings.Files.OptionFile, false) && !OptionFileLnausIsOpen(lnausSettings.Files.OptionFile))
                                            {
                                                this.OpenFile(lnausSettings.Files.OptionFile);
                                            }
                                            else
                                            {
                                                string msg = Program.LangResx.GetString("main_msgOpenFileError", Program.Options.LangCulture).Replace("{FILE}", Path.GetFileName(lnausSettings.Files.OptionFile));
                                                Output.WriteWarning(true, msg);
                                                Output.ShowMessageBox(this, msg, Program.LangResx.GetString("main_msgOpenFile", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            }
                                            return DialogResult.Abort;
                                        }
                                    }
                                }

                                // The project is updated with the auxiliary LNAUS files only when
                                // more than one coordinate file is listed.
                                if (coordFiles.Count > 1)
                                {
                                    UpdateProjectFiles(transObj.TransformerSettings, coordFiles);
                                    
                                }

                                // These flags tell each file check below whether planimetry and
                                // altimetry will be transformed.
                                bool resPlan = transObj.DoTransformPlanimetry();
                                bool resAlti = transObj.DoTransformAltimetry();

                                bool showDialogAgain = false;
                                string[] inFiles = transObj.GetInputFiles();
                                if (inFiles != null)
                                {
                                    for (int i = 0; i < inFiles.Length; i++)
                                    {
                                        FileWindow fileWindow = this.GetFileWindow(inFiles[i]);
                                        bool bIsOpenFile = false;

                                        // An input file not already shown is opened hidden just
                                        // for the check, and is closed again after it passes.
                                        if (fileWindow == null)
                                        {
                                            fileWindow = this.OpenFileHidden(inFiles[i]);

                                            if (fileWindow != null)
                                            {
                                                bIsOpenFile = true;
                                            }
                                        }

                                        if (fileWindow != null)
                                        {

                                            List<WarningMessage> msgList = null;
                                            // A file counts as failed only when the check returns
                                            // false and also produces at least one warning.
                                            // Checking stops at the first failed file.
                                            if (!fileWindow.CheckFileContent(resPlan, resAlti, true, out msgList) && msgList != null && msgList.Count > 0)
                                            {
                                                DialogResult resMsg = MessageBox.Show(
                                                    Program.LangResx.GetString("main_msgCalcFileCheckError", Program.Options.LangCulture).Replace("{FILE}", Path.GetFileName(inFiles[i])).Replace("\\n", "\n"),
                                                    Program.LangResx.GetString("main_msgCalcFileCheck", Program.Options.LangCulture), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);


                                                // Yes shows the failed file and the warning window
                                                // and returns Cancel without calculating. No goes on
                                                // to the calculation. Cancel, or any other answer,
                                                // shows the dialog again.
                                                if (resMsg == DialogResult.Yes)
                                                {
                                                    if (!fileWindow.Visible)
                                                    {
                                                        fileWindow.Visible = true;
                                                    }
                                                    fileWindow.Activate();
                                                    if (_warnWindow != null)
                                                    {
                                                     _warnWindow.Focus();
                                                     }

                                                    return DialogResult.Cancel;
                                                }
                                                else if (resMsg != DialogResult.No)
                                                {
                                                    showDialogAgain = true;
                                                }
                                                break;
                                            }

                                            if (bIsOpenFile)
                                            {
                                                fileWindow.Close();

                                            }
                                        }
                                    }
                                }

                                if (showDialogAgain)
                                {
                                    continue;
                                }

                                // Passed by ref, so the calculation may replace transObj. The
                                // LNAUS test below uses the settings captured before the dialog,
                                // not transObj's current ones.
                                DialogResult res = this.RunCalculation(ref transObj, calcObj, null);

                                if (transSettings != null && transSettings.GetType() == typeof(LnausSettings) && res == DialogResult.OK)
                                {
                                    this.OpenLnausResultFiles(transObj);

                                    return res;
                                }
                                else
                                {
                                    return res;
                                }
                            }
                        }
                    // Opens a file chosen by the user, then rebuilds the three lists from scratch
                    // before the dialog is shown again.
                    case DialogResult.Retry:
                        {

                            this.OpenFile();

                            coordFiles = new List<string>();
                            measFiles = new List<string>();
                            gridEdits = new List<GridEdit>();

                            this.SetSupportedFiles(transSettings, ref coordFiles, ref measFiles, ref gridEdits);
                        }
                        continue;
                }
                break;
            }

            // Reached for any dialog result other than OK or Retry.
            return DialogResult.Cancel;
        }
        #endregion
    }
}
