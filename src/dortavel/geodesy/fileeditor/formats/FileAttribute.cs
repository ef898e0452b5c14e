/*
 * Holds the full description of one field of a file format: where it sits in the XML, how its
 * value is typed, limited and parsed, and how its grid column looks. The constructor first sets a
 * default for every setting, and ParseXml then overwrites only those whose child elements are
 * present, so missing elements keep the defaults. ParseXml reads child elements in document order
 * and later ones can depend on earlier ones: valueMin and valueMax are typed by the dataType
 * already read. IsGeometric sorts key kinds into coordinate and non-coordinate groups.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Drawing;
namespace dortavel.geodesy.fileeditor.formats {
	/// <summary>
	/// Each instance is created empty, filled by one ParseXml call, and then read through the
	/// internal properties.
	/// </summary>
	internal class FileAttribute {
		private string _name;
		private string _descr;
		private string _tooltip;
		private KeyAttribute _key;
		private string _xmlName;
		private XmlType _xmlType;
		/// <summary>
		/// Holds the segments of a backslash-separated path; it starts as an empty array, not null,
		/// so callers can read Length without a null check.
		/// </summary>
		private string[] _xmlPath;
		private string _xmlChildType;
		private bool _readonly;
		private string _default;
		private string _emptyString;
		private DataType _dataType;
		private string _format;
		private string _regex;
		private int _floatDecPos;
		private bool _floatDecPosFlexible;
		private string[] _valueList;
		/// <summary>
		/// The boxed type depends on DataType when the value was parsed: int for Bool and Int32,
		/// double for Double and DoubleOrF, DateTime for Date, DateTime and Time; for any other
		/// type it stays null.
		/// </summary>
		private object _valueMin;
		private object _valueMax;
		private string _prefix;
		private bool _trimLeft;
		private bool _trimRight;
		private DataUnit _dataUnit;
		private int _decimals;
		private int _rounding;
		private bool _padLeftWith0;
		private int _valStartIdx;
		private int _valLength;
		/// <summary>
		/// Both widths are stored already scaled by the main font size, not as written in the XML.
		/// </summary>
		private int _defColWidth;
		private int _minColWidth;
		private int _colSpan;
		private DevAge.Drawing.ContentAlignment _textAlign;
		private FontStyle _fontStyle;
		private Color _backColor;
		private Visibility _visibility;
		#region Properties
		internal string Name {
			set { _name = value; }
			get { return _name; }
		}
		internal string Description {
			get { return _descr; }
			set { _descr = value; }
		}
		internal string TooltipText {
			get { return _tooltip; }
			set { _tooltip = value; }
		}
		internal KeyAttribute Key {
			get { return _key; }
			set { _key = value; }
		}
		/// <summary>
		/// Falls back to Name when no xmlName element was given, so the XML name and the display
		/// name match unless overridden.
		/// </summary>
		internal string XmlName {
			get {
				return _xmlName != null ? _xmlName : _name;
			}
			set { _xmlName = value; }
		}
		internal XmlType XmlType {
			get { return _xmlType; }
			set { _xmlType = value; }
		}
		internal string[] XmlPath {
			get { return _xmlPath; }
			set { _xmlPath = value; }
		}
		internal string XmlChildLineTypeName {
			get { return _xmlChildType; }
			set { _xmlChildType = value; }
		}
		internal bool Readonly {
			get { return _readonly; }
			set { _readonly = value; }
		}
		internal string DefaultValue {
			get { return _default; }
			set { _default = value; }
		}
		internal string EmptyString {
			get { return _emptyString; }
			set { _emptyString = value; }
		}
		internal DataType DataType {
			get { return _dataType; }
			set { _dataType = value; }
		}
		internal string DataFormat {
			get { return _format; }
			set { _format = value; }
		}
		internal string Regex {
			get { return _regex; }
			set { _regex = value; }
		}
		internal int FloatDecimalPosition {
			get { return _floatDecPos; }
			set { _floatDecPos = value; }
		}
		internal bool FloatDecimalPositionFlexible {
			get { return _floatDecPosFlexible; }
			set { _floatDecPosFlexible = value; }
		}
		internal string[] ValueList {
			get { return _valueList; }
			set { _valueList = value; }
		}
		internal object ValueMin {
			get { return _valueMin; }
			set { _valueMin = value; }
		}
		internal object ValueMax {
			get { return _valueMax; }
			set { _valueMax = value; }
		}
		internal string StringPrefix {
			get { return _prefix; }
			set { _prefix = value; }
		}
		internal bool TrimLeft {
			get { return _trimLeft; }
			set { _trimLeft = value; }
		}
		internal bool TrimRight {
			get { return _trimRight; }
			set { _trimRight = value; }
		}
		internal DataUnit DataUnit {
			get { return _dataUnit; }
			set { _dataUnit = value; }
		}
		internal int Decimals {
			get { return _decimals; }
			set { _decimals = value; }
		}
		internal int Rounding {
			get { return _rounding; }
			set { _rounding = value; }
		}
		internal bool PadLeftWith0 {
			get { return _padLeftWith0; }
			set { _padLeftWith0 = value; }
		}
		internal int ValueStartIndex {
			get { return _valStartIdx; }
			set { _valStartIdx = value; }
		}
		internal int ValueLength {
			get { return _valLength; }
			set { _valLength = value; }
		}
		internal int DefaultColumnWidth {
			get { return _defColWidth; }
			set { _defColWidth = value; }
		}
		internal int MinimalColumnWidth {
			get { return _minColWidth; }
			set { _minColWidth = value; }
		}
		internal int ColumnSpan {
			get { return _colSpan; }
			set { _colSpan = value; }
		}
		internal DevAge.Drawing.ContentAlignment TextAlignment {
			get { return _textAlign; }
			set { _textAlign = value; }
		}
		internal FontStyle TextFontStyle {
			get { return _fontStyle; }
			set { _fontStyle = value; }
		}
		internal Color BackgroundColor {
			get { return _backColor; }
			set { _backColor = value; }
		}
		internal Visibility Visibility {
			get { return _visibility; }
			set { _visibility = value; }
		}
		#endregion
		/// <summary>
		/// Sets every default explicitly; note that trimming on the right is on, Decimals is 3,
		/// Rounding is -1 and ColumnSpan is 1 until ParseXml says otherwise.
		/// </summary>
		internal FileAttribute() {
			_name                       = null;
			_descr                      = null;
			_tooltip                    = null;
			_key                        = KeyAttribute.None;
			_xmlName                    = null;
			_xmlType                    = XmlType.Element;
			_xmlPath                    = new string[0];
			_xmlChildType               = null;
			_readonly                   = false;
			_default                    = null;
			_emptyString                = null;
			_dataType                   = DataType.String;
			_format                     = null;
			_regex                      = null;
			_floatDecPos                = 0;
			_floatDecPosFlexible        = false;
			_valueList                  = null;
			_valueMin                   = null;
			_valueMax                   = null;
			_prefix                     = null;
			_trimLeft                   = false;
			_trimRight                  = true;
			_dataUnit                   = DataUnit.Undefined;
			_decimals                   = 3;
			_rounding                   = -1;
			_padLeftWith0               = false;
			_valStartIdx                = 0;
			_valLength                  = 0;
			_defColWidth                = 0;
			_minColWidth                = 0;
			_colSpan                    = 1;
			_textAlign                  = DevAge.Drawing.ContentAlignment.MiddleLeft;
			_fontStyle                  = FontStyle.Regular;
			_backColor                  = Color.White;
			_visibility                 = Visibility.Normal;
		}
		internal void ParseXml(XmlNode xnAttr) {
			// The current UI culture decides which language variant of description and tooltip is
			// picked.
			CultureInfo culture = CultureInfo.CurrentUICulture;
			ParseXml(xnAttr, culture);
		}
		/// <summary>
		/// The node must carry a name attribute; without one the indexer returns null and reading
		/// InnerText throws. Child elements with unknown names are ignored, a repeated element
		/// overwrites the earlier value, and a parse failure throws, leaving the fields already set
		/// in place.
		/// </summary>
		internal void ParseXml(XmlNode xnAttr, CultureInfo culture) {
			_name = xnAttr.Attributes["name"].InnerText;
			foreach (XmlNode xnNode in xnAttr.ChildNodes) {
				switch (xnNode.Name) {
					case "description":
						// Plain text inside the element also counts as a child node, so this
						// branch handles both cases; the else branch is reached only for an empty
						// element.
						if (xnNode.HasChildNodes) {
							// Picks the variant named by the two-letter language code, for example
							// a de child under a German UI culture, but only when exactly one such
							// descendant exists; otherwise the first child's text is used.
							if (xnNode.SelectNodes("descendant::" + culture.TwoLetterISOLanguageName.ToLower()).Count == 1) {
								_descr = xnNode.SelectNodes("descendant::" + culture.TwoLetterISOLanguageName.ToLower()).Item(0).InnerText;
							} else {
								_descr = xnNode.ChildNodes.Item(0).InnerText;
							}
						} else {
							_descr = xnNode.InnerText;
						}
						break;
					case "tooltip":
						if (xnNode.HasChildNodes) {
							if (xnNode.SelectNodes("descendant::" + culture.TwoLetterISOLanguageName.ToLower()).Count == 1) {
								_tooltip = xnNode.SelectNodes("descendant::" + culture.TwoLetterISOLanguageName.ToLower()).Item(0).InnerText;
							} else {
								_tooltip = xnNode.ChildNodes.Item(0).InnerText;
							}
						} else {
							_tooltip = xnNode.InnerText;
						}
						// Turns the two-character sequence backslash-n written in the XML into a
						// real line break, so a tooltip can span several lines.
						_tooltip = _tooltip.Replace("\\n", "\n");
						break;
					case "key":
						// Several spellings map to one key, for example E, X and Lon all give
						// CoordE_X_Lon; matching is case-sensitive and any other text gives None.
						switch (xnNode.InnerText) {
							case "ID":     _key = KeyAttribute.Ident; break;
							case "E":
							case "X":
							case "Lon":    _key = KeyAttribute.CoordE_X_Lon; break;
							case "N":
							case "Y":
							case "Lat":    _key = KeyAttribute.CoordN_Y_Lat; break;
							
							case "H":
							case "Z":      _key = KeyAttribute.CoordH_Z; break;
							case "dE":
							case "dX":
							case "dLon":   _key = KeyAttribute.Diff_CoordE_X_Lon; break;
							case "dN":
							case "dY":
							case "dLat":   _key = KeyAttribute.Diff_CoordN_Y_Lat; break;
							case "dH":
							case "dZ":     _key = KeyAttribute.Diff_CoordH_Z; break;
							case "Meas":
							case "Measure":
												_key = KeyAttribute.Measure; break;
							case "Comment":
							case "Remark": _key = KeyAttribute.Comment; break;
							default:       _key = KeyAttribute.None; break;
						}
						break;
					case "xmlName":
						_xmlName = xnNode.InnerText; break;
					case "xmlType":
						// The element must hold the numeric enum value, not its name; non-numeric
						// text makes int.Parse throw.
						_xmlType = (XmlType)int.Parse(xnNode.InnerText); break;
					case "xmlPath":
						// A value such as a\b gives the segments a and b.
						_xmlPath = xnNode.InnerText.Split('\\');	break;
					case "xmlChildType":
						_xmlChildType = xnNode.InnerText;	break;
					case "readonly":
						_readonly = bool.Parse(xnNode.InnerText); break;
					case "default":
						_default  = xnNode.InnerText;
						// The {DATE} and {TIME} placeholders are filled once, at parse time, in
						// the current culture's short format, so the default does not change
						// afterwards.
						_default  = _default.Replace("{DATE}", DateTime.Now.ToShortDateString()).Replace("{TIME}", DateTime.Now.ToShortTimeString());
						break;
					case "emptyString":
						_emptyString = xnNode.InnerText; break;
					case "dataType":
						switch (xnNode.InnerText) {
							case "Bool":             _dataType = DataType.Bool; break;
							case "Int32":            _dataType = DataType.Int32; break;
							case "Double":           _dataType = DataType.Double; break;
							case "DoubleOrF":        _dataType = DataType.DoubleOrF; break;
							case "StringList":       _dataType = DataType.StringList; break;
							case "EditableStringList": _dataType = DataType.EditableStringList; break;
							case "String":           _dataType = DataType.String; break;
							case "Date":             _dataType = DataType.Date; break;
							case "DateTime":         _dataType = DataType.DateTime; break;
							case "Time":             _dataType = DataType.Time; break;
							case "Null":             _dataType = DataType.Null; break;
							// Names are matched case-sensitively; any other text is taken as the
							// numeric enum value, and non-numeric text throws.
							default:                 _dataType = (DataType)int.Parse(xnNode.InnerText); break;
						}
						break;
					case "dataFormat":
						_format = xnNode.InnerText; break;
					case "regex":
						_regex = xnNode.InnerText; break;
					case "floatDecPos":
						_floatDecPos = int.Parse(xnNode.InnerText);
						// The flexible attribute is optional; without it the flag keeps its
						// earlier value.
						if (xnNode.Attributes.Count > 0 && xnNode.Attributes["flexible"] != null) {
							_floatDecPosFlexible = bool.Parse(xnNode.Attributes["flexible"].Value);
						}
						break;
					case "prefix":
						_prefix = xnNode.InnerText; break;
					case "trimLeft":
						_trimLeft = bool.Parse(xnNode.InnerText); break;
					case "trimRight":
						_trimRight = bool.Parse(xnNode.InnerText); break;
					case "valueList":
						// Splitting keeps empty entries, so A|B| gives A, B and an empty string.
						_valueList = xnNode.InnerText.Split('|'); break;
					case "valueMin":
						// This switch reads the DataType already parsed, so dataType must come
						// earlier in the XML; with the default String, or with StringList,
						// EditableStringList or Null, no case matches and the minimum stays null.
						// Doubles use the invariant culture, so 1.5 parses and 1,5 does not.
						switch (_dataType) {
							case DataType.Bool:
							case DataType.Int32:    _valueMin = int.Parse(xnNode.InnerText); break;
							case DataType.Double:
							case DataType.DoubleOrF:_valueMin = double.Parse(xnNode.InnerText, CultureInfo.InvariantCulture); break;
							// Dates must follow dd.MM.yyyy exactly, with two-digit day and month.
							case DataType.Date:	    _valueMin = DateTime.ParseExact(xnNode.InnerText, "dd.MM.yyyy", new CultureInfo("en-US")); break;
							// The "HH" pattern is the 24-hour clock, so hours run from 00 to 23.
							case DataType.DateTime: _valueMin = DateTime.ParseExact(xnNode.InnerText, "dd.MM.yyyy HH:mm", new CultureInfo("en-US")); break;
							// A pure time such as 07:30 parses into a DateTime whose date part is
							// the current date.
							case DataType.Time:     _valueMin = DateTime.ParseExact(xnNode.InnerText, "HH:mm", new CultureInfo("en-US")); break;
						}
						break;
					case "valueMax":
						// Follows the same type rules and formats as valueMin above.
						switch (_dataType) {
							case DataType.Bool:
							case DataType.Int32:    _valueMax = int.Parse(xnNode.InnerText); break;
							case DataType.Double:
							case DataType.DoubleOrF:_valueMax = double.Parse(xnNode.InnerText, CultureInfo.InvariantCulture); break;
							case DataType.Date:	    _valueMax = DateTime.ParseExact(xnNode.InnerText, "dd.MM.yyyy", new CultureInfo("en-US")); break;
							case DataType.DateTime: _valueMax = DateTime.ParseExact(xnNode.InnerText, "dd.MM.yyyy HH:mm", new CultureInfo("en-US")); break;
							case DataType.Time:     _valueMax = DateTime.ParseExact(xnNode.InnerText, "HH:mm", new CultureInfo("en-US")); break;
						}
						break;
					case "dataUnit":
						// cc and ugon are two spellings of the same unit; other text must be a
						// numeric enum value.
						switch (xnNode.InnerText) {
							case "km":   _dataUnit = DataUnit.km; break;
							case "m":    _dataUnit = DataUnit.m; break;
							case "cm":   _dataUnit = DataUnit.cm; break;
							case "mm":   _dataUnit = DataUnit.mm; break;
							case "deg":  _dataUnit = DataUnit.deg; break;
							case "min":  _dataUnit = DataUnit.min; break;
							case "sec":  _dataUnit = DataUnit.sec; break;
							case "gon":  _dataUnit = DataUnit.gon; break;
							case "cc":
							case "ugon": _dataUnit = DataUnit.cc; break;
							case "ppm":  _dataUnit = DataUnit.ppm; break;
							default:     _dataUnit = (DataUnit)int.Parse(xnNode.InnerText); break;
						}
						break;
					case "decimals":
						_decimals = int.Parse(xnNode.InnerText); break;
					case "rounding":
						_rounding = int.Parse(xnNode.InnerText); break;
					case "padLeftWith0":
						_padLeftWith0 = bool.Parse(xnNode.InnerText); break;
					case "valueStart":
						_valStartIdx = int.Parse(xnNode.InnerText); break;
					case "valueLength":
						_valLength = int.Parse(xnNode.InnerText); break;
					case "defColWidth":
						// The width is scaled by the main font size in points divided by 10 and
						// rounded; for example 80 with a 9 pt font gives 72, and 25 gives 22.5,
						// which Convert.ToInt32 rounds to the even 22. The number itself is parsed
						// with the current culture.
						_defColWidth = Convert.ToInt32(float.Parse(xnNode.InnerText) * Properties.Settings.Default.FormatFontMain.SizeInPoints / 10f); break;
					case "minColWidth":
						_minColWidth = Convert.ToInt32(float.Parse(xnNode.InnerText) * Properties.Settings.Default.FormatFontMain.SizeInPoints / 10f); break;
					case "colSpan":
						_colSpan = int.Parse(xnNode.InnerText); break;
					case "textAlign":
						switch (xnNode.InnerText) {
							// Only the horizontal part is configurable; the vertical position is
							// always middle, and unknown text falls back to left.
							case "Left":   _textAlign = DevAge.Drawing.ContentAlignment.MiddleLeft; break;
							case "Center": _textAlign = DevAge.Drawing.ContentAlignment.MiddleCenter; break;
							case "Right":  _textAlign = DevAge.Drawing.ContentAlignment.MiddleRight; break;
							default:       _textAlign = DevAge.Drawing.ContentAlignment.MiddleLeft; break;
						}
						break;
					case "fontStyle":
						// Only a single style can be chosen; unknown text gives Regular.
						switch (xnNode.InnerText) {
							case "Regular":   _fontStyle = FontStyle.Regular; break;
							case "Bold":      _fontStyle = FontStyle.Bold; break;
							case "Italic":    _fontStyle = FontStyle.Italic; break;
							case "Underline": _fontStyle = FontStyle.Underline; break;
							default:          _fontStyle = FontStyle.Regular; break;
						}
						break;
					case "backColor":
						// PadRight(4) lets Substring run safely on values shorter than four
						// characters. For RGB(10,20,30) the Substring drops the RGB( prefix and
						// the final bracket, leaving 10,20,30 to split into the three channels.
						if (xnNode.InnerText.PadRight(4).Substring(0, 4) == "RGB(") {
							string[] rgb = xnNode.InnerText.Substring(4, xnNode.InnerText.Length - 5).Split(',');
							_backColor = Color.FromArgb(int.Parse(rgb[0]), int.Parse(rgb[1]), int.Parse(rgb[2]));
						} else {
							// A name that is not a predefined color gives a color whose ARGB
							// components are all zero.
							_backColor = Color.FromName(xnNode.InnerText);
						}
						break;
					case "visibility":
						// Expects the numeric enum value; non-numeric text throws.
						_visibility = (Visibility)int.Parse(xnNode.InnerText); break;
				}
			}
		}
		/// <summary>
		/// Returns the default object text, the type name, not the attribute's Name.
		/// </summary>
		public override string ToString() {
			return base.ToString();
		}
		#region Static funcitons
		#region isGeometric
		/// <summary>
		/// Returns true only for the three coordinate keys and their three difference keys; Ident,
		/// Measure, Comment and None give false.
		/// </summary>
		public static bool IsGeometric(KeyAttribute attr) {
			switch (attr) {
				case KeyAttribute.Diff_CoordE_X_Lon:
				case KeyAttribute.Diff_CoordN_Y_Lat:
				case KeyAttribute.Diff_CoordH_Z:
				case KeyAttribute.CoordE_X_Lon:
				case KeyAttribute.CoordN_Y_Lat:
				case KeyAttribute.CoordH_Z:
					return true;
				default:
					return false;
			}
		}
		#endregion
		#endregion
	}
}
