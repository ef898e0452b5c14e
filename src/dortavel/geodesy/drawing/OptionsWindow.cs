/*
 * Presents a dialog for editing the drawing display preferences held in
 * Properties.Settings.Default. On Load a shared UI helper runs first. LoadCurrentValues then
 * copies each setting into a control, and the CheckedChanged handlers raised by those assignments
 * enable or disable the dependent controls. Colours live in their buttons' BackColor until OK,
 * when SaveValues writes every control back, persists the settings and closes the form; Cancel
 * closes without writing. Flags are stored as 1 or 0, and each combo box stores its selected
 * index.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace dortavel.geodesy.drawing
{
	/// <summary>
	/// Settings are read once, in the Load handler, so a value changed elsewhere while the form is
	/// open is not shown, and OK overwrites it with what the controls hold.
	/// </summary>
	public class OptionsWindow : Form
	{
		#region Fields

		/// <summary>
		/// Disposed in Dispose; InitializeComponent never assigns it, so it stays null and the null
		/// check there skips it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Button btnCancel;
		private Button btnOk;
		private GroupBox grpOptions;
		private Button btnNorthColor;
		private Button btnBgColor;
		private Label lblLayersColors;
		private Label lblNorthColor;
		private Label lblBgColor;
		private ComboBox cboLayersColors;
		private ComboBox cboNorthPos;
		private Label lblNorthPos;
		private CheckBox chkShowDortavel;
		private CheckBox chkShowLayers;
		private CheckBox chkShowNorth;
		private CheckBox chkShowLegend;
		private Label lblLabels;
		private CheckBox chkLabelsHalo;
		private CheckBox chkLabelsDisplay;
		private Button btnLabelDefaultFont;
		private Label lblLabelDefaultFont;

		#endregion

		#region Constructor

		public OptionsWindow()
		{
			InitializeComponent();
		}

		#endregion

		#region EventHandlers

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Edits exist only in this form's controls, so closing here discards them.
			this.Close();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			this.SaveValues();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Only a stored 1 checks a box; 0 or any other integer leaves it unchecked. ShowLayers is
		/// assigned before UseDortavelDatasets, so the layers handler enables the datasets box
		/// before the datasets handler decides the legend box.
		/// </summary>
		private void LoadCurrentValues()
		{
			// Load current values from settings file
			this.chkShowLayers.Checked = (Properties.Settings.Default.ShowLayers == 1);
			this.chkShowNorth.Checked = (Properties.Settings.Default.ShowNorth == 1);
			this.chkShowDortavel.Checked = (Properties.Settings.Default.UseDortavelDatasets == 1);
			this.chkShowLegend.Checked = (Properties.Settings.Default.ShowLegend == 1);

			Color bgColor = Properties.Settings.Default.BackgroundColor;
			this.btnBgColor.BackColor = Properties.Settings.Default.BackgroundColor;

			// The combo holds four items, so the stored index must be -1 to 3; any other value
			// makes the SelectedIndex setter throw ArgumentOutOfRangeException out of the Load
			// handler.
			this.cboLayersColors.SelectedIndex = Properties.Settings.Default.LayersDefaultColors;

			Color northColor = Properties.Settings.Default.NorthColor;
			this.btnNorthColor.BackColor = Properties.Settings.Default.NorthColor;
			this.cboNorthPos.SelectedIndex = Properties.Settings.Default.NorthPosition;

			this.chkLabelsDisplay.Checked = (Properties.Settings.Default.AutoShowLabels == 1);
			this.chkLabelsHalo.Checked = (Properties.Settings.Default.AutoShowLabelBackground == 1);
		}

		/// <summary>
		/// Convert.ToInt32 turns each Checked value into 1 or 0, the encoding LoadCurrentValues
		/// reads back. Disabled boxes still save their state, so a datasets choice is kept while
		/// the layers tree is off.
		/// </summary>
		private void SaveValues()
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			// Save values into settings file
			Properties.Settings.Default.ShowLayers = Convert.ToInt32(this.chkShowLayers.Checked);
			Properties.Settings.Default.ShowNorth = Convert.ToInt32(this.chkShowNorth.Checked);
			Properties.Settings.Default.UseDortavelDatasets = Convert.ToInt32(this.chkShowDortavel.Checked);
			Properties.Settings.Default.ShowLegend = Convert.ToInt32(this.chkShowLegend.Checked);
			Properties.Settings.Default.BackgroundColor = this.btnBgColor.BackColor;
			Properties.Settings.Default.LayersDefaultColors = this.cboLayersColors.SelectedIndex;
			Properties.Settings.Default.NorthColor = this.btnNorthColor.BackColor;
			Properties.Settings.Default.NorthPosition = this.cboNorthPos.SelectedIndex;
			Properties.Settings.Default.AutoShowLabels = Convert.ToInt32(this.chkLabelsDisplay.Checked);
			Properties.Settings.Default.AutoShowLabelBackground = Convert.ToInt32(this.chkLabelsHalo.Checked);
			
			// Writes the in-memory values to the settings store; without it the changes last only
			// until the application exits.
			Properties.Settings.Default.Save();

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

			this.Close();
		}

		private void OptionsWindow_Load(object sender, System.EventArgs e)
		{
			// Runs before the values are loaded, so the values and enabled states from
			// LoadCurrentValues are applied after whatever it sets.
			Drawing2D.UpdateUI(this);

			this.LoadCurrentValues();
		}

		#endregion

		#region Controls management

		/// <summary>
		/// BackColor is both the swatch shown and the value SaveValues stores; the dialog opens on
		/// it and only OK replaces it.
		/// </summary>
		private void btnBgColor_Click(object sender, System.EventArgs e)
		{
			ColorDialog oDlgColor = new ColorDialog();
			oDlgColor.AllowFullOpen = true;
			oDlgColor.AnyColor = true;
			oDlgColor.Color = this.btnBgColor.BackColor;
			if(oDlgColor.ShowDialog(this) == DialogResult.OK)
			{
				this.btnBgColor.BackColor = oDlgColor.Color;
			}
		}

		private void btnNorthColor_Click(object sender, System.EventArgs e)
		{
			ColorDialog oDlgColor = new ColorDialog();
			oDlgColor.AllowFullOpen = true;
			oDlgColor.AnyColor = true;
			oDlgColor.Color = this.btnNorthColor.BackColor;
			if(oDlgColor.ShowDialog(this) == DialogResult.OK)
			{
				this.btnNorthColor.BackColor = oDlgColor.Color;
			}
		}

		/// <summary>
		/// Example: unchecking layers disables the datasets box, and that disables the legend box
		/// even while datasets stays checked.
		/// </summary>
		private void chkShowLayers_CheckedChanged(object sender, System.EventArgs e)
		{
			this.chkShowDortavel.Enabled = this.chkShowLayers.Checked;
			this.chkShowLegend.Enabled = (this.chkShowDortavel.Enabled && this.chkShowDortavel.Checked);
		}

		/// <summary>
		/// These four controls start disabled in the designer and simply follow the check box.
		/// </summary>
		private void chkShowNorth_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bEnabled = this.chkShowNorth.Checked;
			this.lblNorthColor.Enabled = bEnabled;
			this.lblNorthPos.Enabled = bEnabled;
			this.btnNorthColor.Enabled = bEnabled;
			this.cboNorthPos.Enabled = bEnabled;
		}

		/// <summary>
		/// Only the legend is re-evaluated here; the datasets box's own Enabled is driven by
		/// chkShowLayers_CheckedChanged.
		/// </summary>
		private void chkShowDortavel_CheckedChanged(object sender, System.EventArgs e)
		{
			this.chkShowLegend.Enabled = (this.chkShowDortavel.Enabled && this.chkShowDortavel.Checked);
		}

		/// <summary>
		/// On OK only the label is restyled; SaveValues does not read its font.
		/// </summary>
		private void btnLabelDefaultFont_Click(object sender, System.EventArgs e)
		{
			FontDialog oDlgFont = new FontDialog();
			oDlgFont.ShowApply = false;
			oDlgFont.ShowColor = false;
			oDlgFont.ShowEffects = true;
			oDlgFont.Font = this.lblLabelDefaultFont.Font;
			if(oDlgFont.ShowDialog() == DialogResult.OK)
			{
				this.lblLabelDefaultFont.Font = oDlgFont.Font;
				this.lblLabelDefaultFont.Refresh();
			}

		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is released only on explicit disposal, not from the finalizer path.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsWindow));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.btnLabelDefaultFont = new System.Windows.Forms.Button();
            this.lblLabelDefaultFont = new System.Windows.Forms.Label();
            this.chkLabelsHalo = new System.Windows.Forms.CheckBox();
            this.chkLabelsDisplay = new System.Windows.Forms.CheckBox();
            this.lblLabels = new System.Windows.Forms.Label();
            this.chkShowLegend = new System.Windows.Forms.CheckBox();
            this.chkShowDortavel = new System.Windows.Forms.CheckBox();
            this.chkShowLayers = new System.Windows.Forms.CheckBox();
            this.chkShowNorth = new System.Windows.Forms.CheckBox();
            this.cboNorthPos = new System.Windows.Forms.ComboBox();
            this.lblNorthPos = new System.Windows.Forms.Label();
            this.cboLayersColors = new System.Windows.Forms.ComboBox();
            this.btnNorthColor = new System.Windows.Forms.Button();
            this.btnBgColor = new System.Windows.Forms.Button();
            this.lblLayersColors = new System.Windows.Forms.Label();
            this.lblNorthColor = new System.Windows.Forms.Label();
            this.lblBgColor = new System.Windows.Forms.Label();
            this.grpOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(226, 338);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(146, 338);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 24);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // grpOptions
            // 
            this.grpOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpOptions.Controls.Add(this.btnLabelDefaultFont);
            this.grpOptions.Controls.Add(this.lblLabelDefaultFont);
            this.grpOptions.Controls.Add(this.chkLabelsHalo);
            this.grpOptions.Controls.Add(this.chkLabelsDisplay);
            this.grpOptions.Controls.Add(this.lblLabels);
            this.grpOptions.Controls.Add(this.chkShowLegend);
            this.grpOptions.Controls.Add(this.chkShowDortavel);
            this.grpOptions.Controls.Add(this.chkShowLayers);
            this.grpOptions.Controls.Add(this.chkShowNorth);
            this.grpOptions.Controls.Add(this.cboNorthPos);
            this.grpOptions.Controls.Add(this.lblNorthPos);
            this.grpOptions.Controls.Add(this.cboLayersColors);
            this.grpOptions.Controls.Add(this.btnNorthColor);
            this.grpOptions.Controls.Add(this.btnBgColor);
            this.grpOptions.Controls.Add(this.lblLayersColors);
            this.grpOptions.Controls.Add(this.lblNorthColor);
            this.grpOptions.Controls.Add(this.lblBgColor);
            this.grpOptions.Location = new System.Drawing.Point(12, 4);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(420, 326);
            this.grpOptions.TabIndex = 4;
            this.grpOptions.TabStop = false;
            // 
            // btnLabelDefaultFont
            // 
            this.btnLabelDefaultFont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLabelDefaultFont.Location = new System.Drawing.Point(328, 312);
            this.btnLabelDefaultFont.Name = "btnLabelDefaultFont";
            this.btnLabelDefaultFont.Size = new System.Drawing.Size(72, 21);
            this.btnLabelDefaultFont.TabIndex = 58;
            this.btnLabelDefaultFont.Text = "Change...";
            this.btnLabelDefaultFont.UseVisualStyleBackColor = true;
            this.btnLabelDefaultFont.Visible = false;
            this.btnLabelDefaultFont.Click += new System.EventHandler(this.btnLabelDefaultFont_Click);
            // 
            // lblLabelDefaultFont
            // 
            this.lblLabelDefaultFont.Location = new System.Drawing.Point(40, 312);
            this.lblLabelDefaultFont.Name = "lblLabelDefaultFont";
            this.lblLabelDefaultFont.Size = new System.Drawing.Size(280, 24);
            this.lblLabelDefaultFont.TabIndex = 56;
            this.lblLabelDefaultFont.Text = "Default font for layer labels";
            this.lblLabelDefaultFont.Visible = false;
            // 
            // chkLabelsHalo
            // 
            this.chkLabelsHalo.AutoSize = true;
            this.chkLabelsHalo.Location = new System.Drawing.Point(40, 288);
            this.chkLabelsHalo.Name = "chkLabelsHalo";
            this.chkLabelsHalo.Size = new System.Drawing.Size(211, 17);
            this.chkLabelsHalo.TabIndex = 55;
            this.chkLabelsHalo.Text = "Automatically add background to labels";
            this.chkLabelsHalo.UseVisualStyleBackColor = true;
            // 
            // chkLabelsDisplay
            // 
            this.chkLabelsDisplay.AutoSize = true;
            this.chkLabelsDisplay.Checked = true;
            this.chkLabelsDisplay.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLabelsDisplay.Location = new System.Drawing.Point(40, 264);
            this.chkLabelsDisplay.Name = "chkLabelsDisplay";
            this.chkLabelsDisplay.Size = new System.Drawing.Size(171, 17);
            this.chkLabelsDisplay.TabIndex = 54;
            this.chkLabelsDisplay.Text = "Automatically show layer labels";
            this.chkLabelsDisplay.UseVisualStyleBackColor = true;
            // 
            // lblLabels
            // 
            this.lblLabels.AutoSize = true;
            this.lblLabels.Location = new System.Drawing.Point(16, 240);
            this.lblLabels.Name = "lblLabels";
            this.lblLabels.Size = new System.Drawing.Size(41, 13);
            this.lblLabels.TabIndex = 53;
            this.lblLabels.Text = "Labels:";
            // 
            // chkShowLegend
            // 
            this.chkShowLegend.AutoSize = true;
            this.chkShowLegend.Enabled = false;
            this.chkShowLegend.Location = new System.Drawing.Point(40, 128);
            this.chkShowLegend.Name = "chkShowLegend";
            this.chkShowLegend.Size = new System.Drawing.Size(235, 17);
            this.chkShowLegend.TabIndex = 52;
            this.chkShowLegend.Text = "Display legend panel (web access / WMTS)";
            this.chkShowLegend.UseVisualStyleBackColor = true;
            // 
            // chkShowDortavel
            // 
            this.chkShowDortavel.AutoSize = true;
            this.chkShowDortavel.Enabled = false;
            this.chkShowDortavel.Location = new System.Drawing.Point(40, 104);
            this.chkShowDortavel.Name = "chkShowDortavel";
            this.chkShowDortavel.Size = new System.Drawing.Size(281, 17);
            this.chkShowDortavel.TabIndex = 51;
            this.chkShowDortavel.Text = "Display dortavel online layers (web access / WMTS)";
            this.chkShowDortavel.UseVisualStyleBackColor = true;
            this.chkShowDortavel.CheckedChanged += new System.EventHandler(this.chkShowDortavel_CheckedChanged);
            // 
            // chkShowLayers
            // 
            this.chkShowLayers.AutoSize = true;
            this.chkShowLayers.Location = new System.Drawing.Point(16, 80);
            this.chkShowLayers.Name = "chkShowLayers";
            this.chkShowLayers.Size = new System.Drawing.Size(111, 17);
            this.chkShowLayers.TabIndex = 50;
            this.chkShowLayers.Text = "Display layers tree";
            this.chkShowLayers.UseVisualStyleBackColor = true;
            this.chkShowLayers.CheckedChanged += new System.EventHandler(this.chkShowLayers_CheckedChanged);
            // 
            // chkShowNorth
            // 
            this.chkShowNorth.AutoSize = true;
            this.chkShowNorth.Location = new System.Drawing.Point(16, 160);
            this.chkShowNorth.Name = "chkShowNorth";
            this.chkShowNorth.Size = new System.Drawing.Size(116, 17);
            this.chkShowNorth.TabIndex = 49;
            this.chkShowNorth.Text = "Display north arrow";
            this.chkShowNorth.UseVisualStyleBackColor = true;
            this.chkShowNorth.CheckedChanged += new System.EventHandler(this.chkShowNorth_CheckedChanged);
            // 
            // cboNorthPos
            // 
            this.cboNorthPos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNorthPos.Enabled = false;
            this.cboNorthPos.FormattingEnabled = true;
            this.cboNorthPos.Items.AddRange(new object[] {
            "Top Left",
            "Top Right",
            "Bottom Left",
            "Bottom Right"});
            this.cboNorthPos.Location = new System.Drawing.Point(216, 200);
            this.cboNorthPos.Name = "cboNorthPos";
            this.cboNorthPos.Size = new System.Drawing.Size(184, 21);
            this.cboNorthPos.TabIndex = 5;
            // 
            // lblNorthPos
            // 
            this.lblNorthPos.AutoSize = true;
            this.lblNorthPos.Enabled = false;
            this.lblNorthPos.Location = new System.Drawing.Point(216, 184);
            this.lblNorthPos.Name = "lblNorthPos";
            this.lblNorthPos.Size = new System.Drawing.Size(75, 13);
            this.lblNorthPos.TabIndex = 48;
            this.lblNorthPos.Text = "North position:";
            // 
            // cboLayersColors
            // 
            this.cboLayersColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLayersColors.FormattingEnabled = true;
            this.cboLayersColors.Items.AddRange(new object[] {
            "Pastel colors",
            "Normal colors",
            "Loud colors",
            "Dark colors"});
            this.cboLayersColors.Location = new System.Drawing.Point(216, 40);
            this.cboLayersColors.Name = "cboLayersColors";
            this.cboLayersColors.Size = new System.Drawing.Size(184, 21);
            this.cboLayersColors.TabIndex = 1;
            // 
            // btnNorthColor
            // 
            this.btnNorthColor.BackColor = System.Drawing.Color.White;
            this.btnNorthColor.Enabled = false;
            this.btnNorthColor.Location = new System.Drawing.Point(40, 200);
            this.btnNorthColor.Name = "btnNorthColor";
            this.btnNorthColor.Size = new System.Drawing.Size(160, 24);
            this.btnNorthColor.TabIndex = 2;
            this.btnNorthColor.UseVisualStyleBackColor = false;
            this.btnNorthColor.Click += new System.EventHandler(this.btnNorthColor_Click);
            // 
            // btnBgColor
            // 
            this.btnBgColor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnBgColor.Location = new System.Drawing.Point(16, 40);
            this.btnBgColor.Name = "btnBgColor";
            this.btnBgColor.Size = new System.Drawing.Size(184, 24);
            this.btnBgColor.TabIndex = 0;
            this.btnBgColor.UseVisualStyleBackColor = false;
            this.btnBgColor.Click += new System.EventHandler(this.btnBgColor_Click);
            // 
            // lblLayersColors
            // 
            this.lblLayersColors.AutoSize = true;
            this.lblLayersColors.Location = new System.Drawing.Point(216, 24);
            this.lblLayersColors.Name = "lblLayersColors";
            this.lblLayersColors.Size = new System.Drawing.Size(105, 13);
            this.lblLayersColors.TabIndex = 45;
            this.lblLayersColors.Text = "Default layers colors:";
            // 
            // lblNorthColor
            // 
            this.lblNorthColor.AutoSize = true;
            this.lblNorthColor.Enabled = false;
            this.lblNorthColor.Location = new System.Drawing.Point(40, 184);
            this.lblNorthColor.Name = "lblNorthColor";
            this.lblNorthColor.Size = new System.Drawing.Size(62, 13);
            this.lblNorthColor.TabIndex = 43;
            this.lblNorthColor.Text = "North color:";
            // 
            // lblBgColor
            // 
            this.lblBgColor.AutoSize = true;
            this.lblBgColor.Location = new System.Drawing.Point(16, 24);
            this.lblBgColor.Name = "lblBgColor";
            this.lblBgColor.Size = new System.Drawing.Size(94, 13);
            this.lblBgColor.TabIndex = 41;
            this.lblBgColor.Text = "Background color:";
            // 
            // OptionsWindow
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(446, 372);
            this.Controls.Add(this.grpOptions);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "OptionsWindow";
            this.Load += new System.EventHandler(this.OptionsWindow_Load);
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
