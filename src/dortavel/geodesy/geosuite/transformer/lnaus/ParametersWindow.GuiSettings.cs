/*
 * Moves adjustment settings between this parameters window's controls and an LnausSettings object,
 * in both directions. GetSettingsFromGui builds a new settings object from combo boxes, text
 * fields, check boxes and the three data grids. While doing so it rebuilds the lists held in
 * _adjustmentSettings from the grid rows, then copies the output file paths from the parent's
 * transformer settings. SetSettingsToGui goes the other way: it stores the settings, assigns
 * _adjustmentSettings, selects combo items, and fills each grid only when its backing file exists,
 * resetting the related controls otherwise. SetReadOnly locks the window so it can only be viewed.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dortavel.geodesy.geosuite.transformer.lnaus.Properties;

namespace dortavel.geodesy.geosuite.transformer.lnaus {
	public partial class ParametersWindow : Form, ParamWinAbstract {
		#region Getter/Setter
		
		/// <summary>
		/// Returns a fresh settings object and never edits a passed-in one, but it does change the
		/// window: it clears or sets filter check boxes, re-initialises and sorts grids, and
		/// refills the lists in _adjustmentSettings. When updateOptCheckBoxes is true, it may also
		/// preset the parent's first two option check boxes.
		/// </summary>
		public LnausSettings GetSettingsFromGui(bool updateOptCheckBoxes) {
			LnausSettings settings = new LnausSettings();
			// A disabled dataset box yields a null name. SetSettingsToGui disables the box when
			// the name equals the translated temporary dataset name.
			if (txtDataset.Enabled)
				settings.DatasetName = txtDataset.Text;
			else
				settings.DatasetName = null;
			// Option id 0 maps to national survey and 1 to engineering survey; any other id,
			// including a missing selection, maps to Undefined.
			switch (GetOptionId(cboSurveyType)) {
				case 0:
					settings.SurveyApplication = LnausSettings.LnausAdjustment.SurveyType.NationalSurvey;
					break;
				case 1:
					settings.SurveyApplication = LnausSettings.LnausAdjustment.SurveyType.EngineeringSurvey;
					break;
				default:
					settings.SurveyApplication = LnausSettings.LnausAdjustment.SurveyType.Undefined;
					break;
			}

			// These combo option ids are stored as plain integers. SetSettingsToGui maps them back
			// through GetIndexComboBox with the same ids.
			settings.AdjustmentSettings.AdjustmentType = GetOptionId(cboAdjTypeOut);
			settings.AdjustmentSettings.InterpolAltType = GetOptionId(cboAdjTypeInt);
			settings.AdjustmentSettings.SinkingType = GetOptionId(cboAdjTypeSink);
			settings.AdjustmentSettings.SelectionType = GetOptionId(cboAdjTypeSel);
			settings.AdjustmentSettings.CorrInstrType = GetOptionId(cboAdjTypeCorrInstr);
			settings.AdjustmentSettings.CorrLevelPoleType = GetOptionId(cboAdjTypeCorrLevelPole);
			settings.Files.TopologyFile = cboTopologyFile.Text;

			double stdLevel;
			// A failed TryParse leaves the value at 0, so empty text, unparsable text and an
			// explicit 0 all fall back to the default. For example "abc" gives 0, which then
			// becomes the default leveling deviation. Parsing uses the current culture, matching
			// the ToString formatting used in SetSettingsToGui.
			double.TryParse(txtStdDevLeveling.Text, out stdLevel);
			if (stdLevel == 0)
				stdLevel = LnausSettings.LnausStochastic.StdDevParameters.GetDefaultStdDevLeveling();
			double stdLtop;
			double.TryParse(txtStdDevLtop.Text, out stdLtop);
			if (stdLtop == 0)
				stdLtop = LnausSettings.LnausStochastic.StdDevParameters.GetDefaultStdDevMeasLtop();
			// The two deviations are kept only as a pair in a new StdDevParameters instance. The
			// sinking and limit values below follow the same zero-means-default rule.
			settings.StdDevParameters = new LnausSettings.LnausStochastic.StdDevParameters(stdLevel, stdLtop);

			double sinS;
			double.TryParse(txtSinkingPerSolidPos.Text, out sinS);
			if (sinS == 0)
				sinS = LnausSettings.LnausStochastic.SinkingParameters.GetDefaultSinkingPerSolidPos();
			double sinA;
			double.TryParse(txtSinkingPerAsphaltPos.Text, out sinA);
			if (sinA == 0)
				sinA = LnausSettings.LnausStochastic.SinkingParameters.GetDefaultSinkingPerAsphaltPos();
			settings.SinkingParameters = new LnausSettings.LnausStochastic.SinkingParameters(sinS, sinA);

			double limitPoint;
			double.TryParse(txtLimitPoint.Text, out limitPoint);
			if (limitPoint == 0)
				limitPoint = LnausSettings.LnausAdjustment.AdjSettings.GetDefaultLimitPointIdent();
			settings.AdjustmentSettings.LimitPointIdent = limitPoint;
			// The decimal spinner value is cast to int, which drops any fraction.
			settings.AdjustmentSettings.RoundingAlt = (int) numRoundingAlt.Value;
			settings.AdjustmentSettings.Language = GetOptionId(cboLanguage);
			settings.AdjustmentSettings.PrintingType = GetOptionId(cboLayoutPrint);

			// input Level tests files:
			if (cboCorrFileInstr.Text.Length > 0)
				settings.Files.LevelTestsFile = cboCorrFileInstr.Text;
			// input calibr level poles file (.lat):
			if (cboCalibrFileLevelPoles.Text.Length > 0 && Path.GetExtension(cboCalibrFileLevelPoles.Text) == ".lat")
				settings.Files.CalibrLevelPoleFile = cboCalibrFileLevelPoles.Text;
			// input measu(re)ments selection file:
			if (cboMeasSelFile.Text.Length > 0)
				settings.Files.MeasSelFile = cboMeasSelFile.Text;
			// input interpol file:
			if (cboInterpolFile.Text.Length > 0)
				settings.Files.InterpolFile = cboInterpolFile.Text;

			// Level tests data:
			GridBase grd = gridCorrInstr;
			// The grid is first rebuilt from the current list and sorted with the instrument
			// selection box cleared. The list is then emptied and refilled from the grid rows, so
			// the resulting list follows the grid's row order.
			if (DataCorrInstrExists()) {
				chkInstrSel.Checked = false;
				InitGridCorrInstr(true, _adjustmentSettings.CorrInstruments);
				SortGridCorrInstrToInstr(true);
				// Clearing must come after InitGridCorrInstr, because the grid is built from this
				// same list; clearing first would leave an empty grid and an empty result.
				_adjustmentSettings.CorrInstruments.Clear();
				int instrId;
				DateTime perStart, perEnd;
				double values;
				// Data rows start after the fixed header rows. Columns 1 to 4 hold id, period
				// start, period end and value, and column 0 is not read. The casts unbox, so each
				// cell must hold exactly the cast type or an InvalidCastException is thrown.
				for (int i = grd.FixedRows; i < grd.Rows.Count; i++) {
					instrId = (int) grd[i, 1].Value;
					perStart = (DateTime) grd[i, 2].Value;
					perEnd = (DateTime) grd[i, 3].Value;
					values = (double) grd[i, 4].Value;
					// Each rebuilt instrument entry gets a null second argument; only the grid
					// columns are carried over.
					var instrument = new LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument(instrId, null, perStart,
						perEnd, values);
					_adjustmentSettings.CorrInstruments.Add(instrument);
				}
				settings.AdjustmentSettings.CorrInstruments = _adjustmentSettings.CorrInstruments;
			}

			// calibr level poles data:
			grd = gridCalibrLevelPoles;
			if (DataCalibrLevelPolesExists()) {
				chkLevelPoleEpochSel.Checked = false;
				InitGridCalibrLevelPoles(true, _adjustmentSettings.CalibrLevelPoles);
				SortGridCalibrLevelPole(true);
				double epoch;
				// If the epoch combo text does not parse, the epoch of the first existing pole is
				// used. This read must happen before the list is cleared below.
				if (!double.TryParse(cboEpoch.Text, out epoch))
					epoch = _adjustmentSettings.CalibrLevelPoles.First().Epoch;
				_adjustmentSettings.CalibrLevelPoles.Clear();
				int numPole;
				double tempFieldFix, tempLab, lgthField;
				for (int i = grd.FixedRows; i < grd.Rows.Count; i++) {
					numPole = (int) grd[i, 1].Value;
					tempFieldFix = (double) grd[i, 2].Value;
					tempLab = (double) grd[i, 3].Value;
					lgthField = (double) grd[i, 4].Value;
					// Every rebuilt pole receives the same single epoch, whatever epochs the list
					// held before.
					var pole = new LnausSettings.LnausAdjustment.AdjSettings.CalibrLevelPole(epoch, numPole, null, lgthField,
						tempFieldFix, tempLab);
					_adjustmentSettings.CalibrLevelPoles.Add(pole);
				}
				settings.AdjustmentSettings.CalibrLevelPoles = _adjustmentSettings.CalibrLevelPoles;
			}

			// measures selection data:
			grd = gridMeasSel;
			if (DataMeasSelExists()) {
				// Unlike the two grids above, this selection box is set to true before the grid is
				// rebuilt from the accepted measurements list.
				chkInclRejectedMeas.Checked = true;
				InitGridMeasSel(true, _adjustmentSettings.AcceptedMeas);
				SortGridMeasSel(true);
				_adjustmentSettings.AcceptedMeas.Clear();
				int id;
				bool linkId, isStdDev;
				string ptsId1, ptsId2;
				double levDiff, levDist, extraWeight;
				for (int i = grd.FixedRows; i < grd.Rows.Count; i++) {
					id = (int) grd[i, 1].Value;
					linkId = (bool) grd[i, 2].Value;
					ptsId1 = (string) grd[i, 3].Value;
					ptsId2 = (string) grd[i, 4].Value;
					levDiff = (double) grd[i, 5].Value;
					levDist = (double) grd[i, 6].Value;
					// isStdDev is true when the tool tip of the level difference cell does not
					// parse as a number. For example, an empty tool tip gives true and "2.5" gives
					// false.
					isStdDev = !double.TryParse(grd[i, 5].ToolTipText, out extraWeight);
					var meas = new LnausSettings.LnausAdjustment.AdjSettings.AcceptedMeasures(id, linkId, isStdDev, ptsId1, ptsId2,
						levDiff, levDist);
					_adjustmentSettings.AcceptedMeas.Add(meas);
				}
				settings.AdjustmentSettings.AcceptedMeas = _adjustmentSettings.AcceptedMeas;
			}

			// control points data:
			if (DataControlPointsExists()) {
				// Counts control points flagged as fixed. This count feeds the differences file
				// preset below, which needs more than one fixed point.
				int numFixedPts = 0;
				foreach (var pt in _adjustmentSettings.ControlPoints) {
					if (pt.FixedPoint)
						numFixedPts++;
				}
				// When no control point data exists, NumberOfFixedPoints and ControlPoints keep
				// the values of the newly created settings.
				settings.AdjustmentSettings.NumberOfFixedPoints = numFixedPts;
				settings.AdjustmentSettings.ControlPoints = _adjustmentSettings.ControlPoints;
			}

			// settings of input files status:
			var fileStates = new Hashtable();
			// Keys are the control names without their first three characters, so cboTopologyFile
			// gives "TopologyFile". Values are each combo's Tag as a string, so every Tag must be
			// non-null here. Hashtable.Add throws on a duplicate key, and these five names are
			// distinct.
			fileStates.Add(cboTopologyFile.Name.Substring(3), cboTopologyFile.Tag.ToString());
			fileStates.Add(cboCorrFileInstr.Name.Substring(3), cboCorrFileInstr.Tag.ToString());
			fileStates.Add(cboCalibrFileLevelPoles.Name.Substring(3), cboCalibrFileLevelPoles.Tag.ToString());
			fileStates.Add(cboMeasSelFile.Name.Substring(3), cboMeasSelFile.Tag.ToString());
			fileStates.Add(cboInterpolFile.Name.Substring(3), cboInterpolFile.Tag.ToString());
			settings.Files.FileState = fileStates;

			// output graphical control information:
			settings.Results.PlotLevelingAnalysis = chkPlotLevelingCorr.Checked;
			settings.Results.PlotInstrumentsAnalysis = chkPlotInstrCorr.Checked;
			settings.Results.ReportFascicleFile = chkOutOldFas.Checked;
			settings.Results.ReportProtocolFile = chkOutOldPro.Checked;
			settings.Results.ReportProcessFile = chkOutLog.Checked;
			// Called only after all five Results flags above are assigned.
			settings.SetOutputFlags();

			//stochastical model and weights non accepted with cmd lines
			if ((_parent.chkOption1.Enabled && !_parent.chkOption1.Checked) && updateOptCheckBoxes) {
				// weights excepted by cmd lines for old files
				settings.AutoRefreshOpenFiles = (cboTopologyFile.Tag.ToString() == FileState.Modified.ToString() ||
				                                cboCorrFileInstr.Tag.ToString() == FileState.Modified.ToString() ||
				                                cboMeasSelFile.Tag.ToString() == FileState.Modified.ToString() ||
				                                cboInterpolFile.Tag.ToString() == FileState.Modified.ToString());
				// AutoRefreshOpenFiles is true when any of the topology, level tests, measurement
				// selection or interpolation files is Modified; the calibration file is not
				// checked. This runs only when option 1 is enabled but unchecked and
				// updateOptCheckBoxes is true.
				_parent.SetCheckBoxOption1(settings);
			}

			// difference file:
			if (_parent.chkOption2.Enabled && !_parent.chkOption2.Checked && updateOptCheckBoxes) {
				// preset diff_file with flag settings:
				settings.Results.DifferencesFile = (settings.Results.ResFile &&
				                                    settings.AdjustmentSettings.NumberOfFixedPoints > 1 &&
				                                    settings.AdjustmentSettings.InterpolAltType > 0);
				// The differences file is preset only with a result file, at least two fixed
				// points and a non-zero interpolation type. For example, ResFile true, 2 fixed
				// points and type 1 give true, while 1 fixed point gives false.
				_parent.SetCheckBoxOption2(settings);
			}

			// lnaus-dll settings replication:
			var max = (LnausSettings) _parent.GetTransformer().GetSettings();
			settings.Files.MeasSelFileLnaus = max.Files.MeasSelFileLnaus;
			settings.Files.PlotFile = max.Files.PlotFile;
			settings.Files.ProcessFile = max.Files.ProcessFile;
			settings.Files.OptionFile = max.Files.OptionFile;
			settings.Files.ResultFile = max.Files.ResultFile;
			settings.Files.InputFile = max.Files.InputFile;
			settings.Files.FascicleFile = max.Files.FascicleFile;
			settings.Files.MeasureProtFile = max.Files.MeasureProtFile;
			settings.Files.LtopMeasFile = max.Files.LtopMeasFile;
			return settings;
		}

		/// <summary>
		/// A null argument is replaced by new settings whose survey type comes from the last survey
		/// type stored in the user settings.
		/// </summary>
		public void SetSettingsToGui(LnausSettings settings) {
			if (settings == null) {
				settings = new LnausSettings();
				settings.SurveyApplication = (LnausSettings.LnausAdjustment.SurveyType) Settings.Default.LastSurveyType;
			}
			// init default items combo boxes:
			InitItemsComboBoxesAdj();
			SetSettingsLnaus(settings);
			_adjustmentSettings = settings.AdjustmentSettings;

			// CompareTo returns 0 only for equal strings, so the box is disabled exactly when the
			// name is the translated temporary name.
			txtDataset.Enabled = settings.DatasetName == null ||
			                     settings.DatasetName.CompareTo(MainWindowBase.TranslateTextUI(_parent, "para_txtDatasetNameTemp")) != 0;
			if (settings.DatasetName != null)
				txtDataset.Text = settings.DatasetName;

			// The wait cursor stays until the end of the method, where it is set back to the
			// default.
			Cursor = Cursors.WaitCursor;
			switch (settings.SurveyApplication) {
				case LnausSettings.LnausAdjustment.SurveyType.NationalSurvey:
					cboSurveyType.SelectedIndex = GetIndexComboBox(cboSurveyType, 0);
					break;
				case LnausSettings.LnausAdjustment.SurveyType.EngineeringSurvey:
					cboSurveyType.SelectedIndex = GetIndexComboBox(cboSurveyType, 1);
					break;
				case LnausSettings.LnausAdjustment.SurveyType.Undefined:
					// An Undefined survey type is derived from the adjustment settings instead,
					// and its enum value is used as the option id.
					var surveyType = LnausSettings.GetSurveyType(settings.AdjustmentSettings);
					cboSurveyType.SelectedIndex = GetIndexComboBox(cboSurveyType, (int) surveyType);
					break;
			}
			// Each case passes its own value as the option id. A value outside the listed cases,
			// for example 10, leaves the current selection unchanged. The same holds for the
			// switches below.
			switch (settings.AdjustmentSettings.AdjustmentType) {
				case 0:
					cboAdjTypeOut.SelectedIndex = GetIndexComboBox(cboAdjTypeOut, 0);
					break;
				case 1:
					cboAdjTypeOut.SelectedIndex = GetIndexComboBox(cboAdjTypeOut, 1);
					break;
				case 2:
					cboAdjTypeOut.SelectedIndex = GetIndexComboBox(cboAdjTypeOut, 2);
					break;
				case 3:
					cboAdjTypeOut.SelectedIndex = GetIndexComboBox(cboAdjTypeOut, 3);
					break;
				case 4:
					cboAdjTypeOut.SelectedIndex = GetIndexComboBox(cboAdjTypeOut, 4);
					break;
				case 9:
					cboAdjTypeOut.SelectedIndex = GetIndexComboBox(cboAdjTypeOut, 9);
					break;
				case 5:
					cboAdjTypeOut.SelectedIndex = GetIndexComboBox(cboAdjTypeOut, 5);
					break;
				case 6:
					cboAdjTypeOut.SelectedIndex = GetIndexComboBox(cboAdjTypeOut, 6);
					break;
				case 7:
					cboAdjTypeOut.SelectedIndex = GetIndexComboBox(cboAdjTypeOut, 7);
					break;
				case 8:
					cboAdjTypeOut.SelectedIndex = GetIndexComboBox(cboAdjTypeOut, 8);
					break;
			}
			switch (settings.AdjustmentSettings.InterpolAltType) {
				case 0:
					cboAdjTypeInt.SelectedIndex = GetIndexComboBox(cboAdjTypeInt, 0);
					break;
				case 1:
					cboAdjTypeInt.SelectedIndex = GetIndexComboBox(cboAdjTypeInt, 1);
					break;
				case 2:
					cboAdjTypeInt.SelectedIndex = GetIndexComboBox(cboAdjTypeInt, 2);
					break;
				case 3:
					cboAdjTypeInt.SelectedIndex = GetIndexComboBox(cboAdjTypeInt, 3);
					break;
				case 4:
					cboAdjTypeInt.SelectedIndex = GetIndexComboBox(cboAdjTypeInt, 4);
					break;
			}
			switch (settings.AdjustmentSettings.SinkingType) {
				case 0:
					cboAdjTypeSink.SelectedIndex = GetIndexComboBox(cboAdjTypeSink, 0);
					break;
				case 1:
					cboAdjTypeSink.SelectedIndex = GetIndexComboBox(cboAdjTypeSink, 1);
					break;
				case 2:
					cboAdjTypeSink.SelectedIndex = GetIndexComboBox(cboAdjTypeSink, 2);
					break;
				case 3:
					cboAdjTypeSink.SelectedIndex = GetIndexComboBox(cboAdjTypeSink, 3);
					break;
				case 4:
					cboAdjTypeSink.SelectedIndex = GetIndexComboBox(cboAdjTypeSink, 4);
					break;
				case 5:
					cboAdjTypeSink.SelectedIndex = GetIndexComboBox(cboAdjTypeSink, 5);
					break;
				case 6:
					cboAdjTypeSink.SelectedIndex = GetIndexComboBox(cboAdjTypeSink, 6);
					break;
			}
			switch (settings.AdjustmentSettings.SelectionType) {
				case 0:
					cboAdjTypeSel.SelectedIndex = GetIndexComboBox(cboAdjTypeSel, 0);
					break;
				case 1:
					cboAdjTypeSel.SelectedIndex = GetIndexComboBox(cboAdjTypeSel, 1);
					break;
				case 2:
					// For value 2, RemoveAdjComboBoxItems runs on the combo before the option is
					// selected; values 0 and 1 select directly.
					RemoveAdjComboBoxItems(cboAdjTypeSel);
					cboAdjTypeSel.SelectedIndex = GetIndexComboBox(cboAdjTypeSel, 2);
					break;
			}
			switch (settings.AdjustmentSettings.CorrInstrType) {
				case 0:
					cboAdjTypeCorrInstr.SelectedIndex = GetIndexComboBox(cboAdjTypeCorrInstr, 0);
					break;
				case 1:
					cboAdjTypeCorrInstr.SelectedIndex = GetIndexComboBox(cboAdjTypeCorrInstr, 1);
					break;
				case 2:
					RemoveAdjComboBoxItems(cboAdjTypeCorrInstr);
					cboAdjTypeCorrInstr.SelectedIndex = GetIndexComboBox(cboAdjTypeCorrInstr, 2);
					break;
			}
			switch (settings.AdjustmentSettings.CorrLevelPoleType) {
				case 0:
					cboAdjTypeCorrLevelPole.SelectedIndex = GetIndexComboBox(cboAdjTypeCorrLevelPole, 0);
					break;
				case 1:
					cboAdjTypeCorrLevelPole.SelectedIndex = GetIndexComboBox(cboAdjTypeCorrLevelPole, 1);
					break;
				case 2:
					RemoveAdjComboBoxItems(cboAdjTypeCorrLevelPole);
					cboAdjTypeCorrLevelPole.SelectedIndex = GetIndexComboBox(cboAdjTypeCorrLevelPole, 2);
					break;
				case 3:
					RemoveAdjComboBoxItems(cboAdjTypeCorrLevelPole);
					cboAdjTypeCorrLevelPole.SelectedIndex = GetIndexComboBox(cboAdjTypeCorrLevelPole, 3);
					break;
				case 4:
					RemoveAdjComboBoxItems(cboAdjTypeCorrLevelPole);
					cboAdjTypeCorrLevelPole.SelectedIndex = GetIndexComboBox(cboAdjTypeCorrLevelPole, 4);
					break;
				case 5:
					RemoveAdjComboBoxItems(cboAdjTypeCorrLevelPole);
					cboAdjTypeCorrLevelPole.SelectedIndex = GetIndexComboBox(cboAdjTypeCorrLevelPole, 5);
					break;
			}
			// If the interpolation file is missing and the type is 1 or 3, the type is reset to
			// option 0 and the file list is cleared. Any other type only marks the file state as
			// Undefined.
			if (File.Exists(settings.Files.InterpolFile))
				AddItemFileComboBox(cboInterpolFile, settings.Files.InterpolFile, null);
			else if (settings.AdjustmentSettings.InterpolAltType == 1 || settings.AdjustmentSettings.InterpolAltType == 3) {
				cboAdjTypeInt.SelectedIndex = GetIndexComboBox(cboAdjTypeInt, 0);
				cboInterpolFile.Items.Clear();
				cboInterpolFile.Tag = FileState.Undefined;
			} else {
				cboInterpolFile.Tag = FileState.Undefined;
			}

			// topology file:
			if (File.Exists(settings.Files.TopologyFile)) {
				// The selection handler is passed together with the file. The points grid is
				// filled from the stored control points when any exist, and is otherwise
				// initialised from scratch.
				AddItemFileComboBox(cboTopologyFile, settings.Files.TopologyFile, cboTopologyFile_SelectedIndexChanged);
				CheckStateReloadFile(cboTopologyFile,
					ctxtMnuPointsGridFixedPts.GetTemplate().ctxtMnuPointsReload, btnPointsReload);
				if (settings.AdjustmentSettings.ControlPoints == null ||
				    settings.AdjustmentSettings.ControlPoints.Count == 0) {
					InitGridPoints(true);
				} else {
					InitGridPoints(true, settings.AdjustmentSettings.ControlPoints);
				}
			} else {
				// Without a topology file, the grid is initialised with false, the file list is
				// emptied, both reload controls are disabled and the state becomes Undefined.
				InitGridPoints(false);
				cboTopologyFile.Items.Clear();
				ctxtMnuPointsGridFixedPts.GetTemplate().ctxtMnuPointsReload.Enabled = false;
				btnPointsReload.Enabled = false;
				cboTopologyFile.Tag = FileState.Undefined;
			}

			// stochastic model parameters:
			txtStdDevLeveling.Text = settings.StdDevParameters.StdDevLeveling.ToString("0.0000");
			// The formats fix the shown precision: four decimals for leveling, one for the others.
			// "0." rounds to a whole number, so 12.6 shows as "13". The text is parsed back in the
			// current culture by GetSettingsFromGui.
			txtStdDevLtop.Text = settings.StdDevParameters.StdDevLtop.ToString("0.0");
			txtSinkingPerSolidPos.Text = settings.SinkingParameters.SinkingPerSolidPos.ToString("0.0");
			txtSinkingPerAsphaltPos.Text = settings.SinkingParameters.SinkingPerAsphaltPos.ToString("0.0");
			txtLimitPoint.Text = settings.AdjustmentSettings.LimitPointIdent.ToString("0.");
			numRoundingAlt.Value = settings.AdjustmentSettings.RoundingAlt;
			// Language -1 is a valid case and is passed through as an option id like the others.
			switch (settings.AdjustmentSettings.Language) {
				case 0:
					cboLanguage.SelectedIndex = GetIndexComboBox(cboLanguage, 0);
					break;
				case 1:
					cboLanguage.SelectedIndex = GetIndexComboBox(cboLanguage, 1);
					break;
				case 2:
					cboLanguage.SelectedIndex = GetIndexComboBox(cboLanguage, 2);
					break;
				case 3:
					cboLanguage.SelectedIndex = GetIndexComboBox(cboLanguage, 3);
					break;
				case -1:
					cboLanguage.SelectedIndex = GetIndexComboBox(cboLanguage, -1);
					break;
			}
			// Only printing types 1 to 3 change the selection; 0 or any other value leaves it as
			// it is.
			switch (settings.AdjustmentSettings.PrintingType) {
				case 3:
					cboLayoutPrint.SelectedIndex = GetIndexComboBox(cboLayoutPrint, 3);
					break;
				case 2:
					cboLayoutPrint.SelectedIndex = GetIndexComboBox(cboLayoutPrint, 2);
					break;
				case 1:
					cboLayoutPrint.SelectedIndex = GetIndexComboBox(cboLayoutPrint, 1);
					break;
			}

			// reset output files option:
			chkOutOldFas.Checked = false;
			// The output check boxes are cleared before the file sections run. The print options
			// block near the end restores them from the settings only if they are still enabled
			// then.
			chkOutOldPro.Checked = false;
			chkOutLog.Checked = false;

			// instrumental correction:
			if (File.Exists(settings.Files.LevelTestsFile)) {
				// With a level tests file, manual adding of instruments is disabled. The grid is
				// filled from the stored instruments marked Refreshed, or is empty when there are
				// none, and the stored correction type is then reselected.
				AddItemFileComboBox(cboCorrFileInstr, settings.Files.LevelTestsFile, cboCorrFileInstr_SelectedIndexChanged);
				CheckStateReloadFile(cboCorrFileInstr,
					ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridReload, btnCorrFileInstrReload);
				btnCorrInstrAdd.Enabled = false;
				if (settings.AdjustmentSettings.CorrInstruments == null ||
				    settings.AdjustmentSettings.CorrInstruments.Count == 0) {
					InitGridCorrInstr(true);
				} else {
					InitGridCorrInstr(true, settings.AdjustmentSettings.CorrInstruments, FileState.Refreshed.ToString());
					UpdateFilterOptionInstr(settings.AdjustmentSettings.CorrInstruments, false);
				}
				RemoveAdjComboBoxItems(cboAdjTypeCorrInstr);
				cboAdjTypeCorrInstr.SelectedIndex =
					GetIndexComboBox(cboAdjTypeCorrInstr, settings.AdjustmentSettings.CorrInstrType);
			} else {
				// Without the file, the correction type is forced to 0 in both the combo and the
				// settings returned by GetSettingsLnaus, and the grid, file list and reload
				// controls are reset.
				SetAdjTypeCorrInstrComboBoxItems();
				cboAdjTypeCorrInstr.SelectedIndex = GetIndexComboBox(cboAdjTypeCorrInstr, 0);
				GetSettingsLnaus().AdjustmentSettings.CorrInstrType = 0;
				InitGridCorrInstr(false);
				cboCorrFileInstr.Items.Clear();
				ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridReload.Enabled = false;
				btnCorrFileInstrReload.Enabled = false;
				cboCorrFileInstr.Tag = FileState.Undefined;
			}

			// Calibr level poles:
			if (File.Exists(settings.Files.CalibrLevelPoleFile)) {
				// The stored calibration file has priority. Otherwise the instruments file path is
				// used with the same grid handling, but the calibration file selection box is
				// disabled and unchecked.
				AddItemFileComboBox(cboCalibrFileLevelPoles, settings.Files.CalibrLevelPoleFile,
					cboCalibrFileLevelPoles_SelectedIndexChanged);
				CheckStateReloadFile(cboCalibrFileLevelPoles,
					ctxtMnuGridCalibrLevelPoles.GetTemplate().ctxtMnuGridReload, btnLevelPolesReload);
				if (settings.AdjustmentSettings.CalibrLevelPoles == null ||
				    settings.AdjustmentSettings.CalibrLevelPoles.Count == 0) {
					InitGridCalibrLevelPoles(true);
				} else {
					InitGridCalibrLevelPoles(true, settings.AdjustmentSettings.CalibrLevelPoles);
					UpdateFilterOptionCalibr(settings.AdjustmentSettings.CalibrLevelPoles);
				}
				RemoveAdjComboBoxItems(cboAdjTypeCorrLevelPole);
				cboAdjTypeCorrLevelPole.SelectedIndex =
					GetIndexComboBox(cboAdjTypeCorrLevelPole, settings.AdjustmentSettings.CorrLevelPoleType);
			} else if (File.Exists(GetInstrumentsFilePath())) {
				AddItemFileComboBox(cboCalibrFileLevelPoles, GetInstrumentsFilePath(),
					cboCalibrFileLevelPoles_SelectedIndexChanged);
				CheckStateReloadFile(cboCalibrFileLevelPoles,
					ctxtMnuGridCalibrLevelPoles.GetTemplate().ctxtMnuGridReload, btnLevelPolesReload);
				if (settings.AdjustmentSettings.CalibrLevelPoles == null ||
				    settings.AdjustmentSettings.CalibrLevelPoles.Count == 0) {
					InitGridCalibrLevelPoles(true);
				} else {
					InitGridCalibrLevelPoles(true, settings.AdjustmentSettings.CalibrLevelPoles);
					UpdateFilterOptionCalibr(settings.AdjustmentSettings.CalibrLevelPoles);
				}
				RemoveAdjComboBoxItems(cboAdjTypeCorrLevelPole);
				cboAdjTypeCorrLevelPole.SelectedIndex =
					GetIndexComboBox(cboAdjTypeCorrLevelPole, settings.AdjustmentSettings.CorrLevelPoleType);
				chkAdjTypeSelCalibrFile.Enabled = false;
				chkAdjTypeSelCalibrFile.Checked = false;
			} else {
				// With neither file present, the level pole correction type is forced to 0 and
				// every calibration control is reset, as in the level tests branch.
				SetAdjTypeCorrLevelPoleComboBoxItems();
				cboAdjTypeCorrLevelPole.SelectedIndex = GetIndexComboBox(cboAdjTypeCorrLevelPole, 0);
				GetSettingsLnaus().AdjustmentSettings.CorrLevelPoleType = 0;
				chkAdjTypeSelCalibrFile.Enabled = false;
				chkAdjTypeSelCalibrFile.Checked = false;
				InitGridCalibrLevelPoles(false);
				cboCalibrFileLevelPoles.Items.Clear();
				ctxtMnuGridCalibrLevelPoles.GetTemplate().ctxtMnuGridReload.Enabled = false;
				btnLevelPolesReload.Enabled = false;
				cboCalibrFileLevelPoles.Tag = FileState.Undefined;
			}

			// measurements and measurements to select:
			if (File.Exists(settings.Files.MeasSelFile)) {
				// The measurement selection grid uses stored accepted measurements marked
				// Refreshed when any exist. The selection type is then reselected after its combo
				// items are reduced.
				AddItemFileComboBox(cboMeasSelFile, settings.Files.MeasSelFile, cboMeasSelFile_SelectedIndexChanged);
				CheckStateReloadFile(cboMeasSelFile,
					ctxtMnuPointsGridMeasSel.GetTemplate().ctxtMnuPointsReload, btnMeasuresReload);
				if (settings.AdjustmentSettings.AcceptedMeas == null || settings.AdjustmentSettings.AcceptedMeas.Count == 0) {
					InitGridMeasSel(true);
				} else {
					InitGridMeasSel(true, settings.AdjustmentSettings.AcceptedMeas, FileState.Refreshed.ToString());
				}
				RemoveAdjComboBoxItems(cboAdjTypeSel);
				cboAdjTypeSel.SelectedIndex = GetIndexComboBox(cboAdjTypeSel, settings.AdjustmentSettings.SelectionType);
			} else {
				// Without the file, the selection type falls back to 0 in both the combo and the
				// stored settings, and the grid and reload controls are reset.
				SetAdjTypeSelComboBoxItems();
				cboAdjTypeSel.SelectedIndex = GetIndexComboBox(cboAdjTypeSel, 0);
				GetSettingsLnaus().AdjustmentSettings.SelectionType = 0;
				InitGridMeasSel(false);
				cboMeasSelFile.Items.Clear();
				ctxtMnuPointsGridMeasSel.GetTemplate().ctxtMnuPointsReload.Enabled = false;
				btnMeasuresReload.Enabled = false;
				cboMeasSelFile.Tag = FileState.Undefined;
			}

			// Print Options:
			if (chkOutOldFas.Enabled)
				chkOutOldFas.Checked = settings.Results.ReportFascicleFile;
			// Only enabled check boxes take their stored values; disabled ones stay cleared from
			// the reset above.
			if (chkOutOldPro.Enabled)
				chkOutOldPro.Checked = settings.Results.ReportProtocolFile;
			if (chkOutLog.Enabled)
				chkOutLog.Checked = settings.Results.ReportProcessFile;

			// The plot boxes follow the parent's option check boxes rather than the settings:
			// leveling follows option 3 and instruments follows option 2.
			if (chkPlotLevelingCorr.Enabled)
				chkPlotLevelingCorr.Checked = _parent.chkOption3.Checked;
			if (chkPlotInstrCorr.Enabled)
				chkPlotInstrCorr.Checked = _parent.chkOption2.Checked;
			Cursor = Cursors.Default;
		}

		#endregion

		/// <summary>
		/// Keeps the passed array itself in _measuresFiles.
		/// </summary>
		internal void SetMeasureFiles(string[] filenames) {
			_measuresFiles = filenames;
		}

		internal void SetTopologyFile(string filename) {
		}

		internal void SetLevelTestsFile(string filename) {
		}

		internal void SetMeasureSelFile(string filename) {
		}

		internal void SetInterpolFile(string filename) {
		}

		/// <summary>
		/// Appends a translated read-only note to the dataset text; calling it twice appends the
		/// note twice. It then disables the adjustment group, the controls of every listed tab and
		/// the survey combo, and hides Reset and OK so that no settings can be applied.
		/// </summary>
		internal void SetReadOnly() {
			txtDataset.ReadOnly = true;
			txtDataset.Text += " (" + MainWindowBase.TranslateTextUI(_parent, "para_msgReadonly") + ")";
			grpAdjType.Enabled = false;
			TransformAdapter.EnableControls(tabGeneral.Controls, false);
			TransformAdapter.EnableControls(tabAdjOutput.Controls, false);
			TransformAdapter.EnableControls(tabAdjInterpol.Controls, false);
			TransformAdapter.EnableControls(tabAdjLevelPole.Controls, false);
			TransformAdapter.EnableControls(tabCorrInstr.Controls, false);
			TransformAdapter.EnableControls(tabCalibrLevelPoles.Controls, false);
			TransformAdapter.EnableControls(tabMeasSel.Controls, false);
			TransformAdapter.EnableControls(tabPoints.Controls, false);
			TransformAdapter.EnableControls(tabStochastic.Controls, false);
			cboSurveyType.Enabled = false;
			btnReset.Visible = false;
			btnOk.Visible = false;
		}
	}
}
