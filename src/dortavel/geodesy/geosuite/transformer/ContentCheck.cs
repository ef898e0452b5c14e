/*
 * Defines immutable value types for attribute rules and their outcomes. A check rule names a line
 * type, a field and an expected value; a replace rule adds a new value; each result pairs a rule
 * with a file line and a value. A result holds its rule as a struct copy, so later changes to a
 * rule variable do not reach a stored result. No logic runs here: values are set once by the
 * constructors and read through getters.
 */
namespace dortavel.geodesy.geosuite.transformer
{
	public class ContentCheck
	{
		public ContentCheck()
		{
		}
		
		#region Internal structures

		/// <summary>
		/// As a struct, default(CheckRule) has null names, a null value and CompareNullValue false;
		/// only the constructor fills the fields.
		/// </summary>
		public struct CheckRule
		{
			private string _lineTypeName;		// name of geometry
			private string _fieldName;		// name of attribute
			private object _fieldValue;		// value of attribute
			private bool _compareNullValue;		// check if attribute value is NULL

			public string LineTypeName
			{
				get {return _lineTypeName;}
			}

			public string FieldName
			{
				get {return _fieldName;}
			}

			public object FieldValue
			{
				get {return _fieldValue;}
			}


			public bool CompareNullValue
			{
				get {return _compareNullValue;}
			}

			/// <summary>
			/// Stores the arguments unchanged and checks none of them, so null names or a null
			/// value are kept as given.
			/// </summary>
			public CheckRule(string lineType, string fieldName, object fieldValue, bool checkNull)
			{
				_lineTypeName = lineType;
				_fieldName = fieldName;
				_fieldValue = fieldValue;
				_compareNullValue = checkNull;
			}
		}

		/// <summary>
		/// Same layout as CheckRule plus a second value; with no setters, a changed rule needs a
		/// new instance.
		/// </summary>
		public struct ReplaceRule
		{
			private string _lineTypeName;		// name of geometry
			private string _fieldName;		// name of attribute
			private object _fieldOldValue;		// value of attribute
			private object _fieldNewValue;		// value of attribute
			private bool _replaceNull;		// check if attribute value is NULL

			public string LineTypeName
			{
				get {return _lineTypeName;}
			}

			public string FieldName
			{
				get {return _fieldName;}
			}

			public object FieldOldValue
			{
				get {return _fieldOldValue;}
			}

			public object FieldNewValue
			{
				get {return _fieldNewValue;}
			}

			public bool ReplaceNullValue
			{
				get {return _replaceNull;}
			}

			public ReplaceRule(string lineType, string fieldName, object fieldOldValue, object fieldNewValue, bool replaceNull)
			{
				_lineTypeName = lineType;
				_fieldName = fieldName;
				_fieldOldValue = fieldOldValue;
				_fieldNewValue = fieldNewValue;
				_replaceNull = replaceNull;
			}
		}

		/// <summary>
		/// FileLine is whatever int the caller passes; nothing here fixes whether lines count from
		/// zero or one.
		/// </summary>
		public struct CheckResult
		{
			private int _fileLine;
			private ContentCheck.CheckRule _checkRule;
			private object _attrValue;
			private string  _message;

			public int FileLine
			{
				get {return _fileLine;}
			}

			public ContentCheck.CheckRule CheckRule
			{
				get {return _checkRule;}
			}

			public object UnattendedValue
			{
				get {return _attrValue;}
			}

			public string CheckMessage
			{
				get {return _message;}
			}

            public CheckResult(int line, ContentCheck.CheckRule checkRule, object unattendedValue, string message)
			{
				_fileLine = line;
				_checkRule = checkRule;
				_attrValue = unattendedValue;
				_message = message;
			}
		}

		/// <summary>
		/// Unlike CheckResult, this carries no message; a default instance has FileLine 0 and a
		/// null value.
		/// </summary>
		public struct ReplaceResult
		{
			private int _fileLine;
			private ContentCheck.ReplaceRule _replaceRule;
			private object _attrValue;

			public int FileLine
			{
				get {return _fileLine;}
			}

			public ContentCheck.ReplaceRule ReplaceRule
			{
				get {return _replaceRule;}
			}

			public object NewValue
			{
				get {return _attrValue;}
			}

            public ReplaceResult(int line, ContentCheck.ReplaceRule replaceRule, object newValue)
			{
				_fileLine = line;
				_replaceRule = replaceRule;
				_attrValue = newValue;
			}
		}

		#endregion

	}
}
