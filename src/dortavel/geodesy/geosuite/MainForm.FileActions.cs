/*
 * Handles the main window's file actions: renaming the active file and the calculation outputs
 * tied to it, refreshing menus that depend on the open files, listing recent projects, showing the
 * map, converting LTOP files and opening the results, opening temporary, text and HTML windows,
 * and starting calculations. Each action reads the dock panel's documents and reports to the
 * shared project, history and warning windows. RenameFile relies on SaveFile having already
 * written the file under its new name. ConvertLtopFile and EditCalculation both end by opening or
 * refreshing result windows through the OpenFile family of methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using File = System.IO.File;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.geosuite.project;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.lnaus;
using dortavel.geodesy.parsers.ltop;
using dortavel.geodesy.geosuite.Properties;
using MessageType = dortavel.geodesy.geosuite.transformer.MessageType;

namespace dortavel.geodesy.geosuite
{
  public partial class MainForm : Form
  {
    #region misc. methods

    /// <summary>
    /// Rename the active file (uses SaveFile).
    /// </summary>
    public void RenameFile()
    {
      // The cast assumes the active document is a FileWindow.
      FileWindow activeWindow = (FileWindow)dockPanel.ActiveDocument.DockHandler.Form;
      // The old path is kept before SaveFile runs, because activeWindow.Filename is afterwards
      // compared with it as the new path. It is used to delete the old file and to write its
      // history entry.
      string filename = activeWindow.Filename;

      // Nothing is renamed, deleted or logged unless SaveFile reports true.
      if (SaveFile(activeWindow, null, true, true) == true)
      {
        // fileNames holds pairs of old and new paths; errNames holds paths that could not be
        // renamed. Both feed the summary shown to the user.
        List<string[]> fileNames = new List<string[]>();
        List<string> errNames = new List<string>();

        // Rename all occurences of the filename in the project.
        if (_projectWindow != null && _projectWindow.ProjectFolder != null)
        {
          // Check if the file is part of a calculation input file.
          string[] calcObjectIds;
          string calcObjectFiles;

          // The project tells whether the file is known and returns two things: the ids of
          // calculations that use it as input, and the calculation whose output it is
          // (calcObjectFiles, which is null when there is none).
          FileType projType = _projectWindow.ProjectFolder.GetProjectFileType(activeWindow.Filename, out calcObjectIds, out calcObjectFiles);

          // When the file is an input of any calculation, the input branch is taken and the output
          // branch is skipped, even if the file is also an output.
          if (projType != FileType.Unknown && calcObjectIds.Length > 0)
          {
            if (MessageBox.Show(Program.LangResx.GetString("main_msgRenameProjInput", Program.Options.LangCulture).Replace("\\n", "\n"), Program.LangResx.GetString("main_msgRenameFile", Program.Options.LangCulture), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
              for (int i = 0; i < calcObjectIds.Length; i++)
              {
                string[] renameErr = new string[0];
                // The calculation's output files are renamed to the new base name. For example, an
                // input renamed to "net2.koo" gives the base name "net2".
                List<string[]> renameFiles = _projectWindow.ProjectFolder.RenameCalcOutputFiles(calcObjectIds[i], Path.GetFileNameWithoutExtension(activeWindow.Filename), out renameErr);
                for (int j = 0; j < renameFiles.Count; j++)
                {
                  // Any window still open on a renamed output is pointed at its new path, so it
                  // keeps following the file.
                  FileWindow fileWind = GetFileWindowByFile(renameFiles[j][0]);
                  if (fileWind != null)
                  {
                    fileWind.UpdatePath(renameFiles[j][1]);
                  }
                }
                // The active file's own pair is added only once, on the first calculation, so
                // several calculations do not list it several times.
                if (i == 0)
                {
                  fileNames.Add(new string[] { filename, activeWindow.Filename });
                }
                fileNames.AddRange(renameFiles);
                errNames.AddRange(renameErr);
              }
            }
          }
          else
          {
            // HTML documents and other text outputs are excluded. Because && short-circuits, the
            // question box only appears when every earlier condition holds.
            if (projType != FileType.Unknown && projType != FileType.HtmlDocument && projType != FileType.OtherText &&
                calcObjectFiles != null && MessageBox.Show(Program.LangResx.GetString("main_msgRenameProjOutput", Program.Options.LangCulture).Replace("\\n", "\n"), Program.LangResx.GetString("main_msgRenameFile", Program.Options.LangCulture), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
              string[] renameErr = new string[0];
              List<string[]> renameFiles = _projectWindow.ProjectFolder.RenameCalcOutputFiles(calcObjectFiles, Path.GetFileNameWithoutExtension(activeWindow.Filename), out renameErr);
              for (int i = 0; i < renameFiles.Count; i++)
              {
                FileWindow fileWind = GetFileWindowByFile(renameFiles[i][0]);
                if (fileWind != null)
                {
                  fileWind.UpdatePath(renameFiles[i][1]);
                }
              }
              fileNames.Add(new string[] { filename, activeWindow.Filename });
              fileNames.AddRange(renameFiles);
              errNames.AddRange(renameErr);
            }
          }
          // The loop starts at 1 because index 0 is always the active file's pair, and that pair
          // is logged separately after the old file is deleted.
          for (int i = 1; i < fileNames.Count; i++)
          {
            _histWindow.AddOperation(new HistoryWindow.HistoryOperation(DateTime.Now, Program.LangResx.GetString("hist_msgRenameFile", Program.Options.LangCulture).Replace("{FILE}", fileNames[i][0]), fileNames[i][1], _projectWindow.GetCurrentProjectFilename()), true);
          }
          // A summary is shown only if something was renamed or failed. Each entry becomes one "-
          // name" line, e.g. "- net2.koo".
          if (fileNames.Count > 0 || errNames.Count > 0)
          {
            string strFileNames = "";
            for (int i = 0; i < fileNames.Count; i++)
            {
              strFileNames += "- " + Path.GetFileName(fileNames[i][0]) + "\n";
            }
            string strErrNames = "";
            for (int i = 0; i < errNames.Count; i++)
            {
              strErrNames += "- " + Path.GetFileName(errNames[i]) + "\n";
            }
            string message = "";
            if (fileNames.Count > 0)
            {
              message += Program.LangResx.GetString("main_msgRenameSuccess", Program.Options.LangCulture).Replace("\\n", "\n") + strFileNames;
            }
            if (errNames.Count > 0)
            {
              message += Program.LangResx.GetString("main_msgRenameError", Program.Options.LangCulture).Replace("\\n", "\n") + strErrNames;
            }

            MessageBox.Show(message, Program.LangResx.GetString("main_msgRenameFile", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
        }

        try
        {
          // The old file is deleted only when it still exists and differs from the new path,
          // ignoring case. Saving under the same name with different casing must not delete the
          // file just written.
          if (File.Exists(filename) && !string.Equals(Path.GetFullPath(filename), Path.GetFullPath(activeWindow.Filename), StringComparison.OrdinalIgnoreCase))
          {
            File.Delete(filename);
          }
          _histWindow.AddOperation(new HistoryWindow.HistoryOperation(DateTime.Now, Program.LangResx.GetString("hist_msgRenameFile", Program.Options.LangCulture).Replace("{FILE}", filename), activeWindow.Filename, _projectWindow.GetCurrentProjectFilename()), true);
        }
        catch (Exception)
        {

          MessageBox.Show(this, Program.LangResx.GetString("main_msgDeleteFileError", Program.Options.LangCulture).Replace("{FILE}", filename), Program.LangResx.GetString("main_msgRenameFile", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
          // The menu caption, with its "&" accelerator marker and trailing dots removed, is used
          // as the source label of the warning.
          _warnWindow.AddMessage(new WarningMessage(MessageType.FileAccessError, Program.LangResx.GetString("warn_msgFileDeletionError", Program.Options.LangCulture).Replace("{FILE}", filename), filename, MessageSource.Input, mnuFileRename.Text.Replace("&", "").TrimEnd(new char[] { '.' }), MessageImportance.Error, -1));
        }
      }
    }

    /// <summary>
    /// Shows the LTOP conversion items that the active window supports and enables the calculation
    /// commands according to which files are open. With no active file window, the conversion items
    /// are hidden and only Transint stays enabled.
    /// </summary>
    internal void ActivateContextualFunctions()
    {
      FileWindow activeFileWindow = GetActiveFileWindow();
      if (activeFileWindow != null)
      {
        mnuFileConvertSep1.Visible = activeFileWindow.ContextualFunctionAvailable("mnuFileConvertSep1");
        mnuFileConvertLtopKoo.Visible = activeFileWindow.ContextualFunctionAvailable("mnuFileConvertLtopKoo");
        mnuFileConvertLtopMes.Visible = activeFileWindow.ContextualFunctionAvailable("mnuFileConvertLtopMes");
        mnuFileConvertLtopEl.Visible = activeFileWindow.ContextualFunctionAvailable("mnuFileConvertLtopEl");
        mnuFileConvertLtopEm.Visible = activeFileWindow.ContextualFunctionAvailable("mnuFileConvertLtopEm");
        mnuFileConvertLtopEd.Visible = activeFileWindow.ContextualFunctionAvailable("mnuFileConvertLtopEd");
        mnuFileConvertLtopEn.Visible = activeFileWindow.ContextualFunctionAvailable("mnuFileConvertLtopEn");
        mnuEditGroupLtopMeasTypes.Visible = activeFileWindow.ContextualFunctionAvailable("mnuEditGroupLtopMeasTypes");
        // Grid generation is offered only for coordinate files whose format is neither LTOP_EL nor
        // LTOP_EM.
        mnuEditGenerateGrid.Enabled = activeFileWindow.FileType == FileType.Coordinates && activeFileWindow.Format.CompareTo("LTOP_EL") != 0 && activeFileWindow.Format.CompareTo("LTOP_EM") != 0;
        // Reframe becomes available when any coordinates file is open, or failing that any LTOP_ME
        // file.
        tsCalcReframeFile.Enabled = GetOpenedFiles(FileType.Coordinates).Length >= 1;
        if (!tsCalcReframeFile.Enabled)
        {
          tsCalcReframeFile.Enabled = GetOpenedFiles("LTOP_ME").Length >= 1;
        }
        mnuCalcReframe.Enabled = tsCalcReframeFile.Enabled;
        tsCalcTransint.Enabled = true;
        mnuCalcTransint.Enabled = tsCalcTransint.Enabled;
        // LTOP is enabled when an LTOP_DAT file is open. It is also enabled when an LTOP_ME file
        // is open together with a coordinates file, either open or in the project under the
        // ltop.xml template.
        tsCalcLtop.Enabled = (GetOpenedFiles("LTOP_DAT").Length >= 1 || (GetOpenedFiles("LTOP_ME").Length >= 1 && (GetOpenedFiles(FileType.Coordinates).Length >= 1 || GetProjectFiles(FileType.Coordinates, "ltop.xml").Length >= 1)));
        mnuCalcLtop.Enabled = tsCalcLtop.Enabled;
        // Topometric follows the same condition as reframe.
        mnuCalcTopometric.Enabled = tsCalcReframeFile.Enabled;
      }
      else
      {
        mnuFileConvertSep1.Visible = false;
        mnuFileConvertLtopKoo.Visible = false;
        mnuFileConvertLtopMes.Visible = false;
        mnuFileConvertLtopEl.Visible = false;
        mnuFileConvertLtopEm.Visible = false;
        mnuFileConvertLtopEd.Visible = false;
        mnuFileConvertLtopEn.Visible = false;
        mnuCalcReframe.Enabled = false;
        mnuCalcTransint.Enabled = true;
        mnuCalcLtop.Enabled = false;
        tsCalcReframeFile.Enabled = false;
        tsCalcTransint.Enabled = true;
        tsCalcLtop.Enabled = false;
        mnuCalcTopometric.Enabled = false;
      }
      // Disabled commands get a tooltip explaining why. The menu tooltip is cleared when the
      // command is enabled.
      if (tsCalcReframeFile.Enabled == false)
      {
        mnuCalcReframe.ToolTipText = Program.LangResx.GetString("main_tsCalcReframeFileDisabled", Program.Options.LangCulture);
        tsCalcReframeFile.ToolTipText = Program.LangResx.GetString("main_tsCalcReframeFile", Program.Options.LangCulture) + " " + Program.LangResx.GetString("main_tsCalcReframeFileDisabled", Program.Options.LangCulture);
      }
      else
      {
        mnuCalcReframe.ToolTipText = "";
        tsCalcReframeFile.ToolTipText = Program.LangResx.GetString("main_tsCalcReframeFile", Program.Options.LangCulture);
      }

      if (tsCalcLtop.Enabled == false)
      {
        mnuCalcLtop.ToolTipText = Program.LangResx.GetString("main_tsCalcLtopDisabled", Program.Options.LangCulture);
        tsCalcLtop.ToolTipText = Program.LangResx.GetString("main_tsCalcLtop", Program.Options.LangCulture) + " " + Program.LangResx.GetString("main_tsCalcLtopDisabled", Program.Options.LangCulture);
      }
      else
      {
        mnuCalcLtop.ToolTipText = "";
        tsCalcLtop.ToolTipText = Program.LangResx.GetString("main_tsCalcLtop", Program.Options.LangCulture);
      }

      // Transint is always enabled, but its tooltip still warns when no coordinates file is open.
      if (GetOpenedFiles(FileType.Coordinates).Length < 1)
      {
        mnuCalcTransint.ToolTipText = Program.LangResx.GetString("main_tsCalcReframeFileDisabled", Program.Options.LangCulture);
        tsCalcTransint.ToolTipText = Program.LangResx.GetString("main_tsCalcTransint", Program.Options.LangCulture) + " " + Program.LangResx.GetString("main_tsCalcReframeFileDisabled", Program.Options.LangCulture);
      }
      else
      {
        mnuCalcTransint.ToolTipText = "";
        tsCalcTransint.ToolTipText = Program.LangResx.GetString("main_tsCalcTransint", Program.Options.LangCulture);
      }
    }

    /// <summary>
    /// Load the recent projects into the menu and into the open list of the project window.
    /// </summary>
    internal void WriteRecentProjectsToMenu()
    {
      // With no stored projects, the submenu is only disabled and its old items are left in place.
      if (Settings.Default.RecentProjects != null && Settings.Default.RecentProjects.Count > 0)
      {
        mnuFileRecentProj.DropDownItems.Clear();
        if (ProjectWindow != null)
        {
          ProjectWindow.tsOpen.DropDownItems.Clear();
        }

        int i = 1;
        // The list is walked from its last entry back to its first, so the last stored project
        // gets number 1. At most 10 projects are shown.
        for (int j = Settings.Default.RecentProjects.Count - 1; j >= 0; j--)
        {
          if (i <= 10)
          {
            var mnuItem = new ToolStripMenuItem();
            // In the main menu the "&" prefix makes the number a keyboard accelerator. The project
            // window's list uses the plain number.
            mnuItem.Text = "&" + i.ToString(CultureInfo.CurrentCulture) + " " +
                    Settings.Default.RecentProjects[j];
            // The tag holds the project file path: the folder plus the folder's own name and
            // ".gsp". For example, C:\p\Survey gives C:\p\Survey\Survey.gsp.
            mnuItem.Tag = System.IO.Path.Combine(
                    Settings.Default.RecentProjects[j],
                    new DirectoryInfo(Settings.Default.RecentProjects[j]).Name + ".gsp");
            mnuItem.Click += mnuFileRecentProj_Click;
            mnuFileRecentProj.DropDownItems.Add(mnuItem);

            if (ProjectWindow != null)
            {
              mnuItem = new ToolStripMenuItem();
              mnuItem = new ToolStripMenuItem();
              mnuItem.Text = i.ToString(CultureInfo.CurrentCulture) + " " +
                      Settings.Default.RecentProjects[j];
              mnuItem.Tag = System.IO.Path.Combine(
                      Settings.Default.RecentProjects[j],
                      new DirectoryInfo(Settings.Default.RecentProjects[j]).Name + ".gsp");
              mnuItem.Click += mnuFileRecentProj_Click;
              ProjectWindow.tsOpen.DropDownItems.Add(mnuItem);
            }
            i++;
          }
          else if (i > 20)
          {
            Settings.Default.RecentProjects.RemoveAt(j);
          }
        }
        mnuFileRecentProj.Enabled = true;
      }
      else
      {
        mnuFileRecentProj.Enabled = false;
      }
    }

    /// <summary>
    /// Nothing happens when no map window exists. With onlyIfOpened true, a map that is not already
    /// shown stays hidden but is still updated.
    /// </summary>
    internal void ShowMap(double[] coordinates, string info, bool onlyIfOpened)
    {
      if (_mapWindow != null)
      {
        if (mnuViewMap.Checked == false && onlyIfOpened == false)
        {
          _mapWindow.Show(dockPanel, DockState.DockRight);
        }
        if (coordinates != null)
        {
          // Only the first two values of coordinates are passed to the map.
          _mapWindow.ShowMap(coordinates[0], coordinates[1], info);
        }
        else
        {
          _mapWindow.ShowMessage(Program.LangResx.GetString("mapo_msgNoData", Program.Options.LangCulture), Program.LangResx.GetString("mapo_msgNoSelection", Program.Options.LangCulture));
        }
      }
    }

    public void ConvertLtopFile(string outFile, string outFormat)
    {
      FileWindow activeWindow = GetActiveFileWindow();
      if (activeWindow != null)
      {
        string currentFileName = activeWindow.Filename;

        // Unsaved editor content is written to a temporary file so that the parser reads what the
        // user sees, not the older file on disk.
        if (activeWindow.UnsavedChanges() == true)
        {
          // Create temporary input file.
          currentFileName = Program.GetTempFile();
          activeWindow.SaveFile(currentFileName, true, false, false, true);
        }

        var ltopParser = new LTopParser();
        int ltopParserResult = ltopParser.ParseFile(currentFileName);

        // A parser result of 0 means success. -3 gets a message specific to the target format, and
        // any other value gets a generic conversion error.
        if (ltopParserResult == 0)
        {
          bool deleteAfterConversion = false;
          // Without a target path, the output goes to a temporary file. That file is opened as a
          // temporary window and then deleted.
          if (outFile == null)
          {
            outFile = Program.GetTempFile();
            deleteAfterConversion = true;
          }

          string extension = "";
          switch (outFormat)
          {
            case "LTOP_ME":
              {
                InputBox measInput = new InputBox();
                string measKey = null;
                int measDim = 4;
                string[] measDisplays = null;
                string[] measInputs = null;
                // For LTOP_PK and LTOP_PE sources, the user picks $$ME_LY or $$ME_YY. Cancelling
                // ends the conversion without writing anything.
                if (activeWindow.Format == "LTOP_PK" || activeWindow.Format == "LTOP_PE")
                {
                  measDisplays = new string[] { Program.LangResx.GetString("inpu_cboInput_convertMesLY", Program.Options.LangCulture), Program.LangResx.GetString("inpu_cboInput_convertMesYY", Program.Options.LangCulture) };
                  measInputs = new string[] { "$$ME_LY", "$$ME_YY" };
                  if (measInput.ShowDialog(Program.LangResx.GetString("inpu_lblInput_convertMes", Program.Options.LangCulture), Program.LangResx.GetString("main_msgExportFile", Program.Options.LangCulture), measDisplays, measInputs, 0, false) == DialogResult.OK)
                  {
                    measKey = measInput.InputKey;
                    measInput.Dispose();
                  }
                  else
                  {
                    return;
                  }
                }
                else if (activeWindow.Format == "LTOP_EL" || activeWindow.Format == "LTOP_EM" || activeWindow.Format == "LTOP_EN" || activeWindow.Format == "LTOP_ED")
                {
                  // Sources in the E formats always use $$ME_EE with 6 columns. Other formats keep
                  // a null key and 4 columns.
                  measKey = "$$ME_EE";
                  measDim = 6;
                }
                extension = ".mes";
                ltopParser.ToMeasuresFile(measKey, outFile, measDim);
              }
              break;
            case "LTOP_KOO":
              bool mstransformed = false, coodefiled = false;
              // The parsed lines are scanned by runtime type name. The YY/XX/LY/LX measure lines
              // mark MST-transformed data, and the EE/NN lines mark reframed data. The scan stops
              // once both kinds have been found.
              foreach (object o in ltopParser.Lines)
              {
                switch (o.GetType().ToString())
                {
                  // MST-transformed coordinate
                  case "dortavel.geodesy.parsers.ltop.LineME_YY":
                  case "dortavel.geodesy.parsers.ltop.LineME_XX":
                  case "dortavel.geodesy.parsers.ltop.LineME_LY":
                  case "dortavel.geodesy.parsers.ltop.LineME_LX":
                    mstransformed = true;
                    break;
                  // refframed coordinate
                  case "dortavel.geodesy.parsers.ltop.LineME_EE":
                  case "dortavel.geodesy.parsers.ltop.LineME_NN":
                    coodefiled = true;
                    break;
                }
                if (mstransformed && coodefiled)
                {
                  break;
                }
              }

              {
                InputBox inpu = new InputBox();
                string inputKey = null;
                int outDim = 4;
                List<string> displays = new List<string>();
                List<string> inputs = new List<string>();
                // PK and PE are offered when the data is MST-transformed or when neither kind was
                // found. EL, EM, ED and EN are offered when the data is reframed, so data of both
                // kinds offers all six.
                if (mstransformed == false && coodefiled == false ||
                    mstransformed == true)
                {
                  displays.Add(Program.LangResx.GetString("inpu_cboInput_convertKooPK", Program.Options.LangCulture));
                  inputs.Add("$$PK");
                  displays.Add(Program.LangResx.GetString("inpu_cboInput_convertKooPE", Program.Options.LangCulture));
                  inputs.Add("$$PE");
                }
                if (coodefiled == true)
                {
                  displays.Add(Program.LangResx.GetString("inpu_cboInput_convertKooEL", Program.Options.LangCulture));
                  inputs.Add("$$EL");
                  displays.Add(Program.LangResx.GetString("inpu_cboInput_convertKooEM", Program.Options.LangCulture));
                  inputs.Add("$$EM");
                  displays.Add(Program.LangResx.GetString("inpu_cboInput_convertKooED", Program.Options.LangCulture));
                  inputs.Add("$$ED");
                  displays.Add(Program.LangResx.GetString("inpu_cboInput_convertKooEN", Program.Options.LangCulture));
                  inputs.Add("$$EN");
                }

                if (inpu.ShowDialog(Program.LangResx.GetString("inpu_lblInput_convertKoo", Program.Options.LangCulture), Program.LangResx.GetString("main_msgExportFile", Program.Options.LangCulture), displays.ToArray(), inputs.ToArray(), 0, false) == DialogResult.OK)
                {
                  inputKey = inpu.InputKey;
                  inpu.Dispose();
                }
                else
                {
                  return;
                }
                // The key's two letters after "$$" give the extension and format. For example,
                // "$$PE" gives ".pe" and "LTOP_PE".
                extension = "." + inputKey.Substring(2, 2).ToLower();
                // The result opens in the template's format of the chosen type, e.g. "LTOP_PE".
                outFormat = "LTOP_" + inputKey.Substring(2, 2);
                ltopParser.ToCoordinatesFile(inputKey, outFile, outDim);
              }
              break;
            case "LTOP_EL":
            case "LTOP_EM":
            case "LTOP_ED":
            case "LTOP_EN":
              // Characters 5 and 6 of the format name select the key. For example, "LTOP_EL" gives
              // ".el" and "$$EL".
              extension = "." + outFormat.Substring(5, 2).ToLower();
              _warnWindow.AddMessage(new WarningMessage(MessageType.OperationSuccessfull, Program.LangResx.GetString("log_msgFileConversion", Program.Options.LangCulture).Replace("{FILE}", currentFileName).Replace("{FORMAT}", "$$" + outFormat.Substring(5, 2)), currentFileName, MessageSource.Processing, "->$$" + outFormat.Substring(5, 2), MessageImportance.Information, -1));
              ltopParser.ToCoordinatesFile("$$" + outFormat.Substring(5, 2), outFile);
              break;
          }

          if (deleteAfterConversion)
          {
            // The temporary result is named after the source window plus "->" and the extension.
            // The file is deleted once OpenFileAsTemp returns, and a failed delete is ignored.
            OpenFileAsTemp(outFile, Path.Combine(Templates.GetTemplatesDir(), "ltop.xml"), outFormat, GetNewWindowName(activeWindow.WindowName + "->" + extension));
            try
            {
              File.Delete(outFile);
            }
            catch (Exception)
            {
            }
          }
          else
          {
            OpenFile(outFile, Path.Combine(Templates.GetTemplatesDir(), "ltop.xml"), outFormat, false, false, null, true);
          }

          // The history entry records outFile even when that file was only temporary.
          _histWindow.AddOperation(new HistoryWindow.HistoryOperation(DateTime.Now, Program.LangResx.GetString("hist_msgExportFile", Program.Options.LangCulture).Replace("{FILE}", outFile), outFile, _projectWindow.GetCurrentProjectFilename()), true);
        }
        else if (ltopParserResult == -3)
        {
          string message = null;
          switch (outFormat)
          {
            case "LTOP_KOO":
              message = Program.LangResx.GetString("main_msgConvertKooError", Program.Options.LangCulture);
              break;
            case "LTOP_ME":
              message = Program.LangResx.GetString("main_msgConvertMesError", Program.Options.LangCulture);
              break;
          }
          MessageBox.Show(this, message, Program.LangResx.GetString("warn_msgError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        else
        {
          MessageBox.Show(this, Program.LangResx.GetString("main_msgConvertError", Program.Options.LangCulture), Program.LangResx.GetString("warn_msgError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
      }
    }

    /// <summary>
    /// Opens a file as a writable temporary window without attached warnings.
    /// </summary>
    public FileWindow OpenFileAsTemp(string filename, string template, string formatName, string windowTitle)
    {
      return OpenFileAsTemp(filename, template, formatName, windowTitle, false, null);
    }

    private FileWindow OpenFileAsTemp(string filename, string template, string formatName, string windowTitle, bool readOnly, WarningMessage[] warnings)
    {
      // A null or missing file opens nothing and returns null.
      if (filename == null || File.Exists(filename) == false)
      {
        return null;
      }

      // Web addresses and HTML-like files go through OpenHtml instead. With an external browser,
      // that returns null.
      if (IsHtmlFile(filename))
      {
        return OpenHtml(filename, windowTitle + "*", true, readOnly, warnings);
      }

      var formFileWindow = new FileWindow(this);
      // The trailing "*" marks the window as temporary.
      formFileWindow.Text = windowTitle + "*";

      // When a document pane is active, the new window joins it as a tab; otherwise it is placed
      // on the dock panel.
      if (dockPanel.ActiveDocumentPane != null)
      {
        formFileWindow.Show(dockPanel.ActiveDocumentPane, null);
      }
      else
      {
        formFileWindow.Show(dockPanel);
      }

      // The fourth argument is true here, the same position where OpenHtml passes its temporary
      // flag.
      formFileWindow.LoadFile(filename, template, formatName, true, false);
      // Warnings are added to the warning window together with the window title.
      _warnWindow.AddMessages(warnings, windowTitle);
      if (readOnly == true)
      {
        formFileWindow.LockFile(readOnly);
      }

      return formFileWindow;
    }

    /// <summary>
    /// Reuses an open window with the same title if there is one. Otherwise a new window gets that
    /// title, and the text is loaded into it.
    /// </summary>
    internal FileWindow OpenText(string text, string windowTitle, bool temporary, bool readOnly)
    {
      FileWindow formFileWindow = GetFileWindow(windowTitle);

      if (formFileWindow == null)
      {
        formFileWindow = new FileWindow(this);
        formFileWindow.Text = windowTitle;
      }
      if (temporary == true)
      {
        formFileWindow.Text = formFileWindow.Text + "*";
      }
      formFileWindow.Show(dockPanel);
      formFileWindow.LoadText(text, temporary);
      if (readOnly == true)
      {
        formFileWindow.LockFile(readOnly);
      }

      return formFileWindow;
    }

    private FileWindow OpenHtml(string url, string windowTitle, bool temporary, bool readOnly, WarningMessage[] warnings)
    {
      if (url == null)
        return null;

      // Setting 0 shows the file inside the application. Any other value starts an external
      // browser, and in that case null is returned.
      if (Settings.Default.HtmlViewer == 0)
      {
        FileWindow formFileWindow = new FileWindow(this);
        formFileWindow.Text = windowTitle;
        formFileWindow.Show(dockPanel);

        formFileWindow.LoadFile(url, null, null, temporary, false);

        formFileWindow.Text = windowTitle;
        _warnWindow.AddMessages(warnings);
        if (readOnly == true)
          formFileWindow.LockFile(true);

        return formFileWindow;
      }
      else
      {
        // iexplore.exe is the fallback when looking up the configured browser throws.
        string browser = "iexplore.exe";
        try
        {
          browser = Program.GetWebBrowserExe(Settings.Default.HtmlBrowser);
        }
        catch (Exception)
        {
        }
        try
        {
          // The URL is quoted so paths with spaces stay one argument. A failure to start the
          // browser is ignored.
          Process.Start(browser, "\"" + url + "\"");
        }
        catch (Exception)
        {
        }
      }
      return null;
    }

    /// <summary>
    /// True for http and https addresses and for .html, .htm or .kml names, ignoring case. For
    /// example, "MAP.KML" is true. Null is false.
    /// </summary>
    internal static bool IsHtmlFile(string filename)
    {
      if (filename != null)
      {
        if (filename.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase) ||
            filename.StartsWith("https://", StringComparison.InvariantCultureIgnoreCase) ||
            filename.EndsWith(".html", StringComparison.InvariantCultureIgnoreCase) ||
            filename.EndsWith(".htm", StringComparison.InvariantCultureIgnoreCase) ||
            filename.EndsWith(".kml", StringComparison.InvariantCultureIgnoreCase))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Requires inputFiles to have at least one entry. The first input file is activated, or opened
    /// if it is not open yet.
    /// </summary>
    internal void EditCalculation(Transformer transObj, Calculation calcObj, string[] inputFiles, string fileProcObjectId, bool autoStart)
    {
      if (transObj == null)
      {
        return;
      }

      // Switch to the first input file if it's opened.
      FileWindow fileWindow = GetFileWindow(inputFiles[0]);
      if (fileWindow == null)
      {
        OpenFile(inputFiles[0], null, null, false, false, null, false);
      }
      else
      {
        fileWindow.Activate();
      }

      // Get the transformer settings and supported file names (per transformer type).
      TransformerSettings transSettings = transObj.TransformerSettings;
      List<string> allowedCoordFiles = new List<string>();
      List<string> allowedMeasFiles = new List<string>();
      List<GridEdit> allowedGridEdits = new List<GridEdit>();
      // The transformer's settings decide which coordinate files, measure files and grid edits the
      // dialog offers.
      SetSupportedFiles(transSettings, ref allowedCoordFiles, ref allowedMeasFiles, ref allowedGridEdits);

      // Get the reference values of the selected input files.
      LtopMetadata[] inputMetaData = new LtopMetadata[allowedCoordFiles.Count + allowedMeasFiles.Count];
      for (int i = 0; i < allowedCoordFiles.Count; i++)
      {
        FileWindow indexFileWindow = GetFileWindow(allowedCoordFiles[i]);
        if (indexFileWindow != null)
        {
          indexFileWindow.GetFirstCoordinatesRow(out inputMetaData[i]);
        }
      }
      for (int i = 0; i < allowedMeasFiles.Count; i++)
      {
        FileWindow indexFileWindow = GetFileWindow(allowedMeasFiles[i]);
        if (indexFileWindow != null)
        {
          indexFileWindow.GetFirstCoordinatesRow(out inputMetaData[allowedCoordFiles.Count + i]);
        }
      }

      // Edit the calculation object via the transformer dialog.
      DialogResult editDialogResult = DialogResult.Cancel;

      // With autoStart the dialog is skipped and the calculation runs as if confirmed.
      if (autoStart)
        editDialogResult = DialogResult.OK;
      else
        editDialogResult = transObj.ShowEmbeddedDialog(allowedGridEdits, Program.Options.LangId, transSettings, allowedCoordFiles.ToArray(), allowedMeasFiles.ToArray(), inputFiles, inputMetaData, false, false);

      // Execute the calculation.
      if (editDialogResult == DialogResult.OK)
      {
        try
        {
          // The result window's file notifications are switched off before RunCalculation rewrites
          // the file. Lookup errors are ignored so that the calculation still runs.
          FileWindow outputCoordFileWindow = GetFileWindowByCalculation(fileProcObjectId, FileProcessor.OutputFileType.Result);
          if (outputCoordFileWindow != null)
          {
            outputCoordFileWindow.EnableFileNotifications(false);
          }
          FileWindow outputMeasFileWindow = GetFileWindowByCalculation(fileProcObjectId, FileProcessor.OutputFileType.Result);
          if (outputMeasFileWindow != null)
          {
            outputMeasFileWindow.EnableFileNotifications(false);
          }
        }
        catch (Exception)
        {
        }

        // transObj is passed by ref, so the checks below use whatever transformer RunCalculation
        // leaves in it.
        RunCalculation(ref transObj, calcObj, fileProcObjectId);

        // Result files are opened only for an LNAUS transformer with exactly one selected file.
        if (transObj.GetSelectedFiles().Length == 1 && transObj.TransformerSettings != null && transObj.TransformerSettings.GetType() == typeof(LnausSettings))
        {
          OpenLnausResultFiles(transObj);
        }
      }

    }

    /// <summary>
    /// Only file processors with exactly one transformer can be edited; others return at once.
    /// </summary>
    internal void EditCalculation(FileProcessor fileProc, bool autoStart)
    {
      if (fileProc.Transformers.Length != 1)
      {
        return;
      }

      Calculation calcObj = null;
      // The calculation comes from the open project. Without a project it stays null, and the
      // processor's own file becomes the only input.
      if (_projectWindow.ProjectFolder != null)
      {
        calcObj = _projectWindow.ProjectFolder.GetCalculation(fileProc.ProjectId);
      }
      Transformer transObj = fileProc.Transformers[0];

      // An LNAUS transformer has its main window reset before the dialog opens again.
      if (transObj.GetType() == typeof(LnausTransformer))
      {
        ((LnausTransformer)transObj).ResetMainWindow();
      }

      string[] inputFiles = null;
      if (calcObj != null && calcObj.InputFiles != null)
      {
        inputFiles = calcObj.InputFiles;
      }
      else
      {
        inputFiles = new[] { fileProc.Filename };
      }

      // Edit calculation (eg Lnaus Calc dialog opens here)
      try
      {
        EditCalculation(transObj, calcObj, inputFiles, fileProc.Id, autoStart);
      }
      catch (Exception)
      {
        // Any exception from editing or running is shown as an open error for the first input
        // file.
        MessageBox.Show(Program.LangResx.GetString("log_msgFileOpenError", Program.Options.LangCulture).Replace("{FILE}", inputFiles[0]), Program.LangResx.GetString("calc_btnCalc", Program.Options.LangCulture).TrimEnd(new char[] { '.' }), MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

    }

    /// <summary>
    /// Passes null as the first argument to the fuller overload.
    /// </summary>
    private void SetSupportedFiles(TransformerSettings transSettings, ref List<string> coordFiles, ref List<string> measFiles, ref List<GridEdit> gridEdits)
    {
      SetSupportedFiles(null, transSettings, ref coordFiles, ref measFiles, ref gridEdits);
    }
    #endregion

  }
}
