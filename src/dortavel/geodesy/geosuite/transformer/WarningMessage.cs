using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace dortavel.geodesy.geosuite.transformer
{
	/// <summary>
	/// A message (error, warning, information) about a file or a run, listed in the warnings window.
	/// </summary>
	[Serializable]
	public class WarningMessage
	{
		private MessageType _type;
		private string _message;
		private MessageSource _source;
		private string _sourceDetail;
		private MessageImportance _importance;
		private int _fileObjectId;
		private int[] _fileObjectIds;

		/// <param name="type">kind of problem</param>
		/// <param name="message">the text shown</param>
		/// <param name="file">file (or window name) the message is about</param>
		/// <param name="source">module that raised it</param>
		/// <param name="sourceDetail">detail of the source (step, format, ...)</param>
		/// <param name="importance">error, warning or information</param>
		/// <param name="id">zero-based object (line) index in the file, -1 for none</param>
		/// <param name="ids">all objects concerned</param>
		public WarningMessage(MessageType type, string message, string file = null, MessageSource source = MessageSource.Unknown,
			string sourceDetail = null, MessageImportance importance = MessageImportance.Error, int id = -1, int[] ids = null)
		{
			_type = type;
			_message = message;
			File = file;
			_source = source;
			_sourceDetail = sourceDetail;
			_importance = importance;
			_fileObjectId = id;
			_fileObjectIds = ids;
		}

		public WarningMessage(MessageType type, string message, MessageImportance importance)
			: this(type, message, null, MessageSource.Unknown, null, importance)
		{
		}

		public MessageType Type { get { return _type; } }
		public string Message { get { return _message; } }
		public string File { get; set; }
		public MessageSource Source { get { return _source; } }
		public string SourceDetail { get { return _sourceDetail; } }
		public MessageImportance Importance { get { return _importance; } }
		public int FileObjectId { get { return _fileObjectId; } set { _fileObjectId = value; } }
		public int[] FileObjectIds { get { return _fileObjectIds; } }

		/// <summary>
		/// Display text of a message type or source: its name in words ("FileAccessError" gives
		/// "File Access Error").
		/// </summary>
		public string ToString(Enum value, CultureInfo culture)
		{
			return Regex.Replace(value.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
		}

		/// <summary>
		/// Numbered entry of a processing log: "3:" padded to indent, importance and type, the message,
		/// and the object (line) number when there is one.
		/// </summary>
		public string ToString(int indent, int number, CultureInfo culture)
		{
			return (number + ":").PadRight(indent) + ToString(_importance, culture) + ", " + ToString(_type, culture) + ": " + _message
				+ (_fileObjectId >= 0 ? " (" + (_fileObjectId + 1) + ")" : "");
		}
	}
}
