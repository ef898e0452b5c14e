namespace dortavel.geodesy.drawing
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;

    partial class Drawing2D
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Drawing2D));
            this.tStrip = new System.Windows.Forms.ToolStrip();
            this.btnPin = new System.Windows.Forms.ToolStripButton();
            this.tSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSelect = new System.Windows.Forms.ToolStripButton();
            this.btnPan = new System.Windows.Forms.ToolStripButton();
            this.btnGoto = new System.Windows.Forms.ToolStripButton();
            this.btnQuery = new System.Windows.Forms.ToolStripButton();
            this.tSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnZoomIn = new System.Windows.Forms.ToolStripButton();
            this.btnZoomOut = new System.Windows.Forms.ToolStripButton();
            this.btnZoomAll = new System.Windows.Forms.ToolStripButton();
            this.txtScale = new System.Windows.Forms.ToolStripTextBox();
            this.btnZoomPrev = new System.Windows.Forms.ToolStripButton();
            this.btnZoomNext = new System.Windows.Forms.ToolStripButton();
            this.tSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnMeasure = new System.Windows.Forms.ToolStripButton();
            this.txtMeasure = new System.Windows.Forms.ToolStripTextBox();
            this.tSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnLayers = new System.Windows.Forms.ToolStripButton();
            this.btnDortavel = new System.Windows.Forms.ToolStripButton();
            this.btnLegend = new System.Windows.Forms.ToolStripButton();
            this.btnNorth = new System.Windows.Forms.ToolStripButton();
            this.tSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnWmsAdd = new System.Windows.Forms.ToolStripButton();
            this.btnSearch = new System.Windows.Forms.ToolStripButton();
            this.tsSep8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnMoveUp = new System.Windows.Forms.ToolStripButton();
            this.btnMoveDown = new System.Windows.Forms.ToolStripButton();
            this.btnRename = new System.Windows.Forms.ToolStripButton();
            this.btnFilter = new System.Windows.Forms.ToolStripButton();
            this.btnCopy = new System.Windows.Forms.ToolStripButton();
            this.btnRemove = new System.Windows.Forms.ToolStripButton();
            this.tsSep7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExport = new System.Windows.Forms.ToolStripButton();
            this.btnPrintSetup = new System.Windows.Forms.ToolStripButton();
            this.btnPrint = new System.Windows.Forms.ToolStripButton();
            this.tsSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDisplayProperties = new System.Windows.Forms.ToolStripButton();
            this.btnColors = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnColorsDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.btnColorsUserDefined = new System.Windows.Forms.ToolStripMenuItem();
            this.btnColorsSep = new System.Windows.Forms.ToolStripSeparator();
            this.btnColorsSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.btnOptions = new System.Windows.Forms.ToolStripButton();
            this.tSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnRegen = new System.Windows.Forms.ToolStripButton();
            this.btnAbort = new System.Windows.Forms.ToolStripButton();
            this.btnRefresh = new System.Windows.Forms.ToolStripButton();
            this.btnCache = new System.Windows.Forms.ToolStripButton();
            this.btnMergeCache = new System.Windows.Forms.ToolStripButton();
            this.sStrip = new System.Windows.Forms.StatusStrip();
            this.lblCoords = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblSelection = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblObjects = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblBgInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.pbBackground = new System.Windows.Forms.ToolStripProgressBar();
            this.tmrAutoPan = new System.Windows.Forms.Timer(this.components);
            this.ilLayers = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tvLayers = new System.Windows.Forms.TreeView();
            this.ctxtMnuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCtxtTreeHideLayers = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtTreeDortavel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtTreeSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtTreeOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.panLegend = new System.Windows.Forms.Panel();
            this.tlpLegend = new System.Windows.Forms.TableLayoutPanel();
            this.picDraw = new System.Windows.Forms.PictureBox();
            this.ctxtMnuDrawing = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCtxtDrawObjects = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtDrawRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawRegen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtDrawZoomAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawZoomIn = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawZoomOut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawPan = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawGoto = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawMeasure = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtDrawShowLayers = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawShowLegend = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawShowNorth = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtDrawWmsAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtDrawExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawPageSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtDrawSaveColors = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtDrawAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCtxtViewShow = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtViewLabel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtViewZoomAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtViewSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtViewTranslate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtViewTransLv95p = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtViewTransLv95m = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtViewTransSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtViewTransLv03p = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtViewTransLv03m = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtViewTransSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtViewTransNone = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtViewTransCustom = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtViewSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtViewFileEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtViewExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtViewSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtViewDortavel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtViewSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtViewProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuLayer = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCtxtLayerShow = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtLayerLabel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtLayerFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtLayerFilterRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtLayerZoomAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtLayerSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtLayerRename = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtLayerDuplicate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtLayerRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtLayerSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtLayerExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtLayerSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtLayerHarmScale = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtLayerSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtLayerWmsCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtLayerWmsInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtLayerProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuWms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCtxtWmsShow = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtWmsZoomAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtWmsSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtWmsAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtWmsClear = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtWmsSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtWmsProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.tStrip.SuspendLayout();
            this.sStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.ctxtMnuTree.SuspendLayout();
            this.panLegend.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDraw)).BeginInit();
            this.ctxtMnuDrawing.SuspendLayout();
            this.ctxtMnuView.SuspendLayout();
            this.ctxtMnuLayer.SuspendLayout();
            this.ctxtMnuWms.SuspendLayout();
            this.SuspendLayout();
            // 
            // tStrip
            // 
            this.tStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPin,
            this.tSep0,
            this.btnSelect,
            this.btnPan,
            this.btnGoto,
            this.btnQuery,
            this.tSep1,
            this.btnZoomIn,
            this.btnZoomOut,
            this.btnZoomAll,
            this.txtScale,
            this.btnZoomPrev,
            this.btnZoomNext,
            this.tSep2,
            this.btnMeasure,
            this.txtMeasure,
            this.tSep3,
            this.btnLayers,
            this.btnDortavel,
            this.btnLegend,
            this.btnNorth,
            this.tSep5,
            this.btnWmsAdd,
            this.btnSearch,
            this.tsSep8,
            this.btnMoveUp,
            this.btnMoveDown,
            this.btnRename,
            this.btnFilter,
            this.btnCopy,
            this.btnRemove,
            this.tsSep7,
            this.btnExport,
            this.btnPrintSetup,
            this.btnPrint,
            this.tsSep5,
            this.btnDisplayProperties,
            this.btnColors,
            this.btnOptions,
            this.tSep4,
            this.btnRegen,
            this.btnAbort,
            this.btnRefresh,
            this.btnCache,
            this.btnMergeCache});
            this.tStrip.Location = new System.Drawing.Point(0, 0);
            this.tStrip.Name = "tStrip";
            this.tStrip.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.tStrip.Size = new System.Drawing.Size(1190, 25);
            this.tStrip.TabIndex = 1;
            this.tStrip.Text = "toolStrip1";
            // 
            // btnPin
            // 
            this.btnPin.Checked = true;
            this.btnPin.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnPin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPin.Image = global::dortavel.geodesy.drawing.Properties.Resources.application_dock_tab;
            this.btnPin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPin.Name = "btnPin";
            this.btnPin.Size = new System.Drawing.Size(23, 22);
            this.btnPin.Text = "toolStripButton1";
            this.btnPin.Click += new System.EventHandler(this.btnPin_Click);
            // 
            // tSep0
            // 
            this.tSep0.Name = "tSep0";
            this.tSep0.Size = new System.Drawing.Size(6, 25);
            this.tSep0.Visible = false;
            // 
            // btnSelect
            // 
            this.btnSelect.Checked = true;
            this.btnSelect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSelect.Image = global::dortavel.geodesy.drawing.Properties.Resources.cursor;
            this.btnSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(23, 22);
            this.btnSelect.Text = "btnSelect";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnPan
            // 
            this.btnPan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPan.Image = global::dortavel.geodesy.drawing.Properties.Resources.arrow_move;
            this.btnPan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPan.Name = "btnPan";
            this.btnPan.Size = new System.Drawing.Size(23, 22);
            this.btnPan.Text = "btnPan";
            this.btnPan.Click += new System.EventHandler(this.btnPan_Click);
            // 
            // btnGoto
            // 
            this.btnGoto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnGoto.Image = global::dortavel.geodesy.drawing.Properties.Resources.arrow_goto;
            this.btnGoto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnGoto.Name = "btnGoto";
            this.btnGoto.Size = new System.Drawing.Size(23, 22);
            this.btnGoto.Click += new System.EventHandler(this.btnGoto_Click);
            // 
            // btnQuery
            // 
            this.btnQuery.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnQuery.Enabled = false;
            this.btnQuery.Image = global::dortavel.geodesy.drawing.Properties.Resources.information_balloon;
            this.btnQuery.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(23, 22);
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // tSep1
            // 
            this.tSep1.Name = "tSep1";
            this.tSep1.Size = new System.Drawing.Size(6, 25);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomIn.Image = global::dortavel.geodesy.drawing.Properties.Resources.zoom_in;
            this.btnZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(23, 22);
            this.btnZoomIn.Text = "btnZoomIn";
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomOut.Image = global::dortavel.geodesy.drawing.Properties.Resources.zoom_out;
            this.btnZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(23, 22);
            this.btnZoomOut.Text = "btnZoomOut";
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // btnZoomAll
            // 
            this.btnZoomAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomAll.Image = global::dortavel.geodesy.drawing.Properties.Resources.application_resize;
            this.btnZoomAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomAll.Name = "btnZoomAll";
            this.btnZoomAll.Size = new System.Drawing.Size(23, 22);
            this.btnZoomAll.Text = "btnZoomAll";
            this.btnZoomAll.Click += new System.EventHandler(this.btnZoomAll_Click);
            // 
            // txtScale
            // 
            this.txtScale.Name = "txtScale";
            this.txtScale.Size = new System.Drawing.Size(100, 25);
            this.txtScale.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtScale_KeyDown);
            // 
            // btnZoomPrev
            // 
            this.btnZoomPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomPrev.Enabled = false;
            this.btnZoomPrev.Image = global::dortavel.geodesy.drawing.Properties.Resources.zoom_prev;
            this.btnZoomPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomPrev.Name = "btnZoomPrev";
            this.btnZoomPrev.Size = new System.Drawing.Size(23, 22);
            this.btnZoomPrev.Click += new System.EventHandler(this.btnZoomPrev_Click);
            // 
            // btnZoomNext
            // 
            this.btnZoomNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomNext.Enabled = false;
            this.btnZoomNext.Image = global::dortavel.geodesy.drawing.Properties.Resources.zoom_next;
            this.btnZoomNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomNext.Name = "btnZoomNext";
            this.btnZoomNext.Size = new System.Drawing.Size(23, 22);
            this.btnZoomNext.Text = "toolStripButton2";
            this.btnZoomNext.Click += new System.EventHandler(this.btnZoomNext_Click);
            // 
            // tSep2
            // 
            this.tSep2.Name = "tSep2";
            this.tSep2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnMeasure
            // 
            this.btnMeasure.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnMeasure.Image = global::dortavel.geodesy.drawing.Properties.Resources.ruler_triangle;
            this.btnMeasure.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMeasure.Name = "btnMeasure";
            this.btnMeasure.Size = new System.Drawing.Size(23, 22);
            this.btnMeasure.Text = "btnMeasure";
            this.btnMeasure.Click += new System.EventHandler(this.btnMeasure_Click);
            // 
            // txtMeasure
            // 
            this.txtMeasure.Name = "txtMeasure";
            this.txtMeasure.ReadOnly = true;
            this.txtMeasure.Size = new System.Drawing.Size(100, 25);
            this.txtMeasure.Visible = false;
            // 
            // tSep3
            // 
            this.tSep3.Name = "tSep3";
            this.tSep3.Size = new System.Drawing.Size(6, 25);
            // 
            // btnLayers
            // 
            this.btnLayers.Checked = true;
            this.btnLayers.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnLayers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLayers.Image = global::dortavel.geodesy.drawing.Properties.Resources.sidebar;
            this.btnLayers.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLayers.Name = "btnLayers";
            this.btnLayers.Size = new System.Drawing.Size(23, 22);
            this.btnLayers.Click += new System.EventHandler(this.btnLayers_Click);
            // 
            // btnDortavel
            // 
            this.btnDortavel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDortavel.Image = global::dortavel.geodesy.drawing.Properties.Resources.switzerland;
            this.btnDortavel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDortavel.Name = "btnDortavel";
            this.btnDortavel.Size = new System.Drawing.Size(23, 22);
            this.btnDortavel.Click += new System.EventHandler(this.btnDortavel_Click);
            // 
            // btnLegend
            // 
            this.btnLegend.Checked = true;
            this.btnLegend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnLegend.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLegend.Enabled = false;
            this.btnLegend.Image = global::dortavel.geodesy.drawing.Properties.Resources.infocard;
            this.btnLegend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLegend.Name = "btnLegend";
            this.btnLegend.Size = new System.Drawing.Size(23, 22);
            this.btnLegend.Text = "toolStripButton1";
            this.btnLegend.Click += new System.EventHandler(this.btnLegend_Click);
            // 
            // btnNorth
            // 
            this.btnNorth.Checked = true;
            this.btnNorth.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnNorth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNorth.Image = global::dortavel.geodesy.drawing.Properties.Resources.nav_up;
            this.btnNorth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNorth.Name = "btnNorth";
            this.btnNorth.Size = new System.Drawing.Size(23, 22);
            this.btnNorth.Text = "North arrow";
            this.btnNorth.Click += new System.EventHandler(this.btnNorth_Click);
            // 
            // tSep5
            // 
            this.tSep5.Name = "tSep5";
            this.tSep5.Size = new System.Drawing.Size(6, 25);
            // 
            // btnWmsAdd
            // 
            this.btnWmsAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnWmsAdd.Image = global::dortavel.geodesy.drawing.Properties.Resources.globe_add;
            this.btnWmsAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnWmsAdd.Name = "btnWmsAdd";
            this.btnWmsAdd.Size = new System.Drawing.Size(23, 22);
            this.btnWmsAdd.Text = "toolStripButton1";
            this.btnWmsAdd.Click += new System.EventHandler(this.btnWmsAdd_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSearch.Image = global::dortavel.geodesy.drawing.Properties.Resources.find;
            this.btnSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(23, 22);
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // tsSep8
            // 
            this.tsSep8.Name = "tsSep8";
            this.tsSep8.Size = new System.Drawing.Size(6, 25);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnMoveUp.Enabled = false;
            this.btnMoveUp.Image = global::dortavel.geodesy.drawing.Properties.Resources.arrow_90;
            this.btnMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(23, 22);
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnMoveDown.Enabled = false;
            this.btnMoveDown.Image = global::dortavel.geodesy.drawing.Properties.Resources.arrow_270;
            this.btnMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(23, 22);
            this.btnMoveDown.Text = "toolStripButton2";
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnRename
            // 
            this.btnRename.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRename.Enabled = false;
            this.btnRename.Image = global::dortavel.geodesy.drawing.Properties.Resources.rename;
            this.btnRename.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRename.Name = "btnRename";
            this.btnRename.Size = new System.Drawing.Size(23, 22);
            this.btnRename.Text = "toolStripButton1";
            this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
            // 
            // btnFilter
            // 
            this.btnFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFilter.Enabled = false;
            this.btnFilter.Image = global::dortavel.geodesy.drawing.Properties.Resources.funnel;
            this.btnFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(23, 22);
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCopy.Enabled = false;
            this.btnCopy.Image = global::dortavel.geodesy.drawing.Properties.Resources.layer_add;
            this.btnCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(23, 22);
            this.btnCopy.Text = "toolStripButton1";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemove.Enabled = false;
            this.btnRemove.Image = global::dortavel.geodesy.drawing.Properties.Resources.layer_remove;
            this.btnRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(23, 22);
            this.btnRemove.Text = "toolStripButton1";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // tsSep7
            // 
            this.tsSep7.Name = "tsSep7";
            this.tsSep7.Size = new System.Drawing.Size(6, 25);
            // 
            // btnExport
            // 
            this.btnExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnExport.Enabled = false;
            this.btnExport.Image = global::dortavel.geodesy.drawing.Properties.Resources.save_as;
            this.btnExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(23, 22);
            this.btnExport.Text = "toolStripButton1";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnPrintSetup
            // 
            this.btnPrintSetup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPrintSetup.Enabled = false;
            this.btnPrintSetup.Image = global::dortavel.geodesy.drawing.Properties.Resources.doc_layout;
            this.btnPrintSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrintSetup.Name = "btnPrintSetup";
            this.btnPrintSetup.Size = new System.Drawing.Size(23, 22);
            this.btnPrintSetup.Text = "toolStripButton1";
            this.btnPrintSetup.Click += new System.EventHandler(this.btnPrintSetup_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPrint.Enabled = false;
            this.btnPrint.Image = global::dortavel.geodesy.drawing.Properties.Resources.printer;
            this.btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(23, 22);
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // tsSep5
            // 
            this.tsSep5.Name = "tsSep5";
            this.tsSep5.Size = new System.Drawing.Size(6, 25);
            // 
            // btnDisplayProperties
            // 
            this.btnDisplayProperties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDisplayProperties.Enabled = false;
            this.btnDisplayProperties.Image = global::dortavel.geodesy.drawing.Properties.Resources.property;
            this.btnDisplayProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDisplayProperties.Name = "btnDisplayProperties";
            this.btnDisplayProperties.Size = new System.Drawing.Size(23, 22);
            this.btnDisplayProperties.Text = "Display properties";
            this.btnDisplayProperties.Click += new System.EventHandler(this.btnDisplayProperties_Click);
            // 
            // btnColors
            // 
            this.btnColors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnColors.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnColorsDefault,
            this.btnColorsUserDefined,
            this.btnColorsSep,
            this.btnColorsSaveAs});
            this.btnColors.Image = global::dortavel.geodesy.drawing.Properties.Resources.colors;
            this.btnColors.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnColors.Name = "btnColors";
            this.btnColors.Size = new System.Drawing.Size(29, 22);
            this.btnColors.Text = "btnColors";
            this.btnColors.Visible = false;
            // 
            // btnColorsDefault
            // 
            this.btnColorsDefault.Checked = true;
            this.btnColorsDefault.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnColorsDefault.Name = "btnColorsDefault";
            this.btnColorsDefault.Size = new System.Drawing.Size(206, 22);
            this.btnColorsDefault.Text = "Default settings";
            this.btnColorsDefault.Click += new System.EventHandler(this.btnColorsDefault_Click);
            // 
            // btnColorsUserDefined
            // 
            this.btnColorsUserDefined.Enabled = false;
            this.btnColorsUserDefined.Name = "btnColorsUserDefined";
            this.btnColorsUserDefined.Size = new System.Drawing.Size(206, 22);
            this.btnColorsUserDefined.Text = "User-defined";
            // 
            // btnColorsSep
            // 
            this.btnColorsSep.Name = "btnColorsSep";
            this.btnColorsSep.Size = new System.Drawing.Size(203, 6);
            // 
            // btnColorsSaveAs
            // 
            this.btnColorsSaveAs.Image = global::dortavel.geodesy.drawing.Properties.Resources.save_as;
            this.btnColorsSaveAs.Name = "btnColorsSaveAs";
            this.btnColorsSaveAs.Size = new System.Drawing.Size(206, 22);
            this.btnColorsSaveAs.Text = "Save current settings to...";
            this.btnColorsSaveAs.Click += new System.EventHandler(this.btnColorsSaveAs_Click);
            // 
            // btnOptions
            // 
            this.btnOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOptions.Image = global::dortavel.geodesy.drawing.Properties.Resources.ruler_toolbox;
            this.btnOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(23, 22);
            this.btnOptions.Text = "Options";
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // tSep4
            // 
            this.tSep4.Name = "tSep4";
            this.tSep4.Size = new System.Drawing.Size(6, 25);
            // 
            // btnRegen
            // 
            this.btnRegen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRegen.Image = global::dortavel.geodesy.drawing.Properties.Resources.broom;
            this.btnRegen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRegen.Name = "btnRegen";
            this.btnRegen.Size = new System.Drawing.Size(23, 22);
            this.btnRegen.Text = "toolStripButton1";
            this.btnRegen.Click += new System.EventHandler(this.btnRegen_Click);
            // 
            // btnAbort
            // 
            this.btnAbort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAbort.Enabled = false;
            this.btnAbort.Image = global::dortavel.geodesy.drawing.Properties.Resources.control_stop;
            this.btnAbort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(23, 22);
            this.btnAbort.Text = "toolStripButton1";
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRefresh.Image = global::dortavel.geodesy.drawing.Properties.Resources.arrow_double;
            this.btnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(23, 22);
            this.btnRefresh.Text = "btnRefresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnCache
            // 
            this.btnCache.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCache.Image = ((System.Drawing.Image)(resources.GetObject("btnCache.Image")));
            this.btnCache.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCache.Name = "btnCache";
            this.btnCache.Size = new System.Drawing.Size(68, 22);
            this.btnCache.Text = "SaveCache";
            this.btnCache.Visible = false;
            this.btnCache.Click += new System.EventHandler(this.btnCache_Click);
            // 
            // btnMergeCache
            // 
            this.btnMergeCache.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnMergeCache.Image = ((System.Drawing.Image)(resources.GetObject("btnMergeCache.Image")));
            this.btnMergeCache.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMergeCache.Name = "btnMergeCache";
            this.btnMergeCache.Size = new System.Drawing.Size(78, 22);
            this.btnMergeCache.Text = "MergeCache";
            this.btnMergeCache.Visible = false;
            this.btnMergeCache.Click += new System.EventHandler(this.btnMergeCache_Click);
            // 
            // sStrip
            // 
            this.sStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblCoords,
            this.lblSelection,
            this.lblObjects,
            this.lblBgInfo,
            this.pbBackground});
            this.sStrip.Location = new System.Drawing.Point(0, 383);
            this.sStrip.Name = "sStrip";
            this.sStrip.Size = new System.Drawing.Size(1190, 22);
            this.sStrip.TabIndex = 3;
            // 
            // lblCoords
            // 
            this.lblCoords.Name = "lblCoords";
            this.lblCoords.Size = new System.Drawing.Size(28, 17);
            this.lblCoords.Text = "- / -";
            // 
            // lblSelection
            // 
            this.lblSelection.Name = "lblSelection";
            this.lblSelection.Size = new System.Drawing.Size(73, 17);
            this.lblSelection.Text = "No selection";
            // 
            // lblObjects
            // 
            this.lblObjects.Name = "lblObjects";
            this.lblObjects.Size = new System.Drawing.Size(112, 17);
            this.lblObjects.Text = "No object displayed";
            // 
            // lblBgInfo
            // 
            this.lblBgInfo.ActiveLinkColor = System.Drawing.Color.Blue;
            this.lblBgInfo.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblBgInfo.LinkColor = System.Drawing.SystemColors.ControlText;
            this.lblBgInfo.Name = "lblBgInfo";
            this.lblBgInfo.Size = new System.Drawing.Size(962, 17);
            this.lblBgInfo.Spring = true;
            this.lblBgInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblBgInfo.Click += new System.EventHandler(this.lblBgInfo_Click);
            // 
            // pbBackground
            // 
            this.pbBackground.Name = "pbBackground";
            this.pbBackground.Size = new System.Drawing.Size(100, 17);
            this.pbBackground.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbBackground.Visible = false;
            // 
            // tmrAutoPan
            // 
            this.tmrAutoPan.Interval = 60;
            this.tmrAutoPan.Tick += new System.EventHandler(this.tmrAutoPan_Tick);
            // 
            // ilLayers
            // 
            this.ilLayers.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilLayers.ImageStream")));
            this.ilLayers.TransparentColor = System.Drawing.Color.Transparent;
            this.ilLayers.Images.SetKeyName(0, "doc.png");
            this.ilLayers.Images.SetKeyName(1, "layer_point.gif");
            this.ilLayers.Images.SetKeyName(2, "layer_vector.gif");
            this.ilLayers.Images.SetKeyName(3, "layer_line.gif");
            this.ilLayers.Images.SetKeyName(4, "layer_triangle.gif");
            this.ilLayers.Images.SetKeyName(5, "map.png");
            this.ilLayers.Images.SetKeyName(6, "switzerland.gif");
            this.ilLayers.Images.SetKeyName(7, "globe_share.png");
            this.ilLayers.Images.SetKeyName(8, "switzerland_globe.png");
            this.ilLayers.Images.SetKeyName(9, "map_warn.png");
            this.ilLayers.Images.SetKeyName(10, "map_share.png");
            this.ilLayers.Images.SetKeyName(11, "layer_ellipse.gif");
            this.ilLayers.Images.SetKeyName(12, "layer_rectangle.gif");
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Location = new System.Drawing.Point(0, 25);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer.Panel1MinSize = 50;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.picDraw);
            this.splitContainer.Panel2.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Panel2_PreviewKeyDown);
            this.splitContainer.Panel2MinSize = 100;
            this.splitContainer.Size = new System.Drawing.Size(1190, 358);
            this.splitContainer.SplitterDistance = 300;
            this.splitContainer.TabIndex = 5;
            this.splitContainer.TabStop = false;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.tvLayers);
            this.splitContainer2.Panel1MinSize = 50;
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panLegend);
            this.splitContainer2.Panel2Collapsed = true;
            this.splitContainer2.Size = new System.Drawing.Size(300, 358);
            this.splitContainer2.SplitterDistance = 252;
            this.splitContainer2.TabIndex = 1;
            // 
            // tvLayers
            // 
            this.tvLayers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tvLayers.CheckBoxes = true;
            this.tvLayers.ContextMenuStrip = this.ctxtMnuTree;
            this.tvLayers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvLayers.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.tvLayers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tvLayers.HideSelection = false;
            this.tvLayers.ImageIndex = 0;
            this.tvLayers.ImageList = this.ilLayers;
            this.tvLayers.Location = new System.Drawing.Point(0, 0);
            this.tvLayers.Name = "tvLayers";
            this.tvLayers.SelectedImageIndex = 0;
            this.tvLayers.Size = new System.Drawing.Size(300, 358);
            this.tvLayers.TabIndex = 0;
            this.tvLayers.TabStop = false;
            this.tvLayers.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvLayers_BeforeCheck);
            this.tvLayers.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvLayers_AfterCheck);
            this.tvLayers.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvLayers_DrawNode);
            this.tvLayers.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvLayers_ItemDrag);
            this.tvLayers.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvLayers_AfterSelect);
            this.tvLayers.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvLayers_NodeMouseClick);
            this.tvLayers.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvLayers_NodeMouseDoubleClick);
            this.tvLayers.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvLayers_DragDrop);
            this.tvLayers.DragOver += new System.Windows.Forms.DragEventHandler(this.tvLayers_DragOver);
            // 
            // ctxtMnuTree
            // 
            this.ctxtMnuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtTreeHideLayers,
            this.mnuCtxtTreeDortavel,
            this.mnuCtxtTreeSep0,
            this.mnuCtxtTreeOptions});
            this.ctxtMnuTree.Name = "ctxtMnuTree";
            this.ctxtMnuTree.Size = new System.Drawing.Size(220, 76);
            this.ctxtMnuTree.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuTree_Opening);
            // 
            // mnuCtxtTreeHideLayers
            // 
            this.mnuCtxtTreeHideLayers.Image = global::dortavel.geodesy.drawing.Properties.Resources.layers;
            this.mnuCtxtTreeHideLayers.Name = "mnuCtxtTreeHideLayers";
            this.mnuCtxtTreeHideLayers.Size = new System.Drawing.Size(219, 22);
            this.mnuCtxtTreeHideLayers.Text = "Hide layers tree";
            this.mnuCtxtTreeHideLayers.Click += new System.EventHandler(this.mnuCtxtTreeHideLayers_Click);
            // 
            // mnuCtxtTreeDortavel
            // 
            this.mnuCtxtTreeDortavel.Image = global::dortavel.geodesy.drawing.Properties.Resources.switzerland;
            this.mnuCtxtTreeDortavel.Name = "mnuCtxtTreeDortavel";
            this.mnuCtxtTreeDortavel.Size = new System.Drawing.Size(219, 22);
            this.mnuCtxtTreeDortavel.Text = "Show/hide dortavel layers";
            this.mnuCtxtTreeDortavel.Click += new System.EventHandler(this.mnuCtxtTreeDortavel_Click);
            // 
            // mnuCtxtTreeSep0
            // 
            this.mnuCtxtTreeSep0.Name = "mnuCtxtTreeSep0";
            this.mnuCtxtTreeSep0.Size = new System.Drawing.Size(216, 6);
            // 
            // mnuCtxtTreeOptions
            // 
            this.mnuCtxtTreeOptions.Image = global::dortavel.geodesy.drawing.Properties.Resources.toolbox;
            this.mnuCtxtTreeOptions.Name = "mnuCtxtTreeOptions";
            this.mnuCtxtTreeOptions.Size = new System.Drawing.Size(219, 22);
            this.mnuCtxtTreeOptions.Text = "General options...";
            this.mnuCtxtTreeOptions.Click += new System.EventHandler(this.mnuCtxtTreeOptions_Click);
            // 
            // panLegend
            // 
            this.panLegend.AutoScroll = true;
            this.panLegend.BackColor = System.Drawing.SystemColors.Window;
            this.panLegend.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panLegend.Controls.Add(this.tlpLegend);
            this.panLegend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panLegend.Location = new System.Drawing.Point(0, 0);
            this.panLegend.Name = "panLegend";
            this.panLegend.Size = new System.Drawing.Size(150, 46);
            this.panLegend.TabIndex = 0;
            // 
            // tlpLegend
            // 
            this.tlpLegend.AutoScroll = true;
            this.tlpLegend.ColumnCount = 1;
            this.tlpLegend.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLegend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLegend.Location = new System.Drawing.Point(0, 0);
            this.tlpLegend.Name = "tlpLegend";
            this.tlpLegend.RowCount = 1;
            this.tlpLegend.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLegend.Size = new System.Drawing.Size(148, 44);
            this.tlpLegend.TabIndex = 0;
            this.tlpLegend.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tlpLegend_CellPaint);
            // 
            // picDraw
            // 
            this.picDraw.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.picDraw.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picDraw.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picDraw.ContextMenuStrip = this.ctxtMnuDrawing;
            this.picDraw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picDraw.Location = new System.Drawing.Point(0, 0);
            this.picDraw.Name = "picDraw";
            this.picDraw.Size = new System.Drawing.Size(886, 358);
            this.picDraw.TabIndex = 5;
            this.picDraw.TabStop = false;
            this.picDraw.Paint += new System.Windows.Forms.PaintEventHandler(this.picDraw_Paint);
            this.picDraw.DoubleClick += new System.EventHandler(this.picDraw_DoubleClick);
            this.picDraw.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picDraw_MouseDown);
            this.picDraw.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picDraw_MouseMove);
            this.picDraw.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picDraw_MouseUp);
            // 
            // ctxtMnuDrawing
            // 
            this.ctxtMnuDrawing.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtDrawObjects,
            this.mnuCtxtDrawSep0,
            this.mnuCtxtDrawRefresh,
            this.mnuCtxtDrawRegen,
            this.mnuCtxtDrawSep1,
            this.mnuCtxtDrawZoomAll,
            this.mnuCtxtDrawZoomIn,
            this.mnuCtxtDrawZoomOut,
            this.mnuCtxtDrawPan,
            this.mnuCtxtDrawGoto,
            this.mnuCtxtDrawMeasure,
            this.mnuCtxtDrawSep2,
            this.mnuCtxtDrawShowLayers,
            this.mnuCtxtDrawShowLegend,
            this.mnuCtxtDrawShowNorth,
            this.mnuCtxtDrawSep4,
            this.mnuCtxtDrawWmsAdd,
            this.mnuCtxtDrawSearch,
            this.mnuCtxtDrawSep5,
            this.mnuCtxtDrawExport,
            this.mnuCtxtDrawPageSetup,
            this.mnuCtxtDrawPrint,
            this.mnuCtxtDrawSep3,
            this.mnuCtxtDrawSaveColors,
            this.mnuCtxtDrawOptions,
            this.mnuCtxtDrawAbout});
            this.ctxtMnuDrawing.Name = "ctxtMnuDrawing";
            this.ctxtMnuDrawing.Size = new System.Drawing.Size(195, 480);
            this.ctxtMnuDrawing.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuDrawing_Opening);
            // 
            // mnuCtxtDrawObjects
            // 
            this.mnuCtxtDrawObjects.Name = "mnuCtxtDrawObjects";
            this.mnuCtxtDrawObjects.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawObjects.Text = "Objects at cursor point";
            // 
            // mnuCtxtDrawSep0
            // 
            this.mnuCtxtDrawSep0.Name = "mnuCtxtDrawSep0";
            this.mnuCtxtDrawSep0.Size = new System.Drawing.Size(191, 6);
            // 
            // mnuCtxtDrawRefresh
            // 
            this.mnuCtxtDrawRefresh.Image = global::dortavel.geodesy.drawing.Properties.Resources.arrow_double;
            this.mnuCtxtDrawRefresh.Name = "mnuCtxtDrawRefresh";
            this.mnuCtxtDrawRefresh.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawRefresh.Text = "Refresh";
            // 
            // mnuCtxtDrawRegen
            // 
            this.mnuCtxtDrawRegen.Image = global::dortavel.geodesy.drawing.Properties.Resources.broom;
            this.mnuCtxtDrawRegen.Name = "mnuCtxtDrawRegen";
            this.mnuCtxtDrawRegen.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawRegen.Text = "Regen";
            this.mnuCtxtDrawRegen.Click += new System.EventHandler(this.mnuCtxtDrawRegen_Click);
            // 
            // mnuCtxtDrawSep1
            // 
            this.mnuCtxtDrawSep1.Name = "mnuCtxtDrawSep1";
            this.mnuCtxtDrawSep1.Size = new System.Drawing.Size(191, 6);
            // 
            // mnuCtxtDrawZoomAll
            // 
            this.mnuCtxtDrawZoomAll.Image = global::dortavel.geodesy.drawing.Properties.Resources.zoom_fit;
            this.mnuCtxtDrawZoomAll.Name = "mnuCtxtDrawZoomAll";
            this.mnuCtxtDrawZoomAll.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawZoomAll.Text = "Zoom all";
            this.mnuCtxtDrawZoomAll.Click += new System.EventHandler(this.mnuCtxtDrawZoomAll_Click);
            // 
            // mnuCtxtDrawZoomIn
            // 
            this.mnuCtxtDrawZoomIn.Image = global::dortavel.geodesy.drawing.Properties.Resources.zoom_in;
            this.mnuCtxtDrawZoomIn.Name = "mnuCtxtDrawZoomIn";
            this.mnuCtxtDrawZoomIn.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawZoomIn.Text = "Zoom in";
            this.mnuCtxtDrawZoomIn.Click += new System.EventHandler(this.mnuCtxtDrawZoomIn_Click);
            // 
            // mnuCtxtDrawZoomOut
            // 
            this.mnuCtxtDrawZoomOut.Image = global::dortavel.geodesy.drawing.Properties.Resources.zoom_out;
            this.mnuCtxtDrawZoomOut.Name = "mnuCtxtDrawZoomOut";
            this.mnuCtxtDrawZoomOut.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawZoomOut.Text = "Zoom out";
            this.mnuCtxtDrawZoomOut.Click += new System.EventHandler(this.mnuCtxtDrawZoomOut_Click);
            // 
            // mnuCtxtDrawPan
            // 
            this.mnuCtxtDrawPan.Image = global::dortavel.geodesy.drawing.Properties.Resources.arrow_move;
            this.mnuCtxtDrawPan.Name = "mnuCtxtDrawPan";
            this.mnuCtxtDrawPan.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawPan.Text = "Pan";
            this.mnuCtxtDrawPan.Click += new System.EventHandler(this.mnuCtxtDrawPan_Click);
            // 
            // mnuCtxtDrawGoto
            // 
            this.mnuCtxtDrawGoto.Image = global::dortavel.geodesy.drawing.Properties.Resources.arrow_goto;
            this.mnuCtxtDrawGoto.Name = "mnuCtxtDrawGoto";
            this.mnuCtxtDrawGoto.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawGoto.Text = "Goto coordinates...";
            this.mnuCtxtDrawGoto.Click += new System.EventHandler(this.mnuCtxtDrawGoto_Click);
            // 
            // mnuCtxtDrawMeasure
            // 
            this.mnuCtxtDrawMeasure.Image = global::dortavel.geodesy.drawing.Properties.Resources.ruler_triangle;
            this.mnuCtxtDrawMeasure.Name = "mnuCtxtDrawMeasure";
            this.mnuCtxtDrawMeasure.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawMeasure.Text = "Measure";
            this.mnuCtxtDrawMeasure.Click += new System.EventHandler(this.mnuCtxtDrawMeasure_Click);
            // 
            // mnuCtxtDrawSep2
            // 
            this.mnuCtxtDrawSep2.Name = "mnuCtxtDrawSep2";
            this.mnuCtxtDrawSep2.Size = new System.Drawing.Size(191, 6);
            // 
            // mnuCtxtDrawShowLayers
            // 
            this.mnuCtxtDrawShowLayers.Image = global::dortavel.geodesy.drawing.Properties.Resources.sidebar;
            this.mnuCtxtDrawShowLayers.Name = "mnuCtxtDrawShowLayers";
            this.mnuCtxtDrawShowLayers.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawShowLayers.Text = "Show layers";
            this.mnuCtxtDrawShowLayers.Click += new System.EventHandler(this.mnuCtxtDrawShowLayers_Click);
            // 
            // mnuCtxtDrawShowLegend
            // 
            this.mnuCtxtDrawShowLegend.Enabled = false;
            this.mnuCtxtDrawShowLegend.Image = global::dortavel.geodesy.drawing.Properties.Resources.infocard;
            this.mnuCtxtDrawShowLegend.Name = "mnuCtxtDrawShowLegend";
            this.mnuCtxtDrawShowLegend.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawShowLegend.Text = "Show legend";
            this.mnuCtxtDrawShowLegend.Click += new System.EventHandler(this.mnuCtxtDrawShowLegend_Click);
            // 
            // mnuCtxtDrawShowNorth
            // 
            this.mnuCtxtDrawShowNorth.Image = global::dortavel.geodesy.drawing.Properties.Resources.nav_up;
            this.mnuCtxtDrawShowNorth.Name = "mnuCtxtDrawShowNorth";
            this.mnuCtxtDrawShowNorth.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawShowNorth.Text = "Show North";
            this.mnuCtxtDrawShowNorth.Click += new System.EventHandler(this.mnuCtxtDrawShowNorth_Click);
            // 
            // mnuCtxtDrawSep4
            // 
            this.mnuCtxtDrawSep4.Name = "mnuCtxtDrawSep4";
            this.mnuCtxtDrawSep4.Size = new System.Drawing.Size(191, 6);
            // 
            // mnuCtxtDrawWmsAdd
            // 
            this.mnuCtxtDrawWmsAdd.Image = global::dortavel.geodesy.drawing.Properties.Resources.globe_add;
            this.mnuCtxtDrawWmsAdd.Name = "mnuCtxtDrawWmsAdd";
            this.mnuCtxtDrawWmsAdd.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawWmsAdd.Text = "Add WMS layer(s)...";
            this.mnuCtxtDrawWmsAdd.Click += new System.EventHandler(this.mnuCtxtDrawWmsAdd_Click);
            // 
            // mnuCtxtDrawSearch
            // 
            this.mnuCtxtDrawSearch.Image = global::dortavel.geodesy.drawing.Properties.Resources.find;
            this.mnuCtxtDrawSearch.Name = "mnuCtxtDrawSearch";
            this.mnuCtxtDrawSearch.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawSearch.Text = "Search...";
            this.mnuCtxtDrawSearch.Click += new System.EventHandler(this.mnuCtxtDrawSearch_Click);
            // 
            // mnuCtxtDrawSep5
            // 
            this.mnuCtxtDrawSep5.Name = "mnuCtxtDrawSep5";
            this.mnuCtxtDrawSep5.Size = new System.Drawing.Size(191, 6);
            // 
            // mnuCtxtDrawExport
            // 
            this.mnuCtxtDrawExport.Image = global::dortavel.geodesy.drawing.Properties.Resources.save_as;
            this.mnuCtxtDrawExport.Name = "mnuCtxtDrawExport";
            this.mnuCtxtDrawExport.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawExport.Text = "Export...";
            this.mnuCtxtDrawExport.Click += new System.EventHandler(this.mnuCtxtDrawExport_Click);
            // 
            // mnuCtxtDrawPageSetup
            // 
            this.mnuCtxtDrawPageSetup.Image = global::dortavel.geodesy.drawing.Properties.Resources.doc_layout;
            this.mnuCtxtDrawPageSetup.Name = "mnuCtxtDrawPageSetup";
            this.mnuCtxtDrawPageSetup.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawPageSetup.Text = "Page setup...";
            this.mnuCtxtDrawPageSetup.Click += new System.EventHandler(this.mnuCtxtDrawPageSetup_Click);
            // 
            // mnuCtxtDrawPrint
            // 
            this.mnuCtxtDrawPrint.Image = global::dortavel.geodesy.drawing.Properties.Resources.printer;
            this.mnuCtxtDrawPrint.Name = "mnuCtxtDrawPrint";
            this.mnuCtxtDrawPrint.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawPrint.Text = "Print";
            this.mnuCtxtDrawPrint.Click += new System.EventHandler(this.mnuCtxtDrawPrint_Click);
            // 
            // mnuCtxtDrawSep3
            // 
            this.mnuCtxtDrawSep3.Name = "mnuCtxtDrawSep3";
            this.mnuCtxtDrawSep3.Size = new System.Drawing.Size(191, 6);
            // 
            // mnuCtxtDrawSaveColors
            // 
            this.mnuCtxtDrawSaveColors.Image = global::dortavel.geodesy.drawing.Properties.Resources.colors;
            this.mnuCtxtDrawSaveColors.Name = "mnuCtxtDrawSaveColors";
            this.mnuCtxtDrawSaveColors.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawSaveColors.Text = "Save color settings...";
            this.mnuCtxtDrawSaveColors.Visible = false;
            this.mnuCtxtDrawSaveColors.Click += new System.EventHandler(this.mnuCtxtDrawSaveColors_Click);
            // 
            // mnuCtxtDrawOptions
            // 
            this.mnuCtxtDrawOptions.Image = global::dortavel.geodesy.drawing.Properties.Resources.ruler_toolbox;
            this.mnuCtxtDrawOptions.Name = "mnuCtxtDrawOptions";
            this.mnuCtxtDrawOptions.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawOptions.Text = "Options...";
            this.mnuCtxtDrawOptions.Click += new System.EventHandler(this.mnuCtxtDrawOptions_Click);
            // 
            // mnuCtxtDrawAbout
            // 
            this.mnuCtxtDrawAbout.Image = global::dortavel.geodesy.drawing.Properties.Resources.information;
            this.mnuCtxtDrawAbout.Name = "mnuCtxtDrawAbout";
            this.mnuCtxtDrawAbout.Size = new System.Drawing.Size(194, 22);
            this.mnuCtxtDrawAbout.Text = "About (Easter egg)...";
            this.mnuCtxtDrawAbout.Visible = false;
            this.mnuCtxtDrawAbout.Click += new System.EventHandler(this.mnuCtxtDrawAbout_Click);
            // 
            // ctxtMnuView
            // 
            this.ctxtMnuView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtViewShow,
            this.mnuCtxtViewLabel,
            this.mnuCtxtViewZoomAll,
            this.mnuCtxtViewSep0,
            this.mnuCtxtViewTranslate,
            this.mnuCtxtViewSep1,
            this.mnuCtxtViewFileEditor,
            this.mnuCtxtViewExport,
            this.mnuCtxtViewSep2,
            this.mnuCtxtViewDortavel,
            this.mnuCtxtViewSep3,
            this.mnuCtxtViewProperties});
            this.ctxtMnuView.Name = "ctxtMnuView";
            this.ctxtMnuView.Size = new System.Drawing.Size(220, 204);
            // 
            // mnuCtxtViewShow
            // 
            this.mnuCtxtViewShow.Image = global::dortavel.geodesy.drawing.Properties.Resources.eye;
            this.mnuCtxtViewShow.Name = "mnuCtxtViewShow";
            this.mnuCtxtViewShow.Size = new System.Drawing.Size(219, 22);
            this.mnuCtxtViewShow.Text = "Show/hide";
            this.mnuCtxtViewShow.Click += new System.EventHandler(this.mnuCtxtViewShow_Click);
            // 
            // mnuCtxtViewLabel
            // 
            this.mnuCtxtViewLabel.Image = global::dortavel.geodesy.drawing.Properties.Resources.label;
            this.mnuCtxtViewLabel.Name = "mnuCtxtViewLabel";
            this.mnuCtxtViewLabel.Size = new System.Drawing.Size(219, 22);
            this.mnuCtxtViewLabel.Text = "Show/hide labels";
            this.mnuCtxtViewLabel.Click += new System.EventHandler(this.mnuCtxtViewLabel_Click);
            // 
            // mnuCtxtViewZoomAll
            // 
            this.mnuCtxtViewZoomAll.Image = global::dortavel.geodesy.drawing.Properties.Resources.application_resize;
            this.mnuCtxtViewZoomAll.Name = "mnuCtxtViewZoomAll";
            this.mnuCtxtViewZoomAll.Size = new System.Drawing.Size(219, 22);
            this.mnuCtxtViewZoomAll.Text = "Zoom all";
            this.mnuCtxtViewZoomAll.Click += new System.EventHandler(this.mnuCtxtViewZoomAll_Click);
            // 
            // mnuCtxtViewSep0
            // 
            this.mnuCtxtViewSep0.Name = "mnuCtxtViewSep0";
            this.mnuCtxtViewSep0.Size = new System.Drawing.Size(216, 6);
            // 
            // mnuCtxtViewTranslate
            // 
            this.mnuCtxtViewTranslate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtViewTransLv95p,
            this.mnuCtxtViewTransLv95m,
            this.mnuCtxtViewTransSep0,
            this.mnuCtxtViewTransLv03p,
            this.mnuCtxtViewTransLv03m,
            this.mnuCtxtViewTransSep1,
            this.mnuCtxtViewTransNone,
            this.mnuCtxtViewTransCustom});
            this.mnuCtxtViewTranslate.Image = global::dortavel.geodesy.drawing.Properties.Resources.layers;
            this.mnuCtxtViewTranslate.Name = "mnuCtxtViewTranslate";
            this.mnuCtxtViewTranslate.Size = new System.Drawing.Size(219, 22);
            this.mnuCtxtViewTranslate.Text = "Translate";
            // 
            // mnuCtxtViewTransLv95p
            // 
            this.mnuCtxtViewTransLv95p.Name = "mnuCtxtViewTransLv95p";
            this.mnuCtxtViewTransLv95p.Size = new System.Drawing.Size(264, 22);
            this.mnuCtxtViewTransLv95p.Text = "+ 2\'000\'000 / 1\'000\'000 (LV03->LV95)";
            this.mnuCtxtViewTransLv95p.Click += new System.EventHandler(this.mnuCtxtViewTransLv95p_Click);
            // 
            // mnuCtxtViewTransLv95m
            // 
            this.mnuCtxtViewTransLv95m.Name = "mnuCtxtViewTransLv95m";
            this.mnuCtxtViewTransLv95m.Size = new System.Drawing.Size(264, 22);
            this.mnuCtxtViewTransLv95m.Text = "- 2\'000\'000 / 1\'000\'000 (LV95->LV03)";
            this.mnuCtxtViewTransLv95m.Click += new System.EventHandler(this.mnuCtxtViewTransLv95m_Click);
            // 
            // mnuCtxtViewTransSep0
            // 
            this.mnuCtxtViewTransSep0.Name = "mnuCtxtViewTransSep0";
            this.mnuCtxtViewTransSep0.Size = new System.Drawing.Size(261, 6);
            // 
            // mnuCtxtViewTransLv03p
            // 
            this.mnuCtxtViewTransLv03p.Name = "mnuCtxtViewTransLv03p";
            this.mnuCtxtViewTransLv03p.Size = new System.Drawing.Size(264, 22);
            this.mnuCtxtViewTransLv03p.Text = "+ 600\'000 / 200\'000 (Civil->Military)";
            this.mnuCtxtViewTransLv03p.Click += new System.EventHandler(this.mnuCtxtViewTransLv03p_Click);
            // 
            // mnuCtxtViewTransLv03m
            // 
            this.mnuCtxtViewTransLv03m.Name = "mnuCtxtViewTransLv03m";
            this.mnuCtxtViewTransLv03m.Size = new System.Drawing.Size(264, 22);
            this.mnuCtxtViewTransLv03m.Text = "- 600\'000 / 200\'000 (Military->Civil)";
            this.mnuCtxtViewTransLv03m.Click += new System.EventHandler(this.mnuCtxtViewTransLv03m_Click);
            // 
            // mnuCtxtViewTransSep1
            // 
            this.mnuCtxtViewTransSep1.Name = "mnuCtxtViewTransSep1";
            this.mnuCtxtViewTransSep1.Size = new System.Drawing.Size(261, 6);
            // 
            // mnuCtxtViewTransNone
            // 
            this.mnuCtxtViewTransNone.Name = "mnuCtxtViewTransNone";
            this.mnuCtxtViewTransNone.Size = new System.Drawing.Size(264, 22);
            this.mnuCtxtViewTransNone.Text = "None";
            this.mnuCtxtViewTransNone.Click += new System.EventHandler(this.mnuCtxtViewTransNone_Click);
            // 
            // mnuCtxtViewTransCustom
            // 
            this.mnuCtxtViewTransCustom.Name = "mnuCtxtViewTransCustom";
            this.mnuCtxtViewTransCustom.Size = new System.Drawing.Size(264, 22);
            this.mnuCtxtViewTransCustom.Text = "Custom...";
            this.mnuCtxtViewTransCustom.Click += new System.EventHandler(this.mnuCtxtViewTransCustom_Click);
            // 
            // mnuCtxtViewSep1
            // 
            this.mnuCtxtViewSep1.Name = "mnuCtxtViewSep1";
            this.mnuCtxtViewSep1.Size = new System.Drawing.Size(216, 6);
            // 
            // mnuCtxtViewFileEditor
            // 
            this.mnuCtxtViewFileEditor.Image = global::dortavel.geodesy.drawing.Properties.Resources.doc_bookmark;
            this.mnuCtxtViewFileEditor.Name = "mnuCtxtViewFileEditor";
            this.mnuCtxtViewFileEditor.Size = new System.Drawing.Size(219, 22);
            this.mnuCtxtViewFileEditor.Text = "Activate file in editor";
            this.mnuCtxtViewFileEditor.Click += new System.EventHandler(this.mnuCtxtViewFileEditor_Click);
            // 
            // mnuCtxtViewExport
            // 
            this.mnuCtxtViewExport.Image = global::dortavel.geodesy.drawing.Properties.Resources.save_as;
            this.mnuCtxtViewExport.Name = "mnuCtxtViewExport";
            this.mnuCtxtViewExport.Size = new System.Drawing.Size(219, 22);
            this.mnuCtxtViewExport.Text = "Export...";
            this.mnuCtxtViewExport.Click += new System.EventHandler(this.mnuCtxtViewExport_Click);
            // 
            // mnuCtxtViewSep2
            // 
            this.mnuCtxtViewSep2.Name = "mnuCtxtViewSep2";
            this.mnuCtxtViewSep2.Size = new System.Drawing.Size(216, 6);
            // 
            // mnuCtxtViewDortavel
            // 
            this.mnuCtxtViewDortavel.Image = global::dortavel.geodesy.drawing.Properties.Resources.switzerland;
            this.mnuCtxtViewDortavel.Name = "mnuCtxtViewDortavel";
            this.mnuCtxtViewDortavel.Size = new System.Drawing.Size(219, 22);
            this.mnuCtxtViewDortavel.Text = "Show/hide dortavel layers";
            this.mnuCtxtViewDortavel.Click += new System.EventHandler(this.mnuCtxtViewDortavel_Click);
            // 
            // mnuCtxtViewSep3
            // 
            this.mnuCtxtViewSep3.Name = "mnuCtxtViewSep3";
            this.mnuCtxtViewSep3.Size = new System.Drawing.Size(216, 6);
            // 
            // mnuCtxtViewProperties
            // 
            this.mnuCtxtViewProperties.Image = global::dortavel.geodesy.drawing.Properties.Resources.property;
            this.mnuCtxtViewProperties.Name = "mnuCtxtViewProperties";
            this.mnuCtxtViewProperties.Size = new System.Drawing.Size(219, 22);
            this.mnuCtxtViewProperties.Text = "Display properties...";
            this.mnuCtxtViewProperties.Click += new System.EventHandler(this.mnuCtxtViewProperties_Click);
            // 
            // ctxtMnuLayer
            // 
            this.ctxtMnuLayer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtLayerShow,
            this.mnuCtxtLayerLabel,
            this.mnuCtxtLayerFilter,
            this.mnuCtxtLayerFilterRemove,
            this.mnuCtxtLayerZoomAll,
            this.mnuCtxtLayerSep0,
            this.mnuCtxtLayerRename,
            this.mnuCtxtLayerDuplicate,
            this.mnuCtxtLayerRemove,
            this.mnuCtxtLayerSep1,
            this.mnuCtxtLayerExport,
            this.mnuCtxtLayerSep2,
            this.mnuCtxtLayerHarmScale,
            this.mnuCtxtLayerSep3,
            this.mnuCtxtLayerWmsCheck,
            this.mnuCtxtLayerWmsInfo,
            this.mnuCtxtLayerProperties});
            this.ctxtMnuLayer.Name = "ctxtMnuView";
            this.ctxtMnuLayer.Size = new System.Drawing.Size(226, 314);
            // 
            // mnuCtxtLayerShow
            // 
            this.mnuCtxtLayerShow.Image = global::dortavel.geodesy.drawing.Properties.Resources.eye;
            this.mnuCtxtLayerShow.Name = "mnuCtxtLayerShow";
            this.mnuCtxtLayerShow.Size = new System.Drawing.Size(225, 22);
            this.mnuCtxtLayerShow.Text = "Show/hide";
            this.mnuCtxtLayerShow.Click += new System.EventHandler(this.mnuCtxtLayerShow_Click);
            // 
            // mnuCtxtLayerLabel
            // 
            this.mnuCtxtLayerLabel.Image = global::dortavel.geodesy.drawing.Properties.Resources.label;
            this.mnuCtxtLayerLabel.Name = "mnuCtxtLayerLabel";
            this.mnuCtxtLayerLabel.Size = new System.Drawing.Size(225, 22);
            this.mnuCtxtLayerLabel.Text = "Show/hide labels";
            this.mnuCtxtLayerLabel.Click += new System.EventHandler(this.mnuCtxtLayerLabel_Click);
            // 
            // mnuCtxtLayerFilter
            // 
            this.mnuCtxtLayerFilter.Image = global::dortavel.geodesy.drawing.Properties.Resources.funnel;
            this.mnuCtxtLayerFilter.Name = "mnuCtxtLayerFilter";
            this.mnuCtxtLayerFilter.Size = new System.Drawing.Size(225, 22);
            this.mnuCtxtLayerFilter.Text = "Filter...";
            this.mnuCtxtLayerFilter.Click += new System.EventHandler(this.mnuCtxtLayerFilter_Click);
            // 
            // mnuCtxtLayerFilterRemove
            // 
            this.mnuCtxtLayerFilterRemove.Image = global::dortavel.geodesy.drawing.Properties.Resources.funnel_remove;
            this.mnuCtxtLayerFilterRemove.Name = "mnuCtxtLayerFilterRemove";
            this.mnuCtxtLayerFilterRemove.Size = new System.Drawing.Size(225, 22);
            this.mnuCtxtLayerFilterRemove.Text = "Remove filter";
            this.mnuCtxtLayerFilterRemove.Visible = false;
            this.mnuCtxtLayerFilterRemove.Click += new System.EventHandler(this.mnuCtxtLayerFilterRemove_Click);
            // 
            // mnuCtxtLayerZoomAll
            // 
            this.mnuCtxtLayerZoomAll.Image = global::dortavel.geodesy.drawing.Properties.Resources.application_resize;
            this.mnuCtxtLayerZoomAll.Name = "mnuCtxtLayerZoomAll";
            this.mnuCtxtLayerZoomAll.Size = new System.Drawing.Size(225, 22);
            this.mnuCtxtLayerZoomAll.Text = "Zoom all";
            this.mnuCtxtLayerZoomAll.Click += new System.EventHandler(this.mnuCtxtLayerZoomAll_Click);
            // 
            // mnuCtxtLayerSep0
            // 
            this.mnuCtxtLayerSep0.Name = "mnuCtxtLayerSep0";
            this.mnuCtxtLayerSep0.Size = new System.Drawing.Size(222, 6);
            // 
            // mnuCtxtLayerRename
            // 
            this.mnuCtxtLayerRename.Image = global::dortavel.geodesy.drawing.Properties.Resources.rename;
            this.mnuCtxtLayerRename.Name = "mnuCtxtLayerRename";
            this.mnuCtxtLayerRename.Size = new System.Drawing.Size(225, 22);
            this.mnuCtxtLayerRename.Text = "Rename...";
            this.mnuCtxtLayerRename.Click += new System.EventHandler(this.mnuCtxtLayerRename_Click);
            // 
            // mnuCtxtLayerDuplicate
            // 
            this.mnuCtxtLayerDuplicate.Image = global::dortavel.geodesy.drawing.Properties.Resources.layer_add;
            this.mnuCtxtLayerDuplicate.Name = "mnuCtxtLayerDuplicate";
            this.mnuCtxtLayerDuplicate.Size = new System.Drawing.Size(225, 22);
            this.mnuCtxtLayerDuplicate.Text = "Duplicate";
            this.mnuCtxtLayerDuplicate.Click += new System.EventHandler(this.mnuCtxtLayerDuplicate_Click);
            // 
            // mnuCtxtLayerRemove
            // 
            this.mnuCtxtLayerRemove.Enabled = false;
            this.mnuCtxtLayerRemove.Image = global::dortavel.geodesy.drawing.Properties.Resources.layer_remove;
            this.mnuCtxtLayerRemove.Name = "mnuCtxtLayerRemove";
            this.mnuCtxtLayerRemove.Size = new System.Drawing.Size(225, 22);
            this.mnuCtxtLayerRemove.Text = "Remove";
            this.mnuCtxtLayerRemove.Click += new System.EventHandler(this.mnuCtxtLayerRemove_Click);
            // 
            // mnuCtxtLayerSep1
            // 
            this.mnuCtxtLayerSep1.Name = "mnuCtxtLayerSep1";
            this.mnuCtxtLayerSep1.Size = new System.Drawing.Size(222, 6);
            // 
            // mnuCtxtLayerExport
            // 
            this.mnuCtxtLayerExport.Image = global::dortavel.geodesy.drawing.Properties.Resources.save_as;
            this.mnuCtxtLayerExport.Name = "mnuCtxtLayerExport";
            this.mnuCtxtLayerExport.Size = new System.Drawing.Size(225, 22);
            this.mnuCtxtLayerExport.Text = "Export...";
            this.mnuCtxtLayerExport.Click += new System.EventHandler(this.mnuCtxtLayerExport_Click);
            // 
            // mnuCtxtLayerSep2
            // 
            this.mnuCtxtLayerSep2.Name = "mnuCtxtLayerSep2";
            this.mnuCtxtLayerSep2.Size = new System.Drawing.Size(222, 6);
            // 
            // mnuCtxtLayerHarmScale
            // 
            this.mnuCtxtLayerHarmScale.Enabled = false;
            this.mnuCtxtLayerHarmScale.Image = global::dortavel.geodesy.drawing.Properties.Resources.balance;
            this.mnuCtxtLayerHarmScale.Name = "mnuCtxtLayerHarmScale";
            this.mnuCtxtLayerHarmScale.Size = new System.Drawing.Size(225, 22);
            this.mnuCtxtLayerHarmScale.Text = "Harmonize layer scales...";
            this.mnuCtxtLayerHarmScale.Click += new System.EventHandler(this.mnuCtxtLayerHarmScale_Click);
            // 
            // mnuCtxtLayerSep3
            // 
            this.mnuCtxtLayerSep3.Name = "mnuCtxtLayerSep3";
            this.mnuCtxtLayerSep3.Size = new System.Drawing.Size(222, 6);
            // 
            // mnuCtxtLayerWmsCheck
            // 
            this.mnuCtxtLayerWmsCheck.Image = global::dortavel.geodesy.drawing.Properties.Resources.network_wifi;
            this.mnuCtxtLayerWmsCheck.Name = "mnuCtxtLayerWmsCheck";
            this.mnuCtxtLayerWmsCheck.Size = new System.Drawing.Size(225, 22);
            this.mnuCtxtLayerWmsCheck.Text = "Check WMS layer availability";
            this.mnuCtxtLayerWmsCheck.Click += new System.EventHandler(this.mnuCtxtLayerWmsCheck_Click);
            // 
            // mnuCtxtLayerWmsInfo
            // 
            this.mnuCtxtLayerWmsInfo.Image = global::dortavel.geodesy.drawing.Properties.Resources.infocard;
            this.mnuCtxtLayerWmsInfo.Name = "mnuCtxtLayerWmsInfo";
            this.mnuCtxtLayerWmsInfo.Size = new System.Drawing.Size(225, 22);
            this.mnuCtxtLayerWmsInfo.Text = "WMS layer information...";
            this.mnuCtxtLayerWmsInfo.Visible = false;
            this.mnuCtxtLayerWmsInfo.Click += new System.EventHandler(this.mnuCtxtLayerWmsInfo_Click);
            // 
            // mnuCtxtLayerProperties
            // 
            this.mnuCtxtLayerProperties.Image = global::dortavel.geodesy.drawing.Properties.Resources.property;
            this.mnuCtxtLayerProperties.Name = "mnuCtxtLayerProperties";
            this.mnuCtxtLayerProperties.Size = new System.Drawing.Size(225, 22);
            this.mnuCtxtLayerProperties.Text = "Display properties...";
            this.mnuCtxtLayerProperties.Click += new System.EventHandler(this.mnuCtxtLayerProperties_Click);
            // 
            // ctxtMnuWms
            // 
            this.ctxtMnuWms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtWmsShow,
            this.mnuCtxtWmsZoomAll,
            this.mnuCtxtWmsSep1,
            this.mnuCtxtWmsAdd,
            this.mnuCtxtWmsClear,
            this.mnuCtxtWmsSep2,
            this.mnuCtxtWmsProperties});
            this.ctxtMnuWms.Name = "ctxtMnuWms";
            this.ctxtMnuWms.Size = new System.Drawing.Size(178, 126);
            // 
            // mnuCtxtWmsShow
            // 
            this.mnuCtxtWmsShow.Image = global::dortavel.geodesy.drawing.Properties.Resources.eye;
            this.mnuCtxtWmsShow.Name = "mnuCtxtWmsShow";
            this.mnuCtxtWmsShow.Size = new System.Drawing.Size(177, 22);
            this.mnuCtxtWmsShow.Text = "Show/hide";
            this.mnuCtxtWmsShow.Click += new System.EventHandler(this.mnuCtxtWmsShow_Click);
            // 
            // mnuCtxtWmsZoomAll
            // 
            this.mnuCtxtWmsZoomAll.Image = global::dortavel.geodesy.drawing.Properties.Resources.application_resize;
            this.mnuCtxtWmsZoomAll.Name = "mnuCtxtWmsZoomAll";
            this.mnuCtxtWmsZoomAll.Size = new System.Drawing.Size(177, 22);
            this.mnuCtxtWmsZoomAll.Text = "Zoom all...";
            this.mnuCtxtWmsZoomAll.Click += new System.EventHandler(this.mnuCtxtWmsZoomAll_Click);
            // 
            // mnuCtxtWmsSep1
            // 
            this.mnuCtxtWmsSep1.Name = "mnuCtxtWmsSep1";
            this.mnuCtxtWmsSep1.Size = new System.Drawing.Size(174, 6);
            // 
            // mnuCtxtWmsAdd
            // 
            this.mnuCtxtWmsAdd.Image = global::dortavel.geodesy.drawing.Properties.Resources.globe_add;
            this.mnuCtxtWmsAdd.Name = "mnuCtxtWmsAdd";
            this.mnuCtxtWmsAdd.Size = new System.Drawing.Size(177, 22);
            this.mnuCtxtWmsAdd.Text = "Add WMS layer...";
            this.mnuCtxtWmsAdd.Click += new System.EventHandler(this.mnuCtxtWmsAdd_Click);
            // 
            // mnuCtxtWmsClear
            // 
            this.mnuCtxtWmsClear.Image = global::dortavel.geodesy.drawing.Properties.Resources.globe_del;
            this.mnuCtxtWmsClear.Name = "mnuCtxtWmsClear";
            this.mnuCtxtWmsClear.Size = new System.Drawing.Size(177, 22);
            this.mnuCtxtWmsClear.Text = "Remove all layers";
            this.mnuCtxtWmsClear.Click += new System.EventHandler(this.mnuCtxtWmsClear_Click);
            // 
            // mnuCtxtWmsSep2
            // 
            this.mnuCtxtWmsSep2.Name = "mnuCtxtWmsSep2";
            this.mnuCtxtWmsSep2.Size = new System.Drawing.Size(174, 6);
            // 
            // mnuCtxtWmsProperties
            // 
            this.mnuCtxtWmsProperties.Image = global::dortavel.geodesy.drawing.Properties.Resources.property;
            this.mnuCtxtWmsProperties.Name = "mnuCtxtWmsProperties";
            this.mnuCtxtWmsProperties.Size = new System.Drawing.Size(177, 22);
            this.mnuCtxtWmsProperties.Text = "Display properties...";
            this.mnuCtxtWmsProperties.Click += new System.EventHandler(this.mnuCtxtWmsProperties_Click);
            // 
            // Drawing2D
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.sStrip);
            this.Controls.Add(this.tStrip);
            this.Name = "Drawing2D";
            this.Size = new System.Drawing.Size(1190, 405);
            this.Load += new System.EventHandler(this.Drawing2D_Load);
            this.Disposed += new System.EventHandler(this.Drawing2D_Disposed);
            this.tStrip.ResumeLayout(false);
            this.tStrip.PerformLayout();
            this.sStrip.ResumeLayout(false);
            this.sStrip.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ctxtMnuTree.ResumeLayout(false);
            this.panLegend.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picDraw)).EndInit();
            this.ctxtMnuDrawing.ResumeLayout(false);
            this.ctxtMnuView.ResumeLayout(false);
            this.ctxtMnuLayer.ResumeLayout(false);
            this.ctxtMnuWms.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
