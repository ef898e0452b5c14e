using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite.transformer
{
	/// <summary>
	/// Base of every calculation module (REFRAME, TRANSINT, GRID, LTOP, LNAUS): settings, favourites,
	/// warning and progress events, the dialogs and the execution, and the statics the modules share.
	/// </summary>
	[Serializable]
	public abstract class Transformer
	{
		#region Event arguments and events

		/// <summary>
		/// A warning raised while transforming; the file processor turns it into a WarningMessage.
		/// </summary>
		public class TransformerWarningEventArgs : EventArgs
		{
			private MessageType _type;
			private MessageImportance _importance;
			private string _message;
			private string _sourceDetail;
			private int _fileObjectId;

			public TransformerWarningEventArgs(object sender, string sourceDetail, MessageType type, MessageImportance importance, string message, int fileObjectId)
			{
				_sourceDetail = sourceDetail;
				_type = type;
				_importance = importance;
				_message = message;
				_fileObjectId = fileObjectId;
			}

			public MessageType WarningType { get { return _type; } }
			public MessageImportance WarningImportance { get { return _importance; } }
			public string Message { get { return _message; } }
			public string SourceDetail { get { return _sourceDetail; } }
			/// <summary>File the warning refers to; null means the file being processed.</summary>
			public string ExternalReference { get; set; }
			/// <summary>Object (line) index in the file, -1 when the warning concerns no object.</summary>
			public int FileObjectId { get { return _fileObjectId; } }
			public int[] FileObjectIds { get; set; }
		}

		/// <summary>
		/// Progress of a transformation: percent done, remaining seconds (-1 unknown), and the point
		/// or log line being worked on.
		/// </summary>
		public class TransformerProgressEventArgs : EventArgs
		{
			private double[] _coordinates;
			private string _message;
			private int _percent;
			private long _remainingSeconds;

			public TransformerProgressEventArgs(object sender, double[] currentCoordinates, string message, int percent, long estimatedRemainingSeconds)
			{
				_coordinates = currentCoordinates;
				_message = message;
				_percent = percent;
				_remainingSeconds = estimatedRemainingSeconds;
			}

			public double[] CurrentCoordinates { get { return _coordinates; } }
			public string Message { get { return _message; } }
			public int Percent { get { return _percent; } }
			public long EstimatedRemainingSeconds { get { return _remainingSeconds; } }
		}

		public delegate void ExecutionWarningEventHandler(object sender, TransformerWarningEventArgs e);
		public delegate void ExecutionProgressEventHandler(object sender, TransformerProgressEventArgs e);

		[field: NonSerialized]
		public event ExecutionWarningEventHandler ExecutionWarning;
		[field: NonSerialized]
		public event ExecutionProgressEventHandler ExecutionProgress;

		protected virtual void OnExecutionWarning(TransformerWarningEventArgs e)
		{
			if (ExecutionWarning != null)
				ExecutionWarning(this, e);
		}

		protected virtual void OnExecutionProgress(TransformerProgressEventArgs e)
		{
			if (ExecutionProgress != null)
				ExecutionProgress(this, e);
		}

		#endregion

		#region State

		private TransformerSettings _settings;
		protected Hashtable _favorites = new Hashtable();
		private WarningMessage[] _preProcessingWarnings;
		private bool _onTheFlyDisabled;

		public TransformerSettings TransformerSettings
		{
			get { return _settings; }
			set { _settings = value; }
		}

		/// <summary>
		/// All favourites (name -> Favorite) of all modules, saved as "Favorites" in DirSettings; a
		/// missing file (null) gives an empty table.
		/// </summary>
		public Hashtable Favorites
		{
			get { return _favorites; }
			set { _favorites = (value == null) ? new Hashtable() : value; }
		}

		/// <summary>
		/// Warnings found before the run (e.g. in the input files), kept with the transformer and its
		/// clones.
		/// </summary>
		public WarningMessage[] PreProcessingWarnings
		{
			get { return _preProcessingWarnings; }
		}

		public void SetPreProcessingWarnings(WarningMessage[] warnings)
		{
			_preProcessingWarnings = warnings;
		}

		/// <summary>
		/// True once ForcePostProcessing was called: the module then runs on the whole file, not point
		/// by point.
		/// </summary>
		public bool OnTheFlyDisabled
		{
			get { return _onTheFlyDisabled; }
		}

		public void ForcePostProcessing()
		{
			_onTheFlyDisabled = true;
		}

		public Favorite GetFavoriteByName(string name)
		{
			return (Favorite)_favorites[name];
		}

		/// <summary>
		/// Throws on a name already present; callers remove the old favourite first.
		/// </summary>
		public void AddFavorite(Favorite favorite)
		{
			_favorites.Add(favorite.Name, favorite);
		}

		public bool RemoveFavorite(string name)
		{
			if (!_favorites.ContainsKey(name))
				return false;
			_favorites.Remove(name);
			return true;
		}

		#endregion

		#region Module members

		public abstract Transformer Clone();

		/// <summary>
		/// The module name ("REFRAME", "TRANSINT", ...), used in file names and by the main program.
		/// </summary>
		public abstract override string ToString();

		public abstract DialogResult ShowEmbeddedDialog(string langId, TransformerSettings settings, string[] availableCoordFiles, string[] availableMeasFiles, string[] preselectedFiles, LtopMetadata[] availableFilesMetadata, bool defaultSettingsFromMetadata, bool openParametersWindow);

		/// <summary>
		/// The form the main program calls, with its open file editor windows; modules that do not
		/// use them get the other form.
		/// </summary>
		public virtual DialogResult ShowEmbeddedDialog(object gridEditsFileWindow, string langId, TransformerSettings settings, string[] availableCoordFiles, string[] availableMeasFiles, string[] preselectedFiles, LtopMetadata[] availableFilesMetadata, bool defaultSettingsFromMetadata, bool openParametersWindow)
		{
			return ShowEmbeddedDialog(langId, settings, availableCoordFiles, availableMeasFiles, preselectedFiles, availableFilesMetadata, defaultSettingsFromMetadata, openParametersWindow);
		}

		public abstract DialogResult ShowBatchDialog(string langId);

		/// <summary>True when the module transforms each point as it is read.</summary>
		public virtual bool IsOnTheFly() { return false; }

		/// <summary>True when an outside program does the calculation (LTOP, LNAUS).</summary>
		public virtual bool IsCalculationExternal() { return false; }

		public virtual bool DoGenerateReport() { return false; }

		public virtual bool DoOpenResultInEditor() { return false; }

		public virtual bool DoComputeDifferencesInputOutput() { return false; }

		public virtual bool DoTransformPlanimetry() { return false; }

		public virtual bool DoTransformAltimetry() { return false; }

		public virtual bool GetBatchMode() { return false; }

		public virtual void SetUILanguage(string langId) { }

		public virtual string[] GetSelectedFiles() { return null; }

		public virtual string[] GetInputFiles() { return GetSelectedFiles(); }

		/// <summary>
		/// Files the settings depend on (key: role, value: path); null when there are none.
		/// </summary>
		public virtual List<KeyValuePair<string, string>> GetDependencies() { return null; }

		/// <summary>
		/// The favourites whose settings belong to this module; null when there are none.
		/// </summary>
		public virtual Favorite[] GetFavorites()
		{
			List<Favorite> favorites = new List<Favorite>();
			foreach (DictionaryEntry entry in _favorites)
			{
				if (((Favorite)entry.Value).TransformerSettings.GetTransformerType() == GetType())
					favorites.Add((Favorite)entry.Value);
			}
			return (favorites.Count > 0) ? favorites.ToArray() : null;
		}

		public virtual void Abort() { }

		/// <summary>
		/// Transforms one point; modules that transform points override it.
		/// </summary>
		public virtual void Execute(Point pointObj, int objectId, bool ignoreWarningEvents, out Point outPointObj)
		{
			throw new TransformerError.VirtualMethodException(this, "Execute(Point, ...) is not available in this module");
		}

		public virtual void Execute(Point pointObj, int objectId, bool ignoreWarningEvents, out Point outPointObj, out object outAdditionalInfo)
		{
			outAdditionalInfo = null;
			Execute(pointObj, objectId, ignoreWarningEvents, out outPointObj);
		}

		/// <summary>
		/// Runs the calculation on the points gathered before (modules that are not on-the-fly). The file
		/// formats call it also for on-the-fly modules once a report or drawing is asked for: those add nothing.
		/// </summary>
		public virtual void Execute(string reportFile, string drawingFile, object reportExternalData, bool ignoreWarningEvents, out Point[] newPointsObj)
		{
			newPointsObj = null;
		}

		public virtual void Execute(string reportFile, string drawingFile, object reportExternalData, bool ignoreWarningEvents, out Point[] newPointsObj, out object[] newAdditionalInfo)
		{
			newAdditionalInfo = null;
			Execute(reportFile, drawingFile, reportExternalData, ignoreWarningEvents, out newPointsObj);
		}

		/// <summary>
		/// Writes the module's own log into the run's log file; false when the module has none.
		/// </summary>
		public virtual bool WriteLogfile(string logfile) { return false; }

		public virtual bool WriteLogfile(string logfile, bool append) { return WriteLogfile(logfile); }

		public virtual void WriteReportTitle(ref StreamWriter sw) { }

		/// <summary>
		/// Rules to check and rewrite the header of LTOP files; none (null) by default.
		/// </summary>
		public virtual void GetLtopContentCheckReplace(string inputFormat, out List<ContentCheck.CheckRule> checkRules, out List<ContentCheck.ReplaceRule> replaceRules)
		{
			checkRules = null;
			replaceRules = null;
		}

		/// <summary>
		/// Output LTOP format; "" keeps the input format.
		/// </summary>
		public virtual void GetLtopOutputFormat(string inputFormat, out string formatName, out string coordLineName)
		{
			formatName = "";
			coordLineName = null;
		}

		/// <summary>
		/// EPSG id of the input system: 0 for a local metric system (the default), -1 for a frame
		/// without EPSG id.
		/// </summary>
		public virtual int GetInputReferenceSystemId(out string unit)
		{
			unit = "m";
			return 0;
		}

		public virtual int GetOutputReferenceSystemId(out string unit)
		{
			unit = "m";
			return 0;
		}

		#endregion

		#region Statics

		/// <summary>
		/// Folder of the main program (GeoSuite.exe), ending with a separator.
		/// </summary>
		public static string GetInstallDir()
		{
			return Path.GetDirectoryName(typeof(Transformer).Assembly.Location) + Path.DirectorySeparatorChar;
		}

		/// <summary>
		/// Settings folder of the user for the adjustments (LTOP, LNAUS defaults).
		/// </summary>
		public static string GetLocalAppSettingsPathAdjustments()
		{
			return GetLocalAppSettingsPath("Adjustments");
		}

		/// <summary>
		/// Settings folder of the user for the transformer datasets.
		/// </summary>
		public static string GetLocalAppSettingsPathTransformers()
		{
			return GetLocalAppSettingsPath("Transformers");
		}

		private static string GetLocalAppSettingsPath(string folder)
		{
			string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "dortavel", "GeoSuite", folder);
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// 1 for LV95 coordinates, 0 for LV03, -1 outside the Swiss perimeters.
		/// </summary>
		public static int CheckSwissCoordinates(double east, double north)
		{
			if (dortavel.geodesy.fineltra.CFineltra.CheckBorderLV95(east, north))
				return 1;
			if (dortavel.geodesy.fineltra.CFineltra.CheckBorderLV03(east, north))
				return 0;
			return -1;
		}

		/// <summary>
		/// Version of the installed Java as major.minor (1.8, 17.0), 0 when no java can be started.
		/// </summary>
		public static float FindJavaVersion()
		{
			try
			{
				ProcessStartInfo info = new ProcessStartInfo("java", "-version");
				info.UseShellExecute = false;
				info.CreateNoWindow = true;
				info.RedirectStandardError = true;
				info.RedirectStandardOutput = true;
				using (Process java = Process.Start(info))
				{
					string text = java.StandardError.ReadToEnd() + java.StandardOutput.ReadToEnd();
					java.WaitForExit();
					Match version = Regex.Match(text, "version \"(\\d+)(\\.(\\d+))?");
					if (version.Success)
						return float.Parse(version.Groups[1].Value + "." + (version.Groups[3].Success ? version.Groups[3].Value : "0"), CultureInfo.InvariantCulture);
				}
			}
			catch (Exception) { }
			return 0;
		}

		/// <summary>
		/// Company name for report headers, from the options ("lang|text|..."): the text of langId,
		/// else of defaultLangId, else "".
		/// </summary>
		public static string GetCustomerCompanyName(string langId, string defaultLangId)
		{
			return GetCustomerText(Properties.Settings.Default.ReportCompanyName, langId, defaultLangId);
		}

		public static string GetCustomerCompanyLocation(string langId, string defaultLangId)
		{
			return GetCustomerText(Properties.Settings.Default.ReportCompanyLocation, langId, defaultLangId);
		}

		private static string GetCustomerText(string setting, string langId, string defaultLangId)
		{
			string[] parts = (setting ?? "").Split('|');
			string text = "";
			for (int i = 0; i < parts.Length - 1; i += 2)
			{
				if (parts[i] == langId)
					return parts[i + 1];
				if (parts[i] == defaultLangId)
					text = parts[i + 1];
			}
			return text;
		}

		/// <summary>
		/// Converts an HTML file to PDF with &lt;install&gt;/bin/HtmlToPdf.exe; header holds the left,
		/// centre and right page header texts (or null). Waits for the PDF when waitForExit is set.
		/// </summary>
		public static void ConvertHtmlDocToPdf(string htmlFile, string pdfFile, bool waitForExit, string[] header)
		{
			string args = "1 \"" + htmlFile + "\" \"" + pdfFile + "\"";
			if (header != null && header.Length == 3)
				args += " \"" + header[0] + "\" \"" + header[1] + "\" \"" + header[2] + "\"";
			ProcessStartInfo info = new ProcessStartInfo(GetInstallDir() + "bin" + Path.DirectorySeparatorChar + "HtmlToPdf.exe", args);
			info.UseShellExecute = false;
			info.CreateNoWindow = true;
			try
			{
				Process converter = Process.Start(info);
				if (waitForExit)
					converter.WaitForExit();
			}
			catch (Exception ex)
			{
				Output.WriteError(true, ex.Message, ex.StackTrace);
			}
		}

		#endregion
	}
}
