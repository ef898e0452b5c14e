using System;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite.transformer
{
	/// <summary>
	/// Class to handle all exceptions related to windows
	/// </summary>
	public class WindowException : Exception
	{
		#region Public Constructor

		/// <summary>
		/// Do not use directly
		/// </summary>
		/// <param name="message"></param>
		public WindowException(string message) : base("WindowException !! " + message) {}
		#endregion

		#region Public Utilities

		/// <summary>
		/// Construct exception with parent and transformer identification
		/// </summary>
		/// <param name="obj">the calling window</param>
		/// <param name="message">the message</param>
		public WindowException(object obj, string message) : base("WindowException, class " + obj.GetType().Name + ", " + ((MainWindowBase)obj).GetTransformer().GetType().Name + " !! " + message) {}
		#endregion
	}
}
