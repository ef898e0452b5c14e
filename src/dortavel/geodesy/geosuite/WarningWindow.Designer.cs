namespace dortavel.geodesy.geosuite
{
    partial class WarningWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WarningWindow));
            this.mnuCtxt = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCtxtSort = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtSortCat = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtSortDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtSortType = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtSortDescr = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtSortContext = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtSortFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtSortLine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtClearType = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtClearSel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtClearAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtPrevious = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtNext = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.imlIcons = new System.Windows.Forms.ImageList(this.components);
            this.tsFilter = new System.Windows.Forms.ToolStrip();
            this.tsErrors = new System.Windows.Forms.ToolStripButton();
            this.tsSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsWarnings = new System.Windows.Forms.ToolStripButton();
            this.tsSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsMessages = new System.Windows.Forms.ToolStripButton();
            this.tsSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsCboGroup = new System.Windows.Forms.ToolStripComboBox();
            this.tsSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsCopy = new System.Windows.Forms.ToolStripButton();
            this.tsSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsClearSel = new System.Windows.Forms.ToolStripButton();
            this.tsClearAll = new System.Windows.Forms.ToolStripButton();
            this.tsSep6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsPrev = new System.Windows.Forms.ToolStripButton();
            this.tsNext = new System.Windows.Forms.ToolStripButton();
            this.tsSep7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsSelectAll = new System.Windows.Forms.ToolStripButton();
            this.flvMessages = new BrightIdeasSoftware.FastObjectListView();
            this.colMsgCat = new BrightIdeasSoftware.OLVColumn();
            this.colMsgId = new BrightIdeasSoftware.OLVColumn();
            this.colMsgType = new BrightIdeasSoftware.OLVColumn();
            this.colMsgDescr = new BrightIdeasSoftware.OLVColumn();
            this.colMsgSource = new BrightIdeasSoftware.OLVColumn();
            this.colMsgFile = new BrightIdeasSoftware.OLVColumn();
            this.colMsgLine = new BrightIdeasSoftware.OLVColumn();
            this.mnuCtxt.SuspendLayout();
            this.tsFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flvMessages)).BeginInit();
            this.SuspendLayout();
            // 
            // mnuCtxt
            // 
            this.mnuCtxt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtSelectAll,
            this.mnuCtxtSep2,
            this.mnuCtxtSort,
            this.toolStripMenuItem2,
            this.mnuCtxtCopy,
            this.mnuCtxtSep0,
            this.mnuCtxtClearType,
            this.mnuCtxtClearSel,
            this.mnuCtxtClearAll,
            this.toolStripMenuItem1,
            this.mnuCtxtPrevious,
            this.mnuCtxtNext});
            this.mnuCtxt.Name = "mnuCtxt";
            this.mnuCtxt.Size = new System.Drawing.Size(166, 226);
            this.mnuCtxt.Opening += new System.ComponentModel.CancelEventHandler(this.mnuCtxt_Opening);
            // 
            // mnuCtxtSort
            // 
            this.mnuCtxtSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtSortCat,
            this.mnuCtxtSortDefault,
            this.mnuCtxtSortType,
            this.mnuCtxtSortDescr,
            this.mnuCtxtSortContext,
            this.mnuCtxtSortFile,
            this.mnuCtxtSortLine});
            this.mnuCtxtSort.Image = global::dortavel.geodesy.geosuite.Properties.Resources.sort;
            this.mnuCtxtSort.Name = "mnuCtxtSort";
            this.mnuCtxtSort.Size = new System.Drawing.Size(165, 22);
            this.mnuCtxtSort.Text = "Sort by";
            // 
            // mnuCtxtSortCat
            // 
            this.mnuCtxtSortCat.Name = "mnuCtxtSortCat";
            this.mnuCtxtSortCat.Size = new System.Drawing.Size(143, 22);
            this.mnuCtxtSortCat.Text = "Category";
            this.mnuCtxtSortCat.Click += new System.EventHandler(this.mnuCtxtSortCol_Click);
            // 
            // mnuCtxtSortDefault
            // 
            this.mnuCtxtSortDefault.Checked = true;
            this.mnuCtxtSortDefault.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuCtxtSortDefault.Name = "mnuCtxtSortDefault";
            this.mnuCtxtSortDefault.Size = new System.Drawing.Size(143, 22);
            this.mnuCtxtSortDefault.Text = "Default order";
            this.mnuCtxtSortDefault.Click += new System.EventHandler(this.mnuCtxtSortCol_Click);
            // 
            // mnuCtxtSortType
            // 
            this.mnuCtxtSortType.Name = "mnuCtxtSortType";
            this.mnuCtxtSortType.Size = new System.Drawing.Size(143, 22);
            this.mnuCtxtSortType.Text = "Type";
            // 
            // mnuCtxtSortDescr
            // 
            this.mnuCtxtSortDescr.Name = "mnuCtxtSortDescr";
            this.mnuCtxtSortDescr.Size = new System.Drawing.Size(143, 22);
            this.mnuCtxtSortDescr.Text = "Description";
            this.mnuCtxtSortDescr.Click += new System.EventHandler(this.mnuCtxtSortCol_Click);
            // 
            // mnuCtxtSortContext
            // 
            this.mnuCtxtSortContext.Name = "mnuCtxtSortContext";
            this.mnuCtxtSortContext.Size = new System.Drawing.Size(143, 22);
            this.mnuCtxtSortContext.Text = "Context";
            this.mnuCtxtSortContext.Click += new System.EventHandler(this.mnuCtxtSortCol_Click);
            // 
            // mnuCtxtSortFile
            // 
            this.mnuCtxtSortFile.Name = "mnuCtxtSortFile";
            this.mnuCtxtSortFile.Size = new System.Drawing.Size(143, 22);
            this.mnuCtxtSortFile.Text = "File";
            this.mnuCtxtSortFile.Click += new System.EventHandler(this.mnuCtxtSortCol_Click);
            // 
            // mnuCtxtSortLine
            // 
            this.mnuCtxtSortLine.Name = "mnuCtxtSortLine";
            this.mnuCtxtSortLine.Size = new System.Drawing.Size(143, 22);
            this.mnuCtxtSortLine.Text = "Line";
            this.mnuCtxtSortLine.Click += new System.EventHandler(this.mnuCtxtSortCol_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(162, 6);
            // 
            // mnuCtxtCopy
            // 
            this.mnuCtxtCopy.Enabled = false;
            this.mnuCtxtCopy.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_copy;
            this.mnuCtxtCopy.Name = "mnuCtxtCopy";
            this.mnuCtxtCopy.Size = new System.Drawing.Size(165, 22);
            this.mnuCtxtCopy.Text = "&Copy";
            this.mnuCtxtCopy.Click += new System.EventHandler(this.mnuCtxtCopy_Click);
            // 
            // mnuCtxtSep0
            // 
            this.mnuCtxtSep0.Name = "mnuCtxtSep0";
            this.mnuCtxtSep0.Size = new System.Drawing.Size(162, 6);
            // 
            // mnuCtxtClearType
            // 
            this.mnuCtxtClearType.Enabled = false;
            this.mnuCtxtClearType.Image = global::dortavel.geodesy.geosuite.Properties.Resources.funnel_remove;
            this.mnuCtxtClearType.Name = "mnuCtxtClearType";
            this.mnuCtxtClearType.Size = new System.Drawing.Size(165, 22);
            this.mnuCtxtClearType.Text = "Clear by type";
            // 
            // mnuCtxtClearSel
            // 
            this.mnuCtxtClearSel.Enabled = false;
            this.mnuCtxtClearSel.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_line_delete;
            this.mnuCtxtClearSel.Name = "mnuCtxtClearSel";
            this.mnuCtxtClearSel.Size = new System.Drawing.Size(165, 22);
            this.mnuCtxtClearSel.Text = "Clear selection";
            this.mnuCtxtClearSel.Click += new System.EventHandler(this.mnuCtxtClearSel_Click);
            // 
            // mnuCtxtClearAll
            // 
            this.mnuCtxtClearAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.bin_full;
            this.mnuCtxtClearAll.Name = "mnuCtxtClearAll";
            this.mnuCtxtClearAll.Size = new System.Drawing.Size(165, 22);
            this.mnuCtxtClearAll.Text = "Clear all";
            this.mnuCtxtClearAll.Click += new System.EventHandler(this.mnuCtxtClearAll_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(162, 6);
            // 
            // mnuCtxtPrevious
            // 
            this.mnuCtxtPrevious.Enabled = false;
            this.mnuCtxtPrevious.Image = global::dortavel.geodesy.geosuite.Properties.Resources.arrow_180;
            this.mnuCtxtPrevious.Name = "mnuCtxtPrevious";
            this.mnuCtxtPrevious.Size = new System.Drawing.Size(165, 22);
            this.mnuCtxtPrevious.Text = "Previous warning";
            this.mnuCtxtPrevious.Click += new System.EventHandler(this.mnuCtxtPrevious_Click);
            // 
            // mnuCtxtNext
            // 
            this.mnuCtxtNext.Enabled = false;
            this.mnuCtxtNext.Image = global::dortavel.geodesy.geosuite.Properties.Resources.arrow_0;
            this.mnuCtxtNext.Name = "mnuCtxtNext";
            this.mnuCtxtNext.Size = new System.Drawing.Size(165, 22);
            this.mnuCtxtNext.Text = "Next warning";
            this.mnuCtxtNext.Click += new System.EventHandler(this.mnuCtxtNext_Click);
            // 
            // mnuCtxtSep2
            // 
            this.mnuCtxtSep2.Name = "mnuCtxtSep2";
            this.mnuCtxtSep2.Size = new System.Drawing.Size(162, 6);
            // 
            // mnuCtxtSelectAll
            // 
            this.mnuCtxtSelectAll.Enabled = false;
            this.mnuCtxtSelectAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.select_table;
            this.mnuCtxtSelectAll.Name = "mnuCtxtSelectAll";
            this.mnuCtxtSelectAll.Size = new System.Drawing.Size(165, 22);
            this.mnuCtxtSelectAll.Text = "Select all";
            this.mnuCtxtSelectAll.Click += new System.EventHandler(this.mnuCtxtSelectAll_Click);
            // 
            // imlIcons
            // 
            this.imlIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIcons.ImageStream")));
            this.imlIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlIcons.Images.SetKeyName(0, "btnWarning.gif");
            this.imlIcons.Images.SetKeyName(1, "btnError.gif");
            this.imlIcons.Images.SetKeyName(2, "btnInfo2.gif");
            // 
            // tsFilter
            // 
            this.tsFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsErrors,
            this.tsSep1,
            this.tsWarnings,
            this.tsSep2,
            this.tsMessages,
            this.tsSep3,
            this.tsCboGroup,
            this.tsSep4,
            this.tsSelectAll,
            this.tsSep7,
            this.tsCopy,
            this.tsSep5,
            this.tsClearSel,
            this.tsClearAll,
            this.tsSep6,
            this.tsPrev,
            this.tsNext});
            this.tsFilter.Location = new System.Drawing.Point(0, 0);
            this.tsFilter.Name = "tsFilter";
            this.tsFilter.Size = new System.Drawing.Size(886, 25);
            this.tsFilter.TabIndex = 28;
            // 
            // tsErrors
            // 
            this.tsErrors.Checked = true;
            this.tsErrors.CheckOnClick = true;
            this.tsErrors.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsErrors.Image = global::dortavel.geodesy.geosuite.Properties.Resources.cross_circle;
            this.tsErrors.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsErrors.Name = "tsErrors";
            this.tsErrors.Size = new System.Drawing.Size(57, 22);
            this.tsErrors.Text = "Errors";
            this.tsErrors.Click += new System.EventHandler(this.tsErrors_Click);
            this.tsErrors.TextChanged += new System.EventHandler(this.tsErrors_TextChanged);
            // 
            // tsSep1
            // 
            this.tsSep1.Name = "tsSep1";
            this.tsSep1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsWarnings
            // 
            this.tsWarnings.Checked = true;
            this.tsWarnings.CheckOnClick = true;
            this.tsWarnings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsWarnings.Image = global::dortavel.geodesy.geosuite.Properties.Resources.exclamation;
            this.tsWarnings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsWarnings.Name = "tsWarnings";
            this.tsWarnings.Size = new System.Drawing.Size(77, 22);
            this.tsWarnings.Text = "Warnings";
            this.tsWarnings.Click += new System.EventHandler(this.tsWarnings_Click);
            this.tsWarnings.TextChanged += new System.EventHandler(this.tsWarnings_TextChanged);
            // 
            // tsSep2
            // 
            this.tsSep2.Name = "tsSep2";
            this.tsSep2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsMessages
            // 
            this.tsMessages.Checked = true;
            this.tsMessages.CheckOnClick = true;
            this.tsMessages.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsMessages.Image = global::dortavel.geodesy.geosuite.Properties.Resources.information_balloon;
            this.tsMessages.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsMessages.Name = "tsMessages";
            this.tsMessages.Size = new System.Drawing.Size(78, 22);
            this.tsMessages.Text = "Messages";
            this.tsMessages.Click += new System.EventHandler(this.tsMessages_Click);
            this.tsMessages.TextChanged += new System.EventHandler(this.tsMessages_TextChanged);
            // 
            // tsSep3
            // 
            this.tsSep3.Name = "tsSep3";
            this.tsSep3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsCboGroup
            // 
            this.tsCboGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsCboGroup.Items.AddRange(new object[] {
            "Current file",
            "All files"});
            this.tsCboGroup.Name = "tsCboGroup";
            this.tsCboGroup.Size = new System.Drawing.Size(220, 25);
            this.tsCboGroup.SelectedIndexChanged += new System.EventHandler(this.tsCboGroup_SelectedIndexChanged);
            // 
            // tsSep4
            // 
            this.tsSep4.Name = "tsSep4";
            this.tsSep4.Size = new System.Drawing.Size(6, 25);
            // 
            // tsCopy
            // 
            this.tsCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsCopy.Enabled = false;
            this.tsCopy.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_copy;
            this.tsCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCopy.Name = "tsCopy";
            this.tsCopy.Size = new System.Drawing.Size(23, 22);
            this.tsCopy.Text = "toolStripButton1";
            this.tsCopy.Click += new System.EventHandler(this.tsCopy_Click);
            // 
            // tsSep5
            // 
            this.tsSep5.Name = "tsSep5";
            this.tsSep5.Size = new System.Drawing.Size(6, 25);
            // 
            // tsClearSel
            // 
            this.tsClearSel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsClearSel.Enabled = false;
            this.tsClearSel.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_line_delete;
            this.tsClearSel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsClearSel.Name = "tsClearSel";
            this.tsClearSel.Size = new System.Drawing.Size(23, 22);
            this.tsClearSel.Text = "toolStripButton1";
            this.tsClearSel.Click += new System.EventHandler(this.tsClearSel_Click);
            // 
            // tsClearAll
            // 
            this.tsClearAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsClearAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.bin_full;
            this.tsClearAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsClearAll.Name = "tsClearAll";
            this.tsClearAll.Size = new System.Drawing.Size(23, 22);
            this.tsClearAll.Text = "toolStripButton1";
            this.tsClearAll.Click += new System.EventHandler(this.tsClearAll_Click);
            // 
            // tsSep6
            // 
            this.tsSep6.Name = "tsSep6";
            this.tsSep6.Size = new System.Drawing.Size(6, 25);
            // 
            // tsPrev
            // 
            this.tsPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsPrev.Enabled = false;
            this.tsPrev.Image = global::dortavel.geodesy.geosuite.Properties.Resources.arrow_180;
            this.tsPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsPrev.Name = "tsPrev";
            this.tsPrev.Size = new System.Drawing.Size(23, 22);
            this.tsPrev.Text = "toolStripButton1";
            this.tsPrev.Click += new System.EventHandler(this.tsPrev_Click);
            // 
            // tsNext
            // 
            this.tsNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsNext.Enabled = false;
            this.tsNext.Image = global::dortavel.geodesy.geosuite.Properties.Resources.arrow_0;
            this.tsNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsNext.Name = "tsNext";
            this.tsNext.Size = new System.Drawing.Size(23, 22);
            this.tsNext.Text = "toolStripButton2";
            this.tsNext.Click += new System.EventHandler(this.tsNext_Click);
            // 
            // tsSep7
            // 
            this.tsSep7.Name = "tsSep7";
            this.tsSep7.Size = new System.Drawing.Size(6, 25);
            // 
            // tsSelectAll
            // 
            this.tsSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsSelectAll.Enabled = false;
            this.tsSelectAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.select_table;
            this.tsSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsSelectAll.Name = "tsSelectAll";
            this.tsSelectAll.Size = new System.Drawing.Size(23, 22);
            this.tsSelectAll.Text = "toolStripButton1";
            this.tsSelectAll.Click += new System.EventHandler(this.tsSelectAll_Click);
            // 
            // flvMessages
            // 
            this.flvMessages.AllColumns.Add(this.colMsgCat);
            this.flvMessages.AllColumns.Add(this.colMsgId);
            this.flvMessages.AllColumns.Add(this.colMsgType);
            this.flvMessages.AllColumns.Add(this.colMsgDescr);
            this.flvMessages.AllColumns.Add(this.colMsgSource);
            this.flvMessages.AllColumns.Add(this.colMsgFile);
            this.flvMessages.AllColumns.Add(this.colMsgLine);
            this.flvMessages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colMsgCat,
            this.colMsgId,
            this.colMsgType,
            this.colMsgDescr,
            this.colMsgSource,
            this.colMsgFile,
            this.colMsgLine});
            this.flvMessages.ContextMenuStrip = this.mnuCtxt;
            this.flvMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flvMessages.FullRowSelect = true;
            this.flvMessages.GridLines = true;
            this.flvMessages.HasCollapsibleGroups = false;
            this.flvMessages.HideSelection = false;
            this.flvMessages.IsSearchOnSortColumn = false;
            this.flvMessages.Location = new System.Drawing.Point(0, 25);
            this.flvMessages.Name = "flvMessages";
            this.flvMessages.SelectColumnsOnRightClick = false;
            this.flvMessages.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            this.flvMessages.ShowGroups = false;
            this.flvMessages.Size = new System.Drawing.Size(886, 384);
            this.flvMessages.SmallImageList = this.imlIcons;
            this.flvMessages.TabIndex = 29;
            this.flvMessages.UseCompatibleStateImageBehavior = false;
            this.flvMessages.View = System.Windows.Forms.View.Details;
            this.flvMessages.VirtualMode = true;
            this.flvMessages.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.flvMessages_ColumnClick);
            this.flvMessages.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.flvMessages_ColumnWidthChanged);
            this.flvMessages.SelectedIndexChanged += new System.EventHandler(this.flvMessages_SelectedIndexChanged);
            this.flvMessages.DoubleClick += new System.EventHandler(this.flvMessages_DoubleClick);
            this.flvMessages.KeyDown += new System.Windows.Forms.KeyEventHandler(this.flvMessages_KeyDown);
            // 
            // colMsgCat
            // 
            this.colMsgCat.IsEditable = false;
            this.colMsgCat.Tag = "colMsgCat";
            this.colMsgCat.Width = 30;
            // 
            // colMsgId
            // 
            this.colMsgId.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colMsgId.IsEditable = false;
            this.colMsgId.Tag = "colMsgId";
            this.colMsgId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colMsgId.Width = 40;
            // 
            // colMsgType
            // 
            this.colMsgType.IsEditable = false;
            this.colMsgType.Tag = "colMsgType";
            this.colMsgType.Text = "Type";
            this.colMsgType.Width = 200;
            // 
            // colMsgDescr
            // 
            this.colMsgDescr.IsEditable = false;
            this.colMsgDescr.Tag = "colMsgDescr";
            this.colMsgDescr.Text = "Description";
            this.colMsgDescr.Width = 650;
            // 
            // colMsgSource
            // 
            this.colMsgSource.Tag = "colMsgSource";
            this.colMsgSource.Text = "Source";
            this.colMsgSource.Width = 160;
            // 
            // colMsgFile
            // 
            this.colMsgFile.IsEditable = false;
            this.colMsgFile.Tag = "colMsgFile";
            this.colMsgFile.Text = "File";
            this.colMsgFile.Width = 150;
            // 
            // colMsgLine
            // 
            this.colMsgLine.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colMsgLine.IsEditable = false;
            this.colMsgLine.Tag = "colMsgLine";
            this.colMsgLine.Text = "Line";
            this.colMsgLine.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // WarningWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(886, 409);
            this.Controls.Add(this.flvMessages);
            this.Controls.Add(this.tsFilter);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WarningWindow";
            this.Text = "WarningWindow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WarningWindow_FormClosing);
            this.Load += new System.EventHandler(this.WarningWindow_Load);
            this.mnuCtxt.ResumeLayout(false);
            this.tsFilter.ResumeLayout(false);
            this.tsFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flvMessages)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
