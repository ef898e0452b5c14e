using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using dortavel.geodesy.transint.transformation;

namespace dortavel.geodesy.geosuite.transformer.grid
{
	partial class MergeWindow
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MergeWindow));
			this.grpInput = new System.Windows.Forms.GroupBox();
			this.btnOpen = new System.Windows.Forms.Button();
			this.btnMoveDown = new System.Windows.Forms.Button();
			this.btnMoveUp = new System.Windows.Forms.Button();
			this.btnFileDel = new System.Windows.Forms.Button();
			this.btnFileAdd = new System.Windows.Forms.Button();
			this.lvGrids = new System.Windows.Forms.ListView();
			this.colGridPriority = new System.Windows.Forms.ColumnHeader();
			this.colGridFile = new System.Windows.Forms.ColumnHeader();
			this.colGridName = new System.Windows.Forms.ColumnHeader();
			this.colGridDate = new System.Windows.Forms.ColumnHeader();
			this.colGridCoord = new System.Windows.Forms.ColumnHeader();
			this.colGridCellSize = new System.Windows.Forms.ColumnHeader();
			this.panBottom = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.grpOutput = new System.Windows.Forms.GroupBox();
			this.lblDescr = new System.Windows.Forms.Label();
			this.txtDescr = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblOutput = new System.Windows.Forms.Label();
			this.txtOutput = new System.Windows.Forms.TextBox();
			this.btnOutput = new System.Windows.Forms.Button();
			this.openDlg = new System.Windows.Forms.OpenFileDialog();
			this.grpInput.SuspendLayout();
			this.panBottom.SuspendLayout();
			this.grpOutput.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpInput
			// 
			this.grpInput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.grpInput.Controls.Add(this.btnOpen);
			this.grpInput.Controls.Add(this.btnMoveDown);
			this.grpInput.Controls.Add(this.btnMoveUp);
			this.grpInput.Controls.Add(this.btnFileDel);
			this.grpInput.Controls.Add(this.btnFileAdd);
			this.grpInput.Controls.Add(this.lvGrids);
			this.grpInput.Location = new System.Drawing.Point(8, 8);
			this.grpInput.Name = "grpInput";
			this.grpInput.Size = new System.Drawing.Size(784, 224);
			this.grpInput.TabIndex = 36;
			this.grpInput.TabStop = false;
			this.grpInput.Text = "Input grids";
			// 
			// btnOpen
			// 
			this.btnOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOpen.Image = global::dortavel.geodesy.geosuite.transformer.grid.Properties.Resources.doc_open;
			this.btnOpen.Location = new System.Drawing.Point(120, 184);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(88, 23);
			this.btnOpen.TabIndex = 5;
			this.btnOpen.Text = "Import...";
			this.btnOpen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnOpen.UseVisualStyleBackColor = true;
			this.btnOpen.Visible = false;
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// btnMoveDown
			// 
			this.btnMoveDown.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnMoveDown.Enabled = false;
			this.btnMoveDown.Image = global::dortavel.geodesy.geosuite.transformer.grid.Properties.Resources.arrow_270;
			this.btnMoveDown.Location = new System.Drawing.Point(396, 184);
			this.btnMoveDown.Name = "btnMoveDown";
			this.btnMoveDown.Size = new System.Drawing.Size(88, 23);
			this.btnMoveDown.TabIndex = 4;
			this.btnMoveDown.Text = "Move down";
			this.btnMoveDown.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnMoveDown.UseVisualStyleBackColor = true;
			this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
			// 
			// btnMoveUp
			// 
			this.btnMoveUp.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnMoveUp.Enabled = false;
			this.btnMoveUp.Image = global::dortavel.geodesy.geosuite.transformer.grid.Properties.Resources.arrow_90;
			this.btnMoveUp.Location = new System.Drawing.Point(300, 184);
			this.btnMoveUp.Name = "btnMoveUp";
			this.btnMoveUp.Size = new System.Drawing.Size(88, 23);
			this.btnMoveUp.TabIndex = 3;
			this.btnMoveUp.Text = "Move up";
			this.btnMoveUp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnMoveUp.UseVisualStyleBackColor = true;
			this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
			// 
			// btnFileDel
			// 
			this.btnFileDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnFileDel.Enabled = false;
			this.btnFileDel.Image = global::dortavel.geodesy.geosuite.transformer.grid.Properties.Resources.doc_remove;
			this.btnFileDel.Location = new System.Drawing.Point(672, 184);
			this.btnFileDel.Name = "btnFileDel";
			this.btnFileDel.Size = new System.Drawing.Size(88, 23);
			this.btnFileDel.TabIndex = 2;
			this.btnFileDel.Text = "Delete";
			this.btnFileDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnFileDel.UseVisualStyleBackColor = true;
			this.btnFileDel.Click += new System.EventHandler(this.btnFileDel_Click);
			// 
			// btnFileAdd
			// 
			this.btnFileAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnFileAdd.Image = global::dortavel.geodesy.geosuite.transformer.grid.Properties.Resources.doc_add;
			this.btnFileAdd.Location = new System.Drawing.Point(24, 184);
			this.btnFileAdd.Name = "btnFileAdd";
			this.btnFileAdd.Size = new System.Drawing.Size(88, 23);
			this.btnFileAdd.TabIndex = 1;
			this.btnFileAdd.Text = "Add...";
			this.btnFileAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnFileAdd.UseVisualStyleBackColor = true;
			this.btnFileAdd.Click += new System.EventHandler(this.btnFileAdd_Click);
			// 
			// lvGrids
			// 
			this.lvGrids.AllowDrop = true;
			this.lvGrids.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lvGrids.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colGridPriority,
            this.colGridFile,
            this.colGridName,
            this.colGridDate,
            this.colGridCoord,
            this.colGridCellSize});
			this.lvGrids.FullRowSelect = true;
			this.lvGrids.HideSelection = false;
			this.lvGrids.Location = new System.Drawing.Point(16, 24);
			this.lvGrids.Name = "lvGrids";
			this.lvGrids.Size = new System.Drawing.Size(752, 152);
			this.lvGrids.TabIndex = 0;
			this.lvGrids.TabStop = false;
			this.lvGrids.UseCompatibleStateImageBehavior = false;
			this.lvGrids.View = System.Windows.Forms.View.Details;
			this.lvGrids.SelectedIndexChanged += new System.EventHandler(this.lvGrids_SelectedIndexChanged);
			// 
			// colGridPriority
			// 
			this.colGridPriority.Tag = "colGridPriority";
			this.colGridPriority.Text = "Priority";
			this.colGridPriority.Width = 45;
			// 
			// colGridFile
			// 
			this.colGridFile.Tag = "colGridFile";
			this.colGridFile.Text = "File";
			this.colGridFile.Width = 170;
			// 
			// colGridName
			// 
			this.colGridName.Tag = "colGridName";
			this.colGridName.Text = "Grid name";
			this.colGridName.Width = 170;
			// 
			// colGridDate
			// 
			this.colGridDate.Tag = "colGridDate";
			this.colGridDate.Text = "Date";
			this.colGridDate.Width = 80;
			// 
			// colGridCoord
			// 
			this.colGridCoord.Tag = "colGridCoord";
			this.colGridCoord.Text = "Coordinate extents";
			this.colGridCoord.Width = 215;
			// 
			// colGridCellSize
			// 
			this.colGridCellSize.Tag = "colGridCellSize";
			this.colGridCellSize.Text = "Cell size";
			this.colGridCellSize.Width = 50;
			// 
			// panBottom
			// 
			this.panBottom.Controls.Add(this.btnCancel);
			this.panBottom.Controls.Add(this.btnOk);
			this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panBottom.Location = new System.Drawing.Point(0, 411);
			this.panBottom.Name = "panBottom";
			this.panBottom.Size = new System.Drawing.Size(801, 39);
			this.panBottom.TabIndex = 37;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(712, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(624, 8);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 23);
			this.btnOk.TabIndex = 7;
			this.btnOk.Text = "Execute";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// grpOutput
			// 
			this.grpOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.grpOutput.Controls.Add(this.lblDescr);
			this.grpOutput.Controls.Add(this.txtDescr);
			this.grpOutput.Controls.Add(this.lblName);
			this.grpOutput.Controls.Add(this.txtName);
			this.grpOutput.Controls.Add(this.lblOutput);
			this.grpOutput.Controls.Add(this.txtOutput);
			this.grpOutput.Controls.Add(this.btnOutput);
			this.grpOutput.Location = new System.Drawing.Point(8, 242);
			this.grpOutput.Name = "grpOutput";
			this.grpOutput.Size = new System.Drawing.Size(784, 157);
			this.grpOutput.TabIndex = 81;
			this.grpOutput.TabStop = false;
			this.grpOutput.Text = "Merged grid";
			// 
			// lblDescr
			// 
			this.lblDescr.Location = new System.Drawing.Point(16, 64);
			this.lblDescr.Name = "lblDescr";
			this.lblDescr.Size = new System.Drawing.Size(248, 16);
			this.lblDescr.TabIndex = 73;
			this.lblDescr.Text = "Description:";
			// 
			// txtDescr
			// 
			this.txtDescr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtDescr.Location = new System.Drawing.Point(16, 80);
			this.txtDescr.Name = "txtDescr";
			this.txtDescr.Size = new System.Drawing.Size(754, 20);
			this.txtDescr.TabIndex = 4;
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(16, 24);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(248, 16);
			this.lblName.TabIndex = 71;
			this.lblName.Text = "Grid name:";
			// 
			// txtName
			// 
			this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtName.Location = new System.Drawing.Point(16, 40);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(546, 20);
			this.txtName.TabIndex = 3;
			// 
			// lblOutput
			// 
			this.lblOutput.Location = new System.Drawing.Point(16, 104);
			this.lblOutput.Name = "lblOutput";
			this.lblOutput.Size = new System.Drawing.Size(248, 16);
			this.lblOutput.TabIndex = 69;
			this.lblOutput.Text = "Output file:";
			// 
			// txtOutput
			// 
			this.txtOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtOutput.Location = new System.Drawing.Point(16, 120);
			this.txtOutput.Name = "txtOutput";
			this.txtOutput.Size = new System.Drawing.Size(712, 20);
			this.txtOutput.TabIndex = 5;
			this.txtOutput.DoubleClick += new System.EventHandler(this.txtOutput_DoubleClick);
			// 
			// btnOutput
			// 
			this.btnOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOutput.Image = global::dortavel.geodesy.geosuite.transformer.grid.Properties.Resources.save;
			this.btnOutput.Location = new System.Drawing.Point(736, 120);
			this.btnOutput.Name = "btnOutput";
			this.btnOutput.Size = new System.Drawing.Size(32, 24);
			this.btnOutput.TabIndex = 6;
			this.btnOutput.UseVisualStyleBackColor = true;
			this.btnOutput.Click += new System.EventHandler(this.btnOutput_Click);
			// 
			// MergeWindow
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(801, 450);
			this.Controls.Add(this.grpOutput);
			this.Controls.Add(this.panBottom);
			this.Controls.Add(this.grpInput);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MergeWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Merge grid files";
			this.Load += new System.EventHandler(this.MergeWindow_Load);
			this.grpInput.ResumeLayout(false);
			this.panBottom.ResumeLayout(false);
			this.grpOutput.ResumeLayout(false);
			this.grpOutput.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private GroupBox grpInput;
		private Button btnFileDel;
		private Button btnFileAdd;
		private ListView lvGrids;
		private ColumnHeader colGridFile;
		private ColumnHeader colGridName;
		private ColumnHeader colGridCoord;
		private ColumnHeader colGridCellSize;
		private Panel panBottom;
		private Button btnCancel;
		private Button btnOk;
        private GroupBox grpOutput;
        private Label lblDescr;
        private TextBox txtDescr;
        private Label lblName;
        private TextBox txtName;
        private Label lblOutput;
        private TextBox txtOutput;
        private Button btnOutput;
		private OpenFileDialog openDlg;
		private ColumnHeader colGridDate;
		private ColumnHeader colGridPriority;
        private Button btnMoveDown;
        private Button btnMoveUp;
        private Button btnOpen;
	}
}
