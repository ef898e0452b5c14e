/*
 * Provides a borderless settings panel with no icon or taskbar entry, where the user picks the
 * influence area by point count or by radius, a nodal function, neighbor counts and a radius. Its
 * text boxes, radio buttons and combo box are internal, so other code can read them. The
 * constructor builds the controls, applies localisation, then selects the first nodal function.
 * Both radio buttons feed one handler that rebuilds the combo list and switches which inputs are
 * enabled.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using dortavel.geodesy.transint;

namespace dortavel.geodesy.geosuite.transformer.transint
{
	public class IntShepardPanel : Form
	{
        private System.ComponentModel.IContainer components = null;

        internal System.Windows.Forms.TextBox txtRadius;
        #region " Windows-Code "

        private System.Windows.Forms.Label lblRadius;
        private System.Windows.Forms.Label lblNq;
        internal System.Windows.Forms.TextBox txtNq;
        internal System.Windows.Forms.TextBox txtNw;
        private System.Windows.Forms.Label lblNw;
        private System.Windows.Forms.Label lblNodalFunc;
        private System.Windows.Forms.Label lblAlgorithm;
        internal System.Windows.Forms.RadioButton radAlgorithmStd;
        internal System.Windows.Forms.RadioButton radAlgorithmRadius;
        internal System.Windows.Forms.ComboBox cboNodalFunc;
        private System.Windows.Forms.Label lblNqAuto;
        private System.Windows.Forms.Label lblNwAuto;

        public IntShepardPanel()
		{
            InitializeComponent();          
			
			// Die Localisations einsetzen
			MainForm.UpdateUI(this);
			// After localisation, literal backslash-n sequences in this text become real line
			// breaks.
			lblNwAuto.Text = lblNwAuto.Text.Replace(@"\n", "\n");

			// Selection setzen
			cboNodalFunc.SelectedIndex = 0;
		}

		/// <summary>
		/// Rebuilds the list from scratch, so running it for both radio buttons on one switch gives
		/// the same result. Point-count mode loads the four entries ints_cboNodalFunc0 to
		/// ints_cboNodalFunc3 and selects the last one. Radius mode loads a single entry.
		/// </summary>
		private void radAlgorithmStd_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			cboNodalFunc.Items.Clear();
			if (radAlgorithmStd.Checked)
			{
				for ( int n = 0; n < 4; n++ )
				{
					cboNodalFunc.Items.Add(MainForm.LangResx.GetString("ints_cboNodalFunc" + n, MainForm.LangCulture));
				}
				cboNodalFunc.SelectedIndex = 3;
			}
			else
			{
				cboNodalFunc.Items.Add(MainForm.LangResx.GetString("ints_cboNodalFuncRadius", MainForm.LangCulture));
				cboNodalFunc.SelectedIndex = 0;
			}
			lblNw.Enabled = radAlgorithmStd.Checked;
			lblNwAuto.Enabled = radAlgorithmStd.Checked;
			txtNw.Enabled = radAlgorithmStd.Checked;
			// A disabled neighbor field is cleared, so it is left empty.
			if (!(txtNw.Enabled))
				txtNw.Text = "";
			lblNq.Enabled = radAlgorithmStd.Checked;
			lblNqAuto.Enabled = radAlgorithmStd.Checked;
			txtNq.Enabled = radAlgorithmStd.Checked;
			if (!(txtNq.Enabled))
				txtNq.Text = "";
			lblRadius.Enabled = radAlgorithmRadius.Checked;
			txtRadius.Enabled = radAlgorithmRadius.Checked;
		}

		private void radAlgorithmRadius_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			radAlgorithmStd_CheckedChanged(sender, e);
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
            this.txtRadius = new System.Windows.Forms.TextBox();
            this.lblRadius = new System.Windows.Forms.Label();
            this.radAlgorithmStd = new System.Windows.Forms.RadioButton();
            this.radAlgorithmRadius = new System.Windows.Forms.RadioButton();
            this.lblNq = new System.Windows.Forms.Label();
            this.txtNq = new System.Windows.Forms.TextBox();
            this.txtNw = new System.Windows.Forms.TextBox();
            this.lblNw = new System.Windows.Forms.Label();
            this.lblNodalFunc = new System.Windows.Forms.Label();
            this.cboNodalFunc = new System.Windows.Forms.ComboBox();
            this.lblAlgorithm = new System.Windows.Forms.Label();
            this.lblNqAuto = new System.Windows.Forms.Label();
            this.lblNwAuto = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtRadius
            // 
            this.txtRadius.Enabled = false;
            this.txtRadius.Location = new System.Drawing.Point(8, 104);
            this.txtRadius.Name = "txtRadius";
            this.txtRadius.Size = new System.Drawing.Size(104, 20);
            this.txtRadius.TabIndex = 4;
            this.txtRadius.Text = "1000.0";
            // 
            // lblRadius
            // 
            this.lblRadius.Enabled = false;
            this.lblRadius.Location = new System.Drawing.Point(8, 88);
            this.lblRadius.Name = "lblRadius";
            this.lblRadius.Size = new System.Drawing.Size(136, 16);
            this.lblRadius.TabIndex = 65;
            this.lblRadius.Text = "Radius [m]:";
            // 
            // radAlgorithmStd
            // 
            this.radAlgorithmStd.AutoSize = true;
            this.radAlgorithmStd.Checked = true;
            this.radAlgorithmStd.Location = new System.Drawing.Point(176, 8);
            this.radAlgorithmStd.Name = "radAlgorithmStd";
            this.radAlgorithmStd.Size = new System.Drawing.Size(105, 17);
            this.radAlgorithmStd.TabIndex = 0;
            this.radAlgorithmStd.TabStop = true;
            this.radAlgorithmStd.Text = "Number of points";
            this.radAlgorithmStd.UseVisualStyleBackColor = true;
            this.radAlgorithmStd.CheckedChanged += new System.EventHandler(this.radAlgorithmStd_CheckedChanged);
            // 
            // radAlgorithmRadius
            // 
            this.radAlgorithmRadius.AutoSize = true;
            this.radAlgorithmRadius.Location = new System.Drawing.Point(368, 8);
            this.radAlgorithmRadius.Name = "radAlgorithmRadius";
            this.radAlgorithmRadius.Size = new System.Drawing.Size(58, 17);
            this.radAlgorithmRadius.TabIndex = 1;
            this.radAlgorithmRadius.Text = "Radius";
            this.radAlgorithmRadius.UseVisualStyleBackColor = true;
            this.radAlgorithmRadius.CheckedChanged += new System.EventHandler(this.radAlgorithmRadius_CheckedChanged);
            // 
            // lblNq
            // 
            this.lblNq.Location = new System.Drawing.Point(256, 40);
            this.lblNq.Name = "lblNq";
            this.lblNq.Size = new System.Drawing.Size(208, 16);
            this.lblNq.TabIndex = 68;
            this.lblNq.Text = "Nodal function neighbors:";
            // 
            // txtNq
            // 
            this.txtNq.Location = new System.Drawing.Point(256, 56);
            this.txtNq.Name = "txtNq";
            this.txtNq.Size = new System.Drawing.Size(104, 20);
            this.txtNq.TabIndex = 3;
            // 
            // txtNw
            // 
            this.txtNw.Location = new System.Drawing.Point(256, 104);
            this.txtNw.Name = "txtNw";
            this.txtNw.Size = new System.Drawing.Size(104, 20);
            this.txtNw.TabIndex = 5;
            // 
            // lblNw
            // 
            this.lblNw.Location = new System.Drawing.Point(256, 88);
            this.lblNw.Name = "lblNw";
            this.lblNw.Size = new System.Drawing.Size(184, 16);
            this.lblNw.TabIndex = 70;
            this.lblNw.Text = "Weighting neighbors:";
            // 
            // lblNodalFunc
            // 
            this.lblNodalFunc.Location = new System.Drawing.Point(8, 40);
            this.lblNodalFunc.Name = "lblNodalFunc";
            this.lblNodalFunc.Size = new System.Drawing.Size(176, 16);
            this.lblNodalFunc.TabIndex = 72;
            this.lblNodalFunc.Text = "Nodal function:";
            // 
            // cboNodalFunc
            // 
            this.cboNodalFunc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNodalFunc.FormattingEnabled = true;
            this.cboNodalFunc.Items.AddRange(new object[] {
            "Constant",
            "Linear",
            "Fast Linear",
            "Quadratic"});
            this.cboNodalFunc.Location = new System.Drawing.Point(8, 56);
            this.cboNodalFunc.Name = "cboNodalFunc";
            this.cboNodalFunc.Size = new System.Drawing.Size(240, 21);
            this.cboNodalFunc.TabIndex = 2;
            // 
            // lblAlgorithm
            // 
            this.lblAlgorithm.Location = new System.Drawing.Point(8, 8);
            this.lblAlgorithm.Name = "lblAlgorithm";
            this.lblAlgorithm.Size = new System.Drawing.Size(168, 16);
            this.lblAlgorithm.TabIndex = 74;
            this.lblAlgorithm.Text = "Influence area:";
            // 
            // lblNqAuto
            // 
            this.lblNqAuto.Location = new System.Drawing.Point(368, 58);
            this.lblNqAuto.Name = "lblNqAuto";
            this.lblNqAuto.Size = new System.Drawing.Size(168, 16);
            this.lblNqAuto.TabIndex = 75;
            this.lblNqAuto.Text = "(empty = automatic)";
            // 
            // lblNwAuto
            // 
            this.lblNwAuto.Location = new System.Drawing.Point(368, 106);
            this.lblNwAuto.Name = "lblNwAuto";
            this.lblNwAuto.Size = new System.Drawing.Size(168, 16);
            this.lblNwAuto.TabIndex = 76;
            this.lblNwAuto.Text = "(empty = automatic)";
            // 
            // IntShepardPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(543, 148);
            this.ControlBox = false;
            this.Controls.Add(this.lblNwAuto);
            this.Controls.Add(this.lblNqAuto);
            this.Controls.Add(this.cboNodalFunc);
            this.Controls.Add(this.lblNodalFunc);
            this.Controls.Add(this.txtNw);
            this.Controls.Add(this.lblNw);
            this.Controls.Add(this.txtNq);
            this.Controls.Add(this.lblNq);
            this.Controls.Add(this.radAlgorithmRadius);
            this.Controls.Add(this.txtRadius);
            this.Controls.Add(this.lblRadius);
            this.Controls.Add(this.radAlgorithmStd);
            this.Controls.Add(this.lblAlgorithm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "IntShepardPanel";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "IntShepardPanel";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
