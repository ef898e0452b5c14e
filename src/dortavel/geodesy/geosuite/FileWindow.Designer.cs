namespace dortavel.geodesy.geosuite
{
	public partial class FileWindow
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileWindow));
			this.ctxtMnuFileWindow = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuCtxtFileReload = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileRecalc = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileRinexEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileEditLtop = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileEditLnaus = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileExecLtop = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileExecLnaus = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtFileClose = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileCloseAll = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtFileReadonly = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileSep8 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtFileSave = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileRename = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileSep5 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtFileExport = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileSep9 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtFileCompare = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtFilePrint = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFilePreview = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileOpenAsPdf = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileSep6 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtFileProjectAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileProjectDel = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileSep4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtFileExplorer = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileCopyPath = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileSep7 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtFileTabH = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileTabV = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileTabMove = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtFileSyncScroll = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.sslPath = new System.Windows.Forms.ToolStripStatusLabel();
			this.sslPosition = new System.Windows.Forms.ToolStripStatusLabel();
			this.sslFormat = new System.Windows.Forms.ToolStripStatusLabel();
			this.sslRefSys = new System.Windows.Forms.ToolStripStatusLabel();
			this.sslProgressPlaceHolder = new System.Windows.Forms.ToolStripStatusLabel();
			this.sspbProgress = new System.Windows.Forms.ToolStripProgressBar();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.ctxtMnuEdit = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuCtxtEditCut = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditPasteInsert = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditClear = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditSep0 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtEditLtopMeasDiscard = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtEditInsertType = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditInsertAbove = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditInsertBelow = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtEditSort = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditSortAsc = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditSortDesc = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditGroupLtopMeasTypes = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtEditZoomSel = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditSep6 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtEditGoto = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditFind = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditFindFind = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditFindReplace = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditFindSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtEditFindNext = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditFindPrev = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditColUpdate = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditQuery = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditSep7 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtEditCheckFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditCheckAll = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditCheckPla = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditCheckAlt = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditSep4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtEditFont = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditAdjust = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtEditSep5 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtEditPageSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.panLinesNum = new System.Windows.Forms.Panel();
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.ctxtMnuHtml = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuCtxtHtmlReload = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtHtmlSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtHtmlSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtHtmlSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtHtmlCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtHtmlSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtHtmlSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtHtmlSource = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtHtmlFind = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtHtmlFindFind = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtHtmlFindSep = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtHtmlFindNext = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtHtmlFindPrevious = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtHtmlSep4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtHtmlPageSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtHtmlPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtHtmlPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtHtmlSep5 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCtxtHtmlDisplayOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtHtmlDisplayArrows = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCtxtHtmlDisplayScale = new System.Windows.Forms.ToolStripMenuItem();
			this.tsLtopDat = new System.Windows.Forms.ToolStrip();
			this.btnLtopDatEdit = new System.Windows.Forms.ToolStripButton();
			this.btnLnausOptEdit = new System.Windows.Forms.ToolStripButton();
			this.btnLtopDatExec = new System.Windows.Forms.ToolStripButton();
			this.btnLnausOptExec = new System.Windows.Forms.ToolStripButton();
			this.tsCalc = new System.Windows.Forms.ToolStrip();
			this.lblCalcInfo = new System.Windows.Forms.ToolStripLabel();
			this.lblCalcDetails = new System.Windows.Forms.ToolStripLabel();
			this.btnSep0 = new System.Windows.Forms.ToolStripSeparator();
			this.btnCalcInput = new System.Windows.Forms.ToolStripButton();
			this.btnCalcOutput = new System.Windows.Forms.ToolStripButton();
			this.btnCalcReport = new System.Windows.Forms.ToolStripButton();
			this.btnCalcLog = new System.Windows.Forms.ToolStripButton();
			this.btnCalcDifferences = new System.Windows.Forms.ToolStripButton();
			this.btnCalcCad = new System.Windows.Forms.ToolStripButton();
			this.btnSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnCalcEdit = new System.Windows.Forms.ToolStripButton();
			this.btnCalcSave = new System.Windows.Forms.ToolStripButton();
			this.btnCalcSaveAll = new System.Windows.Forms.ToolStripButton();
			this.btnSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.btnCalcRemove = new System.Windows.Forms.ToolStripButton();
			this.tmrVScroll = new System.Windows.Forms.Timer(this.components);
			this.tsRinex = new System.Windows.Forms.ToolStrip();
			this.btnRinexEdit = new System.Windows.Forms.ToolStripButton();
			this.help = new System.Windows.Forms.HelpProvider();
			this.gridEdit1 = new dortavel.geodesy.fileeditor.GridEdit();
			this.ctxtMnuFileWindow.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.ctxtMnuEdit.SuspendLayout();
			this.ctxtMnuHtml.SuspendLayout();
			this.tsLtopDat.SuspendLayout();
			this.tsCalc.SuspendLayout();
			this.tsRinex.SuspendLayout();
			this.SuspendLayout();
			// 
			// ctxtMnuFileWindow
			// 
			this.ctxtMnuFileWindow.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtFileReload,
            this.mnuCtxtFileRecalc,
            this.mnuCtxtFileRinexEdit,
            this.mnuCtxtFileEditLtop,
            this.mnuCtxtFileEditLnaus,
            this.mnuCtxtFileExecLtop,
            this.mnuCtxtFileExecLnaus,
            this.mnuCtxtFileSep3,
            this.mnuCtxtFileClose,
            this.mnuCtxtFileCloseAll,
            this.mnuCtxtFileCloseAllButThis,
            this.mnuCtxtFileSep1,
            this.mnuCtxtFileReadonly,
            this.mnuCtxtFileSep8,
            this.mnuCtxtFileSave,
            this.mnuCtxtFileSaveAs,
            this.mnuCtxtFileRename,
            this.mnuCtxtFileSep5,
            this.mnuCtxtFileExport,
            this.mnuCtxtFileSep9,
            this.mnuCtxtFileCompare,
            this.mnuCtxtFileSep2,
            this.mnuCtxtFilePrint,
            this.mnuCtxtFilePreview,
            this.mnuCtxtFileOpenAsPdf,
            this.mnuCtxtFileSep6,
            this.mnuCtxtFileProjectAdd,
            this.mnuCtxtFileProjectDel,
            this.mnuCtxtFileSep4,
            this.mnuCtxtFileExplorer,
            this.mnuCtxtFileCopyPath,
            this.mnuCtxtFileSep7,
            this.mnuCtxtFileTabH,
            this.mnuCtxtFileTabV,
            this.mnuCtxtFileTabMove,
            this.mnuCtxtFileSyncScroll});
			this.ctxtMnuFileWindow.Name = "ctxtMnuFileWindow";
			this.ctxtMnuFileWindow.Size = new System.Drawing.Size(268, 652);
			this.ctxtMnuFileWindow.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuFileWindow_Opening);
			// 
			// mnuCtxtFileReload
			// 
			this.mnuCtxtFileReload.Image = global::dortavel.geodesy.geosuite.Properties.Resources.arrow_double;
			this.mnuCtxtFileReload.Name = "mnuCtxtFileReload";
			this.mnuCtxtFileReload.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileReload.Text = "Re&load form disk";
			this.mnuCtxtFileReload.Click += new System.EventHandler(this.mnuCtxtFileReload_Click);
			// 
			// mnuCtxtFileRecalc
			// 
			this.mnuCtxtFileRecalc.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calculator_edit;
			this.mnuCtxtFileRecalc.Name = "mnuCtxtFileRecalc";
			this.mnuCtxtFileRecalc.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileRecalc.Text = "Edit/restart...";
			this.mnuCtxtFileRecalc.Click += new System.EventHandler(this.mnuCtxtFileRecalc_Click);
			// 
			// mnuCtxtFileRinexEdit
			// 
			this.mnuCtxtFileRinexEdit.Image = global::dortavel.geodesy.geosuite.Properties.Resources.satellite2;
			this.mnuCtxtFileRinexEdit.Name = "mnuCtxtFileRinexEdit";
			this.mnuCtxtFileRinexEdit.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileRinexEdit.Text = "Edit RINEX header...";
			this.mnuCtxtFileRinexEdit.Visible = false;
			this.mnuCtxtFileRinexEdit.Click += new System.EventHandler(this.mnuCtxtFileRinexEdit_Click);
			// 
			// mnuCtxtFileEditLtop
			// 
			this.mnuCtxtFileEditLtop.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calc_ltop;
			this.mnuCtxtFileEditLtop.Name = "mnuCtxtFileEditLtop";
			this.mnuCtxtFileEditLtop.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileEditLtop.Text = "Open/edit with &LTOP for GeoSuite";
			this.mnuCtxtFileEditLtop.Visible = false;
			this.mnuCtxtFileEditLtop.Click += new System.EventHandler(this.mnuCtxtFileEditLtop_Click);
			// 
			// mnuCtxtFileEditLnaus
			// 
			this.mnuCtxtFileEditLnaus.Image = global::dortavel.geodesy.geosuite.Properties.Resources.dini03;
			this.mnuCtxtFileEditLnaus.Name = "mnuCtxtFileEditLnaus";
			this.mnuCtxtFileEditLnaus.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileEditLnaus.Text = "Open/edit with L&NAUS for GeoSuite";
			this.mnuCtxtFileEditLnaus.Visible = false;
			this.mnuCtxtFileEditLnaus.Click += new System.EventHandler(this.mnuCtxtFileEditLnaus_Click);
			// 
			// mnuCtxtFileExecLtop
			// 
			this.mnuCtxtFileExecLtop.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application_run;
			this.mnuCtxtFileExecLtop.Name = "mnuCtxtFileExecLtop";
			this.mnuCtxtFileExecLtop.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileExecLtop.Text = "Execute with LTOP";
			this.mnuCtxtFileExecLtop.Visible = false;
			this.mnuCtxtFileExecLtop.Click += new System.EventHandler(this.mnuCtxtFileExecLtop_Click);
			// 
			// mnuCtxtFileExecLnaus
			// 
			this.mnuCtxtFileExecLnaus.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application_run;
			this.mnuCtxtFileExecLnaus.Name = "mnuCtxtFileExecLnaus";
			this.mnuCtxtFileExecLnaus.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileExecLnaus.Text = "Execute with LNAUS";
			this.mnuCtxtFileExecLnaus.Click += new System.EventHandler(this.mnuCtxtFileExecLnaus_Click);
			// 
			// mnuCtxtFileSep3
			// 
			this.mnuCtxtFileSep3.Name = "mnuCtxtFileSep3";
			this.mnuCtxtFileSep3.Size = new System.Drawing.Size(264, 6);
			// 
			// mnuCtxtFileClose
			// 
			this.mnuCtxtFileClose.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_close;
			this.mnuCtxtFileClose.Name = "mnuCtxtFileClose";
			this.mnuCtxtFileClose.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileClose.Text = "&Close";
			this.mnuCtxtFileClose.Click += new System.EventHandler(this.mnuCtxtFileClose_Click);
			// 
			// mnuCtxtFileCloseAll
			// 
			this.mnuCtxtFileCloseAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_stack;
			this.mnuCtxtFileCloseAll.Name = "mnuCtxtFileCloseAll";
			this.mnuCtxtFileCloseAll.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileCloseAll.Text = "Close all";
			this.mnuCtxtFileCloseAll.Click += new System.EventHandler(this.mnuCtxtFileCloseAll_Click);
			// 
			// mnuCtxtFileCloseAllButThis
			// 
			this.mnuCtxtFileCloseAllButThis.Enabled = false;
			this.mnuCtxtFileCloseAllButThis.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_stack;
			this.mnuCtxtFileCloseAllButThis.Name = "mnuCtxtFileCloseAllButThis";
			this.mnuCtxtFileCloseAllButThis.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileCloseAllButThis.Text = "Clo&se all but this";
			this.mnuCtxtFileCloseAllButThis.Click += new System.EventHandler(this.mnuCtxtFileCloseAllButThis_Click);
			// 
			// mnuCtxtFileSep1
			// 
			this.mnuCtxtFileSep1.Name = "mnuCtxtFileSep1";
			this.mnuCtxtFileSep1.Size = new System.Drawing.Size(264, 6);
			// 
			// mnuCtxtFileReadonly
			// 
			this.mnuCtxtFileReadonly.Image = global::dortavel.geodesy.geosuite.Properties.Resources.padlock;
			this.mnuCtxtFileReadonly.Name = "mnuCtxtFileReadonly";
			this.mnuCtxtFileReadonly.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileReadonly.Text = "Read-only";
			this.mnuCtxtFileReadonly.Click += new System.EventHandler(this.mnuCtxtFileReadonly_Click);
			// 
			// mnuCtxtFileSep8
			// 
			this.mnuCtxtFileSep8.Name = "mnuCtxtFileSep8";
			this.mnuCtxtFileSep8.Size = new System.Drawing.Size(264, 6);
			// 
			// mnuCtxtFileSave
			// 
			this.mnuCtxtFileSave.Image = global::dortavel.geodesy.geosuite.Properties.Resources.save;
			this.mnuCtxtFileSave.Name = "mnuCtxtFileSave";
			this.mnuCtxtFileSave.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileSave.Text = "&Save";
			this.mnuCtxtFileSave.Click += new System.EventHandler(this.mnuCtxtFileSave_Click);
			// 
			// mnuCtxtFileSaveAs
			// 
			this.mnuCtxtFileSaveAs.Image = global::dortavel.geodesy.geosuite.Properties.Resources.save_as;
			this.mnuCtxtFileSaveAs.Name = "mnuCtxtFileSaveAs";
			this.mnuCtxtFileSaveAs.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileSaveAs.Text = "Save &as...";
			this.mnuCtxtFileSaveAs.Click += new System.EventHandler(this.mnuCtxtFileSaveAs_Click);
			// 
			// mnuCtxtFileRename
			// 
			this.mnuCtxtFileRename.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_rename;
			this.mnuCtxtFileRename.Name = "mnuCtxtFileRename";
			this.mnuCtxtFileRename.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileRename.Text = "&Rename...";
			this.mnuCtxtFileRename.Click += new System.EventHandler(this.mnuCtxtFileRename_Click);
			// 
			// mnuCtxtFileSep5
			// 
			this.mnuCtxtFileSep5.Name = "mnuCtxtFileSep5";
			this.mnuCtxtFileSep5.Size = new System.Drawing.Size(264, 6);
			// 
			// mnuCtxtFileExport
			// 
			this.mnuCtxtFileExport.Enabled = false;
			this.mnuCtxtFileExport.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_export;
			this.mnuCtxtFileExport.Name = "mnuCtxtFileExport";
			this.mnuCtxtFileExport.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileExport.Text = "Export...";
			this.mnuCtxtFileExport.Click += new System.EventHandler(this.mnuCtxtFileExport_Click);
			// 
			// mnuCtxtFileSep9
			// 
			this.mnuCtxtFileSep9.Name = "mnuCtxtFileSep9";
			this.mnuCtxtFileSep9.Size = new System.Drawing.Size(264, 6);
			// 
			// mnuCtxtFileCompare
			// 
			this.mnuCtxtFileCompare.Enabled = false;
			this.mnuCtxtFileCompare.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_compare;
			this.mnuCtxtFileCompare.Name = "mnuCtxtFileCompare";
			this.mnuCtxtFileCompare.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileCompare.Text = "Compare...";
			this.mnuCtxtFileCompare.Click += new System.EventHandler(this.mnuCtxtFileCompare_Click);
			// 
			// mnuCtxtFileSep2
			// 
			this.mnuCtxtFileSep2.Name = "mnuCtxtFileSep2";
			this.mnuCtxtFileSep2.Size = new System.Drawing.Size(264, 6);
			// 
			// mnuCtxtFilePrint
			// 
			this.mnuCtxtFilePrint.Image = global::dortavel.geodesy.geosuite.Properties.Resources.printer;
			this.mnuCtxtFilePrint.Name = "mnuCtxtFilePrint";
			this.mnuCtxtFilePrint.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFilePrint.Text = "&Print...";
			this.mnuCtxtFilePrint.Click += new System.EventHandler(this.mnuCtxtFilePrint_Click);
			// 
			// mnuCtxtFilePreview
			// 
			this.mnuCtxtFilePreview.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_search;
			this.mnuCtxtFilePreview.Name = "mnuCtxtFilePreview";
			this.mnuCtxtFilePreview.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFilePreview.Text = "Print pre&view...";
			this.mnuCtxtFilePreview.Click += new System.EventHandler(this.mnuCtxtFilePreview_Click);
			// 
			// mnuCtxtFileOpenAsPdf
			// 
			this.mnuCtxtFileOpenAsPdf.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_pdf;
			this.mnuCtxtFileOpenAsPdf.Name = "mnuCtxtFileOpenAsPdf";
			this.mnuCtxtFileOpenAsPdf.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileOpenAsPdf.Text = "Open as PDF";
			this.mnuCtxtFileOpenAsPdf.Visible = false;
			this.mnuCtxtFileOpenAsPdf.Click += new System.EventHandler(this.mnuCtxtFileOpenAsPdf_Click);
			// 
			// mnuCtxtFileSep6
			// 
			this.mnuCtxtFileSep6.Name = "mnuCtxtFileSep6";
			this.mnuCtxtFileSep6.Size = new System.Drawing.Size(264, 6);
			// 
			// mnuCtxtFileProjectAdd
			// 
			this.mnuCtxtFileProjectAdd.Enabled = false;
			this.mnuCtxtFileProjectAdd.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase_add;
			this.mnuCtxtFileProjectAdd.Name = "mnuCtxtFileProjectAdd";
			this.mnuCtxtFileProjectAdd.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileProjectAdd.Text = "Add to &project";
			this.mnuCtxtFileProjectAdd.Click += new System.EventHandler(this.mnuCtxtFileProjectAdd_Click);
			// 
			// mnuCtxtFileProjectDel
			// 
			this.mnuCtxtFileProjectDel.Enabled = false;
			this.mnuCtxtFileProjectDel.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase_remove;
			this.mnuCtxtFileProjectDel.Name = "mnuCtxtFileProjectDel";
			this.mnuCtxtFileProjectDel.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileProjectDel.Text = "Remove from pro&ject";
			this.mnuCtxtFileProjectDel.Click += new System.EventHandler(this.mnuCtxtFileProjectDel_Click);
			// 
			// mnuCtxtFileSep4
			// 
			this.mnuCtxtFileSep4.Name = "mnuCtxtFileSep4";
			this.mnuCtxtFileSep4.Size = new System.Drawing.Size(264, 6);
			// 
			// mnuCtxtFileExplorer
			// 
			this.mnuCtxtFileExplorer.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_search;
			this.mnuCtxtFileExplorer.Name = "mnuCtxtFileExplorer";
			this.mnuCtxtFileExplorer.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileExplorer.Text = "Open folder in file &explorer";
			this.mnuCtxtFileExplorer.Click += new System.EventHandler(this.mnuCtxtFileExplorer_Click);
			// 
			// mnuCtxtFileCopyPath
			// 
			this.mnuCtxtFileCopyPath.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_copy;
			this.mnuCtxtFileCopyPath.Name = "mnuCtxtFileCopyPath";
			this.mnuCtxtFileCopyPath.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileCopyPath.Text = "C&opy path to clipboard";
			this.mnuCtxtFileCopyPath.Click += new System.EventHandler(this.mnuCtxtFileCopyPath_Click);
			// 
			// mnuCtxtFileSep7
			// 
			this.mnuCtxtFileSep7.Name = "mnuCtxtFileSep7";
			this.mnuCtxtFileSep7.Size = new System.Drawing.Size(264, 6);
			// 
			// mnuCtxtFileTabH
			// 
			this.mnuCtxtFileTabH.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application_tilev;
			this.mnuCtxtFileTabH.Name = "mnuCtxtFileTabH";
			this.mnuCtxtFileTabH.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileTabH.Text = "New horizontal tab group";
			this.mnuCtxtFileTabH.Click += new System.EventHandler(this.mnuCtxtFileTabH_Click);
			// 
			// mnuCtxtFileTabV
			// 
			this.mnuCtxtFileTabV.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application_tileh;
			this.mnuCtxtFileTabV.Name = "mnuCtxtFileTabV";
			this.mnuCtxtFileTabV.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileTabV.Text = "New vertical tab group";
			this.mnuCtxtFileTabV.Click += new System.EventHandler(this.mnuCtxtFileTabV_Click);
			// 
			// mnuCtxtFileTabMove
			// 
			this.mnuCtxtFileTabMove.Name = "mnuCtxtFileTabMove";
			this.mnuCtxtFileTabMove.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileTabMove.Text = "Move to previous tab group";
			this.mnuCtxtFileTabMove.Click += new System.EventHandler(this.mnuCtxtFileTabMove_Click);
			// 
			// mnuCtxtFileSyncScroll
			// 
			this.mnuCtxtFileSyncScroll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.chain;
			this.mnuCtxtFileSyncScroll.Name = "mnuCtxtFileSyncScroll";
			this.mnuCtxtFileSyncScroll.Size = new System.Drawing.Size(267, 22);
			this.mnuCtxtFileSyncScroll.Text = "Synchronise scrolling with other files";
			// 
			// statusStrip
			// 
			this.statusStrip.ContextMenuStrip = this.ctxtMnuFileWindow;
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sslPath,
            this.sslPosition,
            this.sslFormat,
            this.sslRefSys,
            this.sslProgressPlaceHolder,
            this.sspbProgress});
			this.statusStrip.Location = new System.Drawing.Point(0, 421);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(745, 22);
			this.statusStrip.TabIndex = 0;
			this.statusStrip.Text = "StatusStrip";
			// 
			// sslPath
			// 
			this.sslPath.AutoSize = false;
			this.sslPath.Name = "sslPath";
			this.sslPath.Size = new System.Drawing.Size(530, 17);
			this.sslPath.Spring = true;
			this.sslPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sslPosition
			// 
			this.sslPosition.AutoSize = false;
			this.sslPosition.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
			this.sslPosition.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.sslPosition.Name = "sslPosition";
			this.sslPosition.Size = new System.Drawing.Size(200, 17);
			// 
			// sslFormat
			// 
			this.sslFormat.AutoSize = false;
			this.sslFormat.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
			this.sslFormat.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.sslFormat.Name = "sslFormat";
			this.sslFormat.Size = new System.Drawing.Size(120, 17);
			// 
			// sslRefSys
			// 
			this.sslRefSys.AutoSize = false;
			this.sslRefSys.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
			this.sslRefSys.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.sslRefSys.Name = "sslRefSys";
			this.sslRefSys.Size = new System.Drawing.Size(120, 17);
			this.sslRefSys.Visible = false;
			// 
			// sslProgressPlaceHolder
			// 
			this.sslProgressPlaceHolder.AutoSize = false;
			this.sslProgressPlaceHolder.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.sslProgressPlaceHolder.Name = "sslProgressPlaceHolder";
			this.sslProgressPlaceHolder.Size = new System.Drawing.Size(120, 15);
			// 
			// sspbProgress
			// 
			this.sspbProgress.AutoSize = false;
			this.sspbProgress.Maximum = 99;
			this.sspbProgress.Name = "sspbProgress";
			this.sspbProgress.Size = new System.Drawing.Size(118, 16);
			this.sspbProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.sspbProgress.Visible = false;
			// 
			// richTextBox1
			// 
			this.richTextBox1.AllowDrop = true;
			this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBox1.ContextMenuStrip = this.ctxtMnuEdit;
			this.richTextBox1.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.help.SetHelpKeyword(this.richTextBox1, "");
			this.help.SetHelpString(this.richTextBox1, "12");
			this.richTextBox1.HideSelection = false;
			this.richTextBox1.Location = new System.Drawing.Point(88, 80);
			this.richTextBox1.Name = "richTextBox1";
			this.help.SetShowHelp(this.richTextBox1, true);
			this.richTextBox1.Size = new System.Drawing.Size(248, 72);
			this.richTextBox1.TabIndex = 7;
			this.richTextBox1.Text = "";
			this.richTextBox1.Visible = false;
			this.richTextBox1.WordWrap = false;
			this.richTextBox1.DragDrop += new System.Windows.Forms.DragEventHandler(this.richTextBox1_DragDrop);
			this.richTextBox1.DragEnter += new System.Windows.Forms.DragEventHandler(this.richTextBox1_DragEnter);
			this.richTextBox1.SelectionChanged += new System.EventHandler(this.richTextBox1_SelectionChanged);
			this.richTextBox1.VScroll += new System.EventHandler(this.richTextBox1_VScroll);
			this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
			this.richTextBox1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.richTextBox1_MouseWheel);
			// 
			// ctxtMnuEdit
			// 
			this.ctxtMnuEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtEditCut,
            this.mnuCtxtEditCopy,
            this.mnuCtxtEditPaste,
            this.mnuCtxtEditPasteInsert,
            this.mnuCtxtEditClear,
            this.mnuCtxtEditSep0,
            this.mnuCtxtEditLtopMeasDiscard,
            this.mnuCtxtEditSep1,
            this.mnuCtxtEditInsertType,
            this.mnuCtxtEditInsertAbove,
            this.mnuCtxtEditInsertBelow,
            this.mnuCtxtEditRemove,
            this.mnuCtxtEditSep2,
            this.mnuCtxtEditSort,
            this.mnuCtxtEditGroupLtopMeasTypes,
            this.mnuCtxtEditSep3,
            this.mnuCtxtEditZoomSel,
            this.mnuCtxtEditSep6,
            this.mnuCtxtEditGoto,
            this.mnuCtxtEditFind,
            this.mnuCtxtEditColUpdate,
            this.mnuCtxtEditQuery,
            this.mnuCtxtEditSep7,
            this.mnuCtxtEditCheckFile,
            this.mnuCtxtEditSep4,
            this.mnuCtxtEditFont,
            this.mnuCtxtEditAdjust,
            this.mnuCtxtEditSep5,
            this.mnuCtxtEditPageSetup});
			this.ctxtMnuEdit.Name = "ctxtMnuGrid";
			this.ctxtMnuEdit.Size = new System.Drawing.Size(272, 514);
			this.ctxtMnuEdit.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuEdit_Opening);
			// 
			// mnuCtxtEditCut
			// 
			this.mnuCtxtEditCut.Enabled = false;
			this.mnuCtxtEditCut.Image = global::dortavel.geodesy.geosuite.Properties.Resources.scissors;
			this.mnuCtxtEditCut.Name = "mnuCtxtEditCut";
			this.mnuCtxtEditCut.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditCut.Text = "Cut";
			this.mnuCtxtEditCut.Click += new System.EventHandler(this.mnuCtxtEditCut_Click);
			// 
			// mnuCtxtEditCopy
			// 
			this.mnuCtxtEditCopy.Enabled = false;
			this.mnuCtxtEditCopy.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_copy;
			this.mnuCtxtEditCopy.Name = "mnuCtxtEditCopy";
			this.mnuCtxtEditCopy.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditCopy.Text = "Copy";
			this.mnuCtxtEditCopy.Click += new System.EventHandler(this.mnuCtxtEditCopy_Click);
			// 
			// mnuCtxtEditPaste
			// 
			this.mnuCtxtEditPaste.Enabled = false;
			this.mnuCtxtEditPaste.Image = global::dortavel.geodesy.geosuite.Properties.Resources.paste;
			this.mnuCtxtEditPaste.Name = "mnuCtxtEditPaste";
			this.mnuCtxtEditPaste.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditPaste.Text = "Paste";
			this.mnuCtxtEditPaste.Click += new System.EventHandler(this.mnuCtxtEditPaste_Click);
			// 
			// mnuCtxtEditPasteInsert
			// 
			this.mnuCtxtEditPasteInsert.Enabled = false;
			this.mnuCtxtEditPasteInsert.Image = global::dortavel.geodesy.geosuite.Properties.Resources.row_add;
			this.mnuCtxtEditPasteInsert.Name = "mnuCtxtEditPasteInsert";
			this.mnuCtxtEditPasteInsert.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditPasteInsert.Text = "Paste as new row(s)";
			this.mnuCtxtEditPasteInsert.Click += new System.EventHandler(this.mnuCtxtEditPasteInsert_Click);
			// 
			// mnuCtxtEditClear
			// 
			this.mnuCtxtEditClear.Enabled = false;
			this.mnuCtxtEditClear.Image = global::dortavel.geodesy.geosuite.Properties.Resources.eraser;
			this.mnuCtxtEditClear.Name = "mnuCtxtEditClear";
			this.mnuCtxtEditClear.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditClear.Text = "Delete";
			this.mnuCtxtEditClear.Click += new System.EventHandler(this.mnuCtxtEditClear_Click);
			// 
			// mnuCtxtEditSep0
			// 
			this.mnuCtxtEditSep0.Name = "mnuCtxtEditSep0";
			this.mnuCtxtEditSep0.Size = new System.Drawing.Size(268, 6);
			this.mnuCtxtEditSep0.Visible = false;
			// 
			// mnuCtxtEditLtopMeasDiscard
			// 
			this.mnuCtxtEditLtopMeasDiscard.Image = global::dortavel.geodesy.geosuite.Properties.Resources.light_red;
			this.mnuCtxtEditLtopMeasDiscard.Name = "mnuCtxtEditLtopMeasDiscard";
			this.mnuCtxtEditLtopMeasDiscard.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditLtopMeasDiscard.Text = "Activate/discard measure (9999)";
			this.mnuCtxtEditLtopMeasDiscard.Visible = false;
			this.mnuCtxtEditLtopMeasDiscard.Click += new System.EventHandler(this.mnuCtxtEditLtopMeasDiscard_Click);
			// 
			// mnuCtxtEditSep1
			// 
			this.mnuCtxtEditSep1.Name = "mnuCtxtEditSep1";
			this.mnuCtxtEditSep1.Size = new System.Drawing.Size(268, 6);
			// 
			// mnuCtxtEditInsertType
			// 
			this.mnuCtxtEditInsertType.Enabled = false;
			this.mnuCtxtEditInsertType.Image = global::dortavel.geodesy.geosuite.Properties.Resources.category;
			this.mnuCtxtEditInsertType.Name = "mnuCtxtEditInsertType";
			this.mnuCtxtEditInsertType.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditInsertType.Text = "Line type to insert";
			// 
			// mnuCtxtEditInsertAbove
			// 
			this.mnuCtxtEditInsertAbove.Enabled = false;
			this.mnuCtxtEditInsertAbove.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_line_insert_above;
			this.mnuCtxtEditInsertAbove.Name = "mnuCtxtEditInsertAbove";
			this.mnuCtxtEditInsertAbove.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditInsertAbove.Text = "Insert row(s) above selection";
			this.mnuCtxtEditInsertAbove.Click += new System.EventHandler(this.mnuCtxtEditInsertAbove_Click);
			// 
			// mnuCtxtEditInsertBelow
			// 
			this.mnuCtxtEditInsertBelow.Enabled = false;
			this.mnuCtxtEditInsertBelow.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_line_insert_below;
			this.mnuCtxtEditInsertBelow.Name = "mnuCtxtEditInsertBelow";
			this.mnuCtxtEditInsertBelow.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditInsertBelow.Text = "Insert row(s) below selection";
			this.mnuCtxtEditInsertBelow.Click += new System.EventHandler(this.mnuCtxtEditInsertBelow_Click);
			// 
			// mnuCtxtEditRemove
			// 
			this.mnuCtxtEditRemove.Enabled = false;
			this.mnuCtxtEditRemove.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_line_delete;
			this.mnuCtxtEditRemove.Name = "mnuCtxtEditRemove";
			this.mnuCtxtEditRemove.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditRemove.Text = "Remove selected row(s)";
			this.mnuCtxtEditRemove.Click += new System.EventHandler(this.mnuCtxtEditRemove_Click);
			// 
			// mnuCtxtEditSep2
			// 
			this.mnuCtxtEditSep2.Name = "mnuCtxtEditSep2";
			this.mnuCtxtEditSep2.Size = new System.Drawing.Size(268, 6);
			// 
			// mnuCtxtEditSort
			// 
			this.mnuCtxtEditSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtEditSortAsc,
            this.mnuCtxtEditSortDesc});
			this.mnuCtxtEditSort.Enabled = false;
			this.mnuCtxtEditSort.Image = global::dortavel.geodesy.geosuite.Properties.Resources.sort;
			this.mnuCtxtEditSort.Name = "mnuCtxtEditSort";
			this.mnuCtxtEditSort.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditSort.Text = "Sort selection";
			// 
			// mnuCtxtEditSortAsc
			// 
			this.mnuCtxtEditSortAsc.Image = global::dortavel.geodesy.geosuite.Properties.Resources.sort_asc;
			this.mnuCtxtEditSortAsc.Name = "mnuCtxtEditSortAsc";
			this.mnuCtxtEditSortAsc.Size = new System.Drawing.Size(136, 22);
			this.mnuCtxtEditSortAsc.Text = "Ascending";
			this.mnuCtxtEditSortAsc.Click += new System.EventHandler(this.mnuCtxtEditSortAsc_Click);
			// 
			// mnuCtxtEditSortDesc
			// 
			this.mnuCtxtEditSortDesc.Image = global::dortavel.geodesy.geosuite.Properties.Resources.sort_desc;
			this.mnuCtxtEditSortDesc.Name = "mnuCtxtEditSortDesc";
			this.mnuCtxtEditSortDesc.Size = new System.Drawing.Size(136, 22);
			this.mnuCtxtEditSortDesc.Text = "Descending";
			this.mnuCtxtEditSortDesc.Click += new System.EventHandler(this.mnuCtxtEditSortDesc_Click);
			// 
			// mnuCtxtEditGroupLtopMeasTypes
			// 
			this.mnuCtxtEditGroupLtopMeasTypes.Image = global::dortavel.geodesy.geosuite.Properties.Resources.sort_groups;
			this.mnuCtxtEditGroupLtopMeasTypes.Name = "mnuCtxtEditGroupLtopMeasTypes";
			this.mnuCtxtEditGroupLtopMeasTypes.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditGroupLtopMeasTypes.Text = "Group measure types for each station";
			this.mnuCtxtEditGroupLtopMeasTypes.Click += new System.EventHandler(this.mnuCtxtEditGroupLtopMeasTypes_Click);
			// 
			// mnuCtxtEditSep3
			// 
			this.mnuCtxtEditSep3.Name = "mnuCtxtEditSep3";
			this.mnuCtxtEditSep3.Size = new System.Drawing.Size(268, 6);
			// 
			// mnuCtxtEditZoomSel
			// 
			this.mnuCtxtEditZoomSel.Image = global::dortavel.geodesy.geosuite.Properties.Resources.zoom_fit;
			this.mnuCtxtEditZoomSel.Name = "mnuCtxtEditZoomSel";
			this.mnuCtxtEditZoomSel.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Alt)));
			this.mnuCtxtEditZoomSel.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditZoomSel.Text = "Zoom to active selection";
			this.mnuCtxtEditZoomSel.Click += new System.EventHandler(this.mnuCtxtEditZoomSel_Click);
			// 
			// mnuCtxtEditSep6
			// 
			this.mnuCtxtEditSep6.Name = "mnuCtxtEditSep6";
			this.mnuCtxtEditSep6.Size = new System.Drawing.Size(268, 6);
			// 
			// mnuCtxtEditGoto
			// 
			this.mnuCtxtEditGoto.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_line2;
			this.mnuCtxtEditGoto.Name = "mnuCtxtEditGoto";
			this.mnuCtxtEditGoto.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditGoto.Text = "Go to...";
			this.mnuCtxtEditGoto.Click += new System.EventHandler(this.mnuCtxtEditGoto_Click);
			// 
			// mnuCtxtEditFind
			// 
			this.mnuCtxtEditFind.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtEditFindFind,
            this.mnuCtxtEditFindReplace,
            this.mnuCtxtEditFindSep1,
            this.mnuCtxtEditFindNext,
            this.mnuCtxtEditFindPrev});
			this.mnuCtxtEditFind.Image = global::dortavel.geodesy.geosuite.Properties.Resources.find_edit;
			this.mnuCtxtEditFind.Name = "mnuCtxtEditFind";
			this.mnuCtxtEditFind.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditFind.Text = "Find and replace";
			// 
			// mnuCtxtEditFindFind
			// 
			this.mnuCtxtEditFindFind.Image = global::dortavel.geodesy.geosuite.Properties.Resources.find;
			this.mnuCtxtEditFindFind.Name = "mnuCtxtEditFindFind";
			this.mnuCtxtEditFindFind.Size = new System.Drawing.Size(155, 22);
			this.mnuCtxtEditFindFind.Text = "Quick find...";
			this.mnuCtxtEditFindFind.Click += new System.EventHandler(this.mnuCtxtEditFindFind_Click);
			// 
			// mnuCtxtEditFindReplace
			// 
			this.mnuCtxtEditFindReplace.Image = global::dortavel.geodesy.geosuite.Properties.Resources.replace;
			this.mnuCtxtEditFindReplace.Name = "mnuCtxtEditFindReplace";
			this.mnuCtxtEditFindReplace.Size = new System.Drawing.Size(155, 22);
			this.mnuCtxtEditFindReplace.Text = "Quick replace...";
			this.mnuCtxtEditFindReplace.Click += new System.EventHandler(this.mnuCtxtEditFindReplace_Click);
			// 
			// mnuCtxtEditFindSep1
			// 
			this.mnuCtxtEditFindSep1.Name = "mnuCtxtEditFindSep1";
			this.mnuCtxtEditFindSep1.Size = new System.Drawing.Size(152, 6);
			// 
			// mnuCtxtEditFindNext
			// 
			this.mnuCtxtEditFindNext.Enabled = false;
			this.mnuCtxtEditFindNext.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_next;
			this.mnuCtxtEditFindNext.Name = "mnuCtxtEditFindNext";
			this.mnuCtxtEditFindNext.Size = new System.Drawing.Size(155, 22);
			this.mnuCtxtEditFindNext.Text = "Find next";
			this.mnuCtxtEditFindNext.Click += new System.EventHandler(this.mnuCtxtEditFindNext_Click);
			// 
			// mnuCtxtEditFindPrev
			// 
			this.mnuCtxtEditFindPrev.Enabled = false;
			this.mnuCtxtEditFindPrev.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_prev;
			this.mnuCtxtEditFindPrev.Name = "mnuCtxtEditFindPrev";
			this.mnuCtxtEditFindPrev.Size = new System.Drawing.Size(155, 22);
			this.mnuCtxtEditFindPrev.Text = "Find previous";
			this.mnuCtxtEditFindPrev.Click += new System.EventHandler(this.mnuCtxtEditFindPrev_Click);
			// 
			// mnuCtxtEditColUpdate
			// 
			this.mnuCtxtEditColUpdate.Image = global::dortavel.geodesy.geosuite.Properties.Resources.function;
			this.mnuCtxtEditColUpdate.Name = "mnuCtxtEditColUpdate";
			this.mnuCtxtEditColUpdate.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditColUpdate.Text = "Update column...";
			this.mnuCtxtEditColUpdate.Click += new System.EventHandler(this.mnuCtxtEditColUpdate_Click);
			// 
			// mnuCtxtEditQuery
			// 
			this.mnuCtxtEditQuery.Image = global::dortavel.geodesy.geosuite.Properties.Resources.sql;
			this.mnuCtxtEditQuery.Name = "mnuCtxtEditQuery";
			this.mnuCtxtEditQuery.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditQuery.Text = "Query / conditional update...";
			this.mnuCtxtEditQuery.Click += new System.EventHandler(this.mnuCtxtEditQuery_Click);
			// 
			// mnuCtxtEditSep7
			// 
			this.mnuCtxtEditSep7.Name = "mnuCtxtEditSep7";
			this.mnuCtxtEditSep7.Size = new System.Drawing.Size(268, 6);
			// 
			// mnuCtxtEditCheckFile
			// 
			this.mnuCtxtEditCheckFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtEditCheckAll,
            this.mnuCtxtEditCheckPla,
            this.mnuCtxtEditCheckAlt});
			this.mnuCtxtEditCheckFile.Enabled = false;
			this.mnuCtxtEditCheckFile.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_task;
			this.mnuCtxtEditCheckFile.Name = "mnuCtxtEditCheckFile";
			this.mnuCtxtEditCheckFile.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditCheckFile.Text = "Check file structure and content";
			// 
			// mnuCtxtEditCheckAll
			// 
			this.mnuCtxtEditCheckAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources._3d;
			this.mnuCtxtEditCheckAll.Name = "mnuCtxtEditCheckAll";
			this.mnuCtxtEditCheckAll.Size = new System.Drawing.Size(157, 22);
			this.mnuCtxtEditCheckAll.Text = "Everything";
			this.mnuCtxtEditCheckAll.Click += new System.EventHandler(this.mnuCtxtEditCheckAll_Click);
			// 
			// mnuCtxtEditCheckPla
			// 
			this.mnuCtxtEditCheckPla.Image = global::dortavel.geodesy.geosuite.Properties.Resources._2d;
			this.mnuCtxtEditCheckPla.Name = "mnuCtxtEditCheckPla";
			this.mnuCtxtEditCheckPla.Size = new System.Drawing.Size(157, 22);
			this.mnuCtxtEditCheckPla.Text = "Planimetry only";
			this.mnuCtxtEditCheckPla.Click += new System.EventHandler(this.mnuCtxtEditCheckPla_Click);
			// 
			// mnuCtxtEditCheckAlt
			// 
			this.mnuCtxtEditCheckAlt.Image = global::dortavel.geodesy.geosuite.Properties.Resources._1d;
			this.mnuCtxtEditCheckAlt.Name = "mnuCtxtEditCheckAlt";
			this.mnuCtxtEditCheckAlt.Size = new System.Drawing.Size(157, 22);
			this.mnuCtxtEditCheckAlt.Text = "Altimetry only";
			this.mnuCtxtEditCheckAlt.Click += new System.EventHandler(this.mnuCtxtEditCheckAlt_Click);
			// 
			// mnuCtxtEditSep4
			// 
			this.mnuCtxtEditSep4.Name = "mnuCtxtEditSep4";
			this.mnuCtxtEditSep4.Size = new System.Drawing.Size(268, 6);
			// 
			// mnuCtxtEditFont
			// 
			this.mnuCtxtEditFont.Image = global::dortavel.geodesy.geosuite.Properties.Resources.font;
			this.mnuCtxtEditFont.Name = "mnuCtxtEditFont";
			this.mnuCtxtEditFont.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditFont.Text = "Display font...";
			this.mnuCtxtEditFont.Click += new System.EventHandler(this.mnuCtxtEditFont_Click);
			// 
			// mnuCtxtEditAdjust
			// 
			this.mnuCtxtEditAdjust.Enabled = false;
			this.mnuCtxtEditAdjust.Image = global::dortavel.geodesy.geosuite.Properties.Resources.resize;
			this.mnuCtxtEditAdjust.Name = "mnuCtxtEditAdjust";
			this.mnuCtxtEditAdjust.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditAdjust.Text = "Auto-adjust selected cell(s)";
			this.mnuCtxtEditAdjust.Click += new System.EventHandler(this.mnuCtxtEditAdjust_Click);
			// 
			// mnuCtxtEditSep5
			// 
			this.mnuCtxtEditSep5.Name = "mnuCtxtEditSep5";
			this.mnuCtxtEditSep5.Size = new System.Drawing.Size(268, 6);
			// 
			// mnuCtxtEditPageSetup
			// 
			this.mnuCtxtEditPageSetup.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_layout;
			this.mnuCtxtEditPageSetup.Name = "mnuCtxtEditPageSetup";
			this.mnuCtxtEditPageSetup.Size = new System.Drawing.Size(271, 22);
			this.mnuCtxtEditPageSetup.Text = "Page setup...";
			this.mnuCtxtEditPageSetup.Click += new System.EventHandler(this.mnuCtxtEditPageSetup_Click);
			// 
			// panLinesNum
			// 
			this.panLinesNum.Dock = System.Windows.Forms.DockStyle.Left;
			this.panLinesNum.Location = new System.Drawing.Point(0, 75);
			this.panLinesNum.Name = "panLinesNum";
			this.panLinesNum.Size = new System.Drawing.Size(40, 346);
			this.panLinesNum.TabIndex = 8;
			this.panLinesNum.Visible = false;
			this.panLinesNum.Paint += new System.Windows.Forms.PaintEventHandler(this.panLinesNum_Paint);
			// 
			// webBrowser1
			// 
			this.webBrowser1.AllowWebBrowserDrop = false;
			this.webBrowser1.ContextMenuStrip = this.ctxtMnuHtml;
			this.help.SetHelpNavigator(this.webBrowser1, System.Windows.Forms.HelpNavigator.TopicId);
			this.help.SetHelpString(this.webBrowser1, "general_edit");
			this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
			this.webBrowser1.Location = new System.Drawing.Point(72, 256);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.ScriptErrorsSuppressed = true;
			this.help.SetShowHelp(this.webBrowser1, true);
			this.webBrowser1.Size = new System.Drawing.Size(192, 56);
			this.webBrowser1.TabIndex = 9;
			this.webBrowser1.Visible = false;
			this.webBrowser1.WebBrowserShortcutsEnabled = false;
			this.webBrowser1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.webBrowser1_PreviewKeyDown);
			// 
			// ctxtMnuHtml
			// 
			this.ctxtMnuHtml.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtHtmlReload,
            this.mnuCtxtHtmlSep1,
            this.mnuCtxtHtmlSaveAs,
            this.mnuCtxtHtmlSep2,
            this.mnuCtxtHtmlCopy,
            this.mnuCtxtHtmlSelectAll,
            this.mnuCtxtHtmlSep3,
            this.mnuCtxtHtmlSource,
            this.mnuCtxtHtmlFind,
            this.mnuCtxtHtmlSep4,
            this.mnuCtxtHtmlPageSetup,
            this.mnuCtxtHtmlPrintPreview,
            this.mnuCtxtHtmlPrint,
            this.mnuCtxtHtmlSep5,
            this.mnuCtxtHtmlDisplayOptions});
			this.ctxtMnuHtml.Name = "ctxtMnuGrid";
			this.ctxtMnuHtml.Size = new System.Drawing.Size(165, 254);
			// 
			// mnuCtxtHtmlReload
			// 
			this.mnuCtxtHtmlReload.Image = global::dortavel.geodesy.geosuite.Properties.Resources.arrow_double;
			this.mnuCtxtHtmlReload.Name = "mnuCtxtHtmlReload";
			this.mnuCtxtHtmlReload.Size = new System.Drawing.Size(164, 22);
			this.mnuCtxtHtmlReload.Text = "Reload";
			this.mnuCtxtHtmlReload.Click += new System.EventHandler(this.mnuCtxtHtmlReload_Click);
			// 
			// mnuCtxtHtmlSep1
			// 
			this.mnuCtxtHtmlSep1.Name = "mnuCtxtHtmlSep1";
			this.mnuCtxtHtmlSep1.Size = new System.Drawing.Size(161, 6);
			// 
			// mnuCtxtHtmlSaveAs
			// 
			this.mnuCtxtHtmlSaveAs.Image = global::dortavel.geodesy.geosuite.Properties.Resources.save_as;
			this.mnuCtxtHtmlSaveAs.Name = "mnuCtxtHtmlSaveAs";
			this.mnuCtxtHtmlSaveAs.Size = new System.Drawing.Size(164, 22);
			this.mnuCtxtHtmlSaveAs.Text = "Save as...";
			this.mnuCtxtHtmlSaveAs.Click += new System.EventHandler(this.mnuCtxtHtmlSaveAs_Click);
			// 
			// mnuCtxtHtmlSep2
			// 
			this.mnuCtxtHtmlSep2.Name = "mnuCtxtHtmlSep2";
			this.mnuCtxtHtmlSep2.Size = new System.Drawing.Size(161, 6);
			// 
			// mnuCtxtHtmlCopy
			// 
			this.mnuCtxtHtmlCopy.Enabled = false;
			this.mnuCtxtHtmlCopy.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_copy;
			this.mnuCtxtHtmlCopy.Name = "mnuCtxtHtmlCopy";
			this.mnuCtxtHtmlCopy.Size = new System.Drawing.Size(164, 22);
			this.mnuCtxtHtmlCopy.Text = "Copy";
			this.mnuCtxtHtmlCopy.Click += new System.EventHandler(this.mnuCtxtHtmlCopy_Click);
			// 
			// mnuCtxtHtmlSelectAll
			// 
			this.mnuCtxtHtmlSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("mnuCtxtHtmlSelectAll.Image")));
			this.mnuCtxtHtmlSelectAll.Name = "mnuCtxtHtmlSelectAll";
			this.mnuCtxtHtmlSelectAll.Size = new System.Drawing.Size(164, 22);
			this.mnuCtxtHtmlSelectAll.Text = "Select all";
			this.mnuCtxtHtmlSelectAll.Click += new System.EventHandler(this.mnuCtxtHtmlSelectAll_Click);
			// 
			// mnuCtxtHtmlSep3
			// 
			this.mnuCtxtHtmlSep3.Name = "mnuCtxtHtmlSep3";
			this.mnuCtxtHtmlSep3.Size = new System.Drawing.Size(161, 6);
			// 
			// mnuCtxtHtmlSource
			// 
			this.mnuCtxtHtmlSource.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_code;
			this.mnuCtxtHtmlSource.Name = "mnuCtxtHtmlSource";
			this.mnuCtxtHtmlSource.Size = new System.Drawing.Size(164, 22);
			this.mnuCtxtHtmlSource.Text = "View source";
			this.mnuCtxtHtmlSource.Click += new System.EventHandler(this.mnuCtxtHtmlSource_Click);
			// 
			// mnuCtxtHtmlFind
			// 
			this.mnuCtxtHtmlFind.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtHtmlFindFind,
            this.mnuCtxtHtmlFindSep,
            this.mnuCtxtHtmlFindNext,
            this.mnuCtxtHtmlFindPrevious});
			this.mnuCtxtHtmlFind.Image = global::dortavel.geodesy.geosuite.Properties.Resources.find;
			this.mnuCtxtHtmlFind.Name = "mnuCtxtHtmlFind";
			this.mnuCtxtHtmlFind.Size = new System.Drawing.Size(164, 22);
			this.mnuCtxtHtmlFind.Text = "Find";
			// 
			// mnuCtxtHtmlFindFind
			// 
			this.mnuCtxtHtmlFindFind.Image = global::dortavel.geodesy.geosuite.Properties.Resources.find;
			this.mnuCtxtHtmlFindFind.Name = "mnuCtxtHtmlFindFind";
			this.mnuCtxtHtmlFindFind.Size = new System.Drawing.Size(145, 22);
			this.mnuCtxtHtmlFindFind.Text = "Quick find...";
			this.mnuCtxtHtmlFindFind.Click += new System.EventHandler(this.mnuCtxtHtmlFindFind_Click);
			// 
			// mnuCtxtHtmlFindSep
			// 
			this.mnuCtxtHtmlFindSep.Name = "mnuCtxtHtmlFindSep";
			this.mnuCtxtHtmlFindSep.Size = new System.Drawing.Size(142, 6);
			// 
			// mnuCtxtHtmlFindNext
			// 
			this.mnuCtxtHtmlFindNext.Enabled = false;
			this.mnuCtxtHtmlFindNext.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_next;
			this.mnuCtxtHtmlFindNext.Name = "mnuCtxtHtmlFindNext";
			this.mnuCtxtHtmlFindNext.Size = new System.Drawing.Size(145, 22);
			this.mnuCtxtHtmlFindNext.Text = "Find next";
			this.mnuCtxtHtmlFindNext.Click += new System.EventHandler(this.mnuCtxtHtmlFindNext_Click);
			// 
			// mnuCtxtHtmlFindPrevious
			// 
			this.mnuCtxtHtmlFindPrevious.Enabled = false;
			this.mnuCtxtHtmlFindPrevious.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_prev;
			this.mnuCtxtHtmlFindPrevious.Name = "mnuCtxtHtmlFindPrevious";
			this.mnuCtxtHtmlFindPrevious.Size = new System.Drawing.Size(145, 22);
			this.mnuCtxtHtmlFindPrevious.Text = "Find previous";
			this.mnuCtxtHtmlFindPrevious.Visible = false;
			this.mnuCtxtHtmlFindPrevious.Click += new System.EventHandler(this.mnuCtxtHtmlFindPrevious_Click);
			// 
			// mnuCtxtHtmlSep4
			// 
			this.mnuCtxtHtmlSep4.Name = "mnuCtxtHtmlSep4";
			this.mnuCtxtHtmlSep4.Size = new System.Drawing.Size(161, 6);
			// 
			// mnuCtxtHtmlPageSetup
			// 
			this.mnuCtxtHtmlPageSetup.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_layout;
			this.mnuCtxtHtmlPageSetup.Name = "mnuCtxtHtmlPageSetup";
			this.mnuCtxtHtmlPageSetup.Size = new System.Drawing.Size(164, 22);
			this.mnuCtxtHtmlPageSetup.Text = "Page setup...";
			this.mnuCtxtHtmlPageSetup.Click += new System.EventHandler(this.mnuCtxtHtmlPageSetup_Click);
			// 
			// mnuCtxtHtmlPrintPreview
			// 
			this.mnuCtxtHtmlPrintPreview.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_search;
			this.mnuCtxtHtmlPrintPreview.Name = "mnuCtxtHtmlPrintPreview";
			this.mnuCtxtHtmlPrintPreview.Size = new System.Drawing.Size(164, 22);
			this.mnuCtxtHtmlPrintPreview.Text = "Print preview...";
			this.mnuCtxtHtmlPrintPreview.Click += new System.EventHandler(this.mnuCtxtHtmlPrintPreview_Click);
			// 
			// mnuCtxtHtmlPrint
			// 
			this.mnuCtxtHtmlPrint.Image = global::dortavel.geodesy.geosuite.Properties.Resources.printer;
			this.mnuCtxtHtmlPrint.Name = "mnuCtxtHtmlPrint";
			this.mnuCtxtHtmlPrint.Size = new System.Drawing.Size(164, 22);
			this.mnuCtxtHtmlPrint.Text = "Print...";
			this.mnuCtxtHtmlPrint.Click += new System.EventHandler(this.mnuCtxtHtmlPrint_Click);
			// 
			// mnuCtxtHtmlSep5
			// 
			this.mnuCtxtHtmlSep5.Name = "mnuCtxtHtmlSep5";
			this.mnuCtxtHtmlSep5.Size = new System.Drawing.Size(161, 6);
			this.mnuCtxtHtmlSep5.Visible = false;
			// 
			// mnuCtxtHtmlDisplayOptions
			// 
			this.mnuCtxtHtmlDisplayOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtHtmlDisplayArrows,
            this.mnuCtxtHtmlDisplayScale});
			this.mnuCtxtHtmlDisplayOptions.Image = global::dortavel.geodesy.geosuite.Properties.Resources.map_edit;
			this.mnuCtxtHtmlDisplayOptions.Name = "mnuCtxtHtmlDisplayOptions";
			this.mnuCtxtHtmlDisplayOptions.Size = new System.Drawing.Size(164, 22);
			this.mnuCtxtHtmlDisplayOptions.Text = "Display options...";
			this.mnuCtxtHtmlDisplayOptions.Visible = false;
			// 
			// mnuCtxtHtmlDisplayArrows
			// 
			this.mnuCtxtHtmlDisplayArrows.CheckOnClick = true;
			this.mnuCtxtHtmlDisplayArrows.Name = "mnuCtxtHtmlDisplayArrows";
			this.mnuCtxtHtmlDisplayArrows.Size = new System.Drawing.Size(158, 22);
			this.mnuCtxtHtmlDisplayArrows.Text = "Vectors (arrows)";
			this.mnuCtxtHtmlDisplayArrows.Click += new System.EventHandler(this.mnuCtxtHtmlDisplayArrows_Click);
			// 
			// mnuCtxtHtmlDisplayScale
			// 
			this.mnuCtxtHtmlDisplayScale.Enabled = false;
			this.mnuCtxtHtmlDisplayScale.Name = "mnuCtxtHtmlDisplayScale";
			this.mnuCtxtHtmlDisplayScale.Size = new System.Drawing.Size(158, 22);
			this.mnuCtxtHtmlDisplayScale.Text = "Scale...";
			this.mnuCtxtHtmlDisplayScale.Click += new System.EventHandler(this.mnuCtxtHtmlDisplayScale_Click);
			// 
			// tsLtopDat
			// 
			this.tsLtopDat.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnLtopDatEdit,
            this.btnLnausOptEdit,
            this.btnLtopDatExec,
            this.btnLnausOptExec});
			this.tsLtopDat.Location = new System.Drawing.Point(0, 25);
			this.tsLtopDat.Name = "tsLtopDat";
			this.tsLtopDat.Size = new System.Drawing.Size(745, 25);
			this.tsLtopDat.TabIndex = 11;
			this.tsLtopDat.Text = "toolStrip1";
			// 
			// btnLtopDatEdit
			// 
			this.btnLtopDatEdit.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calc_ltop;
			this.btnLtopDatEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnLtopDatEdit.Name = "btnLtopDatEdit";
			this.btnLtopDatEdit.Size = new System.Drawing.Size(204, 22);
			this.btnLtopDatEdit.Text = "Open/edit with LTOP for GeoSuite";
			this.btnLtopDatEdit.Visible = false;
			this.btnLtopDatEdit.Click += new System.EventHandler(this.btnLtopDatEdit_Click);
			// 
			// btnLnausOptEdit
			// 
			this.btnLnausOptEdit.Image = global::dortavel.geodesy.geosuite.Properties.Resources.dini03;
			this.btnLnausOptEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnLnausOptEdit.Name = "btnLnausOptEdit";
			this.btnLnausOptEdit.Size = new System.Drawing.Size(215, 22);
			this.btnLnausOptEdit.Text = "Open/edit with LNAUS for GeoSuite";
			this.btnLnausOptEdit.Visible = false;
			this.btnLnausOptEdit.Click += new System.EventHandler(this.btnLnausOptEdit_Click);
			// 
			// btnLtopDatExec
			// 
			this.btnLtopDatExec.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application_run;
			this.btnLtopDatExec.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnLtopDatExec.Name = "btnLtopDatExec";
			this.btnLtopDatExec.Size = new System.Drawing.Size(144, 22);
			this.btnLtopDatExec.Text = "Execute with LTOP.exe";
			this.btnLtopDatExec.Visible = false;
			this.btnLtopDatExec.Click += new System.EventHandler(this.btnLtopDatExec_Click);
			// 
			// btnLnausOptExec
			// 
			this.btnLnausOptExec.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application_run;
			this.btnLnausOptExec.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnLnausOptExec.Name = "btnLnausOptExec";
			this.btnLnausOptExec.Size = new System.Drawing.Size(155, 22);
			this.btnLnausOptExec.Text = "Execute with LNAUS.exe";
			this.btnLnausOptExec.Visible = false;
			this.btnLnausOptExec.Click += new System.EventHandler(this.btnLnausOptExec_Click);
			// 
			// tsCalc
			// 
			this.tsCalc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblCalcInfo,
            this.lblCalcDetails,
            this.btnSep0,
            this.btnCalcInput,
            this.btnCalcOutput,
            this.btnCalcReport,
            this.btnCalcLog,
            this.btnCalcDifferences,
            this.btnCalcCad,
            this.btnSep1,
            this.btnCalcEdit,
            this.btnCalcSave,
            this.btnCalcSaveAll,
            this.btnSep2,
            this.btnCalcRemove});
			this.tsCalc.Location = new System.Drawing.Point(0, 50);
			this.tsCalc.Name = "tsCalc";
			this.tsCalc.Size = new System.Drawing.Size(745, 25);
			this.tsCalc.TabIndex = 10;
			// 
			// lblCalcInfo
			// 
			this.lblCalcInfo.Name = "lblCalcInfo";
			this.lblCalcInfo.Size = new System.Drawing.Size(111, 22);
			this.lblCalcInfo.Text = "Current calculation:";
			// 
			// lblCalcDetails
			// 
			this.lblCalcDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCalcDetails.Name = "lblCalcDetails";
			this.lblCalcDetails.Size = new System.Drawing.Size(55, 22);
			this.lblCalcDetails.Text = "(details)";
			// 
			// btnSep0
			// 
			this.btnSep0.Name = "btnSep0";
			this.btnSep0.Size = new System.Drawing.Size(6, 25);
			// 
			// btnCalcInput
			// 
			this.btnCalcInput.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCalcInput.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_move;
			this.btnCalcInput.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCalcInput.Name = "btnCalcInput";
			this.btnCalcInput.Size = new System.Drawing.Size(23, 22);
			this.btnCalcInput.Text = "Show input file";
			this.btnCalcInput.Click += new System.EventHandler(this.btnCalcInput_Click);
			// 
			// btnCalcOutput
			// 
			this.btnCalcOutput.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCalcOutput.Image = global::dortavel.geodesy.geosuite.Properties.Resources.script_move;
			this.btnCalcOutput.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCalcOutput.Name = "btnCalcOutput";
			this.btnCalcOutput.Size = new System.Drawing.Size(23, 22);
			this.btnCalcOutput.Text = "Show output file";
			this.btnCalcOutput.Click += new System.EventHandler(this.btnCalcOutput_Click);
			// 
			// btnCalcReport
			// 
			this.btnCalcReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCalcReport.Image = global::dortavel.geodesy.geosuite.Properties.Resources.report;
			this.btnCalcReport.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCalcReport.Name = "btnCalcReport";
			this.btnCalcReport.Size = new System.Drawing.Size(23, 22);
			this.btnCalcReport.Text = "Show report";
			this.btnCalcReport.Click += new System.EventHandler(this.btnCalcReport_Click);
			// 
			// btnCalcLog
			// 
			this.btnCalcLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCalcLog.Image = global::dortavel.geodesy.geosuite.Properties.Resources.script_text;
			this.btnCalcLog.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCalcLog.Name = "btnCalcLog";
			this.btnCalcLog.Size = new System.Drawing.Size(23, 22);
			this.btnCalcLog.Click += new System.EventHandler(this.btnCalcLog_Click);
			// 
			// btnCalcDifferences
			// 
			this.btnCalcDifferences.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCalcDifferences.Image = global::dortavel.geodesy.geosuite.Properties.Resources.docs;
			this.btnCalcDifferences.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCalcDifferences.Name = "btnCalcDifferences";
			this.btnCalcDifferences.Size = new System.Drawing.Size(23, 22);
			this.btnCalcDifferences.Text = "Show differences";
			this.btnCalcDifferences.Click += new System.EventHandler(this.btnCalcDifferences_Click);
			// 
			// btnCalcCad
			// 
			this.btnCalcCad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCalcCad.Image = global::dortavel.geodesy.geosuite.Properties.Resources.ruler;
			this.btnCalcCad.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCalcCad.Name = "btnCalcCad";
			this.btnCalcCad.Size = new System.Drawing.Size(23, 22);
			this.btnCalcCad.Click += new System.EventHandler(this.btnCalcCad_Click);
			// 
			// btnSep1
			// 
			this.btnSep1.Name = "btnSep1";
			this.btnSep1.Size = new System.Drawing.Size(6, 25);
			// 
			// btnCalcEdit
			// 
			this.btnCalcEdit.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calculator_edit;
			this.btnCalcEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCalcEdit.Name = "btnCalcEdit";
			this.btnCalcEdit.Size = new System.Drawing.Size(94, 22);
			this.btnCalcEdit.Text = "Edit/restart...";
			this.btnCalcEdit.Click += new System.EventHandler(this.btnCalcEdit_Click);
			// 
			// btnCalcSave
			// 
			this.btnCalcSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCalcSave.Image = global::dortavel.geodesy.geosuite.Properties.Resources.save;
			this.btnCalcSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCalcSave.Name = "btnCalcSave";
			this.btnCalcSave.Size = new System.Drawing.Size(23, 22);
			this.btnCalcSave.Click += new System.EventHandler(this.btnCalcSave_Click);
			// 
			// btnCalcSaveAll
			// 
			this.btnCalcSaveAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCalcSaveAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.save_all;
			this.btnCalcSaveAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCalcSaveAll.Name = "btnCalcSaveAll";
			this.btnCalcSaveAll.Size = new System.Drawing.Size(23, 22);
			this.btnCalcSaveAll.Click += new System.EventHandler(this.btnCalcSaveAll_Click);
			// 
			// btnSep2
			// 
			this.btnSep2.Name = "btnSep2";
			this.btnSep2.Size = new System.Drawing.Size(6, 25);
			// 
			// btnCalcRemove
			// 
			this.btnCalcRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCalcRemove.Image = global::dortavel.geodesy.geosuite.Properties.Resources.bin_full;
			this.btnCalcRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCalcRemove.Name = "btnCalcRemove";
			this.btnCalcRemove.Size = new System.Drawing.Size(23, 22);
			this.btnCalcRemove.Click += new System.EventHandler(this.btnCalcClose_Click);
			// 
			// tmrVScroll
			// 
			this.tmrVScroll.Interval = 300;
			this.tmrVScroll.Tick += new System.EventHandler(this.tmrVScroll_Tick);
			// 
			// tsRinex
			// 
			this.tsRinex.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnRinexEdit});
			this.tsRinex.Location = new System.Drawing.Point(0, 0);
			this.tsRinex.Name = "tsRinex";
			this.tsRinex.Size = new System.Drawing.Size(745, 25);
			this.tsRinex.TabIndex = 12;
			this.tsRinex.Text = "toolStrip1";
			// 
			// btnRinexEdit
			// 
			this.btnRinexEdit.Image = global::dortavel.geodesy.geosuite.Properties.Resources.envelope_edit;
			this.btnRinexEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnRinexEdit.Name = "btnRinexEdit";
			this.btnRinexEdit.Size = new System.Drawing.Size(130, 22);
			this.btnRinexEdit.Text = "Edit RINEX header...";
			this.btnRinexEdit.Click += new System.EventHandler(this.btnRinexEdit_Click);
			// 
			// gridEdit1
			// 
			this.gridEdit1.AllowDrop = true;
			this.gridEdit1.BackColor = System.Drawing.SystemColors.Control;
			this.gridEdit1.ContextMenuStrip = this.ctxtMnuEdit;
			this.help.SetHelpNavigator(this.gridEdit1, System.Windows.Forms.HelpNavigator.TopicId);
			this.help.SetHelpString(this.gridEdit1, "general_edit");
			this.gridEdit1.Location = new System.Drawing.Point(80, 136);
			this.gridEdit1.Name = "gridEdit1";
			this.help.SetShowHelp(this.gridEdit1, true);
			this.gridEdit1.Size = new System.Drawing.Size(248, 104);
			this.gridEdit1.TabIndex = 5;
			this.gridEdit1.Visible = false;
			this.gridEdit1.CellValueChanged += new dortavel.geodesy.fileeditor.GridEdit.CellValueChangedEventHandler(this.gridEdit1_CellValueChanged);
			this.gridEdit1.CellFocusChanged += new dortavel.geodesy.fileeditor.GridEdit.CellFocusChangedEventHandler(this.gridEdit1_CellFocusChanged);
			this.gridEdit1.SelectionChanged += new dortavel.geodesy.fileeditor.GridEdit.SelectionChangedEventHandler(this.gridEdit1_SelectionChanged);
			this.gridEdit1.CellEditStarted += new dortavel.geodesy.fileeditor.GridEdit.CellEditStartedEventHandler(this.gridEdit1_CellEditStarted);
			this.gridEdit1.CellEditEnded += new dortavel.geodesy.fileeditor.GridEdit.CellEditEndedEventHandler(this.gridEdit1_CellEditEnded);
			this.gridEdit1.RowInserted += new dortavel.geodesy.fileeditor.GridEdit.RowInsertedEventHandler(this.gridEdit1_RowInserted);
			this.gridEdit1.RowRemoved += new dortavel.geodesy.fileeditor.GridEdit.RowRemovedEventHandler(this.gridEdit1_RowRemoved);
			this.gridEdit1.VerticallyScrolled += new dortavel.geodesy.fileeditor.GridEdit.VerticalScrollEventHandler(this.gridEdit1_VerticalScroll);
			this.gridEdit1.Progressing += new dortavel.geodesy.fileeditor.GridEdit.ProgressingEventHandler(this.gridEdit1_Progressing);
			this.gridEdit1.HistoryChange += new System.EventHandler(this.gridEdit1_HistoryChange);
			this.gridEdit1.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridEdit1_DragDrop);
			this.gridEdit1.DragEnter += new System.Windows.Forms.DragEventHandler(this.gridEdit1_DragEnter);
			// 
			// FileWindow
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(745, 443);
			this.Controls.Add(this.richTextBox1);
			this.Controls.Add(this.panLinesNum);
			this.Controls.Add(this.webBrowser1);
			this.Controls.Add(this.gridEdit1);
			this.Controls.Add(this.tsCalc);
			this.Controls.Add(this.tsLtopDat);
			this.Controls.Add(this.tsRinex);
			this.Controls.Add(this.statusStrip);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.help.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.help.SetHelpString(this, "");
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FileWindow";
			this.help.SetShowHelp(this, true);
			this.TabPageContextMenuStrip = this.ctxtMnuFileWindow;
			this.Text = "FileWindow";
			this.Activated += new System.EventHandler(this.FileWindow_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FileWindow_FormClosing);
			this.Load += new System.EventHandler(this.FileWindow_Load);
			this.ctxtMnuFileWindow.ResumeLayout(false);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ctxtMnuEdit.ResumeLayout(false);
			this.ctxtMnuHtml.ResumeLayout(false);
			this.tsLtopDat.ResumeLayout(false);
			this.tsLtopDat.PerformLayout();
			this.tsCalc.ResumeLayout(false);
			this.tsCalc.PerformLayout();
			this.tsRinex.ResumeLayout(false);
			this.tsRinex.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
