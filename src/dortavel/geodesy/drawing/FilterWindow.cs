/*
 * Edits the display filter of one drawing layer and writes it back with Layer.SetFilter. The
 * filter holds coordinate bounds and, for vector, line, ellipse and rectangle layers, bounds on
 * differences or length. SetSettingsToGui fills the text boxes from a DrawFilter, CheckFormInputs
 * validates them, and GetSettingsFromGui turns them into a new DrawFilter. GetSettingsFromGui
 * parses without checking, so it runs only after CheckFormInputs has returned true. The
 * _unsavedChanges flag is set by every text box's TextChanged handler and cleared after loading or
 * storing; it decides when to prompt, store or redraw. The layer combo box switches between the
 * layers of the same view.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;

namespace dortavel.geodesy.drawing
{
	/// <summary>
	/// Works either as a dialog with OK and Cancel, or with embeddedStyle as a borderless form with
	/// neither button, whose host stores edits through ApplyCurrentSettings.
	/// </summary>
	public class FilterWindow : System.Windows.Forms.Form
	{

		// ################
		// ### Variablen
		// ################

		private Drawing2D _parent;
		/// <summary>
		/// Only its label is used, as the suffix of every combo box entry; a null value also stops
		/// a layer switch from reloading the fields.
		/// </summary>
		private View _view;
		/// <summary>
		/// Layer whose filter is currently shown and stored to; replaced each time another combo
		/// box entry is chosen.
		/// </summary>
		private Layer _layer;

		/// <summary>
		/// Set by any text box edit, including text set by code, so SetSettingsToGui clears it
		/// again after filling the boxes.
		/// </summary>
		private bool _unsavedChanges;

		/// <summary>
		/// Maps each combo box label to its layer's name, so a selection can be resolved through
		/// _parent.GetLayer; replaced by a fresh table in the constructor.
		/// </summary>
		private System.Collections.Hashtable _layers = new System.Collections.Hashtable();

		/// <summary>
		/// Title, length label and E column position of the vector group before an ellipse or
		/// rectangle layer relabels it, so they can be shown again for vector and line layers.
		/// </summary>
		private string _vecGroupText;
		/// <summary>
		/// Remain null until the first ellipse or rectangle layer is shown, which is how
		/// SetSettingsToGui knows whether there is anything to restore.
		/// </summary>
		private string _vecLengthText;
		private int _vecELeft;


		// ################
		// ### Properties (public)
		// ################

		internal Layer CurrentLayer
		{
			// Follows the combo box, so after a layer switch it returns the newly chosen layer
			// rather than the one passed to the constructor.
			get { return _layer; }
		}

		// ################
		// ### Konstruktor / Destruktor
		// ################

		public FilterWindow(Drawing2D parent, ref View view, ref Layer layer, bool embeddedStyle)
		{

			// Designer
			InitializeComponent();

			// allg. Variablen
			_parent = parent;
			_view = view;
			_layer = layer;

			// Sichtbarkeiten
			if (embeddedStyle)
			{
				// Without OK and Cancel, edits reach a layer only through ApplyCurrentSettings or
				// the save prompt on a layer switch.
				FormBorderStyle = FormBorderStyle.None;
				btnCancel.Visible = false;
				btnOk.Visible = false;
			}

			// Layers
			_layers = new Hashtable();
			// Also removes the placeholder entries the designer put into the list.
			cboLayer.Items.Clear();
			// Raster layers get no entries at all, so the combo box stays empty and no other layer
			// can be chosen.
			if (layer.GetGeometry() != typeof(DrawRaster))
			{
				// Fallback selection; replaced below when a layer of the view has the same name as
				// the current one.
				string selectedLabel = _layer.GetLabel() + " (" + _view.GetLabel() + ")";
				foreach (Layer layerTmp in view.GetLayers())
				{
					string layerLabel = layerTmp.GetLabel() + " (" + view.GetLabel() + ")";
					// Equal labels get a counter: three layers labelled A in view V appear as "A
					// (V)", "A (V) (2)" and "A (V) (3)", which keeps the keys of _layers unique.
					if (cboLayer.Items.Contains(layerLabel))
					{
						int i = 2;
						while (true)
						{
							if (!cboLayer.Items.Contains(layerLabel + " (" + i.ToString() + ")"))
							{
								layerLabel = layerLabel + " (" + i.ToString() + ")";
								break; // while
							}
							i += 1;
						}
					}
					cboLayer.Items.Add(layerLabel);
					_layers.Add(layerLabel, layerTmp.GetName());
					// The match is made by layer name, not by label, so the right entry is
					// selected even when its label was numbered.
					if (layerTmp.GetName().Equals(_layer.GetName()))
					{
						selectedLabel = layerLabel;
					}
				}
				// Selecting an entry raises SelectedIndexChanged, so cboView_SelectedIndexChanged
				// runs here too; with _unsavedChanges still false it asks nothing and looks the
				// layer up again through _parent.GetLayer.
				cboLayer.SelectedItem = selectedLabel;
			}

			// Layout anpassen?
			if (layer.GetGeometry() == typeof(DrawPoint))
			{
				// Point layers have no vector bounds, so the vector group is hidden and the form
				// shrinks to drop the space it took.
				grpVec.Visible = false;
				Height = 240;
				Width = 514;
			}

		}


		// ################
		// ### Ereignisbehandlung
		// ################

		private void btnOk_Click(System.Object sender, System.EventArgs e)
		{

			// Valid input is always stored, even without edits; only the redraw depends on
			// _unsavedChanges.
			if (CheckFormInputs())
			{
				_layer.SetFilter(GetSettingsFromGui());

				if (_unsavedChanges)
				{
					_parent.Redraw();
				}

				Close();
			}
			else
			{
				// btnOk carries DialogResult.OK, which would close a modal form; resetting it to
				// None keeps the window open so the user can correct the field named in the
				// message.
				DialogResult = System.Windows.Forms.DialogResult.None;
			}

		}

		/// <summary>
		/// Validates only the groups that are visible and stops at the first bad field, showing one
		/// message and returning false. Empty fields are allowed and mean no bound. A filled field
		/// must parse as a double, and where both fields of a pair are filled the maximum must be
		/// strictly greater than the minimum. Vector fields must also be at least zero.
		/// </summary>
		internal bool CheckFormInputs()
		{

			if (grpCoord.Visible)
			{

				// Eingaben prüfen
				double eMin = double.PositiveInfinity;
				// The infinite starting values are never compared: a pair is checked only when
				// both of its fields hold text, and by then both have been parsed.
				double eMax = double.NegativeInfinity;
				double nMin = double.PositiveInfinity;
				double nMax = double.NegativeInfinity;
				double hMin = double.PositiveInfinity;
				double hMax = double.NegativeInfinity;
				if (txtCoordEMin.Text.Trim() != "")
				{
					// TryParse uses the current culture, the same as double.Parse in
					// GetSettingsFromGui and ToString in SetSettingsToGui, so shown values read
					// back unchanged.
					if (!double.TryParse(txtCoordEMin.Text, out eMin))
					{
						// {NAME} becomes the column label plus the row label without colons, with
						// the row in lower case, e.g. "E:" and "Minimum:" give "E minimum";
						// literal \n sequences in the resource text become line breaks.
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputNumericalError", Drawing2D.LangCulture).Replace("{NAME}", lblCoordE.Text.TrimEnd(':') + " " + lblCoordMin.Text.TrimEnd(':').ToLowerInvariant()).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtCoordEMax.Text.Trim() != "")
				{
					if (!double.TryParse(txtCoordEMax.Text, out eMax))
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputNumericalError", Drawing2D.LangCulture).Replace("{NAME}", lblCoordE.Text.TrimEnd(':') + " " + lblCoordMax.Text.TrimEnd(':').ToLowerInvariant()).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtCoordEMin.Text.Trim() != "" && txtCoordEMax.Text.Trim() != "")
				{
					// Equal bounds are rejected as well: Min 5 and Max 5 fail, while Min 5 and Max
					// 5.1 pass.
					if (eMax <= eMin)
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputMinMaxError", Drawing2D.LangCulture).Replace("{NAME}", lblCoordE.Text.TrimEnd(':')).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtCoordNMin.Text.Trim() != "")
				{
					if (!double.TryParse(txtCoordNMin.Text, out nMin))
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputNumericalError", Drawing2D.LangCulture).Replace("{NAME}", lblCoordN.Text.TrimEnd(':') + " " + lblCoordMin.Text.TrimEnd(':').ToLowerInvariant()).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtCoordNMax.Text.Trim() != "")
				{
					if (!double.TryParse(txtCoordNMax.Text, out nMax))
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputNumericalError", Drawing2D.LangCulture).Replace("{NAME}", lblCoordN.Text.TrimEnd(':') + " " + lblCoordMax.Text.TrimEnd(':').ToLowerInvariant()).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtCoordNMin.Text.Trim() != "" && txtCoordNMax.Text.Trim() != "")
				{
					if (nMax <= nMin)
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputMinMaxError", Drawing2D.LangCulture).Replace("{NAME}", lblCoordN.Text.TrimEnd(':')).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtCoordHMin.Text.Trim() != "")
				{
					if (!double.TryParse(txtCoordHMin.Text, out hMin))
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputNumericalError", Drawing2D.LangCulture).Replace("{NAME}", lblCoordH.Text.TrimEnd(':') + " " + lblCoordMin.Text.TrimEnd(':').ToLowerInvariant()).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtCoordHMax.Text.Trim() != "")
				{
					if (!double.TryParse(txtCoordHMax.Text, out hMax))
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputNumericalError", Drawing2D.LangCulture).Replace("{NAME}", lblCoordH.Text.TrimEnd(':') + " " + lblCoordMax.Text.TrimEnd(':').ToLowerInvariant()).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtCoordHMin.Text.Trim() != "" && txtCoordHMax.Text.Trim() != "")
				{
					if (hMax <= hMin)
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputMinMaxError", Drawing2D.LangCulture).Replace("{NAME}", lblCoordH.Text.TrimEnd(':')).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}

			}

			// Checks the same three-step pattern as the coordinates for dE, dN, dH and length, but
			// with a separate message for negative numbers.
			if (grpVec.Visible)
			{

				// Eingaben prüfen
				double dEMin = double.PositiveInfinity;
				double dEMax = double.NegativeInfinity;
				double dNMin = double.PositiveInfinity;
				double dNMax = double.NegativeInfinity;
				double dHMin = double.PositiveInfinity;
				double dHMax = double.NegativeInfinity;
				double lMin = double.PositiveInfinity;
				double lMax = double.NegativeInfinity;
				if (txtVecEMin.Text.Trim() != "")
				{
					// A value such as -1 parses but fails here, giving the Ge0 message instead of
					// the plain numerical one.
					if (!double.TryParse(txtVecEMin.Text, out dEMin) || dEMin < 0)
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputNumericalGe0Error", Drawing2D.LangCulture).Replace("{NAME}", lblVecE.Text.TrimEnd(':') + " " + lblVecMin.Text.TrimEnd(':').ToLowerInvariant()).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtVecEMax.Text.Trim() != "")
				{
					if (!double.TryParse(txtVecEMax.Text, out dEMax) || dEMax < 0)
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputNumericalGe0Error", Drawing2D.LangCulture).Replace("{NAME}", lblVecE.Text.TrimEnd(':') + " " + lblVecMax.Text.TrimEnd(':').ToLowerInvariant()).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtVecEMin.Text.Trim() != "" && txtVecEMax.Text.Trim() != "")
				{
					if (dEMax <= dEMin)
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputMinMaxError", Drawing2D.LangCulture).Replace("{NAME}", lblVecE.Text.TrimEnd(':')).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtVecNMin.Text.Trim() != "")
				{
					if (!double.TryParse(txtVecNMin.Text, out dNMin) || dNMin < 0)
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputNumericalGe0Error", Drawing2D.LangCulture).Replace("{NAME}", lblVecN.Text.TrimEnd(':') + " " + lblVecMin.Text.TrimEnd(':').ToLowerInvariant()).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtVecNMax.Text.Trim() != "")
				{
					if (!double.TryParse(txtVecNMax.Text, out dNMax) || dNMax < 0)
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputNumericalGe0Error", Drawing2D.LangCulture).Replace("{NAME}", lblVecN.Text.TrimEnd(':') + " " + lblVecMax.Text.TrimEnd(':').ToLowerInvariant()).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtVecNMin.Text.Trim() != "" && txtVecNMax.Text.Trim() != "")
				{
					if (dNMax <= dNMin)
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputMinMaxError", Drawing2D.LangCulture).Replace("{NAME}", lblVecN.Text.TrimEnd(':')).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtVecHMin.Text.Trim() != "")
				{
					if (!double.TryParse(txtVecHMin.Text, out dHMin) || dHMin < 0)
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputNumericalGe0Error", Drawing2D.LangCulture).Replace("{NAME}", lblVecH.Text.TrimEnd(':') + " " + lblVecMin.Text.TrimEnd(':').ToLowerInvariant()).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtVecHMax.Text.Trim() != "")
				{
					if (!double.TryParse(txtVecHMax.Text, out dHMax) || dHMax < 0)
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputNumericalGe0Error", Drawing2D.LangCulture).Replace("{NAME}", lblVecH.Text.TrimEnd(':') + " " + lblVecMax.Text.TrimEnd(':').ToLowerInvariant()).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtVecHMin.Text.Trim() != "" && txtVecHMax.Text.Trim() != "")
				{
					if (dHMax <= dHMin)
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputMinMaxError", Drawing2D.LangCulture).Replace("{NAME}", lblVecH.Text.TrimEnd(':')).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtVecLMin.Text.Trim() != "")
				{
					if (!double.TryParse(txtVecLMin.Text, out lMin) || lMin < 0)
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputNumericalGe0Error", Drawing2D.LangCulture).Replace("{NAME}", lblVecL.Text.TrimEnd(':') + " " + lblVecMin.Text.TrimEnd(':').ToLowerInvariant()).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtVecLMax.Text.Trim() != "")
				{
					if (!double.TryParse(txtVecLMax.Text, out lMax) || lMax < 0)
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputNumericalGe0Error", Drawing2D.LangCulture).Replace("{NAME}", lblVecL.Text.TrimEnd(':') + " " + lblVecMax.Text.TrimEnd(':').ToLowerInvariant()).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				if (txtVecLMin.Text.Trim() != "" && txtVecLMax.Text.Trim() != "")
				{
					if (lMax <= lMin)
					{
						MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputMinMaxError", Drawing2D.LangCulture).Replace("{NAME}", lblVecL.Text.TrimEnd(':')).Replace("\\n", "\n"), Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}

			}

			// Reached when every visible field is empty or valid, including when both groups are
			// hidden.
			return true;

		}

		/// <summary>
		/// UpdateUI runs first so that labels already have their final text before the fields are
		/// filled from the layer's filter.
		/// </summary>
		private void FilterWindow_Load(object sender, System.EventArgs e)
		{
			Drawing2D.UpdateUI(this);
			SetSettingsToGui(_layer.GetFilter());
		}

		/// <summary>
		/// All fourteen TextChanged handlers only mark the form as changed; validation waits until
		/// the values are stored.
		/// </summary>
		private void txtCoordEMin_TextChanged(System.Object sender, System.EventArgs e)
		{
			_unsavedChanges = true;
		}

		private void txtCoordNMin_TextChanged(System.Object sender, System.EventArgs e)
		{
			_unsavedChanges = true;
		}

		private void txtCoordHMin_TextChanged(System.Object sender, System.EventArgs e)
		{
			_unsavedChanges = true;
		}

		private void txtCoordEMax_TextChanged(System.Object sender, System.EventArgs e)
		{
			_unsavedChanges = true;
		}

		private void txtCoordNMax_TextChanged(System.Object sender, System.EventArgs e)
		{
			_unsavedChanges = true;
		}

		private void txtCoordHMax_TextChanged(System.Object sender, System.EventArgs e)
		{
			_unsavedChanges = true;
		}

		private void txtVecEMin_TextChanged(System.Object sender, System.EventArgs e)
		{
			_unsavedChanges = true;
		}

		private void txtVecEMax_TextChanged(System.Object sender, System.EventArgs e)
		{
			_unsavedChanges = true;
		}

		private void txtVecNMin_TextChanged(System.Object sender, System.EventArgs e)
		{
			_unsavedChanges = true;
		}

		private void txtVecNMax_TextChanged(System.Object sender, System.EventArgs e)
		{
			_unsavedChanges = true;
		}

		private void txtVecHMin_TextChanged(System.Object sender, System.EventArgs e)
		{
			_unsavedChanges = true;
		}

		private void txtVecHMax_TextChanged(System.Object sender, System.EventArgs e)
		{
			_unsavedChanges = true;
		}

		private void txtVecLMin_TextChanged(System.Object sender, System.EventArgs e)
		{
			_unsavedChanges = true;
		}

		private void txtVecLMax_TextChanged(System.Object sender, System.EventArgs e)
		{
			_unsavedChanges = true;
		}

		/// <summary>
		/// Before switching layers, pending edits can be stored in the layer that is being left.
		/// Yes stores them once they pass CheckFormInputs, No drops them, and Cancel or a failed
		/// check leaves _layer and the fields as they are.
		/// </summary>
		private void cboView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Aenderungen speichern?
			if (_unsavedChanges)
			{
				// The prompt names the entry now shown in the combo box.
				DialogResult dr = MessageBox.Show(this, Drawing2D.LangResx.GetString("filt_msgSaveChanges", Drawing2D.LangCulture).Replace("{NAME}", cboLayer.Text), Drawing2D.LangResx.GetString("view_msgUnsavedChanges", Drawing2D.LangCulture), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
				if (dr == System.Windows.Forms.DialogResult.Yes)
				{
					// A failed check has already shown its message and leaves _layer and the
					// fields unchanged.
					if (!CheckFormInputs())
					{
						return;
					}
					_layer.SetFilter(GetSettingsFromGui());
				}
				else if (dr == System.Windows.Forms.DialogResult.Cancel)
				{
					return;
				}
			}
			// Reached after No, after a successful save, or when nothing was edited; the new
			// layer's filter then overwrites the fields.
			_unsavedChanges = false;

			// neuer Layer
			_layer = _parent.GetLayer(_layers[cboLayer.Text].ToString());
			// With a view present the fields are reloaded from the new layer and the same layer is
			// selected in the parent's legend.
			if (_view != null)
			{
				SetSettingsToGui(_layer.GetFilter());
				_parent.SelectLayerInLegend(_layer);
			}

		}

		/// <summary>
		/// Stores valid edits without closing or redrawing, for hosts of the embedded form. Invalid
		/// input shows its message and keeps _unsavedChanges true, so a later call tries again.
		/// </summary>
		internal void ApplyCurrentSettings()
		{
			if (_unsavedChanges && CheckFormInputs())
			{
				_layer.SetFilter(GetSettingsFromGui());
				_unsavedChanges = false;
			}
		}


		/// <summary>
		/// Fills the visible groups from filter and sets up the vector group for the current
		/// layer's geometry. Lower bounds of double.MinValue and upper bounds of double.MaxValue
		/// mean no bound and show as empty boxes. A null filter empties every box.
		/// </summary>
		private void SetSettingsToGui(DrawFilter filter)
		{

			// Lage / Koordinaten
			if (grpCoord.Visible)
			{
				if (filter == null || filter.CoordinatesMin[0] == double.MinValue)
				{
					txtCoordEMin.Text = "";
				}
				else
				{
					// Written with the current culture, which is also what CheckFormInputs and
					// GetSettingsFromGui parse with.
					txtCoordEMin.Text = filter.CoordinatesMin[0].ToString();
				}
				if (filter == null || filter.CoordinatesMax[0] == double.MaxValue)
				{
					txtCoordEMax.Text = "";
				}
				else
				{
					txtCoordEMax.Text = filter.CoordinatesMax[0].ToString();
				}
				if (filter == null || filter.CoordinatesMin[1] == double.MinValue)
				{
					txtCoordNMin.Text = "";
				}
				else
				{
					txtCoordNMin.Text = filter.CoordinatesMin[1].ToString();
				}
				if (filter == null || filter.CoordinatesMax[1] == double.MaxValue)
				{
					txtCoordNMax.Text = "";
				}
				else
				{
					txtCoordNMax.Text = filter.CoordinatesMax[1].ToString();
				}
				if (filter == null || filter.CoordinatesMin[2] == double.MinValue)
				{
					txtCoordHMin.Text = "";
				}
				else
				{
					txtCoordHMin.Text = filter.CoordinatesMin[2].ToString();
				}
				if (filter == null || filter.CoordinatesMax[2] == double.MaxValue)
				{
					txtCoordHMax.Text = "";
				}
				else
				{
					txtCoordHMax.Text = filter.CoordinatesMax[2].ToString();
				}
			}

			// Vektoren
			if (_layer.GetGeometry() == typeof(DrawVector) || _layer.GetGeometry() == typeof(DrawLine) || _layer.GetGeometry() == typeof(DrawObservationLine))
			{
				// Vector-like layers use all eight vector fields, so any relabelling done earlier
				// for an ellipse or rectangle layer is undone first.
				grpVec.Visible = true;
				txtVecEMin.Visible = true;
				txtVecEMax.Visible = true;
				txtVecNMin.Visible = true;
				txtVecNMax.Visible = true;
				txtVecHMin.Visible = true;
				txtVecHMax.Visible = true;
				// Moves the E label and boxes back to the column they held before an ellipse or
				// rectangle layer moved them.
				if (_vecGroupText != null)
				{
					grpVec.Text = _vecGroupText;
					lblVecL.Text = _vecLengthText;
					lblVecE.Left = _vecELeft;
					txtVecEMin.Left = _vecELeft;
					txtVecEMax.Left = _vecELeft;
				}
				if (filter == null || filter.DifferencesMin[0] == double.MinValue)
				{
					txtVecEMin.Text = "";
				}
				else
				{
					txtVecEMin.Text = filter.DifferencesMin[0].ToString();
				}
				if (filter == null || filter.DifferencesMax[0] == double.MaxValue)
				{
					txtVecEMax.Text = "";
				}
				else
				{
					txtVecEMax.Text = filter.DifferencesMax[0].ToString();
				}
				if (filter == null || filter.DifferencesMin[1] == double.MinValue)
				{
					txtVecNMin.Text = "";
				}
				else
				{
					txtVecNMin.Text = filter.DifferencesMin[1].ToString();
				}
				if (filter == null || filter.DifferencesMax[1] == double.MaxValue)
				{
					txtVecNMax.Text = "";
				}
				else
				{
					txtVecNMax.Text = filter.DifferencesMax[1].ToString();
				}
				if (filter == null || filter.DifferencesMin[2] == double.MinValue)
				{
					txtVecHMin.Text = "";
				}
				else
				{
					txtVecHMin.Text = filter.DifferencesMin[2].ToString();
				}
				if (filter == null || filter.DifferencesMax[2] == double.MaxValue)
				{
					txtVecHMax.Text = "";
				}
				else
				{
					txtVecHMax.Text = filter.DifferencesMax[2].ToString();
				}
				if (filter == null || filter.LengthMin == double.MinValue)
				{
					txtVecLMin.Text = "";
				}
				else
				{
					txtVecLMin.Text = filter.LengthMin.ToString();
				}
				if (filter == null || filter.LengthMax == double.MaxValue)
				{
					txtVecLMax.Text = "";
				}
				else
				{
					txtVecLMax.Text = filter.LengthMax.ToString();
				}
			}
			else if (_layer.GetGeometry() == typeof(DrawEllipse) || _layer.GetGeometry() == typeof(DrawRectangle))
			{
				grpVec.Visible = true;
				// Saves the original texts and position only once, so a second ellipse or
				// rectangle layer cannot overwrite them with the relabelled values.
				if (_vecGroupText == null)
				{
					_vecGroupText = grpVec.Text;
					_vecLengthText = lblVecL.Text;
					_vecELeft = lblVecE.Left;
				}
				grpVec.Text = Drawing2D.LangResx.GetString("filt_grpEllRect", Drawing2D.LangCulture);
				lblVecL.Text = Drawing2D.LangResx.GetString("filt_lblEllRectL", Drawing2D.LangCulture);
				// Only the length boxes take input here; the E, N and H boxes are hidden but keep
				// their text.
				txtVecEMin.Visible = false;
				txtVecEMax.Visible = false;
				txtVecNMin.Visible = false;
				txtVecNMax.Visible = false;
				txtVecHMin.Visible = false;
				txtVecHMax.Visible = false;
				// Moves the E label and boxes to the length column; the vector branch above uses
				// _vecELeft to move them back.
				lblVecE.Left = lblVecL.Left;
				txtVecEMin.Left = txtVecLMin.Left;
				txtVecEMax.Left = txtVecLMax.Left;
				if (filter == null || filter.LengthMin == double.MinValue)
				{
					txtVecLMin.Text = "";
				}
				else
				{
					txtVecLMin.Text = filter.LengthMin.ToString();
				}
				if (filter == null || filter.LengthMax == double.MaxValue)
				{
					txtVecLMax.Text = "";
				}
				else
				{
					txtVecLMax.Text = filter.LengthMax.ToString();
				}
			}
			else
			{
				// Covers point layers and any other geometry, which have no vector bounds.
				grpVec.Visible = false;
			}

			// Setting the texts above raised TextChanged and set the flag; clearing it here keeps
			// loaded values from counting as edits.
			_unsavedChanges = false;

		}

		/// <summary>
		/// Builds a new DrawFilter from the visible groups. Empty boxes become double.MinValue for
		/// lower bounds and double.MaxValue for upper bounds, the same values SetSettingsToGui
		/// shows as empty. Parses without checking, so CheckFormInputs must have passed first, or
		/// double.Parse throws.
		/// </summary>
		private DrawFilter GetSettingsFromGui()
		{
			DrawFilter tmpFilter = new DrawFilter();

			if (grpCoord.Visible)
			{
				double minE = double.MinValue;
				double minN = double.MinValue;
				double minH = double.MinValue;
				double maxE = double.MaxValue;
				double maxN = double.MaxValue;
				double maxH = double.MaxValue;
				if (txtCoordEMin.Text.Trim() != "")
				{
					minE = double.Parse(txtCoordEMin.Text);
				}
				if (txtCoordEMax.Text.Trim() != "")
				{
					maxE = double.Parse(txtCoordEMax.Text);
				}
				if (txtCoordNMin.Text.Trim() != "")
				{
					minN = double.Parse(txtCoordNMin.Text);
				}
				if (txtCoordNMax.Text.Trim() != "")
				{
					maxN = double.Parse(txtCoordNMax.Text);
				}
				if (txtCoordHMin.Text.Trim() != "")
				{
					minH = double.Parse(txtCoordHMin.Text);
				}
				if (txtCoordHMax.Text.Trim() != "")
				{
					maxH = double.Parse(txtCoordHMax.Text);
				}
				// Index 0 is E, 1 is N and 2 is H, the order SetSettingsToGui reads; e.g. only Min
				// E set to 100 gives CoordinatesMin {100, double.MinValue, double.MinValue}.
				tmpFilter.CoordinatesMin = new double[] { minE, minN, minH };
				tmpFilter.CoordinatesMax = new double[] { maxE, maxN, maxH };
			}

			// For ellipse and rectangle layers the hidden E, N and H boxes are still read here
			// along with the length boxes.
			if (grpVec.Visible)
			{
				double dMinE = double.MinValue;
				double dMinN = double.MinValue;
				double dMinH = double.MinValue;
				double lMin = double.MinValue;
				double dMaxE = double.MaxValue;
				double dMaxN = double.MaxValue;
				double dMaxH = double.MaxValue;
				double lMax = double.MaxValue;
				if (txtVecEMin.Text.Trim() != "")
				{
					dMinE = double.Parse(txtVecEMin.Text);
				}
				if (txtVecEMax.Text.Trim() != "")
				{
					dMaxE = double.Parse(txtVecEMax.Text);
				}
				if (txtVecNMin.Text.Trim() != "")
				{
					dMinN = double.Parse(txtVecNMin.Text);
				}
				if (txtVecNMax.Text.Trim() != "")
				{
					dMaxN = double.Parse(txtVecNMax.Text);
				}
				if (txtVecHMin.Text.Trim() != "")
				{
					dMinH = double.Parse(txtVecHMin.Text);
				}
				if (txtVecHMax.Text.Trim() != "")
				{
					dMaxH = double.Parse(txtVecHMax.Text);
				}
				if (txtVecLMin.Text.Trim() != "")
				{
					lMin = double.Parse(txtVecLMin.Text);
				}
				if (txtVecLMax.Text.Trim() != "")
				{
					lMax = double.Parse(txtVecLMax.Text);
				}
				tmpFilter.DifferencesMin = new double[] { dMinE, dMinN, dMinH };
				tmpFilter.DifferencesMax = new double[] { dMaxE, dMaxN, dMaxH };
				tmpFilter.LengthMin = lMin;
				tmpFilter.LengthMax = lMax;
			}

			// Properties of a hidden group keep whatever a new DrawFilter holds; they are not
			// taken from the text boxes.
			return tmpFilter;

		}

		/// <summary>
		/// Fills the boxes from a fresh DrawFilter without storing it; the layer changes only when
		/// the form's input is next stored.
		/// </summary>
		private void btnReset_Click(object sender, System.EventArgs e)
		{
			SetSettingsToGui(new DrawFilter());
			// Set after SetSettingsToGui, which clears the flag, so the reset counts as an edit
			// that prompts, stores and redraws like any other.
			_unsavedChanges = true;
		}


		#region "Vom Windows Form-Designer generierter Code"

		//Die Form überschreibt den Löschvorgang der Basisklasse und bereinigt die Komponentenliste.
		protected override void Dispose(bool disposing)
		{
			// Releases the components container only on explicit disposal, then lets the base form
			// release its controls.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Wird vom Windows Form-Designer benötigt.
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox grpCoord;
		/// <summary>
		/// Shown or hidden per geometry in the constructor and SetSettingsToGui; its visibility
		/// decides whether its fields are validated and stored.
		/// </summary>
		private System.Windows.Forms.GroupBox grpVec;
		private System.Windows.Forms.Panel panBottom;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label lblLayer;
		private System.Windows.Forms.Label lblCoordN;
		private System.Windows.Forms.Label lblCoordE;
		private System.Windows.Forms.TextBox txtCoordNMax;
		private System.Windows.Forms.TextBox txtCoordEMax;
		private System.Windows.Forms.Label lblCoordMax;
		private System.Windows.Forms.TextBox txtCoordNMin;
		private System.Windows.Forms.TextBox txtCoordEMin;
		private System.Windows.Forms.Label lblCoordMin;
		private System.Windows.Forms.Label lblCoordH;
		private System.Windows.Forms.TextBox txtCoordHMax;
		private System.Windows.Forms.TextBox txtCoordHMin;
		private System.Windows.Forms.Label lblVecH;
		private System.Windows.Forms.TextBox txtVecHMax;
		private System.Windows.Forms.TextBox txtVecHMin;
		private System.Windows.Forms.Label lblVecN;

		private System.Windows.Forms.Label lblVecE;
		private System.Windows.Forms.TextBox txtVecNMax;
		private System.Windows.Forms.TextBox txtVecEMax;
		private System.Windows.Forms.TextBox txtVecNMin;
		private System.Windows.Forms.TextBox txtVecEMin;
		private System.Windows.Forms.Label lblVecL;
		private System.Windows.Forms.TextBox txtVecLMax;
		private System.Windows.Forms.Label lblVecMax;
		private System.Windows.Forms.TextBox txtVecLMin;
		private System.Windows.Forms.Label lblVecMin;
		private System.Windows.Forms.Button btnReset;
		/// <summary>
		/// Sorted, so entries appear in alphabetical order rather than in the view's layer order;
		/// its SelectedIndexChanged is handled by cboView_SelectedIndexChanged.
		/// </summary>
		private System.Windows.Forms.ComboBox cboLayer;

		//HINWEIS: Die folgende Prozedur ist für den Windows Form-Designer erforderlich
		//Sie kann mit dem Windows Form-Designer modifiziert werden.
		//Verwenden Sie nicht den Code-Editor zur Bearbeitung.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.grpCoord = new System.Windows.Forms.GroupBox();
			this.lblCoordH = new System.Windows.Forms.Label();
			this.txtCoordHMax = new System.Windows.Forms.TextBox();
			this.txtCoordHMin = new System.Windows.Forms.TextBox();
			this.lblCoordN = new System.Windows.Forms.Label();
			this.lblCoordE = new System.Windows.Forms.Label();
			this.txtCoordNMax = new System.Windows.Forms.TextBox();
			this.txtCoordEMax = new System.Windows.Forms.TextBox();
			this.lblCoordMax = new System.Windows.Forms.Label();
			this.txtCoordNMin = new System.Windows.Forms.TextBox();
			this.txtCoordEMin = new System.Windows.Forms.TextBox();
			this.lblCoordMin = new System.Windows.Forms.Label();
			this.grpVec = new System.Windows.Forms.GroupBox();
			this.lblVecH = new System.Windows.Forms.Label();
			this.txtVecHMax = new System.Windows.Forms.TextBox();
			this.txtVecHMin = new System.Windows.Forms.TextBox();
			this.lblVecN = new System.Windows.Forms.Label();
			this.lblVecE = new System.Windows.Forms.Label();
			this.txtVecNMax = new System.Windows.Forms.TextBox();
			this.txtVecEMax = new System.Windows.Forms.TextBox();
			this.txtVecNMin = new System.Windows.Forms.TextBox();
			this.txtVecEMin = new System.Windows.Forms.TextBox();
			this.lblVecL = new System.Windows.Forms.Label();
			this.txtVecLMax = new System.Windows.Forms.TextBox();
			this.lblVecMax = new System.Windows.Forms.Label();
			this.txtVecLMin = new System.Windows.Forms.TextBox();
			this.lblVecMin = new System.Windows.Forms.Label();
			this.panBottom = new System.Windows.Forms.Panel();
			this.btnReset = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.cboLayer = new System.Windows.Forms.ComboBox();
			this.lblLayer = new System.Windows.Forms.Label();
			this.grpCoord.SuspendLayout();
			this.grpVec.SuspendLayout();
			this.panBottom.SuspendLayout();
			this.SuspendLayout();
			//
			//grpCoord
			//
			this.grpCoord.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpCoord.Controls.Add(this.lblCoordH);
			this.grpCoord.Controls.Add(this.txtCoordHMax);
			this.grpCoord.Controls.Add(this.txtCoordHMin);
			this.grpCoord.Controls.Add(this.lblCoordN);
			this.grpCoord.Controls.Add(this.lblCoordE);
			this.grpCoord.Controls.Add(this.txtCoordNMax);
			this.grpCoord.Controls.Add(this.txtCoordEMax);
			this.grpCoord.Controls.Add(this.lblCoordMax);
			this.grpCoord.Controls.Add(this.txtCoordNMin);
			this.grpCoord.Controls.Add(this.txtCoordEMin);
			this.grpCoord.Controls.Add(this.lblCoordMin);
			this.grpCoord.Location = new System.Drawing.Point(16, 64);
			this.grpCoord.Name = "grpCoord";
			this.grpCoord.Size = new System.Drawing.Size(584, 96);
			this.grpCoord.TabIndex = 0;
			this.grpCoord.TabStop = false;
			this.grpCoord.Text = "Location / coordinates";
			//
			//lblCoordH
			//
			this.lblCoordH.Location = new System.Drawing.Point(352, 24);
			this.lblCoordH.Name = "lblCoordH";
			this.lblCoordH.Size = new System.Drawing.Size(104, 16);
			this.lblCoordH.TabIndex = 67;
			this.lblCoordH.Text = "H:";
			//
			//txtCoordHMax
			//
			this.txtCoordHMax.Location = new System.Drawing.Point(352, 64);
			this.txtCoordHMax.Name = "txtCoordHMax";
			this.txtCoordHMax.Size = new System.Drawing.Size(104, 20);
			this.txtCoordHMax.TabIndex = 66;
			this.txtCoordHMax.TextChanged += new System.EventHandler(this.txtCoordHMax_TextChanged);
			//
			//txtCoordHMin
			//
			this.txtCoordHMin.Location = new System.Drawing.Point(352, 40);
			this.txtCoordHMin.Name = "txtCoordHMin";
			this.txtCoordHMin.Size = new System.Drawing.Size(104, 20);
			this.txtCoordHMin.TabIndex = 65;
			this.txtCoordHMin.TextChanged += new System.EventHandler(this.txtCoordHMin_TextChanged);
			//
			//lblCoordN
			//
			this.lblCoordN.Location = new System.Drawing.Point(240, 24);
			this.lblCoordN.Name = "lblCoordN";
			this.lblCoordN.Size = new System.Drawing.Size(104, 16);
			this.lblCoordN.TabIndex = 64;
			this.lblCoordN.Text = "N:";
			//
			//lblCoordE
			//
			this.lblCoordE.Location = new System.Drawing.Point(128, 24);
			this.lblCoordE.Name = "lblCoordE";
			this.lblCoordE.Size = new System.Drawing.Size(104, 16);
			this.lblCoordE.TabIndex = 63;
			this.lblCoordE.Text = "E:";
			//
			//txtCoordNMax
			//
			this.txtCoordNMax.Location = new System.Drawing.Point(240, 64);
			this.txtCoordNMax.Name = "txtCoordNMax";
			this.txtCoordNMax.Size = new System.Drawing.Size(104, 20);
			this.txtCoordNMax.TabIndex = 60;
			this.txtCoordNMax.TextChanged += new System.EventHandler(this.txtCoordNMax_TextChanged);
			//
			//txtCoordEMax
			//
			this.txtCoordEMax.Location = new System.Drawing.Point(128, 64);
			this.txtCoordEMax.Name = "txtCoordEMax";
			this.txtCoordEMax.Size = new System.Drawing.Size(104, 20);
			this.txtCoordEMax.TabIndex = 59;
			this.txtCoordEMax.TextChanged += new System.EventHandler(this.txtCoordEMax_TextChanged);
			//
			//lblCoordMax
			//
			this.lblCoordMax.Location = new System.Drawing.Point(16, 64);
			this.lblCoordMax.Name = "lblCoordMax";
			this.lblCoordMax.Size = new System.Drawing.Size(104, 16);
			this.lblCoordMax.TabIndex = 62;
			this.lblCoordMax.Text = "Maximum:";
			//
			//txtCoordNMin
			//
			this.txtCoordNMin.Location = new System.Drawing.Point(240, 40);
			this.txtCoordNMin.Name = "txtCoordNMin";
			this.txtCoordNMin.Size = new System.Drawing.Size(104, 20);
			this.txtCoordNMin.TabIndex = 58;
			this.txtCoordNMin.TextChanged += new System.EventHandler(this.txtCoordNMin_TextChanged);
			//
			//txtCoordEMin
			//
			this.txtCoordEMin.Location = new System.Drawing.Point(128, 40);
			this.txtCoordEMin.Name = "txtCoordEMin";
			this.txtCoordEMin.Size = new System.Drawing.Size(104, 20);
			this.txtCoordEMin.TabIndex = 57;
			this.txtCoordEMin.TextChanged += new System.EventHandler(this.txtCoordEMin_TextChanged);
			//
			//lblCoordMin
			//
			this.lblCoordMin.Location = new System.Drawing.Point(16, 40);
			this.lblCoordMin.Name = "lblCoordMin";
			this.lblCoordMin.Size = new System.Drawing.Size(104, 16);
			this.lblCoordMin.TabIndex = 61;
			this.lblCoordMin.Text = "Minimum:";
			//
			//grpVec
			//
			this.grpVec.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpVec.Controls.Add(this.lblVecH);
			this.grpVec.Controls.Add(this.txtVecHMax);
			this.grpVec.Controls.Add(this.txtVecHMin);
			this.grpVec.Controls.Add(this.lblVecN);
			this.grpVec.Controls.Add(this.lblVecE);
			this.grpVec.Controls.Add(this.txtVecNMax);
			this.grpVec.Controls.Add(this.txtVecEMax);
			this.grpVec.Controls.Add(this.txtVecNMin);
			this.grpVec.Controls.Add(this.txtVecEMin);
			this.grpVec.Controls.Add(this.lblVecL);
			this.grpVec.Controls.Add(this.txtVecLMax);
			this.grpVec.Controls.Add(this.lblVecMax);
			this.grpVec.Controls.Add(this.txtVecLMin);
			this.grpVec.Controls.Add(this.lblVecMin);
			this.grpVec.Location = new System.Drawing.Point(16, 168);
			this.grpVec.Name = "grpVec";
			this.grpVec.Size = new System.Drawing.Size(584, 96);
			this.grpVec.TabIndex = 1;
			this.grpVec.TabStop = false;
			this.grpVec.Text = "Vectors";
			//
			//lblVecH
			//
			this.lblVecH.Location = new System.Drawing.Point(352, 24);
			this.lblVecH.Name = "lblVecH";
			this.lblVecH.Size = new System.Drawing.Size(104, 16);
			this.lblVecH.TabIndex = 77;
			this.lblVecH.Text = "dH:";
			//
			//txtVecHMax
			//
			this.txtVecHMax.Location = new System.Drawing.Point(352, 64);
			this.txtVecHMax.Name = "txtVecHMax";
			this.txtVecHMax.Size = new System.Drawing.Size(104, 20);
			this.txtVecHMax.TabIndex = 76;
			this.txtVecHMax.TextChanged += new System.EventHandler(this.txtVecHMax_TextChanged);
			//
			//txtVecHMin
			//
			this.txtVecHMin.Location = new System.Drawing.Point(352, 40);
			this.txtVecHMin.Name = "txtVecHMin";
			this.txtVecHMin.Size = new System.Drawing.Size(104, 20);
			this.txtVecHMin.TabIndex = 75;
			this.txtVecHMin.TextChanged += new System.EventHandler(this.txtVecHMin_TextChanged);
			//
			//lblVecN
			//
			this.lblVecN.Location = new System.Drawing.Point(240, 24);
			this.lblVecN.Name = "lblVecN";
			this.lblVecN.Size = new System.Drawing.Size(104, 16);
			this.lblVecN.TabIndex = 74;
			this.lblVecN.Text = "dN:";
			//
			//lblVecE
			//
			this.lblVecE.Location = new System.Drawing.Point(128, 24);
			this.lblVecE.Name = "lblVecE";
			this.lblVecE.Size = new System.Drawing.Size(104, 16);
			this.lblVecE.TabIndex = 73;
			this.lblVecE.Text = "dE:";
			//
			//txtVecNMax
			//
			this.txtVecNMax.Location = new System.Drawing.Point(240, 64);
			this.txtVecNMax.Name = "txtVecNMax";
			this.txtVecNMax.Size = new System.Drawing.Size(104, 20);
			this.txtVecNMax.TabIndex = 72;
			this.txtVecNMax.TextChanged += new System.EventHandler(this.txtVecNMax_TextChanged);
			//
			//txtVecEMax
			//
			this.txtVecEMax.Location = new System.Drawing.Point(128, 64);
			this.txtVecEMax.Name = "txtVecEMax";
			this.txtVecEMax.Size = new System.Drawing.Size(104, 20);
			this.txtVecEMax.TabIndex = 71;
			this.txtVecEMax.TextChanged += new System.EventHandler(this.txtVecEMax_TextChanged);
			//
			//txtVecNMin
			//
			this.txtVecNMin.Location = new System.Drawing.Point(240, 40);
			this.txtVecNMin.Name = "txtVecNMin";
			this.txtVecNMin.Size = new System.Drawing.Size(104, 20);
			this.txtVecNMin.TabIndex = 70;
			this.txtVecNMin.TextChanged += new System.EventHandler(this.txtVecNMin_TextChanged);
			//
			//txtVecEMin
			//
			this.txtVecEMin.Location = new System.Drawing.Point(128, 40);
			this.txtVecEMin.Name = "txtVecEMin";
			this.txtVecEMin.Size = new System.Drawing.Size(104, 20);
			this.txtVecEMin.TabIndex = 69;
			this.txtVecEMin.TextChanged += new System.EventHandler(this.txtVecEMin_TextChanged);
			//
			//lblVecL
			//
			this.lblVecL.Location = new System.Drawing.Point(464, 24);
			this.lblVecL.Name = "lblVecL";
			this.lblVecL.Size = new System.Drawing.Size(104, 16);
			this.lblVecL.TabIndex = 68;
			this.lblVecL.Text = "Length:";
			//
			//txtVecLMax
			//
			this.txtVecLMax.Location = new System.Drawing.Point(464, 64);
			this.txtVecLMax.Name = "txtVecLMax";
			this.txtVecLMax.Size = new System.Drawing.Size(104, 20);
			this.txtVecLMax.TabIndex = 65;
			this.txtVecLMax.TextChanged += new System.EventHandler(this.txtVecLMax_TextChanged);
			//
			//lblVecMax
			//
			this.lblVecMax.Location = new System.Drawing.Point(16, 64);
			this.lblVecMax.Name = "lblVecMax";
			this.lblVecMax.Size = new System.Drawing.Size(104, 16);
			this.lblVecMax.TabIndex = 67;
			this.lblVecMax.Text = "Maximum:";
			//
			//txtVecLMin
			//
			this.txtVecLMin.Location = new System.Drawing.Point(464, 40);
			this.txtVecLMin.Name = "txtVecLMin";
			this.txtVecLMin.Size = new System.Drawing.Size(104, 20);
			this.txtVecLMin.TabIndex = 64;
			this.txtVecLMin.TextChanged += new System.EventHandler(this.txtVecLMin_TextChanged);
			//
			//lblVecMin
			//
			this.lblVecMin.Location = new System.Drawing.Point(16, 40);
			this.lblVecMin.Name = "lblVecMin";
			this.lblVecMin.Size = new System.Drawing.Size(104, 16);
			this.lblVecMin.TabIndex = 66;
			this.lblVecMin.Text = "Minimum:";
			//
			//panBottom
			//
			this.panBottom.Controls.Add(this.btnReset);
			this.panBottom.Controls.Add(this.btnCancel);
			this.panBottom.Controls.Add(this.btnOk);
			this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panBottom.Location = new System.Drawing.Point(0, 280);
			this.panBottom.Name = "panBottom";
			this.panBottom.Size = new System.Drawing.Size(618, 40);
			this.panBottom.TabIndex = 74;
			//
			//btnReset
			//
			this.btnReset.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnReset.Location = new System.Drawing.Point(16, 8);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(80, 23);
			this.btnReset.TabIndex = 29;
			this.btnReset.Text = "Reset";
			this.btnReset.UseVisualStyleBackColor = true;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			//
			//btnCancel
			//
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(526, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 27;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			//
			//btnOk
			//
			this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(438, 8);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 23);
			this.btnOk.TabIndex = 26;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			//
			//cboLayer
			//
			this.cboLayer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.cboLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLayer.FormattingEnabled = true;
			this.cboLayer.Items.AddRange(new object[] {
			"Civil -> Military",
			"Custom",
			"LV03 -> LV95",
			"LV95 -> LV03",
			"Military -> Civil"});
			this.cboLayer.Location = new System.Drawing.Point(16, 32);
			this.cboLayer.Name = "cboLayer";
			this.cboLayer.Size = new System.Drawing.Size(586, 21);
			this.cboLayer.Sorted = true;
			this.cboLayer.TabIndex = 76;
			this.cboLayer.SelectedIndexChanged += new System.EventHandler(this.cboView_SelectedIndexChanged);
			//
			//lblLayer
			//
			this.lblLayer.Location = new System.Drawing.Point(16, 16);
			this.lblLayer.Name = "lblLayer";
			this.lblLayer.Size = new System.Drawing.Size(200, 16);
			this.lblLayer.TabIndex = 75;
			this.lblLayer.Text = "Layer:";
			//
			//FilterWindow
			//
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(618, 320);
			this.Controls.Add(this.cboLayer);
			this.Controls.Add(this.lblLayer);
			this.Controls.Add(this.panBottom);
			this.Controls.Add(this.grpVec);
			this.Controls.Add(this.grpCoord);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FilterWindow";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FilterWindow";
			this.Load += new System.EventHandler(this.FilterWindow_Load);
			this.grpCoord.ResumeLayout(false);
			this.grpCoord.PerformLayout();
			this.grpVec.ResumeLayout(false);
			this.grpVec.PerformLayout();
			this.panBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
