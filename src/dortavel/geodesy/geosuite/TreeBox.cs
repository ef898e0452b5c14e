/*
 * Modal dialog that shows a caller-supplied tree of nodes and lets the user pick one. ShowDialog
 * lays out the optional message, fills and styles the tree, then blocks until the form closes and
 * returns the result; the chosen node is read afterwards from SelectedNode. OK is enabled only for
 * a leaf unless parent nodes are allowed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite
{
    public class TreeBox : Form
    {
        private TreeNode _selNode;
        /// <summary>
        /// Stays Cancel unless OK is pressed, so closing the window any other way reports Cancel.
        /// </summary>
        private DialogResult _result = DialogResult.Cancel;
        private bool _parentSelectable;
        private IContainer components;
        private Button btnCancel;
        private Button btnOk;
        private Label lblMessage;
        internal TreeView treeView;

        public TreeBox()
        {
            InitializeComponent();
        }

        public DialogResult Result
        {
            get { return _result; }
        }

        public TreeNode SelectedNode
        {
            get { return _selNode; }
        }

        public DialogResult ShowDialog(string text, string title, TreeNode[] nodes, bool parentSelectable, bool okCancel)
        {
            _parentSelectable = parentSelectable;
            Text = title;

            // Gap in pixels around the controls: at designer sizes (client height 425, label 28,
            // button 23) a message puts the tree at top 44 with height 342; without one it starts
            // at 8 with height 350.
            const int divider = 8;
            if (text != null)
            {
                lblMessage.Text = text;
                treeView.Top = lblMessage.Height + 2 * divider;
                treeView.Height = ClientSize.Height - lblMessage.Height - btnOk.Height - 4 * divider;
            }
            else
            {
                treeView.Top = divider;
                treeView.Height = ClientSize.Height - lblMessage.Height - btnOk.Height - 3 * divider;
            }

            treeView.Nodes.Clear();
            treeView.Nodes.AddRange(nodes);
            treeView.Font = new Font(treeView.Font.FontFamily, treeView.Font.SizeInPoints, FontStyle.Bold);
            // Only the direct children of top-level nodes get the regular font; roots and deeper
            // levels keep the tree's bold font.
            foreach (TreeNode node in treeView.Nodes)
            {
                foreach (TreeNode innerNode in node.Nodes)
                {
                    innerNode.NodeFont = new Font(treeView.Font.FontFamily, treeView.Font.SizeInPoints, FontStyle.Regular);
                }
            }
            treeView.ExpandAll();

            // Without OK only Cancel remains, centred, and TreeBox_Load relabels it from the
            // batc_btnClose resource.
            if (!okCancel)
            {
                btnOk.Visible = false;
                btnCancel.Left = (Width - btnCancel.Width) / 2;
            }
            ShowDialog();
            return _result;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _result = DialogResult.Cancel;
            DialogResult = DialogResult.Cancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Capture the selection before setting DialogResult, which closes the modal form.
            _selNode = treeView.SelectedNode;
            _result = DialogResult.OK;
            DialogResult = DialogResult.OK;
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Branch nodes can be confirmed only when parentSelectable was passed to ShowDialog.
            btnOk.Enabled = e.Node.Nodes.Count == 0 || _parentSelectable;
        }

        private void treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A double-click acts as OK under the same leaf rule, and only while the OK button is
            // shown.
            if ((e.Node.Nodes.Count == 0 || _parentSelectable) && (treeView.SelectedNode != null && btnOk.Visible))
            {
                btnOk_Click(sender, e);
            }
        }

        private void TreeBox_Load(object sender, EventArgs e)
        {
            MainForm.UpdateUI(this);
            if (!btnOk.Visible)
                btnCancel.Text = Program.LangResx.GetString("batc_btnClose", Program.Options.LangCulture);
        }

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
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.treeView = new System.Windows.Forms.TreeView();
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(192, 392);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(112, 392);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // treeView
            // 
            this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView.Location = new System.Drawing.Point(8, 40);
            this.treeView.Name = "treeView";
            this.treeView.ShowNodeToolTips = true;
            this.treeView.Size = new System.Drawing.Size(360, 344);
            this.treeView.TabIndex = 7;
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            this.treeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseDoubleClick);
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.Location = new System.Drawing.Point(8, 8);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(360, 28);
            this.lblMessage.TabIndex = 8;
            // 
            // TreeBox
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(376, 425);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TreeBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TreeBox";
            this.Load += new System.EventHandler(this.TreeBox_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
