// Stand-in for the SourceGrid grid library (not served by NuGet): the cell editors. An editor is a
// validator (conversion, null, limits, standard values) that, for the control editors, shows a
// Windows Forms control over the cell and writes the converted value back into the cell.
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DevAge.ComponentModel.Validator;

namespace SourceGrid.Cells.Editors
{
    /// <summary>An editor without a control (check boxes are edited by clicking); base of all editors.</summary>
    public class EditorBase : ValidatorTypeConverter
    {
        public EditorBase(Type valueType) : base(valueType)
        {
            EnableEdit = true;
            EditableMode = EditableMode.Default;
        }

        public bool EnableEdit { get; set; }
        public EditableMode EditableMode { get; set; }

        /// <summary>The cell being edited (no grid when not editing).</summary>
        internal CellContext EditCellContext { get; set; }

        public bool IsEditing { get { return EditCellContext.Grid != null; } }
    }

    /// <summary>An editor that edits through a Windows Forms control placed over the cell.</summary>
    public abstract class EditorControlBase : EditorBase
    {
        private Control _control;
        private string _startText;
        private bool _finishing;

        protected EditorControlBase(Type valueType) : base(valueType) { }

        public Control Control
        {
            get
            {
                if (_control == null)
                {
                    _control = CreateControl();
                    _control.Visible = false;
                    _control.PreviewKeyDown += (s, e) => { if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape || e.KeyCode == Keys.Tab) e.IsInputKey = true; };
                    _control.KeyDown += Control_KeyDown;
                    _control.Leave += Control_Leave;
                }
                return _control;
            }
        }

        protected abstract Control CreateControl();

        /// <summary>Shows the value in the control.</summary>
        protected abstract void SetEditValue(object value);

        /// <summary>The object the control holds (converted and checked when the edit ends).</summary>
        protected virtual object GetEditedValue() { return Control.Text; }

        /// <summary>Shows the control over the cell with the cell's value (or the key that started the edit).</summary>
        internal void BeginEdit(CellContext context, char? firstKey)
        {
            EditCellContext = context;
            Control c = Control;
            GridVirtual grid = context.Grid;
            if (c.Parent != grid) grid.Controls.Add(c);
            c.Bounds = grid.GetCellRectangle(context.Position);
            c.Font = context.Cell.View.Font ?? grid.Font;
            SetEditValue(context.Value);
            _startText = c.Text;
            c.Visible = true;
            c.BringToFront();
            c.Focus();
            var tb = c as System.Windows.Forms.TextBox;
            if (firstKey.HasValue && tb != null && !tb.ReadOnly)
            {
                tb.Text = firstKey.Value.ToString();
                tb.SelectionStart = tb.Text.Length;
            }
            else if (tb != null) tb.SelectAll();
        }

        /// <summary>
        /// Ends the editing. Unless cancelled, the control's Validating handlers run and a changed text is
        /// converted, checked and written to the cell; false (still editing) when any of that fails.
        /// </summary>
        internal bool FinishEdit(bool cancel)
        {
            CellContext context = EditCellContext;
            if (context.Grid == null) return true;
            if (!cancel)
            {
                var args = new CancelEventArgs();
                typeof(Control).GetMethod("OnValidating", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Control, new object[] { args });
                if (args.Cancel) return false;
                if (Control.Text != _startText)
                {
                    object value;
                    if (!IsValidObject(GetEditedValue(), out value)) return false;
                    EditCellContext = new CellContext();
                    context.Cell.Value = value;
                }
            }
            EditCellContext = new CellContext();
            _finishing = true;
            try
            {
                if (_control.ContainsFocus) context.Grid.Focus();
                _control.Visible = false;
            }
            finally { _finishing = false; }
            return true;
        }

        private void Control_KeyDown(object sender, KeyEventArgs e)
        {
            GridVirtual grid = EditCellContext.Grid;
            if (grid == null) return;
            var combo = Control as System.Windows.Forms.ComboBox;
            if (combo != null && combo.DroppedDown && e.KeyCode != Keys.Escape) return;
            if (e.KeyCode == Keys.Escape) { grid.EndEdit(true); e.Handled = true; }
            else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                if (grid.EndEdit(false)) grid.MoveFocus(e.KeyCode == Keys.Tab ? (e.Shift ? Keys.Left : Keys.Right) : Keys.Down);
            }
            else if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && Control is System.Windows.Forms.TextBox)
            {
                e.Handled = true;
                if (grid.EndEdit(false)) grid.MoveFocus(e.KeyCode);
            }
        }

        private void Control_Leave(object sender, EventArgs e)
        {
            GridVirtual grid = EditCellContext.Grid;
            if (_finishing || grid == null) return;
            if (!grid.EndEdit(false)) grid.EndEdit(true);
        }
    }

    /// <summary>Edits a value of the given type as text.</summary>
    public class TextBox : EditorControlBase
    {
        public TextBox(Type valueType) : base(valueType) { }

        public new System.Windows.Forms.TextBox Control { get { return (System.Windows.Forms.TextBox)base.Control; } }

        protected override Control CreateControl() { return new System.Windows.Forms.TextBox { BorderStyle = BorderStyle.None }; }

        protected override void SetEditValue(object value) { Control.Text = ValueToString(value); }
    }

    /// <summary>A text box for numbers (checked when the edit ends).</summary>
    public class TextBoxNumeric : TextBox
    {
        public TextBoxNumeric(Type valueType) : base(valueType) { }

        protected override Control CreateControl()
        {
            var c = (System.Windows.Forms.TextBox)base.CreateControl();
            c.TextAlign = HorizontalAlignment.Right;
            return c;
        }
    }

    /// <summary>A text box editor for types edited with a picker elsewhere (dates): edited as text here.</summary>
    public class TextBoxUITypeEditor : TextBox
    {
        public TextBoxUITypeEditor(Type valueType) : base(valueType) { }
    }

    /// <summary>Chooses among StandardValues; with exclusive set only those are valid.</summary>
    public class ComboBox : EditorControlBase
    {
        public ComboBox(Type valueType, ICollection standardValues, bool standardValuesExclusive) : base(valueType)
        {
            StandardValues = standardValues;
            StandardValuesExclusive = standardValuesExclusive;
        }

        public new DevAge.Windows.Forms.DevAgeComboBox Control { get { return (DevAge.Windows.Forms.DevAgeComboBox)base.Control; } }

        protected override Control CreateControl() { return new DevAge.Windows.Forms.DevAgeComboBox(); }

        protected override void SetEditValue(object value)
        {
            var c = Control;
            c.DropDownStyle = StandardValuesExclusive ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            if (StandardValues != null)
            {
                c.Items.Clear();
                foreach (object o in StandardValues) c.Items.Add(o);
            }
            c.Value = value;
        }

        protected override object GetEditedValue() { return Control.Value; }
    }

    /// <summary>Edits a date with a date picker.</summary>
    public class DateTimePicker : EditorControlBase
    {
        public DateTimePicker() : base(typeof(DateTime)) { }

        public new System.Windows.Forms.DateTimePicker Control { get { return (System.Windows.Forms.DateTimePicker)base.Control; } }

        protected override Control CreateControl() { return new System.Windows.Forms.DateTimePicker { Format = DateTimePickerFormat.Short }; }

        protected override void SetEditValue(object value) { Control.Value = value is DateTime ? (DateTime)value : DateTime.Today; }

        protected override object GetEditedValue() { return Control.Value; }
    }

    /// <summary>Edits a time of day with an up-down date picker in the given format.</summary>
    public class TimePicker : DateTimePicker
    {
        public TimePicker(string format, string[] parseFormats)
        {
            TypeConverter = new DevAge.ComponentModel.Converter.DateTimeTypeConverter(format);
            Control.Format = DateTimePickerFormat.Custom;
            Control.CustomFormat = format;
            Control.ShowUpDown = true;
        }
    }

    /// <summary>Edits a whole number within Minimum..Maximum with an up-down control.</summary>
    public class NumericUpDown : EditorControlBase
    {
        public NumericUpDown(Type valueType, decimal maximum, decimal minimum, decimal increment) : base(valueType)
        {
            Control.Maximum = maximum;
            Control.Minimum = minimum;
            Control.Increment = increment;
        }

        public new System.Windows.Forms.NumericUpDown Control { get { return (System.Windows.Forms.NumericUpDown)base.Control; } }

        protected override Control CreateControl() { return new System.Windows.Forms.NumericUpDown(); }

        protected override void SetEditValue(object value)
        {
            decimal d = value == null ? Control.Minimum : Convert.ToDecimal(value);
            Control.Value = Math.Max(Control.Minimum, Math.Min(Control.Maximum, d));
        }

        protected override object GetEditedValue() { return Convert.ChangeType(Control.Value, ValueType); }
    }
}
