namespace dortavel.geodesy.geosuite {
	partial class MapOnlineWindow {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapOnlineWindow));
			this.webBrowser = new System.Windows.Forms.WebBrowser();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.tsBackground = new System.Windows.Forms.ToolStripDropDownButton();
			this.tsBgNational = new System.Windows.Forms.ToolStripMenuItem();
			this.tsBgAerial = new System.Windows.Forms.ToolStripMenuItem();
			this.tsBgSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsBgHybrid = new System.Windows.Forms.ToolStripMenuItem();
			this.tsRefresh = new System.Windows.Forms.ToolStripButton();
			this.tsSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsPopup = new System.Windows.Forms.ToolStripDropDownButton();
			this.tsPopupAdminCh = new System.Windows.Forms.ToolStripMenuItem();
			this.tsPopupOsm = new System.Windows.Forms.ToolStripMenuItem();
			this.tsLink = new System.Windows.Forms.ToolStripButton();
			this.tsSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsInfo = new System.Windows.Forms.ToolStripLabel();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// webBrowser
			// 
			this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser.IsWebBrowserContextMenuEnabled = false;
			this.webBrowser.Location = new System.Drawing.Point(0, 25);
			this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser.Name = "webBrowser";
			this.webBrowser.ScriptErrorsSuppressed = true;
			this.webBrowser.ScrollBarsEnabled = false;
			this.webBrowser.Size = new System.Drawing.Size(888, 570);
			this.webBrowser.TabIndex = 0;
			this.webBrowser.WebBrowserShortcutsEnabled = false;
			this.webBrowser.SizeChanged += new System.EventHandler(this.webBrowser_SizeChanged);
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBackground,
            this.tsRefresh,
            this.tsSep1,
            this.tsPopup,
            this.tsLink,
            this.tsSep2,
            this.tsInfo});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(888, 25);
			this.toolStrip.TabIndex = 2;
			this.toolStrip.Text = "toolStrip";
			// 
			// tsBackground
			// 
			this.tsBackground.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsBackground.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBgNational,
            this.tsBgAerial,
            this.tsBgSep1,
            this.tsBgHybrid});
			this.tsBackground.Image = global::dortavel.geodesy.geosuite.Properties.Resources.layer_stack;
			this.tsBackground.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBackground.Name = "tsBackground";
			this.tsBackground.Size = new System.Drawing.Size(29, 22);
			// 
			// tsBgNational
			// 
			this.tsBgNational.Name = "tsBgNational";
			this.tsBgNational.Size = new System.Drawing.Size(146, 22);
			this.tsBgNational.Text = "National map";
			this.tsBgNational.Click += new System.EventHandler(this.tsBgNational_Click);
			// 
			// tsBgAerial
			// 
			this.tsBgAerial.Name = "tsBgAerial";
			this.tsBgAerial.Size = new System.Drawing.Size(146, 22);
			this.tsBgAerial.Text = "Aerial view";
			this.tsBgAerial.Click += new System.EventHandler(this.tsBgAerial_Click);
			// 
			// tsBgSep1
			// 
			this.tsBgSep1.Name = "tsBgSep1";
			this.tsBgSep1.Size = new System.Drawing.Size(143, 6);
			// 
			// tsBgHybrid
			// 
			this.tsBgHybrid.Name = "tsBgHybrid";
			this.tsBgHybrid.Size = new System.Drawing.Size(146, 22);
			this.tsBgHybrid.Text = "Hybrid";
			this.tsBgHybrid.Click += new System.EventHandler(this.tsBgComposite_Click);
			// 
			// tsRefresh
			// 
			this.tsRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsRefresh.Image = global::dortavel.geodesy.geosuite.Properties.Resources.arrow_double;
			this.tsRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsRefresh.Name = "tsRefresh";
			this.tsRefresh.Size = new System.Drawing.Size(23, 22);
			this.tsRefresh.Click += new System.EventHandler(this.tsRefresh_Click);
			// 
			// tsSep1
			// 
			this.tsSep1.Name = "tsSep1";
			this.tsSep1.Size = new System.Drawing.Size(6, 25);
			// 
			// tsPopup
			// 
			this.tsPopup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsPopup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsPopupAdminCh,
            this.tsPopupOsm});
			this.tsPopup.Image = global::dortavel.geodesy.geosuite.Properties.Resources.application_globe;
			this.tsPopup.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsPopup.Name = "tsPopup";
			this.tsPopup.Size = new System.Drawing.Size(29, 22);
			this.tsPopup.Text = "toolStripDropDownButton1";
			// 
			// tsPopupAdminCh
			// 
			this.tsPopupAdminCh.Image = global::dortavel.geodesy.geosuite.Properties.Resources.switzerland;
			this.tsPopupAdminCh.Name = "tsPopupAdminCh";
			this.tsPopupAdminCh.Size = new System.Drawing.Size(157, 22);
			this.tsPopupAdminCh.Text = "geo.admin.ch";
			this.tsPopupAdminCh.Click += new System.EventHandler(this.tsPopupAdminCh_Click);
			// 
			// tsPopupOsm
			// 
			this.tsPopupOsm.Image = global::dortavel.geodesy.geosuite.Properties.Resources.map_open;
			this.tsPopupOsm.Name = "tsPopupOsm";
			this.tsPopupOsm.Size = new System.Drawing.Size(157, 22);
			this.tsPopupOsm.Text = "OpenStreetMap";
			this.tsPopupOsm.Click += new System.EventHandler(this.tsPopupOsm_Click);
			// 
			// tsLink
			// 
			this.tsLink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsLink.Image = global::dortavel.geodesy.geosuite.Properties.Resources.map_share;
			this.tsLink.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsLink.Name = "tsLink";
			this.tsLink.Size = new System.Drawing.Size(23, 22);
			this.tsLink.Text = "toolStripButton1";
			this.tsLink.Click += new System.EventHandler(this.tsLink_Click);
			// 
			// tsSep2
			// 
			this.tsSep2.Name = "tsSep2";
			this.tsSep2.Size = new System.Drawing.Size(6, 25);
			// 
			// tsInfo
			// 
			this.tsInfo.Name = "tsInfo";
			this.tsInfo.Size = new System.Drawing.Size(16, 22);
			this.tsInfo.Text = "   ";
			// 
			// MapOnlineWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(888, 595);
			this.Controls.Add(this.webBrowser);
			this.Controls.Add(this.toolStrip);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.HideOnClose = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MapOnlineWindow";
			this.Text = "MapOnlineWindow";
			this.Load += new System.EventHandler(this.MapOnlineWindow_Load);
			this.VisibleChanged += new System.EventHandler(this.MapOnlineWindow_VisibleChanged);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		internal System.Windows.Forms.WebBrowser webBrowser;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton tsLink;
		private System.Windows.Forms.ToolStripSeparator tsSep2;
		private System.Windows.Forms.ToolStripLabel tsInfo;
		private System.Windows.Forms.ToolStripSeparator tsSep1;
		private System.Windows.Forms.ToolStripDropDownButton tsBackground;
		private System.Windows.Forms.ToolStripMenuItem tsBgNational;
		private System.Windows.Forms.ToolStripMenuItem tsBgAerial;
		private System.Windows.Forms.ToolStripMenuItem tsBgHybrid;
		private System.Windows.Forms.ToolStripSeparator tsBgSep1;
		private System.Windows.Forms.ToolStripDropDownButton tsPopup;
		private System.Windows.Forms.ToolStripMenuItem tsPopupAdminCh;
		private System.Windows.Forms.ToolStripMenuItem tsPopupOsm;
		private System.Windows.Forms.ToolStripButton tsRefresh;
	}
}
