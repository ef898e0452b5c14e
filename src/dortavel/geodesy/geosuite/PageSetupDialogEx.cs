/*
 * Shows a modal page setup form and copies its choices back into a PageSettings object and into
 * Properties.Settings.Default. ShowDialog(ref PageSettings) fills the controls from the passed
 * settings and the stored application settings, then shows the form. On OK, btnOk_Click writes
 * paper size, orientation and margins into that same PageSettings object, and saves the remaining
 * choices to the application settings. The six header and footer combos share one localized item
 * list. Their last item stands for custom text, which is kept in the combo's Tag. The combos stay
 * disabled while ShowDialog sets their indices, so the custom-text prompt opens only on user
 * changes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

namespace dortavel.geodesy.geosuite
{
    /// <summary>
    /// Fixed-size dialog with no minimize or maximize box, centered on its parent. Only the
    /// ShowDialog(ref PageSettings) overload fills the paper list, the header/footer lists and the
    /// stored values, so callers use that overload instead of the base ShowDialog.
    /// </summary>
    public class PageSetupDialogEx : System.Windows.Forms.Form
    {
        #region Fields and Enums

        /// <summary>
        /// Null until ShowDialog(ref PageSettings) assigns it; btnOk_Click reads its printer's
        /// paper sizes, so OK works only after that call.
        /// </summary>
        private PageSettings _pageSettings = null;
        private System.ComponentModel.IContainer components = null;
        private GroupBox grpPaper;
        private GroupBox grpOrientation;
        private ComboBox cboPaperSize;
        private Label lblPaperSize;
        private RadioButton radOrientationPortrait;
        private RadioButton radOrientationLandscape;
        private GroupBox grpMargin;
        private TextBox txtMarginBottom;
        private TextBox txtMarginRight;
        private TextBox txtMarginTop;
        private TextBox txtMarginLeft;
        private Label lblMarginBottom;
        private Label lblMarginRight;
        private Label lblMarginTop;
        private Label lblMarginLeft;
        private GroupBox grpHeadFoot;
        private ComboBox cboFooterRight;
        private ComboBox cboFooterCenter;
        private ComboBox cboFooterLeft;
        private Label lblHeaderRight;
        private Label lblHeaderCenter;
        private ComboBox cboHeaderRight;
        private ComboBox cboHeaderCenter;
        private ComboBox cboHeaderLeft;
        private Label lblHeaderLeft;
        private Button btnCancel;
        private Button btnOk;
        private Button btnFont;
        PictureBox pictureBox2;
        PictureBox pictureBox1;
        private Label lblOrientation;
        private Label lblScalePercent;
        private TextBox txtScale;
        private Label lblScale;
        /// <summary>
        /// Starts as Cancel and is set to OK only in btnOk_Click; closing with Esc, the Cancel
        /// button or the title bar leaves it as Cancel, and ShowDialog(ref PageSettings) returns
        /// it.
        /// </summary>
        private DialogResult _result = DialogResult.Cancel;
        private GroupBox grpOptions;
        private CheckBox chkLineNum;
        private Label lblPagesPerSheet;
        private ComboBox cboPagesPerSheet;

        #endregion

        #region Constructor and Finalizer

        /// <summary>
        /// Constructor.
        /// </summary>
        public PageSetupDialogEx()
        {
            // Required To Make The Windows Form Designer Support Work
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer's component container when disposing; the child controls are
        /// released by the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: the six header/footer combos start disabled, pages per sheet offers a
        /// fixed list of counts, and OK and Cancel are set as AcceptButton and CancelButton so
        /// Enter and Esc trigger them.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpPaper = new System.Windows.Forms.GroupBox();
            this.cboPaperSize = new System.Windows.Forms.ComboBox();
            this.lblPaperSize = new System.Windows.Forms.Label();
            this.grpOrientation = new System.Windows.Forms.GroupBox();
            this.cboPagesPerSheet = new System.Windows.Forms.ComboBox();
            this.lblPagesPerSheet = new System.Windows.Forms.Label();
            this.lblScalePercent = new System.Windows.Forms.Label();
            this.txtScale = new System.Windows.Forms.TextBox();
            this.lblScale = new System.Windows.Forms.Label();
            this.lblOrientation = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.radOrientationLandscape = new System.Windows.Forms.RadioButton();
            this.radOrientationPortrait = new System.Windows.Forms.RadioButton();
            this.grpMargin = new System.Windows.Forms.GroupBox();
            this.txtMarginBottom = new System.Windows.Forms.TextBox();
            this.txtMarginRight = new System.Windows.Forms.TextBox();
            this.txtMarginTop = new System.Windows.Forms.TextBox();
            this.txtMarginLeft = new System.Windows.Forms.TextBox();
            this.lblMarginBottom = new System.Windows.Forms.Label();
            this.lblMarginRight = new System.Windows.Forms.Label();
            this.lblMarginTop = new System.Windows.Forms.Label();
            this.lblMarginLeft = new System.Windows.Forms.Label();
            this.grpHeadFoot = new System.Windows.Forms.GroupBox();
            this.cboFooterRight = new System.Windows.Forms.ComboBox();
            this.cboFooterCenter = new System.Windows.Forms.ComboBox();
            this.cboFooterLeft = new System.Windows.Forms.ComboBox();
            this.lblHeaderRight = new System.Windows.Forms.Label();
            this.lblHeaderCenter = new System.Windows.Forms.Label();
            this.cboHeaderRight = new System.Windows.Forms.ComboBox();
            this.cboHeaderCenter = new System.Windows.Forms.ComboBox();
            this.cboHeaderLeft = new System.Windows.Forms.ComboBox();
            this.lblHeaderLeft = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnFont = new System.Windows.Forms.Button();
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.chkLineNum = new System.Windows.Forms.CheckBox();
            this.grpPaper.SuspendLayout();
            this.grpOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.grpMargin.SuspendLayout();
            this.grpHeadFoot.SuspendLayout();
            this.grpOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpPaper
            // 
            this.grpPaper.Controls.Add(this.cboPaperSize);
            this.grpPaper.Controls.Add(this.lblPaperSize);
            this.grpPaper.Location = new System.Drawing.Point(8, 8);
            this.grpPaper.Name = "grpPaper";
            this.grpPaper.Size = new System.Drawing.Size(344, 56);
            this.grpPaper.TabIndex = 0;
            this.grpPaper.TabStop = false;
            this.grpPaper.Text = "Paper";
            // 
            // cboPaperSize
            // 
            this.cboPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPaperSize.FormattingEnabled = true;
            this.cboPaperSize.Location = new System.Drawing.Point(64, 20);
            this.cboPaperSize.Name = "cboPaperSize";
            this.cboPaperSize.Size = new System.Drawing.Size(272, 21);
            this.cboPaperSize.TabIndex = 0;
            // 
            // lblPaperSize
            // 
            this.lblPaperSize.Location = new System.Drawing.Point(8, 24);
            this.lblPaperSize.Name = "lblPaperSize";
            this.lblPaperSize.Size = new System.Drawing.Size(40, 16);
            this.lblPaperSize.TabIndex = 0;
            this.lblPaperSize.Text = "Size:";
            // 
            // grpOrientation
            // 
            this.grpOrientation.Controls.Add(this.cboPagesPerSheet);
            this.grpOrientation.Controls.Add(this.lblPagesPerSheet);
            this.grpOrientation.Controls.Add(this.lblScalePercent);
            this.grpOrientation.Controls.Add(this.txtScale);
            this.grpOrientation.Controls.Add(this.lblScale);
            this.grpOrientation.Controls.Add(this.lblOrientation);
            this.grpOrientation.Controls.Add(this.pictureBox2);
            this.grpOrientation.Controls.Add(this.pictureBox1);
            this.grpOrientation.Controls.Add(this.radOrientationLandscape);
            this.grpOrientation.Controls.Add(this.radOrientationPortrait);
            this.grpOrientation.Location = new System.Drawing.Point(8, 72);
            this.grpOrientation.Name = "grpOrientation";
            this.grpOrientation.Size = new System.Drawing.Size(344, 120);
            this.grpOrientation.TabIndex = 1;
            this.grpOrientation.TabStop = false;
            this.grpOrientation.Text = "Format";
            // 
            // cboPagesPerSheet
            // 
            this.cboPagesPerSheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPagesPerSheet.FormattingEnabled = true;
            this.cboPagesPerSheet.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "6",
            "8",
            "9",
            "12",
            "16"});
            this.cboPagesPerSheet.Location = new System.Drawing.Point(104, 52);
            this.cboPagesPerSheet.Name = "cboPagesPerSheet";
            this.cboPagesPerSheet.Size = new System.Drawing.Size(56, 21);
            this.cboPagesPerSheet.TabIndex = 25;
            // 
            // lblPagesPerSheet
            // 
            this.lblPagesPerSheet.Location = new System.Drawing.Point(8, 56);
            this.lblPagesPerSheet.Name = "lblPagesPerSheet";
            this.lblPagesPerSheet.Size = new System.Drawing.Size(96, 16);
            this.lblPagesPerSheet.TabIndex = 24;
            this.lblPagesPerSheet.Text = "Pages per sheet:";
            // 
            // lblScalePercent
            // 
            this.lblScalePercent.Location = new System.Drawing.Point(168, 88);
            this.lblScalePercent.Name = "lblScalePercent";
            this.lblScalePercent.Size = new System.Drawing.Size(32, 16);
            this.lblScalePercent.TabIndex = 23;
            this.lblScalePercent.Text = "%";
            // 
            // txtScale
            // 
            this.txtScale.Location = new System.Drawing.Point(104, 84);
            this.txtScale.Name = "txtScale";
            this.txtScale.Size = new System.Drawing.Size(56, 20);
            this.txtScale.TabIndex = 3;
            this.txtScale.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtScale_KeyPress);
            // 
            // lblScale
            // 
            this.lblScale.Location = new System.Drawing.Point(8, 88);
            this.lblScale.Name = "lblScale";
            this.lblScale.Size = new System.Drawing.Size(72, 16);
            this.lblScale.TabIndex = 21;
            this.lblScale.Text = "Scale:";
            // 
            // lblOrientation
            // 
            this.lblOrientation.Location = new System.Drawing.Point(8, 24);
            this.lblOrientation.Name = "lblOrientation";
            this.lblOrientation.Size = new System.Drawing.Size(72, 16);
            this.lblOrientation.TabIndex = 20;
            this.lblOrientation.Text = "Orientation:";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(Properties.Resources.doc_h_24));
            this.pictureBox2.Location = new System.Drawing.Point(214, 20);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(24, 24);
            this.pictureBox2.TabIndex = 19;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(Properties.Resources.doc_v_24));
            this.pictureBox1.Location = new System.Drawing.Point(104, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(24, 24);
            this.pictureBox1.TabIndex = 18;
            this.pictureBox1.TabStop = false;
            // 
            // radOrientationLandscape
            // 
            this.radOrientationLandscape.AutoSize = true;
            this.radOrientationLandscape.Location = new System.Drawing.Point(244, 24);
            this.radOrientationLandscape.Name = "radOrientationLandscape";
            this.radOrientationLandscape.Size = new System.Drawing.Size(78, 17);
            this.radOrientationLandscape.TabIndex = 2;
            this.radOrientationLandscape.Text = "Landscape";
            this.radOrientationLandscape.UseVisualStyleBackColor = true;
            // 
            // radOrientationPortrait
            // 
            this.radOrientationPortrait.AutoSize = true;
            this.radOrientationPortrait.Checked = true;
            this.radOrientationPortrait.Location = new System.Drawing.Point(136, 24);
            this.radOrientationPortrait.Name = "radOrientationPortrait";
            this.radOrientationPortrait.Size = new System.Drawing.Size(58, 17);
            this.radOrientationPortrait.TabIndex = 1;
            this.radOrientationPortrait.TabStop = true;
            this.radOrientationPortrait.Text = "Portrait";
            this.radOrientationPortrait.UseVisualStyleBackColor = true;
            // 
            // grpMargin
            // 
            this.grpMargin.Controls.Add(this.txtMarginBottom);
            this.grpMargin.Controls.Add(this.txtMarginRight);
            this.grpMargin.Controls.Add(this.txtMarginTop);
            this.grpMargin.Controls.Add(this.txtMarginLeft);
            this.grpMargin.Controls.Add(this.lblMarginBottom);
            this.grpMargin.Controls.Add(this.lblMarginRight);
            this.grpMargin.Controls.Add(this.lblMarginTop);
            this.grpMargin.Controls.Add(this.lblMarginLeft);
            this.grpMargin.Location = new System.Drawing.Point(8, 200);
            this.grpMargin.Name = "grpMargin";
            this.grpMargin.Size = new System.Drawing.Size(344, 88);
            this.grpMargin.TabIndex = 3;
            this.grpMargin.TabStop = false;
            this.grpMargin.Text = "Margins (millimeters)";
            // 
            // txtMarginBottom
            // 
            this.txtMarginBottom.Location = new System.Drawing.Point(232, 52);
            this.txtMarginBottom.Name = "txtMarginBottom";
            this.txtMarginBottom.Size = new System.Drawing.Size(56, 20);
            this.txtMarginBottom.TabIndex = 7;
            this.txtMarginBottom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMarginBottom_KeyPress);
            // 
            // txtMarginRight
            // 
            this.txtMarginRight.Location = new System.Drawing.Point(232, 20);
            this.txtMarginRight.Name = "txtMarginRight";
            this.txtMarginRight.Size = new System.Drawing.Size(56, 20);
            this.txtMarginRight.TabIndex = 5;
            this.txtMarginRight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMarginRight_KeyPress);
            // 
            // txtMarginTop
            // 
            this.txtMarginTop.Location = new System.Drawing.Point(104, 52);
            this.txtMarginTop.Name = "txtMarginTop";
            this.txtMarginTop.Size = new System.Drawing.Size(56, 20);
            this.txtMarginTop.TabIndex = 6;
            this.txtMarginTop.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMarginTop_KeyPress);
            // 
            // txtMarginLeft
            // 
            this.txtMarginLeft.Location = new System.Drawing.Point(104, 20);
            this.txtMarginLeft.Name = "txtMarginLeft";
            this.txtMarginLeft.Size = new System.Drawing.Size(56, 20);
            this.txtMarginLeft.TabIndex = 4;
            this.txtMarginLeft.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMarginLeft_KeyPress);
            // 
            // lblMarginBottom
            // 
            this.lblMarginBottom.Location = new System.Drawing.Point(184, 56);
            this.lblMarginBottom.Name = "lblMarginBottom";
            this.lblMarginBottom.Size = new System.Drawing.Size(48, 16);
            this.lblMarginBottom.TabIndex = 6;
            this.lblMarginBottom.Text = "Bottom:";
            // 
            // lblMarginRight
            // 
            this.lblMarginRight.Location = new System.Drawing.Point(184, 24);
            this.lblMarginRight.Name = "lblMarginRight";
            this.lblMarginRight.Size = new System.Drawing.Size(48, 16);
            this.lblMarginRight.TabIndex = 5;
            this.lblMarginRight.Text = "Right:";
            // 
            // lblMarginTop
            // 
            this.lblMarginTop.Location = new System.Drawing.Point(56, 56);
            this.lblMarginTop.Name = "lblMarginTop";
            this.lblMarginTop.Size = new System.Drawing.Size(40, 16);
            this.lblMarginTop.TabIndex = 4;
            this.lblMarginTop.Text = "Top:";
            // 
            // lblMarginLeft
            // 
            this.lblMarginLeft.Location = new System.Drawing.Point(56, 24);
            this.lblMarginLeft.Name = "lblMarginLeft";
            this.lblMarginLeft.Size = new System.Drawing.Size(32, 16);
            this.lblMarginLeft.TabIndex = 3;
            this.lblMarginLeft.Text = "Left:";
            // 
            // grpHeadFoot
            // 
            this.grpHeadFoot.Controls.Add(this.cboFooterRight);
            this.grpHeadFoot.Controls.Add(this.cboFooterCenter);
            this.grpHeadFoot.Controls.Add(this.cboFooterLeft);
            this.grpHeadFoot.Controls.Add(this.lblHeaderRight);
            this.grpHeadFoot.Controls.Add(this.lblHeaderCenter);
            this.grpHeadFoot.Controls.Add(this.cboHeaderRight);
            this.grpHeadFoot.Controls.Add(this.cboHeaderCenter);
            this.grpHeadFoot.Controls.Add(this.cboHeaderLeft);
            this.grpHeadFoot.Controls.Add(this.lblHeaderLeft);
            this.grpHeadFoot.Location = new System.Drawing.Point(8, 296);
            this.grpHeadFoot.Name = "grpHeadFoot";
            this.grpHeadFoot.Size = new System.Drawing.Size(344, 96);
            this.grpHeadFoot.TabIndex = 4;
            this.grpHeadFoot.TabStop = false;
            this.grpHeadFoot.Text = "Headers && footers";
            // 
            // cboFooterRight
            // 
            this.cboFooterRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFooterRight.Enabled = false;
            this.cboFooterRight.FormattingEnabled = true;
            this.cboFooterRight.Location = new System.Drawing.Point(232, 64);
            this.cboFooterRight.Name = "cboFooterRight";
            this.cboFooterRight.Size = new System.Drawing.Size(104, 21);
            this.cboFooterRight.TabIndex = 13;
            this.cboFooterRight.SelectedIndexChanged += new System.EventHandler(this.cboFooterRight_SelectedIndexChanged);
            // 
            // cboFooterCenter
            // 
            this.cboFooterCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFooterCenter.Enabled = false;
            this.cboFooterCenter.FormattingEnabled = true;
            this.cboFooterCenter.Location = new System.Drawing.Point(120, 64);
            this.cboFooterCenter.Name = "cboFooterCenter";
            this.cboFooterCenter.Size = new System.Drawing.Size(104, 21);
            this.cboFooterCenter.TabIndex = 12;
            this.cboFooterCenter.SelectedIndexChanged += new System.EventHandler(this.cboFooterCenter_SelectedIndexChanged);
            // 
            // cboFooterLeft
            // 
            this.cboFooterLeft.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFooterLeft.Enabled = false;
            this.cboFooterLeft.FormattingEnabled = true;
            this.cboFooterLeft.Location = new System.Drawing.Point(8, 64);
            this.cboFooterLeft.Name = "cboFooterLeft";
            this.cboFooterLeft.Size = new System.Drawing.Size(104, 21);
            this.cboFooterLeft.TabIndex = 11;
            this.cboFooterLeft.SelectedIndexChanged += new System.EventHandler(this.cboFooterLeft_SelectedIndexChanged);
            // 
            // lblHeaderRight
            // 
            this.lblHeaderRight.Location = new System.Drawing.Point(232, 46);
            this.lblHeaderRight.Name = "lblHeaderRight";
            this.lblHeaderRight.Size = new System.Drawing.Size(104, 16);
            this.lblHeaderRight.TabIndex = 5;
            this.lblHeaderRight.Text = "Right:";
            this.lblHeaderRight.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblHeaderCenter
            // 
            this.lblHeaderCenter.Location = new System.Drawing.Point(120, 46);
            this.lblHeaderCenter.Name = "lblHeaderCenter";
            this.lblHeaderCenter.Size = new System.Drawing.Size(104, 16);
            this.lblHeaderCenter.TabIndex = 4;
            this.lblHeaderCenter.Text = "Center:";
            this.lblHeaderCenter.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboHeaderRight
            // 
            this.cboHeaderRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHeaderRight.Enabled = false;
            this.cboHeaderRight.FormattingEnabled = true;
            this.cboHeaderRight.Location = new System.Drawing.Point(232, 20);
            this.cboHeaderRight.Name = "cboHeaderRight";
            this.cboHeaderRight.Size = new System.Drawing.Size(104, 21);
            this.cboHeaderRight.TabIndex = 10;
            this.cboHeaderRight.SelectedIndexChanged += new System.EventHandler(this.cboHeaderRight_SelectedIndexChanged);
            // 
            // cboHeaderCenter
            // 
            this.cboHeaderCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHeaderCenter.Enabled = false;
            this.cboHeaderCenter.FormattingEnabled = true;
            this.cboHeaderCenter.Location = new System.Drawing.Point(120, 20);
            this.cboHeaderCenter.Name = "cboHeaderCenter";
            this.cboHeaderCenter.Size = new System.Drawing.Size(104, 21);
            this.cboHeaderCenter.TabIndex = 9;
            this.cboHeaderCenter.SelectedIndexChanged += new System.EventHandler(this.cboHeaderCenter_SelectedIndexChanged);
            // 
            // cboHeaderLeft
            // 
            this.cboHeaderLeft.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHeaderLeft.Enabled = false;
            this.cboHeaderLeft.FormattingEnabled = true;
            this.cboHeaderLeft.Location = new System.Drawing.Point(8, 20);
            this.cboHeaderLeft.Name = "cboHeaderLeft";
            this.cboHeaderLeft.Size = new System.Drawing.Size(104, 21);
            this.cboHeaderLeft.TabIndex = 8;
            this.cboHeaderLeft.SelectedIndexChanged += new System.EventHandler(this.cboHeaderLeft_SelectedIndexChanged);
            // 
            // lblHeaderLeft
            // 
            this.lblHeaderLeft.Location = new System.Drawing.Point(8, 46);
            this.lblHeaderLeft.Name = "lblHeaderLeft";
            this.lblHeaderLeft.Size = new System.Drawing.Size(104, 16);
            this.lblHeaderLeft.TabIndex = 0;
            this.lblHeaderLeft.Text = "Left:";
            this.lblHeaderLeft.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(280, 468);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 23);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(200, 468);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 23);
            this.btnOk.TabIndex = 16;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnFont
            // 
            this.btnFont.Location = new System.Drawing.Point(8, 468);
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new System.Drawing.Size(72, 23);
            this.btnFont.TabIndex = 15;
            this.btnFont.Text = "Font...";
            this.btnFont.UseVisualStyleBackColor = true;
            this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // grpOptions
            // 
            this.grpOptions.Controls.Add(this.chkLineNum);
            this.grpOptions.Location = new System.Drawing.Point(8, 400);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(344, 56);
            this.grpOptions.TabIndex = 17;
            this.grpOptions.TabStop = false;
            this.grpOptions.Text = "Options";
            // 
            // chkLineNum
            // 
            this.chkLineNum.AutoSize = true;
            this.chkLineNum.Location = new System.Drawing.Point(8, 24);
            this.chkLineNum.Name = "chkLineNum";
            this.chkLineNum.Size = new System.Drawing.Size(109, 17);
            this.chkLineNum.TabIndex = 14;
            this.chkLineNum.Text = "Print line numbers";
            this.chkLineNum.UseVisualStyleBackColor = true;
            // 
            // PageSetupDialogEx
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(362, 505);
            this.Controls.Add(this.grpOptions);
            this.Controls.Add(this.btnFont);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.grpHeadFoot);
            this.Controls.Add(this.grpMargin);
            this.Controls.Add(this.grpOrientation);
            this.Controls.Add(this.grpPaper);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PageSetupDialogEx";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Page Setup";
            this.grpPaper.ResumeLayout(false);
            this.grpOrientation.ResumeLayout(false);
            this.grpOrientation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.grpMargin.ResumeLayout(false);
            this.grpMargin.PerformLayout();
            this.grpHeadFoot.ResumeLayout(false);
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Events

        /// <summary>
        /// Sets both the stored result and the form's DialogResult to Cancel.
        /// </summary>
        private void btnCancel_Click(Object sender, System.EventArgs e)
        {
            _result = System.Windows.Forms.DialogResult.Cancel;
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Blank margin boxes are set to "0" first, so the float.Parse and Convert.ToInt32 calls
        /// below always receive a number for them.
        /// </summary>
        private void btnOk_Click(Object sender, System.EventArgs e)
        {
            if (this.txtMarginLeft.Text == "")
                this.txtMarginLeft.Text = "0";
            if (this.txtMarginRight.Text == "")
                this.txtMarginRight.Text = "0";
            if (this.txtMarginTop.Text == "")
                this.txtMarginTop.Text = "0";
            if (this.txtMarginBottom.Text == "")
                this.txtMarginBottom.Text = "0";

            // Matches the combo text against the printer's paper names and takes the first match;
            // if no name matches, PaperSize keeps its current value.
            foreach (PaperSize tmpPaperSize in _pageSettings.PrinterSettings.PaperSizes)
            {
                if (this.cboPaperSize.Text == tmpPaperSize.PaperName)
                {
                    _pageSettings.PaperSize = tmpPaperSize;
                    break;
                }
            }
            _pageSettings.Landscape = this.radOrientationLandscape.Checked;
            // PageSettings margins are in hundredths of an inch while the boxes hold millimeters,
            // so mm * 10 / 2.54 equals mm / 25.4 * 100; for example 10 mm gives 39.37, which
            // Convert.ToInt32 rounds to 39.
            _pageSettings.Margins.Left = Convert.ToInt32((float.Parse(this.txtMarginLeft.Text) * 10f / 2.54f));
            _pageSettings.Margins.Right = Convert.ToInt32((float.Parse(this.txtMarginRight.Text) * 10f / 2.54f));
            _pageSettings.Margins.Top = Convert.ToInt32((float.Parse(this.txtMarginTop.Text) * 10f / 2.54f));
            _pageSettings.Margins.Bottom = Convert.ToInt32((float.Parse(this.txtMarginBottom.Text) * 10f / 2.54f));

            // The stored settings keep the margins in whole millimeters, as typed, so the next
            // ShowDialog shows the same numbers again.
            Properties.Settings.Default.PrintLandscape = this.radOrientationLandscape.Checked;
            // An empty scale box leaves the stored PrintScale unchanged.
            if (this.txtScale.Text != "")
                Properties.Settings.Default.PrintScale = Int32.Parse(this.txtScale.Text);
            Properties.Settings.Default.PrintPagesPerSheet = Int32.Parse(this.cboPagesPerSheet.Text);
            Properties.Settings.Default.PrintLineNum = this.chkLineNum.Checked;
            Properties.Settings.Default.PrintMarginLeft = Convert.ToInt32(this.txtMarginLeft.Text);
            Properties.Settings.Default.PrintMarginRight = Convert.ToInt32(this.txtMarginRight.Text);
            Properties.Settings.Default.PrintMarginTop = Convert.ToInt32(this.txtMarginTop.Text);
            Properties.Settings.Default.PrintMarginBottom = Convert.ToInt32(this.txtMarginBottom.Text);
            // Each position is saved as "#Option" plus the index of a built-in item, for example
            // index 2 gives "#Option2". The last item means custom text and is saved from the
            // combo's Tag. If no text was entered and Tag is null, the previous setting is kept,
            // so custom text saved before stays in place.
            if (cboHeaderLeft.SelectedIndex != cboHeaderLeft.Items.Count - 1)
                Properties.Settings.Default.PrintHeaderLeft = "#Option" + cboHeaderLeft.SelectedIndex.ToString();
            else if (cboHeaderLeft.Tag != null)
                Properties.Settings.Default.PrintHeaderLeft = cboHeaderLeft.Tag.ToString();
            if (cboHeaderCenter.SelectedIndex != cboHeaderCenter.Items.Count - 1)
                Properties.Settings.Default.PrintHeaderCenter = "#Option" + cboHeaderCenter.SelectedIndex.ToString();
            else if (cboHeaderCenter.Tag != null)
                Properties.Settings.Default.PrintHeaderCenter = cboHeaderCenter.Tag.ToString();
            if (cboHeaderRight.SelectedIndex != cboHeaderRight.Items.Count - 1)
                Properties.Settings.Default.PrintHeaderRight = "#Option" + cboHeaderRight.SelectedIndex.ToString();
            else if (cboHeaderRight.Tag != null)
                Properties.Settings.Default.PrintHeaderRight = cboHeaderRight.Tag.ToString();
            if (cboFooterLeft.SelectedIndex != cboFooterLeft.Items.Count - 1)
                Properties.Settings.Default.PrintFooterLeft = "#Option" + cboFooterLeft.SelectedIndex.ToString();
            else if (cboFooterLeft.Tag != null)
                Properties.Settings.Default.PrintFooterLeft = cboFooterLeft.Tag.ToString();
            if (cboFooterCenter.SelectedIndex != cboFooterCenter.Items.Count - 1)
                Properties.Settings.Default.PrintFooterCenter = "#Option" + cboFooterCenter.SelectedIndex.ToString();
            else if (cboFooterCenter.Tag != null)
                Properties.Settings.Default.PrintFooterCenter = cboFooterCenter.Tag.ToString();
            if (cboFooterRight.SelectedIndex != cboFooterRight.Items.Count - 1)
                Properties.Settings.Default.PrintFooterRight = "#Option" + cboFooterRight.SelectedIndex.ToString();
            else if (cboFooterRight.Tag != null)
                Properties.Settings.Default.PrintFooterRight = cboFooterRight.Tag.ToString();
            // Assigning DialogResult on a modal form closes it once this handler returns.
            _result = System.Windows.Forms.DialogResult.OK;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Fills the controls, shows the form modally and returns OK or Cancel. The parameter is
        /// never reassigned. btnOk_Click changes the same PageSettings instance, so the caller sees
        /// new paper, orientation and margins only after OK.
        /// </summary>
        internal System.Windows.Forms.DialogResult ShowDialog(ref PageSettings pageSettings)
        {
            _pageSettings = pageSettings;

            MainForm.UpdateUI(this);

            // The paper list comes from the printer's sizes; setting Text afterwards selects the
            // item whose name matches the current paper.
            foreach (PaperSize tmpPaperSize in _pageSettings.PrinterSettings.PaperSizes)
            {
                cboPaperSize.Items.Add(tmpPaperSize.PaperName);
            }
            this.cboPaperSize.Text = _pageSettings.PaperSize.PaperName;
            this.radOrientationLandscape.Checked = Properties.Settings.Default.PrintLandscape;
            // Restored as text; on the drop-down-list pages combo, setting Text selects the
            // matching item, such as "4".
            this.txtScale.Text = Properties.Settings.Default.PrintScale.ToString();
            this.cboPagesPerSheet.Text = Properties.Settings.Default.PrintPagesPerSheet.ToString();
            this.chkLineNum.Checked = Properties.Settings.Default.PrintLineNum;

            // Reads resource names page_cboHeaderLeft0, page_cboHeaderLeft1 and so on in the
            // current language culture, stopping at the first name that GetString does not find
            // (null). The same list goes into all six combos, so an index means the same item in
            // each.
            List<string> cboItems = new List<string>();
            for (int i = 0; Program.LangResx.GetString("page_cboHeaderLeft" + i.ToString(), Program.Options.LangCulture) != null; i++)
            {
                cboItems.Add(Program.LangResx.GetString("page_cboHeaderLeft" + i.ToString(), Program.Options.LangCulture));
            }
            cboHeaderLeft.Items.Clear();
            foreach (string cboItem in cboItems)
            {
                cboHeaderLeft.Items.Add(cboItem);
                cboHeaderCenter.Items.Add(cboItem);
                cboHeaderRight.Items.Add(cboItem);
                cboFooterLeft.Items.Add(cboItem);
                cboFooterCenter.Items.Add(cboItem);
                cboFooterRight.Items.Add(cboItem);
            }

            // Margins are shown in the millimeter values saved by btnOk_Click.
            this.txtMarginLeft.Text = Properties.Settings.Default.PrintMarginLeft.ToString();
            this.txtMarginRight.Text = Properties.Settings.Default.PrintMarginRight.ToString();
            this.txtMarginTop.Text = Properties.Settings.Default.PrintMarginTop.ToString();
            this.txtMarginBottom.Text = Properties.Settings.Default.PrintMarginBottom.ToString();
            // "#Option" is seven characters long, so Substring(7, 1) reads the single digit after
            // it: "#Option3" selects index 3. Any other saved value is custom text and selects
            // index 6; Tag is not filled here.
            if (Properties.Settings.Default.PrintHeaderLeft.StartsWith("#Option"))
                cboHeaderLeft.SelectedIndex = Convert.ToInt32(Properties.Settings.Default.PrintHeaderLeft.Substring(7, 1));
            else
                cboHeaderLeft.SelectedIndex = 6;
            if (Properties.Settings.Default.PrintHeaderCenter.StartsWith("#Option"))
                cboHeaderCenter.SelectedIndex = Convert.ToInt32(Properties.Settings.Default.PrintHeaderCenter.Substring(7, 1));
            else
                cboHeaderCenter.SelectedIndex = 6;
            if (Properties.Settings.Default.PrintHeaderRight.StartsWith("#Option"))
                cboHeaderRight.SelectedIndex = Convert.ToInt32(Properties.Settings.Default.PrintHeaderRight.Substring(7, 1));
            else
                cboHeaderRight.SelectedIndex = 6;
            if (Properties.Settings.Default.PrintFooterLeft.StartsWith("#Option"))
                cboFooterLeft.SelectedIndex = Convert.ToInt32(Properties.Settings.Default.PrintFooterLeft.Substring(7, 1));
            else
                cboFooterLeft.SelectedIndex = 6;
            if (Properties.Settings.Default.PrintFooterCenter.StartsWith("#Option"))
                cboFooterCenter.SelectedIndex = Convert.ToInt32(Properties.Settings.Default.PrintFooterCenter.Substring(7, 1));
            else
                cboFooterCenter.SelectedIndex = 6;
            if (Properties.Settings.Default.PrintFooterRight.StartsWith("#Option"))
                cboFooterRight.SelectedIndex = Convert.ToInt32(Properties.Settings.Default.PrintFooterRight.Substring(7, 1));
            else
                cboFooterRight.SelectedIndex = 6;

            // Enabled only after all indices are set. Otherwise the handlers' Enabled check would
            // let the index changes above open the custom-text prompt during loading.
            cboHeaderLeft.Enabled = true;
            cboHeaderCenter.Enabled = true;
            cboHeaderRight.Enabled = true;
            cboFooterLeft.Enabled = true;
            cboFooterCenter.Enabled = true;
            cboFooterRight.Enabled = true;

            // The base ShowDialog blocks until the form closes; _result then holds the outcome set
            // by the button handlers.
            ShowDialog();
            return _result;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Accepts only digit and control keys such as Backspace, so no decimal point or sign can
        /// be typed. This keeps margin text in the integer form that btnOk_Click reads with
        /// Convert.ToInt32.
        /// </summary>
        private void txtMarginLeft_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void txtMarginRight_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void txtMarginTop_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void txtMarginBottom_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        /// <summary>
        /// Same digit-only filter for the scale box, whose text btnOk_Click reads with Int32.Parse.
        /// </summary>
        private void txtScale_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        /// <summary>
        /// The chosen font is written to the settings at once, so it stays changed even if the page
        /// setup form is then cancelled.
        /// </summary>
        private void btnFont_Click(object sender, EventArgs e)
        {
            FontDialog fontDialog = new FontDialog();
            fontDialog.Font = Properties.Settings.Default.PrintFont;
            fontDialog.FontMustExist = true;
            fontDialog.FixedPitchOnly = false;
            if (fontDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Properties.Settings.Default.PrintFont = fontDialog.Font;
            }
        }

        /// <summary>
        /// When the user picks the last (custom) item, asks for the text with an InputBox and
        /// passes the current Tag text. On OK the entered text goes into Tag for btnOk_Click to
        /// save. On cancel, Tag stays unchanged and the combo stays on the custom item.
        /// </summary>
        private void cboHeaderLeft_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboHeaderLeft.Enabled && cboHeaderLeft.SelectedIndex == cboHeaderLeft.Items.Count - 1)
            {
                InputBox inputBox = new InputBox();
                string id = "";
                if (cboHeaderLeft.Tag != null)
                    id = cboHeaderLeft.Tag.ToString();
                // {POSITION} is replaced by the label text lowercased with the colon trimmed, for
                // example "Left:" becomes "left".
                if (inputBox.ShowDialog(Program.LangResx.GetString("page_msgInputHeader", Program.Options.LangCulture), Program.LangResx.GetString("page_msgInputHeaderCustom", Program.Options.LangCulture).Replace("{POSITION}", lblHeaderLeft.Text.ToLowerInvariant().TrimEnd(':')), id, false, false) == System.Windows.Forms.DialogResult.OK)
                    cboHeaderLeft.Tag = inputBox.InputText;
            }
        }

        /// <summary>
        /// Same custom-text flow for the center header position, using the center label for
        /// {POSITION}.
        /// </summary>
        private void cboHeaderCenter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboHeaderCenter.Enabled && cboHeaderCenter.SelectedIndex == cboHeaderCenter.Items.Count - 1)
            {
                InputBox inputBox = new InputBox();
                string id = "";
                if (cboHeaderCenter.Tag != null)
                    id = cboHeaderCenter.Tag.ToString();
                if (inputBox.ShowDialog(Program.LangResx.GetString("page_msgInputHeader", Program.Options.LangCulture), Program.LangResx.GetString("page_msgInputHeaderCustom", Program.Options.LangCulture).Replace("{POSITION}", lblHeaderCenter.Text.ToLowerInvariant().TrimEnd(':')), id, false, false) == System.Windows.Forms.DialogResult.OK)
                    cboHeaderCenter.Tag = inputBox.InputText;
            }
        }

        /// <summary>
        /// Same custom-text flow for the right header position.
        /// </summary>
        private void cboHeaderRight_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboHeaderRight.Enabled && cboHeaderRight.SelectedIndex == cboHeaderRight.Items.Count - 1)
            {
                InputBox inputBox = new InputBox();
                string id = "";
                if (cboHeaderRight.Tag != null)
                    id = cboHeaderRight.Tag.ToString();
                if (inputBox.ShowDialog(Program.LangResx.GetString("page_msgInputHeader", Program.Options.LangCulture), Program.LangResx.GetString("page_msgInputHeaderCustom", Program.Options.LangCulture).Replace("{POSITION}", lblHeaderRight.Text.ToLowerInvariant().TrimEnd(':')), id, false, false) == System.Windows.Forms.DialogResult.OK)
                    cboHeaderRight.Tag = inputBox.InputText;
            }
        }

        /// <summary>
        /// The footer handlers use the footer prompt strings but the header labels for {POSITION}.
        /// One row of Left/Center/Right labels sits between the header and footer combos and names
        /// both.
        /// </summary>
        private void cboFooterLeft_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboFooterLeft.Enabled && cboFooterLeft.SelectedIndex == cboFooterLeft.Items.Count - 1)
            {
                InputBox inputBox = new InputBox();
                string id = "";
                if (cboFooterLeft.Tag != null)
                    id = cboFooterLeft.Tag.ToString();
                if (inputBox.ShowDialog(Program.LangResx.GetString("page_msgInputFooter", Program.Options.LangCulture), Program.LangResx.GetString("page_msgInputFooterCustom", Program.Options.LangCulture).Replace("{POSITION}", lblHeaderLeft.Text.ToLowerInvariant().TrimEnd(':')), id, false, false) == System.Windows.Forms.DialogResult.OK)
                    cboFooterLeft.Tag = inputBox.InputText;
            }
        }

        private void cboFooterCenter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboFooterCenter.Enabled && cboFooterCenter.SelectedIndex == cboFooterCenter.Items.Count - 1)
            {
                InputBox inputBox = new InputBox();
                string id = "";
                if (cboFooterCenter.Tag != null)
                    id = cboFooterCenter.Tag.ToString();
                if (inputBox.ShowDialog(Program.LangResx.GetString("page_msgInputFooter", Program.Options.LangCulture), Program.LangResx.GetString("page_msgInputFooterCustom", Program.Options.LangCulture).Replace("{POSITION}", lblHeaderCenter.Text.ToLowerInvariant().TrimEnd(':')), id, false, false) == System.Windows.Forms.DialogResult.OK)
                    cboFooterCenter.Tag = inputBox.InputText;
            }
        }

        /// <summary>
        /// Right footer position; the prompt takes "right" from the shared right label.
        /// </summary>
        private void cboFooterRight_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboFooterRight.Enabled && cboFooterRight.SelectedIndex == cboFooterRight.Items.Count - 1)
            {
                InputBox inputBox = new InputBox();
                string id = "";
                if (cboFooterRight.Tag != null)
                    id = cboFooterRight.Tag.ToString();
                if (inputBox.ShowDialog(Program.LangResx.GetString("page_msgInputFooter", Program.Options.LangCulture), Program.LangResx.GetString("page_msgInputFooterCustom", Program.Options.LangCulture).Replace("{POSITION}", lblHeaderRight.Text.ToLowerInvariant().TrimEnd(':')), id, false, false) == System.Windows.Forms.DialogResult.OK)
                    cboFooterRight.Tag = inputBox.InputText;
            }
        }

        #endregion
    }
}
