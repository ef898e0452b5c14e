namespace dortavel.geodesy.geosuite.transformer
{
    partial class ContextMnuPointEdit
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._ctxtMnuPointsGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxtMnuPointsReload = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuPointsSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxtMnuPointsCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuPointsSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxtMnuPointsCheckAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuPointsDelAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuPointsSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxtMnuPointsSort = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuPointsSortAsc = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuPointsSortDesc = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuPointsCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxtMnuPointsEdit = new System.Windows.Forms.ToolStripMenuItem();
            this._ctxtMnuPointsGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ctxtMnuPointsGrid
            // 
            this._ctxtMnuPointsGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxtMnuPointsReload,
            this.ctxtMnuPointsSep1,
            this.ctxtMnuPointsCopy,
            this.ctxtMnuPointsSep2,
            this.ctxtMnuPointsCheckAll,
            this.ctxtMnuPointsDelAll,
            this.ctxtMnuPointsSep3,
            this.ctxtMnuPointsSort,
            this.ctxtMnuPointsCheck,
            this.ctxtMnuPointsEdit});
            this._ctxtMnuPointsGrid.Name = "_ctxtMnuPointsGrid";
            this._ctxtMnuPointsGrid.Size = new System.Drawing.Size(293, 198);
            this._ctxtMnuPointsGrid.Opening += new System.ComponentModel.CancelEventHandler(this._ctxtMnuPointsGrid_Opening);
            this._ctxtMnuPointsGrid.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this._ctxtMnuPointsGrid_Closed);
            this._ctxtMnuPointsGrid.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this._ctxtMnuPointsGrid_ItemClicked);
            // 
            // ctxtMnuPointsReload
            // 
            this.ctxtMnuPointsReload.Enabled = false;
            this.ctxtMnuPointsReload.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.doc_search;
            this.ctxtMnuPointsReload.Name = "ctxtMnuPointsReload";
            this.ctxtMnuPointsReload.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5)));
            this.ctxtMnuPointsReload.Size = new System.Drawing.Size(292, 22);
            this.ctxtMnuPointsReload.Text = "(Re)load points list from file";
            // 
            // ctxtMnuPointsSep1
            // 
            this.ctxtMnuPointsSep1.Name = "ctxtMnuPointsSep1";
            this.ctxtMnuPointsSep1.Size = new System.Drawing.Size(289, 6);
            // 
            // ctxtMnuPointsCopy
            // 
            this.ctxtMnuPointsCopy.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.clipboard_add;
            this.ctxtMnuPointsCopy.Name = "ctxtMnuPointsCopy";
            this.ctxtMnuPointsCopy.Size = new System.Drawing.Size(292, 22);
            this.ctxtMnuPointsCopy.Text = "Copy points list to clipboard";
            // 
            // ctxtMnuPointsSep2
            // 
            this.ctxtMnuPointsSep2.Name = "ctxtMnuPointsSep2";
            this.ctxtMnuPointsSep2.Size = new System.Drawing.Size(289, 6);
            // 
            // ctxtMnuPointsCheckAll
            // 
            this.ctxtMnuPointsCheckAll.Enabled = false;
            this.ctxtMnuPointsCheckAll.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.check_uncheck;
            this.ctxtMnuPointsCheckAll.Name = "ctxtMnuPointsCheckAll";
            this.ctxtMnuPointsCheckAll.Size = new System.Drawing.Size(292, 22);
            this.ctxtMnuPointsCheckAll.Text = "(De)activate all points";
            // 
            // ctxtMnuPointsDelAll
            // 
            this.ctxtMnuPointsDelAll.Enabled = false;
            this.ctxtMnuPointsDelAll.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.bin_full;
            this.ctxtMnuPointsDelAll.Name = "ctxtMnuPointsDelAll";
            this.ctxtMnuPointsDelAll.Size = new System.Drawing.Size(292, 22);
            this.ctxtMnuPointsDelAll.Text = "Remove all points (clear all)";
            // 
            // ctxtMnuPointsSep3
            // 
            this.ctxtMnuPointsSep3.Name = "ctxtMnuPointsSep3";
            this.ctxtMnuPointsSep3.Size = new System.Drawing.Size(289, 6);
            // 
            // ctxtMnuPointsSort
            // 
            this.ctxtMnuPointsSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxtMnuPointsSortAsc,
            this.ctxtMnuPointsSortDesc});
            this.ctxtMnuPointsSort.Enabled = false;
            this.ctxtMnuPointsSort.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.sort;
            this.ctxtMnuPointsSort.Name = "ctxtMnuPointsSort";
            this.ctxtMnuPointsSort.Size = new System.Drawing.Size(292, 22);
            this.ctxtMnuPointsSort.Text = "Sort selection";
            this.ctxtMnuPointsSort.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ctxtMnuPointsSort_DropDownItemClicked);
            // 
            // ctxtMnuPointsSortAsc
            // 
            this.ctxtMnuPointsSortAsc.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.sort_asc;
            this.ctxtMnuPointsSortAsc.Name = "ctxtMnuPointsSortAsc";
            this.ctxtMnuPointsSortAsc.Size = new System.Drawing.Size(136, 22);
            this.ctxtMnuPointsSortAsc.Text = "Ascending";
            // 
            // ctxtMnuPointsSortDesc
            // 
            this.ctxtMnuPointsSortDesc.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.sort_desc;
            this.ctxtMnuPointsSortDesc.Name = "ctxtMnuPointsSortDesc";
            this.ctxtMnuPointsSortDesc.Size = new System.Drawing.Size(136, 22);
            this.ctxtMnuPointsSortDesc.Text = "Descending";
            // 
            // ctxtMnuPointsCheck
            // 
            this.ctxtMnuPointsCheck.Enabled = false;
            this.ctxtMnuPointsCheck.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.check_uncheck;
            this.ctxtMnuPointsCheck.Name = "ctxtMnuPointsCheck";
            this.ctxtMnuPointsCheck.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space)));
            this.ctxtMnuPointsCheck.Size = new System.Drawing.Size(292, 22);
            this.ctxtMnuPointsCheck.Text = "(De)activate selected point(s)";
            // 
            // ctxtMnuPointsEdit
            // 
            this.ctxtMnuPointsEdit.Enabled = false;
            this.ctxtMnuPointsEdit.Image = global::dortavel.geodesy.geosuite.transformer.Properties.Resources.table_edit;
            this.ctxtMnuPointsEdit.Name = "ctxtMnuPointsEdit";
            this.ctxtMnuPointsEdit.Size = new System.Drawing.Size(292, 22);
            this.ctxtMnuPointsEdit.Text = "Edit selected values...";
            this.ctxtMnuPointsEdit.Visible = false;
            // 
            // ContextMnuPointEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ContextMnuPointEdit";
            this._ctxtMnuPointsGrid.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip _ctxtMnuPointsGrid;
        public System.Windows.Forms.ToolStripMenuItem ctxtMnuPointsReload;
        public System.Windows.Forms.ToolStripSeparator ctxtMnuPointsSep1;
        public System.Windows.Forms.ToolStripMenuItem ctxtMnuPointsCopy;
        public System.Windows.Forms.ToolStripSeparator ctxtMnuPointsSep2;
        public System.Windows.Forms.ToolStripMenuItem ctxtMnuPointsCheckAll;
        public System.Windows.Forms.ToolStripMenuItem ctxtMnuPointsDelAll;
        public System.Windows.Forms.ToolStripSeparator ctxtMnuPointsSep3;
        public System.Windows.Forms.ToolStripMenuItem ctxtMnuPointsSort;
        public System.Windows.Forms.ToolStripMenuItem ctxtMnuPointsSortAsc;
        public System.Windows.Forms.ToolStripMenuItem ctxtMnuPointsSortDesc;
        public System.Windows.Forms.ToolStripMenuItem ctxtMnuPointsCheck;
        public System.Windows.Forms.ToolStripMenuItem ctxtMnuPointsEdit;
    }
}
