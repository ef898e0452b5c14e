// Stand-in for the BrightIdeasSoftware ObjectListView library (not served by NuGet), with the members that
// GeoSuite's panes call. A FastObjectListView keeps a list of model objects and shows one row per object on a
// plain ListView: each cell's text comes from its column's AspectGetter, the row's image from the first column's
// ImageGetter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate object AspectGetterDelegate(object rowObject);

    public delegate object ImageGetterDelegate(object rowObject);

    public class OLVColumn : ColumnHeader
    {
        private AspectGetterDelegate _aspectGetter;

        /// <summary>Set after the objects were added, it fills the column's cells again (the real list reads the
        /// cells when it shows them).</summary>
        public AspectGetterDelegate AspectGetter
        {
            get { return _aspectGetter; }
            set
            {
                _aspectGetter = value;
                if (ListView == null)
                    return;
                foreach (ListViewItem item in ListView.Items)
                {
                    object text = GetValue(item.Tag);
                    item.SubItems[Index].Text = text == null ? "" : text.ToString();
                }
            }
        }

        /// <summary>Returns an index or a key of the list's SmallImageList, or null for no image.</summary>
        public ImageGetterDelegate ImageGetter { get; set; }

        public bool IsEditable { get; set; }

        public string ToolTipText { get; set; }

        public HorizontalAlignment HeaderTextAlign { get; set; }

        public object GetValue(object rowObject)
        {
            return AspectGetter == null ? null : AspectGetter(rowObject);
        }
    }

    public class ToolTipShowingEventArgs : EventArgs
    {
        public ToolTipShowingEventArgs(object model, ListViewItem.ListViewSubItem subItem, string text)
        {
            Model = model;
            SubItem = subItem;
            Text = text;
        }

        public object Model { get; private set; }

        public ListViewItem.ListViewSubItem SubItem { get; private set; }

        /// <summary>The text shown; a handler may change it, null or empty shows no tooltip.</summary>
        public string Text { get; set; }
    }

    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum ColumnSelectBehaviour
        {
            None
        }

        private readonly List<object> _objects = new List<object>();
        private ToolTip _cellToolTip;
        private ListViewItem.ListViewSubItem _tipCell;

        public event EventHandler<ToolTipShowingEventArgs> CellToolTipShowing;

        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();

        public bool HasCollapsibleGroups { get; set; }

        public bool IsSearchOnSortColumn { get; set; }

        public bool SelectColumnsOnRightClick { get; set; }

        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }

        /// <summary>The rows are always real items here; the setting is kept only.</summary>
        public new bool VirtualMode { get; set; }

        public List<OLVColumn> ColumnsInDisplayOrder
        {
            get { return Columns.OfType<OLVColumn>().OrderBy(c => c.DisplayIndex).ToList(); }
        }

        public object SelectedObject
        {
            get { return GetModelObject(SelectedIndex); }
        }

        public IList SelectedObjects
        {
            get { return SelectedIndices.Cast<int>().Select(GetModelObject).ToList(); }
        }

        public int SelectedIndex
        {
            get { return SelectedIndices.Cast<int>().DefaultIfEmpty(-1).First(); }
        }

        public object GetModelObject(int index)
        {
            return index >= 0 && index < Items.Count ? Items[index].Tag : null;
        }

        public void AddObjects(ICollection modelObjects)
        {
            List<object> added = modelObjects.Cast<object>().ToList();
            _objects.AddRange(added);
            Items.AddRange(added.Select(CreateItem).ToArray());
        }

        public void ClearObjects()
        {
            _objects.Clear();
            Items.Clear();
        }

        public void SelectAll()
        {
            foreach (ListViewItem item in Items)
                item.Selected = true;
        }

        /// <summary>Orders the objects by the column's values (stable; null first) and shows them again.</summary>
        public void Sort(OLVColumn column, SortOrder order)
        {
            if (column == null || order == SortOrder.None)
                return;
            var comparer = Comparer<object>.Create(CompareValues);
            List<object> sorted = order == SortOrder.Ascending
                ? _objects.OrderBy(column.GetValue, comparer).ToList()
                : _objects.OrderByDescending(column.GetValue, comparer).ToList();
            _objects.Clear();
            BeginUpdate();
            Items.Clear();
            AddObjects(sorted);
            EndUpdate();
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null || b == null)
                return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            if (a is IComparable && a.GetType() == b.GetType())
                return ((IComparable)a).CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        private ListViewItem CreateItem(object model)
        {
            var item = new ListViewItem { Tag = model };
            for (int i = 0; i < Columns.Count; i++)
            {
                object value = (Columns[i] as OLVColumn)?.GetValue(model);
                string text = value == null ? "" : value.ToString();
                if (i == 0)
                    item.Text = text;
                else
                    item.SubItems.Add(text);
            }
            ImageGetterDelegate imageGetter = Columns.Count > 0 ? (Columns[0] as OLVColumn)?.ImageGetter : null;
            object image = imageGetter == null ? null : imageGetter(model);
            if (image is int)
                item.ImageIndex = (int)image;
            else if (image is string)
                item.ImageKey = (string)image;
            return item;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Mono's HitTest throws for a point left of or above the items (Windows finds nothing there)
            if (e.X < 0 || e.Y < 0)
                return;
            ListViewHitTestInfo hit = HitTest(e.Location);
            if (hit.SubItem == _tipCell)
                return;
            _tipCell = hit.SubItem;
            if (_cellToolTip == null)
                _cellToolTip = new ToolTip();
            string text = null;
            if (hit.Item != null && hit.SubItem != null)
            {
                var column = Columns[hit.Item.SubItems.IndexOf(hit.SubItem)] as OLVColumn;
                var args = new ToolTipShowingEventArgs(hit.Item.Tag, hit.SubItem, column?.ToolTipText);
                CellToolTipShowing?.Invoke(this, args);
                text = args.Text;
            }
            if (string.IsNullOrEmpty(text))
                _cellToolTip.Hide(this);
            else
                _cellToolTip.Show(text, this, e.X, e.Y + Cursor.Size.Height);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class FastObjectListView : ObjectListView
    {
    }
}
