using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite
{
    /// <summary>
    /// A dialog that lists rows of texts under column headers. With point columns, the rows are
    /// check boxes and the checked rows are handed back as points (GetSelectedPoints).
    /// </summary>
    public partial class ListViewBox : Form
    {
        private Dictionary<string, int> _pointColumns;
        private bool[] _locked;

        public ListViewBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the rows; each item is one row, its first text in the first column.
        /// </summary>
        public DialogResult ShowDialog(string title, string text, string[] headers, string[][] items)
        {
            return ShowDialog(null, title, text, headers, null, null, items, null, null);
        }

        /// <summary>
        /// Shows the rows with the given alignments and widths (null: left, fitted to the texts).
        /// pointColumns names the columns of "ID", "E", "N" (and "H") when the rows are points
        /// to pick; a locked row is picked and stays so.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, string title, string text, string[] headers, HorizontalAlignment[] alignments,
            int[] widths, string[][] items, bool[] locked, Dictionary<string, int> pointColumns)
        {
            MainForm.UpdateUI(this);
            Text = title;
            lblText.Text = text;
            lblText.Visible = !String.IsNullOrEmpty(text);
            _pointColumns = pointColumns;
            _locked = locked;
            lvList.CheckBoxes = (pointColumns != null);
            lvList.Columns.Clear();
            for (int i = 0; i < headers.Length; i++)
            {
                lvList.Columns.Add(headers[i], widths != null ? widths[i] : -2, alignments != null ? alignments[i] : HorizontalAlignment.Left);
            }
            lvList.Items.Clear();
            for (int i = 0; i < items.Length; i++)
            {
                ListViewItem item = new ListViewItem(items[i]);
                item.Checked = (locked != null && locked[i]);
                lvList.Items.Add(item);
            }
            if (widths == null)
            {
                lvList.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
            return owner != null ? base.ShowDialog(owner) : base.ShowDialog();
        }

        /// <summary>
        /// The points of the checked rows (empty when the rows are no points).
        /// </summary>
        public List<transformer.Point> GetSelectedPoints()
        {
            List<transformer.Point> points = new List<transformer.Point>();
            if (_pointColumns == null)
            {
                return points;
            }
            foreach (ListViewItem item in lvList.CheckedItems)
            {
                string id = item.SubItems[_pointColumns["ID"]].Text;
                double e = Double.Parse(item.SubItems[_pointColumns["E"]].Text);
                double n = Double.Parse(item.SubItems[_pointColumns["N"]].Text);
                if (_pointColumns.ContainsKey("H"))
                {
                    points.Add(new transformer.Point(id, e, n, Double.Parse(item.SubItems[_pointColumns["H"]].Text)));
                }
                else
                {
                    points.Add(new transformer.Point(id, e, n));
                }
            }
            return points;
        }

        private void lvList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // a locked row keeps its check
            if (_locked != null && e.Index < _locked.Length && _locked[e.Index])
            {
                e.NewValue = CheckState.Checked;
            }
        }
    }
}
