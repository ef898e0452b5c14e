/*
 * Shows a crash dialog for a CrashReport snapshot and, if the report box stays checked, uploads
 * that report with an optional comment and email when Quit or Restart is pressed. The CrashReport
 * struct holds version, form, file, error and stack strings and renders them as bracketed text
 * sections. The window reads that one snapshot for the Details list, for the upload and for a
 * temp-file fallback. Both buttons run the same handler, so either exit validates the email, posts
 * the report and, on failure, writes it to disk. The pressed button's DialogResult, Abort or
 * Retry, becomes the form's result unless validation resets it to None.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net;
using System.Text;
using System.Windows.Forms;
using dortavel.geodesy.drawing;

namespace dortavel.geodesy.geosuite
{
    public class CrashReportWindow : Form
    {
        /// <summary>
        /// Set once in the constructor and read by the Details list, the upload and the file
        /// fallback.
        /// </summary>
        private CrashReport _crashReport;
        private IContainer components;
        private Label lblTitle;
        private Label lblInfo;
        private Label lblReport;
        private CheckBox chkReport;
        private Button btnDetails;
        private TextBox txtComment;
        private Label lblComment;
        private CheckBox chkEmail;
        private TextBox txtEmail;
        private Label lblSend;
        private Button btnRestart;
        private Button btnExit;

        /// <summary>
        /// Read-only snapshot of the crash context; values are only set through the constructor and
        /// exposed through getters and ToString.
        /// </summary>
        public struct CrashReport
        {
            /// <summary>
            /// Upload target read by SendCrashReport.
            /// </summary>
            internal static string _sendReportUrl = "https://reports.example/crashreport";
            private string _os;
            private string _dotNet;
            private string _geosuite;
            private string[] _forms;
            private string[] _files;
            private string _error;
            private string _stackTrace;
            internal string OsVersion
            {
                get { return _os; }
            }
            internal string DotNetVersion
            {
                get { return _dotNet; }
            }
            internal string GeoSuiteVersion
            {
                get { return _geosuite; }
            }
            /// <summary>
            /// Joins the form names with ", ", so {"Main", "Map"} gives "Main, Map", a single name
            /// gets no separator, and an empty array gives "".
            /// </summary>
            internal string OpenedForms
            {
                get
                {
                    string s = "";
                    for (int i = 0; i < _forms.Length; i++)
                    {
                        s += _forms[i];
                        if (i < _forms.Length - 1)
                            s += ", ";
                    }
                    return s;
                }
            }
            /// <summary>
            /// Same joining as OpenedForms, applied to the file list.
            /// </summary>
            internal string OpenedFiles
            {
                get
                {
                    string s = "";
                    for (int i = 0; i < _files.Length; i++)
                    {
                        s += _files[i];
                        if (i < _files.Length - 1)
                            s += ", ";
                    }
                    return s;
                }
            }
            internal string Error
            {
                get { return _error; }
            }
            internal string StackTrace
            {
                get { return _stackTrace; }
            }

            public CrashReport(string os, string dotNet, string geosuite, string[] forms, string[] files, string error, string stack)
            {
                _os = os;
                _dotNet = dotNet;
                _geosuite = geosuite;
                _forms = forms;
                _files = files;
                _error = error;
                _stackTrace = stack;
            }

            /// <summary>
            /// Emits seven sections, each shaped "[Name]\nvalue\n\n", in a fixed order;
            /// SendCrashReport appends two more sections in the same shape.
            /// </summary>
            public override string ToString()
            {
                System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en");
                string s = "";
                s += "[OS]\n" + OsVersion + "\n\n";
                s += "[CLR]\n" + DotNetVersion + "\n\n";
                s += "[GeoSuite]\n" + GeoSuiteVersion + "\n\n";
                s += "[Forms]\n" + OpenedForms + "\n\n";
                s += "[Files]\n" + OpenedFiles + "\n\n";
                s += "[Error]\n" + Error + "\n\n";
                s += "[Stack]\n" + StackTrace + "\n\n";
                return s;
            }
        }
        /// <summary>
        /// The controls are built before the report is stored, and nothing in InitializeComponent
        /// reads the report.
        /// </summary>
        public CrashReportWindow(CrashReport report)
        {
            InitializeComponent();
            _crashReport = report;
        }

        /// <summary>
        /// Enables or disables every report input together; the email box also needs chkEmail, so
        /// unchecking and rechecking the report restores its earlier state.
        /// </summary>
        private void chkReport_CheckedChanged(object sender, EventArgs e)
        {
            btnDetails.Enabled = chkReport.Checked;
            lblComment.Enabled = chkReport.Checked;
            txtComment.Enabled = chkReport.Checked;
            chkEmail.Enabled = chkReport.Checked;
            txtEmail.Enabled = chkReport.Checked && chkEmail.Checked;
            lblSend.Enabled = chkReport.Checked;
        }

        private void chkEmail_CheckedChanged(object sender, EventArgs e)
        {
            txtEmail.Enabled = chkEmail.Checked;
        }

        private void CrashReportWindow_Load(object sender, EventArgs e)
        {
            MainForm.UpdateUI(this);
        }

        /// <summary>
        /// Builds seven localized label and value rows in the same order as the ToString sections
        /// and shows them in a two-column modal list.
        /// </summary>
        private void btnDetails_Click(object sender, EventArgs e)
        {
            string[][] displayItems = new string[][]
            {
                new string[] { Program.LangResx.GetString("cras_msgReportOs", Program.Options.LangCulture), _crashReport.OsVersion },
                new string[] { Program.LangResx.GetString("cras_msgReportDotNet", Program.Options.LangCulture), _crashReport.DotNetVersion },
                new string[] { Program.LangResx.GetString("cras_msgReportGeosuite", Program.Options.LangCulture), _crashReport.GeoSuiteVersion },
                new string[] { Program.LangResx.GetString("cras_msgReportForms", Program.Options.LangCulture), _crashReport.OpenedForms },
                new string[] { Program.LangResx.GetString("cras_msgReportFiles", Program.Options.LangCulture), _crashReport.OpenedFiles },
                new string[] { Program.LangResx.GetString("cras_msgReportError", Program.Options.LangCulture), _crashReport.Error },
                new string[] { Program.LangResx.GetString("cras_msgReportStack", Program.Options.LangCulture), _crashReport.StackTrace }
            };

            ListViewBox dlg = new ListViewBox();
            dlg.ShowDialog(Program.LangResx.GetString("cras_msgReportDetails", Program.Options.LangCulture),
                null,
                new string[]
                {
                    Program.LangResx.GetString("list_colParameter", Program.Options.LangCulture),
                    Program.LangResx.GetString("list_colValue", Program.Options.LangCulture)
                },
                displayItems);
        }

        /// <summary>
        /// Returns true only when the server confirms the upload; callers treat false as the cue to
        /// save the report locally.
        /// </summary>
        private bool SendCrashReport()
        {
            string report = _crashReport.ToString();
            report += "[Comment]\n" + txtComment.Text + "\n\n";
            if (chkEmail.Checked)
            {
                report += "[Email]\n" + txtEmail.Text + "\n\n";
            }
            else
            {
                // The Email section is always present, empty when not requested, so the section
                // layout never changes.
                report += "[Email]\n\n\n";
            }

            string url = CrashReport._sendReportUrl;

            Dictionary<string, object> formItems = new Dictionary<string, object>();
            formItems.Add("filename", "GeoSuite_crash.log");
            // ASCII encoding turns any non-ASCII character in the comment, email or paths into
            // '?'.
            byte[] fileData = Encoding.ASCII.GetBytes(report);
            formItems.Add("file", fileData);
            System.Net.HttpWebResponse webResponse = WebHelpers.MultipartFormDataPost(url, "GeoSuite", formItems);
            string respString = null;
            // Starts at 0 so that, if reading fails, it can never equal OK.
            HttpStatusCode statusCode = 0;
            // Any exception while reading the response is swallowed, which leaves respString null
            // and makes the method return false.
            try
            {
                StreamReader sr = new StreamReader(webResponse.GetResponseStream());
                respString = sr.ReadToEnd();
                statusCode = webResponse.StatusCode;
                webResponse.Close();
            }
            catch (Exception) {}

            // Success means all three: a body was read, the status was 200, and the body is
            // exactly "0". The status is read before the response is closed, so the response is
            // never touched again here.
            return (respString != null && statusCode == HttpStatusCode.OK && respString == "0");
        }
        /// <summary>
        /// Posts ASCII bytes as a form-urlencoded body, using the configured proxy when the setting
        /// asks for one, writes the status and server to the console and returns the response body
        /// as text.
        /// </summary>
        private string PostData(string data, string url)
        {
            byte[] sentdata = Encoding.ASCII.GetBytes(data);

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            req.ContentLength = sentdata.Length;
            if (dortavel.geodesy.drawing.Properties.Settings.Default.UseProxy)
                req.Proxy = Program.GetWebProxy();

            Stream reqStream = req.GetRequestStream();
            reqStream.Write(sentdata, 0, sentdata.Length);
            reqStream.Close();

            HttpWebResponse res = (HttpWebResponse)req.GetResponse();
            Console.WriteLine(res.StatusCode);
            Console.WriteLine(res.Server);
            return new StreamReader(res.GetResponseStream()).ReadToEnd();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // With the box unchecked nothing is sent and the form closes with the button's own
            // result.
            if (chkReport.Checked)
            {
                if (chkEmail.Checked && !IsEmail(txtEmail.Text)) {
                    MessageBox.Show(Program.LangResx.GetString("cras_msgReportEmailError", Program.Options.LangCulture), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Resetting to None keeps the dialog open so the user can correct the address.
                    DialogResult = DialogResult.None;
                } else {
                    if (SendCrashReport()) {
                        // The resource text holds literal backslash-n pairs, which are turned into
                        // real line breaks here.
                        MessageBox.Show(Program.LangResx.GetString("cras_msgReportSent", Program.Options.LangCulture).Replace("\\n", "\n"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    } else {
                        // Send report as file.
                        string filename = Path.GetTempPath() + "GeoSuite_crash.log";
                        // The fallback file holds only the ToString sections, without comment or
                        // email, and overwrites any earlier file of the same name; if writing
                        // fails, no message is shown.
                        try { File.WriteAllText(filename, _crashReport.ToString().Replace("<br/>", "\n")); }
                        catch { filename = null; }
                        if (filename != null)
                            MessageBox.Show(Program.LangResx.GetString("cras_msgReportNotSent", Program.Options.LangCulture).Replace("\\n", "\n").Replace("{FILE}", filename), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same validate-and-send path as Quit; the form then closes with Retry from this
        /// button unless validation set None.
        /// </summary>
        private void btnRestart_Click(object sender, EventArgs e)
        {
            btnExit_Click(sender, e);
        }

        private static bool IsEmail(string inputEmail) {
            string strRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                  @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                  @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(strRegex);
            if (re.IsMatch(inputEmail))
                return (true);
            else
                return (false);
        }

        /// <summary>
        /// The component container is released only on an explicit dispose; the base form then
        /// releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the starting state to match the check box handlers: chkReport starts checked and
        /// txtEmail starts disabled because chkEmail is unchecked. Escape acts as Quit through
        /// CancelButton, so it also sends the report.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CrashReportWindow));
            lblTitle = new Label();
            lblInfo = new Label();
            lblReport = new Label();
            chkReport = new CheckBox();
            btnDetails = new Button();
            txtComment = new TextBox();
            lblComment = new Label();
            chkEmail = new CheckBox();
            txtEmail = new TextBox();
            lblSend = new Label();
            btnRestart = new Button();
            btnExit = new Button();
            SuspendLayout();
            // 
            // lblTitle
            // 
            lblTitle.AutoSize = true;
            lblTitle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblTitle.Location = new Point(21, 20);
            lblTitle.Margin = new Padding(4, 0, 4, 0);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(79, 13);
            lblTitle.TabIndex = 1;
            lblTitle.Text = "We are sorry";
            // 
            // lblInfo
            // 
            lblInfo.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblInfo.Location = new Point(21, 49);
            lblInfo.Margin = new Padding(4, 0, 4, 0);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new Size(533, 59);
            lblInfo.TabIndex = 2;
            lblInfo.Text = "GeoSuite had a problem and crashed. We'll try to restore your tabs when it restarts, but unfortunately the unsaved changes might be lost.";
            // 
            // lblReport
            // 
            lblReport.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblReport.Location = new Point(21, 98);
            lblReport.Margin = new Padding(4, 0, 4, 0);
            lblReport.Name = "lblReport";
            lblReport.Size = new Size(533, 39);
            lblReport.TabIndex = 3;
            lblReport.Text = "To help us diagnose and fix the problem, you can send us a crash report.";
            // 
            // chkReport
            // 
            chkReport.AutoSize = true;
            chkReport.Checked = true;
            chkReport.CheckState = CheckState.Checked;
            chkReport.Location = new Point(32, 138);
            chkReport.Margin = new Padding(4, 4, 4, 4);
            chkReport.Name = "chkReport";
            chkReport.Size = new Size(221, 20);
            chkReport.TabIndex = 4;
            chkReport.Text = "Send a crash report to dortavel";
            chkReport.UseVisualStyleBackColor = true;
            chkReport.CheckedChanged += new EventHandler(chkReport_CheckedChanged);
            // 
            // btnDetails
            // 
            btnDetails.Location = new Point(64, 167);
            btnDetails.Margin = new Padding(4, 4, 4, 4);
            btnDetails.Name = "btnDetails";
            btnDetails.Size = new Size(107, 30);
            btnDetails.TabIndex = 5;
            btnDetails.Text = "Details...";
            btnDetails.UseVisualStyleBackColor = true;
            btnDetails.Click += new EventHandler(btnDetails_Click);
            // 
            // txtComment
            // 
            txtComment.Location = new Point(64, 226);
            txtComment.Margin = new Padding(4, 4, 4, 4);
            txtComment.Multiline = true;
            txtComment.Name = "txtComment";
            txtComment.Size = new Size(489, 98);
            txtComment.TabIndex = 6;
            // 
            // lblComment
            // 
            lblComment.AutoSize = true;
            lblComment.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblComment.Location = new Point(64, 207);
            lblComment.Margin = new Padding(4, 0, 4, 0);
            lblComment.Name = "lblComment";
            lblComment.Size = new Size(54, 13);
            lblComment.TabIndex = 7;
            lblComment.Text = "Comment:";
            // 
            // chkEmail
            // 
            chkEmail.AutoSize = true;
            chkEmail.Location = new Point(64, 336);
            chkEmail.Margin = new Padding(4, 4, 4, 4);
            chkEmail.Name = "chkEmail";
            chkEmail.Size = new Size(291, 20);
            chkEmail.TabIndex = 8;
            chkEmail.Text = "Email me when more information is available";
            chkEmail.UseVisualStyleBackColor = true;
            chkEmail.CheckedChanged += new EventHandler(chkEmail_CheckedChanged);
            // 
            // txtEmail
            // 
            txtEmail.Enabled = false;
            txtEmail.Location = new Point(96, 365);
            txtEmail.Margin = new Padding(4, 4, 4, 4);
            txtEmail.Name = "txtEmail";
            txtEmail.Size = new Size(457, 22);
            txtEmail.TabIndex = 9;
            // 
            // lblSend
            // 
            lblSend.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblSend.Location = new Point(64, 405);
            lblSend.Margin = new Padding(4, 0, 4, 0);
            lblSend.Name = "lblSend";
            lblSend.Size = new Size(491, 20);
            lblSend.TabIndex = 10;
            lblSend.Text = "Your report will be sent before you quit or restart.";
            // 
            // btnRestart
            // 
            btnRestart.DialogResult = DialogResult.Retry;
            btnRestart.Location = new Point(373, 444);
            btnRestart.Margin = new Padding(4, 4, 4, 4);
            btnRestart.Name = "btnRestart";
            btnRestart.Size = new Size(181, 30);
            btnRestart.TabIndex = 11;
            btnRestart.Text = "Restart GeoSuite";
            btnRestart.UseVisualStyleBackColor = true;
            btnRestart.Click += new EventHandler(btnRestart_Click);
            // 
            // btnExit
            // 
            btnExit.DialogResult = DialogResult.Abort;
            btnExit.Location = new Point(181, 444);
            btnExit.Margin = new Padding(4, 4, 4, 4);
            btnExit.Name = "btnExit";
            btnExit.Size = new Size(181, 30);
            btnExit.TabIndex = 12;
            btnExit.Text = "Quit GeoSuite";
            btnExit.UseVisualStyleBackColor = true;
            btnExit.Click += new EventHandler(btnExit_Click);
            // 
            // CrashReportWindow
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnExit;
            ClientSize = new Size(577, 493);
            Controls.Add(lblReport);
            Controls.Add(btnExit);
            Controls.Add(btnRestart);
            Controls.Add(lblSend);
            Controls.Add(txtEmail);
            Controls.Add(chkEmail);
            Controls.Add(lblComment);
            Controls.Add(txtComment);
            Controls.Add(btnDetails);
            Controls.Add(chkReport);
            Controls.Add(lblInfo);
            Controls.Add(lblTitle);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            Margin = new Padding(4, 4, 4, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CrashReportWindow";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "GeoSuite Crash Reporter";
            Load += new EventHandler(CrashReportWindow_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
