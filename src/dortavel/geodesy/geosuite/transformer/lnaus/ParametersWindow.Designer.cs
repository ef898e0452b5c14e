using System;
using System.Windows.Forms;
using System.Collections.Generic;
using SourceGrid;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Models;

namespace dortavel.geodesy.geosuite.transformer.lnaus
{
	/// <summary>
	/// ParametersWindow.
	/// </summary>
	public partial class ParametersWindow : Form, ParamWinAbstract
	{
		/// <summary>
		/// Every container suspends layout before its properties are set and resumes it at the end,
		/// so layout runs once.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametersWindow));
			this.txtDataset = new System.Windows.Forms.TextBox();
			this.lblDataset = new System.Windows.Forms.Label();
			this.panBottom = new System.Windows.Forms.Panel();
			this.btnImport = new System.Windows.Forms.Button();
			this.btnReset = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.cboSurveyType = new System.Windows.Forms.ComboBox();
			this.lblSurveyType = new System.Windows.Forms.Label();
			this.tabParameters = new System.Windows.Forms.TabControl();
			this.tabAdjust = new System.Windows.Forms.TabPage();
			this.grpCorrFile = new System.Windows.Forms.GroupBox();
			this.btnCalibrFileLevelPoles_ = new System.Windows.Forms.Button();
			this.cboCalibrFileLevelPoles_ = new System.Windows.Forms.ComboBox();
			this.lblMeasSelFile = new System.Windows.Forms.Label();
			this.btnCorrFileInstr_ = new System.Windows.Forms.Button();
			this.cboCorrFileInstr_ = new System.Windows.Forms.ComboBox();
			this.lblCorrFileInstr = new System.Windows.Forms.Label();
			this.btnMeasSelFile_ = new System.Windows.Forms.Button();
			this.cboMeasSelFile_ = new System.Windows.Forms.ComboBox();
			this.lblCalibrFileLevelPole = new System.Windows.Forms.Label();
			this.grpInterpolFile = new System.Windows.Forms.GroupBox();
			this.btnInterpolFile = new System.Windows.Forms.Button();
			this.cboInterpolFile = new System.Windows.Forms.ComboBox();
			this.lblInterpolFile = new System.Windows.Forms.Label();
			this.grpAdjType = new System.Windows.Forms.GroupBox();
			this.chkAutoCompleteCorrInstr = new System.Windows.Forms.CheckBox();
			this.lblFreeNoteLevelPole = new System.Windows.Forms.Label();
			this.lblFreeNoteCorrInstr = new System.Windows.Forms.Label();
			this.lblFreeNoteMeasSel = new System.Windows.Forms.Label();
			this.chkAdjTypeSelCalibrFile = new System.Windows.Forms.CheckBox();
			this.cboAdjTypeCorrLevelPole = new System.Windows.Forms.ComboBox();
			this.cboAdjTypeCorrInstr = new System.Windows.Forms.ComboBox();
			this.lblAdjTypeSel = new System.Windows.Forms.Label();
			this.lblAdjTypeSink = new System.Windows.Forms.Label();
			this.cboAdjTypeSel = new System.Windows.Forms.ComboBox();
			this.cboAdjTypeSink = new System.Windows.Forms.ComboBox();
			this.lblAdjTypeCorrInstr = new System.Windows.Forms.Label();
			this.lblAdjTypeCorrLevelPole = new System.Windows.Forms.Label();
			this.cboAdjTypeInt = new System.Windows.Forms.ComboBox();
			this.lblAdjTypeInt = new System.Windows.Forms.Label();
			this.cboAdjTypeOut = new System.Windows.Forms.ComboBox();
			this.lblAdjTypeOut = new System.Windows.Forms.Label();
			this.tabPoints = new System.Windows.Forms.TabPage();
			this.grpPoints = new System.Windows.Forms.GroupBox();
			this.chkSelectedPts = new System.Windows.Forms.CheckBox();
			this.gridPoints = new Grid();
			this.lblPointsCount = new System.Windows.Forms.Label();
			this.btnPointsEdit = new System.Windows.Forms.Button();
			this.chkInclTempPts = new System.Windows.Forms.CheckBox();
			this.btnPointsFind = new System.Windows.Forms.Button();
			this.grpTopologyFile = new System.Windows.Forms.GroupBox();
			this.cboTopologyFile = new System.Windows.Forms.ComboBox();
			this.btnPointsReload = new System.Windows.Forms.Button();
			this.btnTopologyFile = new System.Windows.Forms.Button();
			this.tabStochastic = new System.Windows.Forms.TabPage();
			this.btnStdDevReload = new System.Windows.Forms.Button();
			this.grpSinkingRates = new System.Windows.Forms.GroupBox();
			this.txtSinkingPerSolidPos = new System.Windows.Forms.TextBox();
			this.lblSinkingPerSolidPos = new System.Windows.Forms.Label();
			this.lblSinkingPerAsphaltPos = new System.Windows.Forms.Label();
			this.txtSinkingPerAsphaltPos = new System.Windows.Forms.TextBox();
			this.grpStdDevLeveling = new System.Windows.Forms.GroupBox();
			this.txtStdDevLeveling = new System.Windows.Forms.TextBox();
			this.lblStdDevLeveling = new System.Windows.Forms.Label();
			this.lblStdDevLtop = new System.Windows.Forms.Label();
			this.txtStdDevLtop = new System.Windows.Forms.TextBox();
			this.tabConfig = new System.Windows.Forms.TabPage();
			this.tabParamConfig = new System.Windows.Forms.TabControl();
			this.tabApp = new System.Windows.Forms.TabPage();
			this.tabParamApp = new System.Windows.Forms.TabControl();
			this.tabGeneral = new System.Windows.Forms.TabPage();
			this.grpApplication = new System.Windows.Forms.GroupBox();
			this.numRoundingAlt = new System.Windows.Forms.NumericUpDown();
			this.lblLimitPoint = new System.Windows.Forms.Label();
			this.txtLimitPoint = new System.Windows.Forms.TextBox();
			this.lblRoundingAlt = new System.Windows.Forms.Label();
			this.tabAdjOutput = new System.Windows.Forms.TabPage();
			this.grpAdjSettings = new System.Windows.Forms.GroupBox();
			this.btnAdjOptEdit = new System.Windows.Forms.Button();
			this.gridAdjSettings = new Grid();
			this.tabAdjInterpol = new System.Windows.Forms.TabPage();
			this.grpInterpolSettings = new System.Windows.Forms.GroupBox();
			this.btnInterpolOptEdit = new System.Windows.Forms.Button();
			this.gridInterpolSettings = new Grid();
			this.tabAdjLevelPole = new System.Windows.Forms.TabPage();
			this.grpCorrLevelPolesSettings = new System.Windows.Forms.GroupBox();
			this.btnLevelPoleOptEdit = new System.Windows.Forms.Button();
			this.gridCorrLevelPoleSettings = new Grid();
			this.tabCorrLeveling = new System.Windows.Forms.TabPage();
			this.tabParamCorr = new System.Windows.Forms.TabControl();
			this.tabCorrInstr = new System.Windows.Forms.TabPage();
			this.grpCorrInstr = new System.Windows.Forms.GroupBox();
			this.btnCorrInstrEdit = new System.Windows.Forms.Button();
			this.btnCorrInstrDel = new System.Windows.Forms.Button();
			this.btnCorrInstrAdd = new System.Windows.Forms.Button();
			this.chkInstrSel = new System.Windows.Forms.CheckBox();
			this.cboInstr = new System.Windows.Forms.ComboBox();
			this.gridCorrInstr = new Grid();
			this.grpInstrFile = new System.Windows.Forms.GroupBox();
			this.cboCorrFileInstr = new System.Windows.Forms.ComboBox();
			this.btnCorrFileInstr = new System.Windows.Forms.Button();
			this.btnCorrFileInstrReload = new System.Windows.Forms.Button();
			this.tabCalibrLevelPoles = new System.Windows.Forms.TabPage();
			this.grpCalibrLevelPoles = new System.Windows.Forms.GroupBox();
			this.cboEpoch = new System.Windows.Forms.ComboBox();
			this.btnCalibrLevelPoleEdit = new System.Windows.Forms.Button();
			this.chkLevelPoleEpochSel = new System.Windows.Forms.CheckBox();
			this.cboLevelPole = new System.Windows.Forms.ComboBox();
			this.gridCalibrLevelPoles = new Grid();
			this.grpLevelPoleFile = new System.Windows.Forms.GroupBox();
			this.cboCalibrFileLevelPoles = new System.Windows.Forms.ComboBox();
			this.btnCalibrFileLevelPoles = new System.Windows.Forms.Button();
			this.btnLevelPolesReload = new System.Windows.Forms.Button();
			this.tabMeasSel = new System.Windows.Forms.TabPage();
			this.grpMeasSelection = new System.Windows.Forms.GroupBox();
			this.chkInclRejectedMeas = new System.Windows.Forms.CheckBox();
			this.btnMeasureFind = new System.Windows.Forms.Button();
			this.btnMeasSelEdit = new System.Windows.Forms.Button();
			this.gridMeasSel = new Grid();
			this.grpMeasSelFile = new System.Windows.Forms.GroupBox();
			this.cboMeasSelFile = new System.Windows.Forms.ComboBox();
			this.btnMeasSelFile = new System.Windows.Forms.Button();
			this.btnMeasuresReload = new System.Windows.Forms.Button();
			this.tabOutput = new System.Windows.Forms.TabPage();
			this.grpPlots = new System.Windows.Forms.GroupBox();
			this.chkTopo = new System.Windows.Forms.CheckBox();
			this.chkTemperature = new System.Windows.Forms.CheckBox();
			this.lblLineStyle = new System.Windows.Forms.Label();
			this.lblColor = new System.Windows.Forms.Label();
			this.cboLevelingUncorrLineStyle = new System.Windows.Forms.ComboBox();
			this.cboLevelingCorrLineStyle = new System.Windows.Forms.ComboBox();
			this.cboTopoLineStyle = new System.Windows.Forms.ComboBox();
			this.cboTempLineStyle = new System.Windows.Forms.ComboBox();
			this.cboInstrLineStyle = new System.Windows.Forms.ComboBox();
			this.cboLevelingUncorrColor = new System.Windows.Forms.ComboBox();
			this.cboLevelingCorrColor = new System.Windows.Forms.ComboBox();
			this.lblLevelingUncorrected = new System.Windows.Forms.Label();
			this.lblLevelingCorrected = new System.Windows.Forms.Label();
			this.chkPlotLevelingCorr = new System.Windows.Forms.CheckBox();
			this.cboTopoColor = new System.Windows.Forms.ComboBox();
			this.lblTopo = new System.Windows.Forms.Label();
			this.cboTempColor = new System.Windows.Forms.ComboBox();
			this.chkPlotInstrCorr = new System.Windows.Forms.CheckBox();
			this.cboInstrColor = new System.Windows.Forms.ComboBox();
			this.lblTemperature = new System.Windows.Forms.Label();
			this.lblInstr = new System.Windows.Forms.Label();
			this.grpReports = new System.Windows.Forms.GroupBox();
			this.chkOutLog = new System.Windows.Forms.CheckBox();
			this.chkOutOldPro = new System.Windows.Forms.CheckBox();
			this.cboLayoutPrint = new System.Windows.Forms.ComboBox();
			this.chkOutOldFas = new System.Windows.Forms.CheckBox();
			this.cboLanguage = new System.Windows.Forms.ComboBox();
			this.lblLayoutPrint = new System.Windows.Forms.Label();
			this.lblLanguage = new System.Windows.Forms.Label();
			this.ctxtMnuGridAdjSettings = new dortavel.geodesy.geosuite.transformer.CtxtMnuPointsGridAdapter();
			this.ctxtMnuPointsGridFixedPts = new dortavel.geodesy.geosuite.transformer.CtxtMnuPointsGridAdapter();
			this.ctxtMnuGridInterpolSettings = new dortavel.geodesy.geosuite.transformer.CtxtMnuPointsGridAdapter();
			this.ctxtMnuGridCorrLevelPoleSettings = new dortavel.geodesy.geosuite.transformer.CtxtMnuPointsGridAdapter();
			this.ctxtMnuGridCorrInstr = new dortavel.geodesy.geosuite.transformer.CtxtMnuGridAdapter();
			this.ctxtMnuGridCalibrLevelPoles = new dortavel.geodesy.geosuite.transformer.CtxtMnuGridAdapter();
			this.ctxtMnuPointsGridMeasSel = new dortavel.geodesy.geosuite.transformer.CtxtMnuPointsGridAdapter();
			this.panBottom.SuspendLayout();
			this.tabParameters.SuspendLayout();
			this.tabAdjust.SuspendLayout();
			this.grpCorrFile.SuspendLayout();
			this.grpInterpolFile.SuspendLayout();
			this.grpAdjType.SuspendLayout();
			this.tabPoints.SuspendLayout();
			this.grpPoints.SuspendLayout();
			this.grpTopologyFile.SuspendLayout();
			this.tabStochastic.SuspendLayout();
			this.grpSinkingRates.SuspendLayout();
			this.grpStdDevLeveling.SuspendLayout();
			this.tabConfig.SuspendLayout();
			this.tabParamConfig.SuspendLayout();
			this.tabApp.SuspendLayout();
			this.tabParamApp.SuspendLayout();
			this.tabGeneral.SuspendLayout();
			this.grpApplication.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numRoundingAlt)).BeginInit();
			this.tabAdjOutput.SuspendLayout();
			this.grpAdjSettings.SuspendLayout();
			this.tabAdjInterpol.SuspendLayout();
			this.grpInterpolSettings.SuspendLayout();
			this.tabAdjLevelPole.SuspendLayout();
			this.grpCorrLevelPolesSettings.SuspendLayout();
			this.tabCorrLeveling.SuspendLayout();
			this.tabParamCorr.SuspendLayout();
			this.tabCorrInstr.SuspendLayout();
			this.grpCorrInstr.SuspendLayout();
			this.grpInstrFile.SuspendLayout();
			this.tabCalibrLevelPoles.SuspendLayout();
			this.grpCalibrLevelPoles.SuspendLayout();
			this.grpLevelPoleFile.SuspendLayout();
			this.tabMeasSel.SuspendLayout();
			this.grpMeasSelection.SuspendLayout();
			this.grpMeasSelFile.SuspendLayout();
			this.tabOutput.SuspendLayout();
			this.grpPlots.SuspendLayout();
			this.grpReports.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtDataset
			// 
			this.txtDataset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.txtDataset.Location = new System.Drawing.Point(8, 24);
			this.txtDataset.Name = "txtDataset";
			this.txtDataset.Size = new System.Drawing.Size(920, 20);
			this.txtDataset.TabIndex = 0;
			// 
			// lblDataset
			// 
			this.lblDataset.Location = new System.Drawing.Point(8, 8);
			this.lblDataset.Name = "lblDataset";
			this.lblDataset.Size = new System.Drawing.Size(400, 16);
			this.lblDataset.TabIndex = 1000;
			this.lblDataset.Text = "Adjustment parameters name:";
			// 
			// panBottom
			// 
			this.panBottom.Controls.Add(this.btnImport);
			this.panBottom.Controls.Add(this.btnReset);
			this.panBottom.Controls.Add(this.btnCancel);
			this.panBottom.Controls.Add(this.btnOk);
			this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panBottom.Location = new System.Drawing.Point(0, 621);
			this.panBottom.Name = "panBottom";
			this.panBottom.Size = new System.Drawing.Size(938, width1stColumn);
			this.panBottom.TabIndex = 1002;
			// 
			// btnImport
			// 
			this.btnImport.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnImport.Location = new System.Drawing.Point(384, 8);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(80, 23);
			this.btnImport.TabIndex = 29;
			this.btnImport.Text = "Import...";
			this.btnImport.UseVisualStyleBackColor = true;
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// btnReset
			// 
			this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnReset.Location = new System.Drawing.Point(16, 8);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(80, 23);
			this.btnReset.TabIndex = 30;
			this.btnReset.Text = "Reset";
			this.btnReset.UseVisualStyleBackColor = true;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(840, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 28;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(752, 8);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 23);
			this.btnOk.TabIndex = 27;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// cboSurveyType
			// 
			this.cboSurveyType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSurveyType.FormattingEnabled = true;
			this.cboSurveyType.Items.AddRange(new object[] {
            "National survey",
            "Engineering survey"});
			this.cboSurveyType.Location = new System.Drawing.Point(8, 72);
			this.cboSurveyType.Name = "cboSurveyType";
			this.cboSurveyType.Size = new System.Drawing.Size(384, 21);
			this.cboSurveyType.TabIndex = 1;
			this.cboSurveyType.SelectedIndexChanged += new System.EventHandler(this.cboSurveyType_SelectedIndexChanged);
			// 
			// lblSurveyType
			// 
			this.lblSurveyType.Location = new System.Drawing.Point(8, 56);
			this.lblSurveyType.Name = "lblSurveyType";
			this.lblSurveyType.Size = new System.Drawing.Size(400, 16);
			this.lblSurveyType.TabIndex = 1001;
			this.lblSurveyType.Text = "Application / survey type";
			// 
			// tabParameters
			// 
			this.tabParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabParameters.Controls.Add(this.tabAdjust);
			this.tabParameters.Controls.Add(this.tabPoints);
			this.tabParameters.Controls.Add(this.tabStochastic);
			this.tabParameters.Controls.Add(this.tabConfig);
			this.tabParameters.Location = new System.Drawing.Point(8, 104);
			this.tabParameters.Name = "tabParameters";
			this.tabParameters.SelectedIndex = 0;
			this.tabParameters.Size = new System.Drawing.Size(920, 512);
			this.tabParameters.TabIndex = 60;
			this.tabParameters.SelectedIndexChanged += new System.EventHandler(this.tabParameters_SelectedIndexChanged);
			// 
			// tabAdjust
			// 
			this.tabAdjust.Controls.Add(this.grpCorrFile);
			this.tabAdjust.Controls.Add(this.grpInterpolFile);
			this.tabAdjust.Controls.Add(this.grpAdjType);
			this.tabAdjust.Location = new System.Drawing.Point(4, 22);
			this.tabAdjust.Name = "tabAdjust";
			this.tabAdjust.Padding = new System.Windows.Forms.Padding(3);
			this.tabAdjust.Size = new System.Drawing.Size(912, 486);
			this.tabAdjust.TabIndex = 0;
			this.tabAdjust.Text = "Adjustment type";
			this.tabAdjust.UseVisualStyleBackColor = true;
			// 
			// grpCorrFile
			// 
			this.grpCorrFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.grpCorrFile.Controls.Add(this.btnCalibrFileLevelPoles_);
			this.grpCorrFile.Controls.Add(this.cboCalibrFileLevelPoles_);
			this.grpCorrFile.Controls.Add(this.lblMeasSelFile);
			this.grpCorrFile.Controls.Add(this.btnCorrFileInstr_);
			this.grpCorrFile.Controls.Add(this.cboCorrFileInstr_);
			this.grpCorrFile.Controls.Add(this.lblCorrFileInstr);
			this.grpCorrFile.Controls.Add(this.btnMeasSelFile_);
			this.grpCorrFile.Controls.Add(this.cboMeasSelFile_);
			this.grpCorrFile.Controls.Add(this.lblCalibrFileLevelPole);
			this.grpCorrFile.Location = new System.Drawing.Point(16, 320);
			this.grpCorrFile.Name = "grpCorrFile";
			this.grpCorrFile.Size = new System.Drawing.Size(880, 128);
			this.grpCorrFile.TabIndex = 1400;
			this.grpCorrFile.TabStop = false;
			this.grpCorrFile.Text = "Corrections";
			this.grpCorrFile.Visible = false;
			// 
			// btnCalibrFileLevelPoles_
			// 
			this.btnCalibrFileLevelPoles_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCalibrFileLevelPoles_.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.folder_open;
			this.btnCalibrFileLevelPoles_.Location = new System.Drawing.Point(832, 88);
			this.btnCalibrFileLevelPoles_.Name = "btnCalibrFileLevelPoles_";
			this.btnCalibrFileLevelPoles_.Size = new System.Drawing.Size(32, 24);
			this.btnCalibrFileLevelPoles_.TabIndex = 26;
			this.btnCalibrFileLevelPoles_.UseVisualStyleBackColor = true;
			// 
			// cboCalibrFileLevelPoles_
			// 
			this.cboCalibrFileLevelPoles_.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.cboCalibrFileLevelPoles_.FormattingEnabled = true;
			this.cboCalibrFileLevelPoles_.Location = new System.Drawing.Point(216, 88);
			this.cboCalibrFileLevelPoles_.Name = "cboCalibrFileLevelPoles_";
			this.cboCalibrFileLevelPoles_.Size = new System.Drawing.Size(608, 21);
			this.cboCalibrFileLevelPoles_.TabIndex = 25;
			// 
			// lblMeasSelFile
			// 
			this.lblMeasSelFile.Location = new System.Drawing.Point(16, 24);
			this.lblMeasSelFile.Name = "lblMeasSelFile";
			this.lblMeasSelFile.Size = new System.Drawing.Size(192, 16);
			this.lblMeasSelFile.TabIndex = 1401;
			this.lblMeasSelFile.Text = "File of individual selection:";
			// 
			// btnCorrFileInstr_
			// 
			this.btnCorrFileInstr_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCorrFileInstr_.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.folder_open;
			this.btnCorrFileInstr_.Location = new System.Drawing.Point(832, 56);
			this.btnCorrFileInstr_.Name = "btnCorrFileInstr_";
			this.btnCorrFileInstr_.Size = new System.Drawing.Size(32, 24);
			this.btnCorrFileInstr_.TabIndex = 24;
			this.btnCorrFileInstr_.UseVisualStyleBackColor = true;
			// 
			// cboCorrFileInstr_
			// 
			this.cboCorrFileInstr_.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.cboCorrFileInstr_.FormattingEnabled = true;
			this.cboCorrFileInstr_.Location = new System.Drawing.Point(216, 56);
			this.cboCorrFileInstr_.Name = "cboCorrFileInstr_";
			this.cboCorrFileInstr_.Size = new System.Drawing.Size(608, 21);
			this.cboCorrFileInstr_.TabIndex = 23;
			// 
			// lblCorrFileInstr
			// 
			this.lblCorrFileInstr.Location = new System.Drawing.Point(16, 56);
			this.lblCorrFileInstr.Name = "lblCorrFileInstr";
			this.lblCorrFileInstr.Size = new System.Drawing.Size(192, 16);
			this.lblCorrFileInstr.TabIndex = 1402;
			this.lblCorrFileInstr.Text = "Calibration file leveling instruments:";
			// 
			// btnMeasSelFile_
			// 
			this.btnMeasSelFile_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMeasSelFile_.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.folder_open;
			this.btnMeasSelFile_.Location = new System.Drawing.Point(832, 24);
			this.btnMeasSelFile_.Name = "btnMeasSelFile_";
			this.btnMeasSelFile_.Size = new System.Drawing.Size(32, 24);
			this.btnMeasSelFile_.TabIndex = 22;
			this.btnMeasSelFile_.UseVisualStyleBackColor = true;
			// 
			// cboMeasSelFile_
			// 
			this.cboMeasSelFile_.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.cboMeasSelFile_.FormattingEnabled = true;
			this.cboMeasSelFile_.Location = new System.Drawing.Point(216, 24);
			this.cboMeasSelFile_.Name = "cboMeasSelFile_";
			this.cboMeasSelFile_.Size = new System.Drawing.Size(608, 21);
			this.cboMeasSelFile_.TabIndex = 21;
			// 
			// lblCalibrFileLevelPole
			// 
			this.lblCalibrFileLevelPole.Location = new System.Drawing.Point(16, 88);
			this.lblCalibrFileLevelPole.Name = "lblCalibrFileLevelPole";
			this.lblCalibrFileLevelPole.Size = new System.Drawing.Size(192, 16);
			this.lblCalibrFileLevelPole.TabIndex = 1403;
			this.lblCalibrFileLevelPole.Text = "Calibration file level poles:";
			// 
			// grpInterpolFile
			// 
			this.grpInterpolFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.grpInterpolFile.Controls.Add(this.btnInterpolFile);
			this.grpInterpolFile.Controls.Add(this.cboInterpolFile);
			this.grpInterpolFile.Controls.Add(this.lblInterpolFile);
			this.grpInterpolFile.Location = new System.Drawing.Point(16, 248);
			this.grpInterpolFile.Name = "grpInterpolFile";
			this.grpInterpolFile.Size = new System.Drawing.Size(880, 64);
			this.grpInterpolFile.TabIndex = 1300;
			this.grpInterpolFile.TabStop = false;
			this.grpInterpolFile.Text = "Interpolation";
			// 
			// btnInterpolFile
			// 
			this.btnInterpolFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnInterpolFile.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.folder_open;
			this.btnInterpolFile.Location = new System.Drawing.Point(832, 24);
			this.btnInterpolFile.Name = "btnInterpolFile";
			this.btnInterpolFile.Size = new System.Drawing.Size(32, 24);
			this.btnInterpolFile.TabIndex = 20;
			this.btnInterpolFile.UseVisualStyleBackColor = true;
			this.btnInterpolFile.Click += new System.EventHandler(this.btnInterpolFile_Click);
			// 
			// cboInterpolFile
			// 
			this.cboInterpolFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.cboInterpolFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboInterpolFile.FormattingEnabled = true;
			this.cboInterpolFile.Location = new System.Drawing.Point(216, 24);
			this.cboInterpolFile.Name = "cboInterpolFile";
			this.cboInterpolFile.Size = new System.Drawing.Size(608, 21);
			this.cboInterpolFile.TabIndex = 19;
			this.cboInterpolFile.SelectedIndexChanged += new System.EventHandler(this.cboInterpolFile_SelectedIndexChanged);
			// 
			// lblInterpolFile
			// 
			this.lblInterpolFile.Location = new System.Drawing.Point(16, 24);
			this.lblInterpolFile.Name = "lblInterpolFile";
			this.lblInterpolFile.Size = new System.Drawing.Size(192, 16);
			this.lblInterpolFile.TabIndex = 1301;
			this.lblInterpolFile.Text = "Data file (Input / Output):";
			// 
			// grpAdjType
			// 
			this.grpAdjType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.grpAdjType.Controls.Add(this.chkAutoCompleteCorrInstr);
			this.grpAdjType.Controls.Add(this.lblFreeNoteLevelPole);
			this.grpAdjType.Controls.Add(this.lblFreeNoteCorrInstr);
			this.grpAdjType.Controls.Add(this.lblFreeNoteMeasSel);
			this.grpAdjType.Controls.Add(this.chkAdjTypeSelCalibrFile);
			this.grpAdjType.Controls.Add(this.cboAdjTypeCorrLevelPole);
			this.grpAdjType.Controls.Add(this.cboAdjTypeCorrInstr);
			this.grpAdjType.Controls.Add(this.lblAdjTypeSel);
			this.grpAdjType.Controls.Add(this.lblAdjTypeSink);
			this.grpAdjType.Controls.Add(this.cboAdjTypeSel);
			this.grpAdjType.Controls.Add(this.cboAdjTypeSink);
			this.grpAdjType.Controls.Add(this.lblAdjTypeCorrInstr);
			this.grpAdjType.Controls.Add(this.lblAdjTypeCorrLevelPole);
			this.grpAdjType.Controls.Add(this.cboAdjTypeInt);
			this.grpAdjType.Controls.Add(this.lblAdjTypeInt);
			this.grpAdjType.Controls.Add(this.cboAdjTypeOut);
			this.grpAdjType.Controls.Add(this.lblAdjTypeOut);
			this.grpAdjType.Location = new System.Drawing.Point(16, 16);
			this.grpAdjType.Name = "grpAdjType";
			this.grpAdjType.Size = new System.Drawing.Size(880, 224);
			this.grpAdjType.TabIndex = 1200;
			this.grpAdjType.TabStop = false;
			this.grpAdjType.Text = "Adjustment definition";
			// 
			// chkAutoCompleteCorrInstr
			// 
			this.chkAutoCompleteCorrInstr.AutoSize = true;
			this.chkAutoCompleteCorrInstr.Location = new System.Drawing.Point(416, 24);
			this.chkAutoCompleteCorrInstr.Name = "chkAutoCompleteCorrInstr";
			this.chkAutoCompleteCorrInstr.Size = new System.Drawing.Size(261, 17);
			this.chkAutoCompleteCorrInstr.TabIndex = 12;
			this.chkAutoCompleteCorrInstr.Text = "Automatically insert in instrument\'s correction table";
			this.chkAutoCompleteCorrInstr.UseVisualStyleBackColor = true;
			this.chkAutoCompleteCorrInstr.Visible = false;
			this.chkAutoCompleteCorrInstr.CheckedChanged += new System.EventHandler(this.chkAutoCompleteCorrInstr_CheckedChanged);
			// 
			// lblFreeNoteLevelPole
			// 
			this.lblFreeNoteLevelPole.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.lblFreeNoteLevelPole.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblFreeNoteLevelPole.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblFreeNoteLevelPole.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblFreeNoteLevelPole.Location = new System.Drawing.Point(600, 176);
			this.lblFreeNoteLevelPole.Name = "lblFreeNoteLevelPole";
			this.lblFreeNoteLevelPole.Size = new System.Drawing.Size(264, 32);
			this.lblFreeNoteLevelPole.TabIndex = 1210;
			this.lblFreeNoteLevelPole.Text = "Note: the file must be defined under the tab Configuration -> Corrections -> Leve" +
				"l poles";
			this.lblFreeNoteLevelPole.Visible = false;
			this.lblFreeNoteLevelPole.Click += new System.EventHandler(this.lblFreeNoteLevelPole_Click);
			// 
			// lblFreeNoteCorrInstr
			// 
			this.lblFreeNoteCorrInstr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.lblFreeNoteCorrInstr.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblFreeNoteCorrInstr.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblFreeNoteCorrInstr.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblFreeNoteCorrInstr.Location = new System.Drawing.Point(600, 144);
			this.lblFreeNoteCorrInstr.Name = "lblFreeNoteCorrInstr";
			this.lblFreeNoteCorrInstr.Size = new System.Drawing.Size(264, 32);
			this.lblFreeNoteCorrInstr.TabIndex = 1209;
			this.lblFreeNoteCorrInstr.Text = "Note: the file must be defined under the tab Configuration -> Corrections -> Inst" +
				"ruments";
			this.lblFreeNoteCorrInstr.Visible = false;
			this.lblFreeNoteCorrInstr.Click += new System.EventHandler(this.lblFreeNoteCorrInstr_Click);
			// 
			// lblFreeNoteMeasSel
			// 
			this.lblFreeNoteMeasSel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.lblFreeNoteMeasSel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblFreeNoteMeasSel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblFreeNoteMeasSel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblFreeNoteMeasSel.Location = new System.Drawing.Point(600, 112);
			this.lblFreeNoteMeasSel.Name = "lblFreeNoteMeasSel";
			this.lblFreeNoteMeasSel.Size = new System.Drawing.Size(264, 32);
			this.lblFreeNoteMeasSel.TabIndex = 1208;
			this.lblFreeNoteMeasSel.Text = "Note: the file must be defined under the tab Configuration -> Corrections -> Meas" +
				"ure selection";
			this.lblFreeNoteMeasSel.Visible = false;
			this.lblFreeNoteMeasSel.Click += new System.EventHandler(this.lblFreeNoteMeasSel_Click);
			// 
			// chkAdjTypeSelCalibrFile
			// 
			this.chkAdjTypeSelCalibrFile.AutoSize = true;
			this.chkAdjTypeSelCalibrFile.Enabled = false;
			this.chkAdjTypeSelCalibrFile.Location = new System.Drawing.Point(416, 184);
			this.chkAdjTypeSelCalibrFile.Name = "chkAdjTypeSelCalibrFile";
			this.chkAdjTypeSelCalibrFile.Size = new System.Drawing.Size(132, 17);
			this.chkAdjTypeSelCalibrFile.TabIndex = 18;
			this.chkAdjTypeSelCalibrFile.Text = "Use individual data file";
			this.chkAdjTypeSelCalibrFile.UseVisualStyleBackColor = true;
			this.chkAdjTypeSelCalibrFile.CheckedChanged += new System.EventHandler(this.chkAdjTypeSelCalibrFile_CheckedChanged);
			this.chkAdjTypeSelCalibrFile.Click += new System.EventHandler(this.chkAdjTypeSelCalibrFile_Click);
			// 
			// cboAdjTypeCorrLevelPole
			// 
			this.cboAdjTypeCorrLevelPole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAdjTypeCorrLevelPole.DropDownWidth = 184;
			this.cboAdjTypeCorrLevelPole.FormattingEnabled = true;
			this.cboAdjTypeCorrLevelPole.Items.AddRange(new object[] {
            "0: None",
            "1: Transfer to PC",
            "2: Offset",
            "3: Offset and scale",
            "4: Offset, scale and dilatation",
            "5: Offset, scale, dilatation and line"});
			this.cboAdjTypeCorrLevelPole.Location = new System.Drawing.Point(216, 184);
			this.cboAdjTypeCorrLevelPole.Name = "cboAdjTypeCorrLevelPole";
			this.cboAdjTypeCorrLevelPole.Size = new System.Drawing.Size(184, 21);
			this.cboAdjTypeCorrLevelPole.TabIndex = 17;
			this.cboAdjTypeCorrLevelPole.SelectedIndexChanged += new System.EventHandler(this.cboAdjTypeCorrLevelPole_SelectedIndexChanged);
			// 
			// cboAdjTypeCorrInstr
			// 
			this.cboAdjTypeCorrInstr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAdjTypeCorrInstr.DropDownWidth = 184;
			this.cboAdjTypeCorrInstr.FormattingEnabled = true;
			this.cboAdjTypeCorrInstr.Items.AddRange(new object[] {
            "0: None",
            "1: General",
            "2: File"});
			this.cboAdjTypeCorrInstr.Location = new System.Drawing.Point(216, 152);
			this.cboAdjTypeCorrInstr.Name = "cboAdjTypeCorrInstr";
			this.cboAdjTypeCorrInstr.Size = new System.Drawing.Size(184, 21);
			this.cboAdjTypeCorrInstr.TabIndex = 16;
			this.cboAdjTypeCorrInstr.SelectedIndexChanged += new System.EventHandler(this.cboAdjTypeCorrInstr_SelectedIndexChanged);
			// 
			// lblAdjTypeSel
			// 
			this.lblAdjTypeSel.Location = new System.Drawing.Point(16, maximalWidthCheckBoxCell);
			this.lblAdjTypeSel.Name = "lblAdjTypeSel";
			this.lblAdjTypeSel.Size = new System.Drawing.Size(192, 16);
			this.lblAdjTypeSel.TabIndex = 1205;
			this.lblAdjTypeSel.Text = "Measure selection type:";
			// 
			// lblAdjTypeSink
			// 
			this.lblAdjTypeSink.Location = new System.Drawing.Point(16, 88);
			this.lblAdjTypeSink.Name = "lblAdjTypeSink";
			this.lblAdjTypeSink.Size = new System.Drawing.Size(192, 16);
			this.lblAdjTypeSink.TabIndex = 1204;
			this.lblAdjTypeSink.Text = "Sinking type:";
			// 
			// cboAdjTypeSel
			// 
			this.cboAdjTypeSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAdjTypeSel.DropDownWidth = 184;
			this.cboAdjTypeSel.FormattingEnabled = true;
			this.cboAdjTypeSel.Items.AddRange(new object[] {
            "0: None",
            "1: Interactive",
            "2: File"});
			this.cboAdjTypeSel.Location = new System.Drawing.Point(216, maximalWidthCheckBoxCell);
			this.cboAdjTypeSel.Name = "cboAdjTypeSel";
			this.cboAdjTypeSel.Size = new System.Drawing.Size(184, 21);
			this.cboAdjTypeSel.TabIndex = 15;
			this.cboAdjTypeSel.SelectedIndexChanged += new System.EventHandler(this.cboAdjTypeSel_SelectedIndexChanged);
			// 
			// cboAdjTypeSink
			// 
			this.cboAdjTypeSink.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAdjTypeSink.DropDownWidth = 184;
			this.cboAdjTypeSink.FormattingEnabled = true;
			this.cboAdjTypeSink.Items.AddRange(new object[] {
            "0: None",
            "1: Per positioning on solid ground",
            "2: Per positioning on asphalt",
            "3: All positionings (solid ground and asphalt)",
            "4: All positionings with time based function",
            "5: All positionings with temperature based function",
            "6: All positionings with time and temperature based function"});
			this.cboAdjTypeSink.Location = new System.Drawing.Point(216, 88);
			this.cboAdjTypeSink.Name = "cboAdjTypeSink";
			this.cboAdjTypeSink.Size = new System.Drawing.Size(184, 21);
			this.cboAdjTypeSink.TabIndex = 14;
			// 
			// lblAdjTypeCorrInstr
			// 
			this.lblAdjTypeCorrInstr.Location = new System.Drawing.Point(16, 152);
			this.lblAdjTypeCorrInstr.Name = "lblAdjTypeCorrInstr";
			this.lblAdjTypeCorrInstr.Size = new System.Drawing.Size(192, 16);
			this.lblAdjTypeCorrInstr.TabIndex = 1206;
			this.lblAdjTypeCorrInstr.Text = "Correction type instrument:";
			// 
			// lblAdjTypeCorrLevelPole
			// 
			this.lblAdjTypeCorrLevelPole.Location = new System.Drawing.Point(16, 184);
			this.lblAdjTypeCorrLevelPole.Name = "lblAdjTypeCorrLevelPole";
			this.lblAdjTypeCorrLevelPole.Size = new System.Drawing.Size(192, 16);
			this.lblAdjTypeCorrLevelPole.TabIndex = 1207;
			this.lblAdjTypeCorrLevelPole.Text = "Correction type level pole:";
			// 
			// cboAdjTypeInt
			// 
			this.cboAdjTypeInt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAdjTypeInt.DropDownWidth = 184;
			this.cboAdjTypeInt.FormattingEnabled = true;
			this.cboAdjTypeInt.Items.AddRange(new object[] {
            "0: Provisory (free)",
            "1: Provisory (free) -> export interpolation file",
            "2: Definitely (fixed)",
            "3: Definitely (fixed) -> import interpolation file",
            "4: Definitely (fixed) -> input INT"});
			this.cboAdjTypeInt.Location = new System.Drawing.Point(216, 56);
			this.cboAdjTypeInt.Name = "cboAdjTypeInt";
			this.cboAdjTypeInt.Size = new System.Drawing.Size(184, 21);
			this.cboAdjTypeInt.TabIndex = 13;
			this.cboAdjTypeInt.SelectedIndexChanged += new System.EventHandler(this.cboAdjTypeInt_SelectedIndexChanged);
			// 
			// lblAdjTypeInt
			// 
			this.lblAdjTypeInt.Location = new System.Drawing.Point(16, 56);
			this.lblAdjTypeInt.Name = "lblAdjTypeInt";
			this.lblAdjTypeInt.Size = new System.Drawing.Size(192, 16);
			this.lblAdjTypeInt.TabIndex = 1203;
			this.lblAdjTypeInt.Text = "Interpolation type:";
			// 
			// cboAdjTypeOut
			// 
			this.cboAdjTypeOut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAdjTypeOut.DropDownWidth = 184;
			this.cboAdjTypeOut.FormattingEnabled = true;
			this.cboAdjTypeOut.Items.AddRange(new object[] {
            "0: Leveling tests (adjusting)",
            "1: Measure protocol",
            "2: NationalSurvey default",
            "3: NationalSurvey altitude",
            "4: NationalSurvey DH",
            "5: EngineerSurvey DH",
            "6: EngineerSurvey DHM",
            "7: Leveling plot",
            "8: Leveling preparation",
            "9: NationalSurvey NF"});
			this.cboAdjTypeOut.Location = new System.Drawing.Point(216, 21);
			this.cboAdjTypeOut.Name = "cboAdjTypeOut";
			this.cboAdjTypeOut.Size = new System.Drawing.Size(184, 21);
			this.cboAdjTypeOut.TabIndex = 11;
			this.cboAdjTypeOut.SelectedIndexChanged += new System.EventHandler(this.cboAdjTypeOut_SelectedIndexChanged);
			// 
			// lblAdjTypeOut
			// 
			this.lblAdjTypeOut.Location = new System.Drawing.Point(16, 24);
			this.lblAdjTypeOut.Name = "lblAdjTypeOut";
			this.lblAdjTypeOut.Size = new System.Drawing.Size(192, 16);
			this.lblAdjTypeOut.TabIndex = 1201;
			this.lblAdjTypeOut.Text = "Adjustment type:";
			// 
			// tabPoints
			// 
			this.tabPoints.Controls.Add(this.grpPoints);
			this.tabPoints.Controls.Add(this.grpTopologyFile);
			this.tabPoints.Location = new System.Drawing.Point(4, 22);
			this.tabPoints.Name = "tabPoints";
			this.tabPoints.Size = new System.Drawing.Size(912, 486);
			this.tabPoints.TabIndex = 2;
			this.tabPoints.Text = "Fixed and new points";
			this.tabPoints.UseVisualStyleBackColor = true;
			// 
			// grpPoints
			// 
			this.grpPoints.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpPoints.Controls.Add(this.chkSelectedPts);
			this.grpPoints.Controls.Add(this.gridPoints);
			this.grpPoints.Controls.Add(this.lblPointsCount);
			this.grpPoints.Controls.Add(this.btnPointsEdit);
			this.grpPoints.Controls.Add(this.chkInclTempPts);
			this.grpPoints.Controls.Add(this.btnPointsFind);
			this.grpPoints.Location = new System.Drawing.Point(16, 88);
			this.grpPoints.Name = "grpPoints";
			this.grpPoints.Size = new System.Drawing.Size(880, 384);
			this.grpPoints.TabIndex = 2200;
			this.grpPoints.TabStop = false;
			this.grpPoints.Text = "Fixed and new points";
			// 
			// chkSelectedPts
			// 
			this.chkSelectedPts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkSelectedPts.AutoSize = true;
			this.chkSelectedPts.Location = new System.Drawing.Point(16, 344);
			this.chkSelectedPts.Name = "chkSelectedPts";
			this.chkSelectedPts.Size = new System.Drawing.Size(138, 17);
			this.chkSelectedPts.TabIndex = 106;
			this.chkSelectedPts.Text = "Display fixed points only";
			this.chkSelectedPts.UseVisualStyleBackColor = true;
			this.chkSelectedPts.CheckedChanged += new System.EventHandler(this.chkSelectedPts_CheckedChanged);
			// 
			// gridPoints
			// 
			this.gridPoints.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Bottom)));
			this.gridPoints.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridPoints.EnableEdit = true;
			this.gridPoints.EnableSort = true;
			this.gridPoints.Location = new System.Drawing.Point(16, 32);
			this.gridPoints.Name = "gridPoints";
			this.gridPoints.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridPoints.PreviousScroll = -1;
			this.gridPoints.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridPoints.Size = new System.Drawing.Size(848, 304);
			this.gridPoints.TabIndex = 105;
			this.gridPoints.TabStop = true;
			this.gridPoints.ToolTipText = "";
			// 
			// lblPointsCount
			// 
			this.lblPointsCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblPointsCount.Location = new System.Drawing.Point(514, 12);
			this.lblPointsCount.Name = "lblPointsCount";
			this.lblPointsCount.Size = new System.Drawing.Size(350, 16);
			this.lblPointsCount.TabIndex = 2201;
			this.lblPointsCount.Text = "Points count (selected / total):";
			this.lblPointsCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// btnPointsEdit
			// 
			this.btnPointsEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPointsEdit.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.table_edit;
			this.btnPointsEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnPointsEdit.Location = new System.Drawing.Point(664, 344);
			this.btnPointsEdit.Name = "btnPointsEdit";
			this.btnPointsEdit.Size = new System.Drawing.Size(200, 23);
			this.btnPointsEdit.TabIndex = 109;
			this.btnPointsEdit.Text = "Edit points list...";
			this.btnPointsEdit.UseVisualStyleBackColor = true;
			this.btnPointsEdit.Click += new System.EventHandler(this.OpenCtxtMenuGrid);
			// 
			// chkInclTempPts
			// 
			this.chkInclTempPts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkInclTempPts.AutoSize = true;
			this.chkInclTempPts.Location = new System.Drawing.Point(16, 360);
			this.chkInclTempPts.Name = "chkInclTempPts";
			this.chkInclTempPts.Size = new System.Drawing.Size(126, 17);
			this.chkInclTempPts.TabIndex = 107;
			this.chkInclTempPts.Text = "Incl. temporary points";
			this.chkInclTempPts.UseVisualStyleBackColor = true;
			this.chkInclTempPts.CheckedChanged += new System.EventHandler(this.chkInclTempPts_CheckedChanged);
			// 
			// btnPointsFind
			// 
			this.btnPointsFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPointsFind.Enabled = false;
			this.btnPointsFind.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.doc_search;
			this.btnPointsFind.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnPointsFind.Location = new System.Drawing.Point(520, 344);
			this.btnPointsFind.Name = "btnPointsFind";
			this.btnPointsFind.Size = new System.Drawing.Size(138, 23);
			this.btnPointsFind.TabIndex = 108;
			this.btnPointsFind.Text = "Find point...";
			this.btnPointsFind.UseVisualStyleBackColor = true;
			this.btnPointsFind.Click += new System.EventHandler(this.btnPointsFind_Click);
			// 
			// grpTopologyFile
			// 
			this.grpTopologyFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.grpTopologyFile.Controls.Add(this.cboTopologyFile);
			this.grpTopologyFile.Controls.Add(this.btnPointsReload);
			this.grpTopologyFile.Controls.Add(this.btnTopologyFile);
			this.grpTopologyFile.Location = new System.Drawing.Point(16, 16);
			this.grpTopologyFile.Name = "grpTopologyFile";
			this.grpTopologyFile.Size = new System.Drawing.Size(880, 61);
			this.grpTopologyFile.TabIndex = 2100;
			this.grpTopologyFile.TabStop = false;
			this.grpTopologyFile.Text = "Topology file";
			// 
			// cboTopologyFile
			// 
			this.cboTopologyFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.cboTopologyFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTopologyFile.FormattingEnabled = true;
			this.cboTopologyFile.Location = new System.Drawing.Point(16, 24);
			this.cboTopologyFile.Name = "cboTopologyFile";
			this.cboTopologyFile.Size = new System.Drawing.Size(776, 21);
			this.cboTopologyFile.TabIndex = 101;
			this.cboTopologyFile.SelectedIndexChanged += new System.EventHandler(this.cboTopologyFile_SelectedIndexChanged);
			// 
			// btnPointsReload
			// 
			this.btnPointsReload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPointsReload.Enabled = false;
			this.btnPointsReload.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.arrow_double;
			this.btnPointsReload.Location = new System.Drawing.Point(840, 24);
			this.btnPointsReload.Name = "btnPointsReload";
			this.btnPointsReload.Size = new System.Drawing.Size(32, 24);
			this.btnPointsReload.TabIndex = 103;
			this.btnPointsReload.UseVisualStyleBackColor = true;
			this.btnPointsReload.Click += new System.EventHandler(this.btnPointsReload_Click);
			// 
			// btnTopologyFile
			// 
			this.btnTopologyFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnTopologyFile.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.folder_open;
			this.btnTopologyFile.Location = new System.Drawing.Point(800, 24);
			this.btnTopologyFile.Name = "btnTopologyFile";
			this.btnTopologyFile.Size = new System.Drawing.Size(32, 24);
			this.btnTopologyFile.TabIndex = 102;
			this.btnTopologyFile.UseVisualStyleBackColor = true;
			this.btnTopologyFile.Click += new System.EventHandler(this.btnTopologyFile_Click);
			// 
			// tabStochastic
			// 
			this.tabStochastic.Controls.Add(this.btnStdDevReload);
			this.tabStochastic.Controls.Add(this.grpSinkingRates);
			this.tabStochastic.Controls.Add(this.grpStdDevLeveling);
			this.tabStochastic.Location = new System.Drawing.Point(4, 22);
			this.tabStochastic.Name = "tabStochastic";
			this.tabStochastic.Size = new System.Drawing.Size(912, 486);
			this.tabStochastic.TabIndex = 3;
			this.tabStochastic.Text = "Stochastic model / Sinking";
			this.tabStochastic.UseVisualStyleBackColor = true;
			// 
			// btnStdDevReload
			// 
			this.btnStdDevReload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnStdDevReload.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.arrow_double;
			this.btnStdDevReload.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnStdDevReload.Location = new System.Drawing.Point(736, 192);
			this.btnStdDevReload.Name = "btnStdDevReload";
			this.btnStdDevReload.Size = new System.Drawing.Size(160, 24);
			this.btnStdDevReload.TabIndex = 205;
			this.btnStdDevReload.Text = "Restore defaults";
			this.btnStdDevReload.UseVisualStyleBackColor = true;
			this.btnStdDevReload.Click += new System.EventHandler(this.btnStdDevReload_Click);
			// 
			// grpSinkingRates
			// 
			this.grpSinkingRates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.grpSinkingRates.Controls.Add(this.txtSinkingPerSolidPos);
			this.grpSinkingRates.Controls.Add(this.lblSinkingPerSolidPos);
			this.grpSinkingRates.Controls.Add(this.lblSinkingPerAsphaltPos);
			this.grpSinkingRates.Controls.Add(this.txtSinkingPerAsphaltPos);
			this.grpSinkingRates.Location = new System.Drawing.Point(16, 104);
			this.grpSinkingRates.Name = "grpSinkingRates";
			this.grpSinkingRates.Size = new System.Drawing.Size(880, 80);
			this.grpSinkingRates.TabIndex = 3200;
			this.grpSinkingRates.TabStop = false;
			this.grpSinkingRates.Text = "Sinking rates";
			// 
			// txtSinkingPerSolidPos
			// 
			this.txtSinkingPerSolidPos.Location = new System.Drawing.Point(286, 21);
			this.txtSinkingPerSolidPos.Name = "txtSinkingPerSolidPos";
			this.txtSinkingPerSolidPos.Size = new System.Drawing.Size(104, 20);
			this.txtSinkingPerSolidPos.TabIndex = 203;
			this.txtSinkingPerSolidPos.Text = "-9";
			this.txtSinkingPerSolidPos.TextChanged += new System.EventHandler(this.txtSinkingPerSolidPos_TextChanged);
			this.txtSinkingPerSolidPos.Leave += new System.EventHandler(this.txtSinkingPerSolidPos_Leave);
			// 
			// lblSinkingPerSolidPos
			// 
			this.lblSinkingPerSolidPos.Location = new System.Drawing.Point(16, 24);
			this.lblSinkingPerSolidPos.Name = "lblSinkingPerSolidPos";
			this.lblSinkingPerSolidPos.Size = new System.Drawing.Size(260, 16);
			this.lblSinkingPerSolidPos.TabIndex = 3201;
			this.lblSinkingPerSolidPos.Text = "Positioning on solid ground [µm]:";
			// 
			// lblSinkingPerAsphaltPos
			// 
			this.lblSinkingPerAsphaltPos.Location = new System.Drawing.Point(16, 48);
			this.lblSinkingPerAsphaltPos.Name = "lblSinkingPerAsphaltPos";
			this.lblSinkingPerAsphaltPos.Size = new System.Drawing.Size(260, 16);
			this.lblSinkingPerAsphaltPos.TabIndex = 3202;
			this.lblSinkingPerAsphaltPos.Text = "Positioning on instabile ground [µm]:";
			// 
			// txtSinkingPerAsphaltPos
			// 
			this.txtSinkingPerAsphaltPos.Location = new System.Drawing.Point(286, 45);
			this.txtSinkingPerAsphaltPos.Name = "txtSinkingPerAsphaltPos";
			this.txtSinkingPerAsphaltPos.Size = new System.Drawing.Size(104, 20);
			this.txtSinkingPerAsphaltPos.TabIndex = 204;
			this.txtSinkingPerAsphaltPos.Text = "-12";
			this.txtSinkingPerAsphaltPos.TextChanged += new System.EventHandler(this.txtSinkingPerAsphaltPos_TextChanged);
			this.txtSinkingPerAsphaltPos.Leave += new System.EventHandler(this.txtSinkingPerAsphaltPos_Leave);
			// 
			// grpStdDevLeveling
			// 
			this.grpStdDevLeveling.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.grpStdDevLeveling.Controls.Add(this.txtStdDevLeveling);
			this.grpStdDevLeveling.Controls.Add(this.lblStdDevLeveling);
			this.grpStdDevLeveling.Controls.Add(this.lblStdDevLtop);
			this.grpStdDevLeveling.Controls.Add(this.txtStdDevLtop);
			this.grpStdDevLeveling.Location = new System.Drawing.Point(16, 16);
			this.grpStdDevLeveling.Name = "grpStdDevLeveling";
			this.grpStdDevLeveling.Size = new System.Drawing.Size(880, 80);
			this.grpStdDevLeveling.TabIndex = 3100;
			this.grpStdDevLeveling.TabStop = false;
			this.grpStdDevLeveling.Text = "General standard deviations";
			// 
			// txtStdDevLeveling
			// 
			this.txtStdDevLeveling.Location = new System.Drawing.Point(286, 21);
			this.txtStdDevLeveling.Name = "txtStdDevLeveling";
			this.txtStdDevLeveling.Size = new System.Drawing.Size(104, 20);
			this.txtStdDevLeveling.TabIndex = 201;
			this.txtStdDevLeveling.Text = "0.0045";
			this.txtStdDevLeveling.TextChanged += new System.EventHandler(this.txtStdDevLeveling_TextChanged);
			this.txtStdDevLeveling.Leave += new System.EventHandler(this.txtStdDevLeveling_Leave);
			// 
			// lblStdDevLeveling
			// 
			this.lblStdDevLeveling.Location = new System.Drawing.Point(16, 24);
			this.lblStdDevLeveling.Name = "lblStdDevLeveling";
			this.lblStdDevLeveling.Size = new System.Drawing.Size(260, 16);
			this.lblStdDevLeveling.TabIndex = 3101;
			this.lblStdDevLeveling.Text = "A priori leveling [cm]:";
			// 
			// lblStdDevLtop
			// 
			this.lblStdDevLtop.Location = new System.Drawing.Point(16, 48);
			this.lblStdDevLtop.Name = "lblStdDevLtop";
			this.lblStdDevLtop.Size = new System.Drawing.Size(260, 16);
			this.lblStdDevLtop.TabIndex = 3102;
			this.lblStdDevLtop.Text = "LTOP (element DH), deviation per positioning [mm]:";
			// 
			// txtStdDevLtop
			// 
			this.txtStdDevLtop.Location = new System.Drawing.Point(286, 45);
			this.txtStdDevLtop.Name = "txtStdDevLtop";
			this.txtStdDevLtop.Size = new System.Drawing.Size(104, 20);
			this.txtStdDevLtop.TabIndex = 202;
			this.txtStdDevLtop.Text = "0.1";
			this.txtStdDevLtop.TextChanged += new System.EventHandler(this.txtStdDevLtop_TextChanged);
			this.txtStdDevLtop.Leave += new System.EventHandler(this.txtStdDevLtop_Leave);
			// 
			// tabConfig
			// 
			this.tabConfig.Controls.Add(this.tabParamConfig);
			this.tabConfig.Location = new System.Drawing.Point(4, 22);
			this.tabConfig.Name = "tabConfig";
			this.tabConfig.Padding = new System.Windows.Forms.Padding(3);
			this.tabConfig.Size = new System.Drawing.Size(912, 486);
			this.tabConfig.TabIndex = 1;
			this.tabConfig.Text = "Configuration";
			this.tabConfig.UseVisualStyleBackColor = true;
			// 
			// tabParamConfig
			// 
			this.tabParamConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabParamConfig.Controls.Add(this.tabApp);
			this.tabParamConfig.Controls.Add(this.tabCorrLeveling);
			this.tabParamConfig.Controls.Add(this.tabOutput);
			this.tabParamConfig.Location = new System.Drawing.Point(16, 16);
			this.tabParamConfig.Name = "tabParamConfig";
			this.tabParamConfig.SelectedIndex = 0;
			this.tabParamConfig.Size = new System.Drawing.Size(888, 456);
			this.tabParamConfig.TabIndex = minimalWidthCheckBoxCell;
			this.tabParamConfig.SelectedIndexChanged += new System.EventHandler(this.tabParamConfig_SelectedIndexChanged);
			// 
			// tabApp
			// 
			this.tabApp.Controls.Add(this.tabParamApp);
			this.tabApp.Location = new System.Drawing.Point(4, 22);
			this.tabApp.Name = "tabApp";
			this.tabApp.Padding = new System.Windows.Forms.Padding(3);
			this.tabApp.Size = new System.Drawing.Size(880, 430);
			this.tabApp.TabIndex = 0;
			this.tabApp.Text = "Application";
			this.tabApp.UseVisualStyleBackColor = true;
			// 
			// tabParamApp
			// 
			this.tabParamApp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabParamApp.Controls.Add(this.tabGeneral);
			this.tabParamApp.Controls.Add(this.tabAdjOutput);
			this.tabParamApp.Controls.Add(this.tabAdjInterpol);
			this.tabParamApp.Controls.Add(this.tabAdjLevelPole);
			this.tabParamApp.Location = new System.Drawing.Point(12, 11);
			this.tabParamApp.Name = "tabParamApp";
			this.tabParamApp.SelectedIndex = 0;
			this.tabParamApp.Size = new System.Drawing.Size(856, 408);
			this.tabParamApp.TabIndex = 80;
			this.tabParamApp.SelectedIndexChanged += new System.EventHandler(this.tabParamApp_SelectedIndexChanged);
			// 
			// tabGeneral
			// 
			this.tabGeneral.Controls.Add(this.grpApplication);
			this.tabGeneral.Location = new System.Drawing.Point(4, 22);
			this.tabGeneral.Name = "tabGeneral";
			this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
			this.tabGeneral.Size = new System.Drawing.Size(848, 382);
			this.tabGeneral.TabIndex = 1;
			this.tabGeneral.Text = "General";
			this.tabGeneral.UseVisualStyleBackColor = true;
			// 
			// grpApplication
			// 
			this.grpApplication.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.grpApplication.Controls.Add(this.numRoundingAlt);
			this.grpApplication.Controls.Add(this.lblLimitPoint);
			this.grpApplication.Controls.Add(this.txtLimitPoint);
			this.grpApplication.Controls.Add(this.lblRoundingAlt);
			this.grpApplication.Location = new System.Drawing.Point(16, 16);
			this.grpApplication.Name = "grpApplication";
			this.grpApplication.Size = new System.Drawing.Size(816, 88);
			this.grpApplication.TabIndex = 4100;
			this.grpApplication.TabStop = false;
			this.grpApplication.Text = "General application settings";
			// 
			// numRoundingAlt
			// 
			this.numRoundingAlt.Enabled = false;
			this.numRoundingAlt.Location = new System.Drawing.Point(256, 48);
			this.numRoundingAlt.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.numRoundingAlt.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.numRoundingAlt.Name = "numRoundingAlt";
			this.numRoundingAlt.Size = new System.Drawing.Size(104, 20);
			this.numRoundingAlt.TabIndex = 302;
			this.numRoundingAlt.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			// 
			// lblLimitPoint
			// 
			this.lblLimitPoint.Location = new System.Drawing.Point(16, 24);
			this.lblLimitPoint.Name = "lblLimitPoint";
			this.lblLimitPoint.Size = new System.Drawing.Size(192, 16);
			this.lblLimitPoint.TabIndex = 4101;
			this.lblLimitPoint.Text = "Limit for point identification [km]:";
			// 
			// txtLimitPoint
			// 
			this.txtLimitPoint.Location = new System.Drawing.Point(256, 21);
			this.txtLimitPoint.Name = "txtLimitPoint";
			this.txtLimitPoint.Size = new System.Drawing.Size(104, 20);
			this.txtLimitPoint.TabIndex = 301;
			this.txtLimitPoint.Text = "10.0";
			this.txtLimitPoint.TextChanged += new System.EventHandler(this.txtLimitPoint_TextChanged);
			this.txtLimitPoint.Leave += new System.EventHandler(this.txtLimitPoint_Leave);
			// 
			// lblRoundingAlt
			// 
			this.lblRoundingAlt.Enabled = false;
			this.lblRoundingAlt.Location = new System.Drawing.Point(16, 48);
			this.lblRoundingAlt.Name = "lblRoundingAlt";
			this.lblRoundingAlt.Size = new System.Drawing.Size(232, 16);
			this.lblRoundingAlt.TabIndex = 4102;
			this.lblRoundingAlt.Text = "Rounding altitude:";
			// 
			// tabAdjOutput
			// 
			this.tabAdjOutput.Controls.Add(this.grpAdjSettings);
			this.tabAdjOutput.Location = new System.Drawing.Point(4, 22);
			this.tabAdjOutput.Name = "tabAdjOutput";
			this.tabAdjOutput.Padding = new System.Windows.Forms.Padding(3);
			this.tabAdjOutput.Size = new System.Drawing.Size(848, 382);
			this.tabAdjOutput.TabIndex = 0;
			this.tabAdjOutput.Text = "Adjustment\'s definition";
			this.tabAdjOutput.UseVisualStyleBackColor = true;
			// 
			// grpAdjSettings
			// 
			this.grpAdjSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpAdjSettings.Controls.Add(this.btnAdjOptEdit);
			this.grpAdjSettings.Controls.Add(this.gridAdjSettings);
			this.grpAdjSettings.Location = new System.Drawing.Point(16, 16);
			this.grpAdjSettings.Name = "grpAdjSettings";
			this.grpAdjSettings.Size = new System.Drawing.Size(816, 352);
			this.grpAdjSettings.TabIndex = 4200;
			this.grpAdjSettings.TabStop = false;
			this.grpAdjSettings.Text = "Adjustment settings / ouput";
			// 
			// btnAdjOptEdit
			// 
			this.btnAdjOptEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAdjOptEdit.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.table_edit;
			this.btnAdjOptEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAdjOptEdit.Location = new System.Drawing.Point(600, 312);
			this.btnAdjOptEdit.Name = "btnAdjOptEdit";
			this.btnAdjOptEdit.Size = new System.Drawing.Size(200, 23);
			this.btnAdjOptEdit.TabIndex = 304;
			this.btnAdjOptEdit.Text = "Edit option list...";
			this.btnAdjOptEdit.UseVisualStyleBackColor = true;
			this.btnAdjOptEdit.Click += new System.EventHandler(this.OpenCtxtMenuGrid);
			// 
			// gridAdjSettings
			// 
			this.gridAdjSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Bottom)));
			this.gridAdjSettings.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridAdjSettings.EnableEdit = true;
			this.gridAdjSettings.EnableSort = true;
			this.gridAdjSettings.Location = new System.Drawing.Point(16, 24);
			this.gridAdjSettings.Name = "gridAdjSettings";
			this.gridAdjSettings.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridAdjSettings.PreviousScroll = -1;
			this.gridAdjSettings.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridAdjSettings.Size = new System.Drawing.Size(784, 280);
			this.gridAdjSettings.TabIndex = 303;
			this.gridAdjSettings.TabStop = true;
			this.gridAdjSettings.ToolTipText = "";
			// 
			// tabAdjInterpol
			// 
			this.tabAdjInterpol.Controls.Add(this.grpInterpolSettings);
			this.tabAdjInterpol.Location = new System.Drawing.Point(4, 22);
			this.tabAdjInterpol.Name = "tabAdjInterpol";
			this.tabAdjInterpol.Size = new System.Drawing.Size(848, 382);
			this.tabAdjInterpol.TabIndex = 2;
			this.tabAdjInterpol.Text = "Interpolation";
			this.tabAdjInterpol.UseVisualStyleBackColor = true;
			// 
			// grpInterpolSettings
			// 
			this.grpInterpolSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpInterpolSettings.Controls.Add(this.btnInterpolOptEdit);
			this.grpInterpolSettings.Controls.Add(this.gridInterpolSettings);
			this.grpInterpolSettings.Location = new System.Drawing.Point(16, 16);
			this.grpInterpolSettings.Name = "grpInterpolSettings";
			this.grpInterpolSettings.Size = new System.Drawing.Size(816, 352);
			this.grpInterpolSettings.TabIndex = 4300;
			this.grpInterpolSettings.TabStop = false;
			this.grpInterpolSettings.Text = "Interpolation settings";
			// 
			// btnInterpolOptEdit
			// 
			this.btnInterpolOptEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnInterpolOptEdit.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.table_edit;
			this.btnInterpolOptEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnInterpolOptEdit.Location = new System.Drawing.Point(600, 312);
			this.btnInterpolOptEdit.Name = "btnInterpolOptEdit";
			this.btnInterpolOptEdit.Size = new System.Drawing.Size(200, 23);
			this.btnInterpolOptEdit.TabIndex = 306;
			this.btnInterpolOptEdit.Text = "Edit option list...";
			this.btnInterpolOptEdit.UseVisualStyleBackColor = true;
			this.btnInterpolOptEdit.Click += new System.EventHandler(this.OpenCtxtMenuGrid);
			// 
			// gridInterpolSettings
			// 
			this.gridInterpolSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Bottom)));
			this.gridInterpolSettings.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridInterpolSettings.EnableEdit = true;
			this.gridInterpolSettings.EnableSort = true;
			this.gridInterpolSettings.Location = new System.Drawing.Point(16, 24);
			this.gridInterpolSettings.Name = "gridInterpolSettings";
			this.gridInterpolSettings.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridInterpolSettings.PreviousScroll = -1;
			this.gridInterpolSettings.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridInterpolSettings.Size = new System.Drawing.Size(784, 280);
			this.gridInterpolSettings.TabIndex = 305;
			this.gridInterpolSettings.TabStop = true;
			this.gridInterpolSettings.ToolTipText = "";
			// 
			// tabAdjLevelPole
			// 
			this.tabAdjLevelPole.Controls.Add(this.grpCorrLevelPolesSettings);
			this.tabAdjLevelPole.Location = new System.Drawing.Point(4, 22);
			this.tabAdjLevelPole.Name = "tabAdjLevelPole";
			this.tabAdjLevelPole.Size = new System.Drawing.Size(848, 382);
			this.tabAdjLevelPole.TabIndex = 3;
			this.tabAdjLevelPole.Text = "Level poles";
			this.tabAdjLevelPole.UseVisualStyleBackColor = true;
			// 
			// grpCorrLevelPolesSettings
			// 
			this.grpCorrLevelPolesSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpCorrLevelPolesSettings.Controls.Add(this.btnLevelPoleOptEdit);
			this.grpCorrLevelPolesSettings.Controls.Add(this.gridCorrLevelPoleSettings);
			this.grpCorrLevelPolesSettings.Location = new System.Drawing.Point(16, 16);
			this.grpCorrLevelPolesSettings.Name = "grpCorrLevelPolesSettings";
			this.grpCorrLevelPolesSettings.Size = new System.Drawing.Size(816, 352);
			this.grpCorrLevelPolesSettings.TabIndex = 4400;
			this.grpCorrLevelPolesSettings.TabStop = false;
			this.grpCorrLevelPolesSettings.Text = "Level poles / correction settings";
			// 
			// btnLevelPoleOptEdit
			// 
			this.btnLevelPoleOptEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnLevelPoleOptEdit.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.table_edit;
			this.btnLevelPoleOptEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnLevelPoleOptEdit.Location = new System.Drawing.Point(600, 312);
			this.btnLevelPoleOptEdit.Name = "btnLevelPoleOptEdit";
			this.btnLevelPoleOptEdit.Size = new System.Drawing.Size(200, 23);
			this.btnLevelPoleOptEdit.TabIndex = 308;
			this.btnLevelPoleOptEdit.Text = "Edit option list...";
			this.btnLevelPoleOptEdit.UseVisualStyleBackColor = true;
			this.btnLevelPoleOptEdit.Click += new System.EventHandler(this.OpenCtxtMenuGrid);
			// 
			// gridCorrLevelPoleSettings
			// 
			this.gridCorrLevelPoleSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Bottom)));
			this.gridCorrLevelPoleSettings.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridCorrLevelPoleSettings.EnableEdit = true;
			this.gridCorrLevelPoleSettings.EnableSort = true;
			this.gridCorrLevelPoleSettings.Location = new System.Drawing.Point(16, 24);
			this.gridCorrLevelPoleSettings.Name = "gridCorrLevelPoleSettings";
			this.gridCorrLevelPoleSettings.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridCorrLevelPoleSettings.PreviousScroll = -1;
			this.gridCorrLevelPoleSettings.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridCorrLevelPoleSettings.Size = new System.Drawing.Size(784, 280);
			this.gridCorrLevelPoleSettings.TabIndex = 307;
			this.gridCorrLevelPoleSettings.TabStop = true;
			this.gridCorrLevelPoleSettings.ToolTipText = "";
			// 
			// tabCorrLeveling
			// 
			this.tabCorrLeveling.Controls.Add(this.tabParamCorr);
			this.tabCorrLeveling.Location = new System.Drawing.Point(4, 22);
			this.tabCorrLeveling.Name = "tabCorrLeveling";
			this.tabCorrLeveling.Padding = new System.Windows.Forms.Padding(3);
			this.tabCorrLeveling.Size = new System.Drawing.Size(880, 430);
			this.tabCorrLeveling.TabIndex = 1;
			this.tabCorrLeveling.Text = "Corrections";
			this.tabCorrLeveling.UseVisualStyleBackColor = true;
			// 
			// tabParamCorr
			// 
			this.tabParamCorr.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabParamCorr.Controls.Add(this.tabCorrInstr);
			this.tabParamCorr.Controls.Add(this.tabCalibrLevelPoles);
			this.tabParamCorr.Controls.Add(this.tabMeasSel);
			this.tabParamCorr.Location = new System.Drawing.Point(12, 11);
			this.tabParamCorr.Name = "tabParamCorr";
			this.tabParamCorr.SelectedIndex = 0;
			this.tabParamCorr.Size = new System.Drawing.Size(856, 408);
			this.tabParamCorr.TabIndex = 90;
			this.tabParamCorr.SelectedIndexChanged += new System.EventHandler(this.tabParamCorr_SelectedIndexChanged);
			// 
			// tabCorrInstr
			// 
			this.tabCorrInstr.Controls.Add(this.grpCorrInstr);
			this.tabCorrInstr.Controls.Add(this.grpInstrFile);
			this.tabCorrInstr.Location = new System.Drawing.Point(4, 22);
			this.tabCorrInstr.Name = "tabCorrInstr";
			this.tabCorrInstr.Padding = new System.Windows.Forms.Padding(3);
			this.tabCorrInstr.Size = new System.Drawing.Size(848, 382);
			this.tabCorrInstr.TabIndex = 1;
			this.tabCorrInstr.Text = "Instruments";
			this.tabCorrInstr.UseVisualStyleBackColor = true;
			// 
			// grpCorrInstr
			// 
			this.grpCorrInstr.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpCorrInstr.Controls.Add(this.btnCorrInstrEdit);
			this.grpCorrInstr.Controls.Add(this.btnCorrInstrDel);
			this.grpCorrInstr.Controls.Add(this.btnCorrInstrAdd);
			this.grpCorrInstr.Controls.Add(this.chkInstrSel);
			this.grpCorrInstr.Controls.Add(this.cboInstr);
			this.grpCorrInstr.Controls.Add(this.gridCorrInstr);
			this.grpCorrInstr.Location = new System.Drawing.Point(16, 80);
			this.grpCorrInstr.Name = "grpCorrInstr";
			this.grpCorrInstr.Size = new System.Drawing.Size(816, 288);
			this.grpCorrInstr.TabIndex = 5200;
			this.grpCorrInstr.TabStop = false;
			this.grpCorrInstr.Text = "Instruments / deviation of sighting line";
			// 
			// btnCorrInstrEdit
			// 
			this.btnCorrInstrEdit.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.table_edit;
			this.btnCorrInstrEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnCorrInstrEdit.Location = new System.Drawing.Point(600, 24);
			this.btnCorrInstrEdit.Name = "btnCorrInstrEdit";
			this.btnCorrInstrEdit.Size = new System.Drawing.Size(200, 23);
			this.btnCorrInstrEdit.TabIndex = 408;
			this.btnCorrInstrEdit.Text = "Edit instruments list...";
			this.btnCorrInstrEdit.UseVisualStyleBackColor = true;
			this.btnCorrInstrEdit.Click += new System.EventHandler(this.OpenCtxtMenuGrid);
			// 
			// btnCorrInstrDel
			// 
			this.btnCorrInstrDel.Enabled = false;
			this.btnCorrInstrDel.Location = new System.Drawing.Point(496, 24);
			this.btnCorrInstrDel.Name = "btnCorrInstrDel";
			this.btnCorrInstrDel.Size = new System.Drawing.Size(96, 23);
			this.btnCorrInstrDel.TabIndex = 407;
			this.btnCorrInstrDel.Text = "Remove";
			this.btnCorrInstrDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnCorrInstrDel.UseVisualStyleBackColor = true;
			this.btnCorrInstrDel.Click += new System.EventHandler(this.btnCorrInstrDel_Click);
			// 
			// btnCorrInstrAdd
			// 
			this.btnCorrInstrAdd.Enabled = false;
			this.btnCorrInstrAdd.Location = new System.Drawing.Point(392, 24);
			this.btnCorrInstrAdd.Name = "btnCorrInstrAdd";
			this.btnCorrInstrAdd.Size = new System.Drawing.Size(96, 23);
			this.btnCorrInstrAdd.TabIndex = 406;
			this.btnCorrInstrAdd.Text = "Add";
			this.btnCorrInstrAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnCorrInstrAdd.UseVisualStyleBackColor = true;
			this.btnCorrInstrAdd.Click += new System.EventHandler(this.btnCorrInstrAdd_Click);
			// 
			// chkInstrSel
			// 
			this.chkInstrSel.AutoSize = true;
			this.chkInstrSel.Location = new System.Drawing.Point(18, 26);
			this.chkInstrSel.Name = "chkInstrSel";
			this.chkInstrSel.Size = new System.Drawing.Size(134, 17);
			this.chkInstrSel.TabIndex = 404;
			this.chkInstrSel.Text = "Select instrument Ident";
			this.chkInstrSel.UseVisualStyleBackColor = true;
			this.chkInstrSel.CheckedChanged += new System.EventHandler(this.chkInstrSel_CheckedChanged);
			// 
			// cboInstr
			// 
			this.cboInstr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboInstr.DropDownWidth = 164;
			this.cboInstr.Enabled = false;
			this.cboInstr.FormattingEnabled = true;
			this.cboInstr.IntegralHeight = false;
			this.cboInstr.Location = new System.Drawing.Point(200, 24);
			this.cboInstr.Name = "cboInstr";
			this.cboInstr.Size = new System.Drawing.Size(104, 21);
			this.cboInstr.TabIndex = 405;
			this.cboInstr.SelectedIndexChanged += new System.EventHandler(this.cboInstr_SelectedIndexChanged);
			// 
			// gridCorrInstr
			// 
			this.gridCorrInstr.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Bottom)));
			this.gridCorrInstr.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridCorrInstr.EnableEdit = true;
			this.gridCorrInstr.EnableSort = true;
			this.gridCorrInstr.Location = new System.Drawing.Point(16, 56);
			this.gridCorrInstr.Name = "gridCorrInstr";
			this.gridCorrInstr.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridCorrInstr.PreviousScroll = -1;
			this.gridCorrInstr.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridCorrInstr.Size = new System.Drawing.Size(784, 216);
			this.gridCorrInstr.TabIndex = 409;
			this.gridCorrInstr.TabStop = true;
			this.gridCorrInstr.ToolTipText = "";
			// 
			// grpInstrFile
			// 
			this.grpInstrFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.grpInstrFile.Controls.Add(this.cboCorrFileInstr);
			this.grpInstrFile.Controls.Add(this.btnCorrFileInstr);
			this.grpInstrFile.Controls.Add(this.btnCorrFileInstrReload);
			this.grpInstrFile.Location = new System.Drawing.Point(16, 8);
			this.grpInstrFile.Name = "grpInstrFile";
			this.grpInstrFile.Size = new System.Drawing.Size(816, 64);
			this.grpInstrFile.TabIndex = 5100;
			this.grpInstrFile.TabStop = false;
			this.grpInstrFile.Text = "Instrument file";
			// 
			// cboCorrFileInstr
			// 
			this.cboCorrFileInstr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.cboCorrFileInstr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCorrFileInstr.FormattingEnabled = true;
			this.cboCorrFileInstr.Location = new System.Drawing.Point(16, 24);
			this.cboCorrFileInstr.Name = "cboCorrFileInstr";
			this.cboCorrFileInstr.Size = new System.Drawing.Size(704, 21);
			this.cboCorrFileInstr.TabIndex = 401;
			this.cboCorrFileInstr.SelectedIndexChanged += new System.EventHandler(this.cboCorrFileInstr_SelectedIndexChanged);
			// 
			// btnCorrFileInstr
			// 
			this.btnCorrFileInstr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCorrFileInstr.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.folder_open;
			this.btnCorrFileInstr.Location = new System.Drawing.Point(728, 24);
			this.btnCorrFileInstr.Name = "btnCorrFileInstr";
			this.btnCorrFileInstr.Size = new System.Drawing.Size(32, 24);
			this.btnCorrFileInstr.TabIndex = 402;
			this.btnCorrFileInstr.UseVisualStyleBackColor = true;
			this.btnCorrFileInstr.Click += new System.EventHandler(this.btnCorrFileInstr_Click);
			// 
			// btnCorrFileInstrReload
			// 
			this.btnCorrFileInstrReload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCorrFileInstrReload.Enabled = false;
			this.btnCorrFileInstrReload.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.arrow_double;
			this.btnCorrFileInstrReload.Location = new System.Drawing.Point(768, 24);
			this.btnCorrFileInstrReload.Name = "btnCorrFileInstrReload";
			this.btnCorrFileInstrReload.Size = new System.Drawing.Size(32, 24);
			this.btnCorrFileInstrReload.TabIndex = 403;
			this.btnCorrFileInstrReload.UseVisualStyleBackColor = true;
			this.btnCorrFileInstrReload.Click += new System.EventHandler(this.btnCorrFileInstrReload_Click);
			// 
			// tabCalibrLevelPoles
			// 
			this.tabCalibrLevelPoles.Controls.Add(this.grpCalibrLevelPoles);
			this.tabCalibrLevelPoles.Controls.Add(this.grpLevelPoleFile);
			this.tabCalibrLevelPoles.Location = new System.Drawing.Point(4, 22);
			this.tabCalibrLevelPoles.Name = "tabCalibrLevelPoles";
			this.tabCalibrLevelPoles.Padding = new System.Windows.Forms.Padding(3);
			this.tabCalibrLevelPoles.Size = new System.Drawing.Size(848, 382);
			this.tabCalibrLevelPoles.TabIndex = 0;
			this.tabCalibrLevelPoles.Text = "Level poles";
			this.tabCalibrLevelPoles.UseVisualStyleBackColor = true;
			// 
			// grpCalibrLevelPoles
			// 
			this.grpCalibrLevelPoles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpCalibrLevelPoles.Controls.Add(this.cboEpoch);
			this.grpCalibrLevelPoles.Controls.Add(this.btnCalibrLevelPoleEdit);
			this.grpCalibrLevelPoles.Controls.Add(this.chkLevelPoleEpochSel);
			this.grpCalibrLevelPoles.Controls.Add(this.cboLevelPole);
			this.grpCalibrLevelPoles.Controls.Add(this.gridCalibrLevelPoles);
			this.grpCalibrLevelPoles.Location = new System.Drawing.Point(16, 80);
			this.grpCalibrLevelPoles.Name = "grpCalibrLevelPoles";
			this.grpCalibrLevelPoles.Size = new System.Drawing.Size(816, 288);
			this.grpCalibrLevelPoles.TabIndex = 5400;
			this.grpCalibrLevelPoles.TabStop = false;
			this.grpCalibrLevelPoles.Text = "Level poles / calibration values";
			// 
			// cboEpoch
			// 
			this.cboEpoch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboEpoch.DropDownWidth = 104;
			this.cboEpoch.Enabled = false;
			this.cboEpoch.FormattingEnabled = true;
			this.cboEpoch.IntegralHeight = false;
			this.cboEpoch.Location = new System.Drawing.Point(312, 24);
			this.cboEpoch.Name = "cboEpoch";
			this.cboEpoch.Size = new System.Drawing.Size(104, 21);
			this.cboEpoch.TabIndex = 416;
			this.cboEpoch.SelectedIndexChanged += new System.EventHandler(this.cboEpoch_SelectedIndexChanged);
			// 
			// btnCalibrLevelPoleEdit
			// 
			this.btnCalibrLevelPoleEdit.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.table_edit;
			this.btnCalibrLevelPoleEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnCalibrLevelPoleEdit.Location = new System.Drawing.Point(600, 24);
			this.btnCalibrLevelPoleEdit.Name = "btnCalibrLevelPoleEdit";
			this.btnCalibrLevelPoleEdit.Size = new System.Drawing.Size(200, 23);
			this.btnCalibrLevelPoleEdit.TabIndex = 418;
			this.btnCalibrLevelPoleEdit.Text = "Edit level poles list...";
			this.btnCalibrLevelPoleEdit.UseVisualStyleBackColor = true;
			this.btnCalibrLevelPoleEdit.Click += new System.EventHandler(this.OpenCtxtMenuGrid);
			// 
			// chkLevelPoleEpochSel
			// 
			this.chkLevelPoleEpochSel.AutoSize = true;
			this.chkLevelPoleEpochSel.Location = new System.Drawing.Point(18, 26);
			this.chkLevelPoleEpochSel.Name = "chkLevelPoleEpochSel";
			this.chkLevelPoleEpochSel.Size = new System.Drawing.Size(145, 17);
			this.chkLevelPoleEpochSel.TabIndex = 414;
			this.chkLevelPoleEpochSel.Text = "Select level pole / epoch";
			this.chkLevelPoleEpochSel.UseVisualStyleBackColor = true;
			this.chkLevelPoleEpochSel.CheckedChanged += new System.EventHandler(this.chkLevelPoleEpochSel_CheckedChanged);
			// 
			// cboLevelPole
			// 
			this.cboLevelPole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLevelPole.DropDownWidth = 104;
			this.cboLevelPole.Enabled = false;
			this.cboLevelPole.FormattingEnabled = true;
			this.cboLevelPole.IntegralHeight = false;
			this.cboLevelPole.Location = new System.Drawing.Point(200, 24);
			this.cboLevelPole.Name = "cboLevelPole";
			this.cboLevelPole.Size = new System.Drawing.Size(104, 21);
			this.cboLevelPole.TabIndex = 415;
			this.cboLevelPole.SelectedIndexChanged += new System.EventHandler(this.cboLevelPole_SelectedIndexChanged);
			// 
			// gridCalibrLevelPoles
			// 
			this.gridCalibrLevelPoles.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Bottom)));
			this.gridCalibrLevelPoles.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridCalibrLevelPoles.EnableEdit = true;
			this.gridCalibrLevelPoles.EnableSort = true;
			this.gridCalibrLevelPoles.Location = new System.Drawing.Point(16, 56);
			this.gridCalibrLevelPoles.Name = "gridCalibrLevelPoles";
			this.gridCalibrLevelPoles.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridCalibrLevelPoles.PreviousScroll = -1;
			this.gridCalibrLevelPoles.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridCalibrLevelPoles.Size = new System.Drawing.Size(784, 216);
			this.gridCalibrLevelPoles.TabIndex = 419;
			this.gridCalibrLevelPoles.TabStop = true;
			this.gridCalibrLevelPoles.ToolTipText = "";
			// 
			// grpLevelPoleFile
			// 
			this.grpLevelPoleFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.grpLevelPoleFile.Controls.Add(this.cboCalibrFileLevelPoles);
			this.grpLevelPoleFile.Controls.Add(this.btnCalibrFileLevelPoles);
			this.grpLevelPoleFile.Controls.Add(this.btnLevelPolesReload);
			this.grpLevelPoleFile.Location = new System.Drawing.Point(16, 8);
			this.grpLevelPoleFile.Name = "grpLevelPoleFile";
			this.grpLevelPoleFile.Size = new System.Drawing.Size(816, 64);
			this.grpLevelPoleFile.TabIndex = 5300;
			this.grpLevelPoleFile.TabStop = false;
			this.grpLevelPoleFile.Text = "File level poles";
			// 
			// cboCalibrFileLevelPoles
			// 
			this.cboCalibrFileLevelPoles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.cboCalibrFileLevelPoles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCalibrFileLevelPoles.FormattingEnabled = true;
			this.cboCalibrFileLevelPoles.Location = new System.Drawing.Point(16, 24);
			this.cboCalibrFileLevelPoles.Name = "cboCalibrFileLevelPoles";
			this.cboCalibrFileLevelPoles.Size = new System.Drawing.Size(704, 21);
			this.cboCalibrFileLevelPoles.TabIndex = 411;
			this.cboCalibrFileLevelPoles.SelectedIndexChanged += new System.EventHandler(this.cboCalibrFileLevelPoles_SelectedIndexChanged);
			// 
			// btnCalibrFileLevelPoles
			// 
			this.btnCalibrFileLevelPoles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCalibrFileLevelPoles.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.folder_open;
			this.btnCalibrFileLevelPoles.Location = new System.Drawing.Point(728, 24);
			this.btnCalibrFileLevelPoles.Name = "btnCalibrFileLevelPoles";
			this.btnCalibrFileLevelPoles.Size = new System.Drawing.Size(32, 24);
			this.btnCalibrFileLevelPoles.TabIndex = 412;
			this.btnCalibrFileLevelPoles.UseVisualStyleBackColor = true;
			this.btnCalibrFileLevelPoles.Click += new System.EventHandler(this.btnCalibrFileLevelPoles_Click);
			// 
			// btnLevelPolesReload
			// 
			this.btnLevelPolesReload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnLevelPolesReload.Enabled = false;
			this.btnLevelPolesReload.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.arrow_double;
			this.btnLevelPolesReload.Location = new System.Drawing.Point(768, 24);
			this.btnLevelPolesReload.Name = "btnLevelPolesReload";
			this.btnLevelPolesReload.Size = new System.Drawing.Size(32, 24);
			this.btnLevelPolesReload.TabIndex = 413;
			this.btnLevelPolesReload.UseVisualStyleBackColor = true;
			this.btnLevelPolesReload.Click += new System.EventHandler(this.btnLevelPolesReload_Click);
			// 
			// tabMeasSel
			// 
			this.tabMeasSel.Controls.Add(this.grpMeasSelection);
			this.tabMeasSel.Controls.Add(this.grpMeasSelFile);
			this.tabMeasSel.Location = new System.Drawing.Point(4, 22);
			this.tabMeasSel.Name = "tabMeasSel";
			this.tabMeasSel.Size = new System.Drawing.Size(848, 382);
			this.tabMeasSel.TabIndex = 2;
			this.tabMeasSel.Text = "Measure selection";
			this.tabMeasSel.UseVisualStyleBackColor = true;
			// 
			// grpMeasSelection
			// 
			this.grpMeasSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpMeasSelection.Controls.Add(this.chkInclRejectedMeas);
			this.grpMeasSelection.Controls.Add(this.btnMeasureFind);
			this.grpMeasSelection.Controls.Add(this.btnMeasSelEdit);
			this.grpMeasSelection.Controls.Add(this.gridMeasSel);
			this.grpMeasSelection.Location = new System.Drawing.Point(16, 80);
			this.grpMeasSelection.Name = "grpMeasSelection";
			this.grpMeasSelection.Size = new System.Drawing.Size(816, 288);
			this.grpMeasSelection.TabIndex = 5600;
			this.grpMeasSelection.TabStop = false;
			this.grpMeasSelection.Text = "Measures for individual accepting";
			// 
			// chkInclRejectedMeas
			// 
			this.chkInclRejectedMeas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.chkInclRejectedMeas.AutoSize = true;
			this.chkInclRejectedMeas.Enabled = false;
			this.chkInclRejectedMeas.Location = new System.Drawing.Point(664, 256);
			this.chkInclRejectedMeas.Name = "chkInclRejectedMeas";
			this.chkInclRejectedMeas.Size = new System.Drawing.Size(135, 17);
			this.chkInclRejectedMeas.TabIndex = 427;
			this.chkInclRejectedMeas.Text = "Incl. rejected measures";
			this.chkInclRejectedMeas.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkInclRejectedMeas.UseVisualStyleBackColor = true;
			this.chkInclRejectedMeas.CheckedChanged += new System.EventHandler(this.chkInclRejectedMeas_CheckedChanged);
			// 
			// btnMeasureFind
			// 
			this.btnMeasureFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMeasureFind.Enabled = false;
			this.btnMeasureFind.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.doc_search;
			this.btnMeasureFind.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnMeasureFind.Location = new System.Drawing.Point(600, 24);
			this.btnMeasureFind.Name = "btnMeasureFind";
			this.btnMeasureFind.Size = new System.Drawing.Size(200, 23);
			this.btnMeasureFind.TabIndex = 425;
			this.btnMeasureFind.Text = "Find measure...";
			this.btnMeasureFind.UseVisualStyleBackColor = true;
			this.btnMeasureFind.Click += new System.EventHandler(this.btnMeasureFind_Click);
			// 
			// btnMeasSelEdit
			// 
			this.btnMeasSelEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMeasSelEdit.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.table_edit;
			this.btnMeasSelEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnMeasSelEdit.Location = new System.Drawing.Point(600, 52);
			this.btnMeasSelEdit.Name = "btnMeasSelEdit";
			this.btnMeasSelEdit.Size = new System.Drawing.Size(200, 23);
			this.btnMeasSelEdit.TabIndex = 426;
			this.btnMeasSelEdit.Text = "Edit selection list...";
			this.btnMeasSelEdit.UseVisualStyleBackColor = true;
			this.btnMeasSelEdit.Click += new System.EventHandler(this.OpenCtxtMenuGrid);
			// 
			// gridMeasSel
			// 
			this.gridMeasSel.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Bottom)));
			this.gridMeasSel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridMeasSel.EnableEdit = true;
			this.gridMeasSel.EnableSort = true;
			this.gridMeasSel.Location = new System.Drawing.Point(16, 24);
			this.gridMeasSel.Name = "gridMeasSel";
			this.gridMeasSel.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridMeasSel.PreviousScroll = -1;
			this.gridMeasSel.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridMeasSel.Size = new System.Drawing.Size(568, 248);
			this.gridMeasSel.TabIndex = 424;
			this.gridMeasSel.TabStop = true;
			this.gridMeasSel.ToolTipText = "";
			// 
			// grpMeasSelFile
			// 
			this.grpMeasSelFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.grpMeasSelFile.Controls.Add(this.cboMeasSelFile);
			this.grpMeasSelFile.Controls.Add(this.btnMeasSelFile);
			this.grpMeasSelFile.Controls.Add(this.btnMeasuresReload);
			this.grpMeasSelFile.Location = new System.Drawing.Point(16, 8);
			this.grpMeasSelFile.Name = "grpMeasSelFile";
			this.grpMeasSelFile.Size = new System.Drawing.Size(816, 64);
			this.grpMeasSelFile.TabIndex = 5500;
			this.grpMeasSelFile.TabStop = false;
			this.grpMeasSelFile.Text = "Measure selection file";
			// 
			// cboMeasSelFile
			// 
			this.cboMeasSelFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.cboMeasSelFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboMeasSelFile.FormattingEnabled = true;
			this.cboMeasSelFile.Location = new System.Drawing.Point(16, 24);
			this.cboMeasSelFile.Name = "cboMeasSelFile";
			this.cboMeasSelFile.Size = new System.Drawing.Size(704, 21);
			this.cboMeasSelFile.TabIndex = 421;
			this.cboMeasSelFile.SelectedIndexChanged += new System.EventHandler(this.cboMeasSelFile_SelectedIndexChanged);
			// 
			// btnMeasSelFile
			// 
			this.btnMeasSelFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMeasSelFile.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.folder_open;
			this.btnMeasSelFile.Location = new System.Drawing.Point(728, 24);
			this.btnMeasSelFile.Name = "btnMeasSelFile";
			this.btnMeasSelFile.Size = new System.Drawing.Size(32, 24);
			this.btnMeasSelFile.TabIndex = 422;
			this.btnMeasSelFile.UseVisualStyleBackColor = true;
			this.btnMeasSelFile.Click += new System.EventHandler(this.btnMeasSelFile_Click);
			// 
			// btnMeasuresReload
			// 
			this.btnMeasuresReload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMeasuresReload.Enabled = false;
			this.btnMeasuresReload.Image = global::dortavel.geodesy.geosuite.transformer.lnaus.Properties.Resources.arrow_double;
			this.btnMeasuresReload.Location = new System.Drawing.Point(768, 24);
			this.btnMeasuresReload.Name = "btnMeasuresReload";
			this.btnMeasuresReload.Size = new System.Drawing.Size(32, 24);
			this.btnMeasuresReload.TabIndex = 423;
			this.btnMeasuresReload.UseVisualStyleBackColor = true;
			this.btnMeasuresReload.Click += new System.EventHandler(this.btnMeasuresReload_Click);
			// 
			// tabOutput
			// 
			this.tabOutput.Controls.Add(this.grpPlots);
			this.tabOutput.Controls.Add(this.grpReports);
			this.tabOutput.Location = new System.Drawing.Point(4, 22);
			this.tabOutput.Name = "tabOutput";
			this.tabOutput.Size = new System.Drawing.Size(880, 430);
			this.tabOutput.TabIndex = 2;
			this.tabOutput.Text = "Output";
			this.tabOutput.UseVisualStyleBackColor = true;
			// 
			// grpPlots
			// 
			this.grpPlots.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.grpPlots.Controls.Add(this.chkTopo);
			this.grpPlots.Controls.Add(this.chkTemperature);
			this.grpPlots.Controls.Add(this.lblLineStyle);
			this.grpPlots.Controls.Add(this.lblColor);
			this.grpPlots.Controls.Add(this.cboLevelingUncorrLineStyle);
			this.grpPlots.Controls.Add(this.cboLevelingCorrLineStyle);
			this.grpPlots.Controls.Add(this.cboTopoLineStyle);
			this.grpPlots.Controls.Add(this.cboTempLineStyle);
			this.grpPlots.Controls.Add(this.cboInstrLineStyle);
			this.grpPlots.Controls.Add(this.cboLevelingUncorrColor);
			this.grpPlots.Controls.Add(this.cboLevelingCorrColor);
			this.grpPlots.Controls.Add(this.lblLevelingUncorrected);
			this.grpPlots.Controls.Add(this.lblLevelingCorrected);
			this.grpPlots.Controls.Add(this.chkPlotLevelingCorr);
			this.grpPlots.Controls.Add(this.cboTopoColor);
			this.grpPlots.Controls.Add(this.lblTopo);
			this.grpPlots.Controls.Add(this.cboTempColor);
			this.grpPlots.Controls.Add(this.chkPlotInstrCorr);
			this.grpPlots.Controls.Add(this.cboInstrColor);
			this.grpPlots.Controls.Add(this.lblTemperature);
			this.grpPlots.Controls.Add(this.lblInstr);
			this.grpPlots.Location = new System.Drawing.Point(16, maximalWidthCheckBoxCell);
			this.grpPlots.Name = "grpPlots";
			this.grpPlots.Size = new System.Drawing.Size(848, 184);
			this.grpPlots.TabIndex = 5800;
			this.grpPlots.TabStop = false;
			this.grpPlots.Text = "Plots";
			this.grpPlots.Visible = false;
			// 
			// chkTopo
			// 
			this.chkTopo.AutoSize = true;
			this.chkTopo.Enabled = false;
			this.chkTopo.Location = new System.Drawing.Point(width1stColumn, maximalWidthCheckBoxCell);
			this.chkTopo.Name = "chkTopo";
			this.chkTopo.Size = new System.Drawing.Size(154, 17);
			this.chkTopo.TabIndex = 444;
			this.chkTopo.Text = "Incl. drawing of topography";
			this.chkTopo.UseVisualStyleBackColor = true;
			// 
			// chkTemperature
			// 
			this.chkTemperature.AutoSize = true;
			this.chkTemperature.Enabled = false;
			this.chkTemperature.Location = new System.Drawing.Point(width1stColumn, 67);
			this.chkTemperature.Name = "chkTemperature";
			this.chkTemperature.Size = new System.Drawing.Size(124, 17);
			this.chkTemperature.TabIndex = 442;
			this.chkTemperature.Text = "Incl. temperature line";
			this.chkTemperature.UseVisualStyleBackColor = true;
			// 
			// lblLineStyle
			// 
			this.lblLineStyle.Enabled = false;
			this.lblLineStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblLineStyle.Location = new System.Drawing.Point(728, 16);
			this.lblLineStyle.Name = "lblLineStyle";
			this.lblLineStyle.Size = new System.Drawing.Size(96, 16);
			this.lblLineStyle.TabIndex = 5807;
			this.lblLineStyle.Text = "Line style:";
			// 
			// lblColor
			// 
			this.lblColor.Enabled = false;
			this.lblColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblColor.Location = new System.Drawing.Point(616, 16);
			this.lblColor.Name = "lblColor";
			this.lblColor.Size = new System.Drawing.Size(96, 16);
			this.lblColor.TabIndex = 5806;
			this.lblColor.Text = "Color:";
			// 
			// cboLevelingUncorrLineStyle
			// 
			this.cboLevelingUncorrLineStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLevelingUncorrLineStyle.DropDownWidth = 104;
			this.cboLevelingUncorrLineStyle.FormattingEnabled = true;
			this.cboLevelingUncorrLineStyle.Location = new System.Drawing.Point(728, 152);
			this.cboLevelingUncorrLineStyle.Name = "cboLevelingUncorrLineStyle";
			this.cboLevelingUncorrLineStyle.Size = new System.Drawing.Size(104, 21);
			this.cboLevelingUncorrLineStyle.TabIndex = 455;
			// 
			// cboLevelingCorrLineStyle
			// 
			this.cboLevelingCorrLineStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLevelingCorrLineStyle.DropDownWidth = 104;
			this.cboLevelingCorrLineStyle.FormattingEnabled = true;
			this.cboLevelingCorrLineStyle.Location = new System.Drawing.Point(728, 124);
			this.cboLevelingCorrLineStyle.Name = "cboLevelingCorrLineStyle";
			this.cboLevelingCorrLineStyle.Size = new System.Drawing.Size(104, 21);
			this.cboLevelingCorrLineStyle.TabIndex = 453;
			// 
			// cboTopoLineStyle
			// 
			this.cboTopoLineStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTopoLineStyle.DropDownWidth = 104;
			this.cboTopoLineStyle.Enabled = false;
			this.cboTopoLineStyle.FormattingEnabled = true;
			this.cboTopoLineStyle.Location = new System.Drawing.Point(728, 94);
			this.cboTopoLineStyle.Name = "cboTopoLineStyle";
			this.cboTopoLineStyle.Size = new System.Drawing.Size(104, 21);
			this.cboTopoLineStyle.TabIndex = 451;
			// 
			// cboTempLineStyle
			// 
			this.cboTempLineStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTempLineStyle.DropDownWidth = 104;
			this.cboTempLineStyle.Enabled = false;
			this.cboTempLineStyle.FormattingEnabled = true;
			this.cboTempLineStyle.Location = new System.Drawing.Point(728, 64);
			this.cboTempLineStyle.Name = "cboTempLineStyle";
			this.cboTempLineStyle.Size = new System.Drawing.Size(104, 21);
			this.cboTempLineStyle.TabIndex = 449;
			// 
			// cboInstrLineStyle
			// 
			this.cboInstrLineStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboInstrLineStyle.DropDownWidth = 104;
			this.cboInstrLineStyle.FormattingEnabled = true;
			this.cboInstrLineStyle.Location = new System.Drawing.Point(728, 36);
			this.cboInstrLineStyle.Name = "cboInstrLineStyle";
			this.cboInstrLineStyle.Size = new System.Drawing.Size(104, 21);
			this.cboInstrLineStyle.TabIndex = 447;
			// 
			// cboLevelingUncorrColor
			// 
			this.cboLevelingUncorrColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLevelingUncorrColor.DropDownWidth = 104;
			this.cboLevelingUncorrColor.FormattingEnabled = true;
			this.cboLevelingUncorrColor.Location = new System.Drawing.Point(616, 152);
			this.cboLevelingUncorrColor.Name = "cboLevelingUncorrColor";
			this.cboLevelingUncorrColor.Size = new System.Drawing.Size(104, 21);
			this.cboLevelingUncorrColor.TabIndex = 454;
			// 
			// cboLevelingCorrColor
			// 
			this.cboLevelingCorrColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLevelingCorrColor.DropDownWidth = 104;
			this.cboLevelingCorrColor.FormattingEnabled = true;
			this.cboLevelingCorrColor.Location = new System.Drawing.Point(616, 124);
			this.cboLevelingCorrColor.Name = "cboLevelingCorrColor";
			this.cboLevelingCorrColor.Size = new System.Drawing.Size(104, 21);
			this.cboLevelingCorrColor.TabIndex = 452;
			// 
			// lblLevelingUncorrected
			// 
			this.lblLevelingUncorrected.Location = new System.Drawing.Point(440, 152);
			this.lblLevelingUncorrected.Name = "lblLevelingUncorrected";
			this.lblLevelingUncorrected.Size = new System.Drawing.Size(168, 16);
			this.lblLevelingUncorrected.TabIndex = 5805;
			this.lblLevelingUncorrected.Text = "A+B (uncorrected):";
			// 
			// lblLevelingCorrected
			// 
			this.lblLevelingCorrected.Location = new System.Drawing.Point(440, 125);
			this.lblLevelingCorrected.Name = "lblLevelingCorrected";
			this.lblLevelingCorrected.Size = new System.Drawing.Size(168, 16);
			this.lblLevelingCorrected.TabIndex = 5804;
			this.lblLevelingCorrected.Text = "A+B (corrected):";
			// 
			// chkPlotLevelingCorr
			// 
			this.chkPlotLevelingCorr.AutoSize = true;
			this.chkPlotLevelingCorr.Location = new System.Drawing.Point(16, 95);
			this.chkPlotLevelingCorr.Name = "chkPlotLevelingCorr";
			this.chkPlotLevelingCorr.Size = new System.Drawing.Size(226, 17);
			this.chkPlotLevelingCorr.TabIndex = 443;
			this.chkPlotLevelingCorr.Text = "Generate a plot about syst. bias of leveling";
			this.chkPlotLevelingCorr.UseVisualStyleBackColor = true;
			// 
			// cboTopoColor
			// 
			this.cboTopoColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTopoColor.DropDownWidth = 104;
			this.cboTopoColor.Enabled = false;
			this.cboTopoColor.FormattingEnabled = true;
			this.cboTopoColor.Location = new System.Drawing.Point(616, 94);
			this.cboTopoColor.Name = "cboTopoColor";
			this.cboTopoColor.Size = new System.Drawing.Size(104, 21);
			this.cboTopoColor.TabIndex = 450;
			// 
			// lblTopo
			// 
			this.lblTopo.Enabled = false;
			this.lblTopo.Location = new System.Drawing.Point(440, 97);
			this.lblTopo.Name = "lblTopo";
			this.lblTopo.Size = new System.Drawing.Size(168, 16);
			this.lblTopo.TabIndex = 5803;
			this.lblTopo.Text = "Topography:";
			// 
			// cboTempColor
			// 
			this.cboTempColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTempColor.DropDownWidth = 104;
			this.cboTempColor.Enabled = false;
			this.cboTempColor.FormattingEnabled = true;
			this.cboTempColor.Location = new System.Drawing.Point(616, 64);
			this.cboTempColor.Name = "cboTempColor";
			this.cboTempColor.Size = new System.Drawing.Size(104, 21);
			this.cboTempColor.TabIndex = 448;
			// 
			// chkPlotInstrCorr
			// 
			this.chkPlotInstrCorr.AutoSize = true;
			this.chkPlotInstrCorr.Location = new System.Drawing.Point(16, width1stColumn);
			this.chkPlotInstrCorr.Name = "chkPlotInstrCorr";
			this.chkPlotInstrCorr.Size = new System.Drawing.Size(235, 17);
			this.chkPlotInstrCorr.TabIndex = 441;
			this.chkPlotInstrCorr.Text = "Generate a plot about instrument corrections";
			this.chkPlotInstrCorr.UseVisualStyleBackColor = true;
			// 
			// cboInstrColor
			// 
			this.cboInstrColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboInstrColor.DropDownWidth = 104;
			this.cboInstrColor.FormattingEnabled = true;
			this.cboInstrColor.Location = new System.Drawing.Point(616, 36);
			this.cboInstrColor.Name = "cboInstrColor";
			this.cboInstrColor.Size = new System.Drawing.Size(104, 21);
			this.cboInstrColor.TabIndex = 446;
			// 
			// lblTemperature
			// 
			this.lblTemperature.Enabled = false;
			this.lblTemperature.Location = new System.Drawing.Point(440, 67);
			this.lblTemperature.Name = "lblTemperature";
			this.lblTemperature.Size = new System.Drawing.Size(168, 16);
			this.lblTemperature.TabIndex = 5802;
			this.lblTemperature.Text = "Temperature trend:";
			// 
			// lblInstr
			// 
			this.lblInstr.Location = new System.Drawing.Point(440, width1stColumn);
			this.lblInstr.Name = "lblInstr";
			this.lblInstr.Size = new System.Drawing.Size(168, 16);
			this.lblInstr.TabIndex = 5801;
			this.lblInstr.Text = "Instrument trend of sighting line:";
			// 
			// grpReports
			// 
			this.grpReports.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right)));
			this.grpReports.Controls.Add(this.chkOutLog);
			this.grpReports.Controls.Add(this.chkOutOldPro);
			this.grpReports.Controls.Add(this.cboLayoutPrint);
			this.grpReports.Controls.Add(this.chkOutOldFas);
			this.grpReports.Controls.Add(this.cboLanguage);
			this.grpReports.Controls.Add(this.lblLayoutPrint);
			this.grpReports.Controls.Add(this.lblLanguage);
			this.grpReports.Location = new System.Drawing.Point(16, 8);
			this.grpReports.Name = "grpReports";
			this.grpReports.Size = new System.Drawing.Size(848, 104);
			this.grpReports.TabIndex = 5700;
			this.grpReports.TabStop = false;
			this.grpReports.Text = "Reports";
			// 
			// chkOutLog
			// 
			this.chkOutLog.AutoSize = true;
			this.chkOutLog.Location = new System.Drawing.Point(16, 72);
			this.chkOutLog.Name = "chkOutLog";
			this.chkOutLog.Size = new System.Drawing.Size(229, 17);
			this.chkOutLog.TabIndex = 433;
			this.chkOutLog.Text = "Generate a processing report of lnaus (.log)";
			this.chkOutLog.UseVisualStyleBackColor = true;
			// 
			// chkOutOldPro
			// 
			this.chkOutOldPro.AutoSize = true;
			this.chkOutOldPro.Location = new System.Drawing.Point(16, 48);
			this.chkOutOldPro.Name = "chkOutOldPro";
			this.chkOutOldPro.Size = new System.Drawing.Size(186, 17);
			this.chkOutOldPro.TabIndex = 432;
			this.chkOutOldPro.Text = "Generate an old protocol file (.pro)";
			this.chkOutOldPro.UseVisualStyleBackColor = true;
			// 
			// cboLayoutPrint
			// 
			this.cboLayoutPrint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLayoutPrint.DropDownWidth = 104;
			this.cboLayoutPrint.FormattingEnabled = true;
			this.cboLayoutPrint.Items.AddRange(new object[] {
            "1: Endless",
            "2: A4 landscape format",
            "3: A4 portrait format"});
			this.cboLayoutPrint.Location = new System.Drawing.Point(616, 56);
			this.cboLayoutPrint.Name = "cboLayoutPrint";
			this.cboLayoutPrint.Size = new System.Drawing.Size(104, 21);
			this.cboLayoutPrint.TabIndex = 435;
			// 
			// chkOutOldFas
			// 
			this.chkOutOldFas.AutoSize = true;
			this.chkOutOldFas.Location = new System.Drawing.Point(16, 24);
			this.chkOutOldFas.Name = "chkOutOldFas";
			this.chkOutOldFas.Size = new System.Drawing.Size(197, 17);
			this.chkOutOldFas.TabIndex = 431;
			this.chkOutOldFas.Text = "Generate an old fascicle report (.fas)";
			this.chkOutOldFas.UseVisualStyleBackColor = true;
			// 
			// cboLanguage
			// 
			this.cboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLanguage.DropDownWidth = 104;
			this.cboLanguage.Enabled = false;
			this.cboLanguage.FormattingEnabled = true;
			this.cboLanguage.Items.AddRange(new object[] {
            "German",
            "French",
            "Italian",
            "English"});
			this.cboLanguage.Location = new System.Drawing.Point(616, 28);
			this.cboLanguage.Name = "cboLanguage";
			this.cboLanguage.Size = new System.Drawing.Size(104, 21);
			this.cboLanguage.TabIndex = 434;
			// 
			// lblLayoutPrint
			// 
			this.lblLayoutPrint.Location = new System.Drawing.Point(440, 56);
			this.lblLayoutPrint.Name = "lblLayoutPrint";
			this.lblLayoutPrint.Size = new System.Drawing.Size(168, 16);
			this.lblLayoutPrint.TabIndex = 5702;
			this.lblLayoutPrint.Text = "Layout printing:";
			// 
			// lblLanguage
			// 
			this.lblLanguage.Enabled = false;
			this.lblLanguage.Location = new System.Drawing.Point(440, 32);
			this.lblLanguage.Name = "lblLanguage";
			this.lblLanguage.Size = new System.Drawing.Size(168, 16);
			this.lblLanguage.TabIndex = 5701;
			this.lblLanguage.Text = "Language:";
			// 
			// ctxtMnuGridAdjSettings
			// 
			this.ctxtMnuGridAdjSettings.Name = "ctxtMnuGridAdjSettings";
			this.ctxtMnuGridAdjSettings.Size = new System.Drawing.Size(61, 4);
			// 
			// ctxtMnuPointsGridFixedPts
			// 
			this.ctxtMnuPointsGridFixedPts.Name = "ctxtMnuPointsGridFixedPts";
			this.ctxtMnuPointsGridFixedPts.Size = new System.Drawing.Size(153, 26);
			// 
			// ctxtMnuGridInterpolSettings
			// 
			this.ctxtMnuGridInterpolSettings.Name = "ctxtMnuGridInterpolSettings";
			this.ctxtMnuGridInterpolSettings.Size = new System.Drawing.Size(61, 4);
			// 
			// ctxtMnuGridCorrLevelPoleSettings
			// 
			this.ctxtMnuGridCorrLevelPoleSettings.Name = "ctxtMnuGridCorrLevelPoleSettings";
			this.ctxtMnuGridCorrLevelPoleSettings.Size = new System.Drawing.Size(61, 4);
			// 
			// ctxtMnuGridCorrInstr
			// 
			this.ctxtMnuGridCorrInstr.Name = "ctxtMnuGridInstr";
			this.ctxtMnuGridCorrInstr.Size = new System.Drawing.Size(61, 4);
			// 
			// ctxtMnuGridCalibrLevelPoles
			// 
			this.ctxtMnuGridCalibrLevelPoles.Name = "ctxtMnuGridCalibrLevelPoles";
			this.ctxtMnuGridCalibrLevelPoles.Size = new System.Drawing.Size(61, 4);
			// 
			// ctxtMnuPointsGridMeasSel
			// 
			this.ctxtMnuPointsGridMeasSel.Name = "ctxtMnuPointsGridMeasSel";
			this.ctxtMnuPointsGridMeasSel.Size = new System.Drawing.Size(61, 4);
			// 
			// ParametersWindow
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(938, 661);
			this.Controls.Add(this.tabParameters);
			this.Controls.Add(this.cboSurveyType);
			this.Controls.Add(this.lblSurveyType);
			this.Controls.Add(this.panBottom);
			this.Controls.Add(this.txtDataset);
			this.Controls.Add(this.lblDataset);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(570, 700);
			this.Name = "ParametersWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "LNAUS";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ParametersWindow_FormClosing);
			this.Load += new System.EventHandler(this.ParametersWindow_Load);
			this.panBottom.ResumeLayout(false);
			this.tabParameters.ResumeLayout(false);
			this.tabAdjust.ResumeLayout(false);
			this.grpCorrFile.ResumeLayout(false);
			this.grpInterpolFile.ResumeLayout(false);
			this.grpAdjType.ResumeLayout(false);
			this.grpAdjType.PerformLayout();
			this.tabPoints.ResumeLayout(false);
			this.grpPoints.ResumeLayout(false);
			this.grpPoints.PerformLayout();
			this.grpTopologyFile.ResumeLayout(false);
			this.tabStochastic.ResumeLayout(false);
			this.grpSinkingRates.ResumeLayout(false);
			this.grpSinkingRates.PerformLayout();
			this.grpStdDevLeveling.ResumeLayout(false);
			this.grpStdDevLeveling.PerformLayout();
			this.tabConfig.ResumeLayout(false);
			this.tabParamConfig.ResumeLayout(false);
			this.tabApp.ResumeLayout(false);
			this.tabParamApp.ResumeLayout(false);
			this.tabGeneral.ResumeLayout(false);
			this.grpApplication.ResumeLayout(false);
			this.grpApplication.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numRoundingAlt)).EndInit();
			this.tabAdjOutput.ResumeLayout(false);
			this.grpAdjSettings.ResumeLayout(false);
			this.tabAdjInterpol.ResumeLayout(false);
			this.grpInterpolSettings.ResumeLayout(false);
			this.tabAdjLevelPole.ResumeLayout(false);
			this.grpCorrLevelPolesSettings.ResumeLayout(false);
			this.tabCorrLeveling.ResumeLayout(false);
			this.tabParamCorr.ResumeLayout(false);
			this.tabCorrInstr.ResumeLayout(false);
			this.grpCorrInstr.ResumeLayout(false);
			this.grpCorrInstr.PerformLayout();
			this.grpInstrFile.ResumeLayout(false);
			this.tabCalibrLevelPoles.ResumeLayout(false);
			this.grpCalibrLevelPoles.ResumeLayout(false);
			this.grpCalibrLevelPoles.PerformLayout();
			this.grpLevelPoleFile.ResumeLayout(false);
			this.tabMeasSel.ResumeLayout(false);
			this.grpMeasSelection.ResumeLayout(false);
			this.grpMeasSelection.PerformLayout();
			this.grpMeasSelFile.ResumeLayout(false);
			this.tabOutput.ResumeLayout(false);
			this.grpPlots.ResumeLayout(false);
			this.grpPlots.PerformLayout();
			this.grpReports.ResumeLayout(false);
			this.grpReports.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
