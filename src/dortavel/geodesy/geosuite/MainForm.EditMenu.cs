/*
 * Edit, help and miscellaneous menu handlers, each acting on the file window returned by
 * GetActiveFileWindow and doing nothing when none is active. Undo, redo, insert, remove and sort
 * forward to the matching toolbar handlers, so menu and toolbar run the same code. Cut and copy
 * also refresh the enabled state of both paste buttons and both paste menu items from the
 * clipboard contents. The find and replace commands share one lazily created FindBox held in
 * _findBox, which find-next and find-previous rely on. Failures in most commands end in a
 * localized warning box instead of propagating.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;

namespace dortavel.geodesy.geosuite {
	public partial class MainForm : Form {
		
		//======== Edit and Search Menu ================================================
		
		void mnuEditUndo_Click(object sender, EventArgs e) {
			// Forwards to the toolbar handler, so the menu item and the toolbar button share one
			// implementation.
			tsGridUndo_Click(sender, e);
		}
		
		void mnuEditRedo_Click(object sender, EventArgs e) {
			tsGridRedo_Click(sender, e);
		}
		
		internal void mnuEditInsertAbove_Click(object sender, EventArgs e) {
			tsGridInsertAbove_Click(sender, e);
		}

		internal void mnuEditInsertBelow_Click(object sender, EventArgs e) {
			tsGridInsertBelow_Click(sender, e);
		}

		internal void mnuEditRemove_Click(object sender, EventArgs e) {
			tsGridRemove_Click(sender, e);
		}

		internal void mnuEditSortAz_Click(object sender, EventArgs e) {
			tsGridSortAz_Click(sender, e);
		}
		
		internal void mnuEditSortZa_Click(object sender, EventArgs e) {
			tsGridSortZa_Click(sender, e);
		}

		internal void mnuEditGroupLtopMeasTypes_Click(object sender, EventArgs e) {
			FileWindow fileEditor = GetActiveFileWindow();
			if(fileEditor != null) {
				// The editor returns the path of a generated file, or null when grouping produced
				// nothing.
				string file = fileEditor.GroupLtopMeasTypes();
				if(file != null && File.Exists(file)) {
					// The new window is named after the source window plus the localized "sorted"
					// text, made unique by GetNewWindowName.
					string windowName = GetNewWindowName(fileEditor.WindowName + " - " + Program.LangResx.GetString("main_msgSorted",Program.Options.LangCulture));
					// The result opens as a temporary window with the source's template and
					// format, and its path is recorded in Program.TemporaryFiles.
					this.OpenFileAsTemp(file, fileEditor.Template, fileEditor.Format, windowName);
					Program.TemporaryFiles.Add(file);
				} else {
					// Both a null path and a path that no longer exists end here; "\\n" sequences
					// in the resource text become real line breaks.
					MessageBox.Show(this, Program.LangResx.GetString("main_msgGroupLtopMeasTypesError",Program.Options.LangCulture).Replace("\\n","\n"), mnuEditGroupLtopMeasTypes.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		internal void mnuEditCut_Click(object sender, EventArgs e) {
			FileWindow fileEditor = this.GetActiveFileWindow();
			if(fileEditor != null) {
				try {
					fileEditor.CutToClipboard();
					// Paste is enabled only when the clipboard now holds text. Insert-paste also
					// needs grid mode, and the menu items copy the toolbar state so both stay in
					// step.
					tsGridPaste.Enabled = Clipboard.ContainsText();
					tsGridPasteInsert.Enabled = fileEditor.IsInGridMode() && Clipboard.ContainsText();
					mnuEditPaste.Enabled = tsGridPaste.Enabled;
					mnuEditPasteInsert.Enabled = tsGridPasteInsert.Enabled;
				} catch(Exception) {
					MessageBox.Show(this, Program.LangResx.GetString("main_msgCutError",Program.Options.LangCulture), Program.LangResx.GetString("main_tsGridCut",Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}
		
		internal void mnuEditCopy_Click(object sender, EventArgs e) {
			FileWindow fileEditor = this.GetActiveFileWindow();
			if(fileEditor != null) {
				try {
					fileEditor.CopyToClipboard();
					// Same refresh as in cut: plain paste needs clipboard text, insert-paste also
					// needs grid mode.
					tsGridPaste.Enabled = Clipboard.ContainsText();
					tsGridPasteInsert.Enabled = fileEditor.IsInGridMode() && Clipboard.ContainsText();
					mnuEditPaste.Enabled = tsGridPaste.Enabled;
					mnuEditPasteInsert.Enabled = tsGridPasteInsert.Enabled;
				} catch(Exception) {
					MessageBox.Show(this, Program.LangResx.GetString("main_msgCopyError",Program.Options.LangCulture), Program.LangResx.GetString("main_tsGridCopy",Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}
		
		internal void mnuEditPaste_Click(object sender, EventArgs e) {
			FileWindow fileEditor = this.GetActiveFileWindow();
			if(fileEditor != null) {
				try {
					// false pastes over the current position; the insert variant passes true.
					// Neither refreshes the paste buttons.
					fileEditor.PasteFromClipboard(false);
				} catch(Exception) {
					MessageBox.Show(this, Program.LangResx.GetString("main_msgPasteError",Program.Options.LangCulture), Program.LangResx.GetString("main_tsGridPaste",Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		internal void mnuEditPasteInsert_Click(object sender, EventArgs e) {
			FileWindow fileEditor = this.GetActiveFileWindow();
			if(fileEditor != null) {
				try {
					fileEditor.PasteFromClipboard(true);
				} catch(Exception) {
					MessageBox.Show(this, Program.LangResx.GetString("main_msgPasteError",Program.Options.LangCulture), Program.LangResx.GetString("main_tsGridPaste",Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

		}

		void mnuEditDel_Click(object sender, EventArgs e) {
			FileWindow fileEditor = this.GetActiveFileWindow();
			if(fileEditor != null) {
				fileEditor.DeleteSelection();
			}
		}
		
		void mnuFormatAdjustAll_Click(object sender, EventArgs e) {
			FileWindow fileEditor = this.GetActiveFileWindow();
			if(fileEditor != null) {
				// false covers every cell; the selection handler passes true.
				fileEditor.AutoSizeCells(false);
			}
		}

		void mnuFormatAdjustSel_Click(object sender, EventArgs e) {
			FileWindow fileEditor = this.GetActiveFileWindow();
			if(fileEditor != null) {
				fileEditor.AutoSizeCells(true);
			}
		}

		//===== Help Menu ==========================================================
		
		internal void mnuHelpManual_Click(object sender, EventArgs e) {
			// Only "de" and "fr" have manuals; any other language falls back to "de".
			string lang = Program.Options.LangId.ToLower();
			if(lang != "de" && lang != "fr") {lang = "de";}
			try {
				string url = "http://files.survey-office.example/geosuite_manual_" + lang + ".pdf";
				using(System.Net.WebClient client = new System.Net.WebClient()) {
					// OpenRead only checks that the remote PDF can be reached. If it throws,
					// nothing is launched and the catch falls back to the local copy.
					using(client.OpenRead(url)) {
						System.Diagnostics.Process.Start(url);
					}
				}
			} catch {
				try {
					// The local manual is looked up in the install directory's doc folder, under
					// the same file name as the remote one.
					string file = Program.GetInstallDir() + @"doc" + System.IO.Path.DirectorySeparatorChar + "geosuite_manual_" + lang + ".pdf";
					if(System.IO.File.Exists(file)) {
						System.Diagnostics.Process.Start(file);
					} else {
						// Throwing here lets a missing local file reach the same error message as
						// a failed launch.
						throw new Exception();
					}
				} catch(Exception) {
					MessageBox.Show(this, Program.LangResx.GetString("main_msgManualNotFound",Program.Options.LangCulture).Replace("\\n","\n"), mnuHelpManual.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		
		void mnuHelpWebsite_Click(object sender, EventArgs e) {
			System.Diagnostics.Process.Start("http://www.survey-office.example/");
		}
		
		void mnuHelpGeosoft_Click(object sender, EventArgs e) {
			System.Diagnostics.Process.Start("http://www.survey-office.example/geosoftware");
		}

		void mnuHelpOnline_Click(object sender, EventArgs e) {
			System.Diagnostics.Process.Start("http://www.survey-office.example/online");
		}

		internal void mnuHelpSupport_Click(object sender, EventArgs e) {
			string version = "";
			string os = "";
			try {
				// Any failure in gathering details is swallowed, so the support form still opens
				// with whatever version and os text was built so far.
				version = Program.GetBuildVersion();
				// Pointer size gives the bitness of the running process, 4 bytes for x86 and 8 for
				// x64; any other size adds no suffix.
				if(System.IntPtr.Size == 4) {
					version += " (x86)";
				} else if(System.IntPtr.Size == 8) {
					version += " (x64)";
				}
				// Major 5 maps to XP, 6.0 to 6.3 to Vista through 8.1, and 10 to Windows 10. Other
				// versions leave os empty.
				int opsys = System.Environment.OSVersion.Version.Major;
				switch(opsys) {
					case 5:
						os = "WindowsXP";
						break;
					case 6:
						switch(System.Environment.OSVersion.Version.Minor) {
						case 0:
							os = "WindowsVista";
							break;
						case 1:
							os = "Windows7";
							break;
						case 2:
							os = "Windows8";
							break;
						case 3:
							os = "Windows81";
							break;
						}
						break;
					case 10:
						os = "Windows10";
						break;
				}
				// The suffix reflects the operating system's bitness, not the process's. For
				// example, version 6.1 on a 64-bit system gives "Windows7_x64", and XP gets no
				// suffix.
				if(System.Environment.OSVersion.Version.Major > 5) {
					if(System.Environment.Is64BitOperatingSystem) {
						os += "_x64";
					} else {
						os += "_x86";
					}
				}
			} catch(Exception) {}
			// Language, version and OS are put into the query string as plain text, and the page
			// opens in the default browser.
			System.Diagnostics.Process.Start("https://www.survey-office.example/" + Program.Options.LangId + "/online/calculation-services/gsw_supportform.html?lang=" + Program.Options.LangId + "&version=" + version + "&os=" + os + "&key=");
		}
		
		//Othes ==============================================================
		
		void mnuFileConvertDos_Click(object sender, EventArgs e) {
			FileWindow file = GetActiveFileWindow();
			if(file != null) {
				// The three conversions differ only in the terminator passed: "\r\n", "\n" or
				// "\r".
				file.SetLineTerminator("\r\n");
			}
		}
		
		void mnuFileConvertUnix_Click(object sender, EventArgs e) {
			FileWindow file = GetActiveFileWindow();
			if(file != null) {
				file.SetLineTerminator("\n");
			}
		}

		void mnuFileConvertMac_Click(object sender, EventArgs e) {
			FileWindow file = GetActiveFileWindow();
			if(file != null) {
				file.SetLineTerminator("\r");
			}
		}
		
		void mnuFileRename_Click(object sender, EventArgs e) {
			RenameFile();
		}
		
		internal void mnuEditFindFind_Click(object sender, EventArgs e) {
			// The find box is created once and reused; it is shown modeless and owned by this form
			// when hidden.
			if(_findBox == null) {
				_findBox = new FindBox(this);
			}
			if(!_findBox.Visible) {
				_findBox.Show(this);
			}
			// Mode 0 here and mode 1 in the replace handler switch the same box between its two
			// layouts.
			_findBox.SetMode(0);
		}
		
		internal void mnuEditFindReplace_Click(object sender, EventArgs e) {
			if(_findBox == null) {
				_findBox = new FindBox(this);
			}
			if(!_findBox.Visible) {
				_findBox.Show(this);
			}
			_findBox.SetMode(1);
		}

		internal void mnuEditFindNext_Click(object sender, EventArgs e) {
			// Until find or replace has opened the box there is no search state, so next and
			// previous do nothing.
			if(_findBox != null) {
				_findBox.FindNext(true);
			}
		}

		internal void mnuEditFindPrevious_Click(object sender, EventArgs e) {
			if(_findBox != null) {
				_findBox.FindPrevious(true);
			}
		}
		
		//column formulas
		internal void mnuEditColUpdate_Click(object sender, EventArgs e) {
			if(GetActiveFileWindow() != null) {
				// A new column-update window is created on each click, but only while a file
				// window is active.
				ColUpdateWindow colWindow = new ColUpdateWindow(this);
				colWindow.Show(this);
			}
		}
		
		void mnuEditGenerateGrid_Click(object sender, EventArgs e) {
			GridPointsWindow gpWindow = new GridPointsWindow();
			if(gpWindow.ShowDialog(this) == DialogResult.OK) {
				try {
					FileWindow fileEditor = this.GetActiveFileWindow();
					if(fileEditor != null) {
						// Grid parameters come straight from the dialog. Any exception during
						// generation is swallowed without a message.
						fileEditor.GenerateRegulareSamplePoints(gpWindow.GetExtents(), gpWindow.GetCellSize(), gpWindow.GetAutoNum(), gpWindow.GetNumPrefix(), gpWindow.GetNumStartAt());
					}
				} catch (Exception) {}
			}
		}
		
		internal void mnuEditGoto_Click(object sender, EventArgs e) {
			try {
				InputBox inputBox = new InputBox();
				if(inputBox.ShowDialog(Program.LangResx.GetString("inpu_lblInput_goto",Program.Options.LangCulture), Program.LangResx.GetString("main_tsGridGoto",Program.Options.LangCulture), "", false, false) == DialogResult.OK) {
					FileWindow fileEditor = this.GetActiveFileWindow();
					// Spaces, semicolons and commas all become '/', so "12 3" turns into "12/3"
					// and calls GoTo(12, 3).
					string row = inputBox.InputText.Trim().Replace(' ', '/').Replace(';', '/').Replace(',', '/');
					if(row.IndexOf('/') > -1) {
						string[] rowcol = row.Split('/');
						fileEditor.GoTo(int.Parse(rowcol[0]), int.Parse(rowcol[1]));
					} else {
						// A single number such as "12" selects row 12 at column 1.
						fileEditor.GoTo(int.Parse(row), 1);
					}
				}
			} catch (Exception) {
				// Any exception in this method, including a failed integer parse, shows this
				// warning.
				MessageBox.Show(this, Program.LangResx.GetString("inpu_msgGotoError",Program.Options.LangCulture).Replace("\\n","\n"), Program.LangResx.GetString("main_tsGridGoto",Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
