namespace dortavel.geodesy.geosuite
{
    partial class ComparisonWindow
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComparisonWindow));
            this.panBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.grpFiles = new System.Windows.Forms.GroupBox();
            this.btnCheckAll = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.lvFiles = new System.Windows.Forms.ListView();
            this.colId = new System.Windows.Forms.ColumnHeader();
            this.colFileName = new System.Windows.Forms.ColumnHeader();
            this.colFileFolder = new System.Windows.Forms.ColumnHeader();
            this.grpSettings = new System.Windows.Forms.GroupBox();
            this.chkComputeMeans = new System.Windows.Forms.CheckBox();
            this.lblMode = new System.Windows.Forms.Label();
            this.cboType = new System.Windows.Forms.ComboBox();
            this.lblType = new System.Windows.Forms.Label();
            this.lblOffsetH = new System.Windows.Forms.Label();
            this.txtOffsetH = new System.Windows.Forms.TextBox();
            this.lblOffsetN = new System.Windows.Forms.Label();
            this.lblOffsetE = new System.Windows.Forms.Label();
            this.txtOffsetN = new System.Windows.Forms.TextBox();
            this.txtOffsetE = new System.Windows.Forms.TextBox();
            this.chkOffset = new System.Windows.Forms.CheckBox();
            this.radOrderSuccessive = new System.Windows.Forms.RadioButton();
            this.radOrderFirst = new System.Windows.Forms.RadioButton();
            this.cboMode = new System.Windows.Forms.ComboBox();
            this.panBottom.SuspendLayout();
            this.grpFiles.SuspendLayout();
            this.grpSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.btnCancel);
            this.panBottom.Controls.Add(this.btnOk);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Location = new System.Drawing.Point(0, 518);
            this.panBottom.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(1026, 60);
            this.panBottom.TabIndex = 38;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(892, 12);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 35);
            this.btnCancel.TabIndex = 32;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(760, 12);
            this.btnOk.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(120, 35);
            this.btnOk.TabIndex = 31;
            this.btnOk.Text = "Execute";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // grpFiles
            // 
            this.grpFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFiles.Controls.Add(this.btnCheckAll);
            this.grpFiles.Controls.Add(this.btnMoveDown);
            this.grpFiles.Controls.Add(this.btnMoveUp);
            this.grpFiles.Controls.Add(this.lvFiles);
            this.grpFiles.Location = new System.Drawing.Point(12, 258);
            this.grpFiles.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.grpFiles.Name = "grpFiles";
            this.grpFiles.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.grpFiles.Size = new System.Drawing.Size(1000, 258);
            this.grpFiles.TabIndex = 39;
            this.grpFiles.TabStop = false;
            this.grpFiles.Text = "Apply to";
            // 
            // btnCheckAll
            // 
            this.btnCheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCheckAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.check_uncheck;
            this.btnCheckAll.Location = new System.Drawing.Point(24, 197);
            this.btnCheckAll.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.Size = new System.Drawing.Size(204, 35);
            this.btnCheckAll.TabIndex = 34;
            this.btnCheckAll.Text = "(Un)check all";
            this.btnCheckAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCheckAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCheckAll.UseVisualStyleBackColor = true;
            this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnMoveDown.Enabled = false;
            this.btnMoveDown.Image = global::dortavel.geodesy.geosuite.Properties.Resources.arrow_270;
            this.btnMoveDown.Location = new System.Drawing.Point(506, 197);
            this.btnMoveDown.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(156, 35);
            this.btnMoveDown.TabIndex = 33;
            this.btnMoveDown.Text = "Move down";
            this.btnMoveDown.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnMoveDown.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnMoveUp.Enabled = false;
            this.btnMoveUp.Image = global::dortavel.geodesy.geosuite.Properties.Resources.arrow_90;
            this.btnMoveUp.Location = new System.Drawing.Point(350, 197);
            this.btnMoveUp.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(144, 35);
            this.btnMoveUp.TabIndex = 32;
            this.btnMoveUp.Text = "Move up";
            this.btnMoveUp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnMoveUp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // lvFiles
            // 
            this.lvFiles.AllowDrop = true;
            this.lvFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFiles.CheckBoxes = true;
            this.lvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colId,
            this.colFileName,
            this.colFileFolder});
            this.lvFiles.FullRowSelect = true;
            this.lvFiles.HideSelection = false;
            this.lvFiles.Location = new System.Drawing.Point(24, 37);
            this.lvFiles.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.lvFiles.MinimumSize = new System.Drawing.Size(946, 127);
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.Size = new System.Drawing.Size(946, 146);
            this.lvFiles.TabIndex = 25;
            this.lvFiles.UseCompatibleStateImageBehavior = false;
            this.lvFiles.View = System.Windows.Forms.View.Details;
            this.lvFiles.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvFiles_ItemChecked);
            this.lvFiles.SelectedIndexChanged += new System.EventHandler(this.lvFiles_SelectedIndexChanged);
            // 
            // colId
            // 
            this.colId.Tag = "colId";
            this.colId.Text = "It is not possible to compare file of different types (e.g. coordinates and differences)!";
            this.colId.Width = 50;
            // 
            // colFileName
            // 
            this.colFileName.Tag = "colFileName";
            this.colFileName.Text = "File";
            this.colFileName.Width = 280;
            // 
            // colFileFolder
            // 
            this.colFileFolder.Tag = "colFileFolder";
            this.colFileFolder.Text = "Folder";
            this.colFileFolder.Width = 290;
            // 
            // grpSettings
            // 
            this.grpSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSettings.Controls.Add(this.chkComputeMeans);
            this.grpSettings.Controls.Add(this.lblMode);
            this.grpSettings.Controls.Add(this.cboType);
            this.grpSettings.Controls.Add(this.lblType);
            this.grpSettings.Controls.Add(this.lblOffsetH);
            this.grpSettings.Controls.Add(this.txtOffsetH);
            this.grpSettings.Controls.Add(this.lblOffsetN);
            this.grpSettings.Controls.Add(this.lblOffsetE);
            this.grpSettings.Controls.Add(this.txtOffsetN);
            this.grpSettings.Controls.Add(this.txtOffsetE);
            this.grpSettings.Controls.Add(this.chkOffset);
            this.grpSettings.Controls.Add(this.radOrderSuccessive);
            this.grpSettings.Controls.Add(this.radOrderFirst);
            this.grpSettings.Controls.Add(this.cboMode);
            this.grpSettings.Location = new System.Drawing.Point(12, 12);
            this.grpSettings.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.grpSettings.Name = "grpSettings";
            this.grpSettings.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.grpSettings.Size = new System.Drawing.Size(1000, 234);
            this.grpSettings.TabIndex = 40;
            this.grpSettings.TabStop = false;
            this.grpSettings.Text = "Comparison settings";
            // 
            // chkComputeMeans
            // 
            this.chkComputeMeans.AutoSize = true;
            this.chkComputeMeans.Location = new System.Drawing.Point(516, 112);
            this.chkComputeMeans.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkComputeMeans.Name = "chkComputeMeans";
            this.chkComputeMeans.Size = new System.Drawing.Size(231, 24);
            this.chkComputeMeans.TabIndex = 67;
            this.chkComputeMeans.Text = "Compute mean coordinates";
            this.chkComputeMeans.UseVisualStyleBackColor = true;
            // 
            // lblMode
            // 
            this.lblMode.AutoSize = true;
            this.lblMode.Location = new System.Drawing.Point(516, 86);
            this.lblMode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(53, 20);
            this.lblMode.TabIndex = 65;
            this.lblMode.Text = "Mode:";
            this.lblMode.Visible = false;
            // 
            // cboType
            // 
            this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboType.Enabled = false;
            this.cboType.FormattingEnabled = true;
            this.cboType.Items.AddRange(new object[] {
            "Coordinates",
            "All content (text comparison)"});
            this.cboType.Location = new System.Drawing.Point(24, 111);
            this.cboType.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(454, 28);
            this.cboType.TabIndex = 64;
            this.cboType.SelectedIndexChanged += new System.EventHandler(this.cboType_SelectedIndexChanged);
            // 
            // lblType
            // 
            this.lblType.Location = new System.Drawing.Point(24, 86);
            this.lblType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(444, 25);
            this.lblType.TabIndex = 63;
            this.lblType.Text = "Type of comparison:";
            // 
            // lblOffsetH
            // 
            this.lblOffsetH.Enabled = false;
            this.lblOffsetH.Location = new System.Drawing.Point(828, 160);
            this.lblOffsetH.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOffsetH.Name = "lblOffsetH";
            this.lblOffsetH.Size = new System.Drawing.Size(156, 25);
            this.lblOffsetH.TabIndex = 62;
            this.lblOffsetH.Text = "H/Z:";
            // 
            // txtOffsetH
            // 
            this.txtOffsetH.Enabled = false;
            this.txtOffsetH.Location = new System.Drawing.Point(828, 185);
            this.txtOffsetH.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtOffsetH.Name = "txtOffsetH";
            this.txtOffsetH.Size = new System.Drawing.Size(142, 26);
            this.txtOffsetH.TabIndex = 61;
            this.txtOffsetH.Text = "0.0";
            // 
            // lblOffsetN
            // 
            this.lblOffsetN.Enabled = false;
            this.lblOffsetN.Location = new System.Drawing.Point(672, 160);
            this.lblOffsetN.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOffsetN.Name = "lblOffsetN";
            this.lblOffsetN.Size = new System.Drawing.Size(156, 25);
            this.lblOffsetN.TabIndex = 60;
            this.lblOffsetN.Text = "N/Y/Lat:";
            // 
            // lblOffsetE
            // 
            this.lblOffsetE.Enabled = false;
            this.lblOffsetE.Location = new System.Drawing.Point(516, 160);
            this.lblOffsetE.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOffsetE.Name = "lblOffsetE";
            this.lblOffsetE.Size = new System.Drawing.Size(156, 25);
            this.lblOffsetE.TabIndex = 59;
            this.lblOffsetE.Text = "E/X/Lon:";
            // 
            // txtOffsetN
            // 
            this.txtOffsetN.Enabled = false;
            this.txtOffsetN.Location = new System.Drawing.Point(672, 185);
            this.txtOffsetN.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtOffsetN.Name = "txtOffsetN";
            this.txtOffsetN.Size = new System.Drawing.Size(142, 26);
            this.txtOffsetN.TabIndex = 58;
            this.txtOffsetN.Text = "1000000.0";
            // 
            // txtOffsetE
            // 
            this.txtOffsetE.Enabled = false;
            this.txtOffsetE.Location = new System.Drawing.Point(516, 185);
            this.txtOffsetE.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtOffsetE.Name = "txtOffsetE";
            this.txtOffsetE.Size = new System.Drawing.Size(142, 26);
            this.txtOffsetE.TabIndex = 57;
            this.txtOffsetE.Text = "2000000.0";
            // 
            // chkOffset
            // 
            this.chkOffset.AutoSize = true;
            this.chkOffset.Location = new System.Drawing.Point(24, 160);
            this.chkOffset.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkOffset.Name = "chkOffset";
            this.chkOffset.Size = new System.Drawing.Size(373, 24);
            this.chkOffset.TabIndex = 2;
            this.chkOffset.Text = "Compute a preliminary translation of the first file:";
            this.chkOffset.UseVisualStyleBackColor = true;
            this.chkOffset.CheckedChanged += new System.EventHandler(this.chkOffset_CheckedChanged);
            // 
            // radOrderSuccessive
            // 
            this.radOrderSuccessive.AutoSize = true;
            this.radOrderSuccessive.Location = new System.Drawing.Point(516, 37);
            this.radOrderSuccessive.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.radOrderSuccessive.Name = "radOrderSuccessive";
            this.radOrderSuccessive.Size = new System.Drawing.Size(416, 24);
            this.radOrderSuccessive.TabIndex = 1;
            this.radOrderSuccessive.Text = "Compare each file with the previous one (successively)";
            this.radOrderSuccessive.UseVisualStyleBackColor = true;
            // 
            // radOrderFirst
            // 
            this.radOrderFirst.AutoSize = true;
            this.radOrderFirst.Checked = true;
            this.radOrderFirst.Location = new System.Drawing.Point(24, 37);
            this.radOrderFirst.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.radOrderFirst.Name = "radOrderFirst";
            this.radOrderFirst.Size = new System.Drawing.Size(282, 24);
            this.radOrderFirst.TabIndex = 0;
            this.radOrderFirst.TabStop = true;
            this.radOrderFirst.Text = "Compare each file with the first one";
            this.radOrderFirst.UseVisualStyleBackColor = true;
            // 
            // cboMode
            // 
            this.cboMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMode.FormattingEnabled = true;
            this.cboMode.Items.AddRange(new object[] {
            "Difference (subtraction)",
            "Adding"});
            this.cboMode.Location = new System.Drawing.Point(512, 80);
            this.cboMode.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cboMode.Name = "cboMode";
            this.cboMode.Size = new System.Drawing.Size(454, 28);
            this.cboMode.TabIndex = 66;
            this.cboMode.Visible = false;
            // 
            // ComparisonWindow
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1026, 578);
            this.Controls.Add(this.grpSettings);
            this.Controls.Add(this.panBottom);
            this.Controls.Add(this.grpFiles);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.Name = "ComparisonWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Files comparison";
            this.Activated += new System.EventHandler(this.ComparisonWindow_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ComparisonWindow_FormClosing);
            this.Load += new System.EventHandler(this.ComparisonWindow_Load);
            this.panBottom.ResumeLayout(false);
            this.grpFiles.ResumeLayout(false);
            this.grpSettings.ResumeLayout(false);
            this.grpSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panBottom;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox grpFiles;
        private System.Windows.Forms.ListView lvFiles;
        private System.Windows.Forms.ColumnHeader colFileName;
        private System.Windows.Forms.ColumnHeader colFileFolder;
        private System.Windows.Forms.GroupBox grpSettings;
        private System.Windows.Forms.RadioButton radOrderFirst;
        private System.Windows.Forms.RadioButton radOrderSuccessive;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.ColumnHeader colId;
        private System.Windows.Forms.CheckBox chkOffset;
        private System.Windows.Forms.Label lblOffsetN;
        private System.Windows.Forms.Label lblOffsetE;
        private System.Windows.Forms.TextBox txtOffsetN;
        private System.Windows.Forms.TextBox txtOffsetE;
        private System.Windows.Forms.Label lblOffsetH;
        private System.Windows.Forms.TextBox txtOffsetH;
        private System.Windows.Forms.ComboBox cboType;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Button btnCheckAll;
        private System.Windows.Forms.ComboBox cboMode;
        private System.Windows.Forms.Label lblMode;
        private System.Windows.Forms.CheckBox chkComputeMeans;
    }
}
