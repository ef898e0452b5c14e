/*
 * Partial piece of the main window that holds the click handlers for the map, help, legal-basis
 * and tool menu items, for the toolbar buttons, and for the dock panel. Most toolbar handlers only
 * forward to the matching menu handler, so each action has one code path whether it starts from
 * the menu or the toolbar. The largest method runs whenever the active document changes: it reads
 * the active file window, its lock state and its cell selection, then sets the enabled, checked
 * and text states of the menus first and copies them onto the toolbars. Other handlers open web
 * pages in the default browser; one of them builds a map link from the CAD view's center and
 * scale. The last handler splits chosen interlis transfer files into a "split" folder and lists
 * every output file in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Management;
using System.Text;
using dortavel.geodesy.parsers.ili;
using System.Windows.Forms;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.geosuite.transformer.transint;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.geosuite.Properties;
using WeifenLuo.WinFormsUI.Docking;
using dortavel.geodesy.magnetic;
using dortavel.geodesy.geosuite.topometric;

namespace dortavel.geodesy.geosuite {
    public partial class MainForm : Form {
        /*-------------------------------Map----------------------------------*/
        private void mnuToolsOpenUrl_Click(object sender, EventArgs e) {
            // Asks for an address, offering the last one stored in the settings; the last two
            // flags passed to the dialog are left as they stand.
            InputBox dlgInput = new InputBox();
            if (dlgInput.ShowDialog(Program.LangResx.GetString("inpu_lblInput_openUrl", Program.Options.LangCulture),
                    mnuToolsOpenUrl.Text.TrimEnd('.'), Settings.Default.LastUrl, false, false) == DialogResult.OK) {
                string url = dlgInput.InputText;
                if (!url.StartsWith("http://") && !url.StartsWith("https://")) {
                    url = "http://" + url;
                }
                // The address is stored and saved before the page is opened, so it is offered
                // again next time even if opening it fails.
                Settings.Default.LastUrl = url;
                Settings.Default.Save();
                OpenHtml(url, url, false, true, null);
            }
        }

        /// <summary>
        /// x, y and scale start as NaN; they stay NaN unless a live CAD window gives a center and
        /// the reframe succeeds, and the URL below only gets the parts that are not NaN.
        /// </summary>
        private void mnuToolsGeoportal_Click(object sender, EventArgs e) {
            double x = Double.NaN, y = Double.NaN, scale = Double.NaN;
            // With no CAD window, or a disposed one, the map opens with only the language
            // parameter.
            if (_cadWindow != null && !_cadWindow.IsDisposed) {
                try {
                    // The scale is read before the transformation, so it can be set while x and y
                    // stay NaN; it is only used when the position is also known.
                    double[] coords = _cadWindow.GetCenterCoords();
                    scale = _cadWindow.GetScale();
                    // The input planimetric frame is detected from the center coordinates
                    // themselves, and the output is always LV95, so the map always receives LV95
                    // values.
                    ReframeTransformer toDefault = new ReframeTransformer(new ReframeSettings() {
                        InputPlaFrame = ReframeTransformer.DetectPlanimetricFrame(coords[0], coords[1]),
                        OutputPlaFrame = ReframeSettings.PlanimetricFrame.LV95
                    });
                    transformer.Point outPoint = null;
                    toDefault.Execute(new transformer.Point(coords[0], coords[1]), 0, true, out outPoint);
                    // A null result is turned into an exception so that the empty catch below
                    // handles it like any other failure and leaves x and y as NaN.
                    if (outPoint == null) { throw new Exception(); }
                    x = outPoint.E;
                    y = outPoint.N;

                } catch (Exception) { }
            }
            string url = "https://map.geo.admin.ch/?lang=" + Program.Options.LangId.ToLowerInvariant();
            if (!Double.IsNaN(x) && !Double.IsNaN(y)) {
                // Easting goes into the Y parameter and northing into X, and both are rounded to
                // whole numbers by the "0" format.
                url += "&Y=" + x.ToString("0") + "&X=" + y.ToString("0");
                if (!Double.IsNaN(scale)) {
                    url += "&zoom=" + GetGeoadminZoom(scale).ToString();
                }
            }
            Process.Start(url);
        }

        /// <summary>
        /// Maps a CAD scale onto a map zoom level by walking thresholds in ascending order and
        /// returning the first level whose upper bound is not exceeded. Zero, negative and very
        /// small scales give 0, anything above the last bound gives 13, and NaN fails every
        /// comparison and also gives 13 (the caller never passes NaN). Example: a scale of 0.0002
        /// is above the level 9 bound and at most the level 10 bound, so it returns 10.
        /// </summary>
        private int GetGeoadminZoom(double scale) {
            if (scale <= 0.00000040705110200944845) { return 0; }
            else if (scale <= 0.0000005291663249134152) { return 1; }
            else if (scale <= 0.0000010583332098611254) { return 2; }
            else if (scale <= 0.0000026458316245670760) { return 3; }
            else if (scale <= 0.0000052916772500211664) { return 4; }
            else if (scale <= 0.0000132290881189559610) { return 5; }
            else if (scale <= 0.0000264585262600873130) { return 6; }
            else if (scale <= 0.0000529156524499994710) { return 7; }
            else if (scale <= 0.0001058313048999894200) { return 8; }
            else if (scale <= 0.0001322926313004365700) { return 9; }
            else if (scale <= 0.0002645502645502645700) { return 10; }
            else if (scale <= 0.0005291005291005291000) { return 11; }
            else if (scale <= 0.0010582010582010583000) { return 12; }
            else { return 13; }
        }

        /*-------------------------------Help---------------------------------*/
        private void mnuHelpGeosuite_Click(object sender, EventArgs e) {
            // Opens the product information page in the default browser, with the current language
            // id in the path.
            Process.Start("https://shop.dortavel.admin.ch/" + Program.Options.LangId + "/products/geo_software/GeoSuite_info");
        }


        /*---------------------------------------------------------------------
         * Window menu events 
         *---------------------------------------------------------------------*/
        private void mnuWindowSyncScroll_Click(object sender, EventArgs e) {
            // Toggles the menu item and copies the state onto the toolbar button; the toolbar
            // handler calls this method, so both always show the same state.
            mnuWindowSyncScroll.Checked = !mnuWindowSyncScroll.Checked;
            tsViewWinSyncScroll.Checked = mnuWindowSyncScroll.Checked;
        }

        /*=====================================================================
         *==================== TOOL BARS EVENTS ===============================
         *=====================================================================
         * 
         * 
         *---------------------------Standard----------------------------------*/
        private void tsStdOpen_ButtonClick(object sender, EventArgs e) {
            // The toolbar handlers from here on forward to the menu handlers or shared helpers,
            // passing sender and arguments unchanged, so any change in behavior belongs in the
            // menu handler.
            OpenFile();
        }
        private void tsStdSave_Click(object sender, EventArgs e) {
            mnuFileSave_Click(sender, e);
        }
        private void tsStdSaveAs_Click(object sender, EventArgs e) {
            mnuFileSaveAs_Click(sender, e);
        }
        private void tsStdImport_Click(object sender, EventArgs e) {
            mnuFileImport_Click(sender, e);
        }
        private void tsStdClose_Click(object sender, EventArgs e) {
            mnuFileClose_Click(sender, e);
        }

        /*---------------------------Project-----------------------------------*/
        private void tsProjAddFile_Click(object sender, EventArgs e) {
            AddFileToProject();
        }
        private void tsProjAddActive_Click(object sender, EventArgs e) {
            AddCurrentFileToProject();
        }
        private void tsProjAddOpened_Click(object sender, EventArgs e) {
            AddOpenedFilesToProject();
        }
        private void tsProjNew_Click(object sender, EventArgs e) {
            // A new project is created in Ask mode, which is passed on to the project window for
            // files that are already open.
            _projectWindow.CreateProject(ProjectWindow.OpenedFilesAddMode.Ask);
        }
        private void tsProjOpen_Click(object sender, EventArgs e) {
            _projectWindow.OpenProject();
        }
        private void tsProjClose_Click(object sender, EventArgs e) {
            CloseProject(false, false);
        }
        private void tsProjSave_Click(object sender, EventArgs e) {
            _projectWindow.SaveFile(false);
        }

        /*---------------------------Grid-------------------------------------*/
        private void tsGridRemove_Click(object sender, EventArgs e) {
            // The grid buttons act on the active file window only and do nothing when no file
            // window is active.
            FileWindow wndFile = GetActiveFileWindow();
            if (wndFile != null) { wndFile.RemoveSelectedRow(); }
        }
        private void tsGridUndo_Click(object sender, EventArgs e) {
            FileWindow wndFile = GetActiveFileWindow();
            if (wndFile != null) { wndFile.Undo(); }
        }
        private void tsGridRedo_Click(object sender, EventArgs e) {
            FileWindow wndFile = GetActiveFileWindow();
            if (wndFile != null) { wndFile.Redo(); }
        }
        private void tsGridInsertAbove_Click(object sender, EventArgs e) {
            FileWindow wndFile = GetActiveFileWindow();
            // InsertRow(false) inserts above and InsertRow(true) inserts below the current row.
            if (wndFile != null) { wndFile.InsertRow(false); }
        }
        private void tsGridInsertBelow_Click(object sender, EventArgs e) {
            FileWindow wndFile = GetActiveFileWindow();
            if (wndFile != null) { wndFile.InsertRow(true); }
        }
        private void tsStdNew_Click(object sender, EventArgs e) {
            CreateFile();
        }
        private void tsGridSortAz_Click(object sender, EventArgs e) {
            FileWindow wndFile = GetActiveFileWindow();
            // SortSelection(true) sorts ascending (A to Z), false sorts descending.
            if (wndFile != null) { wndFile.SortSelection(true); }
        }
        private void tsGridSortZa_Click(object sender, EventArgs e) {
            FileWindow wndFile = GetActiveFileWindow();
            if (wndFile != null) { wndFile.SortSelection(false); }
        }
        private void tsGridLineType_DropDownClosed(object sender, EventArgs e) {
            // Gives focus back to the dock panel once the line-type list closes.
            dockPanel.Focus();
        }

        /*---------------------------Print------------------------------------*/
        private void tsStdPageSetup_Click(object sender, EventArgs e) {
            mnuFilePrintSetup_Click(sender, e);
        }
        private void tsStdPreview_Click(object sender, EventArgs e) {
            mnuFilePrintPreview_Click(sender, e);
        }
        private void tsStdPrint_Click(object sender, EventArgs e) {
            mnuFilePrint_Click(sender, e);
        }

        /*---------------------------Tools----------------------------------*/
        private void tsStdBatch_Click(object sender, EventArgs e) {
            mnuToolsBatch_Click(sender, e);
        }

        /*---------------------------Options----------------------------------*/
        private void tsStdOptions_Click(object sender, System.EventArgs e) {
            mnuToolsOptions_Click(sender, e);
        }

        /*--------------------------Find--------------------------------------*/
        private void tsGridFind_Click(object sender, System.EventArgs e) {
            mnuEditFindFind_Click(sender, e);
        }
        private void tsGridReplace_Click(object sender, System.EventArgs e) {
            mnuEditFindReplace_Click(sender, e);
        }
        private void tsGridGoto_Click(object sender, System.EventArgs e) {
            mnuEditGoto_Click(sender, e);
        }

        /*------------------------Update--------------------------------------*/
        private void tsGridColUpdate_Click(object sender, System.EventArgs e) {
            mnuEditColUpdate_Click(sender, e);
        }

        /*------------------------Query---------------------------------------*/
        private void tsGridQuery_Click(object sender, System.EventArgs e) {
            mnuEditQuery_Click(sender, e);
        }

        /*-------------------------Line Type----------------------------------*/
        public void tsGridLineType_SelectedIndexChanged(object sender, System.EventArgs e) {
            // Keeps the line-type combo, its tooltip and the Insert line type submenu in step:
            // each submenu item is checked only when its text equals the combo's text, so at most
            // the matching item stays checked.
            tsGridLineType.ToolTipText = tsGridLineType.Text;
            foreach (ToolStripMenuItem baseItem in mnuEditInsertLineType.DropDownItems) {
                baseItem.Checked = (baseItem.Text == tsGridLineType.Text);
            }
            FileWindow wndFile = GetActiveFileWindow();
            // The active file window then refreshes its own insert controls for the new line type.
            if (wndFile != null) { wndFile.UpdateTsInsert(); }
        }

        /*---------------------------Cut/Copy/Paste-----------------------------*/
        private void tsGridCut_Click(object sender, System.EventArgs e) {
            mnuEditCut_Click(sender, e);
        }
        private void tsGridCopy_Click(object sender, System.EventArgs e) {
            mnuEditCopy_Click(sender, e);
        }
        private void tsGridPaste_Click(object sender, System.EventArgs e) {
            mnuEditPaste_Click(sender, e);
        }
        private void tsGridPasteInsert_Click(object sender, System.EventArgs e) {
            mnuEditPasteInsert_Click(sender, e);
        }
        private void tsGridDel_Click(object sender, System.EventArgs e) {
            mnuEditDel_Click(sender, e);
        }

        /*---------------------------Map-----------------------------------*/
        private void tsViewFont_Click(object sender, EventArgs e) {
            mnuFormatFontMain_Click(sender, e);
        }

        private void tsViewWebmap_Click(object sender, EventArgs e) {
            mnuViewMap_Click(sender, e);
        }

        private void tsViewCad_Click(object sender, EventArgs e) {
            mnuViewCad_Click(sender, e);
        }

        private void tsViewWinTab_Click(object sender, EventArgs e) {
            mnuWindowTabs_Click(sender, e);
        }

        private void tsViewWinTileH_Click(object sender, EventArgs e) {
            mnuWindowTileHoriz_Click(sender, e);
        }

        private void tsViewWinTileV_Click(object sender, EventArgs e) {
            mnuWindowTileVert_Click(sender, e);
        }

        private void tsViewWinCascade_Click(object sender, EventArgs e) {
            mnuWindowCascade_Click(sender, e);
        }

        private void tsViewWinSyncScroll_Click(object sender, EventArgs e) {
            mnuWindowSyncScroll_Click(sender, e);
        }


        /*---------------------------Export/Compare-----------------------------*/
        private void tsStdExport_Click(object sender, System.EventArgs e) {
            mnuFileExport_Click(sender, e);
        }
        private void tsStdCompare_Click(object sender, System.EventArgs e) {
            mnuFileCompare_Click(sender, e);
        }

        /*---------------------------Reframe------------------------------------*/
        private void tsCalcReframe_ButtonClick(object sender, System.EventArgs e) {
            // The split button runs the file-based reframe when its file entry is enabled, and
            // otherwise falls back to the interactive reframe.
            if (tsCalcReframeFile.Enabled) {
                mnuCalcReframe_Click(sender, e);
            } else {
                mnuCalcReframeInteractive_Click(sender, e);
            }
        }
        private void tsCalcReframeFile_Click(object sender, System.EventArgs e) {
            mnuCalcReframe_Click(sender, e);
        }
        private void tsCalcReframeInt_Click(object sender, System.EventArgs e) {
            mnuCalcReframeInteractive_Click(sender, e);
        }
        private void tsCalcReframeIntFree_Click(object sender, System.EventArgs e) {
            // The free interactive entry uses the same handler as the normal interactive entry.
            mnuCalcReframeInteractive_Click(sender, e);
        }

        /*---------------------------Transint------------------------------------*/
        private void tsCalcTransint_Click(object sender, System.EventArgs e) {
            mnuCalcTransint_Click(sender, e);
        }

        /*-----------------------Progress bar-----------------------------------*/
        private void tsPanel_MouseDown(object sender, MouseEventArgs e) {
        }

        private void tsPanel_MouseEnter(object sender, EventArgs e) {
            // Hovering over the panel brings the main form to the front.
            Activate();
        }

        private void tsStdSaveAll_Click(object sender, EventArgs e) {
            mnuFileSaveAll_Click(sender, e);
        }


        /*=====================================================================
         *==================== DOCK PANEL EVENTS ==============================
         *=====================================================================*/
        private void dockPanel_DoubleClick(object sender, EventArgs e) {
            // Double-clicking the dock panel closes the current file through CloseFile.
            CloseFile();
        }
        private void dockPanel_ActiveContentChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Rebuilds the enabled, checked and text states of the menus and toolbars for the newly
        /// active document. Menu states are set first and the toolbars copy them afterward, so the
        /// menu part must stay ahead of the toolbar part.
        /// </summary>
        internal void dockPanel_ActiveDocumentChanged(object sender, EventArgs e) {
            FileWindow wndFile = GetActiveFileWindow();
            FileWindow[] wndGridFiles = GetOpenedFiles();
            // Starts as read-only, so when no file window is active every editing command is
            // treated as it would be for a locked file.
            bool bReadOnly = true;
            int intSelCells = 0;
            // Any failure while reading the selection is ignored and leaves the selected cell
            // count at 0, which disables the selection-based commands further down.
            try {
                if (wndFile != null && wndFile.GetSelection() != null) {
                    intSelCells = wndFile.GetSelection().Cells.Length;
                }
            } catch (Exception) { }

            // Clears history and warning windows first if new window is active
            if (dockPanel.ActiveDocument != null) {
                // The history and warning windows are refreshed only in display mode 0 and only
                // when the active document differs from the one seen last time; the last document
                // is recorded only after both checks.
                if (_histWindow.OperationsDisplayMode == 0 && _lastActiveDocument != dockPanel.ActiveDocument.DockHandler.Form) {
                    _histWindow.RefreshDisplay();
                }
                if (_warnWindow.MessagesDisplayMode == 0 && _lastActiveDocument != dockPanel.ActiveDocument.DockHandler.Form) {
                    _warnWindow.RefreshDisplay();
                }
                _lastActiveDocument = dockPanel.ActiveDocument.DockHandler.Form;
            }
            if (wndFile != null) {
                // Remembers the last file window that was active, and its lock state decides
                // read-only from here on.
                _lastFileEdited = wndFile;
                bReadOnly = wndFile.IsLocked;
            }
            // With no grid files open, the drawing extents are flagged for reset.
            if (wndGridFiles.Length == 0) { ResetDrawingExtents = true; }
            GridCellEventArgs gceArgs = null;
            if (wndFile != null) {
                gceArgs = wndFile.GetFocusedCell();
            }
            // When the file window has a focused cell, the map is moved to its coordinates, with
            // the row name put in place of {NAME} in the info text.
            if (gceArgs != null) {
                ShowMap(wndFile.GetFocusedCoordinates(),
                    Program.LangResx.GetString("mapo_tsInfo_point", Program.Options.LangCulture).Replace("{NAME}", gceArgs.RowName.ToString()), true);
            }
            if (_cadWindow != null && !_cadWindow.IsDisposed) {
                // The CAD query result window is kept on top only while the CAD window itself is
                // the active document.
                _cadWindow.SetQueryResultTopMost(dockPanel.ActiveDocument != null && dockPanel.ActiveDocument.DockHandler.Form.GetType() == typeof(CadWindow));
            }

            /*---------------------File Menu-------------------------*/
            this.Text = Application.CompanyName + " " + Application.ProductName;
            // The title becomes "file name - company product" when a file window is active, and
            // just the company and product name otherwise.
            if (wndFile != null) { this.Text = wndFile.Text + " - " + this.Text; }

            // Close, Save and Save As are available for a file window or for the CAD window.
            mnuFileClose.Enabled = (wndFile != null || (dockPanel.ActiveDocument != null && dockPanel.ActiveDocument.GetType() == typeof(CadWindow)));
            mnuFileCloseAll.Enabled = (wndGridFiles.Length != 0 || _projectWindow.ProjectFolder != null);
            mnuFileSave.Enabled = mnuFileClose.Enabled;
            mnuFileSaveAs.Enabled = mnuFileClose.Enabled;
            mnuFileSaveAll.Enabled = (wndGridFiles.Length != 0);
            mnuFileRename.Enabled = (wndFile != null && wndFile.Filename != null && !bReadOnly);
            mnuFileImport.Enabled = (wndFile != null && wndFile.IsInGridMode());
            mnuFileExport.Enabled = (wndFile != null && wndFile.IsInGridMode()) || (dockPanel.ActiveDocument != null && dockPanel.ActiveDocument.GetType() == typeof(CadWindow));
            // Comparing needs at least two open grid files.
            mnuFileCompare.Enabled = GetOpenedGridFiles().Length >= 2;
            // Only the modes below 2 (locked read-only) allow the read-only toggle.
            mnuFileReadonly.Enabled = wndFile != null && wndFile.GetFormatReadonlyMode() < 2;
            // KML documents cannot be printed or previewed, but page setup and print are still
            // offered for the CAD window.
            mnuFilePageSetup.Enabled = (wndFile != null && wndFile.FileType != FileType.KmlDocument) || (dockPanel.ActiveDocument != null && dockPanel.ActiveDocument.GetType() == typeof(CadWindow));
            mnuFilePrintPreview.Enabled = (wndFile != null && wndFile.FileType != FileType.KmlDocument);
            mnuFilePrint.Enabled = mnuFilePrintPreview.Enabled ||
                (dockPanel.ActiveDocument != null && dockPanel.ActiveDocument.GetType() == typeof(CadWindow));
            // When the active file belongs to the open project, Save As is relabeled as saving a
            // copy, in the main menu and in the file window's grid and HTML context menus.
            if (wndFile != null && wndFile.Filename != null && _projectWindow.ProjectFolder != null &&
                _projectWindow.ProjectFolder.IsFileInProject(wndFile.Filename, true, false)) {
                mnuFileSaveAs.Text = Program.LangResx.GetString("main_mnuFileSaveCopyAs", Program.Options.LangCulture);
                wndFile.mnuCtxtFileSaveAs.Text = Program.LangResx.GetString("main_mnuFileSaveCopyAs", Program.Options.LangCulture);
                wndFile.mnuCtxtHtmlSaveAs.Text = Program.LangResx.GetString("main_mnuFileSaveCopyAs", Program.Options.LangCulture);
            } else {
                mnuFileSaveAs.Text = Program.LangResx.GetString("main_mnuFileSaveAs", Program.Options.LangCulture);
            }
            // Without a file window, or with a locked one, all modifying edit commands are
            // disabled; Copy and Sort are disabled only when there is no file window, so a locked
            // file keeps their earlier state.
            if (wndFile == null || bReadOnly) {
                mnuFileConvert.Enabled = false;
                mnuEditCut.Enabled = false;
                if (wndFile == null) { mnuEditCopy.Enabled = false; }
                mnuEditPaste.Enabled = false;
                mnuEditPasteInsert.Enabled = false;
                mnuEditDel.Enabled = false;
                mnuEditInsertLineType.Enabled = false;
                mnuEditInsertAbove.Enabled = false;
                mnuEditInsertBelow.Enabled = false;
                mnuEditRemove.Enabled = false;
                if (wndFile == null) { mnuEditSort.Enabled = false; }
                mnuEditRedo.Enabled = false;
                mnuEditUndo.Enabled = false;
            } else {
                // bReadOnly is always false in this branch, so the read-only check mark is cleared
                // here.
                mnuFileReadonly.Checked = bReadOnly;
                // Conversion is offered for every file type except plain other text.
                mnuFileConvert.Enabled = wndFile.FileType != FileType.OtherText;
            }


            /*---------------------Edit Menu-------------------------*/
            mnuEditFind.Enabled = (wndFile != null && wndFile.FileType != FileType.KmlDocument);
            // Find stays available on locked files, while Replace needs a writable file.
            mnuEditFindFind.Enabled = (wndFile != null);
            mnuEditFindReplace.Enabled = (wndFile != null && !bReadOnly);
            // Goto is not available for HTML and KML documents.
            mnuEditGoto.Enabled = (wndFile != null && wndFile.FileType != FileType.HtmlDocument && wndFile.FileType != FileType.KmlDocument);
            mnuEditColUpdate.Enabled = (wndFile != null && wndFile.IsInGridMode() && !bReadOnly);
            mnuEditQuery.Enabled = (wndFile != null && wndFile.IsInGridMode() && !bReadOnly);
            mnuEditRemoveRowType.Enabled = (wndFile != null && wndFile.IsInGridMode() && !bReadOnly);
            // The remove-by-row-type submenu is only rebuilt when it has just been enabled.
            if (wndFile != null && wndFile.IsInGridMode() && !bReadOnly) { wndFile.UpdateMnuRemoveRowType(); }

            /*--------------------Project Menu------------------------*/
            mnuProjectAddActive.Enabled = (wndFile != null && wndFile.Filename != null);
            mnuProjectAddOpened.Enabled = (wndFile != null);

            /*--------------------Format Menu-------------------------*/
            mnuFormatAdjustAll.Enabled = (wndFile != null && wndFile.IsInGridMode());
            // Adjusting the selection needs the adjust-all conditions and at least one selected
            // cell, using the count read at the start.
            mnuFormatAdjustSel.Enabled = (mnuFormatAdjustAll.Enabled && intSelCells > 0);

            /*--------------------Window Menu-------------------------*/
            mnuWindowTabs.Enabled = (dockPanel.DocumentsCount > 0 || dockPanel.FloatWindows.Count > 0);
            mnuWindowTileVert.Enabled = mnuWindowTabs.Enabled;
            mnuWindowTileHoriz.Enabled = mnuWindowTabs.Enabled;
            mnuWindowCascade.Enabled = mnuWindowTabs.Enabled;
            // Sync scroll needs a grid file and either more than one open file or the option
            // already checked, so a checked option can still be switched off when one file is
            // left.
            mnuWindowSyncScroll.Enabled = (wndFile != null && wndFile.IsInGridMode() && (wndGridFiles.Length > 1 || mnuWindowSyncScroll.Checked));
            mnuWindowCloseAll.Enabled = mnuFileCloseAll.Enabled;

            /*--------------------Tools Menu-------------------------*/
            mnuToolsCheckFileStruct.Enabled = (wndFile != null && (wndFile.FileType == FileType.Coordinates || wndFile.FileType == FileType.Measures));

            /*---------------------Standard toolbar--------------------*/
            tsStdImport.Enabled = mnuFileImport.Enabled;
            // The standard toolbar buttons copy the menu states computed above.
            tsStdClose.Enabled = mnuFileClose.Enabled;
            tsStdSave.Enabled = mnuFileSave.Enabled;
            tsStdSaveAs.Enabled = mnuFileSaveAs.Enabled;
            tsStdSaveAll.Enabled = mnuFileSaveAll.Enabled;
            tsStdExport.Enabled = mnuFileExport.Enabled;
            tsStdCompare.Enabled = mnuFileCompare.Enabled;
            tsStdPageSetup.Enabled = mnuFilePageSetup.Enabled;
            tsStdPreview.Enabled = mnuFilePrintPreview.Enabled;
            tsStdPrint.Enabled = mnuFilePrint.Enabled;

            /*--------------------Grid toolbar------------------------*/
            tsGridFind.Enabled = mnuEditFind.Enabled;
            tsGridReplace.Enabled = mnuEditFindReplace.Enabled;
            tsGridGoto.Enabled = mnuEditGoto.Enabled;
            tsGridColUpdate.Enabled = mnuEditColUpdate.Enabled;
            tsGridQuery.Enabled = mnuEditQuery.Enabled;
            // The grid toolbar follows the same rules as the edit menu: modifying buttons are
            // disabled, Copy and the sort buttons only when there is no file window, and the
            // line-type combo is also hidden.
            if (wndFile == null || bReadOnly) {
                tsGridCut.Enabled = false;
                if (wndFile == null) { tsGridCopy.Enabled = false; }
                tsGridPaste.Enabled = false;
                tsGridPasteInsert.Enabled = false;
                tsGridDel.Enabled = false;
                tsGridLineType.Enabled = false;
                tsGridInsertAbove.Enabled = false;
                tsGridInsertBelow.Enabled = false;
                tsGridRemove.Enabled = false;
                if (wndFile == null) { tsGridSortAz.Enabled = false; tsGridSortZa.Enabled = false; }
                tsGridRedo.Enabled = false;
                tsGridUndo.Enabled = false;
                tsGridLineType.Visible = false;
            }

            /*--------------------Project toolbar------------------------*/
            tsProjAddActive.Enabled = (wndFile != null);
            tsProjAddOpened.Enabled = (wndFile != null);
            // The project window's own add buttons follow the same rule as the main project
            // toolbar.
            if (_projectWindow != null) {
                _projectWindow.tsAddActive.Enabled = (wndFile != null);
                _projectWindow.tsAddOpened.Enabled = (wndFile != null);
            }

            /*--------------------View toolbar------------------------*/
            tsViewWinTab.Enabled = mnuWindowTabs.Enabled;
            tsViewWinTileH.Enabled = mnuWindowTileHoriz.Enabled;
            tsViewWinTileV.Enabled = mnuWindowTileVert.Enabled;
            tsViewWinCascade.Enabled = mnuWindowCascade.Enabled;
            tsViewWinSyncScroll.Enabled = mnuWindowSyncScroll.Enabled;

            /*-----------------hwndFile--toolbar------------------------*/
            tsToolsCheckFile.Enabled = mnuToolsCheckFileStruct.Enabled;

            /*-----------------Grid toolbar-----------------------------*/
            if (wndFile != null && wndFile.IsInGridMode() && intSelCells > 0) {
                // Calls the grid's selection handler with null arguments to update the commands
                // that depend on the current selection; it is only done when there is a selection
                // in grid mode.
                wndFile.gridEdit1_SelectionChanged(null, null);
            }

            /*-------------------Context functions----------------------*/
            ActivateContextualFunctions();

            /*----------------------End---------------------------------*/
        }

        /// <summary>
        /// Enables Drag
        /// </summary>
        private void dockPanel_DragEnter(object sender, DragEventArgs e) {
            // The drop effect is only set when drag and drop is enabled in the settings and files
            // are dragged; otherwise it stays as it was and the drop is refused.
            if (Settings.Default.DragDrop && e.Data.GetDataPresent(DataFormats.FileDrop, false)) {
                e.Effect = DragDropEffects.All;
            }
        }

        /// <summary>
        /// open FileWindow
        /// </summary>
        private void dockPanel_DragDrop(object sender, DragEventArgs e) {
            // The setting is checked again at drop time, and each dropped file is opened in turn
            // through OpenFile.
            if (Settings.Default.DragDrop) {
                string[] aryFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string strFile in aryFiles) {
                    OpenFile(strFile);
                }
            }
        }

        /*=====================================================================
         * Test zone   :-)
         *=====================================================================*/
        private void crashToolStripMenuItem_Click(object sender, EventArgs e) {
            string str = ((FileWindow)null).WindowName;
        }

        /*=====================================================================
         * Legal Bases
         *=====================================================================*/
        private void mnuHelpLegalGeoig_Click(object sender, EventArgs e) {
            // The legal-basis handlers open web pages in the default browser, with the current
            // language id placed in the path.
            Process.Start("http://www.admin.ch/opc/" + Program.Options.LangId + "/classified-compilation/20050726/index.html");
        }

        private void mnuHelpLegalGeoiv_Click(object sender, EventArgs e) {
            // Any "en" in the language id is replaced by "de", so English users get the German
            // page for this text.
            Process.Start("http://www.admin.ch/opc/" + Program.Options.LangId.Replace("en", "de") + "/classified-compilation/20071088/index.html");
        }

        private void mnuHelpLegalGeoivDortavel_Click(object sender, EventArgs e) {
            Process.Start("http://www.admin.ch/opc/" + Program.Options.LangId.Replace("en", "de") + "/classified-compilation/20071096/index.html");
        }

        private void mnuHelpLegalVav_Click(object sender, EventArgs e) {
            Process.Start("http://www.admin.ch/opc/" + Program.Options.LangId + "/classified-compilation/19920299/index.html");
        }

        private void mnuHelpLegalTvav_Click(object sender, EventArgs e) {
            Process.Start("http://www.admin.ch/opc/" + Program.Options.LangId + "/classified-compilation/19940126/index.html");
        }

        /// <summary>
        /// The German page is the default; French and English ids, compared in lower case, choose
        /// their own page, and every other language gets the German page.
        /// </summary>
        private void mnuHelpLegalOther_Click(object sender, EventArgs e) {
            string url = "https://www.dortavel.admin.ch/de/dortavel/rechtsgrundlagen/geltende-gesetzliche-vorgaben.html";
            if (Program.Options.LangId.ToLower() == "fr") {
                url = "https://www.dortavel.admin.ch/fr/dortavel/bases-legales/bases-legales-en-vigueur.html";
            } else if (Program.Options.LangId.ToLower() == "en") {
                url = "https://www.dortavel.admin.ch/en/dortavel/legal-bases/applicable-legal-bases.html";
            }
            Process.Start(url);
        }

        /*=====================================================================
         *==================== Miscellaneous Tools ============================
         *=====================================================================*/
        private void mnuToolsItfSplit_Click(object sender, EventArgs e) {
            // The outer catch only resets the cursor, so any failure in the dialog, the split loop
            // or the result list ends the command silently.
            try {
                OpenFileDialog dlgOpen = new OpenFileDialog();
                // The start folder is the stored open/save folder, or else the active file's
                // folder; if that fails, for example with no active file, the dialog's default is
                // used.
                try {
                    if (Settings.Default.DirOpenSave != "") {
                        dlgOpen.InitialDirectory = Settings.Default.DirOpenSave;
                    } else {
                        dlgOpen.InitialDirectory = Path.GetDirectoryName(GetActiveFilename());
                    }
                } catch (Exception) { }

                dlgOpen.Title = Program.LangResx.GetString("main_msgToolsItfsplitTitle", Program.Options.LangCulture);
                dlgOpen.Filter = Program.LangResx.GetString("main_msgToolsItfsplitFilter", Program.Options.LangCulture);
                dlgOpen.RestoreDirectory = true;
                dlgOpen.ReadOnlyChecked = true;
                // Multiselect is not set here, so FileNames holds the single chosen file.
                if (dlgOpen.ShowDialog(this) == DialogResult.OK) {
                    this.Cursor = Cursors.WaitCursor;
                    // Lets the wait cursor show before the split starts.
                    Application.DoEvents();

                    /*------------Split's files and fills dictionary----------------- */
                    Dictionary<string, string[]> results = new Dictionary<string, string[]>();
                    int intSplits = 0;
                    foreach (string filename in dlgOpen.FileNames) {
                        bool bRetry;
                        do {
                            bRetry = false;
                            try {
                                // The outputs go into a "split" subfolder next to the input file,
                                // named by file, model, topic and table; the returned paths are
                                // counted so the result table can be sized.
                                string[] files = ItfMergeSplit.Split(new string[] { filename }, Path.Combine(Path.GetDirectoryName(filename), "split"), ItfMergeSplit.NamingRule.FileModelTopicTable, true);
                                // The entry is added only after Split succeeds, so a retried file
                                // is added once and a skipped file not at all.
                                results.Add(filename, files);
                                intSplits += files.Length;
                            } catch (Exception) {
                                // Abort resets the cursor and leaves without a result list, Retry
                                // runs the same file again, and Ignore skips it; the "\\n"
                                // sequences in the resource text become real line breaks.
                                switch (MessageBox.Show(Program.LangResx.GetString("main_msgToolsItfsplitError", Program.Options.LangCulture)
                                    .Replace("\\n", "\n").Replace("{FILE}", filename), mnuToolsItfSplit.Text.TrimEnd('.'),
                                    MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning)) {
                                    case DialogResult.Abort: this.Cursor = Cursors.Default; return;
                                    case DialogResult.Retry: bRetry = true; break;
                                }
                            }
                        } while (bRetry);
                    }

                    /*-----------------------Displays list------------------------- */
                    this.Cursor = Cursors.Default;
                    ListViewBox dlgList = new ListViewBox();
                    // One row per output file: the first row of each input shows the input path,
                    // the later rows leave it blank. Example: an input split into three files
                    // gives rows (input, file 1), ("", file 2), ("", file 3); an input with no
                    // outputs gets no row.
                    string[][] data = new string[intSplits][];
                    int intCount = 0;
                    foreach (string split in results.Keys) {
                        bool bFirst = true;
                        foreach (string result in results[split]) {
                            if (bFirst) {
                                data[intCount] = new string[] { split, Path.GetFileName(result) };
                                bFirst = false;
                            } else {
                                data[intCount] = new string[] { "", Path.GetFileName(result) };
                            }
                            intCount++;
                        }
                    }
                    dlgList.ShowDialog(Program.LangResx.GetString("main_msgToolsItfsplitResult", Program.Options.LangCulture), null,
                       new string[] { Program.LangResx.GetString("list_colInput", Program.Options.LangCulture), Program.LangResx.GetString("list_colOutput", Program.Options.LangCulture) }, data);
                }
            } catch (Exception) {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
