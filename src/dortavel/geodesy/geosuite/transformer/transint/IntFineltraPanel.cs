/*
 * A borderless, captionless form that collects the settings for a transformation driven by a
 * dataset file that FineltraDataset reads: the file path, the transformation sense, an epoch, and
 * an optional east/north translation. Typing or picking a path raises txtFile_TextChanged. That
 * handler reads the file, fills the detail labels, rebuilds the two-entry sense list and sets up
 * the epoch box from the dataset's years; a read failure clears the list and shows the error
 * instead. The checkbox handler only enables or disables the translation inputs.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using dortavel.geodesy.transint.transformation;
using dortavel.geodesy.transint.util;

namespace dortavel.geodesy.geosuite.transformer.transint {
  using Point = System.Drawing.Point;
  public class IntFineltraPanel : Form {
    private IContainer components;
    internal ComboBox cboIntSense;
    private Label lblIntSense;
    private Button btnFile;
    private Label lblFile;
    internal TextBox txtFile;
    internal TextBox txtTransN;
    private Label lblTransN;
    internal TextBox txtTransE;
    private Label lblTransE;
    internal CheckBox chkTrans;
    private Label lblNameDescr;
    private Label lblExtents;
    private Label lblEpoch;
    internal TextBox txtEpoch;

    /// <summary>
    /// InitializeComponent must run first so that the controls exist when the form is handed to
    /// MainForm.UpdateUI.
    /// </summary>
    public IntFineltraPanel() {
      InitializeComponent();
      MainForm.UpdateUI(this);
    }

    // Translation for points outside the grid
    private void chkTrans_CheckedChanged(object sender, EventArgs e) {
      // The east and north boxes and their labels follow the checkbox; InitializeComponent creates
      // them disabled, matching the unchecked default.
      bool b = chkTrans.Checked;
      lblTransE.Enabled = b;
      lblTransN.Enabled = b;
      txtTransE.Enabled = b;
      txtTransN.Enabled = b;
    }

    // File selection
    private void btnFile_Click(object sender, EventArgs e) {
      OpenFileDialog fileDialog = new OpenFileDialog();
      // The dialog starts in the folder of the current path when one is set; if GetDirectoryName
      // throws on a malformed path, the empty catch keeps the default folder.
      try {
        if (txtFile.Text != "") {
          fileDialog.InitialDirectory = Path.GetDirectoryName(txtFile.Text);
        }
      } catch (Exception) { }
      fileDialog.Title = MainForm.LangResx.GetString("intf_msgOpenFile", MainForm.LangCulture);
      fileDialog.Filter = MainForm.LangResx.GetString("intf_msgOpenFileFilter", MainForm.LangCulture);
      fileDialog.RestoreDirectory = true;
      fileDialog.Multiselect = false;
      // The path is written back only on OK, and that assignment raises txtFile_TextChanged, which
      // loads the file.
      if (fileDialog.ShowDialog(this) == DialogResult.OK) {
        txtFile.Text = fileDialog.FileName;
      }
    }

    private void txtFile_DoubleClick(object sender, EventArgs e) {
      btnFile_Click(sender, e);
    }

    private void txtFile_TextChanged(object sender, EventArgs e) {
      // An empty or missing path skips reading, and the else branch clears the details and
      // disables the sense list.
      if (txtFile.Text != "" && File.Exists(txtFile.Text)) {
        FineltraDataset fd = new FineltraDataset();
        try {
          string errmsg = null;
          // ReadFromFile reports problems through errmsg; a non-null message is rethrown so that
          // it reaches the shared catch below.
          fd.ReadFromFile(txtFile.Text, out errmsg);
          if (errmsg != null) {
            throw new Exception(errmsg);
          }
          // If the last-write time can't be read, the date stays at DateTime(0) and prints as
          // 01.01.0001.
          DateTime fileDate = new DateTime(0);
          try {
            fileDate = File.GetLastWriteTime(txtFile.Text);
          } catch {
          }
          lblNameDescr.Text = MainForm.LangResx.GetString("intf_lblDetails_name", MainForm.LangCulture) + "  " + fd.FileTitle + " (" + fileDate.ToString("dd.MM.yyyy") + ")\n";
          foreach (string descr in fd.FileDescription) {
            lblNameDescr.Text += MainForm.LangResx.GetString("intf_lblDetails_description", MainForm.LangCulture) + "  " + descr + "\n";
          }
          // Coordinates extents
          lblExtents.Text = MainForm.LangResx.GetString("intf_lblDetails_perimeter", MainForm.LangCulture) + '\n' +
                            /* System 1 */ "1: " + fd.CoordinatesExtentsSystem1[0].ToString("#,##0") + " / " + fd.CoordinatesExtentsSystem1[1].ToString("#,##0") + " m - " + fd.CoordinatesExtentsSystem1[2].ToString("#,##0") + " / " + fd.CoordinatesExtentsSystem1[3].ToString("#,##0") + " m\n" +
                            /* System 2 */ "2: " + fd.CoordinatesExtentsSystem2[0].ToString("#,##0") + " / " + fd.CoordinatesExtentsSystem2[1].ToString("#,##0") + " m - " + fd.CoordinatesExtentsSystem2[2].ToString("#,##0") + " / " + fd.CoordinatesExtentsSystem2[3].ToString("#,##0") + " m";
          //Transformation sense
          this.cboIntSense.Items.Clear();
          // Two entries are built: index 0 for input -> output and index 1 for the reverse, each
          // using a localized sense name keyed by its index. With systems "A" and "B" they read
          // "<sense0> (A -> B)" and "<sense1> (B -> A)"; if either name is empty, generic "system
          // 1/2" labels take their place.
          for (int i = 0; i < 2; i++) {
            string stringId = "intf_cboIntSense" + i.ToString();
            string sensName = MainForm.LangResx.GetString(stringId, MainForm.LangCulture);
            string originName = null;
            if (fd.InputSystemName != "" && fd.OutputSystemName != "") {
              if (i == 0) {
                originName = fd.InputSystemName + " -> " + fd.OutputSystemName;
              } else {
                originName = fd.OutputSystemName + " -> " + fd.InputSystemName;
              }
            } else if (i == 0) {
              originName = MainForm.LangResx.GetString("intf_msgDatasetSytem", MainForm.LangCulture) + " 1 -> " + MainForm.LangResx.GetString("intf_msgDatasetSytem", MainForm.LangCulture) + " 2";
            } else {
              originName = MainForm.LangResx.GetString("intf_msgDatasetSytem", MainForm.LangCulture) + " 2 -> " + MainForm.LangResx.GetString("intf_msgDatasetSytem", MainForm.LangCulture) + " 1";
            }
            this.cboIntSense.Items.Add(sensName + " (" + originName + ")");
          }
          this.cboIntSense.Enabled = true;

          // Handle time evolving grids
          if (fd.Years == null || fd.Years[0] == fd.Years[1]) {
            lblEpoch.Text = MainForm.LangResx.GetString("intf_lblEpoch", MainForm.LangCulture);
            if (fd.Years == null) {
              lblEpoch.Enabled = false;
              txtEpoch.Enabled = false;
              txtEpoch.Text = "";
              txtEpoch.Tag = null;
            } else {
              lblEpoch.Enabled = true;
              txtEpoch.Enabled = true;
              txtEpoch.ReadOnly = true;
              txtEpoch.Text = fd.Years[0].ToString();
              txtEpoch.Tag = fd.Years[0];
            }
          } else {
            lblEpoch.Text = MainForm.LangResx.GetString("intf_lblEpochFrom", MainForm.LangCulture).Replace("{YEAR}", fd.Years[0].ToString());
            lblEpoch.Enabled = true;
            txtEpoch.Enabled = true;
            txtEpoch.ReadOnly = false;
            txtEpoch.Tag = fd.Years[0];
          }

          // For a dataset with no epoch or a single epoch, the last four characters of the path
          // are replaced, so "net.dat" becomes "net.bin". The assignment re-raises this handler,
          // which then reads the .bin file, or clears the details if it doesn't exist. The
          // case-insensitive extension check stops a second rename.
          if (fd.Years == null || fd.Years[0] == fd.Years[1]) {
            if (Path.GetExtension(txtFile.Text).ToLower() != ".bin") {
              txtFile.Text = txtFile.Text.Substring(0, txtFile.Text.Length - 4) + ".bin";
            }
          }
        } catch (Exception ex) {
          // Only the text after the last `": ` is kept, so `Error in "x.dat": bad header.` shows
          // as "bad header" once trailing periods are trimmed.
          int msgPos = ex.Message.LastIndexOf("\": ");
          string msg = msgPos >= 0 ? ex.Message.Substring(msgPos + 3) : ex.Message;
          lblNameDescr.Text = MainForm.LangResx.GetString("intf_msgOpenFileError", MainForm.LangCulture) + "\n" + msg.TrimEnd(new char[] { '.' });
          lblExtents.Text = "";
          this.cboIntSense.Items.Clear();
          this.cboIntSense.Enabled = false;
          // Returning here leaves the epoch controls as the previous file set them.
          return;
        }
        fd = null;
      } else {
        lblNameDescr.Text = "";
        lblExtents.Text = "";
        this.cboIntSense.Items.Clear();
        this.cboIntSense.Enabled = false;
      }
    }

    /// <summary>
    /// The container is released only on explicit disposal, before the base form frees its own
    /// resources.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and places the controls and wires the handlers while layout is suspended. The
    /// "Forward"/"Backward" items are replaced once a file loads, and the translation and epoch
    /// inputs start disabled.
    /// </summary>
    private void InitializeComponent() {
      this.cboIntSense = new ComboBox();
      this.lblIntSense = new Label();
      this.btnFile = new Button();
      this.lblFile = new Label();
      this.txtFile = new TextBox();
      this.txtTransN = new TextBox();
      this.lblTransN = new Label();
      this.txtTransE = new TextBox();
      this.lblTransE = new Label();
      this.chkTrans = new CheckBox();
      this.lblNameDescr = new Label();
      this.lblExtents = new Label();
      this.lblEpoch = new Label();
      this.txtEpoch = new TextBox();
      this.SuspendLayout();
      // 
      // cboIntSense
      // 
      this.cboIntSense.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cboIntSense.FormattingEnabled = true;
      this.cboIntSense.Items.AddRange(new object[] { "Forward", "Backward" });
      this.cboIntSense.Location = new Point(8, 96);
      this.cboIntSense.Name = "cboIntSense";
      this.cboIntSense.Size = new Size(240, 21);
      this.cboIntSense.TabIndex = 79;
      // 
      // lblIntSense
      // 
      this.lblIntSense.Location = new Point(8, 80);
      this.lblIntSense.Name = "lblIntSense";
      this.lblIntSense.Size = new Size(240, 16);
      this.lblIntSense.TabIndex = 78;
      this.lblIntSense.Text = "Transformation sense:";
      // 
      // btnFile
      // 
      this.btnFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnFile.Image = Properties.Resources.folder_open;
      this.btnFile.Location = new Point(376, 24);
      this.btnFile.Name = "btnFile";
      this.btnFile.Size = new Size(32, 24);
      this.btnFile.TabIndex = 77;
      this.btnFile.UseVisualStyleBackColor = true;
      this.btnFile.Click += new EventHandler(this.btnFile_Click);
      // 
      // lblFile
      // 
      this.lblFile.Location = new Point(8, 8);
      this.lblFile.Name = "lblFile";
      this.lblFile.Size = new Size(264, 16);
      this.lblFile.TabIndex = 76;
      this.lblFile.Text = "Triangular network file:";
      // 
      // txtFile
      // 
      this.txtFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.txtFile.Location = new Point(8, 24);
      this.txtFile.Name = "txtFile";
      this.txtFile.Size = new Size(360, 20);
      this.txtFile.TabIndex = 75;
      this.txtFile.TextChanged += new EventHandler(this.txtFile_TextChanged);
      this.txtFile.DoubleClick += new EventHandler(this.txtFile_DoubleClick);
      // 
      // txtTransN
      // 
      this.txtTransN.Enabled = false;
      this.txtTransN.Location = new Point(144, 176);
      this.txtTransN.Name = "txtTransN";
      this.txtTransN.Size = new Size(104, 20);
      this.txtTransN.TabIndex = 82;
      // 
      // lblTransN
      // 
      this.lblTransN.Enabled = false;
      this.lblTransN.Location = new Point(24, 176);
      this.lblTransN.Name = "lblTransN";
      this.lblTransN.Size = new Size(104, 16);
      this.lblTransN.TabIndex = 84;
      this.lblTransN.Text = "North [m]:";
      // 
      // txtTransE
      // 
      this.txtTransE.Enabled = false;
      this.txtTransE.Location = new Point(144, 152);
      this.txtTransE.Name = "txtTransE";
      this.txtTransE.Size = new Size(104, 20);
      this.txtTransE.TabIndex = 81;
      // 
      // lblTransE
      // 
      this.lblTransE.Enabled = false;
      this.lblTransE.Location = new Point(24, 152);
      this.lblTransE.Name = "lblTransE";
      this.lblTransE.Size = new Size(104, 16);
      this.lblTransE.TabIndex = 83;
      this.lblTransE.Text = "East [m]:";
      // 
      // chkTrans
      // 
      this.chkTrans.AutoSize = true;
      this.chkTrans.Location = new Point(8, 128);
      this.chkTrans.Name = "chkTrans";
      this.chkTrans.Size = new Size(209, 17);
      this.chkTrans.TabIndex = 80;
      this.chkTrans.Text = "Apply translation for points outside grid:";
      this.chkTrans.UseVisualStyleBackColor = true;
      this.chkTrans.CheckedChanged += new EventHandler(this.chkTrans_CheckedChanged);
      // 
      // lblNameDescr
      // 
      this.lblNameDescr.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.lblNameDescr.AutoSize = true;
      this.lblNameDescr.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.lblNameDescr.ForeColor = SystemColors.ControlDarkDark;
      this.lblNameDescr.Location = new Point(8, 48);
      this.lblNameDescr.MaximumSize = new Size(1000, 26);
      this.lblNameDescr.Name = "lblNameDescr";
      this.lblNameDescr.Size = new Size(0, 12);
      this.lblNameDescr.TabIndex = 85;
      // 
      // lblExtents
      // 
      this.lblExtents.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.lblExtents.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.lblExtents.ForeColor = SystemColors.ControlDarkDark;
      this.lblExtents.Location = new Point(264, 152);
      this.lblExtents.Name = "lblExtents";
      this.lblExtents.Size = new Size(152, 56);
      this.lblExtents.TabIndex = 86;
      // 
      // lblEpoch
      // 
      this.lblEpoch.Enabled = false;
      this.lblEpoch.Location = new Point(256, 80);
      this.lblEpoch.Name = "lblEpoch";
      this.lblEpoch.Size = new Size(152, 16);
      this.lblEpoch.TabIndex = 87;
      this.lblEpoch.Text = "Epoch:";
      // 
      // txtEpoch
      // 
      this.txtEpoch.Enabled = false;
      this.txtEpoch.Location = new Point(256, 96);
      this.txtEpoch.Name = "txtEpoch";
      this.txtEpoch.Size = new Size(152, 20);
      this.txtEpoch.TabIndex = 88;
      // 
      // IntFineltraPanel
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(416, 212);
      this.ControlBox = false;
      this.Controls.Add(this.txtEpoch);
      this.Controls.Add(this.lblEpoch);
      this.Controls.Add(this.lblExtents);
      this.Controls.Add(this.txtTransN);
      this.Controls.Add(this.lblTransN);
      this.Controls.Add(this.txtTransE);
      this.Controls.Add(this.lblTransE);
      this.Controls.Add(this.chkTrans);
      this.Controls.Add(this.cboIntSense);
      this.Controls.Add(this.lblIntSense);
      this.Controls.Add(this.btnFile);
      this.Controls.Add(this.lblFile);
      this.Controls.Add(this.txtFile);
      this.Controls.Add(this.lblNameDescr);
      this.FormBorderStyle = FormBorderStyle.None;
      this.Name = "IntFineltraPanel";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "IntTransintPanel";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }  // End of class

} // End of namespace
