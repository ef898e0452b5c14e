/*
 * Shows a modal dialog for editing the header fields of a RINEX file and checking them before they
 * are used. The constructor loads an instruments XML file into _instrFile, and GetReceivers and
 * GetAntennas turn it into arrays that fill the receiver and antenna number dropdowns. The
 * dropdown handlers then use those arrays to fill in types and to link a receiver with its default
 * antenna. The caller fills the controls with SetSettingsToGui, which also stores the file path
 * that the serial check needs, then shows the dialog. After OK it reads the values back with
 * GetSettingsFromGui; btnOk_Click runs CheckFormInputs and saves a few choices to application
 * settings before closing with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Xml;
using System.IO;
using System.Globalization;

namespace dortavel.geodesy.fileeditor.SpecialParsers
{
	/// <summary>
	/// Dialog for editing the header settings of a RINEX file.
	/// </summary>
	public class RinexEditorWindow : System.Windows.Forms.Form
	{
        /// <summary>
        /// Culture for every localized message lookup and for GridEdit.UpdateUI in the Load
        /// handler; the constructor replaces the default with the culture passed in.
        /// </summary>
        private CultureInfo _culture = CultureInfo.CurrentUICulture;

		public RinexEditorWindow(CultureInfo culture)
		{
            _culture = culture;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The loop exists only so that Retry in the catch can rerun the whole load with
            // continue. Every other path leaves through a break, including the plain break after a
            // load that succeeds.
            while (true)
            {
                try
                {
                    // Open instruments xml file to read 'instruments' part
                    //   as dropdown lists for recievers/antennae
                    string filename = Properties.Settings.Default.DirInstruments.TrimEnd(new char[] { Path.DirectorySeparatorChar }) + Path.DirectorySeparatorChar + "instruments.xml";
                    // The path is the configured directory with any trailing separator trimmed and
                    // exactly one added back. If no instruments.xml is there, the folder of the
                    // running assembly is tried next. If that file is missing too, Load throws and
                    // control goes to the catch.
                    if (!File.Exists(filename))
                    {
                        filename = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location).TrimEnd(new char[] { Path.DirectorySeparatorChar }) + Path.DirectorySeparatorChar + "instruments.xml";
                    }
                    // A new document is created on each pass, so a Retry never reuses a
                    // half-loaded one.
                    _instrFile = new XmlDocument();
                    _instrFile.Load(filename);
                    // get the list of gnss receivers
                    _gnssReceivers = GetReceivers();
                    // The dropdown entries are the Number strings in array order; the handlers
                    // later match the combo text against Number, not the list index.
                    if (_gnssReceivers != null && _gnssReceivers.Length > 0)
                    {
                        // fill list of receivers
                        for (int i = 0; i < _gnssReceivers.Length; i++)
                        {
                            cboRecNum.Items.Add(_gnssReceivers[i].Number.ToString());
                        }
                    }
                    // get the list of gnss antennas
                    _gnssAntennas = GetAntennas();
                    if (_gnssAntennas != null && _gnssAntennas.Length > 0)
                    {
                        // fill list of antennas
                        for (int i = 0; i < _gnssAntennas.Length; i++)
                        {
                            cboAntNum.Items.Add(_gnssAntennas[i].Number.ToString());
                        }
                    }
                }
                catch
                {
                    // _instrFile is cleared so that no part of a failed load stays on the form.
                    _instrFile = null;
                    // The resource text holds literal backslash-n sequences, which are turned into
                    // real line breaks before display.
                    DialogResult dlgResult = MessageBox.Show(GridEdit.LangResx.GetString("rine_msgInstrListError", _culture).Replace("\\n", "\n"), GridEdit.LangResx.GetString("rine_msgError", _culture), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Exclamation);
                    if(dlgResult == System.Windows.Forms.DialogResult.Abort)
                    {
                        // The form cannot close itself from inside its constructor, so Abort hooks
                        // Activated instead. The form then closes with Cancel as soon as it is
                        // first shown.
                        Activated += new EventHandler(RinexEditorWindow_Activated);
                        break;
                    }
                    else if(dlgResult == System.Windows.Forms.DialogResult.Retry)
                    {
                        // Retry goes back to the top of the loop and rebuilds the path, the
                        // document and both arrays.
                        continue;
                    }
                    else if(dlgResult == System.Windows.Forms.DialogResult.Ignore)
                    {
                        // Ignore keeps the form open with whatever lists were built. It unlocks
                        // both type boxes so the types can be typed by hand, since no lookup can
                        // fill them.
                        txtRecType.ReadOnly = false;
                        txtAntType.ReadOnly = false;
                        break;
                    }
                }
                break;
            }
		}

		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer component container only when called from Dispose() rather
			// than from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Designer created code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpNames;
        private System.Windows.Forms.Label lblObs;
        private System.Windows.Forms.Label lblAgency;
        private System.Windows.Forms.Panel panBottom;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblRunBy;
        private System.Windows.Forms.GroupBox grpMarker;
        private System.Windows.Forms.Label lblMarker;
        private System.Windows.Forms.Label lblRecNum;
        private System.Windows.Forms.Label lblAntType;
        private System.Windows.Forms.ComboBox cboAntNum;
        private System.Windows.Forms.Label lblAntNum;
        private System.Windows.Forms.Label lblRecType;
        private System.Windows.Forms.ComboBox cboRecNum;
        private System.Windows.Forms.Label lblAntEccN;
        private System.Windows.Forms.Label lblAntEccE;
        private System.Windows.Forms.CheckBox chkAntEccH2cm;
        internal System.Windows.Forms.TextBox txtAntEccN;
        private System.Windows.Forms.Label lblAntHeight;
        private System.Windows.Forms.TextBox txtAgency;
        private System.Windows.Forms.TextBox txtObs;
        private System.Windows.Forms.TextBox txtRunBy;
        private System.Windows.Forms.TextBox txtAntEccE;
        private System.Windows.Forms.TextBox txtAntHeight;
        private System.Windows.Forms.TextBox txtAntType;
        private System.Windows.Forms.TextBox txtRecType;
        private System.Windows.Forms.TextBox txtMarker;


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RinexEditorWindow));
            this.grpNames = new System.Windows.Forms.GroupBox();
            this.txtRunBy = new System.Windows.Forms.TextBox();
            this.lblRunBy = new System.Windows.Forms.Label();
            this.txtObs = new System.Windows.Forms.TextBox();
            this.txtAgency = new System.Windows.Forms.TextBox();
            this.lblObs = new System.Windows.Forms.Label();
            this.lblAgency = new System.Windows.Forms.Label();
            this.panBottom = new System.Windows.Forms.Panel();
            this.chkEditNext = new System.Windows.Forms.CheckBox();
            this.chkSaveBak = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.grpMarker = new System.Windows.Forms.GroupBox();
            this.txtMarker = new System.Windows.Forms.TextBox();
            this.txtAntType = new System.Windows.Forms.TextBox();
            this.txtRecType = new System.Windows.Forms.TextBox();
            this.lblAntEccN = new System.Windows.Forms.Label();
            this.lblAntEccE = new System.Windows.Forms.Label();
            this.chkAntEccH2cm = new System.Windows.Forms.CheckBox();
            this.txtAntEccE = new System.Windows.Forms.TextBox();
            this.txtAntEccN = new System.Windows.Forms.TextBox();
            this.txtAntHeight = new System.Windows.Forms.TextBox();
            this.lblAntHeight = new System.Windows.Forms.Label();
            this.lblAntType = new System.Windows.Forms.Label();
            this.cboAntNum = new System.Windows.Forms.ComboBox();
            this.lblAntNum = new System.Windows.Forms.Label();
            this.lblRecType = new System.Windows.Forms.Label();
            this.cboRecNum = new System.Windows.Forms.ComboBox();
            this.lblRecNum = new System.Windows.Forms.Label();
            this.lblMarker = new System.Windows.Forms.Label();
            this.grpNames.SuspendLayout();
            this.panBottom.SuspendLayout();
            this.grpMarker.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpNames
            // 
            this.grpNames.Controls.Add(this.txtRunBy);
            this.grpNames.Controls.Add(this.lblRunBy);
            this.grpNames.Controls.Add(this.txtObs);
            this.grpNames.Controls.Add(this.txtAgency);
            this.grpNames.Controls.Add(this.lblObs);
            this.grpNames.Controls.Add(this.lblAgency);
            this.grpNames.Location = new System.Drawing.Point(8, 8);
            this.grpNames.Name = "grpNames";
            this.grpNames.Size = new System.Drawing.Size(576, 120);
            this.grpNames.TabIndex = 90;
            this.grpNames.TabStop = false;
            this.grpNames.Text = "Agency / names";
            // 
            // txtRunBy
            // 
            this.txtRunBy.Location = new System.Drawing.Point(384, 88);
            this.txtRunBy.MaxLength = 20;
            this.txtRunBy.Name = "txtRunBy";
            this.txtRunBy.Size = new System.Drawing.Size(176, 20);
            this.txtRunBy.TabIndex = 3;
            this.txtRunBy.LostFocus += new System.EventHandler(this.txtRunBy_LostFocus);
            // 
            // lblRunBy
            // 
            this.lblRunBy.Location = new System.Drawing.Point(384, 72);
            this.lblRunBy.Name = "lblRunBy";
            this.lblRunBy.Size = new System.Drawing.Size(176, 16);
            this.lblRunBy.TabIndex = 78;
            this.lblRunBy.Text = "Run By:";
            // 
            // txtObs
            // 
            this.txtObs.Location = new System.Drawing.Point(384, 40);
            this.txtObs.MaxLength = 20;
            this.txtObs.Name = "txtObs";
            this.txtObs.Size = new System.Drawing.Size(176, 20);
            this.txtObs.TabIndex = 2;
            this.txtObs.LostFocus += new System.EventHandler(this.txtObs_LostFocus);
            // 
            // txtAgency
            // 
            this.txtAgency.Location = new System.Drawing.Point(16, 40);
            this.txtAgency.MaxLength = 40;
            this.txtAgency.Name = "txtAgency";
            this.txtAgency.Size = new System.Drawing.Size(360, 20);
            this.txtAgency.TabIndex = 1;
            this.txtAgency.Text = "DORTAVEL";
            this.txtAgency.LostFocus += new System.EventHandler(this.txtAgency_LostFocus);
            // 
            // lblObs
            // 
            this.lblObs.Location = new System.Drawing.Point(384, 24);
            this.lblObs.Name = "lblObs";
            this.lblObs.Size = new System.Drawing.Size(184, 16);
            this.lblObs.TabIndex = 76;
            this.lblObs.Text = "Observer:";
            // 
            // lblAgency
            // 
            this.lblAgency.Location = new System.Drawing.Point(16, 24);
            this.lblAgency.Name = "lblAgency";
            this.lblAgency.Size = new System.Drawing.Size(328, 16);
            this.lblAgency.TabIndex = 0;
            this.lblAgency.Text = "Agency:";
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.chkEditNext);
            this.panBottom.Controls.Add(this.chkSaveBak);
            this.panBottom.Controls.Add(this.btnCancel);
            this.panBottom.Controls.Add(this.btnOk);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Location = new System.Drawing.Point(0, 387);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(594, 40);
            this.panBottom.TabIndex = 89;
            // 
            // chkEditNext
            // 
            this.chkEditNext.AutoSize = true;
            this.chkEditNext.Location = new System.Drawing.Point(248, 10);
            this.chkEditNext.Name = "chkEditNext";
            this.chkEditNext.Size = new System.Drawing.Size(158, 17);
            this.chkEditNext.TabIndex = 12;
            this.chkEditNext.Text = "Edit next opened RINEX file";
            this.chkEditNext.UseVisualStyleBackColor = true;
            // 
            // chkSaveBak
            // 
            this.chkSaveBak.AutoSize = true;
            this.chkSaveBak.Location = new System.Drawing.Point(8, 10);
            this.chkSaveBak.Name = "chkSaveBak";
            this.chkSaveBak.Size = new System.Drawing.Size(195, 17);
            this.chkSaveBak.TabIndex = 11;
            this.chkSaveBak.Text = "Save .bak copy of original Rinex file";
            this.chkSaveBak.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(504, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(416, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 13;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // grpMarker
            // 
            this.grpMarker.Controls.Add(this.txtMarker);
            this.grpMarker.Controls.Add(this.txtAntType);
            this.grpMarker.Controls.Add(this.txtRecType);
            this.grpMarker.Controls.Add(this.lblAntEccN);
            this.grpMarker.Controls.Add(this.lblAntEccE);
            this.grpMarker.Controls.Add(this.chkAntEccH2cm);
            this.grpMarker.Controls.Add(this.txtAntEccE);
            this.grpMarker.Controls.Add(this.txtAntEccN);
            this.grpMarker.Controls.Add(this.txtAntHeight);
            this.grpMarker.Controls.Add(this.lblAntHeight);
            this.grpMarker.Controls.Add(this.lblAntType);
            this.grpMarker.Controls.Add(this.cboAntNum);
            this.grpMarker.Controls.Add(this.lblAntNum);
            this.grpMarker.Controls.Add(this.lblRecType);
            this.grpMarker.Controls.Add(this.cboRecNum);
            this.grpMarker.Controls.Add(this.lblRecNum);
            this.grpMarker.Controls.Add(this.lblMarker);
            this.grpMarker.Location = new System.Drawing.Point(8, 136);
            this.grpMarker.Name = "grpMarker";
            this.grpMarker.Size = new System.Drawing.Size(576, 240);
            this.grpMarker.TabIndex = 91;
            this.grpMarker.TabStop = false;
            this.grpMarker.Text = "Point (marker)";
            // 
            // txtMarker
            // 
            this.txtMarker.Location = new System.Drawing.Point(16, 40);
            this.txtMarker.MaxLength = 60;
            this.txtMarker.Name = "txtMarker";
            this.txtMarker.Size = new System.Drawing.Size(544, 20);
            this.txtMarker.TabIndex = 4;
            this.txtMarker.LostFocus += new System.EventHandler(this.txtMarker_LostFocus);
            // 
            // txtAntType
            // 
            this.txtAntType.Location = new System.Drawing.Point(200, 136);
            this.txtAntType.MaxLength = 20;
            this.txtAntType.Name = "txtAntType";
            this.txtAntType.ReadOnly = true;
            this.txtAntType.Size = new System.Drawing.Size(360, 20);
            this.txtAntType.TabIndex = 8;
            this.txtAntType.LostFocus += new System.EventHandler(this.txtAntType_LostFocus);
            // 
            // txtRecType
            // 
            this.txtRecType.Location = new System.Drawing.Point(200, 88);
            this.txtRecType.MaxLength = 20;
            this.txtRecType.Name = "txtRecType";
            this.txtRecType.ReadOnly = true;
            this.txtRecType.Size = new System.Drawing.Size(360, 20);
            this.txtRecType.TabIndex = 6;
            this.txtRecType.LostFocus += new System.EventHandler(this.txtRecType_LostFocus);
            // 
            // lblAntEccN
            // 
            this.lblAntEccN.Location = new System.Drawing.Point(384, 168);
            this.lblAntEccN.Name = "lblAntEccN";
            this.lblAntEccN.Size = new System.Drawing.Size(176, 16);
            this.lblAntEccN.TabIndex = 94;
            this.lblAntEccN.Text = "Eccentricity North [m]:";
            // 
            // lblAntEccE
            // 
            this.lblAntEccE.Location = new System.Drawing.Point(200, 168);
            this.lblAntEccE.Name = "lblAntEccE";
            this.lblAntEccE.Size = new System.Drawing.Size(176, 16);
            this.lblAntEccE.TabIndex = 93;
            this.lblAntEccE.Text = "Eccentricity East [m]:";
            // 
            // chkAntEccH2cm
            // 
            this.chkAntEccH2cm.AutoSize = true;
            this.chkAntEccH2cm.Location = new System.Drawing.Point(16, 208);
            this.chkAntEccH2cm.Name = "chkAntEccH2cm";
            this.chkAntEccH2cm.Size = new System.Drawing.Size(86, 17);
            this.chkAntEccH2cm.TabIndex = 8;
            this.chkAntEccH2cm.Text = "Add 2.00 cm";
            this.chkAntEccH2cm.UseVisualStyleBackColor = true;
            // 
            // txtAntEccE
            // 
            this.txtAntEccE.Location = new System.Drawing.Point(200, 184);
            this.txtAntEccE.MaxLength = 14;
            this.txtAntEccE.Name = "txtAntEccE";
            this.txtAntEccE.Size = new System.Drawing.Size(176, 20);
            this.txtAntEccE.TabIndex = 9;
            this.txtAntEccE.LostFocus += new System.EventHandler(this.txtAntEccE_LostFocus);
            // 
            // txtAntEccN
            // 
            this.txtAntEccN.Location = new System.Drawing.Point(384, 184);
            this.txtAntEccN.MaxLength = 14;
            this.txtAntEccN.Name = "txtAntEccN";
            this.txtAntEccN.Size = new System.Drawing.Size(176, 20);
            this.txtAntEccN.TabIndex = 10;
            this.txtAntEccN.LostFocus += new System.EventHandler(this.txtAntEccN_LostFocus);
            // 
            // txtAntHeight
            // 
            this.txtAntHeight.Location = new System.Drawing.Point(16, 184);
            this.txtAntHeight.MaxLength = 14;
            this.txtAntHeight.Name = "txtAntHeight";
            this.txtAntHeight.Size = new System.Drawing.Size(176, 20);
            this.txtAntHeight.TabIndex = 7;
            this.txtAntHeight.LostFocus += new System.EventHandler(this.txtAntHeight_LostFocus);
            // 
            // lblAntHeight
            // 
            this.lblAntHeight.Location = new System.Drawing.Point(16, 168);
            this.lblAntHeight.Name = "lblAntHeight";
            this.lblAntHeight.Size = new System.Drawing.Size(176, 16);
            this.lblAntHeight.TabIndex = 89;
            this.lblAntHeight.Text = "Antenna Height [m]:";
            // 
            // lblAntType
            // 
            this.lblAntType.Location = new System.Drawing.Point(200, 120);
            this.lblAntType.Name = "lblAntType";
            this.lblAntType.Size = new System.Drawing.Size(176, 16);
            this.lblAntType.TabIndex = 85;
            this.lblAntType.Text = "Antenna Type:";
            // 
            // cboAntNum
            // 
            this.cboAntNum.FormattingEnabled = true;
            this.cboAntNum.Location = new System.Drawing.Point(16, 136);
            this.cboAntNum.Name = "cboAntNum";
            this.cboAntNum.Size = new System.Drawing.Size(176, 21);
            this.cboAntNum.TabIndex = 6;
            this.cboAntNum.SelectedIndexChanged += new System.EventHandler(this.cboAntNum_SelectedIndexChanged);
            this.cboAntNum.TextChanged += new System.EventHandler(this.cboAntNum_TextChanged);
            // 
            // lblAntNum
            // 
            this.lblAntNum.Location = new System.Drawing.Point(16, 120);
            this.lblAntNum.Name = "lblAntNum";
            this.lblAntNum.Size = new System.Drawing.Size(176, 16);
            this.lblAntNum.TabIndex = 83;
            this.lblAntNum.Text = "Antenna Number:";
            // 
            // lblRecType
            // 
            this.lblRecType.Location = new System.Drawing.Point(200, 72);
            this.lblRecType.Name = "lblRecType";
            this.lblRecType.Size = new System.Drawing.Size(176, 16);
            this.lblRecType.TabIndex = 81;
            this.lblRecType.Text = "Receiver Type:";
            // 
            // cboRecNum
            // 
            this.cboRecNum.FormattingEnabled = true;
            this.cboRecNum.Location = new System.Drawing.Point(16, 88);
            this.cboRecNum.Name = "cboRecNum";
            this.cboRecNum.Size = new System.Drawing.Size(176, 21);
            this.cboRecNum.TabIndex = 5;
            this.cboRecNum.SelectedIndexChanged += new System.EventHandler(this.cboRecNum_SelectedIndexChanged);
            this.cboRecNum.TextChanged += new System.EventHandler(this.cboRecNum_TextChanged);
            // 
            // lblRecNum
            // 
            this.lblRecNum.Location = new System.Drawing.Point(16, 72);
            this.lblRecNum.Name = "lblRecNum";
            this.lblRecNum.Size = new System.Drawing.Size(176, 16);
            this.lblRecNum.TabIndex = 79;
            this.lblRecNum.Text = "Receiver Number:";
            // 
            // lblMarker
            // 
            this.lblMarker.Location = new System.Drawing.Point(16, 24);
            this.lblMarker.Name = "lblMarker";
            this.lblMarker.Size = new System.Drawing.Size(328, 16);
            this.lblMarker.TabIndex = 0;
            this.lblMarker.Text = "Marker name/number:";
            // 
            // RinexEditorWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(594, 427);
            this.Controls.Add(this.grpMarker);
            this.Controls.Add(this.grpNames);
            this.Controls.Add(this.panBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RinexEditorWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RinexEditorWindow";
            this.Load += new System.EventHandler(this.RinexEditorWindow_Load);
            this.grpNames.ResumeLayout(false);
            this.grpNames.PerformLayout();
            this.panBottom.ResumeLayout(false);
            this.panBottom.PerformLayout();
            this.grpMarker.ResumeLayout(false);
            this.grpMarker.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
        #endregion

        /// <summary>
        /// These two check boxes are internal so code outside the class can reach them. btnOk_Click
        /// saves chkEditNext only while it is visible.
        /// </summary>
        internal System.Windows.Forms.CheckBox chkSaveBak;
        internal System.Windows.Forms.CheckBox chkEditNext;

        /// <summary>
        /// Read-only record built from one gnss_receiver element. DefaultAntennaId is matched
        /// against GnssAntenna.Id to link a receiver to its antenna. Characters 6 to 9 of
        /// SerialNumber are compared with the file name prefix in CheckFormInputs.
        /// </summary>
        private struct GnssReceiver
        {
            private string _id;
            private string _number;
            private string _type;
            private string _serialNr;
            private string _defaultAntennaId;

            internal string Id { get { return _id; } }
            internal string Number { get { return _number; } }
            internal string Type { get { return _type; } }
            internal string SerialNumber { get { return _serialNr; } }
            internal string DefaultAntennaId { get { return _defaultAntennaId; } }

            internal GnssReceiver(string id, string number, string type, string serialNr, string defAntId)
            {
                _id = id;
                _number = number;
                _type = type;
                _serialNr = serialNr;
                _defaultAntennaId = defAntId;
            }
        }

        /// <summary>
        /// Read-only record built from one gnss_antenna element. Number is what the antenna
        /// dropdown shows, and Type fills the antenna type box.
        /// </summary>
        private struct GnssAntenna
        {
            private string _id;
            private string _number;
            private string _type;

            internal string Id { get { return _id; } }
            internal string Number { get { return _number; } }
            internal string Type { get { return _type; } }

            internal GnssAntenna(string id, string number, string type)
            {
                _id = id;
                _number = number;
                _type = type;
            }
        }

        /// <summary>
        /// All three fields stay null if the load fails before they are assigned; the dropdown
        /// handlers check the arrays for null before searching them.
        /// </summary>
        private XmlDocument _instrFile = null;
        private GnssReceiver[] _gnssReceivers = null;
        private GnssAntenna[] _gnssAntennas = null;

        /// <summary>
        /// Set only by SetSettingsToGui, so that method must run before OK is pressed, because
        /// CheckFormInputs takes the file name from this path.
        /// </summary>
        private string _rinexFilePath;

        //--------------------------------------------------------------------------
        //  Other methods
        //--------------------------------------------------------------------------
        public RinexSettings GetSettingsFromGui()
        {
            // Copies the controls into a new RinexSettings. The three numbers are read with
            // double.Parse in the current culture, so this is meant to be called after OK, when
            // CheckFormInputs has confirmed that each one parses.
            RinexSettings settings = new RinexSettings();
            settings.Agency = txtAgency.Text;
            settings.Observer = txtObs.Text;
            settings.RunBy = txtRunBy.Text;
            settings.MarkerName = txtMarker.Text;
            // Numbers come from the combo text, so a typed value that is not in the list is
            // returned as well.
            settings.ReceiverNumber = cboRecNum.Text;
            settings.ReceiverType = txtRecType.Text;
            settings.AntennaNumber = cboAntNum.Text;
            settings.AntennaType = txtAntType.Text;
            settings.AntennaHeight = double.Parse(txtAntHeight.Text);
            settings.AntennaHeightAdd2cm = chkAntEccH2cm.Checked;
            settings.AntennaExcEast = double.Parse(txtAntEccE.Text);
            settings.AntennaExcNorth = double.Parse(txtAntEccN.Text);

            return settings;
        }

        public void SetSettingsToGui(string filename, RinexSettings settings)
        {
            // Kept for the receiver serial and file name check in CheckFormInputs.
            _rinexFilePath = filename;

            txtAgency.Text = settings.Agency;
            txtObs.Text = settings.Observer;

            // Special case: RunBy from Settings.settings (== last user input)
            txtRunBy.Text = dortavel.geodesy.fileeditor.Properties.Settings.Default.LastRinexRunBy;

            // A null or exactly "UNKNOWN" marker leaves the text box as it is, because
            // CheckFormInputs rejects that value anyway.
            if(settings.MarkerName != null && settings.MarkerName.CompareTo("UNKNOWN") != 0)
                txtMarker.Text = settings.MarkerName;
            // Each type is written before its number. Setting a combo's Text can raise TextChanged
            // and, when the text matches a list entry, SelectedIndexChanged, which overwrites the
            // type box with the type from the list.
            txtRecType.Text = settings.ReceiverType;
            cboRecNum.Text = settings.ReceiverNumber;
            txtAntType.Text = settings.AntennaType;
            cboAntNum.Text = settings.AntennaNumber;
            chkAntEccH2cm.Checked = settings.AntennaHeightAdd2cm;
            // Four decimals in the current culture, for example 1.5 becomes "1.5000".
            // CheckFormInputs parses with the same culture.
            txtAntHeight.Text = settings.AntennaHeight.ToString("0.0000");
            txtAntEccE.Text = settings.AntennaExcEast.ToString("0.0000");
            txtAntEccN.Text = settings.AntennaExcNorth.ToString("0.0000");
        }
        //--------------------------------------------------------------------------
        //  Handlers
        //--------------------------------------------------------------------------
        private void txtAgency_LostFocus(object sender, System.EventArgs e)
        {
            // Each free-text header field is upper-cased when it loses focus, so values reach the
            // settings in capitals.
            txtAgency.Text = txtAgency.Text.ToUpper();
        }

        private void txtObs_LostFocus(object sender, System.EventArgs e)
        {
            txtObs.Text = txtObs.Text.ToUpper();
        }

        private void txtRunBy_LostFocus(object sender, System.EventArgs e)
        {
            txtRunBy.Text = txtRunBy.Text.ToUpper();
        }

        private void txtMarker_LostFocus(object sender, System.EventArgs e)
        {
            txtMarker.Text = txtMarker.Text.ToUpper();
        }

        private void txtAntType_LostFocus(object sender, System.EventArgs e)
        {
            txtAntType.Text = txtAntType.Text.ToUpper();
        }

        private void txtRecType_LostFocus(object sender, System.EventArgs e)
        {
            txtRecType.Text = txtRecType.Text.ToUpper();
        }

        private void txtAntEccE_LostFocus(object sender, System.EventArgs e)
        {
            // The value is reformatted to four decimals only when it parses; for example "0.12"
            // becomes "0.1200". Text that does not parse is left as typed so that CheckFormInputs
            // can report it.
            double dblVal = 0.0;
            if (double.TryParse(txtAntEccE.Text, out dblVal))
                txtAntEccE.Text = dblVal.ToString("0.0000");
        }

        private void txtAntEccN_LostFocus(object sender, System.EventArgs e)
        {
            // Same reformatting as the east eccentricity box.
            double dblVal = 0.0;
            if (double.TryParse(txtAntEccN.Text, out dblVal))
                txtAntEccN.Text = dblVal.ToString("0.0000");
        }

        private void txtAntHeight_LostFocus(object sender, System.EventArgs e)
        {
            // Same reformatting as the eccentricity boxes.
            double dblVal = 0.0;
            if (double.TryParse(txtAntHeight.Text, out dblVal))
                txtAntHeight.Text = dblVal.ToString("0.0000");
        }

        /// <summary>
        /// btnOk has no DialogResult set in the designer, so the dialog stays open when validation
        /// fails. Setting DialogResult to OK at the end is what closes it.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (CheckFormInputs())
            {
                // Special case: RunBy to Settings (== last used input)
                dortavel.geodesy.fileeditor.Properties.Settings.Default.LastRinexRunBy = txtRunBy.Text;
                // A hidden "edit next" box does not overwrite the stored choice.
                if(chkEditNext.Visible)
                    Properties.Settings.Default.RinexEditNext = chkEditNext.Checked;
                Properties.Settings.Default.RinexSaveBackup = chkSaveBak.Checked;
                // Persists the run-by name, the backup choice and, if it was visible, the
                // edit-next choice in one Save call.
                Properties.Settings.Default.Save();

                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Checks the fields in a fixed order and stops at the first problem. For a missing value
        /// it shows a message in which {NAME} is the label's current text without its trailing
        /// colon, focuses the control and returns false. It returns true only when every check
        /// passes and any large eccentricity has been confirmed.
        /// </summary>
        private bool CheckFormInputs()
        {
            if (txtAgency.Text.Length == 0)
            {
                MessageBox.Show(this, GridEdit.LangResx.GetString("rine_msgInputMissingError", _culture).Replace("{NAME}", lblAgency.Text.TrimEnd(new char[] { ':' })).Replace("\\n", "\n"), GridEdit.LangResx.GetString("rine_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtAgency.Focus();
                return false;
            }
            else if (txtObs.Text.Length == 0)
            {
                MessageBox.Show(this, GridEdit.LangResx.GetString("rine_msgInputMissingError", _culture).Replace("{NAME}", lblObs.Text.TrimEnd(new char[] { ':' })).Replace("\\n", "\n"), GridEdit.LangResx.GetString("rine_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtObs.Focus();
                return false;
            }
            else if (txtRunBy.Text.Length == 0)
            {
                MessageBox.Show(this, GridEdit.LangResx.GetString("rine_msgInputMissingError", _culture).Replace("{NAME}", lblRunBy.Text.TrimEnd(new char[] { ':' })).Replace("\\n", "\n"), GridEdit.LangResx.GetString("rine_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtRunBy.Focus();
                return false;
            }
            else if (txtMarker.Text.Length == 0 || txtMarker.Text.ToUpper().CompareTo("UNKNOWN") == 0)
            {
                // The marker check is made on upper-cased text, so "unknown" in any case is
                // treated as missing.
                MessageBox.Show(this, GridEdit.LangResx.GetString("rine_msgInputMissingError", _culture).Replace("{NAME}", lblMarker.Text.TrimEnd(new char[] { ':' })).Replace("\\n", "\n"), GridEdit.LangResx.GetString("rine_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtMarker.Focus();
                return false;
            }
            else if (cboRecNum.Text.Length == 0)
            {
                MessageBox.Show(this, GridEdit.LangResx.GetString("rine_msgInputMissingError", _culture).Replace("{NAME}", lblRecNum.Text.TrimEnd(new char[] { ':' })).Replace("\\n", "\n"), GridEdit.LangResx.GetString("rine_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cboRecNum.Focus();
                return false;
            }
            // The serial check runs only when the receiver number is one of the list entries;
            // typed numbers skip it.
            if (cboRecNum.Items.Contains(cboRecNum.Text))
            {
                // receiver chosen from list, compare its serial number to the file name
                string gpsDevice = Path.GetFileNameWithoutExtension(_rinexFilePath).PadRight(4).Substring(0, 4);
                // gpsDevice is the first four characters of the file name, padded with spaces when
                // shorter. For example, "ABCD2340" gives "ABCD" and "AB1" gives "AB1 ".
                string serial1 = null;
                string num2 = null;
                string serial2 = null;
                // A single pass looks for two things: serial1, the serial of the chosen receiver,
                // and num2 and serial2, a receiver whose serial characters 6 to 9 equal gpsDevice.
                // It stops once both are found.
                for(int i = 0; i < _gnssReceivers.Length; i++)
                {
                    if(_gnssReceivers[i].Number.CompareTo(cboRecNum.Text) == 0)
                        serial1 = _gnssReceivers[i].SerialNumber;
                    // The serial is padded to ten characters so that Substring(6,4) cannot run
                    // past the end. For example, "123456ABCD" gives "ABCD", while a five-character
                    // serial gives four spaces.
                    if(_gnssReceivers[i].SerialNumber.PadRight(10).Substring(6,4).CompareTo(gpsDevice) == 0)
                    {
                        num2 = _gnssReceivers[i].Number;
                        serial2 = _gnssReceivers[i].SerialNumber;
                    }
                    if(serial1 != null && num2 != null)
                        break;
                }
                // An error is raised only when some listed receiver matches the file prefix and
                // the chosen receiver's serial characters differ from it. If no listed receiver
                // matches the prefix, the check passes.
                if (num2 != null && gpsDevice.CompareTo(serial1.PadRight(10).Substring(6, 4)) != 0)
                {
                    MessageBox.Show(this,
                        GridEdit.LangResx.GetString("rine_msgRecSerialFileNameMatchError", _culture).Replace("\\n", "\n").Replace("{SERIAL1}", serial1).Replace("{FILE}", Path.GetFileNameWithoutExtension(_rinexFilePath)).Replace("{NUMBER}", num2).Replace("{SERIAL2}", serial2),
                        GridEdit.LangResx.GetString("rine_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    cboRecNum.Focus();
                    return false;
                }
            }
            if(txtRecType.Text.Length == 0)
            {
                MessageBox.Show(this, GridEdit.LangResx.GetString("rine_msgInputMissingError", _culture).Replace("{NAME}", lblRecType.Text.TrimEnd(new char[] { ':' })).Replace("\\n", "\n"), GridEdit.LangResx.GetString("rine_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtRecType.Focus();
                return false;
            }
            else if (cboAntNum.Text.Length == 0)
            {
                MessageBox.Show(this, GridEdit.LangResx.GetString("rine_msgInputMissingError", _culture).Replace("{NAME}", lblAntNum.Text.TrimEnd(new char[] { ':' })).Replace("\\n", "\n"), GridEdit.LangResx.GetString("rine_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cboAntNum.Focus();
                return false;
            }
            else if (txtAntType.Text.Length == 0)
            {
                MessageBox.Show(this, GridEdit.LangResx.GetString("rine_msgInputMissingError", _culture).Replace("{NAME}", lblAntType.Text.TrimEnd(new char[] { ':' })).Replace("\\n", "\n"), GridEdit.LangResx.GetString("rine_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtAntType.Focus();
                return false;
            }
            // dblTemp is used here only to prove that the height parses; its value is overwritten
            // before the eccentricity checks.
            double dblTemp = 0;
            // A blank or whitespace-only height is written back as zero, so leaving it empty means
            // 0.0000.
            if (txtAntHeight.Text.Trim() == "")
                txtAntHeight.Text = "0.0000";
            // Numeric errors show a message but do not move focus, unlike the missing-value checks
            // above.
            if (!double.TryParse(txtAntHeight.Text, out dblTemp))
            {
                MessageBox.Show(this, GridEdit.LangResx.GetString("rine_msgInputNumericalError", _culture).Replace("{NAME}", lblAntHeight.Text.TrimEnd(new char[] { ':' })).Replace("\\n", "\n"), GridEdit.LangResx.GetString("rine_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // special case: antenna eccentricities above 1 mm must be confirmed
            dblTemp = 0;
            // A blank east eccentricity becomes zero in the same way as the height.
            if (txtAntEccE.Text.Trim() == "")
                txtAntEccE.Text = "0.0000";
            if (!double.TryParse(txtAntEccE.Text, out dblTemp))
            {
                MessageBox.Show(this, GridEdit.LangResx.GetString("rine_msgInputNumericalError", _culture).Replace("{NAME}", lblAntEccE.Text.TrimEnd(new char[] { ':' })).Replace("\\n", "\n"), GridEdit.LangResx.GetString("rine_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            double dblTemp2 = 0;
            // A blank north eccentricity becomes zero in the same way.
            if (txtAntEccN.Text.Trim() == "")
                txtAntEccN.Text = "0.0000";
            if (!double.TryParse(txtAntEccN.Text, out dblTemp2))
            {
                MessageBox.Show(this, GridEdit.LangResx.GetString("rine_msgInputNumericalError", _culture).Replace("{NAME}", lblAntEccN.Text.TrimEnd(new char[] { ':' })).Replace("\\n", "\n"), GridEdit.LangResx.GetString("rine_msgInputError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // If either eccentricity exceeds 0.001 m, confirmation is required. Values are shown
            // in millimetres with one decimal, for example 0.0025 m appears as "2.5". No is the
            // default button, and any answer other than Yes fails validation.
            if (Math.Abs(dblTemp) > 0.001 || Math.Abs(dblTemp2) > 0.001)
            {
                if (MessageBox.Show(GridEdit.LangResx.GetString("rine_msgInputExcValueWarning", _culture).Replace("\\n", "\n").Replace("{E}", (dblTemp * 1000).ToString("0.0")).Replace("{N}", (dblTemp2 * 1000).ToString("0.0")), GridEdit.LangResx.GetString("rine_msgInputError", _culture) + "?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return false;
            }
            return true;   
        }

        private void RinexEditorWindow_Load(object sender, EventArgs e)
        {
            // Runs when the form is first shown, after the constructor. It applies the culture's
            // texts, then restores the two check boxes from the stored settings.
            GridEdit.UpdateUI(this, _culture);
            chkEditNext.Checked = Properties.Settings.Default.RinexEditNext;
            chkSaveBak.Checked = Properties.Settings.Default.RinexSaveBackup;
        }

        private void RinexEditorWindow_Activated(object sender, EventArgs e)
        {
            // Attached only on Abort in the constructor; it closes the dialog with Cancel on its
            // first activation.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private GnssReceiver[] GetReceivers()
        {
            List<GnssReceiver> rec = new List<GnssReceiver>();
            // Any exception, such as a missing id attribute or a missing child element in one
            // entry, ends the loop early. The receivers read before it are kept and no error is
            // reported.
            try
            {
                // special case: read from 'instruments.xml' file with settings for all 'known' instruments
                XmlNodeList nodesInstr = _instrFile.GetElementsByTagName("gnss_receiver");
                // GetElementsByTagName finds gnss_receiver elements at any depth. Each one needs
                // an id attribute and nr, type, serialNr and defaultAntId descendants; the first
                // of each is used.
                foreach (XmlNode nodeInstr in nodesInstr)
                {   // loop all instruments in 'instruments.xml'
                    XmlNode attrInstrId = nodeInstr.Attributes.GetNamedItem("id");
                    XmlNode nodeNr = nodeInstr.SelectSingleNode("descendant::nr");
                    XmlNode nodeType = nodeInstr.SelectSingleNode("descendant::type");
                    XmlNode nodeSerial = nodeInstr.SelectSingleNode("descendant::serialNr");
                    XmlNode nodeDefAnt = nodeInstr.SelectSingleNode("descendant::defaultAntId");
                    GnssReceiver receiver = new GnssReceiver(attrInstrId.InnerText, nodeNr.InnerText, nodeType.InnerText, nodeSerial.InnerText, nodeDefAnt.InnerText);
                    rec.Add(receiver);
                }
            }
            catch
            {
            }
            // Never null, but may be empty. For example, if the third element lacks serialNr, the
            // array holds only the first two receivers.
            return rec.ToArray();
        }

        private GnssAntenna[] GetAntennas()
        {
            List<GnssAntenna> ant = new List<GnssAntenna>();
            // Same early end on error as GetReceivers; each gnss_antenna needs an id attribute and
            // nr and type descendants.
            try
            {
                // special case: read from 'instruments.xml' file with settings for all 'known' instruments
                XmlNodeList nodesInstr = _instrFile.GetElementsByTagName("gnss_antenna");
                foreach (XmlNode nodeInstr in nodesInstr)
                {   // loop all instruments in 'instruments.xml'
                    XmlNode attrInstrId = nodeInstr.Attributes.GetNamedItem("id");
                    XmlNode nodeNr = nodeInstr.SelectSingleNode("descendant::nr");
                    XmlNode nodeType = nodeInstr.SelectSingleNode("descendant::type");
                    GnssAntenna antenna = new GnssAntenna(attrInstrId.InnerText, nodeNr.InnerText, nodeType.InnerText);
                    ant.Add(antenna);
                }
            }
            catch
            {
            }
            // Never null, but may be empty or cut short at the first malformed entry.
            return ant.ToArray();
        }

        private void cboRecNum_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reacts only to a number that exactly matches a list entry.
            if (!cboRecNum.Items.Contains(cboRecNum.Text)) return;

            // typed-in receivers cannot set type and default antenna
            int selIdx = -1;
            if (_gnssReceivers != null)
            {   // search instruments.xml for antenna type linked to selected receiver (w/ default antenna)
                for (int i = 0; i < _gnssReceivers.Length; i++)
                {
                    // A linear search by Number; if numbers repeat, the first receiver wins. Its
                    // type is shown and locked against editing.
                    if (_gnssReceivers[i].Number.CompareTo(cboRecNum.Text) == 0)
                    {
                        selIdx = i;
                        txtRecType.Text = _gnssReceivers[i].Type;
                        txtRecType.ReadOnly = true;
                        break;
                    }
                }
            }
            else
                txtRecType.ReadOnly = false;

            // receiver chosen from dropdown list, set its default antenna number
            if (selIdx >= 0 && _gnssReceivers != null && _gnssAntennas != null)
            {   // search instruments.xml for matching antenna
                // The chosen receiver's default antenna is looked up by Id and its number is put
                // into cboAntNum. That can run the antenna handlers and fill the antenna type. If
                // no antenna has that Id, the antenna number is left unchanged.
                string antId = _gnssReceivers[selIdx].DefaultAntennaId;
                for (int i = 0; i < _gnssAntennas.Length; i++)
                {
                    if (_gnssAntennas[i].Id.CompareTo(antId) == 0)
                    {
                        cboAntNum.Text = _gnssAntennas[i].Number;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The type box is locked while the typed number matches a list entry and editable
        /// otherwise. The type itself is filled only through the selection handler, not while
        /// typing.
        /// </summary>
        private void cboRecNum_TextChanged(object sender, EventArgs e)
        {
            // list rec/ant during typing, default antennae by pick only
            txtRecType.ReadOnly = (cboRecNum.Items.Contains(cboRecNum.Text));
        }

        private void cboAntNum_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reacts only to an antenna number that exactly matches a list entry.
            if (!cboAntNum.Items.Contains(cboAntNum.Text)) return;

            // typed-in antennae cannot set type
            if (_gnssAntennas != null)
            {   // search instruments.xml for antenna type
                // The first antenna with a matching Number supplies the type, and the type box is
                // then locked.
                for (int i = 0; i < _gnssAntennas.Length; i++)
                {
                    if (_gnssAntennas[i].Number.CompareTo(cboAntNum.Text) == 0)
                    {
                        txtAntType.Text = _gnssAntennas[i].Type;
                        txtAntType.ReadOnly = true;
                        break;
                    }
                }
            }
            else
                txtAntType.ReadOnly = false;

            // propagate chosen antenna to its linked receiver
            if (!cboRecNum.Items.Contains(cboRecNum.Text) && _gnssReceivers != null && _gnssAntennas != null)
            {   // search instruments.xml for matching antenna
                // Runs only while the receiver number is not a listed one. It finds the first
                // receiver whose default antenna is this antenna and puts that receiver's number
                // in cboRecNum, which can run the receiver handlers. Once the receiver number is a
                // listed one, this block is skipped, so the two handlers do not keep setting each
                // other.
                string antId = null;
                for (int i = 0; i < _gnssAntennas.Length; i++)
                {
                    if (_gnssAntennas[i].Number.CompareTo(cboAntNum.Text) == 0)
                    {   // get internal id of chosen antenna from dropdown
                        antId = _gnssAntennas[i].Id;
                        break;
                    }
                }
                if(antId != null)
                {   // lookup associated receiver number
                    string recNum = null;
                    for (int i = 0; i < _gnssReceivers.Length; i++)
                    {
                        if (_gnssReceivers[i].DefaultAntennaId.CompareTo(antId) == 0)
                        {
                            recNum = _gnssReceivers[i].Number;
                            break;
                        }
                    }
                    if (recNum != null)
                    {
                        cboRecNum.Text = recNum;
                    }
                }
            }
        }

        /// <summary>
        /// Same locking rule as cboRecNum_TextChanged, applied to the antenna type box.
        /// </summary>
        private void cboAntNum_TextChanged(object sender, EventArgs e)
        {
            // list ant during typing, type by pick only
            txtAntType.ReadOnly = (cboAntNum.Items.Contains(cboAntNum.Text));
        }

	}
}
