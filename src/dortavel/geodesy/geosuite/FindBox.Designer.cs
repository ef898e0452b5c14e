namespace dortavel.geodesy.geosuite
{
    partial class FindBox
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnFind = new System.Windows.Forms.Button();
            this.lblFind = new System.Windows.Forms.Label();
            this.cboFind = new System.Windows.Forms.ComboBox();
            this.lblIn = new System.Windows.Forms.Label();
            this.cboIn = new System.Windows.Forms.ComboBox();
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.chkSearchUp = new System.Windows.Forms.CheckBox();
            this.chkRegExp = new System.Windows.Forms.CheckBox();
            this.chkMatchWord = new System.Windows.Forms.CheckBox();
            this.chkMatchCase = new System.Windows.Forms.CheckBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsFind = new System.Windows.Forms.ToolStripButton();
            this.tsSep = new System.Windows.Forms.ToolStripSeparator();
            this.tsReplace = new System.Windows.Forms.ToolStripButton();
            this.cboReplace = new System.Windows.Forms.ComboBox();
            this.lblReplace = new System.Windows.Forms.Label();
            this.btnReplace = new System.Windows.Forms.Button();
            this.btnReplaceAll = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuFind = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindFind = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindNext = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindPrevious = new System.Windows.Forms.ToolStripMenuItem();
            this.btnFindList = new System.Windows.Forms.Button();
            this.grpOptions.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(8, 304);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnFind
            // 
            this.btnFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFind.Enabled = false;
            this.btnFind.Location = new System.Drawing.Point(136, 272);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(104, 23);
            this.btnFind.TabIndex = 7;
            this.btnFind.Text = "Find next";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // lblFind
            // 
            this.lblFind.Location = new System.Drawing.Point(8, 32);
            this.lblFind.Name = "lblFind";
            this.lblFind.Size = new System.Drawing.Size(80, 16);
            this.lblFind.TabIndex = 9;
            this.lblFind.Text = "Find what:";
            // 
            // cboFind
            // 
            this.cboFind.FormattingEnabled = true;
            this.cboFind.Location = new System.Drawing.Point(8, 48);
            this.cboFind.Name = "cboFind";
            this.cboFind.Size = new System.Drawing.Size(344, 21);
            this.cboFind.TabIndex = 0;
            this.cboFind.TextChanged += new System.EventHandler(this.cboFind_TextChanged);
            // 
            // lblIn
            // 
            this.lblIn.Location = new System.Drawing.Point(8, 112);
            this.lblIn.Name = "lblIn";
            this.lblIn.Size = new System.Drawing.Size(80, 16);
            this.lblIn.TabIndex = 12;
            this.lblIn.Text = "Look in:";
            // 
            // cboIn
            // 
            this.cboIn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboIn.FormattingEnabled = true;
            this.cboIn.Location = new System.Drawing.Point(8, 128);
            this.cboIn.Name = "cboIn";
            this.cboIn.Size = new System.Drawing.Size(344, 21);
            this.cboIn.TabIndex = 2;
            this.cboIn.SelectedIndexChanged += new System.EventHandler(this.cboIn_SelectedIndexChanged);
            // 
            // grpOptions
            // 
            this.grpOptions.Controls.Add(this.chkSearchUp);
            this.grpOptions.Controls.Add(this.chkRegExp);
            this.grpOptions.Controls.Add(this.chkMatchWord);
            this.grpOptions.Controls.Add(this.chkMatchCase);
            this.grpOptions.Location = new System.Drawing.Point(8, 160);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(344, 104);
            this.grpOptions.TabIndex = 14;
            this.grpOptions.TabStop = false;
            this.grpOptions.Text = "Options";
            // 
            // chkSearchUp
            // 
            this.chkSearchUp.AutoSize = true;
            this.chkSearchUp.Location = new System.Drawing.Point(8, 80);
            this.chkSearchUp.Name = "chkSearchUp";
            this.chkSearchUp.Size = new System.Drawing.Size(75, 17);
            this.chkSearchUp.TabIndex = 6;
            this.chkSearchUp.Text = "Search up";
            this.chkSearchUp.UseVisualStyleBackColor = true;
            // 
            // chkRegExp
            // 
            this.chkRegExp.AutoSize = true;
            this.chkRegExp.Location = new System.Drawing.Point(8, 60);
            this.chkRegExp.Name = "chkRegExp";
            this.chkRegExp.Size = new System.Drawing.Size(138, 17);
            this.chkRegExp.TabIndex = 5;
            this.chkRegExp.Text = "Use regular expressions";
            this.chkRegExp.UseVisualStyleBackColor = true;
            // 
            // chkMatchWord
            // 
            this.chkMatchWord.AutoSize = true;
            this.chkMatchWord.Location = new System.Drawing.Point(8, 40);
            this.chkMatchWord.Name = "chkMatchWord";
            this.chkMatchWord.Size = new System.Drawing.Size(113, 17);
            this.chkMatchWord.TabIndex = 4;
            this.chkMatchWord.Text = "Match whole word";
            this.chkMatchWord.UseVisualStyleBackColor = true;
            // 
            // chkMatchCase
            // 
            this.chkMatchCase.AutoSize = true;
            this.chkMatchCase.Location = new System.Drawing.Point(8, 20);
            this.chkMatchCase.Name = "chkMatchCase";
            this.chkMatchCase.Size = new System.Drawing.Size(82, 17);
            this.chkMatchCase.TabIndex = 3;
            this.chkMatchCase.Text = "Match case";
            this.chkMatchCase.UseVisualStyleBackColor = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsFind,
            this.tsSep,
            this.tsReplace});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(361, 25);
            this.toolStrip1.TabIndex = 15;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsFind
            // 
            this.tsFind.Checked = true;
            this.tsFind.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsFind.Image = global::dortavel.geodesy.geosuite.Properties.Resources.find;
            this.tsFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFind.Name = "tsFind";
            this.tsFind.Size = new System.Drawing.Size(74, 22);
            this.tsFind.Text = "Quick find";
            this.tsFind.Click += new System.EventHandler(this.tsFind_Click);
            // 
            // tsSep
            // 
            this.tsSep.Name = "tsSep";
            this.tsSep.Size = new System.Drawing.Size(6, 25);
            // 
            // tsReplace
            // 
            this.tsReplace.Image = global::dortavel.geodesy.geosuite.Properties.Resources.replace;
            this.tsReplace.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsReplace.Name = "tsReplace";
            this.tsReplace.Size = new System.Drawing.Size(91, 22);
            this.tsReplace.Text = "Quick replace";
            this.tsReplace.Click += new System.EventHandler(this.tsReplace_Click);
            // 
            // cboReplace
            // 
            this.cboReplace.FormattingEnabled = true;
            this.cboReplace.Location = new System.Drawing.Point(8, 88);
            this.cboReplace.Name = "cboReplace";
            this.cboReplace.Size = new System.Drawing.Size(344, 21);
            this.cboReplace.TabIndex = 1;
            // 
            // lblReplace
            // 
            this.lblReplace.Location = new System.Drawing.Point(8, 72);
            this.lblReplace.Name = "lblReplace";
            this.lblReplace.Size = new System.Drawing.Size(80, 16);
            this.lblReplace.TabIndex = 16;
            this.lblReplace.Text = "Replace with:";
            // 
            // btnReplace
            // 
            this.btnReplace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReplace.Enabled = false;
            this.btnReplace.Location = new System.Drawing.Point(248, 272);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new System.Drawing.Size(104, 23);
            this.btnReplace.TabIndex = 8;
            this.btnReplace.Text = "Replace";
            this.btnReplace.UseVisualStyleBackColor = true;
            this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
            // 
            // btnReplaceAll
            // 
            this.btnReplaceAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReplaceAll.Enabled = false;
            this.btnReplaceAll.Location = new System.Drawing.Point(248, 304);
            this.btnReplaceAll.Name = "btnReplaceAll";
            this.btnReplaceAll.Size = new System.Drawing.Size(104, 23);
            this.btnReplaceAll.TabIndex = 9;
            this.btnReplaceAll.Text = "Replace all";
            this.btnReplaceAll.UseVisualStyleBackColor = true;
            this.btnReplaceAll.Click += new System.EventHandler(this.btnReplaceAll_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFind});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(361, 24);
            this.menuStrip1.TabIndex = 20;
            this.menuStrip1.Text = "mnuShortcuts";
            this.menuStrip1.Visible = false;
            // 
            // mnuFind
            // 
            this.mnuFind.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFindFind,
            this.mnuFindReplace,
            this.mnuFindNext,
            this.mnuFindPrevious});
            this.mnuFind.Name = "mnuFind";
            this.mnuFind.Size = new System.Drawing.Size(39, 20);
            this.mnuFind.Text = "Find";
            // 
            // mnuFindFind
            // 
            this.mnuFindFind.Name = "mnuFindFind";
            this.mnuFindFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.mnuFindFind.Size = new System.Drawing.Size(170, 22);
            this.mnuFindFind.Text = "Find";
            this.mnuFindFind.Click += new System.EventHandler(this.mnuFindFind_Click);
            // 
            // mnuFindReplace
            // 
            this.mnuFindReplace.Name = "mnuFindReplace";
            this.mnuFindReplace.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
            this.mnuFindReplace.Size = new System.Drawing.Size(170, 22);
            this.mnuFindReplace.Text = "Replace";
            this.mnuFindReplace.Click += new System.EventHandler(this.mnuFindReplace_Click);
            // 
            // mnuFindNext
            // 
            this.mnuFindNext.Name = "mnuFindNext";
            this.mnuFindNext.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.mnuFindNext.Size = new System.Drawing.Size(170, 22);
            this.mnuFindNext.Text = "Next";
            this.mnuFindNext.Click += new System.EventHandler(this.mnuFindNext_Click);
            // 
            // mnuFindPrevious
            // 
            this.mnuFindPrevious.Name = "mnuFindPrevious";
            this.mnuFindPrevious.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F3)));
            this.mnuFindPrevious.Size = new System.Drawing.Size(170, 22);
            this.mnuFindPrevious.Text = "Previous";
            this.mnuFindPrevious.Click += new System.EventHandler(this.mnuFindPrevious_Click);
            // 
            // btnFindList
            // 
            this.btnFindList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFindList.Enabled = false;
            this.btnFindList.Location = new System.Drawing.Point(136, 304);
            this.btnFindList.Name = "btnFindList";
            this.btnFindList.Size = new System.Drawing.Size(104, 23);
            this.btnFindList.TabIndex = 8;
            this.btnFindList.Text = "List all";
            this.btnFindList.UseVisualStyleBackColor = true;
            this.btnFindList.Visible = false;
            this.btnFindList.Click += new System.EventHandler(this.btnFindList_Click);
            // 
            // FindBox
            // 
            this.AcceptButton = this.btnFind;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(361, 336);
            this.Controls.Add(this.btnFindList);
            this.Controls.Add(this.btnReplaceAll);
            this.Controls.Add(this.btnReplace);
            this.Controls.Add(this.cboReplace);
            this.Controls.Add(this.lblReplace);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.grpOptions);
            this.Controls.Add(this.cboIn);
            this.Controls.Add(this.lblIn);
            this.Controls.Add(this.cboFind);
            this.Controls.Add(this.lblFind);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Find";
            this.Load += new System.EventHandler(this.FindBox_Load);
            this.Activated += new System.EventHandler(this.FindBox_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FindBox_FormClosing);
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.Label lblFind;
        private System.Windows.Forms.ComboBox cboFind;
        private System.Windows.Forms.Label lblIn;
        private System.Windows.Forms.ComboBox cboIn;
        private System.Windows.Forms.GroupBox grpOptions;
        private System.Windows.Forms.CheckBox chkMatchCase;
        private System.Windows.Forms.CheckBox chkRegExp;
        private System.Windows.Forms.CheckBox chkMatchWord;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsFind;
        private System.Windows.Forms.ToolStripButton tsReplace;
        private System.Windows.Forms.ToolStripSeparator tsSep;
        private System.Windows.Forms.ComboBox cboReplace;
        private System.Windows.Forms.Label lblReplace;
        private System.Windows.Forms.Button btnReplace;
        private System.Windows.Forms.Button btnReplaceAll;
        private System.Windows.Forms.CheckBox chkSearchUp;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuFind;
        private System.Windows.Forms.ToolStripMenuItem mnuFindNext;
        private System.Windows.Forms.ToolStripMenuItem mnuFindPrevious;
        private System.Windows.Forms.ToolStripMenuItem mnuFindFind;
        private System.Windows.Forms.ToolStripMenuItem mnuFindReplace;
        private System.Windows.Forms.Button btnFindList;


    }
}
