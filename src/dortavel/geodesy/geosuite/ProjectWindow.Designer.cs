namespace dortavel.geodesy.geosuite
{
    partial class ProjectWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tsProject = new System.Windows.Forms.ToolStrip();
            this.tvProject = new System.Windows.Forms.TreeView();
            this.tsNew = new System.Windows.Forms.ToolStripButton();
            this.tsOpen = new System.Windows.Forms.ToolStripSplitButton();
            this.tsSave = new System.Windows.Forms.ToolStripButton();
            this.tsSaveAs = new System.Windows.Forms.ToolStripButton();
            this.tsClose = new System.Windows.Forms.ToolStripButton();
            this.tsSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsAdd = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsLocation = new System.Windows.Forms.ToolStripButton();
            this.tsChangePath = new System.Windows.Forms.ToolStripButton();
            this.tsExtractFiles = new System.Windows.Forms.ToolStripButton();
            this.tsAddFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsAddActive = new System.Windows.Forms.ToolStripMenuItem();
            this.tsAddOpened = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuProject = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxtMnuProjNew = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuProjOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuProjSave = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuProjSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuProjClose = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuProjectSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxtMnuProjLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuProjChangePath = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuProjExtractFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuProjectSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxtMnuProjBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuProjRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuAdd = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCtxtAddFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtAddActive = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtAddOpened = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCtxtFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtFileLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuFileSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtFileRename = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtFileProjectDel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtFileProjectExtract = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtFileProjectReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtFileVersions = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuFileSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtFileProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuCalc = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCtxtCalcRun = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtCalcSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuCalcSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtCalcInput = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtCalcOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtCalcReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtCalcLog = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuCalcSep6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtCalcDel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtVersionsCompare = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtVersionsReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtVersionsRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtVersionsUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // tsProject
            // 
            this.tsProject.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsProject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.tsNew, this.tsOpen, this.tsSave, this.tsSaveAs, this.tsClose, this.tsSep1, this.tsAdd, this.tsSep2, this.tsLocation, this.tsChangePath, this.tsExtractFiles});
            this.tsProject.Name = "tsProject";
            this.tsNew.Name = "tsNew";
            this.tsNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsNew.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase_add;
            this.tsNew.Text = "New project";
            this.tsNew.Click += new System.EventHandler(this.tsNew_Click);
            this.tsOpen.Name = "tsOpen";
            this.tsOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsOpen.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_open;
            this.tsOpen.Text = "Open project";
            this.tsSave.Name = "tsSave";
            this.tsSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsSave.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase_disk;
            this.tsSave.Text = "Save project";
            this.tsSave.Click += new System.EventHandler(this.tsSave_Click);
            this.tsSaveAs.Name = "tsSaveAs";
            this.tsSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsSaveAs.Image = global::dortavel.geodesy.geosuite.Properties.Resources.save_as;
            this.tsSaveAs.Text = "Save project as";
            this.tsSaveAs.Click += new System.EventHandler(this.tsSaveAs_Click);
            this.tsClose.Name = "tsClose";
            this.tsClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsClose.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase_remove;
            this.tsClose.Text = "Close project";
            this.tsClose.Click += new System.EventHandler(this.tsClose_Click);
            this.tsSep1.Name = "tsSep1";
            this.tsAdd.Name = "tsAdd";
            this.tsAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsAdd.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_add;
            this.tsAdd.Text = "Add";
            this.tsSep2.Name = "tsSep2";
            this.tsLocation.Name = "tsLocation";
            this.tsLocation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsLocation.Image = global::dortavel.geodesy.geosuite.Properties.Resources.folder_search;
            this.tsLocation.Text = "Open location";
            this.tsLocation.Click += new System.EventHandler(this.tsLocation_Click);
            this.tsChangePath.Name = "tsChangePath";
            this.tsChangePath.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsChangePath.Image = global::dortavel.geodesy.geosuite.Properties.Resources.briefcase_move;
            this.tsChangePath.Text = "Change paths";
            this.tsChangePath.Click += new System.EventHandler(this.tsChangePath_Click);
            this.tsExtractFiles.Name = "tsExtractFiles";
            this.tsExtractFiles.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsExtractFiles.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_export;
            this.tsExtractFiles.Text = "Extract files";
            this.tsExtractFiles.Click += new System.EventHandler(this.tsExtractFiles_Click);
            this.tsOpen.ButtonClick += new System.EventHandler(this.tsOpen_ButtonClick);
            this.tsAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.tsAddFile, this.tsAddActive, this.tsAddOpened});
            this.tsAddFile.Name = "tsAddFile";
            this.tsAddFile.Text = "Add files...";
            this.tsAddFile.Click += new System.EventHandler(this.tsAddFile_Click);
            this.tsAddActive.Name = "tsAddActive";
            this.tsAddActive.Text = "Add active file";
            this.tsAddActive.Click += new System.EventHandler(this.tsAddActive_Click);
            this.tsAddOpened.Name = "tsAddOpened";
            this.tsAddOpened.Text = "Add opened files";
            this.tsAddOpened.Click += new System.EventHandler(this.tsAddOpened_Click);
            // 
            // tvProject
            // 
            this.tvProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvProject.HideSelection = false;
            this.tvProject.Name = "tvProject";
            this.tvProject.ShowNodeToolTips = true;
            this.tvProject.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvProject_NodeMouseClick);
            this.tvProject.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvProject_NodeMouseDoubleClick);
            // 
            // ctxtMnuProject
            // 
            this.ctxtMnuProject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.ctxtMnuProjNew, this.ctxtMnuProjOpen, this.ctxtMnuProjSave, this.ctxtMnuProjSaveAs, this.ctxtMnuProjClose, this.ctxtMnuProjectSep1, this.ctxtMnuProjLocation, this.ctxtMnuProjChangePath, this.ctxtMnuProjExtractFiles, this.ctxtMnuProjectSep2, this.ctxtMnuProjBackup, this.ctxtMnuProjRestore});
            this.ctxtMnuProject.Name = "ctxtMnuProject";
            this.ctxtMnuProject.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuProject_Opening);
            this.ctxtMnuProjNew.Name = "ctxtMnuProjNew";
            this.ctxtMnuProjNew.Text = "New...";
            this.ctxtMnuProjNew.Click += new System.EventHandler(this.tsNew_Click);
            this.ctxtMnuProjOpen.Name = "ctxtMnuProjOpen";
            this.ctxtMnuProjOpen.Text = "Open...";
            this.ctxtMnuProjOpen.Click += new System.EventHandler(this.tsOpen_ButtonClick);
            this.ctxtMnuProjSave.Name = "ctxtMnuProjSave";
            this.ctxtMnuProjSave.Text = "Save";
            this.ctxtMnuProjSave.Click += new System.EventHandler(this.tsSave_Click);
            this.ctxtMnuProjSaveAs.Name = "ctxtMnuProjSaveAs";
            this.ctxtMnuProjSaveAs.Text = "Save as...";
            this.ctxtMnuProjSaveAs.Click += new System.EventHandler(this.tsSaveAs_Click);
            this.ctxtMnuProjClose.Name = "ctxtMnuProjClose";
            this.ctxtMnuProjClose.Text = "Close";
            this.ctxtMnuProjClose.Click += new System.EventHandler(this.tsClose_Click);
            this.ctxtMnuProjLocation.Name = "ctxtMnuProjLocation";
            this.ctxtMnuProjLocation.Text = "Open location";
            this.ctxtMnuProjLocation.Click += new System.EventHandler(this.tsLocation_Click);
            this.ctxtMnuProjChangePath.Name = "ctxtMnuProjChangePath";
            this.ctxtMnuProjChangePath.Text = "Change paths...";
            this.ctxtMnuProjChangePath.Click += new System.EventHandler(this.tsChangePath_Click);
            this.ctxtMnuProjExtractFiles.Name = "ctxtMnuProjExtractFiles";
            this.ctxtMnuProjExtractFiles.Text = "Extract files...";
            this.ctxtMnuProjExtractFiles.Click += new System.EventHandler(this.tsExtractFiles_Click);
            this.ctxtMnuProjBackup.Name = "ctxtMnuProjBackup";
            this.ctxtMnuProjBackup.Text = "Backup (zip)...";
            this.ctxtMnuProjBackup.Click += new System.EventHandler(this.ctxtMnuProjBackup_Click);
            this.ctxtMnuProjRestore.Name = "ctxtMnuProjRestore";
            this.ctxtMnuProjRestore.Text = "Restore (zip)...";
            this.ctxtMnuProjRestore.Click += new System.EventHandler(this.ctxtMnuProjRestore_Click);
            // 
            // ctxtMnuAdd
            // 
            this.ctxtMnuAdd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuCtxtAddFiles, this.mnuCtxtAddActive, this.mnuCtxtAddOpened});
            this.ctxtMnuAdd.Name = "ctxtMnuAdd";
            this.ctxtMnuAdd.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuAdd_Opening);
            this.mnuCtxtAddFiles.Name = "mnuCtxtAddFiles";
            this.mnuCtxtAddFiles.Text = "Add files...";
            this.mnuCtxtAddFiles.Click += new System.EventHandler(this.tsAddFile_Click);
            this.mnuCtxtAddActive.Name = "mnuCtxtAddActive";
            this.mnuCtxtAddActive.Text = "Add active file";
            this.mnuCtxtAddActive.Click += new System.EventHandler(this.tsAddActive_Click);
            this.mnuCtxtAddOpened.Name = "mnuCtxtAddOpened";
            this.mnuCtxtAddOpened.Text = "Add opened files";
            this.mnuCtxtAddOpened.Click += new System.EventHandler(this.tsAddOpened_Click);
            // 
            // ctxtMnuFile
            // 
            this.ctxtMnuFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuCtxtFileOpen, this.mnuCtxtFileLocation, this.ctxtMnuFileSep3, this.mnuCtxtFileRename, this.mnuCtxtFileProjectDel, this.mnuCtxtFileProjectExtract, this.mnuCtxtFileProjectReplace, this.mnuCtxtFileVersions, this.ctxtMnuFileSep4, this.mnuCtxtFileProperties});
            this.ctxtMnuFile.Name = "ctxtMnuFile";
            this.ctxtMnuFile.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuFile_Opening);
            this.mnuCtxtFileOpen.Name = "mnuCtxtFileOpen";
            this.mnuCtxtFileOpen.Text = "Open";
            this.mnuCtxtFileOpen.Click += new System.EventHandler(this.mnuCtxtFileOpen_Click);
            this.mnuCtxtFileLocation.Name = "mnuCtxtFileLocation";
            this.mnuCtxtFileLocation.Text = "Open location";
            this.mnuCtxtFileLocation.Click += new System.EventHandler(this.mnuCtxtFileLocation_Click);
            this.mnuCtxtFileRename.Name = "mnuCtxtFileRename";
            this.mnuCtxtFileRename.Text = "Rename...";
            this.mnuCtxtFileRename.Click += new System.EventHandler(this.mnuCtxtFileRename_Click);
            this.mnuCtxtFileProjectDel.Name = "mnuCtxtFileProjectDel";
            this.mnuCtxtFileProjectDel.Text = "Remove from project";
            this.mnuCtxtFileProjectDel.Click += new System.EventHandler(this.mnuCtxtFileProjectDel_Click);
            this.mnuCtxtFileProjectExtract.Name = "mnuCtxtFileProjectExtract";
            this.mnuCtxtFileProjectExtract.Text = "Extract...";
            this.mnuCtxtFileProjectExtract.Click += new System.EventHandler(this.mnuCtxtFileProjectExtract_Click);
            this.mnuCtxtFileProjectReplace.Name = "mnuCtxtFileProjectReplace";
            this.mnuCtxtFileProjectReplace.Text = "Replace...";
            this.mnuCtxtFileProjectReplace.Click += new System.EventHandler(this.mnuCtxtFileProjectReplace_Click);
            this.mnuCtxtFileVersions.Name = "mnuCtxtFileVersions";
            this.mnuCtxtFileVersions.Text = "Versions";
            this.mnuCtxtFileProperties.Name = "mnuCtxtFileProperties";
            this.mnuCtxtFileProperties.Text = "Properties";
            this.mnuCtxtFileProperties.Click += new System.EventHandler(this.mnuCtxtFileProperties_Click);
            // 
            // ctxtMnuCalc
            // 
            this.ctxtMnuCalc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuCtxtCalcRun, this.mnuCtxtCalcSettings, this.ctxtMnuCalcSep5, this.mnuCtxtCalcInput, this.mnuCtxtCalcOutput, this.mnuCtxtCalcReport, this.mnuCtxtCalcLog, this.ctxtMnuCalcSep6, this.mnuCtxtCalcDel});
            this.ctxtMnuCalc.Name = "ctxtMnuCalc";
            this.ctxtMnuCalc.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMnuCalc_Opening);
            this.mnuCtxtCalcRun.Name = "mnuCtxtCalcRun";
            this.mnuCtxtCalcRun.Text = "Run";
            this.mnuCtxtCalcRun.Click += new System.EventHandler(this.mnuCtxtCalcRun_Click);
            this.mnuCtxtCalcSettings.Name = "mnuCtxtCalcSettings";
            this.mnuCtxtCalcSettings.Text = "Settings...";
            this.mnuCtxtCalcSettings.Click += new System.EventHandler(this.mnuCtxtCalcSettings_Click);
            this.mnuCtxtCalcInput.Name = "mnuCtxtCalcInput";
            this.mnuCtxtCalcInput.Text = "Open input";
            this.mnuCtxtCalcInput.Click += new System.EventHandler(this.mnuCtxtCalcInput_Click);
            this.mnuCtxtCalcOutput.Name = "mnuCtxtCalcOutput";
            this.mnuCtxtCalcOutput.Text = "Open output";
            this.mnuCtxtCalcOutput.Click += new System.EventHandler(this.mnuCtxtCalcOutput_Click);
            this.mnuCtxtCalcReport.Name = "mnuCtxtCalcReport";
            this.mnuCtxtCalcReport.Text = "Open report";
            this.mnuCtxtCalcReport.Click += new System.EventHandler(this.mnuCtxtCalcReport_Click);
            this.mnuCtxtCalcLog.Name = "mnuCtxtCalcLog";
            this.mnuCtxtCalcLog.Text = "Open log";
            this.mnuCtxtCalcLog.Click += new System.EventHandler(this.mnuCtxtCalcLog_Click);
            this.mnuCtxtCalcDel.Name = "mnuCtxtCalcDel";
            this.mnuCtxtCalcDel.Text = "Remove from project";
            this.mnuCtxtCalcDel.Click += new System.EventHandler(this.mnuCtxtCalcDel_Click);
            this.mnuCtxtFileVersions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.mnuCtxtVersionsCompare, this.mnuCtxtVersionsReplace, this.mnuCtxtVersionsRestore, this.mnuCtxtVersionsUpdate});
            this.mnuCtxtVersionsCompare.Name = "mnuCtxtVersionsCompare";
            this.mnuCtxtVersionsCompare.Text = "Compare with the original";
            this.mnuCtxtVersionsCompare.Click += new System.EventHandler(this.mnuCtxtVersionsCompare_Click);
            this.mnuCtxtVersionsReplace.Name = "mnuCtxtVersionsReplace";
            this.mnuCtxtVersionsReplace.Text = "Replace by the original";
            this.mnuCtxtVersionsReplace.Click += new System.EventHandler(this.mnuCtxtVersionsReplace_Click);
            this.mnuCtxtVersionsRestore.Name = "mnuCtxtVersionsRestore";
            this.mnuCtxtVersionsRestore.Text = "Restore the original";
            this.mnuCtxtVersionsRestore.Click += new System.EventHandler(this.mnuCtxtVersionsRestore_Click);
            this.mnuCtxtVersionsUpdate.Name = "mnuCtxtVersionsUpdate";
            this.mnuCtxtVersionsUpdate.Text = "Update to the calculation input";
            this.mnuCtxtVersionsUpdate.Click += new System.EventHandler(this.mnuCtxtVersionsUpdate_Click);
            // 
            // ProjectWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(260, 400);
            this.Controls.Add(this.tvProject);
            this.Controls.Add(this.tsProject);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.HideOnClose = true;
            this.Name = "ProjectWindow";
            this.TabText = "Project";
            this.Text = "Project";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip tsProject;
        private System.Windows.Forms.TreeView tvProject;
        private System.Windows.Forms.ToolStripButton tsNew;
        internal System.Windows.Forms.ToolStripSplitButton tsOpen;
        private System.Windows.Forms.ToolStripButton tsSave;
        private System.Windows.Forms.ToolStripButton tsSaveAs;
        private System.Windows.Forms.ToolStripButton tsClose;
        private System.Windows.Forms.ToolStripSeparator tsSep1;
        private System.Windows.Forms.ToolStripDropDownButton tsAdd;
        private System.Windows.Forms.ToolStripSeparator tsSep2;
        private System.Windows.Forms.ToolStripButton tsLocation;
        private System.Windows.Forms.ToolStripButton tsChangePath;
        private System.Windows.Forms.ToolStripButton tsExtractFiles;
        private System.Windows.Forms.ToolStripMenuItem tsAddFile;
        internal System.Windows.Forms.ToolStripMenuItem tsAddActive;
        internal System.Windows.Forms.ToolStripMenuItem tsAddOpened;
        internal System.Windows.Forms.ContextMenuStrip ctxtMnuProject;
        private System.Windows.Forms.ToolStripMenuItem ctxtMnuProjNew;
        private System.Windows.Forms.ToolStripMenuItem ctxtMnuProjOpen;
        private System.Windows.Forms.ToolStripMenuItem ctxtMnuProjSave;
        private System.Windows.Forms.ToolStripMenuItem ctxtMnuProjSaveAs;
        private System.Windows.Forms.ToolStripMenuItem ctxtMnuProjClose;
        private System.Windows.Forms.ToolStripSeparator ctxtMnuProjectSep1;
        private System.Windows.Forms.ToolStripMenuItem ctxtMnuProjLocation;
        private System.Windows.Forms.ToolStripMenuItem ctxtMnuProjChangePath;
        private System.Windows.Forms.ToolStripMenuItem ctxtMnuProjExtractFiles;
        private System.Windows.Forms.ToolStripSeparator ctxtMnuProjectSep2;
        private System.Windows.Forms.ToolStripMenuItem ctxtMnuProjBackup;
        private System.Windows.Forms.ToolStripMenuItem ctxtMnuProjRestore;
        internal System.Windows.Forms.ContextMenuStrip ctxtMnuAdd;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtAddFiles;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtAddActive;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtAddOpened;
        internal System.Windows.Forms.ContextMenuStrip ctxtMnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtFileOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtFileLocation;
        private System.Windows.Forms.ToolStripSeparator ctxtMnuFileSep3;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtFileRename;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtFileProjectDel;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtFileProjectExtract;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtFileProjectReplace;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtFileVersions;
        private System.Windows.Forms.ToolStripSeparator ctxtMnuFileSep4;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtFileProperties;
        internal System.Windows.Forms.ContextMenuStrip ctxtMnuCalc;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtCalcRun;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtCalcSettings;
        private System.Windows.Forms.ToolStripSeparator ctxtMnuCalcSep5;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtCalcInput;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtCalcOutput;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtCalcReport;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtCalcLog;
        private System.Windows.Forms.ToolStripSeparator ctxtMnuCalcSep6;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtCalcDel;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtVersionsCompare;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtVersionsReplace;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtVersionsRestore;
        private System.Windows.Forms.ToolStripMenuItem mnuCtxtVersionsUpdate;
    }
}
