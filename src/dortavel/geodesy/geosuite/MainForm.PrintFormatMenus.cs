/*
 * File printing, page setup, font and LTOP conversion handlers. Printing and page setup choose
 * their action by the exact type of the docked active document, so file editors and the CAD window
 * are handled differently. Changing a font updates the shared file-editor settings and then
 * reloads each open file without unsaved changes. Files with unsaved changes are only counted, and
 * the user is told they still need reloading.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace dortavel.geodesy.geosuite {
	
	public partial class MainForm : Form {

		void mnuFilePrint_Click(object sender, EventArgs e) {
			// The exact type test does not match subclasses; with no active document nothing is printed.
			if(dockPanel.ActiveDocument == null) {
				return;
			}
			if(dockPanel.ActiveDocument.GetType() == typeof(FileWindow)) {
				FileWindow fileEditor = GetActiveFileWindow();
				if(fileEditor != null) {
					// File windows print through their own printing; CAD windows print to PDF with
					// null and true as arguments.
					fileEditor.PrintFile();
				}
			} else if(dockPanel.ActiveDocument.GetType() == typeof(CadWindow)) {
				CadWindow cadWindow = (CadWindow) dockPanel.ActiveDocument.DockHandler.Form;
				if(cadWindow != null) {
					cadWindow.PrintToPdf(null, true);
				}
			}
		}

		void mnuFilePrintPreview_Click(object sender, EventArgs e) {
			// Print preview exists only for file windows; other documents are ignored.
			FileWindow fileEditor = GetActiveFileWindow();
			if(fileEditor != null) {
				fileEditor.PrintPreview();
			}
		}
		
		internal void mnuFilePrintSetup_Click(object sender, EventArgs e) {
			FileWindow fileEditor = GetActiveFileWindow();
			if(fileEditor != null) {
				// HTML and KML documents use the web browser's own page setup; all other file
				// types edit the shared _pageSettings.
				if(fileEditor.FileType != dortavel.geodesy.fileeditor.FileType.HtmlDocument && fileEditor.FileType != dortavel.geodesy.fileeditor.FileType.KmlDocument) {
					try {
						PageSetupDialogEx psdEx = new PageSetupDialogEx();
						// _pageSettings is passed by reference, so the dialog's changes apply to
						// the form's stored page settings.
						psdEx.ShowDialog(ref _pageSettings);
					} catch (Exception ex) {
						// The {COMMAND} placeholder is replaced with the localized dialog name,
						// and the exception text is appended after a line break.
						MessageBox.Show(Program.LangResx.GetString("file_msgExecuteMethodError",Program.Options.LangCulture).Replace("{COMMAND}",Program.LangResx.GetString("page_PageSetupDialogEx",Program.Options.LangCulture)) + ":\n" + ex.Message, Program.LangResx.GetString("warn_msgError",Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				} else {
					fileEditor.ShowWebBrowserPageSetupDialog();
				}
			} else if(dockPanel.ActiveDocument != null && dockPanel.ActiveDocument.GetType() == typeof(CadWindow)) {
				CadWindow cadWindow = (CadWindow) dockPanel.ActiveDocument.DockHandler.Form;
				if(cadWindow != null) {
					cadWindow.ShowPageSetup();
				}
			} else {
				// With neither a file window nor a CAD window active, the page setup menu item is
				// disabled.
				mnuFilePageSetup.Enabled = false;
			}
		}

		internal void mnuFormatFontMain_Click(object sender, EventArgs e) {
			FontDialog fontDialog = new FontDialog();
			fontDialog.Font = dortavel.geodesy.fileeditor.Properties.Settings.Default.FormatFontMain;
			fontDialog.FontMustExist = true;
			if(fontDialog.ShowDialog() == DialogResult.OK) {
				try {
					// Nothing is saved or reloaded when the same font is chosen again.
					if(!dortavel.geodesy.fileeditor.Properties.Settings.Default.FormatFontMain.Equals(fontDialog.Font)) {
						dortavel.geodesy.fileeditor.Properties.Settings.Default.FormatFontMain = fontDialog.Font;
						// The small font keeps the family and style but is 2 points smaller, so a
						// 10 pt main font gives an 8 pt small font.
						dortavel.geodesy.fileeditor.Properties.Settings.Default.FormatFontSmall = new System.Drawing.Font(fontDialog.Font.FontFamily, fontDialog.Font.Size - 2, fontDialog.Font.Style);
						int fileCounter = 0;
						FileWindow[] fileEditors = GetOpenedFiles();
						if(fileEditors != null) {
							foreach(FileWindow fileEditor in fileEditors) {
								// Only files without unsaved changes reload. The rest are counted
								// so one message can cover them all.
								if(!fileEditor.UnsavedChanges()) {
									fileEditor.ReloadFile();
								} else {
									fileCounter++;
								}
							}
						}
						if(fileCounter > 0) {
							MessageBox.Show(this, Program.LangResx.GetString("main_msgEditFontChangeReload",Program.Options.LangCulture).Replace("\\n","\n"), Program.LangResx.GetString("main_msgEditFontChange",Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
				} catch (Exception) {}
			}
		}
		
		internal void mnuFormatFontHeaders_Click(object sender, EventArgs e) {
			FontDialog fontDialog = new FontDialog();
			fontDialog.Font = dortavel.geodesy.fileeditor.Properties.Settings.Default.FormatFontColHeader;
			fontDialog.FontMustExist = true;
			if(fontDialog.ShowDialog() == DialogResult.OK) {
				try {
					if(!dortavel.geodesy.fileeditor.Properties.Settings.Default.FormatFontColHeader.Equals(fontDialog.Font)) {
						// Only the column header font changes here; unlike the main font, no
						// second font is derived.
						dortavel.geodesy.fileeditor.Properties.Settings.Default.FormatFontColHeader = fontDialog.Font;
						int fileCounter = 0;
						FileWindow[] fileEditors = GetOpenedFiles();
						if(fileEditors != null) {
							foreach(FileWindow fileEditor in fileEditors) {
								if(!fileEditor.UnsavedChanges()) {
									fileEditor.ReloadFile();
								} else {
									fileCounter++;
								}
							}
						}
						if(fileCounter > 0) {
							MessageBox.Show(this, Program.LangResx.GetString("main_msgEditFontChangeReload",Program.Options.LangCulture).Replace("\\n","\n"), Program.LangResx.GetString("main_msgEditFontChange",Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
				} catch (Exception) {}
			}
		}
		
		void mnuFileConvertLtopMes_Click(object sender, EventArgs e) {
			// Every LTOP conversion passes null and differs only in the format code string.
			ConvertLtopFile(null, "LTOP_ME");
		}
		
		void mnuFileConvertLtopKoo_Click(object sender, EventArgs e) {
			ConvertLtopFile(null, "LTOP_KOO");
		}
		
		void mnuFileConvertLtopEl_Click(object sender, EventArgs e) {
			ConvertLtopFile(null, "LTOP_EL");
		}
		
		void mnuFileConvertLtopEm_Click(object sender, EventArgs e) {
			ConvertLtopFile(null, "LTOP_EM");
		}
		
		void mnuFileConvertLtopEd_Click(object sender, EventArgs e) {
			ConvertLtopFile(null, "LTOP_ED");
		}
		
		void mnuFileConvertLtopEn_Click(object sender, EventArgs e) {
			ConvertLtopFile(null, "LTOP_EN");
		}
	}
}
