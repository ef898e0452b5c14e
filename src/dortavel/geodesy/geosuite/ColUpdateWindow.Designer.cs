namespace dortavel.geodesy.geosuite {
    partial class ColUpdateWindow {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.ctxtMnu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxtMnuCol = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuCst = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuVar = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuFunc = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuOp = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuRef = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxtMnuRecent = new System.Windows.Forms.ToolStripMenuItem();
            this.lblExpr = new System.Windows.Forms.Label();
            this.radApplyGroup = new System.Windows.Forms.RadioButton();
            this.radApplySel = new System.Windows.Forms.RadioButton();
            this.radApplyFile = new System.Windows.Forms.RadioButton();
            this.grpApply = new System.Windows.Forms.GroupBox();
            this.rtxtExpr = new System.Windows.Forms.RichTextBox();
            this.lblExprNote = new System.Windows.Forms.Label();
            this.btnCheck = new System.Windows.Forms.Button();
            this.ctxtMnu.SuspendLayout();
            this.grpApply.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(192, 248);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 23);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(112, 248);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 23);
            this.btnOk.TabIndex = 17;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ctxtMnu
            // 
            this.ctxtMnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxtMnuCol,
            this.ctxtMnuCst,
            this.ctxtMnuVar,
            this.ctxtMnuFunc,
            this.ctxtMnuOp,
            this.ctxtMnuRef,
            this.ctxtMnuSep1,
            this.ctxtMnuRecent});
            this.ctxtMnu.Name = "ctxtMnu";
            this.ctxtMnu.Size = new System.Drawing.Size(180, 164);
            this.ctxtMnu.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.ctxtMnu_Closing);
            this.ctxtMnu.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnu_Opening);
            // 
            // ctxtMnuCol
            // 
            this.ctxtMnuCol.Name = "ctxtMnuCol";
            this.ctxtMnuCol.Size = new System.Drawing.Size(179, 22);
            this.ctxtMnuCol.Text = "Columns (fields)";
            // 
            // ctxtMnuCst
            // 
            this.ctxtMnuCst.Name = "ctxtMnuCst";
            this.ctxtMnuCst.Size = new System.Drawing.Size(179, 22);
            this.ctxtMnuCst.Text = "Constants";
            // 
            // ctxtMnuVar
            // 
            this.ctxtMnuVar.Name = "ctxtMnuVar";
            this.ctxtMnuVar.Size = new System.Drawing.Size(179, 22);
            this.ctxtMnuVar.Text = "Variables";
            // 
            // ctxtMnuFunc
            // 
            this.ctxtMnuFunc.Name = "ctxtMnuFunc";
            this.ctxtMnuFunc.Size = new System.Drawing.Size(179, 22);
            this.ctxtMnuFunc.Text = "Functions";
            // 
            // ctxtMnuOp
            // 
            this.ctxtMnuOp.Name = "ctxtMnuOp";
            this.ctxtMnuOp.Size = new System.Drawing.Size(179, 22);
            this.ctxtMnuOp.Text = "Operators";
            // 
            // ctxtMnuRef
            // 
            this.ctxtMnuRef.Name = "ctxtMnuRef";
            this.ctxtMnuRef.Size = new System.Drawing.Size(179, 22);
            this.ctxtMnuRef.Text = "Reference...";
            this.ctxtMnuRef.Click += new System.EventHandler(this.ctxtMnuRef_Click);
            // 
            // ctxtMnuSep1
            // 
            this.ctxtMnuSep1.Name = "ctxtMnuSep1";
            this.ctxtMnuSep1.Size = new System.Drawing.Size(176, 6);
            // 
            // ctxtMnuRecent
            // 
            this.ctxtMnuRecent.Name = "ctxtMnuRecent";
            this.ctxtMnuRecent.Size = new System.Drawing.Size(179, 22);
            this.ctxtMnuRecent.Text = "Recent expressions";
            // 
            // lblExpr
            // 
            this.lblExpr.Location = new System.Drawing.Point(8, 8);
            this.lblExpr.Name = "lblExpr";
            this.lblExpr.Size = new System.Drawing.Size(360, 32);
            this.lblExpr.TabIndex = 15;
            this.lblExpr.Text = "Enter a value or expression to affect to the selected column(s):";
            // 
            // radApplyGroup
            // 
            this.radApplyGroup.Location = new System.Drawing.Point(8, 32);
            this.radApplyGroup.Name = "radApplyGroup";
            this.radApplyGroup.Size = new System.Drawing.Size(344, 17);
            this.radApplyGroup.TabIndex = 19;
            this.radApplyGroup.Text = "Current group (same line type)";
            this.radApplyGroup.UseVisualStyleBackColor = true;
            // 
            // radApplySel
            // 
            this.radApplySel.Checked = true;
            this.radApplySel.Location = new System.Drawing.Point(8, 16);
            this.radApplySel.Name = "radApplySel";
            this.radApplySel.Size = new System.Drawing.Size(344, 17);
            this.radApplySel.TabIndex = 20;
            this.radApplySel.TabStop = true;
            this.radApplySel.Text = "Current selection";
            this.radApplySel.UseVisualStyleBackColor = true;
            // 
            // radApplyFile
            // 
            this.radApplyFile.Location = new System.Drawing.Point(8, 48);
            this.radApplyFile.Name = "radApplyFile";
            this.radApplyFile.Size = new System.Drawing.Size(344, 17);
            this.radApplyFile.TabIndex = 21;
            this.radApplyFile.Text = "All fields named {NAME} in the file";
            this.radApplyFile.UseVisualStyleBackColor = true;
            // 
            // grpApply
            // 
            this.grpApply.Controls.Add(this.radApplyGroup);
            this.grpApply.Controls.Add(this.radApplySel);
            this.grpApply.Controls.Add(this.radApplyFile);
            this.grpApply.Location = new System.Drawing.Point(8, 168);
            this.grpApply.Name = "grpApply";
            this.grpApply.Size = new System.Drawing.Size(360, 72);
            this.grpApply.TabIndex = 22;
            this.grpApply.TabStop = false;
            this.grpApply.Text = "Apply to";
            // 
            // rtxtExpr
            // 
            this.rtxtExpr.ContextMenuStrip = this.ctxtMnu;
            this.rtxtExpr.DetectUrls = false;
            this.rtxtExpr.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtxtExpr.ForeColor = System.Drawing.Color.DarkRed;
            this.rtxtExpr.Location = new System.Drawing.Point(8, 40);
            this.rtxtExpr.Multiline = false;
            this.rtxtExpr.Name = "rtxtExpr";
            this.rtxtExpr.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtxtExpr.Size = new System.Drawing.Size(360, 40);
            this.rtxtExpr.TabIndex = 0;
            this.rtxtExpr.TextChanged += new System.EventHandler(this.rtxtExpr_TextChanged);
            // 
            // lblExprNote
            // 
            this.lblExprNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExprNote.Location = new System.Drawing.Point(8, 88);
            this.lblExprNote.Name = "lblExprNote";
            this.lblExprNote.Size = new System.Drawing.Size(360, 48);
            this.lblExprNote.TabIndex = 34;
            this.lblExprNote.Text = "Note: use right click to display the available functions, constants, variables, " +
                "etc.";
            // 
            // btnCheck
            // 
            this.btnCheck.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCheck.Location = new System.Drawing.Point(152, 136);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(72, 23);
            this.btnCheck.TabIndex = 35;
            this.btnCheck.Text = "Check";
            this.btnCheck.UseVisualStyleBackColor = true;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // ColUpdateWindow
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(377, 281);
            this.Controls.Add(this.rtxtExpr);
            this.Controls.Add(this.lblExprNote);
            this.Controls.Add(this.lblExpr);
            this.Controls.Add(this.grpApply);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColUpdateWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Column Update";
            this.Load += new System.EventHandler(this.ColUpdateWindow_Load);
            this.Activated += new System.EventHandler(this.ColUpdateWindow_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ColUpdateWindow_FormClosing);
            this.ctxtMnu.ResumeLayout(false);
            this.grpApply.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblExpr;
        private System.Windows.Forms.RadioButton radApplyGroup;
        private System.Windows.Forms.RadioButton radApplySel;
        private System.Windows.Forms.RadioButton radApplyFile;
        private System.Windows.Forms.GroupBox grpApply;
        private System.Windows.Forms.ToolStripMenuItem ctxtMnuCst;
        private System.Windows.Forms.ToolStripMenuItem ctxtMnuFunc;
        private System.Windows.Forms.ToolStripMenuItem ctxtMnuVar;
        private System.Windows.Forms.ToolStripMenuItem ctxtMnuOp;
        private System.Windows.Forms.RichTextBox rtxtExpr;
        private System.Windows.Forms.Label lblExprNote;
        private System.Windows.Forms.Button btnCheck;
        private System.Windows.Forms.ToolStripSeparator ctxtMnuSep1;
        private System.Windows.Forms.ToolStripMenuItem ctxtMnuRecent;
        private System.Windows.Forms.ContextMenuStrip ctxtMnu;
        private System.Windows.Forms.ToolStripMenuItem ctxtMnuCol;
        private System.Windows.Forms.ToolStripMenuItem ctxtMnuRef;
    }
}
