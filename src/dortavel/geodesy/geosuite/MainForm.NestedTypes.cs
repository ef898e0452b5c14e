#region Using references

using System;
using System.Xml.XPath;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

using dortavel.geodesy.parsers;
using dortavel.geodesy.parsers.ltop;

using dortavel.geodesy.reframe;

using dortavel.geodesy.geosuite.transformer;


using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.SpecialParsers;


using dortavel.geodesy.geosuite.topometric;

#endregion

namespace dortavel.geodesy.geosuite
{
	/// <summary>
	/// A form that acts as the Main Form of the GeoSuite application.  This form
	/// manages all of the GeoSuite process.  
	/// </summary>
	public partial class MainForm : Form
	{
		static string msg = "";

		#region Delegate callbacks

		/// <summary>
		/// Parameterless, so it can be marshalled onto the form's thread through Invoke.
		/// </summary>
		private delegate void ShowThreadsWindowCallback();
		/// <summary>
		/// Takes both the comparison result and its processor, plus a flag telling whether the
		/// result opens as a temporary file.
		/// </summary>
		private delegate void ComparisonTerminatedCallback(ComparisonEventArgs fileComp, FileProcessor fileProc, bool openResultAsTemp);
		private delegate void ProcessingTerminatedCallback(FileProcessor fileProc);

		#endregion

		#region FileWindowProperties structure

		/// <summary>
		/// Store the FileWindow properties of an opened file
		/// </summary>
		/// <remarks>
		/// Trick used to save the FileWindow properties before it's disposed
		/// </remarks>
		internal struct FileWindowProperties
		{
			private string _filename;
			private string _template;
			private bool _isActivated;
			private bool _isLocked;
			private string _handle;

			internal string Filename
			{
				get { return this._filename; }
			}
			internal string Template
			{
				get { return this._template;}
			}
			internal bool IsActivated
			{
				get { return this._isActivated;}
			}
			internal bool IsLocked
			{
				get { return this._isLocked;}
			}
			internal string Handle
			{
				get { return this._handle;}
			}

			/// <summary>
			/// Copies every value out of the window when constructed, so these properties stay
			/// readable after the FileWindow is disposed. The struct keeps no reference to the
			/// window itself.
			/// </summary>
			internal FileWindowProperties(FileWindow fileWindow)
			{
				_filename = fileWindow.Filename;
				_template = fileWindow.Template;
				_isActivated = fileWindow.IsActivated;
				_isLocked = fileWindow.IsLocked;
				// Handle is kept as its string form, taken at the time of the copy, so it can
				// still be compared or logged once the window and its native handle are gone.
				_handle = fileWindow.Handle.ToString();
			}
		}

		#endregion
	}
}
