/*
 * A modal dialog that lets the user pick one point, or an ordered pair of points, from a list of
 * variable point names, in one of four caption modes. The constructor fills both combo boxes. On
 * load, the window and radio captions are set from localized resources by mode. While the user
 * edits, the change handlers keep OK enabled only when the needed boxes are non-empty. OK
 * validates the names before closing with DialogResult.OK, after which the caller reads GetPoint1
 * and GetPoint2.
 */
namespace dortavel.geodesy.geosuite.transformer.ltop
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class AddRelativeEllRectWindow : Form
    {
        /// <summary>
        /// Chooses only which set of localized captions the Load handler applies; validation is the
        /// same for every mode.
        /// </summary>
        private InputMode _inputMode;
        /// <summary>
        /// The full list is kept so cboPoint2 can be rebuilt from scratch each time a first point
        /// is selected.
        /// </summary>
        private string[] _variablePoints;
        private IContainer components = null;
        private ComboBox cboPoint1;
        private ComboBox cboPoint2;
        private Button btnCancel;
        private Button btnOk;
        private RadioButton radModeAllForPoint;
        private Label lblPoint1;
        private RadioButton radMode2Points;

        public AddRelativeEllRectWindow(InputMode inputMode, string[] variablePoints)
        {
            this.InitializeComponent();
            this._inputMode = inputMode;
            this._variablePoints = variablePoints;
            // Both boxes start with the same full list; the first point is removed from cboPoint2
            // only once it is selected in cboPoint1.
            this.cboPoint1.Items.AddRange(variablePoints);
            this.cboPoint2.Items.AddRange(variablePoints);
        }

        private void radModeAllForPoint_CheckedChanged(object sender, EventArgs e)
        {
            // The all-for-point mode needs no second point, so its box is disabled and OK is
            // re-evaluated under the changed rule.
            this.cboPoint2.Enabled = !this.radModeAllForPoint.Checked;
            // OK needs a non-empty first point, plus a non-empty second point unless the
            // all-for-point mode is on; the two TextChanged handlers repeat this rule.
            this.btnOk.Enabled = (this.cboPoint1.Text != "") && (this.radModeAllForPoint.Checked || (this.cboPoint2.Text != ""));
        }

        private void cboPoint1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The typed second point is saved and written back so the rebuild does not lose it.
            // With points A, B, C and B chosen first, cboPoint2 offers A and C, but a second point
            // of "B" is kept as text and later fails the list check in btnOk_Click.
            string point2 = this.cboPoint2.Text;
            this.cboPoint2.Items.Clear();
            this.cboPoint2.Items.AddRange(this._variablePoints);
            this.cboPoint2.Items.Remove(this.cboPoint1.SelectedItem);
            this.cboPoint2.Text = point2;
        }

        private void cboPoint1_TextChanged(object sender, EventArgs e)
        {
            this.btnOk.Enabled = (this.cboPoint1.Text != "") && (this.radModeAllForPoint.Checked || (this.cboPoint2.Text != ""));
        }

        private void cboPoint2_TextChanged(object sender, EventArgs e)
        {
            this.btnOk.Enabled = (this.cboPoint1.Text != "") && (this.radModeAllForPoint.Checked || (this.cboPoint2.Text != ""));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The boxes accept free typing, so the text must exactly match a list item; IndexOf
            // returns -1 for anything else.
            if (this.cboPoint1.Items.IndexOf(this.cboPoint1.Text) == -1)
            {
                MessageBox.Show(MainForm.LangResx.GetString("addr_msgInputPointNotValid", MainForm.LangCulture).Replace("{NUMBER}", "1"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.cboPoint1.Focus();
            }
            else
            {
                if (this.radMode2Points.Checked)
                {
                    if (this.cboPoint2.Items.IndexOf(this.cboPoint2.Text) == -1)
                    {
                        MessageBox.Show(MainForm.LangResx.GetString("addr_msgInputPointNotValid", MainForm.LangCulture).Replace("{NUMBER}", "2"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.cboPoint2.Focus();
                        return;
                    }
                    // Selecting a first point removes it from the second list, so this is reached
                    // mainly when the first point was typed rather than selected.
                    if (this.cboPoint1.Text.CompareTo(this.cboPoint2.Text) == 0)
                    {
                        MessageBox.Show(MainForm.LangResx.GetString("addr_msgInputPointsIdentical", MainForm.LangCulture), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.cboPoint2.Focus();
                        return;
                    }
                }
                // Only this path closes the dialog; each failure shows a message, focuses the
                // faulty box and leaves the dialog open.
                base.DialogResult = DialogResult.OK;
            }
        }

        private void AddRelativeEllRectWindow_Load(object sender, EventArgs e)
        {
            MainForm.UpdateUI(this);
            // Each mode sets the window title and both radio captions from its own three resource
            // keys; a value not listed keeps the designer's English texts.
            switch (this._inputMode)
            {
                case InputMode.Ellipse:
                    this.Text = MainForm.LangResx.GetString("addr_AddRelativeEllipseWindow", MainForm.LangCulture);
                    this.radMode2Points.Text = MainForm.LangResx.GetString("addr_radMode2PointsEll", MainForm.LangCulture);
                    this.radModeAllForPoint.Text = MainForm.LangResx.GetString("addr_radModeAllForPointEll", MainForm.LangCulture);
                    return;

                case InputMode.Rectangle:
                    this.Text = MainForm.LangResx.GetString("addr_AddRelativeRectangleWindow", MainForm.LangCulture);
                    this.radMode2Points.Text = MainForm.LangResx.GetString("addr_radMode2PointsRect", MainForm.LangCulture);
                    this.radModeAllForPoint.Text = MainForm.LangResx.GetString("addr_radModeAllForPointRect", MainForm.LangCulture);
                    return;

                case InputMode.ErrorAltimetry:
                    this.Text = MainForm.LangResx.GetString("addr_AddRelativeEllipseWindowAlt", MainForm.LangCulture);
                    this.radMode2Points.Text = MainForm.LangResx.GetString("addr_radMode2PointsErrAlt", MainForm.LangCulture);
                    this.radModeAllForPoint.Text = MainForm.LangResx.GetString("addr_radModeAllForPointErrAlt", MainForm.LangCulture);
                    return;

                case InputMode.ReliabilityAltimetry:
                    this.Text = MainForm.LangResx.GetString("addr_AddRelativeRectangleWindowAlt", MainForm.LangCulture);
                    this.radMode2Points.Text = MainForm.LangResx.GetString("addr_radMode2PointsRelAlt", MainForm.LangCulture);
                    this.radModeAllForPoint.Text = MainForm.LangResx.GetString("addr_radModeAllForPointRelAlt", MainForm.LangCulture);
                    return;
            }
        }

        internal string GetPoint1()
        {
            return this.cboPoint1.Text;
        }

        /// <summary>
        /// A null result tells the caller that the all-for-point mode was chosen, not a second
        /// point.
        /// </summary>
        internal string GetPoint2()
        {
            if (this.radMode2Points.Checked)
            {
                return this.cboPoint2.Text;
            }
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK starts disabled and the two-point mode starts checked. Enter triggers OK through
        /// AcceptButton, while Escape and Cancel close with DialogResult.Cancel without any
        /// validation.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddRelativeEllRectWindow));
            this.cboPoint1 = new ComboBox();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.radModeAllForPoint = new RadioButton();
            this.lblPoint1 = new Label();
            this.radMode2Points = new RadioButton();
            this.cboPoint2 = new ComboBox();
            base.SuspendLayout();
            this.cboPoint1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cboPoint1.FormattingEnabled = true;
            this.cboPoint1.Location = new Point(8, 0x18);
            this.cboPoint1.Name = "cboPoint1";
            this.cboPoint1.Size = new Size(0x130, 0x15);
            this.cboPoint1.TabIndex = 0;
            this.cboPoint1.SelectedIndexChanged += new EventHandler(this.cboPoint1_SelectedIndexChanged);
            this.cboPoint1.TextChanged += new EventHandler(this.cboPoint1_TextChanged);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(0xa8, 0x90);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x48, 0x17);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Enabled = false;
            this.btnOk.Location = new Point(80, 0x90);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(0x48, 0x17);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.radModeAllForPoint.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.radModeAllForPoint.Location = new Point(8, 0x68);
            this.radModeAllForPoint.Name = "radModeAllForPoint";
            this.radModeAllForPoint.Size = new Size(0x130, 0x20);
            this.radModeAllForPoint.TabIndex = 3;
            this.radModeAllForPoint.Text = "Automatically add ellipses with all variable points measured from/to first point";
            this.radModeAllForPoint.UseVisualStyleBackColor = true;
            this.radModeAllForPoint.CheckedChanged += new EventHandler(this.radModeAllForPoint_CheckedChanged);
            this.lblPoint1.Location = new Point(8, 8);
            this.lblPoint1.Name = "lblPoint1";
            this.lblPoint1.Size = new Size(0xc0, 0x10);
            this.lblPoint1.TabIndex = 0x4d1;
            this.lblPoint1.Text = "First point:";
            this.radMode2Points.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.radMode2Points.AutoSize = true;
            this.radMode2Points.Checked = true;
            this.radMode2Points.Location = new Point(8, 0x38);
            this.radMode2Points.Name = "radMode2Points";
            this.radMode2Points.Size = new Size(0xac, 0x11);
            this.radMode2Points.TabIndex = 1;
            this.radMode2Points.TabStop = true;
            this.radMode2Points.Text = "Add one ellipse - Second point:";
            this.radMode2Points.UseVisualStyleBackColor = true;
            this.cboPoint2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cboPoint2.FormattingEnabled = true;
            this.cboPoint2.Location = new Point(8, 0x4d);
            this.cboPoint2.Name = "cboPoint2";
            this.cboPoint2.Size = new Size(0x130, 0x15);
            this.cboPoint2.TabIndex = 2;
            this.cboPoint2.TextChanged += new EventHandler(this.cboPoint2_TextChanged);
            base.AcceptButton = this.btnOk;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(0x145, 0xae);
            base.ControlBox = false;
            base.Controls.Add(this.cboPoint2);
            base.Controls.Add(this.radMode2Points);
            base.Controls.Add(this.radModeAllForPoint);
            base.Controls.Add(this.lblPoint1);
            base.Controls.Add(this.cboPoint1);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOk);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.Name = "AddRelativeEllRectWindow";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Add relative error ellipse(s)/reliability rectangle(s)";
            base.Load += new EventHandler(this.AddRelativeEllRectWindow_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// The mode affects only captions: ellipse and rectangle texts, plus their altimetry
        /// variants.
        /// </summary>
        public enum InputMode
        {
            Ellipse,
            Rectangle,
            ErrorAltimetry,
            ReliabilityAltimetry
        }
    }
}
