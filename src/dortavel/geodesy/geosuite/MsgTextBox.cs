/*
 * Shows a modal dialog with a system icon, a message and a monospaced, unwrapped text area;
 * ShowDialog fills these in and sizes the window before showing it. The text area's context menu
 * copies either the selection or the whole text, selects all, or writes the text to a file the
 * user picks.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite
{
    /// <summary>
    /// A message box with a long text below the message (the batch summary and its log), which can
    /// be copied or saved from its context menu.
    /// </summary>
    public class MsgTextBox : Form
    {
        private System.ComponentModel.IContainer components;
        private PictureBox picIcon;
        private Label lblMessage;
        private RichTextBox rtxtText;
        private Button btnOk;
        private ContextMenuStrip mnuCtxt;
        private ToolStripMenuItem mnuCtxtCopy;
        private ToolStripMenuItem mnuCtxtSelAll;
        private ToolStripMenuItem mnuCtxtSaveAs;

        public MsgTextBox()
        {
            InitializeComponent();
            // Called after InitializeComponent, when all controls already exist.
            MainForm.UpdateUI(this);
        }

        /// <summary>
        /// Shows the message with its icon above the text, in a window of the given size.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, MessageBoxIcon icon, string message, string text, string title, bool readOnly, int width, int height)
        {
            // Hand, Exclamation and Asterisk share values with Error, Warning and Information, so
            // those icons land here too; None or any other value leaves the picture empty.
            switch (icon)
            {
                case MessageBoxIcon.Hand: picIcon.Image = System.Drawing.SystemIcons.Error.ToBitmap(); break;
                case MessageBoxIcon.Exclamation: picIcon.Image = System.Drawing.SystemIcons.Warning.ToBitmap(); break;
                case MessageBoxIcon.Asterisk: picIcon.Image = System.Drawing.SystemIcons.Information.ToBitmap(); break;
                case MessageBoxIcon.Question: picIcon.Image = System.Drawing.SystemIcons.Question.ToBitmap(); break;
            }
            lblMessage.Text = message;
            rtxtText.Text = text;
            rtxtText.ReadOnly = readOnly;
            Text = title;
            // Sets the outer window size and replaces the designer's ClientSize; a read-only text
            // can still be copied and saved.
            Size = new System.Drawing.Size(width, height);
            return ShowDialog(owner);
        }

        private void mnuCtxtCopy_Click(object sender, EventArgs e)
        {
            // With a selection, RichTextBox.Copy puts only that on the clipboard; with none, the
            // whole text goes there as plain text.
            if (rtxtText.SelectionLength > 0) rtxtText.Copy();
            else Clipboard.SetText(rtxtText.Text);
        }

        private void mnuCtxtSelAll_Click(object sender, EventArgs e)
        {
            rtxtText.SelectAll();
        }

        private void mnuCtxtSaveAs_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            // The filter text from resources must follow the description|pattern format that
            // SaveFileDialog requires, or setting it throws.
            sfd.Title = Program.LangResx.GetString("msgt_msgSaveAs", Program.Options.LangCulture);
            sfd.Filter = Program.LangResx.GetString("msgt_msgSaveAsFilter", Program.Options.LangCulture);
            // WriteAllText writes UTF-8 without a byte order mark and replaces an existing file,
            // including any edits made in a text box that is not read-only.
            if (sfd.ShowDialog(this) == DialogResult.OK)
                File.WriteAllText(sfd.FileName, rtxtText.Text);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.rtxtText = new System.Windows.Forms.RichTextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.mnuCtxt = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCtxtCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtSelAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxt.SuspendLayout();
            this.SuspendLayout();
            // 
            // picIcon
            // 
            this.picIcon.Location = new System.Drawing.Point(12, 12);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(32, 32);
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblMessage.Location = new System.Drawing.Point(56, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(416, 48);
            // 
            // rtxtText
            // 
            this.rtxtText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.rtxtText.ContextMenuStrip = this.mnuCtxt;
            this.rtxtText.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.rtxtText.Location = new System.Drawing.Point(12, 68);
            this.rtxtText.Name = "rtxtText";
            this.rtxtText.Size = new System.Drawing.Size(460, 252);
            this.rtxtText.WordWrap = false;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(204, 328);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.Text = "OK";
            // 
            // mnuCtxt
            // 
            this.mnuCtxt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuCtxtCopy, this.mnuCtxtSelAll, this.mnuCtxtSaveAs });
            this.mnuCtxt.Name = "mnuCtxt";
            // 
            // mnuCtxtCopy
            // 
            this.mnuCtxtCopy.Name = "mnuCtxtCopy";
            this.mnuCtxtCopy.Text = "Copy";
            this.mnuCtxtCopy.Click += new System.EventHandler(this.mnuCtxtCopy_Click);
            // 
            // mnuCtxtSelAll
            // 
            this.mnuCtxtSelAll.Name = "mnuCtxtSelAll";
            this.mnuCtxtSelAll.Text = "Select all";
            this.mnuCtxtSelAll.Click += new System.EventHandler(this.mnuCtxtSelAll_Click);
            // 
            // mnuCtxtSaveAs
            // 
            this.mnuCtxtSaveAs.Name = "mnuCtxtSaveAs";
            this.mnuCtxtSaveAs.Text = "Save as...";
            this.mnuCtxtSaveAs.Click += new System.EventHandler(this.mnuCtxtSaveAs_Click);
            // 
            // MsgTextBox
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(484, 361);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.rtxtText);
            this.Controls.Add(this.btnOk);
            this.MinimizeBox = false;
            this.Name = "MsgTextBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.mnuCtxt.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
