using System;
using System.Collections.Generic;
using System.Windows.Forms;
using dortavel.geodesy.transint;

namespace dortavel.geodesy.geosuite.transformer.transint
{
	public class IntTransintPanel : Form
	{
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblD0;
        internal System.Windows.Forms.TextBox txtD0;
        #region " Windows-Code "

        private System.Windows.Forms.Label lblWeight;
        private System.Windows.Forms.Label lblWeightComment;
        internal System.Windows.Forms.ComboBox cboWeightPow;
        private System.Windows.Forms.PictureBox picWeight;
        private System.Windows.Forms.Label lblWeightPow;
        internal System.Windows.Forms.TextBox txtCorrRadius;
        internal System.Windows.Forms.CheckBox chkCorrelation;
        internal System.Windows.Forms.RadioButton radCorrAll;
        internal System.Windows.Forms.RadioButton radCorrRadius;

        private System.Windows.Forms.Label lblMinSuppPts;
        internal System.Windows.Forms.TextBox txtMinSuppPts;
        public IntTransintPanel()
		{
            InitializeComponent();
         			
			// Die Localisations einsetzen
			MainForm.UpdateUI(this);

			// Selects setzen
			cboWeightPow.Text = "2.0";
		}

		private void chkCorrelation_CheckedChanged(object sender, System.EventArgs e)
        {
			bool ena;
			ena = chkCorrelation.Checked;
			radCorrAll.Enabled = ena;
			radCorrRadius.Enabled = ena;
			lblD0.Enabled = ena;
			txtD0.Enabled = ena;
			radCorrRadius_CheckedChanged(sender, e);
		}

		private void radCorrRadius_CheckedChanged(object sender, System.EventArgs e)
        {
			txtCorrRadius.Enabled = radCorrRadius.Checked && chkCorrelation.Checked;
			lblMinSuppPts.Enabled = radCorrRadius.Checked && chkCorrelation.Checked;
			txtMinSuppPts.Enabled = radCorrRadius.Checked && chkCorrelation.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		 private void InitializeComponent()
		{
            this.txtD0 = new System.Windows.Forms.TextBox();
            this.lblD0 = new System.Windows.Forms.Label();
            this.lblWeight = new System.Windows.Forms.Label();
            this.cboWeightPow = new System.Windows.Forms.ComboBox();
            this.lblWeightComment = new System.Windows.Forms.Label();
            this.picWeight = new System.Windows.Forms.PictureBox();
            this.lblWeightPow = new System.Windows.Forms.Label();
            this.chkCorrelation = new System.Windows.Forms.CheckBox();
            this.radCorrAll = new System.Windows.Forms.RadioButton();
            this.radCorrRadius = new System.Windows.Forms.RadioButton();
            this.txtCorrRadius = new System.Windows.Forms.TextBox();
            this.lblMinSuppPts = new System.Windows.Forms.Label();
            this.txtMinSuppPts = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picWeight)).BeginInit();
            this.SuspendLayout();
            // 
            // txtD0
            // 
            this.txtD0.Enabled = false;
            this.txtD0.Location = new System.Drawing.Point(216, 173);
            this.txtD0.Name = "txtD0";
            this.txtD0.Size = new System.Drawing.Size(104, 20);
            this.txtD0.TabIndex = 6;
            // 
            // lblD0
            // 
            this.lblD0.AutoSize = true;
            this.lblD0.Enabled = false;
            this.lblD0.Location = new System.Drawing.Point(32, 176);
            this.lblD0.Name = "lblD0";
            this.lblD0.Size = new System.Drawing.Size(82, 13);
            this.lblD0.TabIndex = 62;
            this.lblD0.Text = "Grid size d0 [m]:";
            // 
            // lblWeight
            // 
            this.lblWeight.Location = new System.Drawing.Point(8, 8);
            this.lblWeight.Name = "lblWeight";
            this.lblWeight.Size = new System.Drawing.Size(72, 16);
            this.lblWeight.TabIndex = 64;
            this.lblWeight.Text = "Weigthing:";
            // 
            // cboWeightPow
            // 
            this.cboWeightPow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWeightPow.Enabled = false;
            this.cboWeightPow.FormattingEnabled = true;
            this.cboWeightPow.Items.AddRange(new object[] {
            "1.0",
            "1.5",
            "2.0"});
            this.cboWeightPow.Location = new System.Drawing.Point(168, 20);
            this.cboWeightPow.Name = "cboWeightPow";
            this.cboWeightPow.Size = new System.Drawing.Size(56, 21);
            this.cboWeightPow.TabIndex = 0;
            this.cboWeightPow.Visible = false;
            // 
            // lblWeightComment
            // 
            this.lblWeightComment.Location = new System.Drawing.Point(120, 48);
            this.lblWeightComment.Name = "lblWeightComment";
            this.lblWeightComment.Size = new System.Drawing.Size(240, 20);
            this.lblWeightComment.TabIndex = 67;
            this.lblWeightComment.Text = "(d = distance, p = power parameter)";
            this.lblWeightComment.Visible = false;
            // 
            // picWeight
            // 
            this.picWeight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picWeight.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.int_transint_weight;
            this.picWeight.Location = new System.Drawing.Point(8, 24);
            this.picWeight.Name = "picWeight";
            this.picWeight.Size = new System.Drawing.Size(25, 39);
            this.picWeight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picWeight.TabIndex = 68;
            this.picWeight.TabStop = false;
            // 
            // lblWeightPow
            // 
            this.lblWeightPow.Location = new System.Drawing.Point(120, 24);
            this.lblWeightPow.Name = "lblWeightPow";
            this.lblWeightPow.Size = new System.Drawing.Size(80, 20);
            this.lblWeightPow.TabIndex = 69;
            this.lblWeightPow.Text = "with p =";
            // 
            // chkCorrelation
            // 
            this.chkCorrelation.AutoSize = true;
            this.chkCorrelation.Location = new System.Drawing.Point(8, 72);
            this.chkCorrelation.Name = "chkCorrelation";
            this.chkCorrelation.Size = new System.Drawing.Size(232, 17);
            this.chkCorrelation.TabIndex = 1;
            this.chkCorrelation.Text = "Consider correlation between support points";
            this.chkCorrelation.UseVisualStyleBackColor = true;
            this.chkCorrelation.CheckedChanged += new System.EventHandler(this.chkCorrelation_CheckedChanged);
            // 
            // radCorrAll
            // 
            this.radCorrAll.AutoSize = true;
            this.radCorrAll.Checked = true;
            this.radCorrAll.Enabled = false;
            this.radCorrAll.Location = new System.Drawing.Point(32, 96);
            this.radCorrAll.Name = "radCorrAll";
            this.radCorrAll.Size = new System.Drawing.Size(329, 17);
            this.radCorrAll.TabIndex = 2;
            this.radCorrAll.TabStop = true;
            this.radCorrAll.Text = "Global for the whole perimeter (calculation time can be very long)";
            this.radCorrAll.UseVisualStyleBackColor = true;
            // 
            // radCorrRadius
            // 
            this.radCorrRadius.AutoSize = true;
            this.radCorrRadius.Enabled = false;
            this.radCorrRadius.Location = new System.Drawing.Point(32, 120);
            this.radCorrRadius.Name = "radCorrRadius";
            this.radCorrRadius.Size = new System.Drawing.Size(110, 17);
            this.radCorrRadius.TabIndex = 3;
            this.radCorrRadius.Text = "Search radius [m]:";
            this.radCorrRadius.UseVisualStyleBackColor = true;
            this.radCorrRadius.CheckedChanged += new System.EventHandler(this.radCorrRadius_CheckedChanged);
            // 
            // txtCorrRadius
            // 
            this.txtCorrRadius.Enabled = false;
            this.txtCorrRadius.Location = new System.Drawing.Point(216, 120);
            this.txtCorrRadius.Name = "txtCorrRadius";
            this.txtCorrRadius.Size = new System.Drawing.Size(104, 20);
            this.txtCorrRadius.TabIndex = 4;
            // 
            // lblMinSuppPts
            // 
            this.lblMinSuppPts.Enabled = false;
            this.lblMinSuppPts.Location = new System.Drawing.Point(48, 147);
            this.lblMinSuppPts.Name = "lblMinSuppPts";
            this.lblMinSuppPts.Size = new System.Drawing.Size(176, 20);
            this.lblMinSuppPts.TabIndex = 74;
            this.lblMinSuppPts.Text = "Minimal number of support points:";
            // 
            // txtMinSuppPts
            // 
            this.txtMinSuppPts.Enabled = false;
            this.txtMinSuppPts.Location = new System.Drawing.Point(216, 144);
            this.txtMinSuppPts.Name = "txtMinSuppPts";
            this.txtMinSuppPts.Size = new System.Drawing.Size(104, 20);
            this.txtMinSuppPts.TabIndex = 5;
            // 
            // IntTransintPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(416, 204);
            this.ControlBox = false;
            this.Controls.Add(this.txtMinSuppPts);
            this.Controls.Add(this.lblMinSuppPts);
            this.Controls.Add(this.txtCorrRadius);
            this.Controls.Add(this.radCorrRadius);
            this.Controls.Add(this.radCorrAll);
            this.Controls.Add(this.chkCorrelation);
            this.Controls.Add(this.picWeight);
            this.Controls.Add(this.lblWeightComment);
            this.Controls.Add(this.cboWeightPow);
            this.Controls.Add(this.lblWeight);
            this.Controls.Add(this.txtD0);
            this.Controls.Add(this.lblD0);
            this.Controls.Add(this.lblWeightPow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "IntTransintPanel";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "IntTransintPanel";
            ((System.ComponentModel.ISupportInitialize)(this.picWeight)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
