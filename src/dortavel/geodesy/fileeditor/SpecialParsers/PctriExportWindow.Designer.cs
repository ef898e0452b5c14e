using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace dortavel.geodesy.fileeditor.SpecialParsers
{
	internal class PctriExportWindow : Form
	{
		private System.Globalization.CultureInfo _culture;
		
		private IContainer components;
        private Panel panBottom;
        private Button btnCancel;
        private Button btnOk;
        private GroupBox grpOptions;
        private Label lblMeasTypes;
        private Label lblExportValues;
        internal ComboBox cboMeasTypes;
        internal ComboBox cboExportValues;
        private GroupBox grpGroups;
        private Label lblGroupDir;
        private Label lblGroupDist;
        internal TextBox txtGroupDist;
        internal TextBox txtGroupDir;

        internal PctriExportWindow(System.Globalization.CultureInfo culture)
        {
            InitializeComponent();
            _culture = culture;
        }
        private void btnOk_Click(Object sender, EventArgs e)
        {
            if (CheckFormInputs(CheckFormInputsType.Execution))
            {
                try
                {
                    Properties.Settings.Default.LastPctriExportMeasures = cboMeasTypes.SelectedIndex;
                    Properties.Settings.Default.LastPctriExportValues = cboExportValues.SelectedIndex;
                    Properties.Settings.Default.LastPctriExportGroups = new System.Collections.Specialized.StringCollection();
                    Properties.Settings.Default.LastPctriExportGroups.Add(txtGroupDir.Text.Trim());
                    Properties.Settings.Default.LastPctriExportGroups.Add(txtGroupDist.Text.Trim());
                    Properties.Settings.Default.Save();
                }
                catch (Exception) { }

                btnOk.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                DialogResult = DialogResult.OK;

                btnOk.Enabled = true;
            }
        }

        private bool CheckFormInputs(CheckFormInputsType checkType)
        {
            if (cboMeasTypes.SelectedIndex == -1)
            {
                cboMeasTypes.Focus();
                MessageBox.Show(GridEdit.LangResx.GetString("exce_msgInputMissingError", _culture).Replace("{NAME}",
                    lblMeasTypes.Text.TrimEnd(new char[] { ':' })), GridEdit.LangResx.GetString("exce_msgInputError", _culture).Replace("\\n", "\n"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (cboExportValues.SelectedIndex == -1)
            {
                cboExportValues.Focus();
                MessageBox.Show(GridEdit.LangResx.GetString("exce_msgInputMissingError", _culture).Replace("{NAME}",
                    lblExportValues.Text.TrimEnd(new char[] { ':' })), GridEdit.LangResx.GetString("exce_msgInputError", _culture).Replace("\\n", "\n"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            int dummy = 0;
            if (txtGroupDir.Text.Trim() != "" && !int.TryParse(txtGroupDir.Text, out dummy))
            {
                MessageBox.Show(this, GridEdit.LangResx.GetString("pctr_msgInputNumericalOrEmptyError", _culture).Replace("{NAME}",
                    grpGroups.Text + " - " + lblGroupDir.Text.TrimEnd(new char[] { ':' })).Replace("\\n", "\n"),
                    GridEdit.LangResx.GetString("exce_msgInputError", _culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            dummy = 0;
            if (txtGroupDist.Text.Trim() != "" && !int.TryParse(txtGroupDist.Text, out dummy))
            {
                MessageBox.Show(this, GridEdit.LangResx.GetString("pctr_msgInputNumericalOrEmptyError", _culture).Replace("{NAME}",
                    grpGroups.Text + " - " + lblGroupDist.Text.TrimEnd(new char[] { ':' })).Replace("\\n", "\n"),
                    GridEdit.LangResx.GetString("exce_msgInputError", _culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private void PctriExportWindow_Load(object sender, EventArgs e)
        {
            GridEdit.UpdateUI(this, _culture);

            try
            {
                cboMeasTypes.SelectedIndex = Properties.Settings.Default.LastPctriExportMeasures;
                cboExportValues.SelectedIndex = Properties.Settings.Default.LastPctriExportValues;

                string[] list = new string[] { "", "" };
                if (Properties.Settings.Default.LastPctriExportGroups != null && Properties.Settings.Default.LastPctriExportGroups.Count == 2)
                {
                    list = new string[] { Properties.Settings.Default.LastPctriExportGroups[0], Properties.Settings.Default.LastPctriExportGroups[1] };
                }
                txtGroupDir.Text = list[0];
                txtGroupDist.Text = list[1];
            }
            catch (Exception) { }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Enums

        private enum CheckFormInputsType
        {
            Execution,
            AddFavorite
        }

        #endregion

		#region "Windows Form Designer generated code "
		//Attention: la déclaration suivante est nécessaire au Windows Form Designer.
		//Elle peut être modifiée en utilisant le Windows Form Designer.  
		//Ne la modifiez pas en utilisant l'éditeur de code.
		private void InitializeComponent()
        {
            this.panBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.cboExportValues = new System.Windows.Forms.ComboBox();
            this.lblExportValues = new System.Windows.Forms.Label();
            this.lblMeasTypes = new System.Windows.Forms.Label();
            this.cboMeasTypes = new System.Windows.Forms.ComboBox();
            this.grpGroups = new System.Windows.Forms.GroupBox();
            this.txtGroupDist = new System.Windows.Forms.TextBox();
            this.lblGroupDist = new System.Windows.Forms.Label();
            this.txtGroupDir = new System.Windows.Forms.TextBox();
            this.lblGroupDir = new System.Windows.Forms.Label();
            this.panBottom.SuspendLayout();
            this.grpOptions.SuspendLayout();
            this.grpGroups.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.btnCancel);
            this.panBottom.Controls.Add(this.btnOk);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Location = new System.Drawing.Point(0, 210);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(378, 40);
            this.panBottom.TabIndex = 87;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(286, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(198, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // grpOptions
            // 
            this.grpOptions.Controls.Add(this.cboExportValues);
            this.grpOptions.Controls.Add(this.lblExportValues);
            this.grpOptions.Controls.Add(this.lblMeasTypes);
            this.grpOptions.Controls.Add(this.cboMeasTypes);
            this.grpOptions.Location = new System.Drawing.Point(8, 8);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(360, 128);
            this.grpOptions.TabIndex = 88;
            this.grpOptions.TabStop = false;
            this.grpOptions.Text = "Export measures";
            // 
            // cboExportValues
            // 
            this.cboExportValues.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboExportValues.FormattingEnabled = true;
            this.cboExportValues.Items.AddRange(new object[] {
            "Value in .tri file, nothing if undefined",
            "Value in .tri file, \"1.0\" if undefined",
            "Always \"1.0\" (pre-analysis)"});
            this.cboExportValues.Location = new System.Drawing.Point(16, 88);
            this.cboExportValues.Name = "cboExportValues";
            this.cboExportValues.Size = new System.Drawing.Size(328, 21);
            this.cboExportValues.TabIndex = 1;
            // 
            // lblExportValues
            // 
            this.lblExportValues.Location = new System.Drawing.Point(16, 72);
            this.lblExportValues.Name = "lblExportValues";
            this.lblExportValues.Size = new System.Drawing.Size(208, 16);
            this.lblExportValues.TabIndex = 76;
            this.lblExportValues.Text = "Values:";
            // 
            // lblMeasTypes
            // 
            this.lblMeasTypes.Location = new System.Drawing.Point(16, 24);
            this.lblMeasTypes.Name = "lblMeasTypes";
            this.lblMeasTypes.Size = new System.Drawing.Size(208, 16);
            this.lblMeasTypes.TabIndex = 75;
            this.lblMeasTypes.Text = "Measurement types:";
            // 
            // cboMeasTypes
            // 
            this.cboMeasTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMeasTypes.FormattingEnabled = true;
            this.cboMeasTypes.Items.AddRange(new object[] {
            "H+V+D (combinated measures)",
            "H+V (directions and zenital distances)",
            "D (distances)",
            "Alternated H+V and D (first station H+V, second D)"});
            this.cboMeasTypes.Location = new System.Drawing.Point(16, 40);
            this.cboMeasTypes.Name = "cboMeasTypes";
            this.cboMeasTypes.Size = new System.Drawing.Size(328, 21);
            this.cboMeasTypes.TabIndex = 0;
            // 
            // grpGroups
            // 
            this.grpGroups.Controls.Add(this.txtGroupDist);
            this.grpGroups.Controls.Add(this.lblGroupDist);
            this.grpGroups.Controls.Add(this.txtGroupDir);
            this.grpGroups.Controls.Add(this.lblGroupDir);
            this.grpGroups.Location = new System.Drawing.Point(8, 144);
            this.grpGroups.Name = "grpGroups";
            this.grpGroups.Size = new System.Drawing.Size(360, 56);
            this.grpGroups.TabIndex = 89;
            this.grpGroups.TabStop = false;
            this.grpGroups.Text = "Groups";
            // 
            // txtGroupDist
            // 
            this.txtGroupDist.Location = new System.Drawing.Point(264, 21);
            this.txtGroupDist.MaxLength = 1;
            this.txtGroupDist.Name = "txtGroupDist";
            this.txtGroupDist.Size = new System.Drawing.Size(80, 20);
            this.txtGroupDist.TabIndex = 3;
            // 
            // lblGroupDist
            // 
            this.lblGroupDist.Location = new System.Drawing.Point(200, 24);
            this.lblGroupDist.Name = "lblGroupDist";
            this.lblGroupDist.Size = new System.Drawing.Size(64, 16);
            this.lblGroupDist.TabIndex = 77;
            this.lblGroupDist.Text = "Distances:";
            // 
            // txtGroupDir
            // 
            this.txtGroupDir.Location = new System.Drawing.Point(80, 21);
            this.txtGroupDir.MaxLength = 1;
            this.txtGroupDir.Name = "txtGroupDir";
            this.txtGroupDir.Size = new System.Drawing.Size(80, 20);
            this.txtGroupDir.TabIndex = 2;
            // 
            // lblGroupDir
            // 
            this.lblGroupDir.Location = new System.Drawing.Point(16, 24);
            this.lblGroupDir.Name = "lblGroupDir";
            this.lblGroupDir.Size = new System.Drawing.Size(64, 16);
            this.lblGroupDir.TabIndex = 75;
            this.lblGroupDir.Text = "Directions:";
            // 
            // PctriExportWindow
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(378, 250);
            this.Controls.Add(this.grpGroups);
            this.Controls.Add(this.grpOptions);
            this.Controls.Add(this.panBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PctriExportWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PctriExportWindow";
            this.Load += new System.EventHandler(this.PctriExportWindow_Load);
            this.panBottom.ResumeLayout(false);
            this.grpOptions.ResumeLayout(false);
            this.grpGroups.ResumeLayout(false);
            this.grpGroups.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
