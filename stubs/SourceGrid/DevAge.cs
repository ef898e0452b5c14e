// Stand-in for the DevAge helper library that comes with SourceGrid (not served by NuGet): alignment
// and sort enums, the number and date converters, the value validators the grid editors are built
// on, and the combo box control of the combo box editor.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace DevAge.Drawing
{
    public enum ContentAlignment { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    public enum HeaderSortStyle { None, Ascending, Descending }

    internal static class Alignment
    {
        /// <summary>The text format that draws a text with the given alignment.</summary>
        public static System.Drawing.StringFormat ToStringFormat(ContentAlignment a, bool wordWrap)
        {
            var f = new System.Drawing.StringFormat();
            int i = (int)a;
            f.Alignment = (System.Drawing.StringAlignment)(i % 3);
            f.LineAlignment = (System.Drawing.StringAlignment)(i / 3);
            f.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            if (!wordWrap) f.FormatFlags |= System.Drawing.StringFormatFlags.NoWrap;
            return f;
        }
    }
}

namespace DevAge.Drawing.VisualElements
{
    /// <summary>The callers import this namespace without using a type from it.</summary>
    internal static class NamespaceMarker { }
}

namespace DevAge.ComponentModel
{
    public delegate void ConvertingObjectEventHandler(object sender, ConvertingObjectEventArgs e);

    /// <summary>Lets a handler replace the object being converted (Value).</summary>
    public class ConvertingObjectEventArgs : EventArgs
    {
        public ConvertingObjectEventArgs(object value) { Value = value; }
        public object Value { get; set; }
    }
}

namespace DevAge.ComponentModel.Converter
{
    /// <summary>Converts numbers to and from text, with an optional .NET number format.</summary>
    public class NumberTypeConverter : TypeConverter
    {
        private readonly Type _numberType;

        public NumberTypeConverter(Type numberType) { _numberType = numberType; }

        public string Format { get; set; }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType); }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) { return destinationType == typeof(string) || base.CanConvertTo(context, destinationType); }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                string s = ((string)value).Trim();
                if (s.Length == 0) return null;
                double d = double.Parse(s, NumberStyles.Any, culture ?? CultureInfo.CurrentCulture);
                return Convert.ChangeType(d, _numberType, CultureInfo.InvariantCulture);
            }
            return Convert.ChangeType(value, _numberType, culture ?? CultureInfo.CurrentCulture);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value == null) return "";
                var f = value as IFormattable;
                return f != null ? f.ToString(Format, culture ?? CultureInfo.CurrentCulture) : value.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>Converts dates to and from text with a .NET date format.</summary>
    public class DateTimeTypeConverter : TypeConverter
    {
        public DateTimeTypeConverter(string format) { Format = format; }

        public string Format { get; set; }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType); }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string s = value as string;
            if (s == null) return Convert.ToDateTime(value, culture ?? CultureInfo.CurrentCulture);
            if (s.Trim().Length == 0) return null;
            DateTime d;
            if (Format != null && DateTime.TryParseExact(s, Format, culture ?? CultureInfo.CurrentCulture, DateTimeStyles.None, out d)) return d;
            return DateTime.Parse(s, culture ?? CultureInfo.CurrentCulture);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is DateTime)
            {
                // A format that .NET cannot apply falls back to the general date form.
                try { return ((DateTime)value).ToString(Format, culture ?? CultureInfo.CurrentCulture); }
                catch (FormatException) { return ((DateTime)value).ToString(culture ?? CultureInfo.CurrentCulture); }
            }
            if (destinationType == typeof(string) && value == null) return "";
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

namespace DevAge.ComponentModel.Validator
{
    /// <summary>
    /// Turns objects (typed text, pasted values) into values of ValueType and checks them against
    /// null, minimum, maximum and the standard values.
    /// </summary>
    public class ValidatorBase
    {
        public ValidatorBase(Type valueType) { ValueType = valueType; AllowNull = true; AllowStringConversion = true; }

        public Type ValueType { get; set; }
        public bool AllowNull { get; set; }
        public bool AllowStringConversion { get; set; }
        public object MinimumValue { get; set; }
        public object MaximumValue { get; set; }
        public ICollection StandardValues { get; set; }
        public bool StandardValuesExclusive { get; set; }

        public event ConvertingObjectEventHandler ConvertingObjectToValue;

        protected static CultureInfo Culture { get { return CultureInfo.CurrentCulture; } }

        /// <summary>The value of ValueType that obj stands for; throws when obj cannot be converted.</summary>
        public virtual object ObjectToValue(object obj)
        {
            var args = new ConvertingObjectEventArgs(obj);
            if (ConvertingObjectToValue != null) ConvertingObjectToValue(this, args);
            object v = args.Value;
            if (v == null || v == DBNull.Value) return null;
            if (ValueType == null || ValueType.IsInstanceOfType(v)) return v;
            if (v is string)
            {
                if (((string)v).Length == 0) return null;
                if (!AllowStringConversion) throw new FormatException("String conversion not allowed");
                return StringToValue((string)v);
            }
            Type t = Nullable.GetUnderlyingType(ValueType) ?? ValueType;
            return Convert.ChangeType(v, t, Culture);
        }

        public virtual object StringToValue(string s)
        {
            if (s == null || s.Length == 0) return null;
            if (ValueType == typeof(string) || ValueType == null) return s;
            Type t = Nullable.GetUnderlyingType(ValueType) ?? ValueType;
            if (t == typeof(DateTime)) return DateTime.Parse(s, Culture);
            if (t.IsEnum) return Enum.Parse(t, s, true);
            if (t == typeof(bool)) return bool.Parse(s);
            if (t == typeof(double) || t == typeof(float) || t == typeof(decimal)) return Convert.ChangeType(double.Parse(s, NumberStyles.Any, Culture), t, Culture);
            if (IsNumber(t)) return Convert.ChangeType(long.Parse(s, NumberStyles.Integer | NumberStyles.AllowThousands, Culture), t, Culture);
            if (typeof(IConvertible).IsAssignableFrom(t)) return Convert.ChangeType(s, t, Culture);
            return TypeDescriptor.GetConverter(t).ConvertFromString(null, Culture, s);
        }

        private static bool IsNumber(Type t)
        {
            return t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte) || t == typeof(uint) || t == typeof(ulong) || t == typeof(ushort);
        }

        public virtual string ValueToString(object value)
        {
            if (value == null) return "";
            if (value is DateTime && ((DateTime)value).TimeOfDay == TimeSpan.Zero) return ((DateTime)value).ToString("d", Culture);
            var f = value as IFormattable;
            return f != null ? f.ToString(null, Culture) : value.ToString();
        }

        public virtual string ValueToDisplayString(object value) { return ValueToString(value); }

        /// <summary>True when the value is null (and null is allowed) or a value of ValueType within the limits.</summary>
        public virtual bool IsValidValue(object value)
        {
            if (value == null) return AllowNull;
            if (ValueType != null && !ValueType.IsInstanceOfType(value)) return false;
            var c = value as IComparable;
            try
            {
                if (c != null && MinimumValue != null && c.CompareTo(Convert.ChangeType(MinimumValue, value.GetType(), Culture)) < 0) return false;
                if (c != null && MaximumValue != null && c.CompareTo(Convert.ChangeType(MaximumValue, value.GetType(), Culture)) > 0) return false;
            }
            catch (InvalidCastException) { }
            if (StandardValuesExclusive && StandardValues != null)
            {
                foreach (object s in StandardValues) if (Equals(s, value)) return true;
                return false;
            }
            return true;
        }

        public bool IsValidObject(object obj)
        {
            object v;
            return IsValidObject(obj, out v);
        }

        public bool IsValidObject(object obj, out object value)
        {
            try { value = ObjectToValue(obj); }
            catch (Exception) { value = null; return false; }
            return IsValidValue(value);
        }
    }

    /// <summary>A validator that converts with a TypeConverter (for example a NumberTypeConverter).</summary>
    public class ValidatorTypeConverter : ValidatorBase
    {
        private TypeConverter _typeConverter;

        public ValidatorTypeConverter(Type valueType) : base(valueType) { }

        public TypeConverter TypeConverter
        {
            get
            {
                if (_typeConverter == null && ValueType != null) _typeConverter = TypeDescriptor.GetConverter(ValueType);
                return _typeConverter;
            }
            set { _typeConverter = value; }
        }

        public override object StringToValue(string s)
        {
            if (s == null || s.Length == 0) return null;
            if (ValueType == typeof(string)) return s;
            if (TypeConverter != null && TypeConverter.CanConvertFrom(typeof(string))) return TypeConverter.ConvertFrom(null, Culture, s);
            return base.StringToValue(s);
        }

        public override string ValueToString(object value)
        {
            if (value == null) return "";
            if (_typeConverter != null && _typeConverter.CanConvertTo(typeof(string)) && (ValueType == null || ValueType.IsInstanceOfType(value)))
                return _typeConverter.ConvertToString(null, Culture, value);
            return base.ValueToString(value);
        }
    }
}

namespace DevAge.Windows.Forms
{
    /// <summary>A combo box whose Value is the selected item, or the typed text when not exclusive.</summary>
    public class DevAgeComboBox : System.Windows.Forms.ComboBox
    {
        public object Value
        {
            get { return SelectedItem ?? (DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDownList ? null : Text); }
            set
            {
                int i = value == null ? -1 : Items.IndexOf(value);
                if (i >= 0 || DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDownList) SelectedIndex = i;
                else { SelectedIndex = -1; Text = value == null ? "" : value.ToString(); }
            }
        }
    }
}
