/*
 * Lets the user pick files and the input and output frames for planimetry and heights, checks the
 * choice and hands a ReframeSettings to the transformer. Each planimetric frame is shown as a pair
 * of combos, frame and format, linked by the FrameOf and FormatOf tables: FillFormats fills the
 * format combo and keeps the matching frames in its Tag, and GetFrame and SetFrame convert between
 * that pair and one enum value. SetFiles must run before SetMetadata, because SetFiles clears the
 * metadata and metadata entries are matched to list rows by index. On load, settings come from the
 * transformer, the stored file or the defaults, and the first checked file's metadata may override
 * the input frames. OK validates the input, stores the settings in the transformer and on disk,
 * and favourites are named settings saved on closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using dortavel.geodesy.geosuite.transformer.reframe.Properties;

namespace dortavel.geodesy.geosuite.transformer.reframe
{
	/// <summary>
	/// REFRAME dialog: the files to transform, the input and output frames of planimetry and heights, favourites.
	/// </summary>
	public partial class MainForm : Form
	{
		#region Data

		/// <summary>
		/// Always non-null after construction; it holds the current settings and the favourites.
		/// </summary>
		internal ReframeTransformer _transformer;
		/// <summary>
		/// In batch mode the file list is hidden and every file-related check in CheckFormInputs is
		/// skipped.
		/// </summary>
		private bool _batchMode;
		/// <summary>
		/// Parallel to lvFiles.Items by index; SetFiles resets it to null, so stale metadata never
		/// lines up with new rows.
		/// </summary>
		private LtopMetadata[] _metadata;
		/// <summary>
		/// Read only in MainForm_Load, where it lets the first checked file's metadata preset the
		/// input frames.
		/// </summary>
		private bool _defaultSettingsFromMetadata;
		/// <summary>
		/// AddFavorite runs the same frame checks as Execution but skips the checked-files check
		/// and the metadata comparisons.
		/// </summary>
		private enum CheckFormInputsType { Execution, AddFavorite }

		/// <summary>
		/// Frame (index in the frame combos) and format (index of the main_cboInPlaFormat keys) of each
		/// ReframeSettings.PlanimetricFrame member; frame 4 is the automatic detection, which has no format.
		/// </summary>
		private static readonly int[] FrameOf = { 0, 1, 0, 2, 2, 2, 2, 2, 2, 2, 3, 3, 4 };
		/// <summary>
		/// Both tables need one entry per PlanimetricFrame member, 13 in all. For example, LV03_C
		/// (2) has frame 0 and format 1, so it is the second format under the first frame, after
		/// LV03_M.
		/// </summary>
		private static readonly int[] FormatOf = { 0, 2, 1, 3, 4, 5, 6, 7, 8, 9, 5, 6, -1 };

		#endregion

		#region Construction

		/// <summary>
		/// A null transformer is replaced by a new one. LangId is static, so the language choice is
		/// shared with the other windows that read it.
		/// </summary>
		internal MainForm(ReframeTransformer transformer, string langId, bool batchMode)
		{
			InitializeComponent();
			_transformer = transformer ?? new ReframeTransformer();
			MainForm.LangId = langId;
			_batchMode = batchMode;
		}

		/// <summary>
		/// Informs the GUI about the files to transform and checks the preselected ones.
		/// </summary>
		internal void SetFiles(string[] files, string[] preselectedFiles)
		{
			// Rows are keyed by their full path (item.Name), so the preselection lookup below and
			// GetSelectedFiles both work on paths.
			lvFiles.Items.Clear();
			_metadata = null;
			if (files == null) return;
			foreach (string f in files)
			{
				ListViewItem item = new ListViewItem();
				item.Name = f;
				if (File.Exists(f))
				{
					item.Text = Path.GetFileName(f);
					// Columns are the format (left empty for SetMetadata), the size and the
					// folder. The size is rounded up by always adding one: 2048 bytes gives 3 KB,
					// and an empty file gives 1 KB.
					item.SubItems.AddRange(new string[] { "", (new FileInfo(f).Length / 1024 + 1).ToString("#,##0") + " KB", Path.GetDirectoryName(f) });
				}
				else
				{
					item.Text = f;
					// Paths that do not exist on disk keep their full text and get a "not saved"
					// note in the folder column.
					item.SubItems.AddRange(new string[] { "", "", MainForm.LangResx.GetString("main_lvFiles_notSaved", LangCulture) });
				}
				lvFiles.Items.Add(item);
			}
			if (preselectedFiles != null)
			{
				foreach (string f in preselectedFiles)
				{
					// The string indexer finds the row by key; preselected paths that are not in
					// the list return null and are ignored.
					ListViewItem item = lvFiles.Items[f];
					if (item != null) item.Checked = true;
				}
			}
		}

		/// <summary>
		/// Informs the GUI about the LTOP metadata of the files (same order as the files); the input frames
		/// are taken from the first checked file when defaultSettingsFromMetadata is set.
		/// </summary>
		internal void SetMetadata(LtopMetadata[] metadata, bool defaultSettingsFromMetadata)
		{
			_metadata = metadata;
			_defaultSettingsFromMetadata = defaultSettingsFromMetadata;
			// Only as many rows as both arrays cover are labelled; surplus entries on either side
			// are left alone.
			for (int i = 0; metadata != null && i < metadata.Length && i < lvFiles.Items.Count; i++)
			{
				lvFiles.Items[i].SubItems[1].Text = metadata[i].FormatName;
			}
		}

		/// <summary>
		/// Opens the interactive calculation of single points.
		/// </summary>
		internal static void InteractiveCalculation(string langId)
		{
			new InteractiveWindow(langId).Show();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sets the texts of a window from the language resource: prefix + control name, combo items by index,
		/// list columns by Tag.
		/// </summary>
		internal static void UpdateUI(Control ctrl, string prefix)
		{
			// A missing resource returns null and leaves the current text. TextBox contents are
			// never overwritten, so what the user typed is kept.
			string s = LangResx.GetString(prefix + ctrl.Name, LangCulture);
			if (s != null && !(ctrl is TextBox)) ctrl.Text = s;
			if (ctrl is ComboBox)
			{
				for (int i = 0; i < ((ComboBox)ctrl).Items.Count; i++)
				{
					// Combo items use the key name plus the item index, e.g. main_cboInAltFrame2
					// for the third entry.
					s = LangResx.GetString(prefix + ctrl.Name + i.ToString(), LangCulture);
					if (s != null) ((ComboBox)ctrl).Items[i] = s;
				}
			}
			else if (ctrl is ToolStrip)
			{
				foreach (ToolStripItem item in ((ToolStrip)ctrl).Items)
				{
					s = LangResx.GetString(prefix + item.Name, LangCulture);
					if (s == null) continue;
					// Combo boxes in a tool strip keep their contents. The tooltip repeats the
					// text without the '&' mnemonic marker.
					if (!(item is ToolStripComboBox)) item.Text = s;
					item.ToolTipText = s.Replace("&", "");
				}
			}
			else if (ctrl is ListView)
			{
				foreach (ColumnHeader col in ((ListView)ctrl).Columns)
				{
					// List columns are looked up by their Tag, not by their Name.
					s = LangResx.GetString(prefix + col.Tag, LangCulture);
					if (s != null) col.Text = s;
				}
			}
			// A context menu is itself a ToolStrip, so the recursive call goes through the
			// ToolStrip branch for its items.
			if (ctrl.ContextMenuStrip != null) UpdateUI(ctrl.ContextMenuStrip, prefix);
			foreach (Control c in ctrl.Controls) UpdateUI(c, prefix);
		}

		/// <summary>
		/// Lists the formats of the frame chosen in cboFrame; the frames they stand for go in cboFormat.Tag.
		/// </summary>
		internal static void FillFormats(ComboBox cboFrame, ComboBox cboFormat)
		{
			List<ReframeSettings.PlanimetricFrame> frames = new List<ReframeSettings.PlanimetricFrame>();
			cboFormat.Items.Clear();
			for (int i = 0; i < FrameOf.Length; i++)
			{
				// The frames are scanned in enum order, so the format list follows that order.
				// Frame 0 gives LV03_M then LV03_C; frame 4 (AutoDetect) gives an empty list
				// because its format is -1.
				if (FrameOf[i] == cboFrame.SelectedIndex && FormatOf[i] > -1)
				{
					frames.Add((ReframeSettings.PlanimetricFrame)i);
					cboFormat.Items.Add(LangResx.GetString("main_" + cboFormat.Name + FormatOf[i].ToString(), LangCulture));
				}
			}
			cboFormat.Tag = frames;
			// With one format or none the combo is disabled. With none, SelectedIndex stays -1,
			// which GetFrame does not read because frame 4 returns AutoDetect first.
			cboFormat.Enabled = frames.Count > 1;
			if (frames.Count > 0) cboFormat.SelectedIndex = 0;
		}

		/// <summary>
		/// The planimetric frame chosen in a pair of frame and format combos.
		/// </summary>
		internal static ReframeSettings.PlanimetricFrame GetFrame(ComboBox cboFrame, ComboBox cboFormat)
		{
			// The automatic-detection frame has no format list, so it is returned before the Tag
			// lookup. Any other frame needs FillFormats to have run and a format to be selected.
			if (cboFrame.SelectedIndex == FrameOf[(int)ReframeSettings.PlanimetricFrame.AutoDetect]) return ReframeSettings.PlanimetricFrame.AutoDetect;
			return ((List<ReframeSettings.PlanimetricFrame>)cboFormat.Tag)[cboFormat.SelectedIndex];
		}

		/// <summary>
		/// Shows a planimetric frame in a pair of frame and format combos (the frame combo fills the formats).
		/// </summary>
		internal static void SetFrame(ComboBox cboFrame, ComboBox cboFormat, ReframeSettings.PlanimetricFrame frame)
		{
			// A frame whose combo index is past the end of this frame combo leaves both combos
			// unchanged.
			if (FrameOf[(int)frame] >= cboFrame.Items.Count) return;
			// Changing the index raises SelectedIndexChanged, which refills the format combo and
			// its Tag before the lookup below. If the index does not change, the earlier Tag still
			// matches.
			cboFrame.SelectedIndex = FrameOf[(int)frame];
			if (cboFormat.Tag != null && ((List<ReframeSettings.PlanimetricFrame>)cboFormat.Tag).Contains(frame))
			{
				cboFormat.SelectedIndex = ((List<ReframeSettings.PlanimetricFrame>)cboFormat.Tag).IndexOf(frame);
			}
		}

		/// <summary>
		/// Uses the check boxes, not the row selection.
		/// </summary>
		internal string[] GetSelectedFiles()
		{
			List<string> files = new List<string>();
			foreach (ListViewItem item in lvFiles.CheckedItems)
			{
				files.Add(item.Name);
			}
			// Returns an empty array when nothing is checked.
			return files.ToArray();
		}

		private void UpdateFavoritesList()
		{
			tsFavList.Items.Clear();
			Favorite[] favs = _transformer.GetFavorites();
			if (favs != null)
			{
				foreach (Favorite f in favs)
				{
					tsFavList.Items.Add(f.Name);
				}
			}
		}

		/// <summary>
		/// An unchecked transform box copies the input frame to the output, so TransformPlanimetry
		/// or TransformAltimetry is false. The altimetric combo order must match the
		/// AltimetricFrame enum, because indices are cast directly.
		/// </summary>
		private ReframeSettings GetSettingsFromGui()
		{
			ReframeSettings settings = new ReframeSettings();
			settings.InputPlaFrame = GetFrame(cboInPlaFrame, cboInPlaFormat);
			settings.OutputPlaFrame = chkPla.Checked ? GetFrame(cboOutPlaFrame, cboOutPlaFormat) : settings.InputPlaFrame;
			settings.InputAltFrame = (ReframeSettings.AltimetricFrame)cboInAltFrame.SelectedIndex;
			settings.OutputAltFrame = chkAlt.Checked ? (ReframeSettings.AltimetricFrame)cboOutAltFrame.SelectedIndex : settings.InputAltFrame;
			settings.GenerateDifferencesFile = chkDiff.Checked;
			return settings;
		}

		private void SetSettingsToGui(ReframeSettings settings)
		{
			if (settings == null) return;
			SetFrame(cboInPlaFrame, cboInPlaFormat, settings.InputPlaFrame);
			SetFrame(cboOutPlaFrame, cboOutPlaFormat, settings.OutputPlaFrame);
			// The checkbox is derived from the frames: it is checked only when the input and
			// output frames differ.
			chkPla.Checked = settings.TransformPlanimetry;
			// The planimetric frames are set first because a geocentric format forces the height
			// combo to ellipsoidal. The stored height frames are then applied afterwards and win.
			if ((int)settings.InputAltFrame < cboInAltFrame.Items.Count) cboInAltFrame.SelectedIndex = (int)settings.InputAltFrame;
			if ((int)settings.OutputAltFrame < cboOutAltFrame.Items.Count) cboOutAltFrame.SelectedIndex = (int)settings.OutputAltFrame;
			chkAlt.Checked = settings.TransformAltimetry;
			chkDiff.Checked = settings.GenerateDifferencesFile;
			// Setting Checked raises no event when the value is unchanged, so the enabled states
			// are refreshed explicitly.
			chkPla_CheckedChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Frames of an LTOP file from its metadata (format PK/PE/3D/ED/EM/EL/EN, coordinate and height codes).
		/// </summary>
		private static bool GetFramesFromMetadata(LtopMetadata metadata, out ReframeSettings.PlanimetricFrame pla, out ReframeSettings.AltimetricFrame alt)
		{
			// PositionCode "84" picks the WGS84 variant of the 3D and ED formats. For example,
			// "ED" with "84" gives WGS84_D, and otherwise ETRF93_D.
			bool wgs = metadata.PositionCode == "84";
			pla = ReframeSettings.PlanimetricFrame.AutoDetect;
			switch (metadata.FormatName)
			{
				case "PK":
				case "PE":
					switch (metadata.PositionCode)
					{
						case "LV": pla = ReframeSettings.PlanimetricFrame.LV95; break;
						case "MI": pla = ReframeSettings.PlanimetricFrame.LV03_M; break;
						case "ZI": pla = ReframeSettings.PlanimetricFrame.LV03_C; break;
						case "TM31": pla = ReframeSettings.PlanimetricFrame.UTM31; break;
						case "TM32": pla = ReframeSettings.PlanimetricFrame.UTM32; break;
					}
					// PK or PE with an unlisted position code stays AutoDetect.
					break;
				case "3D": pla = wgs ? ReframeSettings.PlanimetricFrame.WGS84 : ReframeSettings.PlanimetricFrame.ETRF93; break;
				case "ED": pla = wgs ? ReframeSettings.PlanimetricFrame.WGS84_D : ReframeSettings.PlanimetricFrame.ETRF93_D; break;
				case "EM": pla = ReframeSettings.PlanimetricFrame.ETRF93_DM; break;
				case "EL": pla = ReframeSettings.PlanimetricFrame.ETRF93_DMS; break;
				case "EN": pla = ReframeSettings.PlanimetricFrame.ETRF93_G; break;
			}
			// PK files hold heights above the sea (SourceAlt LN02/LN95/LN98), all others ellipsoidal heights
			alt = metadata.FormatName != "PK" ? ReframeSettings.AltimetricFrame.Ellipsoidal :
				metadata.HeightCode == "LN95" ? ReframeSettings.AltimetricFrame.LHN95 :
				metadata.HeightCode == "LN98" ? ReframeSettings.AltimetricFrame.LHN95_Prov_CHgeo98 : ReframeSettings.AltimetricFrame.LN02;
			// Any format name, even one not matched above, counts as usable metadata; an unmatched
			// name yields AutoDetect with ellipsoidal heights.
			return metadata.FormatName != null;
		}

		/// <summary>
		/// Index of the first checked file that has metadata, -1 if none.
		/// </summary>
		private int GetFirstCheckedMetadata()
		{
			foreach (int i in lvFiles.CheckedIndices)
			{
				// Rows beyond the metadata array, and entries without a format name, are skipped.
				if (_metadata != null && i < _metadata.Length && _metadata[i].FormatName != null) return i;
			}
			return -1;
		}

		private bool CheckFormInputs(CheckFormInputsType checkType)
		{
			string error = null;
			ReframeSettings s = GetSettingsFromGui();
			// The conditions are tested in order and only the first match is reported.
			if (!chkPla.Checked && !chkAlt.Checked)
				error = "main_msgInputNothing";
			else if ((chkPla.Checked && !s.TransformPlanimetry) || (chkAlt.Checked && !s.TransformAltimetry))
				error = "main_msgInputPlaError";
			else if (!chkPla.Checked && s.InputPlaFrame == ReframeSettings.PlanimetricFrame.AutoDetect)
				error = "main_msgInputPlaInvalid";
			else if (chkAlt.Checked && ((s.InputPlaFrame >= ReframeSettings.PlanimetricFrame.UTM31 && s.InputPlaFrame != ReframeSettings.PlanimetricFrame.AutoDetect && s.InputAltFrame != ReframeSettings.AltimetricFrame.Ellipsoidal) ||
				(s.OutputPlaFrame >= ReframeSettings.PlanimetricFrame.UTM31 && s.OutputAltFrame != ReframeSettings.AltimetricFrame.Ellipsoidal)))
				error = "main_msgInputAltError";
			else if (!chkAlt.Checked && chkPla.Checked && (IsGeocentric(s.InputPlaFrame) != IsGeocentric(s.OutputPlaFrame)))
				error = "main_msgInputAltGeocentricError";
			else if (checkType == CheckFormInputsType.Execution && !_batchMode && lvFiles.CheckedItems.Count == 0)
				error = "main_msgInputFilesError";
			// Resource texts hold a literal backslash-n, which is turned into a real line break
			// here.
			if (error != null)
			{
				MessageBox.Show(this, LangResx.GetString(error, LangCulture).Replace("\\n", "\n"), LangResx.GetString("main_msgInputError", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			if (checkType == CheckFormInputsType.Execution && !_batchMode)
			{
				int first = GetFirstCheckedMetadata();
				ReframeSettings.PlanimetricFrame pla, pla2;
				ReframeSettings.AltimetricFrame alt, alt2;
				// Every checked file with usable metadata must map to the same frames as the first
				// one; otherwise the run is refused.
				if (first > -1 && GetFramesFromMetadata(_metadata[first], out pla, out alt))
				{
					foreach (int i in lvFiles.CheckedIndices)
					{
						if (i < _metadata.Length && GetFramesFromMetadata(_metadata[i], out pla2, out alt2) && (pla2 != pla || alt2 != alt))
						{
							MessageBox.Show(this, LangResx.GetString("main_msgInputMultipleFiles", LangCulture).Replace("\\n", "\n"), LangResx.GetString("main_msgInputError", LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							return false;
						}
					}
					// AutoDetect on either side never counts as a planimetric mismatch, and
					// heights are compared only when they are transformed. The question defaults
					// to No, which cancels.
					if ((pla != ReframeSettings.PlanimetricFrame.AutoDetect && pla != s.InputPlaFrame && s.InputPlaFrame != ReframeSettings.PlanimetricFrame.AutoDetect) || (chkAlt.Checked && alt != s.InputAltFrame))
					{
						if (MessageBox.Show(this, LangResx.GetString("main_msgInputMetadataDifferent", LangCulture).Replace("\\n", "\n").Replace("{FILE}", lvFiles.Items[first].Text), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
						{
							return false;
						}
					}
				}
				// Evaluated as (input at or past WGS84 and not AutoDetect) or (output at or past
				// WGS84). The message is only informational and does not block the run.
				if (!chkAlt.Checked && (s.InputPlaFrame >= ReframeSettings.PlanimetricFrame.WGS84 && s.InputPlaFrame != ReframeSettings.PlanimetricFrame.AutoDetect || s.OutputPlaFrame >= ReframeSettings.PlanimetricFrame.WGS84))
				{
					MessageBox.Show(this, LangResx.GetString("main_msgWgsAltimetryMissing", LangCulture).Replace("\\n", "\n"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			return true;
		}

		private static bool IsGeocentric(ReframeSettings.PlanimetricFrame frame)
		{
			// Only the 3D Cartesian formats count; their ellipsoidal heights are forced in
			// cboPlaFormat_SelectedIndexChanged.
			return frame == ReframeSettings.PlanimetricFrame.ETRF93 || frame == ReframeSettings.PlanimetricFrame.WGS84;
		}

		#endregion

		#region Events

		private void MainForm_Load(object sender, EventArgs e)
		{
			// Texts are translated first, so the settings applied below show translated format
			// names.
			UpdateUI(this, "main_");
			if (!_batchMode)
			{
				btnOk.Text = tsPlay.ToolTipText;
			}
			else
			{
				grpCalc.Top = grpFiles.Top;
				// In batch mode the calculation group moves up and takes over the hidden file
				// group's height plus the 6-pixel gap.
				grpCalc.Height += grpFiles.Height + 6;
				grpFiles.Visible = false;
			}
			UpdateFavoritesList();
			ReframeSettings settings = _transformer.TransformerSettings as ReframeSettings;
			if (settings == null)
			{
				// The "ReframeSettings" key is the same one btnOk_Click writes.
				settings = Serialization.GetSettingFromFile<ReframeSettings>("ReframeSettings") ?? new ReframeSettings();
			}
			SetSettingsToGui(settings);
			ReframeSettings.PlanimetricFrame pla;
			ReframeSettings.AltimetricFrame alt;
			int first = GetFirstCheckedMetadata();
			if (_defaultSettingsFromMetadata && first > -1 && GetFramesFromMetadata(_metadata[first], out pla, out alt))
			{
				if (pla != ReframeSettings.PlanimetricFrame.AutoDetect) SetFrame(cboInPlaFrame, cboInPlaFormat, pla);
				// The metadata height frame is applied unchecked; a detected AutoDetect
				// planimetric frame keeps the frame already shown.
				cboInAltFrame.SelectedIndex = (int)alt;
			}
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			Settings.Default.Language = MainForm.LangId;
			Settings.Default.Save();
			try
			{
				// A failed save of the favourites is ignored, so the form still closes.
				Serialization.SetSettingToFile<Hashtable>("Favorites", _transformer.Favorites);
			}
			catch (Exception)
			{
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (CheckFormInputs(CheckFormInputsType.Execution))
			{
				// The transformer receives the settings before the write to disk, so a failed
				// write does not affect the run.
				_transformer.TransformerSettings = GetSettingsFromGui();
				try
				{
					Serialization.SetSettingToFile<ReframeSettings>("ReframeSettings", (ReframeSettings)_transformer.TransformerSettings);
				}
				catch (Exception)
				{
				}
				// Setting DialogResult closes the modal dialog with OK.
				DialogResult = DialogResult.OK;
			}
		}

		private void chkPla_CheckedChanged(object sender, EventArgs e)
		{
			cboOutPlaFrame.Enabled = lblOutPlaFrame.Enabled = lblOutPlaFormat.Enabled = chkPla.Checked;
			// Follows the same rule as FillFormats: a single format is never selectable.
			cboOutPlaFormat.Enabled = chkPla.Checked && cboOutPlaFormat.Items.Count > 1;
			cboOutAltFrame.Enabled = lblOutAltFrame.Enabled = chkAlt.Checked;
		}

		private void cboPlaFrame_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Shared by both frame combos; FillFormats selects the first format, which in turn
			// runs cboPlaFormat_SelectedIndexChanged.
			FillFormats((ComboBox)sender, sender == cboInPlaFrame ? cboInPlaFormat : cboOutPlaFormat);
			// FillFormats may enable the output format combo even while planimetry is off, so the
			// enabled states are reapplied.
			chkPla_CheckedChanged(sender, e);
		}

		private void cboPlaFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Clearing the items in FillFormats leaves no selection, so the Tag lookup in GetFrame
			// is skipped.
			if (((ComboBox)sender).SelectedIndex < 0) return;
			bool input = sender == cboInPlaFormat;
			ReframeSettings.PlanimetricFrame frame = input ? GetFrame(cboInPlaFrame, cboInPlaFormat) : GetFrame(cboOutPlaFrame, cboOutPlaFormat);
			(input ? lblInPlaZone : lblOutPlaZone).Visible = frame == ReframeSettings.PlanimetricFrame.UTM31 || frame == ReframeSettings.PlanimetricFrame.UTM32;
			// geocentric coordinates hold ellipsoidal heights
			ComboBox cboAlt = input ? cboInAltFrame : cboOutAltFrame;
			// Item 2 is the ellipsoidal entry, under the same key UpdateUI uses, and it is
			// relabelled for geocentric frames.
			cboAlt.Items[(int)ReframeSettings.AltimetricFrame.Ellipsoidal] = LangResx.GetString(IsGeocentric(frame) ? "main_msgAltFrameGeocentric" : (input ? "main_cboInAltFrame2" : "main_cboOutAltFrame2"), LangCulture);
			if (IsGeocentric(frame)) cboAlt.SelectedIndex = (int)ReframeSettings.AltimetricFrame.Ellipsoidal;
		}

		private void tsFavAdd_Click(object sender, EventArgs e)
		{
			if (CheckFormInputs(CheckFormInputsType.AddFavorite))
			{
				InputBox inputWin = new InputBox(LangResx.GetString("inpu_btnOk", LangCulture), LangResx.GetString("inpu_btnCancel", LangCulture));
				string txt;
				while (true)
				{
					// Cancelling the name prompt aborts the whole add.
					if (inputWin.ShowDialog(LangResx.GetString("inpu_msgFavInput", LangCulture).Replace("\\n", "\n"), LangResx.GetString("inpu_msgFavAdd", LangCulture), "", false, false) != DialogResult.OK)
					{
						return;
					}
					txt = inputWin.InputText;
					if (_transformer.GetFavoriteByName(txt) != null)
					{
						// Declining a replacement asks for another name; accepting removes the old
						// favourite before the new one is added.
						if (MessageBox.Show(this, LangResx.GetString("inpu_msgFavReplace", LangCulture).Replace("{NAME}", txt), LangResx.GetString("inpu_msgFavAdd", LangCulture), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes) continue;
						_transformer.RemoveFavorite(txt);
					}
					break;
				}
				_transformer.AddFavorite(new Favorite(txt, GetSettingsFromGui()));
				if (!tsFavList.Items.Contains(txt))
				{
					tsFavList.Items.Add(txt);
				}
				// Disabling the list makes tsFavList_SelectedIndexChanged skip reloading the
				// settings the GUI already shows.
				tsFavList.Enabled = false;
				tsFavList.SelectedItem = txt;
				tsFavList.Enabled = true;
				tsFavDel.Enabled = tsPlay.Enabled = true;
			}
		}

		private void tsFavList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tsFavList.Enabled && tsFavList.SelectedItem != null)
			{
				// A name with no stored favourite is dropped from the list instead of being
				// applied.
				Favorite fav = _transformer.GetFavoriteByName(tsFavList.SelectedItem.ToString());
				if (fav != null)
				{
					SetSettingsToGui((ReframeSettings)fav.TransformerSettings);
				}
				else
				{
					tsFavList.Items.Remove(tsFavList.SelectedItem);
				}
			}
			// Delete and play buttons are usable only while a favourite is selected.
			tsFavDel.Enabled = tsPlay.Enabled = (tsFavList.SelectedIndex > -1);
			btnOk.Focus();
		}

		private void tsFavDel_Click(object sender, EventArgs e)
		{
			// The entry leaves the list only when the transformer reports that it removed the
			// favourite.
			if (tsFavList.SelectedItem != null && _transformer.RemoveFavorite(tsFavList.SelectedItem.ToString()))
			{
				tsFavList.Items.Remove(tsFavList.SelectedItem);
			}
			tsFavDel.Enabled = tsPlay.Enabled = (tsFavList.SelectedIndex > -1);
		}

		private void tsInteractive_Click(object sender, EventArgs e)
		{
			InteractiveCalculation(LangId);
		}

		private void mnuFilesSelectAll_Click(object sender, EventArgs e)
		{
			if (lvFiles.Items.Count > 0)
			{
				// Toggles based on the first row: if it is unchecked, every row is checked, and
				// otherwise every row is unchecked.
				bool value = !lvFiles.Items[0].Checked;
				foreach (ListViewItem item in lvFiles.Items)
				{
					item.Checked = value;
				}
			}
		}

		#endregion
	}
}
