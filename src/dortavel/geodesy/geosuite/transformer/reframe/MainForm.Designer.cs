namespace dortavel.geodesy.geosuite.transformer.reframe
{
	partial class MainForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		internal static System.Resources.ResourceManager LangResx
		{
			get { return _langResx; }
		}

		internal static string LangId
		{
			get { return MainForm._language.TwoLetterISOLanguageName.ToLower(); }
			set { MainForm._language = new System.Globalization.CultureInfo(value, true); }
		}

		internal static System.Globalization.CultureInfo LangCulture
		{
			get { return MainForm._language; }
		}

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
			this.components = new System.ComponentModel.Container();
			this.tsStandard = new System.Windows.Forms.ToolStrip();
			this.tsFavAdd = new System.Windows.Forms.ToolStripButton();
			this.tsFavList = new System.Windows.Forms.ToolStripComboBox();
			this.tsFavDel = new System.Windows.Forms.ToolStripButton();
			this.tsSep0 = new System.Windows.Forms.ToolStripSeparator();
			this.tsPlay = new System.Windows.Forms.ToolStripButton();
			this.tsSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsInteractive = new System.Windows.Forms.ToolStripButton();
			this.grpFiles = new System.Windows.Forms.GroupBox();
			this.lvFiles = new System.Windows.Forms.ListView();
			this.colFileName = new System.Windows.Forms.ColumnHeader();
			this.colFileFormat = new System.Windows.Forms.ColumnHeader();
			this.colFileSize = new System.Windows.Forms.ColumnHeader();
			this.colFileFolder = new System.Windows.Forms.ColumnHeader();
			this.mnuFiles = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuFilesSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.grpCalc = new System.Windows.Forms.GroupBox();
			this.chkPla = new System.Windows.Forms.CheckBox();
			this.lblInPlaFrame = new System.Windows.Forms.Label();
			this.cboInPlaFrame = new System.Windows.Forms.ComboBox();
			this.lblInPlaFormat = new System.Windows.Forms.Label();
			this.cboInPlaFormat = new System.Windows.Forms.ComboBox();
			this.lblInPlaZone = new System.Windows.Forms.Label();
			this.lblOutPlaFrame = new System.Windows.Forms.Label();
			this.cboOutPlaFrame = new System.Windows.Forms.ComboBox();
			this.lblOutPlaFormat = new System.Windows.Forms.Label();
			this.cboOutPlaFormat = new System.Windows.Forms.ComboBox();
			this.lblOutPlaZone = new System.Windows.Forms.Label();
			this.chkAlt = new System.Windows.Forms.CheckBox();
			this.lblInAltFrame = new System.Windows.Forms.Label();
			this.cboInAltFrame = new System.Windows.Forms.ComboBox();
			this.lblOutAltFrame = new System.Windows.Forms.Label();
			this.cboOutAltFrame = new System.Windows.Forms.ComboBox();
			this.chkDiff = new System.Windows.Forms.CheckBox();
			this.panBottom = new System.Windows.Forms.Panel();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tsStandard.SuspendLayout();
			this.grpFiles.SuspendLayout();
			this.mnuFiles.SuspendLayout();
			this.grpCalc.SuspendLayout();
			this.panBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// tsStandard
			// 
			this.tsStandard.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tsStandard.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsFavAdd,
			this.tsFavList,
			this.tsFavDel,
			this.tsSep0,
			this.tsPlay,
			this.tsSep1,
			this.tsInteractive});
			this.tsStandard.Location = new System.Drawing.Point(0, 0);
			this.tsStandard.Name = "tsStandard";
			this.tsStandard.Size = new System.Drawing.Size(584, 25);
			this.tsStandard.TabIndex = 0;
			// 
			// tsFavAdd
			// 
			this.tsFavAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsFavAdd.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.star_add;
			this.tsFavAdd.Name = "tsFavAdd";
			this.tsFavAdd.Size = new System.Drawing.Size(23, 22);
			this.tsFavAdd.Text = "Add favourite";
			this.tsFavAdd.Click += new System.EventHandler(this.tsFavAdd_Click);
			// 
			// tsFavList
			// 
			this.tsFavList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tsFavList.Name = "tsFavList";
			this.tsFavList.Size = new System.Drawing.Size(200, 25);
			this.tsFavList.Sorted = true;
			this.tsFavList.SelectedIndexChanged += new System.EventHandler(this.tsFavList_SelectedIndexChanged);
			// 
			// tsFavDel
			// 
			this.tsFavDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsFavDel.Enabled = false;
			this.tsFavDel.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.star_remove;
			this.tsFavDel.Name = "tsFavDel";
			this.tsFavDel.Size = new System.Drawing.Size(23, 22);
			this.tsFavDel.Text = "Delete favourite";
			this.tsFavDel.Click += new System.EventHandler(this.tsFavDel_Click);
			// 
			// tsSep0
			// 
			this.tsSep0.Name = "tsSep0";
			this.tsSep0.Size = new System.Drawing.Size(6, 25);
			// 
			// tsPlay
			// 
			this.tsPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsPlay.Enabled = false;
			this.tsPlay.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.control_play;
			this.tsPlay.Name = "tsPlay";
			this.tsPlay.Size = new System.Drawing.Size(23, 22);
			this.tsPlay.Text = "Run";
			this.tsPlay.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tsSep1
			// 
			this.tsSep1.Name = "tsSep1";
			this.tsSep1.Size = new System.Drawing.Size(6, 25);
			// 
			// tsInteractive
			// 
			this.tsInteractive.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsInteractive.Name = "tsInteractive";
			this.tsInteractive.Size = new System.Drawing.Size(75, 22);
			this.tsInteractive.Text = "Interactive...";
			this.tsInteractive.Click += new System.EventHandler(this.tsInteractive_Click);
			// 
			// grpFiles
			// 
			this.grpFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.grpFiles.Controls.Add(this.lvFiles);
			this.grpFiles.Location = new System.Drawing.Point(8, 30);
			this.grpFiles.Name = "grpFiles";
			this.grpFiles.Size = new System.Drawing.Size(568, 150);
			this.grpFiles.TabIndex = 1;
			this.grpFiles.TabStop = false;
			this.grpFiles.Text = "Files";
			// 
			// lvFiles
			// 
			this.lvFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lvFiles.CheckBoxes = true;
			this.lvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colFileName,
			this.colFileFormat,
			this.colFileSize,
			this.colFileFolder});
			this.lvFiles.ContextMenuStrip = this.mnuFiles;
			this.lvFiles.FullRowSelect = true;
			this.lvFiles.Location = new System.Drawing.Point(8, 18);
			this.lvFiles.Name = "lvFiles";
			this.lvFiles.Size = new System.Drawing.Size(552, 124);
			this.lvFiles.TabIndex = 0;
			this.lvFiles.UseCompatibleStateImageBehavior = false;
			this.lvFiles.View = System.Windows.Forms.View.Details;
			// 
			// colFileName
			// 
			this.colFileName.Tag = "colFileName";
			this.colFileName.Text = "File";
			this.colFileName.Width = 150;
			// 
			// colFileFormat
			// 
			this.colFileFormat.Tag = "colFileFormat";
			this.colFileFormat.Text = "Format";
			this.colFileFormat.Width = 70;
			// 
			// colFileSize
			// 
			this.colFileSize.Tag = "colFileSize";
			this.colFileSize.Text = "Size";
			this.colFileSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colFileSize.Width = 70;
			// 
			// colFileFolder
			// 
			this.colFileFolder.Tag = "colFileFolder";
			this.colFileFolder.Text = "Folder";
			this.colFileFolder.Width = 250;
			// 
			// mnuFiles
			// 
			this.mnuFiles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuFilesSelectAll});
			this.mnuFiles.Name = "mnuFiles";
			this.mnuFiles.Size = new System.Drawing.Size(143, 26);
			// 
			// mnuFilesSelectAll
			// 
			this.mnuFilesSelectAll.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.check_uncheck;
			this.mnuFilesSelectAll.Name = "mnuFilesSelectAll";
			this.mnuFilesSelectAll.Size = new System.Drawing.Size(142, 22);
			this.mnuFilesSelectAll.Text = "(Un)select all";
			this.mnuFilesSelectAll.Click += new System.EventHandler(this.mnuFilesSelectAll_Click);
			// 
			// grpCalc
			// 
			this.grpCalc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.grpCalc.Controls.Add(this.chkPla);
			this.grpCalc.Controls.Add(this.lblInPlaFrame);
			this.grpCalc.Controls.Add(this.cboInPlaFrame);
			this.grpCalc.Controls.Add(this.lblInPlaFormat);
			this.grpCalc.Controls.Add(this.cboInPlaFormat);
			this.grpCalc.Controls.Add(this.lblInPlaZone);
			this.grpCalc.Controls.Add(this.lblOutPlaFrame);
			this.grpCalc.Controls.Add(this.cboOutPlaFrame);
			this.grpCalc.Controls.Add(this.lblOutPlaFormat);
			this.grpCalc.Controls.Add(this.cboOutPlaFormat);
			this.grpCalc.Controls.Add(this.lblOutPlaZone);
			this.grpCalc.Controls.Add(this.chkAlt);
			this.grpCalc.Controls.Add(this.lblInAltFrame);
			this.grpCalc.Controls.Add(this.cboInAltFrame);
			this.grpCalc.Controls.Add(this.lblOutAltFrame);
			this.grpCalc.Controls.Add(this.cboOutAltFrame);
			this.grpCalc.Controls.Add(this.chkDiff);
			this.grpCalc.Location = new System.Drawing.Point(8, 186);
			this.grpCalc.Name = "grpCalc";
			this.grpCalc.Size = new System.Drawing.Size(568, 262);
			this.grpCalc.TabIndex = 2;
			this.grpCalc.TabStop = false;
			this.grpCalc.Text = "Calculation";
			// 
			// chkPla
			// 
			this.chkPla.AutoSize = true;
			this.chkPla.Location = new System.Drawing.Point(12, 20);
			this.chkPla.Name = "chkPla";
			this.chkPla.Size = new System.Drawing.Size(80, 17);
			this.chkPla.TabIndex = 0;
			this.chkPla.Text = "Planimetry";
			this.chkPla.CheckedChanged += new System.EventHandler(this.chkPla_CheckedChanged);
			// 
			// lblInPlaFrame
			// 
			this.lblInPlaFrame.AutoSize = true;
			this.lblInPlaFrame.Location = new System.Drawing.Point(30, 46);
			this.lblInPlaFrame.Name = "lblInPlaFrame";
			this.lblInPlaFrame.Size = new System.Drawing.Size(66, 13);
			this.lblInPlaFrame.Text = "Input frame:";
			// 
			// cboInPlaFrame
			// 
			this.cboInPlaFrame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboInPlaFrame.Items.AddRange(new object[] { "LV03 (CH1903)", "LV95 (CH1903+)", "ETRF93 (CHTRS95/ETRS89)", "WGS84", "Automatic detection" });
			this.cboInPlaFrame.Location = new System.Drawing.Point(120, 43);
			this.cboInPlaFrame.Name = "cboInPlaFrame";
			this.cboInPlaFrame.Size = new System.Drawing.Size(170, 21);
			this.cboInPlaFrame.TabIndex = 1;
			this.cboInPlaFrame.SelectedIndexChanged += new System.EventHandler(this.cboPlaFrame_SelectedIndexChanged);
			// 
			// lblInPlaFormat
			// 
			this.lblInPlaFormat.AutoSize = true;
			this.lblInPlaFormat.Location = new System.Drawing.Point(300, 46);
			this.lblInPlaFormat.Name = "lblInPlaFormat";
			this.lblInPlaFormat.Size = new System.Drawing.Size(42, 13);
			this.lblInPlaFormat.Text = "Format:";
			// 
			// cboInPlaFormat
			// 
			this.cboInPlaFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboInPlaFormat.Location = new System.Drawing.Point(360, 43);
			this.cboInPlaFormat.Name = "cboInPlaFormat";
			this.cboInPlaFormat.Size = new System.Drawing.Size(196, 21);
			this.cboInPlaFormat.TabIndex = 2;
			this.cboInPlaFormat.SelectedIndexChanged += new System.EventHandler(this.cboPlaFormat_SelectedIndexChanged);
			// 
			// lblInPlaZone
			// 
			this.lblInPlaZone.AutoSize = true;
			this.lblInPlaZone.Location = new System.Drawing.Point(360, 67);
			this.lblInPlaZone.Name = "lblInPlaZone";
			this.lblInPlaZone.Size = new System.Drawing.Size(150, 13);
			this.lblInPlaZone.Text = "UTM, northern hemisphere";
			this.lblInPlaZone.Visible = false;
			// 
			// lblOutPlaFrame
			// 
			this.lblOutPlaFrame.AutoSize = true;
			this.lblOutPlaFrame.Location = new System.Drawing.Point(30, 90);
			this.lblOutPlaFrame.Name = "lblOutPlaFrame";
			this.lblOutPlaFrame.Size = new System.Drawing.Size(74, 13);
			this.lblOutPlaFrame.Text = "Output frame:";
			// 
			// cboOutPlaFrame
			// 
			this.cboOutPlaFrame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboOutPlaFrame.Items.AddRange(new object[] { "LV03 (CH1903)", "LV95 (CH1903+)", "ETRF93 (CHTRS95/ETRS89)", "WGS84" });
			this.cboOutPlaFrame.Location = new System.Drawing.Point(120, 87);
			this.cboOutPlaFrame.Name = "cboOutPlaFrame";
			this.cboOutPlaFrame.Size = new System.Drawing.Size(170, 21);
			this.cboOutPlaFrame.TabIndex = 3;
			this.cboOutPlaFrame.SelectedIndexChanged += new System.EventHandler(this.cboPlaFrame_SelectedIndexChanged);
			// 
			// lblOutPlaFormat
			// 
			this.lblOutPlaFormat.AutoSize = true;
			this.lblOutPlaFormat.Location = new System.Drawing.Point(300, 90);
			this.lblOutPlaFormat.Name = "lblOutPlaFormat";
			this.lblOutPlaFormat.Size = new System.Drawing.Size(42, 13);
			this.lblOutPlaFormat.Text = "Format:";
			// 
			// cboOutPlaFormat
			// 
			this.cboOutPlaFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboOutPlaFormat.Location = new System.Drawing.Point(360, 87);
			this.cboOutPlaFormat.Name = "cboOutPlaFormat";
			this.cboOutPlaFormat.Size = new System.Drawing.Size(196, 21);
			this.cboOutPlaFormat.TabIndex = 4;
			this.cboOutPlaFormat.SelectedIndexChanged += new System.EventHandler(this.cboPlaFormat_SelectedIndexChanged);
			// 
			// lblOutPlaZone
			// 
			this.lblOutPlaZone.AutoSize = true;
			this.lblOutPlaZone.Location = new System.Drawing.Point(360, 111);
			this.lblOutPlaZone.Name = "lblOutPlaZone";
			this.lblOutPlaZone.Size = new System.Drawing.Size(150, 13);
			this.lblOutPlaZone.Text = "UTM, northern hemisphere";
			this.lblOutPlaZone.Visible = false;
			// 
			// chkAlt
			// 
			this.chkAlt.AutoSize = true;
			this.chkAlt.Location = new System.Drawing.Point(12, 136);
			this.chkAlt.Name = "chkAlt";
			this.chkAlt.Size = new System.Drawing.Size(72, 17);
			this.chkAlt.TabIndex = 5;
			this.chkAlt.Text = "Altimetry";
			this.chkAlt.CheckedChanged += new System.EventHandler(this.chkPla_CheckedChanged);
			// 
			// lblInAltFrame
			// 
			this.lblInAltFrame.AutoSize = true;
			this.lblInAltFrame.Location = new System.Drawing.Point(30, 162);
			this.lblInAltFrame.Name = "lblInAltFrame";
			this.lblInAltFrame.Size = new System.Drawing.Size(66, 13);
			this.lblInAltFrame.Text = "Input frame:";
			// 
			// cboInAltFrame
			// 
			this.cboInAltFrame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboInAltFrame.Items.AddRange(new object[] { "LN02", "LHN95", "Ellipsoidal heights", "LHN95 provisional (CHGeo98)" });
			this.cboInAltFrame.Location = new System.Drawing.Point(120, 159);
			this.cboInAltFrame.Name = "cboInAltFrame";
			this.cboInAltFrame.Size = new System.Drawing.Size(170, 21);
			this.cboInAltFrame.TabIndex = 6;
			// 
			// lblOutAltFrame
			// 
			this.lblOutAltFrame.AutoSize = true;
			this.lblOutAltFrame.Location = new System.Drawing.Point(30, 190);
			this.lblOutAltFrame.Name = "lblOutAltFrame";
			this.lblOutAltFrame.Size = new System.Drawing.Size(74, 13);
			this.lblOutAltFrame.Text = "Output frame:";
			// 
			// cboOutAltFrame
			// 
			this.cboOutAltFrame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboOutAltFrame.Items.AddRange(new object[] { "LN02", "LHN95", "Ellipsoidal heights", "LHN95 provisional (CHGeo98)" });
			this.cboOutAltFrame.Location = new System.Drawing.Point(120, 187);
			this.cboOutAltFrame.Name = "cboOutAltFrame";
			this.cboOutAltFrame.Size = new System.Drawing.Size(170, 21);
			this.cboOutAltFrame.TabIndex = 7;
			// 
			// chkDiff
			// 
			this.chkDiff.AutoSize = true;
			this.chkDiff.Location = new System.Drawing.Point(12, 226);
			this.chkDiff.Name = "chkDiff";
			this.chkDiff.Size = new System.Drawing.Size(200, 17);
			this.chkDiff.TabIndex = 8;
			this.chkDiff.Text = "Write the differences input/output";
			// 
			// panBottom
			// 
			this.panBottom.Controls.Add(this.btnOk);
			this.panBottom.Controls.Add(this.btnCancel);
			this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panBottom.Location = new System.Drawing.Point(0, 452);
			this.panBottom.Name = "panBottom";
			this.panBottom.Size = new System.Drawing.Size(584, 39);
			this.panBottom.TabIndex = 3;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(408, 8);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(496, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			// 
			// MainForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(584, 491);
			this.Controls.Add(this.grpCalc);
			this.Controls.Add(this.grpFiles);
			this.Controls.Add(this.panBottom);
			this.Controls.Add(this.tsStandard);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(600, 400);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "REFRAME - change of reference frame";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.tsStandard.ResumeLayout(false);
			this.tsStandard.PerformLayout();
			this.grpFiles.ResumeLayout(false);
			this.mnuFiles.ResumeLayout(false);
			this.grpCalc.ResumeLayout(false);
			this.grpCalc.PerformLayout();
			this.panBottom.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ToolStrip tsStandard;
		private System.Windows.Forms.ToolStripButton tsFavAdd;
		private System.Windows.Forms.ToolStripComboBox tsFavList;
		private System.Windows.Forms.ToolStripButton tsFavDel;
		private System.Windows.Forms.ToolStripSeparator tsSep0;
		private System.Windows.Forms.ToolStripButton tsPlay;
		private System.Windows.Forms.ToolStripSeparator tsSep1;
		private System.Windows.Forms.ToolStripButton tsInteractive;
		private System.Windows.Forms.GroupBox grpFiles;
		private System.Windows.Forms.ListView lvFiles;
		private System.Windows.Forms.ColumnHeader colFileName;
		private System.Windows.Forms.ColumnHeader colFileFormat;
		private System.Windows.Forms.ColumnHeader colFileSize;
		private System.Windows.Forms.ColumnHeader colFileFolder;
		private System.Windows.Forms.ContextMenuStrip mnuFiles;
		private System.Windows.Forms.ToolStripMenuItem mnuFilesSelectAll;
		private System.Windows.Forms.GroupBox grpCalc;
		private System.Windows.Forms.CheckBox chkPla;
		private System.Windows.Forms.Label lblInPlaFrame;
		private System.Windows.Forms.ComboBox cboInPlaFrame;
		private System.Windows.Forms.Label lblInPlaFormat;
		private System.Windows.Forms.ComboBox cboInPlaFormat;
		private System.Windows.Forms.Label lblInPlaZone;
		private System.Windows.Forms.Label lblOutPlaFrame;
		private System.Windows.Forms.ComboBox cboOutPlaFrame;
		private System.Windows.Forms.Label lblOutPlaFormat;
		private System.Windows.Forms.ComboBox cboOutPlaFormat;
		private System.Windows.Forms.Label lblOutPlaZone;
		private System.Windows.Forms.CheckBox chkAlt;
		private System.Windows.Forms.Label lblInAltFrame;
		private System.Windows.Forms.ComboBox cboInAltFrame;
		private System.Windows.Forms.Label lblOutAltFrame;
		private System.Windows.Forms.ComboBox cboOutAltFrame;
		private System.Windows.Forms.CheckBox chkDiff;
		private System.Windows.Forms.Panel panBottom;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		private static System.Resources.ResourceManager _langResx = Localization.Language.ResourceManager;

		private static System.Globalization.CultureInfo _language = System.Globalization.CultureInfo.CurrentUICulture;
	}
}
