/*
 * Checks the inputs of the parameters dialog before they are saved, one tab after another:
 * identification, configuration, datum, points, functional, stochastic, reliability, output,
 * groups and GNSS sessions. CheckFormInputs stops at the first problem it finds. It shows a
 * localized warning from MainForm.LangResx, with placeholders filled from the on-screen labels,
 * switches to the tab that holds the faulty control, focuses that control and returns false. Some
 * steps change state as well as read it: a dataset name can be replaced by its cleaned form, a
 * robust value of zero clears its checkbox, a large azimuth is wrapped, and the free-adjustment
 * definition is written into a measurement file. Some warnings are questions, so the user can
 * accept undefined groups or sessions and still get true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SourceGrid;
using System.IO;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells;
using SourceGrid.Cells.Views;
using DevAge.ComponentModel.Validator;

namespace dortavel.geodesy.geosuite.transformer.ltop {
	public partial class ParametersWindow : Form {

		/// ///////////////////////////////////////////////////////////////////////////////
		/// <summary>Check the GUI inputs before to save.</summary>
		/// <returns>True if everything is valid, false otherwise</returns>
		/// ///////////////////////////////////////////////////////////////////////////////
		private Boolean CheckFormInputs() {

			#region Identification

			// Only an enabled dataset box has to be filled; a disabled one skips this check. Its
			// text still goes through the file-name cleaning below. The field is named in the
			// message by its label text with the trailing colon removed. Nearly every message in
			// this method builds the {NAME} placeholder this way, sometimes joining a group title
			// and a label with " - ".
			if (txtDataset.Enabled && txtDataset.Text == "") {
				// The resource strings hold line breaks as the two characters backslash and n.
				// Each message therefore replaces that pair with a real newline before it is
				// shown. Every warning follows the same pattern: the owner window is this form,
				// the caption is the shared para_msgInputError text, and there is a single OK
				// button with a warning icon.
				MessageBox.Show(
					this,
					MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblDataset.Text.TrimEnd(':')).Replace("\\n", "\n"),
					MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning
				);
				// Focusing the offending control before returning false puts the cursor where the
				// user has to type. This field sits on the default tab, so no tab switch is made
				// here.
				txtDataset.Focus();
				return false;
			}
			// RemoveInvalidFileNameChars returns the dataset name without the characters a file
			// name cannot hold. When the result differs from the typed text, the name contained
			// such characters. The user is then offered the shortened name, shown in place of
			// {NAME} in the question.
			String txt = Serialization.RemoveInvalidFileNameChars(txtDataset.Text);
			if (txt.CompareTo(txtDataset.Text) != 0) {
				// Only Yes adopts the cleaned name and lets validation go on. No and Cancel both
				// return false and leave the typed text as it was, so the user can edit it by
				// hand. This question box has no owner argument and an empty caption, unlike the
				// warnings around it.
				if (MessageBox.Show(MainForm.LangResx.GetString("para_msgInputNameInvalid", MainForm.LangCulture).Replace("{NAME}", txt).Replace("\\n", "\n"), "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
					txtDataset.Text = txt;
				} else {
					return false;
				}
			}
			// A SelectedIndex of -1 means no item is chosen. The same test guards every required
			// combo box in this method, whatever tab it lives on.
			if (cboSurveyType.SelectedIndex == -1) {
				MessageBox.Show(
					this,
					MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblSurveyType.Text.TrimEnd(':')).Replace("\\n", "\n"),
					MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning
				);
				cboSurveyType.Focus();
				return false;
			}

			#endregion Identification

			#region Config

			// check combo are not empty
			if (cboAdjTypePla.SelectedIndex == -1) {
				// Every configuration error first sets tabParameters to tabConfig, so the control
				// that gets focus is on the page being shown. The message names the field by
				// joining the adjustment-type label and the planimetric configuration label with "
				// - ".
				MessageBox.Show(
					this,
					MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblAdjType.Text.TrimEnd(':') + " - " + lblConfigPla.Text.TrimEnd(':')).Replace("\\n", "\n"),
					MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning
				);
				tabParameters.SelectedTab = tabConfig;
				cboAdjTypePla.Focus();
				return false;
			}
			// The altimetric adjustment type has the same rule as the planimetric one; only the
			// configuration label in the message changes.
			if (cboAdjTypeAlt.SelectedIndex == -1) {
				MessageBox.Show(
					this,
					MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblAdjType.Text.TrimEnd(':') + " - " + lblConfigAlt.Text.TrimEnd(':')).Replace("\\n", "\n"),
					MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning
				);
				tabParameters.SelectedTab = tabConfig;
				cboAdjTypeAlt.Focus();
				return false;
			}
			// Both adjustment types may not be None at the same time, so at least one of
			// planimetry or altimetry is computed. Combo indexes are compared with AdjustmentType
			// values cast to int, so the item order in both combo boxes must follow that enum.
			// Focus goes to the planimetric combo.
			if (cboAdjTypePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.None && cboAdjTypeAlt.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.None) {
				MessageBox.Show(
					this,
					MainForm.LangResx.GetString("para_msgInputNoAdjustment", MainForm.LangCulture),
					MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning
				);
				tabParameters.SelectedTab = tabConfig;
				cboAdjTypePla.Focus();
				return false;
			}

			// check combo values are checked in code
			Double number;
			// The planimetric robust value is checked only when its checkbox is both checked and
			// enabled. An empty or blank entry is rejected before any parsing, so the user sees
			// the "missing" message rather than the numeric one.
			if (chkRobustPla.Checked && chkRobustPla.Enabled) {
				if (txtRobustPla.Text.Trim() == "") {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblRobust.Text.TrimEnd(':') + " - " + lblConfigPla.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabConfig;
					txtRobustPla.Focus();
					return false;
				}
				// Double.TryParse uses the current culture. A decimal separator that culture does
				// not use makes the parse fail, and the input then falls into the non-numeric
				// branch further down.
				number = 0.0;
				if (Double.TryParse(txtRobustPla.Text, out number)) {
					// Negative robust values are refused with the "greater than or equal to zero"
					// message. Zero is not an error outright and is handled by a question just
					// below.
					if (number < 0) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", lblRobust.Text.TrimEnd(':') + " - " + lblConfigPla.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabConfig;
						txtRobustPla.Focus();
						return false;
					} else if (number == 0) {
						// A robust value of exactly 0 is never kept. OK clears the text box and
						// unchecks the checkbox, which turns the robust option off, and validation
						// goes on. Cancel returns false with the cursor in the field. Positive
						// values pass with no upper limit.
						if (MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputRobust0", MainForm.LangCulture),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OKCancel,
							MessageBoxIcon.Information) == DialogResult.OK) {
							txtRobustPla.Text = "";
							chkRobustPla.Checked = false;
						} else {
							tabParameters.SelectedTab = tabConfig;
							txtRobustPla.Focus();
							return false;
						}
					}
				} else {
					// Text that does not parse as a number reuses the "greater than or equal to
					// zero" message rather than a separate non-numeric one. Every range-checked
					// field in this method follows the same pattern.
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", lblRobust.Text.TrimEnd(':') + " - " + lblConfigPla.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabConfig;
					txtRobustPla.Focus();
					return false;
				}
			}
			// The altimetric robust value follows the planimetric rules: it is required when its
			// checkbox is checked and enabled, it may not be negative, and a value of 0 leads to
			// the same OK or Cancel question. The messages name lblConfigAlt.
			if (chkRobustAlt.Checked && chkRobustAlt.Enabled) {
				if (txtRobustAlt.Text.Trim() == "") {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblRobust.Text.TrimEnd(':') + " - " + lblConfigAlt.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabConfig;
					txtRobustAlt.Focus();
					return false;
				}
				number = 0.0;
				if (Double.TryParse(txtRobustAlt.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", lblRobust.Text.TrimEnd(':') + " - " + lblConfigAlt.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabConfig;
						txtRobustAlt.Focus();
						return false;
					} else if (number == 0) {
						if (MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputRobust0", MainForm.LangCulture),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OKCancel,
							MessageBoxIcon.Information) == DialogResult.OK) {
							txtRobustAlt.Text = "";
							chkRobustAlt.Checked = false;
						} else {
							tabParameters.SelectedTab = tabConfig;
							chkRobustAlt.Focus();
							return false;
						}
					}
				} else {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", lblRobust.Text.TrimEnd(':') + " - " + lblConfigAlt.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabConfig;
					txtRobustAlt.Focus();
					return false;
				}
			}
			// The planimetric break-off value is checked only while its box is enabled. It must
			// lie in the range from just above 0 up to 9999. For example, 0 and -1 fail with the
			// "greater than zero" message, 10000 fails with the upper-limit message, and 9999 or
			// 0.001 pass.
			if (txtBreakOffPla.Enabled) {
				if (txtBreakOffPla.Text.Trim() == "") {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblBreakOff.Text.TrimEnd(':') + " - " + lblConfigPla.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabConfig;
					txtBreakOffPla.Focus();
					return false;
				}
				number = 0.0;
				if (Double.TryParse(txtBreakOffPla.Text, out number)) {
					if (number <= 0) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGt0Error", MainForm.LangCulture).Replace("{NAME}", lblBreakOff.Text.TrimEnd(':') + " - " + lblConfigPla.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabConfig;
						txtBreakOffPla.Focus();
						return false;
					} else if (number > 9999) {
						// The limit 9999 is put into the upper-limit message before the field
						// name. Both the limit and the name then appear in the warning.
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", lblBreakOff.Text.TrimEnd(':') + " - " + lblConfigPla.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabConfig;
						txtBreakOffPla.Focus();
						return false;
					}
				} else {
					// Unparseable break-off text gets the "greater than zero" message, which
					// matches the lower bound used for this field.
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputNumericalGt0Error", MainForm.LangCulture).Replace("{NAME}", lblBreakOff.Text.TrimEnd(':') + " - " + lblConfigPla.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabConfig;
					txtBreakOffPla.Focus();
					return false;
				}
			}
			// The altimetric break-off value has the same enabled-only check and the same range as
			// the planimetric one. For example, 5 passes and 12000 is refused.
			if (txtBreakOffAlt.Enabled) {
				if (txtBreakOffAlt.Text.Trim() == "") {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblBreakOff.Text.TrimEnd(':') + " - " + lblConfigAlt.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabConfig;
					txtBreakOffAlt.Focus();
					return false;
				}
				number = 0.0;
				if (Double.TryParse(txtBreakOffAlt.Text, out number)) {
					if (number <= 0) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGt0Error", MainForm.LangCulture).Replace("{NAME}", lblBreakOff.Text.TrimEnd(':') + " - " + lblConfigAlt.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabConfig;
						txtBreakOffAlt.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", lblBreakOff.Text.TrimEnd(':') + " - " + lblConfigAlt.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabConfig;
						txtBreakOffAlt.Focus();
						return false;
					}
				} else {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputNumericalGt0Error", MainForm.LangCulture).Replace("{NAME}", lblBreakOff.Text.TrimEnd(':') + " - " + lblConfigAlt.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabConfig;
					txtBreakOffAlt.Focus();
					return false;
				}
			}

			// Check the free adjustment definition
			Boolean FreeAdjDefSet = false;
			// When planimetry uses a free adjustment, a definition mode must be chosen first. The
			// missing-mode message builds {NAME} from the group title and the combo's own text.
			if (cboAdjTypePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.Free) { // free adjustment

				if (cboAdjFreeModePla.SelectedIndex == -1) {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpAdjFreeDef.Text + " - " + cboAdjFreeModePla.Text),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabConfig;
					cboAdjFreeModePla.Focus();
					return false;
				}
				// The point checks run only when chkAdjFreeMesGen is checked. Without it,
				// FreeAdjDefSet stays false for this side and nothing is written to a measurement
				// file later in this method.
				if (chkAdjFreeMesGen.Checked) {
					// The fixed point must be non-blank and must also equal one of the combo's
					// listed items. A name typed freely into the combo text therefore has to match
					// an existing entry exactly.
					if (cboFreeFixedPtPla.Text.Trim() == "") {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpAdjFreeDef.Text + " - " + lblFreeFixedPt.Text.TrimEnd(':') + " - " + lblConfigPla.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabConfig;
						cboFreeFixedPtPla.Focus();
						return false;
					}
					// Items.Contains compares the typed text with each listed item, so spelling
					// and case must match. Any difference gives the point-name error, with the
					// typed text shown as the name.
					if (!cboFreeFixedPtPla.Items.Contains(cboFreeFixedPtPla.Text)) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputPointNameError", MainForm.LangCulture).Replace("{NAME}", cboFreeFixedPtPla.Text),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabConfig;
						cboFreeFixedPtPla.Focus();
						return false;
					}
					// The azimuth point gets the same two checks as the fixed point: it must not
					// be blank, and it must be one of the combo's items. This applies to both
					// planimetric definition modes.
					if (cboFreeAziPt.Text.Trim() == "") {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpAdjFreeDef.Text + " - " + lblFreeAziPt.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabConfig;
						cboFreeAziPt.Focus();
						return false;
					}
					if (!cboFreeAziPt.Items.Contains(cboFreeAziPt.Text)) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputPointNameError", MainForm.LangCulture).Replace("{NAME}", cboFreeAziPt.Text),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabConfig;
						cboFreeAziPt.Focus();
						return false;
					}
					// Only the fixed-point-with-fictive-azimuth mode needs an azimuth type and an
					// azimuth value. Other modes skip straight to setting FreeAdjDefSet.
					if (cboAdjFreeModePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi) { // fix point and fictive azimuth
						if (cboFreeAziType.SelectedIndex == -1) {
							MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpAdjFreeDef.Text + " - " + lblFreeAziTypeVal.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
							);
							tabParameters.SelectedTab = tabConfig;
							cboFreeAziType.Focus();
							return false;
						}
						// The empty-value message reuses the label of the azimuth type and value
						// row, because both inputs share that label.
						if (txtFreeAziValue.Text.Trim() == "") {
							MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpAdjFreeDef.Text + " - " + lblFreeAziTypeVal.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
							);
							tabParameters.SelectedTab = tabConfig;
							txtFreeAziValue.Focus();
							return false;
						}
						number = 0;
						// Any number is accepted as the azimuth value; no lower bound is checked
						// here. A failed parse shows the plain numeric error rather than a range
						// message.
						if (!Double.TryParse(txtFreeAziValue.Text, out number)) {
							MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", grpAdjFreeDef.Text + " - " + lblFreeAziTypeVal.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
							);
							tabParameters.SelectedTab = tabConfig;
							txtFreeAziValue.Focus();
							return false;
						}
						// Values of 400 or more are wrapped with the remainder modulo 400 and
						// written back with five decimals. For example, 450.5 becomes "50.50000"
						// and 400 becomes "0.00000". Values below 400, including negative ones,
						// are left unchanged. The local variable is not updated; the text is
						// parsed again when the definition is built.
						if (number >= 400) {
							txtFreeAziValue.Text = (number % 400).ToString("0.00000");
						}
						// When the loaded measures already contain more than one fictive azimuth,
						// the user is warned. Yes returns to the configuration tab; No, the
						// default button, accepts and continues. Because && short-circuits, no
						// question appears when the count is 0 or 1.
						if (_measuresFictiveAzimuths.Count > 1 && MessageBox.Show(
								MainForm.LangResx.GetString("para_msgSeveralFictAziInMesFile", MainForm.LangCulture).Replace("{TITLE}", grpAdjFreeDef.Text).Replace("\\n", "\n"),
								cboAdjTypePla.Text,
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Warning,
								MessageBoxDefaultButton.Button2
						) == DialogResult.Yes) {
							tabParameters.SelectedTab = tabConfig;
							cboFreeFixedPtPla.Focus();
							return false;
						}
					}
					// FreeAdjDefSet records that a free definition has to be written into the
					// measurement file once all configuration checks are done. Either side can set
					// it.
					FreeAdjDefSet = true;
				}
			}
			// The altimetric free adjustment needs a mode and, when chkAdjFreeMesGen is checked, a
			// fixed point taken from the combo's list. This side has no azimuth inputs.
			if (cboAdjTypeAlt.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.Free) { // free adjustment

				if (cboAdjFreeModeAlt.SelectedIndex == -1) {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", cboAdjFreeModeAlt.Text),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabConfig;
					cboAdjFreeModeAlt.Focus();
					return false;
				}
				if (chkAdjFreeMesGen.Checked) {
					// The altimetric fixed point must be non-blank and must equal one of the
					// listed items, the same rules as the planimetric fixed point.
					if (cboFreeFixedPtAlt.Text.Trim() == "") {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblFreeFixedPt.Text.TrimEnd(':') + " - " + lblConfigAlt.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabConfig;
						cboFreeFixedPtAlt.Focus();
						return false;
					}
					if (!cboFreeFixedPtAlt.Items.Contains(cboFreeFixedPtAlt.Text)) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputPointNameError", MainForm.LangCulture).Replace("{NAME}", cboFreeFixedPtAlt.Text),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabConfig;
						cboFreeFixedPtAlt.Focus();
						return false;
					}
					FreeAdjDefSet = true;
				}
			}
			// A pending definition needs loaded measurement files. If _measuresFiles is null, the
			// else branch shows a warning and returns false before anything is built or written.
			if (FreeAdjDefSet) {
				if (_measuresFiles != null) {
					// chkFreeAdjMesFile decides two things: the first constructor argument, and
					// whether the typed external path is used as the target file.
					Boolean isExternalMeasFile = chkFreeAdjMesFile.Checked;

					LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode PlaFreeAdjMode = LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.Manual;
					// The planimetric combo index is mapped to a PlanimetricDefinitionMode. Index
					// 0 gives FixedPtAndFictiveAzi, index 1 gives FixedPtsAndScale, and any other
					// index, including -1, keeps Manual.
					switch (cboAdjFreeModePla.SelectedIndex) {
						case 0:
							PlaFreeAdjMode = LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi;
							break;
						case 1:
							PlaFreeAdjMode = LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtsAndScale;
							break;
					}

					String[] PlaFreeAdjFixed = null;
					String PlaFreeAdjFictAzi = null;
					String PlaFreeAdjAziType = null;
					Double PlaFreeAdjAziValue = 0;
					// For both non-manual modes, the fixed-point array holds the planimetric
					// fixed-point text and then the altimetric fixed-point text, and the azimuth
					// point is taken. Azimuth type and value are filled only in the
					// fictive-azimuth mode. Otherwise they stay null and 0.
					if (cboAdjFreeModePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi || cboAdjFreeModePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtsAndScale) {
						PlaFreeAdjFixed = new String[] { cboFreeFixedPtPla.Text, cboFreeFixedPtAlt.Text };
						PlaFreeAdjFictAzi = cboFreeAziPt.Text;
						if (cboAdjFreeModePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi) {
							// Azimuth type index 0 is written as "AP" and index 1 as "AZ". Any
							// other index leaves the type null.
							if (cboFreeAziType.SelectedIndex == 0) {
								PlaFreeAdjAziType = "AP";
							} else if (cboFreeAziType.SelectedIndex == 1) {
								PlaFreeAdjAziType = "AZ";
							}
							// The result of TryParse is not tested. On failure the out value
							// becomes 0. When the wrap above ran, the text parsed here is the
							// five-decimal wrapped value.
							Double.TryParse(txtFreeAziValue.Text, out PlaFreeAdjAziValue);
						}
					}

					// The altimetric mode becomes FixedPt only when the planimetric combo selects
					// the fictive-azimuth mode. In every other case it stays Manual.
					LtopSettings.LtopAdjustment.FreeAdjustDef.AltimetricDefinitionMode AltFreeAdjMode = LtopSettings.LtopAdjustment.FreeAdjustDef.AltimetricDefinitionMode.Manual;
					if (cboAdjFreeModePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi) {
						AltFreeAdjMode = LtopSettings.LtopAdjustment.FreeAdjustDef.AltimetricDefinitionMode.FixedPt;
					}

					// The definition is built from the values gathered above; the second argument
					// is always true. Writing it happens in the middle of validation, so a later
					// check that returns false still leaves the measurement file already changed.
					LtopSettings.LtopAdjustment.FreeAdjustDef FreeAdjDef = new LtopSettings.LtopAdjustment.FreeAdjustDef(isExternalMeasFile, true, PlaFreeAdjMode, AltFreeAdjMode, PlaFreeAdjFixed, PlaFreeAdjFictAzi, PlaFreeAdjAziType, PlaFreeAdjAziValue);
					// By default the target file is the first measurement file. With
					// chkFreeAdjMesFile checked, the path in txtAdjFreeMes becomes the target.
					// _measuresFiles[0] is passed as the second argument in both cases.
					String m_externalAdjFreeMeasFilename = _measuresFiles[0];
					if (isExternalMeasFile) {
						m_externalAdjFreeMeasFilename = txtAdjFreeMes.Text;
					}
					DialogResult dr;
					// The write is tried again for as long as the user picks Retry. Abort returns
					// false. Ignore ends the loop and validation continues without the definition
					// written. A successful write breaks out before any dialog is shown.
					do {
						if (SetLtopFreeAdjustDefInMeasFile(FreeAdjDef, _measuresFiles[0], m_externalAdjFreeMeasFilename)) {
							break;
						}
						dr = MessageBox.Show(
								MainForm.LangResx.GetString("para_msgLtopSetFreeAdjInMeasError", MainForm.LangCulture).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_grpAdjFreeDef", MainForm.LangCulture),
								MessageBoxButtons.AbortRetryIgnore,
								MessageBoxIcon.Warning,
								MessageBoxDefaultButton.Button1
						);
						if (dr == DialogResult.Abort) {
							return false;
						}
					} while (dr == DialogResult.Retry);
				} else {
					// The message text and the caption both come from para_msgNoMeasFile. The
					// caption adds the free-definition group title on a second line.
					MessageBox.Show(
						MainForm.LangResx.GetString("para_msgNoMeasFile", MainForm.LangCulture).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgNoMeasFile", MainForm.LangCulture) + "\n" + MainForm.LangResx.GetString("para_grpAdjFreeDef", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1
					);
					return false;
				}
			}
			#endregion Config

			#region Datum

			// The coordinate file must be named and must exist on disk at the time of validation.
			// File.Exists also returns false for malformed or unreadable paths, and those get the
			// same coordinate-file error.
			if (cboCoordinateFile.Text.Trim() == "") {
				MessageBox.Show(
					this,
					MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpCoordFile.Text).Replace("\\n", "\n"),
					MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning
				);
				// Datum errors switch tabParameters to tabDatum before focusing the control.
				tabParameters.SelectedTab = tabDatum;
				cboCoordinateFile.Focus();
				return false;
			}
			if (!File.Exists(cboCoordinateFile.Text)) {
				MessageBox.Show(
					this,
					MainForm.LangResx.GetString("para_msgInputCoordFileError", MainForm.LangCulture),
					MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning
				);
				tabParameters.SelectedTab = tabDatum;
				cboCoordinateFile.Focus();
				return false;
			}
			// A reference system has to be chosen, whether or not the ellipsoid boxes below are
			// enabled.
			if (cboRefSys.SelectedIndex == -1) {
				MessageBox.Show(
					this,
					MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblRefSys.Text).Replace("\\n", "\n"),
					MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning
				);
				tabParameters.SelectedTab = tabDatum;
				cboRefSys.Focus();
				return false;
			}
			// The ellipsoid parameters are checked only when both boxes are enabled. Each must be
			// filled, parse as a number and be strictly positive. For example, 0 fails for either
			// field.
			if (txtEllipsoidA.Enabled && txtEllipsoidE2.Enabled) {
				if (txtEllipsoidA.Text.Trim() == "") {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblEllipsoid.Text.TrimEnd(':') + " - " + lblEllipsoidA.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabDatum;
					txtEllipsoidA.Focus();
					return false;
				}
				number = 0.0;
				if (Double.TryParse(txtEllipsoidA.Text, out number)) {
					if (number <= 0) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGt0Error", MainForm.LangCulture).Replace("{NAME}", lblEllipsoid.Text.TrimEnd(':') + " - " + lblEllipsoidA.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabDatum;
						txtEllipsoidA.Focus();
						return false;
					}
				} else {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputNumericalGt0Error", MainForm.LangCulture).Replace("{NAME}", lblEllipsoid.Text.TrimEnd(':') + " - " + lblEllipsoidA.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabDatum;
					txtEllipsoidA.Focus();
					return false;
				}
				// The second ellipsoid value has the same rules as the first: required, numeric,
				// and above zero.
				if (txtEllipsoidE2.Text.Trim() == "") {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblEllipsoid.Text.TrimEnd(':') + " - " + lblEllipsoidE2.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabDatum;
					txtEllipsoidE2.Focus();
					return false;
				}
				number = 0.0;
				if (Double.TryParse(txtEllipsoidE2.Text, out number)) {
					if (number <= 0) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGt0Error", MainForm.LangCulture).Replace("{NAME}", lblEllipsoid.Text.TrimEnd(':') + " - " + lblEllipsoidE2.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabDatum;
						txtEllipsoidE2.Focus();
						return false;
					}
				} else {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputNumericalGt0Error", MainForm.LangCulture).Replace("{NAME}", lblEllipsoid.Text.TrimEnd(':') + " - " + lblEllipsoidE2.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabDatum;
					txtEllipsoidE2.Focus();
					return false;
				}
			}
			// check fundamentel point if defined by value
			if (radFundPtValues.Checked) {
				// When the fundamental point is entered by value, E, N and H must each parse as a
				// number. No range is checked, and the parsed values are not used further in this
				// method.
				Double E, N, H;
				E = 0;
				if (!Double.TryParse(txtFundPtE.Text, out E)) {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", grpFundPoint.Text.TrimEnd(':') + " - " + lblFundPtE.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabDatum;
					txtFundPtE.Focus();
					return false;
				}
				N = 0;
				if (!Double.TryParse(txtFundPtN.Text, out N)) {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", grpFundPoint.Text.TrimEnd(':') + " - " + lblFundPtN.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabDatum;
					txtFundPtN.Focus();
					return false;
				}
				H = 0;
				if (!Double.TryParse(txtFundPtH.Text, out H)) {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputNumericalError", MainForm.LangCulture).Replace("{NAME}", grpFundPoint.Text.TrimEnd(':') + " - " + lblFundPtH.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabDatum;
					txtFundPtH.Focus();
					return false;
				}
			}

			#endregion Datum

			#region Points

			// check network dimension depending on adjustment type
			Int32 iDimPla = 0;
			// The required number of control points depends on the adjustment type. ProvHzOrient,
			// Free and FixedPointsAsObs need one. Otherwise an index above 3 needs two, and any
			// other index, such as None, needs none. The planimetric and altimetric sides are
			// worked out separately.
			if (
				cboAdjTypePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.ProvHzOrient
				|| cboAdjTypePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.Free
				|| cboAdjTypePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.FixedPointsAsObs
			) {
				iDimPla = 1;
			} else if (cboAdjTypePla.SelectedIndex > 3) { // mixt alt / pla
				iDimPla = 2;
			}
			Int32 iDimAlt = 0;
			// The same mapping is applied to the altimetric adjustment type.
			if (
				cboAdjTypeAlt.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.ProvHzOrient
				|| cboAdjTypeAlt.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.Free
				|| cboAdjTypeAlt.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.FixedPointsAsObs
			) {
				iDimAlt = 1;
			} else if (cboAdjTypeAlt.SelectedIndex > 3) { // mixt alt / pla
				iDimAlt = 2;
			}
			// A computed side, meaning any index above 0, needs one variable point. None at index
			// 0 needs no variable point.
			Int32 iNbUnknVarPla = 0;
			if (cboAdjTypePla.SelectedIndex > 0) {
				iNbUnknVarPla = 1;
			}
			Int32 iNbUnknVarAlt = 0;
			if (cboAdjTypeAlt.SelectedIndex > 0) {
				iNbUnknVarAlt = 1;
			}

			// iNbPoints is the larger of the two per-side totals of control and variable points.
			// For example, planimetry Free gives 1 + 1 = 2 and altimetry None gives 0, so at least
			// 2 points are needed. iNbCtrlPts and iNbVarPts are only used to fill the message.
			Int32 iNbPoints = (iDimPla + iNbUnknVarPla >= iDimAlt + iNbUnknVarAlt) ? iDimPla + iNbUnknVarPla : iDimAlt + iNbUnknVarAlt;
			Int32 iNbCtrlPts = (iDimPla >= iDimAlt) ? iDimPla : iDimAlt;
			Int32 iNbVarPts = (iNbUnknVarPla >= iNbUnknVarAlt) ? iNbUnknVarPla : iNbUnknVarAlt;

			// Row 0 of gridPoints is the header, so RowsCount − 1 is the number of point rows.
			// With 2 required points, a grid of 2 rows, header included, fails.
			if (gridPoints.RowsCount < 1 + iNbPoints) { // 1 for header
				MessageBox.Show(
					this,
					MainForm.LangResx.GetString("para_msgInputNotEnoughPoints", MainForm.LangCulture)
					.Replace("{NAME}", grpPoints.Text)
					.Replace("{NB_CONTROL}", iNbCtrlPts.ToString())
					.Replace("{NB_VARIABLE}", iNbVarPts.ToString()),
					MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning
				);
				tabParameters.SelectedTab = tabDatum;
				gridPoints.Focus();
				return false;
			} else { // enough points

				// check planimetric / linear point names (RE5)
				String[] sControlPoints_pla = GetControlPoints(2);
				// GetControlPoints(2) and GetControlPoints(3) give the planimetric and altimetric
				// control-point names. Those lists feed the counts here and the free-definition
				// questions further down.
				String[] sControlPoints_alt = GetControlPoints(3);

				// Every point row not listed as a control point counts as a variable point. For
				// example, 5 point rows with 2 planimetric control points leave 3 planimetric
				// variables.
				int iNbPlaVariables = gridPoints.RowsCount - 1 - sControlPoints_pla.Length;
				int iNbAltVariables = gridPoints.RowsCount - 1 - sControlPoints_alt.Length;

				// Control points are checked before variable points, and planimetry before
				// altimetry on each. The first shortfall found is the only one reported.
				if (sControlPoints_pla.Length < iDimPla) {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputNotEnoughControlPointsPla", MainForm.LangCulture).Replace("{NB}", iDimPla.ToString()),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabDatum;
					gridPoints.Focus();
					return false;
				}
				if (sControlPoints_alt.Length < iDimAlt) {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputNotEnoughControlPointsAlt", MainForm.LangCulture).Replace("{NB}", iDimAlt.ToString()),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabDatum;
					gridPoints.Focus();
					return false;
				}
				// The variable-point checks compare the derived counts with 1 for a computed side
				// and 0 otherwise. For example, 2 rows that are both control points fail for a
				// computed side.
				if (iNbPlaVariables < iNbUnknVarPla) {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputNotEnoughVariablePointsPla", MainForm.LangCulture).Replace("{NB}", iNbUnknVarPla.ToString()),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabDatum;
					gridPoints.Focus();
					return false;
				}
				if (iNbAltVariables < iNbUnknVarAlt) {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputNotEnoughVariablePointsAlt", MainForm.LangCulture).Replace("{NB}", iNbUnknVarAlt.ToString()),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabDatum;
					gridPoints.Focus();
					return false;
				}

				// check name is defined
				for (Int32 rowP = 1; rowP < gridPoints.RowsCount; rowP++) {
					// Column 1 of gridPoints holds the point name. A null cell counts as empty,
					// and names made only of whitespace are rejected too. The grid selection is
					// moved onto the empty cell of that row.
					String nom = "";
					if (gridPoints[rowP, 1].Value != null) { // if name is not null
						nom = gridPoints[rowP, 1].Value.ToString();
					}
					if (nom.Trim() == "") {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpPoints.Text + " - " + MainForm.LangResx.GetString("para_colPoints1", MainForm.LangCulture)).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabDatum;
						gridPoints.Focus();
						((GridVirtual)gridPoints).Selection.Focus(new Position(rowP, 1), true);
						return false;
					}
				}

				// RE5
				if (cboAdjTypePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.Free && chkAdjFreeMesGen.Checked) {
					// When the free planimetric definition is generated into the measures and its
					// fixed point is not a planimetric control point, the user is asked about it.
					// No, the default button, returns to the configuration tab; Yes accepts the
					// point as it is.
					if (!sControlPoints_pla.Contains(cboFreeFixedPtPla.Text) &&
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgFreeAdjPlaAutoFixedUnchecked", MainForm.LangCulture).Replace("{NAME}", cboFreeFixedPtPla.Text).Replace("{TAB}", tabDatum.Text).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_grpAdjFreeDef", MainForm.LangCulture),
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Warning,
							MessageBoxDefaultButton.Button2
						) == DialogResult.No) {
						tabParameters.SelectedTab = tabConfig;
						cboFreeFixedPtPla.Focus();
						return false;
					}
					if (cboAdjTypePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.ProvHzOrient && !sControlPoints_pla.Contains(cboFreeAziPt.Text) &&
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgFreeAdjPlaAutoFixedUnchecked", MainForm.LangCulture).Replace("{NAME}", cboFreeAziPt.Text).Replace("{TAB}", tabDatum.Text).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_grpAdjFreeDef", MainForm.LangCulture),
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Warning,
							MessageBoxDefaultButton.Button2
						) == DialogResult.No) {
						tabParameters.SelectedTab = tabConfig;
						cboFreeAziPt.Focus();
						return false;
					}
				}
				// The altimetric side asks the same question for its fixed point against the
				// altimetric control points. It uses the alt-specific message and the same
				// No-returns rule.
				if (cboAdjTypeAlt.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.Free && chkAdjFreeMesGen.Checked &&
					!sControlPoints_alt.Contains(cboFreeFixedPtAlt.Text) &&
					MessageBox.Show(
					this,
					MainForm.LangResx.GetString("para_msgFreeAdjAltAutoFixedUnchecked", MainForm.LangCulture).Replace("{NAME}", cboFreeFixedPtAlt.Text).Replace("{TAB}", tabDatum.Text).Replace("\\n", "\n"),
					MainForm.LangResx.GetString("para_grpAdjFreeDef", MainForm.LangCulture),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button2
				) == DialogResult.No) {
					tabParameters.SelectedTab = tabConfig;
					cboFreeFixedPtAlt.Focus();
					return false;
				}
			}

			#endregion Points

			#region Functional

			// check required combo are checked
			if (cboDistRed.Enabled && cboDistRed.SelectedIndex == -1) {
				// Distance reduction is required only while its combo is enabled. A disabled combo
				// with no selection passes.
				MessageBox.Show(
					this,
					MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblDistRed.Text.TrimEnd(':')).Replace("\\n", "\n"),
					MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning
				);
				tabParameters.SelectedTab = tabFunctional;
				cboDistRed.Focus();
				return false;
			}
			// Each row of the GNSS grid needs a non-empty session name in column 1, and names must
			// be unique. Names are collected as the rows are read, so the second occurrence of a
			// duplicate is the row highlighted. For example, "A", "B", "A" fails at row 3. The
			// comparison is exact and untrimmed.
			if (gridGnss.RowsCount > 1) {
				List<String> sessions = new List<string>();
				for (int i = 1; i < gridGnss.RowsCount; i++) {
					if (gridGnss[i, 1].Value == null || gridGnss[i, 1].Value.ToString() == "") {
						// The missing-name message includes the 1-based row number in brackets
						// after the group title, so the user can find the row.
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpGnss.Text + " (" + i.ToString() + ") - " + MainForm.LangResx.GetString("para_colGnss1", MainForm.LangCulture)).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabFunctional;
						gridGnss.Focus();
						((GridVirtual)gridGnss).Selection.Focus(new Position(i, 1), true);
						return false;
					}
					string session = gridGnss[i, 1].Value.ToString();
					if (sessions.Contains(session)) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputDuplicateError", MainForm.LangCulture).Replace("{NAME}", grpGnss.Text + " - " + MainForm.LangResx.GetString("para_colGnss1", MainForm.LangCulture)).Replace("{VALUE}", session).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabFunctional;
						gridGnss.Focus();
						((GridVirtual)gridGnss).Selection.Focus(new Position(i, 1), true);
						return false;
					}
					sessions.Add(session);
				}
			}

			#endregion Functional

			#region Stochastic

			// Planimetric stochastic values are needed only when the planimetric type index is
			// above 0. Each field must be filled and numeric and lie between 0 and 9999 inclusive.
			// For example, 0 and 9999 pass, while -0.1 and 10000 fail.
			Boolean isPlaCalculated = cboAdjTypePla.SelectedIndex > 0;
			if (isPlaCalculated) {
				if (txtStdDevDir.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevDir.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					// Stochastic errors select both the outer tab and the inner tabStoch page,
					// planimetric or altimetric, so the field is on screen before it gets focus.
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochPla;
					txtStdDevDir.Focus();
					return false;
				}
				number = 0;
				if (Double.TryParse(txtStdDevDir.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevDir.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochPla;
						txtStdDevDir.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevDir.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochPla;
						txtStdDevDir.Focus();
						return false;
					}
				} else {	// error: not a number
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevDir.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochPla;
					txtStdDevDir.Focus();
					return false;
				}
				// The azimuth standard deviation follows the same rules: required, numeric, and
				// from 0 to 9999.
				if (txtStdDevAzi.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevAzi.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochPla;
					txtStdDevAzi.Focus();
					return false;
				}
				number = 0;
				if (Double.TryParse(txtStdDevAzi.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevAzi.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochPla;
						txtStdDevAzi.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevAzi.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochPla;
						txtStdDevAzi.Focus();
						return false;
					}
				} else {	// error: not a number
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevAzi.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochPla;
					txtStdDevAzi.Focus();
					return false;
				}
				// The centring value has the same required, numeric and 0 to 9999 rules.
				if (txtStdDevCenter.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevCenter.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochPla;
					txtStdDevCenter.Focus();
					return false;
				}
				number = 0;
				if (Double.TryParse(txtStdDevCenter.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevCenter.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochPla;
						txtStdDevCenter.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevCenter.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochPla;
						txtStdDevCenter.Focus();
						return false;
					}
				} else {	// error: not a number
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevCenter.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochPla;
					txtStdDevCenter.Focus();
					return false;
				}
				// The planimetric GNSS standard deviation is checked the same way.
				if (txtStdDevGnssPla.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevGnssPla.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochPla;
					txtStdDevGnssPla.Focus();
					return false;
				}
				number = 0;
				if (Double.TryParse(txtStdDevGnssPla.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevGnssPla.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochPla;
						txtStdDevGnssPla.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevGnssPla.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochPla;
						txtStdDevGnssPla.Focus();
						return false;
					}
				} else {	// error: not a number
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevGnssPla.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochPla;
					txtStdDevGnssPla.Focus();
					return false;
				}
				// The planimetric coordinate standard deviation is required only when the
				// planimetric type is FixedPointsAsObs, with the usual 0 to 9999 range.
				if (cboAdjTypePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.FixedPointsAsObs) { // mixed
					if (txtStdDevCoordPla.Text.Trim() == "") {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevCoordPla.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochPla;
						txtStdDevCoordPla.Focus();
						return false;
					}
					number = 0;
					if (Double.TryParse(txtStdDevCoordPla.Text, out number)) {
						if (number < 0) {
							MessageBox.Show(
									this,
									MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevCoordPla.Text.TrimEnd(':')).Replace("\\n", "\n"),
									MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning
							);
							tabParameters.SelectedTab = tabStochastic;
							tabStoch.SelectedTab = tabStochPla;
							txtStdDevCoordPla.Focus();
							return false;
						} else if (number > 9999) {
							MessageBox.Show(
									this,
									MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevCoordPla.Text.TrimEnd(':')).Replace("\\n", "\n"),
									MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning
							);
							tabParameters.SelectedTab = tabStochastic;
							tabStoch.SelectedTab = tabStochPla;
							txtStdDevCoordPla.Focus();
							return false;
						}
					} else {	// error: not a number
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevCoordPla.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochPla;
						txtStdDevCoordPla.Focus();
						return false;
					}
				}
				// The three distance terms A, B and C are checked in that order. Each is required,
				// numeric and from 0 to 9999. The message names the distance label followed by the
				// term's label in brackets.
				if (txtStdDevDistA.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevDist.Text.TrimEnd(':') + " (" + lblStdDevDistA.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochPla;
					txtStdDevDistA.Focus();
					return false;
				}
				number = 0;
				if (Double.TryParse(txtStdDevDistA.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevDist.Text.TrimEnd(':') + " (" + lblStdDevDistA.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochPla;
						txtStdDevDistA.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevDist.Text.TrimEnd(':') + " (" + lblStdDevDistA.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochPla;
						txtStdDevDistA.Focus();
						return false;
					}
				} else {	// error: not a number
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevDist.Text.TrimEnd(':') + " (" + lblStdDevDistA.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochPla;
					txtStdDevDistA.Focus();
					return false;
				}
				if (txtStdDevDistB.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevDist.Text.TrimEnd(':') + " (" + lblStdDevDistB.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochPla;
					txtStdDevDistB.Focus();
					return false;
				}
				number = 0;
				if (Double.TryParse(txtStdDevDistB.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevDist.Text.TrimEnd(':') + " (" + lblStdDevDistB.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochPla;
						txtStdDevDistB.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevDist.Text.TrimEnd(':') + " (" + lblStdDevDistB.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochPla;
						txtStdDevDistB.Focus();
						return false;
					}
				} else {	// error: not a number
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevDist.Text.TrimEnd(':') + " (" + lblStdDevDistB.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochPla;
					txtStdDevDistB.Focus();
					return false;
				}
				if (txtStdDevDistC.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevDist.Text.TrimEnd(':') + " (" + lblStdDevDistC.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochPla;
					txtStdDevDistC.Focus();
					return false;
				}
				number = 0;
				if (Double.TryParse(txtStdDevDistC.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevDist.Text.TrimEnd(':') + " (" + lblStdDevDistC.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochPla;
						txtStdDevDistC.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevDist.Text.TrimEnd(':') + " (" + lblStdDevDistC.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochPla;
						txtStdDevDistC.Focus();
						return false;
					}
				} else {	// error: not a number
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevPla.Text + " - " + lblStdDevDist.Text.TrimEnd(':') + " (" + lblStdDevDistC.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochPla;
					txtStdDevDistC.Focus();
					return false;
				}
			}
			// Altimetric stochastic values are needed only when the altimetric type index is above
			// 0. Each field has its own guard block but follows the same required, numeric and 0
			// to 9999 rules as the planimetric ones.
			Boolean isAltCalculated = cboAdjTypeAlt.SelectedIndex > 0;
			if (isAltCalculated) {
				if (txtStdDevVert.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevVert.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtStdDevVert.Focus();
					return false;
				}
				number = 0;
				if (Double.TryParse(txtStdDevVert.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevVert.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtStdDevVert.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevVert.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtStdDevVert.Focus();
						return false;
					}
				} else {	// error: not a number
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevVert.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtStdDevVert.Focus();
					return false;
				}
			}
			// The accurate vertical-distance value is checked separately under the same altimetric
			// flag.
			if (isAltCalculated) {
				if (txtStdDevVertDistAcc.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevVertDistAcc.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtStdDevVertDistAcc.Focus();
					return false;
				}
				number = 0;
				if (Double.TryParse(txtStdDevVertDistAcc.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevVertDistAcc.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtStdDevVertDistAcc.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevVertDistAcc.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtStdDevVertDistAcc.Focus();
						return false;
					}
				} else {	// error: not a number
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevVertDistAcc.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtStdDevVertDistAcc.Focus();
					return false;
				}
			}
			// The inaccurate vertical-distance value follows the same rules.
			if (isAltCalculated) {
				if (txtStdDevVertDistInacc.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevVertDistInacc.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtStdDevVertDistInacc.Focus();
					return false;
				}
				number = 0;
				if (Double.TryParse(txtStdDevVertDistInacc.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevVertDistInacc.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtStdDevVertDistInacc.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevVertDistInacc.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtStdDevVertDistInacc.Focus();
						return false;
					}
				} else {	// error: not a number
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevVertDistInacc.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtStdDevVertDistInacc.Focus();
					return false;
				}
			}
			// The accurate instrument and signal height values are checked the same way.
			if (isAltCalculated) {
				if (txtStdDevHiHsAcc.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevHiHsAcc.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtStdDevHiHsAcc.Focus();
					return false;
				}
				number = 0;
				if (Double.TryParse(txtStdDevHiHsAcc.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevHiHsAcc.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtStdDevHiHsAcc.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevHiHsAcc.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtStdDevHiHsAcc.Focus();
						return false;
					}
				} else {	// error: not a number
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevHiHsAcc.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtStdDevHiHsAcc.Focus();
					return false;
				}
			}
			// The inaccurate height values follow the same rules.
			if (isAltCalculated) {
				if (txtStdDevHiHsInacc.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevHiHsInacc.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtStdDevHiHsInacc.Focus();
					return false;
				}
				number = 0;
				if (Double.TryParse(txtStdDevHiHsInacc.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevHiHsInacc.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtStdDevHiHsInacc.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevHiHsInacc.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtStdDevHiHsInacc.Focus();
						return false;
					}
				} else {	// error: not a number
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevHiHsInacc.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtStdDevHiHsInacc.Focus();
					return false;
				}
			}
			// The levelling group value is checked under the altimetric flag with the 0 to 9999
			// range.
			if (isAltCalculated) {
				if (txtStdDevGroupLevelling.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevGroupLevelling.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtStdDevGroupLevelling.Focus();
					return false;
				}
				number = 0;
				if (Double.TryParse(txtStdDevGroupLevelling.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevGroupLevelling.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtStdDevGroupLevelling.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevGroupLevelling.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtStdDevGroupLevelling.Focus();
						return false;
					}
				} else {	// error: not a number
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevGroupLevelling.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtStdDevGroupLevelling.Focus();
					return false;
				}
			}
			// The altimetric GNSS standard deviation completes the fields that depend only on
			// isAltCalculated.
			if (isAltCalculated) {
				if (txtStdDevGnssAlt.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevGnssAlt.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtStdDevGnssAlt.Focus();
					return false;
				}
				number = 0;
				if (Double.TryParse(txtStdDevGnssAlt.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevGnssAlt.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtStdDevGnssAlt.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevGnssAlt.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtStdDevGnssAlt.Focus();
						return false;
					}
				} else {	// error: not a number
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevGnssAlt.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtStdDevGnssAlt.Focus();
					return false;
				}
			}
			// This block is not placed under isAltCalculated. It depends only on the altimetric
			// type being FixedPointsAsObs, and then requires the coordinate standard deviation
			// from 0 to 9999.
			if (cboAdjTypeAlt.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.FixedPointsAsObs) {
				if (txtStdDevCoordAlt.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevCoordAlt.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtStdDevCoordAlt.Focus();
					return false;
				}
				number = 0;
				if (Double.TryParse(txtStdDevCoordAlt.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevCoordAlt.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtStdDevCoordAlt.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevCoordAlt.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtStdDevCoordAlt.Focus();
						return false;
					}
				} else {	// error: not a number
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpStdDevAlt.Text + " - " + lblStdDevCoordAlt.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtStdDevCoordAlt.Focus();
					return false;
				}
			}
			if (isAltCalculated) {
				// With altimetry computed, a reciprocal-handling choice is required. The factor is
				// checked only while its box is enabled, and must lie from 1 to 9999. For example,
				// 0.5 gets the "at least 1" message and 1 passes.
				if (cboReciprocalHandling.SelectedIndex == -1) {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblReciprocalHandling.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					cboReciprocalHandling.Focus();
					return false;
				}
				if (txtReciprocalFactor.Enabled && txtReciprocalFactor.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblReciprocalFactor.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtReciprocalFactor.Focus();
					return false;
				}
				if (txtReciprocalFactor.Enabled) {
					number = 0;
					if (Double.TryParse(txtReciprocalFactor.Text, out number)) {
						if (number < 1) {
							MessageBox.Show(
									this,
									MainForm.LangResx.GetString("para_msgInputNumericalGeXError", MainForm.LangCulture).Replace("{NAME}", lblReciprocalFactor.Text.TrimEnd(':')).Replace("{MIN}", "1").Replace("\\n", "\n"),
									MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning
							);
							tabParameters.SelectedTab = tabStochastic;
							tabStoch.SelectedTab = tabStochAlt;
							txtReciprocalFactor.Focus();
							return false;
						} else if (number > 9999) {
							MessageBox.Show(
									this,
									MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", lblReciprocalFactor.Text.TrimEnd(':')).Replace("\\n", "\n"),
									MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning
							);
							tabParameters.SelectedTab = tabStochastic;
							tabStoch.SelectedTab = tabStochAlt;
							txtReciprocalFactor.Focus();
							return false;
						}
					} else {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGeXError", MainForm.LangCulture).Replace("{NAME}", lblReciprocalFactor.Text.TrimEnd(':')).Replace("{MIN}", "1").Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtReciprocalFactor.Focus();
						return false;
					}
				}
				// The refraction coefficient and its standard deviation are both required under
				// the altimetric flag. Each is numeric and from 0 to 9999.
				if (txtRefracCoeff.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpRefraction.Text + " - " + lblRefracCoeff.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtRefracCoeff.Focus();
					return false;
				}
				number = 0;
				if (Double.TryParse(txtRefracCoeff.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpRefraction.Text + " - " + lblRefracCoeff.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtRefracCoeff.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpRefraction.Text + " - " + lblRefracCoeff.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtRefracCoeff.Focus();
						return false;
					}
				} else {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpRefraction.Text + " - " + lblRefracCoeff.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtRefracCoeff.Focus();
					return false;
				}
				if (txtRefracStdDev.Text.Trim() == "") {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpRefraction.Text + " - " + lblRefracStdDev.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtRefracStdDev.Focus();
					return false;
				}
				number = 0;
				if (Double.TryParse(txtRefracStdDev.Text, out number)) {
					if (number < 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpRefraction.Text + " - " + lblRefracStdDev.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtRefracStdDev.Focus();
						return false;
					} else if (number > 9999) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "9999").Replace("{NAME}", grpRefraction.Text + " - " + lblRefracStdDev.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabStochastic;
						tabStoch.SelectedTab = tabStochAlt;
						txtRefracStdDev.Focus();
						return false;
					}
				} else { 	// error: not a number
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpRefraction.Text + " - " + lblRefracStdDev.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochAlt;
					txtRefracStdDev.Focus();
					return false;
				}
			}

			#endregion Stochastic

			#region Reliability

			// Reliability errors switch tabParameters to tabReliability. A confidence level is
			// always required, whatever adjustment types are chosen.
			if (cboRelConfidence.SelectedIndex == -1) {
				MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblRelConfidence.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
				);
				tabParameters.SelectedTab = tabReliability;
				cboRelConfidence.Focus();
				return false;
			}
			// When chkRelAv93 is checked, both the tolerance and the category combos of the
			// cadastral group must have a selection.
			if (chkRelAv93.Checked) { // cadastral
				if (cboRelTol.SelectedIndex == -1) {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpRelCadastral.Text + " - " + lblRelTol.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabReliability;
					cboRelTol.Focus();
					return false;
				}
				if (cboRelCat.SelectedIndex == -1) {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpRelCadastral.Text + " - " + lblRelCat.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabReliability;
					cboRelCat.Focus();
					return false;
				}
			}
			// A calculation method is always required. Index 0 needs no further reliability
			// inputs; any higher index brings in the checks below.
			if (cboRelCalcMethod.SelectedIndex == -1) {
				MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpRelInt.Text + " - " + lblRelCalcMethod.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
				);
				tabParameters.SelectedTab = tabReliability;
				cboRelCalcMethod.Focus();
				return false;
			}
			if (cboRelCalcMethod.SelectedIndex > 0) {
				// For a computed planimetry, the Wi value must be numeric and strictly positive.
				// The second-order error must lie above 0 and up to 100. For example, 100 passes
				// and 100.1 fails.
				if (isPlaCalculated) {
					if (txtRelWiPla.Text.Trim() == "") {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpRelInt.Text + " - " + lblRelWi.Text.TrimEnd(':') + " (" + lblRelPla.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						txtRelWiPla.Focus();
						return false;
					}
					Double relWiPla = 0;
					if (Double.TryParse(txtRelWiPla.Text, out relWiPla)) {
						if (relWiPla <= 0) {
							MessageBox.Show(
									this,
									MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpRelInt.Text + " - " + lblRelWi.Text.TrimEnd(':') + " (" + lblRelPla.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
									MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning
							);
							tabParameters.SelectedTab = tabReliability;
							txtRelWiPla.Focus();
							return false;
						}
					} else {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpRelInt.Text + " - " + lblRelWi.Text.TrimEnd(':') + " (" + lblRelPla.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						txtRelWiPla.Focus();
						return false;
					}
					if (txtRelErr2ndPla.Text.Trim() == "") {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpRelInt.Text + " - " + lblRelErr2nd.Text.TrimEnd(':') + " (" + lblRelPla.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						txtRelErr2ndPla.Focus();
						return false;
					}
					Double relErr2ndPla = 0;
					if (Double.TryParse(txtRelErr2ndPla.Text, out relErr2ndPla)) {
						if (relErr2ndPla <= 0) {
							MessageBox.Show(
									this,
									MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpRelInt.Text + " - " + lblRelErr2nd.Text.TrimEnd(':') + " (" + lblRelPla.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
									MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning
							);
							tabParameters.SelectedTab = tabReliability;
							txtRelErr2ndPla.Focus();
							return false;
						} else if (relErr2ndPla > 100) {
							MessageBox.Show(
									this,
									MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "100").Replace("{NAME}", grpRelInt.Text + " - " + lblRelErr2nd.Text.TrimEnd(':') + " (" + lblRelPla.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
									MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning
							);
							tabParameters.SelectedTab = tabReliability;
							txtRelErr2ndPla.Focus();
							return false;
						}
					} else {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpRelInt.Text + " - " + lblRelErr2nd.Text.TrimEnd(':') + " (" + lblRelPla.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						txtRelErr2ndPla.Focus();
						return false;
					}
				}
				// The altimetric Wi and second-order error follow the same rules as the
				// planimetric ones.
				if (isAltCalculated) {
					if (txtRelWiAlt.Text.Trim() == "") {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpRelInt.Text + " - " + lblRelWi.Text.TrimEnd(':') + " (" + lblRelAlt.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						txtRelWiAlt.Focus();
						return false;
					}
					Double relWiAlt = 0;
					if (Double.TryParse(txtRelWiAlt.Text, out relWiAlt)) {
						if (relWiAlt <= 0) {
							MessageBox.Show(
									this,
									MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpRelInt.Text + " - " + lblRelWi.Text.TrimEnd(':') + " (" + lblRelAlt.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
									MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning
							);
							tabParameters.SelectedTab = tabReliability;
							txtRelWiAlt.Focus();
							return false;
						}
					} else {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpRelInt.Text + " - " + lblRelWi.Text.TrimEnd(':') + " (" + lblRelAlt.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						txtRelWiAlt.Focus();
						return false;
					}
					if (txtRelErr2ndAlt.Text.Trim() == "") {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpRelInt.Text + " - " + lblRelErr2nd.Text.TrimEnd(':') + " (" + lblRelAlt.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						txtRelErr2ndAlt.Focus();
						return false;
					}
					Double relErr2ndAlt = 0;
					if (Double.TryParse(txtRelErr2ndAlt.Text, out relErr2ndAlt)) {
						if (relErr2ndAlt <= 0) {
							MessageBox.Show(
									this,
									MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpRelInt.Text + " - " + lblRelErr2nd.Text.TrimEnd(':') + " (" + lblRelAlt.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
									MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning
							);
							tabParameters.SelectedTab = tabReliability;
							txtRelErr2ndAlt.Focus();
							return false;
						} else if (relErr2ndAlt > 100) {
							MessageBox.Show(
									this,
									MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "100").Replace("{NAME}", grpRelInt.Text + " - " + lblRelErr2nd.Text.TrimEnd(':') + " (" + lblRelAlt.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
									MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning
							);
							tabParameters.SelectedTab = tabReliability;
							txtRelErr2ndAlt.Focus();
							return false;
						}
					} else {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpRelInt.Text + " - " + lblRelErr2nd.Text.TrimEnd(':') + " (" + lblRelAlt.Text.TrimEnd(':') + ")").Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						txtRelErr2ndAlt.Focus();
						return false;
					}
				}
				// The chi-squared input counts as missing only when both its planimetric and
				// altimetric boxes are blank. Focus goes to the planimetric box when the
				// altimetric one is read-only, and to the altimetric box otherwise.
				if (txtRelChi2Pla.Text.Trim() == "" && txtRelChi2Alt.Text.Trim() == "") {
					MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpRelInt.Text + " - " + lblRelChi2.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabReliability;
					if (txtRelChi2Alt.ReadOnly) {
						txtRelChi2Pla.Focus();
					} else {
						txtRelChi2Alt.Focus();
					}
					return false;
				}
				// The value tested is the text of txtRelChi2Alt, which must lie above 0 and up to
				// 100. Focus follows the same read-only rule as the missing-value case.
				Double relChi2 = 0;
				if (Double.TryParse(txtRelChi2Alt.Text, out relChi2)) {
					if (relChi2 <= 0) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpRelInt.Text + " - " + lblRelChi2.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						if (txtRelChi2Alt.ReadOnly) {
							txtRelChi2Pla.Focus();
						} else {
							txtRelChi2Alt.Focus();
						}
						return false;
					} else if (relChi2 > 100) {
						MessageBox.Show(
								this,
								MainForm.LangResx.GetString("para_msgInputNumericalLeXError", MainForm.LangCulture).Replace("MAX}", "100").Replace("{NAME}", grpRelInt.Text + " - " + lblRelChi2.Text.TrimEnd(':')).Replace("\\n", "\n"),
								MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						if (txtRelChi2Alt.ReadOnly) {
							txtRelChi2Pla.Focus();
						} else {
							txtRelChi2Alt.Focus();
						}
						return false;
					}
				} else {
					MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputNumericalGe0Error", MainForm.LangCulture).Replace("{NAME}", grpRelInt.Text + " - " + lblRelChi2.Text.TrimEnd(':')).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
					);
					tabParameters.SelectedTab = tabReliability;
					if (txtRelChi2Alt.ReadOnly) {
						txtRelChi2Pla.Focus();
					} else {
						txtRelChi2Alt.Focus();
					}
					return false;
				}
			}
			// Relativ error ellipses
			if (isPlaCalculated) {
				// check point numbers are defined
				String[] sPoints = GetPointNames(false, true, true, false);
				// GetPointNames(false, true, true, false) gives the list that every pair name must
				// belong to. In each row of gridRelEll, both names must be filled, both must be in
				// that list, and they must differ. Rows are checked in order, and the first bad
				// cell gets the selection.
				for (Int32 rowEllPla = 1; rowEllPla < gridRelEll.RowsCount; rowEllPla++) {
					String nomP1 = "";
					String nomP2 = "";
					if (gridRelEll[rowEllPla, 1].Value != null) { // if name is not null
						nomP1 = gridRelEll[rowEllPla, 1].Value.ToString();
					}
					if (gridRelEll[rowEllPla, 2].Value != null) { // if name is not null
						nomP2 = gridRelEll[rowEllPla, 2].Value.ToString();
					}
					if (nomP1 == "") {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblRelativeEllipses.Text.TrimEnd(':') + " - " + MainForm.LangResx.GetString("para_colRelEll1", MainForm.LangCulture)).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityPla;
						gridRelEll.Focus();
						((GridVirtual)gridRelEll).Selection.Focus(new Position(rowEllPla, 1), true);
						return false;
					}
					// The second name is checked in column 2, and the selection goes to that
					// column when it fails.
					if (nomP2 == "") {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblRelativeEllipses.Text.TrimEnd(':') + " - " + MainForm.LangResx.GetString("para_colRelEll2", MainForm.LangCulture)).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityPla;
						gridRelEll.Focus();
						((GridVirtual)gridRelEll).Selection.Focus(new Position(rowEllPla, 2), true);
						return false;
					}
					// The unknown-point message fills {NUMBER} with the trimmed name and {POINT}
					// with the column number. It also names the Datum tab, where points are
					// defined.
					if (!sPoints.Contains(nomP1)) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputRelativeEllRectError", MainForm.LangCulture)
							.Replace("{NUMBER}", nomP1.Trim())
							.Replace("{OBJECT}", lblRelativeEllipses.Text.TrimEnd(':'))
							.Replace("{POINT}", "1")
							.Replace("{TAB}", tabDatum.Text),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityPla;
						gridRelEll.Focus();
						((GridVirtual)gridRelEll).Selection.Focus(new Position(rowEllPla, 1), true);
						return false;
					}
					if (!sPoints.Contains(nomP2)) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputRelativeEllRectError", MainForm.LangCulture)
							.Replace("{NUMBER}", nomP2.Trim())
							.Replace("{OBJECT}", lblRelativeEllipses.Text.TrimEnd(':'))
							.Replace("{POINT}", "2")
							.Replace("{TAB}", tabDatum.Text),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityPla;
						gridRelEll.Focus();
						((GridVirtual)gridRelEll).Selection.Focus(new Position(rowEllPla, 2), true);
						return false;
					}
					// CompareTo returning 0 means the two names are equal under the culture's
					// comparison. A pair made of one point twice is refused.
					if (nomP1.CompareTo(nomP2) == 0) {
						MessageBox.Show(
							this,
							lblRelativeEllipses.Text.TrimEnd(':') + ": " + MainForm.LangResx.GetString("addr_msgInputPointsIdentical", MainForm.LangCulture),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityPla;
						gridRelEll.Focus();
						((GridVirtual)gridRelEll).Selection.Focus(new Position(rowEllPla, 1), true);
						return false;
					}
				}

				// The same four rules apply to the rows of gridRelErrAlt. This loop sits inside
				// the planimetric block, so it runs only when isPlaCalculated is true. Failures
				// switch the inner tab to the altimetric page.
				for (Int32 rowRectAlt = 1; rowRectAlt < gridRelErrAlt.RowsCount; rowRectAlt++) {
					String nomP1 = "";
					String nomP2 = "";
					if (gridRelErrAlt[rowRectAlt, 1].Value != null) { // if name is not null
						nomP1 = gridRelErrAlt[rowRectAlt, 1].Value.ToString();
					}
					if (gridRelErrAlt[rowRectAlt, 2].Value != null) { // if name is not null
						nomP2 = gridRelErrAlt[rowRectAlt, 2].Value.ToString();
					}
					if (nomP1 == "") {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblRelativeErrorsAlt.Text.TrimEnd(':') + " - " + MainForm.LangResx.GetString("para_colRelEll1", MainForm.LangCulture)).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityAlt;
						gridRelErrAlt.Focus();
						((GridVirtual)gridRelErrAlt).Selection.Focus(new Position(rowRectAlt, 1), true);
						return false;
					}
					if (nomP2 == "") {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblRelativeErrorsAlt.Text.TrimEnd(':') + " - " + MainForm.LangResx.GetString("para_colRelEll2", MainForm.LangCulture)).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityAlt;
						gridRelErrAlt.Focus();
						((GridVirtual)gridRelErrAlt).Selection.Focus(new Position(rowRectAlt, 2), true);
						return false;
					}
					if (!sPoints.Contains(nomP1)) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputRelativeEllRectError", MainForm.LangCulture)
							.Replace("{NUMBER}", nomP1.Trim())
							.Replace("{OBJECT}", lblRelativeErrorsAlt.Text.TrimEnd(':'))
							.Replace("{POINT}", "1")
							.Replace("{TAB}", tabDatum.Text),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityAlt;
						gridRelErrAlt.Focus();
						((GridVirtual)gridRelErrAlt).Selection.Focus(new Position(rowRectAlt, 1), true);
						return false;
					}
					if (!sPoints.Contains(nomP2)) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputRelativeEllRectError", MainForm.LangCulture)
							.Replace("{NUMBER}", nomP2.Trim())
							.Replace("{OBJECT}", lblRelativeErrorsAlt.Text.TrimEnd(':'))
							.Replace("{POINT}", "2")
							.Replace("{TAB}", tabDatum.Text),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityAlt;
						gridRelErrAlt.Focus();
						((GridVirtual)gridRelErrAlt).Selection.Focus(new Position(rowRectAlt, 2), true);
						return false;
					}
					if (nomP1.CompareTo(nomP2) == 0) {
						MessageBox.Show(
							this,
							lblRelativeErrorsAlt.Text.TrimEnd(':') + ": " + MainForm.LangResx.GetString("addr_msgInputPointsIdentical", MainForm.LangCulture),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityAlt;
						gridRelErrAlt.Focus();
						((GridVirtual)gridRelErrAlt).Selection.Focus(new Position(rowRectAlt, 1), true);
						return false;
					}
				}

				// gridRelRect rows follow the same rules. In the unknown-point message, {NUMBER}
				// receives the column number 1 or 2 rather than the name.
				for (Int32 rowRectPla = 1; rowRectPla < gridRelRect.RowsCount; rowRectPla++) {
					String nomP1 = "";
					String nomP2 = "";
					if (gridRelRect[rowRectPla, 1].Value != null) { // if name is not null
						nomP1 = gridRelRect[rowRectPla, 1].Value.ToString();
					}
					if (gridRelRect[rowRectPla, 2].Value != null) { // if name is not null
						nomP2 = gridRelRect[rowRectPla, 2].Value.ToString();
					}
					if (nomP1 == "") {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblRelativeRectangles.Text.TrimEnd(':') + " - " + MainForm.LangResx.GetString("para_colRelRect1", MainForm.LangCulture)).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityPla;
						gridRelRect.Focus();
						((GridVirtual)gridRelRect).Selection.Focus(new Position(rowRectPla, 1), true);
						return false;
					}
					if (nomP2 == "") {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblRelativeRectangles.Text.TrimEnd(':') + " - " + MainForm.LangResx.GetString("para_colRelRect2", MainForm.LangCulture)).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityPla;
						gridRelRect.Focus();
						((GridVirtual)gridRelRect).Selection.Focus(new Position(rowRectPla, 2), true);
						return false;
					}
					if (!sPoints.Contains(nomP1)) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputRelativeEllRectError", MainForm.LangCulture)
							.Replace("{NUMBER}", "1")
							.Replace("{OBJECT}", lblRelativeRectangles.Text.TrimEnd(':'))
							.Replace("{TAB}", tabDatum.Text),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityPla;
						gridRelRect.Focus();
						((GridVirtual)gridRelRect).Selection.Focus(new Position(rowRectPla, 1), true);
						return false;
					}
					if (!sPoints.Contains(nomP2)) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputRelativeEllRectError", MainForm.LangCulture)
							.Replace("{NUMBER}", "2")
							.Replace("{OBJECT}", lblRelativeRectangles.Text.TrimEnd(':'))
							.Replace("{TAB}", tabDatum.Text),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityPla;
						gridRelRect.Focus();
						((GridVirtual)gridRelRect).Selection.Focus(new Position(rowRectPla, 2), true);
						return false;
					}
					if (nomP1.CompareTo(nomP2) == 0) {
						MessageBox.Show(
							this,
							lblRelativeRectangles.Text.TrimEnd(':') + ": " + MainForm.LangResx.GetString("addr_msgInputPointsIdentical", MainForm.LangCulture),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityPla;
						gridRelRect.Focus();
						((GridVirtual)gridRelRect).Selection.Focus(new Position(rowRectPla, 1), true);
						return false;
					}
				}

				// gridRelReliabilityAlt rows are checked the same way as the rectangles, and
				// failures show the altimetric page of tabRelativeErrReliability.
				for (Int32 rowRelRectAlt = 1; rowRelRectAlt < gridRelReliabilityAlt.RowsCount; rowRelRectAlt++) {
					String nomP1 = "";
					String nomP2 = "";
					if (gridRelReliabilityAlt[rowRelRectAlt, 1].Value != null) { // if name is not null
						nomP1 = gridRelReliabilityAlt[rowRelRectAlt, 1].Value.ToString();
					}
					if (gridRelReliabilityAlt[rowRelRectAlt, 2].Value != null) { // if name is not null
						nomP2 = gridRelReliabilityAlt[rowRelRectAlt, 2].Value.ToString();
					}
					if (nomP1 == "") {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblRelativeReliabilitiesAlt.Text.TrimEnd(':') + " - " + MainForm.LangResx.GetString("para_colRelRect1", MainForm.LangCulture)).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityAlt;
						gridRelReliabilityAlt.Focus();
						((GridVirtual)gridRelReliabilityAlt).Selection.Focus(new Position(rowRelRectAlt, 1), true);
						return false;
					}
					if (nomP2 == "") {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblRelativeReliabilitiesAlt.Text.TrimEnd(':') + " - " + MainForm.LangResx.GetString("para_colRelRect2", MainForm.LangCulture)).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityAlt;
						gridRelReliabilityAlt.Focus();
						((GridVirtual)gridRelReliabilityAlt).Selection.Focus(new Position(rowRelRectAlt, 2), true);
						return false;
					}
					if (!sPoints.Contains(nomP1)) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputRelativeEllRectError", MainForm.LangCulture)
							.Replace("{NUMBER}", "1")
							.Replace("{OBJECT}", lblRelativeReliabilitiesAlt.Text.TrimEnd(':'))
							.Replace("{TAB}", tabDatum.Text),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityAlt;
						gridRelReliabilityAlt.Focus();
						((GridVirtual)gridRelReliabilityAlt).Selection.Focus(new Position(rowRelRectAlt, 1), true);
						return false;
					}
					if (!sPoints.Contains(nomP2)) {
						MessageBox.Show(
							this,
							MainForm.LangResx.GetString("para_msgInputRelativeEllRectError", MainForm.LangCulture)
							.Replace("{NUMBER}", "2")
							.Replace("{OBJECT}", lblRelativeReliabilitiesAlt.Text.TrimEnd(':'))
							.Replace("{TAB}", tabDatum.Text),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityAlt;
						gridRelReliabilityAlt.Focus();
						((GridVirtual)gridRelReliabilityAlt).Selection.Focus(new Position(rowRelRectAlt, 2), true);
						return false;
					}
					if (nomP1.CompareTo(nomP2) == 0) {
						MessageBox.Show(
							this,
							lblRelativeReliabilitiesAlt.Text.TrimEnd(':') + ": " + MainForm.LangResx.GetString("addr_msgInputPointsIdentical", MainForm.LangCulture),
							MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning
						);
						tabParameters.SelectedTab = tabReliability;
						tabRelativeErrReliability.SelectedTab = tabRelativeErrReliabilityAlt;
						gridRelReliabilityAlt.Focus();
						((GridVirtual)gridRelReliabilityAlt).Selection.Focus(new Position(rowRelRectAlt, 1), true);
						return false;
					}
				}
			}

			#endregion Reliability

			#region Output

			// An output language must be selected.
			if (cboOutLang.SelectedIndex == -1) {
				MessageBox.Show(
						this,
						MainForm.LangResx.GetString("para_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblOutLang.Text.TrimEnd(':')).Replace("\\n", "\n"),
						MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
				);
				tabParameters.SelectedTab = tabOutput;
				cboOutLang.Focus();
				return false;
			}

			#endregion Output

			#region Groups

			// The groups section collects the group and correction names used by the loaded
			// measures that have no defined row in the group grids. It builds one text block with
			// a line per category. Undefined groups only lead to a question, never to a hard
			// error.
			String txtGroups = "";
			List<String> groupAziNotFound = new List<string>();
			if (_measuresUsedAziGroups != null && gridGroupsAzi.RowsCount > 0) {
				List<String> groupAzisRead = new List<string>();
				for (int i = 1; i < gridGroupsAzi.RowsCount; i++) {
					String groupName = string.Empty;
					// An azimuth group row counts as defined only when both its name in column 1
					// and column 2 are non-null. Grid names are trimmed, but the measure names are
					// compared as they are.
					if (gridGroupsAzi[i, 1].Value != null && gridGroupsAzi[i, 2].Value != null) {
						groupName = gridGroupsAzi[i, 1].Value.ToString().Trim();
						groupAzisRead.Add(groupName);
					}
				}
				for (int i = 0; i < _measuresUsedAziGroups.Count; i++) {
					if (!groupAzisRead.Contains(_measuresUsedAziGroups[i])) {
						groupAziNotFound.Add(_measuresUsedAziGroups[i]);
					}
				}
				if (groupAziNotFound.Count > 0) {
					txtGroups += "- " + MainForm.LangResx.GetString("para_tabGroupAzi", MainForm.LangCulture) + ": ";
					// Names are joined with ", " after each entry except the last, which is
					// followed by a newline. For example, G1 and G2 give "G1, G2\n". The Count > 0
					// test above keeps the last-index access in range.
					for (int i = 0; i < groupAziNotFound.Count - 1; i++) {
						txtGroups += groupAziNotFound[i].ToString() + ", ";
					}
					txtGroups += groupAziNotFound[groupAziNotFound.Count - 1].ToString() + "\n";
				}
			}

			List<String> groupDirNotFound = new List<string>();
			// Direction groups follow the azimuth rules on gridGroupsDir and add their own line to
			// the text block.
			if (_measuresUsedDirGroups != null && gridGroupsDir.RowsCount > 0) {
				List<String> groupDirsRead = new List<string>();
				for (int i = 1; i < gridGroupsDir.RowsCount; i++) {
					String groupName = string.Empty;
					if (gridGroupsDir[i, 1].Value != null && gridGroupsDir[i, 2].Value != null) {
						groupName = gridGroupsDir[i, 1].Value.ToString().Trim();
						groupDirsRead.Add(groupName);
					}
				}
				for (int i = 0; i < _measuresUsedDirGroups.Count; i++) {
					if (!groupDirsRead.Contains(_measuresUsedDirGroups[i])) {
						groupDirNotFound.Add(_measuresUsedDirGroups[i]);
					}
				}
				if (groupDirNotFound.Count > 0) {
					txtGroups += "- " + MainForm.LangResx.GetString("para_tabGroupDir", MainForm.LangCulture) + ": ";
					for (int i = 0; i < groupDirNotFound.Count - 1; i++) {
						txtGroups += groupDirNotFound[i].ToString() + ", ";
					}
					txtGroups += groupDirNotFound[groupDirNotFound.Count - 1].ToString() + "\n";
				}
			}

			List<String> groupDistNotFound = new List<string>();
			List<String> CorrAddNotFound = new List<string>();
			List<String> CorrScaleNotFound = new List<string>();
			List<String> corrAdds = new List<string>();
			List<String> corrScales = new List<string>();
			if (_measuresUsedDistGroups != null && gridGroupsDist.RowsCount > 0) {
				List<String> groupDistsRead = new List<string>();
				for (int i = 1; i < gridGroupsDist.RowsCount; i++) {
					String groupName = string.Empty;
					// A distance group row counts as defined when it has a name and at least one
					// of columns 5, 6 or 7. Only such rows add their column 3 and column 4 values
					// to the lists of additive and scale correction names checked below.
					if (gridGroupsDist[i, 1].Value != null) {
						if (gridGroupsDist[i, 5].Value != null || gridGroupsDist[i, 6].Value != null || gridGroupsDist[i, 7].Value != null) {
							groupName = gridGroupsDist[i, 1].Value.ToString().Trim();
							groupDistsRead.Add(groupName);
							if (gridGroupsDist[i, 3].Value != null) {
								corrAdds.Add(gridGroupsDist[i, 3].Value.ToString());
							}
							if (gridGroupsDist[i, 4].Value != null) {
								corrScales.Add(gridGroupsDist[i, 4].Value.ToString());
							}
						}
					}
				}
				for (int i = 0; i < _measuresUsedDistGroups.Count; i++) {
					if (!groupDistsRead.Contains(_measuresUsedDistGroups[i])) {
						groupDistNotFound.Add(_measuresUsedDistGroups[i]);
					}
				}
				if (groupDistNotFound.Count > 0) {
					txtGroups += "- " + MainForm.LangResx.GetString("para_tabGroupDist", MainForm.LangCulture) + ": ";
					for (int i = 0; i < groupDistNotFound.Count - 1; i++) {
						txtGroups += groupDistNotFound[i].ToString() + ", ";
					}
					txtGroups += groupDistNotFound[groupDistNotFound.Count - 1].ToString() + "\n";
				}
			}
			// The additive corrections named by defined distance groups must each appear, trimmed,
			// in column 1 of gridCorrAdd. A name listed twice by different groups can appear twice
			// in the message.
			if (corrAdds.Count > 0) {
				List<String> corrAddsRead = new List<string>();
				for (int i = 1; i < gridCorrAdd.RowsCount; i++) {
					String groupName = string.Empty;
					if (gridCorrAdd[i, 1].Value != null) {
						groupName = gridCorrAdd[i, 1].Value.ToString().Trim();
						corrAddsRead.Add(groupName);
					}
				}
				for (int i = 0; i < corrAdds.Count; i++) {
					if (!corrAddsRead.Contains(corrAdds[i])) {
						CorrAddNotFound.Add(corrAdds[i]);
					}
				}
				if (CorrAddNotFound.Count > 0) {
					txtGroups += "- " + MainForm.LangResx.GetString("para_lblCorrAdd", MainForm.LangCulture) + " ";
					for (int i = 0; i < CorrAddNotFound.Count - 1; i++) {
						txtGroups += CorrAddNotFound[i].ToString() + ", ";
					}
					txtGroups += CorrAddNotFound[CorrAddNotFound.Count - 1].ToString() + "\n";
				}
			}
			// Scale corrections are matched against column 1 of gridCorrScale in the same way.
			if (corrScales.Count > 0) {
				List<String> corrScalesRead = new List<string>();
				for (int i = 1; i < gridCorrScale.RowsCount; i++) {
					String groupName = string.Empty;
					if (gridCorrScale[i, 1].Value != null) {
						groupName = gridCorrScale[i, 1].Value.ToString().Trim();
						corrScalesRead.Add(groupName);
					}
				}
				for (int i = 0; i < corrScales.Count; i++) {
					if (!corrScalesRead.Contains(corrScales[i])) {
						CorrScaleNotFound.Add(corrScales[i]);
					}
				}
				if (CorrScaleNotFound.Count > 0) {
					txtGroups += "- " + MainForm.LangResx.GetString("para_lblCorrScale", MainForm.LangCulture) + " ";
					for (int i = 0; i < CorrScaleNotFound.Count - 1; i++) {
						txtGroups += CorrScaleNotFound[i].ToString() + ", ";
					}
					txtGroups += CorrScaleNotFound[CorrScaleNotFound.Count - 1].ToString() + "\n";
				}
			}
			// Yes accepts the undefined groups and validation goes on. No, the default button,
			// opens the tab and grid of the first category with a missing entry, checked in the
			// order azimuth, direction, distance, additive, scale, and returns false.
			if (txtGroups != "") {
				if (MessageBox.Show(
					MainForm.LangResx.GetString("para_msgInputGroupsUndefined", MainForm.LangCulture).Replace("{GROUPS}", txtGroups).Replace("\\n", "\n"),
					MainForm.LangResx.GetString("para_grpGroups", MainForm.LangCulture),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Asterisk,
					MessageBoxDefaultButton.Button2
				) == DialogResult.No) {
					// The groups tab control is reached here through the planimetric stochastic
					// page, so that page is selected before tabGroups picks its inner page.
					tabParameters.SelectedTab = tabStochastic;
					tabStoch.SelectedTab = tabStochPla;
					if (groupAziNotFound.Count > 0) {
						tabGroups.SelectedTab = tabGroupsDirAzi;
						gridGroupsAzi.Focus();
					} else if (groupDirNotFound.Count > 0) {
						tabGroups.SelectedTab = tabGroupsDirAzi;
						gridGroupsDir.Focus();
					} else if (groupDistNotFound.Count > 0) {
						tabGroups.SelectedTab = tabGroupsDist;
						gridGroupsDist.Focus();
					} else if (CorrAddNotFound.Count > 0) {
						tabGroups.SelectedTab = tabGroupsDist;
						gridCorrAdd.Focus();
					} else if (CorrScaleNotFound.Count > 0) {
						tabGroups.SelectedTab = tabGroupsDist;
						gridCorrScale.Focus();
					}
					return false;
				}
			}

			#endregion Groups

			#region Gnss Sessions

			// Check that all the sessions are defined
			if (_measuresUsedGnssSessionNames!=null) {
				// Session names are read from column 1 of gridGnss without trimming. Each session
				// used by the measures must match one of them exactly. Null cells are skipped; the
				// earlier check has already refused them when the grid has rows.
				List<String> sessionsRead = new List<string>();
				for (int i = 1; i < gridGnss.RowsCount; i++) {
					if (gridGnss[i, 1].Value != null) {
						sessionsRead.Add(gridGnss[i, 1].Value.ToString());
					}
				}
				List<String> sessionsNotFound = new List<string>();
				for (int i = 0; i < _measuresUsedGnssSessionNames.Count; i++) {
					if (!sessionsRead.Contains(_measuresUsedGnssSessionNames[i])) {
						sessionsNotFound.Add(_measuresUsedGnssSessionNames[i]);
					}
				}
				if (sessionsNotFound.Count > 0) {
					string txtSessions = "";
					for (int i = 0; i < sessionsNotFound.Count - 1; i++) {
						txtSessions += sessionsNotFound[i].ToString() + ", ";
					}
					txtSessions += sessionsNotFound[sessionsNotFound.Count - 1].ToString() + "\n";
					// Missing sessions are listed in the question. No, the default button, returns
					// to the functional tab with the GNSS grid focused; Yes continues.
					if (MessageBox.Show(
							MainForm.LangResx.GetString("para_msgInputGnssSessionsUndefined", MainForm.LangCulture).Replace("{SESSIONS}", txtSessions).Replace("\\n", "\n"),
							MainForm.LangResx.GetString("para_grpGnss", MainForm.LangCulture),
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Asterisk,
							MessageBoxDefaultButton.Button2
					) == DialogResult.No) {
						tabParameters.SelectedTab = tabFunctional;
						gridGnss.Focus();
						return false;
					}
				}
			}
			#endregion Gnss Sessions

			// True is reached only when every check has passed or every question has been
			// accepted. Changes made along the way stay in place: a cleaned dataset name, a
			// cleared robust option, a wrapped azimuth and a written free definition.
			return true;
		}
	}
}
