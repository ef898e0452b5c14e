namespace dortavel.geodesy.geosuite
{
    partial class IliRulesWindow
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
            this.lblInfo = new System.Windows.Forms.Label();
            this.lvRules = new System.Windows.Forms.ListView();
            this.colSource = new System.Windows.Forms.ColumnHeader();
            this.colNameLv03 = new System.Windows.Forms.ColumnHeader();
            this.colIliLv03 = new System.Windows.Forms.ColumnHeader();
            this.colNameLv95 = new System.Windows.Forms.ColumnHeader();
            this.colIliLv95 = new System.Windows.Forms.ColumnHeader();
            this.colLang = new System.Windows.Forms.ColumnHeader();
            this.panBottom = new System.Windows.Forms.Panel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.panBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new System.Windows.Forms.Padding(4);
            this.lblInfo.Size = new System.Drawing.Size(684, 40);
            this.lblInfo.Text = "Rules that rename the INTERLIS models of the transformed data.";
            // 
            // lvRules
            // 
            this.lvRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSource, this.colNameLv03, this.colIliLv03, this.colNameLv95, this.colIliLv95, this.colLang});
            this.lvRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRules.FullRowSelect = true;
            this.lvRules.HideSelection = false;
            this.lvRules.MultiSelect = false;
            this.lvRules.Name = "lvRules";
            this.lvRules.UseCompatibleStateImageBehavior = false;
            this.lvRules.View = System.Windows.Forms.View.Details;
            this.lvRules.SelectedIndexChanged += new System.EventHandler(this.lvRules_SelectedIndexChanged);
            this.lvRules.DoubleClick += new System.EventHandler(this.lvRules_DoubleClick);
            // 
            // the columns (their texts are found by Tag)
            // 
            this.colSource.Tag = "colSource";
            this.colSource.Text = "Source";
            this.colSource.Width = 120;
            this.colNameLv03.Tag = "colNameLv03";
            this.colNameLv03.Text = "Model LV03";
            this.colNameLv03.Width = 120;
            this.colIliLv03.Tag = "colIliLv03";
            this.colIliLv03.Text = "Model file LV03";
            this.colIliLv03.Width = 110;
            this.colNameLv95.Tag = "colNameLv95";
            this.colNameLv95.Text = "Model LV95";
            this.colNameLv95.Width = 120;
            this.colIliLv95.Tag = "colIliLv95";
            this.colIliLv95.Text = "Model file LV95";
            this.colIliLv95.Width = 110;
            this.colLang.Tag = "colLang";
            this.colLang.Text = "Language";
            this.colLang.Width = 70;
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.btnAdd);
            this.panBottom.Controls.Add(this.btnEdit);
            this.panBottom.Controls.Add(this.btnDel);
            this.panBottom.Controls.Add(this.btnClose);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(684, 40);
            // 
            // btnAdd, btnEdit, btnDel, btnClose
            // 
            this.btnAdd.Location = new System.Drawing.Point(8, 8);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(88, 23);
            this.btnAdd.Text = "Add...";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnEdit.Location = new System.Drawing.Point(104, 8);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(88, 23);
            this.btnEdit.Text = "Edit...";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            this.btnDel.Location = new System.Drawing.Point(200, 8);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(88, 23);
            this.btnDel.Text = "Delete";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(588, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(88, 23);
            this.btnClose.Text = "Close";
            // 
            // IliRulesWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(684, 361);
            this.Controls.Add(this.lvRules);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.panBottom);
            this.MinimizeBox = false;
            this.Name = "IliRulesWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "INTERLIS model rules";
            this.Load += new System.EventHandler(this.IliRulesWindow_Load);
            this.panBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.ListView lvRules;
        private System.Windows.Forms.ColumnHeader colSource;
        private System.Windows.Forms.ColumnHeader colNameLv03;
        private System.Windows.Forms.ColumnHeader colIliLv03;
        private System.Windows.Forms.ColumnHeader colNameLv95;
        private System.Windows.Forms.ColumnHeader colIliLv95;
        private System.Windows.Forms.ColumnHeader colLang;
        private System.Windows.Forms.Panel panBottom;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnClose;
    }
}
