namespace dortavel.geodesy.geosuite
{
    partial class IliRulesEditWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.txtSource = new System.Windows.Forms.TextBox();
            this.lblSource = new System.Windows.Forms.Label();
            this.txtNameLv03 = new System.Windows.Forms.TextBox();
            this.lblNameLv03 = new System.Windows.Forms.Label();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.grpLv03 = new System.Windows.Forms.GroupBox();
            this.btnIliLv03 = new System.Windows.Forms.Button();
            this.lblIliLv03 = new System.Windows.Forms.Label();
            this.txtIliLv03 = new System.Windows.Forms.TextBox();
            this.grpLv95 = new System.Windows.Forms.GroupBox();
            this.btnIliLv95 = new System.Windows.Forms.Button();
            this.lblIliLv95 = new System.Windows.Forms.Label();
            this.txtIliLv95 = new System.Windows.Forms.TextBox();
            this.lblNameLv95 = new System.Windows.Forms.Label();
            this.txtNameLv95 = new System.Windows.Forms.TextBox();
            this.cboLanguage = new System.Windows.Forms.ComboBox();
            this.cboTransformation = new System.Windows.Forms.ComboBox();
            this.panBottom.SuspendLayout();
            this.grpLv03.SuspendLayout();
            this.grpLv95.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.btnCancel);
            this.panBottom.Controls.Add(this.btnOk);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Location = new System.Drawing.Point(0, 329);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(498, 39);
            this.panBottom.TabIndex = 10;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(409, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(321, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 11;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // txtSource
            // 
            this.txtSource.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtSource.Location = new System.Drawing.Point(8, 24);
            this.txtSource.Name = "txtSource";
            this.txtSource.Size = new System.Drawing.Size(240, 20);
            this.txtSource.TabIndex = 0;
            // 
            // lblSource
            // 
            this.lblSource.Location = new System.Drawing.Point(8, 8);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(240, 16);
            this.lblSource.TabIndex = 38;
            this.lblSource.Text = "Source / domain:";
            // 
            // txtNameLv03
            // 
            this.txtNameLv03.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtNameLv03.Location = new System.Drawing.Point(16, 40);
            this.txtNameLv03.Name = "txtNameLv03";
            this.txtNameLv03.Size = new System.Drawing.Size(224, 20);
            this.txtNameLv03.TabIndex = 3;
            // 
            // lblNameLv03
            // 
            this.lblNameLv03.Location = new System.Drawing.Point(16, 24);
            this.lblNameLv03.Name = "lblNameLv03";
            this.lblNameLv03.Size = new System.Drawing.Size(216, 16);
            this.lblNameLv03.TabIndex = 40;
            this.lblNameLv03.Text = "Model name in LV03:";
            // 
            // lblLanguage
            // 
            this.lblLanguage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblLanguage.Location = new System.Drawing.Point(256, 8);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(136, 16);
            this.lblLanguage.TabIndex = 44;
            this.lblLanguage.Text = "Language:";
            // 
            // grpLv03
            // 
            this.grpLv03.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpLv03.Controls.Add(this.btnIliLv03);
            this.grpLv03.Controls.Add(this.lblIliLv03);
            this.grpLv03.Controls.Add(this.txtIliLv03);
            this.grpLv03.Controls.Add(this.lblNameLv03);
            this.grpLv03.Controls.Add(this.txtNameLv03);
            this.grpLv03.Location = new System.Drawing.Point(8, 56);
            this.grpLv03.Name = "grpLv03";
            this.grpLv03.Size = new System.Drawing.Size(480, 128);
            this.grpLv03.TabIndex = 2;
            this.grpLv03.TabStop = false;
            this.grpLv03.Text = "LV03";
            // 
            // btnIliLv03
            // 
            this.btnIliLv03.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnIliLv03.Image = dortavel.geodesy.geosuite.Properties.Resources.folder_open;
            this.btnIliLv03.Location = new System.Drawing.Point(440, 88);
            this.btnIliLv03.Name = "btnIliLv03";
            this.btnIliLv03.Size = new System.Drawing.Size(32, 24);
            this.btnIliLv03.TabIndex = 5;
            this.btnIliLv03.UseVisualStyleBackColor = true;
            this.btnIliLv03.Click += new System.EventHandler(this.btnIliLv03_Click);
            // 
            // lblIliLv03
            // 
            this.lblIliLv03.Location = new System.Drawing.Point(16, 72);
            this.lblIliLv03.Name = "lblIliLv03";
            this.lblIliLv03.Size = new System.Drawing.Size(216, 16);
            this.lblIliLv03.TabIndex = 42;
            this.lblIliLv03.Text = "Model file in LV03:";
            // 
            // txtIliLv03
            // 
            this.txtIliLv03.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtIliLv03.Location = new System.Drawing.Point(16, 88);
            this.txtIliLv03.Name = "txtIliLv03";
            this.txtIliLv03.Size = new System.Drawing.Size(416, 20);
            this.txtIliLv03.TabIndex = 4;
            this.txtIliLv03.DoubleClick += new System.EventHandler(this.txtIliLv03_DoubleClick);
            // 
            // grpLv95
            // 
            this.grpLv95.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpLv95.Controls.Add(this.btnIliLv95);
            this.grpLv95.Controls.Add(this.lblIliLv95);
            this.grpLv95.Controls.Add(this.txtIliLv95);
            this.grpLv95.Controls.Add(this.lblNameLv95);
            this.grpLv95.Controls.Add(this.txtNameLv95);
            this.grpLv95.Location = new System.Drawing.Point(8, 192);
            this.grpLv95.Name = "grpLv95";
            this.grpLv95.Size = new System.Drawing.Size(480, 128);
            this.grpLv95.TabIndex = 6;
            this.grpLv95.TabStop = false;
            this.grpLv95.Text = "LV95";
            // 
            // btnIliLv95
            // 
            this.btnIliLv95.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnIliLv95.Image = dortavel.geodesy.geosuite.Properties.Resources.folder_open;
            this.btnIliLv95.Location = new System.Drawing.Point(440, 88);
            this.btnIliLv95.Name = "btnIliLv95";
            this.btnIliLv95.Size = new System.Drawing.Size(32, 24);
            this.btnIliLv95.TabIndex = 9;
            this.btnIliLv95.UseVisualStyleBackColor = true;
            this.btnIliLv95.Click += new System.EventHandler(this.btnIliLv95_Click);
            // 
            // lblIliLv95
            // 
            this.lblIliLv95.Location = new System.Drawing.Point(16, 72);
            this.lblIliLv95.Name = "lblIliLv95";
            this.lblIliLv95.Size = new System.Drawing.Size(216, 16);
            this.lblIliLv95.TabIndex = 42;
            this.lblIliLv95.Text = "Model file in LV95:";
            // 
            // txtIliLv95
            // 
            this.txtIliLv95.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtIliLv95.Location = new System.Drawing.Point(16, 88);
            this.txtIliLv95.Name = "txtIliLv95";
            this.txtIliLv95.Size = new System.Drawing.Size(416, 20);
            this.txtIliLv95.TabIndex = 8;
            this.txtIliLv95.DoubleClick += new System.EventHandler(this.txtIliLv95_DoubleClick);
            // 
            // lblNameLv95
            // 
            this.lblNameLv95.Location = new System.Drawing.Point(16, 24);
            this.lblNameLv95.Name = "lblNameLv95";
            this.lblNameLv95.Size = new System.Drawing.Size(216, 16);
            this.lblNameLv95.TabIndex = 40;
            this.lblNameLv95.Text = "Model name in LV95:";
            // 
            // txtNameLv95
            // 
            this.txtNameLv95.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtNameLv95.Location = new System.Drawing.Point(16, 40);
            this.txtNameLv95.Name = "txtNameLv95";
            this.txtNameLv95.Size = new System.Drawing.Size(224, 20);
            this.txtNameLv95.TabIndex = 7;
            // 
            // cboLanguage
            // 
            this.cboLanguage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLanguage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cboLanguage.FormattingEnabled = true;
            this.cboLanguage.Items.AddRange(new object[] {
            "Deutsch",
            "English",
            "Français",
            "Italiano"});
            this.cboLanguage.Location = new System.Drawing.Point(256, 24);
            this.cboLanguage.Name = "cboLanguage";
            this.cboLanguage.Size = new System.Drawing.Size(232, 21);
            this.cboLanguage.TabIndex = 1;
            // 
            // cboTransformation
            // 
            this.cboTransformation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cboTransformation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTransformation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cboTransformation.FormattingEnabled = true;
            this.cboTransformation.Location = new System.Drawing.Point(192, 24);
            this.cboTransformation.Name = "cboTransformation";
            this.cboTransformation.Size = new System.Drawing.Size(56, 21);
            this.cboTransformation.Sorted = true;
            this.cboTransformation.TabIndex = 45;
            this.cboTransformation.Visible = false;
            // 
            // IliRulesEditWindow
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(498, 368);
            this.Controls.Add(this.cboTransformation);
            this.Controls.Add(this.cboLanguage);
            this.Controls.Add(this.grpLv95);
            this.Controls.Add(this.grpLv03);
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.txtSource);
            this.Controls.Add(this.lblSource);
            this.Controls.Add(this.panBottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IliRulesEditWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Interlis model transformation rule";
            this.Load += new System.EventHandler(this.IliRulesEditWindow_Load);
            this.panBottom.ResumeLayout(false);
            this.grpLv03.ResumeLayout(false);
            this.grpLv03.PerformLayout();
            this.grpLv95.ResumeLayout(false);
            this.grpLv95.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panBottom;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TextBox txtSource;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.TextBox txtNameLv03;
        private System.Windows.Forms.Label lblNameLv03;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.GroupBox grpLv03;
        private System.Windows.Forms.Label lblIliLv03;
        private System.Windows.Forms.TextBox txtIliLv03;
        private System.Windows.Forms.Button btnIliLv03;
        private System.Windows.Forms.GroupBox grpLv95;
        private System.Windows.Forms.Button btnIliLv95;
        private System.Windows.Forms.Label lblIliLv95;
        private System.Windows.Forms.TextBox txtIliLv95;
        private System.Windows.Forms.Label lblNameLv95;
        private System.Windows.Forms.TextBox txtNameLv95;
        private System.Windows.Forms.ComboBox cboLanguage;
        private System.Windows.Forms.ComboBox cboTransformation;
    }
}
