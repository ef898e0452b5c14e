namespace dortavel.geodesy.geosuite.transformer.magnetic_declination
{
    partial class Main
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblEast = new System.Windows.Forms.Label();
            this.txtEast = new System.Windows.Forms.TextBox();
            this.lblNorth = new System.Windows.Forms.Label();
            this.txtNorth = new System.Windows.Forms.TextBox();
            this.lblEpoch = new System.Windows.Forms.Label();
            this.dtpEpoch = new System.Windows.Forms.DateTimePicker();
            this.chkAnomaly = new System.Windows.Forms.CheckBox();
            this.txtResult = new System.Windows.Forms.TextBox();
            this.btnCalc = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblEast, txtEast, lblNorth, txtNorth (LV03)
            // 
            this.lblEast.Location = new System.Drawing.Point(12, 15);
            this.lblEast.Name = "lblEast";
            this.lblEast.Size = new System.Drawing.Size(150, 20);
            this.lblEast.Text = "East (LV03) [m]:";
            this.txtEast.Location = new System.Drawing.Point(170, 12);
            this.txtEast.Name = "txtEast";
            this.txtEast.Size = new System.Drawing.Size(150, 20);
            this.lblNorth.Location = new System.Drawing.Point(12, 41);
            this.lblNorth.Name = "lblNorth";
            this.lblNorth.Size = new System.Drawing.Size(150, 20);
            this.lblNorth.Text = "North (LV03) [m]:";
            this.txtNorth.Location = new System.Drawing.Point(170, 38);
            this.txtNorth.Name = "txtNorth";
            this.txtNorth.Size = new System.Drawing.Size(150, 20);
            // 
            // lblEpoch, dtpEpoch
            // 
            this.lblEpoch.Location = new System.Drawing.Point(12, 67);
            this.lblEpoch.Name = "lblEpoch";
            this.lblEpoch.Size = new System.Drawing.Size(150, 20);
            this.lblEpoch.Text = "Date";
            this.dtpEpoch.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEpoch.Location = new System.Drawing.Point(170, 64);
            this.dtpEpoch.Name = "dtpEpoch";
            this.dtpEpoch.Size = new System.Drawing.Size(150, 20);
            // 
            // chkAnomaly
            // 
            this.chkAnomaly.Location = new System.Drawing.Point(12, 92);
            this.chkAnomaly.Name = "chkAnomaly";
            this.chkAnomaly.Size = new System.Drawing.Size(308, 20);
            this.chkAnomaly.Text = "Add the local anomaly";
            // 
            // txtResult
            // 
            this.txtResult.Location = new System.Drawing.Point(12, 120);
            this.txtResult.Multiline = true;
            this.txtResult.Name = "txtResult";
            this.txtResult.ReadOnly = true;
            this.txtResult.Size = new System.Drawing.Size(308, 110);
            // 
            // btnCalc, btnClose
            // 
            this.btnCalc.Location = new System.Drawing.Point(150, 240);
            this.btnCalc.Name = "btnCalc";
            this.btnCalc.Size = new System.Drawing.Size(80, 23);
            this.btnCalc.Text = "Calculate";
            this.btnCalc.Click += new System.EventHandler(this.btnCalc_Click);
            this.btnClose.Location = new System.Drawing.Point(240, 240);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // Main
            // 
            this.AcceptButton = this.btnCalc;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(332, 275);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lblEast, this.txtEast, this.lblNorth, this.txtNorth, this.lblEpoch, this.dtpEpoch, this.chkAnomaly, this.txtResult, this.btnCalc, this.btnClose});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Magnetic declination";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblEast;
        private System.Windows.Forms.TextBox txtEast;
        private System.Windows.Forms.Label lblNorth;
        private System.Windows.Forms.TextBox txtNorth;
        private System.Windows.Forms.Label lblEpoch;
        private System.Windows.Forms.DateTimePicker dtpEpoch;
        private System.Windows.Forms.CheckBox chkAnomaly;
        private System.Windows.Forms.TextBox txtResult;
        private System.Windows.Forms.Button btnCalc;
        private System.Windows.Forms.Button btnClose;
    }
}
