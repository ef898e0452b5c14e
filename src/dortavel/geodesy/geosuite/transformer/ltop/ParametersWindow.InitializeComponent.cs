/*
 * Builds the LTOP parameters dialog: a survey-type selector above tabbed adjustment, datum, model,
 * reliability and output settings, with SourceGrid tables and context menus wired to the form's
 * event handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using dortavel.geodesy.geosuite.transformer;


using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Views;
using SourceGrid.Selection;
using cboView = SourceGrid.Cells.Views.ComboBox;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
	public partial class ParametersWindow : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Layout is suspended on the containers before their children are set up and resumed at
		/// the end, so anchors and sizes apply once; the parameter tabs start disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametersWindow));
			this.mnuShortcutInsertAbove = new System.Windows.Forms.ToolStripMenuItem();
			this.cboCoordinateFile = new System.Windows.Forms.ComboBox();
			this.ctxtMnuSuppPts = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxtMnuSuppPtsReload = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuSuppPtsCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuSuppPtsCheckAll = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsDelAll = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuSuppPtsSort = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsSortAsc = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsSortDesc = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsCheck = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuSuppPtsEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.btnPointsFind = new System.Windows.Forms.Button();
			this.chkPreanaPla = new System.Windows.Forms.CheckBox();
			this.lblTransTol = new System.Windows.Forms.Label();
			this.tabDatum = new System.Windows.Forms.TabPage();
			this.grpCoordFile = new System.Windows.Forms.GroupBox();
			this.btnCoordinateFile = new System.Windows.Forms.Button();
			this.btnPointsReload = new System.Windows.Forms.Button();
			this.grpFundPoint = new System.Windows.Forms.GroupBox();
			this.txtFundPtH = new System.Windows.Forms.TextBox();
			this.txtFundPtN = new System.Windows.Forms.TextBox();
			this.lblFundPtH = new System.Windows.Forms.Label();
			this.lblFundPtN = new System.Windows.Forms.Label();
			this.radFundPtValues = new System.Windows.Forms.RadioButton();
			this.radFundPtCog = new System.Windows.Forms.RadioButton();
			this.txtFundPtE = new System.Windows.Forms.TextBox();
			this.lblFundPtE = new System.Windows.Forms.Label();
			this.lblFundPtCoord = new System.Windows.Forms.Label();
			this.txtFundPtName = new System.Windows.Forms.TextBox();
			this.lblFundPtName = new System.Windows.Forms.Label();
			this.grpPoints = new System.Windows.Forms.GroupBox();
			this.gridPoints = new SourceGrid.Grid();
			this.lblPointsCount = new System.Windows.Forms.Label();
			this.btnPoints = new System.Windows.Forms.Button();
			this.grpProj = new System.Windows.Forms.GroupBox();
			this.lblEllipsoidName = new System.Windows.Forms.Label();
			this.lblEllipsoidE2 = new System.Windows.Forms.Label();
			this.lblEllipsoidA = new System.Windows.Forms.Label();
			this.txtEllipsoidE2 = new System.Windows.Forms.TextBox();
			this.txtEllipsoidA = new System.Windows.Forms.TextBox();
			this.lblEllipsoid = new System.Windows.Forms.Label();
			this.cboRefSys = new System.Windows.Forms.ComboBox();
			this.lblRefSys = new System.Windows.Forms.Label();
			this.btnReset = new System.Windows.Forms.Button();
			this.panBottom = new System.Windows.Forms.Panel();
			this.btnExport = new System.Windows.Forms.Button();
			this.btnImport = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.mnuShortcutAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShortcut = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShortcutAdd2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShortcutRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShortcuts = new System.Windows.Forms.MenuStrip();
			this.tabFunctional = new System.Windows.Forms.TabPage();
			this.grpGnss = new System.Windows.Forms.GroupBox();
			this.btnGnssImportMes = new System.Windows.Forms.Button();
			this.btnGnssDel = new System.Windows.Forms.Button();
			this.btnGnssAdd = new System.Windows.Forms.Button();
			this.btnGnss = new System.Windows.Forms.Button();
			this.gridGnss = new SourceGrid.Grid();
			this.ctxtMnuGnss = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxtMnuGnssCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuGnssSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuGnssImportMes = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuGnssRowAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuGnssRowInsert = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuGnssRowRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuGnssSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuGnssClear = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuGnssSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuGnssSort = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuGnssSortAsc = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuGnssSortDesc = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuGnssEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.grpOptParam = new System.Windows.Forms.GroupBox();
			this.chkVertDevGeoid = new System.Windows.Forms.CheckBox();
			this.chkAziRed = new System.Windows.Forms.CheckBox();
			this.cboDistRed = new System.Windows.Forms.ComboBox();
			this.lblDistRed = new System.Windows.Forms.Label();
			this.lblAdjType = new System.Windows.Forms.Label();
			this.lblSurveyTypeInfo = new System.Windows.Forms.Label();
			this.cboAdjTypePla = new System.Windows.Forms.ComboBox();
			this.txtRobustPla = new System.Windows.Forms.TextBox();
			this.lblConfigPla = new System.Windows.Forms.Label();
			this.tabConfig = new System.Windows.Forms.TabPage();
			this.grpAdjFreeDef = new System.Windows.Forms.GroupBox();
			this.chkFreeAdjMesFile = new System.Windows.Forms.CheckBox();
			this.chkAdjFreeMesGen = new System.Windows.Forms.CheckBox();
			this.txtAdjFreeMes = new System.Windows.Forms.TextBox();
			this.cboAdjFreeModeAlt = new System.Windows.Forms.ComboBox();
			this.cboAdjFreeModePla = new System.Windows.Forms.ComboBox();
			this.lblAdjFreeMode = new System.Windows.Forms.Label();
			this.lblFreeNote = new System.Windows.Forms.Label();
			this.cboFreeFixedPtAlt = new System.Windows.Forms.ComboBox();
			this.lblFreeAziTypeVal = new System.Windows.Forms.Label();
			this.cboFreeAziType = new System.Windows.Forms.ComboBox();
			this.txtFreeAziValue = new System.Windows.Forms.TextBox();
			this.cboFreeAziPt = new System.Windows.Forms.ComboBox();
			this.lblFreeAziPt = new System.Windows.Forms.Label();
			this.cboFreeFixedPtPla = new System.Windows.Forms.ComboBox();
			this.lblFreeFixedPt = new System.Windows.Forms.Label();
			this.lblFreeNotePla = new System.Windows.Forms.Label();
			this.lblFreeNoteAlt = new System.Windows.Forms.Label();
			this.panLocked = new System.Windows.Forms.Panel();
			this.lblLocked = new System.Windows.Forms.Label();
			this.grpEnd = new System.Windows.Forms.GroupBox();
			this.numIterAlt = new System.Windows.Forms.NumericUpDown();
			this.numIterPla = new System.Windows.Forms.NumericUpDown();
			this.txtBreakOffAlt = new System.Windows.Forms.TextBox();
			this.lblBreakOff = new System.Windows.Forms.Label();
			this.lblIterations = new System.Windows.Forms.Label();
			this.txtBreakOffPla = new System.Windows.Forms.TextBox();
			this.lblConfigAlt = new System.Windows.Forms.Label();
			this.grpAdjType = new System.Windows.Forms.GroupBox();
			this.txtRobustAlt = new System.Windows.Forms.TextBox();
			this.chkRobustAlt = new System.Windows.Forms.CheckBox();
			this.chkRobustPla = new System.Windows.Forms.CheckBox();
			this.lblRobust = new System.Windows.Forms.Label();
			this.chkPreanaAlt = new System.Windows.Forms.CheckBox();
			this.lblPreana = new System.Windows.Forms.Label();
			this.cboAdjTypeAlt = new System.Windows.Forms.ComboBox();
			this.tabParameters = new System.Windows.Forms.TabControl();
			this.tabStochastic = new System.Windows.Forms.TabPage();
			this.tabStoch = new System.Windows.Forms.TabControl();
			this.tabStochPla = new System.Windows.Forms.TabPage();
			this.grpStdDevPla = new System.Windows.Forms.GroupBox();
			this.cboStdDevDistInstr = new System.Windows.Forms.ComboBox();
			this.lblStdDevDistInstr = new System.Windows.Forms.Label();
			this.txtStdDevCoordPla = new System.Windows.Forms.TextBox();
			this.lblStdDevCoordPla = new System.Windows.Forms.Label();
			this.txtStdDevGnssPla = new System.Windows.Forms.TextBox();
			this.lblStdDevGnssPla = new System.Windows.Forms.Label();
			this.lblStdDevAdvice = new System.Windows.Forms.Label();
			this.lblStdDevDistC = new System.Windows.Forms.Label();
			this.txtStdDevDistC = new System.Windows.Forms.TextBox();
			this.txtStdDevDistB = new System.Windows.Forms.TextBox();
			this.lblStdDevDistB = new System.Windows.Forms.Label();
			this.lblStdDevDistA = new System.Windows.Forms.Label();
			this.txtStdDevDistA = new System.Windows.Forms.TextBox();
			this.lblStdDevDist = new System.Windows.Forms.Label();
			this.txtStdDevAzi = new System.Windows.Forms.TextBox();
			this.lblStdDevAzi = new System.Windows.Forms.Label();
			this.txtStdDevDir = new System.Windows.Forms.TextBox();
			this.lblStdDevDir = new System.Windows.Forms.Label();
			this.lblStdDevCenter = new System.Windows.Forms.Label();
			this.txtStdDevCenter = new System.Windows.Forms.TextBox();
			this.grpGroups = new System.Windows.Forms.GroupBox();
			this.tabGroups = new System.Windows.Forms.TabControl();
			this.tabGroupsDirAzi = new System.Windows.Forms.TabPage();
			this.gridGroupsDir = new SourceGrid.Grid();
			this.ctxtMnuGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxtMnuGroupCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuGroupAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuGroupIns = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuGroupDel = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuGroupClear = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuGroupSort = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuGroupSortAsc = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuGroupSortDesc = new System.Windows.Forms.ToolStripMenuItem();
			this.lblGroupsAzi = new System.Windows.Forms.Label();
			this.lblGroupsDir = new System.Windows.Forms.Label();
			this.gridGroupsAzi = new SourceGrid.Grid();
			this.tabGroupsDist = new System.Windows.Forms.TabPage();
			this.lblStochCorrAdvice = new System.Windows.Forms.Label();
			this.lblCorrScale = new System.Windows.Forms.Label();
			this.lblGroupsDist = new System.Windows.Forms.Label();
			this.lblCorrAdd = new System.Windows.Forms.Label();
			this.gridCorrScale = new SourceGrid.Grid();
			this.gridCorrAdd = new SourceGrid.Grid();
			this.gridGroupsDist = new SourceGrid.Grid();
			this.tabStochAlt = new System.Windows.Forms.TabPage();
			this.grpRefraction = new System.Windows.Forms.GroupBox();
			this.txtRefracCoeff = new System.Windows.Forms.TextBox();
			this.lblRefracCoeff = new System.Windows.Forms.Label();
			this.lblRefracStdDev = new System.Windows.Forms.Label();
			this.txtRefracStdDev = new System.Windows.Forms.TextBox();
			this.grpReciprocal = new System.Windows.Forms.GroupBox();
			this.cboReciprocalHandling = new System.Windows.Forms.ComboBox();
			this.lblReciprocalHandling = new System.Windows.Forms.Label();
			this.lblReciprocalFactor = new System.Windows.Forms.Label();
			this.txtReciprocalFactor = new System.Windows.Forms.TextBox();
			this.grpStdDevAlt = new System.Windows.Forms.GroupBox();
			this.txtStdDevCoordAlt = new System.Windows.Forms.TextBox();
			this.lblStdDevCoordAlt = new System.Windows.Forms.Label();
			this.txtStdDevGnssAlt = new System.Windows.Forms.TextBox();
			this.lblStdDevGnssAlt = new System.Windows.Forms.Label();
			this.txtStdDevGroupLevelling = new System.Windows.Forms.TextBox();
			this.lblStdDevGroupLevelling = new System.Windows.Forms.Label();
			this.txtStdDevHiHsInacc = new System.Windows.Forms.TextBox();
			this.lblStdDevHiHsInacc = new System.Windows.Forms.Label();
			this.lblStdDevHiHsAcc = new System.Windows.Forms.Label();
			this.txtStdDevHiHsAcc = new System.Windows.Forms.TextBox();
			this.txtStdDevVertDistInacc = new System.Windows.Forms.TextBox();
			this.lblStdDevVertDistInacc = new System.Windows.Forms.Label();
			this.txtStdDevVert = new System.Windows.Forms.TextBox();
			this.lblStdDevVert = new System.Windows.Forms.Label();
			this.lblStdDevVertDistAcc = new System.Windows.Forms.Label();
			this.txtStdDevVertDistAcc = new System.Windows.Forms.TextBox();
			this.tabReliability = new System.Windows.Forms.TabPage();
			this.grpRelExt = new System.Windows.Forms.GroupBox();
			this.lblRelCalcMethod = new System.Windows.Forms.Label();
			this.cboRelCalcMethod = new System.Windows.Forms.ComboBox();
			this.grpRelRelative = new System.Windows.Forms.GroupBox();
			this.tabRelativeErrReliability = new System.Windows.Forms.TabControl();
			this.tabRelativeErrReliabilityPla = new System.Windows.Forms.TabPage();
			this.btnRelRectEdit = new System.Windows.Forms.Button();
			this.btnRelRectDel = new System.Windows.Forms.Button();
			this.btnRelRectAdd = new System.Windows.Forms.Button();
			this.gridRelRect = new SourceGrid.Grid();
			this.ctxtMnuRelRect = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxtMnuRelRectCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelRectSep0 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuRelRectAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelRectIns = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelRectDel = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelRectSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuRelRectClear = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelRectSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuRelRectSort = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelRectSortAsc = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelRectSortDesc = new System.Windows.Forms.ToolStripMenuItem();
			this.lblRelativeRectangles = new System.Windows.Forms.Label();
			this.lblRelativeEllipses = new System.Windows.Forms.Label();
			this.btnRelEllEdit = new System.Windows.Forms.Button();
			this.btnRelEllDel = new System.Windows.Forms.Button();
			this.btnRelEllAdd = new System.Windows.Forms.Button();
			this.gridRelEll = new SourceGrid.Grid();
			this.ctxtMnuRelEll = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxtMnuRelEllCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelEllSep0 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuRelEllAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelEllIns = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelEllDel = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelEllSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuRelEllClear = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelEllSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuRelEllSort = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelEllSortAsc = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelEllSortDesc = new System.Windows.Forms.ToolStripMenuItem();
			this.tabRelativeErrReliabilityAlt = new System.Windows.Forms.TabPage();
			this.btnRelReliabilityAltEdit = new System.Windows.Forms.Button();
			this.btnRelReliabilityAltDel = new System.Windows.Forms.Button();
			this.btnRelReliabilityAltAdd = new System.Windows.Forms.Button();
			this.gridRelReliabilityAlt = new SourceGrid.Grid();
			this.ctxtMnuRelReliabilityAlt = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxtMnuRelReliabilityAltCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelReliabilityAltSep0 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuRelReliabilityAltAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelReliabilityAltIns = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelReliabilityAltDel = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelReliabilityAltSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuRelReliabilityAltClear = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelReliabilityAltSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuRelReliabilityAltSort = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelReliabilityAltSortAsc = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelReliabilityAltSortDesc = new System.Windows.Forms.ToolStripMenuItem();
			this.lblRelativeReliabilitiesAlt = new System.Windows.Forms.Label();
			this.btnRelErrAltEdit = new System.Windows.Forms.Button();
			this.btnRelErrAltDel = new System.Windows.Forms.Button();
			this.btnRelErrAltAdd = new System.Windows.Forms.Button();
			this.gridRelErrAlt = new SourceGrid.Grid();
			this.ctxtMnuRelErrAlt = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxtMnuRelErrAltCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelErrAltSep0 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuRelErrAltAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelErrAltIns = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelErrAltDel = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelErrAltSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuRelErrAltClear = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelErrAltSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxtMnuRelErrAltSort = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelErrAltSortAsc = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxtMnuRelErrAltSortDesc = new System.Windows.Forms.ToolStripMenuItem();
			this.lblRelativeErrorsAlt = new System.Windows.Forms.Label();
			this.grpRelCadastral = new System.Windows.Forms.GroupBox();
			this.chkRelAv93 = new System.Windows.Forms.CheckBox();
			this.cboRelCat = new System.Windows.Forms.ComboBox();
			this.cboRelTol = new System.Windows.Forms.ComboBox();
			this.lblRelCat = new System.Windows.Forms.Label();
			this.lblRelTol = new System.Windows.Forms.Label();
			this.grpRelInt = new System.Windows.Forms.GroupBox();
			this.lblRelChi2Equal = new System.Windows.Forms.Label();
			this.txtRelChi2Alt = new System.Windows.Forms.TextBox();
			this.txtRelWiAlt = new System.Windows.Forms.TextBox();
			this.txtRelWiPla = new System.Windows.Forms.TextBox();
			this.txtRelChi2Pla = new System.Windows.Forms.TextBox();
			this.txtRelErr2ndAlt = new System.Windows.Forms.TextBox();
			this.lblRelLimit = new System.Windows.Forms.Label();
			this.lblRelAlt = new System.Windows.Forms.Label();
			this.lblRelPla = new System.Windows.Forms.Label();
			this.lblRelErr2nd = new System.Windows.Forms.Label();
			this.txtRelErr2ndPla = new System.Windows.Forms.TextBox();
			this.lblRelChi2 = new System.Windows.Forms.Label();
			this.lblRelWi = new System.Windows.Forms.Label();
			this.grpRelConfidence = new System.Windows.Forms.GroupBox();
			this.cboRelConfidence = new System.Windows.Forms.ComboBox();
			this.lblRelConfidence = new System.Windows.Forms.Label();
			this.tabOutput = new System.Windows.Forms.TabPage();
			this.grpOutContent = new System.Windows.Forms.GroupBox();
			this.chkOutISUnits = new System.Windows.Forms.CheckBox();
			this.numOutOldPrnLpp = new System.Windows.Forms.NumericUpDown();
			this.txtOutTitle2 = new System.Windows.Forms.TextBox();
			this.txtOutTitle1 = new System.Windows.Forms.TextBox();
			this.lblOutTitle2 = new System.Windows.Forms.Label();
			this.lblOutTitle1 = new System.Windows.Forms.Label();
			this.chkOutCoeffMat = new System.Windows.Forms.CheckBox();
			this.chkOutVarCovarMat = new System.Windows.Forms.CheckBox();
			this.chkOutNormalMat = new System.Windows.Forms.CheckBox();
			this.chkOutOldPrn = new System.Windows.Forms.CheckBox();
			this.cboOutLang = new System.Windows.Forms.ComboBox();
			this.lblOutOldPrnLpp = new System.Windows.Forms.Label();
			this.lblOutLang = new System.Windows.Forms.Label();
			this.txtDataset = new System.Windows.Forms.TextBox();
			this.lblDataset = new System.Windows.Forms.Label();
			this.lblSurveyType = new System.Windows.Forms.Label();
			this.cboSurveyType = new System.Windows.Forms.ComboBox();
			this.ctxtMnuSuppPts.SuspendLayout();
			this.tabDatum.SuspendLayout();
			this.grpCoordFile.SuspendLayout();
			this.grpFundPoint.SuspendLayout();
			this.grpPoints.SuspendLayout();
			this.grpProj.SuspendLayout();
			this.panBottom.SuspendLayout();
			this.mnuShortcuts.SuspendLayout();
			this.tabFunctional.SuspendLayout();
			this.grpGnss.SuspendLayout();
			this.ctxtMnuGnss.SuspendLayout();
			this.grpOptParam.SuspendLayout();
			this.tabConfig.SuspendLayout();
			this.grpAdjFreeDef.SuspendLayout();
			this.panLocked.SuspendLayout();
			this.grpEnd.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numIterAlt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numIterPla)).BeginInit();
			this.grpAdjType.SuspendLayout();
			this.tabParameters.SuspendLayout();
			this.tabStochastic.SuspendLayout();
			this.tabStoch.SuspendLayout();
			this.tabStochPla.SuspendLayout();
			this.grpStdDevPla.SuspendLayout();
			this.grpGroups.SuspendLayout();
			this.tabGroups.SuspendLayout();
			this.tabGroupsDirAzi.SuspendLayout();
			this.ctxtMnuGroup.SuspendLayout();
			this.tabGroupsDist.SuspendLayout();
			this.tabStochAlt.SuspendLayout();
			this.grpRefraction.SuspendLayout();
			this.grpReciprocal.SuspendLayout();
			this.grpStdDevAlt.SuspendLayout();
			this.tabReliability.SuspendLayout();
			this.grpRelExt.SuspendLayout();
			this.grpRelRelative.SuspendLayout();
			this.tabRelativeErrReliability.SuspendLayout();
			this.tabRelativeErrReliabilityPla.SuspendLayout();
			this.ctxtMnuRelRect.SuspendLayout();
			this.ctxtMnuRelEll.SuspendLayout();
			this.tabRelativeErrReliabilityAlt.SuspendLayout();
			this.ctxtMnuRelReliabilityAlt.SuspendLayout();
			this.ctxtMnuRelErrAlt.SuspendLayout();
			this.grpRelCadastral.SuspendLayout();
			this.grpRelInt.SuspendLayout();
			this.grpRelConfidence.SuspendLayout();
			this.tabOutput.SuspendLayout();
			this.grpOutContent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numOutOldPrnLpp)).BeginInit();
			this.SuspendLayout();
			// 
			// mnuShortcutInsertAbove
			// 
			this.mnuShortcutInsertAbove.Name = "mnuShortcutInsertAbove";
			this.mnuShortcutInsertAbove.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert;
			this.mnuShortcutInsertAbove.Size = new System.Drawing.Size(273, 22);
			this.mnuShortcutInsertAbove.Text = "Insert row(s) above selection";
			this.mnuShortcutInsertAbove.Click += new System.EventHandler(this.mnuShortcutInsertAbove_Click);
			// 
			// cboCoordinateFile
			// 
			this.cboCoordinateFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.cboCoordinateFile.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboCoordinateFile.FormattingEnabled = true;
			this.cboCoordinateFile.Location = new System.Drawing.Point(16, 24);
			this.cboCoordinateFile.Name = "cboCoordinateFile";
			this.cboCoordinateFile.Size = new System.Drawing.Size(768, 21);
			this.cboCoordinateFile.TabIndex = 101;
			this.cboCoordinateFile.SelectedIndexChanged += new System.EventHandler(this.cboCoordinateFile_SelectedIndexChanged);
			this.cboCoordinateFile.TextChanged += new System.EventHandler(this.cboCoordinateFile_TextChanged);
			// 
			// ctxtMnuSuppPts
			// 
			this.ctxtMnuSuppPts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ctxtMnuSuppPtsReload,
				this.ctxtMnuSuppPtsSep1,
				this.ctxtMnuSuppPtsCopy,
				this.ctxtMnuSuppPtsSep2,
				this.ctxtMnuSuppPtsCheckAll,
				this.ctxtMnuSuppPtsDelAll,
				this.ctxtMnuSuppPtsSep3,
				this.ctxtMnuSuppPtsSort,
				this.ctxtMnuSuppPtsCheck,
				this.ctxtMnuSuppPtsEdit});
			this.ctxtMnuSuppPts.Name = "ctxtMnuSuppPts";
			this.ctxtMnuSuppPts.Size = new System.Drawing.Size(293, 176);
			this.ctxtMnuSuppPts.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuSuppPts_Opening);
			// 
			// ctxtMnuSuppPtsReload
			// 
			this.ctxtMnuSuppPtsReload.Enabled = false;
			this.ctxtMnuSuppPtsReload.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_search;
			this.ctxtMnuSuppPtsReload.Name = "ctxtMnuSuppPtsReload";
			this.ctxtMnuSuppPtsReload.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5;
			this.ctxtMnuSuppPtsReload.Size = new System.Drawing.Size(292, 22);
			this.ctxtMnuSuppPtsReload.Text = "(Re)load points from file";
			this.ctxtMnuSuppPtsReload.Click += new System.EventHandler(this.ctxtMnuSuppPtsReload_Click);
			// 
			// ctxtMnuSuppPtsSep1
			// 
			this.ctxtMnuSuppPtsSep1.Name = "ctxtMnuSuppPtsSep1";
			this.ctxtMnuSuppPtsSep1.Size = new System.Drawing.Size(289, 6);
			// 
			// ctxtMnuSuppPtsCopy
			// 
			this.ctxtMnuSuppPtsCopy.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.clipboard_add;
			this.ctxtMnuSuppPtsCopy.Name = "ctxtMnuSuppPtsCopy";
			this.ctxtMnuSuppPtsCopy.Size = new System.Drawing.Size(292, 22);
			this.ctxtMnuSuppPtsCopy.Text = "Copy support list to clipboard";
			this.ctxtMnuSuppPtsCopy.Click += new System.EventHandler(this.ctxtMnuSuppPtsCopy_Click);
			// 
			// ctxtMnuSuppPtsSep2
			// 
			this.ctxtMnuSuppPtsSep2.Name = "ctxtMnuSuppPtsSep2";
			this.ctxtMnuSuppPtsSep2.Size = new System.Drawing.Size(289, 6);
			// 
			// ctxtMnuSuppPtsCheckAll
			// 
			this.ctxtMnuSuppPtsCheckAll.Enabled = false;
			this.ctxtMnuSuppPtsCheckAll.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.check_uncheck;
			this.ctxtMnuSuppPtsCheckAll.Name = "ctxtMnuSuppPtsCheckAll";
			this.ctxtMnuSuppPtsCheckAll.Size = new System.Drawing.Size(292, 22);
			this.ctxtMnuSuppPtsCheckAll.Text = "(De)activate all points";
			this.ctxtMnuSuppPtsCheckAll.Click += new System.EventHandler(this.ctxtMnuSuppPtsCheckAll_Click);
			// 
			// ctxtMnuSuppPtsDelAll
			// 
			this.ctxtMnuSuppPtsDelAll.Enabled = false;
			this.ctxtMnuSuppPtsDelAll.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.bin_full;
			this.ctxtMnuSuppPtsDelAll.Name = "ctxtMnuSuppPtsDelAll";
			this.ctxtMnuSuppPtsDelAll.Size = new System.Drawing.Size(292, 22);
			this.ctxtMnuSuppPtsDelAll.Text = "Remove all points";
			this.ctxtMnuSuppPtsDelAll.Click += new System.EventHandler(this.ctxtMnuSuppPtsDelAll_Click);
			// 
			// ctxtMnuSuppPtsSep3
			// 
			this.ctxtMnuSuppPtsSep3.Name = "ctxtMnuSuppPtsSep3";
			this.ctxtMnuSuppPtsSep3.Size = new System.Drawing.Size(289, 6);
			// 
			// ctxtMnuSuppPtsSort
			// 
			this.ctxtMnuSuppPtsSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ctxtMnuSuppPtsSortAsc,
				this.ctxtMnuSuppPtsSortDesc});
			this.ctxtMnuSuppPtsSort.Enabled = false;
			this.ctxtMnuSuppPtsSort.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort;
			this.ctxtMnuSuppPtsSort.Name = "ctxtMnuSuppPtsSort";
			this.ctxtMnuSuppPtsSort.Size = new System.Drawing.Size(292, 22);
			this.ctxtMnuSuppPtsSort.Text = "Sort selection";
			// 
			// ctxtMnuSuppPtsSortAsc
			// 
			this.ctxtMnuSuppPtsSortAsc.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort_asc;
			this.ctxtMnuSuppPtsSortAsc.Name = "ctxtMnuSuppPtsSortAsc";
			this.ctxtMnuSuppPtsSortAsc.Size = new System.Drawing.Size(136, 22);
			this.ctxtMnuSuppPtsSortAsc.Text = "Ascending";
			this.ctxtMnuSuppPtsSortAsc.Click += new System.EventHandler(this.ctxtMnuSuppPtsSortAsc_Click);
			// 
			// ctxtMnuSuppPtsSortDesc
			// 
			this.ctxtMnuSuppPtsSortDesc.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort_desc;
			this.ctxtMnuSuppPtsSortDesc.Name = "ctxtMnuSuppPtsSortDesc";
			this.ctxtMnuSuppPtsSortDesc.Size = new System.Drawing.Size(136, 22);
			this.ctxtMnuSuppPtsSortDesc.Text = "Descending";
			this.ctxtMnuSuppPtsSortDesc.Click += new System.EventHandler(this.ctxtMnuSuppPtsSortDesc_Click);
			// 
			// ctxtMnuSuppPtsCheck
			// 
			this.ctxtMnuSuppPtsCheck.Enabled = false;
			this.ctxtMnuSuppPtsCheck.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.check_uncheck;
			this.ctxtMnuSuppPtsCheck.Name = "ctxtMnuSuppPtsCheck";
			this.ctxtMnuSuppPtsCheck.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space;
			this.ctxtMnuSuppPtsCheck.Size = new System.Drawing.Size(292, 22);
			this.ctxtMnuSuppPtsCheck.Text = "(De)activate selected point(s)";
			this.ctxtMnuSuppPtsCheck.Click += new System.EventHandler(this.ctxtMnuSuppPtsCheck_Click);
			// 
			// ctxtMnuSuppPtsEdit
			// 
			this.ctxtMnuSuppPtsEdit.Enabled = false;
			this.ctxtMnuSuppPtsEdit.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.table_edit;
			this.ctxtMnuSuppPtsEdit.Name = "ctxtMnuSuppPtsEdit";
			this.ctxtMnuSuppPtsEdit.Size = new System.Drawing.Size(292, 22);
			this.ctxtMnuSuppPtsEdit.Text = "Edit selected values...";
			this.ctxtMnuSuppPtsEdit.Visible = false;
			this.ctxtMnuSuppPtsEdit.Click += new System.EventHandler(this.ctxtMnuSuppPtsEdit_Click);
			// 
			// btnPointsFind
			// 
			this.btnPointsFind.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnPointsFind.Enabled = false;
			this.btnPointsFind.Location = new System.Drawing.Point(224, 392);
			this.btnPointsFind.Name = "btnPointsFind";
			this.btnPointsFind.Size = new System.Drawing.Size(82, 23);
			this.btnPointsFind.TabIndex = 105;
			this.btnPointsFind.Text = "Find...";
			this.btnPointsFind.UseVisualStyleBackColor = true;
			this.btnPointsFind.Click += new System.EventHandler(this.btnPointsFind_Click);
			// 
			// chkPreanaPla
			// 
			this.chkPreanaPla.AutoSize = true;
			this.chkPreanaPla.Location = new System.Drawing.Point(216, 48);
			this.chkPreanaPla.Name = "chkPreanaPla";
			this.chkPreanaPla.Size = new System.Drawing.Size(15, 14);
			this.chkPreanaPla.TabIndex = 13;
			this.chkPreanaPla.UseVisualStyleBackColor = true;
			this.chkPreanaPla.CheckedChanged += new System.EventHandler(this.chkPreanaPla_CheckedChanged);
			// 
			// lblTransTol
			// 
			this.lblTransTol.Enabled = false;
			this.lblTransTol.Location = new System.Drawing.Point(288, 40);
			this.lblTransTol.Name = "lblTransTol";
			this.lblTransTol.Size = new System.Drawing.Size(112, 16);
			this.lblTransTol.TabIndex = 61;
			this.lblTransTol.Text = "Tolerance coefficient:";
			// 
			// tabDatum
			// 
			this.tabDatum.Controls.Add(this.grpCoordFile);
			this.tabDatum.Controls.Add(this.grpFundPoint);
			this.tabDatum.Controls.Add(this.grpPoints);
			this.tabDatum.Controls.Add(this.grpProj);
			this.tabDatum.Location = new System.Drawing.Point(4, 22);
			this.tabDatum.Name = "tabDatum";
			this.tabDatum.Size = new System.Drawing.Size(912, 534);
			this.tabDatum.TabIndex = 2;
			this.tabDatum.Text = "Datum / Fixed and new points";
			this.tabDatum.UseVisualStyleBackColor = true;
			// 
			// grpCoordFile
			// 
			this.grpCoordFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpCoordFile.Controls.Add(this.cboCoordinateFile);
			this.grpCoordFile.Controls.Add(this.btnCoordinateFile);
			this.grpCoordFile.Controls.Add(this.btnPointsReload);
			this.grpCoordFile.Location = new System.Drawing.Point(16, 16);
			this.grpCoordFile.Name = "grpCoordFile";
			this.grpCoordFile.Size = new System.Drawing.Size(880, 64);
			this.grpCoordFile.TabIndex = 1223;
			this.grpCoordFile.TabStop = false;
			this.grpCoordFile.Text = "Coordinates file";
			// 
			// btnCoordinateFile
			// 
			this.btnCoordinateFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnCoordinateFile.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.folder_open;
			this.btnCoordinateFile.Location = new System.Drawing.Point(792, 24);
			this.btnCoordinateFile.Name = "btnCoordinateFile";
			this.btnCoordinateFile.Size = new System.Drawing.Size(32, 24);
			this.btnCoordinateFile.TabIndex = 102;
			this.btnCoordinateFile.UseVisualStyleBackColor = true;
			this.btnCoordinateFile.Click += new System.EventHandler(this.btnCoordinateFile_Click);
			// 
			// btnPointsReload
			// 
			this.btnPointsReload.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnPointsReload.Enabled = false;
			this.btnPointsReload.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.arrow_double;
			this.btnPointsReload.Location = new System.Drawing.Point(832, 24);
			this.btnPointsReload.Name = "btnPointsReload";
			this.btnPointsReload.Size = new System.Drawing.Size(32, 24);
			this.btnPointsReload.TabIndex = 103;
			this.btnPointsReload.UseVisualStyleBackColor = true;
			this.btnPointsReload.Click += new System.EventHandler(this.btnPointsReload_Click);
			// 
			// grpFundPoint
			// 
			this.grpFundPoint.Controls.Add(this.txtFundPtH);
			this.grpFundPoint.Controls.Add(this.txtFundPtN);
			this.grpFundPoint.Controls.Add(this.lblFundPtH);
			this.grpFundPoint.Controls.Add(this.lblFundPtN);
			this.grpFundPoint.Controls.Add(this.radFundPtValues);
			this.grpFundPoint.Controls.Add(this.radFundPtCog);
			this.grpFundPoint.Controls.Add(this.txtFundPtE);
			this.grpFundPoint.Controls.Add(this.lblFundPtE);
			this.grpFundPoint.Controls.Add(this.lblFundPtCoord);
			this.grpFundPoint.Controls.Add(this.txtFundPtName);
			this.grpFundPoint.Controls.Add(this.lblFundPtName);
			this.grpFundPoint.Location = new System.Drawing.Point(16, 224);
			this.grpFundPoint.Name = "grpFundPoint";
			this.grpFundPoint.Size = new System.Drawing.Size(336, 200);
			this.grpFundPoint.TabIndex = 1222;
			this.grpFundPoint.TabStop = false;
			this.grpFundPoint.Text = "Fundamental point";
			// 
			// txtFundPtH
			// 
			this.txtFundPtH.Location = new System.Drawing.Point(216, 168);
			this.txtFundPtH.MaxLength = 11;
			this.txtFundPtH.Name = "txtFundPtH";
			this.txtFundPtH.Size = new System.Drawing.Size(104, 20);
			this.txtFundPtH.TabIndex = 1237;
			// 
			// txtFundPtN
			// 
			this.txtFundPtN.Location = new System.Drawing.Point(216, 144);
			this.txtFundPtN.MaxLength = 11;
			this.txtFundPtN.Name = "txtFundPtN";
			this.txtFundPtN.Size = new System.Drawing.Size(104, 20);
			this.txtFundPtN.TabIndex = 1236;
			// 
			// lblFundPtH
			// 
			this.lblFundPtH.Location = new System.Drawing.Point(64, 168);
			this.lblFundPtH.Name = "lblFundPtH";
			this.lblFundPtH.Size = new System.Drawing.Size(120, 16);
			this.lblFundPtH.TabIndex = 1235;
			this.lblFundPtH.Text = "Height (H/h) [m]:";
			// 
			// lblFundPtN
			// 
			this.lblFundPtN.Location = new System.Drawing.Point(64, 144);
			this.lblFundPtN.Name = "lblFundPtN";
			this.lblFundPtN.Size = new System.Drawing.Size(120, 16);
			this.lblFundPtN.TabIndex = 1234;
			this.lblFundPtN.Text = "North (N/x) [m]:";
			// 
			// radFundPtValues
			// 
			this.radFundPtValues.AutoSize = true;
			this.radFundPtValues.Checked = true;
			this.radFundPtValues.Location = new System.Drawing.Point(40, 96);
			this.radFundPtValues.Name = "radFundPtValues";
			this.radFundPtValues.Size = new System.Drawing.Size(87, 17);
			this.radFundPtValues.TabIndex = 1233;
			this.radFundPtValues.TabStop = true;
			this.radFundPtValues.Text = "Fixed values:";
			this.radFundPtValues.UseVisualStyleBackColor = true;
			this.radFundPtValues.CheckedChanged += new System.EventHandler(this.radFundPtValues_CheckedChanged);
			// 
			// radFundPtCog
			// 
			this.radFundPtCog.AutoSize = true;
			this.radFundPtCog.Enabled = false;
			this.radFundPtCog.Location = new System.Drawing.Point(40, 72);
			this.radFundPtCog.Name = "radFundPtCog";
			this.radFundPtCog.Size = new System.Drawing.Size(233, 17);
			this.radFundPtCog.TabIndex = 1232;
			this.radFundPtCog.Text = "Center of gravity (of all fixed and new points)";
			this.radFundPtCog.UseVisualStyleBackColor = true;
			this.radFundPtCog.CheckedChanged += new System.EventHandler(this.radFundPtCog_CheckedChanged);
			// 
			// txtFundPtE
			// 
			this.txtFundPtE.Location = new System.Drawing.Point(216, 120);
			this.txtFundPtE.MaxLength = 11;
			this.txtFundPtE.Name = "txtFundPtE";
			this.txtFundPtE.Size = new System.Drawing.Size(104, 20);
			this.txtFundPtE.TabIndex = 1231;
			// 
			// lblFundPtE
			// 
			this.lblFundPtE.Location = new System.Drawing.Point(64, 120);
			this.lblFundPtE.Name = "lblFundPtE";
			this.lblFundPtE.Size = new System.Drawing.Size(120, 16);
			this.lblFundPtE.TabIndex = 1230;
			this.lblFundPtE.Text = "East (E/y) [m]:";
			// 
			// lblFundPtCoord
			// 
			this.lblFundPtCoord.Location = new System.Drawing.Point(16, 48);
			this.lblFundPtCoord.Name = "lblFundPtCoord";
			this.lblFundPtCoord.Size = new System.Drawing.Size(192, 16);
			this.lblFundPtCoord.TabIndex = 41;
			this.lblFundPtCoord.Text = "Coordinates:";
			// 
			// txtFundPtName
			// 
			this.txtFundPtName.Location = new System.Drawing.Point(216, 24);
			this.txtFundPtName.MaxLength = 8;
			this.txtFundPtName.Name = "txtFundPtName";
			this.txtFundPtName.Size = new System.Drawing.Size(104, 20);
			this.txtFundPtName.TabIndex = 40;
			// 
			// lblFundPtName
			// 
			this.lblFundPtName.Location = new System.Drawing.Point(16, 24);
			this.lblFundPtName.Name = "lblFundPtName";
			this.lblFundPtName.Size = new System.Drawing.Size(192, 16);
			this.lblFundPtName.TabIndex = 39;
			this.lblFundPtName.Text = "Name:";
			// 
			// grpPoints
			// 
			this.grpPoints.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpPoints.Controls.Add(this.gridPoints);
			this.grpPoints.Controls.Add(this.lblPointsCount);
			this.grpPoints.Controls.Add(this.btnPoints);
			this.grpPoints.Controls.Add(this.btnPointsFind);
			this.grpPoints.Location = new System.Drawing.Point(368, 88);
			this.grpPoints.Name = "grpPoints";
			this.grpPoints.Size = new System.Drawing.Size(528, 432);
			this.grpPoints.TabIndex = 1221;
			this.grpPoints.TabStop = false;
			this.grpPoints.Text = "Fixed and new points";
			// 
			// gridPoints
			// 
			this.gridPoints.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gridPoints.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridPoints.ContextMenuStrip = this.ctxtMnuSuppPts;
			this.gridPoints.EnableEdit = true;
			this.gridPoints.EnableSort = true;
			this.gridPoints.Location = new System.Drawing.Point(16, 24);
			this.gridPoints.Name = "gridPoints";
			this.gridPoints.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridPoints.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridPoints.Size = new System.Drawing.Size(496, 360);
			this.gridPoints.TabIndex = 104;
			this.gridPoints.TabStop = true;
			this.gridPoints.ToolTipText = "";
			this.gridPoints.VScrollPositionChanged += new SourceGrid.ScrollPositionChangedEventHandler(this.gridPoints_VScrollPositionChanged);
			this.gridPoints.MouseEnter += new System.EventHandler(this.gridPoints_MouseEnter);
			this.gridPoints.MouseLeave += new System.EventHandler(this.gridPoints_MouseLeave);
			// 
			// lblPointsCount
			// 
			this.lblPointsCount.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblPointsCount.Location = new System.Drawing.Point(16, 392);
			this.lblPointsCount.Name = "lblPointsCount";
			this.lblPointsCount.Size = new System.Drawing.Size(200, 32);
			this.lblPointsCount.TabIndex = 67;
			// 
			// btnPoints
			// 
			this.btnPoints.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnPoints.Location = new System.Drawing.Point(312, 392);
			this.btnPoints.Name = "btnPoints";
			this.btnPoints.Size = new System.Drawing.Size(200, 23);
			this.btnPoints.TabIndex = 106;
			this.btnPoints.Text = "Edit support points list...";
			this.btnPoints.UseVisualStyleBackColor = true;
			this.btnPoints.Click += new System.EventHandler(this.btnSupportPts_Click);
			// 
			// grpProj
			// 
			this.grpProj.Controls.Add(this.lblEllipsoidName);
			this.grpProj.Controls.Add(this.lblEllipsoidE2);
			this.grpProj.Controls.Add(this.lblEllipsoidA);
			this.grpProj.Controls.Add(this.txtEllipsoidE2);
			this.grpProj.Controls.Add(this.txtEllipsoidA);
			this.grpProj.Controls.Add(this.lblEllipsoid);
			this.grpProj.Controls.Add(this.cboRefSys);
			this.grpProj.Controls.Add(this.lblRefSys);
			this.grpProj.Location = new System.Drawing.Point(16, 88);
			this.grpProj.Name = "grpProj";
			this.grpProj.Size = new System.Drawing.Size(336, 128);
			this.grpProj.TabIndex = 1220;
			this.grpProj.TabStop = false;
			this.grpProj.Text = "Projection system";
			// 
			// lblEllipsoidName
			// 
			this.lblEllipsoidName.Location = new System.Drawing.Point(216, 48);
			this.lblEllipsoidName.Name = "lblEllipsoidName";
			this.lblEllipsoidName.Size = new System.Drawing.Size(112, 16);
			this.lblEllipsoidName.TabIndex = 1231;
			// 
			// lblEllipsoidE2
			// 
			this.lblEllipsoidE2.Enabled = false;
			this.lblEllipsoidE2.Location = new System.Drawing.Point(40, 96);
			this.lblEllipsoidE2.Name = "lblEllipsoidE2";
			this.lblEllipsoidE2.Size = new System.Drawing.Size(152, 16);
			this.lblEllipsoidE2.TabIndex = 1230;
			this.lblEllipsoidE2.Text = "First eccentricity squared (e²):";
			// 
			// lblEllipsoidA
			// 
			this.lblEllipsoidA.Enabled = false;
			this.lblEllipsoidA.Location = new System.Drawing.Point(40, 72);
			this.lblEllipsoidA.Name = "lblEllipsoidA";
			this.lblEllipsoidA.Size = new System.Drawing.Size(152, 16);
			this.lblEllipsoidA.TabIndex = 1229;
			this.lblEllipsoidA.Text = "Semi major-axis (a) [m]:";
			// 
			// txtEllipsoidE2
			// 
			this.txtEllipsoidE2.Enabled = false;
			this.txtEllipsoidE2.Location = new System.Drawing.Point(216, 93);
			this.txtEllipsoidE2.MaxLength = 14;
			this.txtEllipsoidE2.Name = "txtEllipsoidE2";
			this.txtEllipsoidE2.Size = new System.Drawing.Size(104, 20);
			this.txtEllipsoidE2.TabIndex = 39;
			this.txtEllipsoidE2.TextChanged += new System.EventHandler(this.txtEllipsoidE2_TextChanged);
			// 
			// txtEllipsoidA
			// 
			this.txtEllipsoidA.Enabled = false;
			this.txtEllipsoidA.Location = new System.Drawing.Point(216, 69);
			this.txtEllipsoidA.MaxLength = 11;
			this.txtEllipsoidA.Name = "txtEllipsoidA";
			this.txtEllipsoidA.Size = new System.Drawing.Size(104, 20);
			this.txtEllipsoidA.TabIndex = 38;
			this.txtEllipsoidA.TextChanged += new System.EventHandler(this.txtEllipsoidA_TextChanged);
			// 
			// lblEllipsoid
			// 
			this.lblEllipsoid.Enabled = false;
			this.lblEllipsoid.Location = new System.Drawing.Point(16, 48);
			this.lblEllipsoid.Name = "lblEllipsoid";
			this.lblEllipsoid.Size = new System.Drawing.Size(192, 16);
			this.lblEllipsoid.TabIndex = 37;
			this.lblEllipsoid.Text = "Ellipsoid parameters:";
			// 
			// cboRefSys
			// 
			this.cboRefSys.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboRefSys.DropDownWidth = 248;
			this.cboRefSys.FormattingEnabled = true;
			this.cboRefSys.Location = new System.Drawing.Point(216, 24);
			this.cboRefSys.Name = "cboRefSys";
			this.cboRefSys.Size = new System.Drawing.Size(104, 21);
			this.cboRefSys.TabIndex = 36;
			this.cboRefSys.SelectedIndexChanged += new System.EventHandler(this.cboRefSys_SelectedIndexChanged);
			// 
			// lblRefSys
			// 
			this.lblRefSys.Location = new System.Drawing.Point(16, 24);
			this.lblRefSys.Name = "lblRefSys";
			this.lblRefSys.Size = new System.Drawing.Size(192, 16);
			this.lblRefSys.TabIndex = 35;
			this.lblRefSys.Text = "Reference system:";
			// 
			// btnReset
			// 
			this.btnReset.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnReset.Location = new System.Drawing.Point(8, 8);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(80, 23);
			this.btnReset.TabIndex = 29;
			this.btnReset.Text = "Reset";
			this.btnReset.UseVisualStyleBackColor = true;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// panBottom
			// 
			this.panBottom.Controls.Add(this.btnExport);
			this.panBottom.Controls.Add(this.btnImport);
			this.panBottom.Controls.Add(this.btnReset);
			this.panBottom.Controls.Add(this.btnCancel);
			this.panBottom.Controls.Add(this.btnOk);
			this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panBottom.Location = new System.Drawing.Point(0, 673);
			this.panBottom.Name = "panBottom";
			this.panBottom.Size = new System.Drawing.Size(938, 40);
			this.panBottom.TabIndex = 71;
			// 
			// btnExport
			// 
			this.btnExport.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnExport.Location = new System.Drawing.Point(428, 8);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(80, 23);
			this.btnExport.TabIndex = 30;
			this.btnExport.Text = "Export...";
			this.btnExport.UseVisualStyleBackColor = true;
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// btnImport
			// 
			this.btnImport.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnImport.Location = new System.Drawing.Point(340, 8);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(80, 23);
			this.btnImport.TabIndex = 28;
			this.btnImport.Text = "Import...";
			this.btnImport.UseVisualStyleBackColor = true;
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(848, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 27;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(760, 8);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 23);
			this.btnOk.TabIndex = 26;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// mnuShortcutAdd
			// 
			this.mnuShortcutAdd.Name = "mnuShortcutAdd";
			this.mnuShortcutAdd.ShortcutKeys = System.Windows.Forms.Keys.Insert;
			this.mnuShortcutAdd.Size = new System.Drawing.Size(273, 22);
			this.mnuShortcutAdd.Text = "Add row";
			this.mnuShortcutAdd.Click += new System.EventHandler(this.mnuShortcutAdd_Click);
			// 
			// mnuShortcut
			// 
			this.mnuShortcut.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuShortcutAdd,
				this.mnuShortcutAdd2,
				this.mnuShortcutInsertAbove,
				this.mnuShortcutRemove});
			this.mnuShortcut.Name = "mnuShortcut";
			this.mnuShortcut.Size = new System.Drawing.Size(166, 22);
			this.mnuShortcut.Text = "Invisible - for shortcuts keys";
			// 
			// mnuShortcutAdd2
			// 
			this.mnuShortcutAdd2.Name = "mnuShortcutAdd2";
			this.mnuShortcutAdd2.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Down;
			this.mnuShortcutAdd2.Size = new System.Drawing.Size(273, 22);
			this.mnuShortcutAdd2.Text = "Add row (2)";
			this.mnuShortcutAdd2.Click += new System.EventHandler(this.mnuShortcutAdd2_Click);
			// 
			// mnuShortcutRemove
			// 
			this.mnuShortcutRemove.Name = "mnuShortcutRemove";
			this.mnuShortcutRemove.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete;
			this.mnuShortcutRemove.Size = new System.Drawing.Size(273, 22);
			this.mnuShortcutRemove.Text = "Remove selected row(s)";
			this.mnuShortcutRemove.Click += new System.EventHandler(this.mnuShortcutRemove_Click);
			// 
			// mnuShortcuts
			// 
			this.mnuShortcuts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuShortcut});
			this.mnuShortcuts.Location = new System.Drawing.Point(0, 0);
			this.mnuShortcuts.Name = "mnuShortcuts";
			this.mnuShortcuts.Padding = new System.Windows.Forms.Padding(4, 1, 0, 1);
			this.mnuShortcuts.Size = new System.Drawing.Size(938, 24);
			this.mnuShortcuts.TabIndex = 72;
			this.mnuShortcuts.Text = "menuStrip1";
			this.mnuShortcuts.Visible = false;
			// 
			// tabFunctional
			// 
			this.tabFunctional.Controls.Add(this.grpGnss);
			this.tabFunctional.Controls.Add(this.grpOptParam);
			this.tabFunctional.Location = new System.Drawing.Point(4, 22);
			this.tabFunctional.Name = "tabFunctional";
			this.tabFunctional.Padding = new System.Windows.Forms.Padding(3);
			this.tabFunctional.Size = new System.Drawing.Size(912, 534);
			this.tabFunctional.TabIndex = 1;
			this.tabFunctional.Text = "Functional model";
			this.tabFunctional.UseVisualStyleBackColor = true;
			// 
			// grpGnss
			// 
			this.grpGnss.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpGnss.Controls.Add(this.btnGnssImportMes);
			this.grpGnss.Controls.Add(this.btnGnssDel);
			this.grpGnss.Controls.Add(this.btnGnssAdd);
			this.grpGnss.Controls.Add(this.btnGnss);
			this.grpGnss.Controls.Add(this.gridGnss);
			this.grpGnss.Location = new System.Drawing.Point(16, 120);
			this.grpGnss.Name = "grpGnss";
			this.grpGnss.Size = new System.Drawing.Size(880, 400);
			this.grpGnss.TabIndex = 1218;
			this.grpGnss.TabStop = false;
			this.grpGnss.Text = "GNSS sessions";
			// 
			// btnGnssImportMes
			// 
			this.btnGnssImportMes.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnGnssImportMes.Enabled = false;
			this.btnGnssImportMes.Location = new System.Drawing.Point(328, 360);
			this.btnGnssImportMes.Name = "btnGnssImportMes";
			this.btnGnssImportMes.Size = new System.Drawing.Size(176, 23);
			this.btnGnssImportMes.TabIndex = 208;
			this.btnGnssImportMes.Text = "Generate from .MES file";
			this.btnGnssImportMes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnGnssImportMes.UseVisualStyleBackColor = true;
			this.btnGnssImportMes.Click += new System.EventHandler(this.btnGnssImportMes_Click);
			// 
			// btnGnssDel
			// 
			this.btnGnssDel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnGnssDel.Enabled = false;
			this.btnGnssDel.Location = new System.Drawing.Point(96, 360);
			this.btnGnssDel.Name = "btnGnssDel";
			this.btnGnssDel.Size = new System.Drawing.Size(72, 23);
			this.btnGnssDel.TabIndex = 207;
			this.btnGnssDel.Text = "Remove";
			this.btnGnssDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnGnssDel.UseVisualStyleBackColor = true;
			this.btnGnssDel.Click += new System.EventHandler(this.btnGnssDel_Click);
			// 
			// btnGnssAdd
			// 
			this.btnGnssAdd.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnGnssAdd.Location = new System.Drawing.Point(16, 360);
			this.btnGnssAdd.Name = "btnGnssAdd";
			this.btnGnssAdd.Size = new System.Drawing.Size(72, 23);
			this.btnGnssAdd.TabIndex = 206;
			this.btnGnssAdd.Text = "Add";
			this.btnGnssAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnGnssAdd.UseVisualStyleBackColor = true;
			this.btnGnssAdd.Click += new System.EventHandler(this.btnGnssAdd_Click);
			// 
			// btnGnss
			// 
			this.btnGnss.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnGnss.Location = new System.Drawing.Point(664, 360);
			this.btnGnss.Name = "btnGnss";
			this.btnGnss.Size = new System.Drawing.Size(200, 23);
			this.btnGnss.TabIndex = 209;
			this.btnGnss.Text = "Edit GNSS parameter list...";
			this.btnGnss.UseVisualStyleBackColor = true;
			this.btnGnss.Click += new System.EventHandler(this.btnGnss_Click);
			// 
			// gridGnss
			// 
			this.gridGnss.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gridGnss.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridGnss.ContextMenuStrip = this.ctxtMnuGnss;
			this.gridGnss.EnableEdit = true;
			this.gridGnss.EnableSort = true;
			this.gridGnss.Location = new System.Drawing.Point(16, 24);
			this.gridGnss.Name = "gridGnss";
			this.gridGnss.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridGnss.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridGnss.Size = new System.Drawing.Size(848, 328);
			this.gridGnss.TabIndex = 204;
			this.gridGnss.TabStop = true;
			this.gridGnss.ToolTipText = "";
			this.gridGnss.VScrollPositionChanged += new SourceGrid.ScrollPositionChangedEventHandler(this.gridGnss_VScrollPositionChanged);
			this.gridGnss.MouseEnter += new System.EventHandler(this.gridGnss_MouseEnter);
			this.gridGnss.MouseLeave += new System.EventHandler(this.gridGnss_MouseLeave);
			// 
			// ctxtMnuGnss
			// 
			this.ctxtMnuGnss.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ctxtMnuGnssCopy,
				this.ctxtMnuGnssSep1,
				this.ctxtMnuGnssImportMes,
				this.toolStripMenuItem1,
				this.ctxtMnuGnssRowAdd,
				this.ctxtMnuGnssRowInsert,
				this.ctxtMnuGnssRowRemove,
				this.ctxtMnuGnssSep2,
				this.ctxtMnuGnssClear,
				this.ctxtMnuGnssSep3,
				this.ctxtMnuGnssSort,
				this.ctxtMnuGnssEdit});
			this.ctxtMnuGnss.Name = "ctxtMnuSuppPts";
			this.ctxtMnuGnss.Size = new System.Drawing.Size(287, 204);
			this.ctxtMnuGnss.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuGnss_Opening);
			// 
			// ctxtMnuGnssCopy
			// 
			this.ctxtMnuGnssCopy.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.clipboard_add;
			this.ctxtMnuGnssCopy.Name = "ctxtMnuGnssCopy";
			this.ctxtMnuGnssCopy.Size = new System.Drawing.Size(286, 22);
			this.ctxtMnuGnssCopy.Text = "Copy support list to clipboard";
			this.ctxtMnuGnssCopy.Click += new System.EventHandler(this.ctxtMnuGnssCopy_Click);
			// 
			// ctxtMnuGnssSep1
			// 
			this.ctxtMnuGnssSep1.Name = "ctxtMnuGnssSep1";
			this.ctxtMnuGnssSep1.Size = new System.Drawing.Size(283, 6);
			// 
			// ctxtMnuGnssImportMes
			// 
			this.ctxtMnuGnssImportMes.Enabled = false;
			this.ctxtMnuGnssImportMes.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_search;
			this.ctxtMnuGnssImportMes.Name = "ctxtMnuGnssImportMes";
			this.ctxtMnuGnssImportMes.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5;
			this.ctxtMnuGnssImportMes.Size = new System.Drawing.Size(286, 22);
			this.ctxtMnuGnssImportMes.Text = "Generate list from measures file";
			this.ctxtMnuGnssImportMes.Click += new System.EventHandler(this.ctxtMnuGnssImportMes_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(283, 6);
			// 
			// ctxtMnuGnssRowAdd
			// 
			this.ctxtMnuGnssRowAdd.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line;
			this.ctxtMnuGnssRowAdd.Name = "ctxtMnuGnssRowAdd";
			this.ctxtMnuGnssRowAdd.ShortcutKeys = System.Windows.Forms.Keys.Insert;
			this.ctxtMnuGnssRowAdd.Size = new System.Drawing.Size(286, 22);
			this.ctxtMnuGnssRowAdd.Text = "Add new row at the end";
			this.ctxtMnuGnssRowAdd.Click += new System.EventHandler(this.ctxtMnuGnssRowAdd_Click);
			// 
			// ctxtMnuGnssRowInsert
			// 
			this.ctxtMnuGnssRowInsert.Enabled = false;
			this.ctxtMnuGnssRowInsert.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line_insert_above;
			this.ctxtMnuGnssRowInsert.Name = "ctxtMnuGnssRowInsert";
			this.ctxtMnuGnssRowInsert.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert;
			this.ctxtMnuGnssRowInsert.Size = new System.Drawing.Size(286, 22);
			this.ctxtMnuGnssRowInsert.Text = "Insert row(s) above selection";
			this.ctxtMnuGnssRowInsert.Click += new System.EventHandler(this.ctxtMnuGnssRowInsert_Click);
			// 
			// ctxtMnuGnssRowRemove
			// 
			this.ctxtMnuGnssRowRemove.Enabled = false;
			this.ctxtMnuGnssRowRemove.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line_delete;
			this.ctxtMnuGnssRowRemove.Name = "ctxtMnuGnssRowRemove";
			this.ctxtMnuGnssRowRemove.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete;
			this.ctxtMnuGnssRowRemove.Size = new System.Drawing.Size(286, 22);
			this.ctxtMnuGnssRowRemove.Text = "Remove selected row(s)";
			this.ctxtMnuGnssRowRemove.Click += new System.EventHandler(this.ctxtMnuGnssRowRemove_Click);
			// 
			// ctxtMnuGnssSep2
			// 
			this.ctxtMnuGnssSep2.Name = "ctxtMnuGnssSep2";
			this.ctxtMnuGnssSep2.Size = new System.Drawing.Size(283, 6);
			// 
			// ctxtMnuGnssClear
			// 
			this.ctxtMnuGnssClear.Enabled = false;
			this.ctxtMnuGnssClear.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.bin_full;
			this.ctxtMnuGnssClear.Name = "ctxtMnuGnssClear";
			this.ctxtMnuGnssClear.Size = new System.Drawing.Size(286, 22);
			this.ctxtMnuGnssClear.Text = "Remove all points";
			this.ctxtMnuGnssClear.Click += new System.EventHandler(this.ctxtMnuGnssClear_Click);
			// 
			// ctxtMnuGnssSep3
			// 
			this.ctxtMnuGnssSep3.Name = "ctxtMnuGnssSep3";
			this.ctxtMnuGnssSep3.Size = new System.Drawing.Size(283, 6);
			// 
			// ctxtMnuGnssSort
			// 
			this.ctxtMnuGnssSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ctxtMnuGnssSortAsc,
				this.ctxtMnuGnssSortDesc});
			this.ctxtMnuGnssSort.Enabled = false;
			this.ctxtMnuGnssSort.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort;
			this.ctxtMnuGnssSort.Name = "ctxtMnuGnssSort";
			this.ctxtMnuGnssSort.Size = new System.Drawing.Size(286, 22);
			this.ctxtMnuGnssSort.Text = "Sort selection";
			// 
			// ctxtMnuGnssSortAsc
			// 
			this.ctxtMnuGnssSortAsc.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort_asc;
			this.ctxtMnuGnssSortAsc.Name = "ctxtMnuGnssSortAsc";
			this.ctxtMnuGnssSortAsc.Size = new System.Drawing.Size(136, 22);
			this.ctxtMnuGnssSortAsc.Text = "Ascending";
			this.ctxtMnuGnssSortAsc.Click += new System.EventHandler(this.ctxtMnuGnssSortAsc_Click);
			// 
			// ctxtMnuGnssSortDesc
			// 
			this.ctxtMnuGnssSortDesc.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort_desc;
			this.ctxtMnuGnssSortDesc.Name = "ctxtMnuGnssSortDesc";
			this.ctxtMnuGnssSortDesc.Size = new System.Drawing.Size(136, 22);
			this.ctxtMnuGnssSortDesc.Text = "Descending";
			this.ctxtMnuGnssSortDesc.Click += new System.EventHandler(this.ctxtMnuGnssSortDesc_Click);
			// 
			// ctxtMnuGnssEdit
			// 
			this.ctxtMnuGnssEdit.Enabled = false;
			this.ctxtMnuGnssEdit.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.table_edit;
			this.ctxtMnuGnssEdit.Name = "ctxtMnuGnssEdit";
			this.ctxtMnuGnssEdit.Size = new System.Drawing.Size(286, 22);
			this.ctxtMnuGnssEdit.Text = "Edit selected values...";
			this.ctxtMnuGnssEdit.Click += new System.EventHandler(this.ctxtMnuGnssEdit_Click);
			// 
			// grpOptParam
			// 
			this.grpOptParam.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpOptParam.Controls.Add(this.chkVertDevGeoid);
			this.grpOptParam.Controls.Add(this.chkAziRed);
			this.grpOptParam.Controls.Add(this.cboDistRed);
			this.grpOptParam.Controls.Add(this.lblDistRed);
			this.grpOptParam.Location = new System.Drawing.Point(16, 16);
			this.grpOptParam.Name = "grpOptParam";
			this.grpOptParam.Size = new System.Drawing.Size(880, 96);
			this.grpOptParam.TabIndex = 1217;
			this.grpOptParam.TabStop = false;
			this.grpOptParam.Text = "Optional parameters";
			// 
			// chkVertDevGeoid
			// 
			this.chkVertDevGeoid.AutoSize = true;
			this.chkVertDevGeoid.Enabled = false;
			this.chkVertDevGeoid.Location = new System.Drawing.Point(16, 48);
			this.chkVertDevGeoid.Name = "chkVertDevGeoid";
			this.chkVertDevGeoid.Size = new System.Drawing.Size(240, 17);
			this.chkVertDevGeoid.TabIndex = 202;
			this.chkVertDevGeoid.Text = "Consider vertical deviations and geoid quotes";
			this.chkVertDevGeoid.UseVisualStyleBackColor = true;
			// 
			// chkAziRed
			// 
			this.chkAziRed.AutoSize = true;
			this.chkAziRed.Enabled = false;
			this.chkAziRed.Location = new System.Drawing.Point(16, 24);
			this.chkAziRed.Name = "chkAziRed";
			this.chkAziRed.Size = new System.Drawing.Size(252, 17);
			this.chkAziRed.TabIndex = 201;
			this.chkAziRed.Text = "Azimuthal reduction (reduction to target's height)";
			this.chkAziRed.UseVisualStyleBackColor = true;
			// 
			// cboDistRed
			// 
			this.cboDistRed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDistRed.FormattingEnabled = true;
			this.cboDistRed.Items.AddRange(new object[] {
				"With vertical angles",
				"With heights only"});
			this.cboDistRed.Location = new System.Drawing.Point(264, 69);
			this.cboDistRed.Name = "cboDistRed";
			this.cboDistRed.Size = new System.Drawing.Size(336, 21);
			this.cboDistRed.TabIndex = 203;
			// 
			// lblDistRed
			// 
			this.lblDistRed.Location = new System.Drawing.Point(16, 72);
			this.lblDistRed.Name = "lblDistRed";
			this.lblDistRed.Size = new System.Drawing.Size(152, 16);
			this.lblDistRed.TabIndex = 34;
			this.lblDistRed.Text = "Distances reduction:";
			// 
			// lblAdjType
			// 
			this.lblAdjType.Location = new System.Drawing.Point(16, 24);
			this.lblAdjType.Name = "lblAdjType";
			this.lblAdjType.Size = new System.Drawing.Size(192, 16);
			this.lblAdjType.TabIndex = 34;
			this.lblAdjType.Text = "Adjustment type:";
			// 
			// lblSurveyTypeInfo
			// 
			this.lblSurveyTypeInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblSurveyTypeInfo.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblSurveyTypeInfo.Location = new System.Drawing.Point(400, 74);
			this.lblSurveyTypeInfo.Name = "lblSurveyTypeInfo";
			this.lblSurveyTypeInfo.Size = new System.Drawing.Size(528, 22);
			this.lblSurveyTypeInfo.TabIndex = 36;
			// 
			// cboAdjTypePla
			// 
			this.cboAdjTypePla.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAdjTypePla.DropDownWidth = 350;
			this.cboAdjTypePla.FormattingEnabled = true;
			this.cboAdjTypePla.Items.AddRange(new object[] {
				"None",
				"Provisory Hz orientations",
				"Free",
				"Fixed points as observations",
				"Constrained"});
			this.cboAdjTypePla.Location = new System.Drawing.Point(216, 21);
			this.cboAdjTypePla.Name = "cboAdjTypePla";
			this.cboAdjTypePla.Size = new System.Drawing.Size(184, 21);
			this.cboAdjTypePla.TabIndex = 11;
			this.cboAdjTypePla.SelectedIndexChanged += new System.EventHandler(this.cboAdjTypePla_SelectedIndexChanged);
			// 
			// txtRobustPla
			// 
			this.txtRobustPla.Enabled = false;
			this.txtRobustPla.Location = new System.Drawing.Point(240, 69);
			this.txtRobustPla.Name = "txtRobustPla";
			this.txtRobustPla.Size = new System.Drawing.Size(80, 20);
			this.txtRobustPla.TabIndex = 16;
			this.txtRobustPla.Text = "0.0";
			// 
			// lblConfigPla
			// 
			this.lblConfigPla.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblConfigPla.Location = new System.Drawing.Point(232, 16);
			this.lblConfigPla.Name = "lblConfigPla";
			this.lblConfigPla.Size = new System.Drawing.Size(112, 16);
			this.lblConfigPla.TabIndex = 40;
			this.lblConfigPla.Text = "Planimetry:";
			// 
			// tabConfig
			// 
			this.tabConfig.Controls.Add(this.grpAdjFreeDef);
			this.tabConfig.Controls.Add(this.panLocked);
			this.tabConfig.Controls.Add(this.grpEnd);
			this.tabConfig.Controls.Add(this.lblConfigAlt);
			this.tabConfig.Controls.Add(this.lblConfigPla);
			this.tabConfig.Controls.Add(this.grpAdjType);
			this.tabConfig.Controls.Add(this.lblTransTol);
			this.tabConfig.Location = new System.Drawing.Point(4, 22);
			this.tabConfig.Name = "tabConfig";
			this.tabConfig.Padding = new System.Windows.Forms.Padding(3);
			this.tabConfig.Size = new System.Drawing.Size(912, 534);
			this.tabConfig.TabIndex = 0;
			this.tabConfig.Text = "Adjustment type and configuration";
			this.tabConfig.UseVisualStyleBackColor = true;
			// 
			// grpAdjFreeDef
			// 
			this.grpAdjFreeDef.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpAdjFreeDef.Controls.Add(this.chkFreeAdjMesFile);
			this.grpAdjFreeDef.Controls.Add(this.chkAdjFreeMesGen);
			this.grpAdjFreeDef.Controls.Add(this.txtAdjFreeMes);
			this.grpAdjFreeDef.Controls.Add(this.cboAdjFreeModeAlt);
			this.grpAdjFreeDef.Controls.Add(this.cboAdjFreeModePla);
			this.grpAdjFreeDef.Controls.Add(this.lblAdjFreeMode);
			this.grpAdjFreeDef.Controls.Add(this.lblFreeNote);
			this.grpAdjFreeDef.Controls.Add(this.cboFreeFixedPtAlt);
			this.grpAdjFreeDef.Controls.Add(this.lblFreeAziTypeVal);
			this.grpAdjFreeDef.Controls.Add(this.cboFreeAziType);
			this.grpAdjFreeDef.Controls.Add(this.txtFreeAziValue);
			this.grpAdjFreeDef.Controls.Add(this.cboFreeAziPt);
			this.grpAdjFreeDef.Controls.Add(this.lblFreeAziPt);
			this.grpAdjFreeDef.Controls.Add(this.cboFreeFixedPtPla);
			this.grpAdjFreeDef.Controls.Add(this.lblFreeFixedPt);
			this.grpAdjFreeDef.Controls.Add(this.lblFreeNotePla);
			this.grpAdjFreeDef.Controls.Add(this.lblFreeNoteAlt);
			this.grpAdjFreeDef.Location = new System.Drawing.Point(16, 232);
			this.grpAdjFreeDef.Name = "grpAdjFreeDef";
			this.grpAdjFreeDef.Size = new System.Drawing.Size(880, 176);
			this.grpAdjFreeDef.TabIndex = 1220;
			this.grpAdjFreeDef.TabStop = false;
			this.grpAdjFreeDef.Text = "Free adjustment's definition";
			this.grpAdjFreeDef.Visible = false;
			// 
			// chkFreeAdjMesFile
			// 
			this.chkFreeAdjMesFile.AutoSize = true;
			this.chkFreeAdjMesFile.Location = new System.Drawing.Point(16, 20);
			this.chkFreeAdjMesFile.Name = "chkFreeAdjMesFile";
			this.chkFreeAdjMesFile.Size = new System.Drawing.Size(112, 17);
			this.chkFreeAdjMesFile.TabIndex = 1232;
			this.chkFreeAdjMesFile.Text = "Specific .MES file:";
			this.chkFreeAdjMesFile.UseVisualStyleBackColor = true;
			this.chkFreeAdjMesFile.CheckedChanged += new System.EventHandler(this.chkFreeAdjMesFile_CheckedChanged);
			// 
			// chkAdjFreeMesGen
			// 
			this.chkAdjFreeMesGen.AutoSize = true;
			this.chkAdjFreeMesGen.Location = new System.Drawing.Point(16, 48);
			this.chkAdjFreeMesGen.Name = "chkAdjFreeMesGen";
			this.chkAdjFreeMesGen.Size = new System.Drawing.Size(272, 17);
			this.chkAdjFreeMesGen.TabIndex = 1231;
			this.chkAdjFreeMesGen.Text = "Generate .MES file for free adjustment automatically:";
			this.chkAdjFreeMesGen.UseVisualStyleBackColor = true;
			this.chkAdjFreeMesGen.CheckedChanged += new System.EventHandler(this.chkAdjFreeMesGen_CheckedChanged);
			// 
			// txtAdjFreeMes
			// 
			this.txtAdjFreeMes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtAdjFreeMes.Enabled = false;
			this.txtAdjFreeMes.Location = new System.Drawing.Point(216, 20);
			this.txtAdjFreeMes.Name = "txtAdjFreeMes";
			this.txtAdjFreeMes.ReadOnly = true;
			this.txtAdjFreeMes.Size = new System.Drawing.Size(648, 20);
			this.txtAdjFreeMes.TabIndex = 1230;
			// 
			// cboAdjFreeModeAlt
			// 
			this.cboAdjFreeModeAlt.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cboAdjFreeModeAlt.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboAdjFreeModeAlt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAdjFreeModeAlt.DropDownWidth = 380;
			this.cboAdjFreeModeAlt.Enabled = false;
			this.cboAdjFreeModeAlt.FormattingEnabled = true;
			this.cboAdjFreeModeAlt.Items.AddRange(new object[] {
				"1 fixed point"});
			this.cboAdjFreeModeAlt.Location = new System.Drawing.Point(416, 68);
			this.cboAdjFreeModeAlt.Name = "cboAdjFreeModeAlt";
			this.cboAdjFreeModeAlt.Size = new System.Drawing.Size(184, 21);
			this.cboAdjFreeModeAlt.TabIndex = 20;
			this.cboAdjFreeModeAlt.SelectedIndexChanged += new System.EventHandler(this.cboAdjFreeModeAlt_SelectedIndexChanged);
			// 
			// cboAdjFreeModePla
			// 
			this.cboAdjFreeModePla.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cboAdjFreeModePla.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboAdjFreeModePla.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAdjFreeModePla.DropDownWidth = 380;
			this.cboAdjFreeModePla.Enabled = false;
			this.cboAdjFreeModePla.FormattingEnabled = true;
			this.cboAdjFreeModePla.Items.AddRange(new object[] {
				"1 fixed point and 1 fictive azimuth",
				"2 fixed points"});
			this.cboAdjFreeModePla.Location = new System.Drawing.Point(216, 68);
			this.cboAdjFreeModePla.Name = "cboAdjFreeModePla";
			this.cboAdjFreeModePla.Size = new System.Drawing.Size(184, 21);
			this.cboAdjFreeModePla.TabIndex = 19;
			this.cboAdjFreeModePla.SelectedIndexChanged += new System.EventHandler(this.cboAdjFreeModePla_SelectedIndexChanged);
			// 
			// lblAdjFreeMode
			// 
			this.lblAdjFreeMode.Enabled = false;
			this.lblAdjFreeMode.Location = new System.Drawing.Point(16, 72);
			this.lblAdjFreeMode.Name = "lblAdjFreeMode";
			this.lblAdjFreeMode.Size = new System.Drawing.Size(192, 16);
			this.lblAdjFreeMode.TabIndex = 1226;
			this.lblAdjFreeMode.Text = "Definition mode:";
			// 
			// lblFreeNote
			// 
			this.lblFreeNote.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblFreeNote.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblFreeNote.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblFreeNote.Location = new System.Drawing.Point(616, 92);
			this.lblFreeNote.Name = "lblFreeNote";
			this.lblFreeNote.Size = new System.Drawing.Size(248, 40);
			this.lblFreeNote.TabIndex = 1224;
			this.lblFreeNote.Text = "Note: coordinates file must be defined under \"Datum\" tab";
			this.lblFreeNote.Click += new System.EventHandler(this.lblFreeNote_Click);
			// 
			// cboFreeFixedPtAlt
			// 
			this.cboFreeFixedPtAlt.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cboFreeFixedPtAlt.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboFreeFixedPtAlt.Enabled = false;
			this.cboFreeFixedPtAlt.FormattingEnabled = true;
			this.cboFreeFixedPtAlt.Location = new System.Drawing.Point(416, 92);
			this.cboFreeFixedPtAlt.Name = "cboFreeFixedPtAlt";
			this.cboFreeFixedPtAlt.Size = new System.Drawing.Size(184, 21);
			this.cboFreeFixedPtAlt.TabIndex = 22;
			this.cboFreeFixedPtAlt.SelectedIndexChanged += new System.EventHandler(this.cboFreeFixedPtAlt_SelectedIndexChanged);
			// 
			// lblFreeAziTypeVal
			// 
			this.lblFreeAziTypeVal.Enabled = false;
			this.lblFreeAziTypeVal.Location = new System.Drawing.Point(16, 144);
			this.lblFreeAziTypeVal.Name = "lblFreeAziTypeVal";
			this.lblFreeAziTypeVal.Size = new System.Drawing.Size(192, 16);
			this.lblFreeAziTypeVal.TabIndex = 1223;
			this.lblFreeAziTypeVal.Text = "Azimuth type and value [g]:";
			// 
			// cboFreeAziType
			// 
			this.cboFreeAziType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFreeAziType.Enabled = false;
			this.cboFreeAziType.FormattingEnabled = true;
			this.cboFreeAziType.Items.AddRange(new object[] {
				"AP",
				"AZ"});
			this.cboFreeAziType.Location = new System.Drawing.Point(216, 141);
			this.cboFreeAziType.Name = "cboFreeAziType";
			this.cboFreeAziType.Size = new System.Drawing.Size(112, 21);
			this.cboFreeAziType.TabIndex = 24;
			// 
			// txtFreeAziValue
			// 
			this.txtFreeAziValue.Enabled = false;
			this.txtFreeAziValue.Location = new System.Drawing.Point(336, 141);
			this.txtFreeAziValue.Name = "txtFreeAziValue";
			this.txtFreeAziValue.Size = new System.Drawing.Size(64, 20);
			this.txtFreeAziValue.TabIndex = 25;
			this.txtFreeAziValue.Text = "0.0";
			// 
			// cboFreeAziPt
			// 
			this.cboFreeAziPt.Enabled = false;
			this.cboFreeAziPt.FormattingEnabled = true;
			this.cboFreeAziPt.Location = new System.Drawing.Point(216, 116);
			this.cboFreeAziPt.Name = "cboFreeAziPt";
			this.cboFreeAziPt.Size = new System.Drawing.Size(184, 21);
			this.cboFreeAziPt.TabIndex = 23;
			this.cboFreeAziPt.SelectedIndexChanged += new System.EventHandler(this.cboFreeAziPt_SelectedIndexChanged);
			// 
			// lblFreeAziPt
			// 
			this.lblFreeAziPt.Enabled = false;
			this.lblFreeAziPt.Location = new System.Drawing.Point(16, 120);
			this.lblFreeAziPt.Name = "lblFreeAziPt";
			this.lblFreeAziPt.Size = new System.Drawing.Size(192, 16);
			this.lblFreeAziPt.TabIndex = 37;
			this.lblFreeAziPt.Text = "Fictive reference azimuth on point:";
			// 
			// cboFreeFixedPtPla
			// 
			this.cboFreeFixedPtPla.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cboFreeFixedPtPla.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboFreeFixedPtPla.Enabled = false;
			this.cboFreeFixedPtPla.FormattingEnabled = true;
			this.cboFreeFixedPtPla.Location = new System.Drawing.Point(216, 92);
			this.cboFreeFixedPtPla.Name = "cboFreeFixedPtPla";
			this.cboFreeFixedPtPla.Size = new System.Drawing.Size(184, 21);
			this.cboFreeFixedPtPla.TabIndex = 21;
			this.cboFreeFixedPtPla.SelectedIndexChanged += new System.EventHandler(this.cboFreeFixedPtPla_SelectedIndexChanged);
			// 
			// lblFreeFixedPt
			// 
			this.lblFreeFixedPt.Enabled = false;
			this.lblFreeFixedPt.Location = new System.Drawing.Point(16, 96);
			this.lblFreeFixedPt.Name = "lblFreeFixedPt";
			this.lblFreeFixedPt.Size = new System.Drawing.Size(192, 16);
			this.lblFreeFixedPt.TabIndex = 36;
			this.lblFreeFixedPt.Text = "Fixed point:";
			// 
			// lblFreeNotePla
			// 
			this.lblFreeNotePla.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblFreeNotePla.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblFreeNotePla.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblFreeNotePla.Location = new System.Drawing.Point(216, 92);
			this.lblFreeNotePla.Name = "lblFreeNotePla";
			this.lblFreeNotePla.Size = new System.Drawing.Size(184, 76);
			this.lblFreeNotePla.TabIndex = 1227;
			this.lblFreeNotePla.Text = "The control points list and/or th eobservations file (.MES) will have to be edited manually.";
			this.lblFreeNotePla.Visible = false;
			// 
			// lblFreeNoteAlt
			// 
			this.lblFreeNoteAlt.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblFreeNoteAlt.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblFreeNoteAlt.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblFreeNoteAlt.Location = new System.Drawing.Point(416, 92);
			this.lblFreeNoteAlt.Name = "lblFreeNoteAlt";
			this.lblFreeNoteAlt.Size = new System.Drawing.Size(184, 76);
			this.lblFreeNoteAlt.TabIndex = 1228;
			this.lblFreeNoteAlt.Text = "The control points list and/or th eobservations file (.MES) will have to be edited manually.";
			this.lblFreeNoteAlt.Visible = false;
			// 
			// panLocked
			// 
			this.panLocked.Controls.Add(this.lblLocked);
			this.panLocked.Location = new System.Drawing.Point(16, 464);
			this.panLocked.Name = "panLocked";
			this.panLocked.Size = new System.Drawing.Size(648, 56);
			this.panLocked.TabIndex = 1218;
			// 
			// lblLocked
			// 
			this.lblLocked.Enabled = false;
			this.lblLocked.Location = new System.Drawing.Point(8, 8);
			this.lblLocked.Name = "lblLocked";
			this.lblLocked.Size = new System.Drawing.Size(616, 16);
			this.lblLocked.TabIndex = 35;
			this.lblLocked.Text = "Adjustment type:Please define \"Application / survey type\" in order to be able to procced with the adjustment configuration";
			// 
			// grpEnd
			// 
			this.grpEnd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpEnd.Controls.Add(this.numIterAlt);
			this.grpEnd.Controls.Add(this.numIterPla);
			this.grpEnd.Controls.Add(this.txtBreakOffAlt);
			this.grpEnd.Controls.Add(this.lblBreakOff);
			this.grpEnd.Controls.Add(this.lblIterations);
			this.grpEnd.Controls.Add(this.txtBreakOffPla);
			this.grpEnd.Location = new System.Drawing.Point(16, 144);
			this.grpEnd.Name = "grpEnd";
			this.grpEnd.Size = new System.Drawing.Size(880, 80);
			this.grpEnd.TabIndex = 1219;
			this.grpEnd.TabStop = false;
			this.grpEnd.Text = "End of calculation";
			// 
			// numIterAlt
			// 
			this.numIterAlt.Location = new System.Drawing.Point(416, 21);
			this.numIterAlt.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
			this.numIterAlt.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numIterAlt.Name = "numIterAlt";
			this.numIterAlt.Size = new System.Drawing.Size(104, 20);
			this.numIterAlt.TabIndex = 24;
			this.numIterAlt.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// numIterPla
			// 
			this.numIterPla.Location = new System.Drawing.Point(216, 21);
			this.numIterPla.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
			this.numIterPla.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numIterPla.Name = "numIterPla";
			this.numIterPla.Size = new System.Drawing.Size(104, 20);
			this.numIterPla.TabIndex = 23;
			this.numIterPla.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// txtBreakOffAlt
			// 
			this.txtBreakOffAlt.Location = new System.Drawing.Point(416, 45);
			this.txtBreakOffAlt.Name = "txtBreakOffAlt";
			this.txtBreakOffAlt.Size = new System.Drawing.Size(104, 20);
			this.txtBreakOffAlt.TabIndex = 26;
			// 
			// lblBreakOff
			// 
			this.lblBreakOff.Location = new System.Drawing.Point(16, 48);
			this.lblBreakOff.Name = "lblBreakOff";
			this.lblBreakOff.Size = new System.Drawing.Size(192, 16);
			this.lblBreakOff.TabIndex = 1218;
			this.lblBreakOff.Text = "Break-off limit [mm]:";
			// 
			// lblIterations
			// 
			this.lblIterations.Location = new System.Drawing.Point(16, 24);
			this.lblIterations.Name = "lblIterations";
			this.lblIterations.Size = new System.Drawing.Size(192, 16);
			this.lblIterations.TabIndex = 1216;
			this.lblIterations.Text = "Maximum number of iterations:";
			// 
			// txtBreakOffPla
			// 
			this.txtBreakOffPla.Location = new System.Drawing.Point(216, 45);
			this.txtBreakOffPla.Name = "txtBreakOffPla";
			this.txtBreakOffPla.Size = new System.Drawing.Size(104, 20);
			this.txtBreakOffPla.TabIndex = 25;
			// 
			// lblConfigAlt
			// 
			this.lblConfigAlt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblConfigAlt.Location = new System.Drawing.Point(432, 16);
			this.lblConfigAlt.Name = "lblConfigAlt";
			this.lblConfigAlt.Size = new System.Drawing.Size(112, 16);
			this.lblConfigAlt.TabIndex = 1217;
			this.lblConfigAlt.Text = "Altimetry:";
			// 
			// grpAdjType
			// 
			this.grpAdjType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpAdjType.Controls.Add(this.txtRobustAlt);
			this.grpAdjType.Controls.Add(this.chkRobustAlt);
			this.grpAdjType.Controls.Add(this.chkRobustPla);
			this.grpAdjType.Controls.Add(this.lblRobust);
			this.grpAdjType.Controls.Add(this.chkPreanaAlt);
			this.grpAdjType.Controls.Add(this.lblPreana);
			this.grpAdjType.Controls.Add(this.cboAdjTypeAlt);
			this.grpAdjType.Controls.Add(this.cboAdjTypePla);
			this.grpAdjType.Controls.Add(this.lblAdjType);
			this.grpAdjType.Controls.Add(this.chkPreanaPla);
			this.grpAdjType.Controls.Add(this.txtRobustPla);
			this.grpAdjType.Location = new System.Drawing.Point(16, 32);
			this.grpAdjType.Name = "grpAdjType";
			this.grpAdjType.Size = new System.Drawing.Size(880, 104);
			this.grpAdjType.TabIndex = 1216;
			this.grpAdjType.TabStop = false;
			this.grpAdjType.Text = "Adjustment type";
			// 
			// txtRobustAlt
			// 
			this.txtRobustAlt.Enabled = false;
			this.txtRobustAlt.Location = new System.Drawing.Point(440, 69);
			this.txtRobustAlt.Name = "txtRobustAlt";
			this.txtRobustAlt.Size = new System.Drawing.Size(80, 20);
			this.txtRobustAlt.TabIndex = 18;
			this.txtRobustAlt.Text = "0.0";
			// 
			// chkRobustAlt
			// 
			this.chkRobustAlt.AutoSize = true;
			this.chkRobustAlt.Location = new System.Drawing.Point(416, 72);
			this.chkRobustAlt.Name = "chkRobustAlt";
			this.chkRobustAlt.Size = new System.Drawing.Size(15, 14);
			this.chkRobustAlt.TabIndex = 17;
			this.chkRobustAlt.UseVisualStyleBackColor = true;
			this.chkRobustAlt.CheckedChanged += new System.EventHandler(this.chkRobustAlt_CheckedChanged);
			// 
			// chkRobustPla
			// 
			this.chkRobustPla.AutoSize = true;
			this.chkRobustPla.Location = new System.Drawing.Point(216, 72);
			this.chkRobustPla.Name = "chkRobustPla";
			this.chkRobustPla.Size = new System.Drawing.Size(15, 14);
			this.chkRobustPla.TabIndex = 15;
			this.chkRobustPla.UseVisualStyleBackColor = true;
			this.chkRobustPla.CheckedChanged += new System.EventHandler(this.chkRobustPla_CheckedChanged);
			// 
			// lblRobust
			// 
			this.lblRobust.Location = new System.Drawing.Point(16, 72);
			this.lblRobust.Name = "lblRobust";
			this.lblRobust.Size = new System.Drawing.Size(192, 16);
			this.lblRobust.TabIndex = 1218;
			this.lblRobust.Text = "Robust adjsutment/ coefficient:";
			// 
			// chkPreanaAlt
			// 
			this.chkPreanaAlt.AutoSize = true;
			this.chkPreanaAlt.Location = new System.Drawing.Point(416, 48);
			this.chkPreanaAlt.Name = "chkPreanaAlt";
			this.chkPreanaAlt.Size = new System.Drawing.Size(15, 14);
			this.chkPreanaAlt.TabIndex = 14;
			this.chkPreanaAlt.UseVisualStyleBackColor = true;
			this.chkPreanaAlt.CheckedChanged += new System.EventHandler(this.chkPreanaAlt_CheckedChanged);
			// 
			// lblPreana
			// 
			this.lblPreana.Location = new System.Drawing.Point(16, 48);
			this.lblPreana.Name = "lblPreana";
			this.lblPreana.Size = new System.Drawing.Size(192, 16);
			this.lblPreana.TabIndex = 1216;
			this.lblPreana.Text = "Preanalysis:";
			// 
			// cboAdjTypeAlt
			// 
			this.cboAdjTypeAlt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAdjTypeAlt.DropDownWidth = 350;
			this.cboAdjTypeAlt.FormattingEnabled = true;
			this.cboAdjTypeAlt.Items.AddRange(new object[] {
				"None",
				"Provisory Hz orientations",
				"Free",
				"Fixed points as observations",
				"Constrained"});
			this.cboAdjTypeAlt.Location = new System.Drawing.Point(416, 21);
			this.cboAdjTypeAlt.Name = "cboAdjTypeAlt";
			this.cboAdjTypeAlt.Size = new System.Drawing.Size(184, 21);
			this.cboAdjTypeAlt.TabIndex = 12;
			this.cboAdjTypeAlt.SelectedIndexChanged += new System.EventHandler(this.cboAdjTypeAlt_SelectedIndexChanged);
			// 
			// tabParameters
			// 
			this.tabParameters.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tabParameters.Controls.Add(this.tabConfig);
			this.tabParameters.Controls.Add(this.tabDatum);
			this.tabParameters.Controls.Add(this.tabFunctional);
			this.tabParameters.Controls.Add(this.tabStochastic);
			this.tabParameters.Controls.Add(this.tabReliability);
			this.tabParameters.Controls.Add(this.tabOutput);
			this.tabParameters.Enabled = false;
			this.tabParameters.Location = new System.Drawing.Point(8, 104);
			this.tabParameters.Name = "tabParameters";
			this.tabParameters.SelectedIndex = 0;
			this.tabParameters.Size = new System.Drawing.Size(920, 560);
			this.tabParameters.TabIndex = 70;
			// 
			// tabStochastic
			// 
			this.tabStochastic.Controls.Add(this.tabStoch);
			this.tabStochastic.Location = new System.Drawing.Point(4, 22);
			this.tabStochastic.Name = "tabStochastic";
			this.tabStochastic.Size = new System.Drawing.Size(912, 534);
			this.tabStochastic.TabIndex = 3;
			this.tabStochastic.Text = "Stochastic model";
			this.tabStochastic.UseVisualStyleBackColor = true;
			// 
			// tabStoch
			// 
			this.tabStoch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tabStoch.Controls.Add(this.tabStochPla);
			this.tabStoch.Controls.Add(this.tabStochAlt);
			this.tabStoch.Enabled = false;
			this.tabStoch.Location = new System.Drawing.Point(16, 16);
			this.tabStoch.Name = "tabStoch";
			this.tabStoch.SelectedIndex = 0;
			this.tabStoch.Size = new System.Drawing.Size(880, 504);
			this.tabStoch.TabIndex = 2;
			// 
			// tabStochPla
			// 
			this.tabStochPla.Controls.Add(this.grpStdDevPla);
			this.tabStochPla.Controls.Add(this.grpGroups);
			this.tabStochPla.Location = new System.Drawing.Point(4, 22);
			this.tabStochPla.Name = "tabStochPla";
			this.tabStochPla.Padding = new System.Windows.Forms.Padding(3);
			this.tabStochPla.Size = new System.Drawing.Size(872, 478);
			this.tabStochPla.TabIndex = 0;
			this.tabStochPla.Text = "Planimetry";
			this.tabStochPla.UseVisualStyleBackColor = true;
			// 
			// grpStdDevPla
			// 
			this.grpStdDevPla.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpStdDevPla.Controls.Add(this.cboStdDevDistInstr);
			this.grpStdDevPla.Controls.Add(this.lblStdDevDistInstr);
			this.grpStdDevPla.Controls.Add(this.txtStdDevCoordPla);
			this.grpStdDevPla.Controls.Add(this.lblStdDevCoordPla);
			this.grpStdDevPla.Controls.Add(this.txtStdDevGnssPla);
			this.grpStdDevPla.Controls.Add(this.lblStdDevGnssPla);
			this.grpStdDevPla.Controls.Add(this.lblStdDevAdvice);
			this.grpStdDevPla.Controls.Add(this.lblStdDevDistC);
			this.grpStdDevPla.Controls.Add(this.txtStdDevDistC);
			this.grpStdDevPla.Controls.Add(this.txtStdDevDistB);
			this.grpStdDevPla.Controls.Add(this.lblStdDevDistB);
			this.grpStdDevPla.Controls.Add(this.lblStdDevDistA);
			this.grpStdDevPla.Controls.Add(this.txtStdDevDistA);
			this.grpStdDevPla.Controls.Add(this.lblStdDevDist);
			this.grpStdDevPla.Controls.Add(this.txtStdDevAzi);
			this.grpStdDevPla.Controls.Add(this.lblStdDevAzi);
			this.grpStdDevPla.Controls.Add(this.txtStdDevDir);
			this.grpStdDevPla.Controls.Add(this.lblStdDevDir);
			this.grpStdDevPla.Controls.Add(this.lblStdDevCenter);
			this.grpStdDevPla.Controls.Add(this.txtStdDevCenter);
			this.grpStdDevPla.Location = new System.Drawing.Point(16, 16);
			this.grpStdDevPla.Name = "grpStdDevPla";
			this.grpStdDevPla.Size = new System.Drawing.Size(840, 128);
			this.grpStdDevPla.TabIndex = 0;
			this.grpStdDevPla.TabStop = false;
			this.grpStdDevPla.Text = "General standard deviations";
			// 
			// cboStdDevDistInstr
			// 
			this.cboStdDevDistInstr.DropDownWidth = 248;
			this.cboStdDevDistInstr.FormattingEnabled = true;
			this.cboStdDevDistInstr.Location = new System.Drawing.Point(216, 93);
			this.cboStdDevDistInstr.MaxLength = 8;
			this.cboStdDevDistInstr.Name = "cboStdDevDistInstr";
			this.cboStdDevDistInstr.Size = new System.Drawing.Size(104, 21);
			this.cboStdDevDistInstr.TabIndex = 306;
			this.cboStdDevDistInstr.TextChanged += new System.EventHandler(this.cboStdDevDistInstr_TextChanged);
			// 
			// lblStdDevDistInstr
			// 
			this.lblStdDevDistInstr.Location = new System.Drawing.Point(128, 96);
			this.lblStdDevDistInstr.Name = "lblStdDevDistInstr";
			this.lblStdDevDistInstr.Size = new System.Drawing.Size(80, 16);
			this.lblStdDevDistInstr.TabIndex = 1238;
			this.lblStdDevDistInstr.Text = "Instrument:";
			this.lblStdDevDistInstr.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtStdDevCoordPla
			// 
			this.txtStdDevCoordPla.Enabled = false;
			this.txtStdDevCoordPla.Location = new System.Drawing.Point(616, 69);
			this.txtStdDevCoordPla.Name = "txtStdDevCoordPla";
			this.txtStdDevCoordPla.Size = new System.Drawing.Size(104, 20);
			this.txtStdDevCoordPla.TabIndex = 305;
			// 
			// lblStdDevCoordPla
			// 
			this.lblStdDevCoordPla.Enabled = false;
			this.lblStdDevCoordPla.Location = new System.Drawing.Point(416, 72);
			this.lblStdDevCoordPla.Name = "lblStdDevCoordPla";
			this.lblStdDevCoordPla.Size = new System.Drawing.Size(192, 16);
			this.lblStdDevCoordPla.TabIndex = 1236;
			this.lblStdDevCoordPla.Text = "Fixed points coordinates [mm]:";
			// 
			// txtStdDevGnssPla
			// 
			this.txtStdDevGnssPla.Location = new System.Drawing.Point(216, 69);
			this.txtStdDevGnssPla.Name = "txtStdDevGnssPla";
			this.txtStdDevGnssPla.Size = new System.Drawing.Size(104, 20);
			this.txtStdDevGnssPla.TabIndex = 304;
			// 
			// lblStdDevGnssPla
			// 
			this.lblStdDevGnssPla.Location = new System.Drawing.Point(16, 72);
			this.lblStdDevGnssPla.Name = "lblStdDevGnssPla";
			this.lblStdDevGnssPla.Size = new System.Drawing.Size(192, 16);
			this.lblStdDevGnssPla.TabIndex = 1234;
			this.lblStdDevGnssPla.Text = "GNSS coordinates [mm]:";
			// 
			// lblStdDevAdvice
			// 
			this.lblStdDevAdvice.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.lblStdDevAdvice.AutoSize = true;
			this.lblStdDevAdvice.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblStdDevAdvice.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblStdDevAdvice.Location = new System.Drawing.Point(363, 0);
			this.lblStdDevAdvice.Name = "lblStdDevAdvice";
			this.lblStdDevAdvice.Size = new System.Drawing.Size(467, 13);
			this.lblStdDevAdvice.TabIndex = 1222;
			this.lblStdDevAdvice.Text = "Note: these values can be overriden by groups definitions or corresponding column in measure file";
			this.lblStdDevAdvice.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblStdDevDistC
			// 
			this.lblStdDevDistC.Location = new System.Drawing.Point(656, 96);
			this.lblStdDevDistC.Name = "lblStdDevDistC";
			this.lblStdDevDistC.Size = new System.Drawing.Size(80, 16);
			this.lblStdDevDistC.TabIndex = 1232;
			this.lblStdDevDistC.Text = "C [mm/km²]:";
			this.lblStdDevDistC.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtStdDevDistC
			// 
			this.txtStdDevDistC.Location = new System.Drawing.Point(744, 93);
			this.txtStdDevDistC.Name = "txtStdDevDistC";
			this.txtStdDevDistC.Size = new System.Drawing.Size(80, 20);
			this.txtStdDevDistC.TabIndex = 309;
			// 
			// txtStdDevDistB
			// 
			this.txtStdDevDistB.Location = new System.Drawing.Point(576, 93);
			this.txtStdDevDistB.Name = "txtStdDevDistB";
			this.txtStdDevDistB.Size = new System.Drawing.Size(80, 20);
			this.txtStdDevDistB.TabIndex = 308;
			// 
			// lblStdDevDistB
			// 
			this.lblStdDevDistB.Location = new System.Drawing.Point(488, 96);
			this.lblStdDevDistB.Name = "lblStdDevDistB";
			this.lblStdDevDistB.Size = new System.Drawing.Size(80, 16);
			this.lblStdDevDistB.TabIndex = 1229;
			this.lblStdDevDistB.Text = "B [mm/km]:";
			this.lblStdDevDistB.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblStdDevDistA
			// 
			this.lblStdDevDistA.Location = new System.Drawing.Point(328, 96);
			this.lblStdDevDistA.Name = "lblStdDevDistA";
			this.lblStdDevDistA.Size = new System.Drawing.Size(72, 16);
			this.lblStdDevDistA.TabIndex = 1228;
			this.lblStdDevDistA.Text = "A [mm]:";
			this.lblStdDevDistA.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtStdDevDistA
			// 
			this.txtStdDevDistA.Location = new System.Drawing.Point(408, 93);
			this.txtStdDevDistA.Name = "txtStdDevDistA";
			this.txtStdDevDistA.Size = new System.Drawing.Size(80, 20);
			this.txtStdDevDistA.TabIndex = 307;
			// 
			// lblStdDevDist
			// 
			this.lblStdDevDist.Location = new System.Drawing.Point(16, 96);
			this.lblStdDevDist.Name = "lblStdDevDist";
			this.lblStdDevDist.Size = new System.Drawing.Size(104, 16);
			this.lblStdDevDist.TabIndex = 1226;
			this.lblStdDevDist.Text = "Distances:";
			// 
			// txtStdDevAzi
			// 
			this.txtStdDevAzi.Location = new System.Drawing.Point(616, 21);
			this.txtStdDevAzi.Name = "txtStdDevAzi";
			this.txtStdDevAzi.Size = new System.Drawing.Size(104, 20);
			this.txtStdDevAzi.TabIndex = 302;
			// 
			// lblStdDevAzi
			// 
			this.lblStdDevAzi.Location = new System.Drawing.Point(416, 24);
			this.lblStdDevAzi.Name = "lblStdDevAzi";
			this.lblStdDevAzi.Size = new System.Drawing.Size(88, 16);
			this.lblStdDevAzi.TabIndex = 1224;
			this.lblStdDevAzi.Text = "Azimuths [cc]:";
			// 
			// txtStdDevDir
			// 
			this.txtStdDevDir.Location = new System.Drawing.Point(216, 21);
			this.txtStdDevDir.Name = "txtStdDevDir";
			this.txtStdDevDir.Size = new System.Drawing.Size(104, 20);
			this.txtStdDevDir.TabIndex = 301;
			// 
			// lblStdDevDir
			// 
			this.lblStdDevDir.Location = new System.Drawing.Point(16, 24);
			this.lblStdDevDir.Name = "lblStdDevDir";
			this.lblStdDevDir.Size = new System.Drawing.Size(192, 16);
			this.lblStdDevDir.TabIndex = 1221;
			this.lblStdDevDir.Text = "Directions [cc]:";
			// 
			// lblStdDevCenter
			// 
			this.lblStdDevCenter.Location = new System.Drawing.Point(16, 48);
			this.lblStdDevCenter.Name = "lblStdDevCenter";
			this.lblStdDevCenter.Size = new System.Drawing.Size(192, 16);
			this.lblStdDevCenter.TabIndex = 1220;
			this.lblStdDevCenter.Text = "Centering [mm]:";
			// 
			// txtStdDevCenter
			// 
			this.txtStdDevCenter.Location = new System.Drawing.Point(216, 45);
			this.txtStdDevCenter.Name = "txtStdDevCenter";
			this.txtStdDevCenter.Size = new System.Drawing.Size(104, 20);
			this.txtStdDevCenter.TabIndex = 303;
			// 
			// grpGroups
			// 
			this.grpGroups.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpGroups.BackColor = System.Drawing.Color.Transparent;
			this.grpGroups.Controls.Add(this.tabGroups);
			this.grpGroups.Location = new System.Drawing.Point(16, 152);
			this.grpGroups.Name = "grpGroups";
			this.grpGroups.Size = new System.Drawing.Size(840, 309);
			this.grpGroups.TabIndex = 1;
			this.grpGroups.TabStop = false;
			this.grpGroups.Text = "Group definitions";
			// 
			// tabGroups
			// 
			this.tabGroups.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tabGroups.Controls.Add(this.tabGroupsDirAzi);
			this.tabGroups.Controls.Add(this.tabGroupsDist);
			this.tabGroups.Location = new System.Drawing.Point(16, 24);
			this.tabGroups.Name = "tabGroups";
			this.tabGroups.SelectedIndex = 0;
			this.tabGroups.Size = new System.Drawing.Size(808, 270);
			this.tabGroups.TabIndex = 1226;
			// 
			// tabGroupsDirAzi
			// 
			this.tabGroupsDirAzi.Controls.Add(this.gridGroupsDir);
			this.tabGroupsDirAzi.Controls.Add(this.lblGroupsAzi);
			this.tabGroupsDirAzi.Controls.Add(this.lblGroupsDir);
			this.tabGroupsDirAzi.Controls.Add(this.gridGroupsAzi);
			this.tabGroupsDirAzi.Location = new System.Drawing.Point(4, 22);
			this.tabGroupsDirAzi.Name = "tabGroupsDirAzi";
			this.tabGroupsDirAzi.Padding = new System.Windows.Forms.Padding(3);
			this.tabGroupsDirAzi.Size = new System.Drawing.Size(800, 244);
			this.tabGroupsDirAzi.TabIndex = 1;
			this.tabGroupsDirAzi.Text = "Directions and azimuths";
			this.tabGroupsDirAzi.UseVisualStyleBackColor = true;
			// 
			// gridGroupsDir
			// 
			this.gridGroupsDir.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.gridGroupsDir.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridGroupsDir.ContextMenuStrip = this.ctxtMnuGroup;
			this.gridGroupsDir.EnableEdit = true;
			this.gridGroupsDir.EnableSort = true;
			this.gridGroupsDir.Location = new System.Drawing.Point(16, 24);
			this.gridGroupsDir.Name = "gridGroupsDir";
			this.gridGroupsDir.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridGroupsDir.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridGroupsDir.Size = new System.Drawing.Size(293, 203);
			this.gridGroupsDir.TabIndex = 310;
			this.gridGroupsDir.TabStop = true;
			this.gridGroupsDir.ToolTipText = "";
			this.gridGroupsDir.VScrollPositionChanged += new SourceGrid.ScrollPositionChangedEventHandler(this.gridGroupsDir_VScrollPositionChanged);
			this.gridGroupsDir.MouseEnter += new System.EventHandler(this.gridGroupsDir_MouseEnter);
			this.gridGroupsDir.MouseLeave += new System.EventHandler(this.gridGroupsDir_MouseLeave);
			// 
			// ctxtMnuGroup
			// 
			this.ctxtMnuGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ctxtMnuGroupCopy,
				this.toolStripSeparator1,
				this.ctxtMnuGroupAdd,
				this.ctxtMnuGroupIns,
				this.ctxtMnuGroupDel,
				this.toolStripSeparator2,
				this.ctxtMnuGroupClear,
				this.toolStripSeparator3,
				this.ctxtMnuGroupSort});
			this.ctxtMnuGroup.Name = "ctxtMnuSuppPts";
			this.ctxtMnuGroup.Size = new System.Drawing.Size(274, 154);
			this.ctxtMnuGroup.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuGroup_Opening);
			// 
			// ctxtMnuGroupCopy
			// 
			this.ctxtMnuGroupCopy.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.clipboard_add;
			this.ctxtMnuGroupCopy.Name = "ctxtMnuGroupCopy";
			this.ctxtMnuGroupCopy.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuGroupCopy.Text = "Copy list to clipboard";
			this.ctxtMnuGroupCopy.Click += new System.EventHandler(this.ctxtMnuGroupCopy_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(270, 6);
			// 
			// ctxtMnuGroupAdd
			// 
			this.ctxtMnuGroupAdd.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line;
			this.ctxtMnuGroupAdd.Name = "ctxtMnuGroupAdd";
			this.ctxtMnuGroupAdd.ShortcutKeys = System.Windows.Forms.Keys.Insert;
			this.ctxtMnuGroupAdd.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuGroupAdd.Text = "Add new row at the end";
			this.ctxtMnuGroupAdd.Click += new System.EventHandler(this.ctxtMnuGroupAdd_Click);
			// 
			// ctxtMnuGroupIns
			// 
			this.ctxtMnuGroupIns.Enabled = false;
			this.ctxtMnuGroupIns.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line_insert_above;
			this.ctxtMnuGroupIns.Name = "ctxtMnuGroupIns";
			this.ctxtMnuGroupIns.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert;
			this.ctxtMnuGroupIns.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuGroupIns.Text = "Insert row(s) above selection";
			this.ctxtMnuGroupIns.Click += new System.EventHandler(this.ctxtMnuGroupIns_Click);
			// 
			// ctxtMnuGroupDel
			// 
			this.ctxtMnuGroupDel.Enabled = false;
			this.ctxtMnuGroupDel.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line_delete;
			this.ctxtMnuGroupDel.Name = "ctxtMnuGroupDel";
			this.ctxtMnuGroupDel.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete;
			this.ctxtMnuGroupDel.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuGroupDel.Text = "Remove selected row(s)";
			this.ctxtMnuGroupDel.Click += new System.EventHandler(this.ctxtMnuGroupDel_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(270, 6);
			// 
			// ctxtMnuGroupClear
			// 
			this.ctxtMnuGroupClear.Enabled = false;
			this.ctxtMnuGroupClear.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.bin_full;
			this.ctxtMnuGroupClear.Name = "ctxtMnuGroupClear";
			this.ctxtMnuGroupClear.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuGroupClear.Text = "Remove all points";
			this.ctxtMnuGroupClear.Click += new System.EventHandler(this.ctxtMnuGroupClear_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(270, 6);
			// 
			// ctxtMnuGroupSort
			// 
			this.ctxtMnuGroupSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ctxtMnuGroupSortAsc,
				this.ctxtMnuGroupSortDesc});
			this.ctxtMnuGroupSort.Enabled = false;
			this.ctxtMnuGroupSort.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort;
			this.ctxtMnuGroupSort.Name = "ctxtMnuGroupSort";
			this.ctxtMnuGroupSort.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuGroupSort.Text = "Sort selection";
			// 
			// ctxtMnuGroupSortAsc
			// 
			this.ctxtMnuGroupSortAsc.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort_asc;
			this.ctxtMnuGroupSortAsc.Name = "ctxtMnuGroupSortAsc";
			this.ctxtMnuGroupSortAsc.Size = new System.Drawing.Size(136, 22);
			this.ctxtMnuGroupSortAsc.Text = "Ascending";
			this.ctxtMnuGroupSortAsc.Click += new System.EventHandler(this.ctxtMnuGroupSortAsc_Click);
			// 
			// ctxtMnuGroupSortDesc
			// 
			this.ctxtMnuGroupSortDesc.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort_desc;
			this.ctxtMnuGroupSortDesc.Name = "ctxtMnuGroupSortDesc";
			this.ctxtMnuGroupSortDesc.Size = new System.Drawing.Size(136, 22);
			this.ctxtMnuGroupSortDesc.Text = "Descending";
			this.ctxtMnuGroupSortDesc.Click += new System.EventHandler(this.ctxtMnuGroupSortDesc_Click);
			// 
			// lblGroupsAzi
			// 
			this.lblGroupsAzi.Location = new System.Drawing.Point(400, 8);
			this.lblGroupsAzi.Name = "lblGroupsAzi";
			this.lblGroupsAzi.Size = new System.Drawing.Size(264, 16);
			this.lblGroupsAzi.TabIndex = 1225;
			this.lblGroupsAzi.Text = "Azimuths:";
			// 
			// lblGroupsDir
			// 
			this.lblGroupsDir.Location = new System.Drawing.Point(16, 8);
			this.lblGroupsDir.Name = "lblGroupsDir";
			this.lblGroupsDir.Size = new System.Drawing.Size(248, 16);
			this.lblGroupsDir.TabIndex = 1223;
			this.lblGroupsDir.Text = "Directions:";
			// 
			// gridGroupsAzi
			// 
			this.gridGroupsAzi.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.gridGroupsAzi.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridGroupsAzi.ContextMenuStrip = this.ctxtMnuGroup;
			this.gridGroupsAzi.EnableEdit = true;
			this.gridGroupsAzi.EnableSort = true;
			this.gridGroupsAzi.Location = new System.Drawing.Point(400, 24);
			this.gridGroupsAzi.Name = "gridGroupsAzi";
			this.gridGroupsAzi.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridGroupsAzi.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridGroupsAzi.Size = new System.Drawing.Size(293, 203);
			this.gridGroupsAzi.TabIndex = 311;
			this.gridGroupsAzi.TabStop = true;
			this.gridGroupsAzi.ToolTipText = "";
			this.gridGroupsAzi.VScrollPositionChanged += new SourceGrid.ScrollPositionChangedEventHandler(this.gridGroupsAzi_VScrollPositionChanged);
			this.gridGroupsAzi.MouseEnter += new System.EventHandler(this.gridGroupsAzi_MouseEnter);
			this.gridGroupsAzi.MouseLeave += new System.EventHandler(this.gridGroupsAzi_MouseLeave);
			// 
			// tabGroupsDist
			// 
			this.tabGroupsDist.Controls.Add(this.lblStochCorrAdvice);
			this.tabGroupsDist.Controls.Add(this.lblCorrScale);
			this.tabGroupsDist.Controls.Add(this.lblGroupsDist);
			this.tabGroupsDist.Controls.Add(this.lblCorrAdd);
			this.tabGroupsDist.Controls.Add(this.gridCorrScale);
			this.tabGroupsDist.Controls.Add(this.gridCorrAdd);
			this.tabGroupsDist.Controls.Add(this.gridGroupsDist);
			this.tabGroupsDist.Location = new System.Drawing.Point(4, 22);
			this.tabGroupsDist.Name = "tabGroupsDist";
			this.tabGroupsDist.Padding = new System.Windows.Forms.Padding(3);
			this.tabGroupsDist.Size = new System.Drawing.Size(800, 244);
			this.tabGroupsDist.TabIndex = 0;
			this.tabGroupsDist.Text = "Distances";
			this.tabGroupsDist.UseVisualStyleBackColor = true;
			// 
			// lblStochCorrAdvice
			// 
			this.lblStochCorrAdvice.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.lblStochCorrAdvice.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblStochCorrAdvice.Location = new System.Drawing.Point(528, 231);
			this.lblStochCorrAdvice.Name = "lblStochCorrAdvice";
			this.lblStochCorrAdvice.Size = new System.Drawing.Size(258, 14);
			this.lblStochCorrAdvice.TabIndex = 1227;
			this.lblStochCorrAdvice.Text = "Note: leave empty to estimate (and not fix) the value";
			this.lblStochCorrAdvice.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblCorrScale
			// 
			this.lblCorrScale.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.lblCorrScale.Location = new System.Drawing.Point(656, 8);
			this.lblCorrScale.Name = "lblCorrScale";
			this.lblCorrScale.Size = new System.Drawing.Size(136, 16);
			this.lblCorrScale.TabIndex = 1226;
			this.lblCorrScale.Text = "Fixed scale corrections:";
			// 
			// lblGroupsDist
			// 
			this.lblGroupsDist.Location = new System.Drawing.Point(16, 8);
			this.lblGroupsDist.Name = "lblGroupsDist";
			this.lblGroupsDist.Size = new System.Drawing.Size(248, 16);
			this.lblGroupsDist.TabIndex = 1225;
			this.lblGroupsDist.Text = "Distances:";
			// 
			// lblCorrAdd
			// 
			this.lblCorrAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.lblCorrAdd.Location = new System.Drawing.Point(520, 8);
			this.lblCorrAdd.Name = "lblCorrAdd";
			this.lblCorrAdd.Size = new System.Drawing.Size(136, 16);
			this.lblCorrAdd.TabIndex = 1224;
			this.lblCorrAdd.Text = "Fixed addition constants:";
			// 
			// gridCorrScale
			// 
			this.gridCorrScale.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.gridCorrScale.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridCorrScale.ContextMenuStrip = this.ctxtMnuGroup;
			this.gridCorrScale.EnableEdit = true;
			this.gridCorrScale.EnableSort = true;
			this.gridCorrScale.Location = new System.Drawing.Point(656, 24);
			this.gridCorrScale.Name = "gridCorrScale";
			this.gridCorrScale.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridCorrScale.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridCorrScale.Size = new System.Drawing.Size(128, 205);
			this.gridCorrScale.TabIndex = 314;
			this.gridCorrScale.TabStop = true;
			this.gridCorrScale.ToolTipText = "";
			this.gridCorrScale.VScrollPositionChanged += new SourceGrid.ScrollPositionChangedEventHandler(this.gridCorrScale_VScrollPositionChanged);
			this.gridCorrScale.MouseEnter += new System.EventHandler(this.gridCorrScale_MouseEnter);
			this.gridCorrScale.MouseLeave += new System.EventHandler(this.gridCorrScale_MouseLeave);
			// 
			// gridCorrAdd
			// 
			this.gridCorrAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.gridCorrAdd.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridCorrAdd.ContextMenuStrip = this.ctxtMnuGroup;
			this.gridCorrAdd.EnableEdit = true;
			this.gridCorrAdd.EnableSort = true;
			this.gridCorrAdd.Location = new System.Drawing.Point(520, 24);
			this.gridCorrAdd.Name = "gridCorrAdd";
			this.gridCorrAdd.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridCorrAdd.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridCorrAdd.Size = new System.Drawing.Size(128, 205);
			this.gridCorrAdd.TabIndex = 313;
			this.gridCorrAdd.TabStop = true;
			this.gridCorrAdd.ToolTipText = "";
			this.gridCorrAdd.VScrollPositionChanged += new SourceGrid.ScrollPositionChangedEventHandler(this.gridCorrAdd_VScrollPositionChanged);
			this.gridCorrAdd.MouseEnter += new System.EventHandler(this.gridCorrAdd_MouseEnter);
			this.gridCorrAdd.MouseLeave += new System.EventHandler(this.gridCorrAdd_MouseLeave);
			// 
			// gridGroupsDist
			// 
			this.gridGroupsDist.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gridGroupsDist.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridGroupsDist.ContextMenuStrip = this.ctxtMnuGroup;
			this.gridGroupsDist.EnableEdit = true;
			this.gridGroupsDist.EnableSort = true;
			this.gridGroupsDist.Location = new System.Drawing.Point(16, 24);
			this.gridGroupsDist.Name = "gridGroupsDist";
			this.gridGroupsDist.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridGroupsDist.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridGroupsDist.Size = new System.Drawing.Size(488, 205);
			this.gridGroupsDist.TabIndex = 312;
			this.gridGroupsDist.TabStop = true;
			this.gridGroupsDist.ToolTipText = "";
			this.gridGroupsDist.VScrollPositionChanged += new SourceGrid.ScrollPositionChangedEventHandler(this.gridGroupsDist_VScrollPositionChanged);
			this.gridGroupsDist.MouseEnter += new System.EventHandler(this.gridGroupsDist_MouseEnter);
			this.gridGroupsDist.MouseLeave += new System.EventHandler(this.gridGroupsDist_MouseLeave);
			// 
			// tabStochAlt
			// 
			this.tabStochAlt.Controls.Add(this.grpRefraction);
			this.tabStochAlt.Controls.Add(this.grpReciprocal);
			this.tabStochAlt.Controls.Add(this.grpStdDevAlt);
			this.tabStochAlt.Location = new System.Drawing.Point(4, 22);
			this.tabStochAlt.Name = "tabStochAlt";
			this.tabStochAlt.Padding = new System.Windows.Forms.Padding(3);
			this.tabStochAlt.Size = new System.Drawing.Size(872, 478);
			this.tabStochAlt.TabIndex = 1;
			this.tabStochAlt.Text = "Altimetry";
			this.tabStochAlt.UseVisualStyleBackColor = true;
			// 
			// grpRefraction
			// 
			this.grpRefraction.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpRefraction.Controls.Add(this.txtRefracCoeff);
			this.grpRefraction.Controls.Add(this.lblRefracCoeff);
			this.grpRefraction.Controls.Add(this.lblRefracStdDev);
			this.grpRefraction.Controls.Add(this.txtRefracStdDev);
			this.grpRefraction.Location = new System.Drawing.Point(16, 240);
			this.grpRefraction.Name = "grpRefraction";
			this.grpRefraction.Size = new System.Drawing.Size(840, 56);
			this.grpRefraction.TabIndex = 3;
			this.grpRefraction.TabStop = false;
			this.grpRefraction.Text = "Refraction";
			// 
			// txtRefracCoeff
			// 
			this.txtRefracCoeff.Location = new System.Drawing.Point(216, 21);
			this.txtRefracCoeff.Name = "txtRefracCoeff";
			this.txtRefracCoeff.Size = new System.Drawing.Size(104, 20);
			this.txtRefracCoeff.TabIndex = 359;
			// 
			// lblRefracCoeff
			// 
			this.lblRefracCoeff.Location = new System.Drawing.Point(16, 24);
			this.lblRefracCoeff.Name = "lblRefracCoeff";
			this.lblRefracCoeff.Size = new System.Drawing.Size(192, 16);
			this.lblRefracCoeff.TabIndex = 1221;
			this.lblRefracCoeff.Text = "Coefficient (constant):";
			// 
			// lblRefracStdDev
			// 
			this.lblRefracStdDev.Location = new System.Drawing.Point(416, 24);
			this.lblRefracStdDev.Name = "lblRefracStdDev";
			this.lblRefracStdDev.Size = new System.Drawing.Size(200, 16);
			this.lblRefracStdDev.TabIndex = 1220;
			this.lblRefracStdDev.Text = "Standard deviation:";
			// 
			// txtRefracStdDev
			// 
			this.txtRefracStdDev.Location = new System.Drawing.Point(616, 21);
			this.txtRefracStdDev.Name = "txtRefracStdDev";
			this.txtRefracStdDev.Size = new System.Drawing.Size(104, 20);
			this.txtRefracStdDev.TabIndex = 360;
			// 
			// grpReciprocal
			// 
			this.grpReciprocal.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpReciprocal.Controls.Add(this.cboReciprocalHandling);
			this.grpReciprocal.Controls.Add(this.lblReciprocalHandling);
			this.grpReciprocal.Controls.Add(this.lblReciprocalFactor);
			this.grpReciprocal.Controls.Add(this.txtReciprocalFactor);
			this.grpReciprocal.Location = new System.Drawing.Point(16, 176);
			this.grpReciprocal.Name = "grpReciprocal";
			this.grpReciprocal.Size = new System.Drawing.Size(840, 56);
			this.grpReciprocal.TabIndex = 2;
			this.grpReciprocal.TabStop = false;
			this.grpReciprocal.Text = "Reciprocal vertical angles";
			// 
			// cboReciprocalHandling
			// 
			this.cboReciprocalHandling.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboReciprocalHandling.DropDownWidth = 700;
			this.cboReciprocalHandling.FormattingEnabled = true;
			this.cboReciprocalHandling.Items.AddRange(new object[] {
				"Individual (G): reciprocal vertical angles are processed individually (but grouped in calculation report)",
				"As unilateral (e): std. dev. multiplied by non-reciprocal factor",
				"Averaged (m): reciprocal height differences are averaged"});
			this.cboReciprocalHandling.Location = new System.Drawing.Point(216, 21);
			this.cboReciprocalHandling.Name = "cboReciprocalHandling";
			this.cboReciprocalHandling.Size = new System.Drawing.Size(104, 21);
			this.cboReciprocalHandling.TabIndex = 357;
			this.cboReciprocalHandling.SelectedIndexChanged += new System.EventHandler(this.cboReciprocalHandling_SelectedIndexChanged);
			// 
			// lblReciprocalHandling
			// 
			this.lblReciprocalHandling.Location = new System.Drawing.Point(16, 24);
			this.lblReciprocalHandling.Name = "lblReciprocalHandling";
			this.lblReciprocalHandling.Size = new System.Drawing.Size(192, 16);
			this.lblReciprocalHandling.TabIndex = 1221;
			this.lblReciprocalHandling.Text = "Reciprocal height differences handling:";
			// 
			// lblReciprocalFactor
			// 
			this.lblReciprocalFactor.Enabled = false;
			this.lblReciprocalFactor.Location = new System.Drawing.Point(416, 24);
			this.lblReciprocalFactor.Name = "lblReciprocalFactor";
			this.lblReciprocalFactor.Size = new System.Drawing.Size(200, 16);
			this.lblReciprocalFactor.TabIndex = 1220;
			this.lblReciprocalFactor.Text = "Mult. factor for non-reciprocal sighting:";
			// 
			// txtReciprocalFactor
			// 
			this.txtReciprocalFactor.Enabled = false;
			this.txtReciprocalFactor.Location = new System.Drawing.Point(616, 21);
			this.txtReciprocalFactor.Name = "txtReciprocalFactor";
			this.txtReciprocalFactor.Size = new System.Drawing.Size(104, 20);
			this.txtReciprocalFactor.TabIndex = 358;
			// 
			// grpStdDevAlt
			// 
			this.grpStdDevAlt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpStdDevAlt.Controls.Add(this.txtStdDevCoordAlt);
			this.grpStdDevAlt.Controls.Add(this.lblStdDevCoordAlt);
			this.grpStdDevAlt.Controls.Add(this.txtStdDevGnssAlt);
			this.grpStdDevAlt.Controls.Add(this.lblStdDevGnssAlt);
			this.grpStdDevAlt.Controls.Add(this.txtStdDevGroupLevelling);
			this.grpStdDevAlt.Controls.Add(this.lblStdDevGroupLevelling);
			this.grpStdDevAlt.Controls.Add(this.txtStdDevHiHsInacc);
			this.grpStdDevAlt.Controls.Add(this.lblStdDevHiHsInacc);
			this.grpStdDevAlt.Controls.Add(this.lblStdDevHiHsAcc);
			this.grpStdDevAlt.Controls.Add(this.txtStdDevHiHsAcc);
			this.grpStdDevAlt.Controls.Add(this.txtStdDevVertDistInacc);
			this.grpStdDevAlt.Controls.Add(this.lblStdDevVertDistInacc);
			this.grpStdDevAlt.Controls.Add(this.txtStdDevVert);
			this.grpStdDevAlt.Controls.Add(this.lblStdDevVert);
			this.grpStdDevAlt.Controls.Add(this.lblStdDevVertDistAcc);
			this.grpStdDevAlt.Controls.Add(this.txtStdDevVertDistAcc);
			this.grpStdDevAlt.Location = new System.Drawing.Point(16, 16);
			this.grpStdDevAlt.Name = "grpStdDevAlt";
			this.grpStdDevAlt.Size = new System.Drawing.Size(840, 152);
			this.grpStdDevAlt.TabIndex = 1;
			this.grpStdDevAlt.TabStop = false;
			this.grpStdDevAlt.Text = "General standard deviations";
			// 
			// txtStdDevCoordAlt
			// 
			this.txtStdDevCoordAlt.Enabled = false;
			this.txtStdDevCoordAlt.Location = new System.Drawing.Point(616, 117);
			this.txtStdDevCoordAlt.Name = "txtStdDevCoordAlt";
			this.txtStdDevCoordAlt.Size = new System.Drawing.Size(104, 20);
			this.txtStdDevCoordAlt.TabIndex = 1237;
			// 
			// lblStdDevCoordAlt
			// 
			this.lblStdDevCoordAlt.Enabled = false;
			this.lblStdDevCoordAlt.Location = new System.Drawing.Point(416, 120);
			this.lblStdDevCoordAlt.Name = "lblStdDevCoordAlt";
			this.lblStdDevCoordAlt.Size = new System.Drawing.Size(192, 16);
			this.lblStdDevCoordAlt.TabIndex = 1238;
			this.lblStdDevCoordAlt.Text = "Fixed points heights [mm]:";
			// 
			// txtStdDevGnssAlt
			// 
			this.txtStdDevGnssAlt.Location = new System.Drawing.Point(216, 117);
			this.txtStdDevGnssAlt.Name = "txtStdDevGnssAlt";
			this.txtStdDevGnssAlt.Size = new System.Drawing.Size(104, 20);
			this.txtStdDevGnssAlt.TabIndex = 1235;
			// 
			// lblStdDevGnssAlt
			// 
			this.lblStdDevGnssAlt.Location = new System.Drawing.Point(16, 120);
			this.lblStdDevGnssAlt.Name = "lblStdDevGnssAlt";
			this.lblStdDevGnssAlt.Size = new System.Drawing.Size(192, 16);
			this.lblStdDevGnssAlt.TabIndex = 1236;
			this.lblStdDevGnssAlt.Text = "GNSS heights [mm]:";
			// 
			// txtStdDevGroupLevelling
			// 
			this.txtStdDevGroupLevelling.Location = new System.Drawing.Point(216, 93);
			this.txtStdDevGroupLevelling.Name = "txtStdDevGroupLevelling";
			this.txtStdDevGroupLevelling.Size = new System.Drawing.Size(104, 20);
			this.txtStdDevGroupLevelling.TabIndex = 356;
			// 
			// lblStdDevGroupLevelling
			// 
			this.lblStdDevGroupLevelling.Location = new System.Drawing.Point(16, 96);
			this.lblStdDevGroupLevelling.Name = "lblStdDevGroupLevelling";
			this.lblStdDevGroupLevelling.Size = new System.Drawing.Size(200, 16);
			this.lblStdDevGroupLevelling.TabIndex = 1230;
			this.lblStdDevGroupLevelling.Text = "Height differences for 1km levelling [mm]:";
			// 
			// txtStdDevHiHsInacc
			// 
			this.txtStdDevHiHsInacc.Location = new System.Drawing.Point(616, 69);
			this.txtStdDevHiHsInacc.Name = "txtStdDevHiHsInacc";
			this.txtStdDevHiHsInacc.Size = new System.Drawing.Size(104, 20);
			this.txtStdDevHiHsInacc.TabIndex = 355;
			// 
			// lblStdDevHiHsInacc
			// 
			this.lblStdDevHiHsInacc.Location = new System.Drawing.Point(416, 72);
			this.lblStdDevHiHsInacc.Name = "lblStdDevHiHsInacc";
			this.lblStdDevHiHsInacc.Size = new System.Drawing.Size(192, 16);
			this.lblStdDevHiHsInacc.TabIndex = 1228;
			this.lblStdDevHiHsInacc.Text = "HI - HS to inaccessible points [mm]";
			// 
			// lblStdDevHiHsAcc
			// 
			this.lblStdDevHiHsAcc.Location = new System.Drawing.Point(416, 48);
			this.lblStdDevHiHsAcc.Name = "lblStdDevHiHsAcc";
			this.lblStdDevHiHsAcc.Size = new System.Drawing.Size(192, 16);
			this.lblStdDevHiHsAcc.TabIndex = 1227;
			this.lblStdDevHiHsAcc.Text = "HI - HS to accessible points [mm]";
			// 
			// txtStdDevHiHsAcc
			// 
			this.txtStdDevHiHsAcc.Location = new System.Drawing.Point(616, 45);
			this.txtStdDevHiHsAcc.Name = "txtStdDevHiHsAcc";
			this.txtStdDevHiHsAcc.Size = new System.Drawing.Size(104, 20);
			this.txtStdDevHiHsAcc.TabIndex = 353;
			// 
			// txtStdDevVertDistInacc
			// 
			this.txtStdDevVertDistInacc.Location = new System.Drawing.Point(216, 69);
			this.txtStdDevVertDistInacc.Name = "txtStdDevVertDistInacc";
			this.txtStdDevVertDistInacc.Size = new System.Drawing.Size(104, 20);
			this.txtStdDevVertDistInacc.TabIndex = 354;
			// 
			// lblStdDevVertDistInacc
			// 
			this.lblStdDevVertDistInacc.Location = new System.Drawing.Point(16, 72);
			this.lblStdDevVertDistInacc.Name = "lblStdDevVertDistInacc";
			this.lblStdDevVertDistInacc.Size = new System.Drawing.Size(200, 16);
			this.lblStdDevVertDistInacc.TabIndex = 1226;
			this.lblStdDevVertDistInacc.Text = "Distances to inaccessible points [mm]:";
			// 
			// txtStdDevVert
			// 
			this.txtStdDevVert.Location = new System.Drawing.Point(216, 21);
			this.txtStdDevVert.Name = "txtStdDevVert";
			this.txtStdDevVert.Size = new System.Drawing.Size(104, 20);
			this.txtStdDevVert.TabIndex = 351;
			// 
			// lblStdDevVert
			// 
			this.lblStdDevVert.Location = new System.Drawing.Point(16, 24);
			this.lblStdDevVert.Name = "lblStdDevVert";
			this.lblStdDevVert.Size = new System.Drawing.Size(192, 16);
			this.lblStdDevVert.TabIndex = 1221;
			this.lblStdDevVert.Text = "Vertical angles [cc]:";
			// 
			// lblStdDevVertDistAcc
			// 
			this.lblStdDevVertDistAcc.Location = new System.Drawing.Point(16, 48);
			this.lblStdDevVertDistAcc.Name = "lblStdDevVertDistAcc";
			this.lblStdDevVertDistAcc.Size = new System.Drawing.Size(192, 16);
			this.lblStdDevVertDistAcc.TabIndex = 1220;
			this.lblStdDevVertDistAcc.Text = "Distances to accessible points [mm]:";
			// 
			// txtStdDevVertDistAcc
			// 
			this.txtStdDevVertDistAcc.Location = new System.Drawing.Point(216, 45);
			this.txtStdDevVertDistAcc.Name = "txtStdDevVertDistAcc";
			this.txtStdDevVertDistAcc.Size = new System.Drawing.Size(104, 20);
			this.txtStdDevVertDistAcc.TabIndex = 352;
			// 
			// tabReliability
			// 
			this.tabReliability.Controls.Add(this.grpRelExt);
			this.tabReliability.Controls.Add(this.grpRelRelative);
			this.tabReliability.Controls.Add(this.grpRelCadastral);
			this.tabReliability.Controls.Add(this.grpRelInt);
			this.tabReliability.Controls.Add(this.grpRelConfidence);
			this.tabReliability.Location = new System.Drawing.Point(4, 22);
			this.tabReliability.Name = "tabReliability";
			this.tabReliability.Size = new System.Drawing.Size(912, 534);
			this.tabReliability.TabIndex = 4;
			this.tabReliability.Text = "Quality / reliability";
			this.tabReliability.UseVisualStyleBackColor = true;
			// 
			// grpRelExt
			// 
			this.grpRelExt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpRelExt.Controls.Add(this.lblRelCalcMethod);
			this.grpRelExt.Controls.Add(this.cboRelCalcMethod);
			this.grpRelExt.Location = new System.Drawing.Point(568, 168);
			this.grpRelExt.Name = "grpRelExt";
			this.grpRelExt.Size = new System.Drawing.Size(328, 128);
			this.grpRelExt.TabIndex = 1225;
			this.grpRelExt.TabStop = false;
			this.grpRelExt.Text = "External reliability";
			// 
			// lblRelCalcMethod
			// 
			this.lblRelCalcMethod.Location = new System.Drawing.Point(16, 24);
			this.lblRelCalcMethod.Name = "lblRelCalcMethod";
			this.lblRelCalcMethod.Size = new System.Drawing.Size(192, 16);
			this.lblRelCalcMethod.TabIndex = 1227;
			this.lblRelCalcMethod.Text = "Calculation method:";
			// 
			// cboRelCalcMethod
			// 
			this.cboRelCalcMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboRelCalcMethod.DropDownWidth = 400;
			this.cboRelCalcMethod.FormattingEnabled = true;
			this.cboRelCalcMethod.Items.AddRange(new object[] {
				"No calculation (n)",
				"Biggest NA and its azimuth are calculated for each new point (g)",
				"Reliability rectangle is calculated for each new point (A)"});
			this.cboRelCalcMethod.Location = new System.Drawing.Point(16, 40);
			this.cboRelCalcMethod.Name = "cboRelCalcMethod";
			this.cboRelCalcMethod.Size = new System.Drawing.Size(296, 21);
			this.cboRelCalcMethod.TabIndex = 411;
			// 
			// grpRelRelative
			// 
			this.grpRelRelative.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpRelRelative.Controls.Add(this.tabRelativeErrReliability);
			this.grpRelRelative.Location = new System.Drawing.Point(16, 304);
			this.grpRelRelative.Name = "grpRelRelative";
			this.grpRelRelative.Size = new System.Drawing.Size(880, 216);
			this.grpRelRelative.TabIndex = 1224;
			this.grpRelRelative.TabStop = false;
			this.grpRelRelative.Text = "Relative error and reliability";
			// 
			// tabRelativeErrReliability
			// 
			this.tabRelativeErrReliability.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tabRelativeErrReliability.Controls.Add(this.tabRelativeErrReliabilityPla);
			this.tabRelativeErrReliability.Controls.Add(this.tabRelativeErrReliabilityAlt);
			this.tabRelativeErrReliability.Location = new System.Drawing.Point(16, 16);
			this.tabRelativeErrReliability.Name = "tabRelativeErrReliability";
			this.tabRelativeErrReliability.SelectedIndex = 0;
			this.tabRelativeErrReliability.Size = new System.Drawing.Size(850, 186);
			this.tabRelativeErrReliability.TabIndex = 2;
			// 
			// tabRelativeErrReliabilityPla
			// 
			this.tabRelativeErrReliabilityPla.Controls.Add(this.btnRelRectEdit);
			this.tabRelativeErrReliabilityPla.Controls.Add(this.btnRelRectDel);
			this.tabRelativeErrReliabilityPla.Controls.Add(this.btnRelRectAdd);
			this.tabRelativeErrReliabilityPla.Controls.Add(this.gridRelRect);
			this.tabRelativeErrReliabilityPla.Controls.Add(this.lblRelativeRectangles);
			this.tabRelativeErrReliabilityPla.Controls.Add(this.lblRelativeEllipses);
			this.tabRelativeErrReliabilityPla.Controls.Add(this.btnRelEllEdit);
			this.tabRelativeErrReliabilityPla.Controls.Add(this.btnRelEllDel);
			this.tabRelativeErrReliabilityPla.Controls.Add(this.btnRelEllAdd);
			this.tabRelativeErrReliabilityPla.Controls.Add(this.gridRelEll);
			this.tabRelativeErrReliabilityPla.Location = new System.Drawing.Point(4, 22);
			this.tabRelativeErrReliabilityPla.Name = "tabRelativeErrReliabilityPla";
			this.tabRelativeErrReliabilityPla.Padding = new System.Windows.Forms.Padding(3);
			this.tabRelativeErrReliabilityPla.Size = new System.Drawing.Size(842, 160);
			this.tabRelativeErrReliabilityPla.TabIndex = 0;
			this.tabRelativeErrReliabilityPla.Text = "Planimetry";
			this.tabRelativeErrReliabilityPla.UseVisualStyleBackColor = true;
			// 
			// btnRelRectEdit
			// 
			this.btnRelRectEdit.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnRelRectEdit.Location = new System.Drawing.Point(736, 125);
			this.btnRelRectEdit.Name = "btnRelRectEdit";
			this.btnRelRectEdit.Size = new System.Drawing.Size(96, 23);
			this.btnRelRectEdit.TabIndex = 419;
			this.btnRelRectEdit.Text = "Edit...";
			this.btnRelRectEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnRelRectEdit.UseVisualStyleBackColor = true;
			this.btnRelRectEdit.Click += new System.EventHandler(this.btnRelRectEdit_Click);
			// 
			// btnRelRectDel
			// 
			this.btnRelRectDel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnRelRectDel.Enabled = false;
			this.btnRelRectDel.Location = new System.Drawing.Point(736, 55);
			this.btnRelRectDel.Name = "btnRelRectDel";
			this.btnRelRectDel.Size = new System.Drawing.Size(96, 23);
			this.btnRelRectDel.TabIndex = 418;
			this.btnRelRectDel.Text = "Remove";
			this.btnRelRectDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnRelRectDel.UseVisualStyleBackColor = true;
			this.btnRelRectDel.Click += new System.EventHandler(this.btnRelRectDel_Click);
			// 
			// btnRelRectAdd
			// 
			this.btnRelRectAdd.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnRelRectAdd.Location = new System.Drawing.Point(736, 23);
			this.btnRelRectAdd.Name = "btnRelRectAdd";
			this.btnRelRectAdd.Size = new System.Drawing.Size(96, 23);
			this.btnRelRectAdd.TabIndex = 417;
			this.btnRelRectAdd.Text = "Add";
			this.btnRelRectAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnRelRectAdd.UseVisualStyleBackColor = true;
			this.btnRelRectAdd.Click += new System.EventHandler(this.btnRelRectAdd_Click);
			// 
			// gridRelRect
			// 
			this.gridRelRect.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gridRelRect.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridRelRect.ContextMenuStrip = this.ctxtMnuRelRect;
			this.gridRelRect.EnableEdit = true;
			this.gridRelRect.EnableSort = true;
			this.gridRelRect.Location = new System.Drawing.Point(464, 26);
			this.gridRelRect.Name = "gridRelRect";
			this.gridRelRect.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridRelRect.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridRelRect.Size = new System.Drawing.Size(256, 124);
			this.gridRelRect.TabIndex = 416;
			this.gridRelRect.TabStop = true;
			this.gridRelRect.ToolTipText = "";
			this.gridRelRect.VScrollPositionChanged += new SourceGrid.ScrollPositionChangedEventHandler(this.gridRelRect_VScrollPositionChanged);
			this.gridRelRect.MouseEnter += new System.EventHandler(this.gridRelRect_MouseEnter);
			this.gridRelRect.MouseLeave += new System.EventHandler(this.gridRelRect_MouseLeave);
			// 
			// ctxtMnuRelRect
			// 
			this.ctxtMnuRelRect.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ctxtMnuRelRectCopy,
				this.ctxtMnuRelRectSep0,
				this.ctxtMnuRelRectAdd,
				this.ctxtMnuRelRectIns,
				this.ctxtMnuRelRectDel,
				this.ctxtMnuRelRectSep1,
				this.ctxtMnuRelRectClear,
				this.ctxtMnuRelRectSep2,
				this.ctxtMnuRelRectSort});
			this.ctxtMnuRelRect.Name = "ctxtMnuSuppPts";
			this.ctxtMnuRelRect.Size = new System.Drawing.Size(274, 154);
			this.ctxtMnuRelRect.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuRelRect_Opening);
			// 
			// ctxtMnuRelRectCopy
			// 
			this.ctxtMnuRelRectCopy.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.clipboard_add;
			this.ctxtMnuRelRectCopy.Name = "ctxtMnuRelRectCopy";
			this.ctxtMnuRelRectCopy.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelRectCopy.Text = "Copy list to clipboard";
			this.ctxtMnuRelRectCopy.Click += new System.EventHandler(this.ctxtMnuRelRectCopy_Click);
			// 
			// ctxtMnuRelRectSep0
			// 
			this.ctxtMnuRelRectSep0.Name = "ctxtMnuRelRectSep0";
			this.ctxtMnuRelRectSep0.Size = new System.Drawing.Size(270, 6);
			// 
			// ctxtMnuRelRectAdd
			// 
			this.ctxtMnuRelRectAdd.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line;
			this.ctxtMnuRelRectAdd.Name = "ctxtMnuRelRectAdd";
			this.ctxtMnuRelRectAdd.ShortcutKeys = System.Windows.Forms.Keys.Insert;
			this.ctxtMnuRelRectAdd.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelRectAdd.Text = "Add new row at the end";
			this.ctxtMnuRelRectAdd.Click += new System.EventHandler(this.ctxtMnuRelRectAdd_Click);
			// 
			// ctxtMnuRelRectIns
			// 
			this.ctxtMnuRelRectIns.Enabled = false;
			this.ctxtMnuRelRectIns.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line_insert_above;
			this.ctxtMnuRelRectIns.Name = "ctxtMnuRelRectIns";
			this.ctxtMnuRelRectIns.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert;
			this.ctxtMnuRelRectIns.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelRectIns.Text = "Insert row(s) above selection";
			this.ctxtMnuRelRectIns.Click += new System.EventHandler(this.ctxtMnuRelRectIns_Click);
			// 
			// ctxtMnuRelRectDel
			// 
			this.ctxtMnuRelRectDel.Enabled = false;
			this.ctxtMnuRelRectDel.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line_delete;
			this.ctxtMnuRelRectDel.Name = "ctxtMnuRelRectDel";
			this.ctxtMnuRelRectDel.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete;
			this.ctxtMnuRelRectDel.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelRectDel.Text = "Remove selected row(s)";
			this.ctxtMnuRelRectDel.Click += new System.EventHandler(this.ctxtMnuRelRectDel_Click);
			// 
			// ctxtMnuRelRectSep1
			// 
			this.ctxtMnuRelRectSep1.Name = "ctxtMnuRelRectSep1";
			this.ctxtMnuRelRectSep1.Size = new System.Drawing.Size(270, 6);
			// 
			// ctxtMnuRelRectClear
			// 
			this.ctxtMnuRelRectClear.Enabled = false;
			this.ctxtMnuRelRectClear.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.bin_full;
			this.ctxtMnuRelRectClear.Name = "ctxtMnuRelRectClear";
			this.ctxtMnuRelRectClear.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelRectClear.Text = "Remove all points";
			this.ctxtMnuRelRectClear.Click += new System.EventHandler(this.ctxtMnuRelRectClear_Click);
			// 
			// ctxtMnuRelRectSep2
			// 
			this.ctxtMnuRelRectSep2.Name = "ctxtMnuRelRectSep2";
			this.ctxtMnuRelRectSep2.Size = new System.Drawing.Size(270, 6);
			// 
			// ctxtMnuRelRectSort
			// 
			this.ctxtMnuRelRectSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ctxtMnuRelRectSortAsc,
				this.ctxtMnuRelRectSortDesc});
			this.ctxtMnuRelRectSort.Enabled = false;
			this.ctxtMnuRelRectSort.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort;
			this.ctxtMnuRelRectSort.Name = "ctxtMnuRelRectSort";
			this.ctxtMnuRelRectSort.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelRectSort.Text = "Sort selection";
			// 
			// ctxtMnuRelRectSortAsc
			// 
			this.ctxtMnuRelRectSortAsc.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort_asc;
			this.ctxtMnuRelRectSortAsc.Name = "ctxtMnuRelRectSortAsc";
			this.ctxtMnuRelRectSortAsc.Size = new System.Drawing.Size(136, 22);
			this.ctxtMnuRelRectSortAsc.Text = "Ascending";
			this.ctxtMnuRelRectSortAsc.Click += new System.EventHandler(this.ctxtMnuRelRectSortAsc_Click);
			// 
			// ctxtMnuRelRectSortDesc
			// 
			this.ctxtMnuRelRectSortDesc.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort_desc;
			this.ctxtMnuRelRectSortDesc.Name = "ctxtMnuRelRectSortDesc";
			this.ctxtMnuRelRectSortDesc.Size = new System.Drawing.Size(136, 22);
			this.ctxtMnuRelRectSortDesc.Text = "Descending";
			this.ctxtMnuRelRectSortDesc.Click += new System.EventHandler(this.ctxtMnuRelRectSortDesc_Click);
			// 
			// lblRelativeRectangles
			// 
			this.lblRelativeRectangles.Location = new System.Drawing.Point(464, 10);
			this.lblRelativeRectangles.Name = "lblRelativeRectangles";
			this.lblRelativeRectangles.Size = new System.Drawing.Size(272, 22);
			this.lblRelativeRectangles.TabIndex = 1229;
			this.lblRelativeRectangles.Text = "Relative reliability rectangles:";
			// 
			// lblRelativeEllipses
			// 
			this.lblRelativeEllipses.Location = new System.Drawing.Point(16, 10);
			this.lblRelativeEllipses.Name = "lblRelativeEllipses";
			this.lblRelativeEllipses.Size = new System.Drawing.Size(256, 14);
			this.lblRelativeEllipses.TabIndex = 1228;
			this.lblRelativeEllipses.Text = "Relative error ellipses:";
			// 
			// btnRelEllEdit
			// 
			this.btnRelEllEdit.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnRelEllEdit.Location = new System.Drawing.Point(288, 125);
			this.btnRelEllEdit.Name = "btnRelEllEdit";
			this.btnRelEllEdit.Size = new System.Drawing.Size(96, 23);
			this.btnRelEllEdit.TabIndex = 415;
			this.btnRelEllEdit.Text = "Edit...";
			this.btnRelEllEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnRelEllEdit.UseVisualStyleBackColor = true;
			this.btnRelEllEdit.Click += new System.EventHandler(this.btnRelEllEdit_Click);
			// 
			// btnRelEllDel
			// 
			this.btnRelEllDel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnRelEllDel.Enabled = false;
			this.btnRelEllDel.Location = new System.Drawing.Point(288, 55);
			this.btnRelEllDel.Name = "btnRelEllDel";
			this.btnRelEllDel.Size = new System.Drawing.Size(96, 23);
			this.btnRelEllDel.TabIndex = 414;
			this.btnRelEllDel.Text = "Remove";
			this.btnRelEllDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnRelEllDel.UseVisualStyleBackColor = true;
			this.btnRelEllDel.Click += new System.EventHandler(this.btnRelEllDel_Click);
			// 
			// btnRelEllAdd
			// 
			this.btnRelEllAdd.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnRelEllAdd.Location = new System.Drawing.Point(288, 23);
			this.btnRelEllAdd.Name = "btnRelEllAdd";
			this.btnRelEllAdd.Size = new System.Drawing.Size(96, 23);
			this.btnRelEllAdd.TabIndex = 413;
			this.btnRelEllAdd.Text = "Add";
			this.btnRelEllAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnRelEllAdd.UseVisualStyleBackColor = true;
			this.btnRelEllAdd.Click += new System.EventHandler(this.btnRelEllAdd_Click);
			// 
			// gridRelEll
			// 
			this.gridRelEll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.gridRelEll.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridRelEll.ContextMenuStrip = this.ctxtMnuRelEll;
			this.gridRelEll.EnableEdit = true;
			this.gridRelEll.EnableSort = true;
			this.gridRelEll.Location = new System.Drawing.Point(16, 26);
			this.gridRelEll.Name = "gridRelEll";
			this.gridRelEll.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridRelEll.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridRelEll.Size = new System.Drawing.Size(256, 124);
			this.gridRelEll.TabIndex = 412;
			this.gridRelEll.TabStop = true;
			this.gridRelEll.ToolTipText = "";
			this.gridRelEll.VScrollPositionChanged += new SourceGrid.ScrollPositionChangedEventHandler(this.gridRelEll_VScrollPositionChanged);
			this.gridRelEll.MouseEnter += new System.EventHandler(this.gridRelEll_MouseEnter);
			this.gridRelEll.MouseLeave += new System.EventHandler(this.gridRelEll_MouseLeave);
			// 
			// ctxtMnuRelEll
			// 
			this.ctxtMnuRelEll.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ctxtMnuRelEllCopy,
				this.ctxtMnuRelEllSep0,
				this.ctxtMnuRelEllAdd,
				this.ctxtMnuRelEllIns,
				this.ctxtMnuRelEllDel,
				this.ctxtMnuRelEllSep1,
				this.ctxtMnuRelEllClear,
				this.ctxtMnuRelEllSep2,
				this.ctxtMnuRelEllSort});
			this.ctxtMnuRelEll.Name = "ctxtMnuSuppPts";
			this.ctxtMnuRelEll.Size = new System.Drawing.Size(274, 154);
			this.ctxtMnuRelEll.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuRelEll_Opening);
			// 
			// ctxtMnuRelEllCopy
			// 
			this.ctxtMnuRelEllCopy.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.clipboard_add;
			this.ctxtMnuRelEllCopy.Name = "ctxtMnuRelEllCopy";
			this.ctxtMnuRelEllCopy.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelEllCopy.Text = "Copy list to clipboard";
			this.ctxtMnuRelEllCopy.Click += new System.EventHandler(this.ctxtMnuRelEllCopy_Click);
			// 
			// ctxtMnuRelEllSep0
			// 
			this.ctxtMnuRelEllSep0.Name = "ctxtMnuRelEllSep0";
			this.ctxtMnuRelEllSep0.Size = new System.Drawing.Size(270, 6);
			// 
			// ctxtMnuRelEllAdd
			// 
			this.ctxtMnuRelEllAdd.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line;
			this.ctxtMnuRelEllAdd.Name = "ctxtMnuRelEllAdd";
			this.ctxtMnuRelEllAdd.ShortcutKeys = System.Windows.Forms.Keys.Insert;
			this.ctxtMnuRelEllAdd.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelEllAdd.Text = "Add new row at the end";
			this.ctxtMnuRelEllAdd.Click += new System.EventHandler(this.ctxtMnuRelEllAdd_Click);
			// 
			// ctxtMnuRelEllIns
			// 
			this.ctxtMnuRelEllIns.Enabled = false;
			this.ctxtMnuRelEllIns.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line_insert_above;
			this.ctxtMnuRelEllIns.Name = "ctxtMnuRelEllIns";
			this.ctxtMnuRelEllIns.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert;
			this.ctxtMnuRelEllIns.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelEllIns.Text = "Insert row(s) above selection";
			this.ctxtMnuRelEllIns.Click += new System.EventHandler(this.ctxtMnuRelEllIns_Click);
			// 
			// ctxtMnuRelEllDel
			// 
			this.ctxtMnuRelEllDel.Enabled = false;
			this.ctxtMnuRelEllDel.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line_delete;
			this.ctxtMnuRelEllDel.Name = "ctxtMnuRelEllDel";
			this.ctxtMnuRelEllDel.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete;
			this.ctxtMnuRelEllDel.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelEllDel.Text = "Remove selected row(s)";
			this.ctxtMnuRelEllDel.Click += new System.EventHandler(this.ctxtMnuRelEllDel_Click);
			// 
			// ctxtMnuRelEllSep1
			// 
			this.ctxtMnuRelEllSep1.Name = "ctxtMnuRelEllSep1";
			this.ctxtMnuRelEllSep1.Size = new System.Drawing.Size(270, 6);
			// 
			// ctxtMnuRelEllClear
			// 
			this.ctxtMnuRelEllClear.Enabled = false;
			this.ctxtMnuRelEllClear.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.bin_full;
			this.ctxtMnuRelEllClear.Name = "ctxtMnuRelEllClear";
			this.ctxtMnuRelEllClear.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelEllClear.Text = "Remove all points";
			this.ctxtMnuRelEllClear.Click += new System.EventHandler(this.ctxtMnuRelEllClear_Click);
			// 
			// ctxtMnuRelEllSep2
			// 
			this.ctxtMnuRelEllSep2.Name = "ctxtMnuRelEllSep2";
			this.ctxtMnuRelEllSep2.Size = new System.Drawing.Size(270, 6);
			// 
			// ctxtMnuRelEllSort
			// 
			this.ctxtMnuRelEllSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ctxtMnuRelEllSortAsc,
				this.ctxtMnuRelEllSortDesc});
			this.ctxtMnuRelEllSort.Enabled = false;
			this.ctxtMnuRelEllSort.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort;
			this.ctxtMnuRelEllSort.Name = "ctxtMnuRelEllSort";
			this.ctxtMnuRelEllSort.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelEllSort.Text = "Sort selection";
			// 
			// ctxtMnuRelEllSortAsc
			// 
			this.ctxtMnuRelEllSortAsc.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort_asc;
			this.ctxtMnuRelEllSortAsc.Name = "ctxtMnuRelEllSortAsc";
			this.ctxtMnuRelEllSortAsc.Size = new System.Drawing.Size(136, 22);
			this.ctxtMnuRelEllSortAsc.Text = "Ascending";
			this.ctxtMnuRelEllSortAsc.Click += new System.EventHandler(this.ctxtMnuRelEllSortAsc_Click);
			// 
			// ctxtMnuRelEllSortDesc
			// 
			this.ctxtMnuRelEllSortDesc.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort_desc;
			this.ctxtMnuRelEllSortDesc.Name = "ctxtMnuRelEllSortDesc";
			this.ctxtMnuRelEllSortDesc.Size = new System.Drawing.Size(136, 22);
			this.ctxtMnuRelEllSortDesc.Text = "Descending";
			this.ctxtMnuRelEllSortDesc.Click += new System.EventHandler(this.ctxtMnuRelEllSortDesc_Click);
			// 
			// tabRelativeErrReliabilityAlt
			// 
			this.tabRelativeErrReliabilityAlt.Controls.Add(this.btnRelReliabilityAltEdit);
			this.tabRelativeErrReliabilityAlt.Controls.Add(this.btnRelReliabilityAltDel);
			this.tabRelativeErrReliabilityAlt.Controls.Add(this.btnRelReliabilityAltAdd);
			this.tabRelativeErrReliabilityAlt.Controls.Add(this.gridRelReliabilityAlt);
			this.tabRelativeErrReliabilityAlt.Controls.Add(this.lblRelativeReliabilitiesAlt);
			this.tabRelativeErrReliabilityAlt.Controls.Add(this.btnRelErrAltEdit);
			this.tabRelativeErrReliabilityAlt.Controls.Add(this.btnRelErrAltDel);
			this.tabRelativeErrReliabilityAlt.Controls.Add(this.btnRelErrAltAdd);
			this.tabRelativeErrReliabilityAlt.Controls.Add(this.gridRelErrAlt);
			this.tabRelativeErrReliabilityAlt.Controls.Add(this.lblRelativeErrorsAlt);
			this.tabRelativeErrReliabilityAlt.Location = new System.Drawing.Point(4, 22);
			this.tabRelativeErrReliabilityAlt.Name = "tabRelativeErrReliabilityAlt";
			this.tabRelativeErrReliabilityAlt.Padding = new System.Windows.Forms.Padding(3);
			this.tabRelativeErrReliabilityAlt.Size = new System.Drawing.Size(842, 160);
			this.tabRelativeErrReliabilityAlt.TabIndex = 1;
			this.tabRelativeErrReliabilityAlt.Text = "Altimetry";
			this.tabRelativeErrReliabilityAlt.UseVisualStyleBackColor = true;
			// 
			// btnRelReliabilityAltEdit
			// 
			this.btnRelReliabilityAltEdit.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnRelReliabilityAltEdit.Location = new System.Drawing.Point(736, 125);
			this.btnRelReliabilityAltEdit.Name = "btnRelReliabilityAltEdit";
			this.btnRelReliabilityAltEdit.Size = new System.Drawing.Size(96, 23);
			this.btnRelReliabilityAltEdit.TabIndex = 419;
			this.btnRelReliabilityAltEdit.Text = "Edit...";
			this.btnRelReliabilityAltEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnRelReliabilityAltEdit.UseVisualStyleBackColor = true;
			this.btnRelReliabilityAltEdit.Click += new System.EventHandler(this.btnRelReliabilityAltEdit_Click);
			// 
			// btnRelReliabilityAltDel
			// 
			this.btnRelReliabilityAltDel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnRelReliabilityAltDel.Enabled = false;
			this.btnRelReliabilityAltDel.Location = new System.Drawing.Point(736, 55);
			this.btnRelReliabilityAltDel.Name = "btnRelReliabilityAltDel";
			this.btnRelReliabilityAltDel.Size = new System.Drawing.Size(96, 23);
			this.btnRelReliabilityAltDel.TabIndex = 418;
			this.btnRelReliabilityAltDel.Text = "Remove";
			this.btnRelReliabilityAltDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnRelReliabilityAltDel.UseVisualStyleBackColor = true;
			this.btnRelReliabilityAltDel.Click += new System.EventHandler(this.btnRelReliabilityAltDel_Click);
			// 
			// btnRelReliabilityAltAdd
			// 
			this.btnRelReliabilityAltAdd.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnRelReliabilityAltAdd.Location = new System.Drawing.Point(736, 23);
			this.btnRelReliabilityAltAdd.Name = "btnRelReliabilityAltAdd";
			this.btnRelReliabilityAltAdd.Size = new System.Drawing.Size(96, 23);
			this.btnRelReliabilityAltAdd.TabIndex = 417;
			this.btnRelReliabilityAltAdd.Text = "Add";
			this.btnRelReliabilityAltAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnRelReliabilityAltAdd.UseVisualStyleBackColor = true;
			this.btnRelReliabilityAltAdd.Click += new System.EventHandler(this.btnRelReliabilityAltAdd_Click);
			// 
			// gridRelReliabilityAlt
			// 
			this.gridRelReliabilityAlt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gridRelReliabilityAlt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridRelReliabilityAlt.ContextMenuStrip = this.ctxtMnuRelReliabilityAlt;
			this.gridRelReliabilityAlt.EnableEdit = true;
			this.gridRelReliabilityAlt.EnableSort = true;
			this.gridRelReliabilityAlt.Location = new System.Drawing.Point(464, 26);
			this.gridRelReliabilityAlt.Name = "gridRelReliabilityAlt";
			this.gridRelReliabilityAlt.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridRelReliabilityAlt.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridRelReliabilityAlt.Size = new System.Drawing.Size(256, 124);
			this.gridRelReliabilityAlt.TabIndex = 416;
			this.gridRelReliabilityAlt.TabStop = true;
			this.gridRelReliabilityAlt.ToolTipText = "";
			this.gridRelReliabilityAlt.VScrollPositionChanged += new SourceGrid.ScrollPositionChangedEventHandler(this.gridRelReliabilityAlt_VScrollPositionChanged);
			this.gridRelReliabilityAlt.MouseEnter += new System.EventHandler(this.gridRelReliabilityAlt_MouseEnter);
			this.gridRelReliabilityAlt.MouseLeave += new System.EventHandler(this.gridRelReliabilityAlt_MouseLeave);
			// 
			// ctxtMnuRelReliabilityAlt
			// 
			this.ctxtMnuRelReliabilityAlt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ctxtMnuRelReliabilityAltCopy,
				this.ctxtMnuRelReliabilityAltSep0,
				this.ctxtMnuRelReliabilityAltAdd,
				this.ctxtMnuRelReliabilityAltIns,
				this.ctxtMnuRelReliabilityAltDel,
				this.ctxtMnuRelReliabilityAltSep1,
				this.ctxtMnuRelReliabilityAltClear,
				this.ctxtMnuRelReliabilityAltSep2,
				this.ctxtMnuRelReliabilityAltSort});
			this.ctxtMnuRelReliabilityAlt.Name = "ctxtMnuSuppPts";
			this.ctxtMnuRelReliabilityAlt.Size = new System.Drawing.Size(274, 154);
			this.ctxtMnuRelReliabilityAlt.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuRelReliabilityAlt_Opening);
			// 
			// ctxtMnuRelReliabilityAltCopy
			// 
			this.ctxtMnuRelReliabilityAltCopy.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.clipboard_add;
			this.ctxtMnuRelReliabilityAltCopy.Name = "ctxtMnuRelReliabilityAltCopy";
			this.ctxtMnuRelReliabilityAltCopy.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelReliabilityAltCopy.Text = "Copy list to clipboard";
			this.ctxtMnuRelReliabilityAltCopy.Click += new System.EventHandler(this.ctxtMnuRelReliabilityAltCopy_Click);
			// 
			// ctxtMnuRelReliabilityAltSep0
			// 
			this.ctxtMnuRelReliabilityAltSep0.Name = "ctxtMnuRelReliabilityAltSep0";
			this.ctxtMnuRelReliabilityAltSep0.Size = new System.Drawing.Size(270, 6);
			// 
			// ctxtMnuRelReliabilityAltAdd
			// 
			this.ctxtMnuRelReliabilityAltAdd.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line;
			this.ctxtMnuRelReliabilityAltAdd.Name = "ctxtMnuRelReliabilityAltAdd";
			this.ctxtMnuRelReliabilityAltAdd.ShortcutKeys = System.Windows.Forms.Keys.Insert;
			this.ctxtMnuRelReliabilityAltAdd.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelReliabilityAltAdd.Text = "Add new row at the end";
			this.ctxtMnuRelReliabilityAltAdd.Click += new System.EventHandler(this.ctxtMnuRelReliabilityAltAdd_Click);
			// 
			// ctxtMnuRelReliabilityAltIns
			// 
			this.ctxtMnuRelReliabilityAltIns.Enabled = false;
			this.ctxtMnuRelReliabilityAltIns.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line_insert_above;
			this.ctxtMnuRelReliabilityAltIns.Name = "ctxtMnuRelReliabilityAltIns";
			this.ctxtMnuRelReliabilityAltIns.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert;
			this.ctxtMnuRelReliabilityAltIns.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelReliabilityAltIns.Text = "Insert row(s) above selection";
			this.ctxtMnuRelReliabilityAltIns.Click += new System.EventHandler(this.ctxtMnuRelReliabilityAltIns_Click);
			// 
			// ctxtMnuRelReliabilityAltDel
			// 
			this.ctxtMnuRelReliabilityAltDel.Enabled = false;
			this.ctxtMnuRelReliabilityAltDel.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line_delete;
			this.ctxtMnuRelReliabilityAltDel.Name = "ctxtMnuRelReliabilityAltDel";
			this.ctxtMnuRelReliabilityAltDel.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete;
			this.ctxtMnuRelReliabilityAltDel.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelReliabilityAltDel.Text = "Remove selected row(s)";
			this.ctxtMnuRelReliabilityAltDel.Click += new System.EventHandler(this.ctxtMnuRelReliabilityAltDel_Click);
			// 
			// ctxtMnuRelReliabilityAltSep1
			// 
			this.ctxtMnuRelReliabilityAltSep1.Name = "ctxtMnuRelReliabilityAltSep1";
			this.ctxtMnuRelReliabilityAltSep1.Size = new System.Drawing.Size(270, 6);
			// 
			// ctxtMnuRelReliabilityAltClear
			// 
			this.ctxtMnuRelReliabilityAltClear.Enabled = false;
			this.ctxtMnuRelReliabilityAltClear.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.bin_full;
			this.ctxtMnuRelReliabilityAltClear.Name = "ctxtMnuRelReliabilityAltClear";
			this.ctxtMnuRelReliabilityAltClear.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelReliabilityAltClear.Text = "Remove all points";
			this.ctxtMnuRelReliabilityAltClear.Click += new System.EventHandler(this.ctxtMnuRelReliabilityAltClear_Click);
			// 
			// ctxtMnuRelReliabilityAltSep2
			// 
			this.ctxtMnuRelReliabilityAltSep2.Name = "ctxtMnuRelReliabilityAltSep2";
			this.ctxtMnuRelReliabilityAltSep2.Size = new System.Drawing.Size(270, 6);
			// 
			// ctxtMnuRelReliabilityAltSort
			// 
			this.ctxtMnuRelReliabilityAltSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ctxtMnuRelReliabilityAltSortAsc,
				this.ctxtMnuRelReliabilityAltSortDesc});
			this.ctxtMnuRelReliabilityAltSort.Enabled = false;
			this.ctxtMnuRelReliabilityAltSort.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort;
			this.ctxtMnuRelReliabilityAltSort.Name = "ctxtMnuRelReliabilityAltSort";
			this.ctxtMnuRelReliabilityAltSort.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelReliabilityAltSort.Text = "Sort selection";
			// 
			// ctxtMnuRelReliabilityAltSortAsc
			// 
			this.ctxtMnuRelReliabilityAltSortAsc.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort_asc;
			this.ctxtMnuRelReliabilityAltSortAsc.Name = "ctxtMnuRelReliabilityAltSortAsc";
			this.ctxtMnuRelReliabilityAltSortAsc.Size = new System.Drawing.Size(136, 22);
			this.ctxtMnuRelReliabilityAltSortAsc.Text = "Ascending";
			this.ctxtMnuRelReliabilityAltSortAsc.Click += new System.EventHandler(this.ctxtMnuRelReliabilityAltSortAsc_Click);
			// 
			// ctxtMnuRelReliabilityAltSortDesc
			// 
			this.ctxtMnuRelReliabilityAltSortDesc.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort_desc;
			this.ctxtMnuRelReliabilityAltSortDesc.Name = "ctxtMnuRelReliabilityAltSortDesc";
			this.ctxtMnuRelReliabilityAltSortDesc.Size = new System.Drawing.Size(136, 22);
			this.ctxtMnuRelReliabilityAltSortDesc.Text = "Descending";
			this.ctxtMnuRelReliabilityAltSortDesc.Click += new System.EventHandler(this.ctxtMnuRelReliabilityAltSortDesc_Click);
			// 
			// lblRelativeReliabilitiesAlt
			// 
			this.lblRelativeReliabilitiesAlt.Location = new System.Drawing.Point(464, 10);
			this.lblRelativeReliabilitiesAlt.Name = "lblRelativeReliabilitiesAlt";
			this.lblRelativeReliabilitiesAlt.Size = new System.Drawing.Size(256, 22);
			this.lblRelativeReliabilitiesAlt.TabIndex = 1229;
			this.lblRelativeReliabilitiesAlt.Text = "Relative reliabilities altimetry:";
			// 
			// btnRelErrAltEdit
			// 
			this.btnRelErrAltEdit.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnRelErrAltEdit.Location = new System.Drawing.Point(288, 125);
			this.btnRelErrAltEdit.Name = "btnRelErrAltEdit";
			this.btnRelErrAltEdit.Size = new System.Drawing.Size(96, 23);
			this.btnRelErrAltEdit.TabIndex = 415;
			this.btnRelErrAltEdit.Text = "Edit...";
			this.btnRelErrAltEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnRelErrAltEdit.UseVisualStyleBackColor = true;
			this.btnRelErrAltEdit.Click += new System.EventHandler(this.btnRelErrAltEdit_Click);
			// 
			// btnRelErrAltDel
			// 
			this.btnRelErrAltDel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnRelErrAltDel.Enabled = false;
			this.btnRelErrAltDel.Location = new System.Drawing.Point(288, 55);
			this.btnRelErrAltDel.Name = "btnRelErrAltDel";
			this.btnRelErrAltDel.Size = new System.Drawing.Size(96, 23);
			this.btnRelErrAltDel.TabIndex = 414;
			this.btnRelErrAltDel.Text = "Remove";
			this.btnRelErrAltDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnRelErrAltDel.UseVisualStyleBackColor = true;
			this.btnRelErrAltDel.Click += new System.EventHandler(this.btnRelErrAltDel_Click);
			// 
			// btnRelErrAltAdd
			// 
			this.btnRelErrAltAdd.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnRelErrAltAdd.Location = new System.Drawing.Point(288, 23);
			this.btnRelErrAltAdd.Name = "btnRelErrAltAdd";
			this.btnRelErrAltAdd.Size = new System.Drawing.Size(96, 23);
			this.btnRelErrAltAdd.TabIndex = 413;
			this.btnRelErrAltAdd.Text = "Add";
			this.btnRelErrAltAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnRelErrAltAdd.UseVisualStyleBackColor = true;
			this.btnRelErrAltAdd.Click += new System.EventHandler(this.btnRelErrAltAdd_Click);
			// 
			// gridRelErrAlt
			// 
			this.gridRelErrAlt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.gridRelErrAlt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridRelErrAlt.ContextMenuStrip = this.ctxtMnuRelErrAlt;
			this.gridRelErrAlt.EnableEdit = true;
			this.gridRelErrAlt.EnableSort = true;
			this.gridRelErrAlt.Location = new System.Drawing.Point(16, 26);
			this.gridRelErrAlt.Name = "gridRelErrAlt";
			this.gridRelErrAlt.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.gridRelErrAlt.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.gridRelErrAlt.Size = new System.Drawing.Size(256, 124);
			this.gridRelErrAlt.TabIndex = 412;
			this.gridRelErrAlt.TabStop = true;
			this.gridRelErrAlt.ToolTipText = "";
			this.gridRelErrAlt.VScrollPositionChanged += new SourceGrid.ScrollPositionChangedEventHandler(this.gridRelErrAlt_VScrollPositionChanged);
			this.gridRelErrAlt.MouseEnter += new System.EventHandler(this.gridRelErrAlt_MouseEnter);
			this.gridRelErrAlt.MouseLeave += new System.EventHandler(this.gridRelErrAlt_MouseLeave);
			// 
			// ctxtMnuRelErrAlt
			// 
			this.ctxtMnuRelErrAlt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ctxtMnuRelErrAltCopy,
				this.ctxtMnuRelErrAltSep0,
				this.ctxtMnuRelErrAltAdd,
				this.ctxtMnuRelErrAltIns,
				this.ctxtMnuRelErrAltDel,
				this.ctxtMnuRelErrAltSep1,
				this.ctxtMnuRelErrAltClear,
				this.ctxtMnuRelErrAltSep2,
				this.ctxtMnuRelErrAltSort});
			this.ctxtMnuRelErrAlt.Name = "ctxtMnuSuppPts";
			this.ctxtMnuRelErrAlt.Size = new System.Drawing.Size(274, 154);
			this.ctxtMnuRelErrAlt.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuRelErrAlt_Opening);
			// 
			// ctxtMnuRelErrAltCopy
			// 
			this.ctxtMnuRelErrAltCopy.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.clipboard_add;
			this.ctxtMnuRelErrAltCopy.Name = "ctxtMnuRelErrAltCopy";
			this.ctxtMnuRelErrAltCopy.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelErrAltCopy.Text = "Copy list to clipboard";
			this.ctxtMnuRelErrAltCopy.Click += new System.EventHandler(this.ctxtMnuRelErrAltCopy_Click);
			// 
			// ctxtMnuRelErrAltSep0
			// 
			this.ctxtMnuRelErrAltSep0.Name = "ctxtMnuRelErrAltSep0";
			this.ctxtMnuRelErrAltSep0.Size = new System.Drawing.Size(270, 6);
			// 
			// ctxtMnuRelErrAltAdd
			// 
			this.ctxtMnuRelErrAltAdd.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line;
			this.ctxtMnuRelErrAltAdd.Name = "ctxtMnuRelErrAltAdd";
			this.ctxtMnuRelErrAltAdd.ShortcutKeys = System.Windows.Forms.Keys.Insert;
			this.ctxtMnuRelErrAltAdd.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelErrAltAdd.Text = "Add new row at the end";
			this.ctxtMnuRelErrAltAdd.Click += new System.EventHandler(this.ctxtMnuRelErrAltAdd_Click);
			// 
			// ctxtMnuRelErrAltIns
			// 
			this.ctxtMnuRelErrAltIns.Enabled = false;
			this.ctxtMnuRelErrAltIns.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line_insert_above;
			this.ctxtMnuRelErrAltIns.Name = "ctxtMnuRelErrAltIns";
			this.ctxtMnuRelErrAltIns.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert;
			this.ctxtMnuRelErrAltIns.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelErrAltIns.Text = "Insert row(s) above selection";
			this.ctxtMnuRelErrAltIns.Click += new System.EventHandler(this.ctxtMnuRelErrAltIns_Click);
			// 
			// ctxtMnuRelErrAltDel
			// 
			this.ctxtMnuRelErrAltDel.Enabled = false;
			this.ctxtMnuRelErrAltDel.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.doc_line_delete;
			this.ctxtMnuRelErrAltDel.Name = "ctxtMnuRelErrAltDel";
			this.ctxtMnuRelErrAltDel.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete;
			this.ctxtMnuRelErrAltDel.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelErrAltDel.Text = "Remove selected row(s)";
			this.ctxtMnuRelErrAltDel.Click += new System.EventHandler(this.ctxtMnuRelErrAltDel_Click);
			// 
			// ctxtMnuRelErrAltSep1
			// 
			this.ctxtMnuRelErrAltSep1.Name = "ctxtMnuRelErrAltSep1";
			this.ctxtMnuRelErrAltSep1.Size = new System.Drawing.Size(270, 6);
			// 
			// ctxtMnuRelErrAltClear
			// 
			this.ctxtMnuRelErrAltClear.Enabled = false;
			this.ctxtMnuRelErrAltClear.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.bin_full;
			this.ctxtMnuRelErrAltClear.Name = "ctxtMnuRelErrAltClear";
			this.ctxtMnuRelErrAltClear.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelErrAltClear.Text = "Remove all points";
			this.ctxtMnuRelErrAltClear.Click += new System.EventHandler(this.ctxtMnuRelErrAltClear_Click);
			// 
			// ctxtMnuRelErrAltSep2
			// 
			this.ctxtMnuRelErrAltSep2.Name = "ctxtMnuRelErrAltSep2";
			this.ctxtMnuRelErrAltSep2.Size = new System.Drawing.Size(270, 6);
			// 
			// ctxtMnuRelErrAltSort
			// 
			this.ctxtMnuRelErrAltSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ctxtMnuRelErrAltSortAsc,
				this.ctxtMnuRelErrAltSortDesc});
			this.ctxtMnuRelErrAltSort.Enabled = false;
			this.ctxtMnuRelErrAltSort.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort;
			this.ctxtMnuRelErrAltSort.Name = "ctxtMnuRelErrAltSort";
			this.ctxtMnuRelErrAltSort.Size = new System.Drawing.Size(273, 22);
			this.ctxtMnuRelErrAltSort.Text = "Sort selection";
			// 
			// ctxtMnuRelErrAltSortAsc
			// 
			this.ctxtMnuRelErrAltSortAsc.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort_asc;
			this.ctxtMnuRelErrAltSortAsc.Name = "ctxtMnuRelErrAltSortAsc";
			this.ctxtMnuRelErrAltSortAsc.Size = new System.Drawing.Size(136, 22);
			this.ctxtMnuRelErrAltSortAsc.Text = "Ascending";
			this.ctxtMnuRelErrAltSortAsc.Click += new System.EventHandler(this.ctxtMnuRelErrAltSortAsc_Click);
			// 
			// ctxtMnuRelErrAltSortDesc
			// 
			this.ctxtMnuRelErrAltSortDesc.Image = global::dortavel.geodesy.geosuite.transformer.ltop.Properties.Resources.sort_desc;
			this.ctxtMnuRelErrAltSortDesc.Name = "ctxtMnuRelErrAltSortDesc";
			this.ctxtMnuRelErrAltSortDesc.Size = new System.Drawing.Size(136, 22);
			this.ctxtMnuRelErrAltSortDesc.Text = "Descending";
			this.ctxtMnuRelErrAltSortDesc.Click += new System.EventHandler(this.ctxtMnuRelErrAltSortDesc_Click);
			// 
			// lblRelativeErrorsAlt
			// 
			this.lblRelativeErrorsAlt.Location = new System.Drawing.Point(16, 10);
			this.lblRelativeErrorsAlt.Name = "lblRelativeErrorsAlt";
			this.lblRelativeErrorsAlt.Size = new System.Drawing.Size(264, 22);
			this.lblRelativeErrorsAlt.TabIndex = 1228;
			this.lblRelativeErrorsAlt.Text = "Relative errors altimetry:";
			// 
			// grpRelCadastral
			// 
			this.grpRelCadastral.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpRelCadastral.Controls.Add(this.chkRelAv93);
			this.grpRelCadastral.Controls.Add(this.cboRelCat);
			this.grpRelCadastral.Controls.Add(this.cboRelTol);
			this.grpRelCadastral.Controls.Add(this.lblRelCat);
			this.grpRelCadastral.Controls.Add(this.lblRelTol);
			this.grpRelCadastral.Location = new System.Drawing.Point(16, 80);
			this.grpRelCadastral.Name = "grpRelCadastral";
			this.grpRelCadastral.Size = new System.Drawing.Size(880, 80);
			this.grpRelCadastral.TabIndex = 1223;
			this.grpRelCadastral.TabStop = false;
			this.grpRelCadastral.Text = "Cadastral surveying";
			// 
			// chkRelAv93
			// 
			this.chkRelAv93.AutoSize = true;
			this.chkRelAv93.Location = new System.Drawing.Point(16, 24);
			this.chkRelAv93.Name = "chkRelAv93";
			this.chkRelAv93.Size = new System.Drawing.Size(128, 17);
			this.chkRelAv93.TabIndex = 402;
			this.chkRelAv93.Text = "Check AV93 reliability";
			this.chkRelAv93.UseVisualStyleBackColor = true;
			this.chkRelAv93.CheckedChanged += new System.EventHandler(this.chkRelAv93_CheckedChanged);
			// 
			// cboRelCat
			// 
			this.cboRelCat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboRelCat.Enabled = false;
			this.cboRelCat.FormattingEnabled = true;
			this.cboRelCat.Items.AddRange(new object[] {
				"LFP1 (1)",
				"LFP2 (2)",
				"LFP3 (3)",
				"HFP2 (6)",
				"HFP3 (7)"});
			this.cboRelCat.Location = new System.Drawing.Point(616, 45);
			this.cboRelCat.Name = "cboRelCat";
			this.cboRelCat.Size = new System.Drawing.Size(104, 21);
			this.cboRelCat.TabIndex = 404;
			// 
			// cboRelTol
			// 
			this.cboRelTol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboRelTol.DropDownWidth = 400;
			this.cboRelTol.Enabled = false;
			this.cboRelTol.FormattingEnabled = true;
			this.cboRelTol.Items.AddRange(new object[] {
				"1",
				"2",
				"3",
				"4",
				"5"});
			this.cboRelTol.Location = new System.Drawing.Point(216, 45);
			this.cboRelTol.Name = "cboRelTol";
			this.cboRelTol.Size = new System.Drawing.Size(104, 21);
			this.cboRelTol.TabIndex = 403;
			// 
			// lblRelCat
			// 
			this.lblRelCat.Enabled = false;
			this.lblRelCat.Location = new System.Drawing.Point(416, 48);
			this.lblRelCat.Name = "lblRelCat";
			this.lblRelCat.Size = new System.Drawing.Size(192, 16);
			this.lblRelCat.TabIndex = 1238;
			this.lblRelCat.Text = "Point category:";
			// 
			// lblRelTol
			// 
			this.lblRelTol.Enabled = false;
			this.lblRelTol.Location = new System.Drawing.Point(40, 48);
			this.lblRelTol.Name = "lblRelTol";
			this.lblRelTol.Size = new System.Drawing.Size(144, 16);
			this.lblRelTol.TabIndex = 1237;
			this.lblRelTol.Text = "Tolerance level:";
			// 
			// grpRelInt
			// 
			this.grpRelInt.Controls.Add(this.lblRelChi2Equal);
			this.grpRelInt.Controls.Add(this.txtRelChi2Alt);
			this.grpRelInt.Controls.Add(this.txtRelWiAlt);
			this.grpRelInt.Controls.Add(this.txtRelWiPla);
			this.grpRelInt.Controls.Add(this.txtRelChi2Pla);
			this.grpRelInt.Controls.Add(this.txtRelErr2ndAlt);
			this.grpRelInt.Controls.Add(this.lblRelLimit);
			this.grpRelInt.Controls.Add(this.lblRelAlt);
			this.grpRelInt.Controls.Add(this.lblRelPla);
			this.grpRelInt.Controls.Add(this.lblRelErr2nd);
			this.grpRelInt.Controls.Add(this.txtRelErr2ndPla);
			this.grpRelInt.Controls.Add(this.lblRelChi2);
			this.grpRelInt.Controls.Add(this.lblRelWi);
			this.grpRelInt.Location = new System.Drawing.Point(16, 168);
			this.grpRelInt.Name = "grpRelInt";
			this.grpRelInt.Size = new System.Drawing.Size(536, 128);
			this.grpRelInt.TabIndex = 1222;
			this.grpRelInt.TabStop = false;
			this.grpRelInt.Text = "Internal reliability";
			// 
			// lblRelChi2Equal
			// 
			this.lblRelChi2Equal.Location = new System.Drawing.Point(320, 72);
			this.lblRelChi2Equal.Name = "lblRelChi2Equal";
			this.lblRelChi2Equal.Size = new System.Drawing.Size(96, 16);
			this.lblRelChi2Equal.TabIndex = 1234;
			this.lblRelChi2Equal.Text = "=";
			this.lblRelChi2Equal.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// txtRelChi2Alt
			// 
			this.txtRelChi2Alt.Enabled = false;
			this.txtRelChi2Alt.Location = new System.Drawing.Point(416, 69);
			this.txtRelChi2Alt.Name = "txtRelChi2Alt";
			this.txtRelChi2Alt.ReadOnly = true;
			this.txtRelChi2Alt.Size = new System.Drawing.Size(104, 20);
			this.txtRelChi2Alt.TabIndex = 408;
			// 
			// txtRelWiAlt
			// 
			this.txtRelWiAlt.Enabled = false;
			this.txtRelWiAlt.Location = new System.Drawing.Point(416, 45);
			this.txtRelWiAlt.Name = "txtRelWiAlt";
			this.txtRelWiAlt.Size = new System.Drawing.Size(104, 20);
			this.txtRelWiAlt.TabIndex = 406;
			// 
			// txtRelWiPla
			// 
			this.txtRelWiPla.Enabled = false;
			this.txtRelWiPla.Location = new System.Drawing.Point(216, 45);
			this.txtRelWiPla.Name = "txtRelWiPla";
			this.txtRelWiPla.Size = new System.Drawing.Size(104, 20);
			this.txtRelWiPla.TabIndex = 405;
			// 
			// txtRelChi2Pla
			// 
			this.txtRelChi2Pla.Enabled = false;
			this.txtRelChi2Pla.Location = new System.Drawing.Point(216, 69);
			this.txtRelChi2Pla.Name = "txtRelChi2Pla";
			this.txtRelChi2Pla.Size = new System.Drawing.Size(104, 20);
			this.txtRelChi2Pla.TabIndex = 407;
			this.txtRelChi2Pla.TextChanged += new System.EventHandler(this.txtRelChi2Pla_TextChanged);
			// 
			// txtRelErr2ndAlt
			// 
			this.txtRelErr2ndAlt.Enabled = false;
			this.txtRelErr2ndAlt.Location = new System.Drawing.Point(416, 93);
			this.txtRelErr2ndAlt.Name = "txtRelErr2ndAlt";
			this.txtRelErr2ndAlt.Size = new System.Drawing.Size(104, 20);
			this.txtRelErr2ndAlt.TabIndex = 410;
			// 
			// lblRelLimit
			// 
			this.lblRelLimit.Location = new System.Drawing.Point(16, 24);
			this.lblRelLimit.Name = "lblRelLimit";
			this.lblRelLimit.Size = new System.Drawing.Size(192, 16);
			this.lblRelLimit.TabIndex = 1228;
			this.lblRelLimit.Text = "Limit values:";
			// 
			// lblRelAlt
			// 
			this.lblRelAlt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRelAlt.Location = new System.Drawing.Point(416, 24);
			this.lblRelAlt.Name = "lblRelAlt";
			this.lblRelAlt.Size = new System.Drawing.Size(112, 16);
			this.lblRelAlt.TabIndex = 1225;
			this.lblRelAlt.Text = "Altimetry:";
			// 
			// lblRelPla
			// 
			this.lblRelPla.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRelPla.Location = new System.Drawing.Point(216, 24);
			this.lblRelPla.Name = "lblRelPla";
			this.lblRelPla.Size = new System.Drawing.Size(112, 16);
			this.lblRelPla.TabIndex = 1224;
			this.lblRelPla.Text = "Planimetry:";
			// 
			// lblRelErr2nd
			// 
			this.lblRelErr2nd.Location = new System.Drawing.Point(40, 96);
			this.lblRelErr2nd.Name = "lblRelErr2nd";
			this.lblRelErr2nd.Size = new System.Drawing.Size(176, 16);
			this.lblRelErr2nd.TabIndex = 1223;
			this.lblRelErr2nd.Text = "Error of the second kind [%]:";
			// 
			// txtRelErr2ndPla
			// 
			this.txtRelErr2ndPla.Enabled = false;
			this.txtRelErr2ndPla.Location = new System.Drawing.Point(216, 93);
			this.txtRelErr2ndPla.Name = "txtRelErr2ndPla";
			this.txtRelErr2ndPla.Size = new System.Drawing.Size(104, 20);
			this.txtRelErr2ndPla.TabIndex = 409;
			// 
			// lblRelChi2
			// 
			this.lblRelChi2.Location = new System.Drawing.Point(40, 72);
			this.lblRelChi2.Name = "lblRelChi2";
			this.lblRelChi2.Size = new System.Drawing.Size(176, 16);
			this.lblRelChi2.TabIndex = 37;
			this.lblRelChi2.Text = "Chi-squared test (X^2) [%]:";
			// 
			// lblRelWi
			// 
			this.lblRelWi.Location = new System.Drawing.Point(40, 48);
			this.lblRelWi.Name = "lblRelWi";
			this.lblRelWi.Size = new System.Drawing.Size(176, 16);
			this.lblRelWi.TabIndex = 36;
			this.lblRelWi.Text = "Normed residual error wi:";
			// 
			// grpRelConfidence
			// 
			this.grpRelConfidence.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpRelConfidence.Controls.Add(this.cboRelConfidence);
			this.grpRelConfidence.Controls.Add(this.lblRelConfidence);
			this.grpRelConfidence.Location = new System.Drawing.Point(16, 16);
			this.grpRelConfidence.Name = "grpRelConfidence";
			this.grpRelConfidence.Size = new System.Drawing.Size(880, 56);
			this.grpRelConfidence.TabIndex = 1221;
			this.grpRelConfidence.TabStop = false;
			this.grpRelConfidence.Text = "Confidence level";
			// 
			// cboRelConfidence
			// 
			this.cboRelConfidence.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboRelConfidence.FormattingEnabled = true;
			this.cboRelConfidence.Items.AddRange(new object[] {
				"39% (error ellipses)",
				"95% (confidence ellipses)"});
			this.cboRelConfidence.Location = new System.Drawing.Point(216, 21);
			this.cboRelConfidence.Name = "cboRelConfidence";
			this.cboRelConfidence.Size = new System.Drawing.Size(304, 21);
			this.cboRelConfidence.TabIndex = 401;
			// 
			// lblRelConfidence
			// 
			this.lblRelConfidence.Location = new System.Drawing.Point(16, 24);
			this.lblRelConfidence.Name = "lblRelConfidence";
			this.lblRelConfidence.Size = new System.Drawing.Size(192, 16);
			this.lblRelConfidence.TabIndex = 1216;
			this.lblRelConfidence.Text = "Output confidence level:";
			// 
			// tabOutput
			// 
			this.tabOutput.Controls.Add(this.grpOutContent);
			this.tabOutput.Location = new System.Drawing.Point(4, 22);
			this.tabOutput.Name = "tabOutput";
			this.tabOutput.Size = new System.Drawing.Size(912, 534);
			this.tabOutput.TabIndex = 5;
			this.tabOutput.Text = "Report / output";
			this.tabOutput.UseVisualStyleBackColor = true;
			// 
			// grpOutContent
			// 
			this.grpOutContent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpOutContent.Controls.Add(this.chkOutISUnits);
			this.grpOutContent.Controls.Add(this.numOutOldPrnLpp);
			this.grpOutContent.Controls.Add(this.txtOutTitle2);
			this.grpOutContent.Controls.Add(this.txtOutTitle1);
			this.grpOutContent.Controls.Add(this.lblOutTitle2);
			this.grpOutContent.Controls.Add(this.lblOutTitle1);
			this.grpOutContent.Controls.Add(this.chkOutCoeffMat);
			this.grpOutContent.Controls.Add(this.chkOutVarCovarMat);
			this.grpOutContent.Controls.Add(this.chkOutNormalMat);
			this.grpOutContent.Controls.Add(this.chkOutOldPrn);
			this.grpOutContent.Controls.Add(this.cboOutLang);
			this.grpOutContent.Controls.Add(this.lblOutOldPrnLpp);
			this.grpOutContent.Controls.Add(this.lblOutLang);
			this.grpOutContent.Location = new System.Drawing.Point(16, 16);
			this.grpOutContent.Name = "grpOutContent";
			this.grpOutContent.Size = new System.Drawing.Size(880, 272);
			this.grpOutContent.TabIndex = 1220;
			this.grpOutContent.TabStop = false;
			this.grpOutContent.Text = "Layout and content options";
			// 
			// chkOutISUnits
			// 
			this.chkOutISUnits.AutoSize = true;
			this.chkOutISUnits.Location = new System.Drawing.Point(16, 160);
			this.chkOutISUnits.Name = "chkOutISUnits";
			this.chkOutISUnits.Size = new System.Drawing.Size(217, 17);
			this.chkOutISUnits.TabIndex = 507;
			this.chkOutISUnits.Text = "Use IS units for directions/angles (mgon)";
			this.chkOutISUnits.UseVisualStyleBackColor = true;
			// 
			// numOutOldPrnLpp
			// 
			this.numOutOldPrnLpp.Location = new System.Drawing.Point(216, 237);
			this.numOutOldPrnLpp.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
			this.numOutOldPrnLpp.Name = "numOutOldPrnLpp";
			this.numOutOldPrnLpp.Size = new System.Drawing.Size(104, 20);
			this.numOutOldPrnLpp.TabIndex = 510;
			this.numOutOldPrnLpp.Value = new decimal(new int[] { 10, 0, 0, 0 });
			// 
			// txtOutTitle2
			// 
			this.txtOutTitle2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtOutTitle2.Location = new System.Drawing.Point(216, 45);
			this.txtOutTitle2.MaxLength = 83;
			this.txtOutTitle2.Name = "txtOutTitle2";
			this.txtOutTitle2.Size = new System.Drawing.Size(648, 20);
			this.txtOutTitle2.TabIndex = 503;
			// 
			// txtOutTitle1
			// 
			this.txtOutTitle1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.txtOutTitle1.Location = new System.Drawing.Point(216, 21);
			this.txtOutTitle1.MaxLength = 83;
			this.txtOutTitle1.Name = "txtOutTitle1";
			this.txtOutTitle1.Size = new System.Drawing.Size(648, 20);
			this.txtOutTitle1.TabIndex = 502;
			// 
			// lblOutTitle2
			// 
			this.lblOutTitle2.Location = new System.Drawing.Point(16, 48);
			this.lblOutTitle2.Name = "lblOutTitle2";
			this.lblOutTitle2.Size = new System.Drawing.Size(192, 16);
			this.lblOutTitle2.TabIndex = 1225;
			this.lblOutTitle2.Text = "Title line 2:";
			// 
			// lblOutTitle1
			// 
			this.lblOutTitle1.Location = new System.Drawing.Point(16, 24);
			this.lblOutTitle1.Name = "lblOutTitle1";
			this.lblOutTitle1.Size = new System.Drawing.Size(192, 16);
			this.lblOutTitle1.TabIndex = 1224;
			this.lblOutTitle1.Text = "Title line 1:";
			// 
			// chkOutCoeffMat
			// 
			this.chkOutCoeffMat.AutoSize = true;
			this.chkOutCoeffMat.Location = new System.Drawing.Point(16, 128);
			this.chkOutCoeffMat.Name = "chkOutCoeffMat";
			this.chkOutCoeffMat.Size = new System.Drawing.Size(154, 17);
			this.chkOutCoeffMat.TabIndex = 506;
			this.chkOutCoeffMat.Text = "Save coefficients matrix (A)";
			this.chkOutCoeffMat.UseVisualStyleBackColor = true;
			// 
			// chkOutVarCovarMat
			// 
			this.chkOutVarCovarMat.AutoSize = true;
			this.chkOutVarCovarMat.Location = new System.Drawing.Point(16, 104);
			this.chkOutVarCovarMat.Name = "chkOutVarCovarMat";
			this.chkOutVarCovarMat.Size = new System.Drawing.Size(220, 17);
			this.chkOutVarCovarMat.TabIndex = 505;
			this.chkOutVarCovarMat.Text = "Save variance-covariance matrices (Qxx)";
			this.chkOutVarCovarMat.UseVisualStyleBackColor = true;
			// 
			// chkOutNormalMat
			// 
			this.chkOutNormalMat.AutoSize = true;
			this.chkOutNormalMat.Location = new System.Drawing.Point(16, 80);
			this.chkOutNormalMat.Name = "chkOutNormalMat";
			this.chkOutNormalMat.Size = new System.Drawing.Size(176, 17);
			this.chkOutNormalMat.TabIndex = 504;
			this.chkOutNormalMat.Text = "Save normal equations matrices";
			this.chkOutNormalMat.UseVisualStyleBackColor = true;
			// 
			// chkOutOldPrn
			// 
			this.chkOutOldPrn.AutoSize = true;
			this.chkOutOldPrn.Location = new System.Drawing.Point(16, 192);
			this.chkOutOldPrn.Name = "chkOutOldPrn";
			this.chkOutOldPrn.Size = new System.Drawing.Size(179, 17);
			this.chkOutOldPrn.TabIndex = 508;
			this.chkOutOldPrn.Text = "Generate an old text report (.prn)";
			this.chkOutOldPrn.UseVisualStyleBackColor = true;
			// 
			// cboOutLang
			// 
			this.cboOutLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboOutLang.DropDownWidth = 104;
			this.cboOutLang.FormattingEnabled = true;
			this.cboOutLang.Items.AddRange(new object[] {
				"German",
				"French",
				"Italian",
				"English"});
			this.cboOutLang.Location = new System.Drawing.Point(216, 212);
			this.cboOutLang.Name = "cboOutLang";
			this.cboOutLang.Size = new System.Drawing.Size(104, 21);
			this.cboOutLang.TabIndex = 509;
			// 
			// lblOutOldPrnLpp
			// 
			this.lblOutOldPrnLpp.Location = new System.Drawing.Point(40, 240);
			this.lblOutOldPrnLpp.Name = "lblOutOldPrnLpp";
			this.lblOutOldPrnLpp.Size = new System.Drawing.Size(168, 16);
			this.lblOutOldPrnLpp.TabIndex = 1218;
			this.lblOutOldPrnLpp.Text = "Lines per page:";
			// 
			// lblOutLang
			// 
			this.lblOutLang.Location = new System.Drawing.Point(40, 216);
			this.lblOutLang.Name = "lblOutLang";
			this.lblOutLang.Size = new System.Drawing.Size(192, 16);
			this.lblOutLang.TabIndex = 1216;
			this.lblOutLang.Text = "Language:";
			// 
			// txtDataset
			// 
			this.txtDataset.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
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
			this.lblDataset.TabIndex = 69;
			this.lblDataset.Text = "Adjustment parameters name:";
			// 
			// lblSurveyType
			// 
			this.lblSurveyType.Location = new System.Drawing.Point(8, 56);
			this.lblSurveyType.Name = "lblSurveyType";
			this.lblSurveyType.Size = new System.Drawing.Size(400, 16);
			this.lblSurveyType.TabIndex = 73;
			this.lblSurveyType.Text = "Application / survey type";
			// 
			// cboSurveyType
			// 
			this.cboSurveyType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSurveyType.FormattingEnabled = true;
			this.cboSurveyType.Items.AddRange(new object[] {
				"National survey",
				"Cadastral survey",
				"Engineering survey",
				"Other"});
			this.cboSurveyType.Location = new System.Drawing.Point(8, 72);
			this.cboSurveyType.Name = "cboSurveyType";
			this.cboSurveyType.Size = new System.Drawing.Size(384, 21);
			this.cboSurveyType.TabIndex = 1;
			this.cboSurveyType.SelectedIndexChanged += new System.EventHandler(this.cboSurveyType_SelectedIndexChanged);
			// 
			// ParametersWindow
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(938, 713);
			this.Controls.Add(this.cboSurveyType);
			this.Controls.Add(this.lblSurveyType);
			this.Controls.Add(this.panBottom);
			this.Controls.Add(this.tabParameters);
			this.Controls.Add(this.txtDataset);
			this.Controls.Add(this.lblDataset);
			this.Controls.Add(this.lblSurveyTypeInfo);
			this.Controls.Add(this.mnuShortcuts);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.Name = "ParametersWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "LTOP";
			this.Load += new System.EventHandler(this.ParametersWindow_Load);
			this.ctxtMnuSuppPts.ResumeLayout(false);
			this.tabDatum.ResumeLayout(false);
			this.grpCoordFile.ResumeLayout(false);
			this.grpFundPoint.ResumeLayout(false);
			this.grpFundPoint.PerformLayout();
			this.grpPoints.ResumeLayout(false);
			this.grpProj.ResumeLayout(false);
			this.grpProj.PerformLayout();
			this.panBottom.ResumeLayout(false);
			this.mnuShortcuts.ResumeLayout(false);
			this.mnuShortcuts.PerformLayout();
			this.tabFunctional.ResumeLayout(false);
			this.grpGnss.ResumeLayout(false);
			this.ctxtMnuGnss.ResumeLayout(false);
			this.grpOptParam.ResumeLayout(false);
			this.grpOptParam.PerformLayout();
			this.tabConfig.ResumeLayout(false);
			this.grpAdjFreeDef.ResumeLayout(false);
			this.grpAdjFreeDef.PerformLayout();
			this.panLocked.ResumeLayout(false);
			this.grpEnd.ResumeLayout(false);
			this.grpEnd.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numIterAlt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numIterPla)).EndInit();
			this.grpAdjType.ResumeLayout(false);
			this.grpAdjType.PerformLayout();
			this.tabParameters.ResumeLayout(false);
			this.tabStochastic.ResumeLayout(false);
			this.tabStoch.ResumeLayout(false);
			this.tabStochPla.ResumeLayout(false);
			this.grpStdDevPla.ResumeLayout(false);
			this.grpStdDevPla.PerformLayout();
			this.grpGroups.ResumeLayout(false);
			this.tabGroups.ResumeLayout(false);
			this.tabGroupsDirAzi.ResumeLayout(false);
			this.ctxtMnuGroup.ResumeLayout(false);
			this.tabGroupsDist.ResumeLayout(false);
			this.tabStochAlt.ResumeLayout(false);
			this.grpRefraction.ResumeLayout(false);
			this.grpRefraction.PerformLayout();
			this.grpReciprocal.ResumeLayout(false);
			this.grpReciprocal.PerformLayout();
			this.grpStdDevAlt.ResumeLayout(false);
			this.grpStdDevAlt.PerformLayout();
			this.tabReliability.ResumeLayout(false);
			this.grpRelExt.ResumeLayout(false);
			this.grpRelRelative.ResumeLayout(false);
			this.tabRelativeErrReliability.ResumeLayout(false);
			this.tabRelativeErrReliabilityPla.ResumeLayout(false);
			this.ctxtMnuRelRect.ResumeLayout(false);
			this.ctxtMnuRelEll.ResumeLayout(false);
			this.tabRelativeErrReliabilityAlt.ResumeLayout(false);
			this.ctxtMnuRelReliabilityAlt.ResumeLayout(false);
			this.ctxtMnuRelErrAlt.ResumeLayout(false);
			this.grpRelCadastral.ResumeLayout(false);
			this.grpRelCadastral.PerformLayout();
			this.grpRelInt.ResumeLayout(false);
			this.grpRelInt.PerformLayout();
			this.grpRelConfidence.ResumeLayout(false);
			this.tabOutput.ResumeLayout(false);
			this.grpOutContent.ResumeLayout(false);
			this.grpOutContent.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numOutOldPrnLpp)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
