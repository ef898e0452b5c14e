// Stand-in for the SourceGrid grid library (not served by NuGet): the cell context handed to
// controllers, the cells a Grid holds (plain, headers, check box) and their models.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SourceGrid.Cells.Controllers;

namespace SourceGrid
{
    /// <summary>A cell of a grid as seen by a controller: the grid, the position and the cell there.</summary>
    public struct CellContext
    {
        private readonly GridVirtual _grid;
        private readonly Position _position;
        private readonly Cells.ICell _cell;

        public CellContext(GridVirtual grid, Position position) : this(grid, position, grid == null ? null : grid.GetCell(position)) { }

        public CellContext(GridVirtual grid, Position position, Cells.ICell cell)
        {
            _grid = grid;
            _position = position;
            _cell = cell;
        }

        public GridVirtual Grid { get { return _grid; } }
        public Position Position { get { return _position; } }
        public Cells.ICell Cell { get { return _cell; } }

        public object Value
        {
            get { return _cell == null ? null : _cell.Value; }
            set { if (_cell != null) _cell.Value = value; }
        }

        public string DisplayText { get { return _cell == null ? "" : _cell.DisplayText; } }

        /// <summary>Opens the cell's editor; false when the cell cannot be edited now.</summary>
        public bool StartEdit() { return _grid != null && _grid.StartEdit(_position, null); }

        /// <summary>Closes the open editor of the grid, writing its value back unless cancel is set.</summary>
        public bool EndEdit(bool cancel) { return _grid == null || _grid.EndEdit(cancel); }

        public bool IsEditing() { return _grid != null && _grid.EditingPosition == _position && _position != Position.Empty; }
    }
}

namespace SourceGrid.Cells
{
    public interface ICell
    {
        object Value { get; set; }
        string DisplayText { get; }
        Editors.EditorBase Editor { get; set; }
        Views.IView View { get; set; }
        Models.ModelContainer Model { get; }
        ControllerContainer Controller { get; }
        GridVirtual Grid { get; }
        int Row { get; }
        int Column { get; }
        int ColumnSpan { get; set; }
        Range Range { get; }
        string ToolTipText { get; set; }
        object Tag { get; set; }
        System.Drawing.Image Image { get; set; }
        void AddController(IController controller);
        void RemoveController(IController controller);
        ICell Copy();
        void BindToGrid(GridVirtual grid, Position position);
        void UnBindToGrid();
    }

    /// <summary>A cell with a value, an editor, a view and controllers.</summary>
    public class Cell : ICell
    {
        private object _value;
        private Views.IView _view;
        private int _columnSpan = 1;

        public Cell() : this(null) { }
        public Cell(object value) : this(value, (Editors.EditorBase)null) { }

        public Cell(object value, Editors.EditorBase editor)
        {
            _value = value;
            Editor = editor;
            Model = new Models.ModelContainer();
            Controller = new ControllerContainer();
        }

        public GridVirtual Grid { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
        public Editors.EditorBase Editor { get; set; }
        public Models.ModelContainer Model { get; private set; }
        public ControllerContainer Controller { get; private set; }
        public string ToolTipText { get; set; }
        public object Tag { get; set; }
        public System.Drawing.Image Image { get; set; }

        public Views.IView View
        {
            get { return _view ?? Views.Cell.Default; }
            set { _view = value; Invalidate(); }
        }

        public Range Range { get { return Grid == null ? Range.Empty : new Range(Row, Column, Row, Column + _columnSpan - 1); } }

        public int ColumnSpan { get { return _columnSpan; } set { _columnSpan = Math.Max(1, value); Invalidate(); } }

        /// <summary>The value; a change on a cell of a grid raises OnValueChanged on its controllers.</summary>
        public virtual object Value
        {
            get { return _value; }
            set
            {
                if (Equals(_value, value)) return;
                _value = value;
                if (Grid != null)
                {
                    Grid.OnCellValueChanged(new CellContext(Grid, new Position(Row, Column), this));
                    Invalidate();
                }
            }
        }

        public virtual string DisplayText
        {
            get
            {
                if (Editor != null)
                {
                    try { return Editor.ValueToDisplayString(Value); }
                    catch (Exception) { }
                }
                return Value == null ? "" : Value.ToString();
            }
        }

        public void AddController(IController controller) { Controller.AddController(controller); }
        public void RemoveController(IController controller) { Controller.RemoveController(controller); }

        /// <summary>A copy of the cell (same editor, view and controllers) that belongs to no grid.</summary>
        public virtual ICell Copy()
        {
            var c = (Cell)MemberwiseClone();
            c.Grid = null;
            c.Controller = new ControllerContainer(Controller);
            c.Model = new Models.ModelContainer(Model);
            return c;
        }

        public void BindToGrid(GridVirtual grid, Position position) { Grid = grid; Row = position.Row; Column = position.Column; }
        public void UnBindToGrid() { Grid = null; }

        private void Invalidate() { if (Grid != null) Grid.InvalidateCell(new Position(Row, Column)); }

        public override string ToString() { return DisplayText; }
    }

    /// <summary>A column header: header look, not focusable, sorts its column on click when enabled.</summary>
    public class ColumnHeader : Cell
    {
        public ColumnHeader() : this(null) { }

        public ColumnHeader(object value) : base(value)
        {
            View = Views.ColumnHeader.Default;
            AutomaticSortEnabled = true;
            AddController(Unselectable.Default);
            AddController(SortableHeader.Default);
        }

        public bool AutomaticSortEnabled { get; set; }
        public SortStatus SortStatus { get; set; }

        /// <summary>Sorts the rows below the fixed rows by this column, toggling the direction.</summary>
        private class SortableHeader : ControllerBase
        {
            public static readonly SortableHeader Default = new SortableHeader();

            public override void OnClick(CellContext sender, EventArgs e)
            {
                var header = sender.Cell as ColumnHeader;
                var grid = sender.Grid;
                if (header == null || !header.AutomaticSortEnabled || !grid.EnableSort || grid.Cursor != System.Windows.Forms.Cursors.Default) return;
                if (grid.RowsCount <= grid.FixedRows) return;
                bool asc = header.SortStatus.Style != DevAge.Drawing.HeaderSortStyle.Ascending;
                grid.SortRangeRows(new Range(grid.FixedRows, grid.FixedColumns, grid.RowsCount - 1, grid.ColumnsCount - 1), sender.Position.Column, asc,
                    new MultiColumnsComparer());
                for (int c = 0; c < grid.ColumnsCount; c++)
                {
                    var other = grid.GetCell(new Position(sender.Position.Row, c)) as ColumnHeader;
                    if (other != null) other.SortStatus = new SortStatus(DevAge.Drawing.HeaderSortStyle.None);
                }
                header.SortStatus = new SortStatus(asc ? DevAge.Drawing.HeaderSortStyle.Ascending : DevAge.Drawing.HeaderSortStyle.Descending);
                grid.Invalidate();
            }
        }
    }

    /// <summary>A row header: header look, not focusable.</summary>
    public class RowHeader : Cell
    {
        public RowHeader(object value) : base(value)
        {
            View = Views.RowHeader.Default;
            AddController(Unselectable.Default);
        }
    }

    /// <summary>A check box cell: its value is the checked state, toggled by a plain click when editable.</summary>
    public class CheckBox : Cell
    {
        public CheckBox() : this(null, false) { }

        public CheckBox(string caption, bool? checkValue) : base(checkValue, new Editors.EditorBase(typeof(bool)))
        {
            Caption = caption;
            View = Views.CheckBox.Default;
            Model.AddModel(new Models.CheckBox());
            AddController(CheckBoxClick.Default);
        }

        public string Caption { get; set; }

        public bool? Checked
        {
            get { return Value == null ? (bool?)null : Convert.ToBoolean(Value); }
            set { Value = value; }
        }

        private class CheckBoxClick : ControllerBase
        {
            public static readonly CheckBoxClick Default = new CheckBoxClick();

            public override void OnClick(CellContext sender, EventArgs e)
            {
                var me = e as System.Windows.Forms.MouseEventArgs;
                if ((me != null && me.Button != System.Windows.Forms.MouseButtons.Left) || System.Windows.Forms.Control.ModifierKeys != System.Windows.Forms.Keys.None) return;
                Models.CheckBox.Toggle(sender);
            }

            public override void OnKeyPress(CellContext sender, System.Windows.Forms.KeyPressEventArgs e)
            {
                if (e.KeyChar == ' ' && Models.CheckBox.Toggle(sender)) e.Handled = true;
            }
        }
    }

    /// <summary>A cell with a combo box editor over the given values.</summary>
    public class ComboBox : Cell
    {
        public ComboBox() : this(null, typeof(string), null, false) { }

        public ComboBox(object value, Type valueType, System.Collections.ICollection standardValues, bool exclusive)
            : base(value, new Editors.ComboBox(valueType, standardValues, exclusive))
        {
            View = Views.ComboBox.Default;
        }
    }

    /// <summary>A cell with a text box editor for the given type.</summary>
    public class TextBox : Cell
    {
        public TextBox() : this(null, typeof(string)) { }
        public TextBox(object value, Type valueType) : base(value, new Editors.TextBox(valueType)) { }
    }
}

namespace SourceGrid.Cells.Models
{
    public interface IModel
    {
    }

    /// <summary>The models attached to a cell.</summary>
    public class ModelContainer
    {
        private readonly List<IModel> _models = new List<IModel>();

        public ModelContainer() { }
        public ModelContainer(ModelContainer other) { _models.AddRange(other._models); }

        public void AddModel(IModel model) { if (!_models.Contains(model)) _models.Add(model); }
    }

    /// <summary>Marks a cell whose value is a check state (bool).</summary>
    public class CheckBox : IModel
    {
        /// <summary>Inverts the check state of an editable check box cell; false when it cannot be changed.</summary>
        internal static bool Toggle(CellContext sender)
        {
            var cell = sender.Cell;
            if (cell == null || cell.Editor == null || !cell.Editor.EnableEdit || !sender.Grid.EnableEdit) return false;
            var c = cell.Editor as Editors.TextBox;
            if (c != null && c.Control.ReadOnly) return false;
            bool? v = cell.Value == null ? (bool?)null : Convert.ToBoolean(cell.Value);
            cell.Value = !(v ?? false);
            return true;
        }
    }
}
