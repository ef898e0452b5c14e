namespace dortavel.geodesy.geosuite {
	partial class QueryWindow {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.cboLineTypes = new System.Windows.Forms.ComboBox();
			this.grpSelect = new System.Windows.Forms.GroupBox();
			this.lblSelectInfo = new System.Windows.Forms.Label();
			this.rtxtSelect = new System.Windows.Forms.RichTextBox();
			this.ctxtMnuSelect = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxtMnuSelectCol = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSelectConst = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSelectComp = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSelectLogical = new System.Windows.Forms.ToolStripMenuItem();
			this.panBottom = new System.Windows.Forms.Panel();
			this.btnReset = new System.Windows.Forms.Button();
			this.btnCheck = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.tsStandard = new System.Windows.Forms.ToolStrip();
			this.tsFavAdd = new System.Windows.Forms.ToolStripButton();
			this.tsFavList = new System.Windows.Forms.ToolStripComboBox();
			this.tsFavDel = new System.Windows.Forms.ToolStripButton();
			this.tsSep0 = new System.Windows.Forms.ToolStripSeparator();
			this.tsPlay = new System.Windows.Forms.ToolStripButton();
			this.grpUpdate = new System.Windows.Forms.GroupBox();
			this.lblUpdateInfo = new System.Windows.Forms.Label();
			this.rtxtUpdate = new System.Windows.Forms.RichTextBox();
			this.ctxtMnuUpdate = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxtMnuUpdateCol = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuUpdateConst = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuUpdateComp = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuUpdateLogical = new System.Windows.Forms.ToolStripMenuItem();
			this.grpLineType = new System.Windows.Forms.GroupBox();
			this.grpSelect.SuspendLayout();
			this.ctxtMnuSelect.SuspendLayout();
			this.panBottom.SuspendLayout();
			this.tsStandard.SuspendLayout();
			this.grpUpdate.SuspendLayout();
			this.ctxtMnuUpdate.SuspendLayout();
			this.grpLineType.SuspendLayout();
			this.SuspendLayout();
			// 
			// cboLineTypes
			// 
			this.cboLineTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboLineTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLineTypes.FormattingEnabled = true;
			this.cboLineTypes.Location = new System.Drawing.Point(16, 22);
			this.cboLineTypes.Name = "cboLineTypes";
			this.cboLineTypes.Size = new System.Drawing.Size(552, 21);
			this.cboLineTypes.Sorted = true;
			this.cboLineTypes.TabIndex = 0;
			this.cboLineTypes.SelectedIndexChanged += new System.EventHandler(this.cboLineTypes_SelectedIndexChanged);
			// 
			// grpSelect
			// 
			this.grpSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpSelect.Controls.Add(this.lblSelectInfo);
			this.grpSelect.Controls.Add(this.rtxtSelect);
			this.grpSelect.Location = new System.Drawing.Point(16, 104);
			this.grpSelect.Name = "grpSelect";
			this.grpSelect.Size = new System.Drawing.Size(584, 184);
			this.grpSelect.TabIndex = 2;
			this.grpSelect.TabStop = false;
			this.grpSelect.Text = "Selection";
			// 
			// lblSelectInfo
			// 
			this.lblSelectInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblSelectInfo.Location = new System.Drawing.Point(16, 120);
			this.lblSelectInfo.Name = "lblSelectInfo";
			this.lblSelectInfo.Size = new System.Drawing.Size(552, 56);
			this.lblSelectInfo.TabIndex = 107;
			this.lblSelectInfo.Text = "Allowed logical and comparison operators: =, >, =>, <, <=, <>, AND, OR";
			// 
			// rtxtSelect
			// 
			this.rtxtSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rtxtSelect.ContextMenuStrip = this.ctxtMnuSelect;
			this.rtxtSelect.Location = new System.Drawing.Point(16, 24);
			this.rtxtSelect.Name = "rtxtSelect";
			this.rtxtSelect.Size = new System.Drawing.Size(552, 96);
			this.rtxtSelect.TabIndex = 1;
			this.rtxtSelect.Text = "";
			// 
			// ctxtMnuSelect
			// 
			this.ctxtMnuSelect.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ctxtMnuSelectCol,
			this.ctxtMnuSelectConst,
			this.ctxtMnuSelectComp,
			this.ctxtMnuSelectLogical});
			this.ctxtMnuSelect.Name = "ctxtMnuColumns";
			this.ctxtMnuSelect.Size = new System.Drawing.Size(193, 92);
			// 
			// ctxtMnuSelectCol
			// 
			this.ctxtMnuSelectCol.Name = "ctxtMnuSelectCol";
			this.ctxtMnuSelectCol.Size = new System.Drawing.Size(192, 22);
			this.ctxtMnuSelectCol.Text = "Column / attribute";
			// 
			// ctxtMnuSelectConst
			// 
			this.ctxtMnuSelectConst.Name = "ctxtMnuSelectConst";
			this.ctxtMnuSelectConst.Size = new System.Drawing.Size(192, 22);
			this.ctxtMnuSelectConst.Text = "Constants";
			// 
			// ctxtMnuSelectComp
			// 
			this.ctxtMnuSelectComp.Name = "ctxtMnuSelectComp";
			this.ctxtMnuSelectComp.Size = new System.Drawing.Size(192, 22);
			this.ctxtMnuSelectComp.Text = "Comparison operators";
			// 
			// ctxtMnuSelectLogical
			// 
			this.ctxtMnuSelectLogical.Name = "ctxtMnuSelectLogical";
			this.ctxtMnuSelectLogical.Size = new System.Drawing.Size(192, 22);
			this.ctxtMnuSelectLogical.Text = "Logical operators";
			// 
			// panBottom
			// 
			this.panBottom.Controls.Add(this.btnReset);
			this.panBottom.Controls.Add(this.btnCheck);
			this.panBottom.Controls.Add(this.btnCancel);
			this.panBottom.Controls.Add(this.btnOk);
			this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panBottom.Location = new System.Drawing.Point(0, 471);
			this.panBottom.Name = "panBottom";
			this.panBottom.Size = new System.Drawing.Size(617, 40);
			this.panBottom.TabIndex = 72;
			// 
			// btnReset
			// 
			this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnReset.Location = new System.Drawing.Point(16, 8);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(80, 23);
			this.btnReset.TabIndex = 6;
			this.btnReset.Text = "Clear";
			this.btnReset.UseVisualStyleBackColor = true;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// btnCheck
			// 
			this.btnCheck.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnCheck.Location = new System.Drawing.Point(224, 8);
			this.btnCheck.Name = "btnCheck";
			this.btnCheck.Size = new System.Drawing.Size(80, 23);
			this.btnCheck.TabIndex = 3;
			this.btnCheck.Text = "Verify";
			this.btnCheck.UseVisualStyleBackColor = true;
			this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(520, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(432, 8);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 23);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "Apply";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tsStandard
			// 
			this.tsStandard.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsFavAdd,
			this.tsFavList,
			this.tsFavDel,
			this.tsSep0,
			this.tsPlay});
			this.tsStandard.Location = new System.Drawing.Point(0, 0);
			this.tsStandard.Name = "tsStandard";
			this.tsStandard.Size = new System.Drawing.Size(617, 25);
			this.tsStandard.TabIndex = 73;
			// 
			// tsFavAdd
			// 
			this.tsFavAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsFavAdd.Image = global::dortavel.geodesy.geosuite.Properties.Resources.star_add;
			this.tsFavAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsFavAdd.Name = "tsFavAdd";
			this.tsFavAdd.Size = new System.Drawing.Size(23, 22);
			this.tsFavAdd.Text = "tsFavAdd";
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
			this.tsFavDel.Image = global::dortavel.geodesy.geosuite.Properties.Resources.star_remove;
			this.tsFavDel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsFavDel.Name = "tsFavDel";
			this.tsFavDel.Size = new System.Drawing.Size(23, 22);
			this.tsFavDel.Text = "tsFavDel";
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
			this.tsPlay.Image = global::dortavel.geodesy.geosuite.Properties.Resources.control_play;
			this.tsPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsPlay.Name = "tsPlay";
			this.tsPlay.Size = new System.Drawing.Size(23, 22);
			this.tsPlay.Text = "toolStripButton2";
			this.tsPlay.Click += new System.EventHandler(this.tsPlay_Click);
			// 
			// grpUpdate
			// 
			this.grpUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpUpdate.Controls.Add(this.lblUpdateInfo);
			this.grpUpdate.Controls.Add(this.rtxtUpdate);
			this.grpUpdate.Location = new System.Drawing.Point(16, 296);
			this.grpUpdate.Name = "grpUpdate";
			this.grpUpdate.Size = new System.Drawing.Size(584, 160);
			this.grpUpdate.TabIndex = 74;
			this.grpUpdate.TabStop = false;
			this.grpUpdate.Text = "Update";
			// 
			// lblUpdateInfo
			// 
			this.lblUpdateInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblUpdateInfo.Location = new System.Drawing.Point(16, 96);
			this.lblUpdateInfo.Name = "lblUpdateInfo";
			this.lblUpdateInfo.Size = new System.Drawing.Size(552, 56);
			this.lblUpdateInfo.TabIndex = 107;
			this.lblUpdateInfo.Text = "Note...";
			// 
			// rtxtUpdate
			// 
			this.rtxtUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rtxtUpdate.ContextMenuStrip = this.ctxtMnuUpdate;
			this.rtxtUpdate.Location = new System.Drawing.Point(16, 24);
			this.rtxtUpdate.Name = "rtxtUpdate";
			this.rtxtUpdate.Size = new System.Drawing.Size(552, 72);
			this.rtxtUpdate.TabIndex = 2;
			this.rtxtUpdate.Text = "";
			// 
			// ctxtMnuUpdate
			// 
			this.ctxtMnuUpdate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ctxtMnuUpdateCol,
			this.ctxtMnuUpdateConst,
			this.ctxtMnuUpdateComp,
			this.ctxtMnuUpdateLogical});
			this.ctxtMnuUpdate.Name = "ctxtMnuColumns";
			this.ctxtMnuUpdate.Size = new System.Drawing.Size(193, 92);
			// 
			// ctxtMnuUpdateCol
			// 
			this.ctxtMnuUpdateCol.Name = "ctxtMnuUpdateCol";
			this.ctxtMnuUpdateCol.Size = new System.Drawing.Size(192, 22);
			this.ctxtMnuUpdateCol.Text = "Column / attribute";
			// 
			// ctxtMnuUpdateConst
			// 
			this.ctxtMnuUpdateConst.Name = "ctxtMnuUpdateConst";
			this.ctxtMnuUpdateConst.Size = new System.Drawing.Size(192, 22);
			this.ctxtMnuUpdateConst.Text = "Constants";
			// 
			// ctxtMnuUpdateComp
			// 
			this.ctxtMnuUpdateComp.Name = "ctxtMnuUpdateComp";
			this.ctxtMnuUpdateComp.Size = new System.Drawing.Size(192, 22);
			this.ctxtMnuUpdateComp.Text = "Comparison operators";
			// 
			// ctxtMnuUpdateLogical
			// 
			this.ctxtMnuUpdateLogical.Name = "ctxtMnuUpdateLogical";
			this.ctxtMnuUpdateLogical.Size = new System.Drawing.Size(192, 22);
			this.ctxtMnuUpdateLogical.Text = "Logical operators";
			// 
			// grpLineType
			// 
			this.grpLineType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpLineType.Controls.Add(this.cboLineTypes);
			this.grpLineType.Location = new System.Drawing.Point(16, 40);
			this.grpLineType.Name = "grpLineType";
			this.grpLineType.Size = new System.Drawing.Size(584, 56);
			this.grpLineType.TabIndex = 75;
			this.grpLineType.TabStop = false;
			this.grpLineType.Text = "Line type";
			// 
			// QueryWindow
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(617, 511);
			this.Controls.Add(this.grpLineType);
			this.Controls.Add(this.grpUpdate);
			this.Controls.Add(this.tsStandard);
			this.Controls.Add(this.panBottom);
			this.Controls.Add(this.grpSelect);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QueryWindow";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "QueryWindow";
			this.Activated += new System.EventHandler(this.QueryWindow_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.QueryWindow_Load);
			this.grpSelect.ResumeLayout(false);
			this.ctxtMnuSelect.ResumeLayout(false);
			this.panBottom.ResumeLayout(false);
			this.tsStandard.ResumeLayout(false);
			this.tsStandard.PerformLayout();
			this.grpUpdate.ResumeLayout(false);
			this.ctxtMnuUpdate.ResumeLayout(false);
			this.grpLineType.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ComboBox cboLineTypes;
		private System.Windows.Forms.GroupBox grpSelect;
		private System.Windows.Forms.Panel panBottom;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCheck;
		private System.Windows.Forms.ToolStrip tsStandard;
		private System.Windows.Forms.ToolStripButton tsFavAdd;
		private System.Windows.Forms.ToolStripComboBox tsFavList;
		private System.Windows.Forms.ToolStripButton tsFavDel;
		private System.Windows.Forms.ToolStripSeparator tsSep0;
		private System.Windows.Forms.ToolStripButton tsPlay;
		private System.Windows.Forms.RichTextBox rtxtSelect;
		private System.Windows.Forms.ContextMenuStrip ctxtMnuSelect;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuSelectCol;
		private System.Windows.Forms.Label lblSelectInfo;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuSelectComp;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuSelectLogical;
		private System.Windows.Forms.GroupBox grpUpdate;
		private System.Windows.Forms.Label lblUpdateInfo;
		private System.Windows.Forms.RichTextBox rtxtUpdate;
		private System.Windows.Forms.ContextMenuStrip ctxtMnuUpdate;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuUpdateCol;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuUpdateComp;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuUpdateLogical;
		private System.Windows.Forms.GroupBox grpLineType;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuSelectConst;
		private System.Windows.Forms.ToolStripMenuItem ctxtMnuUpdateConst;
		private System.Windows.Forms.Button btnReset;
	}
}
