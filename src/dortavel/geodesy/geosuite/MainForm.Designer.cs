using System;
using System.IO;
using System.Threading;
using System.Security.Principal;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Printing;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;

namespace dortavel.geodesy.geosuite
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds menus, toolbars and dock panel; items start disabled until a document enables
		/// them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileOpenReadonly = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSep9 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileCloseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileReadonly = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSep8 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSaveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileRename = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileImport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileConvert = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileConvertLtopMes = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileConvertLtopKoo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileConvertLtopEl = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileConvertLtopEm = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileConvertLtopEd = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileConvertLtopEn = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileConvertSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileConvertDos = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileConvertUnix = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileConvertMac = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileCompare = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFilePageSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilePrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSep6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileRecentFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileRecentProj = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileSep7 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditCut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditPasteInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditDel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditLtopMeasDiscard = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditInsertLineType = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditInsertAbove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditInsertBelow = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditRemoveRowType = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditSort = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditSortAz = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditSortZa = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditGroupLtopMeasTypes = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditFind = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditFindFind = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditFindReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditFindSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditFindNext = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditFindPrevious = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditGoto = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditColUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditSep6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditGenerateGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewToolbars = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewTbStandard = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewTbView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewTbProject = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewTbGridEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewTbCalc = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewTbTools = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewTbSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuViewTbReset = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuViewProject = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewMap = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewWarnings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewResults = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuViewCad = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFormatAdjustAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFormatAdjustSel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFormatSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFormatFontMain = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFormatFontHeaders = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProject = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuProjectLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuProjectAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectAddFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectAddActive = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectAddOpened = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuProjectClose = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuProjectSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProjectSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCalc = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCalcRefFrame = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCalcReframe = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCalcReframeInteractive = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCalcReframeIliRules = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCalcTransformation = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCalcTransint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCalcGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCalcTransintIliRules = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCalcTransintSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCalcTransintExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCalcMeasures = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCalcLtop = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCalcLnaus = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCalcTopometric = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCalcTopoPointOnLine = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCalcMagnDeclination = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsBatch = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuToolsCheckFileStruct = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsCheckFileAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsCheckFilePla = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsCheckFileAlt = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuToolsItf = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsItfSplit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsItfMerge = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsRinex = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsRinexHeaderEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsShape = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsShapeToKml = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuToolsOpenUrl = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsGeoportal = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuToolsGraphicalOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.crashToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWindowTabs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWindowTileVert = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWindowTileHoriz = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWindowCascade = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWindowSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuWindowSyncScroll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWindowSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuWindowCloseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpManual = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHelpLegalBases = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpLegalGeoig = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpLegalGeoiv = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpLegalGeoivDortavel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpLegalSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHelpLegalVav = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpLegalTvav = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpLegalSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHelpLegalOther = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHelpWebsite = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpGeosoft = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpOnline = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpGeosuite = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHelpUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpChangelog = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHelpSupport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.tsStandard = new System.Windows.Forms.ToolStrip();
            this.tsStdNew = new System.Windows.Forms.ToolStripButton();
            this.tsStdOpen = new System.Windows.Forms.ToolStripSplitButton();
            this.tsStdImport = new System.Windows.Forms.ToolStripButton();
            this.tsStdSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsStdClose = new System.Windows.Forms.ToolStripButton();
            this.tsStdSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsStdSave = new System.Windows.Forms.ToolStripButton();
            this.tsStdSaveAs = new System.Windows.Forms.ToolStripButton();
            this.tsStdSaveAll = new System.Windows.Forms.ToolStripButton();
            this.tsStdExport = new System.Windows.Forms.ToolStripButton();
            this.tsStdSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsStdCompare = new System.Windows.Forms.ToolStripButton();
            this.tsStdSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsStdPageSetup = new System.Windows.Forms.ToolStripButton();
            this.tsStdPreview = new System.Windows.Forms.ToolStripButton();
            this.tsStdPrint = new System.Windows.Forms.ToolStripButton();
            this.tsProject = new System.Windows.Forms.ToolStrip();
            this.tsProjNew = new System.Windows.Forms.ToolStripButton();
            this.tsProjOpen = new System.Windows.Forms.ToolStripButton();
            this.tsProjSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.tsProjLocation = new System.Windows.Forms.ToolStripButton();
            this.tsProjSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsProjAdd = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsProjAddFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsProjAddActive = new System.Windows.Forms.ToolStripMenuItem();
            this.tsProjAddOpened = new System.Windows.Forms.ToolStripMenuItem();
            this.tsProjSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsProjClose = new System.Windows.Forms.ToolStripButton();
            this.tsProjSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsProjSave = new System.Windows.Forms.ToolStripButton();
            this.tsProjSaveAs = new System.Windows.Forms.ToolStripButton();
            this.tsPanel = new System.Windows.Forms.ToolStripPanel();
            this.ctxtMnuToolbars = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCtxtTbStandard = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtTbView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtTbProject = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtTbGridEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtTbCalc = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtTbSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtTbReset = new System.Windows.Forms.ToolStripMenuItem();
            this.tsView = new System.Windows.Forms.ToolStrip();
            this.tsViewWebmap = new System.Windows.Forms.ToolStripButton();
            this.tsViewCad = new System.Windows.Forms.ToolStripButton();
            this.tsViewSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsViewFont = new System.Windows.Forms.ToolStripButton();
            this.tsViewSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsViewWinTab = new System.Windows.Forms.ToolStripButton();
            this.tsViewWinTileH = new System.Windows.Forms.ToolStripButton();
            this.tsViewWinTileV = new System.Windows.Forms.ToolStripButton();
            this.tsViewWinCascade = new System.Windows.Forms.ToolStripButton();
            this.tsViewWinSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsViewWinSyncScroll = new System.Windows.Forms.ToolStripButton();
            this.tsCalc = new System.Windows.Forms.ToolStrip();
            this.tsCalcReframe = new System.Windows.Forms.ToolStripSplitButton();
            this.tsCalcReframeFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCalcReframeInt = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCalcReframeIntFree = new System.Windows.Forms.ToolStripButton();
            this.tsCalcTransint = new System.Windows.Forms.ToolStripButton();
            this.tsCalcLtop = new System.Windows.Forms.ToolStripButton();
            this.tsCalcLnaus = new System.Windows.Forms.ToolStripButton();
            this.tsTools = new System.Windows.Forms.ToolStrip();
            this.tsToolsBatch = new System.Windows.Forms.ToolStripButton();
            this.tsToolsSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsToolsCheckFile = new System.Windows.Forms.ToolStripSplitButton();
            this.tsToolsCheckFileAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsToolsCheckFilePla = new System.Windows.Forms.ToolStripMenuItem();
            this.tsToolsCheckFileAlt = new System.Windows.Forms.ToolStripMenuItem();
            this.tsToolsSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsToolsRinexHeader = new System.Windows.Forms.ToolStripButton();
            this.tsToolsSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsToolsOptions = new System.Windows.Forms.ToolStripButton();
            this.tsGridEdit = new System.Windows.Forms.ToolStrip();
            this.tsGridCut = new System.Windows.Forms.ToolStripButton();
            this.tsGridCopy = new System.Windows.Forms.ToolStripButton();
            this.tsGridPaste = new System.Windows.Forms.ToolStripButton();
            this.tsGridPasteInsert = new System.Windows.Forms.ToolStripButton();
            this.tsGridDel = new System.Windows.Forms.ToolStripButton();
            this.tsGridSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsGridLineType = new System.Windows.Forms.ToolStripComboBox();
            this.tsGridInsertAbove = new System.Windows.Forms.ToolStripButton();
            this.tsGridInsertBelow = new System.Windows.Forms.ToolStripButton();
            this.tsGridRemove = new System.Windows.Forms.ToolStripButton();
            this.tsGridSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsGridSortAz = new System.Windows.Forms.ToolStripButton();
            this.tsGridSortZa = new System.Windows.Forms.ToolStripButton();
            this.tsGridSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsGridUndo = new System.Windows.Forms.ToolStripButton();
            this.tsGridRedo = new System.Windows.Forms.ToolStripButton();
            this.tsGridSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsGridFind = new System.Windows.Forms.ToolStripButton();
            this.tsGridReplace = new System.Windows.Forms.ToolStripButton();
            this.tsGridGoto = new System.Windows.Forms.ToolStripButton();
            this.tsGridColUpdate = new System.Windows.Forms.ToolStripButton();
            this.tsGridQuery = new System.Windows.Forms.ToolStripButton();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.tmrBackup = new System.Windows.Forms.Timer(this.components);
            this.help = new System.Windows.Forms.HelpProvider();
            this.menuStrip.SuspendLayout();
            this.tsStandard.SuspendLayout();
            this.tsProject.SuspendLayout();
            this.tsPanel.SuspendLayout();
            this.ctxtMnuToolbars.SuspendLayout();
            this.tsView.SuspendLayout();
            this.tsCalc.SuspendLayout();
            this.tsTools.SuspendLayout();
            this.tsGridEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.help.SetHelpKeyword(this.menuStrip, "geosuite_interface.htm");
            this.help.SetHelpNavigator(this.menuStrip, System.Windows.Forms.HelpNavigator.Topic);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuEdit,
            this.mnuView,
            this.mnuFormat,
            this.mnuProject,
            this.mnuCalc,
            this.mnuTools,
            this.mnuWindow,
            this.mnuHelp});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.MdiWindowListItem = this.mnuWindow;
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Padding = new System.Windows.Forms.Padding(6, 1, 0, 1);
            this.help.SetShowHelp(this.menuStrip, true);
            this.menuStrip.Size = new System.Drawing.Size(1139, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.MenuDeactivate += new System.EventHandler(this.menuStrip_MenuDeactivate);
            this.menuStrip.MouseMove += new System.Windows.Forms.MouseEventHandler(this.menuStrip_MouseMove);
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileNew,
            this.mnuFileOpen,
            this.mnuFileOpenReadonly,
            this.mnuFileSep9,
            this.mnuFileClose,
            this.mnuFileCloseAll,
            this.mnuFileSep2,
            this.mnuFileReadonly,
            this.mnuFileSep8,
            this.mnuFileSave,
            this.mnuFileSaveAs,
            this.mnuFileSaveAll,
            this.mnuFileSep3,
            this.mnuFileRename,
            this.mnuFileSep5,
            this.mnuFileImport,
            this.mnuFileConvert,
            this.mnuFileExport,
            this.mnuFileSep4,
            this.mnuFileCompare,
            this.mnuFileSep1,
            this.mnuFilePageSetup,
            this.mnuFilePrintPreview,
            this.mnuFilePrint,
            this.mnuFileSep6,
            this.mnuFileRecentFiles,
            this.mnuFileRecentProj,
            this.mnuFileSep7,
            this.mnuFileExit});
            this.mnuFile.ImageTransparentColor = System.Drawing.SystemColors.ActiveBorder;
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(37, 22);
            this.mnuFile.Text = "&File";
            // 
            // mnuFileNew
            // 
            this.mnuFileNew.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_new;
            this.mnuFileNew.Name = "mnuFileNew";
            this.mnuFileNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.mnuFileNew.Size = new System.Drawing.Size(189, 22);
            this.mnuFileNew.Text = "&New...";
            this.mnuFileNew.Click += new System.EventHandler(this.mnuFileNew_Click);
            // 
            // mnuFileOpen
            // 
            this.mnuFileOpen.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_open;
            this.mnuFileOpen.Name = "mnuFileOpen";
            this.mnuFileOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.mnuFileOpen.Size = new System.Drawing.Size(189, 22);
            this.mnuFileOpen.Text = "&Open...";
            this.mnuFileOpen.Click += new System.EventHandler(this.mnuFileOpen_Click);
            // 
            // mnuFileOpenReadonly
            // 
            this.mnuFileOpenReadonly.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_lock;
            this.mnuFileOpenReadonly.Name = "mnuFileOpenReadonly";
            this.mnuFileOpenReadonly.Size = new System.Drawing.Size(189, 22);
            this.mnuFileOpenReadonly.Text = "Open as readonly...";
            this.mnuFileOpenReadonly.Click += new System.EventHandler(this.mnuFileOpenReadonly_Click);
            // 
            // mnuFileSep9
            // 
            this.mnuFileSep9.Name = "mnuFileSep9";
            this.mnuFileSep9.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuFileClose
            // 
            this.mnuFileClose.Enabled = false;
            this.mnuFileClose.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_close;
            this.mnuFileClose.Name = "mnuFileClose";
            this.mnuFileClose.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F4)));
            this.mnuFileClose.Size = new System.Drawing.Size(189, 22);
            this.mnuFileClose.Text = "&Close";
            this.mnuFileClose.Click += new System.EventHandler(this.mnuFileClose_Click);
            // 
            // mnuFileCloseAll
            // 
            this.mnuFileCloseAll.Enabled = false;
            this.mnuFileCloseAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_stack;
            this.mnuFileCloseAll.Name = "mnuFileCloseAll";
            this.mnuFileCloseAll.Size = new System.Drawing.Size(189, 22);
            this.mnuFileCloseAll.Text = "Cl&ose all";
            this.mnuFileCloseAll.Click += new System.EventHandler(this.mnuFileCloseAll_Click);
            // 
            // mnuFileSep2
            // 
            this.mnuFileSep2.Name = "mnuFileSep2";
            this.mnuFileSep2.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuFileReadonly
            // 
            this.mnuFileReadonly.Enabled = false;
            this.mnuFileReadonly.Image = global::dortavel.geodesy.geosuite.Properties.Resources.padlock;
            this.mnuFileReadonly.Name = "mnuFileReadonly";
            this.mnuFileReadonly.Size = new System.Drawing.Size(189, 22);
            this.mnuFileReadonly.Text = "Read-only";
            this.mnuFileReadonly.Click += new System.EventHandler(this.mnuFileReadonly_Click);
            // 
            // mnuFileSep8
            // 
            this.mnuFileSep8.Name = "mnuFileSep8";
            this.mnuFileSep8.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuFileSave
            // 
            this.mnuFileSave.Enabled = false;
            this.mnuFileSave.Image = global::dortavel.geodesy.geosuite.Properties.Resources.save;
            this.mnuFileSave.Name = "mnuFileSave";
            this.mnuFileSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.mnuFileSave.Size = new System.Drawing.Size(189, 22);
            this.mnuFileSave.Text = "&Save";
            this.mnuFileSave.Click += new System.EventHandler(this.mnuFileSave_Click);
            // 
            // mnuFileSaveAs
            // 
            this.mnuFileSaveAs.Enabled = false;
            this.mnuFileSaveAs.Image = global::dortavel.geodesy.geosuite.Properties.Resources.save_as;
            this.mnuFileSaveAs.Name = "mnuFileSaveAs";
            this.mnuFileSaveAs.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.mnuFileSaveAs.Size = new System.Drawing.Size(189, 22);
            this.mnuFileSaveAs.Text = "Save &as...";
            this.mnuFileSaveAs.Click += new System.EventHandler(this.mnuFileSaveAs_Click);
            // 
            // mnuFileSaveAll
            // 
            this.mnuFileSaveAll.Enabled = false;
            this.mnuFileSaveAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.save_all;
            this.mnuFileSaveAll.Name = "mnuFileSaveAll";
            this.mnuFileSaveAll.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.S)));
            this.mnuFileSaveAll.Size = new System.Drawing.Size(189, 22);
            this.mnuFileSaveAll.Text = "Save a&ll";
            this.mnuFileSaveAll.Click += new System.EventHandler(this.mnuFileSaveAll_Click);
            // 
            // mnuFileSep3
            // 
            this.mnuFileSep3.Name = "mnuFileSep3";
            this.mnuFileSep3.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuFileRename
            // 
            this.mnuFileRename.Enabled = false;
            this.mnuFileRename.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_rename;
            this.mnuFileRename.Name = "mnuFileRename";
            this.mnuFileRename.Size = new System.Drawing.Size(189, 22);
            this.mnuFileRename.Text = "&Rename...";
            this.mnuFileRename.Click += new System.EventHandler(this.mnuFileRename_Click);
            // 
            // mnuFileSep5
            // 
            this.mnuFileSep5.Name = "mnuFileSep5";
            this.mnuFileSep5.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuFileImport
            // 
            this.mnuFileImport.Enabled = false;
            this.mnuFileImport.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_import;
            this.mnuFileImport.Name = "mnuFileImport";
            this.mnuFileImport.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
            this.mnuFileImport.Size = new System.Drawing.Size(189, 22);
            this.mnuFileImport.Text = "Import...";
            this.mnuFileImport.Click += new System.EventHandler(this.mnuFileImport_Click);
            // 
            // mnuFileConvert
            // 
            this.mnuFileConvert.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileConvertLtopMes,
            this.mnuFileConvertLtopKoo,
            this.mnuFileConvertLtopEl,
            this.mnuFileConvertLtopEm,
            this.mnuFileConvertLtopEd,
            this.mnuFileConvertLtopEn,
            this.mnuFileConvertSep1,
            this.mnuFileConvertDos,
            this.mnuFileConvertUnix,
            this.mnuFileConvertMac});
            this.mnuFileConvert.Enabled = false;
            this.mnuFileConvert.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_convert;
            this.mnuFileConvert.Name = "mnuFileConvert";
            this.mnuFileConvert.Size = new System.Drawing.Size(189, 22);
            this.mnuFileConvert.Text = "Con&vert";
            // 
            // mnuFileConvertLtopMes
            // 
            this.mnuFileConvertLtopMes.Name = "mnuFileConvertLtopMes";
            this.mnuFileConvertLtopMes.Size = new System.Drawing.Size(176, 22);
            this.mnuFileConvertLtopMes.Text = "LTOP KOO to MES...";
            this.mnuFileConvertLtopMes.Visible = false;
            this.mnuFileConvertLtopMes.Click += new System.EventHandler(this.mnuFileConvertLtopMes_Click);
            // 
            // mnuFileConvertLtopKoo
            // 
            this.mnuFileConvertLtopKoo.Name = "mnuFileConvertLtopKoo";
            this.mnuFileConvertLtopKoo.Size = new System.Drawing.Size(176, 22);
            this.mnuFileConvertLtopKoo.Text = "LTOP MES to KOO...";
            this.mnuFileConvertLtopKoo.Visible = false;
            this.mnuFileConvertLtopKoo.Click += new System.EventHandler(this.mnuFileConvertLtopKoo_Click);
            // 
            // mnuFileConvertLtopEl
            // 
            this.mnuFileConvertLtopEl.Name = "mnuFileConvertLtopEl";
            this.mnuFileConvertLtopEl.Size = new System.Drawing.Size(176, 22);
            this.mnuFileConvertLtopEl.Text = "LTOP E* to EL";
            this.mnuFileConvertLtopEl.Visible = false;
            this.mnuFileConvertLtopEl.Click += new System.EventHandler(this.mnuFileConvertLtopEl_Click);
            // 
            // mnuFileConvertLtopEm
            // 
            this.mnuFileConvertLtopEm.Name = "mnuFileConvertLtopEm";
            this.mnuFileConvertLtopEm.Size = new System.Drawing.Size(176, 22);
            this.mnuFileConvertLtopEm.Text = "LTOP E* to EM";
            this.mnuFileConvertLtopEm.Visible = false;
            this.mnuFileConvertLtopEm.Click += new System.EventHandler(this.mnuFileConvertLtopEm_Click);
            // 
            // mnuFileConvertLtopEd
            // 
            this.mnuFileConvertLtopEd.Name = "mnuFileConvertLtopEd";
            this.mnuFileConvertLtopEd.Size = new System.Drawing.Size(176, 22);
            this.mnuFileConvertLtopEd.Text = "LTOP E* to ED";
            this.mnuFileConvertLtopEd.Visible = false;
            this.mnuFileConvertLtopEd.Click += new System.EventHandler(this.mnuFileConvertLtopEd_Click);
            // 
            // mnuFileConvertLtopEn
            // 
            this.mnuFileConvertLtopEn.Name = "mnuFileConvertLtopEn";
            this.mnuFileConvertLtopEn.Size = new System.Drawing.Size(176, 22);
            this.mnuFileConvertLtopEn.Text = "LTOP E* to EN";
            this.mnuFileConvertLtopEn.Visible = false;
            this.mnuFileConvertLtopEn.Click += new System.EventHandler(this.mnuFileConvertLtopEn_Click);
            // 
            // mnuFileConvertSep1
            // 
            this.mnuFileConvertSep1.Name = "mnuFileConvertSep1";
            this.mnuFileConvertSep1.Size = new System.Drawing.Size(173, 6);
            this.mnuFileConvertSep1.Visible = false;
            // 
            // mnuFileConvertDos
            // 
            this.mnuFileConvertDos.Enabled = false;
            this.mnuFileConvertDos.Name = "mnuFileConvertDos";
            this.mnuFileConvertDos.Size = new System.Drawing.Size(176, 22);
            this.mnuFileConvertDos.Text = "To &DOS/Windows";
            this.mnuFileConvertDos.Click += new System.EventHandler(this.mnuFileConvertDos_Click);
            // 
            // mnuFileConvertUnix
            // 
            this.mnuFileConvertUnix.Enabled = false;
            this.mnuFileConvertUnix.Name = "mnuFileConvertUnix";
            this.mnuFileConvertUnix.Size = new System.Drawing.Size(176, 22);
            this.mnuFileConvertUnix.Text = "To &UNIX/Linux";
            this.mnuFileConvertUnix.Click += new System.EventHandler(this.mnuFileConvertUnix_Click);
            // 
            // mnuFileConvertMac
            // 
            this.mnuFileConvertMac.Enabled = false;
            this.mnuFileConvertMac.Name = "mnuFileConvertMac";
            this.mnuFileConvertMac.Size = new System.Drawing.Size(176, 22);
            this.mnuFileConvertMac.Text = "To &Mac";
            this.mnuFileConvertMac.Click += new System.EventHandler(this.mnuFileConvertMac_Click);
            // 
            // mnuFileExport
            // 
            this.mnuFileExport.Enabled = false;
            this.mnuFileExport.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_export;
            this.mnuFileExport.Name = "mnuFileExport";
            this.mnuFileExport.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.mnuFileExport.Size = new System.Drawing.Size(189, 22);
            this.mnuFileExport.Text = "Expor&t...";
            this.mnuFileExport.Click += new System.EventHandler(this.mnuFileExport_Click);
            // 
            // mnuFileSep4
            // 
            this.mnuFileSep4.Name = "mnuFileSep4";
            this.mnuFileSep4.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuFileCompare
            // 
            this.mnuFileCompare.Enabled = false;
            this.mnuFileCompare.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_compare;
            this.mnuFileCompare.Name = "mnuFileCompare";
            this.mnuFileCompare.Size = new System.Drawing.Size(189, 22);
            this.mnuFileCompare.Text = "Compare...";
            this.mnuFileCompare.Click += new System.EventHandler(this.mnuFileCompare_Click);
            // 
            // mnuFileSep1
            // 
            this.mnuFileSep1.Name = "mnuFileSep1";
            this.mnuFileSep1.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuFilePageSetup
            // 
            this.mnuFilePageSetup.Enabled = false;
            this.mnuFilePageSetup.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_layout;
            this.mnuFilePageSetup.Name = "mnuFilePageSetup";
            this.mnuFilePageSetup.Size = new System.Drawing.Size(189, 22);
            this.mnuFilePageSetup.Text = "Pa&ge setup...";
            this.mnuFilePageSetup.Click += new System.EventHandler(this.mnuFilePrintSetup_Click);
            // 
            // mnuFilePrintPreview
            // 
            this.mnuFilePrintPreview.Enabled = false;
            this.mnuFilePrintPreview.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_search;
            this.mnuFilePrintPreview.Name = "mnuFilePrintPreview";
            this.mnuFilePrintPreview.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.P)));
            this.mnuFilePrintPreview.Size = new System.Drawing.Size(189, 22);
            this.mnuFilePrintPreview.Text = "Print pre&view...";
            this.mnuFilePrintPreview.Click += new System.EventHandler(this.mnuFilePrintPreview_Click);
            // 
            // mnuFilePrint
            // 
            this.mnuFilePrint.Enabled = false;
            this.mnuFilePrint.Image = global::dortavel.geodesy.geosuite.Properties.Resources.printer;
            this.mnuFilePrint.Name = "mnuFilePrint";
            this.mnuFilePrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.mnuFilePrint.Size = new System.Drawing.Size(189, 22);
            this.mnuFilePrint.Text = "&Print...";
            this.mnuFilePrint.Click += new System.EventHandler(this.mnuFilePrint_Click);
            // 
            // mnuFileSep6
            // 
            this.mnuFileSep6.Name = "mnuFileSep6";
            this.mnuFileSep6.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuFileRecentFiles
            // 
            this.mnuFileRecentFiles.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_clock;
            this.mnuFileRecentFiles.Name = "mnuFileRecentFiles";
            this.mnuFileRecentFiles.Size = new System.Drawing.Size(189, 22);
            this.mnuFileRecentFiles.Text = "Recent &files";
            // 
            // mnuFileRecentProj
            // 
            this.mnuFileRecentProj.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase_clock;
            this.mnuFileRecentProj.Name = "mnuFileRecentProj";
            this.mnuFileRecentProj.Size = new System.Drawing.Size(189, 22);
            this.mnuFileRecentProj.Text = "Recent pro&jects";
            // 
            // mnuFileSep7
            // 
            this.mnuFileSep7.Name = "mnuFileSep7";
            this.mnuFileSep7.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuFileExit
            // 
            this.mnuFileExit.Image = global::dortavel.geodesy.geosuite.Properties.Resources.exit;
            this.mnuFileExit.Name = "mnuFileExit";
            this.mnuFileExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.mnuFileExit.Size = new System.Drawing.Size(189, 22);
            this.mnuFileExit.Text = "E&xit";
            this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
            // 
            // mnuEdit
            // 
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditUndo,
            this.mnuEditRedo,
            this.mnuEditSep1,
            this.mnuEditCut,
            this.mnuEditCopy,
            this.mnuEditPaste,
            this.mnuEditPasteInsert,
            this.mnuEditDel,
            this.mnuEditSep0,
            this.mnuEditLtopMeasDiscard,
            this.mnuEditSep3,
            this.mnuEditInsertLineType,
            this.mnuEditInsertAbove,
            this.mnuEditInsertBelow,
            this.mnuEditRemove,
            this.mnuEditRemoveRowType,
            this.mnuEditSep2,
            this.mnuEditSort,
            this.mnuEditGroupLtopMeasTypes,
            this.mnuEditSep4,
            this.mnuEditFind,
            this.mnuEditGoto,
            this.mnuEditSep5,
            this.mnuEditColUpdate,
            this.mnuEditQuery,
            this.mnuEditSep6,
            this.mnuEditGenerateGrid});
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuEdit.Size = new System.Drawing.Size(39, 22);
            this.mnuEdit.Text = "&Edit";
            // 
            // mnuEditUndo
            // 
            this.mnuEditUndo.Enabled = false;
            this.mnuEditUndo.Image = global::dortavel.geodesy.geosuite.Properties.Resources.arrow_undo;
            this.mnuEditUndo.Name = "mnuEditUndo";
            this.mnuEditUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.mnuEditUndo.Size = new System.Drawing.Size(289, 22);
            this.mnuEditUndo.Text = "&Undo";
            this.mnuEditUndo.Click += new System.EventHandler(this.mnuEditUndo_Click);
            // 
            // mnuEditRedo
            // 
            this.mnuEditRedo.Enabled = false;
            this.mnuEditRedo.Image = global::dortavel.geodesy.geosuite.Properties.Resources.arrow_redo;
            this.mnuEditRedo.Name = "mnuEditRedo";
            this.mnuEditRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.mnuEditRedo.Size = new System.Drawing.Size(289, 22);
            this.mnuEditRedo.Text = "&Redo";
            this.mnuEditRedo.Click += new System.EventHandler(this.mnuEditRedo_Click);
            // 
            // mnuEditSep1
            // 
            this.mnuEditSep1.Name = "mnuEditSep1";
            this.mnuEditSep1.Size = new System.Drawing.Size(286, 6);
            // 
            // mnuEditCut
            // 
            this.mnuEditCut.Enabled = false;
            this.mnuEditCut.Image = global::dortavel.geodesy.geosuite.Properties.Resources.scissors;
            this.mnuEditCut.Name = "mnuEditCut";
            this.mnuEditCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.mnuEditCut.Size = new System.Drawing.Size(289, 22);
            this.mnuEditCut.Text = "Cu&t";
            this.mnuEditCut.Click += new System.EventHandler(this.mnuEditCut_Click);
            // 
            // mnuEditCopy
            // 
            this.mnuEditCopy.Enabled = false;
            this.mnuEditCopy.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_copy;
            this.mnuEditCopy.Name = "mnuEditCopy";
            this.mnuEditCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.mnuEditCopy.Size = new System.Drawing.Size(289, 22);
            this.mnuEditCopy.Text = "&Copy";
            this.mnuEditCopy.Click += new System.EventHandler(this.mnuEditCopy_Click);
            // 
            // mnuEditPaste
            // 
            this.mnuEditPaste.Enabled = false;
            this.mnuEditPaste.Image = global::dortavel.geodesy.geosuite.Properties.Resources.paste;
            this.mnuEditPaste.Name = "mnuEditPaste";
            this.mnuEditPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.mnuEditPaste.Size = new System.Drawing.Size(289, 22);
            this.mnuEditPaste.Text = "&Paste";
            this.mnuEditPaste.Click += new System.EventHandler(this.mnuEditPaste_Click);
            // 
            // mnuEditPasteInsert
            // 
            this.mnuEditPasteInsert.Enabled = false;
            this.mnuEditPasteInsert.Image = global::dortavel.geodesy.geosuite.Properties.Resources.row_add;
            this.mnuEditPasteInsert.Name = "mnuEditPasteInsert";
            this.mnuEditPasteInsert.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.V)));
            this.mnuEditPasteInsert.Size = new System.Drawing.Size(289, 22);
            this.mnuEditPasteInsert.Text = "Paste as new row(s)";
            this.mnuEditPasteInsert.Click += new System.EventHandler(this.mnuEditPasteInsert_Click);
            // 
            // mnuEditDel
            // 
            this.mnuEditDel.Enabled = false;
            this.mnuEditDel.Image = global::dortavel.geodesy.geosuite.Properties.Resources.eraser;
            this.mnuEditDel.Name = "mnuEditDel";
            this.mnuEditDel.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuEditDel.Size = new System.Drawing.Size(289, 22);
            this.mnuEditDel.Text = "&Delete";
            this.mnuEditDel.Click += new System.EventHandler(this.mnuEditDel_Click);
            // 
            // mnuEditSep0
            // 
            this.mnuEditSep0.Name = "mnuEditSep0";
            this.mnuEditSep0.Size = new System.Drawing.Size(286, 6);
            this.mnuEditSep0.Visible = false;
            // 
            // mnuEditLtopMeasDiscard
            // 
            this.mnuEditLtopMeasDiscard.Enabled = false;
            this.mnuEditLtopMeasDiscard.Image = global::dortavel.geodesy.geosuite.Properties.Resources.light_red;
            this.mnuEditLtopMeasDiscard.Name = "mnuEditLtopMeasDiscard";
            this.mnuEditLtopMeasDiscard.Size = new System.Drawing.Size(289, 22);
            this.mnuEditLtopMeasDiscard.Text = "Enable/disable measure (9999)";
            this.mnuEditLtopMeasDiscard.Visible = false;
            this.mnuEditLtopMeasDiscard.Click += new System.EventHandler(this.mnuEditLtopMeasDiscard_Click);
            // 
            // mnuEditSep3
            // 
            this.mnuEditSep3.Name = "mnuEditSep3";
            this.mnuEditSep3.Size = new System.Drawing.Size(286, 6);
            // 
            // mnuEditInsertLineType
            // 
            this.mnuEditInsertLineType.Enabled = false;
            this.mnuEditInsertLineType.Image = global::dortavel.geodesy.geosuite.Properties.Resources.category;
            this.mnuEditInsertLineType.Name = "mnuEditInsertLineType";
            this.mnuEditInsertLineType.Size = new System.Drawing.Size(289, 22);
            this.mnuEditInsertLineType.Text = "Line type to insert:";
            // 
            // mnuEditInsertAbove
            // 
            this.mnuEditInsertAbove.Enabled = false;
            this.mnuEditInsertAbove.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_line_insert_above;
            this.mnuEditInsertAbove.Name = "mnuEditInsertAbove";
            this.mnuEditInsertAbove.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.mnuEditInsertAbove.Size = new System.Drawing.Size(289, 22);
            this.mnuEditInsertAbove.Text = "&Insert row(s) above selection";
            this.mnuEditInsertAbove.Click += new System.EventHandler(this.mnuEditInsertAbove_Click);
            // 
            // mnuEditInsertBelow
            // 
            this.mnuEditInsertBelow.Enabled = false;
            this.mnuEditInsertBelow.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_line_insert_below;
            this.mnuEditInsertBelow.Name = "mnuEditInsertBelow";
            this.mnuEditInsertBelow.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control)));
            this.mnuEditInsertBelow.Size = new System.Drawing.Size(289, 22);
            this.mnuEditInsertBelow.Text = "I&nsert row(s) below selection";
            this.mnuEditInsertBelow.Click += new System.EventHandler(this.mnuEditInsertBelow_Click);
            // 
            // mnuEditRemove
            // 
            this.mnuEditRemove.Enabled = false;
            this.mnuEditRemove.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_line_delete;
            this.mnuEditRemove.Name = "mnuEditRemove";
            this.mnuEditRemove.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.mnuEditRemove.Size = new System.Drawing.Size(289, 22);
            this.mnuEditRemove.Text = "Remove selected row(s)";
            this.mnuEditRemove.Click += new System.EventHandler(this.mnuEditRemove_Click);
            // 
            // mnuEditRemoveRowType
            // 
            this.mnuEditRemoveRowType.Enabled = false;
            this.mnuEditRemoveRowType.Image = global::dortavel.geodesy.geosuite.Properties.Resources.funnel_remove;
            this.mnuEditRemoveRowType.Name = "mnuEditRemoveRowType";
            this.mnuEditRemoveRowType.Size = new System.Drawing.Size(289, 22);
            this.mnuEditRemoveRowType.Text = "Remove all rows of type:";
            // 
            // mnuEditSep2
            // 
            this.mnuEditSep2.Name = "mnuEditSep2";
            this.mnuEditSep2.Size = new System.Drawing.Size(286, 6);
            // 
            // mnuEditSort
            // 
            this.mnuEditSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditSortAz,
            this.mnuEditSortZa});
            this.mnuEditSort.Enabled = false;
            this.mnuEditSort.Image = global::dortavel.geodesy.geosuite.Properties.Resources.sort;
            this.mnuEditSort.Name = "mnuEditSort";
            this.mnuEditSort.Size = new System.Drawing.Size(289, 22);
            this.mnuEditSort.Text = "&Sort selection";
            this.mnuEditSort.DropDownOpening += new System.EventHandler(this.mnuEditSort_DropDownOpening);
            // 
            // mnuEditSortAz
            // 
            this.mnuEditSortAz.Image = global::dortavel.geodesy.geosuite.Properties.Resources.sort_asc;
            this.mnuEditSortAz.Name = "mnuEditSortAz";
            this.mnuEditSortAz.Size = new System.Drawing.Size(136, 22);
            this.mnuEditSortAz.Text = "&Ascending";
            this.mnuEditSortAz.Click += new System.EventHandler(this.mnuEditSortAz_Click);
            // 
            // mnuEditSortZa
            // 
            this.mnuEditSortZa.Image = global::dortavel.geodesy.geosuite.Properties.Resources.sort_desc;
            this.mnuEditSortZa.Name = "mnuEditSortZa";
            this.mnuEditSortZa.Size = new System.Drawing.Size(136, 22);
            this.mnuEditSortZa.Text = "&Descending";
            this.mnuEditSortZa.Click += new System.EventHandler(this.mnuEditSortZa_Click);
            // 
            // mnuEditGroupLtopMeasTypes
            // 
            this.mnuEditGroupLtopMeasTypes.Image = global::dortavel.geodesy.geosuite.Properties.Resources.sort_groups;
            this.mnuEditGroupLtopMeasTypes.Name = "mnuEditGroupLtopMeasTypes";
            this.mnuEditGroupLtopMeasTypes.Size = new System.Drawing.Size(289, 22);
            this.mnuEditGroupLtopMeasTypes.Text = "Group measure types for each station";
            this.mnuEditGroupLtopMeasTypes.Visible = false;
            this.mnuEditGroupLtopMeasTypes.Click += new System.EventHandler(this.mnuEditGroupLtopMeasTypes_Click);
            // 
            // mnuEditSep4
            // 
            this.mnuEditSep4.Name = "mnuEditSep4";
            this.mnuEditSep4.Size = new System.Drawing.Size(286, 6);
            // 
            // mnuEditFind
            // 
            this.mnuEditFind.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditFindFind,
            this.mnuEditFindReplace,
            this.mnuEditFindSep1,
            this.mnuEditFindNext,
            this.mnuEditFindPrevious});
            this.mnuEditFind.Enabled = false;
            this.mnuEditFind.Image = global::dortavel.geodesy.geosuite.Properties.Resources.find_edit;
            this.mnuEditFind.Name = "mnuEditFind";
            this.mnuEditFind.Size = new System.Drawing.Size(289, 22);
            this.mnuEditFind.Text = "&Find and replace";
            // 
            // mnuEditFindFind
            // 
            this.mnuEditFindFind.Enabled = false;
            this.mnuEditFindFind.Image = global::dortavel.geodesy.geosuite.Properties.Resources.find;
            this.mnuEditFindFind.Name = "mnuEditFindFind";
            this.mnuEditFindFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.mnuEditFindFind.Size = new System.Drawing.Size(198, 22);
            this.mnuEditFindFind.Text = "Quick &find...";
            this.mnuEditFindFind.Click += new System.EventHandler(this.mnuEditFindFind_Click);
            // 
            // mnuEditFindReplace
            // 
            this.mnuEditFindReplace.Enabled = false;
            this.mnuEditFindReplace.Image = global::dortavel.geodesy.geosuite.Properties.Resources.replace;
            this.mnuEditFindReplace.Name = "mnuEditFindReplace";
            this.mnuEditFindReplace.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
            this.mnuEditFindReplace.Size = new System.Drawing.Size(198, 22);
            this.mnuEditFindReplace.Text = "Quick &replace...";
            this.mnuEditFindReplace.Click += new System.EventHandler(this.mnuEditFindReplace_Click);
            // 
            // mnuEditFindSep1
            // 
            this.mnuEditFindSep1.Name = "mnuEditFindSep1";
            this.mnuEditFindSep1.Size = new System.Drawing.Size(195, 6);
            // 
            // mnuEditFindNext
            // 
            this.mnuEditFindNext.Enabled = false;
            this.mnuEditFindNext.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_next;
            this.mnuEditFindNext.Name = "mnuEditFindNext";
            this.mnuEditFindNext.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.mnuEditFindNext.Size = new System.Drawing.Size(198, 22);
            this.mnuEditFindNext.Text = "Find &next";
            this.mnuEditFindNext.Click += new System.EventHandler(this.mnuEditFindNext_Click);
            // 
            // mnuEditFindPrevious
            // 
            this.mnuEditFindPrevious.Enabled = false;
            this.mnuEditFindPrevious.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_prev;
            this.mnuEditFindPrevious.Name = "mnuEditFindPrevious";
            this.mnuEditFindPrevious.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F3)));
            this.mnuEditFindPrevious.Size = new System.Drawing.Size(198, 22);
            this.mnuEditFindPrevious.Text = "Find &previous";
            this.mnuEditFindPrevious.Click += new System.EventHandler(this.mnuEditFindPrevious_Click);
            // 
            // mnuEditGoto
            // 
            this.mnuEditGoto.Enabled = false;
            this.mnuEditGoto.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_line2;
            this.mnuEditGoto.Name = "mnuEditGoto";
            this.mnuEditGoto.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
            this.mnuEditGoto.Size = new System.Drawing.Size(289, 22);
            this.mnuEditGoto.Text = "&Go to...";
            this.mnuEditGoto.Click += new System.EventHandler(this.mnuEditGoto_Click);
            // 
            // mnuEditSep5
            // 
            this.mnuEditSep5.Name = "mnuEditSep5";
            this.mnuEditSep5.Size = new System.Drawing.Size(286, 6);
            // 
            // mnuEditColUpdate
            // 
            this.mnuEditColUpdate.Enabled = false;
            this.mnuEditColUpdate.Image = global::dortavel.geodesy.geosuite.Properties.Resources.function;
            this.mnuEditColUpdate.Name = "mnuEditColUpdate";
            this.mnuEditColUpdate.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.mnuEditColUpdate.Size = new System.Drawing.Size(289, 22);
            this.mnuEditColUpdate.Text = "Update column...";
            this.mnuEditColUpdate.Click += new System.EventHandler(this.mnuEditColUpdate_Click);
            // 
            // mnuEditQuery
            // 
            this.mnuEditQuery.Enabled = false;
            this.mnuEditQuery.Image = global::dortavel.geodesy.geosuite.Properties.Resources.sql;
            this.mnuEditQuery.Name = "mnuEditQuery";
            this.mnuEditQuery.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
            this.mnuEditQuery.Size = new System.Drawing.Size(289, 22);
            this.mnuEditQuery.Text = "Query / conditional update...";
            this.mnuEditQuery.Click += new System.EventHandler(this.mnuEditQuery_Click);
            // 
            // mnuEditSep6
            // 
            this.mnuEditSep6.Name = "mnuEditSep6";
            this.mnuEditSep6.Size = new System.Drawing.Size(286, 6);
            // 
            // mnuEditGenerateGrid
            // 
            this.mnuEditGenerateGrid.Enabled = false;
            this.mnuEditGenerateGrid.Image = global::dortavel.geodesy.geosuite.Properties.Resources.grid_dot_add;
            this.mnuEditGenerateGrid.Name = "mnuEditGenerateGrid";
            this.mnuEditGenerateGrid.Size = new System.Drawing.Size(289, 22);
            this.mnuEditGenerateGrid.Text = "Generate a grid of points...";
            this.mnuEditGenerateGrid.Click += new System.EventHandler(this.mnuEditGenerateGrid_Click);
            // 
            // mnuView
            // 
            this.mnuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuViewToolbars,
            this.mnuViewSep1,
            this.mnuViewProject,
            this.mnuViewMap,
            this.mnuViewHistory,
            this.mnuViewWarnings,
            this.mnuViewResults,
            this.mnuViewStatus,
            this.mnuViewSep2,
            this.mnuViewCad});
            this.mnuView.Name = "mnuView";
            this.mnuView.Size = new System.Drawing.Size(44, 22);
            this.mnuView.Text = "&View";
            // 
            // mnuViewToolbars
            // 
            this.mnuViewToolbars.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuViewTbStandard,
            this.mnuViewTbView,
            this.mnuViewTbProject,
            this.mnuViewTbGridEdit,
            this.mnuViewTbCalc,
            this.mnuViewTbTools,
            this.mnuViewTbSep1,
            this.mnuViewTbReset});
            this.mnuViewToolbars.Image = global::dortavel.geodesy.geosuite.Properties.Resources.toolbar;
            this.mnuViewToolbars.Name = "mnuViewToolbars";
            this.mnuViewToolbars.Size = new System.Drawing.Size(180, 22);
            this.mnuViewToolbars.Text = "Toolbars";
            this.mnuViewToolbars.DropDownOpening += new System.EventHandler(this.mnuViewToolbars_DropDownOpening);
            // 
            // mnuViewTbStandard
            // 
            this.mnuViewTbStandard.Checked = true;
            this.mnuViewTbStandard.CheckOnClick = true;
            this.mnuViewTbStandard.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuViewTbStandard.Name = "mnuViewTbStandard";
            this.mnuViewTbStandard.Size = new System.Drawing.Size(184, 22);
            this.mnuViewTbStandard.Text = "Standard";
            this.mnuViewTbStandard.Click += new System.EventHandler(this.mnuViewTbStandard_Click);
            // 
            // mnuViewTbView
            // 
            this.mnuViewTbView.Checked = true;
            this.mnuViewTbView.CheckOnClick = true;
            this.mnuViewTbView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuViewTbView.Name = "mnuViewTbView";
            this.mnuViewTbView.Size = new System.Drawing.Size(184, 22);
            this.mnuViewTbView.Text = "View / window";
            this.mnuViewTbView.Click += new System.EventHandler(this.mnuViewTbView_Click);
            // 
            // mnuViewTbProject
            // 
            this.mnuViewTbProject.CheckOnClick = true;
            this.mnuViewTbProject.Name = "mnuViewTbProject";
            this.mnuViewTbProject.Size = new System.Drawing.Size(184, 22);
            this.mnuViewTbProject.Text = "Project";
            this.mnuViewTbProject.Click += new System.EventHandler(this.mnuViewTbProject_Click);
            // 
            // mnuViewTbGridEdit
            // 
            this.mnuViewTbGridEdit.Checked = true;
            this.mnuViewTbGridEdit.CheckOnClick = true;
            this.mnuViewTbGridEdit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuViewTbGridEdit.Name = "mnuViewTbGridEdit";
            this.mnuViewTbGridEdit.Size = new System.Drawing.Size(184, 22);
            this.mnuViewTbGridEdit.Text = "Edition";
            this.mnuViewTbGridEdit.Click += new System.EventHandler(this.mnuViewTbGridEdit_Click);
            // 
            // mnuViewTbCalc
            // 
            this.mnuViewTbCalc.Checked = true;
            this.mnuViewTbCalc.CheckOnClick = true;
            this.mnuViewTbCalc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuViewTbCalc.Name = "mnuViewTbCalc";
            this.mnuViewTbCalc.Size = new System.Drawing.Size(184, 22);
            this.mnuViewTbCalc.Text = "Calculation";
            this.mnuViewTbCalc.Click += new System.EventHandler(this.mnuViewTbCalc_Click);
            // 
            // mnuViewTbTools
            // 
            this.mnuViewTbTools.Checked = true;
            this.mnuViewTbTools.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuViewTbTools.Name = "mnuViewTbTools";
            this.mnuViewTbTools.Size = new System.Drawing.Size(184, 22);
            this.mnuViewTbTools.Text = "Tools";
            this.mnuViewTbTools.Click += new System.EventHandler(this.mnuViewTbTools_Click);
            // 
            // mnuViewTbSep1
            // 
            this.mnuViewTbSep1.Name = "mnuViewTbSep1";
            this.mnuViewTbSep1.Size = new System.Drawing.Size(181, 6);
            // 
            // mnuViewTbReset
            // 
            this.mnuViewTbReset.Image = global::dortavel.geodesy.geosuite.Properties.Resources.toolbar_move;
            this.mnuViewTbReset.Name = "mnuViewTbReset";
            this.mnuViewTbReset.Size = new System.Drawing.Size(184, 22);
            this.mnuViewTbReset.Text = "Reset toolbars layout";
            this.mnuViewTbReset.Click += new System.EventHandler(this.mnuViewTbReset_Click);
            // 
            // mnuViewSep1
            // 
            this.mnuViewSep1.Name = "mnuViewSep1";
            this.mnuViewSep1.Size = new System.Drawing.Size(177, 6);
            // 
            // mnuViewProject
            // 
            this.mnuViewProject.Checked = true;
            this.mnuViewProject.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuViewProject.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase;
            this.mnuViewProject.Name = "mnuViewProject";
            this.mnuViewProject.Size = new System.Drawing.Size(180, 22);
            this.mnuViewProject.Text = "Project explorer";
            this.mnuViewProject.Click += new System.EventHandler(this.mnuViewProject_Click);
            // 
            // mnuViewMap
            // 
            this.mnuViewMap.Checked = true;
            this.mnuViewMap.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuViewMap.Image = global::dortavel.geodesy.geosuite.Properties.Resources.marker;
            this.mnuViewMap.Name = "mnuViewMap";
            this.mnuViewMap.Size = new System.Drawing.Size(180, 22);
            this.mnuViewMap.Text = "Map view";
            this.mnuViewMap.Click += new System.EventHandler(this.mnuViewMap_Click);
            // 
            // mnuViewHistory
            // 
            this.mnuViewHistory.Checked = true;
            this.mnuViewHistory.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuViewHistory.Image = global::dortavel.geodesy.geosuite.Properties.Resources.clock;
            this.mnuViewHistory.Name = "mnuViewHistory";
            this.mnuViewHistory.Size = new System.Drawing.Size(180, 22);
            this.mnuViewHistory.Text = "History";
            this.mnuViewHistory.Click += new System.EventHandler(this.mnuViewHistory_Click);
            // 
            // mnuViewWarnings
            // 
            this.mnuViewWarnings.Checked = true;
            this.mnuViewWarnings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuViewWarnings.Image = global::dortavel.geodesy.geosuite.Properties.Resources.exclamation;
            this.mnuViewWarnings.Name = "mnuViewWarnings";
            this.mnuViewWarnings.Size = new System.Drawing.Size(180, 22);
            this.mnuViewWarnings.Text = "Warnings and errors";
            this.mnuViewWarnings.Click += new System.EventHandler(this.mnuViewWarnings_Click);
            // 
            // mnuViewResults
            // 
            this.mnuViewResults.Checked = true;
            this.mnuViewResults.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuViewResults.Image = global::dortavel.geodesy.geosuite.Properties.Resources.find;
            this.mnuViewResults.Name = "mnuViewResults";
            this.mnuViewResults.Size = new System.Drawing.Size(180, 22);
            this.mnuViewResults.Text = "Find/check results";
            this.mnuViewResults.Click += new System.EventHandler(this.mnuViewResults_Click);
            // 
            // mnuViewStatus
            // 
            this.mnuViewStatus.Checked = true;
            this.mnuViewStatus.CheckOnClick = true;
            this.mnuViewStatus.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuViewStatus.Image = global::dortavel.geodesy.geosuite.Properties.Resources.status_bar;
            this.mnuViewStatus.Name = "mnuViewStatus";
            this.mnuViewStatus.Size = new System.Drawing.Size(180, 22);
            this.mnuViewStatus.Text = "Status bar";
            this.mnuViewStatus.Click += new System.EventHandler(this.mnuViewStatus_Click);
            // 
            // mnuViewSep2
            // 
            this.mnuViewSep2.Name = "mnuViewSep2";
            this.mnuViewSep2.Size = new System.Drawing.Size(177, 6);
            // 
            // mnuViewCad
            // 
            this.mnuViewCad.Image = global::dortavel.geodesy.geosuite.Properties.Resources.map_edit;
            this.mnuViewCad.Name = "mnuViewCad";
            this.mnuViewCad.ShowShortcutKeys = false;
            this.mnuViewCad.Size = new System.Drawing.Size(180, 22);
            this.mnuViewCad.Text = "Graphical view";
            this.mnuViewCad.Click += new System.EventHandler(this.mnuViewCad_Click);
            // 
            // mnuFormat
            // 
            this.mnuFormat.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFormatAdjustAll,
            this.mnuFormatAdjustSel,
            this.mnuFormatSep1,
            this.mnuFormatFontMain,
            this.mnuFormatFontHeaders});
            this.mnuFormat.Name = "mnuFormat";
            this.mnuFormat.Size = new System.Drawing.Size(57, 22);
            this.mnuFormat.Text = "&Format";
            // 
            // mnuFormatAdjustAll
            // 
            this.mnuFormatAdjustAll.Enabled = false;
            this.mnuFormatAdjustAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.resize;
            this.mnuFormatAdjustAll.Name = "mnuFormatAdjustAll";
            this.mnuFormatAdjustAll.Size = new System.Drawing.Size(209, 22);
            this.mnuFormatAdjustAll.Text = "Auto-adjust &all cells";
            this.mnuFormatAdjustAll.Click += new System.EventHandler(this.mnuFormatAdjustAll_Click);
            // 
            // mnuFormatAdjustSel
            // 
            this.mnuFormatAdjustSel.Enabled = false;
            this.mnuFormatAdjustSel.Image = global::dortavel.geodesy.geosuite.Properties.Resources.selection_resize;
            this.mnuFormatAdjustSel.Name = "mnuFormatAdjustSel";
            this.mnuFormatAdjustSel.Size = new System.Drawing.Size(209, 22);
            this.mnuFormatAdjustSel.Text = "Auto-adjust &selected cells";
            this.mnuFormatAdjustSel.Click += new System.EventHandler(this.mnuFormatAdjustSel_Click);
            // 
            // mnuFormatSep1
            // 
            this.mnuFormatSep1.Name = "mnuFormatSep1";
            this.mnuFormatSep1.Size = new System.Drawing.Size(206, 6);
            // 
            // mnuFormatFontMain
            // 
            this.mnuFormatFontMain.Image = global::dortavel.geodesy.geosuite.Properties.Resources.font;
            this.mnuFormatFontMain.Name = "mnuFormatFontMain";
            this.mnuFormatFontMain.Size = new System.Drawing.Size(209, 22);
            this.mnuFormatFontMain.Text = "Display &font...";
            this.mnuFormatFontMain.Click += new System.EventHandler(this.mnuFormatFontMain_Click);
            // 
            // mnuFormatFontHeaders
            // 
            this.mnuFormatFontHeaders.Image = global::dortavel.geodesy.geosuite.Properties.Resources.font_heading;
            this.mnuFormatFontHeaders.Name = "mnuFormatFontHeaders";
            this.mnuFormatFontHeaders.Size = new System.Drawing.Size(209, 22);
            this.mnuFormatFontHeaders.Text = "Column &headers font...";
            this.mnuFormatFontHeaders.Click += new System.EventHandler(this.mnuFormatFontHeaders_Click);
            // 
            // mnuProject
            // 
            this.mnuProject.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuProjectNew,
            this.mnuProjectOpen,
            this.mnuProjectSep0,
            this.mnuProjectLocation,
            this.mnuProjectSep1,
            this.mnuProjectAdd,
            this.mnuProjectSep2,
            this.mnuProjectClose,
            this.mnuProjectSep3,
            this.mnuProjectSave,
            this.mnuProjectSaveAs});
            this.mnuProject.Name = "mnuProject";
            this.mnuProject.Size = new System.Drawing.Size(56, 22);
            this.mnuProject.Text = "&Project";
            // 
            // mnuProjectNew
            // 
            this.mnuProjectNew.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase_add;
            this.mnuProjectNew.Name = "mnuProjectNew";
            this.mnuProjectNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.N)));
            this.mnuProjectNew.Size = new System.Drawing.Size(189, 22);
            this.mnuProjectNew.Text = "&New...";
            this.mnuProjectNew.Click += new System.EventHandler(this.mnuProjectNew_Click);
            // 
            // mnuProjectOpen
            // 
            this.mnuProjectOpen.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase_move;
            this.mnuProjectOpen.Name = "mnuProjectOpen";
            this.mnuProjectOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.O)));
            this.mnuProjectOpen.Size = new System.Drawing.Size(189, 22);
            this.mnuProjectOpen.Text = "&Open...";
            this.mnuProjectOpen.Click += new System.EventHandler(this.mnuProjectOpen_Click);
            // 
            // mnuProjectSep0
            // 
            this.mnuProjectSep0.Name = "mnuProjectSep0";
            this.mnuProjectSep0.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuProjectLocation
            // 
            this.mnuProjectLocation.Enabled = false;
            this.mnuProjectLocation.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_stand;
            this.mnuProjectLocation.Name = "mnuProjectLocation";
            this.mnuProjectLocation.Size = new System.Drawing.Size(189, 22);
            this.mnuProjectLocation.Text = "Open project location";
            this.mnuProjectLocation.Click += new System.EventHandler(this.mnuProjectLocation_Click);
            // 
            // mnuProjectSep1
            // 
            this.mnuProjectSep1.Name = "mnuProjectSep1";
            this.mnuProjectSep1.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuProjectAdd
            // 
            this.mnuProjectAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuProjectAddFile,
            this.mnuProjectAddActive,
            this.mnuProjectAddOpened});
            this.mnuProjectAdd.Enabled = false;
            this.mnuProjectAdd.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase_edit;
            this.mnuProjectAdd.Name = "mnuProjectAdd";
            this.mnuProjectAdd.Size = new System.Drawing.Size(189, 22);
            this.mnuProjectAdd.Text = "Add";
            // 
            // mnuProjectAddFile
            // 
            this.mnuProjectAddFile.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_open;
            this.mnuProjectAddFile.Name = "mnuProjectAddFile";
            this.mnuProjectAddFile.Size = new System.Drawing.Size(155, 22);
            this.mnuProjectAddFile.Text = "&File(s)...";
            this.mnuProjectAddFile.Click += new System.EventHandler(this.mnuProjectAddFile_Click);
            // 
            // mnuProjectAddActive
            // 
            this.mnuProjectAddActive.Enabled = false;
            this.mnuProjectAddActive.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application_doc;
            this.mnuProjectAddActive.Name = "mnuProjectAddActive";
            this.mnuProjectAddActive.Size = new System.Drawing.Size(155, 22);
            this.mnuProjectAddActive.Text = "Active file";
            this.mnuProjectAddActive.Click += new System.EventHandler(this.mnuProjectAddActive_Click);
            // 
            // mnuProjectAddOpened
            // 
            this.mnuProjectAddOpened.Enabled = false;
            this.mnuProjectAddOpened.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_files;
            this.mnuProjectAddOpened.Name = "mnuProjectAddOpened";
            this.mnuProjectAddOpened.Size = new System.Drawing.Size(155, 22);
            this.mnuProjectAddOpened.Text = "All opened files";
            this.mnuProjectAddOpened.Click += new System.EventHandler(this.mnuProjectAddOpened_Click);
            // 
            // mnuProjectSep2
            // 
            this.mnuProjectSep2.Name = "mnuProjectSep2";
            this.mnuProjectSep2.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuProjectClose
            // 
            this.mnuProjectClose.Enabled = false;
            this.mnuProjectClose.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase;
            this.mnuProjectClose.Name = "mnuProjectClose";
            this.mnuProjectClose.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.C)));
            this.mnuProjectClose.Size = new System.Drawing.Size(189, 22);
            this.mnuProjectClose.Text = "Close";
            this.mnuProjectClose.Click += new System.EventHandler(this.mnuProjectClose_Click);
            // 
            // mnuProjectSep3
            // 
            this.mnuProjectSep3.Name = "mnuProjectSep3";
            this.mnuProjectSep3.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuProjectSave
            // 
            this.mnuProjectSave.Enabled = false;
            this.mnuProjectSave.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase_disk;
            this.mnuProjectSave.Name = "mnuProjectSave";
            this.mnuProjectSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.S)));
            this.mnuProjectSave.Size = new System.Drawing.Size(189, 22);
            this.mnuProjectSave.Text = "Save";
            this.mnuProjectSave.Click += new System.EventHandler(this.mnuProjectSave_Click);
            // 
            // mnuProjectSaveAs
            // 
            this.mnuProjectSaveAs.Enabled = false;
            this.mnuProjectSaveAs.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase_disk2;
            this.mnuProjectSaveAs.Name = "mnuProjectSaveAs";
            this.mnuProjectSaveAs.Size = new System.Drawing.Size(189, 22);
            this.mnuProjectSaveAs.Text = "Save as...";
            this.mnuProjectSaveAs.Click += new System.EventHandler(this.mnuProjectSaveAs_Click);
            // 
            // mnuCalc
            // 
            this.mnuCalc.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCalcRefFrame,
            this.mnuCalcTransformation,
            this.mnuCalcMeasures,
            this.mnuCalcTopometric,
            this.mnuCalcMagnDeclination});
            this.mnuCalc.Name = "mnuCalc";
            this.mnuCalc.Size = new System.Drawing.Size(79, 22);
            this.mnuCalc.Text = "&Calculation";
            // 
            // mnuCalcRefFrame
            // 
            this.mnuCalcRefFrame.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCalcReframe,
            this.mnuCalcReframeInteractive,
            this.mnuCalcReframeIliRules});
            this.mnuCalcRefFrame.Name = "mnuCalcRefFrame";
            this.mnuCalcRefFrame.Size = new System.Drawing.Size(299, 22);
            this.mnuCalcRefFrame.Text = "Reference frame change";
            // 
            // mnuCalcReframe
            // 
            this.mnuCalcReframe.Enabled = false;
            this.mnuCalcReframe.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calc_reframe;
            this.mnuCalcReframe.Name = "mnuCalcReframe";
            this.mnuCalcReframe.Size = new System.Drawing.Size(322, 22);
            this.mnuCalcReframe.Text = "REFRAME file transformation";
            this.mnuCalcReframe.Click += new System.EventHandler(this.mnuCalcReframe_Click);
            // 
            // mnuCalcReframeInteractive
            // 
            this.mnuCalcReframeInteractive.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calculator_scientific_medium;
            this.mnuCalcReframeInteractive.Name = "mnuCalcReframeInteractive";
            this.mnuCalcReframeInteractive.Size = new System.Drawing.Size(322, 22);
            this.mnuCalcReframeInteractive.Text = "REFRAME interactive calculation";
            this.mnuCalcReframeInteractive.Click += new System.EventHandler(this.mnuCalcReframeInteractive_Click);
            // 
            // mnuCalcReframeIliRules
            // 
            this.mnuCalcReframeIliRules.Image = global::dortavel.geodesy.geosuite.Properties.Resources.interlis;
            this.mnuCalcReframeIliRules.Name = "mnuCalcReframeIliRules";
            this.mnuCalcReframeIliRules.Size = new System.Drawing.Size(322, 22);
            this.mnuCalcReframeIliRules.Text = "Transformation rules for Interlis model names...";
            this.mnuCalcReframeIliRules.Click += new System.EventHandler(this.mnuCalcReframeIliRules_Click);
            // 
            // mnuCalcTransformation
            // 
            this.mnuCalcTransformation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCalcTransint,
            this.mnuCalcGrid,
            this.mnuCalcTransintIliRules,
            this.mnuCalcTransintSep0,
            this.mnuCalcTransintExport});
            this.mnuCalcTransformation.Name = "mnuCalcTransformation";
            this.mnuCalcTransformation.Size = new System.Drawing.Size(299, 22);
            this.mnuCalcTransformation.Text = "Local adjustment / transformation";
            // 
            // mnuCalcTransint
            // 
            this.mnuCalcTransint.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calc_transint;
            this.mnuCalcTransint.Name = "mnuCalcTransint";
            this.mnuCalcTransint.Size = new System.Drawing.Size(322, 22);
            this.mnuCalcTransint.Text = "TRANSINT";
            this.mnuCalcTransint.Visible = false;
            this.mnuCalcTransint.Click += new System.EventHandler(this.mnuCalcTransint_Click);
            // 
            // mnuCalcGrid
            // 
            this.mnuCalcGrid.Image = global::dortavel.geodesy.geosuite.Properties.Resources.grid_dot;
            this.mnuCalcGrid.Name = "mnuCalcGrid";
            this.mnuCalcGrid.Size = new System.Drawing.Size(322, 22);
            this.mnuCalcGrid.Text = "Generate interpolation grid...";
            this.mnuCalcGrid.Click += new System.EventHandler(this.mnuCalcGrid_Click);
            // 
            // mnuCalcTransintIliRules
            // 
            this.mnuCalcTransintIliRules.Image = global::dortavel.geodesy.geosuite.Properties.Resources.interlis;
            this.mnuCalcTransintIliRules.Name = "mnuCalcTransintIliRules";
            this.mnuCalcTransintIliRules.Size = new System.Drawing.Size(322, 22);
            this.mnuCalcTransintIliRules.Text = "Transformation rules for Interlis model names...";
            this.mnuCalcTransintIliRules.Click += new System.EventHandler(this.mnuCalcTransintIliRules_Click);
            // 
            // mnuCalcTransintSep0
            // 
            this.mnuCalcTransintSep0.Name = "mnuCalcTransintSep0";
            this.mnuCalcTransintSep0.Size = new System.Drawing.Size(319, 6);
            // 
            // mnuCalcTransintExport
            // 
            this.mnuCalcTransintExport.Image = global::dortavel.geodesy.geosuite.Properties.Resources.triangles_export;
            this.mnuCalcTransintExport.Name = "mnuCalcTransintExport";
            this.mnuCalcTransintExport.Size = new System.Drawing.Size(322, 22);
            this.mnuCalcTransintExport.Text = "Export triangular network...";
            this.mnuCalcTransintExport.Click += new System.EventHandler(this.mnuCalcTransintExport_Click);
            // 
            // mnuCalcMeasures
            // 
            this.mnuCalcMeasures.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCalcLtop,
            this.mnuCalcLnaus});
            this.mnuCalcMeasures.Name = "mnuCalcMeasures";
            this.mnuCalcMeasures.Size = new System.Drawing.Size(299, 22);
            this.mnuCalcMeasures.Text = "Measurements processing / compensation";
            // 
            // mnuCalcLtop
            // 
            this.mnuCalcLtop.Enabled = false;
            this.mnuCalcLtop.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calc_ltop;
            this.mnuCalcLtop.Name = "mnuCalcLtop";
            this.mnuCalcLtop.Size = new System.Drawing.Size(111, 22);
            this.mnuCalcLtop.Text = "LTOP";
            this.mnuCalcLtop.Click += new System.EventHandler(this.mnuCalcLtop_Click);
            // 
            // mnuCalcLnaus
            // 
            this.mnuCalcLnaus.Image = global::dortavel.geodesy.geosuite.Properties.Resources.dini03;
            this.mnuCalcLnaus.Name = "mnuCalcLnaus";
            this.mnuCalcLnaus.Size = new System.Drawing.Size(111, 22);
            this.mnuCalcLnaus.Tag = "LNAUS";
            this.mnuCalcLnaus.Text = "LNAUS";
            this.mnuCalcLnaus.Click += new System.EventHandler(this.mnuCalcLnaus_Click);
            // 
            // mnuCalcTopometric
            // 
            this.mnuCalcTopometric.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCalcTopoPointOnLine});
            this.mnuCalcTopometric.Enabled = false;
            this.mnuCalcTopometric.Name = "mnuCalcTopometric";
            this.mnuCalcTopometric.Size = new System.Drawing.Size(299, 22);
            this.mnuCalcTopometric.Text = "Topometric calculations";
            this.mnuCalcTopometric.Visible = false;
            // 
            // mnuCalcTopoPointOnLine
            // 
            this.mnuCalcTopoPointOnLine.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calc_topo_proj_pt_line;
            this.mnuCalcTopoPointOnLine.Name = "mnuCalcTopoPointOnLine";
            this.mnuCalcTopoPointOnLine.Size = new System.Drawing.Size(141, 22);
            this.mnuCalcTopoPointOnLine.Text = "Point on line";
            this.mnuCalcTopoPointOnLine.Click += new System.EventHandler(this.mnuCalcTopoPointOnLine_Click);
            // 
            // mnuCalcMagnDeclination
            // 
            this.mnuCalcMagnDeclination.Name = "mnuCalcMagnDeclination";
            this.mnuCalcMagnDeclination.Size = new System.Drawing.Size(299, 22);
            this.mnuCalcMagnDeclination.Text = "Magnetic declination";
            this.mnuCalcMagnDeclination.Click += new System.EventHandler(this.mnuCalcMagnDeclination_Click);
            // 
            // mnuTools
            // 
            this.mnuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuToolsBatch,
            this.mnuToolsSep0,
            this.mnuToolsCheckFileStruct,
            this.mnuToolsSep4,
            this.mnuToolsItf,
            this.mnuToolsRinex,
            this.mnuToolsShape,
            this.mnuToolsSep3,
            this.mnuToolsOpenUrl,
            this.mnuToolsGeoportal,
            this.mnuToolsSep1,
            this.mnuToolsGraphicalOptions,
            this.mnuToolsOptions,
            this.mnuToolsSep2,
            this.crashToolStripMenuItem});
            this.mnuTools.Name = "mnuTools";
            this.mnuTools.Size = new System.Drawing.Size(46, 22);
            this.mnuTools.Text = "&Tools";
            // 
            // mnuToolsBatch
            // 
            this.mnuToolsBatch.Image = global::dortavel.geodesy.geosuite.Properties.Resources.gear;
            this.mnuToolsBatch.Name = "mnuToolsBatch";
            this.mnuToolsBatch.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
            this.mnuToolsBatch.Size = new System.Drawing.Size(330, 22);
            this.mnuToolsBatch.Text = "&Batch transformation...";
            this.mnuToolsBatch.Click += new System.EventHandler(this.mnuToolsBatch_Click);
            // 
            // mnuToolsSep0
            // 
            this.mnuToolsSep0.Name = "mnuToolsSep0";
            this.mnuToolsSep0.Size = new System.Drawing.Size(327, 6);
            // 
            // mnuToolsCheckFileStruct
            // 
            this.mnuToolsCheckFileStruct.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuToolsCheckFileAll,
            this.mnuToolsCheckFilePla,
            this.mnuToolsCheckFileAlt});
            this.mnuToolsCheckFileStruct.Enabled = false;
            this.mnuToolsCheckFileStruct.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_task;
            this.mnuToolsCheckFileStruct.Name = "mnuToolsCheckFileStruct";
            this.mnuToolsCheckFileStruct.Size = new System.Drawing.Size(330, 22);
            this.mnuToolsCheckFileStruct.Text = "Check file structure";
            // 
            // mnuToolsCheckFileAll
            // 
            this.mnuToolsCheckFileAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources._3d;
            this.mnuToolsCheckFileAll.Name = "mnuToolsCheckFileAll";
            this.mnuToolsCheckFileAll.Size = new System.Drawing.Size(157, 22);
            this.mnuToolsCheckFileAll.Text = "Everything";
            this.mnuToolsCheckFileAll.Click += new System.EventHandler(this.mnuToolsCheckFileAll_Click);
            // 
            // mnuToolsCheckFilePla
            // 
            this.mnuToolsCheckFilePla.Image = global::dortavel.geodesy.geosuite.Properties.Resources._2d;
            this.mnuToolsCheckFilePla.Name = "mnuToolsCheckFilePla";
            this.mnuToolsCheckFilePla.Size = new System.Drawing.Size(157, 22);
            this.mnuToolsCheckFilePla.Text = "Planimetry only";
            this.mnuToolsCheckFilePla.Click += new System.EventHandler(this.mnuToolsCheckFilePla_Click);
            // 
            // mnuToolsCheckFileAlt
            // 
            this.mnuToolsCheckFileAlt.Image = global::dortavel.geodesy.geosuite.Properties.Resources._1d;
            this.mnuToolsCheckFileAlt.Name = "mnuToolsCheckFileAlt";
            this.mnuToolsCheckFileAlt.Size = new System.Drawing.Size(157, 22);
            this.mnuToolsCheckFileAlt.Text = "Altimetry only";
            this.mnuToolsCheckFileAlt.Click += new System.EventHandler(this.mnuToolsCheckFileAlt_Click);
            // 
            // mnuToolsSep4
            // 
            this.mnuToolsSep4.Name = "mnuToolsSep4";
            this.mnuToolsSep4.Size = new System.Drawing.Size(327, 6);
            // 
            // mnuToolsItf
            // 
            this.mnuToolsItf.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuToolsItfSplit,
            this.mnuToolsItfMerge});
            this.mnuToolsItf.Image = global::dortavel.geodesy.geosuite.Properties.Resources.interlis;
            this.mnuToolsItf.Name = "mnuToolsItf";
            this.mnuToolsItf.Size = new System.Drawing.Size(330, 22);
            this.mnuToolsItf.Text = "INTERLIS";
            // 
            // mnuToolsItfSplit
            // 
            this.mnuToolsItfSplit.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_broken;
            this.mnuToolsItfSplit.Name = "mnuToolsItfSplit";
            this.mnuToolsItfSplit.Size = new System.Drawing.Size(288, 22);
            this.mnuToolsItfSplit.Text = "Split a big INTERLIS file in smaller ones... ";
            this.mnuToolsItfSplit.Click += new System.EventHandler(this.mnuToolsItfSplit_Click);
            // 
            // mnuToolsItfMerge
            // 
            this.mnuToolsItfMerge.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_zip;
            this.mnuToolsItfMerge.Name = "mnuToolsItfMerge";
            this.mnuToolsItfMerge.Size = new System.Drawing.Size(288, 22);
            this.mnuToolsItfMerge.Text = "Merge small (splitted) INTERLIS files...";
            this.mnuToolsItfMerge.Click += new System.EventHandler(this.mnuToolsItfMerge_Click);
            // 
            // mnuToolsRinex
            // 
            this.mnuToolsRinex.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuToolsRinexHeaderEdit});
            this.mnuToolsRinex.Image = global::dortavel.geodesy.geosuite.Properties.Resources.satellite2;
            this.mnuToolsRinex.Name = "mnuToolsRinex";
            this.mnuToolsRinex.Size = new System.Drawing.Size(330, 22);
            this.mnuToolsRinex.Text = "RINEX";
            // 
            // mnuToolsRinexHeaderEdit
            // 
            this.mnuToolsRinexHeaderEdit.Image = global::dortavel.geodesy.geosuite.Properties.Resources.envelope_edit;
            this.mnuToolsRinexHeaderEdit.Name = "mnuToolsRinexHeaderEdit";
            this.mnuToolsRinexHeaderEdit.Size = new System.Drawing.Size(142, 22);
            this.mnuToolsRinexHeaderEdit.Text = "Edit header...";
            this.mnuToolsRinexHeaderEdit.Click += new System.EventHandler(this.mnuToolsRinexHeaderEdit_Click);
            // 
            // mnuToolsShape
            // 
            this.mnuToolsShape.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuToolsShapeToKml});
            this.mnuToolsShape.Image = global::dortavel.geodesy.geosuite.Properties.Resources.esri;
            this.mnuToolsShape.Name = "mnuToolsShape";
            this.mnuToolsShape.Size = new System.Drawing.Size(330, 22);
            this.mnuToolsShape.Text = "ESRI Shape";
            // 
            // mnuToolsShapeToKml
            // 
            this.mnuToolsShapeToKml.Image = global::dortavel.geodesy.geosuite.Properties.Resources.kml;
            this.mnuToolsShapeToKml.Name = "mnuToolsShapeToKml";
            this.mnuToolsShapeToKml.Size = new System.Drawing.Size(157, 22);
            this.mnuToolsShapeToKml.Text = "Convert to KML";
            this.mnuToolsShapeToKml.Click += new System.EventHandler(this.mnuToolsShapeToKml_Click);
            // 
            // mnuToolsSep3
            // 
            this.mnuToolsSep3.Name = "mnuToolsSep3";
            this.mnuToolsSep3.Size = new System.Drawing.Size(327, 6);
            // 
            // mnuToolsOpenUrl
            // 
            this.mnuToolsOpenUrl.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_globe;
            this.mnuToolsOpenUrl.Name = "mnuToolsOpenUrl";
            this.mnuToolsOpenUrl.Size = new System.Drawing.Size(330, 22);
            this.mnuToolsOpenUrl.Text = "Open URL / browse Web page...";
            this.mnuToolsOpenUrl.Click += new System.EventHandler(this.mnuToolsOpenUrl_Click);
            // 
            // mnuToolsGeoportal
            // 
            this.mnuToolsGeoportal.Image = ((System.Drawing.Image)(resources.GetObject("mnuToolsGeoportal.Image")));
            this.mnuToolsGeoportal.Name = "mnuToolsGeoportal";
            this.mnuToolsGeoportal.Size = new System.Drawing.Size(330, 22);
            this.mnuToolsGeoportal.Text = "Browse the geoportal of the Swiss Confederation";
            this.mnuToolsGeoportal.Click += new System.EventHandler(this.mnuToolsGeoportal_Click);
            // 
            // mnuToolsSep1
            // 
            this.mnuToolsSep1.Name = "mnuToolsSep1";
            this.mnuToolsSep1.Size = new System.Drawing.Size(327, 6);
            // 
            // mnuToolsGraphicalOptions
            // 
            this.mnuToolsGraphicalOptions.Image = global::dortavel.geodesy.geosuite.Properties.Resources.ruler_toolbox;
            this.mnuToolsGraphicalOptions.Name = "mnuToolsGraphicalOptions";
            this.mnuToolsGraphicalOptions.Size = new System.Drawing.Size(330, 22);
            this.mnuToolsGraphicalOptions.Text = "Options of graphical view...";
            this.mnuToolsGraphicalOptions.Visible = false;
            this.mnuToolsGraphicalOptions.Click += new System.EventHandler(this.mnuToolsGraphicalOptions_Click);
            // 
            // mnuToolsOptions
            // 
            this.mnuToolsOptions.Image = global::dortavel.geodesy.geosuite.Properties.Resources.toolbox;
            this.mnuToolsOptions.Name = "mnuToolsOptions";
            this.mnuToolsOptions.ShortcutKeys = System.Windows.Forms.Keys.F6;
            this.mnuToolsOptions.Size = new System.Drawing.Size(330, 22);
            this.mnuToolsOptions.Text = "&Options...";
            this.mnuToolsOptions.Click += new System.EventHandler(this.mnuToolsOptions_Click);
            // 
            // mnuToolsSep2
            // 
            this.mnuToolsSep2.Name = "mnuToolsSep2";
            this.mnuToolsSep2.Size = new System.Drawing.Size(327, 6);
            this.mnuToolsSep2.Visible = false;
            // 
            // crashToolStripMenuItem
            // 
            this.crashToolStripMenuItem.Name = "crashToolStripMenuItem";
            this.crashToolStripMenuItem.Size = new System.Drawing.Size(330, 22);
            this.crashToolStripMenuItem.Text = "Crash!!";
            this.crashToolStripMenuItem.Visible = false;
            this.crashToolStripMenuItem.Click += new System.EventHandler(this.crashToolStripMenuItem_Click);
            // 
            // mnuWindow
            // 
            this.mnuWindow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuWindowTabs,
            this.mnuWindowTileVert,
            this.mnuWindowTileHoriz,
            this.mnuWindowCascade,
            this.mnuWindowSep2,
            this.mnuWindowSyncScroll,
            this.mnuWindowSep1,
            this.mnuWindowCloseAll});
            this.mnuWindow.Name = "mnuWindow";
            this.mnuWindow.Size = new System.Drawing.Size(63, 22);
            this.mnuWindow.Text = "&Window";
            this.mnuWindow.DropDownOpening += new System.EventHandler(this.mnuWindow_DropDownOpening);
            // 
            // mnuWindowTabs
            // 
            this.mnuWindowTabs.Enabled = false;
            this.mnuWindowTabs.Image = global::dortavel.geodesy.geosuite.Properties.Resources.tabs;
            this.mnuWindowTabs.Name = "mnuWindowTabs";
            this.mnuWindowTabs.Size = new System.Drawing.Size(186, 22);
            this.mnuWindowTabs.Text = "Tabbed documents";
            this.mnuWindowTabs.Click += new System.EventHandler(this.mnuWindowTabs_Click);
            // 
            // mnuWindowTileVert
            // 
            this.mnuWindowTileVert.Enabled = false;
            this.mnuWindowTileVert.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application_tilev;
            this.mnuWindowTileVert.Name = "mnuWindowTileVert";
            this.mnuWindowTileVert.Size = new System.Drawing.Size(186, 22);
            this.mnuWindowTileVert.Text = "Tile vertically";
            this.mnuWindowTileVert.Click += new System.EventHandler(this.mnuWindowTileVert_Click);
            // 
            // mnuWindowTileHoriz
            // 
            this.mnuWindowTileHoriz.Enabled = false;
            this.mnuWindowTileHoriz.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application_tileh;
            this.mnuWindowTileHoriz.Name = "mnuWindowTileHoriz";
            this.mnuWindowTileHoriz.Size = new System.Drawing.Size(186, 22);
            this.mnuWindowTileHoriz.Text = "Tile horizontally";
            this.mnuWindowTileHoriz.Click += new System.EventHandler(this.mnuWindowTileHoriz_Click);
            // 
            // mnuWindowCascade
            // 
            this.mnuWindowCascade.Enabled = false;
            this.mnuWindowCascade.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application_stack;
            this.mnuWindowCascade.Name = "mnuWindowCascade";
            this.mnuWindowCascade.Size = new System.Drawing.Size(186, 22);
            this.mnuWindowCascade.Text = "Cascade";
            this.mnuWindowCascade.Click += new System.EventHandler(this.mnuWindowCascade_Click);
            // 
            // mnuWindowSep2
            // 
            this.mnuWindowSep2.Name = "mnuWindowSep2";
            this.mnuWindowSep2.Size = new System.Drawing.Size(183, 6);
            // 
            // mnuWindowSyncScroll
            // 
            this.mnuWindowSyncScroll.Enabled = false;
            this.mnuWindowSyncScroll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.chain;
            this.mnuWindowSyncScroll.Name = "mnuWindowSyncScroll";
            this.mnuWindowSyncScroll.Size = new System.Drawing.Size(186, 22);
            this.mnuWindowSyncScroll.Text = "Synchronise scrolling";
            this.mnuWindowSyncScroll.Click += new System.EventHandler(this.mnuWindowSyncScroll_Click);
            // 
            // mnuWindowSep1
            // 
            this.mnuWindowSep1.Name = "mnuWindowSep1";
            this.mnuWindowSep1.Size = new System.Drawing.Size(183, 6);
            // 
            // mnuWindowCloseAll
            // 
            this.mnuWindowCloseAll.Enabled = false;
            this.mnuWindowCloseAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application;
            this.mnuWindowCloseAll.Name = "mnuWindowCloseAll";
            this.mnuWindowCloseAll.Size = new System.Drawing.Size(186, 22);
            this.mnuWindowCloseAll.Text = "C&lose all files";
            this.mnuWindowCloseAll.Click += new System.EventHandler(this.mnuWindowCloseAll_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHelpHelp,
            this.mnuHelpManual,
            this.mnuHelpSep3,
            this.mnuHelpLegalBases,
            this.mnuHelpSep4,
            this.mnuHelpWebsite,
            this.mnuHelpGeosoft,
            this.mnuHelpOnline,
            this.mnuHelpGeosuite,
            this.mnuHelpSep2,
            this.mnuHelpUpdate,
            this.mnuHelpChangelog,
            this.mnuHelpSep5,
            this.mnuHelpSupport,
            this.mnuHelpSep1,
            this.mnuHelpAbout});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(24, 22);
            this.mnuHelp.Text = "?";
            // 
            // mnuHelpHelp
            // 
            this.mnuHelpHelp.Image = global::dortavel.geodesy.geosuite.Properties.Resources.question_balloon;
            this.mnuHelpHelp.Name = "mnuHelpHelp";
            this.mnuHelpHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.mnuHelpHelp.Size = new System.Drawing.Size(275, 22);
            this.mnuHelpHelp.Text = "Help";
            this.mnuHelpHelp.Click += new System.EventHandler(this.mnuHelpHelp_Click);
            // 
            // mnuHelpManual
            // 
            this.mnuHelpManual.Image = global::dortavel.geodesy.geosuite.Properties.Resources.help_book;
            this.mnuHelpManual.Name = "mnuHelpManual";
            this.mnuHelpManual.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F1)));
            this.mnuHelpManual.Size = new System.Drawing.Size(275, 22);
            this.mnuHelpManual.Text = "User manual";
            this.mnuHelpManual.Click += new System.EventHandler(this.mnuHelpManual_Click);
            // 
            // mnuHelpSep3
            // 
            this.mnuHelpSep3.Name = "mnuHelpSep3";
            this.mnuHelpSep3.Size = new System.Drawing.Size(272, 6);
            // 
            // mnuHelpLegalBases
            // 
            this.mnuHelpLegalBases.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHelpLegalGeoig,
            this.mnuHelpLegalGeoiv,
            this.mnuHelpLegalGeoivDortavel,
            this.mnuHelpLegalSep1,
            this.mnuHelpLegalVav,
            this.mnuHelpLegalTvav,
            this.mnuHelpLegalSep2,
            this.mnuHelpLegalOther});
            this.mnuHelpLegalBases.Image = global::dortavel.geodesy.geosuite.Properties.Resources.balance;
            this.mnuHelpLegalBases.Name = "mnuHelpLegalBases";
            this.mnuHelpLegalBases.Size = new System.Drawing.Size(275, 22);
            this.mnuHelpLegalBases.Text = "Legal bases";
            // 
            // mnuHelpLegalGeoig
            // 
            this.mnuHelpLegalGeoig.Name = "mnuHelpLegalGeoig";
            this.mnuHelpLegalGeoig.Size = new System.Drawing.Size(162, 22);
            this.mnuHelpLegalGeoig.Text = "GeoIG";
            this.mnuHelpLegalGeoig.Click += new System.EventHandler(this.mnuHelpLegalGeoig_Click);
            // 
            // mnuHelpLegalGeoiv
            // 
            this.mnuHelpLegalGeoiv.Name = "mnuHelpLegalGeoiv";
            this.mnuHelpLegalGeoiv.Size = new System.Drawing.Size(162, 22);
            this.mnuHelpLegalGeoiv.Text = "GeoIV";
            this.mnuHelpLegalGeoiv.Click += new System.EventHandler(this.mnuHelpLegalGeoiv_Click);
            // 
            // mnuHelpLegalGeoivDortavel
            // 
            this.mnuHelpLegalGeoivDortavel.Name = "mnuHelpLegalGeoivDortavel";
            this.mnuHelpLegalGeoivDortavel.Size = new System.Drawing.Size(162, 22);
            this.mnuHelpLegalGeoivDortavel.Text = "GeoIV-dortavel";
            this.mnuHelpLegalGeoivDortavel.Click += new System.EventHandler(this.mnuHelpLegalGeoivDortavel_Click);
            // 
            // mnuHelpLegalSep1
            // 
            this.mnuHelpLegalSep1.Name = "mnuHelpLegalSep1";
            this.mnuHelpLegalSep1.Size = new System.Drawing.Size(159, 6);
            // 
            // mnuHelpLegalVav
            // 
            this.mnuHelpLegalVav.Name = "mnuHelpLegalVav";
            this.mnuHelpLegalVav.Size = new System.Drawing.Size(162, 22);
            this.mnuHelpLegalVav.Text = "VAV";
            this.mnuHelpLegalVav.Click += new System.EventHandler(this.mnuHelpLegalVav_Click);
            // 
            // mnuHelpLegalTvav
            // 
            this.mnuHelpLegalTvav.Name = "mnuHelpLegalTvav";
            this.mnuHelpLegalTvav.Size = new System.Drawing.Size(162, 22);
            this.mnuHelpLegalTvav.Text = "TVAV";
            this.mnuHelpLegalTvav.Click += new System.EventHandler(this.mnuHelpLegalTvav_Click);
            // 
            // mnuHelpLegalSep2
            // 
            this.mnuHelpLegalSep2.Name = "mnuHelpLegalSep2";
            this.mnuHelpLegalSep2.Size = new System.Drawing.Size(159, 6);
            // 
            // mnuHelpLegalOther
            // 
            this.mnuHelpLegalOther.Name = "mnuHelpLegalOther";
            this.mnuHelpLegalOther.Size = new System.Drawing.Size(162, 22);
            this.mnuHelpLegalOther.Text = "Other...";
            this.mnuHelpLegalOther.Click += new System.EventHandler(this.mnuHelpLegalOther_Click);
            // 
            // mnuHelpSep4
            // 
            this.mnuHelpSep4.Name = "mnuHelpSep4";
            this.mnuHelpSep4.Size = new System.Drawing.Size(272, 6);
            // 
            // mnuHelpWebsite
            // 
            this.mnuHelpWebsite.Image = global::dortavel.geodesy.geosuite.Properties.Resources.home;
            this.mnuHelpWebsite.Name = "mnuHelpWebsite";
            this.mnuHelpWebsite.Size = new System.Drawing.Size(275, 22);
            this.mnuHelpWebsite.Text = "dortavel website...";
            this.mnuHelpWebsite.Click += new System.EventHandler(this.mnuHelpWebsite_Click);
            // 
            // mnuHelpGeosoft
            // 
            this.mnuHelpGeosoft.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application_home;
            this.mnuHelpGeosoft.Name = "mnuHelpGeosoft";
            this.mnuHelpGeosoft.Size = new System.Drawing.Size(275, 22);
            this.mnuHelpGeosoft.Text = "Geodetic software...";
            this.mnuHelpGeosoft.Click += new System.EventHandler(this.mnuHelpGeosoft_Click);
            // 
            // mnuHelpOnline
            // 
            this.mnuHelpOnline.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calculator_globe;
            this.mnuHelpOnline.Name = "mnuHelpOnline";
            this.mnuHelpOnline.Size = new System.Drawing.Size(275, 22);
            this.mnuHelpOnline.Text = "Online calculation services...";
            this.mnuHelpOnline.Click += new System.EventHandler(this.mnuHelpOnline_Click);
            // 
            // mnuHelpGeosuite
            // 
            this.mnuHelpGeosuite.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application_globe;
            this.mnuHelpGeosuite.Name = "mnuHelpGeosuite";
            this.mnuHelpGeosuite.Size = new System.Drawing.Size(275, 22);
            this.mnuHelpGeosuite.Text = "GeoSuite web page / manual update...";
            this.mnuHelpGeosuite.Click += new System.EventHandler(this.mnuHelpGeosuite_Click);
            // 
            // mnuHelpSep2
            // 
            this.mnuHelpSep2.Name = "mnuHelpSep2";
            this.mnuHelpSep2.Size = new System.Drawing.Size(272, 6);
            // 
            // mnuHelpUpdate
            // 
            this.mnuHelpUpdate.Image = global::dortavel.geodesy.geosuite.Properties.Resources.download;
            this.mnuHelpUpdate.Name = "mnuHelpUpdate";
            this.mnuHelpUpdate.Size = new System.Drawing.Size(275, 22);
            this.mnuHelpUpdate.Text = "Check for updates";
            this.mnuHelpUpdate.Click += new System.EventHandler(this.mnuHelpUpdate_Click);
            // 
            // mnuHelpChangelog
            // 
            this.mnuHelpChangelog.Image = global::dortavel.geodesy.geosuite.Properties.Resources.change_delete;
            this.mnuHelpChangelog.Name = "mnuHelpChangelog";
            this.mnuHelpChangelog.Size = new System.Drawing.Size(275, 22);
            this.mnuHelpChangelog.Text = "Changelog...";
            this.mnuHelpChangelog.Click += new System.EventHandler(this.mnuHelpChangelog_Click);
            // 
            // mnuHelpSep5
            // 
            this.mnuHelpSep5.Name = "mnuHelpSep5";
            this.mnuHelpSep5.Size = new System.Drawing.Size(272, 6);
            // 
            // mnuHelpSupport
            // 
            this.mnuHelpSupport.Image = global::dortavel.geodesy.geosuite.Properties.Resources.help;
            this.mnuHelpSupport.Name = "mnuHelpSupport";
            this.mnuHelpSupport.Size = new System.Drawing.Size(275, 22);
            this.mnuHelpSupport.Text = "Technical support (online)...";
            this.mnuHelpSupport.Click += new System.EventHandler(this.mnuHelpSupport_Click);
            // 
            // mnuHelpSep1
            // 
            this.mnuHelpSep1.Name = "mnuHelpSep1";
            this.mnuHelpSep1.Size = new System.Drawing.Size(272, 6);
            // 
            // mnuHelpAbout
            // 
            this.mnuHelpAbout.Image = global::dortavel.geodesy.geosuite.Properties.Resources.information;
            this.mnuHelpAbout.Name = "mnuHelpAbout";
            this.mnuHelpAbout.Size = new System.Drawing.Size(275, 22);
            this.mnuHelpAbout.Text = "About...";
            this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
            // 
            // dockPanel
            // 
            this.dockPanel.AllowDrop = true;
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DockBackColor = System.Drawing.SystemColors.AppWorkspace;
            this.dockPanel.DockBottomPortion = 180D;
            this.dockPanel.DockLeftPortion = 220D;
            this.dockPanel.DockRightPortion = 500D;
            this.dockPanel.DockTopPortion = 300D;
            this.help.SetHelpKeyword(this.dockPanel, "geosuite_interface.htm");
            this.help.SetHelpNavigator(this.dockPanel, System.Windows.Forms.HelpNavigator.Topic);
            this.dockPanel.Location = new System.Drawing.Point(0, 51);
            this.dockPanel.Name = "dockPanel";
            this.help.SetShowHelp(this.dockPanel, true);
            this.dockPanel.Size = new System.Drawing.Size(1139, 465);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanel.Theme = new WeifenLuo.WinFormsUI.Docking.VS2005Theme();
            this.dockPanel.TabIndex = 22;
            this.dockPanel.ActiveDocumentChanged += new System.EventHandler(dockPanel_ActiveDocumentChanged);
            this.dockPanel.ActiveContentChanged += new System.EventHandler(dockPanel_ActiveContentChanged);
            this.dockPanel.DragDrop += new System.Windows.Forms.DragEventHandler(dockPanel_DragDrop);
            this.dockPanel.DragEnter += new System.Windows.Forms.DragEventHandler(dockPanel_DragEnter);
            this.dockPanel.DoubleClick += new System.EventHandler(dockPanel_DoubleClick);
            // 
            // tsStandard
            // 
            this.tsStandard.Dock = System.Windows.Forms.DockStyle.None;
            this.help.SetHelpKeyword(this.tsStandard, "geosuite_files.htm");
            this.help.SetHelpNavigator(this.tsStandard, System.Windows.Forms.HelpNavigator.Topic);
            this.help.SetHelpString(this.tsStandard, "");
            this.tsStandard.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStdNew,
            this.tsStdOpen,
            this.tsStdImport,
            this.tsStdSep1,
            this.tsStdClose,
            this.tsStdSep2,
            this.tsStdSave,
            this.tsStdSaveAs,
            this.tsStdSaveAll,
            this.tsStdExport,
            this.tsStdSep5,
            this.tsStdCompare,
            this.tsStdSep3,
            this.tsStdPageSetup,
            this.tsStdPreview,
            this.tsStdPrint});
            this.tsStandard.Location = new System.Drawing.Point(420, 0);
            this.tsStandard.Name = "tsStandard";
            this.help.SetShowHelp(this.tsStandard, true);
            this.tsStandard.Size = new System.Drawing.Size(321, 25);
            this.tsStandard.TabIndex = 4;
            this.tsStandard.Text = "Standard";
            // 
            // tsStdNew
            // 
            this.tsStdNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsStdNew.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_new;
            this.tsStdNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsStdNew.Name = "tsStdNew";
            this.tsStdNew.Size = new System.Drawing.Size(23, 22);
            this.tsStdNew.Text = "New";
            this.tsStdNew.Click += new System.EventHandler(tsStdNew_Click);
            // 
            // tsStdOpen
            // 
            this.tsStdOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsStdOpen.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_open;
            this.tsStdOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsStdOpen.Name = "tsStdOpen";
            this.tsStdOpen.Size = new System.Drawing.Size(32, 22);
            this.tsStdOpen.Text = "Open";
            this.tsStdOpen.ButtonClick += new System.EventHandler(tsStdOpen_ButtonClick);
            // 
            // tsStdImport
            // 
            this.tsStdImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsStdImport.Enabled = false;
            this.tsStdImport.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_import;
            this.tsStdImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsStdImport.Name = "tsStdImport";
            this.tsStdImport.Size = new System.Drawing.Size(23, 22);
            this.tsStdImport.Text = "toolStripButton1";
            this.tsStdImport.Click += new System.EventHandler(tsStdImport_Click);
            // 
            // tsStdSep1
            // 
            this.tsStdSep1.Name = "tsStdSep1";
            this.tsStdSep1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsStdClose
            // 
            this.tsStdClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsStdClose.Enabled = false;
            this.tsStdClose.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_close;
            this.tsStdClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsStdClose.Name = "tsStdClose";
            this.tsStdClose.Size = new System.Drawing.Size(23, 22);
            this.tsStdClose.Text = "Close";
            this.tsStdClose.Click += new System.EventHandler(tsStdClose_Click);
            // 
            // tsStdSep2
            // 
            this.tsStdSep2.Name = "tsStdSep2";
            this.tsStdSep2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsStdSave
            // 
            this.tsStdSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsStdSave.Enabled = false;
            this.tsStdSave.Image = dortavel.geodesy.geosuite.Properties.Resources.save;
            this.tsStdSave.ImageTransparentColor = System.Drawing.Color.Black;
            this.tsStdSave.Name = "tsStdSave";
            this.tsStdSave.Size = new System.Drawing.Size(23, 22);
            this.tsStdSave.Text = "Save";
            this.tsStdSave.Click += new System.EventHandler(tsStdSave_Click);
            // 
            // tsStdSaveAs
            // 
            this.tsStdSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsStdSaveAs.Enabled = false;
            this.tsStdSaveAs.Image = global::dortavel.geodesy.geosuite.Properties.Resources.save_as;
            this.tsStdSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsStdSaveAs.Name = "tsStdSaveAs";
            this.tsStdSaveAs.Size = new System.Drawing.Size(23, 22);
            this.tsStdSaveAs.Text = "toolStripButton1";
            this.tsStdSaveAs.Click += new System.EventHandler(tsStdSaveAs_Click);
            // 
            // tsStdSaveAll
            // 
            this.tsStdSaveAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsStdSaveAll.Enabled = false;
            this.tsStdSaveAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.save_all;
            this.tsStdSaveAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsStdSaveAll.Name = "tsStdSaveAll";
            this.tsStdSaveAll.Size = new System.Drawing.Size(23, 22);
            this.tsStdSaveAll.Text = "Save all";
            this.tsStdSaveAll.Click += new System.EventHandler(tsStdSaveAll_Click);
            // 
            // tsStdExport
            // 
            this.tsStdExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsStdExport.Enabled = false;
            this.tsStdExport.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_export;
            this.tsStdExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsStdExport.Name = "tsStdExport";
            this.tsStdExport.Size = new System.Drawing.Size(23, 22);
            this.tsStdExport.Text = "Export";
            this.tsStdExport.Click += new System.EventHandler(tsStdExport_Click);
            // 
            // tsStdSep5
            // 
            this.tsStdSep5.Name = "tsStdSep5";
            this.tsStdSep5.Size = new System.Drawing.Size(6, 25);
            // 
            // tsStdCompare
            // 
            this.tsStdCompare.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsStdCompare.Enabled = false;
            this.tsStdCompare.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_compare;
            this.tsStdCompare.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsStdCompare.Name = "tsStdCompare";
            this.tsStdCompare.Size = new System.Drawing.Size(23, 22);
            this.tsStdCompare.Text = "Compare";
            this.tsStdCompare.Click += new System.EventHandler(tsStdCompare_Click);
            // 
            // tsStdSep3
            // 
            this.tsStdSep3.Name = "tsStdSep3";
            this.tsStdSep3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsStdPageSetup
            // 
            this.tsStdPageSetup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsStdPageSetup.Enabled = false;
            this.tsStdPageSetup.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_layout;
            this.tsStdPageSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsStdPageSetup.Name = "tsStdPageSetup";
            this.tsStdPageSetup.Size = new System.Drawing.Size(23, 22);
            this.tsStdPageSetup.Text = "Page setup";
            this.tsStdPageSetup.Click += new System.EventHandler(tsStdPageSetup_Click);
            // 
            // tsStdPreview
            // 
            this.tsStdPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsStdPreview.Enabled = false;
            this.tsStdPreview.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_search;
            this.tsStdPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsStdPreview.Name = "tsStdPreview";
            this.tsStdPreview.Size = new System.Drawing.Size(23, 22);
            this.tsStdPreview.Text = "Print preview";
            this.tsStdPreview.Click += new System.EventHandler(tsStdPreview_Click);
            // 
            // tsStdPrint
            // 
            this.tsStdPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsStdPrint.Enabled = false;
            this.tsStdPrint.Image = global::dortavel.geodesy.geosuite.Properties.Resources.printer;
            this.tsStdPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsStdPrint.Name = "tsStdPrint";
            this.tsStdPrint.Size = new System.Drawing.Size(23, 22);
            this.tsStdPrint.Text = "Print";
            this.tsStdPrint.Click += new System.EventHandler(tsStdPrint_Click);
            // 
            // tsProject
            // 
            this.tsProject.Dock = System.Windows.Forms.DockStyle.None;
            this.help.SetHelpKeyword(this.tsProject, "geosuite_projects.htm");
            this.help.SetHelpNavigator(this.tsProject, System.Windows.Forms.HelpNavigator.Topic);
            this.tsProject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsProjNew,
            this.tsProjOpen,
            this.tsProjSep0,
            this.tsProjLocation,
            this.tsProjSep1,
            this.tsProjAdd,
            this.tsProjSep2,
            this.tsProjClose,
            this.tsProjSep3,
            this.tsProjSave,
            this.tsProjSaveAs});
            this.tsProject.Location = new System.Drawing.Point(3, 0);
            this.tsProject.Name = "tsProject";
            this.help.SetShowHelp(this.tsProject, true);
            this.tsProject.Size = new System.Drawing.Size(203, 25);
            this.tsProject.TabIndex = 3;
            this.tsProject.Text = "Project";
            // 
            // tsProjNew
            // 
            this.tsProjNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsProjNew.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase_add;
            this.tsProjNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsProjNew.Name = "tsProjNew";
            this.tsProjNew.Size = new System.Drawing.Size(23, 22);
            this.tsProjNew.Text = "New project...";
            this.tsProjNew.Click += new System.EventHandler(tsProjNew_Click);
            // 
            // tsProjOpen
            // 
            this.tsProjOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsProjOpen.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase_move;
            this.tsProjOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsProjOpen.Name = "tsProjOpen";
            this.tsProjOpen.Size = new System.Drawing.Size(23, 22);
            this.tsProjOpen.Text = "Open project...";
            this.tsProjOpen.Click += new System.EventHandler(tsProjOpen_Click);
            // 
            // tsProjSep0
            // 
            this.tsProjSep0.Name = "tsProjSep0";
            this.tsProjSep0.Size = new System.Drawing.Size(6, 25);
            // 
            // tsProjLocation
            // 
            this.tsProjLocation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsProjLocation.Enabled = false;
            this.tsProjLocation.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_stand;
            this.tsProjLocation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsProjLocation.Name = "tsProjLocation";
            this.tsProjLocation.Size = new System.Drawing.Size(23, 22);
            this.tsProjLocation.Text = "toolStripButton1";
            this.tsProjLocation.Click += new System.EventHandler(tsProjLocation_Click);
            // 
            // tsProjSep1
            // 
            this.tsProjSep1.Name = "tsProjSep1";
            this.tsProjSep1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsProjAdd
            // 
            this.tsProjAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsProjAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsProjAddFile,
            this.tsProjAddActive,
            this.tsProjAddOpened});
            this.tsProjAdd.Enabled = false;
            this.tsProjAdd.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase_edit;
            this.tsProjAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsProjAdd.Name = "tsProjAdd";
            this.tsProjAdd.Size = new System.Drawing.Size(29, 22);
            this.tsProjAdd.Text = "Add";
            // 
            // tsProjAddFile
            // 
            this.tsProjAddFile.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_open;
            this.tsProjAddFile.Name = "tsProjAddFile";
            this.tsProjAddFile.Size = new System.Drawing.Size(155, 22);
            this.tsProjAddFile.Text = "File(s)...";
            this.tsProjAddFile.Click += new System.EventHandler(tsProjAddFile_Click);
            // 
            // tsProjAddActive
            // 
            this.tsProjAddActive.Enabled = false;
            this.tsProjAddActive.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application_doc;
            this.tsProjAddActive.Name = "tsProjAddActive";
            this.tsProjAddActive.Size = new System.Drawing.Size(155, 22);
            this.tsProjAddActive.Text = "Active file";
            // 
            // tsProjAddOpened
            // 
            this.tsProjAddOpened.Enabled = false;
            this.tsProjAddOpened.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_files;
            this.tsProjAddOpened.Name = "tsProjAddOpened";
            this.tsProjAddOpened.Size = new System.Drawing.Size(155, 22);
            this.tsProjAddOpened.Text = "All opened files";
            // 
            // tsProjSep2
            // 
            this.tsProjSep2.Name = "tsProjSep2";
            this.tsProjSep2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsProjClose
            // 
            this.tsProjClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsProjClose.Enabled = false;
            this.tsProjClose.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase;
            this.tsProjClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsProjClose.Name = "tsProjClose";
            this.tsProjClose.Size = new System.Drawing.Size(23, 22);
            this.tsProjClose.Text = "Close project";
            this.tsProjClose.Click += new System.EventHandler(tsProjClose_Click);
            // 
            // tsProjSep3
            // 
            this.tsProjSep3.Name = "tsProjSep3";
            this.tsProjSep3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsProjSave
            // 
            this.tsProjSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsProjSave.Enabled = false;
            this.tsProjSave.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase_disk;
            this.tsProjSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsProjSave.Name = "tsProjSave";
            this.tsProjSave.Size = new System.Drawing.Size(23, 22);
            this.tsProjSave.Text = "Save project";
            this.tsProjSave.Click += new System.EventHandler(tsProjSave_Click);
            // 
            // tsProjSaveAs
            // 
            this.tsProjSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsProjSaveAs.Enabled = false;
            this.tsProjSaveAs.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase_disk2;
            this.tsProjSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsProjSaveAs.Name = "tsProjSaveAs";
            this.tsProjSaveAs.Size = new System.Drawing.Size(23, 22);
            this.tsProjSaveAs.Text = "toolStripButton1";
            this.tsProjSaveAs.Click += new System.EventHandler(tsProjSaveAs_Click);
            // 
            // tsPanel
            // 
            this.tsPanel.ContextMenuStrip = this.ctxtMnuToolbars;
            this.tsPanel.Controls.Add(this.tsProject);
            this.tsPanel.Controls.Add(this.tsView);
            this.tsPanel.Controls.Add(this.tsStandard);
            this.tsPanel.Controls.Add(this.tsTools);
            this.tsPanel.Controls.Add(this.tsGridEdit);
            this.tsPanel.Controls.Add(this.tsCalc);
            this.tsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.help.SetHelpKeyword(this.tsPanel, "geosuite_interface.htm");
            this.help.SetHelpNavigator(this.tsPanel, System.Windows.Forms.HelpNavigator.Topic);
            this.tsPanel.Location = new System.Drawing.Point(0, 24);
            this.tsPanel.Name = "tsPanel";
            this.tsPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.tsPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.help.SetShowHelp(this.tsPanel, true);
            this.tsPanel.Size = new System.Drawing.Size(1139, 27);
            this.tsPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(tsPanel_MouseDown);
            this.tsPanel.MouseEnter += new System.EventHandler(tsPanel_MouseEnter);
            this.tsPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(tsPanel_MouseMove);
            // 
            // ctxtMnuToolbars
            // 
            this.ctxtMnuToolbars.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtTbStandard,
            this.mnuCtxtTbView,
            this.mnuCtxtTbProject,
            this.mnuCtxtTbGridEdit,
            this.mnuCtxtTbCalc,
            this.mnuCtxtTbSep0,
            this.mnuCtxtTbReset});
            this.ctxtMnuToolbars.Name = "ctxtMnuToolbars";
            this.ctxtMnuToolbars.Size = new System.Drawing.Size(147, 142);
            this.ctxtMnuToolbars.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuToolbars_Opening);
            // 
            // mnuCtxtTbStandard
            // 
            this.mnuCtxtTbStandard.Name = "mnuCtxtTbStandard";
            this.mnuCtxtTbStandard.Size = new System.Drawing.Size(146, 22);
            this.mnuCtxtTbStandard.Text = "Standard";
            this.mnuCtxtTbStandard.Click += new System.EventHandler(mnuCtxtTbStandard_Click);
            // 
            // mnuCtxtTbView
            // 
            this.mnuCtxtTbView.Name = "mnuCtxtTbView";
            this.mnuCtxtTbView.Size = new System.Drawing.Size(146, 22);
            this.mnuCtxtTbView.Text = "View/window";
            this.mnuCtxtTbView.Click += new System.EventHandler(mnuCtxtTbView_Click);
            // 
            // mnuCtxtTbProject
            // 
            this.mnuCtxtTbProject.Name = "mnuCtxtTbProject";
            this.mnuCtxtTbProject.Size = new System.Drawing.Size(146, 22);
            this.mnuCtxtTbProject.Text = "Project";
            this.mnuCtxtTbProject.Click += new System.EventHandler(mnuCtxtTbProject_Click);
            // 
            // mnuCtxtTbGridEdit
            // 
            this.mnuCtxtTbGridEdit.Name = "mnuCtxtTbGridEdit";
            this.mnuCtxtTbGridEdit.Size = new System.Drawing.Size(146, 22);
            this.mnuCtxtTbGridEdit.Text = "Edition";
            this.mnuCtxtTbGridEdit.Click += new System.EventHandler(mnuCtxtTbGridEdit_Click);
            // 
            // mnuCtxtTbCalc
            // 
            this.mnuCtxtTbCalc.Name = "mnuCtxtTbCalc";
            this.mnuCtxtTbCalc.Size = new System.Drawing.Size(146, 22);
            this.mnuCtxtTbCalc.Text = "Calculation";
            this.mnuCtxtTbCalc.Click += new System.EventHandler(mnuCtxtTbCalc_Click);
            // 
            // mnuCtxtTbSep0
            // 
            this.mnuCtxtTbSep0.Name = "mnuCtxtTbSep0";
            this.mnuCtxtTbSep0.Size = new System.Drawing.Size(143, 6);
            // 
            // mnuCtxtTbReset
            // 
            this.mnuCtxtTbReset.Image = global::dortavel.geodesy.geosuite.Properties.Resources.toolbar_move;
            this.mnuCtxtTbReset.Name = "mnuCtxtTbReset";
            this.mnuCtxtTbReset.Size = new System.Drawing.Size(146, 22);
            this.mnuCtxtTbReset.Text = "Reset";
            this.mnuCtxtTbReset.Click += new System.EventHandler(mnuCtxtTbReset_Click);
            // 
            // tsView
            // 
            this.tsView.Dock = System.Windows.Forms.DockStyle.None;
            this.help.SetHelpKeyword(this.tsView, "geosuite_windows.htm");
            this.help.SetHelpNavigator(this.tsView, System.Windows.Forms.HelpNavigator.Topic);
            this.tsView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsViewWebmap,
            this.tsViewCad,
            this.tsViewSep1,
            this.tsViewFont,
            this.tsViewSep2,
            this.tsViewWinTab,
            this.tsViewWinTileH,
            this.tsViewWinTileV,
            this.tsViewWinCascade,
            this.tsViewWinSep1,
            this.tsViewWinSyncScroll});
            this.tsView.Location = new System.Drawing.Point(206, 0);
            this.tsView.Name = "tsView";
            this.help.SetShowHelp(this.tsView, true);
            this.tsView.Size = new System.Drawing.Size(214, 25);
            this.tsView.TabIndex = 6;
            // 
            // tsViewWebmap
            // 
            this.tsViewWebmap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsViewWebmap.Image = global::dortavel.geodesy.geosuite.Properties.Resources.marker;
            this.tsViewWebmap.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsViewWebmap.Name = "tsViewWebmap";
            this.tsViewWebmap.Size = new System.Drawing.Size(23, 22);
            this.tsViewWebmap.Click += new System.EventHandler(tsViewWebmap_Click);
            // 
            // tsViewCad
            // 
            this.tsViewCad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsViewCad.Image = global::dortavel.geodesy.geosuite.Properties.Resources.map_edit;
            this.tsViewCad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsViewCad.Name = "tsViewCad";
            this.tsViewCad.Size = new System.Drawing.Size(23, 22);
            this.tsViewCad.Text = "CAD view";
            this.tsViewCad.Click += new System.EventHandler(tsViewCad_Click);
            // 
            // tsViewSep1
            // 
            this.tsViewSep1.Name = "tsViewSep1";
            this.tsViewSep1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsViewFont
            // 
            this.tsViewFont.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsViewFont.Image = global::dortavel.geodesy.geosuite.Properties.Resources.font;
            this.tsViewFont.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsViewFont.Name = "tsViewFont";
            this.tsViewFont.Size = new System.Drawing.Size(23, 22);
            this.tsViewFont.Text = "toolStripButton1";
            this.tsViewFont.Click += new System.EventHandler(tsViewFont_Click);
            // 
            // tsViewSep2
            // 
            this.tsViewSep2.Name = "tsViewSep2";
            this.tsViewSep2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsViewWinTab
            // 
            this.tsViewWinTab.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsViewWinTab.Enabled = false;
            this.tsViewWinTab.Image = global::dortavel.geodesy.geosuite.Properties.Resources.tabs;
            this.tsViewWinTab.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsViewWinTab.Name = "tsViewWinTab";
            this.tsViewWinTab.Size = new System.Drawing.Size(23, 22);
            this.tsViewWinTab.Text = "toolStripButton1";
            this.tsViewWinTab.Click += new System.EventHandler(tsViewWinTab_Click);
            // 
            // tsViewWinTileH
            // 
            this.tsViewWinTileH.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsViewWinTileH.Enabled = false;
            this.tsViewWinTileH.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application_tileh;
            this.tsViewWinTileH.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsViewWinTileH.Name = "tsViewWinTileH";
            this.tsViewWinTileH.Size = new System.Drawing.Size(23, 22);
            this.tsViewWinTileH.Click += new System.EventHandler(tsViewWinTileH_Click);
            // 
            // tsViewWinTileV
            // 
            this.tsViewWinTileV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsViewWinTileV.Enabled = false;
            this.tsViewWinTileV.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application_tilev;
            this.tsViewWinTileV.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsViewWinTileV.Name = "tsViewWinTileV";
            this.tsViewWinTileV.Size = new System.Drawing.Size(23, 22);
            this.tsViewWinTileV.Click += new System.EventHandler(tsViewWinTileV_Click);
            // 
            // tsViewWinCascade
            // 
            this.tsViewWinCascade.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsViewWinCascade.Enabled = false;
            this.tsViewWinCascade.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application_stack;
            this.tsViewWinCascade.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsViewWinCascade.Name = "tsViewWinCascade";
            this.tsViewWinCascade.Size = new System.Drawing.Size(23, 22);
            this.tsViewWinCascade.Text = "toolStripButton1";
            this.tsViewWinCascade.Click += new System.EventHandler(tsViewWinCascade_Click);
            // 
            // tsViewWinSep1
            // 
            this.tsViewWinSep1.Name = "tsViewWinSep1";
            this.tsViewWinSep1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsViewWinSyncScroll
            // 
            this.tsViewWinSyncScroll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsViewWinSyncScroll.Enabled = false;
            this.tsViewWinSyncScroll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.chain;
            this.tsViewWinSyncScroll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsViewWinSyncScroll.Name = "tsViewWinSyncScroll";
            this.tsViewWinSyncScroll.Size = new System.Drawing.Size(23, 22);
            this.tsViewWinSyncScroll.Text = "toolStripButton1";
            this.tsViewWinSyncScroll.Click += new System.EventHandler(tsViewWinSyncScroll_Click);
            // 
            // tsCalc
            // 
            this.tsCalc.Dock = System.Windows.Forms.DockStyle.None;
            this.help.SetHelpKeyword(this.tsCalc, "general_calc.htm");
            this.help.SetHelpNavigator(this.tsCalc, System.Windows.Forms.HelpNavigator.Topic);
            this.tsCalc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsCalcReframe,
            this.tsCalcReframeIntFree,
            this.tsCalcTransint,
            this.tsCalcLtop,
            this.tsCalcLnaus});
            this.tsCalc.Location = new System.Drawing.Point(1089, 0);
            this.tsCalc.Name = "tsCalc";
            this.help.SetShowHelp(this.tsCalc, true);
            this.tsCalc.Size = new System.Drawing.Size(50, 25);
            this.tsCalc.TabIndex = 7;
            // 
            // tsCalcReframe
            // 
            this.tsCalcReframe.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsCalcReframeFile,
            this.tsCalcReframeInt});
            this.tsCalcReframe.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calc_reframe;
            this.tsCalcReframe.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCalcReframe.Name = "tsCalcReframe";
            this.tsCalcReframe.Size = new System.Drawing.Size(90, 22);
            this.tsCalcReframe.Text = "REFRAME";
            this.tsCalcReframe.ButtonClick += new System.EventHandler(tsCalcReframe_ButtonClick);
            // 
            // tsCalcReframeFile
            // 
            this.tsCalcReframeFile.Enabled = false;
            this.tsCalcReframeFile.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calc_reframe;
            this.tsCalcReframeFile.Name = "tsCalcReframeFile";
            this.tsCalcReframeFile.Size = new System.Drawing.Size(190, 22);
            this.tsCalcReframeFile.Text = "File processing";
            this.tsCalcReframeFile.Click += new System.EventHandler(tsCalcReframeFile_Click);
            // 
            // tsCalcReframeInt
            // 
            this.tsCalcReframeInt.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calculator_scientific_medium;
            this.tsCalcReframeInt.Name = "tsCalcReframeInt";
            this.tsCalcReframeInt.Size = new System.Drawing.Size(190, 22);
            this.tsCalcReframeInt.Text = "Interactive calculation";
            this.tsCalcReframeInt.Click += new System.EventHandler(tsCalcReframeInt_Click);
            // 
            // tsCalcReframeIntFree
            // 
            this.tsCalcReframeIntFree.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calc_reframe;
            this.tsCalcReframeIntFree.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCalcReframeIntFree.Name = "tsCalcReframeIntFree";
            this.tsCalcReframeIntFree.Size = new System.Drawing.Size(78, 22);
            this.tsCalcReframeIntFree.Text = "REFRAME";
            this.tsCalcReframeIntFree.Visible = false;
            this.tsCalcReframeIntFree.Click += new System.EventHandler(tsCalcReframeIntFree_Click);
            // 
            // tsCalcTransint
            // 
            this.tsCalcTransint.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calc_transint;
            this.tsCalcTransint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCalcTransint.Name = "tsCalcTransint";
            this.tsCalcTransint.Size = new System.Drawing.Size(81, 22);
            this.tsCalcTransint.Text = "TRANSINT";
            this.tsCalcTransint.Click += new System.EventHandler(tsCalcTransint_Click);
            // 
            // tsCalcLtop
            // 
            this.tsCalcLtop.Enabled = false;
            this.tsCalcLtop.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calc_ltop;
            this.tsCalcLtop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCalcLtop.Name = "tsCalcLtop";
            this.tsCalcLtop.Size = new System.Drawing.Size(53, 22);
            this.tsCalcLtop.Text = "LTOP";
            this.tsCalcLtop.Click += new System.EventHandler(tsCalcLtop_Click);
            // 
            // tsCalcLnaus
            // 
            this.tsCalcLnaus.Image = global::dortavel.geodesy.geosuite.Properties.Resources.dini03;
            this.tsCalcLnaus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCalcLnaus.Name = "tsCalcLnaus";
            this.tsCalcLnaus.Size = new System.Drawing.Size(64, 22);
            this.tsCalcLnaus.Tag = "LNAUS";
            this.tsCalcLnaus.Text = "LNAUS";
            this.tsCalcLnaus.Click += new System.EventHandler(tsCalcLnaus_Click);
            // 
            // tsTools
            // 
            this.tsTools.Dock = System.Windows.Forms.DockStyle.None;
            this.help.SetHelpKeyword(this.tsTools, "geosuite_tools.htm");
            this.help.SetHelpNavigator(this.tsTools, System.Windows.Forms.HelpNavigator.Topic);
            this.tsTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsToolsBatch,
            this.tsToolsSep1,
            this.tsToolsCheckFile,
            this.tsToolsSep3,
            this.tsToolsRinexHeader,
            this.tsToolsSep2,
            this.tsToolsOptions});
            this.tsTools.Location = new System.Drawing.Point(741, 0);
            this.tsTools.Name = "tsTools";
            this.help.SetShowHelp(this.tsTools, true);
            this.tsTools.Size = new System.Drawing.Size(131, 25);
            this.tsTools.TabIndex = 8;
            // 
            // tsToolsBatch
            // 
            this.tsToolsBatch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsToolsBatch.Image = global::dortavel.geodesy.geosuite.Properties.Resources.gear2;
            this.tsToolsBatch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsToolsBatch.Name = "tsToolsBatch";
            this.tsToolsBatch.Size = new System.Drawing.Size(23, 22);
            this.tsToolsBatch.Text = "toolStripButton1";
            this.tsToolsBatch.Click += new System.EventHandler(tsToolsBatch_Click);
            // 
            // tsToolsSep1
            // 
            this.tsToolsSep1.Name = "tsToolsSep1";
            this.tsToolsSep1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsToolsCheckFile
            // 
            this.tsToolsCheckFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsToolsCheckFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsToolsCheckFileAll,
            this.tsToolsCheckFilePla,
            this.tsToolsCheckFileAlt});
            this.tsToolsCheckFile.Enabled = false;
            this.tsToolsCheckFile.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_task;
            this.tsToolsCheckFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsToolsCheckFile.Name = "tsToolsCheckFile";
            this.tsToolsCheckFile.Size = new System.Drawing.Size(32, 22);
            this.tsToolsCheckFile.ButtonClick += new System.EventHandler(tsToolsCheckFile_ButtonClick);
            // 
            // tsToolsCheckFileAll
            // 
            this.tsToolsCheckFileAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources._3d;
            this.tsToolsCheckFileAll.Name = "tsToolsCheckFileAll";
            this.tsToolsCheckFileAll.Size = new System.Drawing.Size(157, 22);
            this.tsToolsCheckFileAll.Text = "Everything";
            this.tsToolsCheckFileAll.Click += new System.EventHandler(tsToolsCheckFileAll_Click);
            // 
            // tsToolsCheckFilePla
            // 
            this.tsToolsCheckFilePla.Image = global::dortavel.geodesy.geosuite.Properties.Resources._2d;
            this.tsToolsCheckFilePla.Name = "tsToolsCheckFilePla";
            this.tsToolsCheckFilePla.Size = new System.Drawing.Size(157, 22);
            this.tsToolsCheckFilePla.Text = "Planimetry only";
            this.tsToolsCheckFilePla.Click += new System.EventHandler(tsToolsCheckFilePla_Click);
            // 
            // tsToolsCheckFileAlt
            // 
            this.tsToolsCheckFileAlt.Image = global::dortavel.geodesy.geosuite.Properties.Resources._1d;
            this.tsToolsCheckFileAlt.Name = "tsToolsCheckFileAlt";
            this.tsToolsCheckFileAlt.Size = new System.Drawing.Size(157, 22);
            this.tsToolsCheckFileAlt.Text = "Altimetry only";
            this.tsToolsCheckFileAlt.Click += new System.EventHandler(tsToolsCheckFileAlt_Click);
            // 
            // tsToolsSep3
            // 
            this.tsToolsSep3.Name = "tsToolsSep3";
            this.tsToolsSep3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsToolsRinexHeader
            // 
            this.tsToolsRinexHeader.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsToolsRinexHeader.Image = global::dortavel.geodesy.geosuite.Properties.Resources.satellite2;
            this.tsToolsRinexHeader.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsToolsRinexHeader.Name = "tsToolsRinexHeader";
            this.tsToolsRinexHeader.Size = new System.Drawing.Size(23, 22);
            this.tsToolsRinexHeader.Text = "toolStripButton1";
            this.tsToolsRinexHeader.Click += new System.EventHandler(tsToolsRinexHeader_Click);
            // 
            // tsToolsSep2
            // 
            this.tsToolsSep2.Name = "tsToolsSep2";
            this.tsToolsSep2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsToolsOptions
            // 
            this.tsToolsOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsToolsOptions.Image = global::dortavel.geodesy.geosuite.Properties.Resources.toolbox;
            this.tsToolsOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsToolsOptions.Name = "tsToolsOptions";
            this.tsToolsOptions.Size = new System.Drawing.Size(23, 22);
            this.tsToolsOptions.Text = "toolStripButton1";
            this.tsToolsOptions.Click += new System.EventHandler(tsToolsOptions_Click);
            // 
            // tsGridEdit
            // 
            this.tsGridEdit.Dock = System.Windows.Forms.DockStyle.None;
            this.help.SetHelpKeyword(this.tsGridEdit, "geosuite_file_edit.htm");
            this.help.SetHelpNavigator(this.tsGridEdit, System.Windows.Forms.HelpNavigator.Topic);
            this.help.SetHelpString(this.tsGridEdit, "");
            this.tsGridEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsGridCut,
            this.tsGridCopy,
            this.tsGridPaste,
            this.tsGridPasteInsert,
            this.tsGridDel,
            this.tsGridSep3,
            this.tsGridLineType,
            this.tsGridInsertAbove,
            this.tsGridInsertBelow,
            this.tsGridRemove,
            this.tsGridSep1,
            this.tsGridSortAz,
            this.tsGridSortZa,
            this.tsGridSep2,
            this.tsGridUndo,
            this.tsGridRedo,
            this.tsGridSep4,
            this.tsGridFind,
            this.tsGridReplace,
            this.tsGridGoto,
            this.tsGridColUpdate,
            this.tsGridQuery});
            this.tsGridEdit.Location = new System.Drawing.Point(872, 0);
            this.tsGridEdit.Name = "tsGridEdit";
            this.help.SetShowHelp(this.tsGridEdit, true);
            this.tsGridEdit.Size = new System.Drawing.Size(217, 27);
            this.tsGridEdit.TabIndex = 5;
            // 
            // tsGridCut
            // 
            this.tsGridCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsGridCut.Enabled = false;
            this.tsGridCut.Image = global::dortavel.geodesy.geosuite.Properties.Resources.scissors;
            this.tsGridCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGridCut.Name = "tsGridCut";
            this.tsGridCut.Size = new System.Drawing.Size(23, 24);
            this.tsGridCut.Text = "Cut";
            this.tsGridCut.Click += new System.EventHandler(tsGridCut_Click);
            // 
            // tsGridCopy
            // 
            this.tsGridCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsGridCopy.Enabled = false;
            this.tsGridCopy.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_copy;
            this.tsGridCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGridCopy.Name = "tsGridCopy";
            this.tsGridCopy.Size = new System.Drawing.Size(23, 24);
            this.tsGridCopy.Text = "Copy";
            this.tsGridCopy.Click += new System.EventHandler(tsGridCopy_Click);
            // 
            // tsGridPaste
            // 
            this.tsGridPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsGridPaste.Enabled = false;
            this.tsGridPaste.Image = global::dortavel.geodesy.geosuite.Properties.Resources.paste;
            this.tsGridPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGridPaste.Name = "tsGridPaste";
            this.tsGridPaste.Size = new System.Drawing.Size(23, 24);
            this.tsGridPaste.Text = "Paste";
            this.tsGridPaste.Click += new System.EventHandler(tsGridPaste_Click);
            // 
            // tsGridPasteInsert
            // 
            this.tsGridPasteInsert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsGridPasteInsert.Enabled = false;
            this.tsGridPasteInsert.Image = global::dortavel.geodesy.geosuite.Properties.Resources.row_add;
            this.tsGridPasteInsert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGridPasteInsert.Name = "tsGridPasteInsert";
            this.tsGridPasteInsert.Size = new System.Drawing.Size(23, 24);
            this.tsGridPasteInsert.Click += new System.EventHandler(tsGridPasteInsert_Click);
            // 
            // tsGridDel
            // 
            this.tsGridDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsGridDel.Enabled = false;
            this.tsGridDel.Image = global::dortavel.geodesy.geosuite.Properties.Resources.eraser;
            this.tsGridDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGridDel.Name = "tsGridDel";
            this.tsGridDel.Size = new System.Drawing.Size(23, 24);
            this.tsGridDel.Text = "Delete";
            this.tsGridDel.ToolTipText = "Delete";
            this.tsGridDel.Click += new System.EventHandler(tsGridDel_Click);
            // 
            // tsGridSep3
            // 
            this.tsGridSep3.Name = "tsGridSep3";
            this.tsGridSep3.Size = new System.Drawing.Size(6, 27);
            // 
            // tsGridLineType
            // 
            this.tsGridLineType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsGridLineType.Enabled = false;
            this.tsGridLineType.Name = "tsGridLineType";
            this.tsGridLineType.Size = new System.Drawing.Size(150, 23);
            this.tsGridLineType.Sorted = true;
            this.tsGridLineType.DropDownClosed += new System.EventHandler(tsGridLineType_DropDownClosed);
            this.tsGridLineType.SelectedIndexChanged += new System.EventHandler(tsGridLineType_SelectedIndexChanged);
            // 
            // tsGridInsertAbove
            // 
            this.tsGridInsertAbove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsGridInsertAbove.Enabled = false;
            this.tsGridInsertAbove.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_line_insert_above;
            this.tsGridInsertAbove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGridInsertAbove.Name = "tsGridInsertAbove";
            this.tsGridInsertAbove.Size = new System.Drawing.Size(23, 20);
            this.tsGridInsertAbove.Text = "Insert row(s) above";
            this.tsGridInsertAbove.Click += new System.EventHandler(tsGridInsertAbove_Click);
            // 
            // tsGridInsertBelow
            // 
            this.tsGridInsertBelow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsGridInsertBelow.Enabled = false;
            this.tsGridInsertBelow.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_line_insert_below;
            this.tsGridInsertBelow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGridInsertBelow.Name = "tsGridInsertBelow";
            this.tsGridInsertBelow.Size = new System.Drawing.Size(23, 20);
            this.tsGridInsertBelow.Text = "Insert row(s) below";
            this.tsGridInsertBelow.Click += new System.EventHandler(tsGridInsertBelow_Click);
            // 
            // tsGridRemove
            // 
            this.tsGridRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsGridRemove.Enabled = false;
            this.tsGridRemove.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_line_delete;
            this.tsGridRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGridRemove.Name = "tsGridRemove";
            this.tsGridRemove.Size = new System.Drawing.Size(23, 20);
            this.tsGridRemove.Text = "Remove selected row(s)";
            this.tsGridRemove.Click += new System.EventHandler(tsGridRemove_Click);
            // 
            // tsGridSep1
            // 
            this.tsGridSep1.Name = "tsGridSep1";
            this.tsGridSep1.Size = new System.Drawing.Size(6, 27);
            // 
            // tsGridSortAz
            // 
            this.tsGridSortAz.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsGridSortAz.Enabled = false;
            this.tsGridSortAz.Image = global::dortavel.geodesy.geosuite.Properties.Resources.sort_asc;
            this.tsGridSortAz.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGridSortAz.Name = "tsGridSortAz";
            this.tsGridSortAz.Size = new System.Drawing.Size(23, 20);
            this.tsGridSortAz.Text = "Sort ascending";
            this.tsGridSortAz.Click += new System.EventHandler(tsGridSortAz_Click);
            // 
            // tsGridSortZa
            // 
            this.tsGridSortZa.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsGridSortZa.Enabled = false;
            this.tsGridSortZa.Image = global::dortavel.geodesy.geosuite.Properties.Resources.sort_desc;
            this.tsGridSortZa.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGridSortZa.Name = "tsGridSortZa";
            this.tsGridSortZa.Size = new System.Drawing.Size(23, 20);
            this.tsGridSortZa.Text = "toolStripButton1";
            this.tsGridSortZa.Click += new System.EventHandler(tsGridSortZa_Click);
            // 
            // tsGridSep2
            // 
            this.tsGridSep2.Name = "tsGridSep2";
            this.tsGridSep2.Size = new System.Drawing.Size(6, 27);
            // 
            // tsGridUndo
            // 
            this.tsGridUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsGridUndo.Enabled = false;
            this.tsGridUndo.Image = global::dortavel.geodesy.geosuite.Properties.Resources.arrow_undo;
            this.tsGridUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGridUndo.Name = "tsGridUndo";
            this.tsGridUndo.Size = new System.Drawing.Size(23, 20);
            this.tsGridUndo.Text = "Undo";
            this.tsGridUndo.Click += new System.EventHandler(tsGridUndo_Click);
            // 
            // tsGridRedo
            // 
            this.tsGridRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsGridRedo.Enabled = false;
            this.tsGridRedo.Image = global::dortavel.geodesy.geosuite.Properties.Resources.arrow_redo;
            this.tsGridRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGridRedo.Name = "tsGridRedo";
            this.tsGridRedo.Size = new System.Drawing.Size(23, 20);
            this.tsGridRedo.Text = "Redo";
            this.tsGridRedo.Click += new System.EventHandler(tsGridRedo_Click);
            // 
            // tsGridSep4
            // 
            this.tsGridSep4.Name = "tsGridSep4";
            this.tsGridSep4.Size = new System.Drawing.Size(6, 27);
            // 
            // tsGridFind
            // 
            this.tsGridFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsGridFind.Enabled = false;
            this.tsGridFind.Image = global::dortavel.geodesy.geosuite.Properties.Resources.find;
            this.tsGridFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGridFind.Name = "tsGridFind";
            this.tsGridFind.Size = new System.Drawing.Size(23, 20);
            this.tsGridFind.Text = "toolStripButton1";
            this.tsGridFind.ToolTipText = "Quick find";
            this.tsGridFind.Click += new System.EventHandler(tsGridFind_Click);
            // 
            // tsGridReplace
            // 
            this.tsGridReplace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsGridReplace.Enabled = false;
            this.tsGridReplace.Image = global::dortavel.geodesy.geosuite.Properties.Resources.replace;
            this.tsGridReplace.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGridReplace.Name = "tsGridReplace";
            this.tsGridReplace.Size = new System.Drawing.Size(23, 20);
            this.tsGridReplace.Text = "Quick replace";
            this.tsGridReplace.Click += new System.EventHandler(tsGridReplace_Click);
            // 
            // tsGridGoto
            // 
            this.tsGridGoto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsGridGoto.Enabled = false;
            this.tsGridGoto.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_line2;
            this.tsGridGoto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGridGoto.Name = "tsGridGoto";
            this.tsGridGoto.Size = new System.Drawing.Size(23, 20);
            this.tsGridGoto.Text = "Go to";
            this.tsGridGoto.Click += new System.EventHandler(tsGridGoto_Click);
            // 
            // tsGridColUpdate
            // 
            this.tsGridColUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsGridColUpdate.Enabled = false;
            this.tsGridColUpdate.Image = global::dortavel.geodesy.geosuite.Properties.Resources.function;
            this.tsGridColUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGridColUpdate.Name = "tsGridColUpdate";
            this.tsGridColUpdate.Size = new System.Drawing.Size(23, 20);
            this.tsGridColUpdate.Click += new System.EventHandler(tsGridColUpdate_Click);
            // 
            // tsGridQuery
            // 
            this.tsGridQuery.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsGridQuery.Enabled = false;
            this.tsGridQuery.Image = global::dortavel.geodesy.geosuite.Properties.Resources.sql;
            this.tsGridQuery.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGridQuery.Name = "tsGridQuery";
            this.tsGridQuery.Size = new System.Drawing.Size(23, 20);
            this.tsGridQuery.Click += new System.EventHandler(tsGridQuery_Click);
            // 
            // printDialog
            // 
            this.printDialog.UseEXDialog = true;
            // 
            // tmrBackup
            // 
            this.tmrBackup.Interval = 180000;
            this.tmrBackup.Tick += new System.EventHandler(tmrBackup_Tick);

            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1139, 516);
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.tsPanel);
            this.Controls.Add(this.menuStrip);
            this.help.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.help.SetShowHelp(this, true);
            this.Text = "dortavel GeoSuite";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(MainForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(MainForm_Load);
            this.MdiChildActivate += new System.EventHandler(this.MainForm_MdiChildActivate);
            this.LostFocus += new System.EventHandler(this.MainForm_LostFocus);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.tsStandard.ResumeLayout(false);
            this.tsStandard.PerformLayout();
            this.tsProject.ResumeLayout(false);
            this.tsProject.PerformLayout();
            this.tsPanel.ResumeLayout(false);
            this.tsPanel.PerformLayout();
            this.ctxtMnuToolbars.ResumeLayout(false);
            this.tsView.ResumeLayout(false);
            this.tsView.PerformLayout();
            this.tsCalc.ResumeLayout(false);
            this.tsCalc.PerformLayout();
            this.tsTools.ResumeLayout(false);
            this.tsTools.PerformLayout();
            this.tsGridEdit.ResumeLayout(false);
            this.tsGridEdit.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
