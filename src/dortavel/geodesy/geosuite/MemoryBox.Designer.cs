namespace dortavel.geodesy.geosuite
{
    partial class MemoryBox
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
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.lblText = new System.Windows.Forms.Label();
            this.panButtons = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNoAll = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.btnYesAll = new System.Windows.Forms.Button();
            this.btnYes = new System.Windows.Forms.Button();
            this.panButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // picIcon
            // 
            this.picIcon.Location = new System.Drawing.Point(12, 12);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(32, 32);
            // 
            // lblText
            // 
            this.lblText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblText.Location = new System.Drawing.Point(56, 12);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(386, 74);
            // 
            // panButtons
            // 
            this.panButtons.Controls.Add(this.btnCancel);
            this.panButtons.Controls.Add(this.btnNoAll);
            this.panButtons.Controls.Add(this.btnNo);
            this.panButtons.Controls.Add(this.btnYesAll);
            this.panButtons.Controls.Add(this.btnYes);
            this.panButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panButtons.Name = "panButtons";
            this.panButtons.Size = new System.Drawing.Size(454, 42);
            // 
            // btnCancel, btnNoAll, btnNo, btnYesAll, btnYes (Tag = the answer they give)
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Location = new System.Drawing.Point(366, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.Tag = dortavel.geodesy.geosuite.MemoryBoxResult.Cancel;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btn_Click);
            this.btnNoAll.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnNoAll.Location = new System.Drawing.Point(280, 10);
            this.btnNoAll.Name = "btnNoAll";
            this.btnNoAll.Size = new System.Drawing.Size(80, 23);
            this.btnNoAll.Tag = dortavel.geodesy.geosuite.MemoryBoxResult.NoToAll;
            this.btnNoAll.Text = "No to all";
            this.btnNoAll.Click += new System.EventHandler(this.btn_Click);
            this.btnNo.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnNo.Location = new System.Drawing.Point(194, 10);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(80, 23);
            this.btnNo.Tag = dortavel.geodesy.geosuite.MemoryBoxResult.No;
            this.btnNo.Text = "No";
            this.btnNo.Click += new System.EventHandler(this.btn_Click);
            this.btnYesAll.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnYesAll.Location = new System.Drawing.Point(108, 10);
            this.btnYesAll.Name = "btnYesAll";
            this.btnYesAll.Size = new System.Drawing.Size(80, 23);
            this.btnYesAll.Tag = dortavel.geodesy.geosuite.MemoryBoxResult.YesToAll;
            this.btnYesAll.Text = "Yes to all";
            this.btnYesAll.Click += new System.EventHandler(this.btn_Click);
            this.btnYes.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnYes.Location = new System.Drawing.Point(22, 10);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(80, 23);
            this.btnYes.Tag = dortavel.geodesy.geosuite.MemoryBoxResult.Yes;
            this.btnYes.Text = "Yes";
            this.btnYes.Click += new System.EventHandler(this.btn_Click);
            // 
            // MemoryBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 132);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.panButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MemoryBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.panButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox picIcon;
        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.Panel panButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNoAll;
        private System.Windows.Forms.Button btnNo;
        private System.Windows.Forms.Button btnYesAll;
        private System.Windows.Forms.Button btnYes;
    }
}
