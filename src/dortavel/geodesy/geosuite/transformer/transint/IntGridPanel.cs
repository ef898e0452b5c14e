/*
 * A borderless form that gathers the settings for a grid interpolation: the grid file, the
 * interpolation function, and an optional east/north translation for points outside the grid.
 * Changing the path reads the file through InterpolationGridSet.ReadFromBinaryFile and shows its
 * name, date, description, cell size and corner coordinates. The grid's own interpolation function
 * decides whether the function list is locked, preset or left for the user to choose. A read
 * failure shows a generic error and disables the list.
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
  public class IntGridPanel : Form {
    private IContainer components;
    private Label lblNameDescr;
    internal TextBox txtFile;
    private Label lblFile;
    private Button btnFile;
    private Label lblIntFunc;
    internal ComboBox cboIntFunc;
    private Label lblTransN;
    private Label lblTransE;
    internal CheckBox chkTrans;
    internal TextBox txtTransN;
    internal TextBox txtTransE;
    private Label lblExtents;
    private Label lblResolution;

    public IntGridPanel() {
      InitializeComponent();
      MainForm.UpdateUI(this);
    }

    // File selection
    private void btnFile_Click(object sender, EventArgs e) {
      OpenFileDialog fileDialog = new OpenFileDialog();
      // If GetDirectoryName throws, for example on an empty or malformed path, the catch keeps the
      // dialog's default folder.
      try {
        fileDialog.InitialDirectory = Path.GetDirectoryName(txtFile.Text);
      } catch (Exception) { }
      fileDialog.Title = MainForm.LangResx.GetString("intg_msgOpenGridFile", MainForm.LangCulture);
      fileDialog.Filter = MainForm.LangResx.GetString("intg_msgOpenGridFileFilter", MainForm.LangCulture);
      fileDialog.RestoreDirectory = false;
      fileDialog.Multiselect = false;
      // Writing the chosen path raises txtFile_TextChanged, which loads the grid.
      if (fileDialog.ShowDialog(this) == DialogResult.OK) {
        txtFile.Text = fileDialog.FileName;
      }
    }

    private void txtFile_DoubleClick(object sender, EventArgs e) {
      btnFile_Click(sender, e);
    }

    private void txtFile_TextChanged(object sender, EventArgs e) {
      // A missing or empty path clears all three detail labels and disables the function list.
      if (txtFile.Text != "" && File.Exists(txtFile.Text)) {
        InterpolationGridSet grd = new InterpolationGridSet();
        try {
          // Any exception, whether from reading or from building the labels, lands in the catch
          // below.
          grd.ReadFromBinaryFile(txtFile.Text);
          lblNameDescr.Text = MainForm.LangResx.GetString("intg_lblDetails_name", MainForm.LangCulture) + "  " + grd.GridName + " (" +
                              grd.GridDefinitionDate.ToString("dd.MM.yyyy") + ")\n" +
                              MainForm.LangResx.GetString("intg_lblDetails_description", MainForm.LangCulture) + "  " + grd.GridDescription;
          // Equal minimum and maximum cell sizes print one value, e.g. "25 m"; otherwise a range
          // is shown, e.g. "10-50 m".
          if (grd.MinCellSize == grd.MaxCellSize) {
            lblResolution.Text = MainForm.LangResx.GetString("intg_lblDetails_cellSize", MainForm.LangCulture) + "  " + grd.MinCellSize.ToString() + " m\n";
          } else {
            lblResolution.Text = MainForm.LangResx.GetString("intg_lblDetails_cellSize", MainForm.LangCulture) + "  " + grd.MinCellSize.ToString() + "-" + grd.MaxCellSize.ToString() + " m\n";
          }
          lblExtents.Text = MainForm.LangResx.GetString("intg_lblDetails_perimeter", MainForm.LangCulture) + '\n' +
                            grd.LowerLeftCorner[0].ToString() + " / " + grd.LowerLeftCorner[1].ToString() + " m\n" +
                            grd.UpperRightCorner[0].ToString() + " / " + grd.UpperRightCorner[1].ToString() + " m";
          // For Various, the list is disabled and switched to DropDown style, because free text
          // can be shown only in that style. Otherwise DropDownList returns: a specified function
          // is selected at its enum value minus one (value 1 gives index 0, "Bilinear") and
          // locked, while Unspecified leaves the user free to choose.
          if (grd.InterpolFunction == InterpolationGridSet.InterpolationFunction.Various) {
            this.cboIntFunc.Enabled = false;
            this.cboIntFunc.DropDownStyle = ComboBoxStyle.DropDown;
            this.cboIntFunc.Text = MainForm.LangResx.GetString("intg_cboIntFuncVarious", MainForm.LangCulture);
          } else {
            this.cboIntFunc.DropDownStyle = ComboBoxStyle.DropDownList;
            if (grd.InterpolFunction != InterpolationGridSet.InterpolationFunction.Unspecified) {
              this.cboIntFunc.Enabled = false;
              this.cboIntFunc.SelectedIndex = (int)grd.InterpolFunction - 1;
            } else {
              this.cboIntFunc.Enabled = true;
            }
          }
        } catch (Exception) {
          // The specific exception text is dropped; only the localized error message is shown.
          lblNameDescr.Text = MainForm.LangResx.GetString("intg_msgOpenGridError", MainForm.LangCulture);
          lblResolution.Text = "";
          lblExtents.Text = "";
          cboIntFunc.Enabled = false;
        }
        grd = null;
      } else {
        lblNameDescr.Text = "";
        lblResolution.Text = "";
        lblExtents.Text = "";
        cboIntFunc.Enabled = false;
      }
    }

    // Translation for points outside the grid
    private void chkTrans_CheckedChanged(object sender, EventArgs e) {
      // These inputs are enabled only while the checkbox is checked.
      bool b = chkTrans.Checked;
      lblTransE.Enabled = b;
      lblTransN.Enabled = b;
      txtTransE.Enabled = b;
      txtTransN.Enabled = b;
    }

    protected override void Dispose(bool disposing) {
      // The container is released only on explicit disposal, before base cleanup.
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and places the controls and wires the handlers. The function list starts with three
    /// entries whose order matches the index mapping used when a grid loads.
    /// </summary>
    private void InitializeComponent() {
      this.txtFile = new TextBox();
      this.lblNameDescr = new Label();
      this.lblFile = new Label();
      this.btnFile = new Button();
      this.lblIntFunc = new Label();
      this.cboIntFunc = new ComboBox();
      this.chkTrans = new CheckBox();
      this.txtTransN = new TextBox();
      this.lblTransN = new Label();
      this.txtTransE = new TextBox();
      this.lblTransE = new Label();
      this.lblExtents = new Label();
      this.lblResolution = new Label();
      this.SuspendLayout();
      // 
      // txtFile
      // 
      this.txtFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.txtFile.Location = new Point(8, 24);
      this.txtFile.Name = "txtFile";
      this.txtFile.Size = new Size(360, 20);
      this.txtFile.TabIndex = 1;
      this.txtFile.TextChanged += new EventHandler(this.txtFile_TextChanged);
      this.txtFile.DoubleClick += new EventHandler(this.txtFile_DoubleClick);
      // 
      // lblNameDescr
      // 
      this.lblNameDescr.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.lblNameDescr.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.lblNameDescr.ForeColor = SystemColors.ControlDarkDark;
      this.lblNameDescr.Location = new Point(8, 48);
      this.lblNameDescr.Name = "lblNameDescr";
      this.lblNameDescr.Size = new Size(400, 30);
      this.lblNameDescr.TabIndex = 62;
      // 
      // lblFile
      // 
      this.lblFile.Location = new Point(8, 8);
      this.lblFile.Name = "lblFile";
      this.lblFile.Size = new Size(72, 16);
      this.lblFile.TabIndex = 64;
      this.lblFile.Text = "Grid file:";
      // 
      // btnFile
      // 
      this.btnFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnFile.Image = Properties.Resources.folder_open;
      this.btnFile.Location = new Point(376, 24);
      this.btnFile.Name = "btnFile";
      this.btnFile.Size = new Size(32, 24);
      this.btnFile.TabIndex = 65;
      this.btnFile.UseVisualStyleBackColor = true;
      this.btnFile.Click += new EventHandler(this.btnFile_Click);
      // 
      // lblIntFunc
      // 
      this.lblIntFunc.Location = new Point(8, 80);
      this.lblIntFunc.Name = "lblIntFunc";
      this.lblIntFunc.Size = new Size(208, 16);
      this.lblIntFunc.TabIndex = 66;
      this.lblIntFunc.Text = "Interpolation function:";
      // 
      // cboIntFunc
      // 
      this.cboIntFunc.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cboIntFunc.FormattingEnabled = true;
      this.cboIntFunc.Items.AddRange(new object[] { "Bilinear", "Biquadratic", "Bicubic" });
      this.cboIntFunc.Location = new Point(8, 96);
      this.cboIntFunc.Name = "cboIntFunc";
      this.cboIntFunc.Size = new Size(240, 21);
      this.cboIntFunc.TabIndex = 74;
      // 
      // chkTrans
      // 
      this.chkTrans.AutoSize = true;
      this.chkTrans.Location = new Point(8, 128);
      this.chkTrans.Name = "chkTrans";
      this.chkTrans.Size = new Size(209, 17);
      this.chkTrans.TabIndex = 75;
      this.chkTrans.Text = "Apply translation for points outside grid:";
      this.chkTrans.UseVisualStyleBackColor = true;
      this.chkTrans.CheckedChanged += new EventHandler(this.chkTrans_CheckedChanged);
      // 
      // txtTransN
      // 
      this.txtTransN.Enabled = false;
      this.txtTransN.Location = new Point(144, 176);
      this.txtTransN.Name = "txtTransN";
      this.txtTransN.Size = new Size(104, 20);
      this.txtTransN.TabIndex = 77;
      // 
      // lblTransN
      // 
      this.lblTransN.Enabled = false;
      this.lblTransN.Location = new Point(24, 176);
      this.lblTransN.Name = "lblTransN";
      this.lblTransN.Size = new Size(104, 16);
      this.lblTransN.TabIndex = 79;
      this.lblTransN.Text = "North [m]:";
      // 
      // txtTransE
      // 
      this.txtTransE.Enabled = false;
      this.txtTransE.Location = new Point(144, 152);
      this.txtTransE.Name = "txtTransE";
      this.txtTransE.Size = new Size(104, 20);
      this.txtTransE.TabIndex = 76;
      // 
      // lblTransE
      // 
      this.lblTransE.Enabled = false;
      this.lblTransE.Location = new Point(24, 152);
      this.lblTransE.Name = "lblTransE";
      this.lblTransE.Size = new Size(104, 16);
      this.lblTransE.TabIndex = 78;
      this.lblTransE.Text = "East [m]:";
      // 
      // lblExtents
      // 
      this.lblExtents.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.lblExtents.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.lblExtents.ForeColor = SystemColors.ControlDarkDark;
      this.lblExtents.Location = new Point(264, 152);
      this.lblExtents.Name = "lblExtents";
      this.lblExtents.Size = new Size(152, 46);
      this.lblExtents.TabIndex = 80;
      // 
      // lblResolution
      // 
      this.lblResolution.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.lblResolution.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.lblResolution.ForeColor = SystemColors.ControlDarkDark;
      this.lblResolution.Location = new Point(264, 96);
      this.lblResolution.Name = "lblResolution";
      this.lblResolution.Size = new Size(144, 33);
      this.lblResolution.TabIndex = 81;
      this.lblResolution.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // IntGridPanel
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(416, 211);
      this.ControlBox = false;
      this.Controls.Add(this.lblResolution);
      this.Controls.Add(this.lblExtents);
      this.Controls.Add(this.txtTransN);
      this.Controls.Add(this.lblTransN);
      this.Controls.Add(this.txtTransE);
      this.Controls.Add(this.lblTransE);
      this.Controls.Add(this.chkTrans);
      this.Controls.Add(this.cboIntFunc);
      this.Controls.Add(this.lblIntFunc);
      this.Controls.Add(this.btnFile);
      this.Controls.Add(this.lblFile);
      this.Controls.Add(this.txtFile);
      this.Controls.Add(this.lblNameDescr);
      this.FormBorderStyle = FormBorderStyle.None;
      this.Name = "IntGridPanel";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "IntTransintPanel";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }  // End of class
} // End of namespace
