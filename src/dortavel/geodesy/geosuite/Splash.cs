/*
 * Fills its labels from Program's name, build version and date, and a localized licence text;
 * every label, the form itself and a 3000 ms timer all route to Splash_Close, so a click or the
 * first tick ends it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite
{
    /// <summary>
    /// The start screen shown by Program.RunForm while the main window loads: product, version and
    /// licence kind. It closes itself after a few seconds or on a click.
    /// </summary>
    public class Splash : Form
    {
        private Label lblProduct;
        private Label lblVersion;
        private Label lblVersionType;
        private Timer tmrClose;

        public Splash()
        {
            InitializeComponent();
            lblProduct.Text = Program.GetName();
            lblVersion.Text = Program.GetBuildVersion() + " - " + Program.GetBuildDate().ToString("dd.MM.yyyy");
            lblVersionType.Text = Program.LangResx.GetString("spla_msgFree", Program.Options.LangCulture);
        }

        private void Splash_Close(object sender, EventArgs e)
        {
            // Stopping the timer first keeps a later tick from calling Close again after a click
            // has already closed the form.
            tmrClose.Enabled = false;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblVersionType = new System.Windows.Forms.Label();
            this.tmrClose = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            this.lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold);
            this.lblProduct.Location = new System.Drawing.Point(16, 24);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(368, 48);
            this.lblProduct.Click += new System.EventHandler(this.Splash_Close);
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(16, 88);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(368, 20);
            this.lblVersion.Click += new System.EventHandler(this.Splash_Close);
            // 
            // lblVersionType
            // 
            this.lblVersionType.Location = new System.Drawing.Point(16, 112);
            this.lblVersionType.Name = "lblVersionType";
            this.lblVersionType.Size = new System.Drawing.Size(368, 20);
            this.lblVersionType.Click += new System.EventHandler(this.Splash_Close);
            // 
            // tmrClose
            // 
            this.tmrClose.Enabled = true;
            this.tmrClose.Interval = 3000;
            this.tmrClose.Tick += new System.EventHandler(this.Splash_Close);
            // 
            // Splash
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(400, 150);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblVersionType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.Name = "Splash";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Click += new System.EventHandler(this.Splash_Close);
            this.ResumeLayout(false);
        }
    }
}
