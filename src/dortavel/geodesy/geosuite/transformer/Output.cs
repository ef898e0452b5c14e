using System;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;

namespace dortavel.geodesy.geosuite.transformer
{
	/// <summary>
	/// Class for handling informational, warning and error messages
	/// </summary>
	public static class Output
	{
		#region Public Types
		public enum MessageType { Unknown = 0, INFO = 1, WARNING = 2, ERROR = 3, DEBUG = 4 };
		public enum DebugType { None = 0, All = 1, Individual = 2 };
		#endregion

		private static OS.DialogCenteringService centeringService = null;

        public static readonly string NewLine = Environment.NewLine;

		#region Private Utilities

		/// <summary>
		/// Prints nothing unless debug is true. INFO and DEBUG are indented by two spaces. ERROR is
		/// framed with asterisks. For example, "  INFO: done" and "****ERROR**** failed".
		/// </summary>
		private static void WriteOutput(bool debug, MessageType type, string msg)
		{
			if (debug)
			{
				string spaces;
				string message;

				switch(type)
				{
					case MessageType.INFO:
					case MessageType.DEBUG:
							spaces = Output.DuplicateSpace(2);
							break;
					default:
							spaces = "";
							break;
				}

				message = (type == MessageType.ERROR)?("****" + type.ToString() + "**** "):
					(type.ToString() + ": ");

				Console.WriteLine(spaces + message + msg.TrimEnd());
			}
		}
		#endregion

		#region Public Output Utilities

		/// <summary>Output informational message if debug output is enabled</summary>
		/// <param name="debug"></param>
		/// <param name="msg">Message to be written to the console</param>
        public static void WriteInfo(bool debug, string msg)
		{
			// A null msg throws here even when debug is false, because it is trimmed before the
			// debug check.
			WriteOutput(debug, MessageType.INFO, msg.TrimEnd());
		}

		/// <summary>Output warning message if debug output is enabled</summary>
		/// <param name="debug"></param>
		/// <param name="msg">Message to be written to the console</param>
        public static void WriteWarning(bool debug, string msg)
		{
			WriteOutput(debug, MessageType.WARNING, msg.TrimEnd());
		}

        /// <summary>
        /// Output warning message if debug output is enabled, including the exception details
        /// </summary>
        /// <param name="debug"></param>
        /// <param name="msg">Message to be written to the console</param>
        /// <param name="stackTrace">The exception details</param>
        public static void WriteWarning(bool debug, string msg, string stackTrace)
        {
            // A blank or whitespace-only trace is ignored. Otherwise the trace follows the message
            // on new lines after a fixed heading.
            if (stackTrace != null && stackTrace.Trim().Length > 0)
            {
                msg += NewLine + "Reason (sequence) of exception:" + NewLine + stackTrace;
            }

            WriteWarning(debug, msg);
        }

	
		public static void WriteError(bool debug, string msg)
		{
			WriteOutput(debug, MessageType.ERROR, msg.TrimEnd());
		}

        /// <summary>
        /// Output error message if debug output is enabled, including the exception details
        /// </summary>
        /// <param name="debug"></param>
        /// <param name="msg">Message to be written to the console</param>
        /// <param name="stackTrace">The exception details</param>
        public static void WriteError(bool debug, string msg, string stackTrace)
        {
            if (stackTrace != null && stackTrace.Trim().Length > 0 )
            {
                msg += NewLine + "Reason (sequence) of exception:" + NewLine + stackTrace;
            }

            WriteError(debug, msg);
        }

		/// <summary>
		/// Display message with an owner in a message box
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="text"></param>
		/// <param name="caption"></param>
		/// <param name="buttons"></param>
		/// <param name="icon"></param>
		/// <returns></returns>
		public static DialogResult ShowMessageBox(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			// The service is created before MessageBox.Show, so it exists while the box opens. The
			// field keeps only the latest instance.
			if (CenteringOfMessageBox(owner))
				Output.centeringService = new OS.DialogCenteringService(owner);
			
			return MessageBox.Show(owner, text, caption, buttons, icon);
		}

		/// <summary>
		/// Display message with an owner in a message box
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="text"></param>
		/// <param name="caption"></param>
		/// <param name="buttons"></param>
		/// <param name="icon"></param>
		/// <param name="defaultButton"></param>
		/// <returns></returns>
		public static DialogResult ShowMessageBox(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			if (CenteringOfMessageBox(owner))
				Output.centeringService = new OS.DialogCenteringService(owner);

			return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
		}

		/// <summary>
		/// Display message with caption translated
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="text">0: resource, 1: id</param>
		/// <param name="resx"></param>
		/// <param name="langCulture"></param>
		/// <param name="buttons"></param>
		/// <param name="icon"></param>
		/// <param name="defaultButton"></param>
		/// <returns></returns>
		public static DialogResult ShowMessageBox(IWin32Window owner, string[] text, ResourceManager[] resx, CultureInfo[] langCulture, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			// check input
			if (text == null || text.Length != 2)
				return DialogResult.Abort;
			// A malformed array yields DialogResult.Abort and shows no box.
			if (resx == null || resx.Length == 0)
				return DialogResult.Abort;
			if (langCulture == null || langCulture.Length == 0)
				return DialogResult.Abort;
			if (CenteringOfMessageBox(owner))
				Output.centeringService = new OS.DialogCenteringService(owner);

			// default values
			string sMessage = text[0];
			// text[0] is the key for the message and text[1] is the key for the caption.
			string sCaption = text[1];
			ResourceManager resxMsg = resx[0];
			ResourceManager resxCap = resx[0];
			CultureInfo cultMsg = langCulture[0];
			CultureInfo cultCap = langCulture[0];
            // One entry serves both message and caption. Entries after the second are ignored for
            // cultures.
            if (langCulture.Length == 2)
            {
                cultMsg = langCulture[0];
                cultCap = langCulture[1];
            }
            if (resx.Length == 2)
            {
                resxMsg = resx[0];
                resxCap = resx[1];
            }
            else
            {
                // This is reached with one manager or with more than two. The caption is
                // translated only with exactly one manager and a non-empty caption.
                if (resx.Length != 1 || sCaption.Length <= 0)
                    cultCap = null;
            }

			// translate message and symbols
			if (cultMsg != null)
				sMessage = resxMsg.GetString(sMessage, cultMsg);
			// A null culture leaves that text untranslated. ResourceManager.GetString returns null
			// when the key is missing.
			if (cultCap != null)
				sCaption = resxCap.GetString(sCaption, cultCap);
			// message box
			return MessageBox.Show(owner, sMessage, sCaption, buttons, icon, defaultButton);
		}

		/// <summary>
		/// Display message with an owner in a message box
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="text">0: resource, 1: id</param>
		/// <param name="resx"></param>
		/// <param name="langCulture"></param>
		/// <param name="buttons"></param>
		/// <param name="icon"></param>
		/// <returns></returns>
		public static DialogResult ShowMessageBox(IWin32Window owner, string[] text, ResourceManager[] resx, CultureInfo[] langCulture, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			// Uses the first button as default.
			return Output.ShowMessageBox(owner, text, resx, langCulture, buttons, icon, MessageBoxDefaultButton.Button1);
		}


		/// <summary>
		/// Check if the parent is in focus e.g. when it is visible and can have focus 
		/// </summary>
		/// <param name="owner"></param>
		/// <returns></returns>
		private static bool CenteringOfMessageBox (IWin32Window owner)
		{
			// check parent as owner
			if (owner == null) return false;

			// On Windows a visible owner handle is enough. Otherwise owner must be a Form, or the
			// cast throws InvalidCastException.
			if (OS.IsWindows())
				if (OS.IsWindowVisible(owner.Handle)) return true;
			
			Form ParentForm = (Form)owner;
			return ParentForm.CanFocus;
		}
		/// <summary>
		/// Method to create a string filled with spaces.
		/// </summary>
		/// <param name="number">the number of spaces</param>
		/// <returns>A string filled with the amount of spaces required</returns>
		public static string DuplicateSpace(int number)
		{
			return DuplicateChar(number, ' ');
		}

		/// <summary>
		/// Method to create a string filled with chars.
		/// </summary>
		/// <param name="number">the number of spaces</param>
		/// <param name="element">the character to use</param>
		/// <returns>A string filled with the amount of spaces required</returns>
		private static string DuplicateChar(int number, char element)
		{
			// A count of zero or less yields an empty string. For example, DuplicateSpace(2) gives
			// two spaces.
			string returnString = "";
			int i;
			for (i = 0; i < number; ++i)
			{
				returnString = returnString + element;
			}
			return returnString;
		}
		/// <summary>
		/// Method to delete all files (in a directory) beginning with searchkey ( e.g. all logfiles begin with logfile
		/// </summary>
		/// <param name="path">The path (directory is extracted from path)</param>
		/// <param name="searchKey">The start of the file string</param>
		public static void DeleteFiles(string path, string searchKey)
		{
			// searchKey is an EnumerateFiles pattern, so wildcards apply. path must name a file,
			// because GetDirectoryName drops its last segment.
			foreach (string logFile in System.IO.Directory.EnumerateFiles(System.IO.Path.GetDirectoryName(path), searchKey))
			{
				System.IO.File.Delete(logFile);
			}
		}

		/// <summary>
		/// Method to check if the passed file exists and is not empty.
		/// </summary>
		/// <param name="file">The file to check, if it exists and contains any information</param>
		/// <returns>TRUE - The file exists and is not empty, FALSE - The file does not exist or is empty</returns>
		public static bool FileIsNotEmpty(string file)
		{
			 // A missing file and a zero-length file both give false.
			 if (System.IO.File.Exists(file))
			{
				System.IO.FileInfo fileInfo = new System.IO.FileInfo(file);
				if (fileInfo.Length > 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}


		public static bool FileIsBinary(string file)
		{
			// Reads the whole file as text. Any NUL character marks it binary. A missing file
			// throws.
			return (System.IO.File.ReadAllText(file).IndexOf('\0') > -1);
		}
		#endregion Public Output Utilities
	}
}
