/*
 * Edits one TransintSettings dataset in a tabbed dialog: dataset name and mean errors,
 * transformation options, an interpolation method whose options live on one of four embedded
 * panels, and a grid of support points. SetSettingsToGui pushes a settings object into the
 * controls, CheckFormInputs validates and normalizes them when OK is pressed, and
 * GetSettingsFromGui reads them back into a fresh TransintSettings. After each change, the check
 * boxes and combo boxes call DoCurrentSettingsRequireSupportPoints to add or remove the
 * support-points tab, and GetSettingsFromGui reads points only while that tab is present. InitGrid
 * rebuilds the grid and LoadGridLine fills it row by row, while nested SourceGrid controllers
 * handle row, column and key selection, and the point count is refreshed through a worker thread
 * that hands the work back to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Xml;
using System.Reflection;
using System.IO;
using dortavel.geodesy.transint;
using dortavel.geodesy.transint.files;
using System.Text;

namespace dortavel.geodesy.geosuite.transformer.transint
{
	public class ParametersWindow : Form
	{
		#region Variable declarations
		/// <summary>
		/// Owner window; btnReset_Click hands it a fresh settings object so it can reopen the
		/// dataset after this dialog closes.
		/// </summary>
		private MainForm _parent;
		/// <summary>
		/// The four option panels are created once and kept for the window's life.
		/// cboIntMethod_SelectedIndexChanged docks only the one for the chosen method into
		/// panIntSubparam, while SetSettingsToGui fills all four, so values typed for one method
		/// survive switching to another method and back.
		/// </summary>
		private IntTransintPanel _intTransintPanel = new IntTransintPanel();
		private IntShepardPanel _intShepardPanel = new IntShepardPanel();
		private IntGridPanel _intGridPanel = new IntGridPanel();
		private IntFineltraPanel _intFineltraPanel = new IntFineltraPanel();
		/// <summary>
		/// Indexed by grid column, 0 to 4. InitGrid fills entries 1 to 4 on every call and puts the
		/// row-header view in cellViews[0], while cellEditors[0] stays null, so column 0 cells get
		/// no editor. LoadGridLine copies these into each new row, so InitGrid must run before any
		/// row is loaded.
		/// </summary>
		SourceGrid.Cells.ColumnHeader[] colHeaders = new SourceGrid.Cells.ColumnHeader[5];
		SourceGrid.Cells.Editors.EditorBase[] cellEditors = new SourceGrid.Cells.Editors.EditorBase[5];
		SourceGrid.Cells.Views.ViewBase[] cellViews = new SourceGrid.Cells.Views.ViewBase[5];
		/// <summary>
		/// Control that had focus before the mouse entered the grid; gridSupportPts_MouseLeave
		/// gives focus back to it.
		/// </summary>
		Control _previousFocus;
		/// <summary>
		/// Vertical scroll value, saved when the mouse leaves the grid or when the grid scrolls
		/// while focused, and restored on mouse enter. -1 means nothing is saved; the file loader
		/// and ctxtMnuSuppPtsDelAll_Click set it back to -1 after rebuilding the grid.
		/// </summary>
		int _previousScroll = -1;
		#endregion

		/// <summary>
		/// InitializeComponent only builds the controls; localization, the advanced-option filter
		/// and the grid header wait for ParametersWindow_Load.
		/// </summary>
		public ParametersWindow(MainForm parent)
		{
			this._parent = parent;
			this.InitializeComponent();
		}

		#region Form values management
		/// <summary>
		/// Matches the displayed text against the resource strings para_cboIntMethod0 to
		/// para_cboIntMethod3 instead of trusting SelectedIndex, because ParametersWindow_Load can
		/// remove the second entry and shift the later indexes. With that entry removed, the entry
		/// whose text equals para_cboIntMethod2 sits at index 1 but still yields 2, so the id stays
		/// tied to the method rather than to its position. Returns -1 when nothing is selected.
		/// </summary>
		private int GetInterpolationMethodId()
		// return the method id corresponding to cboIntMethod.SelectedIndex
		{
			if (cboIntMethod.SelectedIndex == -1)
			{
				return -1;
			}
			for (int i = 0; i <= 3; i++)
			{
				if (cboIntMethod.Text.CompareTo(MainForm.LangResx.GetString("para_cboIntMethod" + i.ToString(), MainForm.LangCulture)) == 0)
				{
					return i;
				}
			}
			// Fallback when the selected text matches none of the four resource strings; callers
			// then handle the choice as id 0.
			return 0;
		}

		/// <summary>
		/// Builds a new TransintSettings from the current control state without validating it.
		/// Parts that call double.Parse or int.Parse directly, such as the mean errors, throw on
		/// non-numeric text, so this expects CheckFormInputs to have normalized the form first. The
		/// transformation numbers are parsed inside try blocks that silently keep whatever the new
		/// object already holds.
		/// </summary>
		public TransintSettings GetSettingsFromGui()
		{
			TransintSettings settings = new TransintSettings();
			// A disabled name box stands for a dataset without its own name and is stored as null,
			// matching SetSettingsToGui, which disables the box for a null name.
			if (txtDataset.Enabled)
			{
				settings.DatasetName = txtDataset.Text;
			}
			else
			{
				settings.DatasetName = null;
			}
			// The boxes show millimetres and the settings hold metres: "10.0" becomes 0.01, and
			// SetSettingsToGui multiplies by 1000 to show "10.0" again.
			settings.InputMeanError = double.Parse(txtErrorLocal.Text) / 1000;
			settings.OutputMeanError = double.Parse(txtErrorGlobal.Text) / 1000;

			TransintSettings.TransintTransformation settTrans = new TransintSettings.TransintTransformation();
			settTrans.Execute = chkTrans.Checked;
			if (settTrans.Execute)
			{
				try
				{
					// The parameter count is the first character of the item text, so "4
					// (Helmert)" gives 4 and "6 (affine)" gives 6; SetSettingsToGui matches items
					// by the same first character.
					settTrans.ParametersCount = int.Parse(cboTransParam.SelectedItem.ToString().Substring(0, 1));
					// Prefixing "0" lets an empty box parse as 0 and leaves "2.5" as 2.5 (parsed
					// from "02.5"). Only the first element carries the value; the second is always
					// 0. Text that cannot be parsed once prefixed ends in the catch below.
					settTrans.Tolerance = new double[] {
						double.Parse("0" + txtTransTol.Text),
						0
					};
					// When robust is off, an all-zero pair is stored. SetSettingsToGui re-checks
					// chkRobust only when Robust[0] is above 0, so the round trip keeps the box
					// unchecked.
					if (chkRobust.Checked)
						settTrans.Robust = new double[] {
							double.Parse("0" + txtRobust.Text),
							0
						};
					else
						settTrans.Robust = new double[2];
				}
				catch (Exception)
				{
					//dialog is not complete yet
				}
				// Fixed parameters count only while their check box is enabled;
				// chkTrans_CheckedChanged and SetReadOnly both disable it.
				settTrans.ParametersFixed = (chkParamFixed.Enabled && chkParamFixed.Checked);
				// Both translation boxes must hold text before any fixed-parameter array is
				// written; otherwise the translation, rotation and scale arrays are left as the
				// new object has them.
				if (txtParamTrans1.Text != "" && txtParamTrans2.Text != "")
				{
					try
					{
						settTrans.ParametersTranslations = new double[] {
							double.Parse(txtParamTrans1.Text),
							double.Parse(txtParamTrans2.Text)
						};
						// The parameter count decides how many rotation and scale values are kept,
						// with an unused slot staying 0. A count of 2 gives translations only, 3
						// adds rotation [r1, 0], 4 adds rotation [r1, 0] and scale [s1, 0], and 6
						// reads both rotations and both scales.
						if (settTrans.ParametersCount > 4)
						{
							settTrans.ParametersRotations = new double[] {
								double.Parse(txtParamRot1.Text),
								double.Parse(txtParamRot2.Text)
							};
						}
						else
						{
							if (settTrans.ParametersCount > 2)
								settTrans.ParametersRotations = new double[] {
									double.Parse(txtParamRot1.Text),
									0
								};
						}
						if (settTrans.ParametersCount > 5)
						{
							settTrans.ParametersScales = new double[] {
								double.Parse(txtParamScale1.Text),
								double.Parse(txtParamScale2.Text)
							};
						}
						else
						{
							if (settTrans.ParametersCount > 3)
								settTrans.ParametersScales = new double[] {
									double.Parse(txtParamScale1.Text),
									0
								};
						}
					}
					catch (Exception)
					{
						//dialog is not complete yet
					}
				}
				// With fixed parameters no centre of rotation is estimated, so both origins are
				// zero triples and neither is automatic.
				if (settTrans.ParametersFixed)
				{
					settTrans.InputOriginAutomatic = false;
					settTrans.OutputOriginAutomatic = false;
					settTrans.InputOrigin = new double[3];
					settTrans.OutputOrigin = new double[3];
				}
				else
				{
					// A centre counts as automatic only while its check box is both checked and
					// enabled; chkParamFixed_CheckedChanged unchecks and disables both boxes when
					// parameters are fixed.
					settTrans.InputOriginAutomatic = chkCenterRotLocAuto.Checked && chkCenterRotLocAuto.Enabled;
					settTrans.OutputOriginAutomatic = chkCenterRotGloAuto.Checked && chkCenterRotGloAuto.Enabled;
					double drx, dry, grx, gry;
					// TryParse leaves 0 for text it cannot read, so an unreadable origin box still
					// yields a value. The third coordinate is always stored as 0.
					double.TryParse(this.txtCenterRotLocE.Text, out drx);
					double.TryParse(this.txtCenterRotLocN.Text, out dry);
					double.TryParse(this.txtCenterRotGloE.Text, out grx);
					double.TryParse(this.txtCenterRotGloN.Text, out gry);
					settTrans.InputOrigin = new double[] {
						drx,
						dry,
						0
					};
					settTrans.OutputOrigin = new double[] {
						grx,
						gry,
						0
					};
				}
			}
			settings.Transformation = settTrans;


			TransintSettings.TransintInterpolation settInt = new TransintSettings.TransintInterpolation();
			settInt.Execute = chkInt.Checked;
			if (settInt.Execute)
			{
				// The method id is stored as a string; SetSettingsToGui appends it to
				// "para_cboIntMethod" to find the combo text again.
				settInt.Method = GetInterpolationMethodId().ToString();
				// After cboIntMethod_SelectedIndexChanged, the panel holds the docked panel of the
				// selected method. Each branch reads fields only when the child's exact type
				// matches that method id, so values in the other, undocked panels are not read.
				foreach (Control ctrl in this.panIntSubparam.Controls)
				{
					if (GetInterpolationMethodId() == TransintSettings.TI_TRANSINT && ctrl.GetType() == typeof(IntTransintPanel))
					{
						// With no weight exponent chosen, the power defaults to 2.
						if (((IntTransintPanel)ctrl).cboWeightPow.SelectedIndex != -1)
							settInt.PowerParameter = double.Parse(((IntTransintPanel)ctrl).cboWeightPow.Text);
						else
							settInt.PowerParameter = 2;
						// Correlation off is stored as D0, Radius and MinimalSupportPointsCount
						// all set to 0. SetSettingsToGui uses D0 > 0 to decide whether to re-check
						// chkCorrelation, and Radius > 0 to choose radCorrRadius over radCorrAll.
						if (((IntTransintPanel)ctrl).chkCorrelation.Checked)
						{
							settInt.D0 = double.Parse(((IntTransintPanel)ctrl).txtD0.Text);
							if (((IntTransintPanel)ctrl).radCorrRadius.Checked)
							{
								settInt.Radius = double.Parse(((IntTransintPanel)ctrl).txtCorrRadius.Text);
								// An empty minimum is stored as 0; CheckFormInputs normally
								// replaces a blank with "1" before this runs.
								if (((IntTransintPanel)ctrl).txtMinSuppPts.Text == "")
									settInt.MinimalSupportPointsCount = 0;
								else
									settInt.MinimalSupportPointsCount = int.Parse(((IntTransintPanel)ctrl).txtMinSuppPts.Text);
							}
							else
							{
								settInt.Radius = 0.0;
								settInt.MinimalSupportPointsCount = 0;
							}
						}
						else
						{
							settInt.D0 = 0.0;
							settInt.Radius = 0.0;
							settInt.MinimalSupportPointsCount = 0;
						}
					}
					else
					{
						if (GetInterpolationMethodId() == TransintSettings.TI_SHEPARD && ctrl.GetType() == typeof(IntShepardPanel))
						{
							// The standard algorithm stores the nodal-function index and the
							// radius algorithm stores -1, which SetSettingsToGui maps back to
							// radAlgorithmRadius.
							if (((IntShepardPanel)ctrl).radAlgorithmStd.Checked)
								settInt.NodalFunction = ((IntShepardPanel)ctrl).cboNodalFunc.SelectedIndex;
							else
								settInt.NodalFunction = -1;
							// Empty NW or NQ boxes are stored as 0, and SetSettingsToGui writes
							// these boxes back only for values above 0.
							if (((IntShepardPanel)ctrl).txtNw.Text == "")
								settInt.NW = 0;
							else
								settInt.NW = int.Parse(((IntShepardPanel)ctrl).txtNw.Text);
							if (((IntShepardPanel)ctrl).txtNq.Text == "")
								settInt.NQ = 0;
							else
								settInt.NQ = int.Parse(((IntShepardPanel)ctrl).txtNq.Text);
							// The Shepard radius shares the Radius field with the Transint
							// correlation radius; unreadable text stores 0.
							double shepardRadius;
							double.TryParse(((IntShepardPanel)ctrl).txtRadius.Text, out shepardRadius);
							settInt.Radius = shepardRadius;
						}
						else
						{
							if (GetInterpolationMethodId() == TransintSettings.TI_GRIDINT && ctrl.GetType() == typeof(IntGridPanel))
							{
								settInt.GridFile = ((IntGridPanel)ctrl).txtFile.Text;
								// SelectedIndex is -1 when nothing is chosen; CheckFormInputs
								// demands a choice only when the combo is in DropDownList style.
								settInt.InterpolationFunction = ((IntGridPanel)ctrl).cboIntFunc.SelectedIndex;
								if (((IntGridPanel)ctrl).chkTrans.Checked)
								{
									// The exception translation is an (E, N) pair, and unchecked
									// means null. SetSettingsToGui uses null to clear the boxes
									// and the check box.
									settInt.ExceptionTranslation = new double[] {
										double.Parse(((IntGridPanel)ctrl).txtTransE.Text),
										double.Parse(((IntGridPanel)ctrl).txtTransN.Text)
									};
								}
								else
								{
									settInt.ExceptionTranslation = null;
								}
							}
							else
							{
								if (GetInterpolationMethodId() == TransintSettings.TI_FINELTRA && ctrl.GetType() == typeof(IntFineltraPanel))
								{
									settInt.FineltraFile = ((IntFineltraPanel)ctrl).txtFile.Text;
									settInt.FineltraSense = ((IntFineltraPanel)ctrl).cboIntSense.SelectedIndex;
									if (((IntFineltraPanel)ctrl).chkTrans.Checked)
									{
										// Grid and Fineltra share the ExceptionTranslation field,
										// and only the branch of the selected method sets it.
										settInt.ExceptionTranslation = new double[] {
											double.Parse(((IntFineltraPanel)ctrl).txtTransE.Text),
											double.Parse(((IntFineltraPanel)ctrl).txtTransN.Text)
										};
									}
									else
									{
										settInt.ExceptionTranslation = null;
									}
									// The epoch is taken only when its box is enabled, its text
									// parses as an integer from 1900 to ten years after the
									// current year, and the box's Tag is set. A Tag holding an
									// int[] also requires year >= Tag[0]; a lower year is dropped
									// and FineltraYear keeps its previous value. A Tag of another
									// type makes the cast throw, and the catch stores the year
									// anyway.
									if (((IntFineltraPanel)ctrl).txtEpoch.Enabled)
									{
										int year = 0;
										if (int.TryParse(((IntFineltraPanel)ctrl).txtEpoch.Text, out year) && ((year >= 1900) && (year <= DateTime.Now.Year + 10)) && (((IntFineltraPanel)ctrl).txtEpoch.Tag != null))
										{
											try
											{
												int[] yearRange = (int[])((IntFineltraPanel)ctrl).txtEpoch.Tag;
												if (year >= yearRange[0])
												{
													settInt.FineltraYear = year;
												}
											}
											catch (Exception)
											{
												//such a test is too strict
												settInt.FineltraYear = year;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			settings.Interpolation = settInt;

			// The support-points tab is in the tab control only while
			// DoCurrentSettingsRequireSupportPoints is true. Settings that need no points
			// therefore carry null files and a null point list rather than whatever the grid still
			// holds.
			if (this.tabParameters.TabPages.IndexOf(this.tabSupportPts) == -1)
			{
				settings.InputSupportPointsFile = null;
				settings.OutputSupportPointsFile = null;
				settings.SupportPoints = null;
			}
			else
			{
				settings.InputSupportPointsFile = this.cboLocalPts.Text;
				settings.OutputSupportPointsFile = this.cboGlobalPts.Text;
				List<TransintSettings.TransintSupportPoint> supportPointsList = new List<TransintSettings.TransintSupportPoint>();
				// Row 0 is the header, and rows whose active cell is empty are skipped. Each kept
				// row becomes a point whose error pairs hold the grid's millimetre value at index
				// 0, converted to metres, and 0 at index 1; for example "5" becomes 0.005. A null
				// error cell leaves 0.
				for (int i = 1; i < this.gridSupportPts.RowsCount; i++)
				{
					if ((this.gridSupportPts[i, 1].Value != null) && (this.gridSupportPts[i, 1].Value.ToString() != ""))
					{
						string spName = this.gridSupportPts[i, 2].Value.ToString();
						bool isActive = (bool) this.gridSupportPts[i, 1].Value;
						double[] inputVariances = new double[2];
						double[] outputVariances = new double[2];
						if (this.gridSupportPts[i, 3].Value != null)
							inputVariances[0] = double.Parse("0" + this.gridSupportPts[i,3].Value.ToString()) / 1000.0;
						if (this.gridSupportPts[i, 4].Value != null)
							outputVariances[0] = double.Parse("0" + this.gridSupportPts[i, 4].Value.ToString()) / 1000.0;		
						supportPointsList.Add(new TransintSettings.TransintSupportPoint(spName, isActive, inputVariances, outputVariances));
					}
				}
				settings.SupportPoints = supportPointsList.ToArray();
			}
			return settings;
		}

		/// <summary>
		/// Does nothing for null. Transformation controls are written only when the transformation
		/// runs, and the four interpolation panels only when interpolation runs; otherwise those
		/// controls keep their current contents. The support points come last, through
		/// LoadSupportPoints, which rebuilds the grid.
		/// </summary>
		public void SetSettingsToGui(TransintSettings settings)
		{
			// set the values to the UI
			if (settings != null)
			{
				txtDataset.Enabled = (settings.DatasetName != null);
				if (settings.DatasetName != null)
					txtDataset.Text = settings.DatasetName;
				else
					txtDataset.Text = MainForm.LangResx.GetString("para_txtDatasetNameTemp", MainForm.LangCulture);

				// Converts metres back to millimetres with one decimal: 0.01 gives "10.0".
				txtErrorLocal.Text = (settings.InputMeanError * 1000).ToString("0.0");
				txtErrorGlobal.Text = (settings.OutputMeanError * 1000).ToString("0.0");

				chkTrans.Checked = settings.Transformation.Execute;
				if (settings.Transformation.Execute)
				{
					// Picks the item whose first character equals the parameter count, so 6
					// selects "6 (affine)"; with no match the selection stays as it was. Selecting
					// fires cboTransParam_SelectedIndexChanged, which shows the matching parameter
					// boxes.
					for (int i = 0; i < this.cboTransParam.Items.Count; i++)
					{
						if (this.cboTransParam.Items[i].ToString().Substring(0, 1) == settings.Transformation.ParametersCount.ToString())
						{
							cboTransParam.SelectedIndex = i;
							break;
						}
					}
					if (settings.Transformation.Tolerance != null)
						txtTransTol.Text = settings.Transformation.Tolerance[0].ToString("0.0");

					// Reads Robust[0] directly, so a settings object with the transformation
					// enabled needs a Robust array; a value above 0 re-checks chkRobust.
					chkRobust.Checked = settings.Transformation.Robust[0] > 0;
					if (chkRobust.Checked)
						txtRobust.Text = settings.Transformation.Robust[0].ToString("0.0");
					else
						txtRobust.Text = "";

					chkParamFixed.Checked = settings.Transformation.ParametersFixed;
					if (settings.Transformation.ParametersTranslations != null)
					{
						txtParamTrans1.Text = settings.Transformation.ParametersTranslations[0].ToString();
						txtParamTrans2.Text = settings.Transformation.ParametersTranslations[1].ToString();
					}
					// Mirrors GetSettingsFromGui: the first rotation exists from 3 parameters up
					// and the second above 4, that is for 6; the first scale exists from 4 and the
					// second only for 6.
					if (settings.Transformation.ParametersCount > 2)
					{
						if (settings.Transformation.ParametersRotations != null)
						{
							txtParamRot1.Text = settings.Transformation.ParametersRotations[0].ToString();
							if (settings.Transformation.ParametersCount > 4)
								txtParamRot2.Text = settings.Transformation.ParametersRotations[1].ToString();
						}
					}
					if (settings.Transformation.ParametersCount > 3)
					{
						if (settings.Transformation.ParametersScales != null)
						{
							txtParamScale1.Text = settings.Transformation.ParametersScales[0].ToString();
							if (settings.Transformation.ParametersCount > 5)
								txtParamScale2.Text = settings.Transformation.ParametersScales[1].ToString();
						}
					}
					chkCenterRotLocAuto.Checked = settings.Transformation.InputOriginAutomatic;
					if (settings.Transformation.InputOrigin != null)
					{
						txtCenterRotLocE.Text = settings.Transformation.InputOrigin[0].ToString();
						txtCenterRotLocN.Text = settings.Transformation.InputOrigin[1].ToString();
					}
					chkCenterRotGloAuto.Checked = settings.Transformation.OutputOriginAutomatic;
					if (settings.Transformation.OutputOrigin != null)
					{
						txtCenterRotGloE.Text = settings.Transformation.OutputOrigin[0].ToString();
						txtCenterRotGloN.Text = settings.Transformation.OutputOrigin[1].ToString();
					}
				}
				
				chkInt.Checked = settings.Interpolation.Execute;
				if (settings.Interpolation.Execute)
				{
					// On a DropDownList combo, assigning Text selects the item with that text,
					// which raises SelectedIndexChanged and docks the matching panel.
					if (settings.Interpolation.Method != null)
						this.cboIntMethod.Text = MainForm.LangResx.GetString("para_cboIntMethod" + settings.Interpolation.Method, MainForm.LangCulture);

					// Every panel is filled whatever the method, so switching methods later shows
					// these values too.
					this._intTransintPanel.cboWeightPow.Text = settings.Interpolation.PowerParameter.ToString("0.0");
					if (settings.Interpolation.D0 > 0)
					{
						this._intTransintPanel.chkCorrelation.Checked = true;
						this._intTransintPanel.txtD0.Text = settings.Interpolation.D0.ToString();
						if (settings.Interpolation.Radius > 0)
						{
							this._intTransintPanel.radCorrRadius.Checked = true;
							this._intTransintPanel.txtCorrRadius.Text = settings.Interpolation.Radius.ToString();
							if (settings.Interpolation.MinimalSupportPointsCount > 0)
								this._intTransintPanel.txtMinSuppPts.Text = settings.Interpolation.MinimalSupportPointsCount.ToString();
							else
								this._intTransintPanel.txtMinSuppPts.Text = "";
						}
						else
						{
							this._intTransintPanel.radCorrAll.Checked = true;
							this._intTransintPanel.txtCorrRadius.Text = "";
							this._intTransintPanel.txtMinSuppPts.Text = "";
						}
					}
					else
					{
						this._intTransintPanel.txtD0.Text = "";
						this._intTransintPanel.chkCorrelation.Checked = false;
						this._intTransintPanel.txtCorrRadius.Text = "";
						this._intTransintPanel.txtMinSuppPts.Text = "";
					}
					
					// A NodalFunction of -1 selects the radius algorithm and resets the
					// nodal-function combo to its first entry; any other value selects the
					// standard algorithm with that index.
					this._intShepardPanel.radAlgorithmStd.Checked = (settings.Interpolation.NodalFunction > -1);
					this._intShepardPanel.radAlgorithmRadius.Checked = (settings.Interpolation.NodalFunction == -1);
					if (settings.Interpolation.NodalFunction > -1)
						this._intShepardPanel.cboNodalFunc.SelectedIndex = settings.Interpolation.NodalFunction;
					else
						this._intShepardPanel.cboNodalFunc.SelectedIndex = 0;
					// NQ, NW and Radius are written only when positive, so a zero leaves the
					// previous box text in place.
					if (settings.Interpolation.NQ > 0)
						this._intShepardPanel.txtNq.Text = settings.Interpolation.NQ.ToString();
					if (settings.Interpolation.NW > 0)
						this._intShepardPanel.txtNw.Text = settings.Interpolation.NW.ToString();
					if (settings.Interpolation.Radius > 0)
						this._intShepardPanel.txtRadius.Text = settings.Interpolation.Radius.ToString();

					this._intGridPanel.txtFile.Text = settings.Interpolation.GridFile;
					this._intGridPanel.cboIntFunc.SelectedIndex = settings.Interpolation.InterpolationFunction;
					this._intGridPanel.chkTrans.Checked = (settings.Interpolation.ExceptionTranslation != null);
					if (settings.Interpolation.ExceptionTranslation != null)
					{
						this._intGridPanel.txtTransE.Text = settings.Interpolation.ExceptionTranslation[0].ToString();
						this._intGridPanel.txtTransN.Text = settings.Interpolation.ExceptionTranslation[1].ToString();
					}
					else
					{
						this._intGridPanel.txtTransE.Text = "";
						this._intGridPanel.txtTransN.Text = "";
					}

					this._intFineltraPanel.txtFile.Text = settings.Interpolation.FineltraFile;
					// Checks the index against the combo's item count before selecting it.
					if (settings.Interpolation.FineltraSense < this._intFineltraPanel.cboIntSense.Items.Count)
						this._intFineltraPanel.cboIntSense.SelectedIndex = settings.Interpolation.FineltraSense;
					this._intFineltraPanel.chkTrans.Checked = (settings.Interpolation.ExceptionTranslation != null);
					if (settings.Interpolation.ExceptionTranslation != null)
					{
						this._intFineltraPanel.txtTransE.Text = settings.Interpolation.ExceptionTranslation[0].ToString();
						this._intFineltraPanel.txtTransN.Text = settings.Interpolation.ExceptionTranslation[1].ToString();
					}
					else
					{
						this._intFineltraPanel.txtTransE.Text = "";
						this._intFineltraPanel.txtTransN.Text = "";
					}
					// Only a positive year is shown; 0 leaves the epoch box untouched.
					if (settings.Interpolation.FineltraYear > 0)
					{
						this._intFineltraPanel.txtEpoch.Text = settings.Interpolation.FineltraYear.ToString();
					}
				}

				// object[] supportPointData
				// 0: (string)spName, 1:(bool)active 2:(double[])inputVarianceComponents, 3:(double[])outputVarianceComponents
				
				this.cboLocalPts.Enabled = false;
				// cboLocalPts was disabled just above so that cboLocalPts_TextChanged, which needs
				// the box enabled, does not offer to generate points from the files while they are
				// being set. The stored points are loaded instead, and the box is enabled again
				// afterwards.
				cboGlobalPts.Text = settings.OutputSupportPointsFile;
				cboLocalPts.Text = settings.InputSupportPointsFile;
				LoadSupportPoints(settings.SupportPoints);

				this.cboLocalPts.Enabled = true;
			}
		}

		/// <summary>
		/// Both combos receive the same list of file names. Null, blank and repeated names
		/// (compared exactly against the local list) are skipped, and a null array just empties
		/// both lists.
		/// </summary>
		internal void SetSupportPointsFiles(string[] filenames)
		{
			cboLocalPts.Items.Clear();
			cboGlobalPts.Items.Clear();
			if (filenames != null)
				foreach (string filename in filenames)
				{
					if (filename != null && filename.Trim() != "" && !cboLocalPts.Items.Contains(filename))
					{
						cboLocalPts.Items.Add(filename);
						cboGlobalPts.Items.Add(filename);
					}
				}
		}
		#endregion

		#region File Management

		/// <summary>
		/// Writes the current form values to the given file through TransintSettings.ToXml, and
		/// closes the writer even when building or writing the settings throws. No validation runs
		/// first, so GetSettingsFromGui can throw on unparsable boxes.
		/// </summary>
		private void SaveAs(string filename)
		{
			XmlWriter writer = XmlWriter.Create(filename);
			try
			{
				this.GetSettingsFromGui().ToXml().WriteTo(writer);
			}
			finally
			{
				writer.Close();
			}
		}
		#endregion

		#region Events management
		/// <summary>
		/// btnOk carries DialogResult.OK, which would close the modal dialog after this handler.
		/// Resetting DialogResult to None after a failed check keeps the dialog open on the field
		/// that CheckFormInputs focused.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			if (this.CheckFormInputs())
			{
				this.Close();
			}
			else
			{
				this.DialogResult = DialogResult.None;
			}
		}

		/// <summary>
		/// Checks the form in a fixed order and stops at the first problem: dataset name, at least
		/// one operation, transformation fields, the selected method's interpolation fields,
		/// support-point files and rows, then the mean errors. Each failure shows a resource
		/// message, switches to the relevant tab in most cases, focuses the field and returns
		/// false. The message's {NAME}, {MIN} and {MAX} placeholders are filled from labels and
		/// limits, and its literal "\n" sequences become line breaks. The method also rewrites
		/// input: blank numeric boxes become "0.0", a robust coefficient of 0 unchecks robust, and
		/// duplicate support points are removed.
		/// </summary>
		private bool CheckFormInputs()
		{
			if (txtDataset.Enabled && txtDataset.Text == "")
			{
				MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblDataset.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtDataset.Focus();
				return false;
			}
			else
			{
				// Runs whenever the empty-name check passes, including when the box is disabled.
				// If stripping invalid file-name characters changes the name, the user is offered
				// the stripped version; Yes replaces the text and continues, while No and Cancel
				// keep the dialog open.
				string onlyAlNum = Serialization.RemoveInvalidFileNameChars(txtDataset.Text);
				if (onlyAlNum.CompareTo(txtDataset.Text) != 0)
				{
					if (MessageBox.Show(MainForm.LangResx.GetString("para_msgInputNameInvalid", MainForm.LangCulture).Replace("{NAME}", onlyAlNum).Replace("\\n", "\n"), this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
					{
						txtDataset.Text = onlyAlNum;
					}
					else
					{
						return false;
					}
				}
			}
			// At least one of transformation and interpolation must be switched on; the message
			// lists both check-box texts.
			if (!chkTrans.Checked && !chkInt.Checked)
			{
				MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", chkTrans.Text + "\n" + MainForm.LangResx.GetString("para_msgOr", MainForm.LangCulture) + "\n- " + chkInt.Text).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (chkTrans.Checked)
			{
				if (this.cboTransParam.SelectedIndex == -1)
				{
					MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblTransParam.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					tabParameters.SelectedTab = tabTrans;
					cboTransParam.Focus();
					return false;
				}
				double dSpMaxError = 0.0;
				// A blank tolerance is written back as "0.0", so it passes here and
				// GetSettingsFromGui can parse it later.
				if (txtTransTol.Text.Trim() == "")
					txtTransTol.Text = "0.0";
				if (double.TryParse(txtTransTol.Text, out dSpMaxError) == false)
				{
					MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", this.lblTransTol.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					tabParameters.SelectedTab = tabTrans;
					txtTransTol.Focus();
					return false;
				}
				// The robust coefficient must be numeric and not negative. A value of 0 is
				// accepted but switches robust off and empties the box, so GetSettingsFromGui then
				// stores an all-zero Robust pair.
				if (chkRobust.Checked)
				{
					double cRobust = 0.0;
					if (txtRobust.Text.Trim() == "")
						txtRobust.Text = "0.0";
					if (double.TryParse(txtRobust.Text, out cRobust))
					{
						if (cRobust < 0)
						{
							MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", lblRobust.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							tabParameters.SelectedTab = tabTrans;
							txtRobust.Focus();
							return false;
						}
						if (cRobust == 0)
						{
							txtRobust.Text = "";
							chkRobust.Checked = false;
						}
					}
					else
					{
						MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", lblRobust.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						tabParameters.SelectedTab = tabTrans;
						txtRobust.Focus();
						return false;
					}
				}
				// These variables only receive the parse results for the check; GetSettingsFromGui
				// parses the texts again. Each checked box that is blank is first set to "0.0".
				double dX = 0, dY = 0, dZ = 0, dH = 0, dM = 0, dD = 0;
				if (chkParamFixed.Checked)
				{
					if (txtParamTrans1.Text.Trim() == "")
						txtParamTrans1.Text = "0.0";
					if (txtParamTrans2.Text.Trim() == "")
						txtParamTrans2.Text = "0.0";
					if (double.TryParse(txtParamTrans1.Text, out dX) == false)
					{
						MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", lblParamTrans.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						tabParameters.SelectedTab = tabTrans;
						txtParamTrans1.Focus();
						return false;
					}
					if (double.TryParse(txtParamTrans2.Text, out dY) == false)
					{
						MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", lblParamTrans.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						tabParameters.SelectedTab = tabTrans;
						txtParamTrans2.Focus();
						return false;
					}
					// Combo indexes map to parameter counts 0:2, 1:3, 2:4 and 3:6, using the same
					// thresholds as cboTransParam_SelectedIndexChanged. The first rotation is
					// checked from index 1, the first scale from index 2, and the second rotation
					// and scale only at index 3.
					if (cboTransParam.SelectedIndex > 0)
					{
						if (txtParamRot1.Text.Trim() == "")
							txtParamRot1.Text = "0.0";
						if (double.TryParse(txtParamRot1.Text, out dZ) == false)
						{
							MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", lblParamRot.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							tabParameters.SelectedTab = tabTrans;
							txtParamRot1.Focus();
							return false;
						}
					}
					if (cboTransParam.SelectedIndex > 2)
					{
						if (txtParamRot2.Text.Trim() == "")
							txtParamRot2.Text = "0.0";
						if (double.TryParse(txtParamRot2.Text, out dH) == false)
						{
							MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", lblParamRot.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							tabParameters.SelectedTab = tabTrans;
							txtParamRot2.Focus();
							return false;
						}
					}
					if (cboTransParam.SelectedIndex > 1)
					{
						if (txtParamScale1.Text.Trim() == "")
							txtParamScale1.Text = "0.0";
						if (double.TryParse(txtParamScale1.Text, out dM) == false)
						{
							MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", lblParamScale.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							tabParameters.SelectedTab = tabTrans;
							txtParamScale1.Focus();
							return false;
						}
					}
					if (cboTransParam.SelectedIndex > 2)
					{
						if (txtParamScale2.Text.Trim() == "")
							txtParamScale2.Text = "0.0";
						if (double.TryParse(txtParamScale2.Text, out dD) == false)
						{
							MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", lblParamScale.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							tabParameters.SelectedTab = tabTrans;
							txtParamScale2.Focus();
							return false;
						}
					}
				}
				// Centre coordinates are checked only when the automatic box is unchecked and
				// enabled. With fixed parameters, chkParamFixed_CheckedChanged disables both
				// automatic boxes, so no centre is checked.
				double drx = 0, dry = 0, grx = 0, gry = 0;
				if (!chkCenterRotLocAuto.Checked && chkCenterRotLocAuto.Enabled)
				{
					if (txtCenterRotLocE.Text.Trim() == "")
						txtCenterRotLocE.Text = "0.0";
					if (txtCenterRotLocN.Text.Trim() == "")
						txtCenterRotLocN.Text = "0.0";
					if (double.TryParse(txtCenterRotLocE.Text, out drx) == false)
					{
						MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", lblCenterRot.Text.TrimEnd(':') + " - " + lblCenterRotLocal.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						tabParameters.SelectedTab = tabTrans;
						txtCenterRotLocE.Focus();
						return false;
					}
					if (double.TryParse(txtCenterRotLocN.Text, out dry) == false)
					{
						MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", lblCenterRot.Text.TrimEnd(':') + " - " + lblCenterRotLocal.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						tabParameters.SelectedTab = tabTrans;
						txtCenterRotLocN.Focus();
						return false;
					}
				}
				if (!chkCenterRotGloAuto.Checked && chkCenterRotGloAuto.Enabled)
				{
					if (txtCenterRotGloE.Text.Trim() == "")
						txtCenterRotGloE.Text = "0.0";
					if (txtCenterRotGloN.Text.Trim() == "")
						txtCenterRotGloN.Text = "0.0";
					if (double.TryParse(txtCenterRotGloE.Text, out grx) == false)
					{
						MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", lblCenterRot.Text.TrimEnd(':') + " - " + lblCenterRotGlobal.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						tabParameters.SelectedTab = tabTrans;
						txtCenterRotGloE.Focus();
						return false;
					}
					if (double.TryParse(txtCenterRotGloN.Text, out gry) == false)
					{
						MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", lblCenterRot.Text.TrimEnd(':') + " - " + lblCenterRotGlobal.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						tabParameters.SelectedTab = tabTrans;
						txtCenterRotGloN.Focus();
						return false;
					}
				}
			}
			if (chkInt.Checked)
			{
				// Unlike the other checks, this one returns without switching tabs.
				if (cboIntMethod.SelectedIndex == -1)
				{
					MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblIntMethod.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				// Uses the same dispatch as GetSettingsFromGui: only the panel whose type matches
				// the selected method id is validated.
				foreach (Control ctrl in this.panIntSubparam.Controls)
				{
					if (GetInterpolationMethodId() == TransintSettings.TI_TRANSINT && ctrl.GetType() == typeof(IntTransintPanel))
					{
						if (((IntTransintPanel)ctrl).chkCorrelation.Checked)
						{
							double d0;
							// With a correlation radius, the radius must be a number above 0. The
							// minimum support-point count becomes "1" when it is blank or below 1,
							// and otherwise must be an integer.
							if (((IntTransintPanel)ctrl).radCorrRadius.Checked)
							{
								double corRadius = 0.0;
								if (double.TryParse(((IntTransintPanel)ctrl).txtCorrRadius.Text, out corRadius) == false)
								{
									MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalGt0Error", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("intt_radCorrRadius", MainForm.LangCulture).TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
									tabParameters.SelectedTab = tabInt;
									((IntTransintPanel)ctrl).txtCorrRadius.Focus();
									return false;
								}
								if (corRadius <= 0.0)
								{
									MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalGt0Error", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("intt_radCorrRadius", MainForm.LangCulture).TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
									tabParameters.SelectedTab = tabInt;
									((IntTransintPanel)ctrl).txtCorrRadius.Focus();
									return false;
								}
								int minSupPts = 1;
								if (((IntTransintPanel)ctrl).txtMinSuppPts.Text.Trim() == "")
								{
									((IntTransintPanel)ctrl).txtMinSuppPts.Text = "1";
								}
								else
								{
									if (int.TryParse(((IntTransintPanel)ctrl).txtMinSuppPts.Text, out minSupPts) == false)
									{
										MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalGeXError", MainForm.LangCulture).Replace("{MIN}", "1").Replace("{NAME}", MainForm.LangResx.GetString("intt_lblMinSuppPts", MainForm.LangCulture).TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
										tabParameters.SelectedTab = tabInt;
										((IntTransintPanel)ctrl).txtMinSuppPts.Focus();
										return false;
									}
									if (minSupPts < 1)
									{
										((IntTransintPanel)ctrl).txtMinSuppPts.Text = "1";
									}
								}
							}
							// D0 is checked whenever correlation is on, with or without a radius,
							// and must parse and be at least 0.
							d0 = 0.0;
							if (double.TryParse(((IntTransintPanel)ctrl).txtD0.Text, out d0) == false)
							{
								MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("intt_lblD0", MainForm.LangCulture).TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								tabParameters.SelectedTab = tabInt;
								((IntTransintPanel)ctrl).txtD0.Focus();
								return false;
							}
							d0 = double.Parse(((IntTransintPanel)ctrl).txtD0.Text);
							if (d0 < 0)
							{
								MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("intt_lblD0", MainForm.LangCulture).TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								tabParameters.SelectedTab = tabInt;
								((IntTransintPanel)ctrl).txtD0.Focus();
								return false;
							}
						}
					}
					else
					{
						if (GetInterpolationMethodId() == TransintSettings.TI_SHEPARD && ctrl.GetType() == typeof(IntShepardPanel))
						{
							int entered, iVar1, iVar2, iVar3;
							if (((IntShepardPanel)ctrl).radAlgorithmStd.Checked)
							{
								if (((IntShepardPanel)ctrl).cboNodalFunc.SelectedIndex == -1)
								{
									MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("ints_lblNodalFunc", MainForm.LangCulture).TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
									tabParameters.SelectedTab = tabInt;
									((IntShepardPanel)ctrl).cboNodalFunc.Focus();
									return false;
								}
								// An empty NQ passes without checks and GetSettingsFromGui stores
								// it as 0; only a non-empty entry must be an integer and reach the
								// minimum computed below.
								if (((IntShepardPanel)ctrl).txtNq.Text != "")
								{
									entered = 0;
									if (int.TryParse(((IntShepardPanel)ctrl).txtNq.Text, out entered) == false)
									{
										MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalGt0Error", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("ints_lblNq", MainForm.LangCulture).TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
										tabParameters.SelectedTab = tabInt;
										((IntShepardPanel)ctrl).txtNq.Focus();
										return false;
									}
									// The smallest accepted NQ depends on the nodal function, with
									// iVar3 = 2 and Cq = 1.5. Index 1 gives max(ceil(1.5 × 3) + 1,
									// 2² + 1) = max(6, 5) = 6, and index 2 gives max(ceil(1.5 × 4
									// × 3 / 2) + 1, 5) = max(10, 5) = 10. Any other index leaves
									// iVar2 equal to the entry, so no minimum applies. Because
									// iVar2 also takes the max with the entry, it exceeds the
									// entry only when the entry is too small, and then it is the
									// minimum shown as {MIN}; an entry of 4 with index 1 reports
									// 6.
									iVar1 = ((IntShepardPanel)ctrl).cboNodalFunc.SelectedIndex;
									iVar2 = entered;
									iVar3 = 2;
									double Cq = 1.5;
									if (iVar1 == 1)
									{
										iVar2 = System.Math.Max(iVar2, (int)System.Math.Ceiling(Cq * (1 + iVar3)) + 1);
										iVar2 = System.Math.Max(iVar2, (int)System.Math.Round(System.Math.Pow(2, iVar3)) + 1);
									}
									else if (iVar1 == 2)
									{
										iVar2 = System.Math.Max(iVar2, (int)System.Math.Ceiling(Cq * (iVar3 + 2) * (iVar3 + 1) / 2.0) + 1);
										iVar2 = System.Math.Max(iVar2, (int)System.Math.Round(System.Math.Pow(2, iVar3)) + 1);
									}
									if (entered < iVar2)
									{
										MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalGtXError", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("ints_lblNq", MainForm.LangCulture).TrimEnd(':')).Replace("{MIN}", iVar2.ToString()).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
										tabParameters.SelectedTab = tabInt;
										((IntShepardPanel)ctrl).txtNq.Focus();
										return false;
									}
								}
								if (((IntShepardPanel)ctrl).txtNw.Text != "")
								{
									entered = 0;
									if (int.TryParse(((IntShepardPanel)ctrl).txtNw.Text, out entered) == false)
									{
										MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalGt0Error", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("ints_lblNw", MainForm.LangCulture).TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
										tabParameters.SelectedTab = tabInt;
										((IntShepardPanel)ctrl).txtNw.Focus();
										return false;
									}
									// NW needs at least 2² + 1 = 5 whatever the nodal function. An
									// entry of 3 makes iVar1 5 and fails with {MIN} 5, while 5 or
									// more passes.
									iVar1 = entered;
									iVar2 = 2;
									iVar1 = System.Math.Max(iVar1, (int)System.Math.Round(System.Math.Pow(2, iVar2)) + 1);
									if (entered < iVar1)
									{
										MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalGtXError", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("ints_lblNw", MainForm.LangCulture).TrimEnd(':')).Replace("{MIN}", iVar1.ToString()).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
										tabParameters.SelectedTab = tabInt;
										((IntShepardPanel)ctrl).txtNw.Focus();
										return false;
									}
								}
							}
							else
							{
								// The radius algorithm needs only a radius above 0; NQ and NW are
								// not checked in that mode.
								double radius = 0;
								if (double.TryParse(((IntShepardPanel)ctrl).txtRadius.Text, out radius) == false)
								{
									MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalGt0Error", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("ints_lblRadius", MainForm.LangCulture).TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
									tabParameters.SelectedTab = tabInt;
									((IntShepardPanel)ctrl).txtRadius.Focus();
									return false;
								}
								if (radius <= 0)
								{
									MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalGt0Error", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("ints_lblRadius", MainForm.LangCulture).TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
									tabParameters.SelectedTab = tabInt;
									((IntShepardPanel)ctrl).txtRadius.Focus();
									return false;
								}
							}
						}
						else
						{
							if (GetInterpolationMethodId() == TransintSettings.TI_GRIDINT && ctrl.GetType() == typeof(IntGridPanel))
							{
								// For the grid method, a file name is required, an interpolation
								// function only when the combo restricts input to its list, and
								// with the exception translation on, both E and N must be numbers.
								if (((IntGridPanel)ctrl).txtFile.Text == "")
								{
									MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("intg_lblFile", MainForm.LangCulture).TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
									tabParameters.SelectedTab = tabInt;
									((IntGridPanel)ctrl).txtFile.Focus();
									return false;
								}
								if (((IntGridPanel)ctrl).cboIntFunc.DropDownStyle == ComboBoxStyle.DropDownList && ((IntGridPanel)ctrl).cboIntFunc.SelectedIndex == -1)
								{
									MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("intg_lblIntFunc", MainForm.LangCulture).TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
									tabParameters.SelectedTab = tabInt;
									((IntGridPanel)ctrl).cboIntFunc.Focus();
									return false;
								}
								if (((IntGridPanel)ctrl).chkTrans.Checked)
								{
									double transE = 0.0, transN = 0.0;
									if (double.TryParse(((IntGridPanel)ctrl).txtTransE.Text, out transE) == false)
									{
										MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("intg_chkTrans", MainForm.LangCulture).TrimEnd(':') + " (" + MainForm.LangResx.GetString("intg_lblTransE", MainForm.LangCulture).Replace(" [m]:", "") + ")").Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
										tabParameters.SelectedTab = tabInt;
										((IntGridPanel)ctrl).txtTransE.Focus();
										return false;
									}
									if (double.TryParse(((IntGridPanel)ctrl).txtTransN.Text, out transN) == false)
									{
										MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("intg_chkTrans", MainForm.LangCulture).TrimEnd(':') + " (" + MainForm.LangResx.GetString("intg_lblTransN", MainForm.LangCulture).Replace(" [m]:", "") + ")").Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
										tabParameters.SelectedTab = tabInt;
										((IntGridPanel)ctrl).txtTransN.Focus();
										return false;
									}
								}
							}
							if (GetInterpolationMethodId() == TransintSettings.TI_FINELTRA && ctrl.GetType() == typeof(IntFineltraPanel))
							{
								if (((IntFineltraPanel)ctrl).txtFile.Text == "")
								{
									MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("intf_lblFile", MainForm.LangCulture).TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
									tabParameters.SelectedTab = tabInt;
									((IntFineltraPanel)ctrl).txtFile.Focus();
									return false;
								}
								if (((IntFineltraPanel)ctrl).cboIntSense.SelectedIndex == -1)
								{
									MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("intf_lblIntSense", MainForm.LangCulture).TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
									tabParameters.SelectedTab = tabInt;
									((IntFineltraPanel)ctrl).cboIntSense.Focus();
									return false;
								}
								if (((IntFineltraPanel)ctrl).chkTrans.Checked)
								{
									double transE = 0, transN = 0;
									if (double.TryParse(((IntFineltraPanel)ctrl).txtTransE.Text, out transE) == false)
									{
										MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("intf_chkTrans", MainForm.LangCulture).TrimEnd(':') + " (" + MainForm.LangResx.GetString("intf_lblTransE", MainForm.LangCulture).Replace(" [m]:", "") + ")").Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
										tabParameters.SelectedTab = tabInt;
										((IntFineltraPanel)ctrl).txtTransE.Focus();
										return false;
									}
									if (double.TryParse(((IntFineltraPanel)ctrl).txtTransN.Text, out transN) == false)
									{
										MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("intf_chkTrans", MainForm.LangCulture).TrimEnd(':') + " (" + MainForm.LangResx.GetString("intf_lblTransN", MainForm.LangCulture).Replace(" [m]:", "") + ")").Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
										tabParameters.SelectedTab = tabInt;
										((IntFineltraPanel)ctrl).txtTransN.Focus();
										return false;
									}
								}
								// The epoch must be an integer from 1900 to ten years after the
								// current year. A Tag holding an int[] raises the lower bound to
								// Tag[0], and its message shows Tag[0] and Tag[1] as the range. A
								// Tag of another type makes the cast throw, and the Tag bound is
								// skipped, as in GetSettingsFromGui.
								if (((IntFineltraPanel)ctrl).txtEpoch.Enabled)
								{
									int epoch = 0;
									if (int.TryParse(((IntFineltraPanel)ctrl).txtEpoch.Text, out epoch) == false)
									{
										MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalGt0Error", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("intf_lblEpoch", MainForm.LangCulture).TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
										tabParameters.SelectedTab = tabInt;
										((IntFineltraPanel)ctrl).txtEpoch.Focus();
										return false;
									}
									if (epoch < 1900 || epoch > DateTime.Now.Year + 10)
									{
										MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalRangeError", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("intf_lblEpoch", MainForm.LangCulture).TrimEnd(':')).Replace("{MIN}", "1900").Replace("{MAX}", (DateTime.Now.Year + 10).ToString()).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
										tabParameters.SelectedTab = tabInt;
										((IntFineltraPanel)ctrl).txtEpoch.Focus();
										return false;
									}
									if (((IntFineltraPanel)ctrl).txtEpoch.Tag != null)
									{
										try
										{
											int[] yearRange = (int[])((IntFineltraPanel)ctrl).txtEpoch.Tag;
											if (epoch < yearRange[0])
											{
												MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalRangeError", MainForm.LangCulture).Replace("{NAME}", MainForm.LangResx.GetString("intf_lblEpoch", MainForm.LangCulture).TrimEnd(':')).Replace("{MIN}", yearRange[0].ToString()).Replace("{MAX}", yearRange[1].ToString()).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
												tabParameters.SelectedTab = tabInt;
												((IntFineltraPanel)ctrl).txtEpoch.Focus();
												return false;
											}
										}
										catch (Exception)
										{
											//such a test is too strict
										}
									}
								}
							}
						}
					}
				}
			}
			// Both coordinate files must be named whenever support points are needed; the local
			// file is checked first.
			if (this.DoCurrentSettingsRequireSupportPoints() && this.cboLocalPts.Text == "")
			{
				MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", this.tabSupportPts.Text + " - " + this.lblLocalPts.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tabParameters.SelectedTab = this.tabSupportPts;
				this.cboLocalPts.Focus();
				return false;
			}
			if (this.DoCurrentSettingsRequireSupportPoints() && this.cboGlobalPts.Text == "")
			{
				MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", this.tabSupportPts.Text + " - " + this.lblGlobalPts.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tabParameters.SelectedTab = this.tabSupportPts;
				this.cboGlobalPts.Focus();
				return false;
			}
			if (this.DoCurrentSettingsRequireSupportPoints())
			{
				// RowsCount 0 means the grid was never built, and 1 means it holds only the header
				// row that InitGrid leaves. Yes builds the list from the points common to both
				// files, and the check fails only if that still leaves no data rows.
				if (this.gridSupportPts.RowsCount <= 1)
				{
					// Yes takes the same path as the context-menu entry for common points, which
					// may itself warn about missing or identical files and load nothing, so the
					// row count is checked again afterwards.
					if (MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputSupportPointsError", MainForm.LangCulture).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
					{
						ctxtMnuSuppPtsCommon_Click(this, null);
						if (this.gridSupportPts.RowsCount <= 1)
						{
							this.tabParameters.SelectedTab = this.tabSupportPts;
							this.gridSupportPts.Focus();
							return false;
						}
					}
					else
					{
						this.tabParameters.SelectedTab = this.tabSupportPts;
						this.gridSupportPts.Focus();
						return false;
					}
				}
				else
				{
					// Points are keyed by name. A later row with the same name and the same active
					// flag and error pairs is a plain duplicate and is collected in lDoublons; a
					// same-named row that differs in any of those is a conflict, which is
					// reported. For example, two rows "A", active, 5 mm leave one row, while "A"
					// active and "A" inactive stop the check.
					Hashtable hashSupportPts = new Hashtable();
					List<int> lDoublons = new List<int>();
					for (int j = 1; j < this.gridSupportPts.RowsCount; j++)
					{
						if ((this.gridSupportPts[j, 1].Value != null) && (this.gridSupportPts[j, 1].Value.ToString() != ""))
						{
							string spName = this.gridSupportPts[j, 2].Value.ToString();
							bool isActive = (bool)this.gridSupportPts[j, 1].Value;
							double[] inputVariances = new double[2];
							double[] outputVariances = new double[2];
							if (this.gridSupportPts[j, 3].Value != null)
								inputVariances[0] = double.Parse("0" + this.gridSupportPts[j, 3].Value.ToString()) / 1000.0;
							if (this.gridSupportPts[j, 4].Value != null)
								outputVariances[0] = double.Parse("0" + this.gridSupportPts[j, 4].Value.ToString()) / 1000.0;
							if (hashSupportPts.ContainsKey(spName))
							{
								TransintSettings.TransintSupportPoint tsp = (TransintSettings.TransintSupportPoint)hashSupportPts[spName];
								if ((isActive == tsp.IsActive) && (inputVariances[0] == tsp.InputMeanError[0]) && (inputVariances[1] == tsp.InputMeanError[1]) && (outputVariances[0] == tsp.OutputMeanError[0]) && (outputVariances[1] == tsp.OutputMeanError[1]))
								{
									lDoublons.Add(j);
								}
								else
								{
									// Focuses the name cell of the conflicting later row, so the
									// user sees which entry to fix.
									this.gridSupportPts.Selection.Focus(new SourceGrid.Position(j, 2), true);
									MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputSupportPointsDuplicate", MainForm.LangCulture).Replace("{NAME}", spName).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
									return false;
								}
							}
							else
							{
								hashSupportPts.Add(spName, new TransintSettings.TransintSupportPoint(spName, isActive, inputVariances, outputVariances));
							}
						}
					}
					// The collected rows are selected as whole rows and removed through
					// ctxtMnuSuppPtsRemove_Click, which deletes them starting from the end of the
					// row list and renumbers. With no duplicates, the selection is empty and that
					// handler returns at once.
					this.gridSupportPts.Selection.ResetSelection(false);
					for (int j = 0; j < lDoublons.Count; j++)
					{
						this.gridSupportPts.Selection.SelectRow(lDoublons[j], true);
					}
					this.ctxtMnuSuppPtsRemove_Click(this, null);
				}
			}
			// Blank mean errors become "0.0"; the values must parse, but no range is enforced.
			double inputError = 0.0, outputError = 0.0;
			if (txtErrorLocal.Text.Trim() == "")
				txtErrorLocal.Text = "0.0";
			if (double.TryParse(txtErrorLocal.Text, out inputError) == false)
			{
				MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", grpErrors.Text + " - " + lblErrorLocal.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtErrorLocal.Focus();
				return false;
			}
			if (txtErrorGlobal.Text.Trim() == "")
				txtErrorGlobal.Text = "0.0";
			if (double.TryParse(txtErrorGlobal.Text, out outputError) == false)
			{
				MessageBox.Show(this, MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", grpErrors.Text + " - " + lblErrorGlobal.Text.TrimEnd(':')).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtErrorGlobal.Focus();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Enables the transformation controls to match chkTrans, combined with the other check
		/// boxes: robust needs the parameters not fixed, the centre boxes need their automatic box
		/// unchecked, and the fixed-parameter boxes need both the transformation and fixed
		/// parameters. isChecked is reassigned partway down for the fixed-parameter group.
		/// </summary>
		private void chkTrans_CheckedChanged(object sender, EventArgs e)
		{
			bool isChecked = this.chkTrans.Checked;
			this.lblTransParam.Enabled = isChecked;
			this.cboTransParam.Enabled = isChecked;
			this.chkRobust.Enabled = isChecked && (!this.chkParamFixed.Checked);
			this.lblRobust.Enabled = this.chkRobust.Checked && this.chkTrans.Checked && (!this.chkParamFixed.Checked);
			this.txtRobust.Enabled = this.chkRobust.Checked && this.chkTrans.Checked && (!this.chkParamFixed.Checked);
			this.lblTransTol.Enabled = isChecked;
			this.txtTransTol.Enabled = isChecked;
			
			this.chkParamFixed.Enabled = isChecked;
			this.lblCenterRot.Enabled = isChecked;
			this.lblCenterRotE.Enabled = isChecked;
			this.lblCenterRotN.Enabled = isChecked; 
			this.lblCenterRotLocal.Enabled = isChecked;
			this.lblCenterRotGlobal.Enabled = isChecked;
			this.txtCenterRotLocE.Enabled = isChecked && (!this.chkCenterRotLocAuto.Checked);
			this.txtCenterRotLocN.Enabled = isChecked && (!this.chkCenterRotLocAuto.Checked);
			this.txtCenterRotGloE.Enabled = isChecked && (!this.chkCenterRotGloAuto.Checked);
			this.txtCenterRotGloN.Enabled = isChecked && (!this.chkCenterRotGloAuto.Checked);
			this.chkCenterRotLocAuto.Enabled = isChecked;
			this.chkCenterRotGloAuto.Enabled = isChecked;
			isChecked = this.chkTrans.Checked && this.chkParamFixed.Checked;
			this.lblParamTrans.Enabled = isChecked;
			this.lblParamRot.Enabled = isChecked;
			this.lblParamScale.Enabled = isChecked;
			this.txtParamTrans1.Enabled = isChecked;
			this.txtParamTrans2.Enabled = isChecked;
			this.txtParamRot1.Enabled = isChecked;
			this.txtParamRot2.Enabled = isChecked;
			this.txtParamScale1.Enabled = isChecked;
			this.txtParamScale2.Enabled = isChecked;
			// Switching the transformation on with no count chosen selects index 2, the
			// four-parameter entry in the designer list.
			if (this.chkTrans.Checked && this.cboTransParam.SelectedIndex == -1)
				this.cboTransParam.SelectedIndex = 2;
			// The same add-or-remove block follows every control that affects
			// DoCurrentSettingsRequireSupportPoints. The IndexOf test keeps the page from being
			// added twice, and Add puts it back after the other two tabs.
			if (this.DoCurrentSettingsRequireSupportPoints())
			{
				if (this.tabParameters.TabPages.IndexOf(this.tabSupportPts) == -1)
					this.tabParameters.TabPages.Add(this.tabSupportPts);
			}
			else
			{
				this.tabParameters.TabPages.Remove(this.tabSupportPts);
			}
		}

		/// <summary>
		/// The index thresholds match the parameter counts: rotation from 3 parameters (index 1),
		/// scale from 4 (index 2), and the second rotation and scale boxes only for 6 (index 3).
		/// </summary>
		private void cboTransParam_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.lblParamRot.Visible = this.cboTransParam.SelectedIndex >= 1;
			this.txtParamRot1.Visible = this.cboTransParam.SelectedIndex >= 1;
			this.txtParamRot2.Visible = this.cboTransParam.SelectedIndex >= 3;
			this.lblParamScale.Visible = this.cboTransParam.SelectedIndex >= 2;
			this.txtParamScale1.Visible = this.cboTransParam.SelectedIndex >= 2;
			this.txtParamScale2.Visible = this.cboTransParam.SelectedIndex >= 3;
		}

		/// <summary>
		/// Points are needed to estimate a transformation (switched on and not fixed) or for an
		/// interpolation method with id below 2, which includes -1 when nothing is chosen. A fixed
		/// transformation plus a method with id 2 or 3 needs none, so the tab is removed.
		/// </summary>
		private bool DoCurrentSettingsRequireSupportPoints()
		{
			return (this.chkTrans.Checked && !this.chkParamFixed.Checked) || (this.chkInt.Checked && this.GetInterpolationMethodId() < 2);
		}

		/// <summary>
		/// Fixed parameters enable the translation, rotation and scale boxes and disable the robust
		/// and centre-of-rotation controls; unfixing reverses that. Both automatic-centre boxes are
		/// unchecked on every change, which fires their handlers when they were checked. The
		/// explicit Enabled assignments come after those handlers, so they decide the final state
		/// of the centre text boxes.
		/// </summary>
		private void chkParamFixed_CheckedChanged(object sender, EventArgs e)
		{
			bool isChecked = this.chkParamFixed.Checked;
			this.lblParamTrans.Enabled = isChecked;
			this.txtParamTrans1.Enabled = isChecked;
			this.txtParamTrans2.Enabled = isChecked;
			this.lblParamRot.Enabled = isChecked;
			this.txtParamRot1.Enabled = isChecked;
			this.txtParamRot2.Enabled = isChecked;
			this.lblParamScale.Enabled = isChecked;
			this.txtParamScale1.Enabled = isChecked;
			this.txtParamScale2.Enabled = isChecked;
			this.chkRobust.Enabled = !isChecked;
			if (!this.chkRobust.Enabled)
				this.chkRobust.Checked = false;
			// Called directly so that lblRobust and txtRobust follow the robust box even when its
			// Checked value did not change and no event was raised.
			this.chkRobust_CheckedChanged(sender, e);
			this.chkCenterRotGloAuto.Checked = false;
			this.chkCenterRotGloAuto.Enabled = !isChecked;
			this.chkCenterRotLocAuto.Checked = false;
			this.chkCenterRotLocAuto.Enabled = !isChecked;
			this.lblCenterRot.Enabled = !isChecked;
			this.lblCenterRotE.Enabled = !isChecked;
			this.lblCenterRotN.Enabled = !isChecked;
			this.lblCenterRotGlobal.Enabled = !isChecked;
			this.lblCenterRotLocal.Enabled = !isChecked;
			this.txtCenterRotGloE.Enabled = !isChecked;
			this.txtCenterRotGloN.Enabled = !isChecked;
			this.txtCenterRotLocE.Enabled = !isChecked;
			this.txtCenterRotLocN.Enabled = !isChecked;
			if (this.DoCurrentSettingsRequireSupportPoints())
			{
				if (this.tabParameters.TabPages.IndexOf(this.tabSupportPts) == -1)
					this.tabParameters.TabPages.Add(this.tabSupportPts);
			}
			else
			{
				this.tabParameters.TabPages.Remove(this.tabSupportPts);
			}
		}

		/// <summary>
		/// Switching interpolation on with no method chosen selects the first item, which fires
		/// cboIntMethod_SelectedIndexChanged and docks that method's panel.
		/// </summary>
		private void chkInt_CheckedChanged(object sender, EventArgs e)
		{
			this.lblIntMethod.Enabled = this.chkInt.Checked;
			this.cboIntMethod.Enabled = this.chkInt.Checked;
			this.panIntSubparam.Enabled = chkInt.Checked;
			if (chkInt.Checked && cboIntMethod.SelectedIndex == -1)
				cboIntMethod.SelectedIndex = 0;
			if (this.DoCurrentSettingsRequireSupportPoints())
			{
				if (this.tabParameters.TabPages.IndexOf(this.tabSupportPts) == -1)
					this.tabParameters.TabPages.Add(this.tabSupportPts);
			}
			else
			{
				this.tabParameters.TabPages.Remove(this.tabSupportPts);
			}
		}

		/// <summary>
		/// Localizes the controls through MainForm.UpdateUI, then removes the second interpolation
		/// method from the list unless advanced options are on. GetInterpolationMethodId matches by
		/// text, so the remaining methods keep their ids. The grid is built here only if nothing
		/// has built it yet.
		/// </summary>
		private void ParametersWindow_Load(object sender, EventArgs e)
		{
			MainForm.UpdateUI(this);
			if (!dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.ShowAdvancedOptions)
			{
				this.cboIntMethod.Items.Remove(MainForm.LangResx.GetString("para_cboIntMethod1", MainForm.LangCulture));
			}
			if (this.DoCurrentSettingsRequireSupportPoints())
			{
				if (this.tabParameters.TabPages.IndexOf(this.tabSupportPts) == -1)
					this.tabParameters.TabPages.Add(this.tabSupportPts);
			}
			else
			{
				this.tabParameters.TabPages.Remove(this.tabSupportPts);
			}
			this.UpdateSupportPointsCount();
			if (gridSupportPts.RowsCount == 0)
				InitGrid();
		}

		/// <summary>
		/// Resets gridSupportPts to a single header row over five columns: row numbers, active
		/// check box, name (text up to 14 characters), and two non-negative numeric error columns
		/// shown as "0.00". It stores each column's editor and view in cellEditors and cellViews
		/// for LoadGridLine. It runs before every bulk load and for "remove all points".
		/// </summary>
		private void InitGrid()
		{
			SourceGrid.Grid gridParams = this.gridSupportPts;
			gridParams.SuspendLayout();
			gridParams.CustomScrollPosition = new System.Drawing.Point(0, 0);
			gridParams.ResetText();
			gridParams.Redim(1, 1);
			gridParams.SelectionMode = SourceGrid.GridSelectionMode.Cell;
			gridParams.ClipboardMode = SourceGrid.ClipboardMode.Paste;
			gridParams.ClipboardUseOnlyActivePosition = false;
			gridParams.Selection.SelectionChanged += new SourceGrid.RangeRegionChangedEventHandler(Selection_SelectionChanged);
			gridParams.VScrollPositionChanged += new SourceGrid.ScrollPositionChangedEventHandler(this.gridSupportPoints_VScrollPositionChanged);
			SourceGrid.Cells.Controllers.ToolTipText toolTipCtrlr = new SourceGrid.Cells.Controllers.ToolTipText();
			// KeyEvent is added as a grid-wide controller, so it receives keys pressed in any
			// cell.
			gridParams.Controller.AddController(new KeyEvent(gridParams));
			ColumnHeaderClickEvent click1 = new ColumnHeaderClickEvent(gridParams);
			gridParams.ColumnsCount = 5;
			gridParams.FixedColumns = 1;
			gridParams.FixedRows = 1;
			gridParams.Rows.Clear();
			gridParams.Rows.Insert(0);
			gridParams[0, 0] = new SourceGrid.Cells.RowHeader(null);
			gridParams[0, 0].AddController(click1);
			colHeaders[0] = new SourceGrid.Cells.ColumnHeader("");
			colHeaders[0].AutomaticSortEnabled = false;
			// Columns 1 to 4 are set up from the loop index i = column - 1, so case 0 is the
			// active column and cases 2 and 3 are the two error columns. Each header is created
			// with the main_gridSupportPts_col text, which stays as its tooltip, and its Value is
			// then replaced by the para_colSuppPts text for the same column.
			for (int i = 0; i < gridParams.ColumnsCount - 1; i++)
			{
				colHeaders[i + 1] = new SourceGrid.Cells.ColumnHeader(MainForm.LangResx.GetString("main_gridSupportPts_col" + i.ToString(), MainForm.LangCulture));
				colHeaders[i + 1].AddController(click1);
				colHeaders[i + 1].ToolTipText = MainForm.LangResx.GetString("main_gridSupportPts_col" + i.ToString(), MainForm.LangCulture);
				colHeaders[i + 1].AddController(toolTipCtrlr);
				SourceGrid.Cells.Editors.EditorBase mEditor = null;
				SourceGrid.Cells.Views.ViewBase mView = new SourceGrid.Cells.Views.Cell();
				switch (i)
				{
					case 0:
						// checkbox
						mEditor = new SourceGrid.Cells.Editors.EditorBase(typeof(bool));
						mView = new SourceGrid.Cells.Views.CheckBox();
						mView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
						gridParams.Columns[i + 1].MinimalWidth = 30;
						gridParams.Columns[i + 1].Width = 50;
						break;
					case 1:
						mEditor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
						((SourceGrid.Cells.Editors.TextBox)mEditor).Control.MaxLength = 14;
						mView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
						gridParams.Columns[i + 1].MinimalWidth = 60;
						gridParams.Columns[i + 1].Width = 150;
						break;
					case 2:
					case 3:
						mEditor = new SourceGrid.Cells.Editors.TextBoxNumeric(typeof(double));
						((SourceGrid.Cells.Editors.TextBoxNumeric)mEditor).MinimumValue = (double)0;
						DevAge.ComponentModel.Converter.NumberTypeConverter numTypeConverter = new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(double)) { Format = "0.00" };
						((DevAge.ComponentModel.Validator.ValidatorTypeConverter)mEditor).TypeConverter = numTypeConverter;
						mView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
						gridParams.Columns[i + 1].MinimalWidth = 60;
						gridParams.Columns[i + 1].Width = 140;
						break;
				}
				this.cellEditors[i + 1] = mEditor;
				this.cellViews[i + 1] = mView;
				SourceGrid.Cells.Views.Cell viewHeader = new SourceGrid.Cells.Views.ColumnHeader();
				viewHeader.TextAlignment = mView.TextAlignment;
				colHeaders[i + 1].View = viewHeader;
				colHeaders[i + 1].AutomaticSortEnabled = false;
				gridParams[0, i + 1] = colHeaders[i + 1];
				colHeaders[i + 1].Value = MainForm.LangResx.GetString("para_colSuppPts" + (i + 1).ToString(), MainForm.LangCulture);
			}

			// rows headers
			SourceGrid.Cells.Views.Cell viewRowHeader = new SourceGrid.Cells.Views.RowHeader();
			viewRowHeader.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
			this.cellViews[0] = viewRowHeader;

			gridParams.ResumeLayout();
			gridParams.Refresh();
			// DoEvents lets the emptied grid repaint before a long load begins.
			System.Windows.Forms.Application.DoEvents();
		}

		/// <summary>
		/// Enables context-menu entries from the current selection. Edit needs every selected
		/// column to be 3 or higher, so only error cells. Insert and remove need either column 0 in
		/// the selection (whole rows) or a single column, plus either several rows or one row other
		/// than the header. Check needs any column, and sort needs exactly one selected range. For
		/// instance, one name cell in row 4 enables insert and remove but not edit.
		/// </summary>
		private void Selection_SelectionChanged(object sender, SourceGrid.RangeRegionChangedEventArgs e)
		{
			SourceGrid.Selection.SelectionBase s = (SourceGrid.Selection.SelectionBase)sender;
			int[] iCols = s.GetSelectionRegion().GetColumnsIndex();
			Array.Sort(iCols);
			int[] iRows = s.GetSelectionRegion().GetRowsIndex();
			Array.Sort(iRows);
			ctxtMnuSuppPtsEdit.Enabled = iCols.Length == 0 ? false : iCols[0] < 3 ? false : iCols[iCols.Length - 1] < 3 ? false : true;
			ctxtMnuSuppPtsInsertAbove.Enabled = ((iCols.Length == 0 ? false : iCols[0] == 0 ? true : false) || iCols.Length == 1) && (iRows.Length > 1 ? true : iRows.Length == 0 ? false : iRows[0] == 0 ? false : true);
			ctxtMnuSuppPtsRemove.Enabled = ctxtMnuSuppPtsInsertAbove.Enabled;
			ctxtMnuSuppPtsCheck.Enabled = iCols.Length == 0 ? false : true;
			ctxtMnuSuppPtsSort.Enabled = s.GetSelectionRegion().Count == 1 ? true : false;
		}

		private delegate void AnalyzeSupportPointsCountCallback(object param);

		private void UpdateSupportPointsCount()
		{
			// While the grid's layout is suspended, no count is made at all. The bulk loaders call
			// this again after ResumeLayout.
			bool isUpdating = gridSupportPts.IsSuspended();
			if (!isUpdating)
			{
				// A new thread is started on each call. AnalyzeSupportPointsCount passes straight
				// back to the UI thread through Invoke, so the count itself runs there when the UI
				// thread next processes messages.
				System.Threading.Thread t = new System.Threading.Thread(AnalyzeSupportPointsCount);
				t.Start();
			}
		}

		/// <summary>
		/// Counts only on the UI thread; from any other thread it calls itself again synchronously
		/// through Invoke. Each row with a non-empty row number adds to nb_inactiv, which is the
		/// total, and rows whose active cell is true also add to nb_activ; these fill {SELECTED}
		/// and {SUM} in the label. Find is enabled only with at least one active point, and any
		/// exception is swallowed.
		/// </summary>
		internal void AnalyzeSupportPointsCount(object param)
		{
			if (this.gridSupportPts.InvokeRequired)
			{
				AnalyzeSupportPointsCountCallback def = AnalyzeSupportPointsCount;
				this.Invoke(def, new object[] { param });
			}
			else
			{
				try
				{
					int nb_activ = 0;
					int nb_inactiv = 0;

					for (int i = 1; i < this.gridSupportPts.RowsCount; i++)
					{
						if (this.gridSupportPts[i, 0].Value != null && this.gridSupportPts[i, 0].Value.ToString() != "")
						{
							nb_inactiv++;
							if (this.gridSupportPts[i, 1].Value != null && (bool)this.gridSupportPts[i, 1].Value)
								nb_activ++;
						}
					}


					this.lblSupportPointsCount.Text = MainForm.LangResx.GetString("para_lblSupportPointsCount", MainForm.LangCulture).Replace("{SELECTED}", nb_activ.ToString()).Replace("{SUM}", nb_inactiv.ToString());
					btnSuppPtsFind.Enabled = (nb_activ > 0);
				}
				catch (Exception)
				{
					//dialog is not complete yet 
				}
			}
		}

		private void btnSupportPts_Click(object sender, System.EventArgs e)
		{
			// Opens the support-points menu just below the button's left edge.
			ctxtMnuSuppPts.Show(this.btnSupportPts, new System.Drawing.Point(0, this.btnSupportPts.Height));
		}

		/// <summary>
		/// Seeds the dialog with the current path, and opens it without a seed if deriving the
		/// folder throws. A chosen file is written to the combo, which raises
		/// cboLocalPts_TextChanged.
		/// </summary>
		private void btnLocalPts_Click(object sender, EventArgs e)
		{
			OpenFileDialog od = new OpenFileDialog();
			try
			{
				od.InitialDirectory = Path.GetDirectoryName(this.cboLocalPts.Text);
				od.FileName = cboLocalPts.Text;
			}
			catch (Exception)
			{ }
			od.Title = MainForm.LangResx.GetString("para_msgOpenInputFile", MainForm.LangCulture);
			od.Filter = (MainForm.LangResx.GetString("para_msgOpenInputFileFilter", MainForm.LangCulture));
			od.RestoreDirectory = false;
			od.Multiselect = false;
			if (od.ShowDialog(this) == DialogResult.OK)
			{
				cboLocalPts.Text = od.FileName;
			}
		}

		/// <summary>
		/// Same as btnLocalPts_Click for the global file; cboGlobalPts_TextChanged only refreshes
		/// the common-points menu entry.
		/// </summary>
		private void btnGlobalPts_Click(object sender, EventArgs e)
		{
			OpenFileDialog od = new OpenFileDialog();
			try
			{
				od.InitialDirectory = Path.GetDirectoryName(this.cboGlobalPts.Text);
				od.FileName = cboGlobalPts.Text;
			}
			catch (Exception)
			{ }
			od.Title = MainForm.LangResx.GetString("para_msgOpenOutputFile", MainForm.LangCulture);
			od.Filter = (MainForm.LangResx.GetString("para_msgOpenOutputFileFilter", MainForm.LangCulture));
			od.RestoreDirectory = false;
			od.Multiselect = false;
			if (od.ShowDialog(this) == DialogResult.OK)
			{
				cboGlobalPts.Text = od.FileName;
			}
		}

		private void ctxtMnuSuppPtsCommonPP_Click(object sender, EventArgs e)
		{
			OpenFileDialog od = new OpenFileDialog();
			od.Title = MainForm.LangResx.GetString("para_msgOpenPpFile", MainForm.LangCulture);
			od.Filter = (MainForm.LangResx.GetString("para_msgOpenPpFileFilter", MainForm.LangCulture));
			od.RestoreDirectory = false;
			od.Multiselect = false;
			if (od.ShowDialog(this) == DialogResult.OK)
			{
				this.LoadPpFile(od.FileName);
			}
		}

		private void LoadPpFile(string filename)
		{
			// The menu text, minus its trailing dots, becomes the title of the messages shown
			// while loading.
			LoadSupportPoints(filename, ctxtMnuSuppPtsFile.Text.TrimEnd('.'));
		}

		private void LoadCommonSupportPoints()
		{
			LoadSupportPoints(null, ctxtMnuSuppPtsCommon.Text.TrimEnd('.'));
		}

		/// <summary>
		/// Resets the grid view and reads a file or the two help files
		/// and displays the loaded support points
		/// </summary>
		/// <param name="ppFilename"></param>
		/// <param name="messageTitle"></param>
		private void LoadSupportPoints(string ppFilename, string messageTitle)
		{
			SourceGrid.Grid gridParams = this.gridSupportPts;
			// Asks before discarding rows that are already present beyond the header; Cancel
			// leaves the grid as it is.
			if (gridParams.RowsCount > 1 && MessageBox.Show(this, MainForm.LangResx.GetString("para_msgReplaceSupportPts", MainForm.LangCulture), messageTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
			{ return; }
			this.InitGrid();
			gridParams.SuspendLayout();
			this.Cursor = Cursors.WaitCursor;
			int i = 0;
			try
			{
				// With a file name, the pp file is parsed; without one, the points of the local
				// and global coordinate files are read. GetSupportPoints returns rows in the
				// layout LoadGridLine expects: name, active flag, input error pair, output error
				// pair.
				dortavel.geodesy.transint.files.PPFile file = new PPFile();
				if (ppFilename != null)
					file.ParseFile(ppFilename);
				else
					file.ReadCoordinates(this.cboLocalPts.Text, this.cboGlobalPts.Text, true);
				object[] supportPoints = file.GetSupportPoints(true);
				for (i = 0; i < supportPoints.Length; i++)
				{
					gridParams.Rows.Insert(i + 1);
					this.LoadGridLine(i + 1, (object[])supportPoints[i]);
				}
				MessageBox.Show(this, MainForm.LangResx.GetString("para_msgSupportPtsLoadSuccess", MainForm.LangCulture).Replace("{NUMBER}", supportPoints.Length.ToString()), messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (FileLoadException ef)
			{
				// A FileLoadException's message fills the {LINE} placeholder. Any other failure
				// reports i, the index of the point being loaded, and the rows loaded before it
				// remain.
				MessageBox.Show(this, MainForm.LangResx.GetString("para_msgPpFileLoadError", MainForm.LangCulture).Replace("\\n", "\n").Replace("{FILE}", Path.GetFileName(ppFilename)).Replace("{LINE}", ef.Message), messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (Exception)
			{
				MessageBox.Show(this, MainForm.LangResx.GetString("para_msgSupportPtsLoadError", MainForm.LangCulture).Replace("\\n", "\n").Replace("{LINE}", i.ToString()), messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			this.Cursor = Cursors.Default;
			// The layout is resumed before UpdateSupportPointsCount, which does nothing while the
			// grid is suspended.
			gridParams.ResumeLayout();
			_previousScroll = -1;
			gridParams.Selection.FocusFirstCell(true);
			UpdateSupportPointsCount();
		}

		/// <summary>
		/// Rebuilds the grid from stored points without asking; a null array leaves only the header
		/// row. Each point is turned into the row layout LoadGridLine expects.
		/// </summary>
		private void LoadSupportPoints(TransintSettings.TransintSupportPoint[] supportPoints)
		{
			SourceGrid.Grid gridParams = this.gridSupportPts;
			this.InitGrid();
			gridParams.SuspendLayout();
			this.Cursor = Cursors.WaitCursor;
			int i = 0;
			if (supportPoints != null)
			{
				for (i = 0; i < supportPoints.Length; i++)
				{
					gridParams.Rows.Insert(i + 1);
					LoadGridLine(i + 1, new object[] { supportPoints[i].Name, supportPoints[i].IsActive, supportPoints[i].InputMeanError, supportPoints[i].OutputMeanError });
				}
			}
			this.Cursor = Cursors.Default;
			gridParams.ResumeLayout();
			gridParams.Selection.FocusFirstCell(true);
			UpdateSupportPointsCount();
		}

		/// <summary>
		/// Creates one cell per column, with a check box in column 1, and assigns the editor and
		/// view that InitGrid stored for that column. It attaches a fresh click controller to each
		/// cell: row-header behaviour on column 0, cell behaviour elsewhere. Column 0 gets the row
		/// number. The data order is name, active flag, input error pair, output error pair; index
		/// 0 of each pair holds metres and is shown in millimetres, so 0.005 becomes 5. A failed
		/// cast leaves the later cells empty.
		/// </summary>
		private void LoadGridLine(int lineId, object[] supportPointData)
		{
			SourceGrid.Grid gridParams = this.gridSupportPts;

			RowHeaderClickEvent mouseClick_ClickRow = new RowHeaderClickEvent(gridParams);
			CellClickEvent mouseClick_ClickCell = new CellClickEvent(gridParams);

			for (int j = 0; j < gridParams.ColumnsCount; j++)
			{
				if (j == 1)
				{
					gridParams[lineId, j] = new SourceGrid.Cells.CheckBox();
				}
				else
				{
					gridParams[lineId, j] = new SourceGrid.Cells.Cell();
				}
				gridParams[lineId, j].Editor = cellEditors[j];
				gridParams[lineId, j].View = cellViews[j];
				if (j == 0)
					gridParams[lineId, j].AddController(mouseClick_ClickRow);
				else
					gridParams[lineId, j].AddController(mouseClick_ClickCell);
			}
			gridParams[lineId, 0].Value = lineId;
			try
			{
				gridParams[lineId, 1].Value = (bool)supportPointData[1];
				gridParams[lineId, 2].Value = (string)supportPointData[0];
				gridParams[lineId, 3].Value = ((double[])supportPointData[2])[0] * 1000;
				gridParams[lineId, 4].Value = ((double[])supportPointData[3])[0] * 1000;
			}
			catch (Exception)
			{ }
		}

		#region Cell events class
		/// <summary>
		/// Restores cell selection after a row-header click has switched the grid to row mode: a
		/// plain click returns to cell mode, selects the clicked cell and re-attaches the window's
		/// SelectionChanged handler. The window is reached as _gridControl.Parent.Parent.Parent
		/// (tab page, tab control, form), so the grid must stay at that depth.
		/// </summary>
		private class CellClickEvent : SourceGrid.Cells.Controllers.ControllerBase
		{
			SourceGrid.Grid _gridControl;
			public CellClickEvent(SourceGrid.Grid gridControl)
			{
				this._gridControl = gridControl;
			}

			public override void OnMouseDown(SourceGrid.CellContext sender, MouseEventArgs e)
			{
				// The modifier tests use equality, so Ctrl or Shift counts only when pressed
				// alone; Ctrl+Shift counts as neither.
				bool ctrlKeyIsDown = (ModifierKeys == Keys.Control || ModifierKeys == Keys.ControlKey);
				bool shiftKeyIsDown = (ModifierKeys == Keys.Shift || ModifierKeys == Keys.ShiftKey);

				if (_gridControl.SelectionMode == SourceGrid.GridSelectionMode.Row || _gridControl.SelectionMode == SourceGrid.GridSelectionMode.Column)
				{
					// restore the normal selection behaviour
					if (!ctrlKeyIsDown && !shiftKeyIsDown)
					{
						_gridControl.SelectionMode = SourceGrid.GridSelectionMode.Cell;
						_gridControl.Selection.SelectionChanged += new SourceGrid.RangeRegionChangedEventHandler(((ParametersWindow)_gridControl.Parent.Parent.Parent).Selection_SelectionChanged);
						_gridControl.Selection.SelectCell(sender.Position, true);
						_gridControl.Selection.FocusFirstCell(false);
					}
				}
				base.OnMouseDown(sender, e);
			}

			public override void OnEditStarting(SourceGrid.CellContext sender, CancelEventArgs e)
			{
				// Scrolls the cell into view before its editor opens.
				_gridControl.ShowCell(sender.Position, true);
				base.OnEditStarting(sender, e);
			}

			public override void OnValueChanged(SourceGrid.CellContext sender, EventArgs e)
			{
				// Only the row-number and active columns affect the point counts, so only changes
				// there trigger a recount.
				if (sender.Position.Column <= 1)
					((ParametersWindow)_gridControl.Parent.Parent.Parent).UpdateSupportPointsCount();
				base.OnValueChanged(sender, e);
			}
		}

		/// <summary>
		/// Row-header behaviour: mouse down switches the grid to row selection, mouse up stores the
		/// sorted selected rows in selRowsUp, and the click then selects the row. A plain click
		/// clears the selection first, while a Ctrl click on a row listed in selRowsUp deselects
		/// it, so Ctrl toggles rows.
		/// </summary>
		private class RowHeaderClickEvent : SourceGrid.Cells.Controllers.ControllerBase
		{
			SourceGrid.Grid _gridControl;
			Array selRowsUp = new int[] { };
			public RowHeaderClickEvent(SourceGrid.Grid gridControl)
			{
				this._gridControl = gridControl;
			}

			public override void OnClick(SourceGrid.CellContext sender, EventArgs e)
			{
				base.OnClick(sender, e);
				bool ctrlKeyIsDown = (ModifierKeys == Keys.Control || ModifierKeys == Keys.ControlKey);
				bool shiftKeyIsDown = (ModifierKeys == Keys.Shift || ModifierKeys == Keys.ShiftKey);

				if (!ctrlKeyIsDown && !shiftKeyIsDown)
				{
					sender.Grid.Selection.ResetSelection(false);
				}
				bool mustSelect = true;
				if (ctrlKeyIsDown && Array.IndexOf(this.selRowsUp, sender.Position.Row) != -1)
					mustSelect = false;
				sender.Grid.Selection.SelectCell(sender.Position, mustSelect);

				// With no active cell left, focus moves to the first cell so keyboard input still
				// has a target.
				if (sender.Grid.Selection.ActivePosition == new SourceGrid.Position(-1, -1))
				{
					sender.Grid.Selection.FocusFirstCell(false);
				}
				sender.Grid.Refresh();
			}

			public override void OnMouseDown(SourceGrid.CellContext sender, MouseEventArgs e)
			{
				if (_gridControl.SelectionMode == SourceGrid.GridSelectionMode.Cell)
				{
					this._gridControl.SelectionMode = SourceGrid.GridSelectionMode.Row;
				}
				base.OnMouseDown(sender, e);
			}

			public override void OnMouseUp(SourceGrid.CellContext sender, MouseEventArgs e)
			{
				int[] iRows = this._gridControl.Selection.GetSelectionRegion().GetRowsIndex();
				Array.Sort(iRows);
				this.selRowsUp = iRows;
				base.OnMouseUp(sender, e);
			}
		}

		/// <summary>
		/// Column-header behaviour. The top-left header selects the whole grid; other headers
		/// select their column below the header. A plain click replaces the selection and leaves
		/// row mode, and Shift selects every column between the anchor column and the clicked one.
		/// Ctrl on the anchor's row or column toggles the clicked column; otherwise Ctrl starts a
		/// new anchor, kept in _firstColumnSelected and _firstRowSelected.
		/// </summary>
		private class ColumnHeaderClickEvent : SourceGrid.Cells.Controllers.ControllerBase
		{
			SourceGrid.Grid _gridControl;
			public ColumnHeaderClickEvent(SourceGrid.Grid gridControl)
			{
				this._gridControl = gridControl;
			}

			int _firstColumnSelected = 0;
			int _firstRowSelected = 0;

			public override void OnClick(SourceGrid.CellContext sender, EventArgs e)
			{
				base.OnClick(sender, e);
				bool ctrlKeyIsDown = (ModifierKeys == Keys.Control || ModifierKeys == Keys.ControlKey);
				bool shiftKeyIsDown = (ModifierKeys == Keys.Shift || ModifierKeys == Keys.ShiftKey);

				_gridControl.SuspendLayout();

				if (sender.Position.Column == 0)
				{
					sender.Grid.Selection.SelectRange(new SourceGrid.Range(0, 0, sender.Grid.Rows.Count - 1, sender.Grid.Columns.Count - 1), true);
				}
				else
				{
					if (!ctrlKeyIsDown && !shiftKeyIsDown)
					{
						sender.Grid.Selection.ResetSelection(false);
						if (_gridControl.SelectionMode == (SourceGrid.GridSelectionMode.Row))
						{
							_gridControl.SelectionMode = SourceGrid.GridSelectionMode.Cell;
							_gridControl.Selection.SelectionChanged += new SourceGrid.RangeRegionChangedEventHandler(((ParametersWindow)(_gridControl.Parent.Parent.Parent)).Selection_SelectionChanged);
						}
					}
					else
					{
						// With a modifier held, the existing selection is kept only if it contains
						// a column-header cell and no row-header cell; a mix with row selections
						// is cleared first.
						bool oneColSel = false;
						bool oneRowSel = false;
						foreach (SourceGrid.Position p in sender.Grid.Selection.GetSelectionRegion().GetCellsPositions())
						{
							if (_gridControl[p.Row, p.Column].GetType() == typeof(SourceGrid.Cells.ColumnHeader))
							{
								oneColSel = true;
								if (oneRowSel)
									break;
							}
							else if (_gridControl[p.Row, p.Column].GetType() == typeof(SourceGrid.Cells.RowHeader))
							{
								oneRowSel = true;
								if (oneRowSel)
									break;
							}
						}
						if (!oneColSel || oneRowSel)
							sender.Grid.Selection.ResetSelection(false);
					}

					int[] iCols = _gridControl.Selection.GetSelectionRegion().GetColumnsIndex();
					int[] iRows = _gridControl.Selection.GetSelectionRegion().GetRowsIndex();
					if (shiftKeyIsDown)
					{
						sender.Grid.Selection.ResetSelection(false);
						if (sender.Position.Column >= _firstColumnSelected)
						{
							for (int c = _firstColumnSelected; c <= sender.Position.Column; c++)
							{
								this.SelectColumn(c, sender.Position.Row, true);
							}
						}
						else
						{
							for (int c = sender.Position.Column; c <= _firstColumnSelected; c++)
							{
								this.SelectColumn(c, sender.Position.Row, true);
							}
						}
					}
					else
					{
						if (ctrlKeyIsDown && (sender.Position.Row == _firstRowSelected || sender.Position.Column == _firstColumnSelected))
						{
							// Toggle test: the column is selected when the cell just below its
							// header is not selected, and deselected when it is.
							this.SelectColumn(sender.Position.Column, sender.Position.Row, !sender.Grid.Selection.IsSelectedCell(new SourceGrid.Position(sender.Position.Row + 1, sender.Position.Column)));
						}
						else
						{
							if (ctrlKeyIsDown)
								sender.Grid.Selection.ResetSelection(false);
							_firstColumnSelected = sender.Position.Column;
							_firstRowSelected = sender.Position.Row;
							this.SelectColumn(sender.Position.Column, sender.Position.Row, true);
						}
					}
				}
				if (sender.Grid.Selection.ActivePosition == new SourceGrid.Position(-1, -1))
				{
					sender.Grid.Selection.FocusFirstCell(false);
				}
				_gridControl.ResumeLayout();
			}

			/// <summary>
			/// Selects from firstRow down to the row before the first empty or column-header cell,
			/// or to the last row. With 10 filled rows and firstRow 0, the range covers rows 0 to 9
			/// of that column.
			/// </summary>
			private void SelectColumn(int column, int firstRow, bool select)
			{
				int minRow = this._gridControl.RowsCount - 1;
				for (int r = firstRow + 1; r < _gridControl.RowsCount; r++)
				{
					if (_gridControl[r, column] == null || _gridControl[r, column].GetType() == typeof(SourceGrid.Cells.ColumnHeader))
					{
						minRow = r - 1;
						break;
					}
				}
				_gridControl.Selection.SelectRange(new SourceGrid.Range(firstRow, column, minRow, column), select);
			}

		}

		/// <summary>
		/// Grid-wide keys. Delete clears the selected data cells: values become null and the active
		/// check box becomes false, while row numbers are left untouched. Home focuses the active
		/// cell of the first data row and End the last cell, and both mark the key as handled.
		/// </summary>
		public class KeyEvent : SourceGrid.Cells.Controllers.ControllerBase
		{
			SourceGrid.Grid _gridControl;
			public KeyEvent(SourceGrid.Grid gridControl)
			{
				this._gridControl = gridControl;
			}

			public override void OnKeyDown(SourceGrid.CellContext sender, KeyEventArgs e)
			{
				base.OnKeyDown(sender, e);
				if (e.KeyCode == Keys.Delete)
				{
					foreach (SourceGrid.Position p in this._gridControl.Selection.GetSelectionRegion().GetCellsPositions())
					{
						if (p.Row > 0 && p.Column > 1)
							this._gridControl[p.Row, p.Column].Value = null;
						else if (p.Row > 0 && p.Column == 1)
							this._gridControl[p.Row, p.Column].Value = false;
					}
				}
				else if (e.KeyCode == Keys.Home)
				{
					this._gridControl.Selection.Focus(new SourceGrid.Position(_gridControl.FixedRows, 1), true);
					e.Handled = true;
				}
				else if (e.KeyCode == Keys.End)
				{
					this._gridControl.Selection.Focus(new SourceGrid.Position(_gridControl.RowsCount - 1, _gridControl.ColumnsCount - 1), true);
					e.Handled = true;
				}
			}

			public override void OnKeyUp(SourceGrid.CellContext sender, KeyEventArgs e)
			{
				base.OnKeyUp(sender, e);
			}
		}

		#endregion
		#endregion

		/// <summary>
		/// Both file names must be filled and must differ, ignoring case, before the common points
		/// are loaded.
		/// </summary>
		private void ctxtMnuSuppPtsCommon_Click(object sender, EventArgs e)
		{
			if (cboLocalPts.Text == "" || cboGlobalPts.Text == "")
			{
				MessageBox.Show(this, MainForm.LangResx.GetString("para_msgSupportPtsFilesMissing", MainForm.LangCulture), ctxtMnuSuppPtsCommon.Text.TrimEnd('.'), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (cboLocalPts.Text.ToLower() == cboGlobalPts.Text.ToLower())
			{
				MessageBox.Show(this, MainForm.LangResx.GetString("para_msgSupportPtsFilesSame", MainForm.LangCulture), ctxtMnuSuppPtsCommon.Text.TrimEnd('.'), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			LoadCommonSupportPoints();
		}

		/// <summary>
		/// Prefills the prompt with the value of the first selected data cell, or of the active
		/// cell when there is none, converted through that cell's editor. The entered text is
		/// converted once with the same editor and written to every selected data cell. A failure
		/// while writing offers Retry, which reopens the prompt.
		/// </summary>
		private void ctxtMnuSuppPtsEdit_Click(object sender, EventArgs e)
		{
			SourceGrid.Position activePos = this.gridSupportPts.Selection.ActivePosition;
			foreach (SourceGrid.Position pos in this.gridSupportPts.Selection.GetSelectionRegion().GetCellsPositions())
			{
				if (gridSupportPts[pos].GetType() != typeof(SourceGrid.Cells.ColumnHeader) && gridSupportPts[pos].GetType() != typeof(SourceGrid.Cells.RowHeader))
				{
					activePos = pos;
					break;
				}
			}
			while (true)
			{
				InputBox ipt = new InputBox(MainForm.LangResx.GetString("inpu_btnOk", MainForm.LangCulture), MainForm.LangResx.GetString("inpu_btnCancel", MainForm.LangCulture));
				if (ipt.ShowDialog(
					MainForm.LangResx.GetString("para_msgSupportPtsEdit", MainForm.LangCulture).Replace("\\n", "\n"),
					ctxtMnuSuppPtsEdit.Text.TrimEnd('.'),
					this.gridSupportPts[activePos].Editor.ValueToString(this.gridSupportPts[activePos].Value),
					false, false
					) != DialogResult.OK)
				{
					break;
				}
				object objValue = this.gridSupportPts[activePos].Editor.ObjectToValue(ipt.InputText);
				try
				{
					foreach (SourceGrid.Position pos in this.gridSupportPts.Selection.GetSelectionRegion().GetCellsPositions())
					{
						if (gridSupportPts[pos].GetType() != typeof(SourceGrid.Cells.ColumnHeader) && gridSupportPts[pos].GetType() != typeof(SourceGrid.Cells.RowHeader))
							gridSupportPts[pos].Value = objValue;
					}
					break;
				}
				catch (Exception)
				{
					if (MessageBox.Show(this, MainForm.LangResx.GetString("para_msgSupportPtsEditError", MainForm.LangCulture), ctxtMnuSuppPtsEdit.Text.TrimEnd('.'), MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) != DialogResult.Retry)
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Creates a new row on the support points grid
		/// </summary>
		private void ctxtMnuSuppPtsAdd_Click(object sender, EventArgs e)
		{
			gridSupportPts.Rows.Insert(gridSupportPts.RowsCount);
			// The new row starts with an empty name, active, with zero errors; it is scrolled into
			// view and its active cell becomes the only selection.
			this.LoadGridLine(gridSupportPts.RowsCount - 1, new object[] { "", true, new double[2], new double[2] });

			this.gridSupportPts.ShowCell(new SourceGrid.Position(this.gridSupportPts.RowsCount - 1, 1), false);
			this.gridSupportPts.Selection.ResetSelection(false);
			this.gridSupportPts.Selection.SelectCell(new SourceGrid.Position(this.gridSupportPts.RowsCount - 1, 1), true);
			this.gridSupportPts.Focus(true);
		}

		/// <summary>
		/// Inserts a new row on the support points grid
		/// above the current selection's uppermost row
		/// </summary>
		private void ctxtMnuSuppPtsInsertAbove_Click(object sender, EventArgs e)
		{
			int[] iCols = this.gridSupportPts.Selection.GetSelectionRegion().GetColumnsIndex();
			// Repeats the enable rule from Selection_SelectionChanged, because the hidden shortcut
			// menu reaches this handler directly. Rows are inserted walking the selected indexes
			// from the end of the list, and the row numbers are then rewritten from the uppermost
			// selected row downward.
			if (iCols == null || !((iCols.Length != 0 && iCols[0] == 0) || iCols.Length == 1))
				return;

			this.gridSupportPts.SuspendLayout();

			int[] iRows = this.gridSupportPts.Selection.GetSelectionRegion().GetRowsIndex();
			for (int i = iRows.Length - 1; i >= 0; i--)
			{
				gridSupportPts.Rows.Insert(iRows[i]);
				object[] supportPointData = new object[] { "", true, new double[2], new double[2] };
				this.LoadGridLine(iRows[i], supportPointData);
			}

			for (int i = iRows[0]; i < this.gridSupportPts.RowsCount - 1; i++)
			{
				this.gridSupportPts[i, 0].Value = i.ToString();
			}

			this.gridSupportPts.ResumeLayout();
		}

		/// <summary>
		/// Removes all selected rows from the support points grid
		/// </summary>
		private void ctxtMnuSuppPtsRemove_Click(object sender, EventArgs e)
		{
			int[] iCols = this.gridSupportPts.Selection.GetSelectionRegion().GetColumnsIndex();
			if (iCols == null || !((iCols.Length != 0 && iCols[0] == 0) || iCols.Length == 1))
				return;

			this.gridSupportPts.SuspendLayout();

			int[] iRows = this.gridSupportPts.Selection.GetSelectionRegion().GetRowsIndex();
			for (int i = iRows.Length - 1; i >= 0; i--)
			{
				// Header rows are recognized by the column-header cell in column 1 and skipped.
				if (gridSupportPts[iRows[i], 1].GetType() == typeof(SourceGrid.Cells.ColumnHeader))
					continue;
				gridSupportPts.Rows.Remove(iRows[i]);
				UpdateSupportPointsCount();
			}

			// Row numbers are rewritten as strings from the first selected index downward, while
			// LoadGridLine stores them as ints; AnalyzeSupportPointsCount reads both through
			// ToString.
			for (int i = iRows[0]; i < this.gridSupportPts.RowsCount - 1; i++)
			{
				this.gridSupportPts[i, 0].Value = i.ToString();
			}

			this.gridSupportPts.ResumeLayout();
		}

		/// <summary>
		/// The first selected data row decides the new state for all: its active flag is inverted
		/// and applied to every selected row, so rows that are active, inactive, active all become
		/// inactive.
		/// </summary>
		private void ctxtMnuSuppPtsCheck_Click(object sender, EventArgs e)
		{
			this.gridSupportPts.SuspendLayout();
			int[] iRows = this.gridSupportPts.Selection.GetSelectionRegion().GetRowsIndex();
			// find the state of the first row, and inverse it for all the
			// rest
			bool setChecked = false;
			for (int i = 0; i < iRows.Length; i++)
			{
				if (gridSupportPts[iRows[i], 1].GetType() == typeof(SourceGrid.Cells.ColumnHeader))
					continue;
				setChecked = !((bool)gridSupportPts[iRows[i], 1].Value);
				break;
			}
			for (int i = 0; i < iRows.Length; i++)
			{
				if (gridSupportPts[iRows[i], 1].GetType() == typeof(SourceGrid.Cells.ColumnHeader))
					continue;
				this.gridSupportPts[iRows[i], 1].Value = setChecked;
			}
			this.gridSupportPts.ResumeLayout();
		}

		/// <summary>
		/// Applies the same toggle to the whole grid, with the first data row deciding; the header
		/// row is skipped by its cell type.
		/// </summary>
		private void ctxtMnuSuppPtsCheckAll_Click(object sender, EventArgs e)
		{
			this.gridSupportPts.SuspendLayout();
			this.Cursor = Cursors.WaitCursor;
			System.Windows.Forms.Application.DoEvents();
			// find the state of the first row, and inverse it for all the
			// rest
			bool setChecked = false;
			for (int i = 0; i < this.gridSupportPts.RowsCount; i++)
			{
				if (gridSupportPts[i, 1].GetType() == typeof(SourceGrid.Cells.ColumnHeader))
					continue;
				setChecked = !((bool)gridSupportPts[i, 1].Value);
				break;
			}
			for (int i = 0; i < this.gridSupportPts.RowsCount; i++)
			{
				if (gridSupportPts[i, 1].GetType() == typeof(SourceGrid.Cells.ColumnHeader))
					continue;
				this.gridSupportPts[i, 1].Value = setChecked;
			}
			this.gridSupportPts.ResumeLayout();
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// The hidden mnuShortcuts menu exists to carry keyboard shortcuts, and its items forward
		/// to the context-menu handlers.
		/// </summary>
		private void mnuShortcutAdd_Click(object sender, EventArgs e)
		{
			ctxtMnuSuppPtsAdd_Click(sender, e);
		}
		private void mnuShortcutAdd2_Click(object sender, EventArgs e)
		{
			// Ctrl+Down appends a row only when the active cell is in the last row.
			if (this.gridSupportPts.Selection.ActivePosition.Row == this.gridSupportPts.Rows.Count - 1)
				ctxtMnuSuppPtsAdd_Click(sender, e);
		}
		
		private void mnuShortcutInsertAbove_Click(object sender, EventArgs e)
		{
			ctxtMnuSuppPtsInsertAbove_Click(sender, e);
		}

		private void mnuShortcutRemove_Click(object sender, EventArgs e)
		{
			ctxtMnuSuppPtsRemove_Click(sender, e);
		}

		private void cboLocalPts_DoubleClick(object sender, EventArgs e)
		{
			this.btnLocalPts_Click(sender, e);
		}

		private void cboGlobalPts_DoubleClick(object sender, EventArgs e)
		{
			this.btnGlobalPts_Click(sender, e);
		}

		/// <summary>
		/// Refreshes the common-points entry. When the box is enabled and the grid has never been
		/// built (RowsCount is 0 only before InitGrid first runs), it offers to load the common
		/// points at once; SetSettingsToGui disables the box to avoid this prompt.
		/// </summary>
		private void cboLocalPts_TextChanged(object sender, EventArgs e)
		{
			ctxtMnuSuppPtsCommon.Enabled = (this.cboLocalPts.Text != null && this.cboGlobalPts.Text != null);

			if (this.ctxtMnuSuppPtsCommon.Enabled && this.cboLocalPts.Enabled && this.gridSupportPts.RowsCount == 0 &&
				MessageBox.Show(MainForm.LangResx.GetString("para_msgSupportPtsAutoGenerate", MainForm.LangCulture), ctxtMnuSuppPtsCommon.Text.TrimEnd('.'), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				ctxtMnuSuppPtsCommon_Click(sender, e);
			}

		}

		private void cboGlobalPts_TextChanged(object sender, EventArgs e)
		{
			ctxtMnuSuppPtsCommon.Enabled = (this.cboLocalPts.Text != null && this.cboGlobalPts.Text != null);
		}
		#region Transform parameters events
		private void chkCenterRotLocAuto_CheckedChanged(object sender, EventArgs e)
		{
			// Checking the automatic centre disables the manual E and N boxes.
			bool isChecked = !chkCenterRotLocAuto.Checked;
			this.txtCenterRotLocE.Enabled = isChecked;
			this.txtCenterRotLocN.Enabled = isChecked;
		}

		private void chkCenterRotGloAuto_CheckedChanged(object sender, EventArgs e)
		{
			bool isChecked = !chkCenterRotGloAuto.Checked;
			this.txtCenterRotGloE.Enabled = isChecked;
			this.txtCenterRotGloN.Enabled = isChecked;
		}
		#endregion

		/// <summary>
		/// Discards the edits: only the dataset name is kept, in a fresh default TransintSettings,
		/// and the owner reopens the dataset with it after this dialog closes.
		/// </summary>
		private void btnReset_Click(object sender, EventArgs e)
		{
			this.Hide();
			TransintSettings settings = new TransintSettings();			
			settings.DatasetName = this.txtDataset.Text;
			this.Close();
			this._parent.OpenDataset(settings, false);
		}

		/// <summary>
		/// Resets a control tree recursively: text boxes are emptied and combo boxes set to their
		/// first item, while other control types are left alone.
		/// </summary>
		private static void ResetFields(Control form)
		{
			foreach (Control ctrl in form.Controls)
			{
				if (ctrl.Controls.Count > 0)
					ResetFields(ctrl);
				Reset(ctrl);
			}
		}

		private static void Reset(Control ctrl)
		{
			if (ctrl is TextBox)
			{
				TextBox txtctrl = (TextBox)ctrl;
				if (txtctrl != null)
					txtctrl.ResetText();
			}
			else if (ctrl is ComboBox)
			{
				ComboBox cmbctrl = (ComboBox)ctrl;
				if (cmbctrl != null)
					cmbctrl.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// When focus is outside the grid, remembers the focused control and moves focus to the
		/// grid. It then sets the scroll bar to the saved position, or to the current one if none
		/// was saved, provided it is within range. The Parent test counts an editor hosted inside
		/// the grid as the grid itself.
		/// </summary>
		private void gridSupportPts_MouseEnter(object sender, EventArgs e)
		{
			if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid))
			{
				_previousFocus = this.ActiveControl;
				int scroll = _previousScroll;
				if (scroll == -1)
					scroll = (this.gridSupportPts).VScrollBar.Value;
				this.gridSupportPts.Focus();
				_previousScroll = scroll;
				if (_previousScroll > -1 && _previousScroll <= this.gridSupportPts.VScrollBar.Maximum)
					this.gridSupportPts.VScrollBar.Value = _previousScroll;
			}
		}

		/// <summary>
		/// Saves the scroll position and returns focus to the control remembered on enter, unless
		/// focus is in a grid editor.
		/// </summary>
		private void gridSupportPts_MouseLeave(object sender, EventArgs e)
		{
			if (ActiveControl.Parent.GetType() != typeof(SourceGrid.Grid))
			{
				_previousScroll = this.gridSupportPts.VScrollBar.Value;
				_previousFocus.Focus();
			}
		}

		/// <summary>
		/// While the grid itself has focus, scrolling keeps the saved position current, so
		/// MouseEnter does not restore an older one.
		/// </summary>
		private void gridSupportPoints_VScrollPositionChanged(object sender, SourceGrid.ScrollPositionChangedEventArgs e)
		{
			if (ActiveControl.GetType() == typeof(SourceGrid.Grid))
			{
				_previousScroll = this.gridSupportPts.VScrollBar.Value;
				_previousFocus = this.gridSupportPts;
			}
		}

		/// <summary>
		/// Empties panIntSubparam and docks the selected method's panel, embedded as a
		/// non-top-level form. Controls.Clear does not dispose the removed panel, so the instances
		/// held in the fields keep their values. A panel gets the window background when the tab
		/// page is transparent, and no selection hides the panel area. The support-points tab is
		/// synced afterwards.
		/// </summary>
		private void cboIntMethod_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.panIntSubparam.Controls.Clear();
			switch (GetInterpolationMethodId())
			{
				case -1:
					this.panIntSubparam.Visible = false;
					break;
				case TransintSettings.TI_TRANSINT:
					this._intTransintPanel.TopLevel = false;
					this._intTransintPanel.TopMost = false;
					this._intTransintPanel.Parent = this.panIntSubparam;
					this._intTransintPanel.Dock = DockStyle.Fill;
					if (tabParameters.SelectedTab.BackColor == Color.Transparent)
						this._intTransintPanel.BackColor = SystemColors.Window;
					this._intTransintPanel.BringToFront();
					this._intTransintPanel.Show();
					this.panIntSubparam.Visible = true;
					break;
				case TransintSettings.TI_SHEPARD:
					this._intShepardPanel.TopLevel = false;
					this._intShepardPanel.TopMost = false;
					this._intShepardPanel.Parent = this.panIntSubparam;
					this._intShepardPanel.Dock = DockStyle.Fill;
					if (tabParameters.SelectedTab.BackColor == Color.Transparent)
						this._intShepardPanel.BackColor = SystemColors.Window;
					this._intShepardPanel.BringToFront();
					this._intShepardPanel.Show();
					this.panIntSubparam.Visible = true;
					break;
				case TransintSettings.TI_GRIDINT:
					this._intGridPanel.TopLevel = false;
					this._intGridPanel.TopMost = false;
					this._intGridPanel.Parent = this.panIntSubparam;
					this._intGridPanel.Dock = DockStyle.Fill;
					if (tabParameters.SelectedTab.BackColor == Color.Transparent)
						this._intGridPanel.BackColor = SystemColors.Window;
					this._intGridPanel.BringToFront();
					this._intGridPanel.Show();
					this.panIntSubparam.Visible = true;
					break;
				case TransintSettings.TI_FINELTRA:
					this._intFineltraPanel.TopLevel = false;
					this._intFineltraPanel.TopMost = false;
					this._intFineltraPanel.Parent = this.panIntSubparam;
					this._intFineltraPanel.Dock = DockStyle.Fill;
					if (tabParameters.SelectedTab.BackColor == Color.Transparent)
						this._intFineltraPanel.BackColor = SystemColors.Window;
					this._intFineltraPanel.BringToFront();
					this._intFineltraPanel.Show();
					this.panIntSubparam.Visible = true;
					break;
			}
			if (this.DoCurrentSettingsRequireSupportPoints())
			{
				if (this.tabParameters.TabPages.IndexOf(this.tabSupportPts) == -1)
					this.tabParameters.TabPages.Add(this.tabSupportPts);
			}
			else
			{
				this.tabParameters.TabPages.Remove(this.tabSupportPts);
			}
		}

		/// <summary>
		/// Sorts the selected data rows, over columns 1 to the last, by the first selected column;
		/// row 0 is removed from the row list first so the header stays in place. An empty
		/// selection makes the list access throw, and any exception is ignored.
		/// </summary>
		private void ctxtMnuSuppPtsSortAsc_Click(object sender, EventArgs e)
		{
			try
			{
				SourceGrid.RangeRegion s = this.gridSupportPts.Selection.GetSelectionRegion();
				List<int> columns = new List<int>(s.GetColumnsIndex());
				List<int> rows = new List<int>(s.GetRowsIndex());
				rows.Remove(0);	// remove headers
				this.gridSupportPts.SortRangeRows(new SourceGrid.Range(rows[0], 1, rows[rows.Count - 1], this.gridSupportPts.ColumnsCount - 1), columns[0], true, new SourceGrid.MultiColumnsComparer(new int[0]));
				this.gridSupportPts.Refresh();
			}
			catch (Exception)
			{ }
		}

		/// <summary>
		/// Same as the ascending sort, in descending order.
		/// </summary>
		private void ctxtMnuSuppPtsSortDesc_Click(object sender, EventArgs e)
		{
			try
			{
				SourceGrid.RangeRegion s = this.gridSupportPts.Selection.GetSelectionRegion();
				List<int> columns = new List<int>(s.GetColumnsIndex());
				List<int> rows = new List<int>(s.GetRowsIndex());
				rows.Remove(0);	// remove headers
				gridSupportPts.SortRangeRows(new SourceGrid.Range(rows[0], 1, rows[rows.Count - 1], gridSupportPts.ColumnsCount - 1), columns[0], false, new SourceGrid.MultiColumnsComparer(new int[0]));
				this.gridSupportPts.Refresh();
			}
			catch (Exception)
			{ }
		}

		private void ctxtMnuSuppPts_Opening(object sender, CancelEventArgs e)
		{
			// Both entries need at least one data row under the header.
			ctxtMnuSuppPtsCheckAll.Enabled = gridSupportPts.RowsCount > 1;
			ctxtMnuSuppPtsDelAll.Enabled = gridSupportPts.RowsCount > 1;
		}

		/// <summary>
		/// Shows the dataset for viewing only: marks the name as read-only, disables the errors
		/// group and every control on the three tabs, and hides Reset and OK, leaving Cancel.
		/// </summary>
		internal void SetReadOnly()
		{
			txtDataset.ReadOnly = true;
			txtDataset.Text += " (" + MainForm.LangResx.GetString("para_msgReadonly", MainForm.LangCulture) + ")";
			grpErrors.Enabled = false;
			EnableControls(tabTrans.Controls, false);
			EnableControls(tabInt.Controls, false);
			EnableControls(tabSupportPts.Controls, false);
			btnReset.Visible = false;
			btnOk.Visible = false;
		}
		private static void EnableControls(Control.ControlCollection ctls, bool enable)
		// recursively disable all the controls 
		{
			foreach (Control ctl in ctls)
			{
				ctl.Enabled = enable;
				EnableControls(ctl.Controls, enable);
			}
		}

		private void chkRobust_CheckedChanged(object sender, EventArgs e)
		{
			this.lblRobust.Enabled = this.chkRobust.Checked;
			this.txtRobust.Enabled = this.chkRobust.Checked;
		}

		/// <summary>
		/// Searches the name column (column 2) from the first data row down for the text as a whole
		/// word, ignoring case; Regex.Escape makes characters such as "." literal. "12" matches "P
		/// 12" but not "P123". The first match is focused; otherwise a not-found message appears.
		/// The last search is kept in the button's Tag to prefill the next prompt.
		/// </summary>
		private void btnSuppPtsFind_Click(object sender, EventArgs e)
		{
			InputBox ibox = new InputBox(MainForm.LangResx.GetString("inpu_btnOk", MainForm.LangCulture), MainForm.LangResx.GetString("inpu_btnCancel", MainForm.LangCulture));
			string formLastFind = "";
			if (btnSuppPtsFind.Tag != null)
				formLastFind = btnSuppPtsFind.Tag.ToString();
			if (ibox.ShowDialog(
				MainForm.LangResx.GetString("inpu_msgSuppPtsFind", MainForm.LangCulture),
				btnSuppPtsFind.Text.TrimEnd('.'),
				formLastFind, false, false) == DialogResult.OK)
			{
				string findWords = ibox.InputText;
				btnSuppPtsFind.Tag = findWords;
				try
				{
					// find the next item
					SourceGrid.Position startPos = new SourceGrid.Position(gridSupportPts.FixedRows, 0);
					int rowMin = startPos.Row;
					int rowMax = gridSupportPts.RowsCount - 1;
					int colMin = 2;
					int colMax = 2;
					for (int row = rowMin; row <= rowMax; row++)
					{
						for (int col = colMin; col <= colMax; col++)
						{
							// startPos has column 0 and the search column is 2, so this test
							// passes for every cell scanned.
							if (row > startPos.Row || col > startPos.Column)
							{
								if (gridSupportPts[row, col] != null && gridSupportPts[row, col].Value != null)
								{
									string val = gridSupportPts[row, col].Value.ToString();
									// this is what we need to test
									string pattern = findWords;		// text to find
									pattern = "\\b" + System.Text.RegularExpressions.Regex.Escape(pattern) + "\\b";
									System.Text.RegularExpressions.RegexOptions opt = System.Text.RegularExpressions.RegexOptions.None;
									opt = System.Text.RegularExpressions.RegexOptions.IgnoreCase;
									// is the Regex result true?
									if (System.Text.RegularExpressions.Regex.IsMatch(val, pattern, opt))
									{
										gridSupportPts.Selection.Focus(new SourceGrid.Position(row, col), true);
										return;
									}
								}
							}
						}
					}
				}
				catch (Exception)
				{ }
				MessageBox.Show(MainForm.LangResx.GetString("para_msgSuppPtsNotFound", MainForm.LangCulture).Replace("{NAME}", findWords), btnSuppPtsFind.Text.TrimEnd('.'), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void ctxtMnuSuppPtsCopy_Click(object sender, EventArgs e)
		{
			// Puts the window itself on the clipboard under a custom format, together with a
			// tab-separated text version. The text holds the header row and the active rows,
			// columns 2 to 4 (name and both errors), each taken from the cell's string form.
			// Inactive rows still end with a line break, leaving empty lines, and no break follows
			// the last row.
			DataObject d = new DataObject();
			d.SetData("GeoSuite\\TRANSINT", this);
			StringBuilder strClip = new StringBuilder();

			for (int r = 0, rr = 0; rr < this.gridSupportPts.RowsCount; r++, rr++)
			{
				for (int c = 2, cc = 2; cc < this.gridSupportPts.ColumnsCount; c++, cc++)
				{
					if (rr == 0 || this.gridSupportPts[r, 1].Value != null && (bool)this.gridSupportPts[r, 1].Value)
					{
						strClip.Append(this.gridSupportPts[r, c]);
						if (cc < this.gridSupportPts.ColumnsCount - 1)
							strClip.Append("\t");
					}
				}
				if (rr < this.gridSupportPts.RowsCount - 1)
					strClip.Append("\r\n");
			}
			d.SetData(typeof(string), strClip.ToString());
			Clipboard.SetDataObject(d);
		}

		private void ctxtMnuSuppPtsDelAll_Click(object sender, EventArgs e)
		{
			// After confirmation, the grid is rebuilt empty, the count is refreshed and the saved
			// scroll position is dropped.
			if (MessageBox.Show(this, MainForm.LangResx.GetString("para_msgClearSupportPts", MainForm.LangCulture), ctxtMnuSuppPtsDelAll.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
			{
				this.InitGrid();
				this.UpdateSupportPointsCount();
				this._previousScroll = -1;
			}
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes the designer container only when called with disposing true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-built layout. Several defaults set here matter to the logic: the tolerance box
		/// starts at "2.5", the input error at "10.0" mm and the output error at "0.0", and both
		/// automatic-centre boxes start checked. The item order of cboTransParam supplies the
		/// leading digits GetSettingsFromGui reads, and the hidden mnuShortcuts menu repeats the
		/// context menu's Insert, Ctrl+Insert and Ctrl+Delete shortcuts.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametersWindow));
			this.txtRobust = new System.Windows.Forms.TextBox();
			this.lblRobust = new System.Windows.Forms.Label();
			this.lblCenterRotN = new System.Windows.Forms.Label();
			this.lblCenterRotE = new System.Windows.Forms.Label();
			this.txtCenterRotGloN = new System.Windows.Forms.TextBox();
			this.txtCenterRotGloE = new System.Windows.Forms.TextBox();
			this.lblCenterRotGlobal = new System.Windows.Forms.Label();
			this.txtCenterRotLocN = new System.Windows.Forms.TextBox();
			this.txtCenterRotLocE = new System.Windows.Forms.TextBox();
			this.lblCenterRotLocal = new System.Windows.Forms.Label();
			this.lblCenterRot = new System.Windows.Forms.Label();
			this.txtParamScale2 = new System.Windows.Forms.TextBox();
			this.txtParamRot2 = new System.Windows.Forms.TextBox();
			this.txtParamTrans2 = new System.Windows.Forms.TextBox();
			this.txtParamScale1 = new System.Windows.Forms.TextBox();
			this.lblParamScale = new System.Windows.Forms.Label();
			this.txtParamRot1 = new System.Windows.Forms.TextBox();
			this.lblParamRot = new System.Windows.Forms.Label();
			this.chkParamFixed = new System.Windows.Forms.CheckBox();
			this.txtParamTrans1 = new System.Windows.Forms.TextBox();
			this.cboTransParam = new System.Windows.Forms.ComboBox();
			this.lblTransParam = new System.Windows.Forms.Label();
			this.lblParamTrans = new System.Windows.Forms.Label();
			this.chkTrans = new System.Windows.Forms.CheckBox();
			this.btnSupportPts = new System.Windows.Forms.Button();
			this.cboIntMethod = new System.Windows.Forms.ComboBox();
			this.lblIntMethod = new System.Windows.Forms.Label();
			this.chkInt = new System.Windows.Forms.CheckBox();
			this.grpErrors = new System.Windows.Forms.GroupBox();
			this.txtErrorGlobal = new System.Windows.Forms.TextBox();
			this.txtErrorLocal = new System.Windows.Forms.TextBox();
			this.lblErrorGlobal = new System.Windows.Forms.Label();
			this.lblErrorLocal = new System.Windows.Forms.Label();
			this.lblDataset = new System.Windows.Forms.Label();
			this.txtDataset = new System.Windows.Forms.TextBox();
			this.tabParameters = new System.Windows.Forms.TabControl();
			this.tabTrans = new System.Windows.Forms.TabPage();
			this.chkRobust = new System.Windows.Forms.CheckBox();
			this.txtTransTol = new System.Windows.Forms.TextBox();
			this.lblTransTol = new System.Windows.Forms.Label();
			this.chkCenterRotGloAuto = new System.Windows.Forms.CheckBox();
			this.chkCenterRotLocAuto = new System.Windows.Forms.CheckBox();
			this.tabInt = new System.Windows.Forms.TabPage();
			this.panIntSubparam = new System.Windows.Forms.Panel();
			this.tabSupportPts = new System.Windows.Forms.TabPage();
			this.cboGlobalPts = new System.Windows.Forms.ComboBox();
			this.cboLocalPts = new System.Windows.Forms.ComboBox();
			this.btnSuppPtsFind = new System.Windows.Forms.Button();
			this.btnLocalPts = new System.Windows.Forms.Button();
			this.lblLocalPts = new System.Windows.Forms.Label();
			this.btnGlobalPts = new System.Windows.Forms.Button();
			this.lblSupportPts = new System.Windows.Forms.Label();
			this.lblGlobalPts = new System.Windows.Forms.Label();
			this.gridSupportPts = new SourceGrid.Grid();
			this.ctxtMnuSuppPts = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxtMnuSuppPtsFile = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsCommon = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuSuppPtsCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsSep4 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuSuppPtsAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsInsertAbove = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuSuppPtsCheckAll = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsDelAll = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuSuppPtsSort = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsSortAsc = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsSortDesc = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsCheck = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.lblSupportPointsCount = new System.Windows.Forms.Label();
			this.panBottom = new System.Windows.Forms.Panel();
			this.btnReset = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.mnuShortcuts = new System.Windows.Forms.MenuStrip();
			this.mnuShortcut = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShortcutAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShortcutAdd2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShortcutInsertAbove = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShortcutRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.grpErrors.SuspendLayout();
			this.tabParameters.SuspendLayout();
			this.tabTrans.SuspendLayout();
			this.tabInt.SuspendLayout();
			this.tabSupportPts.SuspendLayout();
			this.ctxtMnuSuppPts.SuspendLayout();
			this.panBottom.SuspendLayout();
			this.mnuShortcuts.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtRobust
			// 
			this.txtRobust.Enabled = false;
			this.txtRobust.Location = new System.Drawing.Point(440, 128);
			this.txtRobust.Name = "txtRobust";
			this.txtRobust.Size = new System.Drawing.Size(104, 20);
			this.txtRobust.TabIndex = 12;
			// 
			// lblRobust
			// 
			this.lblRobust.Enabled = false;
			this.lblRobust.Location = new System.Drawing.Point(440, 112);
			this.lblRobust.Name = "lblRobust";
			this.lblRobust.Size = new System.Drawing.Size(112, 16);
			this.lblRobust.TabIndex = 57;
			this.lblRobust.Text = "Coefficient:";
			// 
			// lblCenterRotN
			// 
			this.lblCenterRotN.Enabled = false;
			this.lblCenterRotN.Location = new System.Drawing.Point(288, 208);
			this.lblCenterRotN.Name = "lblCenterRotN";
			this.lblCenterRotN.Size = new System.Drawing.Size(104, 16);
			this.lblCenterRotN.TabIndex = 56;
			this.lblCenterRotN.Text = "N:";
			// 
			// lblCenterRotE
			// 
			this.lblCenterRotE.Enabled = false;
			this.lblCenterRotE.Location = new System.Drawing.Point(176, 208);
			this.lblCenterRotE.Name = "lblCenterRotE";
			this.lblCenterRotE.Size = new System.Drawing.Size(104, 16);
			this.lblCenterRotE.TabIndex = 55;
			this.lblCenterRotE.Text = "E:";
			// 
			// txtCenterRotGloN
			// 
			this.txtCenterRotGloN.Enabled = false;
			this.txtCenterRotGloN.Location = new System.Drawing.Point(288, 248);
			this.txtCenterRotGloN.Name = "txtCenterRotGloN";
			this.txtCenterRotGloN.Size = new System.Drawing.Size(104, 20);
			this.txtCenterRotGloN.TabIndex = 17;
			this.txtCenterRotGloN.Text = "1200000.0";
			// 
			// txtCenterRotGloE
			// 
			this.txtCenterRotGloE.Enabled = false;
			this.txtCenterRotGloE.Location = new System.Drawing.Point(176, 248);
			this.txtCenterRotGloE.Name = "txtCenterRotGloE";
			this.txtCenterRotGloE.Size = new System.Drawing.Size(104, 20);
			this.txtCenterRotGloE.TabIndex = 16;
			this.txtCenterRotGloE.Text = "2600000.0";
			// 
			// lblCenterRotGlobal
			// 
			this.lblCenterRotGlobal.Enabled = false;
			this.lblCenterRotGlobal.Location = new System.Drawing.Point(64, 248);
			this.lblCenterRotGlobal.Name = "lblCenterRotGlobal";
			this.lblCenterRotGlobal.Size = new System.Drawing.Size(104, 16);
			this.lblCenterRotGlobal.TabIndex = 51;
			this.lblCenterRotGlobal.Text = "Output (global):";
			// 
			// txtCenterRotLocN
			// 
			this.txtCenterRotLocN.Enabled = false;
			this.txtCenterRotLocN.Location = new System.Drawing.Point(288, 224);
			this.txtCenterRotLocN.Name = "txtCenterRotLocN";
			this.txtCenterRotLocN.Size = new System.Drawing.Size(104, 20);
			this.txtCenterRotLocN.TabIndex = 1214;
			this.txtCenterRotLocN.Text = "200000.0";
			// 
			// txtCenterRotLocE
			// 
			this.txtCenterRotLocE.Enabled = false;
			this.txtCenterRotLocE.Location = new System.Drawing.Point(176, 224);
			this.txtCenterRotLocE.Name = "txtCenterRotLocE";
			this.txtCenterRotLocE.Size = new System.Drawing.Size(104, 20);
			this.txtCenterRotLocE.TabIndex = 13;
			this.txtCenterRotLocE.Text = "600000.0";
			// 
			// lblCenterRotLocal
			// 
			this.lblCenterRotLocal.Enabled = false;
			this.lblCenterRotLocal.Location = new System.Drawing.Point(64, 224);
			this.lblCenterRotLocal.Name = "lblCenterRotLocal";
			this.lblCenterRotLocal.Size = new System.Drawing.Size(104, 16);
			this.lblCenterRotLocal.TabIndex = 48;
			this.lblCenterRotLocal.Text = "Input (local):";
			// 
			// lblCenterRot
			// 
			this.lblCenterRot.AutoSize = true;
			this.lblCenterRot.Enabled = false;
			this.lblCenterRot.Location = new System.Drawing.Point(40, 184);
			this.lblCenterRot.Name = "lblCenterRot";
			this.lblCenterRot.Size = new System.Drawing.Size(91, 13);
			this.lblCenterRot.TabIndex = 47;
			this.lblCenterRot.Text = "Center of rotation:";
			// 
			// txtParamScale2
			// 
			this.txtParamScale2.Enabled = false;
			this.txtParamScale2.Location = new System.Drawing.Point(288, 152);
			this.txtParamScale2.Name = "txtParamScale2";
			this.txtParamScale2.Size = new System.Drawing.Size(104, 20);
			this.txtParamScale2.TabIndex = 10;
			// 
			// txtParamRot2
			// 
			this.txtParamRot2.Enabled = false;
			this.txtParamRot2.Location = new System.Drawing.Point(176, 152);
			this.txtParamRot2.Name = "txtParamRot2";
			this.txtParamRot2.Size = new System.Drawing.Size(104, 20);
			this.txtParamRot2.TabIndex = 8;
			// 
			// txtParamTrans2
			// 
			this.txtParamTrans2.Enabled = false;
			this.txtParamTrans2.Location = new System.Drawing.Point(64, 152);
			this.txtParamTrans2.Name = "txtParamTrans2";
			this.txtParamTrans2.Size = new System.Drawing.Size(104, 20);
			this.txtParamTrans2.TabIndex = 6;
			// 
			// txtParamScale1
			// 
			this.txtParamScale1.Enabled = false;
			this.txtParamScale1.Location = new System.Drawing.Point(288, 128);
			this.txtParamScale1.Name = "txtParamScale1";
			this.txtParamScale1.Size = new System.Drawing.Size(104, 20);
			this.txtParamScale1.TabIndex = 9;
			// 
			// lblParamScale
			// 
			this.lblParamScale.Enabled = false;
			this.lblParamScale.Location = new System.Drawing.Point(288, 112);
			this.lblParamScale.Name = "lblParamScale";
			this.lblParamScale.Size = new System.Drawing.Size(112, 16);
			this.lblParamScale.TabIndex = 42;
			this.lblParamScale.Text = "Scale(s) [mm/km]:";
			// 
			// txtParamRot1
			// 
			this.txtParamRot1.Enabled = false;
			this.txtParamRot1.Location = new System.Drawing.Point(176, 128);
			this.txtParamRot1.Name = "txtParamRot1";
			this.txtParamRot1.Size = new System.Drawing.Size(104, 20);
			this.txtParamRot1.TabIndex = 7;
			// 
			// lblParamRot
			// 
			this.lblParamRot.Enabled = false;
			this.lblParamRot.Location = new System.Drawing.Point(176, 112);
			this.lblParamRot.Name = "lblParamRot";
			this.lblParamRot.Size = new System.Drawing.Size(112, 16);
			this.lblParamRot.TabIndex = 40;
			this.lblParamRot.Text = "Rotation(s) [gon]:";
			// 
			// chkParamFixed
			// 
			this.chkParamFixed.AutoSize = true;
			this.chkParamFixed.Enabled = false;
			this.chkParamFixed.Location = new System.Drawing.Point(40, 88);
			this.chkParamFixed.Name = "chkParamFixed";
			this.chkParamFixed.Size = new System.Drawing.Size(125, 17);
			this.chkParamFixed.TabIndex = 4;
			this.chkParamFixed.Text = "Use fixed parameters";
			this.chkParamFixed.UseVisualStyleBackColor = true;
			this.chkParamFixed.CheckedChanged += new System.EventHandler(this.chkParamFixed_CheckedChanged);
			// 
			// txtParamTrans1
			// 
			this.txtParamTrans1.Enabled = false;
			this.txtParamTrans1.Location = new System.Drawing.Point(64, 128);
			this.txtParamTrans1.Name = "txtParamTrans1";
			this.txtParamTrans1.Size = new System.Drawing.Size(104, 20);
			this.txtParamTrans1.TabIndex = 5;
			// 
			// cboTransParam
			// 
			this.cboTransParam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTransParam.Enabled = false;
			this.cboTransParam.FormattingEnabled = true;
			this.cboTransParam.Items.AddRange(new object[] {
				"2 (translations)",
				"3 (translations and rotation)",
				"4 (Helmert)",
				"6 (affine)"});
			this.cboTransParam.Location = new System.Drawing.Point(40, 56);
			this.cboTransParam.Name = "cboTransParam";
			this.cboTransParam.Size = new System.Drawing.Size(240, 21);
			this.cboTransParam.TabIndex = 2;
			this.cboTransParam.SelectedIndexChanged += new System.EventHandler(this.cboTransParam_SelectedIndexChanged);
			// 
			// lblTransParam
			// 
			this.lblTransParam.Enabled = false;
			this.lblTransParam.Location = new System.Drawing.Point(40, 40);
			this.lblTransParam.Name = "lblTransParam";
			this.lblTransParam.Size = new System.Drawing.Size(240, 16);
			this.lblTransParam.TabIndex = 36;
			this.lblTransParam.Text = "Number of parameters:";
			// 
			// lblParamTrans
			// 
			this.lblParamTrans.Enabled = false;
			this.lblParamTrans.Location = new System.Drawing.Point(64, 112);
			this.lblParamTrans.Name = "lblParamTrans";
			this.lblParamTrans.Size = new System.Drawing.Size(104, 16);
			this.lblParamTrans.TabIndex = 34;
			this.lblParamTrans.Text = "Translations [m]:";
			// 
			// chkTrans
			// 
			this.chkTrans.AutoSize = true;
			this.chkTrans.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkTrans.Location = new System.Drawing.Point(16, 16);
			this.chkTrans.Name = "chkTrans";
			this.chkTrans.Size = new System.Drawing.Size(156, 17);
			this.chkTrans.TabIndex = 1;
			this.chkTrans.Text = "Execute transformation";
			this.chkTrans.UseVisualStyleBackColor = true;
			this.chkTrans.CheckedChanged += new System.EventHandler(this.chkTrans_CheckedChanged);
			// 
			// btnSupportPts
			// 
			this.btnSupportPts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSupportPts.Location = new System.Drawing.Point(376, 256);
			this.btnSupportPts.Name = "btnSupportPts";
			this.btnSupportPts.Size = new System.Drawing.Size(200, 23);
			this.btnSupportPts.TabIndex = 23;
			this.btnSupportPts.Text = "Edit support points list...";
			this.btnSupportPts.UseVisualStyleBackColor = true;
			this.btnSupportPts.Click += new System.EventHandler(this.btnSupportPts_Click);
			// 
			// cboIntMethod
			// 
			this.cboIntMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboIntMethod.Enabled = false;
			this.cboIntMethod.FormattingEnabled = true;
			this.cboIntMethod.Items.AddRange(new object[] {
				"Transint (weighted mean with correlation)",
				"Inverse distance weighting (Shepard)",
				"Interpolation grid",
				"Fineltra (triangular network)"});
			this.cboIntMethod.Location = new System.Drawing.Point(40, 56);
			this.cboIntMethod.Name = "cboIntMethod";
			this.cboIntMethod.Size = new System.Drawing.Size(352, 21);
			this.cboIntMethod.TabIndex = 16;
			this.cboIntMethod.SelectedIndexChanged += new System.EventHandler(this.cboIntMethod_SelectedIndexChanged);
			// 
			// lblIntMethod
			// 
			this.lblIntMethod.Enabled = false;
			this.lblIntMethod.Location = new System.Drawing.Point(40, 40);
			this.lblIntMethod.Name = "lblIntMethod";
			this.lblIntMethod.Size = new System.Drawing.Size(152, 16);
			this.lblIntMethod.TabIndex = 38;
			this.lblIntMethod.Text = "Method:";
			// 
			// chkInt
			// 
			this.chkInt.AutoSize = true;
			this.chkInt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkInt.Location = new System.Drawing.Point(16, 16);
			this.chkInt.Name = "chkInt";
			this.chkInt.Size = new System.Drawing.Size(146, 17);
			this.chkInt.TabIndex = 15;
			this.chkInt.Text = "Execute interpolation";
			this.chkInt.UseVisualStyleBackColor = true;
			this.chkInt.CheckedChanged += new System.EventHandler(this.chkInt_CheckedChanged);
			// 
			// grpErrors
			// 
			this.grpErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.grpErrors.Controls.Add(this.txtErrorGlobal);
			this.grpErrors.Controls.Add(this.txtErrorLocal);
			this.grpErrors.Controls.Add(this.lblErrorGlobal);
			this.grpErrors.Controls.Add(this.lblErrorLocal);
			this.grpErrors.Location = new System.Drawing.Point(8, 380);
			this.grpErrors.Name = "grpErrors";
			this.grpErrors.Size = new System.Drawing.Size(252, 74);
			this.grpErrors.TabIndex = 2;
			this.grpErrors.TabStop = false;
			this.grpErrors.Text = "Mean errors";
			// 
			// txtErrorGlobal
			// 
			this.txtErrorGlobal.Location = new System.Drawing.Point(128, 40);
			this.txtErrorGlobal.Name = "txtErrorGlobal";
			this.txtErrorGlobal.Size = new System.Drawing.Size(104, 20);
			this.txtErrorGlobal.TabIndex = 25;
			this.txtErrorGlobal.Text = "0.0";
			// 
			// txtErrorLocal
			// 
			this.txtErrorLocal.Location = new System.Drawing.Point(16, 40);
			this.txtErrorLocal.Name = "txtErrorLocal";
			this.txtErrorLocal.Size = new System.Drawing.Size(104, 20);
			this.txtErrorLocal.TabIndex = 24;
			this.txtErrorLocal.Text = "10.0";
			// 
			// lblErrorGlobal
			// 
			this.lblErrorGlobal.Location = new System.Drawing.Point(128, 24);
			this.lblErrorGlobal.Name = "lblErrorGlobal";
			this.lblErrorGlobal.Size = new System.Drawing.Size(120, 16);
			this.lblErrorGlobal.TabIndex = 63;
			this.lblErrorGlobal.Text = "Output (global) [mm]:";
			// 
			// lblErrorLocal
			// 
			this.lblErrorLocal.Location = new System.Drawing.Point(16, 24);
			this.lblErrorLocal.Name = "lblErrorLocal";
			this.lblErrorLocal.Size = new System.Drawing.Size(120, 16);
			this.lblErrorLocal.TabIndex = 58;
			this.lblErrorLocal.Text = "Input (local) [mm]:";
			// 
			// lblDataset
			// 
			this.lblDataset.Location = new System.Drawing.Point(8, 8);
			this.lblDataset.Name = "lblDataset";
			this.lblDataset.Size = new System.Drawing.Size(400, 16);
			this.lblDataset.TabIndex = 36;
			this.lblDataset.Text = "Transformation and/or interpolation dataset name:";
			// 
			// txtDataset
			// 
			this.txtDataset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDataset.Location = new System.Drawing.Point(8, 24);
			this.txtDataset.Name = "txtDataset";
			this.txtDataset.Size = new System.Drawing.Size(600, 20);
			this.txtDataset.TabIndex = 0;
			// 
			// tabParameters
			// 
			this.tabParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tabParameters.Controls.Add(this.tabTrans);
			this.tabParameters.Controls.Add(this.tabInt);
			this.tabParameters.Controls.Add(this.tabSupportPts);
			this.tabParameters.Location = new System.Drawing.Point(8, 56);
			this.tabParameters.Name = "tabParameters";
			this.tabParameters.SelectedIndex = 0;
			this.tabParameters.Size = new System.Drawing.Size(600, 312);
			this.tabParameters.TabIndex = 64;
			// 
			// tabTrans
			// 
			this.tabTrans.Controls.Add(this.chkRobust);
			this.tabTrans.Controls.Add(this.txtTransTol);
			this.tabTrans.Controls.Add(this.lblTransTol);
			this.tabTrans.Controls.Add(this.chkCenterRotGloAuto);
			this.tabTrans.Controls.Add(this.chkCenterRotLocAuto);
			this.tabTrans.Controls.Add(this.txtRobust);
			this.tabTrans.Controls.Add(this.lblRobust);
			this.tabTrans.Controls.Add(this.chkTrans);
			this.tabTrans.Controls.Add(this.lblCenterRotN);
			this.tabTrans.Controls.Add(this.lblParamTrans);
			this.tabTrans.Controls.Add(this.lblCenterRotE);
			this.tabTrans.Controls.Add(this.lblTransParam);
			this.tabTrans.Controls.Add(this.txtCenterRotGloN);
			this.tabTrans.Controls.Add(this.cboTransParam);
			this.tabTrans.Controls.Add(this.txtCenterRotGloE);
			this.tabTrans.Controls.Add(this.txtParamTrans1);
			this.tabTrans.Controls.Add(this.lblCenterRotGlobal);
			this.tabTrans.Controls.Add(this.chkParamFixed);
			this.tabTrans.Controls.Add(this.txtCenterRotLocN);
			this.tabTrans.Controls.Add(this.lblParamRot);
			this.tabTrans.Controls.Add(this.txtCenterRotLocE);
			this.tabTrans.Controls.Add(this.txtParamRot1);
			this.tabTrans.Controls.Add(this.lblCenterRotLocal);
			this.tabTrans.Controls.Add(this.lblParamScale);
			this.tabTrans.Controls.Add(this.lblCenterRot);
			this.tabTrans.Controls.Add(this.txtParamScale1);
			this.tabTrans.Controls.Add(this.txtParamScale2);
			this.tabTrans.Controls.Add(this.txtParamTrans2);
			this.tabTrans.Controls.Add(this.txtParamRot2);
			this.tabTrans.Location = new System.Drawing.Point(4, 22);
			this.tabTrans.Name = "tabTrans";
			this.tabTrans.Padding = new System.Windows.Forms.Padding(3);
			this.tabTrans.Size = new System.Drawing.Size(592, 286);
			this.tabTrans.TabIndex = 0;
			this.tabTrans.Text = "Transformation";
			this.tabTrans.UseVisualStyleBackColor = true;
			// 
			// chkRobust
			// 
			this.chkRobust.AutoSize = true;
			this.chkRobust.Enabled = false;
			this.chkRobust.Location = new System.Drawing.Point(416, 88);
			this.chkRobust.Name = "chkRobust";
			this.chkRobust.Size = new System.Drawing.Size(129, 17);
			this.chkRobust.TabIndex = 1215;
			this.chkRobust.Text = "Robust transformation";
			this.chkRobust.UseVisualStyleBackColor = true;
			this.chkRobust.CheckedChanged += new System.EventHandler(this.chkRobust_CheckedChanged);
			// 
			// txtTransTol
			// 
			this.txtTransTol.Enabled = false;
			this.txtTransTol.Location = new System.Drawing.Point(288, 56);
			this.txtTransTol.Name = "txtTransTol";
			this.txtTransTol.Size = new System.Drawing.Size(104, 20);
			this.txtTransTol.TabIndex = 3;
			this.txtTransTol.Text = "2.5";
			// 
			// lblTransTol
			// 
			this.lblTransTol.Enabled = false;
			this.lblTransTol.Location = new System.Drawing.Point(288, 40);
			this.lblTransTol.Name = "lblTransTol";
			this.lblTransTol.Size = new System.Drawing.Size(112, 16);
			this.lblTransTol.TabIndex = 61;
			this.lblTransTol.Text = "Tolerance coefficient:";
			// 
			// chkCenterRotGloAuto
			// 
			this.chkCenterRotGloAuto.AutoSize = true;
			this.chkCenterRotGloAuto.Checked = true;
			this.chkCenterRotGloAuto.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkCenterRotGloAuto.Enabled = false;
			this.chkCenterRotGloAuto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkCenterRotGloAuto.Location = new System.Drawing.Point(400, 248);
			this.chkCenterRotGloAuto.Name = "chkCenterRotGloAuto";
			this.chkCenterRotGloAuto.Size = new System.Drawing.Size(158, 17);
			this.chkCenterRotGloAuto.TabIndex = 18;
			this.chkCenterRotGloAuto.Text = "Automatic (center of gravity)";
			this.chkCenterRotGloAuto.UseVisualStyleBackColor = true;
			this.chkCenterRotGloAuto.CheckedChanged += new System.EventHandler(this.chkCenterRotGloAuto_CheckedChanged);
			// 
			// chkCenterRotLocAuto
			// 
			this.chkCenterRotLocAuto.AutoSize = true;
			this.chkCenterRotLocAuto.Checked = true;
			this.chkCenterRotLocAuto.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkCenterRotLocAuto.Enabled = false;
			this.chkCenterRotLocAuto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkCenterRotLocAuto.Location = new System.Drawing.Point(400, 224);
			this.chkCenterRotLocAuto.Name = "chkCenterRotLocAuto";
			this.chkCenterRotLocAuto.Size = new System.Drawing.Size(158, 17);
			this.chkCenterRotLocAuto.TabIndex = 15;
			this.chkCenterRotLocAuto.Text = "Automatic (center of gravity)";
			this.chkCenterRotLocAuto.UseVisualStyleBackColor = true;
			this.chkCenterRotLocAuto.CheckedChanged += new System.EventHandler(this.chkCenterRotLocAuto_CheckedChanged);
			// 
			// tabInt
			// 
			this.tabInt.Controls.Add(this.panIntSubparam);
			this.tabInt.Controls.Add(this.chkInt);
			this.tabInt.Controls.Add(this.lblIntMethod);
			this.tabInt.Controls.Add(this.cboIntMethod);
			this.tabInt.Location = new System.Drawing.Point(4, 22);
			this.tabInt.Name = "tabInt";
			this.tabInt.Padding = new System.Windows.Forms.Padding(3);
			this.tabInt.Size = new System.Drawing.Size(592, 286);
			this.tabInt.TabIndex = 1;
			this.tabInt.Text = "Interpolation";
			this.tabInt.UseVisualStyleBackColor = true;
			// 
			// panIntSubparam
			// 
			this.panIntSubparam.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panIntSubparam.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panIntSubparam.Location = new System.Drawing.Point(32, 80);
			this.panIntSubparam.Name = "panIntSubparam";
			this.panIntSubparam.Size = new System.Drawing.Size(552, 200);
			this.panIntSubparam.TabIndex = 63;
			// 
			// tabSupportPts
			// 
			this.tabSupportPts.Controls.Add(this.cboGlobalPts);
			this.tabSupportPts.Controls.Add(this.cboLocalPts);
			this.tabSupportPts.Controls.Add(this.btnSuppPtsFind);
			this.tabSupportPts.Controls.Add(this.btnLocalPts);
			this.tabSupportPts.Controls.Add(this.lblLocalPts);
			this.tabSupportPts.Controls.Add(this.btnGlobalPts);
			this.tabSupportPts.Controls.Add(this.lblSupportPts);
			this.tabSupportPts.Controls.Add(this.lblGlobalPts);
			this.tabSupportPts.Controls.Add(this.btnSupportPts);
			this.tabSupportPts.Controls.Add(this.gridSupportPts);
			this.tabSupportPts.Controls.Add(this.lblSupportPointsCount);
			this.tabSupportPts.Location = new System.Drawing.Point(4, 22);
			this.tabSupportPts.Name = "tabSupportPts";
			this.tabSupportPts.Size = new System.Drawing.Size(592, 286);
			this.tabSupportPts.TabIndex = 2;
			this.tabSupportPts.Text = "Support points";
			this.tabSupportPts.UseVisualStyleBackColor = true;
			// 
			// cboGlobalPts
			// 
			this.cboGlobalPts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.cboGlobalPts.FormattingEnabled = true;
			this.cboGlobalPts.Location = new System.Drawing.Point(16, 64);
			this.cboGlobalPts.Name = "cboGlobalPts";
			this.cboGlobalPts.Size = new System.Drawing.Size(520, 21);
			this.cboGlobalPts.TabIndex = 20;
			this.cboGlobalPts.DoubleClick += new System.EventHandler(this.cboGlobalPts_DoubleClick);
			this.cboGlobalPts.TextChanged += new System.EventHandler(this.cboGlobalPts_TextChanged);
			// 
			// cboLocalPts
			// 
			this.cboLocalPts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.cboLocalPts.FormattingEnabled = true;
			this.cboLocalPts.Location = new System.Drawing.Point(16, 24);
			this.cboLocalPts.Name = "cboLocalPts";
			this.cboLocalPts.Size = new System.Drawing.Size(520, 21);
			this.cboLocalPts.TabIndex = 18;
			this.cboLocalPts.DoubleClick += new System.EventHandler(this.cboLocalPts_DoubleClick);
			this.cboLocalPts.TextChanged += new System.EventHandler(this.cboLocalPts_TextChanged);
			// 
			// btnSuppPtsFind
			// 
			this.btnSuppPtsFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSuppPtsFind.Enabled = false;
			this.btnSuppPtsFind.Location = new System.Drawing.Point(288, 256);
			this.btnSuppPtsFind.Name = "btnSuppPtsFind";
			this.btnSuppPtsFind.Size = new System.Drawing.Size(82, 23);
			this.btnSuppPtsFind.TabIndex = 68;
			this.btnSuppPtsFind.Text = "Find...";
			this.btnSuppPtsFind.UseVisualStyleBackColor = true;
			this.btnSuppPtsFind.Click += new System.EventHandler(this.btnSuppPtsFind_Click);
			// 
			// btnLocalPts
			// 
			this.btnLocalPts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnLocalPts.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.folder_open;
			this.btnLocalPts.Location = new System.Drawing.Point(544, 24);
			this.btnLocalPts.Name = "btnLocalPts";
			this.btnLocalPts.Size = new System.Drawing.Size(32, 24);
			this.btnLocalPts.TabIndex = 19;
			this.btnLocalPts.UseVisualStyleBackColor = true;
			this.btnLocalPts.Click += new System.EventHandler(this.btnLocalPts_Click);
			// 
			// lblLocalPts
			// 
			this.lblLocalPts.Location = new System.Drawing.Point(16, 8);
			this.lblLocalPts.Name = "lblLocalPts";
			this.lblLocalPts.Size = new System.Drawing.Size(248, 16);
			this.lblLocalPts.TabIndex = 66;
			this.lblLocalPts.Text = "Local coordinates file:";
			// 
			// btnGlobalPts
			// 
			this.btnGlobalPts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnGlobalPts.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.folder_open;
			this.btnGlobalPts.Location = new System.Drawing.Point(544, 64);
			this.btnGlobalPts.Name = "btnGlobalPts";
			this.btnGlobalPts.Size = new System.Drawing.Size(32, 24);
			this.btnGlobalPts.TabIndex = 21;
			this.btnGlobalPts.UseVisualStyleBackColor = true;
			this.btnGlobalPts.Click += new System.EventHandler(this.btnGlobalPts_Click);
			// 
			// lblSupportPts
			// 
			this.lblSupportPts.Location = new System.Drawing.Point(16, 88);
			this.lblSupportPts.Name = "lblSupportPts";
			this.lblSupportPts.Size = new System.Drawing.Size(248, 16);
			this.lblSupportPts.TabIndex = 63;
			this.lblSupportPts.Text = "Support points:";
			// 
			// lblGlobalPts
			// 
			this.lblGlobalPts.Location = new System.Drawing.Point(16, 48);
			this.lblGlobalPts.Name = "lblGlobalPts";
			this.lblGlobalPts.Size = new System.Drawing.Size(248, 16);
			this.lblGlobalPts.TabIndex = 61;
			this.lblGlobalPts.Text = "Global coordinates file:";
			// 
			// gridSupportPts
			// 
			this.gridSupportPts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.gridSupportPts.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridSupportPts.ContextMenuStrip = this.ctxtMnuSuppPts;
			this.gridSupportPts.EnableEdit = true;
			this.gridSupportPts.EnableSort = true;
			this.gridSupportPts.Location = new System.Drawing.Point(16, 104);
			this.gridSupportPts.Name = "gridSupportPts";
			this.gridSupportPts.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridSupportPts.SelectionMode = SourceGrid.GridSelectionMode.Cell;
			this.gridSupportPts.Size = new System.Drawing.Size(560, 144);
			this.gridSupportPts.TabIndex = 22;
			this.gridSupportPts.TabStop = true;
			this.gridSupportPts.ToolTipText = "";
			this.gridSupportPts.MouseEnter += new System.EventHandler(this.gridSupportPts_MouseEnter);
			this.gridSupportPts.MouseLeave += new System.EventHandler(this.gridSupportPts_MouseLeave);
			// 
			// ctxtMnuSuppPts
			// 
			this.ctxtMnuSuppPts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ctxtMnuSuppPtsFile,
				this.ctxtMnuSuppPtsCommon,
				this.ctxtMnuSuppPtsSep1,
				this.ctxtMnuSuppPtsCopy,
				this.ctxtMnuSuppPtsSep4,
				this.ctxtMnuSuppPtsAdd,
				this.ctxtMnuSuppPtsInsertAbove,
				this.ctxtMnuSuppPtsRemove,
				this.ctxtMnuSuppPtsSep2,
				this.ctxtMnuSuppPtsCheckAll,
				this.ctxtMnuSuppPtsDelAll,
				this.ctxtMnuSuppPtsSep3,
				this.ctxtMnuSuppPtsSort,
				this.ctxtMnuSuppPtsCheck,
				this.ctxtMnuSuppPtsEdit});
			this.ctxtMnuSuppPts.Name = "ctxtMnuSuppPts";
			this.ctxtMnuSuppPts.Size = new System.Drawing.Size(351, 270);
			this.ctxtMnuSuppPts.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuSuppPts_Opening);
			// 
			// ctxtMnuSuppPtsFile
			// 
			this.ctxtMnuSuppPtsFile.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.doc_open;
			this.ctxtMnuSuppPtsFile.Name = "ctxtMnuSuppPtsFile";
			this.ctxtMnuSuppPtsFile.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.ctxtMnuSuppPtsFile.Size = new System.Drawing.Size(350, 22);
			this.ctxtMnuSuppPtsFile.Text = "Import support points file (*.pp)...";
			this.ctxtMnuSuppPtsFile.Click += new System.EventHandler(this.ctxtMnuSuppPtsCommonPP_Click);
			// 
			// ctxtMnuSuppPtsCommon
			// 
			this.ctxtMnuSuppPtsCommon.Enabled = false;
			this.ctxtMnuSuppPtsCommon.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.doc_view;
			this.ctxtMnuSuppPtsCommon.Name = "ctxtMnuSuppPtsCommon";
			this.ctxtMnuSuppPtsCommon.Size = new System.Drawing.Size(350, 22);
			this.ctxtMnuSuppPtsCommon.Text = "Common points in global and local coordinates files";
			this.ctxtMnuSuppPtsCommon.Click += new System.EventHandler(this.ctxtMnuSuppPtsCommon_Click);
			// 
			// ctxtMnuSuppPtsSep1
			// 
			this.ctxtMnuSuppPtsSep1.Name = "ctxtMnuSuppPtsSep1";
			this.ctxtMnuSuppPtsSep1.Size = new System.Drawing.Size(347, 6);
			// 
			// ctxtMnuSuppPtsCopy
			// 
			this.ctxtMnuSuppPtsCopy.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.clipboard_add;
			this.ctxtMnuSuppPtsCopy.Name = "ctxtMnuSuppPtsCopy";
			this.ctxtMnuSuppPtsCopy.Size = new System.Drawing.Size(350, 22);
			this.ctxtMnuSuppPtsCopy.Text = "Copy support points list to clipboard";
			this.ctxtMnuSuppPtsCopy.Click += new System.EventHandler(this.ctxtMnuSuppPtsCopy_Click);
			// 
			// ctxtMnuSuppPtsSep4
			// 
			this.ctxtMnuSuppPtsSep4.Name = "ctxtMnuSuppPtsSep4";
			this.ctxtMnuSuppPtsSep4.Size = new System.Drawing.Size(347, 6);
			// 
			// ctxtMnuSuppPtsAdd
			// 
			this.ctxtMnuSuppPtsAdd.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.doc_line;
			this.ctxtMnuSuppPtsAdd.Name = "ctxtMnuSuppPtsAdd";
			this.ctxtMnuSuppPtsAdd.ShortcutKeys = System.Windows.Forms.Keys.Insert;
			this.ctxtMnuSuppPtsAdd.Size = new System.Drawing.Size(350, 22);
			this.ctxtMnuSuppPtsAdd.Text = "Add new row at the end";
			this.ctxtMnuSuppPtsAdd.Click += new System.EventHandler(this.ctxtMnuSuppPtsAdd_Click);
			// 
			// ctxtMnuSuppPtsInsertAbove
			// 
			this.ctxtMnuSuppPtsInsertAbove.Enabled = false;
			this.ctxtMnuSuppPtsInsertAbove.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.doc_line_insert_above;
			this.ctxtMnuSuppPtsInsertAbove.Name = "ctxtMnuSuppPtsInsertAbove";
			this.ctxtMnuSuppPtsInsertAbove.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert)));
			this.ctxtMnuSuppPtsInsertAbove.Size = new System.Drawing.Size(350, 22);
			this.ctxtMnuSuppPtsInsertAbove.Text = "Insert row(s) above selection";
			this.ctxtMnuSuppPtsInsertAbove.Click += new System.EventHandler(this.ctxtMnuSuppPtsInsertAbove_Click);
			// 
			// ctxtMnuSuppPtsRemove
			// 
			this.ctxtMnuSuppPtsRemove.Enabled = false;
			this.ctxtMnuSuppPtsRemove.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.doc_line_delete;
			this.ctxtMnuSuppPtsRemove.Name = "ctxtMnuSuppPtsRemove";
			this.ctxtMnuSuppPtsRemove.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete)));
			this.ctxtMnuSuppPtsRemove.Size = new System.Drawing.Size(350, 22);
			this.ctxtMnuSuppPtsRemove.Text = "Remove selected row(s)";
			this.ctxtMnuSuppPtsRemove.Click += new System.EventHandler(this.ctxtMnuSuppPtsRemove_Click);
			// 
			// ctxtMnuSuppPtsSep2
			// 
			this.ctxtMnuSuppPtsSep2.Name = "ctxtMnuSuppPtsSep2";
			this.ctxtMnuSuppPtsSep2.Size = new System.Drawing.Size(347, 6);
			// 
			// ctxtMnuSuppPtsCheckAll
			// 
			this.ctxtMnuSuppPtsCheckAll.Enabled = false;
			this.ctxtMnuSuppPtsCheckAll.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.check_uncheck;
			this.ctxtMnuSuppPtsCheckAll.Name = "ctxtMnuSuppPtsCheckAll";
			this.ctxtMnuSuppPtsCheckAll.Size = new System.Drawing.Size(350, 22);
			this.ctxtMnuSuppPtsCheckAll.Text = "(De)activate all points";
			this.ctxtMnuSuppPtsCheckAll.Click += new System.EventHandler(this.ctxtMnuSuppPtsCheckAll_Click);
			// 
			// ctxtMnuSuppPtsDelAll
			// 
			this.ctxtMnuSuppPtsDelAll.Enabled = false;
			this.ctxtMnuSuppPtsDelAll.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.bin_full;
			this.ctxtMnuSuppPtsDelAll.Name = "ctxtMnuSuppPtsDelAll";
			this.ctxtMnuSuppPtsDelAll.Size = new System.Drawing.Size(350, 22);
			this.ctxtMnuSuppPtsDelAll.Text = "Remove all points";
			this.ctxtMnuSuppPtsDelAll.Click += new System.EventHandler(this.ctxtMnuSuppPtsDelAll_Click);
			// 
			// ctxtMnuSuppPtsSep3
			// 
			this.ctxtMnuSuppPtsSep3.Name = "ctxtMnuSuppPtsSep3";
			this.ctxtMnuSuppPtsSep3.Size = new System.Drawing.Size(347, 6);
			// 
			// ctxtMnuSuppPtsSort
			// 
			this.ctxtMnuSuppPtsSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ctxtMnuSuppPtsSortAsc,
				this.ctxtMnuSuppPtsSortDesc});
			this.ctxtMnuSuppPtsSort.Enabled = false;
			this.ctxtMnuSuppPtsSort.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.sort;
			this.ctxtMnuSuppPtsSort.Name = "ctxtMnuSuppPtsSort";
			this.ctxtMnuSuppPtsSort.Size = new System.Drawing.Size(350, 22);
			this.ctxtMnuSuppPtsSort.Text = "Sort selection";
			// 
			// ctxtMnuSuppPtsSortAsc
			// 
			this.ctxtMnuSuppPtsSortAsc.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.sort_asc;
			this.ctxtMnuSuppPtsSortAsc.Name = "ctxtMnuSuppPtsSortAsc";
			this.ctxtMnuSuppPtsSortAsc.Size = new System.Drawing.Size(136, 22);
			this.ctxtMnuSuppPtsSortAsc.Text = "Ascending";
			this.ctxtMnuSuppPtsSortAsc.Click += new System.EventHandler(this.ctxtMnuSuppPtsSortAsc_Click);
			// 
			// ctxtMnuSuppPtsSortDesc
			// 
			this.ctxtMnuSuppPtsSortDesc.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.sort_desc;
			this.ctxtMnuSuppPtsSortDesc.Name = "ctxtMnuSuppPtsSortDesc";
			this.ctxtMnuSuppPtsSortDesc.Size = new System.Drawing.Size(136, 22);
			this.ctxtMnuSuppPtsSortDesc.Text = "Descending";
			this.ctxtMnuSuppPtsSortDesc.Click += new System.EventHandler(this.ctxtMnuSuppPtsSortDesc_Click);
			// 
			// ctxtMnuSuppPtsCheck
			// 
			this.ctxtMnuSuppPtsCheck.Enabled = false;
			this.ctxtMnuSuppPtsCheck.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.check_uncheck;
			this.ctxtMnuSuppPtsCheck.Name = "ctxtMnuSuppPtsCheck";
			this.ctxtMnuSuppPtsCheck.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space)));
			this.ctxtMnuSuppPtsCheck.Size = new System.Drawing.Size(350, 22);
			this.ctxtMnuSuppPtsCheck.Text = "(De)activate selected point(s)";
			this.ctxtMnuSuppPtsCheck.Click += new System.EventHandler(this.ctxtMnuSuppPtsCheck_Click);
			// 
			// ctxtMnuSuppPtsEdit
			// 
			this.ctxtMnuSuppPtsEdit.Enabled = false;
			this.ctxtMnuSuppPtsEdit.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.table_edit;
			this.ctxtMnuSuppPtsEdit.Name = "ctxtMnuSuppPtsEdit";
			this.ctxtMnuSuppPtsEdit.Size = new System.Drawing.Size(350, 22);
			this.ctxtMnuSuppPtsEdit.Text = "Edit selected values...";
			this.ctxtMnuSuppPtsEdit.Click += new System.EventHandler(this.ctxtMnuSuppPtsEdit_Click);
			// 
			// lblSupportPointsCount
			// 
			this.lblSupportPointsCount.Location = new System.Drawing.Point(16, 260);
			this.lblSupportPointsCount.Name = "lblSupportPointsCount";
			this.lblSupportPointsCount.Size = new System.Drawing.Size(280, 20);
			this.lblSupportPointsCount.TabIndex = 67;
			// 
			// panBottom
			// 
			this.panBottom.Controls.Add(this.btnReset);
			this.panBottom.Controls.Add(this.btnCancel);
			this.panBottom.Controls.Add(this.btnOk);
			this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panBottom.Location = new System.Drawing.Point(0, 465);
			this.panBottom.Name = "panBottom";
			this.panBottom.Size = new System.Drawing.Size(620, 40);
			this.panBottom.TabIndex = 65;
			// 
			// btnReset
			// 
			this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnReset.Location = new System.Drawing.Point(8, 8);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(80, 23);
			this.btnReset.TabIndex = 28;
			this.btnReset.Text = "Reset";
			this.btnReset.UseVisualStyleBackColor = true;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(528, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 27;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(440, 8);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 23);
			this.btnOk.TabIndex = 26;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// mnuShortcuts
			// 
			this.mnuShortcuts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuShortcut});
			this.mnuShortcuts.Location = new System.Drawing.Point(0, 0);
			this.mnuShortcuts.Name = "mnuShortcuts";
			this.mnuShortcuts.Size = new System.Drawing.Size(620, 24);
			this.mnuShortcuts.TabIndex = 66;
			this.mnuShortcuts.Text = "menuStrip1";
			this.mnuShortcuts.Visible = false;
			// 
			// mnuShortcut
			// 
			this.mnuShortcut.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuShortcutAdd,
				this.mnuShortcutAdd2,
				this.mnuShortcutInsertAbove,
				this.mnuShortcutRemove});
			this.mnuShortcut.Name = "mnuShortcut";
			this.mnuShortcut.Size = new System.Drawing.Size(166, 20);
			this.mnuShortcut.Text = "Invisible - for shortcuts keys";
			// 
			// mnuShortcutAdd
			// 
			this.mnuShortcutAdd.Name = "mnuShortcutAdd";
			this.mnuShortcutAdd.ShortcutKeys = System.Windows.Forms.Keys.Insert;
			this.mnuShortcutAdd.Size = new System.Drawing.Size(273, 22);
			this.mnuShortcutAdd.Text = "Add row";
			this.mnuShortcutAdd.Click += new System.EventHandler(this.mnuShortcutAdd_Click);
			// 
			// mnuShortcutAdd2
			// 
			this.mnuShortcutAdd2.Name = "mnuShortcutAdd2";
			this.mnuShortcutAdd2.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Down)));
			this.mnuShortcutAdd2.Size = new System.Drawing.Size(273, 22);
			this.mnuShortcutAdd2.Text = "Add row (2)";
			this.mnuShortcutAdd2.Click += new System.EventHandler(this.mnuShortcutAdd2_Click);
			// 
			// mnuShortcutInsertAbove
			// 
			this.mnuShortcutInsertAbove.Name = "mnuShortcutInsertAbove";
			this.mnuShortcutInsertAbove.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert)));
			this.mnuShortcutInsertAbove.Size = new System.Drawing.Size(273, 22);
			this.mnuShortcutInsertAbove.Text = "Insert row(s) above selection";
			this.mnuShortcutInsertAbove.Click += new System.EventHandler(this.mnuShortcutInsertAbove_Click);
			// 
			// mnuShortcutRemove
			// 
			this.mnuShortcutRemove.Name = "mnuShortcutRemove";
			this.mnuShortcutRemove.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete)));
			this.mnuShortcutRemove.Size = new System.Drawing.Size(273, 22);
			this.mnuShortcutRemove.Text = "Remove selected row(s)";
			this.mnuShortcutRemove.Click += new System.EventHandler(this.mnuShortcutRemove_Click);
			// 
			// ParametersWindow
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(620, 505);
			this.Controls.Add(this.mnuShortcuts);
			this.Controls.Add(this.panBottom);
			this.Controls.Add(this.tabParameters);
			this.Controls.Add(this.txtDataset);
			this.Controls.Add(this.lblDataset);
			this.Controls.Add(this.grpErrors);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(626, 530);
			this.Name = "ParametersWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TRANSINT";
			this.Load += new System.EventHandler(this.ParametersWindow_Load);
			this.grpErrors.ResumeLayout(false);
			this.grpErrors.PerformLayout();
			this.tabParameters.ResumeLayout(false);
			this.tabTrans.ResumeLayout(false);
			this.tabTrans.PerformLayout();
			this.tabInt.ResumeLayout(false);
			this.tabInt.PerformLayout();
			this.tabSupportPts.ResumeLayout(false);
			this.ctxtMnuSuppPts.ResumeLayout(false);
			this.panBottom.ResumeLayout(false);
			this.mnuShortcuts.ResumeLayout(false);
			this.mnuShortcuts.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.CheckBox chkTrans;
		private System.Windows.Forms.Button btnSupportPts;
		private System.Windows.Forms.Label lblParamTrans;
		private System.Windows.Forms.ComboBox cboTransParam;
		private System.Windows.Forms.Label lblTransParam;
		private System.Windows.Forms.CheckBox chkParamFixed;
		private System.Windows.Forms.TextBox txtParamTrans1;
		private System.Windows.Forms.TextBox txtCenterRotGloN;
		private System.Windows.Forms.TextBox txtCenterRotGloE;
		private System.Windows.Forms.Label lblCenterRotGlobal;
		private System.Windows.Forms.TextBox txtCenterRotLocN;
		private System.Windows.Forms.TextBox txtCenterRotLocE;
		private System.Windows.Forms.Label lblCenterRotLocal;
		private System.Windows.Forms.TextBox txtParamScale2;
		private System.Windows.Forms.TextBox txtParamRot2;
		private System.Windows.Forms.TextBox txtParamTrans2;
		private System.Windows.Forms.TextBox txtParamScale1;
		private System.Windows.Forms.Label lblParamScale;
		private System.Windows.Forms.TextBox txtParamRot1;
		private System.Windows.Forms.Label lblParamRot;
		private System.Windows.Forms.Label lblCenterRotN;
		private System.Windows.Forms.Label lblCenterRotE;
		private System.Windows.Forms.TextBox txtRobust;
		private System.Windows.Forms.Label lblRobust;
		private System.Windows.Forms.GroupBox grpErrors;
		private System.Windows.Forms.CheckBox chkInt;
		private System.Windows.Forms.ComboBox cboIntMethod;
		private System.Windows.Forms.Label lblIntMethod;
		private System.Windows.Forms.Label lblDataset;
		private System.Windows.Forms.TextBox txtErrorGlobal;
		private System.Windows.Forms.Label lblErrorGlobal;
		private System.Windows.Forms.TextBox txtErrorLocal;
		private System.Windows.Forms.Label lblErrorLocal;
		private System.Windows.Forms.Label lblCenterRot;
		private System.Windows.Forms.TabControl tabParameters;
		private System.Windows.Forms.TabPage tabTrans;
		private System.Windows.Forms.TabPage tabInt;
		private System.Windows.Forms.TabPage tabSupportPts;
		private SourceGrid.Grid gridSupportPts;
		private System.Windows.Forms.Label lblGlobalPts;
		private System.Windows.Forms.Label lblSupportPts;
		private System.Windows.Forms.Button btnGlobalPts;
		private System.Windows.Forms.Button btnLocalPts;
		private System.Windows.Forms.Label lblLocalPts;
		private System.Windows.Forms.Panel panBottom;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsFile;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsCommon;
		private System.Windows.Forms.ToolStripSeparator ctxtMnuSuppPtsSep1;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsEdit;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsRemove;
		private System.Windows.Forms.ToolStripSeparator ctxtMnuSuppPtsSep2;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsInsertAbove;
		private System.Windows.Forms.MenuStrip mnuShortcuts;
		private System.Windows.Forms.ToolStripMenuItem mnuShortcut;
		private System.Windows.Forms.ToolStripMenuItem mnuShortcutAdd;
		private System.Windows.Forms.ToolStripMenuItem mnuShortcutInsertAbove;
		private System.Windows.Forms.ToolStripMenuItem mnuShortcutRemove;
		/// <summary>
		/// Unlike the other controls, these two menu objects are internal, so other classes in the
		/// assembly can reach them.
		/// </summary>
		internal System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsAdd;
		internal System.Windows.Forms.ContextMenuStrip ctxtMnuSuppPts;
		private System.Windows.Forms.CheckBox chkCenterRotGloAuto;
		private System.Windows.Forms.CheckBox chkCenterRotLocAuto;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsCheck;
		private System.Windows.Forms.Panel panIntSubparam;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsSort;
		private System.Windows.Forms.ToolStripSeparator ctxtMnuSuppPtsSep3;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsSortAsc;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsSortDesc;
		private System.Windows.Forms.TextBox txtTransTol;
		private System.Windows.Forms.Label lblTransTol;
		private System.Windows.Forms.Label lblSupportPointsCount;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsCheckAll;
		private System.Windows.Forms.TextBox txtDataset;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnReset;
		private System.Windows.Forms.CheckBox chkRobust;
		private System.Windows.Forms.Button btnSuppPtsFind;
		private System.Windows.Forms.ComboBox cboGlobalPts;
		private System.Windows.Forms.ComboBox cboLocalPts;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsCopy;
		private System.Windows.Forms.ToolStripSeparator ctxtMnuSuppPtsSep4;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuSuppPtsDelAll;
		private System.Windows.Forms.ToolStripMenuItem mnuShortcutAdd2;

		#endregion
	}
}
