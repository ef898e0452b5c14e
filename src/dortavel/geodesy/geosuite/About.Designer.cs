using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite {
    partial class About {
        private IContainer components = null;
        private Label lblModulesTitle;
        private Label lblVersionDetails;
        private Label lblThirdParty;
        private Button btnOk;
        private Label lblVersionType;
        private Panel panScrollingText;
        private Label lblScrollingText;
        private Timer tmrScrolling;
        private PictureBox picDevTeam;
        private Label lblModules1;
        private Label lblVersion;
        private Label lblSubtitle;
        private Label lblCopyright;
        private Label lblModules2;
        private PictureBox pictureBox1;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(About));
            this.lblModulesTitle = new Label();
            this.lblVersionDetails = new Label();
            this.lblThirdParty = new Label();
            this.btnOk = new Button();
            this.lblVersionType = new Label();
            this.panScrollingText = new Panel();
            this.lblScrollingText = new Label();
            this.tmrScrolling = new Timer(this.components);
            this.picDevTeam = new PictureBox();
            this.lblModules1 = new Label();
            this.lblVersion = new Label();
            this.lblSubtitle = new Label();
            this.lblCopyright = new Label();
            this.lblModules2 = new Label();
            this.pictureBox1 = new PictureBox();
            this.panScrollingText.SuspendLayout();
            ((ISupportInitialize)(this.picDevTeam)).BeginInit();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblModulesTitle
            // 
            this.lblModulesTitle.AutoSize = true;
            this.lblModulesTitle.BackColor = Color.Transparent;
            this.lblModulesTitle.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblModulesTitle.ForeColor = Color.Black;
            this.lblModulesTitle.Location = new Point(160, 416);
            this.lblModulesTitle.Name = "lblModulesTitle";
            this.lblModulesTitle.Size = new Size(108, 15);
            this.lblModulesTitle.TabIndex = 5;
            this.lblModulesTitle.Text = "Optional modules:";
            // 
            // lblVersionDetails
            // 
            this.lblVersionDetails.AutoSize = true;
            this.lblVersionDetails.BackColor = Color.Transparent;
            this.lblVersionDetails.Cursor = Cursors.Hand;
            this.lblVersionDetails.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblVersionDetails.ForeColor = Color.FromArgb(226, 0, 26);
            this.lblVersionDetails.Location = new Point(424, 392);
            this.lblVersionDetails.Name = "lblVersionDetails";
            this.lblVersionDetails.Size = new Size(151, 15);
            this.lblVersionDetails.TabIndex = 4;
            this.lblVersionDetails.Text = "Version #.#.# (dd.mm.yyyy)";
            this.lblVersionDetails.Click += new EventHandler(this.lblVersionDetails_Click);
            // 
            // lblThirdParty
            // 
            this.lblThirdParty.BackColor = Color.Transparent;
            this.lblThirdParty.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblThirdParty.ForeColor = Color.DimGray;
            this.lblThirdParty.Location = new Point(160, 512);
            this.lblThirdParty.Name = "lblThirdParty";
            this.lblThirdParty.Size = new Size(504, 64);
            this.lblThirdParty.TabIndex = 8;
            this.lblThirdParty.Text = "SourceGrid © Jan Muster...";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(592, 656);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(72, 24);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // lblVersionType
            // 
            this.lblVersionType.AutoSize = true;
            this.lblVersionType.BackColor = Color.Transparent;
            this.lblVersionType.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblVersionType.ForeColor = Color.FromArgb(226, 0, 26);
            this.lblVersionType.Location = new Point(160, 392);
            this.lblVersionType.Name = "lblVersionType";
            this.lblVersionType.Size = new Size(114, 15);
            this.lblVersionType.TabIndex = 17;
            this.lblVersionType.Text = "Expires on xx.xx.xxxx";
            this.lblVersionType.TextAlign = ContentAlignment.TopRight;
            // 
            // panScrollingText
            // 
            this.panScrollingText.Controls.Add(this.lblScrollingText);
            this.panScrollingText.Location = new Point(164, 79);
            this.panScrollingText.Name = "panScrollingText";
            this.panScrollingText.Size = new Size(240, 44);
            this.panScrollingText.TabIndex = 20;
            this.panScrollingText.Visible = false;
            // 
            // lblScrollingText
            // 
            this.lblScrollingText.AutoSize = true;
            this.lblScrollingText.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblScrollingText.ForeColor = Color.Black;
            this.lblScrollingText.Location = new Point(0, 32);
            this.lblScrollingText.Name = "lblScrollingText";
            this.lblScrollingText.Size = new Size(36, 14);
            this.lblScrollingText.TabIndex = 0;
            this.lblScrollingText.Text = "Text...";
            // 
            // tmrScrolling
            // 
            this.tmrScrolling.Tick += new EventHandler(this.tmrScrolling_Tick);
            // 
            // picDevTeam
            // 
            this.picDevTeam.Image = Properties.Resources.team2013;
            this.picDevTeam.Location = new Point(159, 680);
            this.picDevTeam.Name = "picDevTeam";
            this.picDevTeam.Size = new Size(520, 360);
            this.picDevTeam.TabIndex = 21;
            this.picDevTeam.TabStop = false;
            this.picDevTeam.Visible = false;
            // 
            // lblModules1
            // 
            this.lblModules1.BackColor = Color.Transparent;
            this.lblModules1.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblModules1.ForeColor = Color.Black;
            this.lblModules1.Location = new Point(160, 432);
            this.lblModules1.Name = "lblModules1";
            this.lblModules1.Size = new Size(240, 48);
            this.lblModules1.TabIndex = 24;
            this.lblModules1.Text = "Mofules (1)";
            // 
            // lblVersion
            // 
            this.lblVersion.BackColor = Color.Transparent;
            this.lblVersion.Font = new Font("Arial", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.ForeColor = Color.FromArgb(226, 0, 26);
            this.lblVersion.Location = new Point(303, 52);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(56, 24);
            this.lblVersion.TabIndex = 23;
            this.lblVersion.Text = "#.#";
            // 
            // lblSubtitle
            // 
            this.lblSubtitle.BackColor = Color.Transparent;
            this.lblSubtitle.Cursor = Cursors.Hand;
            this.lblSubtitle.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblSubtitle.ForeColor = Color.FromArgb(226, 0, 26);
            this.lblSubtitle.Location = new Point(165, 84);
            this.lblSubtitle.Name = "lblSubtitle";
            this.lblSubtitle.Size = new Size(231, 32);
            this.lblSubtitle.TabIndex = 25;
            this.lblSubtitle.Text = "The geodetic software suite of dortavel";
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.BackColor = Color.Transparent;
            this.lblCopyright.Cursor = Cursors.Hand;
            this.lblCopyright.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblCopyright.ForeColor = Color.Black;
            this.lblCopyright.Location = new Point(160, 488);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new Size(211, 15);
            this.lblCopyright.TabIndex = 26;
            this.lblCopyright.Text = "(c) 20?? dortavel. All right reserved.";
            this.lblCopyright.Click += new EventHandler(this.lblCopyright_Click);
            // 
            // lblModules2
            // 
            this.lblModules2.BackColor = Color.Transparent;
            this.lblModules2.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblModules2.ForeColor = Color.Black;
            this.lblModules2.Location = new Point(424, 432);
            this.lblModules2.Name = "lblModules2";
            this.lblModules2.Size = new Size(232, 48);
            this.lblModules2.TabIndex = 27;
            this.lblModules2.Text = "Mofules (2)";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Properties.Resources.dortavel;
            this.pictureBox1.Location = new Point(122, 576);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(231, 106);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 29;
            this.pictureBox1.TabStop = false;
            // 
            // About
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BackgroundImage = Properties.Resources.about2021b;
            this.BackgroundImageLayout = ImageLayout.None;
            this.CancelButton = this.btnOk;
            this.ClientSize = new Size(679, 692);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblModules1);
            this.Controls.Add(this.lblModulesTitle);
            this.Controls.Add(this.lblVersionType);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblModules2);
            this.Controls.Add(this.lblSubtitle);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.picDevTeam);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblVersionDetails);
            this.Controls.Add(this.lblThirdParty);
            this.Controls.Add(this.panScrollingText);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = " ";
            this.Load += new EventHandler(this.About_Load);
            this.panScrollingText.ResumeLayout(false);
            this.panScrollingText.PerformLayout();
            ((ISupportInitialize)(this.picDevTeam)).EndInit();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
