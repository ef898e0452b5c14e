namespace dortavel.geodesy.geosuite
{
    partial class PathWindow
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

        #region Designer generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpDir = new System.Windows.Forms.GroupBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lvDir = new System.Windows.Forms.ListView();
            this.colDirName = new System.Windows.Forms.ColumnHeader();
            this.colDirFiles = new System.Windows.Forms.ColumnHeader();
            this.panBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.grpDir.SuspendLayout();
            this.panBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpDir
            // 
            this.grpDir.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDir.Controls.Add(this.lvDir);
            this.grpDir.Location = new System.Drawing.Point(8, 8);
            this.grpDir.Name = "grpDir";
            this.grpDir.Size = new System.Drawing.Size(704, 296);
            this.grpDir.TabIndex = 38;
            this.grpDir.TabStop = false;
            this.grpDir.Text = "Project directories";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnBrowse.Enabled = false;
            this.btnBrowse.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_open;
            this.btnBrowse.Location = new System.Drawing.Point(8, 8);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(88, 23);
            this.btnBrowse.TabIndex = 34;
            this.btnBrowse.Text = "Modify...";
            this.btnBrowse.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lvDir
            // 
            this.lvDir.AllowDrop = true;
            this.lvDir.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvDir.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDirName,
            this.colDirFiles});
            this.lvDir.FullRowSelect = true;
            this.lvDir.Location = new System.Drawing.Point(16, 24);
            this.lvDir.MultiSelect = false;
            this.lvDir.Name = "lvDir";
            this.lvDir.Size = new System.Drawing.Size(672, 256);
            this.lvDir.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvDir.TabIndex = 25;
            this.lvDir.UseCompatibleStateImageBehavior = false;
            this.lvDir.View = System.Windows.Forms.View.Details;
            this.lvDir.SelectedIndexChanged += new System.EventHandler(this.lvDir_SelectedIndexChanged);
            // 
            // colDirName
            // 
            this.colDirName.Tag = "colDirName";
            this.colDirName.Text = "Directory";
            this.colDirName.Width = 300;
            // 
            // colDirFiles
            // 
            this.colDirFiles.Tag = "colDirFiles";
            this.colDirFiles.Text = "Files";
            this.colDirFiles.Width = 350;
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.btnBrowse);
            this.panBottom.Controls.Add(this.btnCancel);
            this.panBottom.Controls.Add(this.btnOk);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Location = new System.Drawing.Point(0, 307);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(720, 39);
            this.panBottom.TabIndex = 39;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(631, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 32;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(543, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 31;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // PathWindow
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(720, 346);
            this.Controls.Add(this.panBottom);
            this.Controls.Add(this.grpDir);
            this.MaximizeBox = false;
            this.Name = "PathWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Project paths";
            this.Load += new System.EventHandler(this.PathWindow_Load);
            this.grpDir.ResumeLayout(false);
            this.panBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox grpDir;
        private System.Windows.Forms.ListView lvDir;
        private System.Windows.Forms.ColumnHeader colDirName;
        private System.Windows.Forms.ColumnHeader colDirFiles;
        private System.Windows.Forms.Panel panBottom;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnBrowse;
    }
}
