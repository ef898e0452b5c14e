#pragma warning disable 1591

namespace dortavel.geodesy.geosuite
{
    partial class BatchWindow
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchWindow));
            this.tsBatch = new System.Windows.Forms.ToolStrip();
            this.tsOpen = new System.Windows.Forms.ToolStripButton();
            this.tsSave = new System.Windows.Forms.ToolStripButton();
            this.tsSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.tsStart = new System.Windows.Forms.ToolStripButton();
            this.folderDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.openDlg = new System.Windows.Forms.OpenFileDialog();
            this.saveDlg = new System.Windows.Forms.SaveFileDialog();
            this.panBottom = new System.Windows.Forms.Panel();
            this.chkShutdown = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tabOptions = new System.Windows.Forms.TabControl();
            this.tabFiles = new System.Windows.Forms.TabPage();
            this.btnFileDel = new System.Windows.Forms.Button();
            this.btnFileFolder = new System.Windows.Forms.Button();
            this.btnFileAdd = new System.Windows.Forms.Button();
            this.lvFilesInput = new System.Windows.Forms.ListView();
            this.colFileName = new System.Windows.Forms.ColumnHeader();
            this.colFileFolder = new System.Windows.Forms.ColumnHeader();
            this.colFileFormat = new System.Windows.Forms.ColumnHeader();
            this.colFileSize = new System.Windows.Forms.ColumnHeader();
            this.colFileDate = new System.Windows.Forms.ColumnHeader();
            this.tabProcessing = new System.Windows.Forms.TabPage();
            this.btnProcEdit = new System.Windows.Forms.Button();
            this.btnProcDown = new System.Windows.Forms.Button();
            this.btnProcUp = new System.Windows.Forms.Button();
            this.btnProcDel = new System.Windows.Forms.Button();
            this.btnProcAdd = new System.Windows.Forms.Button();
            this.lvProcModules = new System.Windows.Forms.ListView();
            this.colProcPos = new System.Windows.Forms.ColumnHeader();
            this.colProcName = new System.Windows.Forms.ColumnHeader();
            this.colProcDetails = new System.Windows.Forms.ColumnHeader();
            this.tabSave = new System.Windows.Forms.TabPage();
            this.chkSaveLog = new System.Windows.Forms.CheckBox();
            this.lblSaveAppend = new System.Windows.Forms.Label();
            this.txtSaveAppend = new System.Windows.Forms.TextBox();
            this.btnSaveFolder = new System.Windows.Forms.Button();
            this.txtSaveFolder = new System.Windows.Forms.TextBox();
            this.radSaveAppend = new System.Windows.Forms.RadioButton();
            this.radSaveFolder = new System.Windows.Forms.RadioButton();
            this.tabInterlis = new System.Windows.Forms.TabPage();
            this.chkIliIgnoreNotSwiss = new System.Windows.Forms.CheckBox();
            this.chkIliFileUseRules = new System.Windows.Forms.CheckBox();
            this.chkIliOutput = new System.Windows.Forms.CheckBox();
            this.btnIliChangeName = new System.Windows.Forms.Button();
            this.lblIliName = new System.Windows.Forms.Label();
            this.lblIliFile = new System.Windows.Forms.Label();
            this.radIliInput = new System.Windows.Forms.RadioButton();
            this.btnIliFile = new System.Windows.Forms.Button();
            this.txtIliFile = new System.Windows.Forms.TextBox();
            this.radIliFile = new System.Windows.Forms.RadioButton();
            this.chkIliChangeName = new System.Windows.Forms.CheckBox();
            this.tabAdalin = new System.Windows.Forms.TabPage();
            this.lblOneModel = new System.Windows.Forms.Label();
            this.radOneModelInput = new System.Windows.Forms.RadioButton();
            this.btnOneModelFile = new System.Windows.Forms.Button();
            this.txtOneModelFile = new System.Windows.Forms.TextBox();
            this.radOneModelFile = new System.Windows.Forms.RadioButton();
            this.tabDxf = new System.Windows.Forms.TabPage();
            this.chkDxfIgnoreOutsideExt = new System.Windows.Forms.CheckBox();
            this.chkDxfIgnoreNotSwiss = new System.Windows.Forms.CheckBox();
            this.numDxfDecimals = new System.Windows.Forms.NumericUpDown();
            this.lblDxfDecimals = new System.Windows.Forms.Label();
            this.chkDxfRemoveUcs = new System.Windows.Forms.CheckBox();
            this.chkDxfIgnore0 = new System.Windows.Forms.CheckBox();
            this.tabStatus = new System.Windows.Forms.TabPage();
            this.lblTime = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnPause = new System.Windows.Forms.Button();
            this.lvStatus = new System.Windows.Forms.ListView();
            this.colStatusName = new System.Windows.Forms.ColumnHeader();
            this.colStatusFolder = new System.Windows.Forms.ColumnHeader();
            this.colStatusProgress = new System.Windows.Forms.ColumnHeader();
            this.colStatusObjects = new System.Windows.Forms.ColumnHeader();
            this.mnuProcAdd = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuProcAddGeoref = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProcAddReframe = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProcAddTransint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProcAddLtop = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuIliRulesEdit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuIliRulesEditGeoref = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuIliRulesEditReframe = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuIliRulesEditTransint = new System.Windows.Forms.ToolStripMenuItem();
            this.help = new System.Windows.Forms.HelpProvider();
            this.tsBatch.SuspendLayout();
            this.panBottom.SuspendLayout();
            this.tabOptions.SuspendLayout();
            this.tabFiles.SuspendLayout();
            this.tabProcessing.SuspendLayout();
            this.tabSave.SuspendLayout();
            this.tabInterlis.SuspendLayout();
            this.tabAdalin.SuspendLayout();
            this.tabDxf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDxfDecimals)).BeginInit();
            this.tabStatus.SuspendLayout();
            this.mnuProcAdd.SuspendLayout();
            this.mnuIliRulesEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsBatch
            // 
            this.help.SetHelpKeyword(this.tsBatch, "batch_standard.htm");
            this.help.SetHelpNavigator(this.tsBatch, System.Windows.Forms.HelpNavigator.Topic);
            this.tsBatch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsOpen,
            this.tsSave,
            this.tsSep0,
            this.tsStart});
            this.tsBatch.Location = new System.Drawing.Point(0, 0);
            this.tsBatch.Name = "tsBatch";
            this.help.SetShowHelp(this.tsBatch, true);
            this.tsBatch.Size = new System.Drawing.Size(720, 25);
            this.tsBatch.TabIndex = 0;
            // 
            // tsOpen
            // 
            this.tsOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsOpen.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_open;
            this.tsOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsOpen.Name = "tsOpen";
            this.tsOpen.Size = new System.Drawing.Size(23, 22);
            this.tsOpen.Text = "toolStripButton1";
            this.tsOpen.Click += new System.EventHandler(this.tsOpen_Click);
            // 
            // tsSave
            // 
            this.tsSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsSave.Image = global::dortavel.geodesy.geosuite.Properties.Resources.save;
            this.tsSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsSave.Name = "tsSave";
            this.tsSave.Size = new System.Drawing.Size(23, 22);
            this.tsSave.Text = "toolStripButton2";
            this.tsSave.Click += new System.EventHandler(this.tsSave_Click);
            // 
            // tsSep0
            // 
            this.tsSep0.Name = "tsSep0";
            this.tsSep0.Size = new System.Drawing.Size(6, 25);
            // 
            // tsStart
            // 
            this.tsStart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsStart.Image = global::dortavel.geodesy.geosuite.Properties.Resources.control_play;
            this.tsStart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsStart.Name = "tsStart";
            this.tsStart.Size = new System.Drawing.Size(23, 22);
            this.tsStart.Text = "toolStripButton3";
            this.tsStart.Click += new System.EventHandler(this.tsStart_Click);
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.chkShutdown);
            this.panBottom.Controls.Add(this.btnClose);
            this.panBottom.Controls.Add(this.btnOk);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.help.SetHelpKeyword(this.panBottom, "");
            this.panBottom.Location = new System.Drawing.Point(0, 298);
            this.panBottom.Name = "panBottom";
            this.help.SetShowHelp(this.panBottom, true);
            this.panBottom.Size = new System.Drawing.Size(720, 39);
            this.panBottom.TabIndex = 32;
            // 
            // chkShutdown
            // 
            this.chkShutdown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkShutdown.AutoSize = true;
            this.help.SetHelpKeyword(this.chkShutdown, "batch_standard.htm");
            this.help.SetHelpNavigator(this.chkShutdown, System.Windows.Forms.HelpNavigator.Topic);
            this.chkShutdown.Location = new System.Drawing.Point(16, 8);
            this.chkShutdown.Name = "chkShutdown";
            this.help.SetShowHelp(this.chkShutdown, true);
            this.chkShutdown.Size = new System.Drawing.Size(202, 17);
            this.chkShutdown.TabIndex = 33;
            this.chkShutdown.Text = "Shutdown computer when terminated";
            this.chkShutdown.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.help.SetHelpKeyword(this.btnClose, "batch_standard.htm");
            this.help.SetHelpNavigator(this.btnClose, System.Windows.Forms.HelpNavigator.Topic);
            this.btnClose.Location = new System.Drawing.Point(632, 8);
            this.btnClose.Name = "btnClose";
            this.help.SetShowHelp(this.btnClose, true);
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.TabIndex = 32;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.help.SetHelpKeyword(this.btnOk, "batch_standard.htm");
            this.help.SetHelpNavigator(this.btnOk, System.Windows.Forms.HelpNavigator.Topic);
            this.btnOk.Location = new System.Drawing.Point(544, 8);
            this.btnOk.Name = "btnOk";
            this.help.SetShowHelp(this.btnOk, true);
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 31;
            this.btnOk.Text = "Run job";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tabOptions
            // 
            this.tabOptions.Controls.Add(this.tabFiles);
            this.tabOptions.Controls.Add(this.tabProcessing);
            this.tabOptions.Controls.Add(this.tabSave);
            this.tabOptions.Controls.Add(this.tabInterlis);
            this.tabOptions.Controls.Add(this.tabAdalin);
            this.tabOptions.Controls.Add(this.tabDxf);
            this.tabOptions.Controls.Add(this.tabStatus);
            this.tabOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabOptions.Location = new System.Drawing.Point(0, 25);
            this.tabOptions.Name = "tabOptions";
            this.tabOptions.SelectedIndex = 0;
            this.tabOptions.Size = new System.Drawing.Size(720, 273);
            this.tabOptions.TabIndex = 33;
            // 
            // tabFiles
            // 
            this.tabFiles.Controls.Add(this.btnFileDel);
            this.tabFiles.Controls.Add(this.btnFileFolder);
            this.tabFiles.Controls.Add(this.btnFileAdd);
            this.tabFiles.Controls.Add(this.lvFilesInput);
            this.help.SetHelpKeyword(this.tabFiles, "batch_standard.htm#files");
            this.help.SetHelpNavigator(this.tabFiles, System.Windows.Forms.HelpNavigator.Topic);
            this.tabFiles.Location = new System.Drawing.Point(4, 22);
            this.tabFiles.Name = "tabFiles";
            this.tabFiles.Padding = new System.Windows.Forms.Padding(3);
            this.help.SetShowHelp(this.tabFiles, true);
            this.tabFiles.Size = new System.Drawing.Size(712, 247);
            this.tabFiles.TabIndex = 0;
            this.tabFiles.Text = "Files to transform";
            this.tabFiles.UseVisualStyleBackColor = true;
            // 
            // btnFileDel
            // 
            this.btnFileDel.Enabled = false;
            this.help.SetHelpKeyword(this.btnFileDel, "batch_standard.htm#files");
            this.help.SetHelpNavigator(this.btnFileDel, System.Windows.Forms.HelpNavigator.Topic);
            this.btnFileDel.Location = new System.Drawing.Point(216, 8);
            this.btnFileDel.Name = "btnFileDel";
            this.help.SetShowHelp(this.btnFileDel, true);
            this.btnFileDel.Size = new System.Drawing.Size(96, 23);
            this.btnFileDel.TabIndex = 27;
            this.btnFileDel.Text = "Remove";
            this.btnFileDel.UseVisualStyleBackColor = true;
            this.btnFileDel.Click += new System.EventHandler(this.btnFileDel_Click);
            // 
            // btnFileFolder
            // 
            this.help.SetHelpKeyword(this.btnFileFolder, "batch_standard.htm#files");
            this.help.SetHelpNavigator(this.btnFileFolder, System.Windows.Forms.HelpNavigator.Topic);
            this.btnFileFolder.Location = new System.Drawing.Point(112, 8);
            this.btnFileFolder.Name = "btnFileFolder";
            this.help.SetShowHelp(this.btnFileFolder, true);
            this.btnFileFolder.Size = new System.Drawing.Size(96, 23);
            this.btnFileFolder.TabIndex = 26;
            this.btnFileFolder.Text = "Add folder...";
            this.btnFileFolder.UseVisualStyleBackColor = true;
            this.btnFileFolder.Click += new System.EventHandler(this.btnFileFolder_Click);
            // 
            // btnFileAdd
            // 
            this.help.SetHelpKeyword(this.btnFileAdd, "batch_standard.htm#files");
            this.help.SetHelpNavigator(this.btnFileAdd, System.Windows.Forms.HelpNavigator.Topic);
            this.btnFileAdd.Location = new System.Drawing.Point(8, 8);
            this.btnFileAdd.Name = "btnFileAdd";
            this.help.SetShowHelp(this.btnFileAdd, true);
            this.btnFileAdd.Size = new System.Drawing.Size(96, 23);
            this.btnFileAdd.TabIndex = 25;
            this.btnFileAdd.Text = "Add file...";
            this.btnFileAdd.UseVisualStyleBackColor = true;
            this.btnFileAdd.Click += new System.EventHandler(this.btnFileAdd_Click);
            // 
            // lvFilesInput
            // 
            this.lvFilesInput.AllowDrop = true;
            this.lvFilesInput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFilesInput.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFileName,
            this.colFileFolder,
            this.colFileFormat,
            this.colFileSize,
            this.colFileDate});
            this.lvFilesInput.FullRowSelect = true;
            this.help.SetHelpKeyword(this.lvFilesInput, "batch_standard.htm#files");
            this.help.SetHelpNavigator(this.lvFilesInput, System.Windows.Forms.HelpNavigator.Topic);
            this.lvFilesInput.Location = new System.Drawing.Point(8, 40);
            this.lvFilesInput.Name = "lvFilesInput";
            this.help.SetShowHelp(this.lvFilesInput, true);
            this.lvFilesInput.Size = new System.Drawing.Size(696, 197);
            this.lvFilesInput.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvFilesInput.TabIndex = 24;
            this.lvFilesInput.UseCompatibleStateImageBehavior = false;
            this.lvFilesInput.View = System.Windows.Forms.View.Details;
            this.lvFilesInput.SelectedIndexChanged += new System.EventHandler(this.lvFilesInput_SelectedIndexChanged);
            this.lvFilesInput.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvFilesInput_DragDrop);
            this.lvFilesInput.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvFilesInput_DragEnter);
            this.lvFilesInput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvFilesInput_KeyDown);
            // 
            // colFileName
            // 
            this.colFileName.Tag = "colFileName";
            this.colFileName.Text = "File";
            this.colFileName.Width = 150;
            // 
            // colFileFolder
            // 
            this.colFileFolder.Tag = "colFileFolder";
            this.colFileFolder.Text = "Folder";
            this.colFileFolder.Width = 270;
            // 
            // colFileFormat
            // 
            this.colFileFormat.Tag = "colFileFormat";
            this.colFileFormat.Text = "Format";
            this.colFileFormat.Width = 100;
            // 
            // colFileSize
            // 
            this.colFileSize.Tag = "colFileSize";
            this.colFileSize.Text = "Size (kb)";
            this.colFileSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // colFileDate
            // 
            this.colFileDate.Tag = "colFileDate";
            this.colFileDate.Text = "Modified";
            this.colFileDate.Width = 100;
            // 
            // tabProcessing
            // 
            this.tabProcessing.Controls.Add(this.btnProcEdit);
            this.tabProcessing.Controls.Add(this.btnProcDown);
            this.tabProcessing.Controls.Add(this.btnProcUp);
            this.tabProcessing.Controls.Add(this.btnProcDel);
            this.tabProcessing.Controls.Add(this.btnProcAdd);
            this.tabProcessing.Controls.Add(this.lvProcModules);
            this.help.SetHelpKeyword(this.tabProcessing, "batch_standard.htm#calc");
            this.help.SetHelpNavigator(this.tabProcessing, System.Windows.Forms.HelpNavigator.Topic);
            this.tabProcessing.Location = new System.Drawing.Point(4, 22);
            this.tabProcessing.Name = "tabProcessing";
            this.tabProcessing.Padding = new System.Windows.Forms.Padding(3);
            this.help.SetShowHelp(this.tabProcessing, true);
            this.tabProcessing.Size = new System.Drawing.Size(712, 247);
            this.tabProcessing.TabIndex = 1;
            this.tabProcessing.Text = "Processing";
            this.tabProcessing.UseVisualStyleBackColor = true;
            // 
            // btnProcEdit
            // 
            this.btnProcEdit.Enabled = false;
            this.help.SetHelpKeyword(this.btnProcEdit, "batch_standard.htm#calc");
            this.help.SetHelpNavigator(this.btnProcEdit, System.Windows.Forms.HelpNavigator.Topic);
            this.btnProcEdit.Location = new System.Drawing.Point(112, 8);
            this.btnProcEdit.Name = "btnProcEdit";
            this.help.SetShowHelp(this.btnProcEdit, true);
            this.btnProcEdit.Size = new System.Drawing.Size(96, 23);
            this.btnProcEdit.TabIndex = 31;
            this.btnProcEdit.Text = "Edit...";
            this.btnProcEdit.UseVisualStyleBackColor = true;
            this.btnProcEdit.Click += new System.EventHandler(this.btnProcEdit_Click);
            // 
            // btnProcDown
            // 
            this.btnProcDown.Enabled = false;
            this.help.SetHelpKeyword(this.btnProcDown, "batch_standard.htm#calc");
            this.help.SetHelpNavigator(this.btnProcDown, System.Windows.Forms.HelpNavigator.Topic);
            this.btnProcDown.Location = new System.Drawing.Point(424, 8);
            this.btnProcDown.Name = "btnProcDown";
            this.help.SetShowHelp(this.btnProcDown, true);
            this.btnProcDown.Size = new System.Drawing.Size(104, 23);
            this.btnProcDown.TabIndex = 30;
            this.btnProcDown.Text = "Move down";
            this.btnProcDown.UseVisualStyleBackColor = true;
            this.btnProcDown.Click += new System.EventHandler(this.btnProcDown_Click);
            // 
            // btnProcUp
            // 
            this.btnProcUp.Enabled = false;
            this.help.SetHelpKeyword(this.btnProcUp, "batch_standard.htm#calc");
            this.help.SetHelpNavigator(this.btnProcUp, System.Windows.Forms.HelpNavigator.Topic);
            this.btnProcUp.Location = new System.Drawing.Point(320, 8);
            this.btnProcUp.Name = "btnProcUp";
            this.help.SetShowHelp(this.btnProcUp, true);
            this.btnProcUp.Size = new System.Drawing.Size(96, 23);
            this.btnProcUp.TabIndex = 29;
            this.btnProcUp.Text = "Move up";
            this.btnProcUp.UseVisualStyleBackColor = true;
            this.btnProcUp.Click += new System.EventHandler(this.btnProcUp_Click);
            // 
            // btnProcDel
            // 
            this.btnProcDel.Enabled = false;
            this.help.SetHelpKeyword(this.btnProcDel, "batch_standard.htm#calc");
            this.help.SetHelpNavigator(this.btnProcDel, System.Windows.Forms.HelpNavigator.Topic);
            this.btnProcDel.Location = new System.Drawing.Point(216, 8);
            this.btnProcDel.Name = "btnProcDel";
            this.help.SetShowHelp(this.btnProcDel, true);
            this.btnProcDel.Size = new System.Drawing.Size(96, 23);
            this.btnProcDel.TabIndex = 28;
            this.btnProcDel.Text = "Remove";
            this.btnProcDel.UseVisualStyleBackColor = true;
            this.btnProcDel.Click += new System.EventHandler(this.btnProcDel_Click);
            // 
            // btnProcAdd
            // 
            this.help.SetHelpKeyword(this.btnProcAdd, "batch_standard.htm#calc");
            this.help.SetHelpNavigator(this.btnProcAdd, System.Windows.Forms.HelpNavigator.Topic);
            this.btnProcAdd.Location = new System.Drawing.Point(8, 8);
            this.btnProcAdd.Name = "btnProcAdd";
            this.help.SetShowHelp(this.btnProcAdd, true);
            this.btnProcAdd.Size = new System.Drawing.Size(96, 23);
            this.btnProcAdd.TabIndex = 27;
            this.btnProcAdd.Text = "Add module...";
            this.btnProcAdd.UseVisualStyleBackColor = true;
            this.btnProcAdd.Click += new System.EventHandler(this.btnProcAdd_Click);
            // 
            // lvProcModules
            // 
            this.lvProcModules.AllowDrop = true;
            this.lvProcModules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvProcModules.CheckBoxes = true;
            this.lvProcModules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colProcPos,
            this.colProcName,
            this.colProcDetails});
            this.lvProcModules.FullRowSelect = true;
            this.help.SetHelpKeyword(this.lvProcModules, "batch_standard.htm#calc");
            this.help.SetHelpNavigator(this.lvProcModules, System.Windows.Forms.HelpNavigator.Topic);
            this.lvProcModules.HideSelection = false;
            this.lvProcModules.Location = new System.Drawing.Point(8, 40);
            this.lvProcModules.Name = "lvProcModules";
            this.help.SetShowHelp(this.lvProcModules, true);
            this.lvProcModules.Size = new System.Drawing.Size(696, 200);
            this.lvProcModules.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvProcModules.TabIndex = 25;
            this.lvProcModules.UseCompatibleStateImageBehavior = false;
            this.lvProcModules.View = System.Windows.Forms.View.Details;
            this.lvProcModules.SelectedIndexChanged += new System.EventHandler(this.lvProcModules_SelectedIndexChanged);
            this.lvProcModules.DoubleClick += new System.EventHandler(this.lvProcModules_DoubleClick);
            // 
            // colProcPos
            // 
            this.colProcPos.Tag = "colProcPos";
            this.colProcPos.Text = " ";
            // 
            // colProcName
            // 
            this.colProcName.Tag = "colProcName";
            this.colProcName.Text = "Module";
            this.colProcName.Width = 150;
            // 
            // colProcDetails
            // 
            this.colProcDetails.Tag = "colProcDetails";
            this.colProcDetails.Text = "Settings";
            this.colProcDetails.Width = 460;
            // 
            // tabSave
            // 
            this.tabSave.Controls.Add(this.chkSaveLog);
            this.tabSave.Controls.Add(this.lblSaveAppend);
            this.tabSave.Controls.Add(this.txtSaveAppend);
            this.tabSave.Controls.Add(this.btnSaveFolder);
            this.tabSave.Controls.Add(this.txtSaveFolder);
            this.tabSave.Controls.Add(this.radSaveAppend);
            this.tabSave.Controls.Add(this.radSaveFolder);
            this.help.SetHelpKeyword(this.tabSave, "batch_standard.htm#save");
            this.help.SetHelpNavigator(this.tabSave, System.Windows.Forms.HelpNavigator.Topic);
            this.tabSave.Location = new System.Drawing.Point(4, 22);
            this.tabSave.Name = "tabSave";
            this.help.SetShowHelp(this.tabSave, true);
            this.tabSave.Size = new System.Drawing.Size(712, 247);
            this.tabSave.TabIndex = 3;
            this.tabSave.Tag = "tabSave";
            this.tabSave.Text = "Save";
            this.tabSave.UseVisualStyleBackColor = true;
            // 
            // chkSaveLog
            // 
            this.chkSaveLog.AutoSize = true;
            this.help.SetHelpKeyword(this.chkSaveLog, "batch_standard.htm#save");
            this.help.SetHelpNavigator(this.chkSaveLog, System.Windows.Forms.HelpNavigator.Topic);
            this.chkSaveLog.Location = new System.Drawing.Point(8, 136);
            this.chkSaveLog.Name = "chkSaveLog";
            this.help.SetShowHelp(this.chkSaveLog, true);
            this.chkSaveLog.Size = new System.Drawing.Size(223, 17);
            this.chkSaveLog.TabIndex = 34;
            this.chkSaveLog.Text = "Write a log for each transformed file (*.log)";
            this.chkSaveLog.UseVisualStyleBackColor = true;
            // 
            // lblSaveAppend
            // 
            this.help.SetHelpKeyword(this.lblSaveAppend, "batch_standard.htm#save");
            this.help.SetHelpNavigator(this.lblSaveAppend, System.Windows.Forms.HelpNavigator.Topic);
            this.lblSaveAppend.Location = new System.Drawing.Point(24, 112);
            this.lblSaveAppend.Name = "lblSaveAppend";
            this.help.SetShowHelp(this.lblSaveAppend, true);
            this.lblSaveAppend.Size = new System.Drawing.Size(680, 16);
            this.lblSaveAppend.TabIndex = 29;
            // 
            // txtSaveAppend
            // 
            this.txtSaveAppend.Enabled = false;
            this.help.SetHelpKeyword(this.txtSaveAppend, "batch_standard.htm#save");
            this.help.SetHelpNavigator(this.txtSaveAppend, System.Windows.Forms.HelpNavigator.Topic);
            this.txtSaveAppend.Location = new System.Drawing.Point(24, 88);
            this.txtSaveAppend.Name = "txtSaveAppend";
            this.help.SetShowHelp(this.txtSaveAppend, true);
            this.txtSaveAppend.Size = new System.Drawing.Size(216, 20);
            this.txtSaveAppend.TabIndex = 28;
            this.txtSaveAppend.TextChanged += new System.EventHandler(this.txtSaveAppend_TextChanged);
            // 
            // btnSaveFolder
            // 
            this.btnSaveFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveFolder.Enabled = false;
            this.help.SetHelpKeyword(this.btnSaveFolder, "batch_standard.htm#save");
            this.help.SetHelpNavigator(this.btnSaveFolder, System.Windows.Forms.HelpNavigator.Topic);
            this.btnSaveFolder.Location = new System.Drawing.Point(616, 32);
            this.btnSaveFolder.Name = "btnSaveFolder";
            this.help.SetShowHelp(this.btnSaveFolder, true);
            this.btnSaveFolder.Size = new System.Drawing.Size(88, 23);
            this.btnSaveFolder.TabIndex = 27;
            this.btnSaveFolder.Text = "Browse...";
            this.btnSaveFolder.UseVisualStyleBackColor = true;
            this.btnSaveFolder.Click += new System.EventHandler(this.btnSaveFolder_Click);
            // 
            // txtSaveFolder
            // 
            this.txtSaveFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSaveFolder.Enabled = false;
            this.help.SetHelpKeyword(this.txtSaveFolder, "batch_standard.htm#save");
            this.help.SetHelpNavigator(this.txtSaveFolder, System.Windows.Forms.HelpNavigator.Topic);
            this.txtSaveFolder.Location = new System.Drawing.Point(24, 32);
            this.txtSaveFolder.Name = "txtSaveFolder";
            this.help.SetShowHelp(this.txtSaveFolder, true);
            this.txtSaveFolder.Size = new System.Drawing.Size(584, 20);
            this.txtSaveFolder.TabIndex = 2;
            this.txtSaveFolder.DoubleClick += new System.EventHandler(this.txtSaveFolder_DoubleClick);
            // 
            // radSaveAppend
            // 
            this.help.SetHelpKeyword(this.radSaveAppend, "batch_standard.htm#save");
            this.help.SetHelpNavigator(this.radSaveAppend, System.Windows.Forms.HelpNavigator.Topic);
            this.radSaveAppend.Location = new System.Drawing.Point(8, 64);
            this.radSaveAppend.Name = "radSaveAppend";
            this.help.SetShowHelp(this.radSaveAppend, true);
            this.radSaveAppend.Size = new System.Drawing.Size(232, 24);
            this.radSaveAppend.TabIndex = 1;
            this.radSaveAppend.Text = "Append to name:";
            this.radSaveAppend.UseVisualStyleBackColor = true;
            this.radSaveAppend.CheckedChanged += new System.EventHandler(this.radSaveAppend_CheckedChanged);
            // 
            // radSaveFolder
            // 
            this.help.SetHelpKeyword(this.radSaveFolder, "batch_standard.htm#save");
            this.help.SetHelpNavigator(this.radSaveFolder, System.Windows.Forms.HelpNavigator.Topic);
            this.radSaveFolder.Location = new System.Drawing.Point(8, 8);
            this.radSaveFolder.Name = "radSaveFolder";
            this.help.SetShowHelp(this.radSaveFolder, true);
            this.radSaveFolder.Size = new System.Drawing.Size(232, 24);
            this.radSaveFolder.TabIndex = 0;
            this.radSaveFolder.Text = "Save files to:";
            this.radSaveFolder.UseVisualStyleBackColor = true;
            this.radSaveFolder.CheckedChanged += new System.EventHandler(this.radSaveFolder_CheckedChanged);
            // 
            // tabInterlis
            // 
            this.tabInterlis.Controls.Add(this.chkIliIgnoreNotSwiss);
            this.tabInterlis.Controls.Add(this.chkIliFileUseRules);
            this.tabInterlis.Controls.Add(this.chkIliOutput);
            this.tabInterlis.Controls.Add(this.btnIliChangeName);
            this.tabInterlis.Controls.Add(this.lblIliName);
            this.tabInterlis.Controls.Add(this.lblIliFile);
            this.tabInterlis.Controls.Add(this.radIliInput);
            this.tabInterlis.Controls.Add(this.btnIliFile);
            this.tabInterlis.Controls.Add(this.txtIliFile);
            this.tabInterlis.Controls.Add(this.radIliFile);
            this.tabInterlis.Controls.Add(this.chkIliChangeName);
            this.help.SetHelpKeyword(this.tabInterlis, "batch_standard.htm");
            this.help.SetHelpNavigator(this.tabInterlis, System.Windows.Forms.HelpNavigator.Topic);
            this.tabInterlis.Location = new System.Drawing.Point(4, 22);
            this.tabInterlis.Name = "tabInterlis";
            this.help.SetShowHelp(this.tabInterlis, true);
            this.tabInterlis.Size = new System.Drawing.Size(712, 247);
            this.tabInterlis.TabIndex = 4;
            this.tabInterlis.Text = "Interlis options";
            this.tabInterlis.UseVisualStyleBackColor = true;
            // 
            // chkIliIgnoreNotSwiss
            // 
            this.chkIliIgnoreNotSwiss.AutoSize = true;
            this.help.SetHelpKeyword(this.chkIliIgnoreNotSwiss, "batch_standard.htm");
            this.help.SetHelpNavigator(this.chkIliIgnoreNotSwiss, System.Windows.Forms.HelpNavigator.Topic);
            this.chkIliIgnoreNotSwiss.Location = new System.Drawing.Point(8, 16);
            this.chkIliIgnoreNotSwiss.Name = "chkIliIgnoreNotSwiss";
            this.help.SetShowHelp(this.chkIliIgnoreNotSwiss, true);
            this.chkIliIgnoreNotSwiss.Size = new System.Drawing.Size(318, 17);
            this.chkIliIgnoreNotSwiss.TabIndex = 30;
            this.chkIliIgnoreNotSwiss.Text = "Don\'t transform coordinates that aren't valid Swiss coordinates";
            this.chkIliIgnoreNotSwiss.UseVisualStyleBackColor = true;
            // 
            // chkIliFileUseRules
            // 
            this.chkIliFileUseRules.AutoSize = true;
            this.chkIliFileUseRules.Checked = true;
            this.chkIliFileUseRules.CheckState = System.Windows.Forms.CheckState.Checked;
            this.help.SetHelpKeyword(this.chkIliFileUseRules, "batch_standard.htm");
            this.help.SetHelpNavigator(this.chkIliFileUseRules, System.Windows.Forms.HelpNavigator.Topic);
            this.chkIliFileUseRules.Location = new System.Drawing.Point(8, 144);
            this.chkIliFileUseRules.Name = "chkIliFileUseRules";
            this.help.SetShowHelp(this.chkIliFileUseRules, true);
            this.chkIliFileUseRules.Size = new System.Drawing.Size(271, 17);
            this.chkIliFileUseRules.TabIndex = 37;
            this.chkIliFileUseRules.Text = "Use the model file defined in the transformation rules";
            this.chkIliFileUseRules.UseVisualStyleBackColor = true;
            this.chkIliFileUseRules.CheckedChanged += new System.EventHandler(this.chkIliFileUseRules_CheckedChanged);
            // 
            // chkIliOutput
            // 
            this.chkIliOutput.AutoSize = true;
            this.chkIliOutput.Checked = true;
            this.chkIliOutput.CheckState = System.Windows.Forms.CheckState.Checked;
            this.help.SetHelpKeyword(this.chkIliOutput, "batch_standard.htm");
            this.help.SetHelpNavigator(this.chkIliOutput, System.Windows.Forms.HelpNavigator.Topic);
            this.chkIliOutput.Location = new System.Drawing.Point(8, 168);
            this.chkIliOutput.Name = "chkIliOutput";
            this.help.SetShowHelp(this.chkIliOutput, true);
            this.chkIliOutput.Size = new System.Drawing.Size(150, 17);
            this.chkIliOutput.TabIndex = 36;
            this.chkIliOutput.Text = "Generate output model file";
            this.chkIliOutput.UseVisualStyleBackColor = true;
            // 
            // btnIliChangeName
            // 
            this.btnIliChangeName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.help.SetHelpKeyword(this.btnIliChangeName, "batch_standard.htm");
            this.help.SetHelpNavigator(this.btnIliChangeName, System.Windows.Forms.HelpNavigator.Topic);
            this.btnIliChangeName.Location = new System.Drawing.Point(496, 216);
            this.btnIliChangeName.Name = "btnIliChangeName";
            this.help.SetShowHelp(this.btnIliChangeName, true);
            this.btnIliChangeName.Size = new System.Drawing.Size(208, 23);
            this.btnIliChangeName.TabIndex = 34;
            this.btnIliChangeName.Text = "Manage transformation rules";
            this.btnIliChangeName.UseVisualStyleBackColor = true;
            this.btnIliChangeName.Click += new System.EventHandler(this.btnIliChangeName_Click);
            // 
            // lblIliName
            // 
            this.lblIliName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIliName.Location = new System.Drawing.Point(8, 192);
            this.lblIliName.Name = "lblIliName";
            this.lblIliName.Size = new System.Drawing.Size(344, 16);
            this.lblIliName.TabIndex = 33;
            this.lblIliName.Text = "Model name:";
            // 
            // lblIliFile
            // 
            this.lblIliFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIliFile.Location = new System.Drawing.Point(8, 48);
            this.lblIliFile.Name = "lblIliFile";
            this.lblIliFile.Size = new System.Drawing.Size(88, 16);
            this.lblIliFile.TabIndex = 32;
            this.lblIliFile.Text = "Model file (ILI):";
            // 
            // radIliInput
            // 
            this.radIliInput.AutoSize = true;
            this.radIliInput.Checked = true;
            this.help.SetHelpKeyword(this.radIliInput, "batch_standard.htm");
            this.help.SetHelpNavigator(this.radIliInput, System.Windows.Forms.HelpNavigator.Topic);
            this.radIliInput.Location = new System.Drawing.Point(8, 72);
            this.radIliInput.Name = "radIliInput";
            this.help.SetShowHelp(this.radIliInput, true);
            this.radIliInput.Size = new System.Drawing.Size(309, 17);
            this.radIliInput.TabIndex = 31;
            this.radIliInput.TabStop = true;
            this.radIliInput.Text = "Look for model file in input directory and ask when not found";
            this.radIliInput.UseVisualStyleBackColor = true;
            // 
            // btnIliFile
            // 
            this.btnIliFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIliFile.Enabled = false;
            this.help.SetHelpKeyword(this.btnIliFile, "batch_standard.htm");
            this.help.SetHelpNavigator(this.btnIliFile, System.Windows.Forms.HelpNavigator.Topic);
            this.btnIliFile.Location = new System.Drawing.Point(616, 112);
            this.btnIliFile.Name = "btnIliFile";
            this.help.SetShowHelp(this.btnIliFile, true);
            this.btnIliFile.Size = new System.Drawing.Size(88, 23);
            this.btnIliFile.TabIndex = 30;
            this.btnIliFile.Text = "Browse...";
            this.btnIliFile.UseVisualStyleBackColor = true;
            this.btnIliFile.Click += new System.EventHandler(this.btnIliFile_Click);
            // 
            // txtIliFile
            // 
            this.txtIliFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIliFile.Enabled = false;
            this.help.SetHelpKeyword(this.txtIliFile, "batch_standard.htm");
            this.help.SetHelpNavigator(this.txtIliFile, System.Windows.Forms.HelpNavigator.Topic);
            this.txtIliFile.Location = new System.Drawing.Point(24, 112);
            this.txtIliFile.Name = "txtIliFile";
            this.help.SetShowHelp(this.txtIliFile, true);
            this.txtIliFile.Size = new System.Drawing.Size(584, 20);
            this.txtIliFile.TabIndex = 29;
            this.txtIliFile.DoubleClick += new System.EventHandler(this.txtIliFile_DoubleClick);
            // 
            // radIliFile
            // 
            this.radIliFile.AutoSize = true;
            this.help.SetHelpKeyword(this.radIliFile, "batch_standard.htm");
            this.help.SetHelpNavigator(this.radIliFile, System.Windows.Forms.HelpNavigator.Topic);
            this.radIliFile.Location = new System.Drawing.Point(8, 96);
            this.radIliFile.Name = "radIliFile";
            this.help.SetShowHelp(this.radIliFile, true);
            this.radIliFile.Size = new System.Drawing.Size(236, 17);
            this.radIliFile.TabIndex = 28;
            this.radIliFile.Text = "Use the same model for all transfer files (ITF):";
            this.radIliFile.UseVisualStyleBackColor = true;
            this.radIliFile.CheckedChanged += new System.EventHandler(this.radIliFile_CheckedChanged);
            // 
            // chkIliChangeName
            // 
            this.chkIliChangeName.AutoSize = true;
            this.chkIliChangeName.Checked = true;
            this.chkIliChangeName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.help.SetHelpKeyword(this.chkIliChangeName, "batch_standard.htm");
            this.help.SetHelpNavigator(this.chkIliChangeName, System.Windows.Forms.HelpNavigator.Topic);
            this.chkIliChangeName.Location = new System.Drawing.Point(8, 216);
            this.chkIliChangeName.Name = "chkIliChangeName";
            this.help.SetShowHelp(this.chkIliChangeName, true);
            this.chkIliChangeName.Size = new System.Drawing.Size(271, 17);
            this.chkIliChangeName.TabIndex = 35;
            this.chkIliChangeName.Text = "Change the model name in the output model file (ILI)";
            this.chkIliChangeName.UseVisualStyleBackColor = true;
            this.chkIliChangeName.CheckedChanged += new System.EventHandler(this.chkIliChangeName_CheckedChanged);
            // 
            // tabAdalin
            // 
            this.tabAdalin.Controls.Add(this.lblOneModel);
            this.tabAdalin.Controls.Add(this.radOneModelInput);
            this.tabAdalin.Controls.Add(this.btnOneModelFile);
            this.tabAdalin.Controls.Add(this.txtOneModelFile);
            this.tabAdalin.Controls.Add(this.radOneModelFile);
            this.help.SetHelpKeyword(this.tabAdalin, "batch_standard.htm");
            this.help.SetHelpNavigator(this.tabAdalin, System.Windows.Forms.HelpNavigator.Topic);
            this.tabAdalin.Location = new System.Drawing.Point(4, 22);
            this.tabAdalin.Name = "tabAdalin";
            this.help.SetShowHelp(this.tabAdalin, true);
            this.tabAdalin.Size = new System.Drawing.Size(712, 247);
            this.tabAdalin.TabIndex = 6;
            this.tabAdalin.Text = "Adalin options";
            this.tabAdalin.UseVisualStyleBackColor = true;
            // 
            // lblOneModel
            // 
            this.lblOneModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOneModel.Location = new System.Drawing.Point(8, 16);
            this.lblOneModel.Name = "lblOneModel";
            this.lblOneModel.Size = new System.Drawing.Size(88, 16);
            this.lblOneModel.TabIndex = 37;
            this.lblOneModel.Text = "Model file (ILI):";
            // 
            // radOneModelInput
            // 
            this.radOneModelInput.AutoSize = true;
            this.radOneModelInput.Checked = true;
            this.help.SetHelpKeyword(this.radOneModelInput, "batch_standard.htm");
            this.help.SetHelpNavigator(this.radOneModelInput, System.Windows.Forms.HelpNavigator.Topic);
            this.radOneModelInput.Location = new System.Drawing.Point(8, 40);
            this.radOneModelInput.Name = "radOneModelInput";
            this.help.SetShowHelp(this.radOneModelInput, true);
            this.radOneModelInput.Size = new System.Drawing.Size(309, 17);
            this.radOneModelInput.TabIndex = 36;
            this.radOneModelInput.TabStop = true;
            this.radOneModelInput.Text = "Look for model file in input directory and ask when not found";
            this.radOneModelInput.UseVisualStyleBackColor = true;
            // 
            // btnOneModelFile
            // 
            this.btnOneModelFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOneModelFile.Enabled = false;
            this.help.SetHelpKeyword(this.btnOneModelFile, "batch_standard.htm");
            this.help.SetHelpNavigator(this.btnOneModelFile, System.Windows.Forms.HelpNavigator.Topic);
            this.btnOneModelFile.Location = new System.Drawing.Point(616, 80);
            this.btnOneModelFile.Name = "btnOneModelFile";
            this.help.SetShowHelp(this.btnOneModelFile, true);
            this.btnOneModelFile.Size = new System.Drawing.Size(88, 23);
            this.btnOneModelFile.TabIndex = 35;
            this.btnOneModelFile.Text = "Browse...";
            this.btnOneModelFile.UseVisualStyleBackColor = true;
            this.btnOneModelFile.Click += new System.EventHandler(this.btnOneModelFile_Click);
            // 
            // txtOneModelFile
            // 
            this.txtOneModelFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOneModelFile.Enabled = false;
            this.help.SetHelpKeyword(this.txtOneModelFile, "batch_standard.htm");
            this.help.SetHelpNavigator(this.txtOneModelFile, System.Windows.Forms.HelpNavigator.Topic);
            this.txtOneModelFile.Location = new System.Drawing.Point(24, 80);
            this.txtOneModelFile.Name = "txtOneModelFile";
            this.help.SetShowHelp(this.txtOneModelFile, true);
            this.txtOneModelFile.Size = new System.Drawing.Size(584, 20);
            this.txtOneModelFile.TabIndex = 34;
            // 
            // radOneModelFile
            // 
            this.radOneModelFile.AutoSize = true;
            this.help.SetHelpKeyword(this.radOneModelFile, "batch_standard.htm");
            this.help.SetHelpNavigator(this.radOneModelFile, System.Windows.Forms.HelpNavigator.Topic);
            this.radOneModelFile.Location = new System.Drawing.Point(8, 64);
            this.radOneModelFile.Name = "radOneModelFile";
            this.help.SetShowHelp(this.radOneModelFile, true);
            this.radOneModelFile.Size = new System.Drawing.Size(243, 17);
            this.radOneModelFile.TabIndex = 33;
            this.radOneModelFile.Text = "Use the same model for all transfer files (ONE):";
            this.radOneModelFile.UseVisualStyleBackColor = true;
            this.radOneModelFile.CheckedChanged += new System.EventHandler(this.radOneModelFile_CheckedChanged);
            // 
            // tabDxf
            // 
            this.tabDxf.Controls.Add(this.chkDxfIgnoreOutsideExt);
            this.tabDxf.Controls.Add(this.chkDxfIgnoreNotSwiss);
            this.tabDxf.Controls.Add(this.numDxfDecimals);
            this.tabDxf.Controls.Add(this.lblDxfDecimals);
            this.tabDxf.Controls.Add(this.chkDxfRemoveUcs);
            this.tabDxf.Controls.Add(this.chkDxfIgnore0);
            this.help.SetHelpKeyword(this.tabDxf, "batch_standard.htm");
            this.help.SetHelpNavigator(this.tabDxf, System.Windows.Forms.HelpNavigator.Topic);
            this.tabDxf.Location = new System.Drawing.Point(4, 22);
            this.tabDxf.Name = "tabDxf";
            this.help.SetShowHelp(this.tabDxf, true);
            this.tabDxf.Size = new System.Drawing.Size(712, 247);
            this.tabDxf.TabIndex = 5;
            this.tabDxf.Text = "DXF Options";
            this.tabDxf.UseVisualStyleBackColor = true;
            // 
            // chkDxfIgnoreOutsideExt
            // 
            this.chkDxfIgnoreOutsideExt.AutoSize = true;
            this.chkDxfIgnoreOutsideExt.Checked = true;
            this.chkDxfIgnoreOutsideExt.CheckState = System.Windows.Forms.CheckState.Checked;
            this.help.SetHelpKeyword(this.chkDxfIgnoreOutsideExt, "batch_standard.htm");
            this.help.SetHelpNavigator(this.chkDxfIgnoreOutsideExt, System.Windows.Forms.HelpNavigator.Topic);
            this.chkDxfIgnoreOutsideExt.Location = new System.Drawing.Point(8, 40);
            this.chkDxfIgnoreOutsideExt.Name = "chkDxfIgnoreOutsideExt";
            this.help.SetShowHelp(this.chkDxfIgnoreOutsideExt, true);
            this.chkDxfIgnoreOutsideExt.Size = new System.Drawing.Size(506, 17);
            this.chkDxfIgnoreOutsideExt.TabIndex = 38;
            this.chkDxfIgnoreOutsideExt.Text = "Don\'t transform coordinates that are outside of the file extents (according to $EX" +
    "TMIN and $EXTMAX)";
            this.chkDxfIgnoreOutsideExt.UseVisualStyleBackColor = true;
            // 
            // chkDxfIgnoreNotSwiss
            // 
            this.chkDxfIgnoreNotSwiss.AutoSize = true;
            this.help.SetHelpKeyword(this.chkDxfIgnoreNotSwiss, "batch_standard.htm");
            this.help.SetHelpNavigator(this.chkDxfIgnoreNotSwiss, System.Windows.Forms.HelpNavigator.Topic);
            this.chkDxfIgnoreNotSwiss.Location = new System.Drawing.Point(8, 16);
            this.chkDxfIgnoreNotSwiss.Name = "chkDxfIgnoreNotSwiss";
            this.help.SetShowHelp(this.chkDxfIgnoreNotSwiss, true);
            this.chkDxfIgnoreNotSwiss.Size = new System.Drawing.Size(318, 17);
            this.chkDxfIgnoreNotSwiss.TabIndex = 37;
            this.chkDxfIgnoreNotSwiss.Text = "Don\'t transform coordinates that aren't valid Swiss coordinates";
            this.chkDxfIgnoreNotSwiss.UseVisualStyleBackColor = true;
            this.chkDxfIgnoreNotSwiss.CheckedChanged += new System.EventHandler(this.chkDxfIgnoreNotSwiss_CheckedChanged);
            // 
            // numDxfDecimals
            // 
            this.help.SetHelpKeyword(this.numDxfDecimals, "batch_standard.htm");
            this.help.SetHelpNavigator(this.numDxfDecimals, System.Windows.Forms.HelpNavigator.Topic);
            this.numDxfDecimals.Location = new System.Drawing.Point(8, 109);
            this.numDxfDecimals.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numDxfDecimals.Name = "numDxfDecimals";
            this.help.SetShowHelp(this.numDxfDecimals, true);
            this.numDxfDecimals.Size = new System.Drawing.Size(40, 20);
            this.numDxfDecimals.TabIndex = 41;
            this.numDxfDecimals.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // lblDxfDecimals
            // 
            this.lblDxfDecimals.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.help.SetHelpKeyword(this.lblDxfDecimals, "batch_standard.htm");
            this.help.SetHelpNavigator(this.lblDxfDecimals, System.Windows.Forms.HelpNavigator.Topic);
            this.lblDxfDecimals.Location = new System.Drawing.Point(56, 112);
            this.lblDxfDecimals.Name = "lblDxfDecimals";
            this.help.SetShowHelp(this.lblDxfDecimals, true);
            this.lblDxfDecimals.Size = new System.Drawing.Size(320, 16);
            this.lblDxfDecimals.TabIndex = 39;
            this.lblDxfDecimals.Text = "output decimals for coordinates";
            // 
            // chkDxfRemoveUcs
            // 
            this.chkDxfRemoveUcs.AutoSize = true;
            this.help.SetHelpKeyword(this.chkDxfRemoveUcs, "batch_standard.htm");
            this.help.SetHelpNavigator(this.chkDxfRemoveUcs, System.Windows.Forms.HelpNavigator.Topic);
            this.chkDxfRemoveUcs.Location = new System.Drawing.Point(8, 88);
            this.chkDxfRemoveUcs.Name = "chkDxfRemoveUcs";
            this.help.SetShowHelp(this.chkDxfRemoveUcs, true);
            this.chkDxfRemoveUcs.Size = new System.Drawing.Size(91, 17);
            this.chkDxfRemoveUcs.TabIndex = 40;
            this.chkDxfRemoveUcs.Text = "Remove UCS";
            this.chkDxfRemoveUcs.UseVisualStyleBackColor = true;
            // 
            // chkDxfIgnore0
            // 
            this.chkDxfIgnore0.AutoSize = true;
            this.chkDxfIgnore0.Checked = true;
            this.chkDxfIgnore0.CheckState = System.Windows.Forms.CheckState.Checked;
            this.help.SetHelpKeyword(this.chkDxfIgnore0, "batch_standard.htm");
            this.help.SetHelpNavigator(this.chkDxfIgnore0, System.Windows.Forms.HelpNavigator.Topic);
            this.chkDxfIgnore0.Location = new System.Drawing.Point(8, 64);
            this.chkDxfIgnore0.Name = "chkDxfIgnore0";
            this.help.SetShowHelp(this.chkDxfIgnore0, true);
            this.chkDxfIgnore0.Size = new System.Drawing.Size(117, 17);
            this.chkDxfIgnore0.TabIndex = 39;
            this.chkDxfIgnore0.Text = "Don\'t transform 0/0";
            this.chkDxfIgnore0.UseVisualStyleBackColor = true;
            // 
            // tabStatus
            // 
            this.tabStatus.Controls.Add(this.lblTime);
            this.tabStatus.Controls.Add(this.btnCancel);
            this.tabStatus.Controls.Add(this.btnPause);
            this.tabStatus.Controls.Add(this.lvStatus);
            this.help.SetHelpKeyword(this.tabStatus, "batch_standard.htm#status");
            this.help.SetHelpNavigator(this.tabStatus, System.Windows.Forms.HelpNavigator.Topic);
            this.tabStatus.Location = new System.Drawing.Point(4, 22);
            this.tabStatus.Name = "tabStatus";
            this.help.SetShowHelp(this.tabStatus, true);
            this.tabStatus.Size = new System.Drawing.Size(712, 247);
            this.tabStatus.TabIndex = 2;
            this.tabStatus.Text = "Status";
            this.tabStatus.UseVisualStyleBackColor = true;
            // 
            // lblTime
            // 
            this.lblTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTime.Location = new System.Drawing.Point(544, 16);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(160, 16);
            this.lblTime.TabIndex = 28;
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblTime.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Enabled = false;
            this.help.SetHelpKeyword(this.btnCancel, "batch_standard.htm#status");
            this.help.SetHelpNavigator(this.btnCancel, System.Windows.Forms.HelpNavigator.Topic);
            this.btnCancel.Location = new System.Drawing.Point(112, 8);
            this.btnCancel.Name = "btnCancel";
            this.help.SetShowHelp(this.btnCancel, true);
            this.btnCancel.Size = new System.Drawing.Size(96, 23);
            this.btnCancel.TabIndex = 27;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnPause
            // 
            this.btnPause.Enabled = false;
            this.help.SetHelpKeyword(this.btnPause, "batch_standard.htm#status");
            this.help.SetHelpNavigator(this.btnPause, System.Windows.Forms.HelpNavigator.Topic);
            this.btnPause.Location = new System.Drawing.Point(8, 8);
            this.btnPause.Name = "btnPause";
            this.help.SetShowHelp(this.btnPause, true);
            this.btnPause.Size = new System.Drawing.Size(96, 23);
            this.btnPause.TabIndex = 26;
            this.btnPause.Text = "Pause";
            this.btnPause.UseVisualStyleBackColor = true;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // lvStatus
            // 
            this.lvStatus.AllowDrop = true;
            this.lvStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvStatus.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colStatusName,
            this.colStatusFolder,
            this.colStatusProgress,
            this.colStatusObjects});
            this.lvStatus.FullRowSelect = true;
            this.help.SetHelpKeyword(this.lvStatus, "batch_standard.htm#status");
            this.help.SetHelpNavigator(this.lvStatus, System.Windows.Forms.HelpNavigator.Topic);
            this.lvStatus.Location = new System.Drawing.Point(8, 40);
            this.lvStatus.Name = "lvStatus";
            this.help.SetShowHelp(this.lvStatus, true);
            this.lvStatus.Size = new System.Drawing.Size(696, 200);
            this.lvStatus.TabIndex = 25;
            this.lvStatus.UseCompatibleStateImageBehavior = false;
            this.lvStatus.View = System.Windows.Forms.View.Details;
            // 
            // colStatusName
            // 
            this.colStatusName.Tag = "colStatusName";
            this.colStatusName.Text = "File";
            this.colStatusName.Width = 150;
            // 
            // colStatusFolder
            // 
            this.colStatusFolder.Tag = "colStatusFolder";
            this.colStatusFolder.Text = "Folder";
            this.colStatusFolder.Width = 270;
            // 
            // colStatusProgress
            // 
            this.colStatusProgress.Tag = "colStatusProgress";
            this.colStatusProgress.Text = "Progress";
            this.colStatusProgress.Width = 150;
            // 
            // colStatusObjects
            // 
            this.colStatusObjects.Tag = "colStatusObjects";
            this.colStatusObjects.Text = "Points/vertexes";
            this.colStatusObjects.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colStatusObjects.Width = 100;
            // 
            // mnuProcAdd
            // 
            this.mnuProcAdd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuProcAddGeoref,
            this.mnuProcAddReframe,
            this.mnuProcAddTransint,
            this.mnuProcAddLtop});
            this.mnuProcAdd.Name = "mnuProcAdd";
            this.mnuProcAdd.Size = new System.Drawing.Size(131, 92);
            // 
            // mnuProcAddGeoref
            // 
            this.mnuProcAddGeoref.Enabled = false;
            this.mnuProcAddGeoref.Name = "mnuProcAddGeoref";
            this.mnuProcAddGeoref.Size = new System.Drawing.Size(130, 22);
            this.mnuProcAddGeoref.Text = "GEOREF";
            this.mnuProcAddGeoref.Visible = false;
            // 
            // mnuProcAddReframe
            // 
            this.mnuProcAddReframe.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calc_reframe;
            this.mnuProcAddReframe.Name = "mnuProcAddReframe";
            this.mnuProcAddReframe.Size = new System.Drawing.Size(130, 22);
            this.mnuProcAddReframe.Text = "REFRAME";
            this.mnuProcAddReframe.Click += new System.EventHandler(this.mnuProcAddReframe_Click);
            // 
            // mnuProcAddTransint
            // 
            this.mnuProcAddTransint.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calc_transint;
            this.mnuProcAddTransint.Name = "mnuProcAddTransint";
            this.mnuProcAddTransint.Size = new System.Drawing.Size(130, 22);
            this.mnuProcAddTransint.Text = "TRANSINT";
            this.mnuProcAddTransint.Click += new System.EventHandler(this.mnuProcAddTransint_Click);
            // 
            // mnuProcAddLtop
            // 
            this.mnuProcAddLtop.Image = global::dortavel.geodesy.geosuite.Properties.Resources.calc_ltop;
            this.mnuProcAddLtop.Name = "mnuProcAddLtop";
            this.mnuProcAddLtop.Size = new System.Drawing.Size(130, 22);
            this.mnuProcAddLtop.Text = "LTOP";
            this.mnuProcAddLtop.Visible = false;
            this.mnuProcAddLtop.Click += new System.EventHandler(this.mnuProcAddLtop_Click);
            // 
            // mnuIliRulesEdit
            // 
            this.mnuIliRulesEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuIliRulesEditGeoref,
            this.mnuIliRulesEditReframe,
            this.mnuIliRulesEditTransint});
            this.mnuIliRulesEdit.Name = "mnuProcAdd";
            this.mnuIliRulesEdit.Size = new System.Drawing.Size(131, 70);
            // 
            // mnuIliRulesEditGeoref
            // 
            this.mnuIliRulesEditGeoref.Enabled = false;
            this.mnuIliRulesEditGeoref.Name = "mnuIliRulesEditGeoref";
            this.mnuIliRulesEditGeoref.Size = new System.Drawing.Size(130, 22);
            this.mnuIliRulesEditGeoref.Text = "GEOREF";
            this.mnuIliRulesEditGeoref.Visible = false;
            // 
            // mnuIliRulesEditReframe
            // 
            this.mnuIliRulesEditReframe.Name = "mnuIliRulesEditReframe";
            this.mnuIliRulesEditReframe.Size = new System.Drawing.Size(130, 22);
            this.mnuIliRulesEditReframe.Text = "REFRAME";
            this.mnuIliRulesEditReframe.Click += new System.EventHandler(this.mnuIliRulesEditReframe_Click);
            // 
            // mnuIliRulesEditTransint
            // 
            this.mnuIliRulesEditTransint.Name = "mnuIliRulesEditTransint";
            this.mnuIliRulesEditTransint.Size = new System.Drawing.Size(130, 22);
            this.mnuIliRulesEditTransint.Text = "TRANSINT";
            this.mnuIliRulesEditTransint.Click += new System.EventHandler(this.mnuIliRulesEditTransint_Click);
            // 
            // BatchWindow
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(720, 337);
            this.Controls.Add(this.tabOptions);
            this.Controls.Add(this.panBottom);
            this.Controls.Add(this.tsBatch);
            this.help.SetHelpKeyword(this, "batch_standard.htm");
            this.help.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(514, 322);
            this.Name = "BatchWindow";
            this.help.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BatchWindow_FormClosing);
            this.Load += new System.EventHandler(this.BatchWindow_Load);
            this.tsBatch.ResumeLayout(false);
            this.tsBatch.PerformLayout();
            this.panBottom.ResumeLayout(false);
            this.panBottom.PerformLayout();
            this.tabOptions.ResumeLayout(false);
            this.tabFiles.ResumeLayout(false);
            this.tabProcessing.ResumeLayout(false);
            this.tabSave.ResumeLayout(false);
            this.tabSave.PerformLayout();
            this.tabInterlis.ResumeLayout(false);
            this.tabInterlis.PerformLayout();
            this.tabAdalin.ResumeLayout(false);
            this.tabAdalin.PerformLayout();
            this.tabDxf.ResumeLayout(false);
            this.tabDxf.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDxfDecimals)).EndInit();
            this.tabStatus.ResumeLayout(false);
            this.mnuProcAdd.ResumeLayout(false);
            this.mnuIliRulesEdit.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip tsBatch;
        private System.Windows.Forms.ToolStripButton tsOpen;
        private System.Windows.Forms.ToolStripButton tsSave;
        private System.Windows.Forms.ToolStripButton tsStart;
        private System.Windows.Forms.FolderBrowserDialog folderDlg;
        private System.Windows.Forms.OpenFileDialog openDlg;
        private System.Windows.Forms.SaveFileDialog saveDlg;
        private System.Windows.Forms.Panel panBottom;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TabControl tabOptions;
        private System.Windows.Forms.TabPage tabFiles;
        private System.Windows.Forms.Button btnFileDel;
        private System.Windows.Forms.Button btnFileFolder;
        private System.Windows.Forms.Button btnFileAdd;
        private System.Windows.Forms.ListView lvFilesInput;
        private System.Windows.Forms.ColumnHeader colFileName;
        private System.Windows.Forms.ColumnHeader colFileFolder;
        private System.Windows.Forms.ColumnHeader colFileFormat;
        private System.Windows.Forms.ColumnHeader colFileSize;
        private System.Windows.Forms.ColumnHeader colFileDate;
        private System.Windows.Forms.TabPage tabProcessing;
        private System.Windows.Forms.TabPage tabStatus;
        private System.Windows.Forms.ToolStripSeparator tsSep0;
        private System.Windows.Forms.TabPage tabSave;
        private System.Windows.Forms.RadioButton radSaveFolder;
        private System.Windows.Forms.RadioButton radSaveAppend;
        private System.Windows.Forms.TextBox txtSaveAppend;
        private System.Windows.Forms.Button btnSaveFolder;
        private System.Windows.Forms.TextBox txtSaveFolder;
        private System.Windows.Forms.ListView lvProcModules;
        private System.Windows.Forms.ColumnHeader colProcName;
        private System.Windows.Forms.ColumnHeader colProcDetails;
        private System.Windows.Forms.Button btnProcDown;
        private System.Windows.Forms.Button btnProcUp;
        private System.Windows.Forms.Button btnProcDel;
        private System.Windows.Forms.Button btnProcAdd;
        private System.Windows.Forms.CheckBox chkShutdown;
        private System.Windows.Forms.ColumnHeader colProcPos;
        private System.Windows.Forms.ContextMenuStrip mnuProcAdd;
        private System.Windows.Forms.ToolStripMenuItem mnuProcAddReframe;
        private System.Windows.Forms.ToolStripMenuItem mnuProcAddGeoref;
        private System.Windows.Forms.ToolStripMenuItem mnuProcAddTransint;
        private System.Windows.Forms.Label lblSaveAppend;
        private System.Windows.Forms.ListView lvStatus;
        private System.Windows.Forms.ColumnHeader colStatusName;
        private System.Windows.Forms.ColumnHeader colStatusFolder;
        private System.Windows.Forms.ColumnHeader colStatusProgress;
        private System.Windows.Forms.ColumnHeader colStatusObjects;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnPause;
        private System.Windows.Forms.CheckBox chkSaveLog;
        private System.Windows.Forms.TabPage tabInterlis;
        private System.Windows.Forms.Label lblIliFile;
        private System.Windows.Forms.RadioButton radIliInput;
        private System.Windows.Forms.Button btnIliFile;
        private System.Windows.Forms.TextBox txtIliFile;
        private System.Windows.Forms.RadioButton radIliFile;
        private System.Windows.Forms.CheckBox chkIliOutput;
        private System.Windows.Forms.CheckBox chkIliChangeName;
        private System.Windows.Forms.Button btnIliChangeName;
        private System.Windows.Forms.Label lblIliName;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Button btnProcEdit;
        private System.Windows.Forms.TabPage tabDxf;
        private System.Windows.Forms.NumericUpDown numDxfDecimals;
        private System.Windows.Forms.Label lblDxfDecimals;
        private System.Windows.Forms.CheckBox chkDxfRemoveUcs;
        private System.Windows.Forms.CheckBox chkDxfIgnore0;
        private System.Windows.Forms.CheckBox chkDxfIgnoreNotSwiss;
        private System.Windows.Forms.TabPage tabAdalin;
        private System.Windows.Forms.Label lblOneModel;
        private System.Windows.Forms.RadioButton radOneModelInput;
        private System.Windows.Forms.Button btnOneModelFile;
        private System.Windows.Forms.TextBox txtOneModelFile;
        private System.Windows.Forms.RadioButton radOneModelFile;
        private System.Windows.Forms.CheckBox chkIliFileUseRules;
        private System.Windows.Forms.CheckBox chkDxfIgnoreOutsideExt;
        private System.Windows.Forms.ContextMenuStrip mnuIliRulesEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuIliRulesEditGeoref;
        private System.Windows.Forms.ToolStripMenuItem mnuIliRulesEditReframe;
        private System.Windows.Forms.ToolStripMenuItem mnuIliRulesEditTransint;
        private System.Windows.Forms.CheckBox chkIliIgnoreNotSwiss;
        private System.Windows.Forms.ToolStripMenuItem mnuProcAddLtop;
        private System.Windows.Forms.HelpProvider help;
    }
}
