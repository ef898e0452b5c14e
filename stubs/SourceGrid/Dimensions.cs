// Stand-in for the SourceGrid grid library (not served by NuGet): the rows and columns of a grid,
// with their sizes, visibility and pixel positions.
using System;
using System.Collections.Generic;

namespace SourceGrid
{
    /// <summary>A row or a column: its size in pixels, visibility and auto size mode.</summary>
    public abstract class DimensionInfo
    {
        internal DimensionCollection Owner;
        private int _size;
        private bool _visible = true;

        protected DimensionInfo(int size) { _size = size; AutoSizeMode = AutoSizeMode.Default; }

        protected int Size
        {
            get { return _size; }
            set { if (_size != value) { _size = Math.Max(0, value); Changed(); } }
        }

        /// <summary>Pixels added by stretching to the grid's width.</summary>
        internal int Stretch;

        /// <summary>The size drawn: 0 when hidden.</summary>
        internal int DisplaySize { get { return _visible ? _size + Stretch : 0; } }

        public bool Visible
        {
            get { return _visible; }
            set { if (_visible != value) { _visible = value; Changed(); } }
        }

        public AutoSizeMode AutoSizeMode { get; set; }

        private void Changed() { if (Owner != null) Owner.OnLayoutChanged(); }
    }

    public class RowInfo : DimensionInfo
    {
        public RowInfo(int height) : base(height) { }
        public int Height { get { return Size; } set { Size = value; } }
    }

    public class ColumnInfo : DimensionInfo
    {
        public ColumnInfo(int width) : base(width) { MinimalWidth = 10; }
        public int Width { get { return Size; } set { Size = value; } }
        public int MinimalWidth { get; set; }
    }

    /// <summary>The rows or columns of a grid; keeps the grid's cells in step on insert and remove.</summary>
    public abstract class DimensionCollection
    {
        protected readonly GridVirtual Grid;
        private readonly List<DimensionInfo> _items = new List<DimensionInfo>();
        private int[] _starts;

        protected DimensionCollection(GridVirtual grid) { Grid = grid; }

        public int Count { get { return _items.Count; } }

        internal DimensionInfo Item(int index) { return _items[index]; }

        protected abstract DimensionInfo NewItem();
        protected abstract void OnInserted(int index, int count);
        protected abstract void OnRemoved(int index, int count);

        public void Insert(int index) { InsertRange(index, 1); }

        public void InsertRange(int index, int count)
        {
            if (count <= 0) return;
            Grid.EndEdit(true);
            var added = new DimensionInfo[count];
            for (int i = 0; i < count; i++) { added[i] = NewItem(); added[i].Owner = this; }
            _items.InsertRange(index, added);
            OnInserted(index, count);
            OnLayoutChanged();
        }

        public void Remove(int index) { RemoveRange(index, 1); }

        public void RemoveRange(int index, int count)
        {
            if (count <= 0) return;
            Grid.EndEdit(true);
            _items.RemoveRange(index, count);
            OnRemoved(index, count);
            OnLayoutChanged();
        }

        public void Clear() { RemoveRange(0, Count); }

        internal void SetCount(int count)
        {
            if (count > Count) InsertRange(Count, count - Count);
            else if (count < Count) RemoveRange(count, Count - count);
        }

        internal void OnLayoutChanged()
        {
            _starts = null;
            Grid.OnLayoutChanged();
        }

        /// <summary>Shares extra pixels among the items that allow stretching (none when extra is 0).</summary>
        internal void SetStretch(int extra)
        {
            var stretch = _items.FindAll(i => i.Visible && (i.AutoSizeMode & AutoSizeMode.EnableStretch) != 0);
            foreach (DimensionInfo i in _items) i.Stretch = 0;
            for (int k = 0; k < stretch.Count && extra > 0; k++) stretch[k].Stretch = extra / stretch.Count + (k < extra % stretch.Count ? 1 : 0);
            _starts = null;
        }

        /// <summary>The pixel where each row (column) starts, unscrolled; the last entry is the total size.</summary>
        private int[] Starts
        {
            get
            {
                if (_starts == null)
                {
                    var s = new int[_items.Count + 1];
                    for (int i = 0; i < _items.Count; i++) s[i + 1] = s[i] + _items[i].DisplaySize;
                    _starts = s;
                }
                return _starts;
            }
        }

        internal int Start(int index) { return Starts[Math.Max(0, Math.Min(index, Count))]; }
        internal int End(int index) { return Start(index + 1); }
        internal int TotalSize { get { return Starts[Count]; } }

        /// <summary>The index at the unscrolled pixel, or -1.</summary>
        internal int IndexAt(int pixel)
        {
            int[] s = Starts;
            if (pixel < 0 || pixel >= s[Count]) return -1;
            int lo = 0, hi = Count - 1;
            while (lo < hi)
            {
                int mid = (lo + hi + 1) / 2;
                if (s[mid] <= pixel) lo = mid; else hi = mid - 1;
            }
            return lo;
        }
    }

    public class RowInfoCollection : DimensionCollection
    {
        internal RowInfoCollection(GridVirtual grid) : base(grid) { }

        public RowInfo this[int index] { get { return (RowInfo)Item(index); } }

        protected override DimensionInfo NewItem() { return new RowInfo(Grid.DefaultHeight); }
        protected override void OnInserted(int index, int count) { Grid.OnRowsInserted(index, count); }
        protected override void OnRemoved(int index, int count) { Grid.OnRowsRemoved(index, count); }

        public int GetAbsoluteTop(int row) { return Start(row); }
        public int GetAbsoluteBottom(int row) { return End(row); }

        /// <summary>The first row below the fixed rows that is shown with the current scroll position.</summary>
        public int? FirstVisibleScrollableRow
        {
            get
            {
                int row = IndexAt(Start(Grid.FixedRows) + Grid.ScrollY);
                return row < 0 ? (int?)null : row;
            }
        }
    }

    public class ColumnInfoCollection : DimensionCollection
    {
        internal ColumnInfoCollection(GridVirtual grid) : base(grid) { }

        public ColumnInfo this[int index] { get { return (ColumnInfo)Item(index); } }

        protected override DimensionInfo NewItem() { return new ColumnInfo(Grid.DefaultWidth); }
        protected override void OnInserted(int index, int count) { Grid.OnColumnsInserted(index, count); }
        protected override void OnRemoved(int index, int count) { Grid.OnColumnsRemoved(index, count); }

        public int GetAbsoluteLeft(int column) { return Start(column); }
        public int GetAbsoluteRight(int column) { return End(column); }
    }
}
