// Stand-in for the SourceGrid grid library (not served by NuGet): the grid that stores its cells,
// one ICell (or null) per row and column.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SourceGrid.Cells;

namespace SourceGrid
{
    public class Grid : GridVirtual
    {
        private readonly List<ICell[]> _cells = new List<ICell[]>();

        public ICell this[int row, int column]
        {
            get { return GetCell(row, column); }
            set
            {
                ICell old = _cells[row][column];
                if (old == value) return;
                if (Selection.ActivePosition == new Position(row, column) && EditingPosition == Selection.ActivePosition) EndEdit(true);
                if (old != null && old.Grid == this && old.Row == row && old.Column == column) old.UnBindToGrid();
                if (value != null)
                {
                    if (value.Grid != null && value.Grid != this) value = value.Copy();
                    value.BindToGrid(this, new Position(row, column));
                }
                _cells[row][column] = value;
                InvalidateCell(new Position(row, column));
            }
        }

        public ICell this[Position position]
        {
            get { return this[position.Row, position.Column]; }
            set { this[position.Row, position.Column] = value; }
        }

        public override ICell GetCell(Position position)
        {
            if (position.Row < 0 || position.Column < 0 || position.Row >= _cells.Count || position.Column >= ColumnsCount) return null;
            return _cells[position.Row][position.Column];
        }

        public ICell GetCell(int row, int column) { return GetCell(new Position(row, column)); }

        /// <summary>Sets the number of rows and columns, keeping the cells that remain inside.</summary>
        public void Redim(int rows, int columns)
        {
            RowsCount = rows;
            ColumnsCount = columns;
        }

        protected internal override void OnRowsInserted(int index, int count)
        {
            for (int i = 0; i < count; i++) _cells.Insert(index, new ICell[ColumnsCount]);
            Rebind(index + count);
            base.OnRowsInserted(index, count);
        }

        protected internal override void OnRowsRemoved(int index, int count)
        {
            for (int r = index; r < index + count; r++)
                foreach (ICell c in _cells[r]) if (c != null) c.UnBindToGrid();
            _cells.RemoveRange(index, count);
            Rebind(index);
            base.OnRowsRemoved(index, count);
        }

        protected internal override void OnColumnsInserted(int index, int count)
        {
            for (int r = 0; r < _cells.Count; r++)
            {
                var row = _cells[r].ToList();
                row.InsertRange(index, new ICell[count]);
                _cells[r] = row.ToArray();
            }
            Rebind(0);
            base.OnColumnsInserted(index, count);
        }

        protected internal override void OnColumnsRemoved(int index, int count)
        {
            for (int r = 0; r < _cells.Count; r++)
            {
                var row = _cells[r].ToList();
                foreach (ICell c in row.GetRange(index, count)) if (c != null) c.UnBindToGrid();
                row.RemoveRange(index, count);
                _cells[r] = row.ToArray();
            }
            Rebind(0);
            base.OnColumnsRemoved(index, count);
        }

        /// <summary>Tells the cells of the rows from firstRow on where they now are.</summary>
        private void Rebind(int firstRow)
        {
            for (int r = firstRow; r < _cells.Count; r++)
            {
                ICell[] row = _cells[r];
                for (int c = 0; c < row.Length; c++)
                    if (row[c] != null && (row[c].Row != r || row[c].Column != c)) row[c].BindToGrid(this, new Position(r, c));
            }
        }

        /// <summary>Reorders the rows of the range (their cells in the range's columns) by the cells of keyColumn.</summary>
        public override void SortRangeRows(Range range, int keyColumn, bool ascending, IComparer cellComparer)
        {
            range = range.Intersect(new Range(0, 0, RowsCount - 1, ColumnsCount - 1));
            if (range.IsEmpty() || keyColumn < 0 || keyColumn >= ColumnsCount) return;
            EndEdit(true);
            IComparer comparer = cellComparer ?? new MultiColumnsComparer();
            int first = range.Start.Row, c0 = range.Start.Column, width = range.ColumnsCount;
            var rows = Enumerable.Range(first, range.RowsCount)
                .Select(r => new { Key = _cells[r][keyColumn], Cells = _cells[r].Skip(c0).Take(width).ToArray() }).ToList();
            var sorted = ascending
                ? rows.OrderBy(x => x.Key, new CellComparer(comparer)).ToList()
                : rows.OrderByDescending(x => x.Key, new CellComparer(comparer)).ToList();
            for (int i = 0; i < sorted.Count; i++)
                Array.Copy(sorted[i].Cells, 0, _cells[first + i], c0, width);
            Rebind(first);
            Invalidate();
        }

        private class CellComparer : IComparer<ICell>
        {
            private readonly IComparer _inner;
            public CellComparer(IComparer inner) { _inner = inner; }
            public int Compare(ICell x, ICell y) { return _inner.Compare(x, y); }
        }
    }
}
