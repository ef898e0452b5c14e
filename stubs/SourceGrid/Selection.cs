// Stand-in for the SourceGrid grid library (not served by NuGet): the selection of a grid, the
// selected cells (a region) and the active (focused) cell.
using System;
using System.ComponentModel;
using System.Drawing;
using SourceGrid.Cells.Controllers;

namespace SourceGrid.Selection
{
    public interface IGridSelection
    {
        RangeRegion GetSelectionRegion();
        void SelectRange(Range range, bool select);
    }

    /// <summary>
    /// The selected cells and the active cell. In Row (Column) mode a selected cell selects its
    /// whole row (column). Changes raise SelectionChanged; focus changes raise the cells' focus events.
    /// </summary>
    public class SelectionBase : IGridSelection
    {
        private readonly RangeRegion _region = new RangeRegion();
        private Position _active = Position.Empty;

        public SelectionBase(GridVirtual grid)
        {
            Grid = grid;
            FocusStyle = FocusStyle.FocusBorder;
            BackColor = Color.FromArgb(80, SystemColors.Highlight);
        }

        public GridVirtual Grid { get; private set; }
        public FocusStyle FocusStyle { get; set; }
        public Color BackColor { get; set; }

        public event RangeRegionChangedEventHandler SelectionChanged;

        public Position ActivePosition { get { return _active; } }

        public RangeRegion GetSelectionRegion() { return new RangeRegion(_region); }

        public bool IsSelectedCell(Position position) { return _region.Contains(position); }
        public bool IsEmpty() { return _region.IsEmpty(); }

        /// <summary>The range a click on the cell selects, by the grid's selection mode.</summary>
        private Range ModeRange(Position p)
        {
            switch (Grid.SelectionMode)
            {
                case GridSelectionMode.Row: return new Range(p.Row, 0, p.Row, Grid.ColumnsCount - 1);
                case GridSelectionMode.Column: return new Range(0, p.Column, Grid.RowsCount - 1, p.Column);
                default: return new Range(p);
            }
        }

        public void SelectCell(Position position, bool select)
        {
            if (position.IsEmpty()) return;
            SelectRange(ModeRange(position), select);
        }

        /// <summary>Selects the cells from a to b (whole rows or columns in those modes).</summary>
        internal void SelectBetween(Position a, Position b)
        {
            Range ra = ModeRange(a), rb = ModeRange(b);
            SelectRange(new Range(Math.Min(ra.Start.Row, rb.Start.Row), Math.Min(ra.Start.Column, rb.Start.Column),
                Math.Max(ra.End.Row, rb.End.Row), Math.Max(ra.End.Column, rb.End.Column)), true);
        }

        public void SelectRow(int row, bool select) { SelectRange(new Range(row, 0, row, Grid.ColumnsCount - 1), select); }
        public void SelectColumn(int column, bool select) { SelectRange(new Range(0, column, Grid.RowsCount - 1, column), select); }

        /// <summary>Adds the range (cut to the grid) to the selection, or removes it.</summary>
        public void SelectRange(Range range, bool select)
        {
            range = range.Intersect(new Range(0, 0, Grid.RowsCount - 1, Grid.ColumnsCount - 1));
            if (range.IsEmpty()) return;
            if (select)
                _region.Add(range);
            else
                _region.Remove(range);
            Changed();
        }

        /// <summary>Clears the selection; keeps the active cell (selected again) when mantainFocus is set.</summary>
        public void ResetSelection(bool mantainFocus)
        {
            _region.Clear();
            if (mantainFocus && !_active.IsEmpty() && _active.Row < Grid.RowsCount && _active.Column < Grid.ColumnsCount)
                _region.Add(ModeRange(_active));
            else if (!mantainFocus)
                Focus(Position.Empty, false);
            Changed();
        }

        /// <summary>
        /// Makes the cell the active one (Position.Empty: none). False when the edit cannot end,
        /// the old cell keeps the focus or the new cell refuses it.
        /// </summary>
        public bool Focus(Position position, bool resetSelection)
        {
            if (!position.IsEmpty() && (position.Row < 0 || position.Column < 0 || position.Row >= Grid.RowsCount || position.Column >= Grid.ColumnsCount))
                return false;
            if (position != _active)
            {
                if (!Grid.EndEdit(false)) return false;
                var entering = new CellContext(Grid, position);
                if (!position.IsEmpty())
                {
                    var cancel = new CancelEventArgs();
                    Grid.RaiseCellEvent(entering, c => c.OnFocusEntering(entering, cancel));
                    if (cancel.Cancel) return false;
                }
                var leaving = new CellContext(Grid, _active);
                if (!_active.IsEmpty() && _active.Row < Grid.RowsCount && _active.Column < Grid.ColumnsCount)
                {
                    var cancel = new CancelEventArgs();
                    Grid.RaiseCellEvent(leaving, c => c.OnFocusLeaving(leaving, cancel));
                    if (cancel.Cancel) return false;
                    _active = Position.Empty;
                    Grid.RaiseCellEvent(leaving, c => c.OnFocusLeft(leaving, EventArgs.Empty));
                    Grid.InvalidateCell(leaving.Position);
                }
                _active = position;
                if (!position.IsEmpty())
                {
                    Grid.RaiseCellEvent(entering, c => c.OnFocusEntered(entering, EventArgs.Empty));
                    Grid.InvalidateCell(position);
                }
            }
            if (resetSelection && !position.IsEmpty()) ResetSelection(true);
            if (!position.IsEmpty())
            {
                Grid.ShowCell(position, false);
                var cell = Grid.GetCell(position);
                if (cell != null && cell.Editor != null && (cell.Editor.EditableMode & EditableMode.Focus) != 0 && Grid.ContainsFocus)
                    Grid.StartEdit(position, null);
            }
            return true;
        }

        /// <summary>Focuses the first cell below the fixed rows and right of the fixed columns that takes the focus.</summary>
        public bool FocusFirstCell(bool resetSelection)
        {
            for (int r = Grid.FixedRows; r < Grid.RowsCount; r++)
                for (int c = Grid.FixedColumns; c < Grid.ColumnsCount; c++)
                    if (Grid.GetCell(new Position(r, c)) != null && Focus(new Position(r, c), resetSelection)) return true;
            return false;
        }

        /// <summary>
        /// Corrects the active cell and clears the selection after count rows (columns) were inserted at
        /// index, or -count removed from index.
        /// </summary>
        internal void OnStructureChanged(bool rows, int index, int count)
        {
            int pos = rows ? _active.Row : _active.Column;
            if (!_active.IsEmpty() && pos >= index)
            {
                if (count < 0 && pos < index - count) _active = Position.Empty;
                else _active = rows ? new Position(pos + count, _active.Column) : new Position(_active.Row, pos + count);
            }
            if (!_region.IsEmpty())
            {
                _region.Clear();
                Changed();
            }
        }

        private void Changed()
        {
            Grid.Invalidate();
            if (SelectionChanged != null) SelectionChanged(this, new RangeRegionChangedEventArgs());
        }
    }
}
