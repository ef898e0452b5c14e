namespace dortavel.geodesy.geosuite.CoolPrintPreview
{
    partial class CoolPrintPreviewDialog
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
            this._toolStrip = new System.Windows.Forms.ToolStrip();
            this._btnPrint = new System.Windows.Forms.ToolStripButton();
            this._btnPageSetup = new System.Windows.Forms.ToolStripButton();
            this._btnZoom = new System.Windows.Forms.ToolStripSplitButton();
            this._itemActualSize = new System.Windows.Forms.ToolStripMenuItem();
            this._itemFullPage = new System.Windows.Forms.ToolStripMenuItem();
            this._itemPageWidth = new System.Windows.Forms.ToolStripMenuItem();
            this._itemTwoPages = new System.Windows.Forms.ToolStripMenuItem();
            this._itemSep = new System.Windows.Forms.ToolStripSeparator();
            this._item500 = new System.Windows.Forms.ToolStripMenuItem();
            this._item200 = new System.Windows.Forms.ToolStripMenuItem();
            this._item150 = new System.Windows.Forms.ToolStripMenuItem();
            this._item100 = new System.Windows.Forms.ToolStripMenuItem();
            this._item75 = new System.Windows.Forms.ToolStripMenuItem();
            this._item50 = new System.Windows.Forms.ToolStripMenuItem();
            this._item25 = new System.Windows.Forms.ToolStripMenuItem();
            this._item10 = new System.Windows.Forms.ToolStripMenuItem();
            this._sep1 = new System.Windows.Forms.ToolStripSeparator();
            this._btnFirst = new System.Windows.Forms.ToolStripButton();
            this._btnPrev = new System.Windows.Forms.ToolStripButton();
            this._txtStartPage = new System.Windows.Forms.ToolStripTextBox();
            this._lblPageCount = new System.Windows.Forms.ToolStripLabel();
            this._btnNext = new System.Windows.Forms.ToolStripButton();
            this._btnLast = new System.Windows.Forms.ToolStripButton();
            this._sep2 = new System.Windows.Forms.ToolStripSeparator();
            this._btnCancel = new System.Windows.Forms.ToolStripButton();
            this._btnClose = new System.Windows.Forms.ToolStripButton();
            this._preview = new dortavel.geodesy.geosuite.CoolPrintPreview.CoolPrintPreviewControl();
            this._toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _toolStrip
            // 
            this._toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._btnPrint, this._btnPageSetup, this._btnZoom, this._sep1, this._btnFirst, this._btnPrev, this._txtStartPage,
            this._lblPageCount, this._btnNext, this._btnLast, this._sep2, this._btnCancel, this._btnClose});
            this._toolStrip.Name = "_toolStrip";
            // 
            // _btnPrint, _btnPageSetup
            // 
            this._btnPrint.Image = global::dortavel.geodesy.geosuite.Properties.Resources.printer;
            this._btnPrint.Name = "_btnPrint";
            this._btnPrint.Text = "Print";
            this._btnPrint.Click += new System.EventHandler(this._btnPrint_Click);
            this._btnPageSetup.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_layout;
            this._btnPageSetup.Name = "_btnPageSetup";
            this._btnPageSetup.Text = "Page setup";
            this._btnPageSetup.Click += new System.EventHandler(this._btnPageSetup_Click);
            // 
            // _btnZoom and its items (named after a ZoomMode or a zoom in percent)
            // 
            this._btnZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._itemActualSize, this._itemFullPage, this._itemPageWidth, this._itemTwoPages, this._itemSep,
            this._item500, this._item200, this._item150, this._item100, this._item75, this._item50, this._item25, this._item10});
            this._btnZoom.Image = global::dortavel.geodesy.geosuite.Properties.Resources.resize;
            this._btnZoom.Name = "_btnZoom";
            this._btnZoom.Text = "Zoom";
            this._btnZoom.ButtonClick += new System.EventHandler(this._btnZoom_ButtonClick);
            this._btnZoom.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this._btnZoom_DropDownItemClicked);
            this._itemActualSize.Name = "_itemActualSize";
            this._itemActualSize.Text = "Actual size";
            this._itemFullPage.Name = "_itemFullPage";
            this._itemFullPage.Text = "Full page";
            this._itemPageWidth.Name = "_itemPageWidth";
            this._itemPageWidth.Text = "Page width";
            this._itemTwoPages.Name = "_itemTwoPages";
            this._itemTwoPages.Text = "Two pages";
            this._item500.Name = "_item500";
            this._item500.Text = "500%";
            this._item200.Name = "_item200";
            this._item200.Text = "200%";
            this._item150.Name = "_item150";
            this._item150.Text = "150%";
            this._item100.Name = "_item100";
            this._item100.Text = "100%";
            this._item75.Name = "_item75";
            this._item75.Text = "75%";
            this._item50.Name = "_item50";
            this._item50.Text = "50%";
            this._item25.Name = "_item25";
            this._item25.Text = "25%";
            this._item10.Name = "_item10";
            this._item10.Text = "10%";
            // 
            // page navigation
            // 
            this._btnFirst.Image = global::dortavel.geodesy.geosuite.Properties.Resources.arrow_180;
            this._btnFirst.Name = "_btnFirst";
            this._btnFirst.Text = "First page";
            this._btnFirst.Click += new System.EventHandler(this._btnFirst_Click);
            this._btnPrev.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_prev;
            this._btnPrev.Name = "_btnPrev";
            this._btnPrev.Text = "Previous page";
            this._btnPrev.Click += new System.EventHandler(this._btnPrev_Click);
            this._txtStartPage.Name = "_txtStartPage";
            this._txtStartPage.Size = new System.Drawing.Size(32, 25);
            this._txtStartPage.KeyDown += new System.Windows.Forms.KeyEventHandler(this._txtStartPage_KeyDown);
            this._lblPageCount.Name = "_lblPageCount";
            this._btnNext.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_next;
            this._btnNext.Name = "_btnNext";
            this._btnNext.Text = "Next page";
            this._btnNext.Click += new System.EventHandler(this._btnNext_Click);
            this._btnLast.Image = global::dortavel.geodesy.geosuite.Properties.Resources.arrow_0;
            this._btnLast.Name = "_btnLast";
            this._btnLast.Text = "Last page";
            this._btnLast.Click += new System.EventHandler(this._btnLast_Click);
            // 
            // _btnCancel (while the pages are rendered), _btnClose
            // 
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Text = "Cancel";
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            this._btnClose.Image = global::dortavel.geodesy.geosuite.Properties.Resources.exit;
            this._btnClose.Name = "_btnClose";
            this._btnClose.Text = "Close";
            this._btnClose.Click += new System.EventHandler(this._btnClose_Click);
            // 
            // _preview
            // 
            this._preview.Dock = System.Windows.Forms.DockStyle.Fill;
            this._preview.Name = "_preview";
            // 
            // CoolPrintPreviewDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 560);
            this.Controls.Add(this._preview);
            this.Controls.Add(this._toolStrip);
            this.Name = "CoolPrintPreviewDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Print preview";
            this.Load += new System.EventHandler(this.CoolPrintPreviewDialog_Load);
            this.Shown += new System.EventHandler(this.CoolPrintPreviewDialog_Shown);
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip _toolStrip;
        private System.Windows.Forms.ToolStripButton _btnPrint;
        private System.Windows.Forms.ToolStripButton _btnPageSetup;
        private System.Windows.Forms.ToolStripSplitButton _btnZoom;
        private System.Windows.Forms.ToolStripMenuItem _itemActualSize;
        private System.Windows.Forms.ToolStripMenuItem _itemFullPage;
        private System.Windows.Forms.ToolStripMenuItem _itemPageWidth;
        private System.Windows.Forms.ToolStripMenuItem _itemTwoPages;
        private System.Windows.Forms.ToolStripSeparator _itemSep;
        private System.Windows.Forms.ToolStripMenuItem _item500;
        private System.Windows.Forms.ToolStripMenuItem _item200;
        private System.Windows.Forms.ToolStripMenuItem _item150;
        private System.Windows.Forms.ToolStripMenuItem _item100;
        private System.Windows.Forms.ToolStripMenuItem _item75;
        private System.Windows.Forms.ToolStripMenuItem _item50;
        private System.Windows.Forms.ToolStripMenuItem _item25;
        private System.Windows.Forms.ToolStripMenuItem _item10;
        private System.Windows.Forms.ToolStripSeparator _sep1;
        private System.Windows.Forms.ToolStripButton _btnFirst;
        private System.Windows.Forms.ToolStripButton _btnPrev;
        private System.Windows.Forms.ToolStripTextBox _txtStartPage;
        private System.Windows.Forms.ToolStripLabel _lblPageCount;
        private System.Windows.Forms.ToolStripButton _btnNext;
        private System.Windows.Forms.ToolStripButton _btnLast;
        private System.Windows.Forms.ToolStripSeparator _sep2;
        private System.Windows.Forms.ToolStripButton _btnCancel;
        private System.Windows.Forms.ToolStripButton _btnClose;
        private CoolPrintPreviewControl _preview;
    }
}
