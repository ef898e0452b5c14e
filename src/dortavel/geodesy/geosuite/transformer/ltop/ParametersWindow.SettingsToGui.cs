using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Web;
using System.Windows.Forms;
using dortavel.geodesy.fileeditor.SpecialParsers;
using SourceGrid;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using Settings = dortavel.geodesy.geosuite.transformer.ltop.Properties.Settings;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
    ///<summary>
    /// Window for simple entering of the transformation parameters
    ///</summary>
    public partial class ParametersWindow
    {
        /// <summary>
        /// Sets the status of controls in the GUI according to the given settings
        /// </summary>
        public void SetSettingsToGui(LtopSettings settings)
        {
            // Standard configuration
            if (settings == null)
            {
                // Only a null argument takes this path; the fresh object supplies every other
                // value as its defaults.
                settings = new LtopSettings();
                // The stored integer is cast straight to the enum, so it must match one of the
                // SurveyType values for the switch below to pick a combo entry.
                settings.SurveyApplication = (LtopSettings.SurveyType)Settings.Default.LastSurveyType;
            }

            #region Output tab
            // Project name
            txtDataset.Enabled = settings.DatasetName == null || 
                                 settings.DatasetName.CompareTo(MainForm.LangResx.GetString("para_txtDatasetNameTemp" , MainForm.LangCulture)) != 0;
            // The text box is only overwritten when a name exists; with a null name it keeps
            // whatever text it already held, although the line above still enables it.
            if (settings.DatasetName != null)
                txtDataset.Text = settings.DatasetName;

            // Network type
            switch (settings.SurveyApplication)
            {
                // Each survey type maps to combo positions 0 to 3 in declaration order; a value
                // outside these four cases leaves the current selection untouched.
                case LtopSettings.SurveyType.NationalSurvey:
                    cboSurveyType.SelectedIndex = 0;
                    break;

                case LtopSettings.SurveyType.CadastralSurvey:
                    cboSurveyType.SelectedIndex = 1;
                    break;

                case LtopSettings.SurveyType.EngineeringSurvey:
                    cboSurveyType.SelectedIndex = 2;
                    break;

                case LtopSettings.SurveyType.SpecialApplication:
                    cboSurveyType.SelectedIndex = 3;
                    break;
            }

            // Adjustment type in Preferences / Output
            if (settings.AdjustmentConfiguration.AdjustType != null)
            {
                // Element 0 drives the planimetric combo and element 1 the altimetric one, both
                // using the order None=0, ProvHzOrient=1, Free=2, FixedPointsAsObs=3,
                // Constrained=4; an unlisted value leaves that combo's selection as it was.
                switch (settings.AdjustmentConfiguration.AdjustType[0])
                {
                    case LtopSettings.LtopAdjustment.AdjustmentType.None:
                        cboAdjTypePla.SelectedIndex = 0;
                        break;
                    case LtopSettings.LtopAdjustment.AdjustmentType.ProvHzOrient:
                        cboAdjTypePla.SelectedIndex = 1;
                        break;
                    case LtopSettings.LtopAdjustment.AdjustmentType.Free:
                        cboAdjTypePla.SelectedIndex = 2;
                        break;
                    case LtopSettings.LtopAdjustment.AdjustmentType.FixedPointsAsObs:
                        cboAdjTypePla.SelectedIndex = 3;
                        break;
                    case LtopSettings.LtopAdjustment.AdjustmentType.Constrained:
                        cboAdjTypePla.SelectedIndex = 4;
                        break;
                }
                // Same mapping as above, applied to the altimetric adjustment type.
                switch (settings.AdjustmentConfiguration.AdjustType[1])
                {
                    case LtopSettings.LtopAdjustment.AdjustmentType.None:
                        cboAdjTypeAlt.SelectedIndex = 0;
                        break;
                    case LtopSettings.LtopAdjustment.AdjustmentType.ProvHzOrient:
                        cboAdjTypeAlt.SelectedIndex = 1;
                        break;
                    case LtopSettings.LtopAdjustment.AdjustmentType.Free:
                        cboAdjTypeAlt.SelectedIndex = 2;
                        break;
                    case LtopSettings.LtopAdjustment.AdjustmentType.FixedPointsAsObs:
                        cboAdjTypeAlt.SelectedIndex = 3;
                        break;
                    case LtopSettings.LtopAdjustment.AdjustmentType.Constrained:
                        cboAdjTypeAlt.SelectedIndex = 4;
                        break;
                }
            }

            // Preanalysis
            chkPreanaPla.Checked = settings.AdjustmentConfiguration.Preanalysis;
            // Preanalysis is one flag in the settings, so the altimetric box simply mirrors the
            // planimetric one.
            chkPreanaAlt.Checked = chkPreanaPla.Checked;

            // Robust estimation
            if (settings.AdjustmentConfiguration.RobustCoefficient != null)
            {
                // The check box is ticked only for a coefficient above zero, while the text box
                // always shows the number; a coefficient of 0 shows "0" with the box unticked.
                chkRobustPla.Checked = (settings.AdjustmentConfiguration.RobustCoefficient[0] > 0);
                txtRobustPla.Text = settings.AdjustmentConfiguration.RobustCoefficient[0].ToString();
                // Same rule for the altimetric coefficient in element 1.
                chkRobustAlt.Checked = (settings.AdjustmentConfiguration.RobustCoefficient[1] > 0);
                txtRobustAlt.Text = settings.AdjustmentConfiguration.RobustCoefficient[1].ToString();
            }

            // Maximum iterations
            if (settings.AdjustmentConfiguration.Iterations != null)
            {
                // The value is assigned only when it fits the control's Minimum and Maximum,
                // because NumericUpDown throws ArgumentOutOfRangeException otherwise; an
                // out-of-range count, for example 150 against a maximum of 100, leaves the
                // control's previous value.
                if ((decimal)settings.AdjustmentConfiguration.Iterations[0] <= numIterPla.Maximum &&
                    (decimal)settings.AdjustmentConfiguration.Iterations[0] >= numIterPla.Minimum)
                    numIterPla.Value = (decimal)settings.AdjustmentConfiguration.Iterations[0];
                // Same range guard for the altimetric iteration count in element 1.
                if ((decimal)settings.AdjustmentConfiguration.Iterations[1] <= numIterAlt.Maximum &&
                    (decimal)settings.AdjustmentConfiguration.Iterations[1] >= numIterAlt.Minimum)
                    numIterAlt.Value = (decimal)settings.AdjustmentConfiguration.Iterations[1];
            }
            #endregion

            #region Adjustment tab
            // Break-off limit
            if (settings.AdjustmentConfiguration.BreakOffLimit != null)
            {
                // Break-off limits use the default ToString, so no fixed number of decimals is
                // applied.
                txtBreakOffPla.Text = settings.AdjustmentConfiguration.BreakOffLimit[0].ToString();
                // The altimetric limit comes from element 1 of the same array.
                txtBreakOffAlt.Text = settings.AdjustmentConfiguration.BreakOffLimit[1].ToString();
            }

            // Definition mode

            if (_measuresFiles != null)
            {
                // Free adjust output file
                if (settings.MeasuresFileForFreeAdjustment != null)
                    txtAdjFreeMes.Text = settings.MeasuresFileForFreeAdjustment;
                else
                    txtAdjFreeMes.Text = Path.Combine(Path.GetDirectoryName(_measuresFiles[0]) ,
                                                      Path.GetFileNameWithoutExtension(_measuresFiles[0]) + "_" + 
                                                      MainForm.LangResx.GetString("para_cboAdjTypePla2" , MainForm.LangCulture).Substring(0, 
                                                                         MainForm.LangResx.GetString("para_cboAdjTypePla2" , MainForm.LangCulture).IndexOf(" ("))
                                                                        .ToLower() +
                                                      Path.GetExtension(_measuresFiles[0]));
            } 
            else
                txtAdjFreeMes.Text = MainForm.LangResx.GetString("para_msgNoMeasFile" , MainForm.LangCulture).Substring(0, MainForm.LangResx.GetString("para_msgNoMeasFile" , MainForm.LangCulture).IndexOf(":"));

            // The enum values are cast straight to indexes, so the order of the items in each
            // combo has to match the numeric values of FreeDefinitionModePlanimetry and
            // FreeDefinitionModeAltimetry.
            cboAdjFreeModePla.SelectedIndex = (int)settings.AdjustmentConfiguration.FreeAdjustDefinition.FreeDefinitionModePlanimetry;
            // Altimetric definition mode, set by the same cast.
            cboAdjFreeModeAlt.SelectedIndex = (int)settings.AdjustmentConfiguration.FreeAdjustDefinition.FreeDefinitionModeAltimetry;
            
            // Fixed point name
            if (settings.AdjustmentConfiguration.FreeAdjustDefinition.FixedPointName != null)
            {
                // The saved fixed point name takes priority over anything found in the
                // measurements; element 0 is planimetric and element 1 altimetric.
                cboFreeFixedPtPla.Text = settings.AdjustmentConfiguration.FreeAdjustDefinition.FixedPointName[0];
                // Altimetric fixed point from element 1 of the same array.
                cboFreeFixedPtAlt.Text = settings.AdjustmentConfiguration.FreeAdjustDefinition.FixedPointName[1];

                // Reference azimuth
                cboFreeAziPt.Text = settings.AdjustmentConfiguration.FreeAdjustDefinition.RefAziPointName;
                // "AZ" maps to index 1 and "AP" to index 0. A null or other code clears the
                // selection.
                if (settings.AdjustmentConfiguration.FreeAdjustDefinition.RefAziType != null &&
                    settings.AdjustmentConfiguration.FreeAdjustDefinition.RefAziType.CompareTo("AZ") == 0)
                    cboFreeAziType.SelectedIndex = 1;
                else if (settings.AdjustmentConfiguration.FreeAdjustDefinition.RefAziType != null &&
                         settings.AdjustmentConfiguration.FreeAdjustDefinition.RefAziType.CompareTo("AP") == 0)
                    cboFreeAziType.SelectedIndex = 0;
                else
                    cboFreeAziType.SelectedIndex = -1;
                // The azimuth value is written only when a reference type was recognised and the
                // value is not NaN, formatted with five decimals, so 123.4 becomes "123.40000";
                // otherwise the text box keeps its previous content.
                if (cboFreeAziType.SelectedIndex > -1 &&
                    !Double.IsNaN(settings.AdjustmentConfiguration.FreeAdjustDefinition.RefAziValue))
                    txtFreeAziValue.Text = settings.AdjustmentConfiguration.FreeAdjustDefinition.RefAziValue.ToString("0.00000");

                // Tags
                cboFreeFixedPtPla.Tag = cboFreeFixedPtPla.Text;
                // Each Tag, including the one set on the line above, keeps a copy of the value
                // exactly as loaded, separate from whatever the user later types into the control.
                cboFreeFixedPtAlt.Tag = cboFreeFixedPtAlt.Text;
                // Copy of the azimuth point name as loaded.
                cboFreeAziPt.Tag = cboFreeAziPt.Text;
                // The type combo stores its index rather than its text, so a cleared selection is
                // kept as -1.
                cboFreeAziType.Tag = cboFreeAziType.SelectedIndex;
                // Copy of the azimuth value text, which is empty or unchanged when the value was
                // NaN or no type was recognised.
                txtFreeAziValue.Tag = txtFreeAziValue.Text;
            } 
            // Otherwise search in the measurements
            else if (_measuresFictiveAzimuths.Count > 0)
            {
                // Fallback used only when the settings carry no fixed point names: the first
                // fictive azimuth found in the measurements fills the free-adjustment fields. Any
                // cast or index failure is swallowed, so the fields set before the failure stay as
                // they are.
                try
                {

                    // Selecting mode 0 here overrides the mode just loaded from the settings.
                    cboAdjFreeModePla.SelectedIndex = 0;
                    // Element 1 of the first entry is cast to the station record, element 2 below
                    // to the measure record.
                    MeasuresFile.TerrestrialStation statFictiveAzi = (MeasuresFile.TerrestrialStation)_measuresFictiveAzimuths[0][1];

                    // Point name and optional type are joined and trailing blanks trimmed; a name
                    // "1001" with a null type gives "1001".
                    cboFreeFixedPtPla.Text = (statFictiveAzi.PointName + (statFictiveAzi.PointType == null ? "" : statFictiveAzi.PointType)).TrimEnd();

                    // The measure holds the target of the fictive azimuth and its observed value.
                    MeasuresFile.TerrestrialMeasure tmeasazi = (MeasuresFile.TerrestrialMeasure)_measuresFictiveAzimuths[0][2];

                    // The target name and optional type are joined and trimmed the same way as the
                    // station name.
                    cboFreeAziPt.Text = (tmeasazi.TargetName + (tmeasazi.TargetType == null ? "" : tmeasazi.TargetType)).TrimEnd();
                    // Only an observation type of exactly "AZ" selects index 1; every other type,
                    // "AP" included, selects index 0.
                    if (tmeasazi.ObsType == "AZ")
                        cboFreeAziType.SelectedIndex = 1;
                    else
                        cboFreeAziType.SelectedIndex = 0;
                    // The measured value is cast to double and shown with five decimals, the same
                    // format as a saved reference azimuth.
                    txtFreeAziValue.Text = ((double)tmeasazi.MeasValue).ToString("0.00000");
                }
                catch (Exception)
                { }
            }
            // Both flags are applied whichever branch above ran, or if neither did.
            chkFreeAdjMesFile.Checked = settings.AdjustmentConfiguration.FreeAdjustDefinition.SeparateMesFile;
            chkAdjFreeMesGen.Checked = settings.AdjustmentConfiguration.FreeAdjustDefinition.GenerateParamsAutomatically;

            #endregion

            #region Datum tab
            #region Coordinate reference system of points
            // Coordinate file
            cboCoordinateFile.Enabled = false;
            // The combo is disabled while its text is set and the points are loaded, then
            // re-enabled.
            cboCoordinateFile.Text = settings.Datum.CoordinatesFilePath;
            // The false flag is passed through unchanged; this load runs before the control-point
            // section below reads point names from gridPoints.
            LoadPointsFromFile(cboCoordinateFile.Text , false);
            // The combo is re-enabled once the points have been loaded.
            cboCoordinateFile.Enabled = true;
            // Coordinate reference system
            if (settings.Datum.ReferenceSystemCode == null)
            {
                // With no reference system code the localized "other" entry is chosen, and the
                // ellipsoid semi-axis and eccentricity go straight into the visible text boxes.
                cboRefSys.SelectedItem = MainForm.LangResx.GetString("para_cboRefSysOther" , MainForm.LangCulture);
                if (settings.Datum.EllipsoidDefinition != null)
                {
                    // Element 0 of the ellipsoid definition goes to the A box.
                    txtEllipsoidA.Text = settings.Datum.EllipsoidDefinition[0].ToString();
                    // Element 1 goes to the E2 box.
                    txtEllipsoidE2.Text = settings.Datum.EllipsoidDefinition[1].ToString();
                }
            }
            else
            {
                // The first item whose text, after replacing "(MN" with "(LV", starts with the
                // saved code is selected, so a code written with LV matches an item labelled with
                // MN. When nothing matches, the selection is left as it was.
                for (int i = 0; i < cboRefSys.Items.Count; i++)
                    if (cboRefSys.Items[i].ToString().Replace("(MN" , "(LV").StartsWith(settings.Datum.ReferenceSystemCode))
                    {
                        cboRefSys.SelectedIndex = i;
                        break;
                    }

                // Ellipsoid values are also read when a known system was selected.
                if (settings.Datum.EllipsoidDefinition != null)
                {
                    // With a known system the ellipsoid values go only into the Tags, so the
                    // visible text of these boxes is not changed here.
                    txtEllipsoidA.Tag = settings.Datum.EllipsoidDefinition[0].ToString();
                    txtEllipsoidE2.Tag = settings.Datum.EllipsoidDefinition[1].ToString();
                }
            }
            #endregion

            #region Fundamental point
            // Fundamental point 
            txtFundPtName.Text = settings.Datum.FundPointName;
            // The radio button reflects whether the fundamental point is the centre of gravity of
            // the points.
            radFundPtCog.Checked = settings.Datum.FundPointIsCogCoord;
            if (settings.Datum.FundPointIsCogCoord)
            {
                // Saved coordinates are kept only in the Tags here; the visible values are
                // recomputed below.
                if (settings.Datum.FundPointCoordinates != null)
                {
                    txtFundPtE.Tag = settings.Datum.FundPointCoordinates[0].ToString();
                    txtFundPtN.Tag = settings.Datum.FundPointCoordinates[1].ToString();
                    txtFundPtH.Tag = settings.Datum.FundPointCoordinates[2].ToString();
                }

                // The centre of gravity is computed from the points available after the coordinate
                // file load above.
                double[] cogCoord = ComputeCogCoordinates();
                // Two or more values fill E and N, and H comes from a third value or is shown as
                // "0.0000"; a result of [2600000.1, 1200000.2] gives E "2600000.1000", N
                // "1200000.2000" and H "0.0000". A shorter result is treated as a height only,
                // with E and N set to zero.
                if (cogCoord.Length >= 2)
                {
                    txtFundPtE.Text = cogCoord[0].ToString("0.0000");
                    txtFundPtN.Text = cogCoord[1].ToString("0.0000");
                    if (cogCoord.Length == 3)
                        txtFundPtH.Text = cogCoord[2].ToString("0.0000");
                    else
                        txtFundPtH.Text = "0.0000";
                }
                else
                {
                    // Single-value case: E and N are zeroed and element 0 becomes the height.
                    txtFundPtE.Text = "0.0000";
                    txtFundPtN.Text = "0.0000";
                    txtFundPtH.Text = cogCoord[0].ToString("0.0000");
                }
            }
            else if (settings.Datum.FundPointCoordinates != null)
            {
                // Fixed coordinates use the default ToString, unlike the four-decimal format of
                // the computed centre of gravity.
                txtFundPtE.Text = settings.Datum.FundPointCoordinates[0].ToString();
                txtFundPtN.Text = settings.Datum.FundPointCoordinates[1].ToString();
                txtFundPtH.Text = settings.Datum.FundPointCoordinates[2].ToString();
            }
            #endregion

            #region Control points
            // Layout is suspended while control points are set and resumed before the support
            // points are counted.
            gridPoints.SuspendLayout();
            // Explicit control point names take priority; only when none are saved are control
            // points derived by removing the saved variable points from all points in the grid.
            // Element 0 is applied with column 2 and element 1 with column 3.
            if (settings.Datum.ControlPointsNames != null && settings.Datum.ControlPointsNames.Length != 0)
            {
                // Planimetric control points, applied with column 2.
                SetControlPoints(settings.Datum.ControlPointsNames[0], 2, true);
                // Altimetric control points, applied with column 3.
                SetControlPoints(settings.Datum.ControlPointsNames[1], 3, true);

                // With automatic parameter generation in a free planimetric adjustment, the
                // free-adjustment stations follow the mode. FixedPtAndFictiveAzi uses the fixed
                // point alone. FixedPtsAndScale uses the fixed point and the azimuth point. Other
                // modes set nothing here.
                if (settings.AdjustmentConfiguration.AdjustType[0] == LtopSettings.LtopAdjustment.AdjustmentType.Free &&
                    settings.AdjustmentConfiguration.FreeAdjustDefinition.GenerateParamsAutomatically &&
                    cboFreeFixedPtPla.Text != "")
                {
                    if (settings.AdjustmentConfiguration.FreeAdjustDefinition.FreeDefinitionModePlanimetry ==
                        LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi)
                        SetFreeAdjStPla(new[] { cboFreeFixedPtPla.Text });
                    else if (settings.AdjustmentConfiguration.FreeAdjustDefinition.FreeDefinitionModePlanimetry ==
                             LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtsAndScale)
                        SetFreeAdjStPla(new[] { cboFreeFixedPtPla.Text, cboFreeAziPt.Text });
                }

                // For altimetry, automatic stations are set only in FixedPt mode and only
                // with a fixed point name present.
                if (settings.AdjustmentConfiguration.AdjustType[1] == LtopSettings.LtopAdjustment.AdjustmentType.Free &&
                    settings.AdjustmentConfiguration.FreeAdjustDefinition.GenerateParamsAutomatically &&
                    cboFreeFixedPtAlt.Text != "" &&
                    settings.AdjustmentConfiguration.FreeAdjustDefinition.FreeDefinitionModeAltimetry ==
                        LtopSettings.LtopAdjustment.FreeAdjustDef.AltimetricDefinitionMode.FixedPt)
                    SetFreeAdjStAlt(cboFreeFixedPtAlt.Text);
            }
            else if (settings.Datum.VariablePointsNames != null && settings.Datum.VariablePointsNames.Length != 0)
            {
                // Retrieve available points
                List<string> controlPtsPla = new List<string>();
                // The two lists start as copies of the same names so each dimension can drop its
                // own variable points.
                List<string> controlPtsAlt = new List<string>();
                // Row 0 is skipped, and every non-null name in column 1 goes into both lists, so
                // each point starts as a control point in planimetry and altimetry.
                for (int r = 1; r < gridPoints.RowsCount; r++)
                {
                    if (gridPoints[r, 1].Value != null)
                    {
                        // The same name goes into both lists.
                        controlPtsPla.Add(gridPoints[r, 1].Value.ToString());
                        controlPtsAlt.Add(gridPoints[r, 1].Value.ToString());
                    }
                }

                // Remove the variable points
                for (int p1 = 0; p1 < settings.Datum.VariablePointsNames[0].Length; p1++)
                {
                    // Remove drops only the first match, so a name listed twice in the grid still
                    // remains once after its variable entry is removed.
                    if (controlPtsPla.Contains(settings.Datum.VariablePointsNames[0][p1]))
                        controlPtsPla.Remove(settings.Datum.VariablePointsNames[0][p1]);
                }
                // Element 1 holds the altimetric variable points.
                for (int p2 = 0; p2 < settings.Datum.VariablePointsNames[1].Length; p2++)
                {
                    // Same removal for the altimetric list.
                    if (controlPtsAlt.Contains(settings.Datum.VariablePointsNames[1][p2]))
                        controlPtsAlt.Remove(settings.Datum.VariablePointsNames[1][p2]);
                }
                // The remaining names become control points, planimetric with column 2 and the
                // flag true.
                SetControlPoints(controlPtsPla.ToArray(), 2, true);
                // Altimetric names go to column 3 with the flag false, unlike the explicit-name
                // path above, which passes true for both.
                SetControlPoints(controlPtsAlt.ToArray(), 3, false);
            }
            // Layout resumes on every path, including when neither list of names is present.
            gridPoints.ResumeLayout();
            // The count is refreshed after the grid reaches its final state, whichever path ran.
            UpdateSupportPointsCount();
            #endregion
            #endregion

            #region Model tab
            // Model tab flags are copied directly.
            chkAziRed.Checked = settings.FunctionalModel.AzimuthReduction;
            // Geoid deviation flag, copied directly.
            chkVertDevGeoid.Checked = settings.FunctionalModel.ConsiderVerDevGeoidQuotes;

            // Principle of reduction of distances
            switch (settings.FunctionalModel.DistanceReductionMode)
            {
                // Only these two reduction modes map to combo entries; any other value leaves the
                // selection unchanged.
                case LtopSettings.LtopFunctional.DistRedMode.VerticalAngles:
                    cboDistRed.SelectedIndex = 0;
                    break;
                // Heights-only reduction maps to index 1.
                case LtopSettings.LtopFunctional.DistRedMode.HeightsOnly:
                    cboDistRed.SelectedIndex = 1;
                    break;
            }

            #region Model/Adjustment Constants tab/GNSS-Consants tab
            // Session names and parameters
            if (settings.FunctionalModel.GnssSessionParam != null)
            {
                // One header row plus one row per session; when the array is null the grid keeps
                // its current rows.
                gridGnss.RowsCount = settings.FunctionalModel.GnssSessionParam.Length + 1;
                // Session i goes to grid row i + 1.
                for (int i = 0; i < settings.FunctionalModel.GnssSessionParam.Length; i++)
                 { 
                     // The ten cells follow the order name, the planimetric parameters (E and N
                     // translations, H rotation, EN scale), the altimetric parameters (H
                     // translation, N and E rotations, H scale), then the comment, so the column
                     // order of the grid must match this array.
                     LoadGnssGridLine(
                        i + 1,
                        new object[]
                         {
                             settings.FunctionalModel.GnssSessionParam[i].Name,
                             settings.FunctionalModel.GnssSessionParam[i].TranslationE,
                             settings.FunctionalModel.GnssSessionParam[i].TranslationN,
                             settings.FunctionalModel.GnssSessionParam[i].RotationH,
                             settings.FunctionalModel.GnssSessionParam[i].ScaleEN,
                             settings.FunctionalModel.GnssSessionParam[i].TranslationH,
                             settings.FunctionalModel.GnssSessionParam[i].RotationN,
                             settings.FunctionalModel.GnssSessionParam[i].RotationE,
                             settings.FunctionalModel.GnssSessionParam[i].ScaleH,
                             settings.FunctionalModel.GnssSessionParam[i].Comment
                         }
                        );
                }
            }
            #endregion
            #endregion

            #region Stochastical model tab
            #region Standard errors
            // Directions,azimuths and distances
            txtStdDevDir.Text = settings.StochasticModel.StdDevDirections.ToString("0.00");
            // Standard errors are shown with two decimals, so 0.456 becomes "0.46".
            txtStdDevAzi.Text = settings.StochasticModel.StdDevAzimuths.ToString("0.00");
            // Centering error, same two-decimal format.
            txtStdDevCenter.Text = settings.StochasticModel.StdDevCentering.ToString("0.00");

            // The distance error model has three terms, shown as A, B and C.
            if (settings.StochasticModel.StdDevDistances != null)
            {
                // Term A from element 0.
                txtStdDevDistA.Text = settings.StochasticModel.StdDevDistances[0].ToString("0.00"); 
                // Term B from element 1.
                txtStdDevDistB.Text = settings.StochasticModel.StdDevDistances[1].ToString("0.00");
                // Term C from element 2.
                txtStdDevDistC.Text = settings.StochasticModel.StdDevDistances[2].ToString("0.00");
            }
            // The instrument name is set as free text, so it need not match a combo item.
            cboStdDevDistInstr.Text = settings.StochasticModel.StdDevDistancesInstrument;

            // GNSS and points
            if (settings.StochasticModel.StdDevGnssCoordinates != null)
                txtStdDevGnssPla.Text = settings.StochasticModel.StdDevGnssCoordinates[0].ToString("0.00");
            // Only element 0 is used here for planimetry; element 1 of the GNSS and point arrays
            // is applied in the altimetric part below.
            if (settings.StochasticModel.StdDevPointsCoordinates != null)
                txtStdDevCoordPla.Text = settings.StochasticModel.StdDevPointsCoordinates[0].ToString("0.00");
            #endregion

            #region GRID CONTROLS
            #region Groups directions
            // One header row plus one row per group; an empty array leaves just the header. The
            // grid is disabled while filling and re-enabled afterwards.
            gridGroupsDir.RowsCount = (settings.StochasticModel.GroupsDirectionsArray.Length == 0) ? 1 : settings.StochasticModel.GroupsDirectionsArray.Length + 1;
            // Disabled during the filling loop below.
            gridGroupsDir.Enabled = false;
            // Group i goes to grid row i + 1.
            for (int i = 0; i < settings.StochasticModel.GroupsDirectionsArray.Length; i++)
            {
                // Only the group id is loaded with the row; the instrument and standard error
                // cells start empty.
                LoadGroupsDirGridLine(i + 1, new object[]
                                              {
                                                  settings.StochasticModel.GroupsDirectionsArray[i].GroupId, 
                                                  null, 
                                                  null
                                              });
                // The instrument cell is filled only when a name exists.
                if (settings.StochasticModel.GroupsDirectionsArray[i].InstrumentName != null)
                    gridGroupsDir[i + 1, 2].Value = settings.StochasticModel.GroupsDirectionsArray[i].InstrumentName;
                // A standard error of 0 leaves column 3 empty rather than showing zero.
                if (settings.StochasticModel.GroupsDirectionsArray[i].StdDev != 0)
                    gridGroupsDir[i + 1, 3].Value = settings.StochasticModel.GroupsDirectionsArray[i].StdDev;
            }
            // Re-enabled once every group row is loaded.
            gridGroupsDir.Enabled = true;
            #endregion

            #region Groups azimuths
            // Same row rule as the direction groups: a header row plus one row per azimuth group.
            gridGroupsAzi.RowsCount = (settings.StochasticModel.GroupsAzimuthsArray.Length == 0) ? 1 : settings.StochasticModel.GroupsAzimuthsArray.Length + 1;
            // Disabled during the filling loop below.
            gridGroupsAzi.Enabled = false;
            // Group i goes to grid row i + 1.
            for (int i = 0; i < settings.StochasticModel.GroupsAzimuthsArray.Length; i++)
            {
                // The group id is loaded first; the other cells start empty.
                LoadGroupsAziGridLine(i + 1, new object[]
                                              {
                                                  settings.StochasticModel.GroupsAzimuthsArray[i].GroupId, 
                                                  null, 
                                                  null
                                              });
                // Column 2 is filled only when Unknown is non-empty; an empty string leaves the
                // cell blank.
                if (settings.StochasticModel.GroupsAzimuthsArray[i].Unknown.Length > 0)
                    gridGroupsAzi[i + 1, 2].Value = settings.StochasticModel.GroupsAzimuthsArray[i].Unknown;
                // A standard error of 0 again leaves column 3 empty.
                if (settings.StochasticModel.GroupsAzimuthsArray[i].StdDev != 0)
                    gridGroupsAzi[i + 1, 3].Value = settings.StochasticModel.GroupsAzimuthsArray[i].StdDev;
            }
            // Re-enabled once every azimuth group is loaded.
            gridGroupsAzi.Enabled = true;
            #endregion

            #region Groups distances
            // Header row plus one row per distance group.
            gridGroupsDist.RowsCount = (settings.StochasticModel.GroupsDistancesArray.Length == 0) ? 1 : settings.StochasticModel.GroupsDistancesArray.Length + 1;
            // Disabled during the filling loop below.
            gridGroupsDist.Enabled = false;
            // Group i goes to grid row i + 1.
            for (int i = 0; i < settings.StochasticModel.GroupsDistancesArray.Length; i++)
            {
                // Seven cells: id, instrument, addition constant, scale correction, and three
                // zeroes that stand in the A, B and C columns until they are overwritten below.
                LoadGroupsDistGridLine(i + 1, new object[]
                                               {
                                                   settings.StochasticModel.GroupsDistancesArray[i].GroupId,
                                                   settings.StochasticModel.GroupsDistancesArray[i].InstrumentName,
                                                   settings.StochasticModel.GroupsDistancesArray[i].AddConst,
                                                   settings.StochasticModel.GroupsDistancesArray[i].ScaleCorr,
                                                   0d,
                                                   0d,
                                                   0d
                                               });
                // The A, B and C cells are replaced only if the group has an instrument name or
                // any non-zero term; a group with no name and A, B and C all 0 keeps the zeroes
                // from the row load.
                if (settings.StochasticModel.GroupsDistancesArray[i].InstrumentName != null ||
                    settings.StochasticModel.GroupsDistancesArray[i].A != 0 || settings.StochasticModel.GroupsDistancesArray[i].B != 0 ||
                    settings.StochasticModel.GroupsDistancesArray[i].C != 0)
                {
                    // Term A goes to column 5.
                    gridGroupsDist[i + 1, 5].Value = settings.StochasticModel.GroupsDistancesArray[i].A;
                    // Term B goes to column 6.
                    gridGroupsDist[i + 1, 6].Value = settings.StochasticModel.GroupsDistancesArray[i].B;
                    // Term C goes to column 7.
                    gridGroupsDist[i + 1, 7].Value = settings.StochasticModel.GroupsDistancesArray[i].C;
                }
            }
            // Re-enabled once every distance group is loaded.
            gridGroupsDist.Enabled = true;
            #endregion

            #region Addition and scale corrections
            // Header row plus one row per fixed addition constant.
            gridCorrAdd.RowsCount = (settings.StochasticModel.FixedAdditionConstantsArray.Length == 0) ? 1 : settings.StochasticModel.FixedAdditionConstantsArray.Length + 1;
            // Disabled during the filling loop below.
            gridCorrAdd.Enabled = false;
            // Constant i goes to grid row i + 1.
            for (int i = 0; i < settings.StochasticModel.FixedAdditionConstantsArray.Length; i++)
            {
                // The value cell starts empty and is filled below according to ValueType.
                LoadCorrAddGridLine(i + 1, new object[]
                                            {
                                                settings.StochasticModel.FixedAdditionConstantsArray[i].GroupId,
                                                null
                                            });
                // A ValueType of 0 shows the stored value in column 2; any other type with a NaN
                // value sets the cell to null, and any other type with a real number leaves the
                // cell as loaded.
                if (settings.StochasticModel.FixedAdditionConstantsArray[i].ValueType == 0)
                    gridCorrAdd[i + 1, 2].Value = settings.StochasticModel.FixedAdditionConstantsArray[i].Value;
                else  
                    if (Double.IsNaN(settings.StochasticModel.FixedAdditionConstantsArray[i].Value))
                        gridCorrAdd[i + 1, 2].Value = null;
            }
            // Re-enabled once every addition constant is loaded.
            gridCorrAdd.Enabled = true;

            // Header row plus one row per fixed scale correction.
            gridCorrScale.RowsCount = (settings.StochasticModel.FixedScaleCorrectionsArray.Length == 0) ? 1 : settings.StochasticModel.FixedScaleCorrectionsArray.Length + 1;
            // Disabled during the filling loop below.
            gridCorrScale.Enabled = false;
            // Correction i goes to grid row i + 1.
            for (int i = 0; i < settings.StochasticModel.FixedScaleCorrectionsArray.Length; i++)
            {
                // The value cell starts empty and is filled below according to ValueType.
                LoadCorrScaleGridLine(i + 1, new object[]
                                              {
                                                  settings.StochasticModel.FixedScaleCorrectionsArray[i].GroupId,
                                                  null
                                              });
                // Same ValueType rule as the addition constants: type 0 shows the value, NaN
                // clears the cell.
                if (settings.StochasticModel.FixedScaleCorrectionsArray[i].ValueType == 0) 
                    gridCorrScale[i + 1, 2].Value = settings.StochasticModel.FixedScaleCorrectionsArray[i].Value;
                else
                    if (Double.IsNaN(settings.StochasticModel.FixedScaleCorrectionsArray[i].Value))
                        gridCorrScale[i + 1, 2].Value = null;

            }
            // Re-enabled once every scale correction is loaded.
            gridCorrScale.Enabled = true;
            #endregion

            // Runs after all five group grids are filled, so it sees every loaded group.
            AnalyzeUsedObsGroups();
            #endregion

            // Vertical angles, distances and heights/heights differences
            txtStdDevVert.Text = settings.StochasticModel.StdDevVerticalAngles.ToString("0.00");
            // Altimetric standard errors use the same two-decimal format as the planimetric ones.
            txtStdDevVertDistAcc.Text = settings.StochasticModel.StdDevDistancesAccessiblePts.ToString("0.00");
            // Inaccessible-point distances, same format.
            txtStdDevVertDistInacc.Text = settings.StochasticModel.StdDevDistancesInaccessiblePts.ToString("0.00");
            // Accessible-point height differences, same format.
            txtStdDevHiHsAcc.Text = settings.StochasticModel.StdDevHiHsDiffAccessiblePts.ToString("0.00");
            // Inaccessible-point height differences, same format.
            txtStdDevHiHsInacc.Text = settings.StochasticModel.StdDevHiHsDiffInaccessiblePts.ToString("0.00");
            // Levelling height differences, same format.
            txtStdDevGroupLevelling.Text = settings.StochasticModel.StdDevHeightDiffLevelling.ToString("0.00");

            // GNSS and points
            if (settings.StochasticModel.StdDevGnssCoordinates != null)
                txtStdDevGnssAlt.Text = settings.StochasticModel.StdDevGnssCoordinates[1].ToString("0.00");
            // Element 1 of the point coordinate errors feeds the altimetric box, matching the
            // element 0 used earlier for planimetry.
            if (settings.StochasticModel.StdDevPointsCoordinates != null)
                txtStdDevCoordAlt.Text = settings.StochasticModel.StdDevPointsCoordinates[1].ToString("0.00");

            // Reciprocal handling
            switch (settings.StochasticModel.ReciprocalHeightDifferencesHandling)
            {
                // The three reciprocal modes map to indexes 0 to 2; any other value leaves the
                // selection unchanged.
                case LtopSettings.LtopStochastic.ReciprocalHeightDiffMode.Individual:
                    cboReciprocalHandling.SelectedIndex = 0;
                    break;
                // Unilateral maps to index 1.
                case LtopSettings.LtopStochastic.ReciprocalHeightDiffMode.Unilateral:
                    cboReciprocalHandling.SelectedIndex = 1;
                    break;
                // Averaged maps to index 2.
                case LtopSettings.LtopStochastic.ReciprocalHeightDiffMode.Averaged:
                    cboReciprocalHandling.SelectedIndex = 2;
                    break;
            }
            // The factor uses the default ToString, with no fixed decimals.
            txtReciprocalFactor.Text = settings.StochasticModel.NonReciprocalMultFactor.ToString();

            // Refraction
            txtRefracCoeff.Text = settings.StochasticModel.RefractionCoefficient.ToString();
            // The refraction coefficient on the line above and its standard error both use the
            // default ToString.
            txtRefracStdDev.Text = settings.StochasticModel.StdDevRefraction.ToString();
            #endregion

            #region Quality and reliability tab
            #region Reliability and quality
            // Only the levels 39 and 95 are mapped, to indexes 0 and 1; any other level leaves the
            // combo as it was.
            if (settings.QualityReliability.ConfidenceLevel == 39)
                cboRelConfidence.SelectedIndex = 0;
            else if (settings.QualityReliability.ConfidenceLevel == 95)
                cboRelConfidence.SelectedIndex = 1;
            // The reliability check flag is copied directly.
            chkRelAv93.Checked = settings.QualityReliability.CheckAv93Reliability;
            // The tolerance level counts from 1 while the combo counts from 0, so level 2 selects
            // index 1; a level of 0 or less leaves the selection unchanged.
            if (settings.QualityReliability.ToleranceLevel > 0)
                cboRelTol.SelectedIndex = settings.QualityReliability.ToleranceLevel - 1;
            // Category codes 1, 2, 3, 6 and 7 map to indexes 0 to 4, so code 6 selects index 3;
            // any other code, such as 4, leaves the selection unchanged.
            switch (settings.QualityReliability.PointCategory)
            {
                case 1:
                    // Category 1 maps to index 0.
                    cboRelCat.SelectedIndex = 0;
                    break;
                // Category 2 maps to index 1.
                case 2:
                    cboRelCat.SelectedIndex = 1;
                    break;
                // Category 3 maps to index 2.
                case 3:
                    cboRelCat.SelectedIndex = 2;
                    break;
                // Category 6 maps to index 3.
                case 6:
                    cboRelCat.SelectedIndex = 3;
                    break;
                // Category 7 maps to index 4.
                case 7:
                    cboRelCat.SelectedIndex = 4;
                    break;
            }

            // The three external reliability modes map to indexes 0 to 2; an unlisted value leaves
            // the selection unchanged.
            switch (settings.QualityReliability.ExternalReliabilityCalculation)
            {
                case LtopSettings.LtopQualityReliability.ExternalReliabilityCalcMode.None:
                    cboRelCalcMethod.SelectedIndex = 0;
                    break;
                case LtopSettings.LtopQualityReliability.ExternalReliabilityCalcMode.BiggestNa:
                    // BiggestNa maps to index 1.
                    cboRelCalcMethod.SelectedIndex = 1;
                    break;
                case LtopSettings.LtopQualityReliability.ExternalReliabilityCalcMode.Rectangle:
                    // Rectangle maps to index 2.
                    cboRelCalcMethod.SelectedIndex = 2;
                    break;
            }
            #endregion
            #region Upper limits
            // The limits are split by dimension, element 0 planimetric and element 1 altimetric.
            if (settings.QualityReliability.LimitWi != null)
            {
                // Planimetric limit from element 0.
                txtRelWiPla.Text = settings.QualityReliability.LimitWi[0].ToString();
                // Altimetric limit from element 1.
                txtRelWiAlt.Text = settings.QualityReliability.LimitWi[1].ToString();
            }

            // The settings hold one chi-squared limit, so the same text appears in both boxes.
            txtRelChi2Pla.Text = settings.QualityReliability.LimitChiSquared.ToString();
            txtRelChi2Alt.Text = txtRelChi2Pla.Text;

            // Second-kind error limits are split by dimension like the limits above.
            if (settings.QualityReliability.LimitErrorSecondKind != null)
            {
                // Planimetric limit from element 0.
                txtRelErr2ndPla.Text = settings.QualityReliability.LimitErrorSecondKind[0].ToString();
                // Altimetric limit from element 1.
                txtRelErr2ndAlt.Text = settings.QualityReliability.LimitErrorSecondKind[1].ToString();
            }
            #endregion

            #region Error grid controls
            // Relative error ellipses
            if (settings.QualityReliability.RelativeErrorEllipses != null)
            {
                // Header row plus one row per point pair; each pair supplies its two values,
                // elements 0 and 1, to the row. A null array leaves the grid's current rows in
                // place.
                gridRelEll.RowsCount = settings.QualityReliability.RelativeErrorEllipses.Length + 1;
                for (int i = 0; i < settings.QualityReliability.RelativeErrorEllipses.Length; i++) 
                    LoadRelEllGridLine(i + 1, new object[]
                                               {
                                                   settings.QualityReliability.RelativeErrorEllipses[i][0],
                                                   settings.QualityReliability.RelativeErrorEllipses[i][1]
                                               });
            }

            // Relative error rectangles
            if (settings.QualityReliability.RelativeReliabilityRectangles != null)
            {
                // Same layout for relative reliability rectangles: header row plus one row per
                // pair.
                gridRelRect.RowsCount = settings.QualityReliability.RelativeReliabilityRectangles.Length + 1;
                for (int i = 0; i < settings.QualityReliability.RelativeReliabilityRectangles.Length; i++)
                    LoadRelRectGridLine(i + 1, new object[]
                                                {
                                                    settings.QualityReliability.RelativeReliabilityRectangles[i][0],
                                                    settings.QualityReliability.RelativeReliabilityRectangles[i][1]
                                                });
            }

            // Relative error heights
            if (settings.QualityReliability.RelativeErrorsAltimetry != null)
            {
                // Same layout for relative altimetric errors.
                gridRelErrAlt.RowsCount = settings.QualityReliability.RelativeErrorsAltimetry.Length + 1;
                for (int i = 0; i < settings.QualityReliability.RelativeErrorsAltimetry.Length; i++)
                    LoadRelErrAltGridLine(i + 1, new object[]
                                                  {
                                                      settings.QualityReliability.RelativeErrorsAltimetry[i][0],
                                                      settings.QualityReliability.RelativeErrorsAltimetry[i][1]
                                                  });
            }

            // Relative error altimetry points
            if (settings.QualityReliability.RelativeReliabilitiesAltimetry != null)
            {
                // Same layout for relative altimetric reliabilities.
                gridRelReliabilityAlt.RowsCount = settings.QualityReliability.RelativeReliabilitiesAltimetry.Length + 1;
                for (int i = 0; i < settings.QualityReliability.RelativeReliabilitiesAltimetry.Length; i++)
                    LoadRelReliabilityAltGridLine(i + 1, new object[]
                                                          {
                                                              settings.QualityReliability.RelativeReliabilitiesAltimetry[i][0],
                                                              settings.QualityReliability.RelativeReliabilitiesAltimetry[i][1]
                                                          });
            }
            #endregion
            #endregion

            #region Output tab
            #region Language and title lines
            // A saved language id of de, fr, it or en selects indexes 0 to 3; any other id leaves
            // the combo unchanged, and a null id falls back to the interface language below.
            if (settings.OutputSettings.LanguageId != null)
            {
                if (settings.OutputSettings.LanguageId.CompareTo("de") == 0)
                    cboOutLang.SelectedIndex = 0;
                else if (settings.OutputSettings.LanguageId.CompareTo("fr") == 0)
                    cboOutLang.SelectedIndex = 1;
                else if (settings.OutputSettings.LanguageId.CompareTo("it") == 0)
                    cboOutLang.SelectedIndex = 2;
                else if (settings.OutputSettings.LanguageId.CompareTo("en") == 0)
                    cboOutLang.SelectedIndex = 3;
            } 
            else
            {
                // Fallback to the interface language id, mapped in the same order.
                if (MainForm.LangId.CompareTo("de") == 0)
                    cboOutLang.SelectedIndex = 0;
                else if (MainForm.LangId.CompareTo("fr") == 0)
                    cboOutLang.SelectedIndex = 1;
                else if (MainForm.LangId.CompareTo("it") == 0)
                    cboOutLang.SelectedIndex = 2;
                else if (MainForm.LangId.CompareTo("en") == 0)
                    cboOutLang.SelectedIndex = 3;
            }

            // Both title lines are read together when the array exists.
            if (settings.OutputSettings.TitleLines != null) 
            {
                // First title line from element 0.
                txtOutTitle1.Text = settings.OutputSettings.TitleLines[0];
                // Second title line from element 1.
                txtOutTitle2.Text = settings.OutputSettings.TitleLines[1];
            }
            #endregion

            #region Additional matrices
            // Output options are copied directly from their flags.
            chkOutNormalMat.Checked = settings.OutputSettings.WriteNormalEquMatrices;
            // Variance-covariance matrices flag.
            chkOutVarCovarMat.Checked = settings.OutputSettings.WriteVarianceCovarMatrices;
            // Coefficient matrix flag.
            chkOutCoeffMat.Checked = settings.OutputSettings.WriteCoefficientsMatrix;
            // IS units flag.
            chkOutISUnits.Checked = settings.OutputSettings.WriteIsUnits;
            // Print file flag.
            chkOutOldPrn.Checked = settings.OutputSettings.WritePrnFile;
            // The lines-per-page count is applied only when positive and within the control's
            // range, avoiding the NumericUpDown range exception; otherwise the control keeps its
            // previous value.
            if (settings.OutputSettings.PrnLinesPerPage > 0 &&
                (decimal)settings.OutputSettings.PrnLinesPerPage <= numOutOldPrnLpp.Maximum &&
                (decimal)settings.OutputSettings.PrnLinesPerPage >= numOutOldPrnLpp.Minimum)
                numOutOldPrnLpp.Value = (decimal)settings.OutputSettings.PrnLinesPerPage;
            #endregion
            #endregion
        }
    }
}
