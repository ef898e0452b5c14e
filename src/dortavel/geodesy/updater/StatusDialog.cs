/*
 * Shows a fixed, always-on-top status window for the online update, with its title taken from
 * OnlineUpdate's resources. A wait message label is visible from the start. The progress bar and
 * progress label start hidden, and the caller gets them through getProgBar and getProgLabel and
 * must show them itself. MessageBox calls MessageBox.Show without passing an owner.
 */
using System.Drawing;
using System.Windows.Forms;

namespace dortavel.geodesy.updater
{
    /// <summary>
    /// The small window of the online update: a wait message while the server is asked, and the download's progress
    /// bar and label. The update's questions and answers are shown as message boxes through it.
    /// </summary>
    public class StatusDialog : Form
    {
        private Label lblWaitMsg;
        private ProgressBar progBar;
        private Label lblProgress;

        public StatusDialog()
        {
            InitializeComponent();
            this.Text = OnlineUpdate.LangResx.GetString("title", OnlineUpdate.LangCulture);
        }

        public void setWaitMsg(string msg)
        {
            lblWaitMsg.Text = msg;
        }

        public ProgressBar getProgBar()
        {
            return progBar;
        }

        public Label getProgLabel()
        {
            return lblProgress;
        }

        public DialogResult MessageBox(string text, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return System.Windows.Forms.MessageBox.Show(text, title, buttons, icon);
        }

        private void InitializeComponent()
        {
            this.lblWaitMsg = new Label();
            this.progBar = new ProgressBar();
            this.lblProgress = new Label();
            this.SuspendLayout();
            // 
            // lblWaitMsg
            // 
            this.lblWaitMsg.Location = new Point(12, 12);
            this.lblWaitMsg.Size = new Size(336, 20);
            // 
            // progBar
            // 
            this.progBar.Location = new Point(12, 40);
            this.progBar.Size = new Size(336, 18);
            this.progBar.Visible = false;
            // 
            // lblProgress
            // 
            this.lblProgress.Location = new Point(12, 64);
            this.lblProgress.Size = new Size(336, 18);
            this.lblProgress.Visible = false;
            // 
            // StatusDialog
            // 
            this.ClientSize = new Size(360, 92);
            this.Controls.Add(this.lblWaitMsg);
            this.Controls.Add(this.progBar);
            this.Controls.Add(this.lblProgress);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
