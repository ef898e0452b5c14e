namespace dortavel.geodesy.drawing
{
    partial class WmsInfoWindow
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WmsInfoWindow));
			this.lblServerUrl = new System.Windows.Forms.Label();
			this.lblServerName = new System.Windows.Forms.Label();
			this.grpServer = new System.Windows.Forms.GroupBox();
			this.txtServerContact = new System.Windows.Forms.TextBox();
			this.lblServerContact = new System.Windows.Forms.Label();
			this.txtServerDescr = new System.Windows.Forms.TextBox();
			this.txtServerName = new System.Windows.Forms.TextBox();
			this.txtServerUrl = new System.Windows.Forms.TextBox();
			this.lblServerDescr = new System.Windows.Forms.Label();
			this.grpLayer = new System.Windows.Forms.GroupBox();
			this.txtLayerBbox = new System.Windows.Forms.TextBox();
			this.lblLayerBbox = new System.Windows.Forms.Label();
			this.txtLayerDescr = new System.Windows.Forms.TextBox();
			this.txtLayerName = new System.Windows.Forms.TextBox();
			this.lblLayerLegend = new System.Windows.Forms.Label();
			this.picLegend = new System.Windows.Forms.PictureBox();
			this.lblLayerDescr = new System.Windows.Forms.Label();
			this.lblLayerName = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.grpServer.SuspendLayout();
			this.grpLayer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picLegend)).BeginInit();
			this.SuspendLayout();
			// 
			// lblServerUrl
			// 
			this.lblServerUrl.AutoSize = true;
			this.lblServerUrl.Location = new System.Drawing.Point(16, 24);
			this.lblServerUrl.Name = "lblServerUrl";
			this.lblServerUrl.Size = new System.Drawing.Size(23, 13);
			this.lblServerUrl.TabIndex = 0;
			this.lblServerUrl.Text = "Url:";
			// 
			// lblServerName
			// 
			this.lblServerName.AutoSize = true;
			this.lblServerName.Location = new System.Drawing.Point(304, 24);
			this.lblServerName.Name = "lblServerName";
			this.lblServerName.Size = new System.Drawing.Size(38, 13);
			this.lblServerName.TabIndex = 1;
			this.lblServerName.Text = "Name:";
			// 
			// grpServer
			// 
			this.grpServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.grpServer.Controls.Add(this.txtServerContact);
			this.grpServer.Controls.Add(this.lblServerContact);
			this.grpServer.Controls.Add(this.txtServerDescr);
			this.grpServer.Controls.Add(this.txtServerName);
			this.grpServer.Controls.Add(this.txtServerUrl);
			this.grpServer.Controls.Add(this.lblServerDescr);
			this.grpServer.Controls.Add(this.lblServerUrl);
			this.grpServer.Controls.Add(this.lblServerName);
			this.grpServer.Location = new System.Drawing.Point(8, 8);
			this.grpServer.Name = "grpServer";
			this.grpServer.Size = new System.Drawing.Size(664, 152);
			this.grpServer.TabIndex = 2;
			this.grpServer.TabStop = false;
			this.grpServer.Text = "Server";
			// 
			// txtServerContact
			// 
			this.txtServerContact.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtServerContact.BackColor = System.Drawing.SystemColors.Window;
			this.txtServerContact.Location = new System.Drawing.Point(16, 120);
			this.txtServerContact.Name = "txtServerContact";
			this.txtServerContact.ReadOnly = true;
			this.txtServerContact.Size = new System.Drawing.Size(632, 20);
			this.txtServerContact.TabIndex = 7;
			// 
			// lblServerContact
			// 
			this.lblServerContact.AutoSize = true;
			this.lblServerContact.Location = new System.Drawing.Point(16, 104);
			this.lblServerContact.Name = "lblServerContact";
			this.lblServerContact.Size = new System.Drawing.Size(117, 13);
			this.lblServerContact.TabIndex = 6;
			this.lblServerContact.Text = "Owner / contact name:";
			// 
			// txtServerDescr
			// 
			this.txtServerDescr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtServerDescr.BackColor = System.Drawing.SystemColors.Window;
			this.txtServerDescr.Location = new System.Drawing.Point(16, 80);
			this.txtServerDescr.Name = "txtServerDescr";
			this.txtServerDescr.ReadOnly = true;
			this.txtServerDescr.Size = new System.Drawing.Size(632, 20);
			this.txtServerDescr.TabIndex = 5;
			// 
			// txtServerName
			// 
			this.txtServerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtServerName.BackColor = System.Drawing.SystemColors.Window;
			this.txtServerName.Location = new System.Drawing.Point(304, 40);
			this.txtServerName.Name = "txtServerName";
			this.txtServerName.ReadOnly = true;
			this.txtServerName.Size = new System.Drawing.Size(344, 20);
			this.txtServerName.TabIndex = 4;
			// 
			// txtServerUrl
			// 
			this.txtServerUrl.BackColor = System.Drawing.SystemColors.Window;
			this.txtServerUrl.Location = new System.Drawing.Point(16, 40);
			this.txtServerUrl.Name = "txtServerUrl";
			this.txtServerUrl.ReadOnly = true;
			this.txtServerUrl.Size = new System.Drawing.Size(272, 20);
			this.txtServerUrl.TabIndex = 3;
			// 
			// lblServerDescr
			// 
			this.lblServerDescr.AutoSize = true;
			this.lblServerDescr.Location = new System.Drawing.Point(16, 64);
			this.lblServerDescr.Name = "lblServerDescr";
			this.lblServerDescr.Size = new System.Drawing.Size(63, 13);
			this.lblServerDescr.TabIndex = 2;
			this.lblServerDescr.Text = "Description:";
			// 
			// grpLayer
			// 
			this.grpLayer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpLayer.Controls.Add(this.txtLayerBbox);
			this.grpLayer.Controls.Add(this.lblLayerBbox);
			this.grpLayer.Controls.Add(this.txtLayerDescr);
			this.grpLayer.Controls.Add(this.txtLayerName);
			this.grpLayer.Controls.Add(this.lblLayerLegend);
			this.grpLayer.Controls.Add(this.picLegend);
			this.grpLayer.Controls.Add(this.lblLayerDescr);
			this.grpLayer.Controls.Add(this.lblLayerName);
			this.grpLayer.Location = new System.Drawing.Point(8, 168);
			this.grpLayer.Name = "grpLayer";
			this.grpLayer.Size = new System.Drawing.Size(664, 256);
			this.grpLayer.TabIndex = 3;
			this.grpLayer.TabStop = false;
			this.grpLayer.Text = "Layer";
			// 
			// txtLayerBbox
			// 
			this.txtLayerBbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.txtLayerBbox.BackColor = System.Drawing.SystemColors.Window;
			this.txtLayerBbox.Location = new System.Drawing.Point(16, 224);
			this.txtLayerBbox.Name = "txtLayerBbox";
			this.txtLayerBbox.ReadOnly = true;
			this.txtLayerBbox.Size = new System.Drawing.Size(344, 20);
			this.txtLayerBbox.TabIndex = 8;
			// 
			// lblLayerBbox
			// 
			this.lblLayerBbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblLayerBbox.AutoSize = true;
			this.lblLayerBbox.Location = new System.Drawing.Point(16, 208);
			this.lblLayerBbox.Name = "lblLayerBbox";
			this.lblLayerBbox.Size = new System.Drawing.Size(139, 13);
			this.lblLayerBbox.TabIndex = 7;
			this.lblLayerBbox.Text = "Coordinates (bounding box):";
			// 
			// txtLayerDescr
			// 
			this.txtLayerDescr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.txtLayerDescr.BackColor = System.Drawing.SystemColors.Window;
			this.txtLayerDescr.Location = new System.Drawing.Point(16, 80);
			this.txtLayerDescr.Multiline = true;
			this.txtLayerDescr.Name = "txtLayerDescr";
			this.txtLayerDescr.ReadOnly = true;
			this.txtLayerDescr.Size = new System.Drawing.Size(344, 120);
			this.txtLayerDescr.TabIndex = 6;
			// 
			// txtLayerName
			// 
			this.txtLayerName.BackColor = System.Drawing.SystemColors.Window;
			this.txtLayerName.Location = new System.Drawing.Point(16, 40);
			this.txtLayerName.Name = "txtLayerName";
			this.txtLayerName.ReadOnly = true;
			this.txtLayerName.Size = new System.Drawing.Size(344, 20);
			this.txtLayerName.TabIndex = 5;
			// 
			// lblLayerLegend
			// 
			this.lblLayerLegend.AutoSize = true;
			this.lblLayerLegend.Location = new System.Drawing.Point(376, 24);
			this.lblLayerLegend.Name = "lblLayerLegend";
			this.lblLayerLegend.Size = new System.Drawing.Size(46, 13);
			this.lblLayerLegend.TabIndex = 4;
			this.lblLayerLegend.Text = "Legend:";
			// 
			// picLegend
			// 
			this.picLegend.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.picLegend.BackColor = System.Drawing.SystemColors.Window;
			this.picLegend.Location = new System.Drawing.Point(376, 40);
			this.picLegend.Name = "picLegend";
			this.picLegend.Size = new System.Drawing.Size(272, 200);
			this.picLegend.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picLegend.TabIndex = 3;
			this.picLegend.TabStop = false;
			this.picLegend.Resize += new System.EventHandler(this.picLegend_Resize);
			// 
			// lblLayerDescr
			// 
			this.lblLayerDescr.AutoSize = true;
			this.lblLayerDescr.Location = new System.Drawing.Point(16, 64);
			this.lblLayerDescr.Name = "lblLayerDescr";
			this.lblLayerDescr.Size = new System.Drawing.Size(63, 13);
			this.lblLayerDescr.TabIndex = 2;
			this.lblLayerDescr.Text = "Description:";
			// 
			// lblLayerName
			// 
			this.lblLayerName.AutoSize = true;
			this.lblLayerName.Location = new System.Drawing.Point(16, 24);
			this.lblLayerName.Name = "lblLayerName";
			this.lblLayerName.Size = new System.Drawing.Size(38, 13);
			this.lblLayerName.TabIndex = 0;
			this.lblLayerName.Text = "Name:";
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Location = new System.Drawing.Point(352, 450);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(48, 24);
			this.btnClose.TabIndex = 9;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// WmsInfoWindow
			// 
			this.AcceptButton = this.btnClose;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(678, 482);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.grpLayer);
			this.Controls.Add(this.grpServer);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "WmsInfoWindow";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WmsInfoWindow";
			this.Load += new System.EventHandler(this.WmsInfoWindow_Load);
			this.grpServer.ResumeLayout(false);
			this.grpServer.PerformLayout();
			this.grpLayer.ResumeLayout(false);
			this.grpLayer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picLegend)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblServerUrl;
        private System.Windows.Forms.Label lblServerName;
        private System.Windows.Forms.GroupBox grpServer;
        private System.Windows.Forms.Label lblServerDescr;
        private System.Windows.Forms.GroupBox grpLayer;
        private System.Windows.Forms.Label lblLayerDescr;
        private System.Windows.Forms.Label lblLayerName;
        private System.Windows.Forms.Label lblLayerLegend;
        private System.Windows.Forms.PictureBox picLegend;
        private System.Windows.Forms.TextBox txtServerUrl;
        private System.Windows.Forms.TextBox txtServerName;
        private System.Windows.Forms.TextBox txtServerDescr;
        private System.Windows.Forms.TextBox txtLayerDescr;
        private System.Windows.Forms.TextBox txtLayerName;
        private System.Windows.Forms.TextBox txtLayerBbox;
        private System.Windows.Forms.Label lblLayerBbox;
        private System.Windows.Forms.TextBox txtServerContact;
        private System.Windows.Forms.Label lblServerContact;
        private System.Windows.Forms.Button btnClose;
    }
}
