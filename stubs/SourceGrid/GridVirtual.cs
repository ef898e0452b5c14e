// Stand-in for the SourceGrid grid library (not served by NuGet): the grid control. It lays out
// rows and columns (fixed ones stay in place while the rest scrolls), paints the visible cells
// through their views, turns mouse and key input into selection, focus, editing, clipboard and
// controller events, and sorts rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;

namespace SourceGrid
{
    /// <summary>The control all grids derive from.</summary>
    public abstract class GridBase : Control
    {
    }

    /// <summary>A grid whose cells come from GetCell; holds the layout, selection, editing and input handling.</summary>
    public abstract class GridVirtual : GridBase
    {
        private readonly System.Windows.Forms.VScrollBar _vScroll = new System.Windows.Forms.VScrollBar();
        private readonly System.Windows.Forms.HScrollBar _hScroll = new System.Windows.Forms.HScrollBar();
        private readonly ToolTip _toolTip = new ToolTip();
        private int _fixedRows, _fixedColumns;
        private int _lastVScroll, _lastHScroll;
        private Position _mouseCell = Position.Empty, _mouseDownCell = Position.Empty, _anchor = Position.Empty;
        private int _resizeColumn = -1, _resizeStartX, _resizeStartWidth, _downClicks;
        private bool _layoutPending;
        private Cells.Editors.EditorControlBase _editor;
        private BorderStyle _borderStyle;

        protected GridVirtual()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            DefaultHeight = 20;
            DefaultWidth = 50;
            Rows = new RowInfoCollection(this);
            Columns = new ColumnInfoCollection(this);
            Selection = new Selection.SelectionBase(this);
            Controller = new ControllerContainer();
            EnableEdit = true;
            EnableSort = true;
            EditingPosition = Position.Empty;
            _vScroll.Visible = _hScroll.Visible = false;
            _vScroll.ValueChanged += (s, e) => OnScroll(true);
            _hScroll.ValueChanged += (s, e) => OnScroll(false);
            Controls.Add(_vScroll);
            Controls.Add(_hScroll);
        }

        public RowInfoCollection Rows { get; private set; }
        public ColumnInfoCollection Columns { get; private set; }
        public Selection.SelectionBase Selection { get; private set; }

        /// <summary>The controllers notified of the events of every cell.</summary>
        public ControllerContainer Controller { get; private set; }

        public int DefaultHeight { get; set; }
        public int DefaultWidth { get; set; }
        public GridSelectionMode SelectionMode { get; set; }
        public bool EnableEdit { get; set; }
        public bool EnableSort { get; set; }
        public ClipboardMode ClipboardMode { get; set; }
        public bool ClipboardUseOnlyActivePosition { get; set; }
        public CellOptimizeMode OptimizeMode { get; set; }
        public bool AllowOverlappingCells { get; set; }
        public string ToolTipText { get; set; }

        /// <summary>Columns that allow stretching share the width left over when the grid is wider than its columns.</summary>
        public bool AutoStretchColumnsToFitWidth { get; set; }

        public BorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; UpdateLayout(); Invalidate(); }
        }

        public event ScrollPositionChangedEventHandler VScrollPositionChanged;

        public int RowsCount { get { return Rows.Count; } set { Rows.SetCount(value); } }
        public int ColumnsCount { get { return Columns.Count; } set { Columns.SetCount(value); } }

        public int FixedRows { get { return _fixedRows; } set { _fixedRows = Math.Max(0, value); OnLayoutChanged(); } }
        public int FixedColumns { get { return _fixedColumns; } set { _fixedColumns = Math.Max(0, value); OnLayoutChanged(); } }

        public abstract ICell GetCell(Position position);

        /// <summary>Sorts the rows of the range by the cells of keyColumn, compared with cellComparer.</summary>
        public abstract void SortRangeRows(Range range, int keyColumn, bool ascending, IComparer cellComparer);

        protected internal virtual void OnRowsInserted(int index, int count) { Selection.OnStructureChanged(true, index, count); }
        protected internal virtual void OnRowsRemoved(int index, int count) { Selection.OnStructureChanged(true, index, -count); }
        protected internal virtual void OnColumnsInserted(int index, int count) { Selection.OnStructureChanged(false, index, count); }
        protected internal virtual void OnColumnsRemoved(int index, int count) { Selection.OnStructureChanged(false, index, -count); }

        /// <summary>True while the layout of the grid is suspended (SuspendLayout).</summary>
        public bool IsSuspended()
        {
            var p = typeof(Control).GetProperty("IsLayoutSuspended", BindingFlags.Instance | BindingFlags.NonPublic);
            if (p != null) return (bool)p.GetValue(this, null);
            var f = typeof(Control).GetField("layout_suspended", BindingFlags.Instance | BindingFlags.NonPublic)
                ?? typeof(Control).GetField("layoutSuspendCount", BindingFlags.Instance | BindingFlags.NonPublic);
            return f != null && Convert.ToInt32(f.GetValue(this)) > 0;
        }

        /// <summary>Gives the grid the input focus; with focusCell set, also the first selected (or first) cell.</summary>
        public bool Focus(bool focusCell)
        {
            bool focused = Focus();
            if (focusCell && Selection.ActivePosition.IsEmpty())
            {
                var region = Selection.GetSelectionRegion();
                if (region.IsEmpty()) Selection.FocusFirstCell(false);
                else Selection.Focus(region.GetCellsPositions().First(), false);
            }
            return focused;
        }

        #region Layout and scrolling

        public System.Windows.Forms.VScrollBar VScrollBar { get { return _vScroll; } }

        /// <summary>The scroll offset in pixels (x right, y down).</summary>
        public Point CustomScrollPosition
        {
            get { return new Point(_hScroll.Value, _vScroll.Value); }
            set
            {
                _hScroll.Value = Math.Max(_hScroll.Minimum, Math.Min(value.X, _hScroll.Maximum));
                _vScroll.Value = Math.Max(_vScroll.Minimum, Math.Min(value.Y, _vScroll.Maximum));
            }
        }

        /// <summary>Scrolls down to the start of the next shown row.</summary>
        public void CustomScrollLineDown()
        {
            int row = Rows.IndexAt(FixedHeight + ScrollY);
            do row++; while (row >= 0 && row < RowsCount && Rows[row].DisplaySize == 0);
            if (row > 0 && row < RowsCount) ScrollBy(_vScroll, Rows.Start(row) - FixedHeight - _vScroll.Value);
        }

        /// <summary>Scrolls up to the start of the previous shown row.</summary>
        public void CustomScrollLineUp()
        {
            int row = Rows.IndexAt(FixedHeight + ScrollY);
            if (row < 0) row = RowsCount;
            do row--; while (row >= _fixedRows && Rows[row].DisplaySize == 0);
            if (row >= _fixedRows) ScrollBy(_vScroll, Rows.Start(row) - FixedHeight - _vScroll.Value);
        }

        /// <summary>
        /// The vertical scroll offset used for drawing: the scroll bar's value moved back to the start of
        /// its row, so no row is cut at the top (except at the end of the scroll range).
        /// </summary>
        internal int ScrollY
        {
            get
            {
                int v = _vScroll.Value;
                if (v <= 0 || v >= _vScroll.Maximum - _vScroll.LargeChange + 1) return v;
                int row = Rows.IndexAt(FixedHeight + v);
                return row < 0 ? v : Rows.Start(row) - FixedHeight;
            }
        }

        private static void ScrollBy(ScrollBar bar, int delta)
        {
            int max = Math.Max(bar.Minimum, bar.Maximum - bar.LargeChange + 1);
            bar.Value = Math.Max(bar.Minimum, Math.Min(max, bar.Value + delta));
        }

        public void RecalcCustomScrollBars() { UpdateLayout(); }

        internal void OnLayoutChanged()
        {
            if (_layoutPending) return;
            _layoutPending = true;
            Invalidate();
        }

        private int Border { get { return _borderStyle == BorderStyle.None ? 0 : 1; } }

        /// <summary>The client area where cells are drawn (without border and scroll bars).</summary>
        internal Rectangle CellsArea
        {
            get
            {
                var r = Rectangle.Inflate(ClientRectangle, -Border, -Border);
                if (_vScroll.Visible) r.Width -= _vScroll.Width;
                if (_hScroll.Visible) r.Height -= _hScroll.Height;
                return r;
            }
        }

        private int FixedHeight { get { return Rows.Start(_fixedRows); } }
        private int FixedWidth { get { return Columns.Start(_fixedColumns); } }

        /// <summary>Stretches the columns, shows the scroll bars that are needed and sets their ranges.</summary>
        private void UpdateLayout()
        {
            _layoutPending = false;
            var area = Rectangle.Inflate(ClientRectangle, -Border, -Border);
            Columns.SetStretch(0);
            if (AutoStretchColumnsToFitWidth) Columns.SetStretch(area.Width - (Rows.TotalSize > area.Height ? _vScroll.Width : 0) - Columns.TotalSize);
            bool needV = Rows.TotalSize > area.Height;
            bool needH = Columns.TotalSize > area.Width - (needV ? _vScroll.Width : 0);
            if (needH && !needV) needV = Rows.TotalSize > area.Height - _hScroll.Height;
            int viewH = area.Height - (needH ? _hScroll.Height : 0), viewW = area.Width - (needV ? _vScroll.Width : 0);
            SetBar(_vScroll, needV, Rows.TotalSize - FixedHeight, viewH - FixedHeight, DefaultHeight,
                new Rectangle(area.Right - _vScroll.Width, area.Top, _vScroll.Width, viewH));
            SetBar(_hScroll, needH, Columns.TotalSize - FixedWidth, viewW - FixedWidth, DefaultWidth,
                new Rectangle(area.Left, area.Bottom - _hScroll.Height, viewW, _hScroll.Height));
        }

        private static void SetBar(ScrollBar bar, bool visible, int content, int view, int step, Rectangle bounds)
        {
            view = Math.Max(1, view);
            if (visible)
            {
                bar.Bounds = bounds;
                bar.LargeChange = view;
                bar.SmallChange = Math.Max(1, step);
                bar.Maximum = Math.Max(0, content - 1);
                int max = Math.Max(0, content - view);
                if (bar.Value > max) bar.Value = max;
            }
            else if (bar.Value != 0) bar.Value = 0;
            bar.Visible = visible;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            UpdateLayout();
        }

        private void OnScroll(bool vertical)
        {
            EndEdit(false);
            Invalidate();
            int old = vertical ? _lastVScroll : _lastHScroll, now = vertical ? _vScroll.Value : _hScroll.Value;
            if (vertical) _lastVScroll = now; else _lastHScroll = now;
            if (vertical && VScrollPositionChanged != null && old != now) VScrollPositionChanged(this, new ScrollPositionChangedEventArgs(now, old));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            for (int i = 0; _vScroll.Visible && i < Math.Abs(e.Delta) / 40; i++)
                if (e.Delta < 0) CustomScrollLineDown(); else CustomScrollLineUp();
        }

        /// <summary>The rectangle of the cell (with its span) in client coordinates, as scrolled now.</summary>
        public Rectangle GetCellRectangle(Position p)
        {
            var cell = GetCell(p);
            int endCol = p.Column + (cell == null ? 1 : cell.ColumnSpan) - 1;
            var area = CellsArea;
            int x = area.Left + Columns.Start(p.Column) - (p.Column >= _fixedColumns ? _hScroll.Value : 0);
            int y = area.Top + Rows.Start(p.Row) - (p.Row >= _fixedRows ? ScrollY : 0);
            return new Rectangle(x, y, Columns.End(Math.Min(endCol, ColumnsCount - 1)) - Columns.Start(p.Column), Rows.End(p.Row) - Rows.Start(p.Row));
        }

        /// <summary>The cell at the client point (the cell that spans over it), or Position.Empty.</summary>
        public Position PositionAtPoint(Point point)
        {
            var area = CellsArea;
            if (!area.Contains(point)) return Position.Empty;
            int px = point.X - area.Left, py = point.Y - area.Top;
            int row = Rows.IndexAt(py < FixedHeight ? py : py + ScrollY);
            int col = Columns.IndexAt(px < FixedWidth ? px : px + _hScroll.Value);
            if (row < 0 || col < 0) return Position.Empty;
            return SpanOwner(new Position(row, col));
        }

        /// <summary>The position of the cell covering p: p itself or the cell to its left whose span reaches it.</summary>
        internal Position SpanOwner(Position p)
        {
            if (GetCell(p) != null) return p;
            for (int c = p.Column - 1; c >= 0; c--)
            {
                var cell = GetCell(new Position(p.Row, c));
                if (cell != null) return c + cell.ColumnSpan > p.Column ? new Position(p.Row, c) : p;
            }
            return p;
        }

        /// <summary>Scrolls so that the cell is shown.</summary>
        public bool ShowCell(Position p, bool ignorePartial)
        {
            if (p.IsEmpty() || p.Row >= RowsCount || p.Column >= ColumnsCount) return false;
            if (_layoutPending) UpdateLayout();
            var area = CellsArea;
            if (p.Row >= _fixedRows && _vScroll.Visible)
            {
                int top = Rows.Start(p.Row) - FixedHeight, bottom = Rows.End(p.Row) - FixedHeight, view = area.Height - FixedHeight;
                if (top < ScrollY) _vScroll.Value = Math.Max(0, top);
                else if (bottom > ScrollY + view)
                {
                    // The first row whose start lets the cell's bottom show.
                    int first = Rows.IndexAt(bottom - view + FixedHeight);
                    int value = first < 0 ? bottom - view : Rows.Start(first) - FixedHeight;
                    if (value < bottom - view) value = Rows.End(first) - FixedHeight;
                    _vScroll.Value = Math.Min(Math.Max(0, _vScroll.Maximum - _vScroll.LargeChange + 1), Math.Max(0, value));
                }
            }
            if (p.Column >= _fixedColumns && _hScroll.Visible)
            {
                int left = Columns.Start(p.Column) - FixedWidth, right = Columns.End(p.Column) - FixedWidth, view = area.Width - FixedWidth;
                if (left < _hScroll.Value) _hScroll.Value = Math.Max(0, left);
                else if (right > _hScroll.Value + view) _hScroll.Value = Math.Min(_hScroll.Maximum, Math.Max(0, Math.Min(left, right - view)));
            }
            return true;
        }

        /// <summary>Sizes the columns (to the widest text) and rows (to the highest text) of the cells in the range.</summary>
        public void AutoSizeCells(Range range)
        {
            range = range.Intersect(new Range(0, 0, RowsCount - 1, ColumnsCount - 1));
            if (range.IsEmpty()) return;
            using (Graphics g = CreateGraphics())
            {
                for (int c = range.Start.Column; c <= range.End.Column; c++)
                {
                    if ((Columns[c].AutoSizeMode & AutoSizeMode.EnableAutoSize) == 0) continue;
                    int w = Columns[c].MinimalWidth;
                    for (int r = range.Start.Row; r <= range.End.Row; r++)
                    {
                        var cell = GetCell(new Position(r, c));
                        if (cell != null && cell.ColumnSpan == 1) w = Math.Max(w, cell.View.MeasureContent(new CellContext(this, new Position(r, c), cell), g).Width);
                    }
                    Columns[c].Width = w;
                }
                for (int r = range.Start.Row; r <= range.End.Row; r++)
                {
                    if ((Rows[r].AutoSizeMode & AutoSizeMode.EnableAutoSize) == 0) continue;
                    int h = DefaultHeight;
                    for (int c = 0; c < ColumnsCount; c++)
                    {
                        var cell = GetCell(new Position(r, c));
                        if (cell != null && cell.View.WordWrap) h = Math.Max(h, cell.View.MeasureContent(new CellContext(this, new Position(r, c), cell), g).Height);
                    }
                    Rows[r].Height = h;
                }
            }
        }

        #endregion

        #region Painting

        internal void InvalidateCell(Position p)
        {
            if (p.IsEmpty() || p.Row >= RowsCount || p.Column >= ColumnsCount) return;
            Invalidate(GetCellRectangle(p));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_layoutPending) UpdateLayout();
            Graphics g = e.Graphics;
            var area = CellsArea;
            using (var b = new SolidBrush(BackColor)) g.FillRectangle(b, ClientRectangle);
            if (Border > 0) ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            int fh = Math.Min(FixedHeight, area.Height), fw = Math.Min(FixedWidth, area.Width);
            // Scrolling cells first, then the fixed rows and columns over them.
            PaintZone(g, new Rectangle(area.Left + fw, area.Top + fh, area.Width - fw, area.Height - fh), _fixedRows, RowsCount, _fixedColumns, ColumnsCount, e.ClipRectangle);
            PaintZone(g, new Rectangle(area.Left + fw, area.Top, area.Width - fw, fh), 0, _fixedRows, _fixedColumns, ColumnsCount, e.ClipRectangle);
            PaintZone(g, new Rectangle(area.Left, area.Top + fh, fw, area.Height - fh), _fixedRows, RowsCount, 0, _fixedColumns, e.ClipRectangle);
            PaintZone(g, new Rectangle(area.Left, area.Top, fw, fh), 0, _fixedRows, 0, _fixedColumns, e.ClipRectangle);
            base.OnPaint(e);
        }

        private void PaintZone(Graphics g, Rectangle zone, int row0, int row1, int col0, int col1, Rectangle clip)
        {
            zone.Intersect(clip);
            if (zone.Width <= 0 || zone.Height <= 0 || row0 >= row1 || col0 >= col1) return;
            var state = g.Save();
            g.SetClip(zone);
            var area = CellsArea;
            int sy = row0 >= _fixedRows ? ScrollY : 0, sx = col0 >= _fixedColumns ? _hScroll.Value : 0;
            int firstRow = Math.Max(row0, Rows.IndexAt(zone.Top - area.Top + sy)), firstCol = Math.Max(col0, Columns.IndexAt(zone.Left - area.Left + sx));
            if (firstRow < 0 || firstCol < 0) { g.Restore(state); return; }
            var painted = new HashSet<Position>();
            for (int r = firstRow; r < row1 && area.Top + Rows.Start(r) - sy < zone.Bottom; r++)
            {
                if (Rows[r].DisplaySize == 0) continue;
                for (int c = firstCol; c < col1 && area.Left + Columns.Start(c) - sx < zone.Right; c++)
                {
                    if (Columns[c].DisplaySize == 0) continue;
                    Position p = SpanOwner(new Position(r, c));
                    if (!painted.Add(p)) continue;
                    PaintCell(g, p);
                }
            }
            g.Restore(state);
        }

        private void PaintCell(Graphics g, Position p)
        {
            var cell = GetCell(p);
            Rectangle r = GetCellRectangle(p);
            var context = new CellContext(this, p, cell);
            if (cell == null)
            {
                using (var pen = new Pen(Color.FromArgb(230, 230, 230))) g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
            else cell.View.DrawCell(context, g, r);
            if (Selection.IsSelectedCell(p))
                using (var b = new SolidBrush(Selection.BackColor)) g.FillRectangle(b, r);
            if (p == Selection.ActivePosition && Selection.FocusStyle != FocusStyle.None && Focused)
                using (var pen = new Pen(SystemColors.Highlight, 2)) g.DrawRectangle(pen, r.X + 1, r.Y + 1, r.Width - 2, r.Height - 2);
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); InvalidateCell(Selection.ActivePosition); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); InvalidateCell(Selection.ActivePosition); }

        #endregion

        #region Controllers, editing

        /// <summary>Notifies the cell's controllers, then the grid's.</summary>
        internal void RaiseCellEvent(CellContext context, Action<IController> action)
        {
            if (context.Cell != null) context.Cell.Controller.Raise(action);
            Controller.Raise(action);
        }

        internal void OnCellValueChanged(CellContext context) { RaiseCellEvent(context, c => c.OnValueChanged(context, EventArgs.Empty)); }

        /// <summary>The cell whose editor is open, or Position.Empty.</summary>
        public Position EditingPosition { get; private set; }

        /// <summary>Opens the editor of the cell (firstKey: the key that started the edit); false when it cannot be edited.</summary>
        internal bool StartEdit(Position p, char? firstKey)
        {
            var cell = p.IsEmpty() ? null : GetCell(p);
            if (cell == null || !(cell.Editor is Cells.Editors.EditorControlBase) || !cell.Editor.EnableEdit || !EnableEdit) return false;
            if (EditingPosition == p) return true;
            if (!EndEdit(false)) return false;
            if (Selection.ActivePosition != p && !Selection.Focus(p, false)) return false;
            var context = new CellContext(this, p, cell);
            var cancel = new CancelEventArgs();
            RaiseCellEvent(context, c => c.OnEditStarting(context, cancel));
            if (cancel.Cancel) return false;
            ShowCell(p, false);
            EditingPosition = p;
            _editor = (Cells.Editors.EditorControlBase)cell.Editor;
            _editor.BeginEdit(context, firstKey);
            RaiseCellEvent(context, c => c.OnEditStarted(context, EventArgs.Empty));
            return true;
        }

        /// <summary>Closes the open editor (writing its value unless cancel); false when the value is not valid.</summary>
        internal bool EndEdit(bool cancel)
        {
            if (_editor == null) return true;
            var editor = _editor;
            var context = editor.EditCellContext;
            if (!editor.FinishEdit(cancel)) return false;
            _editor = null;
            EditingPosition = Position.Empty;
            RaiseCellEvent(context, c => c.OnEditEnded(context, EventArgs.Empty));
            InvalidateCell(context.Position);
            return true;
        }

        internal void ShowToolTip(string text)
        {
            _toolTip.SetToolTip(this, text ?? "");
            if (string.IsNullOrEmpty(text)) _toolTip.Hide(this);
        }

        #endregion

        #region Mouse

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _resizeColumn = ColumnBorderAt(e.Location);
            if (_resizeColumn >= 0) { _resizeStartX = e.X; _resizeStartWidth = Columns[_resizeColumn].Width; return; }
            Position p = PositionAtPoint(e.Location);
            _mouseDownCell = p;
            _downClicks = e.Clicks;
            if (!ContainsFocus) Focus();
            if (p.IsEmpty()) return;
            if (EditingPosition != p && !EndEdit(false)) return;
            var context = new CellContext(this, p);
            RaiseCellEvent(context, c => c.OnMouseDown(context, e));
            if (e.Button != MouseButtons.Left) return;
            bool shift = (ModifierKeys & Keys.Shift) != 0, ctrl = (ModifierKeys & Keys.Control) != 0;
            if (shift && !Selection.ActivePosition.IsEmpty())
            {
                Selection.ResetSelection(true);
                Selection.SelectBetween(Anchor, p);
                return;
            }
            if (ctrl)
            {
                bool wasSelected = Selection.IsSelectedCell(p);
                if (Selection.Focus(p, false)) Selection.SelectCell(p, !wasSelected);
            }
            else Selection.Focus(p, true);
            _anchor = p;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_resizeColumn >= 0 && e.Button == MouseButtons.Left)
            {
                Columns[_resizeColumn].Width = Math.Max(Columns[_resizeColumn].MinimalWidth, _resizeStartWidth + e.X - _resizeStartX);
                return;
            }
            Cursor want = ColumnBorderAt(e.Location) >= 0 ? Cursors.VSplit : Cursors.Default;
            if (Cursor != want) Cursor = want;
            Position p = PositionAtPoint(e.Location);
            if (p == _mouseCell) return;
            var left = new CellContext(this, _mouseCell);
            if (!_mouseCell.IsEmpty() && _mouseCell.Row < RowsCount && _mouseCell.Column < ColumnsCount) RaiseCellEvent(left, c => c.OnMouseLeave(left, EventArgs.Empty));
            _mouseCell = p;
            if (p.IsEmpty()) return;
            var entered = new CellContext(this, p);
            RaiseCellEvent(entered, c => c.OnMouseEnter(entered, EventArgs.Empty));
            // Dragging with the left button selects the cells from the active one to the one under the mouse.
            if (e.Button == MouseButtons.Left && !_mouseDownCell.IsEmpty() && _mouseDownCell == Selection.ActivePosition && EditingPosition.IsEmpty())
            {
                Selection.ResetSelection(true);
                Selection.SelectBetween(_mouseDownCell, p);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (!_mouseCell.IsEmpty() && _mouseCell.Row < RowsCount && _mouseCell.Column < ColumnsCount)
            {
                var left = new CellContext(this, _mouseCell);
                RaiseCellEvent(left, c => c.OnMouseLeave(left, EventArgs.Empty));
            }
            _mouseCell = Position.Empty;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_resizeColumn >= 0) { _resizeColumn = -1; return; }
            Position p = PositionAtPoint(e.Location);
            if (p.IsEmpty()) return;
            var context = new CellContext(this, p);
            RaiseCellEvent(context, c => c.OnMouseUp(context, e));
            // The second click of a double click is reported as the double click only.
            if (p != _mouseDownCell || _downClicks > 1) return;
            RaiseCellEvent(context, c => c.OnClick(context, e));
            var cell = GetCell(p);
            if (e.Button == MouseButtons.Left && ModifierKeys == Keys.None && cell != null && cell.Editor != null && (cell.Editor.EditableMode & EditableMode.SingleClick) != 0)
                StartEdit(p, null);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Position p = PositionAtPoint(e.Location);
            int border = ColumnBorderAt(e.Location);
            // On a column border the double click goes to the header of the column left of it.
            if (border >= 0 && !p.IsEmpty()) p = SpanOwner(new Position(p.Row, border));
            if (p.IsEmpty()) return;
            var context = new CellContext(this, p);
            RaiseCellEvent(context, c => c.OnDoubleClick(context, e));
            if (border >= 0) return;
            var cell = GetCell(p);
            if (e.Button == MouseButtons.Left && cell != null && cell.Editor != null && (cell.Editor.EditableMode & EditableMode.DoubleClick) != 0)
                StartEdit(p, null);
        }

        /// <summary>The column whose right border is under the point in a fixed (header) row, or -1.</summary>
        private int ColumnBorderAt(Point pt)
        {
            var area = CellsArea;
            if (pt.Y - area.Top >= FixedHeight || _fixedRows == 0) return -1;
            for (int c = 0; c < ColumnsCount; c++)
            {
                if (Columns[c].DisplaySize == 0) continue;
                int right = area.Left + Columns.End(c) - (c >= _fixedColumns ? _hScroll.Value : 0);
                if (Math.Abs(pt.X - right) <= 2) return c;
            }
            return -1;
        }

        #endregion

        #region Keyboard

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
                case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End: case Keys.Enter: case Keys.Escape:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>Typed characters start editing the active cell; they are no menu mnemonics.</summary>
        protected override bool IsInputChar(char charCode) { return true; }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Position p = Selection.ActivePosition;
            if (e.Handled || p.IsEmpty() || p.Row >= RowsCount || p.Column >= ColumnsCount) return;
            var context = new CellContext(this, p);
            RaiseCellEvent(context, c => c.OnKeyDown(context, e));
            if (e.Handled) return;
            var cell = context.Cell;
            switch (e.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.PageUp: case Keys.PageDown:
                    MoveFocus(e.KeyCode, e.Shift);
                    e.Handled = true;
                    break;
                case Keys.Home: case Keys.End:
                    if (e.Control) Selection.Focus(new Position(e.KeyCode == Keys.Home ? _fixedRows : RowsCount - 1, p.Column), !e.Shift);
                    else Selection.Focus(new Position(p.Row, e.KeyCode == Keys.Home ? _fixedColumns : ColumnsCount - 1), !e.Shift);
                    e.Handled = true;
                    break;
                case Keys.F2:
                    if (cell != null && cell.Editor != null && (cell.Editor.EditableMode & EditableMode.F2Key) != 0) e.Handled = StartEdit(p, null);
                    break;
                case Keys.C:
                    if (e.Control && (ClipboardMode & ClipboardMode.Copy) != 0) { RangeData.ClipboardSetData(this, SelectedRange()); e.Handled = true; }
                    break;
                case Keys.V:
                    if (e.Control && (ClipboardMode & ClipboardMode.Paste) != 0) { PasteClipboard(); e.Handled = true; }
                    break;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            Position p = Selection.ActivePosition;
            if (e.Handled || p.IsEmpty() || p.Row >= RowsCount || p.Column >= ColumnsCount) return;
            var context = new CellContext(this, p);
            var cell = context.Cell;
            if (cell == null) return;   // an empty position takes no typed keys
            RaiseCellEvent(context, c => c.OnKeyPress(context, e));
            if (!e.Handled && !char.IsControl(e.KeyChar) && cell.Editor != null && (cell.Editor.EditableMode & EditableMode.AnyKey) != 0)
                e.Handled = StartEdit(p, e.KeyChar);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            Position p = Selection.ActivePosition;
            if (p.IsEmpty() || p.Row >= RowsCount || p.Column >= ColumnsCount) return;
            var context = new CellContext(this, p);
            RaiseCellEvent(context, c => c.OnKeyUp(context, e));
        }

        internal void MoveFocus(Keys direction) { MoveFocus(direction, false); }

        /// <summary>Moves the active cell one cell (or one page) in the direction, skipping hidden and unselectable cells.</summary>
        private void MoveFocus(Keys direction, bool extend)
        {
            Position start = Selection.ActivePosition, p = start;
            int dr = direction == Keys.Up || direction == Keys.PageUp ? -1 : direction == Keys.Down || direction == Keys.PageDown ? 1 : 0;
            int dc = direction == Keys.Left ? -1 : direction == Keys.Right ? 1 : 0;
            int steps = direction == Keys.PageUp || direction == Keys.PageDown ? Math.Max(1, CellsArea.Height / Math.Max(1, DefaultHeight) - 1) : 1;
            var cell = GetCell(p);
            if (dc > 0 && cell != null) dc = cell.ColumnSpan;
            Position target = p;
            for (int moved = 0; moved < steps;)
            {
                p = new Position(p.Row + dr, p.Column + dc);
                if (p.Row < _fixedRows || p.Column < _fixedColumns || p.Row >= RowsCount || p.Column >= ColumnsCount) break;
                if (Rows[p.Row].DisplaySize == 0 || Columns[p.Column].DisplaySize == 0) continue;
                Position owner = SpanOwner(p);
                if (owner == start) continue;
                var cancel = new CancelEventArgs();
                var ctx = new CellContext(this, owner);
                RaiseCellEvent(ctx, c => c.OnFocusEntering(ctx, cancel));
                if (cancel.Cancel) continue;
                target = owner;
                moved++;
            }
            if (target == start) return;
            if (extend)
            {
                Position anchor = Anchor;
                if (Selection.Focus(target, false)) { Selection.ResetSelection(true); Selection.SelectBetween(anchor, target); }
                _anchor = anchor;
            }
            else if (Selection.Focus(target, true)) _anchor = target;
        }

        /// <summary>Where a Shift selection starts: the cell last chosen without Shift, else the active cell.</summary>
        private Position Anchor
        {
            get { return _anchor.IsEmpty() || _anchor.Row >= RowsCount || _anchor.Column >= ColumnsCount ? Selection.ActivePosition : _anchor; }
        }

        #endregion

        #region Clipboard

        private Range SelectedRange()
        {
            var region = Selection.GetSelectionRegion();
            if (region.IsEmpty()) return new Range(Selection.ActivePosition);
            int[] rows = region.GetRowsIndex(), cols = region.GetColumnsIndex();
            return new Range(rows.First(), cols.First(), rows.Last(), cols.Last());
        }

        /// <summary>Writes the clipboard's text table into the cells from the active cell (or over the selection).</summary>
        private void PasteClipboard()
        {
            RangeData data = RangeData.ClipboardGetData();
            if (data == null) return;
            Position start = ClipboardUseOnlyActivePosition || Selection.IsEmpty() ? Selection.ActivePosition : SelectedRange().Start;
            if (start.IsEmpty()) return;
            for (int r = 0; r < data.SourceRange.RowsCount; r++)
                for (int c = 0; c < data.SourceRange.ColumnsCount; c++)
                {
                    var p = new Position(start.Row + r, start.Column + c);
                    if (p.Row >= RowsCount || p.Column >= ColumnsCount) continue;
                    var cell = GetCell(p);
                    object v;
                    if (cell != null && cell.Editor != null && cell.Editor.EnableEdit && EnableEdit && cell.Editor.IsValidObject(data.SourceValues[r, c], out v))
                        cell.Value = v;
                }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing) _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
