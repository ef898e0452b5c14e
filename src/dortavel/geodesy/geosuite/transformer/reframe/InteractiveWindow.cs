/*
 * Builds a single-point REFRAME calculator window whose output is recomputed whenever a frame or
 * format selection changes. The constructor fills the frame combos from the shared language
 * resources and restores the last selections, and FormClosing saves them again. Compute turns the
 * combos into a fresh ReframeSettings, relabels the axes, validates and parses the typed point,
 * and runs the shared transformer, collecting its warnings into the message label. ParseCoordinate
 * and FormatCoordinate convert between text and numbers for each planimetric format, and the
 * permute button swaps both sides, moving the current output into the input.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using dortavel.geodesy.geosuite.transformer.reframe.Properties;

namespace dortavel.geodesy.geosuite.transformer.reframe
{
	/// <summary>
	/// Interactive REFRAME calculation of a single point: the output follows every change of the input.
	/// </summary>
	public partial class InteractiveWindow : Form
	{
		/// <summary>
		/// One transformer serves the whole window; Compute replaces its TransformerSettings before
		/// every Execute.
		/// </summary>
		private ReframeTransformer _transformer = new ReframeTransformer(new ReframeSettings());
		/// <summary>
		/// Filled by the ExecutionWarning handler during a single Execute, and cleared by Compute
		/// just before each run.
		/// </summary>
		private List<string> _warnings = new List<string>();

		public InteractiveWindow(string langId)
		{
			InitializeComponent();
			// This sets the static culture shared with MainForm, so it must come before any
			// LangResx lookup below.
			MainForm.LangId = langId;
			MainForm.UpdateUI(this, "inte_");
			// the combos list the frames of the REFRAME dialog
			for (int i = 0; i < 5; i++)
			{
				// The input list gets five entries and the other three lists get four, using
				// resource keys that end in the index.
				cboInPlaFrame.Items.Add(MainForm.LangResx.GetString("main_cboInPlaFrame" + i, MainForm.LangCulture));
				if (i < 4) cboOutPlaFrame.Items.Add(MainForm.LangResx.GetString("main_cboOutPlaFrame" + i, MainForm.LangCulture));
				if (i < 4) cboInAltFrame.Items.Add(MainForm.LangResx.GetString("main_cboInAltFrame" + i, MainForm.LangCulture));
				if (i < 4) cboOutAltFrame.Items.Add(MainForm.LangResx.GetString("main_cboOutAltFrame" + i, MainForm.LangCulture));
			}
			// Subscribed once, so warnings from every later Execute land in _warnings.
			_transformer.ExecutionWarning += delegate(object sender, Transformer.TransformerWarningEventArgs e) { _warnings.Add(e.Message); };
			SelectIndex(cboInPlaFrame, Settings.Default.LastInPlaFrame);
			SelectIndex(cboInPlaFormat, Settings.Default.LastInPlaFormat);
			// on the first start both sides are LV03: the output is set to LV95
			bool same = Settings.Default.LastOutPlaFrame == Settings.Default.LastInPlaFrame && Settings.Default.LastOutPlaFormat == Settings.Default.LastInPlaFormat;
			// When the saved output equals the saved input, the output frame flips with 1 - index
			// % 2, so 0 becomes 1, 1 becomes 0, 2 becomes 1 and 3 becomes 0.
			SelectIndex(cboOutPlaFrame, same ? 1 - Settings.Default.LastInPlaFrame % 2 : Settings.Default.LastOutPlaFrame);
			SelectIndex(cboOutPlaFormat, Settings.Default.LastOutPlaFormat);
			SelectIndex(cboInAltFrame, Settings.Default.LastInAltFrame);
			SelectIndex(cboOutAltFrame, Settings.Default.LastOutAltFrame);
		}

		private static void SelectIndex(ComboBox cbo, int index)
		{
			// Out-of-range or -1 values, such as stale saved settings, fall back to the first
			// item, or to -1 (no selection) when the list is empty.
			cbo.SelectedIndex = index > -1 && index < cbo.Items.Count ? index : Math.Min(0, cbo.Items.Count - 1);
		}

		/// <summary>
		/// Label set of a frame: 0 projected, 1 geographic, 2 geocentric.
		/// </summary>
		private static int GetKind(ReframeSettings.PlanimetricFrame frame)
		{
			// The result is appended to the "inte_lblEast", "inte_lblNorth" and "inte_lblHeight"
			// resource keys in Compute.
			if (frame == ReframeSettings.PlanimetricFrame.ETRF93 || frame == ReframeSettings.PlanimetricFrame.WGS84) return 2;
			return (frame >= ReframeSettings.PlanimetricFrame.ETRF93_D && frame <= ReframeSettings.PlanimetricFrame.ETRF93_G) || frame == ReframeSettings.PlanimetricFrame.WGS84_D ? 1 : 0;
		}

		/// <summary>
		/// Reads a coordinate; degrees/minutes(/seconds) may be given as "46 57 4.5" (also with ° ' ").
		/// </summary>
		private static bool ParseCoordinate(string text, ReframeSettings.PlanimetricFrame frame, out double value)
		{
			value = Double.NaN;
			// Every format other than DM and DMS is read as one plain number in the current
			// culture.
			if (frame != ReframeSettings.PlanimetricFrame.ETRF93_DM && frame != ReframeSettings.PlanimetricFrame.ETRF93_DMS)
			{
				return Double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
			}
			string[] parts = text.Split(new char[] { ' ', '°', '\'', '"' }, StringSplitOptions.RemoveEmptyEntries);
			double part;
			value = 0;
			for (int i = 0; i < parts.Length && i < 3; i++)
			{
				if (!Double.TryParse(parts[i], NumberStyles.Float, CultureInfo.CurrentCulture, out part)) return false;
				// Each part counts as an absolute value scaled by 60^i, so "46 57 4.5" gives 46 +
				// 57/60 + 4.5/3600 = 46.95125; parts after the third are ignored.
				value += Math.Abs(part) / Math.Pow(60, i);
			}
			// The sign comes only from a leading minus on the whole text, so "-46 30" gives -46.5.
			if (text.TrimStart().StartsWith("-")) value = -value;
			// Blank or separator-only text gives false, with value left at 0.
			return parts.Length > 0;
		}

		private static string FormatCoordinate(double value, ReframeSettings.PlanimetricFrame frame)
		{
			// Degrees are truncated toward zero, and minutes are the absolute remainder times 60:
			// 46.95125 gives 46 and 57.075, printed as 46° 57.0750000' or 46° 57' 04.50000".
			double deg = Math.Truncate(value), min = (Math.Abs(value - deg) * 60);
			switch (frame)
			{
				case ReframeSettings.PlanimetricFrame.ETRF93_D:
				case ReframeSettings.PlanimetricFrame.WGS84_D:
				case ReframeSettings.PlanimetricFrame.ETRF93_G:
					return value.ToString("0.000000000");
				case ReframeSettings.PlanimetricFrame.ETRF93_DM:
					return deg.ToString("0") + "° " + min.ToString("00.0000000") + "'";
				case ReframeSettings.PlanimetricFrame.ETRF93_DMS:
					return deg.ToString("0") + "° " + Math.Truncate(min).ToString("00") + "' " + ((min - Math.Truncate(min)) * 60).ToString("00.00000") + "\"";
				default:
					// Formats not listed above are printed with three decimals.
					return value.ToString("0.000");
			}
		}

		private void Compute(object sender, EventArgs e)
		{
			// Returns early while either format combo has no Tag or either height combo has no
			// selection.
			if (cboInPlaFormat.Tag == null || cboOutPlaFormat.Tag == null || cboInAltFrame.SelectedIndex < 0 || cboOutAltFrame.SelectedIndex < 0) return;
			ReframeSettings settings = new ReframeSettings();
			settings.InputPlaFrame = MainForm.GetFrame(cboInPlaFrame, cboInPlaFormat);
			settings.OutputPlaFrame = MainForm.GetFrame(cboOutPlaFrame, cboOutPlaFormat);
			settings.InputAltFrame = (ReframeSettings.AltimetricFrame)cboInAltFrame.SelectedIndex;
			settings.OutputAltFrame = (ReframeSettings.AltimetricFrame)cboOutAltFrame.SelectedIndex;
			int kindIn = GetKind(settings.InputPlaFrame), kindOut = GetKind(settings.OutputPlaFrame);
			// Labels are updated before any early return, so they follow the frame choice even
			// when the input is empty.
			lblEastIn.Text = MainForm.LangResx.GetString("inte_lblEast" + kindIn, MainForm.LangCulture);
			lblNorthIn.Text = MainForm.LangResx.GetString("inte_lblNorth" + kindIn, MainForm.LangCulture);
			lblHeightIn.Text = MainForm.LangResx.GetString("inte_lblHeight" + kindIn, MainForm.LangCulture);
			lblEastOut.Text = MainForm.LangResx.GetString("inte_lblEast" + kindOut, MainForm.LangCulture);
			lblNorthOut.Text = MainForm.LangResx.GetString("inte_lblNorth" + kindOut, MainForm.LangCulture);
			lblHeightOut.Text = MainForm.LangResx.GetString("inte_lblHeight" + kindOut, MainForm.LangCulture);
			txtEastOut.Text = txtNorthOut.Text = txtHeightOut.Text = lblMessage.Text = "";

			double east, north, height = Double.NaN;
			// When both east and north are blank, the window stays silent with no message.
			if (txtEastIn.Text.Trim() == "" && txtNorthIn.Text.Trim() == "")
			{
				return;
			}
			if (!settings.TransformPlanimetry && !settings.TransformAltimetry)
			{
				lblMessage.Text = MainForm.LangResx.GetString("inte_msgInputOutputSame", MainForm.LangCulture);
				return;
			}
			// A blank height is allowed and leaves height as NaN, which later selects a
			// two-dimensional Point.
			if (!ParseCoordinate(txtEastIn.Text, settings.InputPlaFrame, out east) || !ParseCoordinate(txtNorthIn.Text, settings.InputPlaFrame, out north) ||
				(txtHeightIn.Text.Trim() != "" && !Double.TryParse(txtHeightIn.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out height)))
			{
				lblMessage.Text = MainForm.LangResx.GetString("inte_msgInputNaN", MainForm.LangCulture);
				return;
			}
			// a UTM easting may carry its zone number in the millions
			int zone = settings.InputPlaFrame == ReframeSettings.PlanimetricFrame.UTM31 ? 31 : 32;
			// Only eastings of 1,000,000 or more are checked: 32600000 in UTM32 gives floor 32 and
			// passes, while 31600000 is rejected.
			if ((settings.InputPlaFrame == ReframeSettings.PlanimetricFrame.UTM31 || settings.InputPlaFrame == ReframeSettings.PlanimetricFrame.UTM32) && east >= 1000000 && Math.Floor(east / 1000000) != zone)
			{
				lblMessage.Text = MainForm.LangResx.GetString("inte_msgUtmZone", MainForm.LangCulture).Replace("{ZONE}", zone.ToString());
				return;
			}

			Point outPoint;
			object info;
			_warnings.Clear();
			_transformer.TransformerSettings = settings;
			try
			{
				// Any exception is shown in the message label with the localized prefix instead of
				// propagating.
				_transformer.Execute(Double.IsNaN(height) ? new Point(east, north) : new Point(east, north, height), 0, false, out outPoint, out info);
			}
			catch (Exception ex)
			{
				lblMessage.Text = MainForm.LangResx.GetString("inte_msgInputError", MainForm.LangCulture) + " " + ex.Message;
				return;
			}
			txtEastOut.Text = FormatCoordinate(outPoint.E, settings.OutputPlaFrame);
			txtNorthOut.Text = FormatCoordinate(outPoint.N, settings.OutputPlaFrame);
			// A height is shown only if one was entered or the output is geocentric (kind 2).
			if (!Double.IsNaN(height) || kindOut == 2)
			{
				txtHeightOut.Text = outPoint.H.ToString("0.000");
			}
			// Joins the warnings collected during this Execute, or gives an empty message when
			// there were none.
			lblMessage.Text = String.Join("\n", _warnings.ToArray());
		}

		private void cboPlaFrame_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The matching format list is refilled before Compute, which reads frame and format
			// together.
			MainForm.FillFormats((ComboBox)sender, sender == cboInPlaFrame ? cboInPlaFormat : cboOutPlaFormat);
			Compute(sender, e);
		}

		private void btnCopy_Click(object sender, EventArgs e)
		{
			bool input = sender == btnCopyIn;
			string text = (input ? txtEastIn : txtEastOut).Text + "\t" + (input ? txtNorthIn : txtNorthOut).Text + "\t" + (input ? txtHeightIn : txtHeightOut).Text;
			// TrimEnd drops trailing tabs when later fields are empty, and text made only of tabs
			// is not copied.
			if (text.Trim() != "") Clipboard.SetText(text.TrimEnd());
		}

		private void btnPermuteInOut_Click(object sender, EventArgs e)
		{
			ReframeSettings.PlanimetricFrame inFrame = MainForm.GetFrame(cboInPlaFrame, cboInPlaFormat);
			ReframeSettings.PlanimetricFrame outFrame = MainForm.GetFrame(cboOutPlaFrame, cboOutPlaFormat);
			// The detected frame replaces AutoDetect so the output side receives a concrete frame;
			// if parsing or detection fails, nothing is swapped.
			if (inFrame == ReframeSettings.PlanimetricFrame.AutoDetect)
			{
				double east, north;
				if (!ParseCoordinate(txtEastIn.Text, inFrame, out east) || !ParseCoordinate(txtNorthIn.Text, inFrame, out north)) return;
				try
				{
					inFrame = ReframeTransformer.DetectPlanimetricFrame(east, north);
				}
				catch (Exception)
				{
					return;
				}
			}
			// The output texts are captured first, because Compute empties those boxes if the
			// frame changes below trigger it.
			string[] values = { txtEastOut.Text, txtNorthOut.Text, txtHeightOut.Text };
			// The input height index is kept so the two height combos can be swapped.
			int inAlt = cboInAltFrame.SelectedIndex;
			MainForm.SetFrame(cboInPlaFrame, cboInPlaFormat, outFrame);
			MainForm.SetFrame(cboOutPlaFrame, cboOutPlaFormat, inFrame);
			cboInAltFrame.SelectedIndex = cboOutAltFrame.SelectedIndex;
			cboOutAltFrame.SelectedIndex = inAlt;
			txtEastIn.Text = values[0];
			txtNorthIn.Text = values[1];
			txtHeightIn.Text = values[2];
		}

		private void InteractiveWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			// These indices are read back through SelectIndex on the next start, which tolerates
			// -1.
			Settings.Default.LastInPlaFrame = cboInPlaFrame.SelectedIndex;
			Settings.Default.LastInPlaFormat = cboInPlaFormat.SelectedIndex;
			Settings.Default.LastOutPlaFrame = cboOutPlaFrame.SelectedIndex;
			Settings.Default.LastOutPlaFormat = cboOutPlaFormat.SelectedIndex;
			Settings.Default.LastInAltFrame = cboInAltFrame.SelectedIndex;
			Settings.Default.LastOutAltFrame = cboOutAltFrame.SelectedIndex;
			Settings.Default.Language = MainForm.LangId;
			Settings.Default.Save();
		}
	}
}
