/*
 * Holds one line as an array of attribute values laid out by its FileLineType, one slot per
 * attribute in the type's order. Values are read and written by index, by attribute name or by
 * key. Key access joins or splits text across attributes that share a key. On CoordEM and CoordEL
 * lines, key access also merges degree, minute and second attributes into one decimal-degree
 * number and splits it back. The internal constructor fills slots from attribute defaults, while
 * Copy duplicates both the type and the value array.
 */
using System;

using dortavel.geodesy.fileeditor.formats;

namespace dortavel.geodesy.fileeditor
{
    /// <summary>
    /// A line of a file (structure is defined by a FileLineType).
    /// </summary>
    public class FileLine
    {
        /// <summary>
        /// Attribute values of the file line.
        /// </summary>
        private object[] _attrValues;

        /// <summary>
        /// Type of the line.
        /// </summary>
        private FileLineType _type;
        /// <summary>
        /// Gets or sets the type of the file line.
        /// </summary>
        public FileLineType Type
        {
            get { return _type; }
            // Replacing the type does not resize or rebuild the value array, so existing slots are
            // then read under the new type's attribute order.
            set { _type = value; }
        }

        /// <summary>
        /// Gets the attributes of the file line.
        /// </summary>
        public object[] Attributes
        {
            // Returns the live array rather than a copy, so writes through it change the line
            // directly.
            get { return _attrValues; }
        }

        /// <summary>
        /// An index at or past the end is ignored silently, while a negative index still throws.
        /// </summary>
        internal void SetAttribute(int index, object value)
        {
            if (index < _attrValues.Length)
            {
                _attrValues[index] = value;
            }
        }

        /// <summary>
        /// For coordinate keys on coordinate lines, every attribute with the key is converted to
        /// degrees and summed; deg 12, min 30 and sec 36 give 12 + 0.5 + 0.01 = 12.51. Otherwise
        /// the string forms of all matching values are joined in order, or only the first is
        /// returned when unique is true.
        /// </summary>
        internal object GetAttributeByKey(KeyAttribute key, bool unique)
        {
            if ((_type.ContentType == FileLineType.LineContentType.CoordEM || _type.ContentType == FileLineType.LineContentType.CoordEL))
            {
                if (key == KeyAttribute.CoordE_X_Lon || key == KeyAttribute.CoordN_Y_Lat ||
                    key == KeyAttribute.Diff_CoordE_X_Lon || key == KeyAttribute.Diff_CoordN_Y_Lat)
                {
                    // Stays null until some part converts, so a line with no usable parts yields
                    // null rather than 0.
                    object val = null;
                    for (int i = 0; i < _type.Attributes.Count; i++)
                    {
                        if (_type.Attributes[i].Key == key)
                        {
                            switch (_type.Attributes[i].DataUnit)
                            {
                                case DataUnit.deg:
                                    if (_attrValues[i] != null)
                                    {
                                        try
                                        {
                                            // A value that cannot be converted is skipped by the
                                            // empty catch and adds nothing to the sum.
                                            double dValue = Convert.ToDouble(_attrValues[i]);
                                            if (val == null)
                                            {
                                                val = dValue;
                                            }
                                            else
                                            {
                                                val = (double)val + dValue;
                                            }
                                        }
                                        catch (Exception) { }
                                    }
                                    break;
                                case DataUnit.min:
                                    if (_attrValues[i] != null)
                                    {
                                        try
                                        {
                                            double dValue = Convert.ToDouble(_attrValues[i]);
                                            // Minutes become degrees, so 30 adds 0.5.
                                            dValue = dValue / 60;
                                            if (val == null)
                                            {
                                                val = dValue;
                                            }
                                            else
                                            {
                                                val = (double)val + dValue;
                                            }
                                        }
                                        catch (Exception) { }
                                    }
                                    break;
                                case DataUnit.sec:
                                    if (_attrValues[i] != null)
                                    {
                                        try
                                        {
                                            double dValue = Convert.ToDouble(_attrValues[i]);
                                            // Seconds become degrees, so 36 adds 0.01.
                                            dValue = dValue / 3600;
                                            if (val == null)
                                            {
                                                val = dValue;
                                            }
                                            else
                                            {
                                                val = (double)val + dValue;
                                            }
                                        }
                                        catch (Exception) { }
                                    }
                                    break;
                                default:
                                    // An attribute with a non-angular unit returns its raw value
                                    // at once, and any sum gathered so far is discarded.
                                    return _attrValues[i];
                            }
                        }
                    }
                    return val;
                }
            }
            // Non-coordinate path; a match whose value is null leaves joined null, so the next
            // match starts the result over.
            object joined = null;
            for (int i = 0; i < _type.Attributes.Count; i++)
            {
                if (_type.Attributes[i].Key == key)
                {
                    if (joined == null)
                    {
                        joined = _attrValues[i];
                        // With unique set, the first matching value is returned even when it is
                        // null.
                        if (unique)
                        {
                            return joined;
                        }
                    }
                    else
                    {
                        if (_attrValues[i] != null)
                        {
                            // Parts are concatenated with no separator, so "AB" and "CD" give
                            // "ABCD" as a string.
                            joined = joined.ToString() + _attrValues[i].ToString();
                        }
                    }
                }
            }
            return joined;
        }

        /// <summary>
        /// Only the first attribute with an exactly equal name is used, and a missing name returns
        /// null, the same as a stored null.
        /// </summary>
        internal object GetAttributeByName(string name)
        {
            for (int i = 0; i < _type.Attributes.Count; i++)
            {
                if (_type.Attributes[i].Name == name)
                {
                    return _attrValues[i];
                }
            }
            return null;
        }

        /// <summary>
        /// On coordinate lines, the minute and second cases write into the degree and minute slots
        /// found earlier in the loop. The type must therefore list degrees before minutes and
        /// minutes before seconds. Otherwise the write to index -1 throws inside the try and that
        /// part is set to null.
        /// </summary>
        internal void SetAttributeByKey(KeyAttribute key, object value)
        {
            if ((_type.ContentType == FileLineType.LineContentType.CoordEM || _type.ContentType == FileLineType.LineContentType.CoordEL))
            {
                if (key == KeyAttribute.CoordE_X_Lon || key == KeyAttribute.CoordN_Y_Lat ||
                    key == KeyAttribute.Diff_CoordE_X_Lon || key == KeyAttribute.Diff_CoordN_Y_Lat)
                {
                    int iDeg = -1;
                    int iMin = -1;
                    for (int i = 0; i < _type.Attributes.Count; i++)
                    {
                        if (_type.Attributes[i].Key == key)
                        {
                            switch (_type.Attributes[i].DataUnit)
                            {
                                case DataUnit.deg:
                                    iDeg = i;
                                    // The degree slot first takes the whole value, and a later
                                    // minute or second attribute overwrites it with the
                                    // whole-degree part.
                                    _attrValues[i] = value;
                                    break;
                                case DataUnit.min:
                                    iMin = i;
                                    try
                                    {
                                        double fValue = Convert.ToDouble(value);
                                        // Floor rounds towards negative infinity, so -12.5 gives
                                        // degrees -13 and minutes 30, and the parts still add back
                                        // to -12.5.
                                        int degrees = (int)Math.Floor(fValue);
                                        double minutes = (fValue - degrees) * 60;
                                        _attrValues[i] = minutes;
                                        _attrValues[iDeg] = degrees;
                                    }
                                    catch (Exception) { _attrValues[i] = null; }
                                    break;
                                case DataUnit.sec:
                                    try
                                    {
                                        double fValue = Convert.ToDouble(value);
                                        int degrees = (int)Math.Floor(fValue);
                                        // For 12.51 the minutes are floor(30.6) = 30 and the
                                        // seconds are (30.6 - 30) * 60 = 36, subject to
                                        // floating-point rounding.
                                        int minutes = (int)Math.Floor((fValue - degrees) * 60);
                                        double seconds = (((fValue - degrees) * 60) - minutes) * 60;
                                        _attrValues[i] = seconds;
                                        _attrValues[iDeg] = degrees;
                                        _attrValues[iMin] = minutes;
                                    }
                                    catch (Exception) { _attrValues[i] = null; }
                                    break;
                                // Any other unit stores the value unchanged.
                                default:
                                    _attrValues[i] = value;
                                    break;
                            }
                        }
                    }
                    // Returning here keeps coordinate keys out of the text-splitting loop below.
                    return;
                }
            }

            // Text that is longer than one attribute allows is split across the attributes sharing
            // the key, in their order; the search stops at the first attribute that takes the rest
            // whole. Text still left after the last of them is dropped. An attribute of a separated
            // format has no length (0) and takes any text whole.
            for (int i = 0; i < _type.Attributes.Count; i++)
            {
                FileAttribute fa = _type.Attributes[i];
                if (fa.Key == key)
                {
                    // With ValueLength 4, "ABCDEFG" stores "ABCD" here and passes "EFG" on to the
                    // next attribute with the same key. Non-string types always take the value
                    // whole.
                    if (value != null && fa.ValueLength > 0 &&
                        (fa.DataType == DataType.String || fa.DataType == DataType.StringList || fa.DataType == DataType.EditableStringList) &&
                        value.ToString().Length > fa.ValueLength)
                    {
                        _attrValues[i] = value.ToString().Substring(0, fa.ValueLength);
                        value = value.ToString().Substring(fa.ValueLength);
                    }
                    else
                    {
                        _attrValues[i] = value;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Only the first attribute with a matching name is set, and an unknown name changes
        /// nothing.
        /// </summary>
        internal void SetAttributeByName(string name, object value)
        {
            for (int i = 0; i < _type.Attributes.Count; i++)
            {
                if (_type.Attributes[i].Name == name)
                {
                    _attrValues[i] = value;
                    return;
                }
            }
        }

        /// <summary>
        /// The type is only read, not reassigned, and the value array gets exactly one slot per
        /// attribute of the type.
        /// </summary>
        internal FileLine(ref FileLineType type)
        {
            _type = type;
            _attrValues = new object[type.Attributes.Count];
            for (int i = 0; i < type.Attributes.Count; i++)
            {
                if (type.Attributes[i].DefaultValue != null)
                {
                    // {DATE} and {TIME} become the current short date and time strings. {UID}
                    // becomes a timestamp down to hundredths of a second. Each placeholder reads
                    // the clock separately, so the three can straddle a tick.
                    _attrValues[i] = type.Attributes[i].DefaultValue.Replace("{DATE}", DateTime.Now.ToShortDateString()).Replace("{TIME}", DateTime.Now.ToShortTimeString()).Replace("{UID}", DateTime.Now.ToString("ddMMyyyyHHmmssff"));
                }
                else
                {
                    _attrValues[i] = null;
                }
            }
        }

        /// <summary>
        /// Creates a new instance of FileLine with the given type and attribute values.
        /// </summary>
        /// <param name="type">The type of file line.</param>
        /// <param name="attributes">The attribute values.</param>
        public FileLine(ref FileLineType type, object[] attributes)
        {
            // The array is stored as given, neither copied nor checked against the type's
            // attribute count, so the caller and the line share it.
            _type = type;
            _attrValues = attributes;
        }

        internal FileLine Copy()
        {
            // Clone copies the array shallowly, so the copy gets its own slots but starts with the
            // same value objects.
            FileLineType type = _type.Copy();
            return new FileLine(ref type, (object[])_attrValues.Clone());
        }
    }
}
