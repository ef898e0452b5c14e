/*
 * A modal dialog that collects a rectangular area in east and north coordinates, a cell width and
 * height, and optional point numbering with a prefix and a start value. Pressing OK runs
 * CheckFormInputs, which parses each box, writes a default into any empty one, and shows a
 * localized warning on the first bad value while the dialog stays open. DialogResult is set to OK
 * only when every check passes. The caller then reads the values through the internal getters,
 * each of which re-parses the current text rather than keeping the validated numbers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite
{
	/// <summary>
	/// Description résumée de GridPointsWindow.
	/// </summary>
	public class GridPointsWindow : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblUpperRight;
        private System.Windows.Forms.Label lblLowerLeft;
        private System.Windows.Forms.Label lblMax;
        private System.Windows.Forms.Label lblMin;
        private System.Windows.Forms.TextBox txtEmin;
        private System.Windows.Forms.TextBox txtNmin;
        private System.Windows.Forms.TextBox txtEmax;
        private System.Windows.Forms.Label lblCellWidth;
        private System.Windows.Forms.TextBox txtNmax;
        private System.Windows.Forms.TextBox txtCellWidth;
        private System.Windows.Forms.Label lblE;
        private System.Windows.Forms.Label lblN;
        private System.Windows.Forms.Panel panBottom;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox grpGrid;
        private System.Windows.Forms.TextBox txtCellHeight;
        private System.Windows.Forms.Label lblCellHeight;
        private System.Windows.Forms.Label lblCellSize;
        private System.Windows.Forms.CheckBox chkAutoNum;
        private System.Windows.Forms.Label lblNumStart;
        private System.Windows.Forms.TextBox txtNumStart;
        private System.Windows.Forms.Label lblNumPrefix;
        private System.Windows.Forms.TextBox txtNumPrefix;
        public GridPointsWindow()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
		}			

		/// <summary>
		/// btnOk has no DialogResult set in the designer, so this handler is the only way OK closes
		/// the dialog. If a check fails, the dialog stays open with the entered text.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Verifier les valeurs du formulaire
			if (CheckFormInputs()) 
			{
				DialogResult = DialogResult.OK;
			}			
		}

		/// <summary>
		/// The checks run in a fixed order and stop at the first failure: cell width, cell height,
		/// the four extents, the span against the cell size, then the start number if numbering is
		/// on. Empty boxes are filled in place, so the user sees the default afterwards.
		/// </summary>
		private bool CheckFormInputs()
		{
			double x = 0.0;

			// cell width
			if (txtCellWidth.Text.Trim() == "")				
				txtCellWidth.Text = "0.0";

			// An empty width has already become "0.0" and so fails the greater-than-zero test
			// here. A negative value, or text that double.TryParse rejects under the current
			// culture, also fails.
			if (! double.TryParse(txtCellWidth.Text, out x) || x <= 0.0)
			{
				// {NAME} becomes the section label without its colon plus the field label, for
				// example "Cell size [m] (Width:)". The resource strings hold literal \n
				// sequences, which are turned into line breaks here.
				MessageBox.Show(this, Program.LangResx.GetString("grid_msgInputNumericalGt0Error", Program.Options.LangCulture).Replace("{NAME}", (lblCellSize.Text.TrimEnd(':') + " (" + lblCellWidth.Text + ")")).Replace("\\n", "\n"), Program.LangResx.GetString("grid_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// cell height
			x = 0.0;
			if (txtCellHeight.Text.Trim() == "")
				txtCellHeight.Text = "0.0";

			if (! double.TryParse(txtCellHeight.Text, out x) || x <= 0.0)
			{
				MessageBox.Show(this, Program.LangResx.GetString("grid_msgInputNumericalGt0Error", Program.Options.LangCulture).Replace("{NAME}", (lblCellSize.Text.TrimEnd(':') + " (" + lblCellHeight.Text + ")")).Replace("\\n", "\n"), Program.LangResx.GetString("grid_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// grid limits
			double emin = 0.0, nmin = 0.0, emax = 0.0, nmax = 0.0;
			// Unlike the cell size, an empty extent defaults to 0.0 and is accepted. Zero and
			// negative values also pass; only unparsable text is rejected.
			if (txtEmin.Text.Trim() == "")
				txtEmin.Text = "0.0";
			if (!double.TryParse(txtEmin.Text, out emin))
			{
				// Here {NAME} becomes, for example, "E (Minimum)".
				MessageBox.Show(this, Program.LangResx.GetString("grid_msgInputNumericalError", Program.Options.LangCulture).Replace("{NAME}", (lblE.Text.TrimEnd(':') + " (" + lblMin.Text.TrimEnd(':') + ")")).Replace("\\n", "\n"), Program.LangResx.GetString("grid_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (txtNmin.Text.Trim() == "")
				txtNmin.Text = "0.0";
			if (!double.TryParse(txtNmin.Text, out nmin))
			{
				MessageBox.Show(this, Program.LangResx.GetString("grid_msgInputNumericalError", Program.Options.LangCulture).Replace("{NAME}", (lblN.Text.TrimEnd(':') + " (" + lblMin.Text.TrimEnd(':') + ")")).Replace("\\n", "\n"), Program.LangResx.GetString("grid_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (txtEmax.Text.Trim() == "")
				txtEmax.Text = "0.0";
			if (!double.TryParse(txtEmax.Text, out emax))
			{
				MessageBox.Show(this, Program.LangResx.GetString("grid_msgInputNumericalError", Program.Options.LangCulture).Replace("{NAME}", (lblE.Text.TrimEnd(':') + " (" + lblMax.Text.TrimEnd(':') + ")")).Replace("\\n", "\n"), Program.LangResx.GetString("grid_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (txtNmax.Text.Trim() == "")
				txtNmax.Text = "0.0";
			if (!double.TryParse(txtNmax.Text, out nmax))
			{
				MessageBox.Show(this, Program.LangResx.GetString("grid_msgInputNumericalError", Program.Options.LangCulture).Replace("{NAME}", (lblN.Text.TrimEnd(':') + " (" + lblMax.Text.TrimEnd(':') + ")")).Replace("\\n", "\n"), Program.LangResx.GetString("grid_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// The east span is compared with the cell width and the north span with x, which at
			// this point holds the parsed cell height.
			// Math.Abs means min and max may be entered in either order. For example, a width of
			// 10 with E from 0 to 5 is rejected.
			if (Math.Abs(emax - emin) < GetCellSize()[0] || Math.Abs(nmin - nmax) < x)
			{
				MessageBox.Show(this, Program.LangResx.GetString("grid_msgInputPerimeterMinMaxError", Program.Options.LangCulture).Replace("\\n", "\n"), Program.LangResx.GetString("grid_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// The start number is checked only while numbering is enabled. The prefix is free text
			// and is never checked.
			if (chkAutoNum.Checked)
			{
				int xi = 0;
				if (txtNumStart.Text.Trim() == "")
					txtNumStart.Text = "0";

				if (!int.TryParse(txtNumStart.Text, out xi))
				{
					// Here {NAME} becomes, for example, "Start at (Automatic numbering for point
					// names)".
					MessageBox.Show(this, Program.LangResx.GetString("grid_msgInputIntegerError", Program.Options.LangCulture).Replace("{NAME}", (lblNumStart.Text.TrimEnd(':') + " (" + chkAutoNum.Text.TrimEnd(':') + ")")).Replace("\\n", "\n"), Program.LangResx.GetString("grid_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}

			return true;
		}
        private void GridPointsWindow_Load(object sender, System.EventArgs e)
        {
            MainForm.UpdateUI(this);
        }
        /// <summary>
        /// Returns {emin, nmin, emax, nmax} in that order, as entered, so a min may exceed its max.
        /// Text that does not parse yields 0; after a successful OK, every box parses.
        /// </summary>
        internal double[] GetExtents()
        {
            double emin = 0.0, nmin = 0.0, emax = 0.0, nmax = 0.0;
            double.TryParse(txtEmin.Text, out emin);
            double.TryParse(txtNmin.Text, out nmin);
            double.TryParse(txtEmax.Text, out emax);
            double.TryParse(txtNmax.Text, out nmax);

            return new double[] { emin, nmin, emax, nmax };
        }
        /// <summary>
        /// Returns {width, height}. CheckFormInputs also calls it to get the width for the span
        /// test.
        /// </summary>
        internal double[] GetCellSize()
        {
            double width = 0.0, height = 0.0;
            double.TryParse(txtCellWidth.Text, out width);
            double.TryParse(txtCellHeight.Text, out height);

            return new double[] { width, height };
        }
        internal bool GetAutoNum()
        {
            return chkAutoNum.Checked;
        }
        internal string GetNumPrefix()
        {
            return txtNumPrefix.Text;
        }
        /// <summary>
        /// The start box is validated only when numbering is on. Otherwise, unparsable text returns
        /// 0, because int.TryParse overwrites the initial 1.
        /// </summary>
        internal int GetNumStartAt()
        {
            int numStart = 1;
            int.TryParse(txtNumStart.Text, out numStart);
            return numStart;
        }

        /// <summary>
        /// Keeps the prefix and start controls enabled only while numbering is checked. The
        /// designer starts them disabled to match the unchecked box.
        /// </summary>
        private void chkAutoNum_CheckedChanged(object sender, EventArgs e)
        {
            bool chk = chkAutoNum.Checked;
            lblNumPrefix.Enabled = chk;
            txtNumPrefix.Enabled = chk;
            lblNumStart.Enabled = chk;
            txtNumStart.Enabled = chk;
        }

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // disposing is false on the finalizer path, where other managed objects must not be
            // touched.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Code généré par le Concepteur Windows Form
        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridPointsWindow));
            this.lblUpperRight = new System.Windows.Forms.Label();
            this.lblLowerLeft = new System.Windows.Forms.Label();
            this.lblMax = new System.Windows.Forms.Label();
            this.lblMin = new System.Windows.Forms.Label();
            this.txtEmin = new System.Windows.Forms.TextBox();
            this.txtNmin = new System.Windows.Forms.TextBox();
            this.txtEmax = new System.Windows.Forms.TextBox();
            this.lblCellWidth = new System.Windows.Forms.Label();
            this.txtNmax = new System.Windows.Forms.TextBox();
            this.txtCellWidth = new System.Windows.Forms.TextBox();
            this.lblE = new System.Windows.Forms.Label();
            this.lblN = new System.Windows.Forms.Label();
            this.panBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.grpGrid = new System.Windows.Forms.GroupBox();
            this.lblNumStart = new System.Windows.Forms.Label();
            this.txtNumStart = new System.Windows.Forms.TextBox();
            this.lblNumPrefix = new System.Windows.Forms.Label();
            this.txtNumPrefix = new System.Windows.Forms.TextBox();
            this.chkAutoNum = new System.Windows.Forms.CheckBox();
            this.lblCellSize = new System.Windows.Forms.Label();
            this.txtCellHeight = new System.Windows.Forms.TextBox();
            this.lblCellHeight = new System.Windows.Forms.Label();
            this.panBottom.SuspendLayout();
            this.grpGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblUpperRight
            // 
            this.lblUpperRight.Location = new System.Drawing.Point(344, 64);
            this.lblUpperRight.Name = "lblUpperRight";
            this.lblUpperRight.Size = new System.Drawing.Size(152, 16);
            this.lblUpperRight.TabIndex = 92;
            this.lblUpperRight.Text = "(upper right corner)";
            this.lblUpperRight.Visible = false;
            // 
            // lblLowerLeft
            // 
            this.lblLowerLeft.Location = new System.Drawing.Point(344, 40);
            this.lblLowerLeft.Name = "lblLowerLeft";
            this.lblLowerLeft.Size = new System.Drawing.Size(152, 16);
            this.lblLowerLeft.TabIndex = 91;
            this.lblLowerLeft.Text = "(lower left corner)";
            this.lblLowerLeft.Visible = false;
            // 
            // lblMax
            // 
            this.lblMax.Location = new System.Drawing.Point(16, 64);
            this.lblMax.Name = "lblMax";
            this.lblMax.Size = new System.Drawing.Size(88, 21);
            this.lblMax.TabIndex = 90;
            this.lblMax.Text = "Maximum:";
            // 
            // lblMin
            // 
            this.lblMin.Location = new System.Drawing.Point(16, 40);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(88, 21);
            this.lblMin.TabIndex = 89;
            this.lblMin.Text = "Minimum:";
            // 
            // txtEmin
            // 
            this.txtEmin.Location = new System.Drawing.Point(120, 40);
            this.txtEmin.Name = "txtEmin";
            this.txtEmin.Size = new System.Drawing.Size(104, 20);
            this.txtEmin.TabIndex = 0;
            // 
            // txtNmin
            // 
            this.txtNmin.Location = new System.Drawing.Point(232, 40);
            this.txtNmin.Name = "txtNmin";
            this.txtNmin.Size = new System.Drawing.Size(104, 20);
            this.txtNmin.TabIndex = 1;
            // 
            // txtEmax
            // 
            this.txtEmax.Location = new System.Drawing.Point(120, 64);
            this.txtEmax.Name = "txtEmax";
            this.txtEmax.Size = new System.Drawing.Size(104, 20);
            this.txtEmax.TabIndex = 2;
            // 
            // lblCellWidth
            // 
            this.lblCellWidth.Location = new System.Drawing.Point(120, 104);
            this.lblCellWidth.Name = "lblCellWidth";
            this.lblCellWidth.Size = new System.Drawing.Size(112, 16);
            this.lblCellWidth.TabIndex = 88;
            this.lblCellWidth.Text = "Width:";
            // 
            // txtNmax
            // 
            this.txtNmax.Location = new System.Drawing.Point(232, 64);
            this.txtNmax.Name = "txtNmax";
            this.txtNmax.Size = new System.Drawing.Size(104, 20);
            this.txtNmax.TabIndex = 3;
            // 
            // txtCellWidth
            // 
            this.txtCellWidth.Location = new System.Drawing.Point(120, 120);
            this.txtCellWidth.Name = "txtCellWidth";
            this.txtCellWidth.Size = new System.Drawing.Size(104, 20);
            this.txtCellWidth.TabIndex = 4;
            // 
            // lblE
            // 
            this.lblE.Location = new System.Drawing.Point(120, 24);
            this.lblE.Name = "lblE";
            this.lblE.Size = new System.Drawing.Size(104, 16);
            this.lblE.TabIndex = 86;
            this.lblE.Text = "E:";
            // 
            // lblN
            // 
            this.lblN.Location = new System.Drawing.Point(232, 24);
            this.lblN.Name = "lblN";
            this.lblN.Size = new System.Drawing.Size(104, 16);
            this.lblN.TabIndex = 87;
            this.lblN.Text = "N:";
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.btnCancel);
            this.panBottom.Controls.Add(this.btnOk);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Location = new System.Drawing.Point(0, 249);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(521, 40);
            this.panBottom.TabIndex = 93;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(432, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.Location = new System.Drawing.Point(344, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // grpGrid
            // 
            this.grpGrid.Controls.Add(this.lblNumStart);
            this.grpGrid.Controls.Add(this.txtNumStart);
            this.grpGrid.Controls.Add(this.lblNumPrefix);
            this.grpGrid.Controls.Add(this.txtNumPrefix);
            this.grpGrid.Controls.Add(this.chkAutoNum);
            this.grpGrid.Controls.Add(this.lblCellSize);
            this.grpGrid.Controls.Add(this.txtCellHeight);
            this.grpGrid.Controls.Add(this.lblCellHeight);
            this.grpGrid.Controls.Add(this.lblMin);
            this.grpGrid.Controls.Add(this.lblN);
            this.grpGrid.Controls.Add(this.lblUpperRight);
            this.grpGrid.Controls.Add(this.lblE);
            this.grpGrid.Controls.Add(this.lblLowerLeft);
            this.grpGrid.Controls.Add(this.txtCellWidth);
            this.grpGrid.Controls.Add(this.lblMax);
            this.grpGrid.Controls.Add(this.txtNmax);
            this.grpGrid.Controls.Add(this.lblCellWidth);
            this.grpGrid.Controls.Add(this.txtEmin);
            this.grpGrid.Controls.Add(this.txtEmax);
            this.grpGrid.Controls.Add(this.txtNmin);
            this.grpGrid.Location = new System.Drawing.Point(8, 8);
            this.grpGrid.Name = "grpGrid";
            this.grpGrid.Size = new System.Drawing.Size(504, 232);
            this.grpGrid.TabIndex = 94;
            this.grpGrid.TabStop = false;
            this.grpGrid.Text = "Grid of points settings";
            // 
            // lblNumStart
            // 
            this.lblNumStart.Enabled = false;
            this.lblNumStart.Location = new System.Drawing.Point(232, 184);
            this.lblNumStart.Name = "lblNumStart";
            this.lblNumStart.Size = new System.Drawing.Size(112, 16);
            this.lblNumStart.TabIndex = 100;
            this.lblNumStart.Text = "Start at:";
            // 
            // txtNumStart
            // 
            this.txtNumStart.Enabled = false;
            this.txtNumStart.Location = new System.Drawing.Point(232, 200);
            this.txtNumStart.Name = "txtNumStart";
            this.txtNumStart.Size = new System.Drawing.Size(104, 20);
            this.txtNumStart.TabIndex = 8;
            this.txtNumStart.Text = "1";
            // 
            // lblNumPrefix
            // 
            this.lblNumPrefix.Enabled = false;
            this.lblNumPrefix.Location = new System.Drawing.Point(120, 184);
            this.lblNumPrefix.Name = "lblNumPrefix";
            this.lblNumPrefix.Size = new System.Drawing.Size(112, 16);
            this.lblNumPrefix.TabIndex = 98;
            this.lblNumPrefix.Text = "Prefix:";
            // 
            // txtNumPrefix
            // 
            this.txtNumPrefix.Enabled = false;
            this.txtNumPrefix.Location = new System.Drawing.Point(120, 200);
            this.txtNumPrefix.Name = "txtNumPrefix";
            this.txtNumPrefix.Size = new System.Drawing.Size(104, 20);
            this.txtNumPrefix.TabIndex = 7;
            // 
            // chkAutoNum
            // 
            this.chkAutoNum.AutoSize = true;
            this.chkAutoNum.Location = new System.Drawing.Point(16, 160);
            this.chkAutoNum.Name = "chkAutoNum";
            this.chkAutoNum.Size = new System.Drawing.Size(200, 17);
            this.chkAutoNum.TabIndex = 6;
            this.chkAutoNum.Text = "Automatic numbering for point names";
            this.chkAutoNum.UseVisualStyleBackColor = true;
            this.chkAutoNum.CheckedChanged += new System.EventHandler(this.chkAutoNum_CheckedChanged);
            // 
            // lblCellSize
            // 
            this.lblCellSize.Location = new System.Drawing.Point(16, 120);
            this.lblCellSize.Name = "lblCellSize";
            this.lblCellSize.Size = new System.Drawing.Size(104, 16);
            this.lblCellSize.TabIndex = 95;
            this.lblCellSize.Text = "Cell size [m]:";
            // 
            // txtCellHeight
            // 
            this.txtCellHeight.Location = new System.Drawing.Point(232, 120);
            this.txtCellHeight.Name = "txtCellHeight";
            this.txtCellHeight.Size = new System.Drawing.Size(104, 20);
            this.txtCellHeight.TabIndex = 5;
            // 
            // lblCellHeight
            // 
            this.lblCellHeight.Location = new System.Drawing.Point(232, 104);
            this.lblCellHeight.Name = "lblCellHeight";
            this.lblCellHeight.Size = new System.Drawing.Size(112, 16);
            this.lblCellHeight.TabIndex = 94;
            this.lblCellHeight.Text = "Height:";
            // 
            // GridPointsWindow
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(521, 289);
            this.Controls.Add(this.grpGrid);
            this.Controls.Add(this.panBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GridPointsWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GridPointsWindow";
            this.Load += new System.EventHandler(this.GridPointsWindow_Load);
            this.panBottom.ResumeLayout(false);
            this.grpGrid.ResumeLayout(false);
            this.grpGrid.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
