using System;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using dortavel.geodesy.geosuite.Properties;
using dortavel.geodesy.updater;

namespace dortavel.geodesy.geosuite {
    public partial class About : Form {
        private MainForm _parent;

        public About(MainForm parent) {
            InitializeComponent();
            _parent = parent;
        }

        private void About_Load(object sender, EventArgs e) {
            MainForm.UpdateUI(this);
            
            // Cuts the build version at its last dot, so "3.1.4" becomes "3.1".
            lblVersion.Text = Program.GetBuildVersion().Substring(0, Program.GetBuildVersion().LastIndexOf('.'));
            lblVersionDetails.Text = Localization.Language.abou_lblVersionDetails.Replace("{NUMBER}", Program.GetBuildVersion())
                                                                                  .Replace("{DATE}", Program.GetBuildDate().ToString("dd.MM.yyyy"));

            // The pointer size tells a 32-bit process (4 bytes) from a 64-bit one (8 bytes); any
            // other size adds no suffix.
            if (IntPtr.Size == 4) {
                lblVersionDetails.Text += " - x86";
            } else if (IntPtr.Size == 8) {
                lblVersionDetails.Text += " - x64";
            }

            lblCopyright.Text = Localization.Language.abou_lblCopyright.Replace("{DATE}", Program.GetBuildDate().ToString("yyyy"));

            lblModules1.Text = "";
            lblVersionType.Text = Program.LangResx.GetString("spla_msgFree", Program.Options.LangCulture);
            if (Program.IsDortavelInternalVersion) lblVersionType.Text += " (dortavel)";
            string[] modules = Program.AvailableCalculationModules;
            lblModulesTitle.Text = Program.LangResx.GetString("abou_lblModulesTitle", Program.Options.LangCulture);
            lblModules1.Text = "";
            lblModules2.Text = "";
            // The first three modules (indices 0 to 2) go into the left label and any further ones
            // into the right label, one per line.
            if (modules.Length > 0) {
                for (int i = 0; i < modules.Length; i++) {
                    if (i <= 2) {
                        lblModules1.Text += modules[i].ToUpper() + "\n";
                    } else {
                        lblModules2.Text += modules[i].ToUpper() + "\n";
                    }
                }
            } else {
                lblModules1.Text = Program.LangResx.GetString("abou_msgNone", Program.Options.LangCulture);
            }
            
            // The window may be closed or disposed, so it is checked before its coordinates are
            // read. Taking x modulo 2000000 and y modulo 1000000 makes, for example, (2600970,
            // 1197450) reduce to (600970, 197450), which is within 50 on both axes and triggers
            // ShowTeam.
            if (_parent.MapWindow != null && !_parent.MapWindow.IsDisposed) {
                double[] xyWas = new double[2] { 600970, 197450 };
                double[] xy = _parent.MapWindow.GetCoords();

                if (Math.Abs(xy[0] % 2000000 - xyWas[0]) < 50 && Math.Abs(xy[1] % 1000000 - xyWas[1]) < 50) {
                    ShowTeam();
                }
            }

            // The drawing window runs the same test on its center, so either window alone can
            // trigger ShowTeam.
            if (_parent.DrawingWindow != null && !_parent.DrawingWindow.IsDisposed) {
                double[] xyWas = new double[2] { 600970, 197450 };
                double[] xy = _parent.DrawingWindow.GetCenterCoords();

                if (Math.Abs(xy[0] % 2000000 - xyWas[0]) < 50 && Math.Abs(xy[1] % 1000000 - xyWas[1]) < 50) {
                    ShowTeam();
                }
            }
        }

        internal void ShowTeam() {
            picDevTeam.Top = 16;
            picDevTeam.Visible = true;
            lblSubtitle.Visible = false;

            // The text starts just below the panel's bottom edge so it scrolls into view from
            // below.
            lblScrollingText.Top = panScrollingText.Height;
            lblScrollingText.Text  = Program.LangResx.GetString("abou_mlDevTeam", Program.Options.LangCulture).Replace("\\n", "\n");

            panScrollingText.BringToFront();
            panScrollingText.Visible = true;
            tmrScrolling.Enabled = true;
        }

        private void btnOk_Click(object sender, EventArgs e) {
            Close();
        }

        private void lblVersionDetails_Click(object sender, EventArgs e) {
            OnlineUpdate.CheckForUpdate(Assembly.GetExecutingAssembly(), Program.GetBuildVersion(), false, Program.Options.LangId);
        }

        private void tmrScrolling_Tick(object sender, EventArgs e) {
            // Moves the text up one pixel per tick until its bottom has passed the panel's top,
            // then restarts it below the panel.
            if (lblScrollingText.Top > -lblScrollingText.Height) {
                lblScrollingText.Top -= 1;
            } else {
                lblScrollingText.Top = panScrollingText.Height;
            }
        }

        private void lblCopyright_Click(object sender, EventArgs e) {
            System.Diagnostics.Process.Start("http://www.geodesy-office.example/");
        }
    }
}
