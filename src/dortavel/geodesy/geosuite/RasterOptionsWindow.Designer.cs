namespace dortavel.geodesy.geosuite
{
    partial class RasterOptionsWindow
    {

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(RasterOptionsWindow));
            this.panBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblImages = new System.Windows.Forms.Label();
            this.flvImages = new BrightIdeasSoftware.FastObjectListView();
            this.colImgId = new BrightIdeasSoftware.OLVColumn();
            this.colImgName = new BrightIdeasSoftware.OLVColumn();
            this.colImgSize = new BrightIdeasSoftware.OLVColumn();
            this.colImgRes = new BrightIdeasSoftware.OLVColumn();
            this.colImgCoords = new BrightIdeasSoftware.OLVColumn();
            this.lblTransMode = new System.Windows.Forms.Label();
            this.radModeSingle = new System.Windows.Forms.RadioButton();
            this.radModeLocalMosaic = new System.Windows.Forms.RadioButton();
            this.radModeGlobalMosaic = new System.Windows.Forms.RadioButton();
            this.btnImagesEditSize = new System.Windows.Forms.Button();
            this.picModeLocalMosaic = new System.Windows.Forms.PictureBox();
            this.picModeSingle = new System.Windows.Forms.PictureBox();
            this.picModeGlobalMosaic = new System.Windows.Forms.PictureBox();
            this.lblImagesSummary = new System.Windows.Forms.Label();
            this.lblOptions = new System.Windows.Forms.Label();
            this.chkCopyImageOutput = new System.Windows.Forms.CheckBox();
            this.chkRoundToPixelSize = new System.Windows.Forms.CheckBox();
            this.lblModeSingle = new System.Windows.Forms.Label();
            this.lblModeLocalMosaic = new System.Windows.Forms.Label();
            this.lblModeGlobalMosaic = new System.Windows.Forms.Label();
            this.txtGlobalShiftE = new System.Windows.Forms.TextBox();
            this.txtGlobalShiftN = new System.Windows.Forms.TextBox();
            this.txtShiftValues = new System.Windows.Forms.TextBox();
            this.help = new System.Windows.Forms.HelpProvider();
            this.panBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flvImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picModeLocalMosaic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picModeSingle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picModeGlobalMosaic)).BeginInit();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.btnCancel);
            this.panBottom.Controls.Add(this.btnOk);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Location = new System.Drawing.Point(0, 570);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(787, 39);
            this.panBottom.TabIndex = 45;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.help.SetHelpKeyword(this.btnCancel, "reframe_raster_option.htm");
            this.help.SetHelpNavigator(this.btnCancel, System.Windows.Forms.HelpNavigator.Topic);
            this.btnCancel.Location = new System.Drawing.Point(692, 8);
            this.btnCancel.Name = "btnCancel";
            this.help.SetShowHelp(this.btnCancel, true);
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 34;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.help.SetHelpKeyword(this.btnOk, "reframe_raster_option.htm");
            this.help.SetHelpNavigator(this.btnOk, System.Windows.Forms.HelpNavigator.Topic);
            this.btnOk.Location = new System.Drawing.Point(604, 8);
            this.btnOk.Name = "btnOk";
            this.help.SetShowHelp(this.btnOk, true);
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 33;
            this.btnOk.Text = "Execute";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblImages
            // 
            this.lblImages.AutoSize = true;
            this.lblImages.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImages.Location = new System.Drawing.Point(16, 16);
            this.lblImages.Name = "lblImages";
            this.lblImages.Size = new System.Drawing.Size(110, 13);
            this.lblImages.TabIndex = 47;
            this.lblImages.Text = "Images to process";
            // 
            // flvImages
            // 
            this.flvImages.AllColumns.Add(this.colImgId);
            this.flvImages.AllColumns.Add(this.colImgName);
            this.flvImages.AllColumns.Add(this.colImgSize);
            this.flvImages.AllColumns.Add(this.colImgRes);
            this.flvImages.AllColumns.Add(this.colImgCoords);
            this.flvImages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flvImages.AutoArrange = false;
            this.flvImages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colImgId,
            this.colImgName,
            this.colImgSize,
            this.colImgRes,
            this.colImgCoords});
            this.flvImages.FullRowSelect = true;
            this.flvImages.GridLines = true;
            this.flvImages.HasCollapsibleGroups = false;
            this.help.SetHelpKeyword(this.flvImages, "reframe_raster_option.htm");
            this.help.SetHelpNavigator(this.flvImages, System.Windows.Forms.HelpNavigator.Topic);
            this.flvImages.HideSelection = false;
            this.flvImages.IsSearchOnSortColumn = false;
            this.flvImages.Location = new System.Drawing.Point(16, 40);
            this.flvImages.MultiSelect = false;
            this.flvImages.Name = "flvImages";
            this.flvImages.SelectColumnsOnRightClick = false;
            this.flvImages.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            this.flvImages.ShowGroups = false;
            this.help.SetShowHelp(this.flvImages, true);
            this.flvImages.Size = new System.Drawing.Size(756, 152);
            this.flvImages.TabIndex = 46;
            this.flvImages.UseCompatibleStateImageBehavior = false;
            this.flvImages.View = System.Windows.Forms.View.Details;
            this.flvImages.VirtualMode = true;
            // 
            // colImgId
            // 
            this.colImgId.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colImgId.IsEditable = false;
            this.colImgId.Tag = "colImgId";
            this.colImgId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colImgId.Width = 40;
            // 
            // colImgName
            // 
            this.colImgName.IsEditable = false;
            this.colImgName.Tag = "colImgName";
            this.colImgName.Text = "Name";
            this.colImgName.Width = 190;
            // 
            // colImgSize
            // 
            this.colImgSize.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colImgSize.IsEditable = false;
            this.colImgSize.Tag = "colImgSize";
            this.colImgSize.Text = "Sixe [pixels]";
            this.colImgSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colImgSize.Width = 150;
            // 
            // colImgRes
            // 
            this.colImgRes.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colImgRes.IsEditable = false;
            this.colImgRes.Tag = "colImgRes";
            this.colImgRes.Text = "Resolution [m/pixel]";
            this.colImgRes.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colImgRes.Width = 150;
            // 
            // colImgCoords
            // 
            this.colImgCoords.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colImgCoords.Tag = "colImgCoords";
            this.colImgCoords.Text = "Coordinates [m]";
            this.colImgCoords.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colImgCoords.Width = 200;
            // 
            // lblTransMode
            // 
            this.lblTransMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTransMode.AutoSize = true;
            this.lblTransMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTransMode.Location = new System.Drawing.Point(16, 232);
            this.lblTransMode.Name = "lblTransMode";
            this.lblTransMode.Size = new System.Drawing.Size(178, 13);
            this.lblTransMode.TabIndex = 48;
            this.lblTransMode.Text = "Metadata transformation mode";
            // 
            // radModeSingle
            // 
            this.radModeSingle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radModeSingle.Checked = true;
            this.help.SetHelpKeyword(this.radModeSingle, "reframe_raster_option.htm");
            this.help.SetHelpNavigator(this.radModeSingle, System.Windows.Forms.HelpNavigator.Topic);
            this.radModeSingle.Location = new System.Drawing.Point(16, 256);
            this.radModeSingle.Name = "radModeSingle";
            this.help.SetShowHelp(this.radModeSingle, true);
            this.radModeSingle.Size = new System.Drawing.Size(120, 17);
            this.radModeSingle.TabIndex = 49;
            this.radModeSingle.TabStop = true;
            this.radModeSingle.Text = "Individual";
            this.radModeSingle.UseVisualStyleBackColor = true;
            // 
            // radModeLocalMosaic
            // 
            this.radModeLocalMosaic.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.help.SetHelpKeyword(this.radModeLocalMosaic, "reframe_raster_option.htm");
            this.help.SetHelpNavigator(this.radModeLocalMosaic, System.Windows.Forms.HelpNavigator.Topic);
            this.radModeLocalMosaic.Location = new System.Drawing.Point(240, 256);
            this.radModeLocalMosaic.Name = "radModeLocalMosaic";
            this.help.SetShowHelp(this.radModeLocalMosaic, true);
            this.radModeLocalMosaic.Size = new System.Drawing.Size(220, 17);
            this.radModeLocalMosaic.TabIndex = 53;
            this.radModeLocalMosaic.Text = "Local mosaic (high resolution)";
            this.radModeLocalMosaic.UseVisualStyleBackColor = true;
            // 
            // radModeGlobalMosaic
            // 
            this.radModeGlobalMosaic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.help.SetHelpKeyword(this.radModeGlobalMosaic, "reframe_raster_option.htm");
            this.help.SetHelpNavigator(this.radModeGlobalMosaic, System.Windows.Forms.HelpNavigator.Topic);
            this.radModeGlobalMosaic.Location = new System.Drawing.Point(536, 256);
            this.radModeGlobalMosaic.Name = "radModeGlobalMosaic";
            this.help.SetShowHelp(this.radModeGlobalMosaic, true);
            this.radModeGlobalMosaic.Size = new System.Drawing.Size(220, 17);
            this.radModeGlobalMosaic.TabIndex = 54;
            this.radModeGlobalMosaic.Text = "Global mosaic (low resolution)";
            this.radModeGlobalMosaic.UseVisualStyleBackColor = true;
            this.radModeGlobalMosaic.CheckedChanged += new System.EventHandler(this.radModeGlobalMosaic_CheckedChanged);
            // 
            // btnImagesEditSize
            // 
            this.btnImagesEditSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnImagesEditSize.Enabled = false;
            this.btnImagesEditSize.Image = global::dortavel.geodesy.geosuite.Properties.Resources.ruler_edit;
            this.btnImagesEditSize.Location = new System.Drawing.Point(549, 200);
            this.btnImagesEditSize.Name = "btnImagesEditSize";
            this.btnImagesEditSize.Size = new System.Drawing.Size(200, 23);
            this.btnImagesEditSize.TabIndex = 55;
            this.btnImagesEditSize.Text = "Set unknown images size...";
            this.btnImagesEditSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnImagesEditSize.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnImagesEditSize.UseVisualStyleBackColor = true;
            this.btnImagesEditSize.Click += new System.EventHandler(this.btnImagesEditSize_Click);
            // 
            // picModeLocalMosaic
            // 
            this.picModeLocalMosaic.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.picModeLocalMosaic.Image = global::dortavel.geodesy.geosuite.Properties.Resources.raster_local_mosaic;
            this.picModeLocalMosaic.Location = new System.Drawing.Point(240, 376);
            this.picModeLocalMosaic.Name = "picModeLocalMosaic";
            this.picModeLocalMosaic.Size = new System.Drawing.Size(210, 60);
            this.picModeLocalMosaic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picModeLocalMosaic.TabIndex = 52;
            this.picModeLocalMosaic.TabStop = false;
            // 
            // picModeSingle
            // 
            this.picModeSingle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.picModeSingle.Image = global::dortavel.geodesy.geosuite.Properties.Resources.raster_single;
            this.picModeSingle.Location = new System.Drawing.Point(16, 368);
            this.picModeSingle.Name = "picModeSingle";
            this.picModeSingle.Size = new System.Drawing.Size(105, 68);
            this.picModeSingle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picModeSingle.TabIndex = 51;
            this.picModeSingle.TabStop = false;
            // 
            // picModeGlobalMosaic
            // 
            this.picModeGlobalMosaic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.picModeGlobalMosaic.Image = global::dortavel.geodesy.geosuite.Properties.Resources.raster_global_mosaic;
            this.picModeGlobalMosaic.Location = new System.Drawing.Point(536, 384);
            this.picModeGlobalMosaic.Name = "picModeGlobalMosaic";
            this.picModeGlobalMosaic.Size = new System.Drawing.Size(180, 90);
            this.picModeGlobalMosaic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picModeGlobalMosaic.TabIndex = 50;
            this.picModeGlobalMosaic.TabStop = false;
            // 
            // lblImagesSummary
            // 
            this.lblImagesSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblImagesSummary.AutoSize = true;
            this.lblImagesSummary.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImagesSummary.Location = new System.Drawing.Point(16, 200);
            this.lblImagesSummary.Name = "lblImagesSummary";
            this.lblImagesSummary.Size = new System.Drawing.Size(59, 13);
            this.lblImagesSummary.TabIndex = 56;
            this.lblImagesSummary.Text = "Summary...";
            // 
            // lblOptions
            // 
            this.lblOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblOptions.AutoSize = true;
            this.lblOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOptions.Location = new System.Drawing.Point(16, 488);
            this.lblOptions.Name = "lblOptions";
            this.lblOptions.Size = new System.Drawing.Size(50, 13);
            this.lblOptions.TabIndex = 57;
            this.lblOptions.Text = "Options";
            // 
            // chkCopyImageOutput
            // 
            this.chkCopyImageOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkCopyImageOutput.AutoSize = true;
            this.help.SetHelpKeyword(this.chkCopyImageOutput, "reframe_raster_option.htm");
            this.help.SetHelpNavigator(this.chkCopyImageOutput, System.Windows.Forms.HelpNavigator.Topic);
            this.chkCopyImageOutput.Location = new System.Drawing.Point(16, 512);
            this.chkCopyImageOutput.Name = "chkCopyImageOutput";
            this.help.SetShowHelp(this.chkCopyImageOutput, true);
            this.chkCopyImageOutput.Size = new System.Drawing.Size(257, 17);
            this.chkCopyImageOutput.TabIndex = 58;
            this.chkCopyImageOutput.Text = "Copy image files (TIFF, JPG, etc.) to output folder";
            this.chkCopyImageOutput.UseVisualStyleBackColor = true;
            // 
            // chkRoundToPixelSize
            // 
            this.chkRoundToPixelSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkRoundToPixelSize.AutoSize = true;
            this.help.SetHelpKeyword(this.chkRoundToPixelSize, "reframe_raster_option.htm");
            this.help.SetHelpNavigator(this.chkRoundToPixelSize, System.Windows.Forms.HelpNavigator.Topic);
            this.chkRoundToPixelSize.Location = new System.Drawing.Point(16, 536);
            this.chkRoundToPixelSize.Name = "chkRoundToPixelSize";
            this.help.SetShowHelp(this.chkRoundToPixelSize, true);
            this.chkRoundToPixelSize.Size = new System.Drawing.Size(232, 17);
            this.chkRoundToPixelSize.TabIndex = 59;
            this.chkRoundToPixelSize.Text = "Round georeference translation to pixel size";
            this.chkRoundToPixelSize.UseVisualStyleBackColor = true;
            // 
            // lblModeSingle
            // 
            this.lblModeSingle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblModeSingle.Location = new System.Drawing.Point(16, 288);
            this.lblModeSingle.Name = "lblModeSingle";
            this.lblModeSingle.Size = new System.Drawing.Size(208, 80);
            this.lblModeSingle.TabIndex = 60;
            // 
            // lblModeLocalMosaic
            // 
            this.lblModeLocalMosaic.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblModeLocalMosaic.Location = new System.Drawing.Point(240, 288);
            this.lblModeLocalMosaic.Name = "lblModeLocalMosaic";
            this.lblModeLocalMosaic.Size = new System.Drawing.Size(232, 80);
            this.lblModeLocalMosaic.TabIndex = 61;
            // 
            // lblModeGlobalMosaic
            // 
            this.lblModeGlobalMosaic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblModeGlobalMosaic.Location = new System.Drawing.Point(536, 288);
            this.lblModeGlobalMosaic.Name = "lblModeGlobalMosaic";
            this.lblModeGlobalMosaic.Size = new System.Drawing.Size(232, 96);
            this.lblModeGlobalMosaic.TabIndex = 62;
            // 
            // txtGlobalShiftE
            // 
            this.txtGlobalShiftE.Enabled = false;
            this.help.SetHelpKeyword(this.txtGlobalShiftE, "reframe_raster_option.htm");
            this.help.SetHelpNavigator(this.txtGlobalShiftE, System.Windows.Forms.HelpNavigator.Topic);
            this.txtGlobalShiftE.Location = new System.Drawing.Point(592, 312);
            this.txtGlobalShiftE.Name = "txtGlobalShiftE";
            this.help.SetShowHelp(this.txtGlobalShiftE, true);
            this.txtGlobalShiftE.Size = new System.Drawing.Size(120, 20);
            this.txtGlobalShiftE.TabIndex = 63;
            this.txtGlobalShiftE.TextChanged += new System.EventHandler(this.txtGlobalShiftE_TextChanged);
            // 
            // txtGlobalShiftN
            // 
            this.txtGlobalShiftN.Enabled = false;
            this.help.SetHelpKeyword(this.txtGlobalShiftN, "reframe_raster_option.htm");
            this.help.SetHelpNavigator(this.txtGlobalShiftN, System.Windows.Forms.HelpNavigator.Topic);
            this.txtGlobalShiftN.Location = new System.Drawing.Point(592, 337);
            this.txtGlobalShiftN.Name = "txtGlobalShiftN";
            this.help.SetShowHelp(this.txtGlobalShiftN, true);
            this.txtGlobalShiftN.Size = new System.Drawing.Size(120, 20);
            this.txtGlobalShiftN.TabIndex = 64;
            this.txtGlobalShiftN.TextChanged += new System.EventHandler(this.txtGlobalShiftN_TextChanged);
            // 
            // txtShiftValues
            // 
            this.txtShiftValues.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtShiftValues.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtShiftValues.Location = new System.Drawing.Point(574, 441);
            this.txtShiftValues.Name = "txtShiftValues";
            this.txtShiftValues.Size = new System.Drawing.Size(104, 11);
            this.txtShiftValues.TabIndex = 65;
            this.txtShiftValues.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // RasterOptionsWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(787, 609);
            this.Controls.Add(this.txtShiftValues);
            this.Controls.Add(this.txtGlobalShiftN);
            this.Controls.Add(this.txtGlobalShiftE);
            this.Controls.Add(this.lblModeGlobalMosaic);
            this.Controls.Add(this.lblModeLocalMosaic);
            this.Controls.Add(this.lblModeSingle);
            this.Controls.Add(this.chkCopyImageOutput);
            this.Controls.Add(this.chkRoundToPixelSize);
            this.Controls.Add(this.lblOptions);
            this.Controls.Add(this.lblImagesSummary);
            this.Controls.Add(this.btnImagesEditSize);
            this.Controls.Add(this.radModeGlobalMosaic);
            this.Controls.Add(this.radModeLocalMosaic);
            this.Controls.Add(this.picModeLocalMosaic);
            this.Controls.Add(this.picModeSingle);
            this.Controls.Add(this.picModeGlobalMosaic);
            this.Controls.Add(this.radModeSingle);
            this.Controls.Add(this.lblTransMode);
            this.Controls.Add(this.lblImages);
            this.Controls.Add(this.flvImages);
            this.Controls.Add(this.panBottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(600, 350);
            this.Name = "RasterOptionsWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RasterOptions";
            this.Load += new System.EventHandler(this.RasterOptionsWindow_Load);
            this.panBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flvImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picModeLocalMosaic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picModeSingle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picModeGlobalMosaic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panBottom;
        private System.Windows.Forms.Label lblImages;
        private BrightIdeasSoftware.FastObjectListView flvImages;
        private BrightIdeasSoftware.OLVColumn colImgId;
        private BrightIdeasSoftware.OLVColumn colImgName;
        private BrightIdeasSoftware.OLVColumn colImgSize;
        private BrightIdeasSoftware.OLVColumn colImgRes;
        private BrightIdeasSoftware.OLVColumn colImgCoords;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblTransMode;
        private System.Windows.Forms.RadioButton radModeSingle;
        private System.Windows.Forms.PictureBox picModeGlobalMosaic;
        private System.Windows.Forms.PictureBox picModeSingle;
        private System.Windows.Forms.PictureBox picModeLocalMosaic;
        private System.Windows.Forms.RadioButton radModeLocalMosaic;
        private System.Windows.Forms.RadioButton radModeGlobalMosaic;
        private System.Windows.Forms.Button btnImagesEditSize;
        private System.Windows.Forms.Label lblImagesSummary;
        private System.Windows.Forms.Label lblOptions;
        private System.Windows.Forms.CheckBox chkCopyImageOutput;
        private System.Windows.Forms.CheckBox chkRoundToPixelSize;
        private System.Windows.Forms.Label lblModeSingle;
        private System.Windows.Forms.Label lblModeLocalMosaic;
        private System.Windows.Forms.Label lblModeGlobalMosaic;
        private System.Windows.Forms.TextBox txtGlobalShiftE;
        private System.Windows.Forms.TextBox txtGlobalShiftN;
        private System.Windows.Forms.TextBox txtShiftValues;
        private System.Windows.Forms.HelpProvider help;
    }
}
