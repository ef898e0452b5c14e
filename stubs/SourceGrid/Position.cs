// Stand-in for the SourceGrid grid library (not served by NuGet): cell positions, ranges, regions,
// the grid's enums and event types, and the row comparer used by SortRangeRows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SourceGrid
{
    /// <summary>A cell position (row, column); Empty is (-1, -1).</summary>
    public struct Position
    {
        public static readonly Position Empty = new Position(-1, -1);
        private readonly int _row, _column;

        public Position(int row, int column) { _row = row; _column = column; }

        public int Row { get { return _row; } }
        public int Column { get { return _column; } }
        public bool IsEmpty() { return this == Empty; }

        public static bool operator ==(Position a, Position b) { return a._row == b._row && a._column == b._column; }
        public static bool operator !=(Position a, Position b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Position && (Position)obj == this; }
        public override int GetHashCode() { return (_row << 12) ^ _column; }
        public override string ToString() { return _row + ";" + _column; }
    }

    public class PositionCollection : List<Position>
    {
    }

    /// <summary>A rectangle of cells from Start to End (both included, Start the upper left).</summary>
    public struct Range
    {
        public static readonly Range Empty = new Range(Position.Empty, Position.Empty);
        private readonly Position _start, _end;

        public Range(int startRow, int startCol, int endRow, int endCol)
        {
            _start = new Position(Math.Min(startRow, endRow), Math.Min(startCol, endCol));
            _end = new Position(Math.Max(startRow, endRow), Math.Max(startCol, endCol));
        }

        public Range(Position start, Position end) : this(start.Row, start.Column, end.Row, end.Column)
        {
            if (start.IsEmpty() || end.IsEmpty()) { _start = Position.Empty; _end = Position.Empty; }
        }

        public Range(Position cell) : this(cell, cell) { }

        public Position Start { get { return _start; } }
        public Position End { get { return _end; } }
        public int RowsCount { get { return IsEmpty() ? 0 : _end.Row - _start.Row + 1; } }
        public int ColumnsCount { get { return IsEmpty() ? 0 : _end.Column - _start.Column + 1; } }
        public bool IsEmpty() { return _start.IsEmpty(); }

        public bool Contains(Position p)
        {
            return !IsEmpty() && p.Row >= _start.Row && p.Row <= _end.Row && p.Column >= _start.Column && p.Column <= _end.Column;
        }

        public bool IntersectsWith(Range r)
        {
            return !IsEmpty() && !r.IsEmpty() && r._start.Row <= _end.Row && r._end.Row >= _start.Row
                && r._start.Column <= _end.Column && r._end.Column >= _start.Column;
        }

        public Range Intersect(Range r)
        {
            if (!IntersectsWith(r)) return Empty;
            return new Range(Math.Max(_start.Row, r._start.Row), Math.Max(_start.Column, r._start.Column),
                Math.Min(_end.Row, r._end.Row), Math.Min(_end.Column, r._end.Column));
        }

        /// <summary>The parts of this range that lie outside r (at most four ranges).</summary>
        internal IEnumerable<Range> Subtract(Range r)
        {
            if (!IntersectsWith(r)) { yield return this; yield break; }
            Range i = Intersect(r);
            if (i._start.Row > _start.Row) yield return new Range(_start.Row, _start.Column, i._start.Row - 1, _end.Column);
            if (i._end.Row < _end.Row) yield return new Range(i._end.Row + 1, _start.Column, _end.Row, _end.Column);
            if (i._start.Column > _start.Column) yield return new Range(i._start.Row, _start.Column, i._end.Row, i._start.Column - 1);
            if (i._end.Column < _end.Column) yield return new Range(i._start.Row, i._end.Column + 1, i._end.Row, _end.Column);
        }

        public PositionCollection GetCellsPositions()
        {
            var list = new PositionCollection();
            if (IsEmpty()) return list;
            for (int r = _start.Row; r <= _end.Row; r++)
                for (int c = _start.Column; c <= _end.Column; c++)
                    list.Add(new Position(r, c));
            return list;
        }

        public static bool operator ==(Range a, Range b) { return a._start == b._start && a._end == b._end; }
        public static bool operator !=(Range a, Range b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Range && (Range)obj == this; }
        public override int GetHashCode() { return _start.GetHashCode() ^ (_end.GetHashCode() << 3); }
        public override string ToString() { return _start + " - " + _end; }
    }

    /// <summary>A set of cells kept as non-overlapping ranges.</summary>
    public class RangeRegion : IEnumerable<Range>
    {
        private readonly List<Range> _ranges = new List<Range>();

        public RangeRegion() { }
        public RangeRegion(Position position) { if (!position.IsEmpty()) Add(new Range(position)); }
        public RangeRegion(RangeRegion region) { if (region != null) _ranges.AddRange(region._ranges); }

        public void Add(Range range)
        {
            if (range.IsEmpty()) return;
            Remove(range);
            _ranges.Add(range);
        }

        public void Remove(Range range)
        {
            if (range.IsEmpty()) return;
            var kept = _ranges.SelectMany(r => r.Subtract(range)).ToList();
            _ranges.Clear();
            _ranges.AddRange(kept);
        }

        public void Clear() { _ranges.Clear(); }
        public bool IsEmpty() { return _ranges.Count == 0; }
        public int Count { get { return _ranges.Count; } }
        public bool Contains(Position p) { return _ranges.Any(r => r.Contains(p)); }
        public bool IntersectsWith(Range range) { return _ranges.Any(r => r.IntersectsWith(range)); }
        public bool ContainsColumn(int col) { return _ranges.Any(r => col >= r.Start.Column && col <= r.End.Column); }

        public PositionCollection GetCellsPositions()
        {
            var list = new PositionCollection();
            foreach (Range r in _ranges) list.AddRange(r.GetCellsPositions());
            return list;
        }

        /// <summary>The rows that hold a cell of the region, ascending.</summary>
        public int[] GetRowsIndex()
        {
            return _ranges.SelectMany(r => Enumerable.Range(r.Start.Row, r.RowsCount)).Distinct().OrderBy(i => i).ToArray();
        }

        /// <summary>The columns that hold a cell of the region, ascending.</summary>
        public int[] GetColumnsIndex()
        {
            return _ranges.SelectMany(r => Enumerable.Range(r.Start.Column, r.ColumnsCount)).Distinct().OrderBy(i => i).ToArray();
        }

        public IEnumerator<Range> GetEnumerator() { return _ranges.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public enum GridSelectionMode { Cell, Row, Column }

    /// <summary>
    /// This stub defines only Copy and Paste; SourceGrid's ClipboardMode also has Cut, Delete and
    /// an All value combining them.
    /// </summary>
    [Flags]
    public enum ClipboardMode { None = 0, Copy = 1, Paste = 4 }

    public enum CellOptimizeMode { Default, ForRows }

    [Flags]
    public enum AutoSizeMode { None = 0, EnableAutoSize = 1, EnableStretch = 2, Default = EnableAutoSize | EnableStretch }

    /// <summary>What starts the editing of a cell.</summary>
    [Flags]
    public enum EditableMode { None = 0, Focus = 1, SingleClick = 2, DoubleClick = 4, F2Key = 8, AnyKey = 16, Default = DoubleClick | F2Key | AnyKey }

    public enum FocusStyle { None, FocusBorder }

    public delegate void ScrollPositionChangedEventHandler(object sender, ScrollPositionChangedEventArgs e);

    public class ScrollPositionChangedEventArgs : EventArgs
    {
        public ScrollPositionChangedEventArgs(int newValue, int oldValue) { NewValue = newValue; OldValue = oldValue; }
        public int NewValue { get; private set; }
        public int OldValue { get; private set; }
        public int Delta { get { return NewValue - OldValue; } }
    }

    public delegate void RangeRegionChangedEventHandler(object sender, RangeRegionChangedEventArgs e);

    /// <summary>
    /// This stub carries no data; in SourceGrid the arguments report the added and removed regions
    /// of the selection change.
    /// </summary>
    public class RangeRegionChangedEventArgs : EventArgs
    {
    }

    /// <summary>The sort indicator of a column header.</summary>
    public struct SortStatus
    {
        public SortStatus(DevAge.Drawing.HeaderSortStyle style) { Style = style; }
        public DevAge.Drawing.HeaderSortStyle Style { get; private set; }
    }

    /// <summary>
    /// Compares two cells by value; on a tie, by the values of the given other columns of their rows.
    /// </summary>
    public class MultiColumnsComparer : IComparer
    {
        private readonly int[] _columns;

        public MultiColumnsComparer(params int[] columns) { _columns = columns ?? new int[0]; }

        public int Compare(object x, object y)
        {
            var a = x as Cells.ICell;
            var b = y as Cells.ICell;
            int result = CompareValues(a == null ? x : a.Value, b == null ? y : b.Value);
            if (result != 0 || a == null || b == null || a.Grid == null) return result;
            foreach (int col in _columns)
            {
                var ca = a.Grid.GetCell(new Position(a.Row, col));
                var cb = b.Grid.GetCell(new Position(b.Row, col));
                result = CompareValues(ca == null ? null : ca.Value, cb == null ? null : cb.Value);
                if (result != 0) break;
            }
            return result;
        }

        internal static int CompareValues(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
            double da, db;
            if (double.TryParse(a.ToString(), out da) && double.TryParse(b.ToString(), out db)) return da.CompareTo(db);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }
    }
}
