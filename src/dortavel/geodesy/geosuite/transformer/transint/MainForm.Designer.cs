namespace dortavel.geodesy.geosuite.transformer.transint
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        internal static System.Resources.ResourceManager LangResx
        {
            get { return _langResx; }
        }

        internal static string LangId
        {
            get { return MainForm._language.TwoLetterISOLanguageName.ToLower(); }
            set { MainForm._language = new System.Globalization.CultureInfo(value, true); }
        }

        internal static System.Globalization.CultureInfo LangCulture
        {
            get { return MainForm._language; }
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.panBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tsStandard = new System.Windows.Forms.ToolStrip();
            this.tsDefault = new System.Windows.Forms.ToolStripButton();
            this.tsFactoryDefault = new System.Windows.Forms.ToolStripButton();
            this.tsSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsFavAdd = new System.Windows.Forms.ToolStripButton();
            this.tsFavList = new System.Windows.Forms.ToolStripComboBox();
            this.tsFavDel = new System.Windows.Forms.ToolStripButton();
            this.tsSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.tsPlay = new System.Windows.Forms.ToolStripButton();
            this.grpCalc = new System.Windows.Forms.GroupBox();
            this.chkDiffSuppPts = new System.Windows.Forms.CheckBox();
            this.chkDiff = new System.Windows.Forms.CheckBox();
            this.chkReport = new System.Windows.Forms.CheckBox();
            this.lblTransformersPath = new System.Windows.Forms.Label();
            this.btnTempSave = new System.Windows.Forms.Button();
            this.btnTempEdit = new System.Windows.Forms.Button();
            this.radTemp = new System.Windows.Forms.RadioButton();
            this.radSaved = new System.Windows.Forms.RadioButton();
            this.btnSavedDel = new System.Windows.Forms.Button();
            this.btnSavedCopy = new System.Windows.Forms.Button();
            this.btnSavedAdd = new System.Windows.Forms.Button();
            this.lvSaved = new System.Windows.Forms.ListView();
            this.colSetName = new System.Windows.Forms.ColumnHeader();
            this.colSetTrans = new System.Windows.Forms.ColumnHeader();
            this.colSetInt = new System.Windows.Forms.ColumnHeader();
            this.btnSavedEdit = new System.Windows.Forms.Button();
            this.grpFiles = new System.Windows.Forms.GroupBox();
            this.picBtnFiles = new System.Windows.Forms.PictureBox();
            this.lvFiles = new System.Windows.Forms.ListView();
            this.colFileName = new System.Windows.Forms.ColumnHeader();
            this.colFileFolder = new System.Windows.Forms.ColumnHeader();
            this.mnuFiles = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuFilesSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilesSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFilesAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.panBottom.SuspendLayout();
            this.tsStandard.SuspendLayout();
            this.grpCalc.SuspendLayout();
            this.grpFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBtnFiles)).BeginInit();
            this.mnuFiles.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.btnCancel);
            this.panBottom.Controls.Add(this.btnOk);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Location = new System.Drawing.Point(0, 481);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(689, 39);
            this.panBottom.TabIndex = 33;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(600, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 32;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(512, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 31;
            this.btnOk.Text = "Execute";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tsStandard
            // 
            this.tsStandard.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsDefault,
            this.tsFactoryDefault,
            this.tsSep1,
            this.tsFavAdd,
            this.tsFavList,
            this.tsFavDel,
            this.tsSep0,
            this.tsPlay});
            this.tsStandard.Location = new System.Drawing.Point(0, 0);
            this.tsStandard.Name = "tsStandard";
            this.tsStandard.Size = new System.Drawing.Size(689, 25);
            this.tsStandard.TabIndex = 34;
            // 
            // tsDefault
            // 
            this.tsDefault.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsDefault.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.doc_bookmark;
            this.tsDefault.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsDefault.Name = "tsDefault";
            this.tsDefault.Size = new System.Drawing.Size(23, 22);
            this.tsDefault.Text = "toolStripButton1";
            this.tsDefault.Click += new System.EventHandler(this.tsDefault_Click);
            // 
            // tsFactoryDefault
            // 
            this.tsFactoryDefault.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFactoryDefault.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.bookmark_remove;
            this.tsFactoryDefault.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFactoryDefault.Name = "tsFactoryDefault";
            this.tsFactoryDefault.Size = new System.Drawing.Size(23, 22);
            this.tsFactoryDefault.Text = "tsFactoryDefault";
            this.tsFactoryDefault.Click += new System.EventHandler(this.tsFactoryDefault_Click);
            // 
            // tsSep1
            // 
            this.tsSep1.Name = "tsSep1";
            this.tsSep1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsFavAdd
            // 
            this.tsFavAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFavAdd.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.star_add;
            this.tsFavAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFavAdd.Name = "tsFavAdd";
            this.tsFavAdd.Size = new System.Drawing.Size(23, 22);
            this.tsFavAdd.Text = "tsFavAdd";
            this.tsFavAdd.Click += new System.EventHandler(this.tsFavAdd_Click);
            // 
            // tsFavList
            // 
            this.tsFavList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsFavList.Name = "tsFavList";
            this.tsFavList.Size = new System.Drawing.Size(200, 25);
            this.tsFavList.Sorted = true;
            this.tsFavList.SelectedIndexChanged += new System.EventHandler(this.tsFavList_SelectedIndexChanged);
            // 
            // tsFavDel
            // 
            this.tsFavDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFavDel.Enabled = false;
            this.tsFavDel.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.star_remove;
            this.tsFavDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFavDel.Name = "tsFavDel";
            this.tsFavDel.Size = new System.Drawing.Size(23, 22);
            this.tsFavDel.Text = "tsFavDel";
            this.tsFavDel.Click += new System.EventHandler(this.tsFavDel_Click);
            // 
            // tsSep0
            // 
            this.tsSep0.Name = "tsSep0";
            this.tsSep0.Size = new System.Drawing.Size(6, 25);
            // 
            // tsPlay
            // 
            this.tsPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsPlay.Enabled = false;
            this.tsPlay.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.control_play;
            this.tsPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsPlay.Name = "tsPlay";
            this.tsPlay.Size = new System.Drawing.Size(23, 22);
            this.tsPlay.Text = "toolStripButton2";
            this.tsPlay.Click += new System.EventHandler(this.tsPlay_Click);
            // 
            // grpCalc
            // 
            this.grpCalc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCalc.Controls.Add(this.chkDiffSuppPts);
            this.grpCalc.Controls.Add(this.chkDiff);
            this.grpCalc.Controls.Add(this.chkReport);
            this.grpCalc.Controls.Add(this.lblTransformersPath);
            this.grpCalc.Controls.Add(this.btnTempSave);
            this.grpCalc.Controls.Add(this.btnTempEdit);
            this.grpCalc.Controls.Add(this.radTemp);
            this.grpCalc.Controls.Add(this.radSaved);
            this.grpCalc.Controls.Add(this.btnSavedDel);
            this.grpCalc.Controls.Add(this.btnSavedCopy);
            this.grpCalc.Controls.Add(this.btnSavedAdd);
            this.grpCalc.Controls.Add(this.lvSaved);
            this.grpCalc.Controls.Add(this.btnSavedEdit);
            this.grpCalc.Location = new System.Drawing.Point(8, 32);
            this.grpCalc.Name = "grpCalc";
            this.grpCalc.Size = new System.Drawing.Size(672, 286);
            this.grpCalc.TabIndex = 35;
            this.grpCalc.TabStop = false;
            this.grpCalc.Text = "Calculation settings";
            // 
            // chkDiffSuppPts
            // 
            this.chkDiffSuppPts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkDiffSuppPts.AutoSize = true;
            this.chkDiffSuppPts.Location = new System.Drawing.Point(336, 229);
            this.chkDiffSuppPts.Name = "chkDiffSuppPts";
            this.chkDiffSuppPts.Size = new System.Drawing.Size(130, 17);
            this.chkDiffSuppPts.TabIndex = 45;
            this.chkDiffSuppPts.Text = "Include support points";
            this.chkDiffSuppPts.UseVisualStyleBackColor = true;
            this.chkDiffSuppPts.Visible = false;
            // 
            // chkDiff
            // 
            this.chkDiff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkDiff.AutoSize = true;
            this.chkDiff.Checked = true;
            this.chkDiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDiff.Location = new System.Drawing.Point(16, 229);
            this.chkDiff.Name = "chkDiff";
            this.chkDiff.Size = new System.Drawing.Size(215, 17);
            this.chkDiff.TabIndex = 44;
            this.chkDiff.Text = "Generate a differences file (output-input)";
            this.chkDiff.UseVisualStyleBackColor = true;
            this.chkDiff.CheckedChanged += new System.EventHandler(this.chkDiff_CheckedChanged);
            // 
            // chkReport
            // 
            this.chkReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkReport.AutoSize = true;
            this.chkReport.Checked = true;
            this.chkReport.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkReport.Location = new System.Drawing.Point(16, 253);
            this.chkReport.Name = "chkReport";
            this.chkReport.Size = new System.Drawing.Size(237, 17);
            this.chkReport.TabIndex = 43;
            this.chkReport.Text = "Write a report for each transformed file (.html)";
            this.chkReport.UseVisualStyleBackColor = true;
            // 
            // lblTransformersPath
            // 
            this.lblTransformersPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTransformersPath.Location = new System.Drawing.Point(40, 168);
            this.lblTransformersPath.Name = "lblTransformersPath";
            this.lblTransformersPath.Size = new System.Drawing.Size(616, 16);
            this.lblTransformersPath.TabIndex = 46;
            // 
            // btnTempSave
            // 
            this.btnTempSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTempSave.Enabled = false;
            this.btnTempSave.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.save_as;
            this.btnTempSave.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTempSave.Location = new System.Drawing.Point(552, 24);
            this.btnTempSave.Name = "btnTempSave";
            this.btnTempSave.Size = new System.Drawing.Size(96, 23);
            this.btnTempSave.TabIndex = 42;
            this.btnTempSave.Text = "Save as...";
            this.btnTempSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTempSave.UseVisualStyleBackColor = true;
            this.btnTempSave.Click += new System.EventHandler(this.btnTempSave_Click);
            // 
            // btnTempEdit
            // 
            this.btnTempEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTempEdit.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.card_edit;
            this.btnTempEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTempEdit.Location = new System.Drawing.Point(448, 24);
            this.btnTempEdit.Name = "btnTempEdit";
            this.btnTempEdit.Size = new System.Drawing.Size(96, 23);
            this.btnTempEdit.TabIndex = 41;
            this.btnTempEdit.Text = "Define...";
            this.btnTempEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTempEdit.UseVisualStyleBackColor = true;
            this.btnTempEdit.Click += new System.EventHandler(this.btnTempEdit_Click);
            // 
            // radTemp
            // 
            this.radTemp.AutoSize = true;
            this.radTemp.Checked = true;
            this.radTemp.Location = new System.Drawing.Point(16, 24);
            this.radTemp.Name = "radTemp";
            this.radTemp.Size = new System.Drawing.Size(184, 17);
            this.radTemp.TabIndex = 40;
            this.radTemp.TabStop = true;
            this.radTemp.Text = "Custom transformation (temporary)";
            this.radTemp.UseVisualStyleBackColor = true;
            this.radTemp.CheckedChanged += new System.EventHandler(this.radTemp_CheckedChanged);
            // 
            // radSaved
            // 
            this.radSaved.AutoSize = true;
            this.radSaved.Location = new System.Drawing.Point(16, 48);
            this.radSaved.Name = "radSaved";
            this.radSaved.Size = new System.Drawing.Size(182, 17);
            this.radSaved.TabIndex = 39;
            this.radSaved.Text = "Predefined/saved transformation:";
            this.radSaved.UseVisualStyleBackColor = true;
            // 
            // btnSavedDel
            // 
            this.btnSavedDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSavedDel.Enabled = false;
            this.btnSavedDel.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.card_remove;
            this.btnSavedDel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSavedDel.Location = new System.Drawing.Point(552, 194);
            this.btnSavedDel.Name = "btnSavedDel";
            this.btnSavedDel.Size = new System.Drawing.Size(96, 23);
            this.btnSavedDel.TabIndex = 38;
            this.btnSavedDel.Text = "Delete";
            this.btnSavedDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSavedDel.UseVisualStyleBackColor = true;
            this.btnSavedDel.Click += new System.EventHandler(this.btnSavedDel_Click);
            // 
            // btnSavedCopy
            // 
            this.btnSavedCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSavedCopy.Enabled = false;
            this.btnSavedCopy.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.cards;
            this.btnSavedCopy.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSavedCopy.Location = new System.Drawing.Point(152, 194);
            this.btnSavedCopy.Name = "btnSavedCopy";
            this.btnSavedCopy.Size = new System.Drawing.Size(96, 23);
            this.btnSavedCopy.TabIndex = 37;
            this.btnSavedCopy.Text = "Copy...";
            this.btnSavedCopy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSavedCopy.UseVisualStyleBackColor = true;
            this.btnSavedCopy.Click += new System.EventHandler(this.btnSavedCopy_Click);
            // 
            // btnSavedAdd
            // 
            this.btnSavedAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSavedAdd.Enabled = false;
            this.btnSavedAdd.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.card_add;
            this.btnSavedAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSavedAdd.Location = new System.Drawing.Point(48, 194);
            this.btnSavedAdd.Name = "btnSavedAdd";
            this.btnSavedAdd.Size = new System.Drawing.Size(96, 23);
            this.btnSavedAdd.TabIndex = 36;
            this.btnSavedAdd.Text = "Add...";
            this.btnSavedAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSavedAdd.UseVisualStyleBackColor = true;
            this.btnSavedAdd.Click += new System.EventHandler(this.btnSavedAdd_Click);
            // 
            // lvSaved
            // 
            this.lvSaved.AllowDrop = true;
            this.lvSaved.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSaved.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSetName,
            this.colSetTrans,
            this.colSetInt});
            this.lvSaved.Enabled = false;
            this.lvSaved.FullRowSelect = true;
            this.lvSaved.HideSelection = false;
            this.lvSaved.Location = new System.Drawing.Point(40, 72);
            this.lvSaved.MultiSelect = false;
            this.lvSaved.Name = "lvSaved";
            this.lvSaved.Size = new System.Drawing.Size(616, 96);
            this.lvSaved.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvSaved.TabIndex = 34;
            this.lvSaved.UseCompatibleStateImageBehavior = false;
            this.lvSaved.View = System.Windows.Forms.View.Details;
            this.lvSaved.SelectedIndexChanged += new System.EventHandler(this.lvSaved_SelectedIndexChanged);
            // 
            // colSetName
            // 
            this.colSetName.Tag = "colSetName";
            this.colSetName.Text = "Dataset name";
            this.colSetName.Width = 150;
            // 
            // colSetTrans
            // 
            this.colSetTrans.Tag = "colSetTrans";
            this.colSetTrans.Text = "Transformation";
            this.colSetTrans.Width = 220;
            // 
            // colSetInt
            // 
            this.colSetInt.Tag = "colSetInt";
            this.colSetInt.Text = "Interpolation";
            this.colSetInt.Width = 220;
            // 
            // btnSavedEdit
            // 
            this.btnSavedEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnSavedEdit.Enabled = false;
            this.btnSavedEdit.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.card_edit;
            this.btnSavedEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSavedEdit.Location = new System.Drawing.Point(352, 194);
            this.btnSavedEdit.Name = "btnSavedEdit";
            this.btnSavedEdit.Size = new System.Drawing.Size(96, 23);
            this.btnSavedEdit.TabIndex = 33;
            this.btnSavedEdit.Text = "Edit...";
            this.btnSavedEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSavedEdit.UseVisualStyleBackColor = true;
            this.btnSavedEdit.Click += new System.EventHandler(this.btnSavedEdit_Click);
            // 
            // grpFiles
            // 
            this.grpFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFiles.Controls.Add(this.picBtnFiles);
            this.grpFiles.Controls.Add(this.lvFiles);
            this.grpFiles.Location = new System.Drawing.Point(8, 326);
            this.grpFiles.Name = "grpFiles";
            this.grpFiles.Size = new System.Drawing.Size(672, 152);
            this.grpFiles.TabIndex = 37;
            this.grpFiles.TabStop = false;
            this.grpFiles.Text = "      Apply to";
            // 
            // picBtnFiles
            // 
            this.picBtnFiles.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.btnMinus2;
            this.picBtnFiles.Location = new System.Drawing.Point(8, -2);
            this.picBtnFiles.Name = "picBtnFiles";
            this.picBtnFiles.Size = new System.Drawing.Size(16, 16);
            this.picBtnFiles.TabIndex = 9;
            this.picBtnFiles.TabStop = false;
            this.picBtnFiles.Click += new System.EventHandler(this.picBtnFiles_Click);
            // 
            // lvFiles
            // 
            this.lvFiles.AllowDrop = true;
            this.lvFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFiles.CheckBoxes = true;
            this.lvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFileName,
            this.colFileFolder});
            this.lvFiles.ContextMenuStrip = this.mnuFiles;
            this.lvFiles.FullRowSelect = true;
            this.lvFiles.HideSelection = false;
            this.lvFiles.Location = new System.Drawing.Point(16, 24);
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.Size = new System.Drawing.Size(640, 112);
            this.lvFiles.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvFiles.TabIndex = 25;
            this.lvFiles.UseCompatibleStateImageBehavior = false;
            this.lvFiles.View = System.Windows.Forms.View.Details;
            this.lvFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvFiles_KeyDown);
            // 
            // colFileName
            // 
            this.colFileName.Tag = "colFileName";
            this.colFileName.Text = "File";
            this.colFileName.Width = 170;
            // 
            // colFileFolder
            // 
            this.colFileFolder.Tag = "colFileFolder";
            this.colFileFolder.Text = "Folder";
            this.colFileFolder.Width = 400;
            // 
            // mnuFiles
            // 
            this.mnuFiles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFilesSelectAll,
            this.mnuFilesSep0,
            this.mnuFilesAdd});
            this.mnuFiles.Name = "mnuFiles";
            this.mnuFiles.Size = new System.Drawing.Size(143, 54);
            // 
            // mnuFilesSelectAll
            // 
            this.mnuFilesSelectAll.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.check_uncheck;
            this.mnuFilesSelectAll.Name = "mnuFilesSelectAll";
            this.mnuFilesSelectAll.Size = new System.Drawing.Size(142, 22);
            this.mnuFilesSelectAll.Text = "(Un)select all";
            this.mnuFilesSelectAll.Click += new System.EventHandler(this.mnuFilesSelectAll_Click);
            // 
            // mnuFilesSep0
            // 
            this.mnuFilesSep0.Name = "mnuFilesSep0";
            this.mnuFilesSep0.Size = new System.Drawing.Size(139, 6);
            // 
            // mnuFilesAdd
            // 
            this.mnuFilesAdd.Image = global::dortavel.geodesy.geosuite.transformer.transint.Properties.Resources.doc_open;
            this.mnuFilesAdd.Name = "mnuFilesAdd";
            this.mnuFilesAdd.Size = new System.Drawing.Size(142, 22);
            this.mnuFilesAdd.Text = "Add file(s)...";
            this.mnuFilesAdd.Click += new System.EventHandler(this.mnuFilesAdd_Click);
            // 
            // MainForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(689, 520);
            this.Controls.Add(this.grpCalc);
            this.Controls.Add(this.panBottom);
            this.Controls.Add(this.tsStandard);
            this.Controls.Add(this.grpFiles);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 500);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TRANSINT - local transformation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.panBottom.ResumeLayout(false);
            this.tsStandard.ResumeLayout(false);
            this.tsStandard.PerformLayout();
            this.grpCalc.ResumeLayout(false);
            this.grpCalc.PerformLayout();
            this.grpFiles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBtnFiles)).EndInit();
            this.mnuFiles.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panBottom;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ToolStrip tsStandard;
        private System.Windows.Forms.ToolStripButton tsFavAdd;
        private System.Windows.Forms.ToolStripComboBox tsFavList;
        private System.Windows.Forms.ToolStripSeparator tsSep0;
        private System.Windows.Forms.ToolStripButton tsPlay;
        private System.Windows.Forms.GroupBox grpCalc;
        private System.Windows.Forms.GroupBox grpFiles;
        private System.Windows.Forms.ListView lvFiles;
        private System.Windows.Forms.ColumnHeader colFileName;
        private System.Windows.Forms.ColumnHeader colFileFolder;
        private System.Windows.Forms.PictureBox picBtnFiles;
        private System.Windows.Forms.ToolStripButton tsFavDel;
        private System.Windows.Forms.ContextMenuStrip mnuFiles;
        private System.Windows.Forms.ToolStripMenuItem mnuFilesSelectAll;
        private System.Windows.Forms.Button btnSavedEdit;
        private System.Windows.Forms.ListView lvSaved;
        private System.Windows.Forms.ColumnHeader colSetName;
        private System.Windows.Forms.ColumnHeader colSetTrans;
        private System.Windows.Forms.ColumnHeader colSetInt;
        private System.Windows.Forms.Button btnSavedDel;
        private System.Windows.Forms.Button btnSavedCopy;
        private System.Windows.Forms.Button btnSavedAdd;
        private System.Windows.Forms.RadioButton radTemp;
        private System.Windows.Forms.RadioButton radSaved;
        private System.Windows.Forms.Button btnTempEdit;
        private System.Windows.Forms.Button btnTempSave;
        private System.Windows.Forms.CheckBox chkReport;
        private System.Windows.Forms.CheckBox chkDiff;
        private System.Windows.Forms.CheckBox chkDiffSuppPts;
        private System.Windows.Forms.Label lblTransformersPath;
        private System.Windows.Forms.ToolStripSeparator mnuFilesSep0;
        private System.Windows.Forms.ToolStripMenuItem mnuFilesAdd;
        private System.Windows.Forms.ToolStripButton tsDefault;
        private System.Windows.Forms.ToolStripSeparator tsSep1;
        private System.Windows.Forms.ToolStripButton tsFactoryDefault;

        private static System.Resources.ResourceManager _langResx = new System.Resources.ResourceManager("dortavel.geodesy.geosuite.transformer.transint.Localization.Language", System.Reflection.Assembly.GetExecutingAssembly());

        private static System.Globalization.CultureInfo _language = System.Globalization.CultureInfo.CurrentUICulture;
    }
}
