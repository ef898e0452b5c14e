/*
 * Edits one drawing view at a time: its visibility and a north/east translation on the general
 * tab, per-layer styling in an editable SourceGrid, and display filters in an embedded
 * FilterWindow. Choosing a view in cboView runs the load path: SetSettingsToGui, then LoadLayers,
 * which rebuilds the grid through InitGrid and fills rows through LoadGridLine, then a new
 * FilterWindow. Apply and OK run CheckFormInputs and then GetSettingsFromGui, which writes the
 * controls and grid rows back into the same View object through UpdateLayersFromGrid and hands it
 * to the parent. The _unsavedChanges flag is shared by the form's handlers and the nested grid
 * controllers. It decides whether switching views prompts and whether OK writes anything.
 * Raster-group views get a four-column grid, no general or filters tab, and an opacity column in
 * place of the scale factor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

namespace dortavel.geodesy.drawing
{
    /// <summary>
    /// Properties of a view ("TabControl")
    /// </summary>
    internal class ViewPropertiesWindow : System.Windows.Forms.Form
    {
        #region Variables

        /// <summary>
        /// Main drawing window; it supplies the view list, image list, scale, colors and custom
        /// colors, and receives the UpdateView, RenameLayer and Redraw calls made by this dialog.
        /// </summary>
        Drawing2D _parent;
        /// <summary>
        /// View currently shown in the controls; GetSettingsFromGui modifies this object in place
        /// and returns it, so it is both the source and the target of the edits.
        /// </summary>
        View _view;
        /// <summary>
        /// Filter editor docked in panFilter; replaced on each view change and asked to apply its
        /// settings before OK or Apply write the view.
        /// </summary>
        FilterWindow _filterWin;
        /// <summary>
        /// Set by control and grid change handlers and cleared after each load or save; it gates
        /// the save prompt on view change and the write on OK.
        /// </summary>
        bool _unsavedChanges = false;

        System.ComponentModel.IContainer components;
        private Label lblName;
        private TabPage tabLayers;
        private TabPage tabGeneral;
        private TextBox txtTransN;
        private TextBox txtTransE;
        private Label lblTransN;
        private Label lblTransE;
        private CheckBox chkTranslation;
        private Label lblTranslation;
        private ComboBox cboTranslation;
        private TabControl tabParameters;
        private CheckBox chkVisible;
        private ComboBox cboView;
        private Panel panBottom;
        private Button btnCancel;
        private Button btnOk;
        private SourceGrid.Grid gridLayers;
        /// <summary>
        /// Header cells indexed by column number, sized for the 14-column layout; the raster layout
        /// fills only the first four slots.
        /// </summary>
        private SourceGrid.Cells.ColumnHeader[] colHeaders = new SourceGrid.Cells.ColumnHeader[14];
        /// <summary>
        /// Per-column editor templates built by InitGrid and handed to every new row cell by
        /// LoadGridLine; a null entry means that column is not edited in place.
        /// </summary>
        private SourceGrid.Cells.Editors.EditorBase[] cellEditors = new SourceGrid.Cells.Editors.EditorBase[14];
        /// <summary>
        /// Per-column view templates; LoadGridLine clones them for each cell so per-row colors and
        /// fonts do not leak into other rows.
        /// </summary>
        private SourceGrid.Cells.Views.ViewBase[] cellViews = new SourceGrid.Cells.Views.ViewBase[14];
        private TabPage tabFilters;
        private Panel panFilter;
        private CheckBox chkLinkColor;
        private Button btnApply;
        private CheckBox chkLastLayerOpaque;

        #endregion

        #region Constructors

        /// <summary>
        /// Create a new window which can handle the properties of a view.
        /// </summary>
        /// <param name="parent">main window</param>
        internal ViewPropertiesWindow(Drawing2D parent)
        {
            // Must run first, since every control touched below is created there.
            InitializeComponent();

            _parent = parent;
            // An empty stored size means none was saved yet, so the designer size is kept.
            if (!Properties.Settings.Default.WindowSize.IsEmpty) Size = Properties.Settings.Default.WindowSize;

            //Fill available views
            cboView.Items.Clear();
            // Only View objects go into the list, shown through their ToString, because
            // cboView_SelectedIndexChanged casts SelectedItem back to View; clearing first removes
            // the designer's placeholder strings, which would fail that cast. The designer also
            // sets Sorted, so the views appear alphabetically.
            foreach(View vi in parent.GetViews(false))
            {
                cboView.Items.Add(vi);
            }
            // SetSettingsToGui inserts this tab again for views that are not raster groups.
            tabParameters.TabPages.Remove(tabFilters);                      //Cannot be done with the designer because of the form initialization
        }
        #endregion

        #region Get/set methods

        /// <summary>
        /// Get the current settings of the gui.
        /// </summary>
        /// <returns>gui's current settings</returns>
        internal View GetSettingsFromGui()
        {
            // Writes straight into _view, so calling this changes the view even if the caller
            // ignores the return value.
            _view.SetVisible(this.chkVisible.Checked);
            // With translation unchecked both offsets stay 0.0, which SetSettingsToGui later reads
            // back as no translation.
            double x = 0.0, y = 0.0;
            if (chkTranslation.Checked)
            {
                try
                {
                    // A parse failure is swallowed: x keeps any value already parsed and y stays
                    // 0.0, so "12" and "abc" give (12, 0). OK and Apply run CheckFormInputs first;
                    // the save prompt in cboView_SelectedIndexChanged calls this method directly.
                    x = Double.Parse(this.txtTransE.Text);
                    y = Double.Parse(this.txtTransN.Text);
                }
                catch (Exception) { }
            }
            // East is passed first and north second, the order SetSettingsToGui reads back from
            // GetTranslation.
            _view.SetTranslation(x, y);
            // Layer rows are copied back last, after the view-level visibility and translation.
            UpdateLayersFromGrid();
            return _view;
        }

        /// <summary>
        /// Set the gui's settings.
        /// </summary>
        internal void SetSettingsToGui(View view)
        {
            // Setting SelectedItem raises cboView_SelectedIndexChanged, which does the actual
            // loading; if this item is already selected the index does not change, no event fires
            // and the controls are not reloaded.
            _view = view;
            cboView.SelectedItem = _view;
        }

        /// <summary>
        /// Set the gui's settings
        /// </summary>
        private void SetSettingsToGui()
        {
            // Fills the general tab from _view and shows or hides controls and tabs depending on
            // whether the view is a raster group; _view must already be set.
            this.chkVisible.Checked = _view.IsVisible();

            if(! _view.IsRastersGroup())
            {
                // delta[0] is shown as east and delta[1] as north.
                double[] delta = _view.GetTranslation();
                // Any nonzero component turns translation on, and (0, 0) reads as no translation.
                // Checking the box raises chkTranslation_CheckedChanged, which enables the text
                // boxes, so the Text writes below raise their TextChanged handlers before the
                // preset is chosen.
                this.chkTranslation.Checked = (delta[0] != 0.0) || (delta[1] != 0.0);
                if(this.chkTranslation.Checked)
                {
                    txtTransE.Text = delta[0].ToString();
                    txtTransN.Text = delta[1].ToString();
                    // Only exact equality with one of the four pairs that
                    // cboTranslation_SelectedIndexChanged writes selects indexes 0 to 3. For
                    // example (600000, 200000) selects index 2, while (600000, 200001) falls
                    // through to index 4, the last, free-entry item.
                    if((delta[0] == +2000000) &&
                       (delta[1] == +1000000))
                    {
                        cboTranslation.SelectedIndex = 0;
                    }
                    else if((delta[0] == -2000000) &&
                            (delta[1] == -1000000))
                    {
                        cboTranslation.SelectedIndex = 1;
                    }
                    else if((delta[0] == +600000) &&
                            (delta[1] == +200000))
                    {
                        cboTranslation.SelectedIndex = 2;
                    }
                    else if((delta[0] == -600000) &&
                            (delta[1] == -200000))
                    {
                        cboTranslation.SelectedIndex = 3;
                    }
                    else
                    {
                        cboTranslation.SelectedIndex = 4;
                    }
                }
                // Non-raster views show the translation controls and the link-color option; the
                // lowest-layer-opaque option is only shown for raster groups.
                this.chkTranslation.Visible = true;
                this.cboTranslation.Visible = true;
                this.txtTransE.Visible = true;
                this.txtTransN.Visible = true;
                this.lblTranslation.Visible = true;
                this.lblTransE.Visible = true;
                this.lblTransN.Visible = true;
                this.chkLastLayerOpaque.Visible = false;
                this.chkLinkColor.Visible = true;
                // Tabs are inserted only when missing, since the constructor or the raster branch
                // may have removed them; General goes back to position 0 and Filters to the end.
                if(tabParameters.TabPages.IndexOf(tabGeneral) == -1)
                {
                    tabParameters.TabPages.Insert(0, tabGeneral);
                }
                // Filters are added after General so the tab order stays General, Layers, Filters.
                if(tabParameters.TabPages.IndexOf(tabFilters) == -1)
                {
                    tabParameters.TabPages.Add(tabFilters);
                }
            }
            else
            {
                // The translation stored in _view is not touched here; only its controls are
                // hidden.
                this.chkTranslation.Visible = false;
                this.cboTranslation.Visible = false;
                this.txtTransE.Visible = false;
                this.txtTransN.Visible = false;
                this.lblTranslation.Visible = false;
                this.lblTransE.Visible = false;
                this.lblTransN.Visible = false;
                this.chkLinkColor.Visible = false;
                // The opaque checkbox takes the place of the hidden link-color checkbox.
                this.chkLastLayerOpaque.Left = chkLinkColor.Left;
                // Checked is set while the box may still be hidden, so
                // chkLastLayerOpaque_CheckedChanged ignores this assignment and does not save the
                // setting or mark a change.
                this.chkLastLayerOpaque.Checked = Properties.Settings.Default.LowestLayerOpaque;
                this.chkLastLayerOpaque.Visible = true;
                // Removing both tabs leaves only the layers tab for raster groups.
                if(tabParameters.TabPages.IndexOf(tabFilters) > -1)
                {
                    tabParameters.TabPages.Remove(tabFilters);
                }
                if(tabParameters.TabPages.IndexOf(tabGeneral) > -1)
                {
                    tabParameters.TabPages.Remove(tabGeneral);
                }
            }
            // Cleared last because the assignments above raise change handlers that set the flag.
            _unsavedChanges = false;
        }

        /// <summary>
        /// Select given layer in legend.
        /// </summary>
        /// <param name="layer">layer to show</param>
        internal void ShowLayer(ref Layer layer)
        {
            // A null layer leaves the dialog unchanged.
            if(layer != null)
            {
                // The layers tab is selected first so the grid is showing when the row gets
                // selected.
                this.tabParameters.SelectedTab = tabLayers;

                //Find layer in the grid
                for(int i = 1; i < this.gridLayers.RowsCount; i++)
                {
                    // Row 0 is the header, so the search starts at 1. Column 0's Tag is compared
                    // with the layer's internal name, which LoadGridLine stores as the Tag of the
                    // vis column; String.CompareTo is culture-sensitive.
                    if(gridLayers[i, 0].Tag.ToString().CompareTo(layer.GetName()) == 0)
                    {
                        gridLayers.Select();
                        // Only the first matching row is selected; with row selection mode the
                        // whole row highlights, with the geo_name cell as the position.
                        gridLayers.Selection.SelectCell(new SourceGrid.Position(i, (int)LayerColumn.geo_name), true);
                        return;
                    }
                }
            }
        }

        #endregion

        #region GUI events

        //Load the settings of the chosen view.
        private void cboView_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Save unsaved changes ?
            if (_unsavedChanges)
            {
                // {NAME} in the localized message is replaced with the label of the view currently
                // held in _view.
                DialogResult res = MessageBox.Show(this, 
                    Drawing2D.LangResx.GetString("view_msgSaveChanges", Drawing2D.LangCulture).Replace("{NAME}", _view.GetLabel()),
                    Drawing2D.LangResx.GetString("view_msgUnsavedChanges", Drawing2D.LangCulture), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                // Yes writes the pending edits through the parent before _view is replaced; No
                // drops them.
                if (res == DialogResult.Yes)
                {
                    _parent.UpdateView(ref _view, GetSettingsFromGui());
                }
                else if (res == DialogResult.Cancel)
                {
                    // Cancel returns before _view and the controls are reloaded; the combo's new
                    // selection is not reverted here.
                    return;
                }
            }
            // Reached after Yes or No, so the new view starts without pending changes.
            _unsavedChanges = false;

            //Load new view
            _view = (View)cboView.SelectedItem;
            Layer[] layers = null;
            // SelectedItem is null when nothing is selected, and then the previous controls are
            // left as they are.
            if (_view != null)
            {
                // The general tab is loaded before the grid; both read _view, so _view must
                // already hold the new item.
                SetSettingsToGui();
                _parent.SelectViewInLegend(_view);  //Redraw the view in the left window

                // The same array is used for the grid and, by its first element, for the filter
                // window below.
                layers = _view.GetLayers();
                LoadLayers(layers);
                // Filling the grid raises its value-change events, which set the flag.
                _unsavedChanges = false;

                //Clear old filters window and create a new one
                try
                {
                    // layers[0] is passed by ref; a null or empty layer array throws here, and the
                    // empty catch then leaves panFilter without a new filter window.
                    _filterWin = new FilterWindow(_parent, ref _view, ref layers[0], true);
                    // A Form must stop being top-level before it can be parented inside another
                    // control; it is then docked to fill panFilter.
                    _filterWin.TopLevel = false;
                    _filterWin.TopMost = false;
                    _filterWin.Parent = this.panFilter;
                    _filterWin.Dock = DockStyle.Fill;
                    // When the selected tab paints with a transparent background, the embedded
                    // form uses the window color instead.
                    if (tabParameters.SelectedTab.BackColor == Color.Transparent) _filterWin.BackColor = SystemColors.Window;
                    _filterWin.BringToFront();
                    _filterWin.Show();
                }
                catch (Exception) { }
            }
        }

        //Restore the stored window settings
        private void ViewPropertiesWindow_Load(object sender, EventArgs e)
        {
            Drawing2D.UpdateUI(this);
            // Restores the tab that was selected when the dialog was last closed.
            tabParameters.SelectedIndex = Properties.Settings.Default.ViewPropertiesTab;
            // LinkViewColors is stored as an integer; any nonzero value checks the box. Changing
            // Checked raises chkLinkColor_CheckedChanged, which saves the same value again.
            chkLinkColor.Checked = Convert.ToBoolean(Properties.Settings.Default.LinkViewColors);
        }

        //Store column width in settings
        private void ViewPropertiesWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A new collection replaces the old one, so the stored widths always have as many
            // entries as the grid had columns at closing, 4 for a raster group and 14 otherwise;
            // InitGrid reuses them only when that count matches.
            Properties.Settings.Default.LayersColWidth = new System.Collections.Specialized.StringCollection();
            for (int i = 0; i < this.gridLayers.Columns.Count; i++)
            {
                // Widths are stored as strings and parsed back with Int32.Parse in InitGrid.
                Properties.Settings.Default.LayersColWidth.Add(this.gridLayers.Columns[i].Width.ToString());
            }
            // Size, tab index and column widths are written together by the single Save call
            // below.
            Properties.Settings.Default.WindowSize = this.Size;
            Properties.Settings.Default.ViewPropertiesTab = this.tabParameters.SelectedIndex;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Enables or disables the whole translation block together; in the designer all of these
        /// controls start disabled.
        /// </summary>
        private void chkTranslation_CheckedChanged(object sender, EventArgs e)
        {
            bool translationUsed = chkTranslation.Checked;

            lblTranslation.Enabled = translationUsed;
            cboTranslation.Enabled = translationUsed;
            lblTransE.Enabled = translationUsed;
            txtTransE.Enabled = translationUsed;
            txtTransN.Enabled = translationUsed;
            lblTransN.Enabled = translationUsed;
            // Any toggle counts as a change, including the one SetSettingsToGui makes while
            // loading, which that method clears at its end.
            _unsavedChanges = true;
        }

        /// <summary>
        /// Close discards pending edits without a prompt; only switching views checks
        /// _unsavedChanges.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The designer gives btnOk DialogResult OK, so a modal dialog closes after this handler
        /// unless the handler sets DialogResult back to None.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Invalid translation text keeps the dialog open through the None result below.
            if (CheckFormInputs())
            {
                // Filter settings are applied whenever a filter window with a current layer
                // exists, independent of _unsavedChanges.
                if (_filterWin != null && _filterWin.CurrentLayer != null) _filterWin.ApplyCurrentSettings();
                // Without pending changes the view is neither rewritten nor redrawn.
                if (_unsavedChanges)
                {
                    _parent.UpdateView(ref _view, GetSettingsFromGui());
                    _unsavedChanges = false;
                    _parent.Redraw();
                }
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // Cancels the automatic close that the button's DialogResult would otherwise
                // cause.
                this.DialogResult = DialogResult.None;
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            if (CheckFormInputs())
            {
                if (_filterWin != null && _filterWin.CurrentLayer != null) _filterWin.ApplyCurrentSettings();
                // Apply always writes and redraws, changed or not, and leaves the dialog open.
                _parent.UpdateView(ref _view, GetSettingsFromGui());
                _unsavedChanges = false;
                _parent.Redraw();
            }
        }

        /// <summary>
        /// Checks only the two translation fields, and only while translation is checked; grid
        /// cells are not checked here.
        /// </summary>
        private bool CheckFormInputs()
        {
            if (this.chkTranslation.Checked)
            {
                double x = 0.0;
                // A blank field is rewritten as "0.0" before parsing; because translation is
                // checked the box is enabled, so this write raises txtTransE_TextChanged and
                // switches the combo to index 4.
                if (this.txtTransE.Text.Trim() == "") this.txtTransE.Text = "0.0";
                // Double.TryParse uses the current culture, like Double.Parse in
                // GetSettingsFromGui, so both accept the same text.
                if (!Double.TryParse(this.txtTransE.Text, out x))
                {
                    // {NAME} becomes the field's label without its trailing colon, and a literal
                    // backslash-n in the resource text becomes a real line break.
                    MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputNumericalError", Drawing2D.LangCulture).Replace("{NAME}", this.lblTransE.Text.TrimEnd(':')).Replace("\\n", "\n"), 
                        Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                double y = 0.0;
                // Same handling for the north field; the east field is checked first, so at most
                // one message is shown.
                if (this.txtTransN.Text.Trim() == "") this.txtTransN.Text = "0.0";
                if (!Double.TryParse(this.txtTransN.Text, out y))
                {
                    MessageBox.Show(this, Drawing2D.LangResx.GetString("view_msgInputNumericalError", Drawing2D.LangCulture).Replace("{NAME}", this.lblTransN.Text.TrimEnd(':')).Replace("\\n", "\n"),
                        Drawing2D.LangResx.GetString("view_msgInputError", Drawing2D.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        private void chkVisible_CheckedChanged(object sender, EventArgs e)
        {
            // Set on every toggle, including the one made while a view loads.
            _unsavedChanges = true;
        }

        private void txtTransE_TextChanged(object sender, EventArgs e)
        {
            // The Enabled test skips text written by cboTranslation_SelectedIndexChanged, which
            // disables both boxes while it fills in a preset; typed text marks the translation as
            // custom by selecting index 4.
            if (txtTransE.Enabled)
            {
                _unsavedChanges = true;
                cboTranslation.SelectedIndex = 4;
            }
        }

        /// <summary>
        /// Same rule as txtTransE_TextChanged for the north field.
        /// </summary>
        private void txtTransN_TextChanged(object sender, EventArgs e)
        {
            if (txtTransN.Enabled)
            {
                _unsavedChanges = true;
                cboTranslation.SelectedIndex = 4;
            }
        }

        private void cboTranslation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Disabling both boxes around the writes keeps their TextChanged handlers from
            // selecting index 4, which would overwrite the preset and raise this handler again.
            txtTransE.Enabled = false;
            txtTransN.Enabled = false;
            // Indexes 0 to 3 write a fixed east/north pair; index 4 keeps the current text for
            // free entry.
            switch (cboTranslation.SelectedIndex)
            {
                case 0:
                    txtTransE.Text = "2000000";
                    txtTransN.Text = "1000000";
                    break;
                case 1:
                    txtTransE.Text = "-2000000";
                    txtTransN.Text = "-1000000";
                    break;
                case 2:
                    txtTransE.Text = "600000";
                    txtTransN.Text = "200000";
                    break;
                case 3:
                    txtTransE.Text = "-600000";
                    txtTransN.Text = "-200000";
                    break;
            }
            // Both boxes end enabled whatever state they had before.
            txtTransE.Enabled = true;
            txtTransN.Enabled = true;
        }

        #endregion

        #region Layers grid

        /// <summary>
        /// Rebuilds the grid from scratch for _view: the header row only, the column count,
        /// per-column editor and view templates in cellEditors and cellViews, and the column
        /// widths. _view must be set, since the layout depends on IsRastersGroup.
        /// </summary>
        private void InitGrid()
        {
            SourceGrid.Grid gridControl = gridLayers;

            // Layout stays suspended while the columns are rebuilt and is resumed at the end of
            // the method.
            gridControl.SuspendLayout();
            gridControl.CustomScrollPosition = new Point(0, 0);
            gridControl.ResetText();
            // Redim(1, 1) shrinks the previous contents away before the column count is set again.
            gridControl.Redim(1, 1);

            
            // Row selection, copy-only clipboard using just the active cell.
            gridControl.SelectionMode = SourceGrid.GridSelectionMode.Row;
            gridControl.ClipboardMode = SourceGrid.ClipboardMode.Copy;
            gridControl.ClipboardUseOnlyActivePosition = true;

            // One tooltip controller and one header-click controller are shared by all header
            // cells.
            SourceGrid.Cells.Controllers.ToolTipText orderToolTip = new SourceGrid.Cells.Controllers.ToolTipText();
            gridControl.Controller.AddController(new KeyEvent(gridControl));
            ColumnHeaderClickEvent headerClick = new ColumnHeaderClickEvent(gridControl);

            if (_view.IsRastersGroup())
            {
                // Raster groups get only the first four columns, so the switch below only reaches
                // cases whose column number is below 4.
                gridControl.ColumnsCount = 4;
            }
            else
            {
                gridControl.ColumnsCount = 14;
            }
            gridControl.FixedColumns = 0;
            // One fixed row holds the headers; no column is fixed.
            gridControl.FixedRows = 1;

            gridControl.Rows.Clear();
            gridControl.Rows.Insert(0);

            //Headers
            gridControl[0, 0] = new SourceGrid.Cells.RowHeader(null);
            // The corner cell gets the header-click controller like the column headers.
            gridControl[0, 0].AddController(headerClick);
            // This header is replaced in the loop below, which creates a header with localized
            // text for every column present.
            colHeaders[(int)LayerColumn.vis] = new SourceGrid.Cells.ColumnHeader("");
            colHeaders[(int)LayerColumn.vis].AutomaticSortEnabled = false;
            // Default widths in pixels, one per column; the raster array has four entries to match
            // its column count.
            int[] colWidth = { 40, 40, 160, 80, 90, 60, 40, 100, 50, 50, 90, 100, 40, 90 };
            if (_view.IsRastersGroup()) colWidth = new int[] { 40, 40, 250, 100 };
            // Saved widths are used only when their count matches the current layout; widths saved
            // from a 14-column view are ignored when a 4-column raster group opens, and the other
            // way round.
            if (Properties.Settings.Default.LayersColWidth != null &&
                Properties.Settings.Default.LayersColWidth.Count == gridControl.ColumnsCount)
            {
                for (int i = 0; i < Properties.Settings.Default.LayersColWidth.Count; i++)
                {
                    colWidth[i] = Int32.Parse(Properties.Settings.Default.LayersColWidth[i]);
                }
            }

            for (int i = 0; i < gridControl.ColumnsCount; i++)
            {
                // Header text comes from resources keyed by column number, view_gridLayers_col0
                // through view_gridLayers_col13.
                string colName = Drawing2D.LangResx.GetString("view_gridLayers_col" + i.ToString(), Drawing2D.LangCulture);
                // In a raster group the width column holds opacity, so it takes the
                // view_gridLayers_col14 key instead.
                if (i == (int)LayerColumn.width && _view.IsRastersGroup()) colName = Drawing2D.LangResx.GetString("view_gridLayers_col14", Drawing2D.LangCulture);  //Raster's opacity specific column name

                colHeaders[i] = new SourceGrid.Cells.ColumnHeader(colName);
                colHeaders[i].AddController(headerClick);
                colHeaders[i].ToolTipText = colName;
                colHeaders[i].AddController(orderToolTip);

                SourceGrid.Cells.Editors.EditorBase editor = null;
                // A plain cell view is the default; the checkbox and image columns replace it
                // below.
                SourceGrid.Cells.Views.ViewBase view = new SourceGrid.Cells.Views.Cell();

                switch (i)
                {
                    // The three boolean columns use checkbox views with a bool editor;
                    // LoadGridLine creates CheckBox cells for exactly these three columns.
                    case (int)LayerColumn.vis:
                        editor = new SourceGrid.Cells.Editors.EditorBase(typeof(bool));
                        view = new SourceGrid.Cells.Views.CheckBox();
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        gridControl.Columns[i].MinimalWidth = 30;
                        break;
                    case (int)LayerColumn.geo_type:
                        // The geometry type column only shows an image and has no editor.
                        editor = null;
                        view = new SourceGrid.Cells.Views.MultiImages();
                        view.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        gridControl.Columns[i].MinimalWidth = 30;
                        break;
                    case (int)LayerColumn.geo_name:
                        editor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
                        view.Font = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Bold);
                        gridControl.Columns[i].MinimalWidth = 60;
                        break;
                    case (int)LayerColumn.width:
                        if (_view.IsRastersGroup())
                        {
                            // Raster opacity is an integer percentage limited to 0 to 100;
                            // UpdateLayersFromGrid divides it by 100.
                            editor = new SourceGrid.Cells.Editors.TextBox(typeof(int));
                            view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                            editor.AllowStringConversion = true;
                            editor.MinimumValue = 0;
                            editor.MaximumValue = 100;
                        }
                        else
                        {
                            // The scale factor is a double shown with three decimals; the handler
                            // below also accepts ratio text.
                            editor = new SourceGrid.Cells.Editors.TextBox(typeof(double));
                            view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
                            DevAge.ComponentModel.Converter.NumberTypeConverter converter = new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(double));
                            converter.Format = "0.000";
                            editor.TypeConverter = converter;
                            editor.AllowStringConversion = true;
                            ((SourceGrid.Cells.Editors.TextBox)editor).ConvertingObjectToValue += new DevAge.ComponentModel.ConvertingObjectEventHandler(
                                delegate(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs conv)
                                {
                                    // Only values that are not already double are converted: text
                                    // with a colon is read as a ratio, any other text with
                                    // double.Parse.
                                    if (conv.Value != null && conv.Value.GetType() != typeof(double))
                                    {
                                        if (conv.Value.ToString().IndexOf(":") > -1)        //Conversion from number ratio to number
                                        {
                                            string[] ratios = conv.Value.ToString().Replace(" ", "").Split(':');
                                            if (ratios.Length == 2)
                                            {
                                                // Example: "1 : 500" loses its spaces to "1:500" and
                                                // becomes 1 / 500 / _parent.GetScale(); if GetScale
                                                // returns 2 the value is 0.001.
                                                conv.Value = double.Parse(ratios[0]) / double.Parse(ratios[1]) / _parent.GetScale();
                                            }
                                            else
                                            {
                                                // Text with more than one colon, such as "1:2:3",
                                                // has no two-part ratio and throws.
                                                throw new Exception();
                                            }
                                        }
                                        else
                                        {
                                            conv.Value = double.Parse(conv.Value.ToString());
                                        }
                                    }
                                });
                        }
                        gridControl.Columns[i].MinimalWidth = 30;
                        break;
                    case (int)LayerColumn.col:
                        // No editor here; LoadGridLine adds a button controller so a click opens a
                        // color dialog through gridLayersCell_Click.
                        editor = null;
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        gridControl.Columns[i].MinimalWidth = 40;
                        break;
                    case (int)LayerColumn.pcol:
                        // Integer spin editor; UpdateLayersFromGrid reads this column back as the
                        // line width.
                        editor = new SourceGrid.Cells.Editors.NumericUpDown(typeof(int), new decimal(5), new decimal(1), new decimal(1));
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        gridControl.Columns[i].MinimalWidth = 40;
                        break;
                    case (int)LayerColumn.label_vis:
                        editor = new SourceGrid.Cells.Editors.EditorBase(typeof(bool));
                        view = new SourceGrid.Cells.Views.CheckBox();
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        gridControl.Columns[i].MinimalWidth = 30;
                        break;
                    case (int)LayerColumn.label_text:
                        // Starts without items; LoadGridLine gives each row its own editor listing
                        // the label types that fit its geometry.
                        editor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), null, true);
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
                        gridControl.Columns[i].MinimalWidth = 60;
                        break;
                    case (int)LayerColumn.label_unit:
                        // Starts without items; ValueChangedEvent gives each row its own unit list
                        // when the label type changes.
                        editor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), null, true);
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
                        gridControl.Columns[i].MinimalWidth = 40;
                        break;
                    case (int)LayerColumn.label_format:
                        // The same five formats ValueChangedEvent offers; the list-only style
                        // allows no other text.
                        string[] formats = new string[] { "#,##0", "#,##0.0", "#,##0.00", "#,##0.000", "#,##0.0000" };
                        editor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), formats, true);
                        ((ComboBox)((SourceGrid.Cells.Editors.ComboBox)editor).Control).DropDownStyle = ComboBoxStyle.DropDownList;
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
                        gridControl.Columns[i].MinimalWidth = 40;
                        break;
                    case (int)LayerColumn.label_col:
                        // Color and font columns have no editor and are changed through the
                        // dialogs in gridLayersCell_Click.
                        editor = null;
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        gridControl.Columns[i].MinimalWidth = 40;
                        break;
                    case (int)LayerColumn.label_font:
                        editor = null;
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        gridControl.Columns[i].MinimalWidth = 40;
                        break;
                    case (int)LayerColumn.label_halo_visible:
                        editor = new SourceGrid.Cells.Editors.EditorBase(typeof(bool));
                        view = new SourceGrid.Cells.Views.CheckBox();
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        gridControl.Columns[i].MinimalWidth = 30;
                        break;
                    case (int)LayerColumn.label_halo_col:
                        editor = null;
                        view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        gridControl.Columns[i].MinimalWidth = 40;
                        break;
                }
                // Every column that has an editor opens it on a single click, any key or F2.
                if(editor != null) editor.EditableMode = SourceGrid.EditableMode.SingleClick | SourceGrid.EditableMode.AnyKey | SourceGrid.EditableMode.F2Key;    //Cell edit mode

                cellEditors[i] = editor;
                cellViews[i] = view;
                // The header text is aligned like the cells below it.
                SourceGrid.Cells.Views.ColumnHeader headerView = new SourceGrid.Cells.Views.ColumnHeader();
                headerView.TextAlignment = view.TextAlignment;
                colHeaders[i].View = headerView;
                // Sorting is off on every header, so rows stay in the order LoadLayers inserted
                // them; UpdateLayersFromGrid matches rows by name, not by position.
                colHeaders[i].AutomaticSortEnabled = false;
                gridControl.Columns[i].Width = colWidth[i];
                gridControl[0, i] = colHeaders[i];
            }
            gridControl.ResumeLayout();
            gridControl.Refresh();
            // Processes queued window messages before the rows are filled, which can also run
            // other pending event handlers.
            Application.DoEvents();
        }

        /// <summary>
        /// Rebuilds the grid and adds one row per layer. Each row is inserted at index 1, pushing
        /// earlier rows down, so the order ends reversed: layers A, B, C appear in rows 1 to 3 as
        /// C, B, A.
        /// </summary>
        private void LoadLayers(Layer[] layers)
        {
            SourceGrid.Grid gridControl = gridLayers;

            //Clear and prepare the grid
            InitGrid();

            //Fill the grid
            gridControl.SuspendLayout();
            this.Cursor = Cursors.WaitCursor;
            // A null array leaves just the header row.
            if (layers != null)
            {
                for (int i = 0; i < layers.Length; i++)
                {
                    gridControl.Rows.Insert(1);

                    LayerStyle ls = layers[i].GetStyle();

                    // The three label fields stay null when the style has no label content, which
                    // leaves the label type cell empty.
                    string labelValue = null;
                    string labelValueUnit = null;
                    string labelValueFormat = null;
                    if (ls.GetLabelContent() != null)
                    {
                        // The label type is shown as localized text under the key
                        // view_msgLayerLabelValue plus the enum name; UpdateLayersFromGrid maps it
                        // back through the same key scheme.
                        labelValue = Drawing2D.LangResx.GetString("view_msgLayerLabelValue" + ls.GetLabelContent().labelValue.ToString(), Drawing2D.LangCulture);
                        labelValueUnit = ls.GetLabelContent().labelUnit.ToString();
                        labelValueFormat = ls.GetLabelContent().labelValueFormat;
                    }
                    // The row is always 1, the row just inserted. Convert.ToInt32 rounds the draw
                    // width to nearest even, so 2.5 becomes 2 and 3.5 becomes 4.
                    LoadGridLine(1, layers[i].GetName(), layers[i].IsVisible(), layers[i].geometry,
                                 layers[i].IsLabelVisible(), layers[i].GetLabel(),
                                 layers[i].GetScaleFactor(), layers[i].GetStyle().GetOpacity(),
                                 layers[i].GetStyle().GetDrawColor(), Convert.ToInt32(layers[i].GetStyle().GetDrawWidth()),
                                 labelValue, labelValueUnit, labelValueFormat, ls.GetLabelColor(), ls.GetLabelFont(), ls.GetLabelHalo());
                }
            }
            this.Cursor = Cursors.Default;
            gridControl.ResumeLayout();

            //Select first cell
            gridControl.Selection.FocusFirstCell(true);
        }

        /// <summary>
        /// Creates every cell of row lineId and fills it from the given layer values; the geometry
        /// type picks the icon, whether the width column is editable, and which label types the
        /// label_text combo offers.
        /// </summary>
        private void LoadGridLine(int lineId, string layerName, bool layerVisible, Type layerGeometry, bool labelVisible, string layerLabel,
                                  double scaleFactor, float opacity,
                                  Color lineColor, int lineWidth,
                                  String labelValue, string labelValueUnit, string labelValueFormat, Color labelColor, Font labelFont, Color labelHalo)
        {
            SourceGrid.Grid gridControl = gridLayers;

            // A new controller per row watches every cell, so any value change sets
            // _unsavedChanges and a label type change rebuilds that row's unit and format editors.
            ValueChangedEvent valueChange = new ValueChangedEvent(gridControl);
            SourceGrid.Cells.Controllers.Button cellClick = new SourceGrid.Cells.Controllers.Button();
            // One button controller per row sends clicks to gridLayersCell_Click; below it is
            // attached only to the color, label visibility, font and halo cells.
            cellClick.Executed += new EventHandler(gridLayersCell_Click);

            for (int c = 0; c < gridControl.ColumnsCount; c++)
            {
                if (c == (int)LayerColumn.vis || c == (int)LayerColumn.label_vis || c == (int)LayerColumn.label_halo_visible)
                    gridControl[lineId, c] = new SourceGrid.Cells.CheckBox();
                else
                    gridControl[lineId, c] = new SourceGrid.Cells.Cell();
                // The same editor instance from cellEditors serves every row of a column, while
                // the view is cloned so each row can keep its own colors and font.
                gridControl[lineId, c].Editor = cellEditors[c];
                gridControl[lineId, c].View = (SourceGrid.Cells.Views.ViewBase)cellViews[c].Clone();
                gridControl[lineId, c].AddController(valueChange);
            }
            // An exception while filling leaves the rest of the row unset and is swallowed.
            try
            {
                // The Tag keeps the internal layer name, which UpdateLayersFromGrid and ShowLayer
                // match on; the geo_name column shows the editable label.
                gridControl[lineId, (int)LayerColumn.vis].Tag = layerName;
                gridControl[lineId, (int)LayerColumn.vis].Value = layerVisible;
                if (layerGeometry == typeof(DrawPoint))
                {
                    gridControl[lineId, (int)LayerColumn.geo_type].Image = _parent.ilLayers.Images["layer_point.gif"];
                    // Points, lines and triangles lose the scale-factor editor, so their width
                    // cell stays empty; for points it is also painted in the grid background.
                    gridControl[lineId, (int)LayerColumn.width].Editor = null;
                    gridControl[lineId, (int)LayerColumn.width].View.BackColor = gridLayers.BackColor;
                    String[] labelType =
                            {
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueNone", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueIdent", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueLocationXY", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueLocationXYZ", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueLocationZ", Drawing2D.LangCulture)
                        };
                    // Points offer five label types, all based on the identifier or location.
                    gridControl[lineId, (int)LayerColumn.label_text].Editor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), labelType, true);
                }
                else if (layerGeometry == typeof(DrawVector))
                {
                    gridControl[lineId, (int)LayerColumn.geo_type].Image = _parent.ilLayers.Images["layer_vector.gif"];
                    // Vectors and lines add five vector-based types to those five, ten in all.
                    String[] labelType =
                            {
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueNone", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueIdent", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueLocationXY", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueLocationXYZ", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueLocationZ", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorXY", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorXYZ", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorZ", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorLength2D", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorLength3D", Drawing2D.LangCulture)
                        };
                    gridControl[lineId, (int)LayerColumn.label_text].Editor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), labelType, true);
                }
                else if (layerGeometry == typeof(DrawLine))
                {
                    gridControl[lineId, (int)LayerColumn.geo_type].Image = _parent.ilLayers.Images["layer_line.gif"];
                    gridControl[lineId, (int)LayerColumn.width].Editor = null;
                    String[] labelType =
                            {
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueNone", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueIdent", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueLocationXY", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueLocationXYZ", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueLocationZ", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorXY", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorXYZ", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorZ", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorLength2D", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorLength3D", Drawing2D.LangCulture)
                        };
                    gridControl[lineId, (int)LayerColumn.label_text].Editor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), labelType, true);
                }
                else if (layerGeometry == typeof(DrawTriangle))
                {
                    gridControl[lineId, (int)LayerColumn.geo_type].Image = _parent.ilLayers.Images["layer_triangle.gif"];
                    gridControl[lineId, (int)LayerColumn.width].Editor = null;
                    String[] labelType =
                            {
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueNone", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueIdent", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueLocationXY", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueLocationXYZ", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueLocationZ", Drawing2D.LangCulture)
                        };
                    gridControl[lineId, (int)LayerColumn.label_text].Editor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), labelType, true);
                }
                else if (layerGeometry == typeof(DrawEllipse))
                {
                    gridControl[lineId, (int)LayerColumn.geo_type].Image = _parent.ilLayers.Images["layer_ellipse.gif"];
                    // Ellipses and rectangles offer four types: none, identifier, vector XY and 2D
                    // length.
                    String[] labelType =
                            {
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueNone", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueIdent", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorXY", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorLength2D", Drawing2D.LangCulture)
                        };
                    gridControl[lineId, (int)LayerColumn.label_text].Editor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), labelType, true);
                }
                else if (layerGeometry == typeof(DrawRectangle))
                {
                    gridControl[lineId, (int)LayerColumn.geo_type].Image = _parent.ilLayers.Images["layer_rectangle.gif"];
                    String[] labelType =
                            {
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueNone", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueIdent", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorXY", Drawing2D.LangCulture),
                            Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorLength2D", Drawing2D.LangCulture)
                        };
                    gridControl[lineId, (int)LayerColumn.label_text].Editor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), labelType, true);
                }
                else if (layerGeometry == typeof(DrawRaster))
                {
                    gridControl[lineId, (int)LayerColumn.geo_type].Image = _parent.ilLayers.Images["map.png"];
                    // A raster's opacity is shown as a percentage, so 0.4 is shown as 40.
                    gridControl[lineId, (int)LayerColumn.width].Value = opacity * 100;
                }


                // The remaining styling columns exist only in the 14-column layout, so raster rows
                // skip them and only get their label when one is given.
                if (layerGeometry != typeof(DrawRaster))
                {
                    gridControl[lineId, (int)LayerColumn.geo_name].Value = layerLabel;
                    // The scale factor is shown only where the geometry branch kept an editor.
                    if (gridControl[lineId, (int)LayerColumn.width].Editor != null) gridControl[lineId, (int)LayerColumn.width].Value = scaleFactor;
                    gridControl[lineId, (int)LayerColumn.col].View.BackColor = lineColor;
                    gridControl[lineId, (int)LayerColumn.col].AddController(cellClick);
                    gridControl[lineId, (int)LayerColumn.pcol].Value = lineWidth;
                    gridControl[lineId, (int)LayerColumn.label_vis].Value = labelVisible;
                    gridControl[lineId, (int)LayerColumn.label_vis].AddController(cellClick);
                    // The per-row combo accepts only listed items and gets a drop-down at least
                    // 150 pixels wide when its column is narrower.
                    if(gridControl[lineId, (int)LayerColumn.label_text].Editor != null)
                    {
                        gridControl[lineId, (int)LayerColumn.label_text].Editor.EditableMode = SourceGrid.EditableMode.SingleClick | SourceGrid.EditableMode.AnyKey | SourceGrid.EditableMode.F2Key;
                        ((ComboBox)((SourceGrid.Cells.Editors.ComboBox)gridControl[lineId, (int)LayerColumn.label_text].Editor).Control).DropDownStyle = ComboBoxStyle.DropDownList;
                        if (gridControl.Columns[(int)LayerColumn.label_text].Width < 150)
                            ((ComboBox)((SourceGrid.Cells.Editors.ComboBox)gridControl[lineId, (int)LayerColumn.label_text].Editor).Control).DropDownWidth = 150;
                    }
                    gridControl[lineId, (int)LayerColumn.label_col].View.BackColor = labelColor;
                    gridControl[lineId, (int)LayerColumn.label_col].AddController(cellClick);
                    // The font cell previews the label: drawing background behind it, label color
                    // as text color, the label font, and text of the form "Name Style Size".
                    gridControl[lineId, (int)LayerColumn.label_font].View.BackColor = _parent.GetDrawingBackColor();
                    gridControl[lineId, (int)LayerColumn.label_font].View.ForeColor = labelColor;
                    gridControl[lineId, (int)LayerColumn.label_font].View.Font = labelFont;
                    gridControl[lineId, (int)LayerColumn.label_font].Value = gridControl[lineId, (int)LayerColumn.label_font].View.Font.Name + " " + gridControl[lineId, (int)LayerColumn.label_font].View.Font.Style + " " + gridControl[lineId, (int)LayerColumn.label_font].View.Font.Size;
                    gridControl[lineId, (int)LayerColumn.label_font].AddController(cellClick);
                    // A transparent halo means no halo; the halo color cell is then painted like
                    // the grid background, which ValueChangedEvent later uses to detect the first
                    // enabling.
                    gridControl[lineId, (int)LayerColumn.label_halo_visible].Value = (labelHalo != Color.Transparent);
                    if ((bool)gridControl[lineId, (int)LayerColumn.label_halo_visible].Value)
                        gridControl[lineId, (int)LayerColumn.label_halo_col].View.BackColor = labelHalo;
                    else
                        gridControl[lineId, (int)LayerColumn.label_halo_col].View.BackColor = gridLayers.BackColor;
                    gridControl[lineId, (int)LayerColumn.label_halo_col].AddController(cellClick);
                    // Setting the label type raises ValueChangedEvent, which replaces the unit and
                    // format editors, presets a default unit and sets EnableEdit; the stored unit
                    // and format are written after it, so they override that default, and only
                    // where the type enabled them.
                    gridControl[lineId, (int)LayerColumn.label_text].Value = labelValue;
                    if (gridControl[lineId, (int)LayerColumn.label_unit].Editor.EnableEdit)     //Only for non-text labels
                        gridControl[lineId, (int)LayerColumn.label_unit].Value = labelValueUnit;
                    if (gridControl[lineId, (int)LayerColumn.label_format].Editor.EnableEdit)     //Only for non-text labels
                        gridControl[lineId, (int)LayerColumn.label_format].Value = labelValueFormat;
                }
                else if (layerLabel != null)
                {
                    gridControl[lineId, (int)LayerColumn.geo_name].Value = layerLabel;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Handles clicks sent by the per-row button controllers; the sender is the clicked cell's
        /// context, and its column chooses a color dialog, a font dialog or a halo color dialog.
        /// Clicks on the label visibility checkbox match no branch.
        /// </summary>
        void gridLayersCell_Click(object sender, EventArgs e)
        {
            SourceGrid.CellContext context = (SourceGrid.CellContext)sender;
            SourceGrid.Grid gridControl = (SourceGrid.Grid)context.Grid;
            string type = Convert.ToString(gridControl[context.Position.Row, (int)LayerColumn.label_text].Value);      //Label type

            if (context.Position.Column == (int)LayerColumn.col || context.Position.Column == (int)LayerColumn.label_col)
            {
                ColorDialog dlg = new ColorDialog();
                dlg.AllowFullOpen = true;
                // Custom colors are shared with the parent and saved back after OK, so they carry
                // over between dialogs.
                dlg.CustomColors = _parent.GetCustomColors();
                dlg.AnyColor = true;
                dlg.Color = gridControl[context.Position].View.BackColor;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // With linked colors, whichever of the two color cells was clicked, the line
                    // color, label color and font preview text all take the new color.
                    if (chkLinkColor.Checked)
                    {
                        gridControl[context.Position.Row, (int)LayerColumn.col].View.BackColor = dlg.Color;
                        gridControl[context.Position.Row, (int)LayerColumn.label_col].View.BackColor = dlg.Color;
                        gridControl[context.Position.Row, (int)LayerColumn.label_font].View.ForeColor = dlg.Color;
                    }
                    else
                    {
                        // Unlinked, only the clicked cell changes, and a new label color also
                        // recolors the font preview text.
                        gridControl[context.Position].View.BackColor = dlg.Color;
                        if(context.Position.Column == (int)LayerColumn.label_col) gridControl[context.Position.Row, (int)LayerColumn.label_font].View.ForeColor = dlg.Color;
                    }
                    gridControl.Refresh();
                    _unsavedChanges = true;
                    _parent.SetCustomColors(dlg.CustomColors);
                }
            }
            else if (context.Position.Column == (int)LayerColumn.label_font)
            {
                FontDialog dlg = new FontDialog();
                dlg.ShowApply = false;
                dlg.ShowColor = false;
                dlg.ShowEffects = true;
                dlg.Font = gridControl[context.Position].View.Font;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Same display text as LoadGridLine; the Font object itself is kept on the
                    // cell view, where UpdateLayersFromGrid reads it.
                    gridControl[context.Position].Value = dlg.Font.Name + " " + dlg.Font.Style + " " + dlg.Font.Size;
                    gridControl[context.Position].View.Font = dlg.Font;
                    gridControl.Refresh();
                    _unsavedChanges = true;
                }
            }
            else if (context.Position.Column == (int)LayerColumn.label_halo_col)
            {
                // The halo color can only be picked while the row's halo checkbox is checked.
                if ((bool)gridControl[context.Position.Row, (int)LayerColumn.label_halo_visible].Value)
                {
                    ColorDialog dlg = new ColorDialog();
                    dlg.AllowFullOpen = true;
                    dlg.CustomColors = _parent.GetCustomColors();
                    dlg.AnyColor = true;
                    dlg.Color = gridControl[context.Position].View.BackColor;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        gridControl[context.Position].View.BackColor = dlg.Color;
                        gridControl.Refresh();
                        _unsavedChanges = true;
                        _parent.SetCustomColors(dlg.CustomColors);
                    }
                }
            }
        }


        /// <summary>
        /// Copies each data row back into the Layer of _view whose name matches the row's Tag; rows
        /// without a matching layer are skipped. The defaults below are kept by raster rows for
        /// every field their four columns do not hold.
        /// </summary>
        private void UpdateLayersFromGrid()
        {
            SourceGrid.Grid gridControl = gridLayers;

            // The layers are fetched once; rows are matched against this array by name.
            Layer[] layers = _view.GetLayers();
            for (int r = 1; r < gridControl.RowsCount; r++)
            {
                string layerName = (string)gridControl[r, (int)LayerColumn.vis].Tag;
                bool layerVisible = (bool)gridControl[r, (int)LayerColumn.vis].Value;
                string layerLabel = (string)gridControl[r, (int)LayerColumn.geo_name].Value;
                bool layerLabelVisible = true;
                float layerFactor = 1.0f;
                float layerOpacity = 1.0f;
                float lineWidth = 1.0f;
                System.Drawing.Drawing2D.DashStyle lineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                float[] lineStyleList = null;
                string layerLabelValue = "";
                string layerLabelUnit = "";
                Color lineColor = Color.Black;
                Color fontColor = Color.Black;
                Color fontHalo = Color.Transparent;
                Font font = Control.DefaultFont;

                // Default label content is no label, undefined unit and format "0"; raster rows
                // use it as is.
                LayerStyle.LayerLabelContent layerLabelContent = new LayerStyle.LayerLabelContent(LayerStyle.LayerLabelValue.None, LayerStyle.DataUnit.Undefined, "0");
                if (_view.IsRastersGroup())
                {
                    // The percentage goes back to a fraction, so 40 becomes 0.4.
                    layerOpacity = (Single)Convert.ToSingle(gridControl[r, (int)LayerColumn.width].Value) / 100F;
                }
                else
                {
                    layerLabelVisible = (bool)gridControl[r, (int)LayerColumn.label_vis].Value;
                    layerFactor = (Single)Convert.ToSingle(gridControl[r, (int)LayerColumn.width].Value);
                    lineColor = gridControl[r, (int)LayerColumn.col].View.BackColor;
                    lineWidth = (Single)Convert.ToSingle(gridControl[r, (int)LayerColumn.pcol].Value);
                    layerLabelValue = Convert.ToString(gridControl[r, (int)LayerColumn.label_text].Value);
                    LayerStyle.LayerLabelValue labelType = LayerStyle.LayerLabelValue.None;
                    // The shown label type is mapped back by comparing it with the localized text
                    // of each enum name; no match, such as an empty cell, leaves None.
                    foreach(string lbtype in Enum.GetNames(typeof(LayerStyle.LayerLabelValue)))
                    {
                        if (layerLabelValue.CompareTo(Drawing2D.LangResx.GetString("view_msgLayerLabelValue" + lbtype, Drawing2D.LangCulture)) == 0)
                        {
                            labelType = (LayerStyle.LayerLabelValue)Enum.Parse(typeof(LayerStyle.LayerLabelValue), lbtype);
                            break;
                        }
                    }
                    layerLabelUnit = (string)gridControl[r, (int)LayerColumn.label_unit].Value;
                    LayerStyle.DataUnit unitType = LayerStyle.DataUnit.Undefined;
                    // The unit text must equal an enum name exactly, case included; otherwise the
                    // unit stays Undefined. At most one name can match, so the loop running on
                    // after a match changes nothing.
                    if (layerLabelUnit != null)
                    {
                        foreach (string lbtype in Enum.GetNames(typeof(LayerStyle.DataUnit)))
                        {
                            if (layerLabelUnit.CompareTo(lbtype) == 0)
                            {
                                unitType = (LayerStyle.DataUnit)Enum.Parse(typeof(LayerStyle.DataUnit), layerLabelUnit);
                            }
                        }
                    }
                    string labelValueFormat = (string)gridControl[r, (int)LayerColumn.label_format].Value;
                    // A cleared format cell falls back to "#,##0", the first format in the list.
                    if (labelValueFormat == null) labelValueFormat = "#,##0";
                    layerLabelContent = new LayerStyle.LayerLabelContent(labelType, unitType, labelValueFormat);
                    // The label color is read from the label color cell's background and the font
                    // from the font preview's view.
                    fontColor = gridControl[r, (int)LayerColumn.label_col].View.BackColor;
                    font = gridControl[r, (int)LayerColumn.label_font].View.Font;
                    // The halo stays transparent unless its checkbox is checked, the inverse of
                    // how LoadGridLine decoded it.
                    if ((bool)gridControl[r, (int)LayerColumn.label_halo_visible].Value) fontHalo = gridControl[r, (int)LayerColumn.label_halo_col].View.BackColor;
                }

                for (int i = 0; i < layers.Length; i++)
                {
                    // The names are compared with ==, an ordinal comparison.
                    if (layers[i].GetName() == layerName)
                    {
                        // RenameLayer is called while the layer still carries its old label;
                        // Update below then writes the new label as well.
                        if (layers[i].GetLabel().CompareTo(layerLabel) != 0)     //Layer has been renamed
                        {
                            _parent.RenameLayer(layers[i], layerLabel);
                        }
                        // The line style is always solid with no dash list, since the grid has no
                        // column for it.
                        LayerStyle ls = new LayerStyle(lineColor, lineWidth, lineStyle, lineStyleList,
                                                       fontColor, fontHalo, font, layerLabelContent, layerOpacity);
                        layers[i].Update(layerName, layerLabel, layers[i].GetGeometry(),
                                         ls,
                                         layerVisible, layerLabelVisible, layerOpacity);
                        layers[i].SetScaleFactor(layerFactor);
                        // Only the first layer with this name is updated.
                        break;                  //Layer is found
                    }
                }
            }
        }

        /// <summary>
        /// The setting is saved right away as 0 or 1 on each toggle, not on OK.
        /// </summary>
        private void chkLinkColor_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.LinkViewColors = Convert.ToInt32(this.chkLinkColor.Checked);
            Properties.Settings.Default.Save();
        }

        private void chkLastLayerOpaque_CheckedChanged(object sender, EventArgs e)
        {
            if(chkLastLayerOpaque.Visible)          //Initialisation goes through here, but changing the option should be made only when visible
            {
                Properties.Settings.Default.LowestLayerOpaque = this.chkLastLayerOpaque.Checked;
                Properties.Settings.Default.Save();
                // Besides saving the setting, the toggle marks the view as changed.
                _unsavedChanges = true;
            }
        }

        /// <summary>
        /// Control key events on grid.
        /// </summary>
        public class KeyEvent : SourceGrid.Cells.Controllers.ControllerBase
        {
            /// <summary>
            /// Grid whose focus this controller moves on Home and End.
            /// </summary>
            private SourceGrid.Grid _gridControl;

            /// <summary>
            /// Create KeyEvent controller
            /// </summary>
            /// <param name="gridControl">grid to control</param>
            public KeyEvent(SourceGrid.Grid gridControl)
            {
                _gridControl = gridControl;
            }

            /// <summary>
            /// Value changed event
            /// </summary>
            /// <param name="sender">object caller</param>
            /// <param name="e">event arguments</param>
            public override void OnValueChanged(SourceGrid.CellContext sender, EventArgs e)
            {
                base.OnValueChanged(sender, e);
            }

            /// <summary>
            /// Key down event
            /// </summary>
            /// <param name="sender">object caller</param>
            /// <param name="e">event aurguments</param>
            public override void OnKeyDown(SourceGrid.CellContext sender, KeyEventArgs e)
            {
                base.OnKeyDown(sender, e);
                // Home focuses the first row below the fixed header rows, in column 1; End focuses
                // the last cell of the last row. Handled keeps the grid from processing these keys
                // itself.
                if (e.KeyCode == Keys.Home)
                {
                    _gridControl.Selection.Focus(new SourceGrid.Position(_gridControl.FixedRows, 1), true);
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.End)
                {
                    _gridControl.Selection.Focus(new SourceGrid.Position(_gridControl.RowsCount - 1, _gridControl.ColumnsCount - 1), true);
                    e.Handled = true;
                }
            }

            /// <summary>
            /// Key up event
            /// </summary>
            /// <param name="sender">object caller</param>
            /// <param name="e">event aurguments</param>
            public override void OnKeyUp(SourceGrid.CellContext sender, KeyEventArgs e)
            {
                base.OnKeyUp(sender, e);
            }
        }


        /// <summary>
        /// Events attached to value of cells in grid.
        /// </summary>
        class ValueChangedEvent : SourceGrid.Cells.Controllers.ControllerBase
        {
            /// <summary>
            /// Grid whose cells this controller watches and edits.
            /// </summary>
            private SourceGrid.Grid _gridControl;

            public ValueChangedEvent(SourceGrid.Grid gridControl)
            {
                _gridControl = gridControl;
            }

            public override void OnEditEnded(SourceGrid.CellContext sender, EventArgs e)
            {
                base.OnEditEnded(sender, e);
            }

            public override void OnValueChanged(SourceGrid.CellContext sender, EventArgs e)
            {
                base.OnValueChanged(sender, e);
                // The controller holds no form reference, so it finds the owning form through the
                // grid and sets the flag only when that form is a ViewPropertiesWindow.
                ViewPropertiesWindow win = _gridControl.FindForm() as ViewPropertiesWindow;
                if (win != null) win._unsavedChanges = true;
                //Label type changed
                if (sender.Position.Column == (int)LayerColumn.label_text)                  //Auto-enable label format for number, text and vectors
                {
                    // A cleared label type changes nothing further.
                    if (_gridControl[sender.Position].Value == null) return;
                    string value = _gridControl[sender.Position].Value.ToString();
                    bool enable = true;
                    string[] units = null;
                    // None and Ident clear the unit and format and disable both editors.
                    if (value.CompareTo(Drawing2D.LangResx.GetString("view_msgLayerLabelValueNone", Drawing2D.LangCulture)) == 0)
                    {
                        enable = false;
                        _gridControl[sender.Position.Row, (int)LayerColumn.label_unit].Value = null;
                        _gridControl[sender.Position.Row, (int)LayerColumn.label_format].Value = null;
                    }
                    else if (value.CompareTo(Drawing2D.LangResx.GetString("view_msgLayerLabelValueIdent", Drawing2D.LangCulture)) == 0)
                    {
                        enable = false;
                        _gridControl[sender.Position.Row, (int)LayerColumn.label_unit].Value = null;
                        _gridControl[sender.Position.Row, (int)LayerColumn.label_format].Value = null;
                    }
                    else if (value.CompareTo(Drawing2D.LangResx.GetString("view_msgLayerLabelValueLocationXY", Drawing2D.LangCulture)) == 0 ||
                             value.CompareTo(Drawing2D.LangResx.GetString("view_msgLayerLabelValueLocationXYZ", Drawing2D.LangCulture)) == 0 ||
                             value.CompareTo(Drawing2D.LangResx.GetString("view_msgLayerLabelValueLocationZ", Drawing2D.LangCulture)) == 0)
                    {
                        // Location types offer metric units with meters preselected; vector types
                        // below preselect millimeters.
                        units = new string[] { "km", "m", "cm", "mm" };
                        _gridControl[sender.Position.Row, (int)LayerColumn.label_unit].Value = "m";
                    }
                    else if (value.CompareTo(Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorXY", Drawing2D.LangCulture)) == 0 ||
                             value.CompareTo(Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorXYZ", Drawing2D.LangCulture)) == 0 ||
                             value.CompareTo(Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorZ", Drawing2D.LangCulture)) == 0 ||
                             value.CompareTo(Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorLength2D", Drawing2D.LangCulture)) == 0 ||
                             value.CompareTo(Drawing2D.LangResx.GetString("view_msgLayerLabelValueVectorLength3D", Drawing2D.LangCulture)) == 0)
                    {
                        units = new string[] { "km", "m", "cm", "mm" };
                        _gridControl[sender.Position.Row, (int)LayerColumn.label_unit].Value = "mm";
                    }
                    // For any other text the units list stays null and both editors stay enabled.
                    // The new editors replace, for this row only, the shared column templates from
                    // InitGrid.
                    SourceGrid.Cells.Editors.ComboBox editorUnit = new SourceGrid.Cells.Editors.ComboBox(typeof(string), units, true);
                    editorUnit.EditableMode = SourceGrid.EditableMode.SingleClick | SourceGrid.EditableMode.AnyKey | SourceGrid.EditableMode.F2Key;
                    ((ComboBox)editorUnit.Control).DropDownStyle = ComboBoxStyle.DropDownList;
                    _gridControl[sender.Position.Row, (int)LayerColumn.label_unit].Editor = editorUnit;
                    _gridControl[sender.Position.Row, (int)LayerColumn.label_unit].Editor.StandardValues = units;
                    _gridControl[sender.Position.Row, (int)LayerColumn.label_unit].Editor.EnableEdit = enable;
                    ((ComboBox)((SourceGrid.Cells.Editors.ComboBox)_gridControl[sender.Position.Row, (int)LayerColumn.label_unit].Editor).Control).DropDownStyle = ComboBoxStyle.DropDownList;
                    // Narrow columns get a wider drop-down: at least 50 pixels for units and 80
                    // for formats.
                    if (_gridControl.Columns[(int)LayerColumn.label_unit].Width < 50)
                        ((ComboBox)editorUnit.Control).DropDownWidth = 50;
                    string[] formats = new string[] { "#,##0", "#,##0.0", "#,##0.00", "#,##0.000", "#,##0.0000" };
                    SourceGrid.Cells.Editors.ComboBox editorFormat = new SourceGrid.Cells.Editors.ComboBox(typeof(string), formats, true);
                    editorFormat.EditableMode = SourceGrid.EditableMode.SingleClick | SourceGrid.EditableMode.AnyKey | SourceGrid.EditableMode.F2Key;
                    ((ComboBox)editorFormat.Control).DropDownStyle = ComboBoxStyle.DropDownList;
                    if (_gridControl.Columns[(int)LayerColumn.label_format].Width < 80)
                        ((ComboBox)editorFormat.Control).DropDownWidth = 80;
                    _gridControl[sender.Position.Row, (int)LayerColumn.label_format].Editor = editorFormat;
                    _gridControl[sender.Position.Row, (int)LayerColumn.label_format].Editor.EnableEdit = enable;
                    // Enabled cells take the row's normal cell background, copied from the vis
                    // column; disabled ones take the grid background, the same look used for cells
                    // that do not apply.
                    if (enable)
                    {
                        _gridControl[sender.Position.Row, (int)LayerColumn.label_unit].View.BackColor = _gridControl[sender.Position.Row, (int)LayerColumn.vis].View.BackColor;
                        _gridControl[sender.Position.Row, (int)LayerColumn.label_format].View.BackColor = _gridControl[sender.Position.Row, (int)LayerColumn.vis].View.BackColor;
                    }
                    else
                    {
                        _gridControl[sender.Position.Row, (int)LayerColumn.label_unit].View.BackColor = _gridControl.BackColor;
                        _gridControl[sender.Position.Row, (int)LayerColumn.label_format].View.BackColor = _gridControl.BackColor;
                    }
                    _gridControl.Refresh();
                }
                else if(sender.Position.Column == (int)LayerColumn.label_halo_visible)      //Change background halo color for labels
                {
                    // The halo color cell shows the grid background only when no halo color was
                    // ever set, so the first enabling picks a color contrasting with the label
                    // color, and later toggles keep the chosen color.
                    if((bool)_gridControl[sender.Position].Value && _gridControl[sender.Position.Row, (int)LayerColumn.label_halo_col].View.BackColor == _gridControl.BackColor)  //First enabling of halo
                    {
                        _gridControl[sender.Position.Row, (int)LayerColumn.label_halo_col].View.BackColor = ColorSchemes.GetContrastColor(_gridControl[sender.Position.Row, (int)LayerColumn.label_col].View.BackColor);
                        _gridControl.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Header event
        /// </summary>
        class ColumnHeaderClickEvent : SourceGrid.Cells.Controllers.ControllerBase
        {
            /// <summary>
            /// Grid passed in at construction; OnClick uses the grid from the click context.
            /// </summary>
            private SourceGrid.Grid _gridControl;

            public ColumnHeaderClickEvent(SourceGrid.Grid gridControl)
            {
                _gridControl = gridControl;
            }

            /// <summary>
            /// After the base click the grid's layout is suspended and immediately resumed, with
            /// nothing between the two calls.
            /// </summary>
            public override void OnClick(SourceGrid.CellContext sender, EventArgs e)
            {
                base.OnClick(sender, e);
                sender.Grid.SuspendLayout();
                sender.Grid.ResumeLayout();
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose; the base class
            // disposes the child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The designer fills cboView with placeholder strings that the
        /// constructor clears, starts the translation inputs disabled, and gives the OK and Cancel
        /// buttons DialogResult values, so a click closes a modally shown dialog unless a handler
        /// resets DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewPropertiesWindow));
            this.lblName = new System.Windows.Forms.Label();
            this.tabLayers = new System.Windows.Forms.TabPage();
            this.chkLastLayerOpaque = new System.Windows.Forms.CheckBox();
            this.chkLinkColor = new System.Windows.Forms.CheckBox();
            this.gridLayers = new SourceGrid.Grid();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.chkVisible = new System.Windows.Forms.CheckBox();
            this.txtTransN = new System.Windows.Forms.TextBox();
            this.txtTransE = new System.Windows.Forms.TextBox();
            this.lblTransN = new System.Windows.Forms.Label();
            this.lblTransE = new System.Windows.Forms.Label();
            this.chkTranslation = new System.Windows.Forms.CheckBox();
            this.lblTranslation = new System.Windows.Forms.Label();
            this.cboTranslation = new System.Windows.Forms.ComboBox();
            this.tabParameters = new System.Windows.Forms.TabControl();
            this.tabFilters = new System.Windows.Forms.TabPage();
            this.panFilter = new System.Windows.Forms.Panel();
            this.cboView = new System.Windows.Forms.ComboBox();
            this.panBottom = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tabLayers.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.tabParameters.SuspendLayout();
            this.tabFilters.SuspendLayout();
            this.panBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(8, 8);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(200, 16);
            this.lblName.TabIndex = 70;
            this.lblName.Text = "View name:";
            // 
            // tabLayers
            // 
            this.tabLayers.Controls.Add(this.chkLastLayerOpaque);
            this.tabLayers.Controls.Add(this.chkLinkColor);
            this.tabLayers.Controls.Add(this.gridLayers);
            this.tabLayers.Location = new System.Drawing.Point(4, 22);
            this.tabLayers.Name = "tabLayers";
            this.tabLayers.Padding = new System.Windows.Forms.Padding(3);
            this.tabLayers.Size = new System.Drawing.Size(883, 227);
            this.tabLayers.TabIndex = 1;
            this.tabLayers.Text = "Layers";
            this.tabLayers.UseVisualStyleBackColor = true;
            // 
            // chkLastLayerOpaque
            // 
            this.chkLastLayerOpaque.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkLastLayerOpaque.AutoSize = true;
            this.chkLastLayerOpaque.Location = new System.Drawing.Point(296, 196);
            this.chkLastLayerOpaque.Name = "chkLastLayerOpaque";
            this.chkLastLayerOpaque.Size = new System.Drawing.Size(215, 17);
            this.chkLastLayerOpaque.TabIndex = 25;
            this.chkLastLayerOpaque.Text = "Draw the lowest layer with 100% opacity";
            this.chkLastLayerOpaque.UseVisualStyleBackColor = true;
            this.chkLastLayerOpaque.Visible = false;
            this.chkLastLayerOpaque.CheckedChanged += new System.EventHandler(this.chkLastLayerOpaque_CheckedChanged);
            // 
            // chkLinkColor
            // 
            this.chkLinkColor.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkLinkColor.AutoSize = true;
            this.chkLinkColor.Checked = true;
            this.chkLinkColor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLinkColor.Location = new System.Drawing.Point(16, 196);
            this.chkLinkColor.Name = "chkLinkColor";
            this.chkLinkColor.Size = new System.Drawing.Size(169, 17);
            this.chkLinkColor.TabIndex = 24;
            this.chkLinkColor.Text = "Link geometry and label colors";
            this.chkLinkColor.UseVisualStyleBackColor = true;
            this.chkLinkColor.CheckedChanged += new System.EventHandler(this.chkLinkColor_CheckedChanged);
            // 
            // gridLayers
            // 
            this.gridLayers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.gridLayers.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gridLayers.EnableEdit = true;
            this.gridLayers.EnableSort = true;
            this.gridLayers.Location = new System.Drawing.Point(16, 16);
            this.gridLayers.Name = "gridLayers";
            this.gridLayers.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.gridLayers.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.gridLayers.Size = new System.Drawing.Size(848, 172);
            this.gridLayers.TabIndex = 23;
            this.gridLayers.TabStop = true;
            this.gridLayers.ToolTipText = Localization.Language.draw_lblCoords;
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.chkVisible);
            this.tabGeneral.Controls.Add(this.txtTransN);
            this.tabGeneral.Controls.Add(this.txtTransE);
            this.tabGeneral.Controls.Add(this.lblTransN);
            this.tabGeneral.Controls.Add(this.lblTransE);
            this.tabGeneral.Controls.Add(this.chkTranslation);
            this.tabGeneral.Controls.Add(this.lblTranslation);
            this.tabGeneral.Controls.Add(this.cboTranslation);
            this.tabGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabGeneral.Size = new System.Drawing.Size(883, 227);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.Text = "General options";
            this.tabGeneral.UseVisualStyleBackColor = true;
            // 
            // chkVisible
            // 
            this.chkVisible.AutoSize = true;
            this.chkVisible.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkVisible.Location = new System.Drawing.Point(16, 16);
            this.chkVisible.Name = "chkVisible";
            this.chkVisible.Size = new System.Drawing.Size(121, 17);
            this.chkVisible.TabIndex = 62;
            this.chkVisible.Text = "Display this view";
            this.chkVisible.UseVisualStyleBackColor = true;
            this.chkVisible.CheckedChanged += new System.EventHandler(this.chkVisible_CheckedChanged);
            // 
            // txtTransN
            // 
            this.txtTransN.Enabled = false;
            this.txtTransN.Location = new System.Drawing.Point(384, 80);
            this.txtTransN.Name = "txtTransN";
            this.txtTransN.Size = new System.Drawing.Size(104, 20);
            this.txtTransN.TabIndex = 60;
            this.txtTransN.Text = "0.0";
            this.txtTransN.TextChanged += new System.EventHandler(this.txtTransN_TextChanged);
            // 
            // txtTransE
            // 
            this.txtTransE.Enabled = false;
            this.txtTransE.Location = new System.Drawing.Point(272, 80);
            this.txtTransE.Name = "txtTransE";
            this.txtTransE.Size = new System.Drawing.Size(104, 20);
            this.txtTransE.TabIndex = 3;
            this.txtTransE.Text = "0.0";
            this.txtTransE.TextChanged += new System.EventHandler(this.txtTransE_TextChanged);
            // 
            // lblTransN
            // 
            this.lblTransN.Enabled = false;
            this.lblTransN.Location = new System.Drawing.Point(384, 64);
            this.lblTransN.Name = "lblTransN";
            this.lblTransN.Size = new System.Drawing.Size(112, 16);
            this.lblTransN.TabIndex = 61;
            this.lblTransN.Text = "North [m]:";
            // 
            // lblTransE
            // 
            this.lblTransE.Enabled = false;
            this.lblTransE.Location = new System.Drawing.Point(272, 64);
            this.lblTransE.Name = "lblTransE";
            this.lblTransE.Size = new System.Drawing.Size(112, 16);
            this.lblTransE.TabIndex = 57;
            this.lblTransE.Text = "East [m]:";
            // 
            // chkTranslation
            // 
            this.chkTranslation.AutoSize = true;
            this.chkTranslation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkTranslation.Location = new System.Drawing.Point(16, 40);
            this.chkTranslation.Name = "chkTranslation";
            this.chkTranslation.Size = new System.Drawing.Size(115, 17);
            this.chkTranslation.TabIndex = 1;
            this.chkTranslation.Text = "Apply a translation:";
            this.chkTranslation.UseVisualStyleBackColor = true;
            this.chkTranslation.CheckedChanged += new System.EventHandler(this.chkTranslation_CheckedChanged);
            // 
            // lblTranslation
            // 
            this.lblTranslation.Enabled = false;
            this.lblTranslation.Location = new System.Drawing.Point(40, 64);
            this.lblTranslation.Name = "lblTranslation";
            this.lblTranslation.Size = new System.Drawing.Size(216, 16);
            this.lblTranslation.TabIndex = 36;
            this.lblTranslation.Text = "Type:";
            // 
            // cboTranslation
            // 
            this.cboTranslation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTranslation.Enabled = false;
            this.cboTranslation.FormattingEnabled = true;
            this.cboTranslation.Items.AddRange(new object[] {
            "LV03 -> LV95",
            "LV95 -> LV03",
            "Civil -> Military",
            "Military -> Civil",
            "Custom"});
            this.cboTranslation.Location = new System.Drawing.Point(40, 80);
            this.cboTranslation.Name = "cboTranslation";
            this.cboTranslation.Size = new System.Drawing.Size(216, 21);
            this.cboTranslation.TabIndex = 2;
            this.cboTranslation.SelectedIndexChanged += new System.EventHandler(this.cboTranslation_SelectedIndexChanged);
            // 
            // tabParameters
            // 
            this.tabParameters.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabParameters.Controls.Add(this.tabGeneral);
            this.tabParameters.Controls.Add(this.tabLayers);
            this.tabParameters.Controls.Add(this.tabFilters);
            this.tabParameters.Location = new System.Drawing.Point(8, 56);
            this.tabParameters.Name = "tabParameters";
            this.tabParameters.SelectedIndex = 0;
            this.tabParameters.Size = new System.Drawing.Size(891, 253);
            this.tabParameters.TabIndex = 71;
            // 
            // tabFilters
            // 
            this.tabFilters.Controls.Add(this.panFilter);
            this.tabFilters.Location = new System.Drawing.Point(4, 22);
            this.tabFilters.Name = "tabFilters";
            this.tabFilters.Size = new System.Drawing.Size(883, 227);
            this.tabFilters.TabIndex = 2;
            this.tabFilters.Text = "Display filters";
            this.tabFilters.UseVisualStyleBackColor = true;
            // 
            // panFilter
            // 
            this.panFilter.BackColor = System.Drawing.SystemColors.Control;
            this.panFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panFilter.Location = new System.Drawing.Point(0, 0);
            this.panFilter.Name = "panFilter";
            this.panFilter.Size = new System.Drawing.Size(883, 227);
            this.panFilter.TabIndex = 64;
            // 
            // cboView
            // 
            this.cboView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cboView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboView.FormattingEnabled = true;
            this.cboView.Items.AddRange(new object[] {
            "Civil -> Military",
            "Custom",
            "LV03 -> LV95",
            "LV95 -> LV03",
            "Military -> Civil"});
            this.cboView.Location = new System.Drawing.Point(8, 24);
            this.cboView.Name = "cboView";
            this.cboView.Size = new System.Drawing.Size(891, 21);
            this.cboView.Sorted = true;
            this.cboView.TabIndex = 72;
            this.cboView.SelectedIndexChanged += new System.EventHandler(this.cboView_SelectedIndexChanged);
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.btnApply);
            this.panBottom.Controls.Add(this.btnCancel);
            this.panBottom.Controls.Add(this.btnOk);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Location = new System.Drawing.Point(0, 318);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(908, 40);
            this.panBottom.TabIndex = 73;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnApply.Location = new System.Drawing.Point(640, 8);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(80, 23);
            this.btnApply.TabIndex = 25;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(816, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 27;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(728, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 26;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ViewPropertiesWindow
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(908, 358);
            this.Controls.Add(this.panBottom);
            this.Controls.Add(this.cboView);
            this.Controls.Add(this.tabParameters);
            this.Controls.Add(this.lblName);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(540, 390);
            this.Name = "ViewPropertiesWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "View properties";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ViewPropertiesWindow_FormClosing);
            this.Load += new System.EventHandler(this.ViewPropertiesWindow_Load);
            this.tabLayers.ResumeLayout(false);
            this.tabLayers.PerformLayout();
            this.tabGeneral.ResumeLayout(false);
            this.tabGeneral.PerformLayout();
            this.tabParameters.ResumeLayout(false);
            this.tabFilters.ResumeLayout(false);
            this.panBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
